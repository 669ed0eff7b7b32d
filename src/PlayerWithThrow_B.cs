using UnityEngine;
using BasicLevelDefs;

/// <summary>
/// Blast and minimum damage are scaled by ATTACK_RATIO and EPL_ATK_RATIO. Fire damage is scaled by
/// ATTACK_RATIO only, and the radius grows by EPL_RANGE_INC.
/// </summary>
[System.Serializable]
public class PlayerWithThrow_B : PlayerWithThrow
{
	protected float ATTACK_RADIUS;
	protected float RETREAT_MAX;
	protected float RETREAT_MIN;
	protected int ATTACK_MIN;
	protected float ATTACK_FIRE;
	protected float FIRE_TIME;

	protected override void CreateThrower()
	{
		Vector3 _bulletInitDirVec = BULLET_INIT_POSITION_SHIFT;
		Vector2 _bulletInitSpeedXRange = BULLET_INIT_SPEED_X_RANGE;
		if (_currentState == BasePlayerState.RUN)
		{
			// Running adds a quarter of move speed to both ends of the x speed range, so a running
			// throw lands farther.
			_bulletInitSpeedXRange.x += _basicPlayer.GetMoveSpeed() * 0.25f;
			_bulletInitSpeedXRange.y += _basicPlayer.GetMoveSpeed() * 0.25f;
		}
		if (_basicPlayer.IsFaceLeft())
		{
			// Only the spawn offset's x is mirrored; the speed range stays positive.
			_bulletInitDirVec.x = -_bulletInitDirVec.x;
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_2(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_FIRE * _basicPlayer.ATTACK_RATIO, FIRE_TIME);
		}
		else
		{
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_2(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_FIRE * _basicPlayer.ATTACK_RATIO, FIRE_TIME);
		}
	}
}
