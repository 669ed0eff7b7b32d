/*
 * Sets up the C variant of the near weapon: the constructor passes the base class the NEAR_C
 * weapon type with the caller's grade, and the InitData override fills in the near animation names
 * and the melee stats from Near_C_Data.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithNear_C : PlayerWithNear
{
	// grade picks the per-grade entries of Near_C_Data.
	public PlayerWithNear_C(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.NEAR_C, grade)
	{
	}

	/// <summary>
	/// No RUN_SHOOT name and no ammo or bullet fields are assigned, so those fields keep whatever
	/// value they already held.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "NearStandby";
		RUN_ANI = "NearRun";
		STANDBY_SHOOT = "NearStandbyShoot";
		STANDBY_HIT = "NearStandbyHit";
		RUN_HIT = "NearRunHit";
		STANDBY_READY_WEAPON = "NearStandbyReady";
		RUN_READY_WEAPON = "NearRunReady";
		DIE_ANI = "NearDie";

		// Only ATTACK and CD depend on grade.
		ATTACK = Near_C_Data.ATTACK[grade];
		CD = Near_C_Data.CD[grade];
		ATTACK_TRIGGER_TIME = Near_C_Data.ATTACK_TRIGGER_TIME;
		ANIMATION_CD = Near_C_Data.ANIMATION_CD;
		SHOOT_FREEZE_TIME = Near_C_Data.SHOOT_FREEZE_TIME;
		CRITICAL_RATE = Near_C_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Near_C_Data.MAX_MISS_RATE;
		RETREAT_DISTANCE = Near_C_Data.RETREAT_DISTANCE;
		ATTACK_RADIUS = Near_C_Data.ATTACK_RADIUS;
		ATTACK_HALF_DEGREE = Near_C_Data.ATTACK_HALF_DEGREE;
		ATTACK_INNER_FACTOR = Near_C_Data.ATTACK_INNER_FACTOR;
		CAMERA_SHAKE_TIME = Near_C_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Near_C_Data.CAMERA_SHAKE_RANGE;
	}
}
