/*
 * Explosion particle on the pre-animated base. One Flasher on the first Renderer under the object
 * uses the RPG explode colour, timings and count from ParticleData. The clip plays at normal
 * speed, and the flash starts once 1.0 second or less remains.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DummyExplodeEffectParticle : BasePreAnimatedParticle {
    public DummyExplodeEffectParticle(Transform particleTransform,int typeID,int runtimeID)
        : base (particleTransform,typeID,runtimeID) {
		// Uniform unit scale is set after the base constructor captured the x scale, so
		// _originalLocalScale is not affected.
		particleTransform.localScale = Vector3.one * 1f;
        this._particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[this.GetTypeID()]].speed = ANI_SPEED;
        this._aniLeftTime/=ANI_SPEED;
        _fadeFlasher = new Flasher((Renderer)this._particleTransform.GetComponentInChildren(typeof(Renderer)),
                                   ParticleData.RPG_EXPLODE_FLASH_COLOR,
                                   ParticleData.RPG_EXPLODE_FLASH_UP_TIME,
                                   ParticleData.RPG_EXPLODE_FLASH_HOLD_TIME,
                                   ParticleData.RPG_EXPLODE_FLASH_DOWN_TIME,
                                   Flasher.MAINCOLOR);                               
    }
    [System.NonSerialized]
    private static float FADE_OUT_TIME = 1.0f;
    [System.NonSerialized]
    private static float ANI_SPEED = 1.0f;
    public override void Core() {
        if (this.IsActive()) {
            _aniLeftTime -= Time.deltaTime;
            // Each active frame checks the window. A new flash starts only when none is running,
            // and the flasher is then advanced.
            if (_aniLeftTime<=FADE_OUT_TIME && !_fadeFlasher.IsActing()) _fadeFlasher.ActFlash(ParticleData.RPG_EXPLODE_FLASH_TIMES);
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
        // Clears flash state for the next activation.
        this._fadeFlasher.Reset();
    }    
    protected Flasher _fadeFlasher;
}
