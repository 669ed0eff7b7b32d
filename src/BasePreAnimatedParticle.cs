/*
 * Wraps a particle whose motion comes from an Animation clip already on its Transform. SetActive
 * places the particle, mirrors it for facing and plays the clip named for its type ID in
 * ParticleData. It also loads that clip's duration as a countdown. Core lowers the countdown by
 * frame time while the particle is active, and ToBeDestory reports true once it reaches zero, so
 * the owning pool can call SetInActive. SetInActive parks the object at the invisible camera depth
 * and rewinds and stops the clip. The x scale read at construction is the magnitude used for every
 * later facing flip.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BasePreAnimatedParticle : BaseParticle {
    public BasePreAnimatedParticle(Transform particleTransform,int typeID,int runtimeID)
        : base (particleTransform,typeID,runtimeID) {
        // Under either condition, with blood not turned off, the main texture of six named objects
        // is swapped for the restricted texture. Unity appends "(Clone)" to instantiated objects,
        // so only instances with exactly these names, and with a child named after them plus
        // "_Skin", are changed; any other name keeps its texture.
        if ((SPGeneralLogic.IsRestrictContentOn() && !AudioGeneralLogic.IsBloodOff()) ||
            (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 && !AudioGeneralLogic.IsBloodOff())) {
            string pName = this._particleTransform.name;
            if (pName == "CenterBlood_01(Clone)") {
                this._particleTransform.transform.Find("CenterBlood_01_Skin").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof (Texture2D)) as Texture2D;
            } else if (pName == "CenterBlood_02(Clone)") {
                this._particleTransform.transform.Find("CenterBlood_02_Skin").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof (Texture2D)) as Texture2D;
            } else if (pName == "CenterBlood_03(Clone)") {
                this._particleTransform.transform.Find("CenterBlood_03_Skin").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof (Texture2D)) as Texture2D;
            } else if (pName == "ShootBlood_01(Clone)") {
                this._particleTransform.transform.Find("ShootBlood_01_Skin").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof (Texture2D)) as Texture2D;
            } else if (pName == "ShootBlood_02(Clone)") {
                this._particleTransform.transform.Find("ShootBlood_02_Skin").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof (Texture2D)) as Texture2D;
            } else if (pName == "ShootBlood_03(Clone)") {
                this._particleTransform.transform.Find("ShootBlood_03_Skin").renderer.material.mainTexture = Resources.Load(ParticleData.PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH, typeof (Texture2D)) as Texture2D;
            }
        }
        // The Animation component and the x scale are captured once, here. _aniLeftTime starts at
        // 0; ToBeDestory also requires the active flag, so an unused particle is not reported for
        // recycling.
        _particleAnimation = this._particleTransform.animation;
        _aniLeftTime = 0;
        _originalLocalScale = this._particleTransform.localScale.x;
    }
    public override void SetActive(Vector3 activePos,bool attackFaceLeft){
        base.SetActive(activePos);

        // Only x is rewritten, and y and z are kept. Facing left uses the stored scale and facing
        // right uses its negative: a stored 0.8 gives x = -0.8 when attackFaceLeft is false, which
        // mirrors the object.
        Vector3 scale = this._particleTransform.localScale;
        if (attackFaceLeft) {
            scale.x = _originalLocalScale;
        }else{
            scale.x = - _originalLocalScale;
        }
        this._particleTransform.localScale = scale;
        // Clip name and duration are both indexed by type ID, so ParticleData needs an entry for
        // every type built on this class. The duration restarts the countdown on each activation.
        this._particleAnimation.Play(ParticleData.PARTICLE_ANIMATION_NAME[this.GetTypeID()]);
        _aniLeftTime = ParticleData.PARTICLE_ANIMATION_TIME[this.GetTypeID()];
    }
    public override void Core(){
        if(this.IsActive()){
            _aniLeftTime -= Time.deltaTime;
        }
    }
    public override bool ToBeDestory(){
        // Both checks are needed. After SetInActive the countdown stays at or below zero, and
        // without the active test the pool would try to recycle an inactive particle, which
        // throws.
        return this.IsActive()&&_aniLeftTime<=0;
    }
    public override void SetInActive(){
        // Deactivating twice throws, so each SetActive must be matched by exactly one SetInActive.
        if (!this._isActive) {
            throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        this._isActive = false;

        // Only z is moved, to CAMERA_INVISIBLE_Z, which hides the object without disabling it. The
        // clip is then rewound to time 0 and stopped.
        Vector3 position = this._particleTransform.position;
        position.z = GlobalVars.CAMERA_INVISIBLE_Z;
        this._particleTransform.position = position;
        this._particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[this.GetTypeID()]].time = 0;
        this._particleAnimation.Stop();        
    }
    public override void Destroy(){
        // The clip is rewound and stopped before the base class tears the particle down.
        this._particleAnimation[ParticleData.PARTICLE_ANIMATION_NAME[this.GetTypeID()]].time = 0;
        this._particleAnimation.Stop();
        base.Destroy();
    }
    protected Animation _particleAnimation;
    /// <summary>
    /// Seconds of animation left. SetActive sets this from PARTICLE_ANIMATION_TIME, and Core
    /// reduces it.
    /// </summary>
    protected float _aniLeftTime;   
    protected float _originalLocalScale;
}
