/*
 * Sets up the B variant of the near weapon: the constructor passes the base class the NEAR_B
 * weapon type with the caller's grade, and the InitData override fills in the near animation names
 * and the melee stats from Near_B_Data.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithNear_B : PlayerWithNear
{
	// grade picks the per-grade entries of Near_B_Data.
	public PlayerWithNear_B(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.NEAR_B, grade)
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
		ATTACK = Near_B_Data.ATTACK[grade];
		CD = Near_B_Data.CD[grade];
		ATTACK_TRIGGER_TIME = Near_B_Data.ATTACK_TRIGGER_TIME;
		ANIMATION_CD = Near_B_Data.ANIMATION_CD;
		SHOOT_FREEZE_TIME = Near_B_Data.SHOOT_FREEZE_TIME;
		CRITICAL_RATE = Near_B_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Near_B_Data.MAX_MISS_RATE;
		RETREAT_DISTANCE = Near_B_Data.RETREAT_DISTANCE;
		ATTACK_RADIUS = Near_B_Data.ATTACK_RADIUS;
		ATTACK_HALF_DEGREE = Near_B_Data.ATTACK_HALF_DEGREE;
		ATTACK_INNER_FACTOR = Near_B_Data.ATTACK_INNER_FACTOR;
		CAMERA_SHAKE_TIME = Near_B_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Near_B_Data.CAMERA_SHAKE_RANGE;
	}
}
