/*
 * Melee weapon behaviour for a player: each frame Core runs base movement unless a swing freeze is
 * active, counts down timers, reads the attack button in UpdateShoot, then sets clips and faces in
 * UpdateAnimation. A press starts a cooldown, a movement freeze and a trigger delay, and the hit
 * is resolved only when the trigger timer drops below zero. At that point it picks one target
 * class among a PvP enemy, NPCs inside a fan, a container, a barrier or a defend target, checks
 * range, rolls crit and miss, then plays a sound and shakes the camera. Ammo is a constant 1 and
 * refills do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerWithNear : BasePlayerState
{
	/// <summary>
	/// Set only on the call of UpdateShoot that accepts a press, and cleared at the start of every
	/// later call, so UpdateAnimation sees it for one frame and restarts the swing clip.
	/// </summary>
	protected bool _onShoot;
	protected float _CDTimeLeft;
	protected float _shootFreezeTimeLeft;
	/// <summary>
	/// A negative value means no hit is pending; a press sets it to ATTACK_TRIGGER_TIME, and damage
	/// is applied on the frame it first falls below zero.
	/// </summary>
	protected float _attackTriggerTimeLeft;
	
	/// <summary>
	/// Clip names and tuning values below are filled by InitData(grade) in the constructor before
	/// InitAnimation reads them.
	/// </summary>
	protected string STANDBY_ANI;
	protected string RUN_ANI;
	protected string STANDBY_SHOOT;
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	
	protected string DIE_ANI;
	
	/// <summary>
	/// Current damage, which SetInfiniteBuff may scale; _baseAttack keeps the unbuffed value.
	/// </summary>
	protected int ATTACK;
	
	/// <summary>
	/// Seconds between swings after scaling by NEAR_CD_RATIO; ANIMATION_CD / CD is the swing
	/// playback speed, so ANIMATION_CD 0.5 with CD 1 plays at half speed.
	/// </summary>
	protected float CD;
	protected float ATTACK_TRIGGER_TIME;
	protected float ANIMATION_CD;
	protected float SHOOT_FREEZE_TIME;
	protected float CRITICAL_RATE;
	protected float MAX_MISS_RATE;
	
	protected int SHOOT_RAND_ANGLE;
	protected int RETREAT_DISTANCE;
	
	/// <summary>
	/// Fan used for NPC hits: ATTACK_INNER_FACTOR * ATTACK_RADIUS is passed as the inner radius,
	/// ATTACK_RADIUS as the outer one and also as the range limit for every target type.
	/// </summary>
	protected float ATTACK_RADIUS;
	protected float ATTACK_HALF_DEGREE;
	protected float ATTACK_INNER_FACTOR;
	
	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;
	
	protected int _baseAttack;
	
	/// <summary>
	/// Appends two sounds to _soundList after whatever the base added: a hit sound picked by weapon
	/// ID, then a swing sound.
	/// </summary>
	public PlayerWithNear(Animation playerAnimation,Transform playerTransform,BasicPlayer basicPlayer,GameObject gunFireView,int weaponControlID, int weaponID, int grade):base(playerAnimation,playerTransform,basicPlayer,weaponControlID, weaponID)
	{
		InitData(grade);
		AudioSource soundPlayer;
		if(_weaponID == WeaponGeneralLogicData.NEAR_C)
			soundPlayer= (AudioSource)((GameObject)MonoBehaviour.Instantiate(Resources.Load(AudioData.STICK_HIT_2_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource));
		else
			soundPlayer= (AudioSource)((GameObject)MonoBehaviour.Instantiate(Resources.Load(AudioData.BLADE_HIT_2_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource));
		soundPlayer.loop=false;
		_soundList.Add(soundPlayer);
		
		AudioSource soundPlayer2 = (AudioSource)((GameObject)MonoBehaviour.Instantiate(Resources.Load(AudioData.NEAR_WAVE_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource));
		soundPlayer2.loop = false;
		_soundList.Add(soundPlayer2);
		
		
		_onShoot = false;
		// Scaled before InitAnimation so the swing speed uses the final cooldown, e.g. CD 1 and
		// ratio 0.8 give 0.8.
		CD *= _basicPlayer.NEAR_CD_RATIO;
		_CDTimeLeft = 0;
		_shootFreezeTimeLeft = 0;
		_attackTriggerTimeLeft = -0.1f;
		
		// Snapshot taken once so repeated SetInfiniteBuff calls never compound.
		_baseAttack = ATTACK;
		
		InitAnimation();
	}
	
	[System.NonSerialized]
	public static float HIT_EMPTY_RATIO = 0.25f;

	[System.NonSerialized]
	protected static int WEAPON_FIRE_SOUND_2 = 3;
	
	[System.NonSerialized]
	protected static int WEAPON_WAVE_SOUND = 4;
	
	/// <summary>
	/// The swing is on layer 5 and additive, so it overlays standby or run. Death is on layer 10
	/// with ClampForever, so it holds its last frame. The blink timer starts at a random point in
	/// FLAP_EYE_CYCLE.
	/// </summary>
	public override void InitAnimation ()
	{
		_playerAnimation[STANDBY_SHOOT].layer = 5;
		_playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / CD;
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
		
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 1.5f;
		
		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_HIT].speed = 2f;
		
		_playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;
		
		
		_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
		
	}
	
	
	
	/// <summary>
	/// While the freeze is positive, base.Core is skipped and the state is forced to STANDBY,
	/// keeping DIE, so the player cannot move mid-swing. Pausing returns before any timer or
	/// animation update.
	/// </summary>
	public override void Core ()
	{
		if(_shootFreezeTimeLeft>0)
		{
			if(_currentState!=DIE)
				_currentState = BasePlayerState.STANDBY;
		}
		else
		{
			base.Core();
		}
		
		if(MonoBasicLevel.levelManager.IsPause())
			return;
		
		if(_shootFreezeTimeLeft>0)
			_shootFreezeTimeLeft-=Time.deltaTime;
		
		if(!MonoBasicLevel.levelManager.IsStart())
		{
			UpdateShoot();
		}
		
		// Repeated after UpdateShoot because a press accepted this frame has just set the freeze.
		if(_shootFreezeTimeLeft>0 && _currentState!=DIE)
			_currentState = BasePlayerState.STANDBY;
		
		UpdateAnimation();
		
	}
	
	public override int GetAmmoMax ()
	{
		return 1;
	}
	
	public override int GetAmmo ()
	{
		return 1;
	}

	public override void IncreaseAmmo (int value)
	{
		;
	}

	public override void IncreaseAmmoByRatio (float ratio)
	{
		;
	}
	

	/// <summary>
	/// Only attack is buffed, and always from _baseAttack: base 100 with atkBuff 0.5 gives 150.
	/// </summary>
	public override void SetInfiniteBuff (float ammoBuff, float atkBuff)
	{
		ATTACK = (int)(_baseAttack * (1 + atkBuff));
	}
	
	/// <summary>
	/// Death is handled first and returns, so no other clip or face change runs once dead.
	/// </summary>
	private void UpdateAnimation()
	{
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
			_playerAnimation.CrossFade(STANDBY_ANI);
		}
		else if(_currentState == BasePlayerState.RUN)
		{
			// The standby weapon-ready clip blends on layer 2, so it is stopped before the run
			// clip takes over.
			if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
				_playerAnimation.Stop(STANDBY_READY_WEAPON);
			_playerAnimation.CrossFade(RUN_ANI,0f);
		}
		
		if(_flapEyeLeftTime>=0)
			_flapEyeLeftTime-= Time.deltaTime;
		else
		{
			_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
			
			if(Random.value < FLAP2_EYE_POSS)
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
			else
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
		}
		
		// Run playback is faster while the player is under attack.
		if(_basicPlayer.IsUnderAttacking())
		{
			_playerAnimation[RUN_ANI].speed = 2.5f;
			_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
		}
		else
		{
			_playerAnimation[RUN_ANI].speed = 1.3f;
			if(_playerAnimation.IsPlaying(STANDBY_HIT))
			{
				if(_playerAnimation[STANDBY_HIT].normalizedTime>=1)
					_playerAnimation.Stop(STANDBY_HIT);
			}
		}
		
		if(_onShoot)
		{
			if(_currentState == BasePlayerState.STANDBY)
			{
				
				if(_playerAnimation.IsPlaying(STANDBY_SHOOT))
				{
					// Jumping to 0.02 restarts the swing for each new attack even if the clip is
					// still playing.
					_playerAnimation[STANDBY_SHOOT].time = 0.02f;
				}
				else
				{
					_playerAnimation.Play(STANDBY_SHOOT);
					_playerAnimation[STANDBY_SHOOT].time = 0.02f;
				}
			}
			else if(_currentState == BasePlayerState.RUN)
			{
				throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
			
		}
		
		
		// The first 70% of the swing plays at ANIMATION_CD / CD and the rest at normal speed.
		if(_playerAnimation.IsPlaying(STANDBY_SHOOT))
		{
			if(_playerAnimation[STANDBY_SHOOT].normalizedTime>0.7f)
			{
				_playerAnimation[STANDBY_SHOOT].speed = 1f;
			}
			else
				_playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / CD;
				
			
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
		
		// The ready request is consumed here whichever state applies.
		if(_onReadyWeapon)
		{
			_onReadyWeapon = false;
			if(_currentState == BasePlayerState.STANDBY)
			{
				if(!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
					_playerAnimation.Play(STANDBY_READY_WEAPON);
			}
			else if(_currentState == BasePlayerState.RUN)
				if(!_playerAnimation.IsPlaying(RUN_READY_WEAPON))
				{
					_playerAnimation.Play(RUN_READY_WEAPON);
					_playerAnimation[RUN_READY_WEAPON].time = 0.02f;
				}
		}
	}
	
	/// <summary>
	/// Does nothing once dead. The cooldown counts down every call, so it can go negative while
	/// idle.
	/// </summary>
	private void UpdateShoot()
	{

		if(_currentState == BasePlayerState.DIE)
			return;
		_CDTimeLeft-=Time.deltaTime;	
		_onShoot = false;
		
		IController iController = _basicPlayer.GetController();
		
		// Button ID is _weaponControlID + 1. A press is accepted only when not readying a weapon
		// and the cooldown has run out.
		if(iController.GetButtonStateByID(_weaponControlID+1) == GlobalVars.BUTTON_DOWN && !_onReadyWeapon && _CDTimeLeft<=0)
		{
			_CDTimeLeft = CD;
			_shootFreezeTimeLeft = SHOOT_FREEZE_TIME;
			_attackTriggerTimeLeft = ATTACK_TRIGGER_TIME;
			_onShoot = true;
		}
		if(_attackTriggerTimeLeft>=0)
		{
			_attackTriggerTimeLeft-=Time.deltaTime;
			if(_attackTriggerTimeLeft<0)
			{
				
				// Random.Range with ints excludes the maximum, so the angle is in
				// [-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE) degrees. Facing left mirrors it: 10
				// degrees becomes PI minus 10 degrees, which is 170 degrees.
				float shootingAngle = Random.Range(-SHOOT_RAND_ANGLE,SHOOT_RAND_ANGLE)*Mathf.Deg2Rad;
				float shootingAngleInZ = shootingAngle * LevelConstants.Z_Y_RATIO;
				if(_basicPlayer.IsFaceLeft())
				{
					if(shootingAngle>0)
					{
						shootingAngle = Mathf.PI-shootingAngle;
						shootingAngleInZ = Mathf.PI - shootingAngleInZ;
					}
					else
					{
						shootingAngle = -Mathf.PI-shootingAngle;
						shootingAngleInZ = -Mathf.PI - shootingAngleInZ;
					}
					
				}
				BasicPlayer lightestEnemyPlayer = null;
				// Players are candidates only in PvP with friendly fire on.
				if(_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire())
				{
					lightestEnemyPlayer = NearestEnemyOnShootLine(shootingAngle);
				}
				List<BaseNPC> npcList = AllNPCOnFan(ATTACK_HALF_DEGREE*Mathf.Deg2Rad,ATTACK_INNER_FACTOR*ATTACK_RADIUS,ATTACK_RADIUS);
				BaseContainer lightestContainer = NearestContainerOnShootLine(shootingAngle);
				BaseBarrier lightestBarrier = NearestBarrierOnShootLine(shootingAngle);
				DefendTarget lightestDefendTarget = NearestDefendTargetOnShootLine(shootingAngle);
				
				// The default aim point is twice the screen width ahead along x, so any candidate
				// nearer in the facing direction replaces it.
				float tmpBuletDistance = GlobalVars.GetScreenWidth()*2;
				if(_basicPlayer.IsFaceLeft())
					tmpBuletDistance = -tmpBuletDistance;
				Vector3 tmpDirVector3 = new Vector3();
				tmpDirVector3 = _playerTransform.position;
				tmpDirVector3.x += Mathf.Abs(tmpBuletDistance)*Mathf.Cos(shootingAngle);
				tmpDirVector3.z += Mathf.Abs(tmpBuletDistance)*Mathf.Sin(shootingAngle);
				tmpDirVector3.y = tmpDirVector3.z * LevelConstants.Z_Y_RATIO;
				tmpDirVector3 -= _playerTransform.position;
				
				// 0 none, 1 player, 2 NPCs, 3 container, 4 barrier, 5 defend target. Later checks
				// override earlier ones. Because the NPC case sets actualPos to the player's own
				// position, a later object replaces it only if it sits at or behind the player's
				// x.
				int activeType = 0;
				
				Vector3 actualPos = _basicPlayer.GetPosition();
				actualPos.x += tmpBuletDistance;
				if(lightestEnemyPlayer!=null)
					if(_basicPlayer.IsFaceLeft() && lightestEnemyPlayer.GetPosition().x>=actualPos.x ||
					   !_basicPlayer.IsFaceLeft() && lightestEnemyPlayer.GetPosition().x<=actualPos.x)
				{
					actualPos = lightestEnemyPlayer.GetPosition();
					activeType = 1;
				}
				if(npcList.Count>0)
				{
					actualPos = _playerTransform.position;
					activeType = 2;
				}
				if(lightestContainer!=null)
					if(_basicPlayer.IsFaceLeft() && lightestContainer.GetPosition().x>=actualPos.x ||
					   !_basicPlayer.IsFaceLeft() && lightestContainer.GetPosition().x<=actualPos.x)
				{
					actualPos = lightestContainer.GetPosition();
					activeType = 3;
				}
				if(lightestBarrier!=null)
					if(_basicPlayer.IsFaceLeft() && lightestBarrier.GetPosition().x>=actualPos.x ||
					   !_basicPlayer.IsFaceLeft() && lightestBarrier.GetPosition().x<=actualPos.x)
				{
					actualPos = lightestBarrier.GetPosition();
					activeType = 4;
				}
				if(lightestDefendTarget!=null)
					if(_basicPlayer.IsFaceLeft() && lightestDefendTarget.GetPosition().x>=actualPos.x ||
					   !_basicPlayer.IsFaceLeft() && lightestDefendTarget.GetPosition().x<=actualPos.x)
				{
					actualPos = lightestDefendTarget.GetPosition();
					activeType = 5;
				}
				
				// Range is measured on the x-z plane: with radius 2, a target 3 away resets to 0
				// and only the swing sound plays.
				if(Vector2.Distance(new Vector2(_playerTransform.position.x,_playerTransform.position.z),
				                     new Vector2(actualPos.x,actualPos.z))>ATTACK_RADIUS)
					activeType = 0;
				
				float missRate;
				switch(activeType)
				{
				case 1:
					// Damage is ATTACK * NEAR_ATK_RATIO * ATTACK_RATIO, doubled on a critical.
					if(IsCritical(CRITICAL_RATE))
						lightestEnemyPlayer.BeAttack(ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO);
					else
						lightestEnemyPlayer.BeAttack(ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO);
					break;
				case 2:
					// Every NPC in the fan is hit separately. The Atan2 angle from the player to
					// each NPC is passed to BeHit, and the leech amount is twice the damage dealt.
					foreach(BaseNPC npc in npcList)
					{
						Vector3 npcPos = npc.GetPosition();
						float rightShoootingAngle = Mathf.Atan2(npcPos.z-_playerTransform.position.z,npcPos.x-_playerTransform.position.x);
						
						// The miss roll takes the signed x offset. A zero offset becomes -1 facing
						// left and 1 otherwise.
						missRate = npcPos.x - _playerTransform.position.x;
						if(missRate==0)
							if(_basicPlayer.IsFaceLeft())
								missRate = -1;
						else
								missRate = 1;
						
						if(!IsMissing(missRate,MAX_MISS_RATE))
							if(IsCritical(CRITICAL_RATE))
						{
							npc.BeHit(_basicPlayer.IsFaceLeft(),ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO,RETREAT_DISTANCE,rightShoootingAngle,_basicPlayer);
							_basicPlayer.ActLeech(2*ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO);
							
							if(Random.value<_basicPlayer.SLOW_NPC_DOWN_RATIO)
								npc.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO,_basicPlayer.CNT_RATIO);
						}
						else
							{
							npc.BeHit(_basicPlayer.IsFaceLeft(),ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO,RETREAT_DISTANCE,rightShoootingAngle,_basicPlayer);
							_basicPlayer.ActLeech(2*ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO);
							
							if(Random.value<_basicPlayer.SLOW_NPC_DOWN_RATIO)
								npc.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO,_basicPlayer.CNT_RATIO);
						}
						
						
						AchivementGeneralLogic.CheckWeaponKillAchievement(_basicPlayer,npc,AchivementGeneralLogicData.MELEE_KILL_A);
					}
					break;
				case 3:
					
					missRate = lightestContainer.GetPosition().x - _playerTransform.position.x;
					if(missRate==0)
						if(_basicPlayer.IsFaceLeft())
							missRate = -1;
					else
							missRate = 1;
					
					if(!IsMissing(missRate,MAX_MISS_RATE))
					{
						tmpDirVector3 = lightestContainer.GetPosition() - _playerTransform.position;
						
						tmpBuletDistance = missRate;
						
						if(IsCritical(CRITICAL_RATE))
							lightestContainer.BeHit((missRate<0),ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO);
						else
							lightestContainer.BeHit((missRate<0),ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO);
					}
					
					break;
				case 4:
					missRate = lightestBarrier.GetPosition().x - _playerTransform.position.x;
					if(missRate==0)
						if(_basicPlayer.IsFaceLeft())
							missRate = -1;
					else
							missRate = 1;
					
					if(!IsMissing(missRate,MAX_MISS_RATE))
					{
						tmpDirVector3 = lightestBarrier.GetPosition() - _playerTransform.position;
						
						tmpBuletDistance = missRate;
					}
					break;
					
				case 5:
					missRate = lightestDefendTarget.GetPosition().x - _playerTransform.position.x;
					if(missRate==0)
						if(_basicPlayer.IsFaceLeft())
							missRate = -1;
					else
							missRate = 1;
					
					if(!IsMissing(missRate,MAX_MISS_RATE))
					{
						tmpDirVector3 = lightestDefendTarget.GetPosition()-_playerTransform.position;
						
						tmpBuletDistance = missRate;
						
						if(IsCritical(CRITICAL_RATE))
							lightestDefendTarget.BeHit(ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO);
						else
							lightestDefendTarget.BeHit(ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO);
					}
					
					break;
				}		
				
				if(activeType!=0)
				{
					
					// On a hit, either hit sound plays with even odds and the camera shakes at
					// full range.
					if(Random.value < 0.5f)
						PlaySoundByID(WEAPON_FIRE_SOUND);
					else
						PlaySoundByID(WEAPON_FIRE_SOUND_2);
					
					ShowGunFireEffect(false);
				}
				else
					PlaySoundByID(WEAPON_WAVE_SOUND);
			}	
		}
	}
	
	private void ShowGunFireEffect(bool isEmpty)
	{				    
		// An empty hit shrinks the shake, e.g. range 0.4 times 0.25 gives 0.1.
		if(!isEmpty)
			MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME,CAMERA_SHAKE_RANGE);
		else	
			MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME,CAMERA_SHAKE_RANGE*HIT_EMPTY_RATIO);
	}
	
	/// <summary>
	/// Restores the timers to their constructor values and reapplies clip settings. CD is not
	/// rescaled here.
	/// </summary>
	public override void Reset (Vector3 pos, bool isFaceLeft)
	{
		base.Reset(pos,isFaceLeft);
		
		_CDTimeLeft = 0;
		_shootFreezeTimeLeft = 0;
		_attackTriggerTimeLeft = -0.1f;
		
		InitAnimation();
	}
	
	public override void SetDied ()
	{
		base.SetDied();
		
		// Runs at once so the death clip and face start in the same call rather than on the next
		// Core.
		UpdateAnimation();
	}
}
