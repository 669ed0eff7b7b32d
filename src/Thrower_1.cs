/*
 * Models a thrown object that, once it stops moving, sits on the ground as a target with hit
 * points. It loops a sound and counts down, and it explodes when the countdown runs out or when
 * BeAttack empties its HP. While it is planted, SetNPCAttackTarget can draw nearby NPCs to attack
 * it. TriggerStopMovementLogic must run before UpdateState does its planted work, because it sets
 * _plantReady, the countdown and _loopSound, which UpdateState then reads. Explode, Abandon and
 * SetDestroyRemote each play an effect and a sound and end with SetDestroy; Explode and
 * SetDestroyRemote also stop the loop sound if one exists.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Thrower_1 : BaseThrower, INPCAttackable
{
    private static int DYNAMID_OBJECT_TYPE = DynamicObjectData.THROW_A_TYPE;
    private static float FINAL_ROTATION = -0.5f;
    private static float WAIT_TIME = 0.5f;
    private static string PARTICLE_EFFECT_RESOURCES_PATH = "Effect/PureParticle/SmokeParticle";
    
    protected float CAMERA_SHAKE_TIME = 0.2f;
    protected float CAMERA_SHAKE_RANGE = 3.0f;
    
    private bool _plantReady;
    private float _waitTimeLeft;

    private float _countDownTime;
    private float _countDownTimeTotal;

    private XPer _HP;

    private float _activeRatio;
    private float _activeRadius;

    private GameObject _particleEffect;
    
    protected AudioSource _loopSound;
    
    protected Flasher _hitFlasher;

public Thrower_1(GameObject dynamicObjView, int runtimeID, Vector3 activePos, bool attackFaceLeft, Vector2 xSpeedRange, Vector2 ySpeedRange, Vector2 zSpeedRange, int angleSpeed, int hitGroundTotalCount, BasicPlayer playerOwner, int hpMax, float countDownTime, float activeRatio, int limitedNumber, float activeRangeRadius) : base (dynamicObjView, DYNAMID_OBJECT_TYPE, runtimeID, activePos, attackFaceLeft,
                                                                                                                                              xSpeedRange, ySpeedRange, zSpeedRange, angleSpeed,
                                                                                                                                              hitGroundTotalCount, playerOwner, 
                                                                                                                                              false, -1, Throw_A_Data.SHADOW_RATIO, AudioData.THROW_A_EXPLODE_SOUND_RESOURCE_PATH)
    {
        _plantReady = false;
        _HP = new XPer(hpMax);
        // Scaled by the owner's CNT_RATIO: a countdown of 4 with CNT_RATIO 1.5 gives 6 seconds. It
        // is copied into _countDownTime only at landing.
        _countDownTimeTotal = countDownTime * playerOwner.CNT_RATIO;
        _activeRatio = activeRatio;
		_activeRadius = activeRangeRadius;
        _particleEffect = null;
        
        // Flashes the first Renderer found under the view with the hit colour; BeAttack starts a
        // flash and Core advances it every frame.
        _hitFlasher = new Flasher(_dynamicObjTransform.GetComponentInChildren(typeof(Renderer)) as Renderer, Throw_A_Data.HIT_FLASH_COLOR, 
                             Throw_A_Data.HIT_FLASH_UP_TIME, Throw_A_Data.HIT_FLASH_HOLD_TIME, Throw_A_Data.HIT_FLASH_DOWN_TIME, Flasher.EMISSION);
    }

    /// <summary>
    /// Ends the thrower without its normal blast. The explode sound object is destroyed and
    /// replaced by a non-looping abandon sound, and the container explosion effect plays instead of
    /// the thrower one.
    /// </summary>
    public override void Abandon()
    {
        if (_loopSound != null)
        {
            _loopSound.Stop();
            GameObject.Destroy(_loopSound.gameObject);
        }
        GameObject.Destroy(_explodeSound.gameObject);
        _explodeSound = (GameObject.Instantiate(Resources.Load(AudioData.THROW_ABANDON_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
        _explodeSound.loop = false;

        MonoBasicLevel.levelManager.GetParticleManager().ActContainerExplode(_dynamicObjTransform.position);
        if (!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
        SetDestroy();
    }

    public virtual void Explode()
    {
        // A matched thrower skips the blast, the sound and the destruction entirely.
        if (_isMatched)
            return;
        // In a PvP level only the server sends the explode notice to the other peers, keyed by
        // type id and runtime id.
        if (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer)
            MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyExplodeThrower", RPCMode.Others, _typeID, _runtimeID);
        // The loop sound is created only at landing, so it can still be null here.
        if (_loopSound != null)
        {
            _loopSound.Stop();
            GameObject.Destroy(_loopSound.gameObject);
        }

        MonoBasicLevel.levelManager.GetParticleManager().ActThrow_1_Explode(_dynamicObjTransform.position);
        if (!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
        SetDestroy();
    }

    protected override void TriggerStopMovementLogic()
    {
        // Settles the landed object at a fixed tilt and puts its y on the ground line derived from
        // depth, y = z * Z_Y_RATIO.
        _dynamicObjTransform.localEulerAngles = new Vector3(_dynamicObjTransform.localEulerAngles.x, _dynamicObjTransform.localEulerAngles.y, FINAL_ROTATION);
        _dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x, _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO, _dynamicObjTransform.position.z);

        // From here on UpdateState runs its planted logic, and the countdown restarts from the
        // full scaled total.
        _plantReady = true;
        _waitTimeLeft = WAIT_TIME;

        _countDownTime = _countDownTimeTotal;

        _dynamicObjAnimation.Play("Throw_1_Ani");

        // The loop sound is created even when sound is muted, but it is only started when not
        // muted; when muted its time stays at zero.
        _loopSound = (GameObject.Instantiate(Resources.Load(AudioData.THROW_A_LOOP_SOUND_RESOURCE_PATH) as GameObject) as GameObject).GetComponent(typeof(AudioSource)) as AudioSource;
        _loopSound.loop = true;
        if (!AudioGeneralLogic.IsSoundMute())
             _loopSound.Play();
    }

    public override void Core()
    {
        _hitFlasher.Core();
        
        base.Core();
    }

    protected override void UpdateState()
    {

        base.UpdateState();

        // Nothing below runs until landing has set _plantReady.
        if (_plantReady == true)
        {
            // Pausing the level pauses the loop sound. On resume it restarts only if it had
            // already played (time not zero) and sound is not muted, so a clip that never started
            // stays silent.
            if (MonoBasicLevel.levelManager.IsPause())
            {
                if (_loopSound.isPlaying)
                    _loopSound.Pause();
            }
            else
            {
                if (_loopSound.time != 0 && !AudioGeneralLogic.IsSoundMute() && !_loopSound.isPlaying)
                    _loopSound.Play();
            }
            if (_waitTimeLeft > 0)
            {
                _waitTimeLeft = _waitTimeLeft - Time.deltaTime;
            }

            // Counts down only while the value is positive, so a total of zero disables the timer
            // and leaves HP as the only way to explode. The explosion fires when the subtraction
            // drops below zero, and the return skips the HP checks for that frame.
            if (_countDownTime > 0)
            {
                _countDownTime = _countDownTime - Time.deltaTime;
                if (_countDownTime < 0)
                {
                    Explode();
                    return;
                }
            }

            // Empty HP explodes at once. Below half HP a smoke effect is spawned, and only once,
            // because the spawn is guarded by _particleEffect being null.
            if (_HP.IsEmpty())
                Explode();
            else if (_HP.GetNormalizedValue() < 0.5f && _particleEffect == null)
            {
                _particleEffect = GameObject.Instantiate(Resources.Load(PARTICLE_EFFECT_RESOURCES_PATH) as GameObject) as GameObject;
                _particleEffect.transform.position = _dynamicObjTransform.position;
                // Offsets the smoke 70 up on y and 5 back on z from the thrower, then sets the
                // render queue of its first material.
                _particleEffect.transform.position = new Vector3(_particleEffect.transform.position.x, _particleEffect.transform.position.y + 70, _particleEffect.transform.position.z - 5);
                _particleEffect.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
            }
        }
            
    }

    /// <summary>
    /// Scans all NPCs, skipping inactive ones and those for which IsBorn is true, and measures
    /// distance on the x-z plane only. Each NPC inside _activeRadius is picked with chance
    /// _activeRatio, rolled independently on each call: with a ratio of 0.25, four NPCs in range
    /// give one pick on average. The NPCs are given the passed target, which need not be this
    /// object.
    /// </summary>
    public virtual void SetNPCAttackTarget(INPCAttackable thrower1)
    {
        List<BaseNPC> actNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
        
        for (int i = 0; i < actNPCs.Count; i++)
        {
            if (!(actNPCs[i].IsActive()) || actNPCs[i].IsBorn())
                continue;
            Vector3 targetPos = actNPCs[i].GetPosition();
            
            float deltaX = targetPos.x - _dynamicObjTransform.position.x;
            float deltaZ = targetPos.z - _dynamicObjTransform.position.z;

            float dist = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);

            if (dist < _activeRadius && Random.value < _activeRatio)
                actNPCs[i].SetAttackThrower1(thrower1);
        }

    }

    public virtual void AddAttackNPC(BaseNPC aNPC)
    {
    }

    public virtual void RemoveAttackNPC(BaseNPC aNPC)
    {
    }

	public virtual void BeAttack(float attackValue)
	{
        // Hits on an already empty HP are ignored, so no further flash or decrease happens at
        // zero.
        if (_HP.IsEmpty())
            return;
		
        _HP.DecreaseValueSafe(attackValue);
        _hitFlasher.ActFlash(Throw_A_Data.HIT_FLASH_TIMES);
	}

    public virtual void BeAttackWithRetreat(float attackValue, int retreatDistance, float retreatRadian)
    {
    }
    
    public virtual int GetAttackCollisionRadius()
    {
        // The cast to int drops any fraction of the collision radius.
        return (int) Throw_A_Data.COLLISION_RADIUS;
    }
    
    public override void Destory()
    {
        // Removes the smoke effect, if one was spawned, before the base cleanup.
        if (_particleEffect != null)
            GameObject.Destroy(_particleEffect);
        base.Destory();
    }
    
    /// <summary>
    /// Repeats the local explosion's loop-sound stop, effect and sound, but sends no notice to
    /// other peers.
    /// </summary>
    public override void SetDestroyRemote()
    {
        if (_loopSound != null)
        {
            _loopSound.Stop();
            GameObject.Destroy(_loopSound.gameObject);
        }
        MonoBasicLevel.levelManager.GetParticleManager().ActThrow_1_Explode(_dynamicObjTransform.position);
        if (!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
        SetDestroy();
    }
    
    public override void SetDestroy()
    {
        base.SetDestroy();
        // On a PvP client, NPCs still aiming at this thrower drop their attack and turn to the
        // nearest player, so none of them keeps a destroyed target.
        if (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isClient)
            CancelNPCAttackingRemote();
    }
    
    private void CancelNPCAttackingRemote()
    {
        List<BaseNPC> actNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
        for (int i = 0; i < actNPCs.Count; i++)
            if (actNPCs[i].GetAttackTarget() == this)
            {
                actNPCs[i].CancelAttackRemote();
                actNPCs[i].TargetNearestPlayer();
            }
    }

    public virtual bool IsAvaiable()
    {
        // Available until the thrower is marked for destruction.
        return !IsToBeDestory();
    }
}
