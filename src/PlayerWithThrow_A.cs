/*
 * Spawns a thrown object through the dynamic object manager's CreateThrower_1. InitData loads the
 * throw animation names and the Throw_A_Data values for one grade. CreateThrower adjusts the
 * launch offset and x-speed range for facing and running. InitData assigns no ATTACK here, and the
 * object is given HP_MAX, COUNT_DOWN_TIME, ACTIVE_RATIO, LIMITED_NUMBER and ACTIVE_RANGE_RADIUS
 * instead of damage values.
 */
using UnityEngine;
using BasicLevelDefs;

[System.Serializable]
public class PlayerWithThrow_A : PlayerWithThrow
{
	protected int HP_MAX;
	protected float COUNT_DOWN_TIME;
	protected float ACTIVE_RATIO;
	protected int LIMITED_NUMBER;
	protected float ACTIVE_RANGE_RADIUS;

	// grade picks the per-grade entries of Throw_A_Data.
	public PlayerWithThrow_A(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.THROW_A, grade)
	{
	}

	/// <summary>
	/// MAX_AMMO, CD and the five values from HP_MAX onward are per grade, so grade must index each
	/// of those tables.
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

		MAX_AMMO = Throw_A_Data.MAX_AMMO[grade];
		CD = Throw_A_Data.CD[grade];
		CAMERA_SHAKE_TIME = Throw_A_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Throw_A_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Throw_A_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Throw_A_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Throw_A_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Throw_A_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Throw_A_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Throw_A_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Throw_A_Data.BULLET_HIT_GROUND_LIMITED;
		HP_MAX = Throw_A_Data.HP_MAX[grade];
		COUNT_DOWN_TIME = Throw_A_Data.COUNT_DOWN_TIME[grade];
		ACTIVE_RATIO = Throw_A_Data.ACTIVE_RATIO[grade];
		LIMITED_NUMBER = Throw_A_Data.LIMITED_NUMBER[grade];
		ACTIVE_RANGE_RADIUS = Throw_A_Data.ACTIVE_RANGE_RADIUS[grade];
	}

	protected override void CreateThrower()
	{
		// Both values are struct copies, so the changes below never alter the configured fields.
		Vector3 _bulletInitDirVec = BULLET_INIT_POSITION_SHIFT;
		Vector2 _bulletInitSpeedXRange = BULLET_INIT_SPEED_X_RANGE;
		// Running adds a quarter of the move speed to both ends of the x-speed range; at move
		// speed 200, (300, 400) becomes (350, 450).
		if (_currentState == BasePlayerState.RUN)
		{
			_bulletInitSpeedXRange.x += _basicPlayer.GetMoveSpeed() * 0.25f;
			_bulletInitSpeedXRange.y += _basicPlayer.GetMoveSpeed() * 0.25f;
		}
		// Facing left flips only the x of the spawn offset. The speed range stays positive and the
		// facing flag travels with it, so both branches otherwise make the same call.
		if (_basicPlayer.IsFaceLeft())
		{
			_bulletInitDirVec.x = -_bulletInitDirVec.x;
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_1(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), HP_MAX, COUNT_DOWN_TIME, ACTIVE_RATIO, LIMITED_NUMBER, ACTIVE_RANGE_RADIUS);
		}
		else
		{
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_1(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), HP_MAX, COUNT_DOWN_TIME, ACTIVE_RATIO, LIMITED_NUMBER, ACTIVE_RANGE_RADIUS);
		}
	}
}
