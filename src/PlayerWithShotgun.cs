/*
 * Runs a player's shotgun weapon state. Each frame Core runs the base update and, unless the level
 * is paused, calls UpdateShoot (only while IsStart returns false), then UpdateAnimation, then
 * ticks the GunFirer flash effect. A shot uses one ammo, restarts the cooldown and casts
 * SHOOT_LINE_NUM pellet lines spread over a fan. Each line stops at the nearest target along the
 * facing direction, rolls for a miss and a critical, then deals damage. UpdateShoot sets _onShoot
 * and UpdateAnimation reads it in the same frame, so shooting must run before animation. Repeated
 * trigger presses with no ammo eventually switch the player to fists.
 */
using BasicLevelDefs;
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class PlayerWithShotgun : BasePlayerState
{
	/// <summary>
	/// Number of trigger presses with no ammo before the weapon switches to fists. It is static, so
	/// every instance shares it, and it is kept out of serialization.
	/// </summary>
	[NonSerialized]
	protected static int CHANGE_TO_FIST_LIMIT_TIMES = 3;

	/// <summary>
	/// True only for the frame in which a shot fired. UpdateShoot clears it and UpdateAnimation
	/// uses it to restart the shoot clips.
	/// </summary>
	protected bool _onShoot;

	protected GunFirer _gunFirer;

	protected Counter _ammo;

	/// <summary>
	/// Counted down by deltaTime in every UpdateShoot and set to CD when a shot fires. Firing is
	/// allowed only once it is at or below zero, and it keeps going negative while idle.
	/// </summary>
	protected float _CDTimeLeft;

	/// <summary>
	/// Clip names used as keys into _playerAnimation. InitData(grade) fills them, along with the
	/// numeric tuning fields below, before InitAnimation indexes the clips.
	/// </summary>
	protected string STANDBY_ANI;

	protected string RUN_ANI;

	protected string RUN_SHOOT;

	protected string STANDBY_SHOOT;

	protected string STANDBY_SHOOT_FOR_RUN;

	protected string STANDBY_DROP;

	protected string STANDBY_HIT;

	protected string RUN_HIT;

	protected string STANDBY_READY_WEAPON;

	protected string RUN_READY_WEAPON;

	protected string DIE_ANI;

	/// <summary>
	/// Current damage per pellet. SetInfiniteBuff rewrites it from _baseAttack, so repeated buffs
	/// replace each other instead of stacking.
	/// </summary>
	protected int ATTACK;

	protected int MAX_AMMO;

	protected float CD;

	protected float CRITICAL_RATE;

	protected float MAX_MISS_RATE;

	/// <summary>
	/// Half-width of the pellet fan in degrees. SHOOT_RAND_ANGLE is the random jitter around each
	/// line's centre, and SHOOT_LINE_NUM is the pellet count.
	/// </summary>
	protected int SHOOT_FAN_ANGLE;

	protected int SHOOT_RAND_ANGLE;

	protected int SHOOT_LINE_NUM;

	protected int RETREAT_DISTANCE;

	protected int SHOOT_POSITION_OFFSET_X;

	protected int SHOOT_POSITION_OFFSET_Y;

	protected float CAMERA_SHAKE_TIME;

	protected float CAMERA_SHAKE_RANGE;

	protected Vector3 BULLET_INIT_POSITION_SHIFT;

	protected Vector2 BULLET_INIT_SPEED_X_RANGE;

	protected Vector2 BULLET_INIT_SPEED_Y_RANGE;

	protected Vector2 BULLET_INIT_SPEED_Z_RANGE;

	protected Vector2 BULLET_INIT_SCALE_RANGE;

	protected int BULLET_ROTATE_SPEED;

	protected int BULLET_HIT_GROUND_LIMITED;

	/// <summary>
	/// Decremented on each trigger press with no ammo. At zero the weapon switches to fists and the
	/// counter refills to CHANGE_TO_FIST_LIMIT_TIMES.
	/// </summary>
	protected int _changeToFistTimeLeft;

	/// <summary>
	/// Snapshot of ATTACK as loaded, used as the base that SetInfiniteBuff scales.
	/// </summary>
	protected int _baseAttack;

	public PlayerWithShotgun(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int weaponID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, weaponControlID, weaponID)
	{
		// Must run first, because MAX_AMMO, ATTACK, SHOOT_LINE_NUM and the clip names used on the
		// following lines come from it.
		InitData(grade);
		_onShoot = false;
		_gunFirer = new GunFirer(PlayerData.CORE_FIRE_TYPE_NUM, gunFireView, SHOOT_LINE_NUM);
		// The +0.001f keeps float rounding from cutting a whole number down. For example, 30 * 1.1
		// may come out as 32.99998, and the cast would turn that into 32 instead of 33.
		_ammo = new Counter((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + 0.001f));
		_CDTimeLeft = 0f;
		_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
		_baseAttack = ATTACK;
		InitAnimation();
	}

	/// <summary>
	/// Puts the shoot, hit and run-ready clips on additive layer 1 so they overlay the base loops.
	/// Standby-ready blends on layer 2, and death sits on layer 10 with ClampForever so it holds
	/// its last pose above everything. It also randomizes the first eye-blink delay. Reset calls it
	/// again.
	/// </summary>
	public override void InitAnimation()
	{
		_playerAnimation[STANDBY_SHOOT].layer = 1;
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_SHOOT_FOR_RUN].layer = 1;
		_playerAnimation[STANDBY_SHOOT_FOR_RUN].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_SHOOT].layer = 1;
		_playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 1.5f;
		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_HIT].speed = 2f;
		_playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		_playerAnimation[RUN_READY_WEAPON].time = 0.1f;
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
		_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.FLAP_EYE_CYCLE;
	}

	public override void Core()
	{
		base.Core();
		if (!MonoBasicLevel.levelManager.IsPause())
		{
			if (!MonoBasicLevel.levelManager.IsStart())
			{
				UpdateShoot();
			}
			UpdateAnimation();
			_gunFirer.Core();
		}
	}

	public override int GetAmmoMax()
	{
		return _ammo.GetMaxValue();
	}

	public override int GetAmmo()
	{
		return _ammo.GetValue();
	}

	public override void IncreaseAmmo(int value)
	{
		_ammo.IncreaseValueSafe(value);
	}

	public override void IncreaseAmmoByRatio(float ratio)
	{
		_ammo.IncreaseRatioSafe(ratio);
	}

	public override void SetInfiniteBuff(float ammoBuff, float atkBuff)
	{
		// Recomputes capacity from MAX_AMMO each call. For example, MAX_AMMO 30, AMO_RATIO 1.0 and
		// ammoBuff 0.5 give 30 + 15 + 0.001, which casts to 45. Attack is likewise rebuilt from
		// _baseAttack, so _baseAttack 10 with atkBuff 0.2 gives 12.
		_ammo.ResetMaxValue((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + MAX_AMMO * ammoBuff + 0.001f));
		ATTACK = (int)(_baseAttack * (1f + atkBuff));
	}

	/// <summary>
	/// Picks clips from _currentState. In DIE it starts the death clip and face only when the clip
	/// is not already playing, so the death clip is not restarted every frame. Other states layer
	/// the blink, hit, shoot and ready-weapon overlays.
	/// </summary>
	private void UpdateAnimation()
	{
		if (_currentState == DIE)
		{
			if (_playerAnimation.IsPlaying(DIE_ANI))
			{
				return;
			}
			_playerAnimation.Stop();
			_playerAnimation.Play(DIE_ANI);
			_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
		}
		else
		{
			if (_currentState == STANDBY)
			{
				_playerAnimation.CrossFade(STANDBY_ANI);
			}
			else if (_currentState == RUN)
			{
				if (_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
				{
					_playerAnimation.Stop(STANDBY_READY_WEAPON);
				}
				if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
				{
					// Carries the standby recoil's progress into the run variant, rescaled by
					// 65/40; for example, 0.4 becomes 0.65. This lets the shot continue without a
					// jump when the player starts running.
					float shootNormalizedTime = _playerAnimation[STANDBY_SHOOT].normalizedTime * 65f / 40f;
					_playerAnimation.Stop(STANDBY_SHOOT);
					_playerAnimation.Play(STANDBY_SHOOT_FOR_RUN);
					_playerAnimation[STANDBY_SHOOT_FOR_RUN].normalizedTime = shootNormalizedTime;
				}
				// A fade time of zero switches to the run loop at once.
				_playerAnimation.CrossFade(RUN_ANI, 0f);
			}
			// Blink timer. When it drops below zero it gets a new random delay in [0,
			// FLAP_EYE_CYCLE] and plays the second blink face with probability FLAP2_EYE_POSS,
			// otherwise the first.
			if (_flapEyeLeftTime >= 0f)
			{
				_flapEyeLeftTime -= Time.deltaTime;
			}
			else
			{
				_flapEyeLeftTime = UnityEngine.Random.value * BasePlayerState.FLAP_EYE_CYCLE;
				if (UnityEngine.Random.value >= BasePlayerState.FLAP2_EYE_POSS)
				{
					_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
				}
				else
				{
					_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
				}
			}
			if (_basicPlayer.IsUnderAttacking())
			{
				// While under attack the run loop plays at 2.5 instead of 1.3, and the hit face is
				// reapplied every frame.
				_playerAnimation[RUN_ANI].speed = 2.5f;
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
			}
			else
			{
				_playerAnimation[RUN_ANI].speed = 1.3f;
				bool isHitPlaying = _playerAnimation.IsPlaying(STANDBY_HIT);
				float hitNormalizedTime = _playerAnimation[STANDBY_HIT].normalizedTime;
				// The additive standby hit overlay is stopped once it has played through at least
				// once (normalizedTime >= 1).
				if (isHitPlaying && hitNormalizedTime >= 1f)
				{
					_playerAnimation.Stop(STANDBY_HIT);
				}
			}
			if (_onShoot)
			{
				if (_currentState == STANDBY)
				{
					if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
					{
						// A shot fired while the standby recoil is still playing rewinds it to
						// zero, so each shot restarts the recoil.
						_playerAnimation[STANDBY_SHOOT].time = 0f;
					}
					else
					{
						_playerAnimation.Play(STANDBY_SHOOT);
					}
				}
				else if (_currentState == RUN)
				{
					// The run recoil always restarts from 0.02 seconds into the clip.
					_playerAnimation[RUN_SHOOT].time = 0.02f;
					_playerAnimation.Play(RUN_SHOOT);
				}
			}
			if (_basicPlayer.JustOnHit())
			{
				if (_currentState == STANDBY)
				{
					if (!_playerAnimation.IsPlaying(STANDBY_HIT))
					{
						_playerAnimation.Play(STANDBY_HIT);
					}
				}
				else if (_currentState == RUN && !_playerAnimation.IsPlaying(RUN_HIT))
				{
					_playerAnimation.Play(RUN_HIT);
				}
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
			}
			if (_onReadyWeapon)
			{
				// Clears the flag here. UpdateShoot refuses to fire while it is set, so firing
				// resumes on the next Core after the ready clip is triggered.
				_onReadyWeapon = false;
				if (_currentState == STANDBY)
				{
					if (!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
					{
						_playerAnimation.Play(STANDBY_READY_WEAPON);
					}
				}
				else if (_currentState == RUN && !_playerAnimation.IsPlaying(RUN_READY_WEAPON))
				{
					_playerAnimation.Play(RUN_READY_WEAPON);
				}
			}
		}
	}

	/// <summary>
	/// Fires on the frame the button with ID _weaponControlID + 1 reports BUTTON_DOWN, once the
	/// cooldown has run out and no weapon-ready is pending. It is virtual, so subclasses can
	/// replace the firing logic.
	/// </summary>
	protected virtual void UpdateShoot()
	{
		if (_currentState == DIE)
		{
			return;
		}
		_CDTimeLeft -= Time.deltaTime;
		_onShoot = false;
		IController controller = _basicPlayer.GetController();
		if (controller.GetButtonStateByID(_weaponControlID + 1) != GlobalVars.BUTTON_DOWN || _CDTimeLeft > 0 || _onReadyWeapon)
		{
			return;
		}
		if (_ammo.IsEmpty())
		{
			// An empty press plays the click and a voice line. With a limit of 3, the third empty
			// press switches to fists and refills the counter.
			PlaySoundByID(BasePlayerState.WEAPON_EMPTY_SOUND);
			_basicPlayer.GetCVManager().PlayAmmoEmptySound();
			if ((_changeToFistTimeLeft -= 1) <= 0)
			{
				_basicPlayer.ChangeCurentWeaponStateToFist();
				_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
			}
			return;
		}
		_CDTimeLeft = CD;
		_ammo.DecreaseValueSafe(1);
		_onShoot = true;
		float[] shootDistances = new float[SHOOT_LINE_NUM];
		Vector3[] relativeTargetPositions = new Vector3[SHOOT_LINE_NUM];
		float[] flashRadians = new float[SHOOT_LINE_NUM];
		float angleStep = (float)(SHOOT_FAN_ANGLE * 2 / SHOOT_LINE_NUM);
		for (int i = 0; i < SHOOT_LINE_NUM; i++)
		{
			float lineCenterAngle = SHOOT_FAN_ANGLE - angleStep * i;
			// Adds a random offset of up to ±SHOOT_RAND_ANGLE degrees to the line centre, then
			// converts the result to radians.
			float randRadian = UnityEngine.Random.Range(lineCenterAngle - SHOOT_RAND_ANGLE, lineCenterAngle + SHOOT_RAND_ANGLE) * ((float)Math.PI / 180f);
			flashRadians[i] = randRadian * LevelConstants.Z_Y_RATIO;
			// Mirrors the angle across the vertical axis when facing left, keeping the sign of the
			// vertical component. For example, 0.2 becomes π - 0.2 ≈ 2.94 and -0.2 becomes -2.94,
			// while 0 maps to -π.
			if (_basicPlayer.IsFaceLeft())
			{
				if (randRadian > 0f)
				{
					randRadian = (float)Math.PI - randRadian;
					flashRadians[i] = (float)Math.PI - flashRadians[i];
				}
				else
				{
					randRadian = -(float)Math.PI - randRadian;
					flashRadians[i] = -(float)Math.PI - flashRadians[i];
				}
			}
			BasicPlayer enemy = null;
			// Other players are only candidate targets in PvP with friendly fire on.
			if (_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire())
			{
				enemy = NearestEnemyOnShootLine(randRadian);
			}
			BaseNPC baseNPC = NearestNPCOnShootLine(randRadian);
			BaseContainer baseContainer = NearestContainerOnShootLine(randRadian);
			BaseBarrier baseBarrier = NearestBarrierOnShootLine(randRadian);
			DefendTarget defendTarget = NearestDefendTargetOnShootLine(randRadian);
			// By default the line runs twice the screen width, with its sign following the facing.
			// If nothing is hit, or the hit rolls a miss, this full length and the far endpoint
			// are kept.
			shootDistances[i] = GlobalVars.GetScreenWidth() * 2;
			if (_basicPlayer.IsFaceLeft())
			{
				shootDistances[i] = 0f - shootDistances[i];
			}
			relativeTargetPositions[i] = _playerTransform.position;
			relativeTargetPositions[i].x += Mathf.Abs(shootDistances[i]) * Mathf.Cos(randRadian);
			relativeTargetPositions[i].z += Mathf.Abs(shootDistances[i]) * Mathf.Sin(randRadian);
			// Height is derived from the endpoint's world z through Z_Y_RATIO before the player
			// position is subtracted to make the point relative.
			relativeTargetPositions[i].y = relativeTargetPositions[i].z * LevelConstants.Z_Y_RATIO;
			relativeTargetPositions[i] -= _playerTransform.position;
			int forAttackType = (int)ForAttackType.NONE;
			Vector3 destPosition = _basicPlayer.GetPosition();
			destPosition.x += shootDistances[i];
			// Each candidate replaces the current stop point if it lies at or before it along the
			// facing direction, comparing x only. Later kinds win ties, so the order enemy, NPC,
			// container, barrier, defend target matters. forAttackType records which one won, and 0 means
			// nothing was hit.
			if (enemy != null && ((_basicPlayer.IsFaceLeft() && enemy.GetPosition().x >= destPosition.x) || (!_basicPlayer.IsFaceLeft() && enemy.GetPosition().x <= destPosition.x)))
			{
				destPosition = enemy.GetPosition();
				forAttackType = (int)ForAttackType.ENEMY_PLAYER;
			}
			if (baseNPC != null && ((_basicPlayer.IsFaceLeft() && baseNPC.GetPosition().x >= destPosition.x) || (!_basicPlayer.IsFaceLeft() && baseNPC.GetPosition().x <= destPosition.x)))
			{
				destPosition = baseNPC.GetPosition();
				forAttackType = (int)ForAttackType.NPC;
			}
			if (baseContainer != null && ((_basicPlayer.IsFaceLeft() && baseContainer.GetPosition().x >= destPosition.x) || (!_basicPlayer.IsFaceLeft() && baseContainer.GetPosition().x <= destPosition.x)))
			{
				destPosition = baseContainer.GetPosition();
				forAttackType = (int)ForAttackType.CONTAINER;
			}
			if (baseBarrier != null && ((_basicPlayer.IsFaceLeft() && baseBarrier.GetPosition().x >= destPosition.x) || (!_basicPlayer.IsFaceLeft() && baseBarrier.GetPosition().x <= destPosition.x)))
			{
				destPosition = baseBarrier.GetPosition();
				forAttackType = (int)ForAttackType.BARRIER;
			}
			if (defendTarget != null && ((_basicPlayer.IsFaceLeft() && defendTarget.GetPosition().x >= destPosition.x) || (!_basicPlayer.IsFaceLeft() && defendTarget.GetPosition().x <= destPosition.x)))
			{
				destPosition = defendTarget.GetPosition();
				forAttackType = (int)ForAttackType.DEFEND_TARGET;
			}
			float missingDistance = 0f;
			// Enemy players are never checked for a miss. Other kinds roll IsMissing with their
			// signed x distance, and on a hit the line's endpoint and distance are shortened to
			// the target. A critical doubles the damage.
			switch (forAttackType)
			{
			case (int)ForAttackType.ENEMY_PLAYER:
				if (IsCritical(CRITICAL_RATE))
				{
					enemy.BeAttack(ATTACK * 2f * _basicPlayer.ATTACK_RATIO);
				}
				else
				{
					enemy.BeAttack(ATTACK * _basicPlayer.ATTACK_RATIO);
				}
				break;
			case (int)ForAttackType.NPC:
			{
				missingDistance = baseNPC.GetPosition().x - _playerTransform.position.x;
				// A zero x-distance is forced to ±1 by facing. This keeps the knockback side (missingDistance
				// < 0) and the miss roll well defined.
				if (missingDistance == 0f)
				{
					if (_basicPlayer.IsFaceLeft())
					{
						missingDistance = -1f;
					}
					else
					{
						missingDistance = 1f;
					}
				}
				if (IsMissing(missingDistance, MAX_MISS_RATE))
				{
					break;
				}
				relativeTargetPositions[i] = baseNPC.GetPosition() - _playerTransform.position;
				shootDistances[i] = missingDistance;
				if (IsCritical(CRITICAL_RATE))
				{
					// When the NPC faces the same way as the shooter, the knockback angle is flat,
					// 0 or π depending on the NPC's facing. Otherwise the knockback follows the
					// pellet's angle.
					if (baseNPC.IsFaceLeft() == _basicPlayer.IsFaceLeft())
					{
						baseNPC.BeHit(missingDistance < 0f, ATTACK * 2f * _basicPlayer.ATTACK_RATIO, RETREAT_DISTANCE, (float)Math.PI * (baseNPC.IsFaceLeft() ? 0 : 1), _basicPlayer);
					}
					else
					{
						baseNPC.BeHit(missingDistance < 0f, ATTACK * 2f * _basicPlayer.ATTACK_RATIO, RETREAT_DISTANCE, randRadian, _basicPlayer);
					}
					// Leech and the chance to slow the NPC use the same damage that was dealt.
					_basicPlayer.ActLeech(ATTACK * 2f * _basicPlayer.ATTACK_RATIO);
					if (UnityEngine.Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
					{
						baseNPC.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
					}
				}
				else
				{
					if (baseNPC.IsFaceLeft() == _basicPlayer.IsFaceLeft())
					{
						baseNPC.BeHit(missingDistance < 0f, ATTACK * _basicPlayer.ATTACK_RATIO, RETREAT_DISTANCE, (float)Math.PI * (baseNPC.IsFaceLeft() ? 0 : 1), _basicPlayer);
					}
					else
					{
						baseNPC.BeHit(missingDistance < 0f, ATTACK * _basicPlayer.ATTACK_RATIO, RETREAT_DISTANCE, randRadian, _basicPlayer);
					}
					_basicPlayer.ActLeech(ATTACK * _basicPlayer.ATTACK_RATIO);
					if (UnityEngine.Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
					{
						baseNPC.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
					}
				}
				// Checked after each NPC hit, so one shot can trigger it once per pellet that
				// connects.
				AchivementGeneralLogic.CheckWeaponKillAchievement(_basicPlayer, baseNPC, AchivementGeneralLogicData.SHOTGUN_KILL_A);
				break;
			}
			case (int)ForAttackType.CONTAINER:
			{
				missingDistance = baseContainer.GetPosition().x - _playerTransform.position.x;
				if (missingDistance == 0f)
				{
					if (_basicPlayer.IsFaceLeft())
					{
						missingDistance = -1f;
					}
					else
					{
						missingDistance = 1f;
					}
				}
				if (!IsMissing(missingDistance, MAX_MISS_RATE))
				{
					relativeTargetPositions[i] = baseContainer.GetPosition() - _playerTransform.position;
					shootDistances[i] = missingDistance;
					if (IsCritical(CRITICAL_RATE))
					{
						baseContainer.BeHit(missingDistance < 0f, ATTACK * 2f * _basicPlayer.ATTACK_RATIO);
					}
					else
					{
						baseContainer.BeHit(missingDistance < 0f, ATTACK * _basicPlayer.ATTACK_RATIO);
					}
				}
				break;
			}
			case (int)ForAttackType.BARRIER:
				// Barriers take no damage. A hit only shortens the pellet line, so the barrier
				// blocks it.
				missingDistance = baseBarrier.GetPosition().x - _playerTransform.position.x;
				if (missingDistance == 0f)
				{
					if (_basicPlayer.IsFaceLeft())
					{
						missingDistance = -1f;
					}
					else
					{
						missingDistance = 1f;
					}
				}
				if (!IsMissing(missingDistance, MAX_MISS_RATE))
				{
					relativeTargetPositions[i] = baseBarrier.GetPosition() - _playerTransform.position;
					shootDistances[i] = missingDistance;
				}
				break;
			case (int)ForAttackType.DEFEND_TARGET:
			{
				missingDistance = defendTarget.GetPosition().x - _playerTransform.position.x;
				if (missingDistance == 0f)
				{
					if (_basicPlayer.IsFaceLeft())
					{
						missingDistance = -1f;
					}
					else
					{
						missingDistance = 1f;
					}
				}
				if (IsMissing(missingDistance, MAX_MISS_RATE))
				{
					break;
				}
				relativeTargetPositions[i] = defendTarget.GetPosition() - _playerTransform.position;
				shootDistances[i] = missingDistance;
				if (IsCritical(CRITICAL_RATE))
				{
					defendTarget.BeHit(ATTACK * 2f * _basicPlayer.ATTACK_RATIO);
				}
				else
				{
					defendTarget.BeHit(ATTACK * _basicPlayer.ATTACK_RATIO);
				}
				break;
			}
			}
		}
		// One flash for all lines and one fire sound per shot, issued after every pellet has been
		// resolved.
		ShowGunFireEffect(flashRadians, shootDistances, relativeTargetPositions, _basicPlayer.IsFaceLeft());
		PlaySoundByID(BasePlayerState.WEAPON_FIRE_SOUND);
	}

	/// <summary>
	/// Offsets the muzzle point by SHOOT_POSITION_OFFSET_X in the facing direction and by
	/// SHOOT_POSITION_OFFSET_Y upward, then draws the flashes and shakes the camera. It also ejects
	/// a shell from BULLET_INIT_POSITION_SHIFT, with the x mirrored when attackFaceLeft.
	/// </summary>
	protected virtual void ShowGunFireEffect(float[] randRadian, float[] distance, Vector3[] relativeTargetPos, bool attackFaceLeft)
	{
		float posX = _playerTransform.position.x;
		float y = _playerTransform.position.y;
		float z = _playerTransform.position.z;
		if (_basicPlayer.IsFaceLeft())
		{
			posX -= SHOOT_POSITION_OFFSET_X;
		}
		else
		{
			posX += SHOOT_POSITION_OFFSET_X;
		}
		y += SHOOT_POSITION_OFFSET_Y;
		_gunFirer.ActFlash(posX, y, z, distance, randRadian, relativeTargetPos, attackFaceLeft);
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		Vector3 bulletShellInitPos = BULLET_INIT_POSITION_SHIFT;
		if (attackFaceLeft)
		{
			bulletShellInitPos.x = 0f - bulletShellInitPos.x;
		}
		MonoBasicLevel.levelManager.GetParticleManager().ActBulletShell(_playerTransform.position + bulletShellInitPos, _basicPlayer.IsFaceLeft(), BULLET_INIT_SPEED_X_RANGE, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_INIT_SCALE_RANGE, BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED);
	}

	/// <summary>
	/// Clears the cooldown, reapplies the clip settings and resets the firer. Ammo and the fist
	/// counter are left as they were.
	/// </summary>
	public override void Reset(Vector3 pos, bool isFaceLeft)
	{
		base.Reset(pos, isFaceLeft);
		_CDTimeLeft = 0f;
		InitAnimation();
		_gunFirer.Reset();
	}

	/// <summary>
	/// Runs UpdateAnimation right away so the state left by base.SetDied shows without waiting for
	/// a Core, which skips animation while the level is paused.
	/// </summary>
	public override void SetDied()
	{
		base.SetDied();
		UpdateAnimation();
	}

	/// <summary>
	/// Only ticks the firer, so flashes already on screen keep updating while no shooting or
	/// animation runs.
	/// </summary>
	public override void InactiveUpdate()
	{
		_gunFirer.Core();
	}
}
