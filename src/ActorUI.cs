/*
 * Drives the visual and sound effects for a player's halt state and passive skills. Most classes
 * instantiate an effect prefab from Resources and a separate AudioSource prefab. They show the
 * effect by restoring its scale and playing its animation and Flasher fades, and hide it by
 * scaling it to zero instead of destroying it. Callers create the object, call Act to trigger it
 * and call Core once per frame to advance flashes, follow the player and pause or resume sound
 * with the level; Destory removes the instantiated objects. The two fury classes instead read the
 * level scorer's kill count each frame and stack speed and attack bonuses on a player until a
 * timer runs out.
 */
using System;
using UnityEngine;

/// <summary>
/// Halt effect kept 1 unit toward -z from the player, with two flashed parts whose flash lasts as
/// long as the NPC halt freeze.
/// </summary>
[Serializable]
public class HaltParticle
{
    public static Color HALT_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public static Color HALT_FLASH_ORIGIN_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    /// <summary>
    /// Has no initializer, so it starts at 0 and the halt flashes have no rise phase unless it is
    /// assigned.
    /// </summary>
    public static float HALT_FLASH_UP_TIME;
    /// <summary>
    /// Subtracted from NPCData.HALT_FREEZE_TIME to get the hold time, so with a zero up time hold
    /// plus down equals the freeze time; e.g. a 2 s freeze gives 1.48 s hold and 0.52 s fall.
    /// </summary>
    public static float HALT_FLASH_DOWN_TIME = 0.52f;
    public static int HALT_FLASH_TIMES = 1;

    private Transform _playerTransform;
    private Transform _haltTransform;
    private Animation _haltAnimation;
    private float _haltScale = 0.8f;
    protected Flasher _fade1Flasher = null;
    protected Flasher _fade2Flasher = null;
    private string _animationName = "HaltEffectAni";
    private bool _isAct;
    protected AudioSource _haltSound;

    public HaltParticle(Transform playerTransform)
    {
        _playerTransform = playerTransform;

        _haltTransform = (UnityEngine.Object.Instantiate(Resources.Load("Effect/Particle/HaltEffect")) as GameObject).transform;
        _haltAnimation = _haltTransform.animation;

        _haltTransform.position = _playerTransform.position + new Vector3(0, 0, -1);

        // The prefab needs children named P001 and P002 with renderers; each gets its own Flasher
        // with the same timing.
        _fade1Flasher = new Flasher(_haltTransform.Find("P001").GetComponentInChildren(typeof(Renderer)) as Renderer, HALT_FLASH_COLOR, HALT_FLASH_UP_TIME, NPCData.HALT_FREEZE_TIME - HALT_FLASH_DOWN_TIME, HALT_FLASH_DOWN_TIME, Flasher.MAINCOLOR, HALT_FLASH_ORIGIN_COLOR);
        _fade2Flasher = new Flasher(_haltTransform.Find("P002").GetComponentInChildren(typeof(Renderer)) as Renderer, HALT_FLASH_COLOR, HALT_FLASH_UP_TIME, NPCData.HALT_FREEZE_TIME - HALT_FLASH_DOWN_TIME, HALT_FLASH_DOWN_TIME, Flasher.MAINCOLOR, HALT_FLASH_ORIGIN_COLOR);
        (_haltTransform.Find("P002").GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

        // The sound lives in its own instantiated object, so Destory removes it separately; loop
        // is off so each Act plays it once.
        _haltSound = (((UnityEngine.Object.Instantiate(Resources.Load(AudioData.HALT_EFFECT_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource));
        _haltSound.loop = false;
        _isAct = false;
    }

    public virtual void Act()
    {
        // Restoring the scale makes the effect visible again; Stop zeroes it, so one object is
        // reused across many Act and Stop cycles.
        _haltTransform.localScale = Vector3.one * _haltScale;
        _haltAnimation.Play(_animationName);
        _fade1Flasher.ActFlash(HALT_FLASH_TIMES);
        _fade2Flasher.ActFlash(HALT_FLASH_TIMES);

        if (!AudioGeneralLogic.IsSoundMute())
        {
            // Rewinding to 0 restarts the clip even if the sound from an earlier Act is still
            // playing.
            _haltSound.time = 0;
            _haltSound.Play();
        }

        _isAct = true;
    }

    public virtual void Stop()
    {
        // Undoes Act's visuals only: flashers reset, animation stopped, scale zeroed; the sound is
        // left playing.
        _fade1Flasher.Reset();
        _fade2Flasher.Reset();
        _haltAnimation.Stop();
        _haltTransform.localScale = Vector3.zero;
        _isAct = false;
    }

    public virtual void Core()
    {
        // While the level is paused the sound is paused; once unpaused, a source that is not
        // playing but has a nonzero position is treated as paused mid-clip and resumed, unless
        // sound is muted.
        if (MonoBasicLevel.levelManager.IsPause())
        {
            if (_haltSound.isPlaying)
            {
                _haltSound.Pause();
            }
        }
        else
        {
            if (_haltSound.time != 0 && !AudioGeneralLogic.IsSoundMute() && !_haltSound.isPlaying)
            {
                _haltSound.Play();
            }
        }

        // Only the first flasher is checked because Act starts both and Stop resets both together,
        // so they are advanced as a pair.
        if (_fade1Flasher.IsActing())
        {
            _fade1Flasher.Core();
            _fade2Flasher.Core();
        }

        if (_haltTransform != null)
        {
            // Reapplies the same -1 z offset the constructor used, so the effect tracks the player
            // every frame.
            _haltTransform.position = _playerTransform.position + new Vector3(0, 0, -1);
        }
    }

    public virtual void Destory()
    {
        // Unlike the skill classes below, the sound object here is destroyed at once instead of
        // after its clip length.
        UnityEngine.Object.Destroy(_haltTransform.gameObject);
        UnityEngine.Object.Destroy(_haltSound.gameObject);
    }
}

/// <summary>
/// Kill-streak buff: each new kill refreshes a timer and, up to FURY_MAX_LEVEL, adds one speed step
/// and one attack step to the player; when the timer runs out every added step is removed.
/// </summary>
[Serializable]
public class FuryPossiveSkill
{
    public static Color FURY_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    public static float FURY_FLASH_UP_TIME = 0.18f;
    public static float FURY_FLASH_HOLD_TIME = 0.04f;
    public static float FURY_FLASH_DOWN_TIME = 0.18f;
    public static int FURY_FLASH_TIMES = 3;
    /// <summary>
    /// Seconds before expiry at which the fade-out flash begins.
    /// </summary>
    private static float FADE_OUT_TIME = 1.0f;

    /// <summary>
    /// Number of steps currently added to the player's ratios; the expiry loop subtracts exactly
    /// this many.
    /// </summary>
    private int _currentLevel;
    private float _speedStepRatio; //加速倍率
    private float _attackStepRatio; //攻击倍率

    /// <summary>
    /// Degrees added to the effect's z rotation on each Core call while the timer runs, so the spin
    /// speed depends on frame rate.
    /// </summary>
    private static int ANGLE_SPEED = 2;

    private float _timeLeft; //剩余时间
    /// <summary>
    /// Core calls KillOne once for each kill between this count and the scorer's current count.
    /// </summary>
    private int _lastKilledNum; //记录上次杀死敌人数目

    //新狂怒特效
    private Transform _furyTransform;
    private Animation _furyAnimation;
    private float _furyScale = 0.5f;
    protected Flasher _fadeFlasher;
    /// <summary>
    /// Indexed by the level after its increment, so level 1 plays Ani1 and level 5 plays Ani5; a
    /// FURY_MAX_LEVEL above 5 would index past the end of this array.
    /// </summary>
    private string[] _animationList = new string[] { "MainAni", "Ani1", "Ani2", "Ani3", "Ani4", "Ani5" };

    private int _angleZ;

    private BasicPlayer _player;

    public FuryPossiveSkill(float spdRatio, float atkRatio, BasicPlayer player)
    {
        _currentLevel = 0;
        _speedStepRatio = spdRatio;
        _attackStepRatio = atkRatio;
        _timeLeft = 0;
        _lastKilledNum = 0;
        _angleZ = 0;
        _player = player;
    }

    private void KillOne()
    {
        // Every kill refreshes the full duration, even at max level when no further step is added.
        _timeLeft = PossiveGeneralLogicData.FURY_EVERLAST_TIME;

        // The effect is created on the first kill and then reused; expiry only hides it.
        if (_furyTransform == null)
        {
            _furyTransform = (UnityEngine.Object.Instantiate(Resources.Load("Effect/Particle/FurySkillEffect")) as GameObject).transform;
            _furyAnimation = _furyTransform.animation;
            _furyTransform.position = _player.GetPosition();
            _fadeFlasher = new Flasher(_furyTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, FURY_FLASH_COLOR, FURY_FLASH_UP_TIME, FURY_FLASH_HOLD_TIME, FURY_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
        }

        if (_currentLevel < PossiveGeneralLogicData.FURY_MAX_LEVEL)
        {
            _currentLevel++;
            _player.SPD_RATIO = _player.SPD_RATIO + _speedStepRatio;
            _player.ATTACK_RATIO = _player.ATTACK_RATIO + _attackStepRatio;
            // Restores the scale in case expiry had hidden it, and resets the fade so a fade-out
            // already in progress is dropped.
            _furyTransform.localScale = Vector3.one * _furyScale;
            _furyAnimation.Play(_animationList[_currentLevel]);
            _fadeFlasher.Reset();
        }
    }

    public virtual void Core()
    {
        // A local player counts local NPC kills and any other player counts remote kills; the loop
        // runs KillOne once per missed kill, so several kills in one frame each add a step.
        if (_player.IsLocal())
        {
            while (_lastKilledNum != MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled())
            {
                KillOne();
                _lastKilledNum++;
            }
        }
        else
        {
            while (_lastKilledNum != MonoBasicLevel.levelManager.GetLevelScorer().GetRemoteNPCKilled())
            {
                KillOne();
                _lastKilledNum++;
            }
        }

        if (_furyTransform != null)
        {
            _furyTransform.position = _player.GetPosition();
        }

        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;

            // Starts the fade once when 1 s remains; the IsActing check keeps it from restarting
            // every frame. E.g. with a 5 s duration the flash begins after 4 s without a kill.
            if (_timeLeft <= FADE_OUT_TIME && !_fadeFlasher.IsActing())
            {
                _fadeFlasher.ActFlash(FURY_FLASH_TIMES);
            }

            _fadeFlasher.Core();

            _angleZ += ANGLE_SPEED;
            Vector3 eulerAngles = _furyTransform.localEulerAngles;
            eulerAngles.z = _angleZ;
            _furyTransform.localEulerAngles = eulerAngles;

            // Undoes exactly the steps added: at level 3, three speed steps and three attack steps
            // are subtracted and the level returns to 0.
            if (_timeLeft <= 0)
            {
                while (_currentLevel > 0)
                {
                    _currentLevel--;
                    _player.SPD_RATIO = _player.SPD_RATIO - _speedStepRatio;
                    _player.ATTACK_RATIO = _player.ATTACK_RATIO - _attackStepRatio;
                }

                // Hidden by zero scale with its rotation reset; the object stays for the next
                // streak.
                _furyTransform.localScale = Vector3.zero;
                _fadeFlasher.Reset();
                _angleZ = 0;
            }
        }
    }
}

/// <summary>
/// Particle-based fury buff that applies to the level manager's player and sets particle damping,
/// size and emission from per-level tables.
/// </summary>
[Serializable]
public class FuryPossiveSkill_Old
{
    /// <summary>
    /// All five tables are indexed by the current level from 0 to 5; row 0 has zero size and
    /// emission, so returning to level 0 stops the particles.
    /// </summary>
    private static int[] DAMPING_ARRAY = new int[] { 0, 1, 2, 4, 7, 10 };
    private static int[] MIN_SIZE_ARRAY = new int[] { 0, 5, 8, 11, 15, 20 };
    private static int[] MAX_SIZE_ARRAY = new int[] { 0, 10, 13, 16, 20, 25 };
    private static int[] MIN_EMISSION_ARRAY = new int[] { 0, 7, 13, 20, 30, 40 };
    private static int[] MAX_EMISSION_ARRAY = new int[] { 0, 15, 25, 35, 45, 55 };

    private int _currentLevel;
    private float _speedStepRatio; //加速倍率
    private float _attackStepRatio; //攻击倍率

    private float _timeLeft; //剩余时间
    private int _lastKilledNum; //记录上次杀死敌人数目

    private GameObject _furyParticle;
    private ParticleEmitter _furyParticleEmitter;
    private ParticleAnimator _furyParticleAnimator;

    /// <summary>
    /// Zeroes the level, timer and kill count and stores the per-step ratios.
    /// </summary>
    public virtual void FuryPossiveSkill(float spdRatio, float atkRatio)
    {
        _currentLevel = 0;
        _speedStepRatio = spdRatio;
        _attackStepRatio = atkRatio;
        _timeLeft = 0;
        _lastKilledNum = 0;
    }

    private void KillOne()
    {
        // Buffs whichever player the level manager returns at this moment, not a stored reference.
        BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
        _timeLeft = PossiveGeneralLogicData.FURY_EVERLAST_TIME;

        if (_currentLevel < PossiveGeneralLogicData.FURY_MAX_LEVEL)
        {
            _currentLevel++;
            player.SPD_RATIO = player.SPD_RATIO + _speedStepRatio;
            player.ATTACK_RATIO = player.ATTACK_RATIO + _attackStepRatio;
        }

        if (_furyParticle == null)
        {
            _furyParticle = UnityEngine.Object.Instantiate(Resources.Load("Effect/PureParticle/Fury2PlayerParticle") as GameObject) as GameObject;
            _furyParticleEmitter = _furyParticle.particleEmitter;
            _furyParticleAnimator = _furyParticle.GetComponent(typeof(ParticleAnimator)) as ParticleAnimator;
            // Emission starts at zero; the table row applied at the end of KillOne sets the real
            // amounts.
            _furyParticleEmitter.minEmission = _furyParticleEmitter.maxEmission = 0;

            _furyParticle.transform.position = player.GetPosition();
            // Moved 50 units toward -z from the player, then parented to the player's transform,
            // so it follows without per-frame repositioning.
            float z = _furyParticle.transform.position.z - 50;
            _furyParticle.transform.position = new Vector3(_furyParticle.transform.position.x, _furyParticle.transform.position.y, z);
            _furyParticle.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;

            _furyParticle.transform.parent = player.GetTransform();
        }

        // Applies the row for the current level; at max level the same row is reapplied. E.g.
        // level 2 gives damping 2, size 8 to 13 and emission 13 to 25.
        _furyParticleAnimator.damping = DAMPING_ARRAY[_currentLevel];
        _furyParticleEmitter.minSize = MIN_SIZE_ARRAY[_currentLevel];
        _furyParticleEmitter.maxSize = MAX_SIZE_ARRAY[_currentLevel];
        _furyParticleEmitter.minEmission = MIN_EMISSION_ARRAY[_currentLevel];
        _furyParticleEmitter.maxEmission = MAX_EMISSION_ARRAY[_currentLevel];
    }

    public virtual void Core()
    {
        // A frame with several new kills calls KillOne once and jumps the counter straight to the
        // current count, so only one step is added for them.
        if (_lastKilledNum != MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled())
        {
            KillOne();
            _lastKilledNum = MonoBasicLevel.levelManager.GetLevelScorer().GetLocalNPCKilled();
        }

        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;

            if (_timeLeft <= 0)
            {
                BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
                while (_currentLevel > 0)
                {
                    _currentLevel--;
                    player.SPD_RATIO = player.SPD_RATIO - _speedStepRatio;
                    player.ATTACK_RATIO = player.ATTACK_RATIO - _attackStepRatio;
                }

                if (_furyParticle != null)
                {
                    // Applies row 0, which zeroes size and emission so the particle object stays
                    // attached but emits nothing.
                    _furyParticleAnimator.damping = DAMPING_ARRAY[_currentLevel];
                    _furyParticleEmitter.minSize = MIN_SIZE_ARRAY[_currentLevel];
                    _furyParticleEmitter.maxSize = MAX_SIZE_ARRAY[_currentLevel];
                    _furyParticleEmitter.minEmission = MIN_EMISSION_ARRAY[_currentLevel];
                    _furyParticleEmitter.maxEmission = MAX_EMISSION_ARRAY[_currentLevel];
                }
            }
        }
    }
}


/// <summary>
/// Grade-tinted effect that plays once per Act, flashes three times, hides itself when its
/// animation ends and follows the player.
/// </summary>
[Serializable]
public class MTPossiveSkill
{
    public static Color MT_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public static Color MT_FLASH_ORIGIN_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    public static float MT_FLASH_UP_TIME;
    public static float MT_FLASH_HOLD_TIME = 1.5f;
    public static float MT_FLASH_DOWN_TIME = 0.52f;
    public static int MT_FLASH_TIMES = 3;

    private Transform _playerTransform;
    private Transform _MTTransform;
    private Animation _MTAnimation;
    private float _MTScale = 0.8f;
    protected Flasher _fadeFlasher;
    private string _animationName = "MTEffectAni";
    protected AudioSource _MTSound;
    private bool _isAct;

    public MTPossiveSkill(Transform playerTransform, int grade)
    {
        _playerTransform = playerTransform;

        _MTTransform = (UnityEngine.Object.Instantiate(Resources.Load("Effect/Particle/MTEffect")) as GameObject).transform;
        _MTAnimation = _MTTransform.animation;

        _MTTransform.position = _playerTransform.position;
        float z = _MTTransform.position.z - 1;
        _MTTransform.position = new Vector3(_MTTransform.position.x, _MTTransform.position.y, z);
        // RGB is grade + 1, so grade 0 gives (1,1,1) and grade 2 gives (3,3,3), values above the
        // usual 0 to 1 color range.
        Color tempColor = new Color(grade + 1, grade + 1, grade + 1, 1f);
        _fadeFlasher = new Flasher(_MTTransform.Find("P003").GetComponentInChildren(typeof(Renderer)) as Renderer, tempColor, MT_FLASH_UP_TIME, MT_FLASH_HOLD_TIME, MT_FLASH_DOWN_TIME, Flasher.MAINCOLOR, MT_FLASH_ORIGIN_COLOR);
        (_MTTransform.Find("P003").GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

        _MTSound = (((UnityEngine.Object.Instantiate(Resources.Load(AudioData.MT_EFFECT_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource));
        _MTSound.loop = false;
        _isAct = false;
    }

    public virtual void Act()
    {
        _MTTransform.localScale = Vector3.one * _MTScale;
        _MTAnimation.Play(_animationName);
        // Resetting before ActFlash makes a repeated Act restart the three flashes from the
        // beginning.
        _fadeFlasher.Reset();
        _fadeFlasher.ActFlash(MT_FLASH_TIMES);

        if (!AudioGeneralLogic.IsSoundMute())
        {
            _MTSound.time = 0;
            _MTSound.Play();
        }
        _isAct = true;
    }

    public virtual void Core()
    {
        if (MonoBasicLevel.levelManager.IsPause())
        {
            if (_MTSound.isPlaying)
            {
                _MTSound.Pause();
            }
        }
        else
        {
            if (_MTSound.time != 0 && !AudioGeneralLogic.IsSoundMute() && !_MTSound.isPlaying)
            {
                _MTSound.Play();
            }
        }

        // Hides the effect once its animation has finished; the scale check avoids rewriting zero
        // every frame.
        if (!_MTAnimation.IsPlaying(_animationName) && _MTTransform.localScale != Vector3.zero)
        {
            _MTTransform.localScale = Vector3.zero;
        }

        if (_fadeFlasher.IsActing())
        {
            _fadeFlasher.Core();
        }

        if (_MTTransform != null)
        {
            // Follows the player's exact position, so the -1 z shift from the constructor lasts
            // only until the first Core.
            _MTTransform.position = _playerTransform.position;
        }
    }

    public virtual void Destory()
    {
        // The sound object is destroyed after one clip length so a sound already playing can
        // finish; the effect is removed at once.
        UnityEngine.Object.Destroy(_MTSound.gameObject, _MTSound.clip.length);
        UnityEngine.Object.Destroy(_MTTransform.gameObject);
    }

    /// <summary>
    /// Becomes true on the first Act; nothing in this class sets it back to false.
    /// </summary>
    public virtual bool IsAct()
    {
        return _isAct;
    }
}

[Serializable]
public class RevivePossiveSkill
{
    public static Color REVIVE_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public static Color REVIVE_FLASH_ORIGIN_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    public static float REVIVE_FLASH_UP_TIME = 0.2f;
    public static float REVIVE_FLASH_HOLD_TIME = 0.5f;
    public static float REVIVE_FLASH_DOWN_TIME = 0.35f;
    public static int REVIVE_FLASH_TIMES = 3;

    private Transform _playerTransform;
    private Transform _reviveTransform;
    private Animation _reviveAnimation;
    private float _reviveScale = 0.7f;
    protected Flasher _fadeFlasher;
    private string _animationName = "RebornSkillAni";
    /// <summary>
    /// Set by Act, cleared by Reset and returned by IsActing; it records whether Act ran since the
    /// last Reset, not whether the animation is still playing.
    /// </summary>
    private bool _acted;
    protected AudioSource _reviveSound;

    public RevivePossiveSkill(Transform playerTransform)
    {
        _playerTransform = playerTransform;

        _reviveTransform = (UnityEngine.Object.Instantiate(Resources.Load("Effect/Particle/RebornSkillEffect")) as GameObject).transform;
        _reviveAnimation = _reviveTransform.animation;

        // Ends up 200 units above and 10 toward -z from the player, then is parented to the
        // player's transform, so it moves with the player without Core repositioning it.
        _reviveTransform.position = _playerTransform.position;
        float z = _reviveTransform.position.z - 10;
        _reviveTransform.position = new Vector3(_reviveTransform.position.x, _reviveTransform.position.y, z);
        float y = _reviveTransform.position.y + 200;
        _reviveTransform.position = new Vector3(_reviveTransform.position.x, y, _reviveTransform.position.z);

        _reviveTransform.parent = _playerTransform;

        _fadeFlasher = new Flasher(_reviveTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, REVIVE_FLASH_COLOR, REVIVE_FLASH_UP_TIME, REVIVE_FLASH_HOLD_TIME, REVIVE_FLASH_DOWN_TIME, Flasher.MAINCOLOR, REVIVE_FLASH_ORIGIN_COLOR);
        _acted = false;

        _reviveSound = (((UnityEngine.Object.Instantiate(Resources.Load(AudioData.REVIVE_EFFECT_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource));
        _reviveSound.loop = false;
    }

    public virtual void Act()
    {
        _reviveTransform.localScale = Vector3.one * _reviveScale;
        _reviveAnimation.Play(_animationName);
        _fadeFlasher.Reset();
        _fadeFlasher.ActFlash(REVIVE_FLASH_TIMES);

        if (!AudioGeneralLogic.IsSoundMute())
        {
            _reviveSound.time = 0;
            _reviveSound.Play();
        }

        _acted = true;
    }

    public virtual void Reset()
    {
        _acted = false;
    }

    public virtual bool IsActing()
    {
        return _acted;
    }

    public virtual void Core()
    {
        if (MonoBasicLevel.levelManager.IsPause())
        {
            if (_reviveSound.isPlaying)
            {
                _reviveSound.Pause();
            }
        }
        else
        {
            // Resuming also requires _acted to be false, so a paused sound is resumed only after
            // Reset has been called.
            if (_reviveSound.time != 0 && !AudioGeneralLogic.IsSoundMute() && !_reviveSound.isPlaying && !_acted)
            {
                _reviveSound.Play();
            }
        }

        if (!_reviveAnimation.IsPlaying(_animationName) && _reviveTransform.localScale != Vector3.zero)
        {
            _reviveTransform.localScale = Vector3.zero;
        }

        if (_fadeFlasher.IsActing())
        {
            _fadeFlasher.Core();
        }
    }

    public virtual void Destory()
    {
        UnityEngine.Object.Destroy(_reviveSound.gameObject, _reviveSound.clip.length);
        UnityEngine.Object.Destroy(_reviveTransform.gameObject);
    }
}

// new unTouchPossiveSkill 
[Serializable]
public class UnTouchPossiveSkill
{
    public static Color UNTOUCH_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public static Color UNTOUCH_FLASH_ORIGIN_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    /// <summary>
    /// Has no initializer, so it starts at 0 and the flash has no rise phase unless it is assigned.
    /// </summary>
    public static float UNTOUCH_FLASH_UP_TIME;
    public static float UNTOUCH_FLASH_HOLD_TIME = 0.5f;
    public static float UNTOUCH_FLASH_DOWN_TIME = 0.55f;
    public static int UNTOUCH_FLASH_TIMES = 3;

    private Transform _playerTransform;
    private Transform _unTouchTransform;
    private Animation _unTouchAnimation;
    private float _unTouchScale = 0.5f;
    protected Flasher _fadeFlasher;
    private string _animationName = "UnTouchAni";
    protected AudioSource _untouchSound;

    public UnTouchPossiveSkill(Transform playerTransform)
    {
        _playerTransform = playerTransform;
        _unTouchTransform = (UnityEngine.Object.Instantiate(Resources.Load("Effect/Particle/UnTouchEffectSkill")) as GameObject).transform;
        _unTouchAnimation = _unTouchTransform.animation;
        _unTouchTransform.position = _playerTransform.position;
        float z = _unTouchTransform.position.z - 10;
        _unTouchTransform.position = new Vector3(_unTouchTransform.position.x, _unTouchTransform.position.y, z);
        // Parenting after the -10 z shift keeps that offset as the player moves, which is why Core
        // never repositions this effect.
        _unTouchTransform.parent = _playerTransform;
        _fadeFlasher = new Flasher(_unTouchTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, UNTOUCH_FLASH_COLOR, UNTOUCH_FLASH_UP_TIME, UNTOUCH_FLASH_HOLD_TIME, UNTOUCH_FLASH_DOWN_TIME, Flasher.MAINCOLOR, UNTOUCH_FLASH_ORIGIN_COLOR);

        _untouchSound = (((UnityEngine.Object.Instantiate(Resources.Load(AudioData.UNTOUCH_EFFECT_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource));
        _untouchSound.loop = false;
    }

    public virtual void Act()
    {
        _unTouchTransform.localScale = Vector3.one * _unTouchScale;
        _unTouchAnimation.Play(_animationName);
        _fadeFlasher.Reset();
        _fadeFlasher.ActFlash(UNTOUCH_FLASH_TIMES);

        if (!AudioGeneralLogic.IsSoundMute())
        {
            _untouchSound.time = 0;
            _untouchSound.Play();
        }
    }

    public virtual void Core()
    {
        if (MonoBasicLevel.levelManager.IsPause())
        {
            if (_untouchSound.isPlaying)
            {
                _untouchSound.Pause();
            }
        }
        else
        {
            if (_untouchSound.time != 0 && !AudioGeneralLogic.IsSoundMute() && !_untouchSound.isPlaying)
            {
                _untouchSound.Play();
            }
        }

        if (!_unTouchAnimation.IsPlaying(_animationName) && _unTouchTransform.localScale != Vector3.zero)
        {
            _unTouchTransform.localScale = Vector3.zero;
        }

        if (_fadeFlasher.IsActing())
        {
            _fadeFlasher.Core();
        }
    }

    public virtual void Destory()
    {
        UnityEngine.Object.Destroy(_untouchSound.gameObject, _untouchSound.clip.length);
        UnityEngine.Object.Destroy(_unTouchTransform.gameObject);
    }
}
