/*
 * Sets up the A variant of the RPG weapon: the constructor passes the base class the RPG_A weapon
 * type with the caller's grade, and the InitData override fills in the RPG animation names,
 * including the two load animations, and the stats from RPG_A_Data.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithRPG_A : PlayerWithRPG
{
	// grade picks the per-grade entries of RPG_A_Data.
	public PlayerWithRPG_A(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.RPG_A, grade)
	{
	}

	/// <summary>
	/// Assigns none of the BULLET_ fields, so those keep whatever value they already held.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "RPGStandby";
		RUN_ANI = "RPGRun";
		STANDBY_SHOOT = "RPGStandbyShoot";
		STANDBY_DROP = "RPGStandbyDrop";
		STANDBY_HIT = "RPGStandbyHit";
		RUN_HIT = "RPGRunHit";
		STANDBY_READY_WEAPON = "RPGStandbyReady";
		RUN_READY_WEAPON = "RPGRunReady";
		DIE_ANI = "RPGDie";
		STANDBY_LOAD = "RPGStandbyLoad";
		RUN_LOAD = "RPGRunLoad";

		CAMERA_SHAKE_TIME = RPG_A_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = RPG_A_Data.CAMERA_SHAKE_RANGE;
		// Four values depend on grade here: ATTACK, MAX_AMMO, CD and ATTACK_MIN; the rest are
		// shared by all grades.
		ATTACK = RPG_A_Data.ATTACK[grade];
		MAX_AMMO = RPG_A_Data.MAX_AMMO[grade];
		CD = RPG_A_Data.CD[grade];
		SHOOT_FREEZE_TIME = RPG_A_Data.SHOOT_FREEZE_TIME;
		CRITICAL_RATE = RPG_A_Data.CRITICAL_RATE;
		MAX_MISS_RATE = RPG_A_Data.MAX_MISS_RATE;
		SHOOT_RAND_ANGLE = RPG_A_Data.SHOOT_RAND_ANGLE;
		SPEED_X = RPG_A_Data.SPEED_X;
		ATTACK_RADIUS = RPG_A_Data.ATTACK_RADIUS;
		RETREAT_MAX = RPG_A_Data.RETREAT_MAX;
		RETREAT_MIN = RPG_A_Data.RETREAT_MIN;
		ATTACK_MIN = RPG_A_Data.ATTACK_MIN[grade];
		// muzzle flash: ahead of and above the player's origin
		SHOOT_POSITION_OFFSET_X = 100;
		SHOOT_POSITION_OFFSET_Y = 120;
	}
}
