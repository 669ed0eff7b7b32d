/*
 * Runs an automatic weapon that fires while its button is held, for one player: Core runs
 * UpdateShoot (only while the level is unpaused and IsStart() is false), then UpdateAnimation,
 * then ticks _gunFirer. UpdateShoot reads the controller, spends ammo from _ammo on a cooldown,
 * traces a randomly angled line to the nearest target, deals damage and passes the result to
 * ShowGunFireEffect for flash, camera shake and shell. UpdateAnimation turns the state (DIE,
 * STANDBY, RUN) and _isShooting into clip changes, and adds blinking, hit reactions and
 * ready-weapon clips. InitData must fill the tuning fields before anything reads them.
 */
using System;
using UnityEngine;

using Boo.Lang.Runtime;

[System.Serializable]
public class PlayerWithAutogun : BasePlayerState
{   
	/// <summary>
	/// Counts how many times the player can pull the trigger on an empty gun before the weapon
	/// switches to the fist. A pull counts only if it follows a release.
	/// </summary>
	[System.NonSerialized]
	protected static int CHANGE_TO_FIST_LIMIT_TIMES = 3;

	/// <summary>
	/// True while the button is held and ammo remains. UpdateAnimation reads it to pick the
	/// shooting clips.
	/// </summary>
	protected bool _isShooting;
	/// <summary>
	/// Tracks whether the button is held, whatever the ammo. It decides whether the empty-gun sound
	/// plays.
	/// </summary>
	protected bool _isTriggerDown;
	
	protected GunFirer _gunFirer;
	
	protected Counter _ammo;
	
	/// <summary>
	/// A shot fires only on frames where this equals CD exactly. It then counts down and is reset
	/// to CD once it reaches zero or below.
	/// </summary>
	protected float _CDTimeLeft;	//CD
	
	protected string STANDBY_ANI;
	protected string RUN_ANI;
	
	protected string RUN_SHOOT;
	
	protected string STANDBY_SHOOT;
	protected string STANDBY_SHOOT_ONCE;
	protected string STANDBY_HOLD;
	
	protected string STANDBY_DROP;
	
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	
	protected string DIE_ANI;
	
	protected int ATTACK;
	protected int MAX_AMMO;
	
	protected float CD;
	protected float ANIMATION_CD;
	
	protected float CRITICAL_RATE;

	protected float MAX_MISS_RATE;
	
	protected int SHOOT_RAND_ANGLE;
	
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
	/// Counts down from CHANGE_TO_FIST_LIMIT_TIMES, once per counted empty pull.
	/// </summary>
	protected int _changeToFistTimeLeft;
	
	/// <summary>
	/// Set on each release. The next empty pull consumes it, so holding the button down counts as
	/// one attempt.
	/// </summary>
	protected bool _justUp;
	
	/// <summary>
	/// Keeps the unbuffed attack, so SetInfiniteBuff always scales from this value and repeated
	/// buffs don't stack.
	/// </summary>
	protected int _baseAttack;
	
	public PlayerWithAutogun(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, 
	                         int weaponControlID, int weaponID, int grade) : base(playerAnimation, playerTransform, basicPlayer, weaponControlID, weaponID)
	{		
		// Must run first. The ammo size, _baseAttack and the clip speeds in InitAnimation all read
		// fields that InitData sets.
		InitData(grade);
		_isShooting = false;
		_isTriggerDown = false;

		_gunFirer = new GunFirer(PlayerData.CORE_FIRE_TYPE_NUM, gunFireView, 1);

		// Scales capacity by the player's ammo ratio. The +0.001 keeps float error from truncating
		// down, e.g. 29.9999 becoming 29 instead of 30.
		_ammo = new Counter((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + 0.001f));
		
		_CDTimeLeft = 0;

		_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
		_justUp = false;

		_baseAttack = ATTACK;
		
		InitAnimation();
	}
	
	public override void InitAnimation()
	{   
		// Matches one loop of the shoot clip to one fire interval. For example, ANIMATION_CD 0.2
		// and CD 0.1 give speed 2.
		_playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / CD;
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;
		
		_playerAnimation[STANDBY_SHOOT_ONCE].speed = ANIMATION_CD / CD;
		_playerAnimation[STANDBY_SHOOT_ONCE].blendMode = AnimationBlendMode.Blend;
		
		_playerAnimation[STANDBY_HOLD].blendMode = AnimationBlendMode.Blend;
		
		_playerAnimation[STANDBY_DROP].blendMode = AnimationBlendMode.Blend;
			
		// Layer 1 clips are additive overlays on the idle or run base. Ready-weapon in standby
		// sits on layer 2. The die clip on layer 10 with ClampForever holds its last frame above
		// everything else.
		_playerAnimation[RUN_SHOOT].layer = 1;
		_playerAnimation[RUN_SHOOT].speed = ANIMATION_CD / CD;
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
			
		// Sets a random delay of up to FLAP_EYE_CYCLE before the first blink.
		_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
	}
	
	/////////////////////
	// Core Update
	////////////////////
	public override void Core()
	{
		base.Core();

		// While paused, nothing below runs, so no shooting, no animation and no _gunFirer tick.
		if(MonoBasicLevel.levelManager.IsPause())
			return;

		if(!MonoBasicLevel.levelManager.IsStart())
		{
			UpdateShoot();
		}

		UpdateAnimation();
		
		// InactiveUpdate makes the same call, so _gunFirer keeps ticking even when this weapon
		// state is not the one running Core.
		_gunFirer.Core();
	}
	
	/////////Interface Functions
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
		// Rebuilds capacity from the base MAX_AMMO. For example, MAX_AMMO 30, AMO_RATIO 1 and
		// ammoBuff 0.5 give 45. Attack 10 with atkBuff 0.2 gives 12.
		_ammo.ResetMaxValue((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + MAX_AMMO * ammoBuff + 0.001f));
		ATTACK = (int)(_baseAttack * (1+atkBuff));
	}
	////////////////Animation Functions
	protected virtual void UpdateAnimation()
	{
		if(_currentState == DIE)
		{
			// The IsPlaying guard keeps the death clip and face from restarting every frame.
			if(!_playerAnimation.IsPlaying(DIE_ANI))
			{
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
			}
		}
		else
		{
			if(_currentState == STANDBY)
			{
				if(_isShooting)
				{
					// Also waits while STANDBY_SHOOT_ONCE is playing, so a release sequence
					// already under way is not cut off when firing resumes.
					if(!_playerAnimation.IsPlaying(STANDBY_SHOOT) && !_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE))
					{ _playerAnimation.Play(STANDBY_SHOOT); }
				}
				else
				{
					// On release, the looping shoot clip is replaced by a chain: one shot cycle,
					// then hold, then drop. Each link waits for the earlier ones to complete.
					if(_playerAnimation.IsPlaying(STANDBY_SHOOT))
					{
						float curNormalTime = _playerAnimation[STANDBY_SHOOT].time;
						_playerAnimation.Stop();//will stop running anyway
					
						_playerAnimation.CrossFadeQueued(STANDBY_SHOOT_ONCE, 0, QueueMode.PlayNow);
						_playerAnimation.CrossFadeQueued(STANDBY_HOLD, 0, QueueMode.CompleteOthers);
						_playerAnimation.CrossFadeQueued(STANDBY_DROP, 0, QueueMode.CompleteOthers);
						
						_playerAnimation[STANDBY_SHOOT_ONCE].time = curNormalTime;
					}
				}
				// Coming from a run, fades straight to idle. Otherwise idle is queued behind the
				// other clips, so the shoot, hold and drop chain finishes first.
				if(_playerAnimation.IsPlaying(RUN_ANI))
				{
					_playerAnimation.CrossFade(STANDBY_ANI);
				}
					
				else
				{
					_playerAnimation.CrossFadeQueued(STANDBY_ANI,0,QueueMode.CompleteOthers);
				}
					
				if(_playerAnimation.IsPlaying(RUN_SHOOT))
				{
					_playerAnimation.Stop(RUN_SHOOT);
				}
			}
			else if(_currentState == RUN)
			{
				//have to stop manully, because the cross fade is not strong
				if(_playerAnimation.IsPlaying(STANDBY_SHOOT)) {	_playerAnimation.Stop(STANDBY_SHOOT); }
				if(_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE)) {	_playerAnimation.Stop(STANDBY_SHOOT_ONCE); }
				if(_playerAnimation.IsPlaying(STANDBY_HOLD)) { _playerAnimation.Stop(STANDBY_HOLD); }
				if(_playerAnimation.IsPlaying(STANDBY_DROP)) { _playerAnimation.Stop(STANDBY_DROP); }
				if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)) { _playerAnimation.Stop(STANDBY_READY_WEAPON); }

				// Fade time 0 switches to the run clip at once.
				_playerAnimation.CrossFade(RUN_ANI,0);
				if(_isShooting)
				{
					if(!_playerAnimation.IsPlaying(RUN_SHOOT))
					{
						// Restarts the running shoot overlay from its first frame each time firing
						// begins.
						_playerAnimation[RUN_SHOOT].time = 0;
						_playerAnimation.Play(RUN_SHOOT);
					}
				}
				else
				{
					if(_playerAnimation.IsPlaying(RUN_SHOOT))
					{
						_playerAnimation.Stop(RUN_SHOOT);
					}
				}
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
			// While under attack, the run clip plays at 2.5 instead of 1.3, and the hit face is
			// reapplied every frame.
			if(_basicPlayer.IsUnderAttacking())
			{
				_playerAnimation[RUN_ANI].speed = 2.5f;
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
			}
			else
			{
				_playerAnimation[RUN_ANI].speed = 1.3f;
				if(_playerAnimation.IsPlaying(STANDBY_HIT) && _playerAnimation[STANDBY_HIT].normalizedTime >= 1)//not RUN ONE
				{
					_playerAnimation.Stop(STANDBY_HIT);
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

			// One-shot flag, cleared here. UpdateShoot runs earlier in the same Core call and
			// refuses a new press while it is set.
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
	//Input trigger pressing
	private void UpdateShoot()
	{
		if(_currentState == DIE)
			return;
		IController con = _basicPlayer.GetController();

		// The fire button ID is one above _weaponControlID. Only the first press of a burst resets
		// the cooldown to CD, so the first shot fires in this same frame.
		if(con.GetButtonStateByID(_weaponControlID+1) == GlobalVars.BUTTON_DOWN && !_onReadyWeapon)
		{			
			_isTriggerDown = true; //just down
			
			if(!_isShooting)
			{
				_isShooting = true;
				_CDTimeLeft = CD;
			}
		}
		
		// Either release state (up or leave) ends the burst.
		if(con.GetButtonStateByID(_weaponControlID+1) == GlobalVars.BUTTON_UP || con.GetButtonStateByID(_weaponControlID+1) == GlobalVars.BUTTON_LEAVE)
		{
			_isShooting = false;
			_isTriggerDown = false;

			_justUp = true;
		}
		
		//Empty, So treat it as releaseing the continous fire button

		if(_ammo.IsEmpty())
		{
			// An empty magazine stops firing even while the button is still held.
			_isShooting = false;
			// The guard keeps the empty sound from restarting while it is still playing.
			if(_isTriggerDown && !_soundList[WEAPON_EMPTY_SOUND].isPlaying)
			{
				PlaySoundByID(WEAPON_EMPTY_SOUND);

				_basicPlayer.GetCVManager().PlayAmmoEmptySound();
			

				if(_justUp)
				{
					_justUp = false;
					// With the limit at 3, the third counted empty pull switches to the fist and
					// refills the counter to 3.
					if((_changeToFistTimeLeft -= 1) <= 0)
					{
						_basicPlayer.ChangeCurentWeaponStateToFist();
						_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
					}
				}
			}
		}
		
		if(_isShooting)
		{
			// With CD 0.1 and frames of 0.016 s, a shot fires, the timer drops to 0.084, and after
			// seven frames it is -0.012. It resets to 0.1 and the next frame fires, so shots come
			// about every 0.112 s.
			if(_CDTimeLeft == CD)
			{
				_ammo.DecreaseValueSafe(1);
				//Random Angle
				float randAngle = UnityEngine.Random.Range(-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE) * Mathf.Deg2Rad;
				float visualRandAngle = randAngle * LevelConstants.Z_Y_RATIO;
				if(_basicPlayer.IsFaceLeft())
				{
					// Mirrors the angle about the vertical axis when facing left. For example, 0.1
					// becomes π-0.1 ≈ 3.04, and 0 or negative θ becomes -π-θ.
					if(randAngle > 0)
					{
						randAngle = Mathf.PI - randAngle;
						visualRandAngle = Mathf.PI - visualRandAngle;
					}
					else
					{
						randAngle = - Mathf.PI - randAngle;
						visualRandAngle = - Mathf.PI - visualRandAngle;
					}
				}
							
				BasicPlayer npa = null;
				// Other players are considered only in PvP with friendly fire on.
				if(_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire())
					npa = NearestEnemyOnShootLine(randAngle);
				
				BaseNPC na = NearestNPCOnShootLine(randAngle);
				BaseContainer ca = NearestContainerOnShootLine(randAngle);
				BaseBarrier ba = NearestBarrierOnShootLine(randAngle);
				DefendTarget da = NearestDefendTargetOnShootLine(randAngle);
				
				// Reach is two screen widths, signed by facing.
				float effectedDisDis = GlobalVars.GetScreenWidth() * 2;
				if(_basicPlayer.IsFaceLeft()) effectedDisDis = -effectedDisDis;
				
				//the real shooting line
				Vector3 realShootPos = _playerTransform.position;
				realShootPos.x += Mathf.Abs(effectedDisDis) * Mathf.Cos(randAngle);
				realShootPos.z += Mathf.Abs(effectedDisDis) * Mathf.Sin(randAngle);
				realShootPos.y = realShootPos.z * LevelConstants.Z_Y_RATIO;
				realShootPos -= _playerTransform.position;


				// The target nearest along x in the facing direction wins, and on equal x the
				// later check wins: defend target over barrier, container, NPC, then player.
				// forAttackType 0 means nothing within range.
				int forAttackType = 0;
				// compareV starts at the reach limit, so any candidate farther than that along x
				// is ignored.
				Vector3 compareV = _basicPlayer.GetPosition();
				compareV.x += effectedDisDis;
				if( npa!=null && ((_basicPlayer.IsFaceLeft() && npa.GetPosition().x >= compareV.x) || 
				    (!_basicPlayer.IsFaceLeft() && npa.GetPosition().x <= compareV.x)))
				{
					compareV = npa.GetPosition();
					forAttackType = 1;
				}
				if(na != null && ((_basicPlayer.IsFaceLeft() && na.GetPosition().x >= compareV.x) || 
				   (!_basicPlayer.IsFaceLeft() && na.GetPosition().x <= compareV.x)))
				{
					compareV = na.GetPosition();
					forAttackType = 2;
				}
				if(ca != null && ((_basicPlayer.IsFaceLeft() && ca.GetPosition().x >= compareV.x) || 
				                  (!_basicPlayer.IsFaceLeft() && ca.GetPosition().x <= compareV.x)))
				{
					compareV = ca.GetPosition();
					forAttackType = 3;
				}
				if(ba != null && ((_basicPlayer.IsFaceLeft() && ba.GetPosition().x >= compareV.x) || 
				                  (!_basicPlayer.IsFaceLeft() && ba.GetPosition().x <= compareV.x)))
				{
					compareV = ba.GetPosition();
					forAttackType = 4;
				}
				if(da != null && ((_basicPlayer.IsFaceLeft() && da.GetPosition().x >= compareV.x) || 
				                  (!_basicPlayer.IsFaceLeft() && da.GetPosition().x <= compareV.x)))
				{
					compareV = da.GetPosition();
					forAttackType = 5;
				}
				
				float missingDistance = 0;
				switch(forAttackType)
				{
				case 0: break;
				case 1://PVP PLAYER
					// Player hits get no miss roll, and the effect line is not retargeted. A
					// critical doubles the damage.
					if(IsCritical(CRITICAL_RATE))
						npa.BeAttack(ATTACK*2*_basicPlayer.ATTACK_RATIO);
					else
						npa.BeAttack(ATTACK*_basicPlayer.ATTACK_RATIO);
					break;	
				case 2:
					// Signed x gap to the target. Zero is replaced by ±1 by facing, so its sign
					// always gives the hit direction passed to BeHit.
					missingDistance = na.GetPosition().x - _playerTransform.position.x;
					if(missingDistance == 0)
					{
						if(_basicPlayer.IsFaceLeft()) missingDistance = -1;
						else missingDistance = 1;
					}
					
					if(!IsMissing(missingDistance, MAX_MISS_RATE))
					{
						// On a hit, the effect is aimed at the target and its gap replaces the
						// full reach.
						realShootPos = na.GetPosition() - _playerTransform.position;
						effectedDisDis = missingDistance;
						if(IsCritical(CRITICAL_RATE))
						{
							na.BeHit(missingDistance < 0, ATTACK*2*_basicPlayer.ATTACK_RATIO, _basicPlayer); 
							// Leech uses the same damage that was just dealt. The slow buff is
							// rolled separately at SLOW_NPC_DOWN_RATIO.
							_basicPlayer.ActLeech(ATTACK*2*_basicPlayer.ATTACK_RATIO);
							if(UnityEngine.Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
							{
								na.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
							}
						}
						else
						{
							na.BeHit(missingDistance < 0, ATTACK*_basicPlayer.ATTACK_RATIO, _basicPlayer);
							_basicPlayer.ActLeech(ATTACK*_basicPlayer.ATTACK_RATIO);
							if(UnityEngine.Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
							{
								na.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
							}
						}
					
						// Checked after every landed hit, whether or not it was critical.
						AchivementGeneralLogic.CheckWeaponKillAchievement(_basicPlayer, na, AchivementGeneralLogicData.RIFLE_KILL_A);
					}
					break;
				case 3:
					missingDistance = ca.GetPosition().x - _playerTransform.position.x;
					if(missingDistance == 0)
					{
						if(_basicPlayer.IsFaceLeft()) missingDistance = -1;
						else missingDistance = 1;
					}
					
					if(!IsMissing(missingDistance, MAX_MISS_RATE))
					{
						realShootPos = ca.GetPosition() - _playerTransform.position;
						effectedDisDis = missingDistance;
						if(IsCritical(CRITICAL_RATE))
							ca.BeHit(missingDistance < 0, ATTACK*2*_basicPlayer.ATTACK_RATIO);
						else
							ca.BeHit(missingDistance < 0, ATTACK*_basicPlayer.ATTACK_RATIO);
					}
					break;
				case 4:
					missingDistance = ba.GetPosition().x - _playerTransform.position.x;
					if(missingDistance == 0)
					{
						if(_basicPlayer.IsFaceLeft()) missingDistance = -1;
						else missingDistance = 1;
					}
					//No needs to compute the hit
					if(!IsMissing(missingDistance, MAX_MISS_RATE))
					{
						// Barriers take no damage. A non-miss only ends the effect line at the
						// barrier.
						realShootPos = ba.GetPosition() - _playerTransform.position;
						effectedDisDis = missingDistance;
					}	
					break;
				case 5:
					missingDistance = da.GetPosition().x - _playerTransform.position.x;
					if(missingDistance == 0)
					{
						if(_basicPlayer.IsFaceLeft()) missingDistance = -1;
						else missingDistance = 1;
					}
					
					if(!IsMissing(missingDistance, MAX_MISS_RATE))
					{
						realShootPos = da.GetPosition() - _playerTransform.position;
						effectedDisDis = missingDistance;
						
						if(IsCritical(CRITICAL_RATE))
							da.BeHit(ATTACK*2*_basicPlayer.ATTACK_RATIO);
						else
							da.BeHit(ATTACK*_basicPlayer.ATTACK_RATIO);
					}
					break;
				}
	
				// The effect uses the visual (squashed) angle, while the target search used
				// randAngle.
				ShowGunFireEffect(visualRandAngle, effectedDisDis, realShootPos, _basicPlayer.IsFaceLeft());
				PlaySoundByID(WEAPON_FIRE_SOUND);
			}
		
			// Runs only while shooting. Releasing the button freezes the timer until the next
			// press resets it to CD.
			_CDTimeLeft -= Time.deltaTime;
			if(_CDTimeLeft <= 0)
			{	
				_CDTimeLeft = CD;
			}
		}
	}
	//Function that control the Visual Affect of Shooting, including Gunfire, Camera Shake and Bullet Shell
	private void ShowGunFireEffect(float randRadian, float distance, Vector3 relativeTargetPos,
	                               bool attackFaceLeft)
	{
		// The muzzle point is offset forward by SHOOT_POSITION_OFFSET_X, mirrored by facing, and
		// up by SHOOT_POSITION_OFFSET_Y.
		float effectedPositionX = _playerTransform.position.x;
		float effectedPositionY = _playerTransform.position.y;
		float effectedPositionZ = _playerTransform.position.z;
		
		if(_basicPlayer.IsFaceLeft()) effectedPositionX -= SHOOT_POSITION_OFFSET_X;
		else effectedPositionX += SHOOT_POSITION_OFFSET_X;
		effectedPositionY += SHOOT_POSITION_OFFSET_Y;
		
		_gunFirer.ActFlash(effectedPositionX, effectedPositionY, effectedPositionZ, 
		                   distance, randRadian, relativeTargetPos, attackFaceLeft);

		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, 
		                                                           CAMERA_SHAKE_RANGE);
			
		// The shell spawn offset is mirrored in x when facing left.
		Vector3 bulletShellInitPos = BULLET_INIT_POSITION_SHIFT;
		if(attackFaceLeft)
			bulletShellInitPos.x = - bulletShellInitPos.x;
		MonoBasicLevel.levelManager.GetParticleManager().ActBulletShell(_playerTransform.position + bulletShellInitPos, 
		                                                                _basicPlayer.IsFaceLeft(),
		                                                                BULLET_INIT_SPEED_X_RANGE, BULLET_INIT_SPEED_Y_RANGE, 
		                                               					BULLET_INIT_SPEED_Z_RANGE, BULLET_INIT_SCALE_RANGE, 
		                                               					BULLET_ROTATE_SPEED,
		                                                                BULLET_HIT_GROUND_LIMITED);
	}
	//////////////////State Functions
	public override void Reset(Vector3 pos, bool isFaceLeft)
	{   
		// Clears the cooldown and the shooting flag, reapplies the clip settings and resets
		// _gunFirer. The ammo count and the fist counter are left as they are.
		base.Reset(pos, isFaceLeft);

		_CDTimeLeft = 0;
		_isShooting = false;
		
		InitAnimation();
		
		_gunFirer.Reset();
	}

	public override void SetDied()
	{	
		base.SetDied();
		
		// Runs at once so the death clip starts without waiting for the next Core.
		UpdateAnimation();
	}

	public override void InactiveUpdate()
	{
		_gunFirer.Core();
	}
}
