/*
 * Simulates a thrown object that bounces on the depth-dependent ground plane. The constructor
 * rolls a random velocity within the given ranges, mirrors it for left-facing throws, and attaches
 * a shadow and its own explode sound. Each frame UpdateState applies gravity, spin and bounces;
 * after hitGroundTotalCount bounces it calls the subclass's TriggerStopMovementLogic and stops
 * moving. Destory releases the sound, the shadow and the view together.
 */
using UnityEngine;

//dynamic objects that can be thrown
[System.Serializable]
public class BaseThrower : BaseDynamicObject
{
    protected bool _isToBeDestroyed;

    protected AudioSource _explodeSound;

    protected BasicPlayer _playerOwner;

    protected Vector3 _speed;

    protected int _hitGroundCount;

    protected int _rotateAngleSpeed;

    protected int _hitGroundTotalCount;

    protected float _slowRatio;

    protected ShadowParticle _shadow;

    /// <summary>
    /// forceZY is passed as false, so Core never pins the height and the object can fly above the
    /// ground.
    /// </summary>
    public BaseThrower(GameObject dynamicObjView, int dynamicObjType, int runtimeID, Vector3 activePos, bool attackFaceLeft,
        Vector2 xSpeedRange, Vector2 ySpeedRange, Vector2 zSpeedRange, int angleSpeed,  int hitGroundTotalCount,
        BasicPlayer playerOwner, bool randomInitAngle, float slowRatio, float shadowRatio, string explodeSound)
        : base(dynamicObjView, dynamicObjType, (int)activePos.x, (int)activePos.z, runtimeID, false)
    {
        _dynamicObjTransform.position = activePos;
        _isToBeDestroyed = false;
        _playerOwner = playerOwner;

        // Each thrower loads and clones its own sound object, which Destory releases.
        _explodeSound = ((GameObject)MonoBehaviour.Instantiate(UnityEngine.Resources.Load(explodeSound) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
        _explodeSound.loop = false;

        _rotateAngleSpeed = angleSpeed;
        _hitGroundTotalCount = hitGroundTotalCount;

        _speed = new Vector3(Random.Range(xSpeedRange.x, xSpeedRange.y), Random.Range(ySpeedRange.x, ySpeedRange.y), Random.Range(zSpeedRange.x, zSpeedRange.y));
        if (attackFaceLeft)
        {
            _speed.x = -_speed.x;
            //reverse the texture
            Vector3 scale = _dynamicObjTransform.localScale;
            // The x scale becomes the negated y scale to mirror the sprite.
            scale.x = -_dynamicObjTransform.localScale.y;
            _dynamicObjTransform.localScale = scale;
        }

        //init angle
        if (randomInitAngle)
        {
            int randomRotateAngle = Random.Range(0, 360);
            Vector3 angles = _dynamicObjTransform.localEulerAngles;
            angles.z = randomRotateAngle;
            _dynamicObjTransform.localEulerAngles = angles;
        }

        // -1 is a sentinel that selects the default bounce slow ratio.
        if (slowRatio == -1)
            _slowRatio = ParticleData.SOLID_PARTICLE_VELOCITY_SLOW_RATIO;
        else
            _slowRatio = slowRatio;

        //shadow
        _hitGroundCount = 0;
        _shadow = MonoBasicLevel.levelManager.GetParticleManager().ActShadow(_dynamicObjTransform, shadowRatio);
    }

    //implement virtual func
    protected override void UpdateAnimation()
    {
    }

    protected override void UpdateState()
    {
        //sound
        if (MonoBasicLevel.levelManager.IsPause())
        {
            if (_explodeSound.isPlaying)
                _explodeSound.Pause();
        }
        else if(_explodeSound.time != 0f && !AudioGeneralLogic.IsSoundMute())
        {
            _explodeSound.Play();
        }		
				
        // Once the bounce budget is spent the object stays frozen, but the sound handling above
        // still runs.
        if(_hitGroundCount >= _hitGroundTotalCount)//hit ground enough time
            return;

        // The object has dropped below its ground height at this depth.
        if(_dynamicObjTransform.position.y < _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO)
        {

            _hitGroundCount++;
            // Each bounce scales every axis and then flips the vertical speed: a ratio of 0.5
            // turns (4, -6, 0) into (2, 3, 0). Snapping y to the ground puts the object back on
            // the plane before the upward move.
            _speed *= _slowRatio;
            _speed.y = -_speed.y;
            Vector3 position = _dynamicObjTransform.position;
            position.y = _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO;
            _dynamicObjTransform.position = position;
        }
        _dynamicObjTransform.position = _dynamicObjTransform.position + _speed * Time.deltaTime;
        _speed.y += ParticleData.GRAVITY * Time.deltaTime;

        //rotation
        Vector3 angles = _dynamicObjTransform.localEulerAngles;
        // Spin follows horizontal travel: the z angle decreases while the object moves right.
        if(_speed.x > 0)
            angles.z -= _rotateAngleSpeed * Time.deltaTime;
        else
            angles.z += _rotateAngleSpeed * Time.deltaTime;
        _dynamicObjTransform.localEulerAngles = angles;

        if (_hitGroundCount >= _hitGroundTotalCount)
            TriggerStopMovementLogic();
    }

    protected virtual void TriggerStopMovementLogic()
    {
        throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void SetDestroy()
    {
        _isToBeDestroyed = true;
    }

    public override bool IsToBeDestory()
    {
        return _isToBeDestroyed;
    }

    public override void Core()
    {
        base.Core();
    }

    public override void Destory()
    {
        // Destruction of the sound object is delayed by the clip length so a started explosion can
        // finish.
        GameObject.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);
        if (_shadow != null)
        {
            _shadow.SetRecycle();
            _shadow = null;
        }
        base.Destory();
    }

    public virtual void Abandon()
    {
        //nth different from destroy, only in local player simulate
        throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public override void SetDestroyRemote()
    {
        // A remote destroy shows the explosion effect and plays the sound locally before flagging
        // the object.
        MonoBasicLevel.levelManager.GetParticleManager().ActBombExplode(_dynamicObjTransform.position);
        if(!AudioGeneralLogic.IsSoundMute())
            _explodeSound.Play();
        SetDestroy();
    }
}
