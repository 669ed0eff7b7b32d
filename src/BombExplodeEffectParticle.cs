/*
 * Explosion particle built on the pre-animated base, with a child named Ground. It has two
 * Flashers: one on the first Renderer found under the object and one on the Ground mesh. Both are
 * started together once the countdown falls to FADE_OUT_TIME, and both are advanced every Core
 * frame while the particle is active. SetActive restores Ground to the stored scale and HideGround
 * collapses it to zero. SetScale changes the stored scale that the next SetActive uses for both
 * facing and Ground, and SetInActive resets both flashers as well as doing the base rewind.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BombExplodeEffectParticle : BasePreAnimatedParticle {
    public BombExplodeEffectParticle(Transform particleTransform,int typeID,int runtimeID)
        : base (particleTransform,typeID,runtimeID) {
		// Unit scale is forced after the base constructor has already read the x scale, so this
		// does not change _originalLocalScale.
		particleTransform.localScale = Vector3.one * 1f;
        // Sets the playback speed of this type's clip; at 1.0 it plays at its authored speed.
        this._particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[this.GetTypeID()]].speed = ANI_SPEED;
        this._aniLeftTime/=ANI_SPEED;
        _fadeFlasher = new Flasher((Renderer)this._particleTransform.GetComponentInChildren(typeof(Renderer)),
                                   ParticleData.BOMB_EXPLODE_FLASH_COLOR,
                                   ParticleData.BOMB_EXPLODE_FLASH_UP_TIME,
                                   ParticleData.BOMB_EXPLODE_FLASH_HOLD_TIME,
                                   ParticleData.BOMB_EXPLODE_FLASH_DOWN_TIME,
                                   Flasher.MAINCOLOR);
        ((Renderer)this._particleTransform.Find("Ground").GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");                                 
        // The Ground renderer's shader is replaced on the line above, before this second Flasher
        // wraps the same renderer. Both flashers share the colour and the up, hold and down
        // timings from ParticleData.
        _groundFadeFlasher = new Flasher((Renderer)this._particleTransform.Find("Ground").GetComponent(typeof(MeshRenderer)),
                                         ParticleData.BOMB_EXPLODE_FLASH_COLOR,
                                         ParticleData.BOMB_EXPLODE_FLASH_UP_TIME,
                                         ParticleData.BOMB_EXPLODE_FLASH_HOLD_TIME,
                                         ParticleData.BOMB_EXPLODE_FLASH_DOWN_TIME,
                                         Flasher.MAINCOLOR);                               
    }
    [System.NonSerialized]
    private static float FADE_OUT_TIME = 1.25f;
    [System.NonSerialized]
    private static float ANI_SPEED = 1.0f;
    public virtual void HideGround(){
        // Zero scale hides Ground until the next SetActive restores it; SetInActive does not
        // restore it.
        this._particleTransform.Find("Ground").localScale = Vector3.zero;
    }
    public override void SetActive(Vector3 activePos,bool attackFaceLeft){
        base.SetActive(activePos,attackFaceLeft);
        // Ground gets a uniform scale from the stored magnitude, for example 1.0 after
        // SetScale(1.0). The value is not negated here.
        this._particleTransform.Find("Ground").localScale = Vector3.one * this._originalLocalScale;
    }
    public override void Core() {
        if (this.IsActive()) {
            _aniLeftTime -= Time.deltaTime;
            // Checked every frame. Once 1.25 seconds or less remain, a flash starts whenever the
            // body flasher is idle, and the ground flasher is started with it so the two stay in
            // step. Both are then advanced by their Core.
            if (_aniLeftTime<=FADE_OUT_TIME && !_fadeFlasher.IsActing()) {
                _fadeFlasher.ActFlash(ParticleData.BOMB_EXPLODE_FLASH_TIMES);
                _groundFadeFlasher.ActFlash(ParticleData.BOMB_EXPLODE_FLASH_TIMES);
            }
            _fadeFlasher.Core();
            _groundFadeFlasher.Core();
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
        // Both flashers are reset so that a reused particle starts its next activation with no
        // leftover flash state.
        this._fadeFlasher.Reset();
        this._groundFadeFlasher.Reset();
    }    
    public virtual void SetMaterial(int no){
        // Only 1 and 2 load a material from Resources; any other value leaves the current material
        // unchanged.
        switch (no) {
            case 1: {
                    ((Renderer)this._particleTransform.Find("Explode_Skin").renderer).material = Resources.Load("Effect/Particle/ExplodeEffect1") as Material;
                    break;   
            }
            case 2: {
                    ((Renderer)this._particleTransform.Find("Explode_Skin").renderer).material = Resources.Load("Effect/Particle/ExplodeEffect2") as Material;
                    break;   
            }
        }
    }
    public virtual void SetScale(float scale){
        // Updates the stored magnitude and applies it uniformly now. The next SetActive reuses it
        // for the signed x scale and for the Ground scale.
        _originalLocalScale = scale;
		_particleTransform.localScale = Vector3.one * this._originalLocalScale;
    }
    protected Flasher _fadeFlasher;
    protected Flasher _groundFadeFlasher;
}
