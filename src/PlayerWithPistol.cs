/*
 * Runs a player's pistol weapon state each frame: reads the fire button, spends ammo under a
 * cooldown, picks the closest target along a randomly tilted shot line, applies damage and shows
 * the muzzle flash, camera shake and ejected shell. Core calls UpdateShoot before UpdateAnimation,
 * so the _onShoot and _onReadyWeapon flags set or checked while shooting are read by the animation
 * pass in the same frame. Firing on an empty magazine repeatedly switches the player to fists.
 * SetInfiniteBuff rescales ammo capacity and attack from stored base values.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWithPistol : BasePlayerState
{	
	protected bool _onShoot;//press shoot button or not
	protected GunFirer _gunFirer;
	protected Counter _ammo;
	/// <summary>
	/// Seconds until the next shot is allowed. It counts down every live frame and may go negative,
	/// and a shot is only possible at zero or below.
	/// </summary>
	protected float _CDTimeLeft;

	protected string STANDBY_ANI;
	protected string RUN_ANI;
	protected string RUN_SHOOT;//for Layer 1
	protected string STANDBY_SHOOT;
	protected string STANDBY_HOLD;
	protected string STANDBY_DROP;
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	protected string DIE_ANI;
	
	protected int ATTACK;
	[System.NonSerialized]
	protected static int CHANGE_TO_FIST_LIMIT_TIMES = 3;
	/// <summary>
	/// Counts down once per empty pull. It is reset to the limit after each switch to fists, but
	/// not by Reset.
	/// </summary>
	protected int _changeToFistTimeLeft;
	/// <summary>
	/// Unbuffed attack, kept so SetInfiniteBuff always scales from it and repeated buffs do not
	/// compound.
	/// </summary>
	protected int _baseAttack;
	
	protected int MAX_AMMO;
	protected float CD;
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

	public PlayerWithPistol(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int weaponID, int grade)
		: base(playerAnimation, playerTransform, basicPlayer, weaponControlID, weaponID)
	{
		// InitData runs before MAX_AMMO and ATTACK are read below.
		InitData(grade);
		_onShoot = false;
		_gunFirer = new GunFirer(PlayerData.CORE_FIRE_TYPE_NUM, gunFireView, 1);
		// The 0.001f guards against float truncation. For example, 30 * 1.1 gives 32.999999, which
		// would cast to 32 without it and 33 with it.
		_ammo = new Counter((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + 0.001f));
		_CDTimeLeft = 0;
		_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
		_baseAttack = ATTACK;
		InitAnimation();
	}

	/// <summary>
	/// Sets up layering. The standing shoot, hold and drop sequence blends on layer 0. The
	/// run-shoot and hit clips are additive on layer 1 so they overlay the base motion. The
	/// standing ready clip uses layer 2. Also re-randomizes the eye-blink timer.
	/// </summary>
	public override void InitAnimation()
	{
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[STANDBY_HOLD].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[STANDBY_DROP].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_SHOOT].layer = 1;
		_playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 1.5f;	
		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_HIT].speed = 2;	
		_playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		_playerAnimation[RUN_READY_WEAPON].time = 0.1f;//prevent some problem
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;		
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;//die ani has the highest layer
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
		_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
	}
	
	/// <summary>
	/// Returns early while paused, so no timers, animations or effects advance. Shooting input is
	/// handled only while IsStart() reports false, but animation and gun-fire effects update on
	/// every unpaused frame.
	/// </summary>
	public override void Core()
	{
		base.Core();
		if(MonoBasicLevel.levelManager.IsPause())
			return;
		if(!MonoBasicLevel.levelManager.IsStart())
			UpdateShoot();
		UpdateAnimation();
		
		_gunFirer.Core();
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
	//set buff of inf ammo, ammoBuff = how many value ammo add, 0.2f = add 20% ammo    and   atkBuff = atk buff, 0.2f = add 20% atk
	public override void SetInfiniteBuff(float ammoBuff, float atkBuff)
	{
		_ammo.ResetMaxValue((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + MAX_AMMO * ammoBuff + 0.001f));
		ATTACK = (int)(_baseAttack * (1 + atkBuff));
	}
	
//==================partial function===================
	protected virtual void UpdateAnimation()
	{
		// On death, all clips stop once and the die clip plays. The early return keeps later steps
		// from overriding it on following frames.
		if(_currentState == BasePlayerState.DIE)
		{
			if(!_playerAnimation.IsPlaying(DIE_ANI))
			{
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
			}
			return;
		}
		
		if(_currentState == BasePlayerState.STANDBY)
		{
			// Leaving a run switches to standby at once. Otherwise standby is queued after running
			// clips finish, so a standing shoot, hold and drop sequence is not cut off.
			if(_playerAnimation.IsPlaying(RUN_ANI))
				_playerAnimation.CrossFade(STANDBY_ANI);
			else
				_playerAnimation.CrossFadeQueued(STANDBY_ANI, 0, QueueMode.CompleteOthers);
		}
		else if(_currentState == BasePlayerState.RUN)
		{
			// Running stops the standing shoot sequence and ready clip so they do not blend with
			// the run.
			if(_playerAnimation.IsPlaying(STANDBY_SHOOT))
				_playerAnimation.Stop(STANDBY_SHOOT);
			if(_playerAnimation.IsPlaying(STANDBY_HOLD))
				_playerAnimation.Stop(STANDBY_HOLD);
			if(_playerAnimation.IsPlaying(STANDBY_DROP))
				_playerAnimation.Stop(STANDBY_DROP);
			if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
				_playerAnimation.Stop(STANDBY_READY_WEAPON);
			_playerAnimation.CrossFade(RUN_ANI, 0);
		}
		
		// Blink timer. When it runs out it is reset to a random time in [0, FLAP_EYE_CYCLE), and
		// one of two blink faces is chosen by FLAP2_EYE_POSS.
		if(_flapEyeLeftTime >= 0)
			_flapEyeLeftTime -= Time.deltaTime;
		else
		{
			_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
			if(Random.value < FLAP2_EYE_POSS)
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
			else
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
		}
		
		//hit update has higher priority than shoot
		if(_basicPlayer.IsUnderAttacking())
		{
			// The run clip plays faster while under attack (2.5 versus 1.3).
			_playerAnimation[RUN_ANI].speed = 2.5f;
			_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
		}
		else
		{
			_playerAnimation[RUN_ANI].speed = 1.3f;
			// The additive standing hit clip is removed once it has played through to its end.
			if(_playerAnimation.IsPlaying(STANDBY_HIT) && _playerAnimation[STANDBY_HIT].normalizedTime >= 1)
				_playerAnimation.Stop(STANDBY_HIT);
		}
		
		if(_onShoot)//show shooting ani
		{
			// Each standing shot restarts the whole sequence. Shoot plays now, then hold and drop
			// are queued behind it.
			if(_currentState == BasePlayerState.STANDBY)
			{
				_playerAnimation.Stop();
				_playerAnimation.CrossFadeQueued(STANDBY_SHOOT, 0, QueueMode.PlayNow);
				_playerAnimation.CrossFadeQueued(STANDBY_HOLD, 0, QueueMode.CompleteOthers);
				_playerAnimation.CrossFadeQueued(STANDBY_DROP, 0, QueueMode.CompleteOthers);
			}
			else if(_currentState == BasePlayerState.RUN)
			{
				// While running, a new shot rewinds the additive run-shoot clip instead of
				// stacking another play.
				if(_playerAnimation.IsPlaying(RUN_SHOOT))
					_playerAnimation[RUN_SHOOT].time = 0;
				else
					_playerAnimation.Play(RUN_SHOOT);
			}
		}
		
		if(_basicPlayer.JustOnHit())
		{
			if(_currentState == BasePlayerState.STANDBY)
			{
				if(!_playerAnimation.IsPlaying(STANDBY_HIT))
					_playerAnimation.Play(STANDBY_HIT);
			}
			else if(_currentState == BasePlayerState.RUN)
			{
				if(!_playerAnimation.IsPlaying(RUN_HIT))
					_playerAnimation.Play(RUN_HIT);
			}
			_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
		}
		
		// The flag is cleared here after being consumed. UpdateShoot has already refused to fire
		// this frame while it was set.
		if(_onReadyWeapon)
		{
			_onReadyWeapon = false;
			if(_currentState == BasePlayerState.STANDBY)
			{
				if(!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
					_playerAnimation.Play(STANDBY_READY_WEAPON);
			}
			else if(_currentState == BasePlayerState.RUN)
			{
				if(!_playerAnimation.IsPlaying(RUN_READY_WEAPON))
					_playerAnimation.Play(RUN_READY_WEAPON);
			}
		}
	}
	
	private void UpdateShoot()
	{
		if(_currentState == BasePlayerState.DIE)
			return;
		// The cooldown runs even when the button is not pressed, so a shot is ready as soon as it
		// reaches zero.
		_CDTimeLeft -= Time.deltaTime;
		
		// Cleared every frame, so the animation pass sees true only on the frame a shot fires.
		_onShoot = false;
		IController controller = _basicPlayer.GetController();
		// Fires only on the press frame (BUTTON_DOWN) of control ID _weaponControlID + 1, and only
		// when the cooldown has elapsed and no weapon-ready is pending.
		if(controller.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_DOWN && _CDTimeLeft <= 0 && !_onReadyWeapon)
		{
			if(_ammo.IsEmpty())
			{
				PlaySoundByID(BasePlayerState.WEAPON_EMPTY_SOUND);
				_basicPlayer.GetCVManager().PlayAmmoEmptySound();
				
				// An empty pull sets no cooldown, so every press counts. With a limit of 3, the
				// third empty press switches to fists and rearms the counter.
				if((_changeToFistTimeLeft -= 1) <= 0)
				{
					_basicPlayer.ChangeCurentWeaponStateToFist();
					_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
				}
				return;
			}
			
			_CDTimeLeft = CD;
			_ammo.DecreaseValueSafe(1);
			
			_onShoot = true;
			
			#region new shoot logic
			// Uses integer Random.Range, so the upper bound is excluded. With SHOOT_RAND_ANGLE 5
			// the spread is -5 to 4 degrees. The vertical angle is the same angle scaled by
			// Z_Y_RATIO.
			float radian = (Random.Range(-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE)) * Mathf.Deg2Rad;
			float heightRadian = radian*LevelConstants.Z_Y_RATIO;
			// Mirrors the shot for a left-facing player. For example, 3 degrees becomes 177
			// degrees and -3 degrees becomes -177 degrees. An angle of exactly 0 becomes -PI.
			if(_basicPlayer.IsFaceLeft())
			{
				if(radian>0)
				{
					radian = Mathf.PI - radian;
					heightRadian = Mathf.PI-heightRadian;
				}
				else
				{
					radian = -Mathf.PI - radian;
					heightRadian = -Mathf.PI-heightRadian;
				}
			}			
			
			BasicPlayer nearestEnemyOrNull = null;
			// Other players are considered only in PvP with friendly fire on.
			if(_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire())
				nearestEnemyOrNull = NearestEnemyOnShootLine(radian);
			BaseNPC nearestNPCOrNull = NearestNPCOnShootLine(radian);			
			BaseContainer nearestContainerOrNull = NearestContainerOnShootLine(radian);
			BaseBarrier nearestBarrierOrNull = NearestBarrierOnShootLine(radian);
			DefendTarget nearestDefendTargetOrNull = NearestDefendTargetOnShootLine(radian);
			
			// The default shot range is two screen widths, signed by facing, used when nothing is
			// hit.
			float dis = GlobalVars.GetScreenWidth()*2;
			if(_basicPlayer.IsFaceLeft())
				dis = -dis;
			
			Vector3 hitRelativePos;
			hitRelativePos = _playerTransform.position;
			// Default impact point at full range along the angle. Y is derived from the resulting
			// z through Z_Y_RATIO before the player position is subtracted to make the point
			// relative.
			hitRelativePos[0] += Mathf.Abs(dis)*Mathf.Cos(radian);
			hitRelativePos[2] += Mathf.Abs(dis)*Mathf.Sin(radian);
			hitRelativePos[1] = hitRelativePos[2]*LevelConstants.Z_Y_RATIO;	
			hitRelativePos = hitRelativePos-_playerTransform.position;
			
			int attackType = 0;
			// Starts at the range limit. Each candidate that is not farther along the facing
			// direction replaces it, with later categories winning ties. attackType records the
			// winner: 0 none, 1 enemy, 2 NPC, 3 container, 4 barrier, 5 defend target.
			Vector3 nearestTargetPos = _basicPlayer.GetPosition();//equals relative target pos + _basicPlayer.GetPosition();
			nearestTargetPos[0] += dis;
			if(nearestEnemyOrNull != null)//hit enemy
				if((_basicPlayer.IsFaceLeft() && nearestEnemyOrNull.GetPosition().x >= nearestTargetPos.x) ||
					(!_basicPlayer.IsFaceLeft() && nearestEnemyOrNull.GetPosition().x <= nearestTargetPos.x))
				{
					nearestTargetPos = nearestEnemyOrNull.GetPosition();
					attackType = 1;
				}
			if(nearestNPCOrNull != null)//hit npc
				if((_basicPlayer.IsFaceLeft() && nearestNPCOrNull.GetPosition().x >= nearestTargetPos.x) ||
					(!_basicPlayer.IsFaceLeft() && nearestNPCOrNull.GetPosition().x <= nearestTargetPos.x))
				{
					nearestTargetPos = nearestNPCOrNull.GetPosition();
					attackType = 2;
				}
			if(nearestContainerOrNull != null)//hit container
				if((_basicPlayer.IsFaceLeft() && nearestContainerOrNull.GetPosition().x >= nearestTargetPos.x) ||
					(!_basicPlayer.IsFaceLeft() && nearestContainerOrNull.GetPosition().x <= nearestTargetPos.x))
				{
					nearestTargetPos = nearestContainerOrNull.GetPosition();
					attackType = 3;
				}
			if(nearestBarrierOrNull != null)//hit barrier
				if((_basicPlayer.IsFaceLeft() && nearestBarrierOrNull.GetPosition().x >= nearestTargetPos.x) ||
					(!_basicPlayer.IsFaceLeft() && nearestBarrierOrNull.GetPosition().x <= nearestTargetPos.x))
				{
					nearestTargetPos = nearestBarrierOrNull.GetPosition();
					attackType = 4;
				}
			if(nearestDefendTargetOrNull != null)//hit defend target
				if((_basicPlayer.IsFaceLeft() && nearestDefendTargetOrNull.GetPosition().x >= nearestTargetPos.x) ||
					(!_basicPlayer.IsFaceLeft() && nearestDefendTargetOrNull.GetPosition().x <= nearestTargetPos.x))
				{
					nearestTargetPos = nearestDefendTargetOrNull.GetPosition();
					attackType = 5;
				}
			float relativeDistance;
			switch(attackType)
			{
			case 1://enemy
				// Player hits skip the miss roll. A critical hit doubles ATTACK before
				// ATTACK_RATIO is applied.
				if(IsCritical(CRITICAL_RATE))
					nearestEnemyOrNull.BeAttack(ATTACK*2*_basicPlayer.ATTACK_RATIO);
				else
					nearestEnemyOrNull.BeAttack(ATTACK*_basicPlayer.ATTACK_RATIO);
				break;
			case 2://npc
				relativeDistance = nearestNPCOrNull.GetPosition().x - _playerTransform.position.x;
				// A zero offset is replaced by ±1 according to facing, so the sign still gives a
				// hit direction and IsMissing never receives zero.
				if(relativeDistance == 0)
					if(_basicPlayer.IsFaceLeft())
						relativeDistance = -1;
					else
						relativeDistance = 1;
				if(!IsMissing(relativeDistance, MAX_MISS_RATE))
				{
					// On a hit, the flash endpoint and distance are moved to the target. On a miss
					// they stay at full range.
					hitRelativePos = nearestNPCOrNull.GetPosition() - _playerTransform.position;
					dis = relativeDistance;
					if (IsCritical(CRITICAL_RATE))
					{
						nearestNPCOrNull.BeHit(relativeDistance<0,ATTACK * 2 * _basicPlayer.ATTACK_RATIO, _basicPlayer);	
                        // Leech is given the same damage value that was dealt. The slow buff is
                        // rolled separately against SLOW_NPC_DOWN_RATIO.
                        _basicPlayer.ActLeech(ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
                        if (Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
                            nearestNPCOrNull.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
					}
					else
					{
						nearestNPCOrNull.BeHit(relativeDistance<0,ATTACK * _basicPlayer.ATTACK_RATIO, _basicPlayer);	
                        _basicPlayer.ActLeech(ATTACK * _basicPlayer.ATTACK_RATIO);
                        if (Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
                            nearestNPCOrNull.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
					}		
                    AchivementGeneralLogic.CheckWeaponKillAchievement(_basicPlayer, nearestNPCOrNull, AchivementGeneralLogicData.PISTOL_KILL_A);
                }
				break;
			case 3://container
				relativeDistance = nearestContainerOrNull.GetPosition().x - _playerTransform.position.x;
				if(relativeDistance == 0)
					if(_basicPlayer.IsFaceLeft())
						relativeDistance = -1;
					else
						relativeDistance = 1;
				if(!IsMissing(relativeDistance, MAX_MISS_RATE))
				{
					hitRelativePos = nearestContainerOrNull.GetPosition() - _playerTransform.position;
					dis = relativeDistance;
					if (IsCritical(CRITICAL_RATE))				
						nearestContainerOrNull.BeHit(relativeDistance<0,ATTACK * 2 * _basicPlayer.ATTACK_RATIO);	
					else
						nearestContainerOrNull.BeHit(relativeDistance<0,ATTACK * _basicPlayer.ATTACK_RATIO);		
				}
				break;
			case 4://barrier
				relativeDistance = nearestBarrierOrNull.GetPosition().x - _playerTransform.position.x;
				if(relativeDistance == 0)
					if(_basicPlayer.IsFaceLeft())
						relativeDistance = -1;
					else
						relativeDistance = 1;
				if(!IsMissing(relativeDistance, MAX_MISS_RATE))
				{
					// Barriers take no damage. A hit only stops the shot visually at the barrier.
					hitRelativePos = nearestBarrierOrNull.GetPosition() - _playerTransform.position;
					dis = relativeDistance;				
				}
				break;
			case 5://defend target
				relativeDistance = nearestDefendTargetOrNull.GetPosition().x - _playerTransform.position.x;
				if(relativeDistance == 0)
					if(_basicPlayer.IsFaceLeft())
						relativeDistance = -1;
					else
						relativeDistance = 1;
				if(!IsMissing(relativeDistance, MAX_MISS_RATE))
				{
					hitRelativePos = nearestDefendTargetOrNull.GetPosition() - _playerTransform.position;
					dis = relativeDistance;
					// Defend targets take damage without a hit direction.
					if (IsCritical(CRITICAL_RATE))
						nearestDefendTargetOrNull.BeHit(ATTACK * 2 * _basicPlayer.ATTACK_RATIO);	
					else
						nearestDefendTargetOrNull.BeHit(ATTACK * _basicPlayer.ATTACK_RATIO);	
				}
				break;
			}			
			// The last argument is true only when nothing was targeted and the weapon is not
			// PISTOL_D, so the camera shakes for any chosen target, even on a missed roll.
			// heightRadian is passed as the flash angle.
			ShowGunFireEffect(heightRadian, dis, hitRelativePos, _basicPlayer.IsFaceLeft(), attackType == 0 && _weaponID != WeaponGeneralLogicData.PISTOL_D);			
			PlaySoundByID(BasePlayerState.WEAPON_FIRE_SOUND);			
			#endregion
		}
	}
	//notShake = if show gun fire without shake
	private void ShowGunFireEffect(float randRadian, float distance, Vector3 relativeTargetPos, bool attackFaceLeft, bool notShake)
	{			
		// The muzzle point is offset SHOOT_POSITION_OFFSET_X toward the facing side and raised by
		// SHOOT_POSITION_OFFSET_Y.
		float x = _playerTransform.position.x;
		float y = _playerTransform.position.y;
		float z = _playerTransform.position.z;
		if(_basicPlayer.IsFaceLeft())
			x -= SHOOT_POSITION_OFFSET_X;
		else
			x += SHOOT_POSITION_OFFSET_X;
		y += SHOOT_POSITION_OFFSET_Y;
		_gunFirer.ActFlash(x, y, z, distance, randRadian, relativeTargetPos, attackFaceLeft);

		if(!notShake)
			MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		
		//init bullet shell
		Vector3 positionShift = BULLET_INIT_POSITION_SHIFT;
		// The shell spawn offset is mirrored for a left-facing shot.
		if(attackFaceLeft)
			positionShift.x = -positionShift.x;
		MonoBasicLevel.levelManager.GetParticleManager().ActBulletShell(_playerTransform.position + positionShift, _basicPlayer.IsFaceLeft(),
															BULLET_INIT_SPEED_X_RANGE, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_INIT_SCALE_RANGE,
															BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED);
	}
	
	//basic player function
	public override void Reset(Vector3 pos, bool isFaceLeft)
	{
		// Clears the cooldown so the player can fire immediately, and reapplies clip settings.
		// Ammo and the fist-switch counter keep their values.
		base.Reset(pos, isFaceLeft);
		_CDTimeLeft = 0;
		InitAnimation();
		_gunFirer.Reset();
	}
	public override void SetDied()
	{
		base.SetDied();
		// Runs the animation pass at once, so the state left by base.SetDied is shown without
		// waiting for the next Core.
		UpdateAnimation();
	}
	public override void InactiveUpdate()
	{
		// Only the gun-fire effects advance here. No input or animation is processed.
		_gunFirer.Core();
	}
}
