/*
 * Drives a player armed with a rocket launcher. Each frame, Core either lets the base state move
 * the player or, while a post-shot freeze lasts, holds them in STANDBY. It then calls UpdateShoot
 * to read the fire button and spawn a rocket, and UpdateAnimation to turn the resulting state and
 * flags into layered clips and face expressions. UpdateShoot hands its results to UpdateAnimation
 * through _onShoot and _shootFreezeTimeLeft, and both share _currentState and _onReadyWeapon with
 * the base class. Ammo lives in a Counter sized from MAX_AMMO and the player's ammo ratio, and
 * repeated presses on an empty launcher switch the player to the fist.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class PlayerWithRPG : BasePlayerState{

                 /// <summary>
                 /// True only during the frame in which UpdateShoot fires a rocket, because
                 /// UpdateShoot clears it at the start of every call; UpdateAnimation reads it to
                 /// start or restart the shoot clip.
                 /// </summary>
                 protected bool _onShoot;
                 /// <summary>
                 /// Muzzle-flash effect player; Core and InactiveUpdate tick it every frame, and
                 /// ShowGunFireEffect triggers a flash on each shot.
                 /// </summary>
                 protected GunFirer _gunFirer;
                 /// <summary>
                 /// Remaining rockets; its capacity is MAX_AMMO scaled by the player's ammo ratio,
                 /// and SetInfiniteBuff can resize it later.
                 /// </summary>
                 protected Counter _ammo;
                 /// <summary>
                 /// Seconds until the next shot may fire; it keeps counting below zero in
                 /// UpdateShoot, and a shot is allowed at any value of zero or less.
                 /// </summary>
                 protected float _CDTimeLeft;
                 /// <summary>
                 /// While positive, Core pins the player to STANDBY unless dying, so the player
                 /// cannot run during the recoil after a shot.
                 /// </summary>
                 protected float _shootFreezeTimeLeft;
    /// <summary>
    /// Number of presses on an empty launcher before the weapon switches to the fist; being static,
    /// it is shared by every instance.
    /// </summary>
    [System.NonSerialized]
                 protected static int CHANGE_TO_FIST_LIMIT_TIMES=3;

                 /// <summary>
                 /// The clip-name fields are used as keys into _playerAnimation, so each must name
                 /// a clip on that Animation component before InitAnimation runs.
                 /// </summary>
                 protected string STANDBY_ANI;

                 protected string RUN_ANI;
        
                 protected string STANDBY_SHOOT;
                 protected string STANDBY_LOAD;
                 protected string RUN_LOAD;
                 protected string STANDBY_DROP;
                 protected string STANDBY_HIT;
                 protected string RUN_HIT;

                 protected string STANDBY_READY_WEAPON;
                 protected string RUN_READY_WEAPON;        
                 protected string DIE_ANI;

                 /// <summary>
                 /// Duration and strength handed to the main camera's shake on every shot.
                 /// </summary>
                 protected float CAMERA_SHAKE_TIME;
                 protected float CAMERA_SHAKE_RANGE;

                 /// <summary>
                 /// Attack value of each rocket; SetInfiniteBuff overwrites it, always starting
                 /// from _baseAttack.
                 /// </summary>
                 protected int ATTACK;
                 protected int MAX_AMMO;

                 /// <summary>
                 /// Base cooldown between shots; UpdateShoot adds the length of the STANDBY_LOAD
                 /// clip to it.
                 /// </summary>
                 protected float CD;
                 protected float SHOOT_FREEZE_TIME;
                 protected float CRITICAL_RATE;
                 protected float MAX_MISS_RATE;

                 /// <summary>
                 /// Half-width in whole degrees of the random spread; because it is an int,
                 /// Random.Range uses its integer overload, so a value of 5 yields -5 to 4 degrees.
                 /// </summary>
                 protected int SHOOT_RAND_ANGLE ;
                 /// <summary>
                 /// Muzzle offset from the player's position; X is applied toward the facing side
                 /// and Y upward.
                 /// </summary>
                 protected int SHOOT_POSITION_OFFSET_X;
                 protected int SHOOT_POSITION_OFFSET_Y;

                 /// <summary>
                 /// Horizontal rocket speed; its sign is flipped when the player faces left.
                 /// </summary>
                 protected float SPEED_X;
                 /// <summary>
                 /// ATTACK_RADIUS and the retreat values go straight to CreateRPGArrow, and the
                 /// player's range bonus is added to the radius.
                 /// </summary>
                 protected float ATTACK_RADIUS;
                 protected float RETREAT_MAX;
                 protected float RETREAT_MIN;
                 protected int ATTACK_MIN;

                 /// <summary>
                 /// Distance ahead of the player at which the rocket spawns, and also the
                 /// close-range limit that decides doBomb; facing right at x=500, the rocket spawns
                 /// at x=610.
                 /// </summary>
                 protected float RPG_SHIFT = 110;
                 
                 /// <summary>
                 /// Counts down from CHANGE_TO_FIST_LIMIT_TIMES on each empty press; a successful
                 /// shot does not restore it.
                 /// </summary>
                 protected int _changeToFistTimeLeft;

                 /// <summary>
                 /// Unbuffed ATTACK, kept so that repeated SetInfiniteBuff calls do not compound.
                 /// </summary>
                 protected int _baseAttack;

                 public PlayerWithRPG(Animation playerAnimation,Transform playerTransform,BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int weaponID, int grade):base(playerAnimation,playerTransform,basicPlayer,weaponControlID,weaponID){
                           // Must come first, because MAX_AMMO, ATTACK and the clip names are read
                           // by the lines below.
                           InitData(grade);
                            
                           _onShoot = false;
                           _gunFirer = new GunFirer(PlayerData.CORE_FIRE_TYPE_NUM,gunFireView,1);

                           // The 0.001 bias stops float rounding from losing a rocket on
                           // truncation: a product such as 6.9999995 becomes 7 instead of 6.
                           _ammo = new Counter((int)(MAX_AMMO*_basicPlayer.AMO_RATIO+0.001f));
                           _CDTimeLeft = 0;
                           _shootFreezeTimeLeft = 0;

                           _changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;

                           _baseAttack = ATTACK;
                           
                           // Runs last so the clip layers are set up with the names InitData
                           // provided.
                           InitAnimation();
                                                      
                }

                 /// <summary>
                 /// Configures clip layers and blend modes. Shoot, load, hit and run-ready clips
                 /// are additive, so they play over the base standby or run clip. Standby-ready is
                 /// a Blend clip on layer 4, and the die clip takes over on layer 10.
                 /// </summary>
                 public override void InitAnimation(){
                        _playerAnimation[STANDBY_SHOOT].layer = 2;
                        _playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
                       
                        _playerAnimation[STANDBY_LOAD].layer = 2;
                        _playerAnimation[STANDBY_LOAD].blendMode = AnimationBlendMode.Additive;

                        _playerAnimation[RUN_LOAD].layer = 2;
                        _playerAnimation[RUN_LOAD].blendMode = AnimationBlendMode.Additive;

                        // Hit reactions sit on layer 1 and are sped up (1.5x standing, 2x running)
                        // so they finish quickly.
                        _playerAnimation[STANDBY_HIT].layer = 1 ;
                        _playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
                        _playerAnimation[STANDBY_HIT].speed = 1.5f;

                        _playerAnimation[RUN_HIT].layer = 1;
                        _playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
                        _playerAnimation[RUN_HIT].speed = 2;

                        // As a Blend on a high layer, this clip would hide the run clip, which is
                        // why UpdateAnimation stops it once the player runs.
                        _playerAnimation[STANDBY_READY_WEAPON].layer = 4;
                        _playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;

                        _playerAnimation[RUN_READY_WEAPON].layer = 1;
                        _playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;

                        // ClampForever holds the final death pose instead of looping or resetting.
                        _playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
                        _playerAnimation[DIE_ANI].layer = 10;
                        _playerAnimation[DIE_ANI].blendMode =AnimationBlendMode.Blend;

                        // A random starting phase for the blink timer, between zero and
                        // FLAP_EYE_CYCLE seconds.
                        _flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;

                 }
                 public override void Core(){

                        // During the freeze, base.Core is skipped entirely, so the base does no
                        // state or movement update that frame.
                        if(_shootFreezeTimeLeft>0){
                             
                             if(_currentState != DIE)
                                _currentState = STANDBY;
                        }else
                             base.Core();

                        // A pause halts everything below, including the freeze countdown, shooting
                        // and animation, but the STANDBY forcing above still happens.
                        if(MonoBasicLevel.levelManager.IsPause())
                             return;
                        
                        if(_shootFreezeTimeLeft>0)
                            _shootFreezeTimeLeft -= Time.deltaTime;
                        
                        // UpdateShoot runs only on frames where IsStart() returns false.
                        if(!MonoBasicLevel.levelManager.IsStart())
                            UpdateShoot();
                       
                        // Re-checked after UpdateShoot: a shot fired this frame has just set the
                        // freeze, and this puts the state into STANDBY before UpdateAnimation.
                        // UpdateAnimation throws if _onShoot meets RUN, so SHOOT_FREEZE_TIME must
                        // be positive.
                        if(_shootFreezeTimeLeft>0 && _currentState != DIE)
                             _currentState = STANDBY ;     

                        UpdateAnimation();

                        // Ticked on every unpaused frame so that active flashes keep animating.
                        _gunFirer.Core();
            
                }

                public override int GetAmmoMax() {
                        return _ammo.GetMaxValue();
                }
     
                public override int GetAmmo() {
                        return _ammo.GetValue();
                }

                public override void IncreaseAmmo(int value) {
                        _ammo.IncreaseValueSafe(value);
                }

                public override void IncreaseAmmoByRatio(float ratio) {
                        _ammo.IncreaseRatioSafe(ratio);
                }
                
                /// <summary>
                /// Rebuilds capacity and attack from the unbuffed values. With MAX_AMMO 10, ratio 1
                /// and ammoBuff 0.5 the capacity becomes 15; with a base attack of 100 and atkBuff
                /// 0.5, ATTACK becomes 150 no matter how often this is called.
                /// </summary>
                public override void SetInfiniteBuff(float ammoBuff, float atkBuff) {
                    _ammo.ResetMaxValue((int)(MAX_AMMO * _basicPlayer.AMO_RATIO + MAX_AMMO *  ammoBuff + 0.001f));
                    ATTACK = (int)(_baseAttack * (1 + atkBuff));
                }

                 //just update the animation  
                 private void UpdateAnimation(){
                        
                        // The DIE branch returns early, so hit, blink, shoot and ready-weapon
                        // handling all stop once dead; the IsPlaying check keeps the die clip and
                        // face from restarting every frame.
                        if(_currentState == DIE){
                                
                                if(!_playerAnimation.IsPlaying(DIE_ANI)){
                                        
                                        _playerAnimation.Stop();
                                        _playerAnimation.Play(DIE_ANI);

                                        _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
                                }

                                return;
                        }

                        if(_currentState == STANDBY)
                             _playerAnimation.CrossFade(STANDBY_ANI);
                        
                        else if(_currentState == RUN){
                                if(_playerAnimation.IsPlaying(STANDBY_READY_WEAPON)){
                                        _playerAnimation.Stop(STANDBY_READY_WEAPON);
                                }
                                // A fade time of zero switches to the run clip at once.
                                _playerAnimation.CrossFade(RUN_ANI,0);

                        }
                      

                        // Blink timer: when it drops below zero it is re-armed with a new random
                        // interval, and one of two blink faces plays.
                        if(_flapEyeLeftTime>=0)
                             _flapEyeLeftTime -= Time.deltaTime;
                        else{
                            _flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
                            
                            
                                // FLAP2_EYE_POSS is the probability of the second blink face, for
                                // example 0.3 gives it about three blinks in ten.
                                if(UnityEngine.Random.value < FLAP2_EYE_POSS)
                                    _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
                                else
                                    _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
                        }
                        
                       

                        // Being under attack speeds the run clip to 2.5 from the normal 1.3 and
                        // keeps the hit face showing.
                        if(_basicPlayer.IsUnderAttacking()){
                                _playerAnimation[RUN_ANI].speed = 2.5f;
                                _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
                        }else{
                                _playerAnimation[RUN_ANI].speed = 1.3f;
                                // A normalizedTime of 1 or more means the hit clip has played its
                                // full length, so its additive layer is removed.
                                if(_playerAnimation.IsPlaying(STANDBY_HIT) && _playerAnimation[STANDBY_HIT].normalizedTime >= 1.0f)
                                        _playerAnimation.Stop(STANDBY_HIT);
                        }
                        
                        // Restarting from time 0 lets rapid shots replay the recoil without
                        // stacking a second instance of the clip.
                        if(_onShoot){
                                if(_currentState == STANDBY)
                                        if(_playerAnimation.IsPlaying(STANDBY_SHOOT))
                                                _playerAnimation[STANDBY_SHOOT].time = 0;
                                        else
                                                _playerAnimation.Play(STANDBY_SHOOT);
                                else if(_currentState == RUN)
                                        throw (new Exception(MoleExceptions.INVALID_STATE_EXCEPTION));
                        }
                        
                        //drop the gun
                        if(_playerAnimation.IsPlaying(STANDBY_SHOOT) && _playerAnimation[STANDBY_SHOOT].normalizedTime > 0.95f){
                                   // Once the shoot clip passes 95% it is swapped for the reload
                                   // clip, which starts 0.02 seconds in.
                                   _playerAnimation.Stop(STANDBY_SHOOT);
                                   _playerAnimation.Play(STANDBY_LOAD);
                                   _playerAnimation[STANDBY_LOAD].time = 0.02f;
                        }

                        // A fresh hit starts the hit clip that matches the state, unless that clip
                        // is already playing.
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

                        // _onReadyWeapon is a one-shot flag consumed here; while it is set,
                        // UpdateShoot refuses to fire.
                        if(_onReadyWeapon){

                                _onReadyWeapon = false;
                                if(_currentState == STANDBY){
                                    if(!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))                          
                                        _playerAnimation.Play(STANDBY_READY_WEAPON); 
                                }
                                else if(_currentState == RUN){
                                    if(!_playerAnimation.IsPlaying(RUN_READY_WEAPON))
                                        _playerAnimation.Play(RUN_READY_WEAPON);
                                    
                                }
                        }
                        
            
                }
                 
                 
                 /// <summary>
                 /// Handles one frame of fire input: it counts down the cooldown, then either
                 /// reacts to an empty launcher or fires one rocket, choosing a target and whether
                 /// the rocket should bomb at once.
                 /// </summary>
                 private void UpdateShoot(){

                            if(_currentState == DIE)
                                    return;

                            _CDTimeLeft -= Time.deltaTime;

                            // Cleared every call so UpdateAnimation sees the flag only on the
                            // frame of a shot.
                            _onShoot = false;

                            IController controller = _basicPlayer.GetController();
                            
                            // The fire button's ID is the weapon control ID plus one; a shot needs
                            // a fresh press, an expired cooldown, and no ready-weapon animation
                            // pending.
                            if(controller.GetButtonStateByID(_weaponControlID+1) == GlobalVars.BUTTON_DOWN && _CDTimeLeft <= 0 && !_onReadyWeapon){
                                   
                                   //no ammo left
                                   if(_ammo.IsEmpty()){
                                           
                                           PlaySoundByID(WEAPON_EMPTY_SOUND);
                                           _basicPlayer.GetCVManager().PlayAmmoEmptySound();

                                           // Pre-decrement: with a limit of 3, the first two empty
                                           // presses leave 2 and 1, the third reaches 0, switches
                                           // to the fist and restores 3.
                                           if(--_changeToFistTimeLeft<=0){
                                            _basicPlayer.ChangeCurentWeaponStateToFist();
                                            _changeToFistTimeLeft = CHANGE_TO_FIST_LIMIT_TIMES;
                                           }

                                   }else{
                                           // Example: a CD of 0.5 with a 1.2-second load clip
                                           // blocks the next shot for 1.7 seconds, so a reload
                                           // always finishes first.
                                           _CDTimeLeft = CD+ _playerAnimation[STANDBY_LOAD].length;

                                           _shootFreezeTimeLeft = SHOOT_FREEZE_TIME ;
                                           
                                           _ammo.DecreaseValueSafe(1);

                                           _onShoot = true;
                                           
                                           //calculate the shoot angle

                                           //in this game, the angle is in radians , the coordinate is based on  xz axis.
                                           //so the forward direction is towards the y axis
                                           float shootAngle = UnityEngine.Random.Range(-SHOOT_RAND_ANGLE,SHOOT_RAND_ANGLE) * Mathf.Deg2Rad;
                                           
                                           // Mirrors the angle across the vertical axis for a
                                           // left-facing shot, keeping its sign: 3 degrees becomes
                                           // about 177, -3 becomes about -177, and 0 becomes -PI,
                                           // which points straight left.
                                           if(_basicPlayer.IsFaceLeft()){
                                                  if(shootAngle > 0){
                                                     shootAngle =  (Mathf.PI - shootAngle);
                                                  }else{
                                                     shootAngle = (-Mathf.PI - shootAngle);
                                                  }
                                           }

                                           
                                           BasicPlayer enemy  = null;
                                           // Other players are candidate targets only in PvP with
                                           // friendly fire on; otherwise enemy stays null.
                                           if(_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire())
                                               enemy = NearestEnemyOnShootLine(shootAngle);   //PVP this is ENEMY PLAYER
                                           
                                           BaseNPC targetItem = NearestNPCOnShootLine(shootAngle);
                                           
                                           BaseContainer targetContainer = NearestContainerOnShootLine(shootAngle); 
                                           
                                           BaseBarrier targetBarrier = NearestBarrierOnShootLine(shootAngle);

                                           DefendTarget targetDefendTarget = NearestDefendTargetOnShootLine(shootAngle);
                                           
                                           // The fallback end of the shot line is two screen
                                           // widths ahead, signed by facing.
                                           float maxDistance = GlobalVars.GetScreenWidth()*2;

                                           if(_basicPlayer.IsFaceLeft())
                                                   maxDistance = -maxDistance;
                                           
                                           
                                           
                                           // Offset from the player along the shot angle, used
                                           // only to aim the muzzle flash; its y is derived from z
                                           // through Z_Y_RATIO.
                                           Vector3 extendRelativePos = new Vector3();
                                           extendRelativePos = _playerTransform.position;
                                           extendRelativePos.x += Mathf.Abs(maxDistance) * Mathf.Cos(shootAngle);
                                       
                                           extendRelativePos.z += Mathf.Abs(maxDistance)* Mathf.Sin(shootAngle);
                                           extendRelativePos.y = extendRelativePos.z  *  LevelConstants.Z_Y_RATIO;
                                           
                                           extendRelativePos -= _playerTransform.position; 
                                            
                                           // Records which candidate holds extendPos: 0 none, 1
                                           // enemy player, 2 NPC, 3 container, 4 barrier, 5 defend
                                           // target.
                                           int bombType = 0;
                                           
                                           // Starts at the fallback point straight ahead; each
                                           // candidate below replaces it only if it is not farther
                                           // along the facing direction.
                                           Vector3 extendPos = _basicPlayer.GetPosition();
                                           extendPos.x += maxDistance;
                                           
                                           // Each check compares with the current holder, so the
                                           // candidate nearest in x wins, and on a tie the later
                                           // category takes over.
                                           if(!RuntimeServices.EqualityOperator(enemy,null)){
                                                 
                                                 
                                                 if(_basicPlayer.IsFaceLeft() && enemy.GetPosition().x >= extendPos.x ||
                                                   ! _basicPlayer.IsFaceLeft() && enemy.GetPosition().x <= extendPos.x){
                                                       
                                                       extendPos = enemy.GetPosition();
                                                       bombType = 1;

                                                 }
                                                 
                                    
                                           }
                                       
                               
                                           
                                           if(!RuntimeServices.EqualityOperator(targetItem,null)){
                                                 
                                                 
                                                 if(_basicPlayer.IsFaceLeft() && targetItem.GetPosition().x >= extendPos.x ||
                                                   ! _basicPlayer.IsFaceLeft() && targetItem.GetPosition().x <= extendPos.x){
                                                       
                                                       extendPos = targetItem.GetPosition();
                                                       bombType = 2;

                                                 }
                                                 
                                    
                                           }
                                           
                                           if(!RuntimeServices.EqualityOperator(targetContainer,null)){
                                                 
                                                 
                                                 if(_basicPlayer.IsFaceLeft() && targetContainer.GetPosition().x >= extendPos.x ||
                                                   ! _basicPlayer.IsFaceLeft() && targetContainer.GetPosition().x <= extendPos.x){
                                                       
                                                       extendPos = targetContainer.GetPosition();
                                                       bombType = 3;

                                                 }
                                                 
                                    
                                           }
                                           
                                           if(!RuntimeServices.EqualityOperator(targetBarrier,null)){
                                                 
                                                 
                                                 if(_basicPlayer.IsFaceLeft() && targetBarrier.GetPosition().x >= extendPos.x ||
                                                   ! _basicPlayer.IsFaceLeft() && targetBarrier.GetPosition().x <= extendPos.x){
                                                       
                                                       extendPos = targetBarrier.GetPosition();
                                                       bombType = 4;

                                                 }
                                                 
                                    
                                           }
                                           
                                           if(!RuntimeServices.EqualityOperator(targetDefendTarget,null)){
                                                 
                                                 
                                                 if(_basicPlayer.IsFaceLeft() && targetDefendTarget.GetPosition().x >= extendPos.x ||
                                                   ! _basicPlayer.IsFaceLeft() && targetDefendTarget.GetPosition().x <= extendPos.x){
                                                       
                                                       extendPos = targetDefendTarget.GetPosition();
                                                       bombType = 5;

                                                 }
                                                 
                                    
                                           }
                                           
                                           // A target more than RPG_SHIFT away in the xz plane
                                           // cancels the bomb: facing right from (500,200), an NPC
                                           // at (560,210) is about 61 away and keeps type 2, but
                                           // one at (650,200) is 150 away.
                                           if(Vector2.Distance(new Vector2(_playerTransform.position.x,_playerTransform.position.z),new  Vector2(extendPos.x,extendPos.z))>RPG_SHIFT)
                                                 bombType = 0;
                                           
                                           // A chosen point more than half of RPG_SHIFT behind the
                                           // player also cancels it; facing right at x=500, that
                                           // means x below 445.
                                           if(_basicPlayer.IsFaceLeft()){
                                               if(extendPos.x > _playerTransform.position.x+RPG_SHIFT*0.5f)
                                                        bombType = 0;
                                               
                                           }else{
                                               if(extendPos.x < _playerTransform.position.x-RPG_SHIFT*0.5f)
                                                        bombType = 0;
                                               
                                           }
                                           
                                           // doBomb is true only when a target lies within
                                           // RPG_SHIFT, the same distance at which the rocket
                                           // spawns.
                                           bool doBomb = false;
                                           
                                           
                                           
                                           if(bombType!=0)
                                                doBomb = true;
                                          
                                           
                                           

                                           // The rocket spawns RPG_SHIFT ahead, with x and z
                                           // truncated to int. Damage and minimum damage are
                                           // scaled by both attack ratios, and the player and
                                           // runtime ID are passed as owner.
                                           if(_basicPlayer.IsFaceLeft())
                                                MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateRPGArrow(
                                                (int)(_playerTransform.position.x-RPG_SHIFT),(int)(_playerTransform.position.z),-SPEED_X ,
                                                ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC,
                                                RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO ,
                                                doBomb,
                                                _basicPlayer, _basicPlayer.GetRuntimeID()
                                                );
                                                
                                           else
                                                  MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateRPGArrow(
                                                (int)(_playerTransform.position.x+RPG_SHIFT),(int)(_playerTransform.position.z),SPEED_X,
                                                ATTACK * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO, ATTACK_RADIUS + _basicPlayer.EPL_RANGE_INC,
                                                RETREAT_MAX, RETREAT_MIN, ATTACK_MIN * _basicPlayer.ATTACK_RATIO * _basicPlayer.EPL_ATK_RATIO,
                                                doBomb,
                                                _basicPlayer, _basicPlayer.GetRuntimeID()
                                                );
                                           
                                           // Smoke, flash and sound follow the spawn; the flash is
                                           // aimed along extendRelativePos.
                                           MonoBasicLevel.levelManager.GetParticleManager().ActRPGSmoke(_playerTransform.position,_basicPlayer.IsFaceLeft());
                                           
                                           ShowGunFireEffect(extendRelativePos,_basicPlayer.IsFaceLeft());
                                           
                                           PlaySoundByID(WEAPON_FIRE_SOUND);

                                                                       
                                   }
                                   
                                   
                           }
                        
                }


                 /// <summary>
                 /// Places the muzzle flash at the player's position shifted by the shoot offsets,
                 /// then shakes the camera once per shot.
                 /// </summary>
                 private void ShowGunFireEffect(Vector3 relativeTargetPos, bool attackFaceLeft){

                        float x=_playerTransform.position.x;
                        float y=_playerTransform.position.y;
                        float z=_playerTransform.position.z;

                        // The offset follows the player's own facing, while attackFaceLeft is
                        // passed on to the flash unchanged.
                        if(_basicPlayer.IsFaceLeft())
                            x-= SHOOT_POSITION_OFFSET_X;
                        else
                            x+= SHOOT_POSITION_OFFSET_X;

                        y+=SHOOT_POSITION_OFFSET_Y;

                        _gunFirer.ActFlash(x,y,z,1,0,relativeTargetPos,attackFaceLeft);

                        MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME,CAMERA_SHAKE_RANGE);
                }
    
                /// <summary>
                /// Clears the freeze, re-applies the clip settings and clears the flashes, but
                /// leaves ammo, cooldown and the empty-press counter as they were.
                /// </summary>
                public override void Reset(Vector3 pos, bool isFaceLeft){
                     
                     base.Reset(pos,isFaceLeft);

                     _shootFreezeTimeLeft = 0;
                     
                     InitAnimation();

                     _gunFirer.Reset();
                }
                
                /// <summary>
                /// Calls UpdateAnimation right after the base so that, once the state is DIE, the
                /// death clip and face start in this call rather than the next Core.
                /// </summary>
                public override void SetDied(){

                        base.SetDied();

                        UpdateAnimation();

                }
                

                        //make sure the gun fire shows well 
                public override void InactiveUpdate(){
                     // Counts the cooldown down only while positive and keeps flashes animating
                     // while Core is not being called.
                     if(_CDTimeLeft > 0)
                         _CDTimeLeft -= Time.deltaTime;
                     
                     _gunFirer.Core();
                }

}
