/*
 * Spawns a thrown object through the dynamic object manager's CreateThrower_2. InitData loads the
 * throw animation names and the Throw_B_Data values for one grade. CreateThrower adjusts the
 * launch offset and x-speed range for facing and running, as the other throw variants do. It
 * applies the player's multipliers to the damage values at the moment of the throw, so later
 * changes to those multipliers affect only later throws.
 */
using UnityEngine;
using BasicLevelDefs;

[System.Serializable]
public class PlayerWithThrow_B : PlayerWithThrow
{
	protected float ATTACK_RADIUS;
	protected float RETREAT_MAX;
	protected float RETREAT_MIN;
	protected int ATTACK_MIN;
	protected float ATTACK_FIRE;
	protected float FIRE_TIME;

	// grade picks the per-grade entries of Throw_B_Data.
	public PlayerWithThrow_B(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.THROW_B, grade)
	{
	}

	/// <summary>
	/// ATTACK_RADIUS and the retreat limits are shared by all grades. ATTACK_FIRE and FIRE_TIME are
	/// read from the per-grade tables FIRE_ATTACK_VALUE and FIRE_EXITS_TIME.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "ThrowStandby";
		RUN_ANI = "ThrowRun";
		RUN_SHOOT = "ThrowRunShoot";
		STANDBY_SHOOT = "ThrowStandbyShoot";
		STANDBY_HIT = "ThrowStandbyHit";
		RUN_HIT = "ThrowRunHit";
		STANDBY_READY_WEAPON = "ThrowStandbyReady";
		RUN_READY_WEAPON = "ThrowRunReady";
		DIE_ANI = "ThrowDie";

		ATTACK = Throw_B_Data.ATTACK[grade];
		MAX_AMMO = Throw_B_Data.MAX_AMMO[grade];
		CD = Throw_B_Data.CD[grade];
		CRITICAL_RATE = Throw_B_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Throw_B_Data.MAX_MISS_RATE;
		SHOOT_RAND_ANGLE = Throw_B_Data.SHOOT_RAND_ANGLE;
		CAMERA_SHAKE_TIME = Throw_B_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Throw_B_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Throw_B_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Throw_B_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Throw_B_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Throw_B_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Throw_B_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Throw_B_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Throw_B_Data.BULLET_HIT_GROUND_LIMITED;
		ATTACK_RADIUS = Throw_B_Data.ATTACK_RADIUS;
		RETREAT_MAX = Throw_B_Data.RETREAT_MAX;
		RETREAT_MIN = Throw_B_Data.RETREAT_MIN;
		ATTACK_MIN = Throw_B_Data.ATTACK_MIN[grade];
		ATTACK_FIRE = Throw_B_Data.FIRE_ATTACK_VALUE[grade];
		FIRE_TIME = Throw_B_Data.FIRE_EXITS_TIME[grade];
	}

	protected override void CreateThrower()
	{
		// These are struct copies. Running adds a quarter of the move speed to both ends of the
		// x-speed range, and facing left flips the x of the spawn offset.
		Vector3 _bulletInitDirVec = BULLET_INIT_POSITION_SHIFT;
		Vector2 _bulletInitSpeedXRange = BULLET_INIT_SPEED_X_RANGE;
		if (_currentState == BasePlayerState.RUN)
		{
			_bulletInitSpeedXRange.x += _basicPlayer.GetMoveSpeed() * 0.25f;
			_bulletInitSpeedXRange.y += _basicPlayer.GetMoveSpeed() * 0.25f;
		}
		if (_basicPlayer.IsFaceLeft())
		{
			_bulletInitDirVec.x = -_bulletInitDirVec.x;
			// ATTACK and ATTACK_MIN are scaled by ATTACK_RATIO × EPL_ATK_RATIO, so 100 × 1.2 × 1.5
			// = 180. ATTACK_FIRE uses ATTACK_RATIO alone, so 20 × 1.2 = 24, and EPL_RANGE_INC
			// widens the radius.
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_2(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_FIRE * _basicPlayer.ATTACK_RATIO, FIRE_TIME);
		}
		else
		{
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_2(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_FIRE * _basicPlayer.ATTACK_RATIO, FIRE_TIME);
		}
	}
}
