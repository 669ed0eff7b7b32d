/*
 * Moves a reusable droplet through the air and, when it drops below the floor line for its depth,
 * swaps it for a separate floor splat that stays for a fixed time. The constructor clones the
 * floor object and hides it at an invisible depth. When blood is not off and either restricted
 * content or the build 91 branch applies, it also swaps in the restricted texture on both objects.
 * SetActive rolls a random speed and scale, and Core steps the droplet with Time.deltaTime until
 * landing, then counts the splat down. ToBeDestory turns true once that countdown expires.
 */
using UnityEngine;

[System.Serializable]
public class BaseLiquidParticle : BaseParticle {

    protected Transform _secondParticleTransform;
    protected Vector3 _speed;
    protected float _finalScale;

    protected float _leftTime;
    protected bool _secondState;

    public BaseLiquidParticle(Transform particleTransform, int typeID, int runtimeID, Transform secondParticleTransform) : base(particleTransform, typeID, runtimeID) {
        // The floor object is cloned, so each particle owns its own copy, and Destroy removes it.
        _secondParticleTransform = Object.Instantiate(secondParticleTransform) as Transform;
        // The floor splat stays parked at the invisible depth until the droplet lands.
        _secondParticleTransform.position = _secondParticleTransform.position.With(z: GlobalVars.CAMERA_INVISIBLE_Z);

        // Names are matched exactly; any name not listed keeps its own texture.
        if ((SPGeneralLogic.IsRestrictContentOn() && !AudioGeneralLogic.IsBloodOff()) || (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 && !AudioGeneralLogic.IsBloodOff())) {
            //particle
            if (_particleTransform.name == "SingleBlood_01(Clone)") {
                _particleTransform.transform.Find("SingleBlood_01_P").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof(Texture2D)) as Texture2D;
            } else if (_particleTransform.name == "SingleBlood_02(Clone)") {
                _particleTransform.transform.Find("SingleBlood_02_P").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof(Texture2D)) as Texture2D;
            } else if (_particleTransform.name == "MeatBlood_01(Clone)") {
                _particleTransform.transform.Find("MeatBlood_01_P").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof(Texture2D)) as Texture2D;
            } else {

            }

            //floor
            if (_secondParticleTransform.name == "FloorBlood(Clone)") {
                _secondParticleTransform.transform.Find("FloorBlood_01_P").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof(Texture2D)) as Texture2D;
            } else if (_secondParticleTransform.name == "FloorMeatBlood(Clone)") {
                _secondParticleTransform.transform.Find("FloorMeatBlood_01_P").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof(Texture2D)) as Texture2D;
            } else {
            }
        }

        _speed = new Vector3(0, 0, 0);
        _finalScale = 1;

        _leftTime = 0;
        _secondState = false;
    }

    public override void Destroy() {
        // The floor clone is destroyed before the base cleanup runs.
        Object.Destroy(_secondParticleTransform.gameObject);
        _secondParticleTransform = null;

        base.Destroy();
    }

    public override void SetActive(Vector3 activePos, bool attackFaceLeft, int xType, int yType) {
        base.SetActive(activePos);
        // xType and yType index the per-axis speed range tables, and each component is drawn
        // between the range's x and y.
        _speed = new Vector3(Random.Range(ParticleData.X_INIT_SPEED_RANGE[xType].x, ParticleData.X_INIT_SPEED_RANGE[xType].y), Random.Range(ParticleData.Y_INIT_SPEED_RANGE[yType].x, ParticleData.Y_INIT_SPEED_RANGE[yType].y), Random.Range(ParticleData.Z_INIT_SPEED_RANGE.x, ParticleData.Z_INIT_SPEED_RANGE.y));
        // Mirrors the horizontal speed so the spray follows the attack direction.
        if (attackFaceLeft) _speed.x = -_speed.x;

        // X and y get the same random scale and z is left as it is, and the same holds wherever
        // scale is set below.
        float initScale = Random.Range(ParticleData.START_SCALE_RANGE.x, ParticleData.START_SCALE_RANGE.y);
        _particleTransform.localScale = _particleTransform.localScale.With(y: initScale);
        _particleTransform.localScale = _particleTransform.localScale.With(x: initScale);
        _finalScale = Random.Range(ParticleData.FINAL_SCALE_RANGE.x, ParticleData.FINAL_SCALE_RANGE.y);

        _leftTime = 0;
        _secondState = false;
    }

    public override void SetInActive() {
        base.SetInActive();

        // Only the floor splat is hidden here; the droplet is left to the base class.
        _secondParticleTransform.position = _secondParticleTransform.position.With(z: GlobalVars.CAMERA_INVISIBLE_Z);
    }

    public override void Core() {
        if (!IsActive())
            return;

        // In the floor state with time left, the droplet is not moved and the timer just counts
        // down.
        if (_secondState && _leftTime > 0) {
            _leftTime -= Time.deltaTime;
        } else {
            // Landing test: for example, with a ratio of 0.5 and z at 4, the droplet lands once y
            // falls below 2.
            if (_particleTransform.position.y < _particleTransform.position.z * LevelConstants.Z_Y_RATIO) {
                // The splat takes the droplet's landing position and current width.
                _secondParticleTransform.position = _particleTransform.position;
                float scaleValue = _particleTransform.localScale.x;
                _secondParticleTransform.localScale = _secondParticleTransform.localScale.With(y: scaleValue);
                _secondParticleTransform.localScale = _secondParticleTransform.localScale.With(x: scaleValue);

                // The droplet is hidden by depth rather than being deactivated.
                _particleTransform.position = _particleTransform.position.With(z: GlobalVars.CAMERA_INVISIBLE_Z);
                _leftTime = ParticleData.FLOOR_BLOOD_EXIST_TIME;
                _secondState = true;
            } else {
                // Position uses the speed from before this frame's gravity is added.
                _particleTransform.position += _speed * Time.deltaTime;
                _speed.y += ParticleData.GRAVITY * Time.deltaTime;
                Vector3 directionVector = new Vector3(_speed.x, _speed.y, 0);
                // Vector3.Angle is unsigned (0 to 180), so the sign comes from the horizontal
                // direction and tilts the droplet along its path.
                if (_speed.x <= 0) {
                    _particleTransform.localEulerAngles = _particleTransform.localEulerAngles.With(z: -Vector3.Angle(Vector3.up, directionVector));
                } else {
                    _particleTransform.localEulerAngles = _particleTransform.localEulerAngles.With(z: Vector3.Angle(Vector3.up, directionVector));
                }

                // Growth stops at _finalScale and is clamped there; if the start scale is already
                // at or above it, the droplet never shrinks.
                if (_particleTransform.localScale.x < _finalScale) {
                    float increaseScaleValue = _particleTransform.localScale.y + ParticleData.SCALE_INCREASE_SPEED * Time.deltaTime;
                    _particleTransform.localScale = _particleTransform.localScale.With(y: increaseScaleValue);
                    _particleTransform.localScale = _particleTransform.localScale.With(x: increaseScaleValue);

                    if (_particleTransform.localScale.x >= _finalScale) {
                        float toFinalScale = _finalScale;
                        _particleTransform.localScale = _particleTransform.localScale.With(y: toFinalScale);
                        _particleTransform.localScale = _particleTransform.localScale.With(x: toFinalScale);
                    }
                }
            }
        }
    }

    public override bool ToBeDestory() {
        // True only for an active particle whose floor timer has run out.
        return IsActive() && ((_secondState && _leftTime <= 0));
    }
}
