/*
 * Spawns a thrown object through the dynamic object manager's CreateThrower_4. InitData loads the
 * throw animation names and the Throw_D_Data values for one grade. CreateThrower adjusts the
 * launch offset and x-speed range for facing and running and scales damage by the player's
 * multipliers. It also passes a slow ratio, LIMITED_NUMBER and ATTACK_HP_RATIO.
 */
using UnityEngine;
using BasicLevelDefs;

[System.Serializable]
public class PlayerWithThrow_D : PlayerWithThrow
{
	protected float ATTACK_RADIUS;
	protected float RETREAT_MAX;
	protected float RETREAT_MIN;
	protected int ATTACK_MIN;
	protected int LIMITED_NUMBER;
	/// <summary>
	/// Per-grade value passed unchanged to the thrown object.
	/// </summary>
	protected float ATTACK_HP_RATIO;
	
	// grade picks the per-grade entries of Throw_D_Data.
	public PlayerWithThrow_D(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.THROW_D, grade)
	{
	}

	/// <summary>
	/// ATTACK, MAX_AMMO, CD, ATTACK_MIN, LIMITED_NUMBER and ATTACK_HP_RATIO are per grade.
	/// BULLET_SLOW_RATIO is not copied here but read from Throw_D_Data on each throw.
	/// </summary>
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

		ATTACK = Throw_D_Data.ATTACK[grade];
		MAX_AMMO = Throw_D_Data.MAX_AMMO[grade];
		CD = Throw_D_Data.CD[grade];
		CRITICAL_RATE = Throw_D_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Throw_D_Data.MAX_MISS_RATE;
		CAMERA_SHAKE_TIME = Throw_D_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Throw_D_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Throw_D_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Throw_D_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Throw_D_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Throw_D_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Throw_D_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Throw_D_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Throw_D_Data.BULLET_HIT_GROUND_LIMITED;
		ATTACK_RADIUS = Throw_D_Data.ATTACK_RADIUS;
		RETREAT_MAX = Throw_D_Data.RETREAT_MAX;
		RETREAT_MIN = Throw_D_Data.RETREAT_MIN;
		ATTACK_MIN = Throw_D_Data.ATTACK_MIN[grade];
		LIMITED_NUMBER = Throw_D_Data.LIMITED_NUMBER[grade];
		ATTACK_HP_RATIO = Throw_D_Data.ATTACK_HP_RATIO[grade];
	}

	protected override void CreateThrower()
	{
		// Struct copies, so the configured shift and range are never altered by the adjustments
		// below.
		Vector3 _bulletInitDirVec = BULLET_INIT_POSITION_SHIFT;
		Vector2 _bulletInitSpeedXRange = BULLET_INIT_SPEED_X_RANGE;
		// Running adds a quarter of the move speed to both ends of the x-speed range; at move
		// speed 200, (300, 400) becomes (350, 450).
		if (_currentState == BasePlayerState.RUN)
		{
			_bulletInitSpeedXRange.x += _basicPlayer.GetMoveSpeed() * 0.25f;
			_bulletInitSpeedXRange.y += _basicPlayer.GetMoveSpeed() * 0.25f;
		}
		if (_basicPlayer.IsFaceLeft())
		{
			_bulletInitDirVec.x = -_bulletInitDirVec.x;
			// Damage and minimum damage use ATTACK_RATIO × EPL_ATK_RATIO, so ATTACK 50 with ratios
			// 1.2 and 1.5 sends 90. The radius gains EPL_RANGE_INC, and the call differs from the
			// other branch only in the flipped spawn offset.
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_4(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, Throw_D_Data.BULLET_SLOW_RATIO, LIMITED_NUMBER, ATTACK_HP_RATIO);
		}
		else
		{
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateThrower_4(_basicPlayer.GetPosition() + _bulletInitDirVec, _basicPlayer.IsFaceLeft(), _bulletInitSpeedXRange, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED, _basicPlayer, _basicPlayer.GetRuntimeID(), ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, Throw_D_Data.BULLET_SLOW_RATIO, LIMITED_NUMBER, ATTACK_HP_RATIO);
		}
	}
}
