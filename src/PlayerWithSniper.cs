/*
 * Runs a charge-and-release sniper weapon for one player. Each frame Core lets the base movement
 * logic run only when no charge or cooldown is active, then UpdateShoot turns the controller
 * button into charge, cooldown and ammo changes and, on a release after a full charge, resolves
 * one shot along a line against barriers, enemies, defend targets, NPCs and containers.
 * ShowGunFireEffect then plays the flash, camera shake and shell particles, and UpdateAnimation
 * maps the shared flags _isCharging and _onShoot, the timers and the player state onto animation
 * layers and faces.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class PlayerWithSniper : BasePlayerState
{
	/// <summary>
	/// Positions in _soundList; the constructor appends the up sound before the aimed sound,
	/// matching 3 then 4.
	/// </summary>
	[System.NonSerialized]
	protected static int SNIPER_UP_SOUND = 3;
	[System.NonSerialized]
	protected static float SNIPER_UP_SOUND_PLAY_TIME = 0f;
	[System.NonSerialized]
	protected static int SNIPER_AIMED_SOUND = 4;
	[System.NonSerialized]
	protected static float SNIPER_AIMED_SOUND_PLAY_TIME = 0.4f;
	[System.NonSerialized]
	protected static int CHANGE_TO_FIST_LIMIT_TIMES = 3;
	protected string STANDBY_ANI;	// by waiting animation name
	protected string RUN_ANI;		// by running animation name
	protected string STANDBY_SHOOT;	// by shoot animation name
	protected string STANDBY_HOLD;	// by charging hold animation name
	protected string STANDBY_HIT;	// by I got hit animation name
	protected string RUN_HIT;		// by running and be attack animation name
	protected string STANDBY_READY_WEAPON;	// stand by ready to weapon animation name
	protected string RUN_READY_WEAPON;		// run by ready to weapon animation name
	protected string LINE_ANI;		// target line animation name
	protected string DIE_ANI;		// die animation name
	
	/// <summary>
	/// True only during the frame a shot is released, because UpdateShoot clears it at the start of
	/// every frame.
	/// </summary>
	protected bool _onShoot = false;
	protected bool _isCharging = false;
	
	protected int ATTACK = 0;				// attack power
	protected int MAX_AMMO = 0;				// max ammunition
	protected float CD = 0f;					// attack cool down time
	protected float CHARGE_TIME = 0f;		// charging time
	protected float ANI_CHARGE_TIME = 0f;		// animation charging time
	protected float CRITICAL_RATE = 0f;			// critial attack rate
	protected float MAX_MISS_RATE = 0f;			// max miss attack position
	protected int SHOOT_RAND_ANGLE = 0;		// shooting random range
	protected int SHOOT_POSITION_OFFSET_X = 0;		// shooting x position offset from player
	protected int SHOOT_POSITION_OFFSET_Y = 0;		// shooting y position offset from player
	protected float CAMERA_SHAKE_TIME = 0f;	// camera shake after shooting time
	protected float CAMERA_SHAKE_RANGE = 0f;		// camera shake after shooting range
	protected Vector3 BULLET_INIT_POSITION_SHIFT = Vector3.zero;
	protected Vector2 BULLET_INIT_SPEED_X_RANGE = Vector2.zero;
	protected Vector2 BULLET_INIT_SPEED_Y_RANGE = Vector2.zero;
	protected Vector2 BULLET_INIT_SPEED_Z_RANGE = Vector2.zero;
	protected Vector2 BULLET_INIT_SCALE_RANGE = Vector2.zero;
	protected int BULLET_ROTATE_SPEED = 0;
	protected int BULLET_HIT_GROUND_LIMITED = 0;
	protected GunFirer _gunFirer = null;
	protected Counter _ammo = null;
	protected float _CDTimeLeft = 0;
	protected float _ChargeTimeLeft = 0f;
	/// <summary>
	/// Counts down empty-trigger presses; refilled to CHANGE_TO_FIST_LIMIT_TIMES after each switch
	/// to the fist.
	/// </summary>
	protected int _changeToFistTimeLeft = 0;
	protected int _baseAttack = 0;
	public PlayerWithSniper(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int weaponID, int grade) : base(playerAnimation, playerTransform, basicPlayer, weaponControlID, weaponID)
	{
		// The lines below read MAX_AMMO, ATTACK, CHARGE_TIME and the animation name fields, so
		// InitData must run first.
		InitData(grade);
		AudioSource soundS = ((GameObject)UnityEngine.Object.Instantiate (Resources.Load (AudioData.SNIPER_UP_SOUND_RESOURCE_PATH) as GameObject)).GetComponent (typeof(AudioSource)) as AudioSource;
		soundS.loop = false;
		_soundList.Add (soundS);
		AudioSource soundA = ((GameObject)UnityEngine.Object.Instantiate (Resources.Load (AudioData.SNIPER_AIMED_SOUND_RESOURCE_PATH) as GameObject)).GetComponent (typeof(AudioSource)) as AudioSource;
		soundA.loop = false;
		_soundList.Add (soundA);
		_onShoot = false;
		_isCharging = false;
		
		_gunFirer = new GunFirer (PlayerData.CORE_FIRE_TYPE_NUM, gunFireView, 1);
		
		// The 0.001 keeps float error from losing a round on truncation, e.g. 10 * 0.3 giving
		// 2.9999 still becomes 3.
		_ammo = new Counter ((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + 0.001f));
		_CDTimeLeft = 0;
		_ChargeTimeLeft = 0;
		_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
		
		// Kept unbuffed so SetInfiniteBuff always scales from it and repeated buffs do not
		// compound.
		_baseAttack = ATTACK;
		
		InitAnimation ();
	}
	
	public override void InitAnimation()
	{
		// Higher layers override lower ones; Additive states add on top of whatever plays below
		// them.
		_playerAnimation [STANDBY_SHOOT].layer = 3;
		_playerAnimation [STANDBY_SHOOT].blendMode = AnimationBlendMode.Blend;
		
		_playerAnimation [STANDBY_HOLD].layer = 2;
		// Stretches the hold animation to the charge length, e.g. a 1 s clip with CHARGE_TIME 2
		// plays at speed 0.5 and lasts 2 s.
		_playerAnimation [STANDBY_HOLD].speed = ANI_CHARGE_TIME / CHARGE_TIME;
		_playerAnimation [STANDBY_HOLD].blendMode = AnimationBlendMode.Additive;
		
		_playerAnimation [STANDBY_HIT].layer = 1;
		_playerAnimation [STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation [STANDBY_HIT].speed = 1.5f;
		
		_playerAnimation [RUN_HIT].layer = 1;
		_playerAnimation [RUN_HIT].blendMode = AnimationBlendMode.Additive;
		_playerAnimation [RUN_HIT].speed = 2f;
		
		_playerAnimation [STANDBY_READY_WEAPON].layer = 2;
		_playerAnimation [STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
		
		_playerAnimation [RUN_READY_WEAPON].layer = 1;
		_playerAnimation [RUN_READY_WEAPON].time = 0.1f;
		_playerAnimation [RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;
		
		_playerAnimation [LINE_ANI].layer = 3;
		_playerAnimation [LINE_ANI].blendMode = AnimationBlendMode.Additive;
		
		// Layer 10 puts the looping death animation above every other state set here.
		_playerAnimation [DIE_ANI].wrapMode = WrapMode.Loop;
		_playerAnimation [DIE_ANI].layer = 10;
		_playerAnimation [DIE_ANI].blendMode = AnimationBlendMode.Blend;
		
		// Random start so the first blink does not happen at a fixed moment.
		_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
	}
	
	public override void Core ()
	{
		// While charging or cooling down, base movement is skipped and the state is forced to
		// STANDBY, so the player cannot run while shooting.
		if (!_isCharging && _CDTimeLeft <= 0)
			base.Core ();
		else
		{
			if(_currentState != DIE)
				_currentState = STANDBY; // while shoot can't run
		}
		
		// Returning on pause stops the shot timers and animation updates from advancing.
		if(MonoBasicLevel.levelManager.IsPause())
			return;

		if(!MonoBasicLevel.levelManager.IsStart())
			UpdateShoot();
		UpdateAnimation ();
		
		// gun fire effect
		_gunFirer.Core ();
	}
	
	public override int GetAmmoMax(){	return _ammo.GetMaxValue ();	}
	public override int GetAmmo(){	return _ammo.GetValue ();	}
	public override void IncreaseAmmo(int value){	_ammo.IncreaseValueSafe (value);	}
	public override void IncreaseAmmoByRatio(float ratio){	_ammo.IncreaseRatioSafe (ratio);	}

	public override void SetInfiniteBuff(float ammoBuff, float atkBuff)
	{
		// Example: MAX_AMMO 10, AMO_RATIO 1 and ammoBuff 0.5 give a cap of 15.
		_ammo.ResetMaxValue((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + MAX_AMMO * ammoBuff + 0.001f));
		// Example: base 50 with atkBuff 0.2 gives 60.
		ATTACK = (int)(_baseAttack * (1 + atkBuff));
	}
	
	private void UpdateAnimation()
	{
		if (_currentState == DIE)
		{
			// Only started when not already playing, so Stop does not restart the death loop every
			// frame.
			if(!_playerAnimation.IsPlaying(DIE_ANI))
			{
				_playerAnimation.Stop();
				_playerAnimation.Play(DIE_ANI);
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
			}
		}
		else
		{
			// special running mix animation
			if (_currentState == STANDBY)
			{
				// standing shoot over run mix
				if(_isCharging)
					_playerAnimation.CrossFade(STANDBY_HOLD, 0);
				else if(_onShoot)
				{
					_playerAnimation.Stop(STANDBY_HOLD);
					_playerAnimation.Play(STANDBY_SHOOT);
				}
				else
					_playerAnimation.Stop(STANDBY_HOLD);
			
				// The standing base animation is crossfaded every frame under the hold and shoot
				// layers.
				_playerAnimation.CrossFade(STANDBY_ANI);
			}
			else if (_currentState == RUN)
			{
				// Entering a run cancels the standing ready animation so it does not carry into
				// the run.
				if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
					_playerAnimation.Stop(STANDBY_READY_WEAPON);
				_playerAnimation.CrossFade(RUN_ANI, 0);
				_playerAnimation.Stop(STANDBY_HOLD);
			}
			
			// flap eye animation update
			if(_flapEyeLeftTime >= 0)
				_flapEyeLeftTime -= Time.deltaTime;
			else
			{
				// The blink timer is re-rolled each time it runs out, then one of two blink faces
				// is picked by FLAP2_EYE_POSS.
				_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
				if(Random.value < FLAP2_EYE_POSS)
					_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
				else
					_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
			}
			
			if(_basicPlayer.IsUnderAttacking())
			{
				// The run animation plays faster while the player is under attack.
				_playerAnimation[RUN_ANI].speed = 2.5f;
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
			}
			else
			{
				_playerAnimation[RUN_ANI].speed = 1.3f;
				// Outside attacks the standing hit reaction is stopped once it has played one full
				// time.
				if(_playerAnimation.IsPlaying(STANDBY_HIT) && _playerAnimation[STANDBY_HIT].normalizedTime >= 1f)
					_playerAnimation.Stop(STANDBY_HIT);
			}

			if(_playerAnimation.IsPlaying(STANDBY_HOLD))
			{
				// The sniper face shows once half the charge time or less remains, and the aim
				// line appears when the charge is complete.
				if(_ChargeTimeLeft <= CHARGE_TIME * 0.5f)
				{
					_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_SNIPER_FACE_ID);
					if(_ChargeTimeLeft <= 0)
						if(!_playerAnimation.IsPlaying(LINE_ANI))
							_playerAnimation.Play(LINE_ANI);
				}
			}
			else
				if(_playerAnimation.IsPlaying(LINE_ANI))
					_playerAnimation.Stop(LINE_ANI);
			
			// Hit reactions pick the standing or running version by state; the hit face plays
			// either way.
			if(_basicPlayer.JustOnHit())
			{
				if(_currentState == STANDBY)
				{
					if(!_playerAnimation.IsPlaying(STANDBY_HIT))
						_playerAnimation.Play(STANDBY_HIT);
				}
				else if (_currentState == RUN)
				{
					if(!_playerAnimation.IsPlaying(RUN_HIT))
						_playerAnimation.Play(RUN_HIT);
				}
				
				_basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
			}
			
			if(_onReadyWeapon)
			{
				// The flag is consumed here, so the ready animation is started once per ready
				// event.
				_onReadyWeapon = false;
				if(_currentState == STANDBY)
				{
					if(!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
						_playerAnimation.Play(STANDBY_READY_WEAPON);
				}
				else if (_currentState == RUN)
				{
					if(!_playerAnimation.IsPlaying(RUN_READY_WEAPON))
						_playerAnimation.Play(RUN_READY_WEAPON);
				}
			}
		}
	}

	private void UpdateShoot()
	{	
		if (_currentState == DIE)
			return;
	
		// cool down
		_CDTimeLeft -= Time.deltaTime;
		
		// Cleared every frame so UpdateAnimation sees a shot only in its release frame.
		_onShoot = false;
		
		// shooting control get from control
		IController controller = _basicPlayer.GetController ();
		// The sniper trigger reads the button whose ID is one above _weaponControlID.
		int state = controller.GetButtonStateByID (_weaponControlID + 1);
		// A press starts charging only after cooldown and while no weapon-ready is pending.
		if (state == GlobalVars.BUTTON_DOWN && _CDTimeLeft <= 0 && !_onReadyWeapon)
		{
			if(_ammo.IsEmpty())
			{
				// play missing sound and animation
				if (!_soundList [WEAPON_EMPTY_SOUND].isPlaying) 
				{
					// The empty-sound check limits each countdown step to one per empty sound.
					PlaySoundByID (WEAPON_EMPTY_SOUND);
					_basicPlayer.GetCVManager().PlayAmmoEmptySound();
					_changeToFistTimeLeft -= 1;
					if(_changeToFistTimeLeft <= 0)
					{
						_basicPlayer.ChangeCurentWeaponStateToFist ();
						_changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
					}
				}
			}
			else if(!_isCharging)
			{
				_isCharging = true;
				
				// basic
				_ChargeTimeLeft = CHARGE_TIME;
			}
		}
		
		if (_isCharging) 
		{
			// basic
			_ChargeTimeLeft -= Time.deltaTime;
			// Letting go before the charge completes cancels it without firing, spending ammo or
			// starting the cooldown.
			if(_ChargeTimeLeft > 0)
			{
				if(state == GlobalVars.BUTTON_UP || state == GlobalVars.BUTTON_LEAVE)
				{
					_isCharging = false;
					_ChargeTimeLeft = 0;
				}
				
				// charge sound effect
				int time =(int)(_playerAnimation [STANDBY_HOLD].time / _playerAnimation [STANDBY_HOLD].length);
				float normalizedTime = _playerAnimation [STANDBY_HOLD].time - _playerAnimation [STANDBY_HOLD].length * time;
				if(normalizedTime > SNIPER_UP_SOUND_PLAY_TIME && normalizedTime < SNIPER_UP_SOUND_PLAY_TIME + 0.1f 
					&& !(_soundList [SNIPER_UP_SOUND] as AudioSource).isPlaying)
				{
					PlaySoundByID (SNIPER_UP_SOUND);
				}
				
				// charge sound effect
				if(normalizedTime > SNIPER_AIMED_SOUND_PLAY_TIME && normalizedTime < SNIPER_AIMED_SOUND_PLAY_TIME+0.1f
					&& !(_soundList [SNIPER_AIMED_SOUND] as AudioSource).isPlaying)
				{
					PlaySoundByID (SNIPER_AIMED_SOUND);
				}
			}
			else if(state == GlobalVars.BUTTON_UP || state == GlobalVars.BUTTON_LEAVE)
			{
				_isCharging = false;
				_CDTimeLeft = CD;
				
				_ammo.DecreaseValueSafe(1);
				
				_onShoot = true;		
				
				// basic cacluate bullet vector
				float randRadian = Random.Range (-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE) * GlobalVars.DEGREE_TO_RANDIAN;
				float randRadianZ = randRadian * LevelConstants.Z_Y_RATIO;
				// Facing left mirrors the angle across the vertical axis: +10 degrees becomes pi
				// minus 10 degrees, and -10 degrees becomes -pi plus 10 degrees.
				if (_basicPlayer.IsFaceLeft ()) 
				{
					if(randRadian > 0)
					{
						randRadian = GlobalVars.PI - randRadian;
						randRadianZ = GlobalVars.PI - randRadianZ;
					}
					else
					{
						randRadian = -GlobalVars.PI - randRadian;
						randRadianZ = -GlobalVars.PI - randRadianZ;
					}
				}
				
				// check if and monster or wall in the end of bullet path
				// find the nearest point of line and barrier
				BaseBarrier nearestWall = NearestBarrierOnShootLine(randRadian);
				
				// find the nearest point of line and npc
				BasicPlayer nearestEnemy = null;
				DefendTarget nearestDefendTarget = NearestDefendTargetOnShootLine(randRadian);
				
				//PVP
				if (_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire()) 
				    nearestEnemy = NearestEnemyOnShootLine(randRadian);
				
				
				// distnace default is 
				float distance = GlobalVars.GetScreenWidth() * 2;
				if (_basicPlayer.IsFaceLeft())
					distance = -distance;
				
				// animation target vector
				Vector3 relativeTargetPos = new Vector3();
				relativeTargetPos = _playerTransform.position;
				relativeTargetPos.x += Mathf.Abs(distance) * Mathf.Cos(randRadian);
				relativeTargetPos.z += Mathf.Abs(distance) * Mathf.Sin(randRadian);
				relativeTargetPos.y = relativeTargetPos.z * LevelConstants.Z_Y_RATIO;
				relativeTargetPos = relativeTargetPos - _playerTransform.position;
				
				float dd = distance;
				
				// opposite side first barrier hit
				if(nearestWall != null)
				{
					// Zero is replaced by plus or minus one so the distance keeps the facing sign.
					dd = nearestWall.GetPosition().x - _playerTransform.position.x;
					if(dd == 0)
						if(_basicPlayer.IsFaceLeft())
							dd = -1;
						else
							dd = 1;
					
					// A wall that is not missed ends the bullet, so the target and distance shrink
					// and the NPC and container searches below stop at the wall.
					if(!IsMissing(dd, MAX_MISS_RATE))
					{
						relativeTargetPos = nearestWall.GetPosition() - _playerTransform.position;
					
						distance = dd;
					}
				}
				
				// critical
				if(nearestEnemy != null)
				{
					// A critical hit doubles the damage.
					if(IsCritical(CRITICAL_RATE))
						nearestEnemy.BeAttack(ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
					else
						nearestEnemy.BeAttack(ATTACK * _basicPlayer.ATTACK_RATIO);
				}
				
				if(nearestDefendTarget != null)
				{	
					if(IsCritical(CRITICAL_RATE))
						nearestDefendTarget.BeHit(ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
					else
						nearestDefendTarget.BeHit(ATTACK * _basicPlayer.ATTACK_RATIO);
				}
				
				// check if hit npc and container (wall is allow)
				// process hit of game npc
				List<BaseNPC> npcList = AllNPCOnShootLine(randRadian, distance);
				// process hit game barrier
				List<BaseContainer> conList = AllContainerOnShootLine(randRadian, distance);
				
				// common data to hit everyone
				bool isMissing = IsMissing(dd, MAX_MISS_RATE);
				bool isCritical = IsCritical(CRITICAL_RATE);
				// Adds up unscaled damage across NPCs; the leech call then scales the total by
				// ATTACK_RATIO.
				float sum = 0;
				bool isSlow = false; 
				// The slow buff is also rolled once, so either every NPC hit by this shot is
				// slowed or none is.
				if(Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
					isSlow = true;
				
				for(int i = 0; i < npcList.Count; ++i)
				{
					if(isMissing)
						continue;
					
					// judge at the left or right side
					dd = npcList[i].GetPosition().x - _playerTransform.position.x;
					
					if(isCritical)
					{
						sum += ATTACK * 2;
						npcList[i].BeHit (dd < 0, ATTACK * 2 * _basicPlayer.ATTACK_RATIO, _basicPlayer);
						if(isSlow)
							npcList[i].AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
					}
					else
					{
						sum += ATTACK;
						npcList[i].BeHit (dd < 0, ATTACK * _basicPlayer.ATTACK_RATIO, _basicPlayer);
						if(isSlow)
							npcList[i].AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
					}
					
					// achivement add if kill
					AchivementGeneralLogic.CheckWeaponKillAchievement(_basicPlayer, npcList[i], AchivementGeneralLogicData.SNIPER_KILL_A);
				}
				// Runs once per shot, even when the sum is zero.
				_basicPlayer.ActLeech(sum * _basicPlayer.ATTACK_RATIO);
				
				for(int i = 0; i < conList.Count; ++i)
				{
					if(isMissing)
						continue;
						
					dd = conList[i].GetPosition().x - _playerTransform.position.x;
					// critical
					if(isCritical)
						conList[i].BeHit (dd < 0, ATTACK * 2 * _basicPlayer.ATTACK_RATIO);
					else
						conList[i].BeHit (dd < 0, ATTACK * _basicPlayer.ATTACK_RATIO);
				}
				
				// effect & sound
				// effect
				ShowGunFireEffect (randRadianZ, distance, relativeTargetPos, _basicPlayer.IsFaceLeft ());
				PlaySoundByID (WEAPON_FIRE_SOUND);
			}
		}
	}
	
	/// <summary>
	/// Places the muzzle flash at the player position shifted by the mirrored muzzle offset, shakes
	/// the main camera and ejects a shell from the mirrored shell offset.
	/// </summary>
	private void ShowGunFireEffect(float randRadian, float distance, Vector3 relativeTargetPos, bool attackFaceLeft)
	{
		// calcaute flash position offset by zoom
		float x = _playerTransform.position.x;
		float y = _playerTransform.position.y;
		float z = _playerTransform.position.z;
		
		if(_basicPlayer.IsFaceLeft())
			x -= SHOOT_POSITION_OFFSET_X;
		else
			x += SHOOT_POSITION_OFFSET_X;			
		y += SHOOT_POSITION_OFFSET_Y;
		
		_gunFirer.ActFlash (x, y, z, distance, randRadian, relativeTargetPos, attackFaceLeft);
		// Camera shake uses the configured time and range after every shot.
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE); 
		
		// UV
		Vector3 change = BULLET_INIT_POSITION_SHIFT;
		// The shell offset's x is flipped when the shot faced left, so shells leave on the correct
		// side.
		if(attackFaceLeft)
			change.x = -change.x;
		MonoBasicLevel.levelManager.GetParticleManager().ActBulletShell(_playerTransform.position + change, _basicPlayer.IsFaceLeft(),
			BULLET_INIT_SPEED_X_RANGE, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Z_RANGE, BULLET_INIT_SCALE_RANGE, 
			BULLET_ROTATE_SPEED, BULLET_HIT_GROUND_LIMITED);
	}
	
	/// <summary>
	/// Clears the timers and shot flags and reapplies the animation setup so a reset player starts
	/// uncharged and ready to fire.
	/// </summary>
	public override void Reset(Vector3 pos, bool isFaceLeft)
	{
		base.Reset (pos, isFaceLeft);
		
		_CDTimeLeft = 0;
		_ChargeTimeLeft = 0;
		
		_onShoot = false;
		_isCharging = false;
		
		InitAnimation ();
		
		_gunFirer.Reset ();
	}
	
	 public override void SetDied()
	{
		base.SetDied ();
	
		// The animation update runs immediately so the death animation starts without waiting for
		// the next Core call.
		UpdateAnimation ();
	}
	
	/// <summary>
	/// Only the gun fire effects keep advancing here; shooting and animation are not updated.
	/// </summary>
	public override void InactiveUpdate ()
	{
		_gunFirer.Core ();
	}
}
