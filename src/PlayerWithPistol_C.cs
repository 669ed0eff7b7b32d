/*
 * Sets up the C variant of the pistol: the constructor passes the base class the PISTOL_C weapon
 * type with the caller's grade, and the InitData override fills in the pistol animation names and
 * the stats from Pistol_C_Data.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithPistol_C : PlayerWithPistol
{
	// grade picks the per-grade entries of Pistol_C_Data.
	public PlayerWithPistol_C(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.PISTOL_C, grade)
	{
	}

	/// <summary>
	/// Unlike the autogun variants, this sets no STANDBY_SHOOT_ONCE name and no ANIMATION_CD, so
	/// those fields keep whatever value they already held.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "PistolStandby";
		RUN_ANI = "PistolRun";
		RUN_SHOOT = "PistolRunShoot";
		STANDBY_SHOOT = "PistolStandbyShoot";
		STANDBY_HOLD = "PistolStandbyHold";
		STANDBY_DROP = "PistolStandbyDrop";
		STANDBY_HIT = "PistolStandbyHit";
		RUN_HIT = "PistolRunHit";
		STANDBY_READY_WEAPON = "PistolStandbyReady";
		RUN_READY_WEAPON = "PistolRunReady";
		DIE_ANI = "PistolDie";

		// Only ATTACK, MAX_AMMO and CD are indexed by grade; a grade past the end of any of them
		// throws IndexOutOfRangeException.
		ATTACK = Pistol_C_Data.ATTACK[grade];
		MAX_AMMO = Pistol_C_Data.MAX_AMMO[grade];
		CD = Pistol_C_Data.CD[grade];
		CRITICAL_RATE = Pistol_C_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Pistol_C_Data.MAX_MISS_RATE;
		SHOOT_RAND_ANGLE = Pistol_C_Data.SHOOT_RAND_ANGLE;
		CAMERA_SHAKE_TIME = Pistol_C_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Pistol_C_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Pistol_C_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Pistol_C_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Pistol_C_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Pistol_C_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Pistol_C_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Pistol_C_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Pistol_C_Data.BULLET_HIT_GROUND_LIMITED;
		// muzzle flash: ahead of and above the player's origin
		SHOOT_POSITION_OFFSET_X = 90;
		SHOOT_POSITION_OFFSET_Y = 110;
	}
}
