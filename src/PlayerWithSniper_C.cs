/*
 * Sniper weapon variant whose InitData override fills the inherited animation names and tuning
 * fields from Sniper_C_Data, after giving the base constructor the SNIPER_C type ID. Only ATTACK,
 * MAX_AMMO and CD change with grade. Every other value is the same for all grades. The animation
 * names and shoot offsets are identical to those of the A and B snipers.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithSniper_C : PlayerWithSniper
{
	// grade picks the per-grade entries of Sniper_C_Data.
	public PlayerWithSniper_C(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.SNIPER_C, grade)
	{
	}

	protected override void InitData(int grade)
	{
		// Every clip name carries the Sniper prefix, so the three sniper variants share one clip
		// set and differ only in the numbers below.
		STANDBY_ANI = "SniperStandby";
		RUN_ANI = "SniperRun";
		STANDBY_SHOOT = "SniperStandbyShoot";
		STANDBY_HOLD = "SniperStandbyHold";
		STANDBY_HIT = "SniperStandbyHit";
		RUN_HIT = "SniperRunHit";
		STANDBY_READY_WEAPON = "SniperStandbyReady";
		RUN_READY_WEAPON = "SniperRunReady";
		DIE_ANI = "SniperDie";
		LINE_ANI = "SniperLine";

		// A grade outside the bounds of these three arrays throws IndexOutOfRangeException here,
		// after the animation names have already been assigned.
		ATTACK = Sniper_C_Data.ATTACK[grade];
		MAX_AMMO = Sniper_C_Data.MAX_AMMO[grade];
		CD = Sniper_C_Data.CD[grade];
		CHARGE_TIME = Sniper_C_Data.CHARGE_TIME;
		ANI_CHARGE_TIME = Sniper_C_Data.ANI_CHARGE_TIME;
		CRITICAL_RATE = Sniper_C_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Sniper_C_Data.MAX_MISS_RATE;
		SHOOT_RAND_ANGLE = Sniper_C_Data.SHOOT_RAND_ANGLE;
		CAMERA_SHAKE_TIME = Sniper_C_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Sniper_C_Data.CAMERA_SHAKE_RANGE;
		// The bullet launch values are taken from the table unchanged and apply to every grade
		// alike.
		BULLET_INIT_POSITION_SHIFT = Sniper_C_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Sniper_C_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Sniper_C_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Sniper_C_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Sniper_C_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Sniper_C_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Sniper_C_Data.BULLET_HIT_GROUND_LIMITED;
		// muzzle flash: ahead of and above the player's origin
		SHOOT_POSITION_OFFSET_X = 130;
		SHOOT_POSITION_OFFSET_Y = 115;
	}
}
