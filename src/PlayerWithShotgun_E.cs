/*
 * Launches a freeze arrow on each shot instead of damaging targets directly. InitData loads the
 * animation names and the Shotgun_E_Data stats for one grade. UpdateShoot handles cooldown, ammo
 * and trigger, then runs a nearest-target search only to decide whether a target stands close
 * enough to freeze. The arrow is created through the dynamic object manager with the player's
 * attack, range and duration multipliers applied. Freeze smoke, a muzzle flash and a camera shake
 * follow.
 */
using UnityEngine;
using BasicLevelDefs;

[System.Serializable]
public class PlayerWithShotgun_E : PlayerWithShotgun
{
	/// <summary>
	/// Radius in the x–z plane within which the nearest target counts as close. It is also the x
	/// distance ahead of the player where the arrow spawns; InitData sets it to 110.
	/// </summary>
	protected float NEAR_SHIFT;
	protected float SPEED_X;
	protected float ATTACK_RADIUS;
	protected float RETREAT_MAX;
	protected float RETREAT_MIN;
	protected float NPC_FREEZE_TIME;
	
	// grade picks the per-grade entries of Shotgun_E_Data.
	public PlayerWithShotgun_E(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.SHOTGUN_E, grade)
	{
	}

	/// <summary>
	/// ATTACK, MAX_AMMO, CD, ATTACK_RADIUS and NPC_FREEZE_TIME are read per grade, so grade must
	/// index each of those tables.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "ShotgunStandby";
		RUN_ANI = "ShotgunRun";
		RUN_SHOOT = "ShotgunRunShoot";
		STANDBY_SHOOT = "ShotgunStandbyShoot";
		STANDBY_SHOOT_FOR_RUN = "ShotgunStandbyShootForRun";
		STANDBY_DROP = "ShotgunStandbyDrop";
		STANDBY_HIT = "ShotgunStandbyHit";
		RUN_HIT = "ShotgunRunHit";
		STANDBY_READY_WEAPON = "ShotgunStandbyReady";
		RUN_READY_WEAPON = "ShotgunRunReady";
		DIE_ANI = "ShotgunDie";

		ATTACK = Shotgun_E_Data.ATTACK[grade];
		MAX_AMMO = Shotgun_E_Data.MAX_AMMO[grade];
		CD = Shotgun_E_Data.CD[grade];
		CRITICAL_RATE = Shotgun_E_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Shotgun_E_Data.MAX_MISS_RATE;
		SHOOT_FAN_ANGLE = Shotgun_E_Data.SHOOT_FAN_ANGLE;
		SHOOT_RAND_ANGLE = Shotgun_E_Data.SHOOT_RAND_ANGLE;
		SHOOT_LINE_NUM = Shotgun_E_Data.SHOOT_LINE_NUM;
		CAMERA_SHAKE_TIME = Shotgun_E_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Shotgun_E_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Shotgun_E_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Shotgun_E_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Shotgun_E_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Shotgun_E_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Shotgun_E_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Shotgun_E_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Shotgun_E_Data.BULLET_HIT_GROUND_LIMITED;
		NEAR_SHIFT = 110;
		SPEED_X = Shotgun_E_Data.SPEED_X;
		ATTACK_RADIUS = Shotgun_E_Data.ATTACK_RADIUS[grade];
		RETREAT_MAX = Shotgun_E_Data.RETREAT_MAX;
		RETREAT_MIN = Shotgun_E_Data.RETREAT_MIN;
		NPC_FREEZE_TIME = Shotgun_E_Data.NPC_FREEZE_TIME[grade];
		// muzzle flash: ahead of and above the player's origin
		SHOOT_POSITION_OFFSET_X = 110;
		SHOOT_POSITION_OFFSET_Y = 90;
	}

	protected override void UpdateShoot()
	{
		if (_currentState == BasePlayerState.DIE)
		{
			return;
		}
		_CDTimeLeft -= Time.deltaTime;
		_onShoot = false;
		IController _control = _basicPlayer.GetController();
		// A dry pull counts toward switching to fists, the same as for the other shotgun.
		if (_control.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_DOWN && _CDTimeLeft <= 0 && !_onReadyWeapon)
		{
			if (_ammo.IsEmpty())
			{
				PlaySoundByID(WEAPON_EMPTY_SOUND);
				_basicPlayer.GetCVManager().PlayAmmoEmptySound();
				_changeToFistTimeLeft -= 1;
				if (_changeToFistTimeLeft <= 0)
				{
					_basicPlayer.ChangeCurentWeaponStateToFist();
					_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
				}
			}
			else
			{
				_CDTimeLeft = CD;
				_ammo.DecreaseValueSafe(1);
				_onShoot = true;
				// Spread and target search match the other shotgun, but nothing is damaged here;
				// the chosen target only decides _shouldFreeze.
				float _randRadian = Random.Range(-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE) * Mathf.Deg2Rad;
				float _randRadianScale = _randRadian * LevelConstants.Z_Y_RATIO;
				if (_basicPlayer.IsFaceLeft())
				{
					if (_randRadian > 0)
					{
						_randRadian = Mathf.PI - _randRadian;
						_randRadianScale = Mathf.PI - _randRadianScale;
					}
					else
					{
						_randRadian = -Mathf.PI - _randRadian;
						_randRadianScale = -Mathf.PI - _randRadianScale;
					}
				}
				BasicPlayer _enemyPlayer = null;
				if (_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire())
				{
					_enemyPlayer = NearestEnemyOnShootLine(_randRadian);
				}
				BaseNPC _npc = NearestNPCOnShootLine(_randRadian);
				BaseContainer _container = NearestContainerOnShootLine(_randRadian);
				BaseBarrier _barrier = NearestBarrierOnShootLine(_randRadian);
				DefendTarget _defendTarget = NearestDefendTargetOnShootLine(_randRadian);
				float _shootDistance = GlobalVars.GetScreenWidth() * 2;
				if (_basicPlayer.IsFaceLeft())
				{
					_shootDistance = -_shootDistance;
				}
				Vector3 _relativePos = new Vector3();
				_relativePos = _playerTransform.position;
				_relativePos.x += Mathf.Abs(_shootDistance) * Mathf.Cos(_randRadian);
				_relativePos.z += Mathf.Abs(_shootDistance) * Mathf.Sin(_randRadian);
				_relativePos.y = _relativePos.z * LevelConstants.Z_Y_RATIO;
				_relativePos -= _playerTransform.position;
				
				int _forAttackType = (int)ForAttackType.NONE;
				Vector3 _destPosition = _basicPlayer.GetPosition();
				_destPosition.x += _shootDistance;
				
				if (_enemyPlayer != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _enemyPlayer.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _enemyPlayer.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _enemyPlayer.GetPosition();
						_forAttackType = (int)ForAttackType.ENEMY_PLAYER;
					}
				}
				
				if (_npc != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _npc.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _npc.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _npc.GetPosition();
						_forAttackType = (int)ForAttackType.NPC;
					}
				}
				
				if (_container != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _container.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _container.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _container.GetPosition();
						_forAttackType = (int)ForAttackType.CONTAINER;
					}
				}
				
				if (_barrier != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _barrier.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _barrier.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _barrier.GetPosition();
						_forAttackType = (int)ForAttackType.BARRIER;
					}
				}
				
				if (_defendTarget != null)
				{
					if ((_basicPlayer.IsFaceLeft() && _defendTarget.GetPosition().x >= _destPosition.x) || (!_basicPlayer.IsFaceLeft() && _defendTarget.GetPosition().x <= _destPosition.x))
					{
						_destPosition = _defendTarget.GetPosition();
						_forAttackType = (int)ForAttackType.DEFEND_TARGET;
					}
				}
				
				// A target further than NEAR_SHIFT from the player in x and z is dropped.
				if (Vector2.Distance(new Vector2(_playerTransform.position.x, _playerTransform.position.z), new Vector2(_destPosition.x, _destPosition.z)) > NEAR_SHIFT)
				{
					_forAttackType = (int)ForAttackType.NONE;
				}
				
				// A target behind the player by more than half of NEAR_SHIFT is also dropped. For
				// example, facing right from x = 1000 with NEAR_SHIFT 110, an NPC at x = 960 on
				// the same z still counts, but one at x = 940 does not.
				if (_basicPlayer.IsFaceLeft())
				{
					if (_destPosition.x > _playerTransform.position.x + NEAR_SHIFT * 0.5f)
					{
						_forAttackType = (int)ForAttackType.NONE;
					}
				}
				else
				{
					if (_destPosition.x < _playerTransform.position.x - NEAR_SHIFT * 0.5f)
					{
						_forAttackType = (int)ForAttackType.NONE;
					}
				}
				
				bool _shouldFreeze = false;
				if (_forAttackType != (int)ForAttackType.NONE)
				{
					_shouldFreeze = true;
				}
				
				// The arrow spawns at a position truncated to int, with its x speed signed by
				// facing. It carries damage ATTACK × ATTACK_RATIO, radius ATTACK_RADIUS +
				// EPL_RANGE_INC, and freeze time NPC_FREEZE_TIME × CNT_RATIO; _shouldFreeze passes
				// on the close-target result.
				if (_basicPlayer.IsFaceLeft())
				{
					MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateFreezeArrow((int)(_playerTransform.position.x - NEAR_SHIFT), (int)_playerTransform.position.z, -SPEED_X, ATTACK * _basicPlayer.ATTACK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, _shouldFreeze, _basicPlayer, _basicPlayer.GetRuntimeID(), NPC_FREEZE_TIME * _basicPlayer.CNT_RATIO);
				}
				else
				{
					MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateFreezeArrow((int)(_playerTransform.position.x + NEAR_SHIFT), (int)_playerTransform.position.z, SPEED_X, ATTACK * _basicPlayer.ATTACK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC, RETREAT_MAX, RETREAT_MIN, _shouldFreeze, _basicPlayer, _basicPlayer.GetRuntimeID(), NPC_FREEZE_TIME * _basicPlayer.CNT_RATIO);
				}
				MonoBasicLevel.levelManager.GetParticleManager().ActFreezeSmoke(_playerTransform.position, _basicPlayer.IsFaceLeft());
				
				ShowGunFireEffect(_relativePos, _basicPlayer.IsFaceLeft());
				PlaySoundByID(WEAPON_FIRE_SOUND);
			}
		}
	}
	
	/// <summary>
	/// Shows only the muzzle flash and camera shake; no shell is ejected for this weapon.
	/// </summary>
	private void ShowGunFireEffect(Vector3 relativeTargetPos, bool attackFaceLeft)
	{
		float posX = _playerTransform.position.x;
		float posY = _playerTransform.position.y;
		float posZ = _playerTransform.position.z;
		
		if (_basicPlayer.IsFaceLeft())
		{
			posX -= SHOOT_POSITION_OFFSET_X;
		}
		else
		{
			posX += SHOOT_POSITION_OFFSET_X;
		}
		posY += SHOOT_POSITION_OFFSET_Y;
		_gunFirer.ActFlash(posX, posY, posZ, attackFaceLeft);
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
	}
}
