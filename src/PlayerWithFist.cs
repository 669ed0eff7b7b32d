/*
 * Runs a melee fist or blade weapon for a player each frame. Core pins the player in place during
 * a swing. UpdateShoot turns a button press into a delayed strike. UpdateAnimation layers shoot,
 * hit, ready and death clips over the stand and run loops. A press starts three timers at once: a
 * cooldown, a freeze that holds the state at STANDBY, and a trigger delay after which one strike
 * resolves. _onShoot is set in UpdateShoot and read by UpdateAnimation in the same frame, which
 * links the input to the swing clip.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerWithFist : BasePlayerState {

	/// <summary>
	/// Scales the camera shake range when ShowGunFireEffect is asked for an empty hit, e.g. range
	/// 0.4 becomes 0.1.
	/// </summary>
	public static float HIT_EMPTY_RATIO = 0.25f;

	//-------------------Properties--------------------------------

	protected bool _onShoot;
	/// <summary>
	/// Cooldown countdown. UpdateShoot lowers it every live frame, pressed or not, and a new swing
	/// is allowed once it is at or below zero.
	/// </summary>
	protected float _CDTimeLeft;
	/// <summary>
	/// While positive, Core skips base.Core and forces STANDBY, so the player cannot move during a
	/// swing.
	/// </summary>
	protected float _shootFreezeTimeLeft;
	/// <summary>
	/// Delay between the press and the damage. Any negative value means no strike is pending.
	/// </summary>
	protected float _attackTriggerTimeLeft;

	//-------------------Settings--------------------------------

	protected string STANDBY_ANI;
	protected string RUN_ANI;
	protected string STANDBY_SHOOT;
	protected string STANDBY_HIT;
	protected string RUN_HIT;
	protected string STANDBY_READY_WEAPON;
	protected string RUN_READY_WEAPON;
	protected string DIE_ANI;
	protected string RUN_SHOOT;

	protected int ATTACK ;
	protected float CD ;
	protected float ATTACK_TRIGGER_TIME ;
	protected float ANIMATION_CD ;
	protected float SHOOT_FREEZE_TIME ;
	protected float CRITICAL_RATE ;
	protected float MAX_MISS_RATE ;
	protected int SHOOT_RAND_ANGLE ;
	protected int RETREAT_DISTANCE ;

	protected float ATTACK_RADIUS ;
	protected float ATTACK_HALF_DEGREE ;
	protected float ATTACK_INNER_FACTOR ;
	protected float ATTACK_NPC_RATIO ;

	protected float CAMERA_SHAKE_TIME ;
	protected float CAMERA_SHAKE_RANGE ;

	//-------------------Display--------------------------------

	protected int _displayAmmo ;
	protected int _displayAmmoMax ;
	protected static int WEAPON_FIRE_SOUND_2 = 3;
	protected static int WEAPON_WAVE_SOUND = 4;
	protected int _baseAttack;


	//-------------------Functions------------------------------
	
	public PlayerWithFist(Animation playerAnimation, Transform playerTransform,
		BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int weaponID, int grade)
			:base(playerAnimation, playerTransform, basicPlayer , weaponControlID , weaponID){
		// Runs first so that CD, ATTACK and the clip names exist before they are scaled, copied
		// and used below.
		InitData(grade);

		AudioSource sound;
		// Picks the hit sound by weapon: FIST_C gets the stick sound and every other weapon gets
		// the blade sound.
		if(_weaponID == WeaponGeneralLogicData.FIST_C)
			sound = (Object.Instantiate(Resources.Load(AudioData.STICK_HIT_2_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource))as AudioSource;
		else 
			sound = (Object.Instantiate(Resources.Load(AudioData.BLADE_HIT_2_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource))as AudioSource;
		sound.loop = false;
		// The hit sound is appended before the wave sound, so the order of these two Add calls
		// fixes their positions in _soundList.
		_soundList.Add(sound);
		AudioSource wave = (Object.Instantiate(Resources.Load(AudioData.NEAR_WAVE_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource))as AudioSource;
		wave.loop = false;
		_soundList.Add(wave);

		_onShoot = false;
		

		// Must come before InitAnimation, because the shoot clip speed is ANIMATION_CD/CD. E.g.
		// ANIMATION_CD 0.6 with CD 0.4 scaled by 0.75 gives CD 0.3 and a speed of 2.
		CD *= _basicPlayer.NEAR_CD_RATIO ; // 由npc带来的CD_Buff效果


		_CDTimeLeft = 0;
		_shootFreezeTimeLeft = 0;
		// A negative value marks "no strike pending", so UpdateShoot returns early until a press
		// sets a real delay.
		_attackTriggerTimeLeft = -0.1F;

		// Keeps the unbuffed attack so SetInfiniteBuff always scales from it. Repeated buffs
		// therefore do not compound.
		_baseAttack = ATTACK;

		
		InitAnimation();
		
	}
	
	public override void InitAnimation(){

		// The shoot clips sit on layer 5 and play additively, so the swing plays on top of the
		// stand or run loop without replacing it.
		_playerAnimation[STANDBY_SHOOT].layer = 5;
		_playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD/CD;
		_playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
		
		_playerAnimation[RUN_SHOOT].layer = 5;
		_playerAnimation[RUN_SHOOT].speed = ANIMATION_CD/CD;
		_playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;
		
		_playerAnimation[STANDBY_HIT].layer = 1;
		_playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[STANDBY_HIT].speed = 1.5F;
		
		_playerAnimation[RUN_HIT].layer = 1;
		_playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation[RUN_HIT].speed = 2.0F;

		_playerAnimation[STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		
		_playerAnimation[RUN_READY_WEAPON].layer = 1;
		_playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		
		// ClampForever holds the final death frame. Layer 10 is the highest layer set here, so
		// death overrides all the others.
		_playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_playerAnimation[DIE_ANI].layer = 10;
		_playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;

		// Starts the blink timer at a random point in [0, FLAP_EYE_CYCLE], so blinks do not start
		// in step.
		_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;


	}
	
	public override void Core(){



		// Skipping base.Core during the freeze stops it from switching the state to RUN while a
		// swing is in progress.
		if(_shootFreezeTimeLeft > 0){
			if(_currentState != DIE) _currentState = STANDBY;
		}
		else
			base.Core();

		// When paused, the timers stop and no animation update happens.
		if(MonoBasicLevel.levelManager.IsPause()) return;

		if(_shootFreezeTimeLeft > 0){
			_shootFreezeTimeLeft -= Time.deltaTime;
		}



		if(!MonoBasicLevel.levelManager.IsStart())
			UpdateShoot();
		
		// Set again after UpdateShoot because a press in this frame has just started the freeze.
		// This keeps the state at STANDBY whenever _onShoot is true, provided SHOOT_FREEZE_TIME is
		// positive, so UpdateAnimation never reaches its RUN-with-shoot exception.
		if((_shootFreezeTimeLeft > 0 && _currentState != BasePlayerState.DIE)) _currentState = STANDBY;
		
		UpdateAnimation();
	}


	/// <summary>
	/// The ammo shown is only what SetDisplayAmmoAndAmmoMax last stored. The class keeps no ammo
	/// count, so both Increase methods do nothing.
	/// </summary>
	public override int GetAmmoMax(){
		return _displayAmmoMax;
	}

	public override int GetAmmo(){
		return _displayAmmo;
	}
	public override void IncreaseAmmo(int value){

	}
	public override void IncreaseAmmoByRatio(float ratio){

	}
	public override void SetInfiniteBuff(float ammoBuff, float atkBuff){
		// E.g. a base of 20 with atkBuff 0.5 gives 30. The cast drops fractions, so 0.33 gives 26.
		ATTACK = (int)(_baseAttack * (1+atkBuff));
	}
	

	
	private void UpdateAnimation(){
		

		if(_currentState == DIE){
			// The IsPlaying guard starts the death clip and face only once, instead of restarting
			// them every frame.
			if(!_playerAnimation.IsPlaying(DIE_ANI)){
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
			}
		}else{

			if(_currentState == STANDBY)
				_playerAnimation.CrossFade(STANDBY_ANI);
			else if(_currentState == RUN){
				// When the state switches to RUN mid-swing, the swing moves to the run clip at the
				// same time, so the swing goes on without a jump.
				if(_playerAnimation.IsPlaying(STANDBY_SHOOT)) {
					float shootTime = _playerAnimation[STANDBY_SHOOT].time;
					_playerAnimation.Stop(STANDBY_SHOOT);
					_playerAnimation.Play(RUN_SHOOT);
					_playerAnimation[RUN_SHOOT].time = shootTime;
				}
				
				if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)) _playerAnimation.Stop(STANDBY_READY_WEAPON);

				// A fade time of 0 switches to the run loop instantly.
				_playerAnimation.CrossFade(RUN_ANI , 0);

				

			}

			// face eye flap
			if(_flapEyeLeftTime < 0) {
				_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
				if(Random.value < FLAP2_EYE_POSS) _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
				else _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
			}
			else
				_flapEyeLeftTime -= Time.deltaTime;
			
			// under attacking
			if(_basicPlayer.IsUnderAttacking()){
				// The run loop plays faster while under attack (2.5 against 1.3).
				_playerAnimation[RUN_ANI].speed = 2.5f;
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
			}
			else{
				_playerAnimation[RUN_ANI].speed = 1.3f;
				// The hit clip is stopped only after it has finished once (normalizedTime of 1 or
				// more).
				if(_playerAnimation.IsPlaying(STANDBY_HIT) && _playerAnimation[STANDBY_HIT].normalizedTime >= 1.0f)
					_playerAnimation.Stop(STANDBY_HIT);
			}
			
			
			// play shoot animation
			if(_onShoot){
				if(_currentState == STANDBY){
					if(_playerAnimation.IsPlaying(STANDBY_SHOOT)){
						// A new swing during a running swing rewinds the clip to 0.02 instead of
						// stopping and restarting the layers.
						_playerAnimation[STANDBY_SHOOT].time = 0.02F;
					}else{
						_playerAnimation.Stop();
						_playerAnimation.Play(STANDBY_ANI);
						_playerAnimation.Play(STANDBY_SHOOT);
						_playerAnimation[STANDBY_SHOOT].time = 0.02F;
					}
				}
				else if(_currentState == RUN){
					throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			}


			if(_playerAnimation.IsPlaying(STANDBY_SHOOT)) {
				// Past 70% of the clip, the swing plays at natural speed. Before that, it is
				// scaled by ANIMATION_CD/CD to match the cooldown.
				if(_playerAnimation[STANDBY_SHOOT].normalizedTime > 0.7F){ 
					_playerAnimation[STANDBY_SHOOT].speed = 1.0f;
				}
				else{
					_playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD/CD;
				}
			}

			
			// play hit animation
			if(_basicPlayer.JustOnHit()){
				if(_currentState == STANDBY){
					if(!_playerAnimation.IsPlaying(STANDBY_HIT))
						_playerAnimation.Play(STANDBY_HIT);
					
				}
				else if(_currentState == RUN){
					if(!_playerAnimation.IsPlaying(RUN_HIT))
						_playerAnimation.Play(RUN_HIT);
					
				}
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
			}

			// play ready to shoot
			if(_onReadyWeapon){
				// The flag is used up here, so each ready request plays the clip once.
				_onReadyWeapon = false;
				if(_currentState == STANDBY){
					if(!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
						_playerAnimation.Play(STANDBY_READY_WEAPON);
				}
				else if(_currentState == RUN){
					if(!_playerAnimation.IsPlaying(RUN_READY_WEAPON)){
						_playerAnimation.Play(RUN_READY_WEAPON);
						_playerAnimation[RUN_READY_WEAPON].time = 0.02F;
					}
				}
			}
		}
	}
	
	private void UpdateShoot(){

		// A death cancels any pending strike, because the trigger countdown below never runs.
		if(_currentState == DIE) return;
		_CDTimeLeft -= Time.deltaTime;

		_onShoot = false;
		IController controller = _basicPlayer.GetController();
		// The weapon polls button ID _weaponControlID + 1. A press is ignored while the weapon is
		// being readied or the cooldown has not yet run out.
		if(controller.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_DOWN && !_onReadyWeapon && _CDTimeLeft <= 0){
			_CDTimeLeft = CD;
			_shootFreezeTimeLeft = SHOOT_FREEZE_TIME;
			
			_attackTriggerTimeLeft = ATTACK_TRIGGER_TIME;
			_onShoot = true;
		}

		if(_attackTriggerTimeLeft < 0) return;
		_attackTriggerTimeLeft -= Time.deltaTime;
		// The strike resolves only in the frame the delay drops below zero. E.g. with a delay of
		// 0.2 and frames of 0.1, it goes 0.1 on the press frame, then 0.0, and the hit lands on
		// the third frame at -0.1.
		if(_attackTriggerTimeLeft >= 0) return;
		

		// The int overload of Random.Range excludes its upper bound, so the spread is whole
		// degrees from -SHOOT_RAND_ANGLE to SHOOT_RAND_ANGLE - 1.
		float shootAngle = Random.Range(-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE)*Mathf.Deg2Rad;  //zy角度，面左面右有所不同
		float shootAngleA = shootAngle * LevelConstants.Z_Y_RATIO;
		// Facing left mirrors the angle around the vertical axis: 10° becomes 170° and -10°
		// becomes -170°.
		if(_basicPlayer.IsFaceLeft()){
			if(shootAngle > 0){
				shootAngle = Mathf.PI - shootAngle;
				shootAngleA = Mathf.PI - shootAngleA;
			}
			else{
				shootAngle = -Mathf.PI - shootAngle;
				shootAngleA = -Mathf.PI - shootAngleA;
			}
		}
		
		BasicPlayer nearestEnemy =  null;
		// Other players are considered only in PvP with friendly fire on.
		if(_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire()) nearestEnemy = NearestEnemyOnShootLine(shootAngle);
		
		List<BaseNPC> nearestNPCList = AllNPCOnFan(ATTACK_HALF_DEGREE*Mathf.Deg2Rad, ATTACK_INNER_FACTOR*ATTACK_RADIUS , ATTACK_RADIUS);
		BaseContainer nearestContainer = NearestContainerOnShootLine(shootAngle);
		BaseBarrier nearestBarrier = NearestBarrierOnShootLine(shootAngle);
		DefendTarget nearestDefend = NearestDefendTargetOnShootLine(shootAngle);
		
		// The default reach is twice the screen width, signed by facing. It seeds endPoint, so any
		// real candidate on the facing side is nearer.
		float lineLength = GlobalVars.GetScreenWidth()*2;
		if(_basicPlayer.IsFaceLeft()) lineLength = -lineLength;
		
		Vector3 shootDirection = new Vector3();
		shootDirection = _playerTransform.position;
		shootDirection.x = shootDirection.x + Mathf.Abs(lineLength) * Mathf.Cos(shootAngle);
		shootDirection.z = shootDirection.z + Mathf.Abs(lineLength) * Mathf.Sin(shootAngle);
		shootDirection.y = shootDirection.z * LevelConstants.Z_Y_RATIO;
		shootDirection -= _playerTransform.position;


		int type = 0;	
		Vector3 endPoint = _basicPlayer.GetPosition();	
		endPoint.x += lineLength;
		// Each candidate takes over endPoint if its x is at or before the current endPoint on the
		// facing side. Ties go to the later check, in this order: enemy, NPC, container, barrier,
		// defend target.
		if(nearestEnemy != null){
			if((_basicPlayer.IsFaceLeft() && (nearestEnemy.GetPosition().x >= endPoint.x)) ||
				(!_basicPlayer.IsFaceLeft() && (nearestEnemy.GetPosition().x <= endPoint.x))){
				endPoint = nearestEnemy.GetPosition();
				type = 1;
			}
		}
		
		if(nearestNPCList.Count > 0){
			// Putting endPoint at the player makes the later checks pass only for objects level
			// with or behind the player. E.g. facing right at x 0 with a container at x 3, the
			// container fails 3 <= 0 and the NPCs stay the target.
			endPoint = _playerTransform.position;
			type = 2;
		}
		
		if(nearestContainer != null){
			if((_basicPlayer.IsFaceLeft() && (nearestContainer.GetPosition().x >= endPoint.x)) ||
				(!_basicPlayer.IsFaceLeft() && (nearestContainer.GetPosition().x <= endPoint.x))){
				endPoint = nearestContainer.GetPosition();
				type = 3;
			}
		}
		
		if(nearestBarrier != null){
			if((_basicPlayer.IsFaceLeft() && (nearestBarrier.GetPosition().x >= endPoint.x)) ||
				(!_basicPlayer.IsFaceLeft() && (nearestBarrier.GetPosition().x <= endPoint.x))){
				endPoint = nearestBarrier.GetPosition();
				type = 4;
			}
		}
		
		if(nearestDefend != null){
			if((_basicPlayer.IsFaceLeft() && (nearestDefend.GetPosition().x >= endPoint.x)) ||
				(!_basicPlayer.IsFaceLeft() && (nearestDefend.GetPosition().x <= endPoint.x))){
				endPoint = nearestDefend.GetPosition();
				type = 5;
			}
		}
		
		// The range test uses only the x-z plane. Type 2 has its endPoint at the player, so it is
		// never cancelled here.
		if(Vector2.Distance(new Vector2(_playerTransform.position.x, _playerTransform.position.z),
			new Vector2(endPoint.x, endPoint.z)) > ATTACK_RADIUS) type = 0;
		
		
		float missRate = 0;
		
		switch(type){
		case 1: // enemy player
			if(IsCritical(CRITICAL_RATE))
				nearestEnemy.BeAttack(ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO);
			else
				nearestEnemy.BeAttack(ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO);
			break;
			
		case 2: // npcs in the attack fan
			// Each NPC rolls its own miss, critical and slow chance. ATTACK_NPC_RATIO scales the
			// hit, but the leech gets the damage without it.
			foreach(BaseNPC aim in nearestNPCList){
				Vector3 npcPos = aim.GetPosition();
				float angle = Mathf.Atan2(npcPos.z-_playerTransform.position.z, npcPos.x-_playerTransform.position.x);
				// The x offset to the target is passed to IsMissing. An offset of exactly zero is
				// replaced by ±1 by facing, so its sign still shows a side.
				missRate = npcPos.x - _playerTransform.position.x;
				if(missRate == 0){
					if(_basicPlayer.IsFaceLeft())
						missRate = -1;
					else
						missRate = 1;
				}
				if(!IsMissing(missRate, MAX_MISS_RATE)){
					if(IsCritical(CRITICAL_RATE)){
						aim.BeHit(_basicPlayer.IsFaceLeft(), ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO *ATTACK_NPC_RATIO,
							RETREAT_DISTANCE, angle , _basicPlayer);

						_basicPlayer.ActLeech(ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO);

						if(Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
							aim.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO , _basicPlayer.CNT_RATIO);

					}
					else{
						aim.BeHit(_basicPlayer.IsFaceLeft(), ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO *ATTACK_NPC_RATIO,
							RETREAT_DISTANCE, angle , _basicPlayer);

						_basicPlayer.ActLeech(ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO);

						if(Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
							aim.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO , _basicPlayer.CNT_RATIO);
					}
				}
			}
			break;
			
		case 3: // container
			missRate = nearestContainer.GetPosition().x - _playerTransform.position.x;
			if(missRate == 0){
				if(_basicPlayer.IsFaceLeft())
					missRate = -1;
				else
					missRate = 1;
			}
			if(!IsMissing(missRate, MAX_MISS_RATE)){
				shootDirection = nearestContainer.GetPosition() - _playerTransform.position;
				lineLength = missRate;
				
				if(IsCritical(CRITICAL_RATE))
					nearestContainer.BeHit(missRate<0 , ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO);
				else
					nearestContainer.BeHit(missRate<0 ,  ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO);
			}
			break;
			
		case 4: // barrier
			missRate = nearestBarrier.GetPosition().x - _playerTransform.position.x;
			if(missRate == 0){
				if(_basicPlayer.IsFaceLeft())
					missRate = -1;
				else
					missRate = 1;
			}
			if(!IsMissing(missRate, MAX_MISS_RATE)){
				shootDirection = nearestBarrier.GetPosition() - _playerTransform.position;
				lineLength = missRate;
			}
			break;
			
		case 5: // defend target
			missRate = nearestDefend.GetPosition().x - _playerTransform.position.x;
			if(missRate == 0){
				if(_basicPlayer.IsFaceLeft())
					missRate = -1;
				else
					missRate = 1;
			}
			if(!IsMissing(missRate, MAX_MISS_RATE)){
				shootDirection = nearestDefend.GetPosition() - _playerTransform.position;
				lineLength = missRate;
				
				if(IsCritical(CRITICAL_RATE))
					nearestDefend.BeHit(ATTACK*_basicPlayer.NEAR_ATK_RATIO*2*_basicPlayer.ATTACK_RATIO);
				else
					nearestDefend.BeHit(ATTACK*_basicPlayer.NEAR_ATK_RATIO*_basicPlayer.ATTACK_RATIO);
			}
			break;
			
		default:
			break;
		}
		
		// A strike with a target plays one of the two fire sounds with equal chance and a full
		// camera shake. A whiff plays only the wave sound.
		if(type != 0) {
			if(Random.value < 0.5f) PlaySoundByID(WEAPON_FIRE_SOUND);
			else                   PlaySoundByID(WEAPON_FIRE_SOUND_2);
			ShowGunFireEffect(false);
		}
		else
			PlaySoundByID(WEAPON_WAVE_SOUND);


		
	}

	private void ShowGunFireEffect(bool isEmpty){
		if(!isEmpty)
			MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		else
			MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE * HIT_EMPTY_RATIO);
		
		
	}

	
	
	public override void Reset(Vector3 pos, bool isFaceLeft){
		base.Reset(pos , isFaceLeft);
		_CDTimeLeft = 0;
		_shootFreezeTimeLeft = 0;
		// The same resting values as the constructor. CD is not scaled again here, so
		// InitAnimation reuses the already scaled cooldown.
		_attackTriggerTimeLeft = -0.1F;
		InitAnimation();
	}
	
	public override void SetDied(){
		
		base.SetDied();
		
		// Updates the animation at once, so the state left by base.SetDied shows without waiting
		// for the next Core.
		UpdateAnimation();
	}


	public virtual void SetDisplayAmmoAndAmmoMax(int ammo, int ammoMax){
		_displayAmmo = ammo;
		_displayAmmoMax = ammoMax;
	}

	public virtual void ResetWeaponControllerID(int weaponControlID){
		// Changes the button UpdateShoot polls, which is always this ID plus one.
		_weaponControlID = weaponControlID;
	}


}
