/*
 * Drives one melee enemy through born, run, attack and die states, with a dash toward its target
 * while running. The constructor copies tuning from NPC_30_Data before calling Init, which reads
 * several of those values, so that order matters. On each update UpdateState advances the state
 * and UpdateAnimation picks clips and faces from it. A local copy steers, dashes and collides in
 * UpdateMove and rushes in and strikes in UpdateAttack, while a remote copy follows synced
 * positions in UpdateMoveRemote. Dash start and stop, attack start and cancel are sent to other
 * copies by RPC, and SetDashRemote applies dash notices on a remote copy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public partial class NPC_30 : BaseNPC
{
    /// <summary>
    /// Delegates with skipBorn false, so an NPC built through this overload always begins in the
    /// born state.
    /// </summary>
    public NPC_30(GameObject npcView, int bornX, int bornZ, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
        : this(npcView, bornX, bornZ, false, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
    {
    }

    /// <summary>
    /// The tuning comes from NPC_30_Data at the level's hard level; with skipBorn the NPC starts
    /// running instead of being born.
    /// </summary>
    public NPC_30(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
        : base(npcView, NPCData.NPC_30_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
    {
        // These clip names are used directly as keys into the view's Animation by InitAnimation
        // and UpdateAnimation.
        NPC_TYPE = NPCData.NPC_30_TYPE;
        RUN_ANI = "NPC_30Run";
        HIT_ANI = "NPC_30Hit";
        ATTACK_ANI = "NPC_30Attack";
        DIE_ANI = "NPC_30Die";
        BORN_ANI = "NPC_30Born";
        DASH_ANI = "NPC_30Dash";

        // Stats that scale with difficulty are looked up with this hard level, and the rest are
        // flat constants. All of them are set before Init below, which reads ATTACK_CD_TIME,
        // BORN_CD_TIME and DASH_ACTIVE_CD_TIME and sets clip speeds from the move speeds.
        int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
        CREATE_COLLISION_RADIUS = NPC_30_Data.CREATE_COLLISION_RADIUS;
        HP_MAX_VALUE = NPC_30_Data.GET_HP_MAX_VALUE(hardLevel);
        SHOOTING_COLLISION_RADIUS = NPC_30_Data.SHOOTING_COLLISION_RADIUS;
        NORMAL_MOVE_ANIMATION_SPEED = NPC_30_Data.NORMAL_MOVE_ANIMATION_SPEED;
        MAX_NORMAL_MOVE_SPEED = NPC_30_Data.MAX_NORMAL_MOVE_SPEED;
        MAX_MOVE_INTERACT_RADIUS = NPC_30_Data.MAX_MOVE_INTERACT_RADIUS;
        MIN_MOVE_INTERACT_RADIUS = NPC_30_Data.MIN_MOVE_INTERACT_RADIUS;
        MOVE_K_PUSH_FACTOR = NPC_30_Data.MOVE_K_PUSH_FACTOR;
        KILL_NPC_EXP = NPC_30_Data.GET_KILL_NPC_EXP(hardLevel);
        ATTACK_RANGE_Z_RATIO = NPC_30_Data.ATTACK_RANGE_Z_RATIO;
        RUSH_ATTACK_RADIUS = NPC_30_Data.RUSH_ATTACK_RADIUS;
        ATTACK_FREEZING_TIME = NPC_30_Data.ATTACK_FREEZING_TIME;
        NEAR_ATTACK_RADIUS = NPC_30_Data.NEAR_ATTACK_RADIUS;
        FAR_ATTACK_RADIUS = NPC_30_Data.FAR_ATTACK_RADIUS;
        RUSH_TO_ATTACK_SPEED = NPC_30_Data.RUSH_TO_ATTACK_SPEED;
        ATTACK_VALUE = NPC_30_Data.GET_ATTACK_VALUE(hardLevel);
        PLAYER_SPEED_RATIO_UNDER_ATTACK = NPC_30_Data.GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(hardLevel);
        ATTACK_CD_TIME = NPC_30_Data.ATTACK_CD_TIME;
        STOP_MOVE_RANGE = NPC_30_Data.STOP_MOVE_RANGE;
        DASH_MIN_RANGE = NPC_30_Data.DASH_MIN_RANGE;
        DASH_MAX_RANGE = NPC_30_Data.DASH_MAX_RANGE;
        DASH_CD_TIME = NPC_30_Data.DASH_CD_TIME;
        DASH_ACTIVE_CD_TIME = NPC_30_Data.DASH_ACTIVE_CD_TIME;
        DASH_SPEED = NPC_30_Data.DASH_SPEED;
        BORN_CD_TIME = NPC_30_Data.BORN_CD_TIME;

        // Its own sound follows the base ones, at SWORD_WAVE_SOUND.
        AudioSource swordWaveSound = (AudioSource)((GameObject)GameObject.Instantiate(Resources.Load(AudioData.NPC_SWORD_WAVE_SOUND_RESOURCE_PATH))).GetComponent(typeof(AudioSource));
        // Non-looping, so it stops on its own; UpdateAnimation tests isPlaying before starting it
        // again.
        swordWaveSound.loop = false;
        _soundList.Add(swordWaveSound);

        // The base constructor built HP before HP_MAX_VALUE was known.
        _HP = new XPer(HP_MAX_VALUE * HP_RATIO);

        // Runs last because it needs the tuning, sounds and HP set above.
        Init(skipBorn);
    }

    protected int NPC_TYPE;

    protected string RUN_ANI;
    protected string HIT_ANI;
    protected string ATTACK_ANI;
    protected string DIE_ANI;
    protected string BORN_ANI;
    protected string DASH_ANI;
    [NonSerialized]
    protected static int SWORD_WAVE_SOUND = 3;
    /// <summary>
    /// Offset in seconds into each attack-clip cycle where the sword sound may start; the window is
    /// 0.1 s wide, see UpdateAnimation.
    /// </summary>
    [NonSerialized]
    protected static float SWORD_WAVE_SOUND_PLAY_TIME = 0.1f;
    /// <summary>
    /// Upper bound in seconds of the random wait between eye flaps.
    /// </summary>
    [NonSerialized]
    protected static float FLAP_EYE_CYCLE = 5;
    /// <summary>
    /// Seconds a remote copy keeps its dash timer running after a stop notice; see UpdateMoveRemote
    /// and SetDashRemote.
    /// </summary>
    [NonSerialized]
    protected static float DASH_SYNC_FADE = 0.2f;

    /// <summary>
    /// Must drop below zero before RUN can switch to ATTACK; it is set back to ATTACK_CD_TIME after
    /// each blow lands.
    /// </summary>
    private float _attackCDTimeLeft;
    /// <summary>
    /// Render queue of the first material when Init runs, written back when the born state ends.
    /// </summary>
    private int _defaultRenderQueue;
    /// <summary>
    /// Countdown before a dash wind-up may begin; it starts at BORN_CD_TIME and is reset to
    /// DASH_CD_TIME when a dash ends or an attack starts.
    /// </summary>
    private float _dashCDTimeLeft;
    /// <summary>
    /// Locked dash destination; a z equal to GlobalVars.CAMERA_INVISIBLE_Z means no dash point is
    /// set.
    /// </summary>
    private Vector3 _dashTargetPos;
    /// <summary>
    /// Wind-up timer: it sits at DASH_ACTIVE_CD_TIME when idle, counts down while the target is in
    /// dash range, and the dash point is locked once it goes below zero. On a remote copy it only
    /// drives the dash animation.
    /// </summary>
    private float _dashActiveCDTimeLeft;
    protected float ATTACK_CD_TIME;
    protected float STOP_MOVE_RANGE;
    protected float DASH_MIN_RANGE;
    protected float DASH_MAX_RANGE;
    protected float DASH_CD_TIME;
    protected float DASH_ACTIVE_CD_TIME;
    protected float DASH_SPEED;
    protected float BORN_CD_TIME;
    /// <summary>
    /// Seconds to the next eye flap, rerolled each time it goes negative.
    /// </summary>
    protected float _flapEyeLeftTime;
    protected bool _syncDashJustStarted;
    /// <summary>
    /// Value of _dashActiveCDTimeLeft before this frame's decrement, used to find the first wind-up
    /// frame and the frame it crosses zero.
    /// </summary>
    protected float _lastDashActiveCDTimeLeft;

    public override void InitAnimation()
    {
        _npcAnimation.wrapMode = WrapMode.Loop;
        // Run playback speed scales with move speed; for example 300 over 200 gives 1.5, so the
        // run clip keeps pace with the movement.
        _npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED/NORMAL_MOVE_ANIMATION_SPEED;
        _npcAnimation[DASH_ANI].speed = 1.4f;

        // The hit clip sits on a higher layer and blends additively, so it plays once over run or
        // dash without replacing them.
        _npcAnimation[HIT_ANI].layer = 3;
        _npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
        _npcAnimation[HIT_ANI].weight = 1;
        _npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
        _npcAnimation[HIT_ANI].speed = 1;

        // ClampForever holds the last death frame while the die state goes on counting down and
        // flashing.
        _npcAnimation[DIE_ANI].speed = 1.2f;
        _npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
        // Alternate death clip used when _notDieDramatically is set, configured like the normal
        // one.
        _npcAnimation["NPC_30Die_2"].speed = 1.2f;
        _npcAnimation["NPC_30Die_2"].wrapMode = WrapMode.ClampForever;
        _npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
    }

    protected virtual void Init(bool skipBorn)
    {
        _speedX = 0;
        _speedZ = 0;

        InitAnimation();

        _attackTimeLeft = 0;
        _isAttacking = false;

        _attackCDTimeLeft = ATTACK_CD_TIME;

        // Read from the first material of the first Renderer found under the view; the same slot
        // is written back when BORN ends.
        _defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;

        _retreatDistanceX = 0;
        _retreatDistanceZ = 0;

        if (skipBorn == false)
        {
            _currentState = BORN;
            _currentStateTimeLeft = STATE_TIME_INTERVAL[BORN];
            InitBorn();
        }
        else
        {
            // Skipping the born state leaves _currentStateTimeLeft untouched, which RUN does not
            // read.
            _currentState = RUN;
        }

        // Random start between 0 and FLAP_EYE_CYCLE, so separate instances flap at different
        // times.
        _flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;

        // The first dash waits BORN_CD_TIME; later ones wait DASH_CD_TIME.
        _dashCDTimeLeft = BORN_CD_TIME;
        _dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;
        // Only z carries the no-dash mark; x is ignored until a dash point is locked.
        _dashTargetPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
        _syncDashJustStarted = false;
    }

    protected override void UpdateAnimation()
    {
        if (_currentState == BORN)
        {
            _npcAnimation.CrossFade(BORN_ANI);
            return;
        }

        else if (_currentState == RUN)
        {
            // With no dash point the NPC either runs or, with DASH_TEST on, shows the wind-up. The
            // wind-up window is strictly between 0 and DASH_ACTIVE_CD_TIME, which holds once
            // UpdateMove or SetDashRemote has moved the timer off its full value.
            if (_dashTargetPos.z == GlobalVars.CAMERA_INVISIBLE_Z)
            {
                if (NPC_30_Data.DASH_TEST)
                {
                    if (_dashActiveCDTimeLeft > 0 && _dashActiveCDTimeLeft < DASH_ACTIVE_CD_TIME)
                    {
                        _npcAnimation.CrossFade(DASH_ANI);
                        _npcAnimation[DASH_ANI].speed = 0.4f;
                    }
                    else
                    {
                        _npcAnimation.CrossFade(RUN_ANI);
                    }
                }
                else
                {
                    _npcAnimation.CrossFade(RUN_ANI);
                }
            }
            else
            {
                _npcAnimation.CrossFade(DASH_ANI);
                // Set again here because the wind-up branch slows the same clip to 0.4.
                _npcAnimation[DASH_ANI].speed = 1.4f;
            }

            // Counts down only in RUN, so eye flaps pause in other states.
            if (_flapEyeLeftTime >= 0)
            {
                _flapEyeLeftTime -= Time.deltaTime;
            }

            // Play starts the additive hit clip on its own layer over the running clip, together
            // with the hit face.
            if (_onHit)
            {
                _npcAnimation.Play(HIT_ANI);
                _faceMgr.PlayFace(CharacterFaceData.NPC_HIT_FACE_ID);
            }

            if (_flapEyeLeftTime < 0)
            {
                _flapEyeLeftTime = UnityEngine.Random.value*FLAP_EYE_CYCLE;
                _faceMgr.PlayFace(CharacterFaceData.NPC_FLAP_FACE_ID);
            }
        }

        else if (_currentState == ATTACK)
        {
            _npcAnimation.CrossFade(ATTACK_ANI, 0.1f);

            // The attack clip loops, so its time keeps growing; this takes the time within the
            // current cycle. For example, length 0.8 and time 1.75 give repeatCount 2 and
            // timeOfCycle 0.15.
            int repeatCount = (int)(_npcAnimation[ATTACK_ANI].time/_npcAnimation[ATTACK_ANI].length);
            float timeOfCycle = _npcAnimation[ATTACK_ANI].time - _npcAnimation[ATTACK_ANI].length*repeatCount;
            // The sound may start only between SWORD_WAVE_SOUND_PLAY_TIME and 0.1 s after it in
            // each cycle, and the isPlaying test keeps frames inside that window from restarting
            // it.
            if (timeOfCycle > SWORD_WAVE_SOUND_PLAY_TIME && timeOfCycle < SWORD_WAVE_SOUND_PLAY_TIME+0.1f && _soundList[SWORD_WAVE_SOUND].isPlaying == false)
            {
                PlaySoundByID(SWORD_WAVE_SOUND);
            }
        }

        else if (_currentState == DIE)
        {
            // While frozen by a weapon, neither the death clip nor the death face is played.
            if (_isFreezingByWeapon == false)
            {
                if (_notDieDramatically)
                {
                    // This overwrites DIE_ANI for the rest of the NPC's life, so later frames keep
                    // the alternate clip.
                    DIE_ANI = "NPC_30Die_2";
                }

                _npcAnimation.Play(DIE_ANI);
                _faceMgr.PlayFace(CharacterFaceData.NPC_DIE_FACE_ID);
            }
        }

        else
        {
            // Any state other than the four handled above raises an exception.
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }

    protected override void UpdateState()
    {
        if (_currentState == BORN)
        {
            // Equal only on the first born tick, since Init set the value exactly and the
            // decrement comes after, so the born sound plays once.
            if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN])
                PlaySoundByID(BORN_SOUND);

            _currentStateTimeLeft -= Time.deltaTime;
            // When the born timer runs out, the first material's render queue goes back to the
            // value recorded in Init and the NPC starts running.
            if (_currentStateTimeLeft <= 0)
            {
                ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
                _currentState = RUN;
            }
        }

        else if (_currentState == RUN)
        {
            // Only the local copy decides movement and attacks; a remote copy follows sync data.
            if (_isLocal)
            {
                _attackCDTimeLeft -= Time.deltaTime;

                UpdateRetreat();
                UpdateMove();
                if (CanAttackTarget() && _attackCDTimeLeft < 0)
                {
                    // Starting an attack drops any dash and refills both dash timers, so after the
                    // attack the next dash again needs a full DASH_CD_TIME and wind-up.
                    _dashTargetPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
                    _dashCDTimeLeft = DASH_CD_TIME;
                    _dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;

                    _currentState = ATTACK;
                    _currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK];
                }
            }
            else
            {
                UpdateMoveRemote();
            }
        }

        else if (_currentState == ATTACK)
        {
            if (_isLocal)
            {
                // The local copy runs the rush and strike, while a remote copy uses
                // UpdateAttackRemote.
                UpdateAttack();
            }
            else
            {
                UpdateAttackRemote();
            }
        }

        else if (_currentState == DIE)
        {
            // The death timer counts down, and the flasher is started once the remaining time
            // reaches NPCData.DIE_FLASH_TIME_TOTAL and only while it is not already acting.
            UpdateDieRetreat();
            _currentStateTimeLeft -= Time.deltaTime;
            if (_currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL && _dieFlasher.IsActing() == false)
            {
                _dieFlasher.ActFlash(NPCData.DIE_FLASH_TIMES);
            }
        }

        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

    }

    protected virtual void UpdateMoveRemote()
    {
        // Returns at once when _npcSync tests false, leaving position, facing and dash timer
        // unchanged.
        if (!_npcSync)
            return;

        // Moves toward the latest synced point at the synced speed, or jumps straight there when
        // the gap exceeds NETWORK_SYNC_WRAPPING_DISTANCE.
        NPCSyncData syncPoint = _npcSync.GetNpcSyncData();
        float syncRemoteMoveX = syncPoint.x - _npcTransform.position.x; 
        float syncRemoteMoveZ = syncPoint.z;
        Vector2 syncRemoteMoveVec = new Vector2(syncRemoteMoveX, syncRemoteMoveZ - _npcTransform.position.z);

        if (syncRemoteMoveVec.magnitude > NPCData.NETWORK_SYNC_WRAPPING_DISTANCE)
        {
            // Y is always z times Z_Y_RATIO, the same rule local movement uses.
            _npcTransform.position = new Vector3(syncPoint.x, syncPoint.z*LevelConstants.Z_Y_RATIO, syncPoint.z);
        }
        else
        {
            syncRemoteMoveVec = syncRemoteMoveVec.normalized;
            // The slow factor is 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO; for example SLOW_RATIO
            // 0.5 with STRONG_SLOW_RATIO 1 halves the step, while STRONG_SLOW_RATIO 0 leaves it
            // whole.
            float stepAddedX = syncPoint.speedValue * syncRemoteMoveVec.x * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
            float stepAddedZ = syncPoint.speedValue * syncRemoteMoveVec.y * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
            _npcTransform.position = new Vector3(_npcTransform.position.x + stepAddedX, (_npcTransform.position.z + stepAddedZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + stepAddedZ);
        }

        // A negative x scale faces right: the sign of localScale.x is set toward the target with
        // its size taken from localScale.z, and nothing changes when the target is straight above
        // or below. UpdateAttack and UpdateMove repeat this.
        Vector3 targetPos = _attackTarget.GetPosition();
        float faceDx = targetPos.x - _npcTransform.position.x;

        if (faceDx > 0)
        {
            if (_npcTransform.localScale.x > 0)
            {
                float flippedScaleX = -_npcTransform.localScale.z;
                Vector3 currentScale = _npcTransform.localScale;
                Vector3 newScale;
                currentScale.x = flippedScaleX;
                newScale = currentScale;
                _npcTransform.localScale = newScale;
            }
        }
        else if (faceDx < 0)
        {
            if (_npcTransform.localScale.x < 0)
            {
                float flippedScaleX = _npcTransform.localScale.z;
                Vector3 currentScale = _npcTransform.localScale;
                Vector3 newScale;
                currentScale.x = flippedScaleX;
                newScale = currentScale;
                _npcTransform.localScale = newScale;
            }
        }

        // The timer holds while above DASH_SYNC_FADE. A stop notice sets it to DASH_SYNC_FADE, and
        // from there it runs down here, so with DASH_TEST on the dash clip shows for about that
        // long before run resumes.
        if (_dashActiveCDTimeLeft > DASH_SYNC_FADE)
        {
            return;
        }

        _dashActiveCDTimeLeft -= Time.deltaTime;
    }

    protected override void UpdateAttack()
    {
        Vector3 targetPos = _attackTarget.GetPosition();

        // Two phases: first rush at the target until it is in reach, then stand facing it for
        // ATTACK_FREEZING_TIME before the blow lands.
        if (_isAttacking)
        {
            float faceDx = targetPos.x - _npcTransform.position.x;
            if (faceDx > 0)
            {
                if (_npcTransform.localScale.x > 0)
                {
                    float flippedScaleX = -_npcTransform.localScale.z;
                    Vector3 currentScale = _npcTransform.localScale;
                    Vector3 newScale;
                    currentScale.x = flippedScaleX;
                    newScale = currentScale;
                    _npcTransform.localScale = newScale;
                }
            }
            else if (faceDx < 0)
            {
                if (_npcTransform.localScale.x < 0)
                {
                    float flippedScaleX = _npcTransform.localScale.z;
                    Vector3 currentScale = _npcTransform.localScale;
                    Vector3 newScale;
                    currentScale.x = flippedScaleX;
                    newScale = currentScale;
                    _npcTransform.localScale = newScale;
                }
            }

            _attackTimeLeft -= Time.deltaTime;
            // When the wait ends the blow lands, the target is released and the attack cooldown
            // restarts; the state goes back to RUN only if HP is not empty.
            if (_attackTimeLeft <= 0)
            {
                AttackTarget();
                _attackTimeLeft = ATTACK_FREEZING_TIME;
                SetPlayerBeAttack(ATTACK_VALUE);
                CancelAttackTarget();

                _isAttacking = false;
                _attackTimeLeft = 0;
                _attackCDTimeLeft = ATTACK_CD_TIME;

                if (_HP.IsEmpty() == false)
                {
                    _currentState = RUN;
                    _currentStateTimeLeft = STATE_TIME_INTERVAL[RUN];
                }
            }
        }
        else
        {
            // The rush goes straight at the target at RUSH_TO_ATTACK_SPEED, with no separation or
            // obstacle checks.
            Vector2 moveVec = new Vector2(targetPos.x - _npcTransform.position.x, targetPos.z - _npcTransform.position.z);
            float stepAddedX = moveVec.normalized.x * RUSH_TO_ATTACK_SPEED * Time.deltaTime;
            float stepAddedZ = moveVec.normalized.y * RUSH_TO_ATTACK_SPEED * Time.deltaTime;
            _npcTransform.position = new Vector3(_npcTransform.position.x + stepAddedX, (_npcTransform.position.z + stepAddedZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + stepAddedZ);
            // Reach test with z scaled by ATTACK_RANGE_Z_RATIO against NEAR_ATTACK_RADIUS plus the
            // target's collision radius. For example, dx 30 and dz 40 with a ratio of 0.5 give
            // sqrt(900 + 400), about 36.
            if (Vector2.Distance(new Vector2(0, 0), new Vector2(targetPos.x - _npcTransform.position.x, (targetPos.z - _npcTransform.position.z) * ATTACK_RANGE_Z_RATIO)) < NEAR_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius())
            {
                _isAttacking = true;
                _attackTimeLeft = ATTACK_FREEZING_TIME;
                _attackCDTimeLeft = 0;
            }
        }
    }

    protected virtual void UpdateMove()
    {
        Vector3 companionPos = _attackTarget.GetPosition();
        float dist = Vector2.Distance(new Vector2(_npcTransform.position.x, _npcTransform.position.z), new Vector2(companionPos.x, companionPos.z));
        // Within STOP_MOVE_RANGE of the target nothing moves this frame, and the dash timers do
        // not tick either.
        if (dist < STOP_MOVE_RANGE)
        {
            return;
        }

        // A locked dash ends on arriving within STOP_MOVE_RANGE of its point; the stop notice goes
        // out only if the wind-up timer had left its full value.
        if (_dashTargetPos.z != GlobalVars.CAMERA_INVISIBLE_Z 
            && Vector2.Distance(new Vector2(_npcTransform.position.x, _npcTransform.position.z), new Vector2(_dashTargetPos.x, _dashTargetPos.z)) < STOP_MOVE_RANGE)
        {
            if (NeedSending() == true && _dashActiveCDTimeLeft != DASH_ACTIVE_CD_TIME)
            {
                _npcNetworkView.RPC("NPC30NotifyDash", RPCMode.Others, false);
            }

            _dashTargetPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
            _dashCDTimeLeft = DASH_CD_TIME;
            _dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;
        }

        // After the cooldown, the wind-up counts down while the target stays strictly between
        // DASH_MIN_RANGE and DASH_MAX_RANGE, and leaving that band resets it. Once it is below
        // zero the target's position is locked as the dash point.
        _dashCDTimeLeft -= Time.deltaTime;
        if (_dashCDTimeLeft < 0)
        {
            if (dist > DASH_MIN_RANGE && dist < DASH_MAX_RANGE)
            {
                _lastDashActiveCDTimeLeft = _dashActiveCDTimeLeft;
                _dashActiveCDTimeLeft -= Time.deltaTime;

                // The first wind-up frame, found by the timer having been at its full value, sends
                // the start notice.
                if (NeedSending() == true && _lastDashActiveCDTimeLeft == DASH_ACTIVE_CD_TIME)
                {
                    _npcNetworkView.RPC("NPC30NotifyDash", RPCMode.Others, true);
                }

                if (_dashActiveCDTimeLeft < 0)
                {
                    // Sent only on the frame the timer crosses zero, since on later frames the
                    // previous value is already negative.
                    if (NeedSending() == true && _lastDashActiveCDTimeLeft >= 0)
                    {
                        _npcNetworkView.RPC("NPC30NotifyDash", RPCMode.Others, false);
                    }

                    if (_dashTargetPos.z == GlobalVars.CAMERA_INVISIBLE_Z)
                    {
                        // Locked once: later frames keep this point even as the target moves.
                        _dashTargetPos = companionPos;
                    }
                }
            }
            else
            {
                if (NeedSending() == true && _dashActiveCDTimeLeft != DASH_ACTIVE_CD_TIME)
                {
                    _npcNetworkView.RPC("NPC30NotifyDash", RPCMode.Others, false);
                }

                _dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;
            }
        }

        float nearLocalPlayerX = 0;
        float nearLocalPlayerZ = 0;

        // Pull toward the target, or toward the dash point when one is locked. The early return
        // and the arrival check keep dashDist above zero as long as STOP_MOVE_RANGE is positive.
        float targetMoveX = companionPos.x - _npcTransform.position.x;
        float targetMoveZ = companionPos.z - _npcTransform.position.z;
        if (_dashTargetPos.z != GlobalVars.CAMERA_INVISIBLE_Z)
        {
            targetMoveX = _dashTargetPos.x - _npcTransform.position.x;
            targetMoveZ = _dashTargetPos.z - _npcTransform.position.z;
        }
        float dashDist = Mathf.Sqrt(targetMoveX * targetMoveX + targetMoveZ * targetMoveZ);

        // The pull's size is MOVE_DAMPING * 1.5 times the top speed that applies, normal or dash.
        float MAX_SPEED_ACCELERATION = NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED;
        if (_dashTargetPos.z != GlobalVars.CAMERA_INVISIBLE_Z)
        {
            MAX_SPEED_ACCELERATION = NPCData.MOVE_DAMPING * 1.5f * DASH_SPEED;
        }
        nearLocalPlayerX = targetMoveX / dashDist * MAX_SPEED_ACCELERATION;
        nearLocalPlayerZ = targetMoveZ / dashDist * MAX_SPEED_ACCELERATION;

        // Separation: each other active NPC inside the shared band, the larger of the two max
        // radii and the smaller of the two min radii, pushes this one away with MOVE_K_PUSH_FACTOR
        // times its own factor over dis to the power MOVE_POWER.
        List<BaseNPC> npcs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
        for (int i = 0; i < npcs.Count; i++)
        {
            if (npcs[i] == this)
            {
                continue;
            }
            if (npcs[i].IsActive() == false)
            {
                continue;
            }
            Vector3 otherNpcPos = npcs[i].GetPosition();
            float dx = otherNpcPos.x - _npcTransform.position.x;
            float dz = otherNpcPos.z - _npcTransform.position.z;
            float dis = Mathf.Sqrt(dx * dx + dz * dz);
            float maxMoveInteractRadius = Mathf.Max(MAX_MOVE_INTERACT_RADIUS, npcs[i].GetMaxMoveInteractRadius());
            float minMoveInteractRadius = Mathf.Min(MIN_MOVE_INTERACT_RADIUS, npcs[i].GetMinMoveInteractRadius());
            // The min radius also skips a dis of zero, which would divide by zero below, provided
            // that radius is positive.
            if (dis > maxMoveInteractRadius || dis < minMoveInteractRadius)
            {
                continue;
            }
            float moveKPushFactor = MOVE_K_PUSH_FACTOR * npcs[i].GetMoveKPushFactor() / Mathf.Pow(dis, NPCData.MOVE_POWER);
            float pushXStep = moveKPushFactor * dx / dis;
            float pushZStep = moveKPushFactor * dz / dis;
            nearLocalPlayerX -= pushXStep;
            nearLocalPlayerZ -= pushZStep;
        }

        Vector2 nearLocalPlayerVec = new Vector2(nearLocalPlayerX, nearLocalPlayerZ);
        // The combined pull and pushes are capped at the same magnitude as the pull alone.
        if (nearLocalPlayerVec.magnitude > MAX_SPEED_ACCELERATION)
        {
            nearLocalPlayerX = nearLocalPlayerVec.normalized.x * MAX_SPEED_ACCELERATION;
            nearLocalPlayerZ = nearLocalPlayerVec.normalized.y * MAX_SPEED_ACCELERATION;
        }

        float stepAddedSpeedX = nearLocalPlayerX * Time.deltaTime;
        float stepAddedSpeedZ = nearLocalPlayerZ * Time.deltaTime;
        // Velocity gains the acceleration and then decays by MOVE_DAMPING per second, and the
        // speed cap below depends on whether a dash point is locked.
        _speedX += stepAddedSpeedX;
        _speedZ += stepAddedSpeedZ;
        _speedX *= 1 - NPCData.MOVE_DAMPING * Time.deltaTime;
        _speedZ *= 1 - NPCData.MOVE_DAMPING * Time.deltaTime;

        float speedValue = Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
        if (_dashTargetPos.z == GlobalVars.CAMERA_INVISIBLE_Z)
        {
            if (speedValue > MAX_NORMAL_MOVE_SPEED)
            {
                _speedX = MAX_NORMAL_MOVE_SPEED / speedValue * _speedX;
                _speedZ = MAX_NORMAL_MOVE_SPEED / speedValue * _speedZ;
            }
        }
        else 
        {
            if (speedValue > DASH_SPEED)
            {
                _speedX = DASH_SPEED / speedValue * _speedX;
                _speedZ = DASH_SPEED / speedValue * _speedZ;
            }
        }

        // Obstacle response for the first obstacle whose radius contains the NPC: if the velocity
        // points into it, only the tangential part is kept. For example, with the obstacle along
        // +x (angle 0) and velocity (5, 3), the inward part is 5 and the result is (0, 3).
        List<ICollision> collisionObject = MonoBasicLevel.levelManager.GetAllCollisionObjects();
        for (int i = 0; i < collisionObject.Count; i++)
        {
            Vector3 collisionPos = collisionObject[i].GetPosition();
            int collisionRadius = collisionObject[i].GetCollisionRadius();
            float dx = collisionPos.x - _npcTransform.position.x;
            float dz = collisionPos.z - _npcTransform.position.z;
            float dis = Mathf.Sqrt(dx * dx + dz * dz);
            if (dis > collisionRadius)
            {
                continue;
            }

            float radianAngle = Mathf.Atan2(dz, dx);
            // cos(PI/2 - angle) equals sin(angle), so this is the velocity's projection on the
            // direction to the obstacle, and a negative value means moving away.
            float component = _speedX * Mathf.Cos(radianAngle) + _speedZ * Mathf.Cos(Mathf.PI / 2 - radianAngle);
            if (component < 0)
            {
                continue;
            }

            float tempSpeedX1 = _speedX * Mathf.Cos(Mathf.PI / 2 + radianAngle) * Mathf.Cos(Mathf.PI / 2 + radianAngle);
            float tempSpeedZ1 = _speedX * Mathf.Cos(Mathf.PI / 2 + radianAngle) * Mathf.Cos(radianAngle);
            float tempSpeedX2 = _speedZ * Mathf.Cos(radianAngle) * Mathf.Cos(Mathf.PI / 2 + radianAngle);
            float tempSpeedZ2 = _speedZ * Mathf.Cos(radianAngle) * Mathf.Cos(radianAngle);

            _speedX = tempSpeedX1 + tempSpeedX2;
            _speedZ = tempSpeedZ1 + tempSpeedZ2;

            // Probes one full velocity ahead, without deltaTime; if that point lies deeper than
            // STATIC_OBJECT_COLLISION_CRITICAL_EDGE inside any obstacle, the NPC stops.
            Vector3 nextPosition = new Vector3(_npcTransform.position.x + _speedX, _npcTransform.position.y + _speedZ * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + _speedZ);
            for (int j = 0; j < collisionObject.Count; j++)
            {
                collisionPos = collisionObject[j].GetPosition();
                collisionRadius = collisionObject[j].GetCollisionRadius();
                dx = collisionPos.x - nextPosition.x;
                dz = collisionPos.z - nextPosition.z;
                dis = Mathf.Sqrt(dx * dx + dz * dz);
                if (dis < collisionRadius - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE)
                {
                    _speedX = 0;
                    _speedZ = 0;
                    break;
                }
            }

            // At most one obstacle is handled per frame.
            break;
        }

        // When both velocity parts drop under 2, any dash point is cleared and the wind-up
        // restarts, so a dash does not outlast the NPC nearly stopping.
        if (Mathf.Abs(_speedX) < 2.0f && Mathf.Abs(_speedZ) < 2.0f)
        {
            _dashTargetPos.z = GlobalVars.CAMERA_INVISIBLE_Z;
            _dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME;
            _syncDashJustStarted = false;
        }

        // Same slow factor as in UpdateMoveRemote.
        float stepX = _speedX * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
        float stepZ = _speedZ * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);

        // Facing follows the direction to the target or dash point, not the velocity.
        if (targetMoveX > 0)
        {
            if (_npcTransform.localScale.x > 0)
            {
                float flippedScaleX = -_npcTransform.localScale.z;
                Vector3 currentScale = _npcTransform.localScale;
                Vector3 newScale;
                currentScale.x = flippedScaleX;
                newScale = currentScale;
                _npcTransform.localScale = newScale;
            }
        }
        else if (targetMoveX < 0)
        {
            if (_npcTransform.localScale.x < 0)
            {
                float flippedScaleX = _npcTransform.localScale.z;
                Vector3 currentScale = _npcTransform.localScale;
                Vector3 newScale;
                currentScale.x = flippedScaleX;
                newScale = currentScale;
                _npcTransform.localScale = newScale;
            }
        }

        // Each axis is clamped on its own, so a step never passes the target point on either axis.
        if (Mathf.Abs(stepX) > Mathf.Abs(targetMoveX))
        {
            stepX = targetMoveX;
        }
        if (Mathf.Abs(stepZ) > Mathf.Abs(targetMoveZ))
        {
            stepZ = targetMoveZ;
        }

        _npcTransform.position = new Vector3(_npcTransform.position.x + stepX, (_npcTransform.position.z + stepZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + stepZ);

        // Z is kept inside the level's upper and lower bounds.
        if (_npcTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ())
        {
            int clampedZ = MonoBasicLevel.levelManager.GetLevelUpperZ();
            Vector3 currentPos = _npcTransform.position;
            Vector3 newPos;
            currentPos.z = clampedZ;
            newPos = currentPos;
            _npcTransform.position = newPos;
        }
        else if (_npcTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ())
        {
            int clampedZ = MonoBasicLevel.levelManager.GetLevelLowerZ();
            Vector3 currentPos = _npcTransform.position;
            Vector3 newPos;
            currentPos.z = clampedZ;
            newPos = currentPos;
            _npcTransform.position = newPos;
        }
    }

    public override void BeHitRemote(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
    {
        // Unlike BeHit there is no early return on empty HP, so death handling follows whenever HP
        // is empty after the base call.
        base.BeHitRemote(attackFaceLeft, attackValue, attackerPlayer);
        if (_HP.IsEmpty())
        {
            HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
        }
    }

    public override void BeHit(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
    {
        // Hits on an already empty HP are dropped, so they reach neither the base nor
        // HandleHitToDie again.
        if (_HP.IsEmpty()) return;

        base.BeHit(attackFaceLeft, attackValue, attackerPlayer);
        // Restores normal hit clip speed; the knockback overload then slows it to 0.3 if the NPC
        // survives.
        _npcAnimation[HIT_ANI].speed = 1;
        if (_HP.IsEmpty())
        {
            HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
        }
    }

    public override void BeHit(bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer)
    {
        if (_HP.IsEmpty()) return;

        // Knockback is scaled by both ratios and the int cast truncates; for example 50 times 0.35
        // gives 17.5, which becomes 17.
        retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO));

        BeHit(attackFaceLeft, attackValue, attackerPlayer);

        // A surviving NPC is knocked out of any attack back to RUN, releasing its target, and the
        // retreat offset accumulates along retreatRadian.
        if (_currentState != DIE)
        {
            _currentState = RUN;
            if (_isAttacking)
            {
                _isAttacking = false;
                CancelAttackTarget();
            }

            _retreatDistanceX += retreatDistance * Mathf.Cos(retreatRadian);
            _retreatDistanceZ += retreatDistance * Mathf.Sin(retreatRadian);

            _npcAnimation[HIT_ANI].speed = 0.3f;
        }
    }

    protected override bool CanAttackTarget()
    {
        bool result = base.CanAttackTarget();
        // NotifyCanAttack goes out only when the attack cooldown has also elapsed, the same pair
        // of conditions UpdateState needs to switch RUN to ATTACK.
        if (result && NeedSending() == true && _attackCDTimeLeft < 0)
        {
            _npcNetworkView.RPC("NotifyCanAttack", RPCMode.Others, _attackTarget.GetRuntimeID());
        }
        return result;
    }

    public override void CancelAttackTarget()
    {
        base.CancelAttackTarget();
        // Each release, after a landed blow or a knockback alike, is sent to other copies when
        // NeedSending is true.
        if (NeedSending() == true)
        {
            _npcNetworkView.RPC("NotifyCancelAttack", RPCMode.Others);
        }
    }

    public virtual void SetDashRemote(bool starting)
    {
        // Only remote copies take dash notices, and a local copy throws.
        if (_isLocal)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        else
        {
            if (starting)
            {
                // Just under DASH_ACTIVE_CD_TIME, inside the window UpdateAnimation reads as
                // wind-up, while a stop sets DASH_SYNC_FADE for UpdateMoveRemote to run down.
                _dashActiveCDTimeLeft = DASH_ACTIVE_CD_TIME - 0.02f;
            }
            else
            {
                _dashActiveCDTimeLeft = DASH_SYNC_FADE;
            }
        }
    }
}
