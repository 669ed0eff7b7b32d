/*
 * Spawn effect on the pre-animated base with two flashers: one on the first MeshRenderer child and
 * one on the first SkinnedMeshRenderer child. Both are started together when the countdown drops
 * to FADE_OUT_TIME. On activation it picks one of two emission colour sets by the eliteEffect
 * flag, remembers the facing, and collapses the x scale to zero. The next active Core frame
 * rebuilds the signed x scale from that facing, so the object has zero width until Core has run
 * once after activation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BornEffectParticle : BasePreAnimatedParticle {
    public BornEffectParticle(Transform particleTransform,int typeID,int runtimeID)
        : base (particleTransform,typeID,runtimeID) {
        // Both flashers use the same colour and timings from ParticleData. Which renderer each one
        // wraps is decided only by component type.
        _groundFadeFlasher = new Flasher((Renderer)this._particleTransform.GetComponentInChildren(typeof(MeshRenderer)),
                                   ParticleData.BORN_FLASH_COLOR,
                                   ParticleData.BORN_FLASH_UP_TIME,
                                   ParticleData.BORN_FLASH_HOLD_TIME,
                                   ParticleData.BORN_FLASH_DOWN_TIME,
                                   Flasher.MAINCOLOR);
        _cloudFadeFlasher = new Flasher((Renderer)this._particleTransform.GetComponentInChildren(typeof(SkinnedMeshRenderer)),
                                   ParticleData.BORN_FLASH_COLOR,
                                   ParticleData.BORN_FLASH_UP_TIME,
                                   ParticleData.BORN_FLASH_HOLD_TIME,
                                   ParticleData.BORN_FLASH_DOWN_TIME,
                                   Flasher.MAINCOLOR);                              
    }
    [System.NonSerialized]
    private static float FADE_OUT_TIME = 0.7f;
    public override void SetActive(Vector3 activePos,bool attackFaceLeft,bool eliteEffect){
        base.SetActive(activePos,attackFaceLeft);
        // Kept because the base class's facing result is overwritten below and must be applied
        // again in Core.
        this._attackFaceLeft = attackFaceLeft;
        // Sets the _Emission colour on both renderers' materials: one pair of values for elite
        // spawns, and equal channel values for every other spawn.
        if (eliteEffect) {
            ((SkinnedMeshRenderer)this._particleTransform.GetComponentInChildren(typeof(SkinnedMeshRenderer))).material.SetColor("_Emission", new Color(0.12f,0f,0.2f,0.392f));
            ((MeshRenderer)this._particleTransform.GetComponentInChildren(typeof(MeshRenderer))).material.SetColor("_Emission", new Color(0.255f,0.015f,0.172f,0.392f));
        } else {
            ((SkinnedMeshRenderer)this._particleTransform.GetComponentInChildren(typeof(SkinnedMeshRenderer))).material.SetColor("_Emission", new Color(0.392f,0.392f,0.392f,0.392f));
            ((MeshRenderer)this._particleTransform.GetComponentInChildren(typeof(MeshRenderer))).material.SetColor("_Emission", new Color(0.392f,0.392f,0.392f,0.392f));
        }
        
        // x = 0 hides the object for now; Core looks for this exact zero and restores the facing.
        Vector3 hiddenScale = this._particleTransform.localScale;
        hiddenScale.x = 0;
        this._particleTransform.localScale = hiddenScale;
    }
    public override void Core() {
        if (this.IsActive()) {
            _aniLeftTime -= Time.deltaTime;
            // The flash window opens at 0.7 seconds left. The ground flasher's idle state decides
            // when both flashers start.
            if (_aniLeftTime<=FADE_OUT_TIME && !_groundFadeFlasher.IsActing()) {
                _groundFadeFlasher.ActFlash(ParticleData.BORN_FLASH_TIMES);
                _cloudFadeFlasher.ActFlash(ParticleData.BORN_FLASH_TIMES);
            }
            _groundFadeFlasher.Core();
            _cloudFadeFlasher.Core();
            // An exact comparison with 0 works because SetActive writes 0 directly. For example,
            // facing right with a stored 1.2 gives x = -1.2 here. A stored scale of 0 would make
            // this branch run every frame with no visible change.
            if (this._particleTransform.localScale.x==0) {
                Vector3 scale = this._particleTransform.localScale;
                if (_attackFaceLeft) {
                    scale.x = _originalLocalScale;
                }else{
                    scale.x = - _originalLocalScale;
                }
                this._particleTransform.localScale = scale;
            }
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
        // Both flashers are reset so that the next activation starts with no leftover flash state.
        this._groundFadeFlasher.Reset();        
        this._cloudFadeFlasher.Reset();
    }
    protected Flasher _groundFadeFlasher;
    protected Flasher _cloudFadeFlasher;
    /// <summary>
    /// Facing from the last SetActive, which Core uses to undo the zero x scale.
    /// </summary>
    protected bool _attackFaceLeft;
}
