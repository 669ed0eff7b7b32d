/*
 * Fixed-size pool of particle entities for one type ID. The constructor builds PARTICLE_ENTITY_NUM
 * entries, choosing by type ID both the particle class and the child of particleView each entry
 * wraps. GetParticleEntity hands out an inactive entry, searching round-robin from a moving start
 * index; callers activate the returned entity themselves. Core advances active entries and
 * recycles any that report ToBeDestory, and RecyleParticleEntity deactivates an entry and lowers
 * the in-use count. Destroy releases every entry and leaves the pool unusable.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ParticleRepository{
    public ParticleRepository(int particleTypeID, GameObject particleView){
        this._particleTypeID = particleTypeID;
        // The pool size is fixed here from ParticleData and never grows.
        this._particleList = new BaseParticle[ParticleData.PARTICLE_ENTITY_NUM[this._particleTypeID]];
        this._particleInUseNum = 0;  
        this._particleStartIndex = 0;
        // particleIndex is the 1-based number in the child name and cycles up to
        // PARTICLE_META_NUM, while i walks the whole pool.
        int particleIndex = 1;
        // _RUNTIME_ID is static and pre-incremented. Ids are therefore unique across all
        // repositories, and the first entity created gets 1.
        for (int i = 0;i<ParticleData.PARTICLE_ENTITY_NUM[this._particleTypeID];i++){
            // Pads to at least two digits and adds an underscore in front: 7 becomes "_07", and 12
            // becomes "_12".
            string particleSuffix = "" + particleIndex;
            while (particleSuffix.Length < 2) {
                particleSuffix = "0" + particleSuffix;
            }
            particleSuffix = "_" + particleSuffix;
            if (particleTypeID == ParticleData.SINGLE_BLOOD_TYPE) {
                // Liquid particles also receive a floor object, looked up by a fixed child name.
                this._particleList[i] = new BaseLiquidParticle(particleView.transform.Find("SingleBlood" + particleSuffix),this._particleTypeID,++_RUNTIME_ID,particleView.transform.Find("FloorBlood"));
            } else if (particleTypeID == ParticleData.CENTER_BLOOD_TYPE) {
                this._particleList[i] = new BasePreAnimatedParticle(particleView.transform.Find("CenterBlood" + particleSuffix),this._particleTypeID,++_RUNTIME_ID);  
            } else if (particleTypeID == ParticleData.SHOOT_BLOOD_TYPE) {
                this._particleList[i] = new BasePreAnimatedParticle(particleView.transform.Find("ShootBlood" + particleSuffix),this._particleTypeID,++_RUNTIME_ID);  
            } else if (particleTypeID == ParticleData.SINGLE_MEAT_BLOOD_TYPE) {
                this._particleList[i] = new BaseLiquidParticle(particleView.transform.Find("MeatBlood" + particleSuffix),this._particleTypeID,++_RUNTIME_ID,particleView.transform.Find("FloorMeatBlood"));
            } else if (particleTypeID == ParticleData.SINGLE_SOLID_BLOOD_TYPE) {
                this._particleList[i] = new BaseSolidParticle(particleView.transform.Find("SolidParticle" + particleSuffix),this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.SINGLE_SOLID_GROUND_TYPE) {
                this._particleList[i] = new BaseSolidParticle(particleView.transform.Find("GroundParticle" + particleSuffix),this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.BORN_EFFECT_TYPE) {
                // Types looked up without the suffix wrap the same Transform for every entry in
                // the pool. Several branches pass particleView's own transform in the same way.
                this._particleList[i] = new BornEffectParticle(particleView.transform.Find("BornEffect"),this._particleTypeID,++_RUNTIME_ID);  
            } else if (particleTypeID == ParticleData.EXPLODE_EFFECT_TYPE) {
                this._particleList[i] = new ContainerExplodeEffectParticle(particleView.transform.Find("ExplodeEffect" + particleSuffix),this._particleTypeID,++_RUNTIME_ID);  
            } else if (particleTypeID == ParticleData.EXPLODE_NPC_EFFECT_TYPE) {
                this._particleList[i] = new BombExplodeEffectParticle(particleView.transform,this._particleTypeID,++_RUNTIME_ID);  
            } else if (particleTypeID == ParticleData.RPGSMOKE_TYPE) {
                this._particleList[i] = new RPGSmokeEffectParticle(particleView.transform,this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.SHADOW_TYPE) {
                this._particleList[i] = new ShadowParticle(particleView.transform.Find("Shadow"),this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.BULLET_SHELL_TYPE) {
                this._particleList[i] = new BaseSolidParticle(particleView.transform.Find("BulletSheel" + particleSuffix),this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.FREEZE_SOLID_TYPE) {
                this._particleList[i] = new BaseSolidParticle(particleView.transform.Find("FreezeParticle" + particleSuffix),this._particleTypeID,++_RUNTIME_ID);          
            } else if (particleTypeID == ParticleData.FREEZE_SMOKE_TYPE) {
                this._particleList[i] = new FreezeSmokeEffectParticle(particleView.transform,this._particleTypeID,++_RUNTIME_ID);  
            } else if (particleTypeID == ParticleData.FREEZE_EXPLODE_TYPE) {
                this._particleList[i] = new FreezeExplodeEffectParticle(particleView.transform,this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.SPRAY_SMOKE_TYPE) {
                this._particleList[i] = new SpraySmokeEffectParticle(particleView.transform,this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.TESLA_EXPLODE_TYPE) {
                this._particleList[i] = new TeslaExplodeEffectParticle(particleView.transform,this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.DUMMY_EXPLODE_TYPE) {
                this._particleList[i] = new DummyExplodeEffectParticle(particleView.transform,this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.NPC_BMOB_EXPLODE_TYPE) {
                this._particleList[i] = new NPCBombExplodeEffectParticle(particleView.transform,this._particleTypeID,++_RUNTIME_ID);
            } else if (particleTypeID == ParticleData.POSION_SOLID_TYPE) {
                this._particleList[i] = new BaseSolidParticle(particleView.transform.Find("PosionParticle" + particleSuffix),this._particleTypeID,++_RUNTIME_ID);     
            } else if (particleTypeID == ParticleData.POSION_SINGLE_BLOOD_TYPE) {
                // The child numbered 1 gets PosionFloorBlood as its floor and every other number
                // gets PosionFloorMeatBlood. With three children, _01 uses the first, and _02 and
                // _03 use the second.
                if (particleIndex == 1) {
                    this._particleList[i] = new BaseLiquidParticle(particleView.transform.Find("PosionSingleBlood" + particleSuffix),this._particleTypeID,++_RUNTIME_ID,particleView.transform.Find("PosionFloorBlood"));
                } else {
                    this._particleList[i] = new BaseLiquidParticle(particleView.transform.Find("PosionSingleBlood" + particleSuffix),this._particleTypeID,++_RUNTIME_ID,particleView.transform.Find("PosionFloorMeatBlood"));
                }
            } else {
                // Any type ID not handled above is rejected during construction.
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            }
            particleIndex ++;
            // Wraps the name number. With META_NUM 3 and a pool of 5, the names are _01, _02, _03,
            // _01, _02, so entries 0 and 3 wrap the same child.
            if(particleIndex>ParticleData.PARTICLE_META_NUM[this._particleTypeID]){
                particleIndex = 1;
            }
        }
    }
    public virtual void Core(){
        for (int i = 0;i<ParticleData.PARTICLE_ENTITY_NUM[this._particleTypeID];i++){
            // Only active entries advance, but every entry is asked ToBeDestory.
            // RecyleParticleEntity throws for an inactive entry, so each particle type must report
            // false while inactive.
            if(this._particleList[i].IsActive()){
                this._particleList[i].Core();
            }
            if(this._particleList[i].ToBeDestory()){
                this.RecyleParticleEntity(this._particleList[i]);
            }
        }        
    }
    public virtual void Destroy(){
        // Every entry is destroyed and the list is dropped. A later Core, or a GetParticleEntity
        // that gets past the count check, would index the null list.
        for (int i = 0;i<this._particleList.Length;i++){
            this._particleList[i].Destroy();
            this._particleList[i] = null;
        }
        this._particleList = null;
    }
    public virtual BaseParticle GetParticleEntity(){
        // Returns null when the count says every entry is in use, so callers must handle null.
        if (this._particleInUseNum >= ParticleData.PARTICLE_ENTITY_NUM[this._particleTypeID]) {
            return null;
        }
        // The search runs from the start index to the end, then wraps round from 0. The start
        // index moves forward by one per handout, not to the slot found. For example, with four
        // entries, start 1 and entry 1 active, entry 2 is returned and start becomes 2.
        for (int i = this._particleStartIndex;i<ParticleData.PARTICLE_ENTITY_NUM[this._particleTypeID];i++){
            if(!this._particleList[i].IsActive()){
                this._particleInUseNum ++;
                this._particleStartIndex++;
                if(this._particleStartIndex==ParticleData.PARTICLE_ENTITY_NUM[this._particleTypeID]){
                    this._particleStartIndex = 0;
                }
                return this._particleList[i];
            }
        }  
        for (int i = 0;i<this._particleStartIndex;i++){
            if(!this._particleList[i].IsActive()){
                this._particleInUseNum ++;
                this._particleStartIndex++;
                if(this._particleStartIndex==ParticleData.PARTICLE_ENTITY_NUM[this._particleTypeID]){
                    this._particleStartIndex = 0;
                }
                return this._particleList[i];
            }
        }    
        // Reached only if the in-use count allows a handout but no entry is inactive, which means
        // the count and the active flags disagree.
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    public virtual void RecyleParticleEntity(BaseParticle aParticle){
        // An entity from another pool, or one that is already inactive, throws. The count drops
        // only after SetInActive returns.
        if(aParticle.GetTypeID()!=this._particleTypeID){
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        if(aParticle.IsActive()){
            aParticle.SetInActive();
            this._particleInUseNum --;
        }else{
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
    private BaseParticle[] _particleList;
    [System.NonSerialized]
    private static int _RUNTIME_ID;
    private int _particleInUseNum;
    private int _particleTypeID;
    private int _particleStartIndex;
}
