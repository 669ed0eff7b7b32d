/*
 * Pistol variant D: it fills the inherited tuning fields with its own clip names and with stats
 * from Pistol_D_Data, then replaces the pistol's animation setup and per-frame update. Shooting
 * clips are driven by the inherited _onShoot flag rather than a held-trigger flag. InitData runs
 * during base construction, before InitAnimation needs these names.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerWithPistol_D : PlayerWithPistol
{
	// grade picks the per-grade entries of Pistol_D_Data.
	public PlayerWithPistol_D(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, gunFireView, weaponControlID, WeaponGeneralLogicData.PISTOL_D, grade)
	{
	}

	/// <summary>
	/// Only ATTACK, MAX_AMMO and CD come from the per-grade tables. The other values are the same
	/// for every grade.
	/// </summary>
	protected override void InitData(int grade)
	{
		STANDBY_ANI = "PistolStandby";
		RUN_ANI = "PistolRun";
		RUN_SHOOT = "PistolRunShoot";
		STANDBY_SHOOT = "PistolStandbyShoot";
		STANDBY_HOLD = "PistolStandbyHold";
		STANDBY_DROP = "PistolStandbyDrop";
		STANDBY_HIT = "PistolStandbyHit";
		RUN_HIT = "PistolRunHit";
		STANDBY_READY_WEAPON = "PistolStandbyReady";
		RUN_READY_WEAPON = "PistolRunReady";
		DIE_ANI = "PistolDie";

		ATTACK = Pistol_D_Data.ATTACK[grade];
		MAX_AMMO = Pistol_D_Data.MAX_AMMO[grade];
		CD = Pistol_D_Data.CD[grade];
		CRITICAL_RATE = Pistol_D_Data.CRITICAL_RATE;
		MAX_MISS_RATE = Pistol_D_Data.MAX_MISS_RATE;
		SHOOT_RAND_ANGLE = Pistol_D_Data.SHOOT_RAND_ANGLE;
		CAMERA_SHAKE_TIME = Pistol_D_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = Pistol_D_Data.CAMERA_SHAKE_RANGE;
		BULLET_INIT_POSITION_SHIFT = Pistol_D_Data.BULLET_INIT_POSITION_SHIFT;
		BULLET_INIT_SPEED_X_RANGE = Pistol_D_Data.BULLET_INIT_SPEED_X_RANGE;
		BULLET_INIT_SPEED_Y_RANGE = Pistol_D_Data.BULLET_INIT_SPEED_Y_RANGE;
		BULLET_INIT_SPEED_Z_RANGE = Pistol_D_Data.BULLET_INIT_SPEED_Z_RANGE;
		BULLET_INIT_SCALE_RANGE = Pistol_D_Data.BULLET_INIT_SCALE_RANGE;
		BULLET_ROTATE_SPEED = Pistol_D_Data.BULLET_ROTATE_SPEED;
		BULLET_HIT_GROUND_LIMITED = Pistol_D_Data.BULLET_HIT_GROUND_LIMITED;
		// muzzle flash: ahead of and above the player's origin
		SHOOT_POSITION_OFFSET_X = 90;
		SHOOT_POSITION_OFFSET_Y = 110;
	}

	/// <summary>
	/// Unlike the autogun setup, no shoot clip speed is tied to CD, and STANDBY_SHOOT_ONCE,
	/// STANDBY_HOLD and STANDBY_DROP are not configured. Standby hit plays at 1.5.
	/// </summary>
	public override void InitAnimation()
	{
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;

		_playerAnimation[RUN_SHOOT].layer = 1;
		_playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;

		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 2f * 0.75f;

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
			
		_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
	}
	protected override void UpdateAnimation()
	{
		if(_currentState == DIE)
		{
			if(!_playerAnimation.IsPlaying(DIE_ANI))
			{
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
			}
		}
		else
		{
			// Standby only handles the idle base here. The shoot clip is started by the _onShoot
			// block below.
			if(_currentState == STANDBY)
			{
				if(_playerAnimation.IsPlaying(RUN_ANI))
				{
					_playerAnimation.CrossFade(STANDBY_ANI);
				}		
				else
				{
					_playerAnimation.CrossFadeQueued(STANDBY_ANI,0,QueueMode.CompleteOthers);
				}
			}
			else if(_currentState == RUN)
			{
				// Carries the shot's progress from the standby clip into the run overlay via
				// normalizedTime, so a shot that started while standing continues while running.
				if(_playerAnimation.IsPlaying(STANDBY_SHOOT))
				{
					float temp = _playerAnimation[STANDBY_SHOOT].normalizedTime;
					_playerAnimation.Stop(STANDBY_SHOOT);
					_playerAnimation.Play(RUN_SHOOT);
					_playerAnimation[RUN_SHOOT].normalizedTime = temp;
				}
				
				if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
					_playerAnimation.Stop(STANDBY_READY_WEAPON);

				_playerAnimation.CrossFade(RUN_ANI,0); //it will stop STANDBY_SHOOT simutaneously
			}
			
			
			////////Flap the Eye
			if(_flapEyeLeftTime >= 0)
			{
				_flapEyeLeftTime -= Time.deltaTime;
			}
			else
			{
				_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
				if(UnityEngine.Random.value < FLAP2_EYE_POSS)
					_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
				else
					_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
			}
			
			
			
			if(_basicPlayer.IsUnderAttacking())
			{
				_playerAnimation[RUN_ANI].speed = 2.5f;
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
			}
			else
			{
				_playerAnimation[RUN_ANI].speed = 1.3f;
				// STANDBY_HIT is stopped once a full pass has played (normalizedTime reaches 1).
				if(_playerAnimation.IsPlaying(STANDBY_HIT) && _playerAnimation[STANDBY_HIT].normalizedTime >= 1)
				{
					_playerAnimation.Stop(STANDBY_HIT);//don't stop RUN_HIT
				}
			}
			
			///////////////////////////////////////control the shoot animation
			if(_onShoot)
			{
				if(_currentState == STANDBY)
				{
					_playerAnimation.Stop();
					_playerAnimation.CrossFade(STANDBY_SHOOT,0);
				}
				else if(_currentState == RUN)
				{
					if(_playerAnimation.IsPlaying(RUN_SHOOT))
					{
						_playerAnimation[RUN_SHOOT].time = 0;
					}
					else
						_playerAnimation.Play(RUN_SHOOT);
				}
			}

			if(_basicPlayer.JustOnHit())
			{
				if(_currentState == STANDBY)
				{
					if(!_playerAnimation.IsPlaying(STANDBY_HIT))
						_playerAnimation.Play(STANDBY_HIT);
				}
				else if(_currentState == RUN)
				{
					if(!_playerAnimation.IsPlaying(RUN_HIT))
						_playerAnimation.Play(RUN_HIT);
				}
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);//it will be rewriten by another face command
			}
			
			// One-shot flag, cleared here. It plays the ready clip that matches the current state.
			if(_onReadyWeapon)
			{
				_onReadyWeapon = false;
				if(_currentState == STANDBY)
				{
					if(!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
						_playerAnimation.Play(STANDBY_READY_WEAPON);
				}
				else if(_currentState == RUN)
				{
					if(!_playerAnimation.IsPlaying(RUN_READY_WEAPON))
						_playerAnimation.Play(RUN_READY_WEAPON);
				}
			}
		}
	}
}
