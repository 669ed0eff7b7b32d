/*
 * Runs a player character's per-frame movement and pause handling, and gives weapon subclasses
 * shared helpers for shot targeting, hit chance and sound. The owner calls Core each frame. Core
 * freezes or restores animation and sounds when the level pauses or resumes. Unless the player is
 * frozen, it then calls UpdateMove, which turns controller input into a position step that slides
 * along circular collision objects. The targeting helpers test level objects against a line
 * through the player in the x-z plane with slope tan(shootRadian), filtered by the side the player
 * faces. Weapon-specific parts (InitAnimation, InitData, ammo, shot effects) throw here and must
 * be overridden; Core calls InitAnimation on every resume.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Base for a weapon-specific player state. It holds the player, its Animation and Transform, and
/// the weapon's AudioSources, and tracks whether the player stands, runs or is dead.
/// </summary>
[System.Serializable]
public class BasePlayerState {

	
	//state
    [System.NonSerialized]
    protected static int STANDBY = 1;
    [System.NonSerialized]
    protected static int RUN     = 2;
    [System.NonSerialized]
    protected static int DIE     = 3;

    //SEX ID, 
    [System.NonSerialized]
    protected static int WEAPON_READY_SOUND = 1;
    [System.NonSerialized]
    protected static int WEAPON_EMPTY_SOUND = 2;

    //Eye
    [System.NonSerialized]
    protected static float FLAP_EYE_CYCLE = 7.0f;
    [System.NonSerialized]
    protected static float FLAP2_EYE_POSS = 0.5f;
	
	//global
	protected BasicPlayer      _basicPlayer;
    protected Animation        _playerAnimation;
    protected Transform        _playerTransform;

	/// <summary>
	/// Holds one of STANDBY, RUN or DIE. UpdateMove sets RUN or STANDBY from input and moves
	/// nothing once DIE is set; SetStandBy leaves DIE only when the player no longer reports itself
	/// dead.
	/// </summary>
	protected int              _currentState;
	
	//Weapon
	protected bool             _onReadyWeapon;
	protected int              _weaponControlID;
	protected int              _weaponID;
	/// <summary>
	/// Never assigned in this class, so it keeps the int default of 0, which is the fire sound's
	/// index in _soundList.
	/// </summary>
	[System.NonSerialized]
	protected static int       WEAPON_FIRE_SOUND;

    /// <summary>
    /// Indexed by sound ID. The constructor adds the fire sound at 0, the ready sound at 1 and the
    /// empty sound at 2, matching WEAPON_READY_SOUND and WEAPON_EMPTY_SOUND.
    /// </summary>
    protected List <AudioSource> _soundList;

    //Eye
    protected float _flapEyeLeftTime;
	
	/// <summary>
	/// Stores the references and instantiates one sound prefab per weapon cue from Resources. The
	/// fire prefab path is picked by weapon ID, so _weaponID must be a valid index into
	/// AudioData.WEAPON_FIRE_SOUND_RESOURCE_PATH. The order of the three adds fixes the sound IDs
	/// that PlaySoundByID uses.
	/// </summary>
	public BasePlayerState(Animation playerAnimation,Transform playerTransform,BasicPlayer basicPlayer,int weaponControlID,int weaponID){
		_basicPlayer       = basicPlayer;
		_playerAnimation   = playerAnimation;
		_playerTransform   = playerTransform;
		_weaponControlID   = weaponControlID;
		_weaponID          = weaponID;
        _soundList         = new List <AudioSource>();
		
        AudioSource soundE = (AudioSource) ((GameObject) MonoBehaviour.Instantiate(Resources.Load(AudioData.WEAPON_FIRE_SOUND_RESOURCE_PATH[_weaponID]) as GameObject)).GetComponent(typeof(AudioSource));
        // Non-looping, so PlaySoundByID restarts it from the start on every call instead of
        // ignoring calls while it plays.
        soundE.loop = false;
        _soundList.Add(soundE);

        AudioSource soundR = (AudioSource)((GameObject)MonoBehaviour.Instantiate(Resources.Load(AudioData.WEAPON_READY_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource));
        soundR.loop = false;
        _soundList.Add(soundR);


        AudioSource soundEM = (AudioSource)((GameObject)MonoBehaviour.Instantiate(Resources.Load(AudioData.WEAPON_EMPTY_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource));
        soundEM.loop = false;
        _soundList.Add(soundEM);
    }
	
	/// <summary>
	/// Must be overridden, because Core calls it each time the level resumes from pause, after
	/// animation speeds are set back to 1.
	/// </summary>
	public virtual void InitAnimation(){

		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	// Sets the weapon's settings (animation names, *_Data values for the grade). The family
	// constructors call it before their bodies, which read those settings.
	protected virtual void InitData(int grade){

		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}

	/// <summary>
	/// Must be overridden by any weapon that calls it; the base version only throws.
	/// </summary>
	protected virtual void ShowGunFireEffect(float randRadian, float distance, Vector3 relativeTargetPos, bool attackFaceLeft){

		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	/// <summary>
	/// Per-frame entry point. The speed of the default clip's state acts as the pause flag. Pausing
	/// sets every state's speed to 0 once, and the resume branch runs only while that speed is
	/// still 0, so neither branch repeats on later frames. _playerAnimation.clip must therefore be
	/// set.
	/// </summary>
	public virtual void Core(){
		
		//Pause
		if(MonoBasicLevel.levelManager.IsPause()){
			
			if(_playerAnimation[_playerAnimation.clip.name].speed != 0){
				
				//Stop anim
				foreach(AnimationState state in _playerAnimation){
					state.speed = 0;
				}
				
				//Stop Sound
				for(int i = 0;i < _soundList.Count;i++){
					if(_soundList[i].isPlaying){
						_soundList[i].Pause();
					}
				}
				
			}
		}
		else{
			
			//UnPause
			if(_playerAnimation[_playerAnimation.clip.name].speed == 0){
				
				//Start Anim
				foreach(AnimationState state in _playerAnimation){
					state.speed = 1.0f;
				}
				// Subclass hook that reapplies the animation for the current state now that all
				// speeds are 1 again.
				InitAnimation();
				
				//Start Sound
				for(int i = 0;i < _soundList.Count;i++){
					if(_soundList[i].time != 0){
						PlaySoundByID(i);
					}
				}
				
			}
			
			//Update Move
			if(!_basicPlayer.IsFreeze()) UpdateMove();
			
		}
		
	}
    /// <summary>
    /// Moves the player one frame in the x-z ground plane and mirrors the z step into y by
    /// LevelConstants.Z_Y_RATIO, so depth also shows on screen. Sets _currentState to RUN while
    /// moving and to STANDBY otherwise; a DIE state is left unchanged and blocks all movement.
    /// </summary>
    private void UpdateMove()
    {
        //no move when die
        if (_currentState == DIE)
        {
            return;
        }

        IController controller = _basicPlayer.GetController();
        float moveX;
        float moveY;

        //moving
        if (controller.IsMoving() || MonoBasicLevel.levelManager.IsStart())
        {
            //**Move
            float moveRadian = controller.GetMoveAngle() * Mathf.Deg2Rad;

            if (MonoBasicLevel.levelManager.IsStart()) moveRadian = 0;

            //moveX,moveY
            moveX = Mathf.Cos(moveRadian) * _basicPlayer.GetMoveSpeed() * _basicPlayer.SPD_RATIO * _basicPlayer.GetSpeedRatio() * Time.deltaTime;
            moveY = Mathf.Sin(moveRadian) * _basicPlayer.GetMoveSpeed() * _basicPlayer.SPD_RATIO * _basicPlayer.GetSpeedRatio() * Time.deltaTime;

            if (_basicPlayer.IsUnderAttacking())
            {
                //slow down effect
                float ratio = _basicPlayer.SpeedRatioUnderAttack();
                // Under attack the step shrinks by (1 - ratio) * SLOW_DOWN_RATIO. With ratio 0.5
                // and SLOW_DOWN_RATIO 0.4, the factor is 1 - 0.5 * 0.4 = 0.8.
                moveX *= (1 - (1 - ratio) * _basicPlayer.SLOW_DOWN_RATIO);
                moveY *= (1 - (1 - ratio) * _basicPlayer.SLOW_DOWN_RATIO);
            }

            // A scale.x of -1 faces right and 1 faces left, as in Reset. A zero x step keeps the
            // current facing.
            if (moveX > 0)
            {
                if (_playerTransform.localScale.x != -1)
                {
                    _playerTransform.localScale = new Vector3(-1, _playerTransform.localScale.y, _playerTransform.localScale.z);
                }
            }
            else if (moveX < 0)
            {
                if (_playerTransform.localScale.x != 1)
                {
                    _playerTransform.localScale = new Vector3(1, _playerTransform.localScale.y, _playerTransform.localScale.z);
                }
            }

            _currentState = RUN;
        }
        else
        {
            //Change animation
            _currentState = STANDBY;
            return;
        }

        //Collision
        List<ICollision> list = MonoBasicLevel.levelManager.GetAllCollisionObjects();
        for (int i = 0; i < list.Count; i++)
        {
            Vector3 hitpos = list[i].GetPosition();
            int hitradius = list[i].GetCollisionRadius();
            float dx = hitpos.x - _playerTransform.position.x;
            float dy = hitpos.z - _playerTransform.position.z;
            float dist = Mathf.Sqrt(dx * dx + dy * dy);

            if (dist > hitradius)
            {
                continue;
            }

            //Collide
            float radian = Mathf.Atan2(dy, dx);

            // This is the dot product of the step with the unit vector toward the object's centre,
            // since cos(PI/2 - r) equals sin r. A negative value means the step leads away from
            // the object, so the object does not block it.
            float outOfCollisionCenter = moveX * Mathf.Cos(radian) + moveY * Mathf.Cos(Mathf.PI / 2 - radian);
            if (outOfCollisionCenter < 0)
            {
                continue;
            }

            // Since cos(PI/2 + r) = -sin r, these four terms project the step onto the tangent
            // (-sin r, cos r). This drops the part aimed at the centre, so the player slides along
            // the edge. Example: an object straight ahead on +x (r = 0) turns the step (1, 0.5)
            // into (0, 0.5).
            float tmpX = moveX * Mathf.Cos(Mathf.PI / 2 + radian) * Mathf.Cos(Mathf.PI / 2 + radian);
            float tmpY = moveX * Mathf.Cos(Mathf.PI / 2 + radian) * Mathf.Cos(radian);

            float tmp2X = moveY * Mathf.Cos(radian) * Mathf.Cos(Mathf.PI / 2 + radian);
            float tmp2Y = moveY * Mathf.Cos(radian) * Mathf.Cos(radian);

            moveX = tmpX + tmp2X;
            moveY = tmpY + tmp2Y;

            //hit the wall?
            float outX = _playerTransform.position.x + moveX;
            float outY = _playerTransform.position.y + moveY * LevelConstants.Z_Y_RATIO;
            Vector3 outPos = new Vector3(outX, outY, _playerTransform.position.z + moveY);

            // The slid position is checked against every collision object. If it lands inside
            // radius minus STATIC_OBJECT_COLLISION_CRITICAL_EDGE of any of them, the whole step is
            // cancelled.
            for (int j = 0; j < list.Count; j++)
            {
                Vector3 hitPosNext = list[j].GetPosition();
                int hitradiusNext = list[j].GetCollisionRadius();
                float dWallx = hitPosNext.x - outPos.x;
                float dWally = hitPosNext.z - outPos.z;
                float distWall = Mathf.Sqrt(dWallx * dWallx + dWally * dWally);

                if (distWall < hitradiusNext - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE)
                {
                    moveX = 0;
                    moveY = 0;
                    break;
                }
            }
            // Only the first object that overlaps the player and faces the step is resolved; the
            // rest of the list is not checked.
            break;
        }

       // Under halt the state is already RUN, but the position stays where it is.
       if (_basicPlayer.IsUnderHalt()) return;

       _playerTransform.position = new Vector3(_playerTransform.position.x + moveX, _playerTransform.position.y + moveY* LevelConstants.Z_Y_RATIO, _playerTransform.position.z + moveY);

    }
    //WEAPON ACTION -----------------



    public virtual int GetAmmoMax()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual int GetAmmo()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void IncreaseAmmo(int value)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void IncreaseAmmoByRatio(float ratio)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SetInfiniteBuff(float ammoBuff, float atkBuff)
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }
	
	//Calculate action ------------------------
	protected virtual BasicPlayer NearestEnemyOnShootLine(float shootRadian){
		float m = Mathf.Tan(shootRadian);
		float n = -1;
		float l = _playerTransform.position.z - m * _playerTransform.position.x;
		
		BasicPlayer enemy;
		
		if(_basicPlayer.IsLocal()){
			enemy = MonoBasicLevel.levelManager.GetRemotePlayer();
		}
		else{
			enemy = MonoBasicLevel.levelManager.GetPlayer();
		}
		
		
			//下面解法在左方及右方都對
			Vector3 enemyPos = enemy.GetPosition();
			//不能是背後dir
			
            if (_basicPlayer.IsFaceLeft())
            {
                // When facing left, the enemy may sit up to its shooting radius to the right of
                // the player and still count.
                if (enemyPos.x > _playerTransform.position.x + enemy.GetShootingCollisionRadius())
                {
                    return null;
                }
            }
            else
            {
                if (enemyPos.x < _playerTransform.position.x - enemy.GetShootingCollisionRadius())
                {
                    return null;
                }
            }
			float distM = Mathf.Abs(m * enemyPos.x + n * enemyPos.z + l) / Mathf.Sqrt(m * m + n * n);
            if (distM < enemy.GetShootingCollisionRadius()) return enemy;
     
		return null;
		
	}
	/// <summary>
	/// Among attackable NPCs the line passes within shooting radius of, returns the one closest in
	/// x on the facing side. It returns null when none is hit or the list is empty.
	/// </summary>
	protected virtual BaseNPC NearestNPCOnShootLine(float shootRadian){
		float m = Mathf.Tan(shootRadian);
		float n = -1;
		float l = _playerTransform.position.z - m * _playerTransform.position.x;
		
		//-----
		List <BaseNPC> npcList = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		BaseNPC targetNPC      = null;
		for(int i = 0;i < npcList.Count;i++){
			if(!npcList[i].IsAttackable()){
				continue;
			}
			Vector3 pos = npcList[i].GetPosition();

            if (_basicPlayer.IsFaceLeft())
            {
                // An NPC may lie up to half its shooting radius behind the player and still be
                // considered.
                if (pos.x > _playerTransform.position.x + npcList[i].GetShootingCollisionRadius()*0.5f)
                {
                    continue;
                }
            }
            else
            {
                if (pos.x < _playerTransform.position.x - npcList[i].GetShootingCollisionRadius() * 0.5f)
                {
                    continue;
                }
            }

			float distM = Mathf.Abs(m * pos.x + n * pos.z + l) / Mathf.Sqrt(m * m + n * n);
			
			//越近越好，不能是已經死掉的，方向要對
			if(distM < npcList[i].GetShootingCollisionRadius()){ //if the target is shootACT, it will not removed directly...finding target each frame will save this job...
				
				if(targetNPC == null){
                    targetNPC = npcList[i];
                }
                else
                {
                    // A new hit replaces the current pick when its x is larger while facing left,
                    // or smaller while facing right. Example facing right: hits at x 50 and then
                    // 30 leave 30 as the pick.
                    if (_basicPlayer.IsFaceLeft()) if (targetNPC.GetPosition().x < pos.x)
                        {
                            targetNPC = npcList[i]; continue;
                        }
                    if (!_basicPlayer.IsFaceLeft()) if (targetNPC.GetPosition().x > pos.x) targetNPC = npcList[i];
                }
			}
		}
		
		
		return targetNPC;
	}
	/// <summary>
	/// Uses the same selection as NearestNPCOnShootLine, but for barriers. The radius comes from
	/// STATIC_OBEJCT_COLLISION_RADIUS by type ID, and a barrier may not lie behind the player at
	/// all; one at exactly the player's x passes on either side.
	/// </summary>
	protected virtual BaseBarrier NearestBarrierOnShootLine(float shootRadian){
		float m = Mathf.Tan(shootRadian);
		float n = -1;
		float l = _playerTransform.position.z - m * _playerTransform.position.x;
		
		//-----
		List <BaseBarrier> barrierList = MonoBasicLevel.levelManager.GetStaticObjectManager().GetAllBarriers();
		BaseBarrier targetBarrier      = null;
		
		for(int i = 0;i < barrierList.Count;i++){
			Vector3 pos = barrierList[i].GetPosition();
            int typeID = barrierList[i].GetTypeID();
            int collisonradius = StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[typeID];

            if (_basicPlayer.IsFaceLeft())
            {
                if (pos.x > _playerTransform.position.x)
                {
                    continue;
                }
            }
            else
            {
                if (pos.x < _playerTransform.position.x)
                {
                    continue;
                }
            }
            float distM = Mathf.Abs(m * pos.x + n * pos.z + l) / Mathf.Sqrt(m * m + n * n);

			//越近越好，要看是否已經死掉的，方向要對
			if(distM < collisonradius) //if the target is shootACT, it will not removed directly...finding target each frame will save this job...
				
				if(targetBarrier == null) targetBarrier = barrierList[i]; else  {

                    if (_basicPlayer.IsFaceLeft()) if (targetBarrier.GetPosition().x < pos.x)
                        {
                            targetBarrier = barrierList[i]; continue;
                        }
                    if (!_basicPlayer.IsFaceLeft()) if (targetBarrier.GetPosition().x > pos.x) targetBarrier = barrierList[i];
                }
		}
		
		
		return targetBarrier;
	}
	
	
	/// <summary>
	/// Uses the same selection for containers. The type radius serves both as the allowance behind
	/// the player and as the line width, and there is no attackable check.
	/// </summary>
	protected virtual BaseContainer NearestContainerOnShootLine(float shootRadian){
		float m = Mathf.Tan(shootRadian);
		float n = -1;
		float l = _playerTransform.position.z - m * _playerTransform.position.x;
		
		//-----
		List <BaseContainer> containerList = MonoBasicLevel.levelManager.GetStaticObjectManager().GetAllContainers();
		BaseContainer targetContainer      = null;
		
		for(int i = 0;i < containerList.Count;i++){
			Vector3 pos = containerList[i].GetPosition();
            int typeID = containerList[i].GetTypeID();
            int collisonradius = StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[typeID];
            if (_basicPlayer.IsFaceLeft())
            {
                if (pos.x > _playerTransform.position.x + collisonradius)
                {
                    continue;
                }
            }
            else
            {
                if (pos.x < _playerTransform.position.x - collisonradius)
                {
                    continue;
                }
            }

            float distM = Mathf.Abs(m * pos.x + n * pos.z + l) / Mathf.Sqrt(m * m + n * n);

			//越近越好，要看是否已經死掉的，方向要對
			if(distM < collisonradius) //if the target is shootACT, it will not removed directly...finding target each frame will save this job...
				
				if(targetContainer == null) targetContainer = containerList[i]; else {

                    if (_basicPlayer.IsFaceLeft()) if (targetContainer.GetPosition().x < pos.x)
                        { targetContainer = containerList[i]; continue; }
                    if (!_basicPlayer.IsFaceLeft()) if (targetContainer.GetPosition().x > pos.x) targetContainer = containerList[i];
                
                
                
                }
		}
		
		
		return targetContainer;
	}
	
	/// <summary>
	/// Uses the same selection for defend targets, with the single radius
	/// DEFEND_TARGET_SHOOT_COLLISION_RADIUS for both the side allowance and the line test.
	/// </summary>
	protected virtual DefendTarget NearestDefendTargetOnShootLine(float shootRadian){
		float m = Mathf.Tan(shootRadian);
		float n = -1;
		float l = _playerTransform.position.z - m * _playerTransform.position.x;
		
		//-----
		List <DefendTarget> defendTargetList = MonoBasicLevel.levelManager.GetDynamicObjectManager().GetAllDefendTargets();
		DefendTarget targetDefendTarget      = null;
		
		for(int i = 0;i < defendTargetList.Count;i++){
			Vector3 pos              = defendTargetList[i].GetPosition();
			int collisonradius       = DynamicObjectData.DEFEND_TARGET_SHOOT_COLLISION_RADIUS;
            if (_basicPlayer.IsFaceLeft())
            {
                if (pos.x > _playerTransform.position.x + collisonradius)
                {
                    continue;
                }
            }
            else
            {
                if (pos.x < _playerTransform.position.x - collisonradius)
                {
                    continue;
                }
            }
            float distM = Mathf.Abs(m * pos.x + n * pos.z + l) / Mathf.Sqrt(m * m + n * n);

			//越近越好，要看是否已經死掉的，方向要對
			if(distM < collisonradius) //if the target is shootACT, it will not removed directly...finding target each frame will save this job...
				
				if(targetDefendTarget == null) targetDefendTarget = defendTargetList[i]; else  {

                    if (_basicPlayer.IsFaceLeft()) if (targetDefendTarget.GetPosition().x < pos.x)
                        {
                            targetDefendTarget = defendTargetList[i]; continue;
                        }
                    if (!_basicPlayer.IsFaceLeft()) if (targetDefendTarget.GetPosition().x > pos.x) targetDefendTarget = defendTargetList[i];
                
                
                }
		}
		
		
		return targetDefendTarget;
	}
	
	/// <summary>
	/// Returns true when a shot misses. Within MISS_RANGE.x it never misses; at or beyond
	/// MISS_RANGE.y the full missRate applies; in between the rate scales linearly. Example with
	/// MISS_RANGE (100, 300), distance 200 and missRate 0.4: 0.4 * (200 - 100) / (300 - 100) = 0.2.
	/// </summary>
	protected virtual bool IsMissing(float distance,float missRate){
        if (distance <= PlayerData.MISS_RANGE.x)
        {
            return false;
        }

        if (_weaponID == WeaponGeneralLogicData.PISTOL_C
            || _weaponID == WeaponGeneralLogicData.PISTOL_B
            || _weaponID == WeaponGeneralLogicData.PISTOL_A

            || _weaponID == WeaponGeneralLogicData.SHOTGUN_C
            || _weaponID == WeaponGeneralLogicData.SHOTGUN_B
            || _weaponID == WeaponGeneralLogicData.SHOTGUN_A

            || _weaponID == WeaponGeneralLogicData.AUTOGUN_C
            || _weaponID == WeaponGeneralLogicData.AUTOGUN_B
            || _weaponID == WeaponGeneralLogicData.AUTOGUN_A

            || _weaponID == WeaponGeneralLogicData.SNIPER_C
            || _weaponID == WeaponGeneralLogicData.SNIPER_B
            || _weaponID == WeaponGeneralLogicData.SNIPER_A

            || _weaponID == WeaponGeneralLogicData.PISTOL_D
            || _weaponID == WeaponGeneralLogicData.AUTOGUN_D
            || _weaponID == WeaponGeneralLogicData.SHOTGUN_D
            || _weaponID == WeaponGeneralLogicData.SHOTGUN_E)
        {
                // This reduces to missRate - GUN_PRE_RATIO. A result at or below 0 means the shot
                // never misses, because Random.value is never negative.
                missRate = 1 - (1 - missRate + _basicPlayer.GUN_PRE_RATIO);
        }
		
		//Random a miss
        float random = UnityEngine.Random.value;
        if (distance >= PlayerData.MISS_RANGE.y) return random < missRate; else
        {
            missRate *= (distance - PlayerData.MISS_RANGE.x) / (PlayerData.MISS_RANGE.y - PlayerData.MISS_RANGE.x);
            return random < missRate;
        }
		
	}
	
	/// <summary>
	/// Rolls a critical hit: true when Random.value is below the rate. For the same gun weapon IDs
	/// as IsMissing, GUN_CRI_RATIO is added to the rate.
	/// </summary>
	protected virtual bool IsCritical(float ciriticalRate){
		
		bool isCritical = false;


        if (_weaponID == WeaponGeneralLogicData.PISTOL_C
            || _weaponID == WeaponGeneralLogicData.PISTOL_B
            || _weaponID == WeaponGeneralLogicData.PISTOL_A

            || _weaponID == WeaponGeneralLogicData.SHOTGUN_C
            || _weaponID == WeaponGeneralLogicData.SHOTGUN_B
            || _weaponID == WeaponGeneralLogicData.SHOTGUN_A

            || _weaponID == WeaponGeneralLogicData.AUTOGUN_C
            || _weaponID == WeaponGeneralLogicData.AUTOGUN_B
            || _weaponID == WeaponGeneralLogicData.AUTOGUN_A

            || _weaponID == WeaponGeneralLogicData.SNIPER_C
            || _weaponID == WeaponGeneralLogicData.SNIPER_B
            || _weaponID == WeaponGeneralLogicData.SNIPER_A

            || _weaponID == WeaponGeneralLogicData.PISTOL_D
            || _weaponID == WeaponGeneralLogicData.AUTOGUN_D
            || _weaponID == WeaponGeneralLogicData.SHOTGUN_D
            || _weaponID == WeaponGeneralLogicData.SHOTGUN_E)
        {
            isCritical = (UnityEngine.Random.value < (ciriticalRate + _basicPlayer.GUN_CRI_RATIO));
        }
        else
        {
            isCritical = (UnityEngine.Random.value < ciriticalRate);
        }
		return isCritical;
	}
	
	
	/// <summary>
	/// Hides the player by moving it to CAMERA_INVISIBLE_Z, keeping x and y, and stops all
	/// animation. The state and the sounds are left unchanged.
	/// </summary>
	public virtual void Stop(){
		
		//Player hide	
		_playerTransform.position = new Vector3(_playerTransform.position.x,_playerTransform.position.y,GlobalVars.CAMERA_INVISIBLE_Z);
		_playerAnimation.Stop();

	}
	
	/// <summary>
	/// Places the player at pos, marks the weapon ready, sets facing through scale.x (1 for left,
	/// -1 for right) and plays the ready sound. _currentState is not changed here.
	/// </summary>
	public virtual void Reset(Vector3 pos,bool isFaceLeft){

		//Change Animation
		_onReadyWeapon            = true;
	    _playerTransform.position = pos;
		_playerAnimation.Stop();
		
		//direction
        if (isFaceLeft)
        {
            _playerTransform.localScale = new Vector3(1, _playerTransform.localScale.y, _playerTransform.localScale.z);
        }
        else
        {
            _playerTransform.localScale = new Vector3(-1, _playerTransform.localScale.y, _playerTransform.localScale.z);
        }

        //Play sound
		PlaySoundByID(WEAPON_READY_SOUND);
	}
	
	public virtual int GetWeaponControlID(){
		return _weaponControlID;
	}
	
	public virtual int GetWeaponID(){
		return _weaponID;
	}
	
	/// <summary>
	/// Collects attackable NPCs within innerDist of the player in any direction, plus those up to
	/// outerDist whose direction lies within halfRadian of the facing direction. Squared distances
	/// are compared, so no square root is taken.
	/// </summary>
	protected virtual List <BaseNPC> AllNPCOnFan(float halfRadian,float innerDist,float outerDist){
		
		float innerDistSquare = innerDist * innerDist;
		float outerDistSquare = outerDist * outerDist;
		
		float posX            = _playerTransform.position.x;
		float posY            = _playerTransform.position.z;
		
		//-----
		List <BaseNPC> allNPCList = new List <BaseNPC>();
		List <BaseNPC> npcList = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		for(int i = 0;i < npcList.Count;i++){
			if(!npcList[i].IsAttackable()){
				continue;
			}
			Vector3 pos = npcList[i].GetPosition();
			float distSquare = Mathf.Pow(posX - pos.x,2) + Mathf.Pow(posY - pos.z,2);
			
			if(distSquare < innerDistSquare){
				allNPCList.Add(npcList[i]);
				continue;
			}
			if(distSquare > outerDistSquare){
				continue;
			}
			
			// The absolute Atan2 gives the angle from +x in the range 0 to PI; when facing left it
			// is mirrored to PI minus that angle. Example facing left, NPC at offset (-2, -1):
			// |atan2(-1, -2)| is about 2.68, so the angle becomes about 0.46, inside a halfRadian
			// of PI/4.
			float offsetRadian = Mathf.Abs(Mathf.Atan2(pos.z - posY,pos.x - posX));
            if (_basicPlayer.IsFaceLeft()) offsetRadian = Mathf.PI - offsetRadian;
			if(offsetRadian < halfRadian){
				allNPCList.Add(npcList[i]);
			}
		}
		
		
		return allNPCList;
	}
	
	/// <summary>
	/// Returns every attackable NPC the shot line passes through within an x range. It works on a
	/// copy, so removals do not change the NPC manager's list. Each RemoveAt is followed by i-- so
	/// the next entry is not skipped.
	/// </summary>
	protected virtual List <BaseNPC> AllNPCOnShootLine(float shootRadian,float distance){
		float m = Mathf.Tan(shootRadian);
		float n = -1;
		float l = _playerTransform.position.z - m * _playerTransform.position.x;
		
		//----
		List <BaseNPC> npcList = new List <BaseNPC>();
		List <BaseNPC> npcTmpList = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		
		for(int i = 0;i < npcTmpList.Count;i++) npcList.Add(npcTmpList[i]);
		
		for(int i = 0;i < npcList.Count;i++){
			if(!npcList[i].IsAttackable()){
				npcList.RemoveAt(i);i--;continue;
			}
			
			Vector3 pos = npcList[i].GetPosition();


            // distance is added to the player's x as a bound. When facing left, an NPC is kept
            // only if its x lies between player.x + distance and player.x plus half its radius, so
            // reaching left needs a negative distance. When facing right, the x must lie between
            // player.x minus half the radius and player.x + distance.
            if (_basicPlayer.IsFaceLeft())
            {
                if (pos.x > _playerTransform.position.x + npcList[i].GetShootingCollisionRadius() * 0.5f || pos.x < _playerTransform.position.x + distance)
                {
                    npcList.RemoveAt(i); i--; continue;
                }
            }
            else
            {
                if (pos.x < _playerTransform.position.x - npcList[i].GetShootingCollisionRadius() * 0.5f || pos.x > _playerTransform.position.x + distance)
                {
                    npcList.RemoveAt(i); i--; continue;
                }
            }
            float distM = Mathf.Abs(m * pos.x + n * pos.z + l) / Mathf.Sqrt(m * m + n * n);

			//should count the radius
			if(distM < npcList[i].GetShootingCollisionRadius()){
				continue;
			}
			else{
				npcList.RemoveAt(i);i--;continue;
			}
		}
		
		return npcList;
	}
	
	/// <summary>
	/// Filters containers the same way as AllNPCOnShootLine, using the full type radius as the
	/// allowance behind the player and as the line width, with no attackable check.
	/// </summary>
	protected virtual  List <BaseContainer> AllContainerOnShootLine(float shootRadian,float distance){
		
		//一定要在範圍內
		float m = Mathf.Tan(shootRadian);
		float n = -1;
		float l = _playerTransform.position.z - m * _playerTransform.position.x;
		
		//----
		List <BaseContainer> containerList = new List <BaseContainer>();
		List <BaseContainer> containerTmpList = MonoBasicLevel.levelManager.GetStaticObjectManager().GetAllContainers();
		
		for(int i = 0;i < containerTmpList.Count;i++) containerList.Add(containerTmpList[i]);
		
		for(int i = 0;i < containerList.Count;i++){
			Vector3 pos = containerList[i].GetPosition();
			// The radius table is indexed by the container's type ID, read through
			// BaseStaticObject.
			int collisonradius = StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[(containerList[i] as BaseStaticObject).GetTypeID()];

            if (_basicPlayer.IsFaceLeft())
            {
                if (pos.x > _playerTransform.position.x + collisonradius || pos.x < _playerTransform.position.x + distance)
                {
                    containerList.RemoveAt(i); i--; continue;
                }
            }
            else
            {
                if (pos.x < _playerTransform.position.x - collisonradius || pos.x > _playerTransform.position.x + distance)
                {
                    containerList.RemoveAt(i); i--; continue;
                }
            }

            float distM = Mathf.Abs(m * pos.x + n * pos.z + l) / Mathf.Sqrt(m * m + n * n);

			//should count the radius
			if(distM < collisonradius){
				continue;
			}
			else{
				containerList.RemoveAt(i);i--;continue;
			}
		}
		
		return containerList;
	}
	
	
	//Audio **********************************
	protected virtual void StopSoundByID(int soundID){
		
		// Stops only the source at soundID, and only if it is playing. When sound is muted nothing
		// is stopped, not even a source that is already playing.
		if(!AudioGeneralLogic.IsSoundMute()){
			for(int i = 0;i < _soundList.Count;i++){
				if(_soundList[i].isPlaying && i == soundID){
                    _soundList[i].Stop();
				}
			}
		}
	}
	
	/// <summary>
	/// Plays one cue at a time by first stopping every other playing source. A non-looping cue
	/// restarts from the beginning even if it is already playing; a looping cue only starts when
	/// idle. When muted nothing happens; otherwise soundID must be a valid index into _soundList.
	/// </summary>
	protected virtual void PlaySoundByID(int soundID){
		
		if(!AudioGeneralLogic.IsSoundMute()){

            for (int i = 0; i < _soundList.Count; i++)
            {
                if (_soundList[i].isPlaying && i != soundID)
                {
                    _soundList[i].Stop();
                }
            }
            if (!_soundList[soundID].loop)
            {
            	if(_soundList[soundID].isPlaying) _soundList[soundID].Stop();
                _soundList[soundID].Play();
            }
            else if (!_soundList[soundID].isPlaying)
            {
                _soundList[soundID].Play();
            }
		}
	}
	

    /// <summary>
    /// Clears the player's flashers and sets DIE, which stops UpdateMove from moving the player.
    /// </summary>
    public virtual void SetDied()
    {
		_basicPlayer.ResetFlashers();
		_currentState = DIE;
    }

	/// <summary>
	/// Leaves DIE only once the player no longer reports itself dead; any other state always
	/// becomes STANDBY.
	/// </summary>
	public virtual void SetStandBy(){
		if (_currentState != DIE)
			_currentState = STANDBY;
		else
		{
			if (!_basicPlayer.IsDied())
				_currentState = STANDBY;
			//else keep death
		}
	}

    //System for event update every frame, coz some AI(maybe a state) need a special event such attack
    public virtual void InactiveUpdate() { }
}
