/*
 * Sets up the C variant of the fist weapon: the constructor passes the base class the FIST_C
 * weapon type with the caller's grade, and the InitData override fills in the fist animation names
 * and the melee stats from Fist_C_Data.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithFist_C : PlayerWithFist
{
	// grade picks the per-grade entries of Fist_C_Data.
	public PlayerWithFist_C(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.FIST_C, grade)
	{
	}

	/// <summary>
	/// Sets no ammo or bullet fields, and unlike the near variants it also copies ATTACK_NPC_RATIO;
	/// unassigned fields keep whatever value they already held.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "FistStandby";
		RUN_ANI = "FistRun";
		RUN_SHOOT = "FistRunShoot";
		STANDBY_SHOOT = "FistStandbyShoot";
		STANDBY_HIT = "FistStandbyHit";
		RUN_HIT = "FistRunHit";
		STANDBY_READY_WEAPON = "FistStandbyReady";
		RUN_READY_WEAPON = "FistRunReady";
		DIE_ANI = "FistDie";

		// Only ATTACK and CD are read per grade; every other value is the same for all grades.
		ATTACK = Fist_C_Data.ATTACK[grade];
		CD = Fist_C_Data.CD[grade];
		ATTACK_TRIGGER_TIME = Fist_C_Data.ATTACK_TRIGGER_TIME;
		ANIMATION_CD = Fist_C_Data.ANIMATION_CD;
		SHOOT_FREEZE_TIME = Fist_C_Data.SHOOT_FREEZE_TIME;
		CRITICAL_RATE = Fist_C_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Fist_C_Data.MAX_MISS_RATE;
		RETREAT_DISTANCE = Fist_C_Data.RETREAT_DISTANCE;
		ATTACK_RADIUS = Fist_C_Data.ATTACK_RADIUS;
		ATTACK_HALF_DEGREE = Fist_C_Data.ATTACK_HALF_DEGREE;
		ATTACK_INNER_FACTOR = Fist_C_Data.ATTACK_INNER_FACTOR;
		ATTACK_NPC_RATIO = Fist_C_Data.ATTACK_NPC_RATIO;
		CAMERA_SHAKE_TIME = Fist_C_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Fist_C_Data.CAMERA_SHAKE_RANGE;
	}
}
