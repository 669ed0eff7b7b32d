using UnityEngine;
using BasicLevelDefs;

/// <summary>
/// Grenade variant where ATTACK and ATTACK_MIN are scaled by ATTACK_RATIO and EPL_ATK_RATIO. The
/// radius grows by EPL_RANGE_INC, while LIMITED_NUMBER and ATTACK_HP_RATIO pass unscaled.
/// </summary>
[System.Serializable]
public class PlayerWithThrow_D : PlayerWithThrow
{
	protected float ATTACK_RADIUS;
	protected float RETREAT_MAX;
	protected float RETREAT_MIN;
	protected int ATTACK_MIN;
	protected int LIMITED_NUMBER;
	protected float ATTACK_HP_RATIO;
	
	protected override void CreateThrower()
	{
		Vector3 _bulletInitDirVec = BULLET_INIT_POSITION_SHIFT;
		Vector2 _bulletInitSpeedXRange = BULLET_INIT_SPEED_X_RANGE;
		if (_currentState == BasePlayerState.RUN)
		{
			// Running adds a quarter of move speed to both ends of the x speed range.
			_bulletInitSpeedXRange.x += _basicPlayer.GetMoveSpeed() * 0.25f;
			_bulletInitSpeedXRange.y += _basicPlayer.GetMoveSpeed() * 0.25f;
		}
		if (_basicPlayer.IsFaceLeft())
		{
			_bulletInitDirVec.x = -_bulletInitDirVec.x;
			// The slow ratio comes from the static Throw_D_Data, shared by every instance, rather
			// than from a field of this class.
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_4(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, Throw_D_Data.BULLET_SLOW_RATIO, LIMITED_NUMBER, ATTACK_HP_RATIO);
		}
		else
		{
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_4(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, Throw_D_Data.BULLET_SLOW_RATIO, LIMITED_NUMBER, ATTACK_HP_RATIO);
		}
	}
}
