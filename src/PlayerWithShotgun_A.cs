/*
 * Sets up the A variant of the shotgun: the constructor passes the base class the SHOTGUN_A weapon
 * type with the caller's grade, and the InitData override fills in the shotgun animation names and
 * the stats from Shotgun_A_Data, including the fan angle and line count.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithShotgun_A : PlayerWithShotgun
{
	// grade picks the per-grade entries of Shotgun_A_Data.
	public PlayerWithShotgun_A(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.SHOTGUN_A, grade)
	{
	}

	/// <summary>
	/// Does not call the base InitData; fields not assigned here, such as STANDBY_HOLD, keep
	/// whatever value they already held.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "ShotgunStandby";
		RUN_ANI = "ShotgunRun";
		RUN_SHOOT = "ShotgunRunShoot";
		STANDBY_SHOOT = "ShotgunStandbyShoot";
		// STANDBY_SHOOT_FOR_RUN is set only by the shotgun variants among the classes shown.
		STANDBY_SHOOT_FOR_RUN = "ShotgunStandbyShootForRun";
		STANDBY_DROP = "ShotgunStandbyDrop";
		STANDBY_HIT = "ShotgunStandbyHit";
		RUN_HIT = "ShotgunRunHit";
		STANDBY_READY_WEAPON = "ShotgunStandbyReady";
		RUN_READY_WEAPON = "ShotgunRunReady";
		DIE_ANI = "ShotgunDie";

		// Only ATTACK, MAX_AMMO and CD are indexed by grade; a grade past the end of any of them
		// throws IndexOutOfRangeException.
		ATTACK = Shotgun_A_Data.ATTACK[grade];
		MAX_AMMO = Shotgun_A_Data.MAX_AMMO[grade];
		CD = Shotgun_A_Data.CD[grade];
		CRITICAL_RATE = Shotgun_A_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Shotgun_A_Data.MAX_MISS_RATE;
		SHOOT_FAN_ANGLE = Shotgun_A_Data.SHOOT_FAN_ANGLE;
		SHOOT_RAND_ANGLE = Shotgun_A_Data.SHOOT_RAND_ANGLE;
		SHOOT_LINE_NUM = Shotgun_A_Data.SHOOT_LINE_NUM;
		RETREAT_DISTANCE = Shotgun_A_Data.RETREAT_DISTANCE;
		CAMERA_SHAKE_TIME = Shotgun_A_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Shotgun_A_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Shotgun_A_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Shotgun_A_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Shotgun_A_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Shotgun_A_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Shotgun_A_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Shotgun_A_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Shotgun_A_Data.BULLET_HIT_GROUND_LIMITED;
		// muzzle flash: ahead of and above the player's origin
		SHOOT_POSITION_OFFSET_X = 110;
		SHOOT_POSITION_OFFSET_Y = 90;
	}
}
