/*
 * Spray weapon variant whose InitData override fills the inherited animation names and tuning
 * fields from Spray_A_Data, after giving the base constructor the SPRAY_A type ID. Unlike the
 * sniper classes, it sets RUN_SHOOT, STANDBY_DROP and ACTIVE_RANGE. It sets no charge times, no
 * line animation and no shoot position offsets.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithSpray_A : PlayerWithSpray
{
	// grade picks the per-grade entries of Spray_A_Data.
	public PlayerWithSpray_A(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.SPRAY_A, grade)
	{
	}

	protected override void InitData(int grade)
	{
		STANDBY_ANI = "SprayStandby";
		RUN_ANI = "SprayRun";
		RUN_SHOOT = "SprayRunShoot";
		STANDBY_SHOOT = "SprayStandbyShoot";
		STANDBY_HOLD = "SprayStandbyHold";
		STANDBY_DROP = "SprayStandbyDrop";
		STANDBY_HIT = "SprayStandbyHit";
		RUN_HIT = "SprayRunHit";
		STANDBY_READY_WEAPON = "SprayStandbyReady";
		RUN_READY_WEAPON = "SprayRunReady";
		DIE_ANI = "SprayDie";

		// Only ATTACK, MAX_AMMO and CD are indexed by grade, and a grade outside those arrays
		// throws IndexOutOfRangeException. The rest apply to all grades.
		ATTACK = Spray_A_Data.ATTACK[grade];
		MAX_AMMO = Spray_A_Data.MAX_AMMO[grade];
		CD = Spray_A_Data.CD[grade];
		CRITICAL_RATE = Spray_A_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Spray_A_Data.MAX_MISS_RATE;
		SHOOT_RAND_ANGLE = Spray_A_Data.SHOOT_RAND_ANGLE;
		ACTIVE_RANGE = Spray_A_Data.ACTIVE_RANGE;
		CAMERA_SHAKE_TIME = Spray_A_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Spray_A_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Spray_A_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Spray_A_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Spray_A_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Spray_A_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Spray_A_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Spray_A_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Spray_A_Data.BULLET_HIT_GROUND_LIMITED;
	}
}
