/*
 * Configures one thrown-weapon variant for the player and launches its projectile. InitData fills
 * the inherited animation names and stats from Throw_E_Data. Attack, ammo, cooldown, minimum
 * attack and the limit count come from the entry for the given grade, and the rest are shared
 * values, including this variant's radius and retreat range. CreateThrower builds the launch
 * offset and horizontal speed range from those fields and hands them, with the player's attack and
 * range modifiers applied, to the dynamic object manager's CreateThrower_5.
 */
using System;

//天狗-E
[System.Serializable]
public class PlayerWithThrow_E : PlayerWithThrow
{
	/// <summary>
	/// Blast radius passed to the projectile; CreateThrower adds the player's EPL_RANGE_INC to it.
	/// </summary>
	protected float ATTACK_RADIUS;
	/// <summary>
	/// Retreat bounds are passed through to CreateThrower_5 unchanged.
	/// </summary>
	protected float RETREAT_MAX;
	protected float RETREAT_MIN;

	/// <summary>
	/// Minimum attack passed to the projectile, scaled by the same player ratios as ATTACK.
	/// </summary>
	protected int ATTACK_MIN;
	protected int LIMITED_NUMBER;

	// grade picks the per-grade entries of Throw_E_Data.
	public PlayerWithThrow_E(UnityEngine.Animation playerAnimation, UnityEngine.Transform playerTransform, BasicPlayer basicPlayer, UnityEngine.GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.THROW_E, grade)
	{
	}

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

		ATTACK = Throw_E_Data.ATTACK[grade];
		MAX_AMMO = Throw_E_Data.MAX_AMMO[grade];
		CD = Throw_E_Data.CD[grade];
		CRITICAL_RATE = Throw_E_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Throw_E_Data.MAX_MISS_RATE;
		CAMERA_SHAKE_TIME = Throw_E_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Throw_E_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Throw_E_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Throw_E_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Throw_E_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Throw_E_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Throw_E_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Throw_E_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Throw_E_Data.BULLET_HIT_GROUND_LIMITED;
		ATTACK_RADIUS = Throw_E_Data.ATTACK_RADIUS;
		RETREAT_MAX = Throw_E_Data.RETREAT_MAX;
		RETREAT_MIN = Throw_E_Data.RETREAT_MIN;
		ATTACK_MIN = Throw_E_Data.ATTACK_MIN[grade];
		LIMITED_NUMBER = Throw_E_Data.LIMITED_NUMBER[grade];
	}

	protected override void CreateThrower ()
	{
		// Both locals are struct copies, so the changes below leave the configured fields
		// untouched.
		UnityEngine.Vector3 tempPosition = BULLET_INIT_POSITION_SHIFT;
		UnityEngine.Vector2 tempVelocityRange = BULLET_INIT_SPEED_X_RANGE;
		if (_currentState == BasePlayerState.RUN) {
			// While running, both ends of the x speed range rise by move speed times the influence
			// constant; range 300 to 500 with speed 200 and constant 0.5 becomes 400 to 600.
			tempVelocityRange.x += _basicPlayer.GetMoveSpeed() * LevelConstants.PLAYER_SPEED_INFUENCE_ON_X_SPEED;
			tempVelocityRange.y += _basicPlayer.GetMoveSpeed() * LevelConstants.PLAYER_SPEED_INFUENCE_ON_X_SPEED;
		}
		//分兩套邏輯，左右各一次
		if (_basicPlayer.IsFaceLeft()) {
			// Only the spawn offset is mirrored; the speed range is passed as it is, together with
			// the facing flag.
			tempPosition.x = -tempPosition.x;
			// Damage is ATTACK times ATTACK_RATIO times EPL_ATK_RATIO, so 100 with ratios 1.2 and
			// 1.5 gives 180.
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_5 (_basicPlayer.GetPosition() + tempPosition, _basicPlayer.IsFaceLeft(), tempVelocityRange, BULLET_INIT_SPEED_Y_RANGE, 
				BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), 
				ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, Throw_E_Data.BULLET_SLOW_RATIO, LIMITED_NUMBER);
		} else {
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_5 (_basicPlayer.GetPosition() + tempPosition, _basicPlayer.IsFaceLeft(), tempVelocityRange, BULLET_INIT_SPEED_Y_RANGE, 
				BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), 
				ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, Throw_E_Data.BULLET_SLOW_RATIO, LIMITED_NUMBER);
		}
	}
}
