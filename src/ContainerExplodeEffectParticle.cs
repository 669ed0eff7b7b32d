/*
 * Explosion particle on the pre-animated base with one Flasher on the first Renderer under the
 * object. The clip plays at 1.6 times its speed. Once the countdown reaches FADE_OUT_TIME, the
 * flasher is started whenever it is idle and advanced on each active Core frame. SetInActive
 * repeats the base park-and-rewind and also resets the flasher.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ContainerExplodeEffectParticle : BasePreAnimatedParticle {
    public ContainerExplodeEffectParticle(Transform particleTransform,int typeID,int runtimeID)
        : base (particleTransform,typeID,runtimeID) {
		// A uniform 0.65 is applied after the base constructor captured the x scale.
		// _originalLocalScale therefore keeps the earlier value, and SetActive later writes plus
		// or minus that value into x.
		particleTransform.localScale = Vector3.one * 0.65f;
        // Playback speed 1.6 makes the clip run faster than its authored length.
        this._particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[this.GetTypeID()]].speed = ANI_SPEED;
        this._aniLeftTime/=ANI_SPEED;
        _fadeFlasher = new Flasher((Renderer)this._particleTransform.GetComponentInChildren(typeof(Renderer)),
                                   ParticleData.CONTAINER_EXPLODE_FLASH_COLOR,
                                   ParticleData.CONTAINER_EXPLODE_FLASH_UP_TIME,
                                   ParticleData.CONTAINER_EXPLODE_FLASH_HOLD_TIME,
                                   ParticleData.CONTAINER_EXPLODE_FLASH_DOWN_TIME,
                                   Flasher.MAINCOLOR);                               
    }
    [System.NonSerialized]
    private static float FADE_OUT_TIME = 1.25f;
    [System.NonSerialized]
    private static float ANI_SPEED = 1.6f;
    public override void Core() {
        if (this.IsActive()) {
            _aniLeftTime -= Time.deltaTime;
            // With 1.25 seconds or less left and no flash running, a flash of
            // CONTAINER_EXPLODE_FLASH_TIMES starts.
            if (_aniLeftTime<=FADE_OUT_TIME && !_fadeFlasher.IsActing()) _fadeFlasher.ActFlash(ParticleData.CONTAINER_EXPLODE_FLASH_TIMES);
            _fadeFlasher.Core();
        }
    }
    public override void SetInActive(){
        if (!this._isActive) {
            throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        this._isActive = false;

        Vector3 position = this._particleTransform.position;
        position.z = GlobalVars.CAMERA_INVISIBLE_Z;
        this._particleTransform.position = position;
        this._particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[this.GetTypeID()]].time = 0;
        this._particleAnimation.Stop();
        // Reset so that a recycled particle starts with no flash in progress.
        this._fadeFlasher.Reset();
    }     
    protected Flasher _fadeFlasher;
}
