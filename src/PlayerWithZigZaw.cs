/*
 * A continuous melee weapon for a player. Each frame, Core runs the base logic and then, unless
 * the level is paused, calls UpdateShoot and UpdateAnimation. UpdateShoot reads the trigger button
 * and sets _isShooting. While the trigger is held it resolves one hit about every CD seconds
 * against the nearest target on a randomly tilted line, and shakes the camera. UpdateAnimation
 * then uses _isShooting and _currentState to pick the layered clips, the looping sounds and the
 * face expressions. Ammo is fixed at 1, and the infinite buff only scales ATTACK from the value
 * captured at construction.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerWithZigZaw : BasePlayerState
{
    /// <summary>
    /// Set by UpdateShoot when the trigger goes down and cleared on button up or leave.
    /// UpdateAnimation reads it to choose between the shoot and idle clips and sounds.
    /// </summary>
    protected bool _isShooting;
    protected bool _isTriggerDown;
    /// <summary>
    /// Countdown toward the next hit. A hit resolves only on a frame where this equals CD exactly,
    /// which is the first frame of shooting and each frame after the countdown wraps.
    /// </summary>
    protected float _CDTimeLeft;
   
    [System.NonSerialized]
    static protected int WEAPON_IDLE_SOUND = 3;
    [System.NonSerialized]
    static protected int WEAPON_SWITCH_SOUND = 4;

    /// <summary>
    /// Clip names used as keys into _playerAnimation. They must hold valid clip names before
    /// InitAnimation runs, because every lookup there indexes by them.
    /// </summary>
    protected string STANDBY_ANI;
    protected string RUN_ANI;
    protected string RUN_SHOOT;
    protected string STANDBY_SHOOT;
    protected string STANDBY_SHOOT_ONCE;
    protected string STANDBY_DROP;
    protected string STANDBY_HIT;
    protected string RUN_HIT;
    protected string STANDBY_READY_WEAPON;
    protected string RUN_READY_WEAPON;
    protected string DIE_ANI;

    /// <summary>
    /// Weapon stats. CD is scaled in the constructor, and ANIMATION_CD / CD sets the shoot clips'
    /// playback speed.
    /// </summary>
    protected int ATTACK;
    protected float CD;
    protected float ANIMATION_CD;
    protected float CRITICAL_RATE;
    protected float MAX_MISS_RATE;
    protected int SHOOT_RAND_ANGLE;
    protected float ATTACK_RADIUS;

    protected float CAMERA_SHAKE_TIME;
    protected float CAMERA_SHAKE_RANGE;

    /// <summary>
    /// Snapshot of ATTACK taken at construction, so SetInfiniteBuff always scales from the base
    /// value rather than compounding on an already buffed one.
    /// </summary>
    protected int _baseAttack;

    /// <summary>
    /// InitData(grade) runs first because CD, ATTACK and the clip names it fills are read by the
    /// rest of the constructor and by InitAnimation.
    /// </summary>
    public PlayerWithZigZaw(Animation playerAnimation, Transform playerTransform, BasicPlayer basicPlayer, GameObject gunFireView, int weaponControlID, int weaponID, int grade) : base(playerAnimation, playerTransform, basicPlayer, weaponControlID, weaponID)
    {
        InitData(grade);
        // The fire sound loops so it plays continuously for as long as the trigger is held.
        _soundList[WEAPON_FIRE_SOUND].loop = true;

        // The idle source is instantiated from a resource prefab, set to loop and appended, so it
        // becomes _soundList[WEAPON_IDLE_SOUND].
        AudioSource soundIdleProps = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(AudioData.ZIGZAW_IDLE_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
        soundIdleProps.loop = true;
        _soundList.Add(soundIdleProps);

        // The switch sound plays once on trigger release, so it is not looped.
        AudioSource soundSwitchProps = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(AudioData.ZIGZAW_SWITCH_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
        soundSwitchProps.loop = false;
        _soundList.Add(soundSwitchProps);

        _isShooting = false;
        _isTriggerDown = false;

        // CD is scaled after InitData and before InitAnimation, so clip speeds use the scaled
        // value. For example, CD 0.5 with a ratio of 0.8 gives a 0.4 second hit cycle.
        CD *= _basicPlayer.NEAR_CD_RATIO;
        // Stays zero until shooting starts; UpdateShoot then sets it to CD.
        _CDTimeLeft = 0;

        _baseAttack = ATTACK;

        InitAnimation();
    }

    /// <summary>
    /// Puts the shoot, drop and ready clips on layer 2 and the hit clips on layer 1, mostly
    /// additive, so they overlay the base run/standby clip. Death goes on layer 10 with Blend and
    /// ClampForever so it overrides the others and holds its last frame. This is called from the
    /// constructor and from Reset.
    /// </summary>
    public override void InitAnimation()
    {
        _playerAnimation[STANDBY_SHOOT].layer = 2;
        // Speed is ANIMATION_CD / CD, so one clip cycle matches one hit cycle. For example,
        // ANIMATION_CD 0.6 and CD 0.3 give speed 2.
        _playerAnimation[STANDBY_SHOOT].speed = ANIMATION_CD / CD;
        _playerAnimation[STANDBY_SHOOT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_SHOOT_ONCE].layer = 2;
        _playerAnimation[STANDBY_SHOOT_ONCE].speed = ANIMATION_CD / CD;
        _playerAnimation[STANDBY_SHOOT_ONCE].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_DROP].layer = 2;
        _playerAnimation[STANDBY_DROP].blendMode = AnimationBlendMode.Additive;

        _playerAnimation[RUN_SHOOT].layer = 2;
        _playerAnimation[RUN_SHOOT].speed = ANIMATION_CD / CD;
        _playerAnimation[RUN_SHOOT].blendMode = AnimationBlendMode.Additive;

        _playerAnimation[STANDBY_HIT].layer = 1;
        _playerAnimation[STANDBY_HIT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[STANDBY_HIT].speed = 1.5f;

        _playerAnimation[RUN_HIT].layer = 1;
        _playerAnimation[RUN_HIT].blendMode = AnimationBlendMode.Additive;
        _playerAnimation[RUN_HIT].speed = 2.0f;

        _playerAnimation[STANDBY_READY_WEAPON].layer = 2;
        _playerAnimation[STANDBY_READY_WEAPON].blendMode = AnimationBlendMode.Blend;
        _playerAnimation[RUN_READY_WEAPON].layer = 1;
        // RUN_READY_WEAPON is given a start offset of 0.1 seconds.
        _playerAnimation[RUN_READY_WEAPON].time = 0.1f;
        _playerAnimation[RUN_READY_WEAPON].blendMode = AnimationBlendMode.Additive;

        _playerAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
        _playerAnimation[DIE_ANI].layer = 10;
        _playerAnimation[DIE_ANI].blendMode = AnimationBlendMode.Blend;

        // Starts the blink countdown at a random point between 0 and FLAP_EYE_CYCLE.
        _flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
    }

    /// <summary>
    /// Pause returns before any weapon state changes. UpdateShoot runs only while IsStart() returns
    /// false, and UpdateAnimation runs either way. UpdateShoot runs first, so the animation
    /// reflects this frame's trigger state.
    /// </summary>
    public override void Core()
	{
        base.Core();

        if (MonoBasicLevel.levelManager.IsPause()) return;

        if (!MonoBasicLevel.levelManager.IsStart())
        {
            UpdateShoot();
        }
        UpdateAnimation();
    }

    /// <summary>
    /// The weapon uses no ammo, so both getters report 1 and the increase methods below do nothing.
    /// </summary>
    public override int GetAmmoMax()
    {
        return 1;
    }

    public override int GetAmmo()
    {
        return 1;
    }

    public override void IncreaseAmmo(int value)
    {
    }

    public override void IncreaseAmmoByRatio(float ratio)
    {
    }

    /// <summary>
    /// ammoBuff is ignored. The int cast truncates: a base of 20 with atkBuff 0.5 gives 30, and
    /// with 0.55 gives 31.
    /// </summary>
    public override void SetInfiniteBuff(float ammoBuff, float atkBuff)
    {
        ATTACK = (int)(_baseAttack * (1 + atkBuff));
    }


    /// <summary>
    /// Per-frame clip and sound selection driven by _currentState, _isShooting, the hit flags and
    /// _onReadyWeapon. DIE plays only the death clip and face; every other state also runs the
    /// blink, hit and ready-weapon handling.
    /// </summary>
    protected virtual void UpdateAnimation()
	{
        if (_currentState == DIE)
        {
            // The IsPlaying guard starts the death clip and face only once rather than restarting
            // them every frame.
            if (!_playerAnimation.IsPlaying(DIE_ANI))
            {
                _playerAnimation.Stop();
                _playerAnimation.Play(DIE_ANI);

                _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_DIE_FACE_ID);
            }
        }
        else
        {
            if (_currentState == STANDBY)
            {
                if (_isShooting)
                {
                    // The looping shoot clip starts only when neither shoot clip is playing, so it
                    // is not restarted every frame while held. The fire sound starts at the same
                    // moment.
                    if (!_playerAnimation.IsPlaying(STANDBY_SHOOT) && !_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE))
                    {
                        if (_playerAnimation.IsPlaying(RUN_ANI))
                            _playerAnimation.Stop(RUN_ANI);
                        _playerAnimation.Play(STANDBY_SHOOT);
                        _playerAnimation[STANDBY_SHOOT].time = 0.02f;
                        PlaySoundByID(WEAPON_FIRE_SOUND);
                    }
                }
                else
                {
                    if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
                    {
                        // Carries the current playback time in seconds over to STANDBY_SHOOT_ONCE,
                        // so the wind-down continues from the same point of the motion.
                        float normalizedTime = _playerAnimation[STANDBY_SHOOT].time;
                        // Stop() with no argument stops every clip, including the base pose; the
                        // STANDBY_ANI crossfade below restores it.
                        _playerAnimation.Stop();
                        _playerAnimation.Play(STANDBY_SHOOT_ONCE);
                        _playerAnimation[STANDBY_SHOOT_ONCE].time = normalizedTime;

                        // On release, the switch sound plays only on the frame the loop is
                        // replaced; otherwise the idle sound is requested.
                        PlaySoundByID(WEAPON_SWITCH_SOUND);
                    }
                    else
                        PlaySoundByID(WEAPON_IDLE_SOUND);
                }
                // Coming from RUN_ANI, a crossfade blends into standby. Otherwise STANDBY_ANI is
                // queued to start once the other clips complete.
                if (_playerAnimation.IsPlaying(RUN_ANI))
                    _playerAnimation.CrossFade(STANDBY_ANI);
                else
                    _playerAnimation.CrossFadeQueued(STANDBY_ANI, 0, QueueMode.CompleteOthers);

                if (_playerAnimation.IsPlaying(RUN_SHOOT))
                    _playerAnimation.Stop(RUN_SHOOT);

                if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
                {
                    // Manual loop: at 80% of the clip, playback jumps back to 0.03 seconds so only
                    // the repeating part of the shoot motion plays.
                    if (_playerAnimation[STANDBY_SHOOT].normalizedTime >= 0.8f)
                        _playerAnimation[STANDBY_SHOOT].time = 0.03f;
                }
                else if (_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE))
                {
                    // At 85% of the wind-down clip it is swapped for STANDBY_DROP, which starts at
                    // 0.02 seconds.
                    if (_playerAnimation[STANDBY_SHOOT_ONCE].normalizedTime >= 0.85f)
                    {
                        _playerAnimation.Stop(STANDBY_SHOOT_ONCE);
                        _playerAnimation.Play(STANDBY_DROP);
                        _playerAnimation[STANDBY_DROP].time = 0.02f;
                    }
                }
            }
            else if (_currentState == RUN)
            {
                // Entering RUN clears every standby overlay before an instant crossfade (fade 0)
                // to the run clip, so standby shoot poses cannot stay layered over running.
                if (_playerAnimation.IsPlaying(STANDBY_SHOOT))
                    _playerAnimation.Stop(STANDBY_SHOOT);
                if (_playerAnimation.IsPlaying(STANDBY_SHOOT_ONCE))
                    _playerAnimation.Stop(STANDBY_SHOOT_ONCE);
                if (_playerAnimation.IsPlaying(STANDBY_DROP))
                    _playerAnimation.Stop(STANDBY_DROP);
                if (_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
                    _playerAnimation.Stop(STANDBY_READY_WEAPON);
                _playerAnimation.CrossFade(RUN_ANI, 0);
                if (_isShooting)
                {
                    if (!_playerAnimation.IsPlaying(RUN_SHOOT))
                    {
                        // The time is set before Play, so the run shoot clip starts 0.02 seconds
                        // in.
                        _playerAnimation[RUN_SHOOT].time = 0.02f;
                        _playerAnimation.Play(RUN_SHOOT);

                        PlaySoundByID(WEAPON_FIRE_SOUND);
                    }
                }
                else
                {
                    if (_playerAnimation.IsPlaying(RUN_SHOOT))
                        _playerAnimation.Stop(RUN_SHOOT);

                    PlaySoundByID(WEAPON_IDLE_SOUND);
                }

                if (_playerAnimation.IsPlaying(RUN_SHOOT))
                {
                    // Same manual loop as standby: at 85%, RUN_SHOOT jumps back to 0.02 seconds.
                    if (_playerAnimation[RUN_SHOOT].normalizedTime >= 0.85f)
                        _playerAnimation[RUN_SHOOT].time = 0.02f;
                }
            }

            // Blink countdown. When it runs below zero it is re-randomised, and a flap2 or flap1
            // face plays depending on FLAP2_EYE_POSS.
            if (_flapEyeLeftTime >= 0)
                _flapEyeLeftTime -= Time.deltaTime;
            else
            {
                _flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
                if (UnityEngine.Random.value < FLAP2_EYE_POSS)
                    _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP2_FACE_ID);
                else
                    _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_FLAP1_FACE_ID);
            }

            // While under attack the run clip plays at 2.5 speed, otherwise at 1.3. STANDBY_HIT is
            // stopped here once it completes (normalizedTime at least 1); RUN_HIT is not stopped
            // in this method.
            if (_basicPlayer.IsUnderAttacking())
            {
                _playerAnimation[RUN_ANI].speed = 2.5f;
                _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
            }
            else
            {
                _playerAnimation[RUN_ANI].speed = 1.3f;
                if (_playerAnimation.IsPlaying(STANDBY_HIT))
                {
                    if (_playerAnimation[STANDBY_HIT].normalizedTime >= 1.0f)
                        _playerAnimation.Stop(STANDBY_HIT);
                }
            }

            // On the frame a hit lands, the hit clip for the current state plays unless it is
            // already playing, and the hit face is shown.
            if (_basicPlayer.JustOnHit())
            {
                if (_currentState == STANDBY)
                {
                    if (!_playerAnimation.IsPlaying(STANDBY_HIT))
                        _playerAnimation.Play(STANDBY_HIT);
                }
                else if (_currentState == RUN)
                {
                    if (!_playerAnimation.IsPlaying(RUN_HIT))
                        _playerAnimation.Play(RUN_HIT);
                }

                _basicPlayer.GetFaceManager().PlayFace(CharacterFaceData.PLAYER_HIT_FACE_ID);
            }

            // _onReadyWeapon is consumed here. UpdateShoot runs earlier in the same Core call and
            // refuses to start shooting while it is set, so the trigger is blocked for that one
            // frame.
            if (_onReadyWeapon)
            {
                _onReadyWeapon = false;
                if (_currentState == STANDBY)
                {
                    if (!_playerAnimation.IsPlaying(STANDBY_READY_WEAPON))
                        _playerAnimation.Play(STANDBY_READY_WEAPON);
                }
                else if (_currentState == RUN)
                {
                    if (!_playerAnimation.IsPlaying(RUN_READY_WEAPON))
                        _playerAnimation.Play(RUN_READY_WEAPON);
                }
            }
        }
    }

    /// <summary>
    /// Turns trigger input into _isShooting and resolves one hit per CD cycle. The DIE check
    /// returns before input is read, so a dead player cannot start shooting.
    /// </summary>
    private void UpdateShoot()
    {
        if (_currentState == DIE)
            return;

            IController _controller = _basicPlayer.GetController();
            // The weapon's button ID is _weaponControlID + 1. Button down resets the countdown to
            // CD only when not already shooting, so holding the button does not restart the cycle
            // every frame.
            if (_controller.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_DOWN &&
                !_onReadyWeapon)
            {
                _isTriggerDown = true;
                if (!_isShooting)
                {
                    _isShooting = true;
                    _CDTimeLeft = CD;
                }
            }
            // Either button up or leave ends shooting. Checking leave as well stops the weapon
            // when the button is released in that way.
            if (_controller.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_UP ||
                _controller.GetButtonStateByID(_weaponControlID + 1) == GlobalVars.BUTTON_LEAVE)
            {
                _isShooting = false;
                _isTriggerDown = false;
            }

        if (_isShooting)
        {
            // Exact equality holds on the first frame after _CDTimeLeft is assigned CD. For
            // example, with CD 0.3 and frames of 0.1 seconds: hit at 0.3, then 0.2, 0.1, about 0,
            // then it resets to 0.3 and the next frame hits again.
            if (_CDTimeLeft == CD)
            {
                // SHOOT_RAND_ANGLE is an int, so the int overload of Random.Range is used and the
                // maximum is exclusive. For 5, the result is -5 to 4 degrees, converted to
                // radians.
                float dynamicRaduis = UnityEngine.Random.Range(-SHOOT_RAND_ANGLE, SHOOT_RAND_ANGLE) * Mathf.Deg2Rad;
                float dynamicRaduisLogic = dynamicRaduis * LevelConstants.Z_Y_RATIO;
                if (_basicPlayer.IsFaceLeft())
                {
                    // Facing left mirrors the angle about the vertical axis while keeping its
                    // sign. For example, +0.05 becomes π − 0.05 and −0.05 becomes −π + 0.05, so
                    // both point left with the same tilt.
                    if (dynamicRaduis <= 0)
                    {
                        dynamicRaduis = -(float)Math.PI - dynamicRaduis;
                        dynamicRaduisLogic = -(float)Math.PI - dynamicRaduisLogic;
                    }
                    else
                    {
                        dynamicRaduis = (float)Math.PI - dynamicRaduis;
                        dynamicRaduisLogic = (float)Math.PI - dynamicRaduisLogic;
                    }
                }

                // Players are only candidates in PvP with friendly fire on; the other four
                // categories are always queried along the same angle.
                BasicPlayer targetHitPlayer = null;
                if (_basicPlayer.IsPvP() && MonoBasicLevel.levelManager.GetFrindlyFire())
                    targetHitPlayer = NearestEnemyOnShootLine(dynamicRaduis);
                BaseNPC targetHitNPC = NearestNPCOnShootLine(dynamicRaduis);
                BaseContainer targetHitContainer = NearestContainerOnShootLine(dynamicRaduis);
                BaseBarrier targetHitBarrier = NearestBarrierOnShootLine(dynamicRaduis);
                DefendTarget targetHitDefendTarget = NearestDefendTargetOnShootLine(dynamicRaduis);

                // The default aim point is two screen widths away in the facing direction, so
                // without a nearer target the shot reaches past the screen.
                float gunFireOffset = GlobalVars.GetScreenWidth() * 2;
                if (_basicPlayer.IsFaceLeft()) gunFireOffset = -gunFireOffset;
                Vector3 gunFireDir;
                gunFireDir = _playerTransform.position;
                gunFireDir.x += Mathf.Abs(gunFireOffset) * Mathf.Cos(dynamicRaduis);
                gunFireDir.z += Mathf.Abs(gunFireOffset) * Mathf.Sin(dynamicRaduis);
                // y is derived from the world z through Z_Y_RATIO; subtracting the player position
                // then turns the point into a direction vector.
                gunFireDir.y = gunFireDir.z * LevelConstants.Z_Y_RATIO;
                gunFireDir = gunFireDir - _playerTransform.position;

                // The candidates are compared in a fixed order. Each one replaces targetPos if its
                // x is no farther in the facing direction, and later categories win ties. For
                // example, facing right with an NPC at x 8 and a container at x 5, the container
                // wins with index 3.
                int targetHitIndex = 0;
                Vector3 targetPos = _basicPlayer.GetPosition();
                targetPos.x += gunFireOffset;
                if (targetHitPlayer != null)
                {
                    if (
                        (_basicPlayer.IsFaceLeft() && targetHitPlayer.GetPosition().x >= targetPos.x) ||
                        (!_basicPlayer.IsFaceLeft() && targetHitPlayer.GetPosition().x <= targetPos.x))
                    {
                        targetPos = targetHitPlayer.GetPosition();
                        targetHitIndex = 1;
                    }
                }
                if (targetHitNPC != null)
                {
                    if (
                        (_basicPlayer.IsFaceLeft() && targetHitNPC.GetPosition().x >= targetPos.x) ||
                        (!_basicPlayer.IsFaceLeft() && targetHitNPC.GetPosition().x <= targetPos.x))
                    {
                        targetPos = targetHitNPC.GetPosition();
                        targetHitIndex = 2;
                    }
                }
                if (targetHitContainer != null)
                {
                    if (
                        (_basicPlayer.IsFaceLeft() && targetHitContainer.GetPosition().x >= targetPos.x) ||
                        (!_basicPlayer.IsFaceLeft() && targetHitContainer.GetPosition().x <= targetPos.x))
                    {
                        targetPos = targetHitContainer.GetPosition();
                        targetHitIndex = 3;
                    }
                }
                if (targetHitBarrier != null)
                {
                    if (
                        (_basicPlayer.IsFaceLeft() && targetHitBarrier.GetPosition().x >= targetPos.x) ||
                        (!_basicPlayer.IsFaceLeft() && targetHitBarrier.GetPosition().x <= targetPos.x))
                    {
                        targetPos = targetHitBarrier.GetPosition();
                        targetHitIndex = 4;
                    }
                }
                if (targetHitDefendTarget != null)
                {
                    if (
                        (_basicPlayer.IsFaceLeft() && targetHitDefendTarget.GetPosition().x >= targetPos.x) ||
                        (!_basicPlayer.IsFaceLeft() && targetHitDefendTarget.GetPosition().x <= targetPos.x))
                    {
                        targetPos = targetHitDefendTarget.GetPosition();
                        targetHitIndex = 5;
                    }
                }

                // The range check uses only x and z. Anything beyond ATTACK_RADIUS is dropped, and
                // the default far point also ends as index 0 through this check.
                if (Vector2.Distance(new Vector2(_playerTransform.position.x, _playerTransform.position.z), new Vector2(targetPos.x, targetPos.z)) > ATTACK_RADIUS)
                    targetHitIndex = 0;

                float dxTarget = 0;
                switch (targetHitIndex)
                {
                    // Players get no miss roll. A critical hit doubles the damage, which is ATTACK
                    // × NEAR_ATK_RATIO × ATTACK_RATIO.
                    case 1:
                        if (IsCritical(CRITICAL_RATE))
                            targetHitPlayer.BeAttack(ATTACK * _basicPlayer.NEAR_ATK_RATIO * 2 * _basicPlayer.ATTACK_RATIO);
                        else
                            targetHitPlayer.BeAttack(ATTACK * _basicPlayer.NEAR_ATK_RATIO * _basicPlayer.ATTACK_RATIO);
                        break;
                    case 2:
                        // The sign of dxTarget gives the knockback side through dxTarget < 0. A
                        // zero distance is replaced by the facing direction so it still has a
                        // side.
                        dxTarget = targetHitNPC.GetPosition().x - _playerTransform.position.x;
                        if (dxTarget == 0)
                        {
                            if (_basicPlayer.IsFaceLeft())
                                dxTarget = -1;
                            else
                                dxTarget = 1;
                        }
                        // If IsMissing reports a miss, all damage, leech, slow and achievement
                        // effects are skipped for this cycle.
                        if (!IsMissing(dxTarget, MAX_MISS_RATE))
                        {
                            gunFireDir = targetHitNPC.GetPosition() - _playerTransform.position;
                            gunFireOffset = dxTarget;
                            if (IsCritical(CRITICAL_RATE))
                            {
                                targetHitNPC.BeHit(dxTarget < 0, ATTACK * _basicPlayer.NEAR_ATK_RATIO * 2 * _basicPlayer.ATTACK_RATIO, _basicPlayer);
                                // Leech uses the same damage value that was dealt. The slow buff
                                // is rolled separately, with the same chance on critical and
                                // normal hits.
                                _basicPlayer.ActLeech(ATTACK * _basicPlayer.NEAR_ATK_RATIO * 2 * _basicPlayer.ATTACK_RATIO);

                                if (UnityEngine.Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
                                    targetHitNPC.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
                            }
                            else
                            {
                                targetHitNPC.BeHit(dxTarget < 0, ATTACK * _basicPlayer.NEAR_ATK_RATIO * _basicPlayer.ATTACK_RATIO, _basicPlayer);
                                _basicPlayer.ActLeech(ATTACK * _basicPlayer.NEAR_ATK_RATIO * _basicPlayer.ATTACK_RATIO);

                                if (UnityEngine.Random.value < _basicPlayer.SLOW_NPC_DOWN_RATIO)
                                    targetHitNPC.AddSlowBuff(_basicPlayer.SLOW_NPC_DOWN_SPEED_RATIO, _basicPlayer.CNT_RATIO);
                            }
                            // The achievement check runs after every NPC hit that does not miss,
                            // whether or not it was critical.
                            AchivementGeneralLogic.CheckWeaponKillAchievement(_basicPlayer, targetHitNPC, AchivementGeneralLogicData.MELEE_KILL_A);

                        }
                        break;
                    case 3:
                        dxTarget = targetHitContainer.GetPosition().x - _playerTransform.position.x;
                        if (dxTarget == 0)
                        {
                            if (_basicPlayer.IsFaceLeft())
                                dxTarget = -1;
                            else
                                dxTarget = 1;
                        }
                        if (!IsMissing(dxTarget, MAX_MISS_RATE))
                        {
                            gunFireDir = targetHitContainer.GetPosition() - _playerTransform.position;
                            gunFireOffset = dxTarget;
                            if (IsCritical(CRITICAL_RATE))
                                targetHitContainer.BeHit(dxTarget < 0, ATTACK * _basicPlayer.NEAR_ATK_RATIO * 2 * _basicPlayer.ATTACK_RATIO);
                            else
                                targetHitContainer.BeHit(dxTarget < 0, ATTACK * _basicPlayer.NEAR_ATK_RATIO * _basicPlayer.ATTACK_RATIO);
                        }
                        break;
                    // A barrier can win the nearest-target comparison and so shield targets behind
                    // it, but this case applies no damage; it only retargets the direction.
                    case 4:
                        dxTarget = targetHitBarrier.GetPosition().x - _playerTransform.position.x;
                        if (dxTarget == 0)
                        {
                            if (_basicPlayer.IsFaceLeft())
                                dxTarget = -1;
                            else
                                dxTarget = 1;
                        }
                        if (!IsMissing(dxTarget, MAX_MISS_RATE))
                        {
                            gunFireDir = targetHitBarrier.GetPosition() - _playerTransform.position;
                            gunFireOffset = dxTarget;
                        }
                        break;
                    case 5:
                        dxTarget = targetHitDefendTarget.GetPosition().x - _playerTransform.position.x;
                        if (dxTarget == 0)
                        {
                            if (_basicPlayer.IsFaceLeft())
                                dxTarget = -1;
                            else
                                dxTarget = 1;
                        }
                        if (!IsMissing(dxTarget, MAX_MISS_RATE))
                        {
                            gunFireDir = targetHitDefendTarget.GetPosition() - _playerTransform.position;
                            gunFireOffset = dxTarget;
                            if (IsCritical(CRITICAL_RATE))
                                targetHitDefendTarget.BeHit(ATTACK * _basicPlayer.NEAR_ATK_RATIO * 2 * _basicPlayer.ATTACK_RATIO);
                            else
                                targetHitDefendTarget.BeHit(ATTACK * _basicPlayer.NEAR_ATK_RATIO * _basicPlayer.ATTACK_RATIO);
                        }
                        break;
                    default:
                        break;
                }

                // The camera shakes once per resolved cycle, whether or not anything was hit.
                ShowGunFireEffect();
            }

            // Counts down by frame time. At zero or below the countdown is set back to CD, which
            // triggers the equality check on the next frame.
            _CDTimeLeft -= (float)Time.deltaTime;
            if (_CDTimeLeft <= 0)
                _CDTimeLeft = CD;
        }
    }

    /// <summary>
    /// Shakes the main camera with the weapon's fixed time and range.
    /// </summary>
    private void ShowGunFireEffect()
    {
        MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
    }

    /// <summary>
    /// Clears the countdown and the shooting flag so a held trigger does not carry over, then
    /// reapplies the clip layers and speeds.
    /// </summary>
    public override void Reset(Vector3 pos, bool isFaceLeft)
    {
        base.Reset(pos, isFaceLeft);

        _CDTimeLeft = 0;
        _isShooting = false;

		InitAnimation();
    }

    /// <summary>
    /// Calls UpdateAnimation right after base.SetDied so the clips are chosen from the new state at
    /// once. Only the two looping sounds are stopped; the switch sound does not loop.
    /// </summary>
    public override void SetDied()
    {
        base.SetDied();
        UpdateAnimation();
        StopSoundByID(WEAPON_IDLE_SOUND);
        StopSoundByID(WEAPON_FIRE_SOUND);
    }

    /// <summary>
    /// The looping idle and fire sounds are stopped before base.Stop runs.
    /// </summary>
    public override void Stop()
	{
        StopSoundByID(WEAPON_IDLE_SOUND);
        StopSoundByID(WEAPON_FIRE_SOUND);

        base.Stop();
    }

}
