/*
 * Sets up the B variant of the autogun. The constructor passes the base class the AUTOGUN_B weapon
 * type with the caller's grade, and the InitData override fills in the autogun animation names and
 * the stats from Autogun_B_Data. The animation names match the A and C autogun classes; only the
 * data class they read differs.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithAutogun_B : PlayerWithAutogun
{
	// grade picks the per-grade entries of Autogun_B_Data.
	public PlayerWithAutogun_B(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.AUTOGUN_B, grade)
	{
	}

	/// <summary>
	/// Does not call the base InitData, so any field not assigned here keeps whatever value it
	/// already held.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "AutogunStandby";
		RUN_ANI = "AutogunRun";
		RUN_SHOOT = "AutogunRunShoot";
		STANDBY_SHOOT = "AutogunStandbyShoot";
		STANDBY_SHOOT_ONCE = "AutogunStandbyShootOnce";
		STANDBY_HOLD = "AutogunStandbyHold";
		STANDBY_DROP = "AutogunStandbyDrop";
		STANDBY_HIT = "AutogunStandbyHit";
		RUN_HIT = "AutogunRunHit";
		STANDBY_READY_WEAPON = "AutogunStandbyReady";
		RUN_READY_WEAPON = "AutogunRunReady";
		DIE_ANI = "AutogunDie";

		// Only these three lookups use grade; a grade past the end of any of the three arrays
		// throws IndexOutOfRangeException.
		ATTACK = Autogun_B_Data.ATTACK[grade];
		MAX_AMMO = Autogun_B_Data.MAX_AMMO[grade];
		CD = Autogun_B_Data.CD[grade];
		ANIMATION_CD = Autogun_B_Data.ANIMATION_CD;
		CRITICAL_RATE = Autogun_B_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Autogun_B_Data.MAX_MISS_RATE;
		SHOOT_RAND_ANGLE = Autogun_B_Data.SHOOT_RAND_ANGLE;
		CAMERA_SHAKE_TIME = Autogun_B_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Autogun_B_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Autogun_B_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Autogun_B_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Autogun_B_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Autogun_B_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Autogun_B_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Autogun_B_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Autogun_B_Data.BULLET_HIT_GROUND_LIMITED;
		// muzzle flash: ahead of and above the player's origin
		SHOOT_POSITION_OFFSET_X = 110;
		SHOOT_POSITION_OFFSET_Y = 95;
	}
}
