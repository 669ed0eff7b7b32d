/*
 * An enemy NPC that spawns with a birth clip, then digs in place and later runs off. Its run takes
 * it to random spots on the side away from the player, and once its escape timer runs out it heads
 * past the level edge. UpdateState drives the BORN/RUN/STOP/DIE state machine: local copies steer
 * themselves, and remote copies chase the positions in NPCSyncData. UpdateAnimation picks clips
 * and face expressions for the current state. The BeHit overloads drain HP, drop goods as damage
 * builds up, restart the escape countdown and knock the NPC back into RUN.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Random = UnityEngine.Random;
[Serializable]
public partial class NPC_60 : BaseNPC {
	//object
	protected int NPC_TYPE;
    //animation
    protected string RUN_ANI;
    /// <summary>
    /// Clip names are looked up in _npcAnimation by InitAnimation and UpdateAnimation, so they must
    /// match clips on the view's Animation component.
    /// </summary>
    protected string HIT_ANI;
    protected string DIE_ANI;
    protected string BORN_ANI;
    protected string DIG_1_ANI;
    protected string RUN2DIG_1_ANI;
    protected string DIG_2_ANI;
    protected string RUN2DIG_2_ANI;
    //state
    [NonSerialized]
    protected static int STOP = 4;
    //time
    [NonSerialized]
    protected static float FLAP_EYE_CYCLE = 5f;
    //net
    [NonSerialized]
    protected static float NETWORK_STOPPING_THRESHOLD = 3f;
    /// <summary>
    /// Countdown to the next blink face. UpdateAnimation re-rolls it to a random value between 0
    /// and FLAP_EYE_CYCLE each time it goes negative.
    /// </summary>
    protected float _flapEyeLeftTime;
    //move related
    protected float RANDOM_MIN_RANGE;

    /// <summary>
    /// Together with RANDOM_MIN_RANGE, this bounds the horizontal distance from the NPC to each new
    /// wander target.
    /// </summary>
    protected float RANDOM_MAX_RANGE;

    /// <summary>
    /// When the NPC is closer than this to its target, UpdateMove drops the target and switches to
    /// STOP.
    /// </summary>
    protected float STOP_RANGE;

    /// <summary>
    /// This is the wander target. A z equal to GlobalVars.CAMERA_INVISIBLE_Z means no target, and
    /// that makes UpdateMove pick a new one.
    /// </summary>
    protected Vector3 _randomPosition;
    //escape
    protected float _escapeTimeLeft;

    /// <summary>
    /// Each hit the NPC survives resets _escapeTimeLeft to this value.
    /// </summary>
    protected float ESCAPE_TIME_LEFT;

    /// <summary>
    /// Once set, UpdateMove overrides the target x with a point beyond the level edge on every
    /// frame.
    /// </summary>
    protected bool  isEscaping;

    /// <summary>
    /// Damage taken since the last DropGood call, compared against a fraction of max HP.
    /// </summary>
    protected float _dropHitAccumulate;

    protected float DROP_GOOD_AFTER_HP_DECREASE_RATIO;

    /// <summary>
    /// Delegates to the full constructor with skipBorn false, so the NPC plays its birth state
    /// first.
    /// </summary>
    public NPC_60( GameObject npcView,int bornX,int bornZ,int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror ) : this( npcView, bornX,bornZ,false,runtimeID, eliteTypeList, dropList, isLocal, isMirror ){
				
			}

    /// <summary>
    /// The tuning comes from NPC_60_Data at the level's hard level; with skipBorn the NPC starts
    /// running instead of being born.
    /// </summary>
    public NPC_60(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
        : base(npcView, NPCData.NPC_60_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
    {
        NPC_TYPE = NPCData.NPC_60_TYPE;
        RUN_ANI = "NPC_60Run";
        HIT_ANI = "NPC_60Hit";
        DIE_ANI = "NPC_60Die";
        BORN_ANI = "NPC_60Born";
        DIG_1_ANI = "NPC_60Dig_1";
        RUN2DIG_1_ANI = "NPC_60Run2Dig_1";
        DIG_2_ANI = "NPC_60Dig_2";
        RUN2DIG_2_ANI = "NPC_60Run2Dig_2";

        // Only HP_MAX_VALUE and KILL_NPC_EXP depend on the hard level; every other value is a
        // fixed NPC_60_Data constant.
        int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
        CREATE_COLLISION_RADIUS = NPC_60_Data.CREATE_COLLISION_RADIUS;
        HP_MAX_VALUE = NPC_60_Data.GET_HP_MAX_VALUE(hardLevel);
        SHOOTING_COLLISION_RADIUS = NPC_60_Data.SHOOTING_COLLISION_RADIUS;
        NORMAL_MOVE_ANIMATION_SPEED = NPC_60_Data.NORMAL_MOVE_ANIMATION_SPEED;
        MAX_NORMAL_MOVE_SPEED = NPC_60_Data.MAX_NORMAL_MOVE_SPEED;
        MAX_MOVE_INTERACT_RADIUS = NPC_60_Data.MAX_MOVE_INTERACT_RADIUS;
        MIN_MOVE_INTERACT_RADIUS = NPC_60_Data.MIN_MOVE_INTERACT_RADIUS;
        MOVE_K_PUSH_FACTOR = NPC_60_Data.MOVE_K_PUSH_FACTOR;
        KILL_NPC_EXP = NPC_60_Data.GET_KILL_NPC_EXP(hardLevel);
        RANDOM_MIN_RANGE = NPC_60_Data.RANDOM_MIN_RANGE;
        RANDOM_MAX_RANGE = NPC_60_Data.RANDOM_MAX_RANGE;
        STOP_RANGE = NPC_60_Data.STOP_RANGE;
        ESCAPE_TIME_LEFT = NPC_60_Data.ESCAPE_TIME_LEFT;
        DROP_GOOD_AFTER_HP_DECREASE_RATIO = NPC_60_Data.DROP_GOOD_AFTER_HP_DECREASE_RATIO;

        // The base constructor built HP before HP_MAX_VALUE was known.
        _HP = new XPer(HP_MAX_VALUE * HP_RATIO);

        // Runs last, because InitAnimation reads the clip names and MAX_NORMAL_MOVE_SPEED set
        // above.
        Init(skipBorn);
    }
    /// <summary>
    /// Run playback speed scales with movement speed. For example, MAX_NORMAL_MOVE_SPEED 6 and
    /// NORMAL_MOVE_ANIMATION_SPEED 3 play the run clip at double speed. The hit clip sits on layer
    /// 3 with additive blending, so it plays once over whatever base clip is running. Die and born
    /// clamp forever to hold their last frame.
    /// </summary>
    public override void InitAnimation(){
        _npcAnimation.wrapMode = WrapMode.Loop;
        _npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED / NORMAL_MOVE_ANIMATION_SPEED;
        _npcAnimation[RUN2DIG_1_ANI].speed = 1.4f;
        _npcAnimation[HIT_ANI].layer = 3;
        _npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
        _npcAnimation[HIT_ANI].weight = 1f;
        _npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
        _npcAnimation[HIT_ANI].speed = 1f;
        _npcAnimation[DIE_ANI].speed = 1.2f;
        _npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
        _npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
    }
    /// <summary>
    /// Zeroes speed and knockback and chooses the starting state. With skipBorn the NPC goes
    /// straight to STOP, and no birth clip or timer is set up.
    /// </summary>
    protected virtual  void Init( bool skipBorn ){
        _speedX = 0; 
        _speedZ = 0;
        InitAnimation();
        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;
        if (!skipBorn){
            _currentState = BORN;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BORN];
            InitBorn();
        }
        else{
            _currentState = STOP;
        }
        // A random starting phase keeps NPCs created together from blinking in step.
        _flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
        // Starting with no target makes the first UpdateMove call pick one.
        _randomPosition = new Vector3( 0, 0, GlobalVars.CAMERA_INVISIBLE_Z );
    }
    /// <summary>
    /// Maps the current state to clips and face expressions. Any state outside BORN, RUN, STOP and
    /// DIE throws.
    /// </summary>
    protected override void UpdateAnimation(){
        int state = _currentState;
        if (state == BORN){
            _npcAnimation.CrossFade( BORN_ANI );
        }
        else if (state == RUN){
            // Dig clips may still be playing or queued from STOP. Stopping them keeps them from
            // blending against the run crossfade.
            if (_npcAnimation.IsPlaying( RUN2DIG_1_ANI )){
                _npcAnimation.Stop( RUN2DIG_1_ANI );
            }
            if (_npcAnimation.IsPlaying( DIG_1_ANI )){
                _npcAnimation.Stop( DIG_1_ANI );
            }
            if (_npcAnimation.IsPlaying( RUN2DIG_2_ANI )){
                _npcAnimation.Stop( RUN2DIG_2_ANI );
            }
            if (_npcAnimation.IsPlaying( DIG_2_ANI )){
                _npcAnimation.Stop( DIG_2_ANI );
            }
            _npcAnimation.CrossFade( RUN_ANI );
            // The blink timer only counts down while non-negative. When it crosses zero, the block
            // below re-rolls it and plays the blink face.
            if (!((_flapEyeLeftTime < 0))){
                _flapEyeLeftTime -= Time.deltaTime;
            }
            if (_onHit){
                _npcAnimation.Play( HIT_ANI );
                _faceMgr.PlayFace( CharacterFaceData.NPC_HIT_FACE_ID );
            }
            if (!((_flapEyeLeftTime >= 0))){
                _flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
                _faceMgr.PlayFace( CharacterFaceData.NPC_FLAP_FACE_ID );
            }
        }
        else if (state == STOP){
            if (!((_flapEyeLeftTime < 0))){
                _flapEyeLeftTime -= Time.deltaTime;
            }
            if (!((_flapEyeLeftTime >= 0))){
                _flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
                _faceMgr.PlayFace( CharacterFaceData.NPC_FLAP_FACE_ID );
            }
            // While more than two dig-2 cycles of escape time remain, the NPC plays the run-to-dig
            // intro followed by the looping dig-1 clip. The intro is only triggered while dig-1 is
            // not already playing, so it does not restart every frame.
            if (!((_escapeTimeLeft <= _npcAnimation[DIG_2_ANI].length * 2))){
                if (!_npcAnimation.IsPlaying( DIG_1_ANI )){
                    _npcAnimation.CrossFade( RUN2DIG_1_ANI );
                    _npcAnimation.CrossFadeQueued( DIG_1_ANI, 0.3f, QueueMode.CompleteOthers );
                }
            }
            else{
                // A zero fade switches to dig-2 at once. The loop count from its play time then
                // mirrors the model on every cycle. For example, with a 0.5 s clip at time 0.7,
                // round is 1, which is odd, so scale.x becomes +z. At time 1.1, round is 2, so
                // scale.x becomes -z.
                _npcAnimation.CrossFade( DIG_2_ANI, 0 );
                int round = (int)(_npcAnimation[DIG_2_ANI].time / _npcAnimation[DIG_2_ANI].length);
                if (round % 2 == 0){
                    Vector3 scale = _npcTransform.localScale;
                    scale.x = -_npcTransform.localScale.z;
                    _npcTransform.localScale = scale;
                }
                else{
                    Vector3 scale = _npcTransform.localScale;
                    scale.x = _npcTransform.localScale.z;
                    _npcTransform.localScale = scale;
                }
            }
        }
        else if (state == DIE){
            // A weapon freeze holds the corpse still, so the death clip and face wait until the
            // freeze ends.
            if (!(_isFreezingByWeapon)){
                _npcAnimation.Play( DIE_ANI );
                _faceMgr.PlayFace( CharacterFaceData.NPC_DIE_FACE_ID );
            }
        }
        else{
            throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
        }
    }
    /// <summary>
    /// Advances the state machine one frame using Time.deltaTime. Only local instances run their
    /// own escape logic; remote ones defer to the network sync.
    /// </summary>
    protected override void UpdateState(){
        int state = _currentState;
        if (state == BORN){
            // The time left equals the full interval only before the first decrement, so the birth
            // sound plays exactly once.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN]){
                PlaySoundByID( BORN_SOUND );
            }
            _currentStateTimeLeft -= Time.deltaTime;
            if (!((_currentStateTimeLeft > 0))){
                _currentState = STOP;
            }
        }
        else if (state == RUN){
            if (_isLocal){
                UpdateRetreat();
                UpdateMove();
            }
            else{
                UpdateMoveRemote();
            }
        }
        else if (state == STOP){
            if (_isLocal){
                // Getting hit forces RUN, but the escape countdown below still runs this frame.
                if (_onHit){
                    _currentState = RUN;
                }
                _escapeTimeLeft -= Time.deltaTime;
                // When the countdown goes negative, the NPC enters RUN with isEscaping set, and
                // UpdateMove then sends it off the level.
                if (!((_escapeTimeLeft >= 0))){
                    isEscaping = true;
                    _currentState = RUN;
                }
            }
            else{
                UpdateMoveRemote();
            }
        }
        else if (state == DIE){
            UpdateDieRetreat();
            _currentStateTimeLeft -= Time.deltaTime;
            // Triggers the flash once: only after time left drops to DIE_FLASH_TIME_TOTAL or
            // below, and only if the flasher is not already running.
            if (!((_currentStateTimeLeft > NPCData.DIE_FLASH_TIME_TOTAL)||(_dieFlasher.IsActing()))){
                _dieFlasher.ActFlash( NPCData.DIE_FLASH_TIMES );
            }
        }
        else{
            throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
        }
    }
    /// <summary>
    /// Follows the synced position. Beyond NETWORK_SYNC_WRAPPING_DISTANCE it snaps straight there;
    /// inside NETWORK_SYNC_STOPPING_DISTANCE it stops. Otherwise it moves toward the synced point
    /// at the synced speed, scaled by the slow factor. For example, SLOW_RATIO 0.5 with
    /// STRONG_SLOW_RATIO 1 halves the step, and STRONG_SLOW_RATIO 0 leaves it unchanged.
    /// </summary>
    protected virtual void UpdateMoveRemote(){
        if (_npcSync == null){
            return;
        }
        NPCSyncData npcSyncData = _npcSync.GetNpcSyncData() ;
        Vector2 aimVec = new Vector2( npcSyncData.x - _npcTransform.position.x, npcSyncData.z - _npcTransform.position.z ) ;
        if (!((aimVec.magnitude <= NPCData.NETWORK_SYNC_WRAPPING_DISTANCE))){
            _currentState = RUN;
            // Height is always derived as z times Z_Y_RATIO, so depth also sets on-screen height.
            _npcTransform.position = new Vector3( npcSyncData.x, npcSyncData.z * LevelConstants.Z_Y_RATIO, npcSyncData.z );
        }
        else if (!((aimVec.magnitude >= NPCData.NETWORK_SYNC_STOPPING_DISTANCE))){
            _currentState = STOP;
        }
        else{
            _currentState = RUN;
            aimVec = aimVec.normalized;
            float deltaX = npcSyncData.speedValue * aimVec.x * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
            float deltaZ = npcSyncData.speedValue * aimVec.y * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
            _npcTransform.position = new Vector3( _npcTransform.position.x + deltaX, (_npcTransform.position.z + deltaZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + deltaZ );
        }
        // Moving right sets scale.x to -z and moving left sets it to +z. Each flip happens only
        // when the sign is wrong, so the model is not rewritten every frame.
        if (!((aimVec.x <= 0))){
            if (!((_npcTransform.localScale.x <= 0))){
                Vector3 scale = _npcTransform.localScale;
                scale.x = -_npcTransform.localScale.z;
                _npcTransform.localScale = scale;
            }
        }
        if (!((aimVec.x >= 0))){
            if (!((_npcTransform.localScale.x >= 0))){
                Vector3 scale = _npcTransform.localScale;
                scale.x = _npcTransform.localScale.z;
                _npcTransform.localScale = scale;
            }
        }
    }
    /// <summary>
    /// Steers the local NPC toward its wander target. It uses damped velocity, separation from
    /// nearby NPCs, a speed cap and clamping to the level depth.
    /// </summary>
    protected virtual void UpdateMove(){
        Vector3 playerPos = MonoBasicLevel.levelManager.GetPlayer().GetPosition() ;
        int i = 0;
        // Samples targets until one lies outside every collision object's radius; a rejected
        // sample resets z to the marker and loops again. The x offset points away from the player.
        // If it would leave the level's left or right edge, the offset is mirrored to the other
        // side of the NPC.
        while( _randomPosition.z == GlobalVars.CAMERA_INVISIBLE_Z ){
            float randomMoveX = Random.Range( RANDOM_MIN_RANGE, RANDOM_MAX_RANGE );
            if (!((playerPos.x <= _npcTransform.position.x))){
                randomMoveX = -randomMoveX;
            }
            float randomZ = Random.Range( MonoBasicLevel.levelManager.GetLevelLowerZ(), MonoBasicLevel.levelManager.GetLevelUpperZ() );
            _randomPosition = new Vector3( _npcTransform.position.x + randomMoveX, randomZ * LevelConstants.Z_Y_RATIO, randomZ );
            if (!((_randomPosition.x >= MonoBasicLevel.levelManager.GetLevelLeftX()))){
                _randomPosition.x = _npcTransform.position.x - randomMoveX;
            }
            else{
                if (!((_randomPosition.x <= MonoBasicLevel.levelManager.GetLevelRightX()))){
                    _randomPosition.x = _npcTransform.position.x - randomMoveX;
                }
            }
            List<ICollision> allCollisionObjects = MonoBasicLevel.levelManager.GetAllCollisionObjects() ;
            for (i = 0; i<allCollisionObjects.Count; i++){
                Vector3 collisionPos = allCollisionObjects[i].GetPosition() ;
                int radius = allCollisionObjects[i].GetCollisionRadius() ;
                float deltaX = collisionPos.x - _randomPosition.x;
                float deltaZ = collisionPos.z - _randomPosition.z;
                float dis = Mathf.Sqrt( deltaX * deltaX + deltaZ * deltaZ );
                if (!((dis >= radius))){
                    _randomPosition.z = GlobalVars.CAMERA_INVISIBLE_Z;
                }
            }
        }
        // An escaping NPC keeps the sampled z, but its x is pushed two OBJECT_REMOVE_RANGEs past
        // the edge on the side away from the player.
        if (isEscaping){
            if (!((playerPos.x <= _npcTransform.position.x))){
                _randomPosition.x = MonoBasicLevel.levelManager.GetLevelLeftX() - LevelConstants.OBJECT_REMOVE_RANGE * 2;
            }
            else{
                _randomPosition.x = MonoBasicLevel.levelManager.GetLevelRightX() + LevelConstants.OBJECT_REMOVE_RANGE * 2;
            }
        }
        // Reaching the target clears it, so the next RUN picks a fresh one.
        if (!((Vector2.Distance( new Vector2( _npcTransform.position.x, _npcTransform.position.z ), new Vector2( _randomPosition.x, _randomPosition.z ) ) >= STOP_RANGE ))){
            _randomPosition.z = GlobalVars.CAMERA_INVISIBLE_Z;
            _currentState = STOP;
        }
        else{
            float attractionX = 0;
            float attractionZ = 0;
            float deltaX = _randomPosition.x - _npcTransform.position.x;
            float deltaZ = _randomPosition.z - _npcTransform.position.z;
            float dis = Mathf.Sqrt( deltaX * deltaX + deltaZ * deltaZ ) ;
            // Acceleration is applied and then damped by MOVE_DAMPING each second, so it settles
            // near aimSpeed / MOVE_DAMPING. That is 1.5 times MAX_NORMAL_MOVE_SPEED, which keeps
            // the cap below reachable.
            float aimSpeed = NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED ;
            attractionX = deltaX / dis * aimSpeed;
            attractionZ = deltaZ / dis * aimSpeed;
            List<BaseNPC> allNpcs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs() ;
            i = 0;
            // Each other active NPC whose distance lies between the smaller of the two minimum
            // interaction radii and the larger of the two maximum radii pushes this one away. The
            // push is k / distance^MOVE_POWER. NPCs closer than the minimum are skipped, which
            // also avoids dividing by a near-zero distance.
            for (; i<allNpcs.Count; i++){
                if (allNpcs[i] == this){
                    continue;
                }
                if (!allNpcs[i].IsActive()){
                    continue;
                }
                Vector3 anotherNpcPos = allNpcs[i].GetPosition() ;
                float npcDeltaX = anotherNpcPos.x - _npcTransform.position.x;
                float npcDeltaZ = anotherNpcPos.z - _npcTransform.position.z;
                float npcDis = Mathf.Sqrt( npcDeltaX * npcDeltaX + npcDeltaZ * npcDeltaZ );
                float max_move_inter = Mathf.Max( MAX_MOVE_INTERACT_RADIUS, allNpcs[i].GetMaxMoveInteractRadius() );
                float min_move_inter = Mathf.Min( MIN_MOVE_INTERACT_RADIUS, allNpcs[i].GetMinMoveInteractRadius() );
                if (!(((npcDis <= max_move_inter)&&(npcDis >= min_move_inter)))){
                    continue;
                }
                float k_fractor = MOVE_K_PUSH_FACTOR * allNpcs[i].GetMoveKPushFactor() / Mathf.Pow( npcDis, NPCData.MOVE_POWER ) ;
                float pushX = k_fractor * npcDeltaX / npcDis;
                float pushZ = k_fractor * npcDeltaZ / npcDis;
                attractionX -= pushX;
                attractionZ -= pushZ;
            }
            Vector2 attraction = new Vector2( attractionX, attractionZ ) ;
            // The combined pull and push is limited to aimSpeed, so a crowd cannot accelerate the
            // NPC harder than the target does.
            if (!((attraction.magnitude <= aimSpeed))){
                attractionX = attraction.normalized.x * aimSpeed;
                attractionZ = attraction.normalized.y * aimSpeed;
            }
            float deltaSpeedX = attractionX * Time.deltaTime;
            float deltaSpeedZ = attractionZ * Time.deltaTime;
            _speedX += deltaSpeedX;
            _speedZ += deltaSpeedZ;
            _speedX *= 1f - NPCData.MOVE_DAMPING * Time.deltaTime;
            _speedZ *= 1f - NPCData.MOVE_DAMPING * Time.deltaTime;
            float v = Mathf.Sqrt( _speedX * _speedX + _speedZ * _speedZ ) ;
            if (!((v <= MAX_NORMAL_MOVE_SPEED))){
                _speedX = (MAX_NORMAL_MOVE_SPEED / v) * _speedX;
                _speedZ = (MAX_NORMAL_MOVE_SPEED / v) * _speedZ;
            }
            // The same slow factor as the remote path scales the actual step, while the stored
            // velocity stays unscaled.
            float moveX = _speedX * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
            float moveZ = _speedZ * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
            if (!((deltaX <= 0))){
                if (!((_npcTransform.localScale.x <= 0))){
                    Vector3 scale = _npcTransform.localScale;
                    scale.x = -_npcTransform.localScale.z;
                    _npcTransform.localScale = scale;
                }
            }
            else{
                if (!((deltaX >= 0))){
                    if (!((_npcTransform.localScale.x >= 0))){
                        Vector3 scale = _npcTransform.localScale;
                        scale.x = _npcTransform.localScale.z;
                        _npcTransform.localScale = scale;
                    }
                }
            }
            // Each axis step is capped at the remaining distance to the target, so the NPC never
            // overshoots it in one frame.
            if (!((Mathf.Abs( moveX ) <= Mathf.Abs( deltaX )))){
                moveX = deltaX;
            }
            if (!((Mathf.Abs( moveZ ) <= Mathf.Abs( deltaZ )))){
                moveZ = deltaZ;
            }
            _npcTransform.position = new Vector3( _npcTransform.position.x + moveX, (_npcTransform.position.z + moveZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + moveZ );
            // Only z is pulled back inside the level's upper and lower depth bounds.
            if (!((_npcTransform.position.z <= MonoBasicLevel.levelManager.GetLevelUpperZ()))){
                Vector3 clampedPosition = _npcTransform.position;
                clampedPosition.z = MonoBasicLevel.levelManager.GetLevelUpperZ();
                _npcTransform.position = clampedPosition;
            }
            else{
                if (!((_npcTransform.position.z >= MonoBasicLevel.levelManager.GetLevelLowerZ()))){
                    Vector3 clampedPosition = _npcTransform.position;
                    clampedPosition.z = MonoBasicLevel.levelManager.GetLevelLowerZ();
                    _npcTransform.position = clampedPosition;
                }
            }
        }
    }
    /// <summary>
    /// The base applies the remote hit first, and the NPC dies here if that emptied its HP.
    /// </summary>
    public override void BeHitRemote( bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer ){
        base.BeHitRemote( attackFaceLeft, attackValue, attackerPlayer );
        if (_HP.IsEmpty()){
            HandleHitToDie( attackFaceLeft, attackerPlayer.IsLocal() );
        }
    }
    /// <summary>
    /// Hits on an already empty HP pool are ignored, so HandleHitToDie runs at most once from this
    /// path.
    /// </summary>
    public override void BeHit( bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer ){
        if (_HP.IsEmpty()){
            return;
        }
        base.BeHit( attackFaceLeft, attackValue, attackerPlayer );
        // Restores normal hit-clip speed, because the knockback overload below may have set it to
        // 0.3 on an earlier hit.
        _npcAnimation[HIT_ANI].speed = 1f;
        if (_HP.IsEmpty()){
            HandleHitToDie( attackFaceLeft, attackerPlayer.IsLocal() );
        }
        else{
            // Goods drop each time accumulated damage reaches max HP times the ratio. With max
            // 1000 and ratio 0.1, a drop comes every 100 damage. A single 130-damage hit gives one
            // drop and resets the total to 0, so the extra 30 is lost.
            _dropHitAccumulate += attackValue;
            if (!((_dropHitAccumulate < _HP.GetMaxValue() * DROP_GOOD_AFTER_HP_DECREASE_RATIO))){
                DropGood();
                _dropHitAccumulate = 0;
            }
            // Each hit the NPC survives restarts the escape countdown, which delays the escape and
            // keeps the dig-1 clip in use.
            _escapeTimeLeft = ESCAPE_TIME_LEFT;
        }
    }
    /// <summary>
    /// Knockback is scaled by the strength and hard-skin ratios and truncated to int. For example,
    /// 10 times 0.55 gives 5. The damage goes through the three-argument BeHit above.
    /// </summary>
    public override void BeHit( bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer ){
        if (_HP.IsEmpty()){
            return;
        }
        retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO));
        BeHit( attackFaceLeft, attackValue, attackerPlayer );
        // A surviving NPC is forced into RUN. The knockback is added to any retreat still pending,
        // split into x and z by the angle, and the hit clip plays slowly to match the bigger blow.
        if (_currentState != DIE){
            _currentState = RUN;
            _retreatDistanceX += retreatDistance * Mathf.Cos( retreatRadian );
            _retreatDistanceZ += retreatDistance * Mathf.Sin( retreatRadian );
            _npcAnimation[HIT_ANI].speed = 0.3f;
        }
    }
}
