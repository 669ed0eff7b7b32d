/*
 * FireArea is a timed patch of fire owned by a player. The constructor spawns a fire particle
 * prefab and a looping sound at the object's position. UpdateState damages every active, non-born
 * NPC within an elliptical radius on a cooldown and credits the owner. Once the remaining time
 * drops below the fade rise time, the loop volume ramps down, particle emission stops and Core
 * starts the fade-out flash. When the time goes negative the object is flagged. Destory removes
 * the separately instantiated particle and sound objects before the base cleanup.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;
using System;

[System.Serializable]
public class FireArea : BaseDynamicObject {
  
  [System.NonSerialized]
  private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.FIRE_AREA_TYPE;
  
  [System.NonSerialized]
  private static string PARTICLE_EFFECT_RESOURCES_PATH = "Effect/PureParticle/FireParticle";
  
  private bool _isToBeDestroyed;
  private float _existTimeLeft;
  private float _attackValue;
  private float _attackCD;

  /// <summary>
  /// The owner is passed to every hit and to the kill-achievement check.
  /// </summary>
  protected BasicPlayer _playerOwner;

  private GameObject _particleEffect;

  private Flasher _fadeOutFlasher;
  
  protected AudioSource _loopSound;

  public FireArea( GameObject dynamicObjView , int bornX , int bornZ , int runtimeID , float fireAttack , float fireTime , BasicPlayer playerOwner) : base( dynamicObjView , DYNAMIC_OBJECT_TYPE , bornX , bornZ , runtimeID)
  {
    _attackValue = fireAttack;
    _attackCD = 0;
    _isToBeDestroyed = false;
    _existTimeLeft = fireTime;
    _playerOwner = playerOwner;
  
    
    
    _particleEffect = ((GameObject)GameObject.Instantiate( Resources.Load( PARTICLE_EFFECT_RESOURCES_PATH ) as GameObject  ));
    // The particle object is positioned only once, so it does not follow the dynamic object
    // afterward.
    _particleEffect.transform.position = _dynamicObjTransform.position;

   
   (_particleEffect.transform.Find("FireFireParticle")).renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;

    // The flasher drives the FireGround mesh inside the spawned particle object, not the dynamic
    // object's own view.
    _fadeOutFlasher = new Flasher( _particleEffect.transform.Find("FireGround").GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer , Throw_B_Data.FIRE_FADE_FLASH_COLOR , Throw_B_Data.FIRE_FADE_FLASH_UP_TIME , Throw_B_Data.FIRE_FADE_FLASH_HOLD_TIME , Throw_B_Data.FIRE_FADE_FLASH_DOWN_TIME , Flasher.MAINCOLOR );
    ( (_particleEffect.transform.Find("FireGround") ).GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

    _loopSound = ((GameObject)GameObject.Instantiate( Resources.Load( AudioData.THROW_B_LOOP_SOUND_RESOURCE_PATH ) as GameObject  )).GetComponent( typeof(AudioSource))as AudioSource;
    _loopSound.loop = true;
    if( !AudioGeneralLogic.IsSoundMute())
      _loopSound.Play();
  }
  
  protected override void UpdateAnimation() {
  }
  
  protected override void UpdateState() {
    
    if(MonoBasicLevel.levelManager.IsPause() )
    {
      if(_loopSound.isPlaying ) _loopSound.Pause();
    }
    else
    {
      // Resumes the loop after a pause. The time != 0 test means a loop that never started, for
      // example because sound was muted at spawn, is not started here.
      if(_loopSound.time != 0 && !AudioGeneralLogic.IsSoundMute() && !_loopSound.isPlaying )
        _loopSound.Play();
    }
    
    if( _existTimeLeft < Throw_B_Data.FIRE_FADE_FLASH_UP_TIME  && _loopSound.isPlaying )
      _loopSound.volume = _existTimeLeft / Throw_B_Data.FIRE_FADE_FLASH_UP_TIME;

    
    // The cooldown starts at zero, so damage is dealt on the first frame. After that, one damage
    // pass runs every FIRE_ATTACK_CD seconds.
    _attackCD -= Time.deltaTime;
    if( _attackCD < 0 )
    {
      _attackCD = Throw_B_Data.FIRE_ATTACK_CD;


      List<BaseNPC> allNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
      for( int i = 0 ; i < allNPCs.Count ; i++ )
      {
        if( !allNPCs[i].IsActive() || allNPCs[i].IsBorn() )
          continue;
        
        Vector3 pos = allNPCs[i].GetPosition();
        float distX = pos.x - _dynamicObjTransform.position.x;
        // The z offset is divided by FIRE_Z_RATIO before the radius test, so the area is an
        // ellipse. With a ratio of 2, an NPC twice as far away along z as the radius allows along
        // x still gets hit.
        float distZ = ( pos.z - _dynamicObjTransform.position.z ) / Throw_B_Data.FIRE_Z_RATIO ;
        float dist = Mathf.Sqrt( distX * distX  +  distZ * distZ);
        
        if( dist < Throw_B_Data.FIRE_ACTIVE_RADIUS )
        {
          allNPCs[i].BeHit( allNPCs[i].IsFaceLeft() , _attackValue , _playerOwner );
          // An NPC this hit leaves dying is switched to the non-dramatic death.
          if( allNPCs[i].IsDying() ) 
          {
            allNPCs[i].SetNotDieDramatically();
          }
          AchivementGeneralLogic.CheckWeaponKillAchievement( _playerOwner , allNPCs[i] , AchivementGeneralLogicData.MINE_KILL_A );
        }
      }
      
    }

    _existTimeLeft -= Time.deltaTime;
    if( _existTimeLeft < 0) _isToBeDestroyed = true;
    else if( _existTimeLeft < Throw_B_Data.FIRE_FADE_FLASH_UP_TIME ) ( _particleEffect.transform.Find("FireFireParticle") ).particleEmitter.emit = false;
    
  }
  
  public override bool IsToBeDestory() { return _isToBeDestroyed; }

  public override void Core()
  {
    base.Core();
    
    if( (_existTimeLeft < Throw_B_Data.FIRE_FADE_FLASH_UP_TIME) &&
        !_fadeOutFlasher.IsActing() )
    {
      _fadeOutFlasher.ActFlash( Throw_B_Data.FIRE_FADE_FLASH_TIMES );
    }
    _fadeOutFlasher.Core();
  }

  public override void Destory()
  {
    if( _particleEffect != null )
      GameObject.Destroy( _particleEffect );

    if( _loopSound != null )
    {
      // The loop is stopped before the object holding it is destroyed.
      _loopSound.Stop();
      GameObject.Destroy(_loopSound.gameObject);
    }

    base.Destory();
  }
}
