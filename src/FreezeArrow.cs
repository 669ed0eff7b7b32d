/*
 * FreezeArrow is a projectile that moves along x at a fixed speed. It explodes on first contact,
 * or on its first update when built with explodeImmediate. TestCollistion looks within the arrow's
 * collision radius for an active NPC, any collision object, or the remote player in friendly-fire
 * PvP, and snaps the arrow's x to the hit. The explosion freezes, damages and pushes back every
 * NPC in the attack radius and damages containers and defend targets. It then leeches the owner
 * for the NPC damage total, plays particles, camera shake and sound, and calls SetDestroy.
 * SetDestroyRemote plays the same effects without the damage pass.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class FreezeArrow : BaseDynamicObject {

  [System.NonSerialized]
  private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.FREEZE_ARROW_TYPE;
  [System.NonSerialized]
  public static float CAMERA_SHAKE_TIME = 0.2f;
  [System.NonSerialized]
  public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 4.0f;

  private bool _isToBeDestroyed;
  
  private float _speedX;
  private float _distanceX;
  
  private float _attackValue;
  private float _attackRadius;

  /// <summary>
  /// These bound the knockback distance. The distance is interpolated from _retreatMin at the edge
  /// of the attack radius to _retreatMax at its centre.
  /// </summary>
  private float _retreatMax;
  private float _retreatMin;
  
  private bool _explodeImmediate;

  protected AudioSource _explodeSound;
  
  protected BasicPlayer _playerOwner;
  
  protected float _freezeTime;

  public FreezeArrow( GameObject dynamicObjView , int bornX , int bornZ , int runtimeID , float speedX , float attackValue , float attackRadius , float retreatMax , float retreatMin , bool explodeImmediate , float freezeTime , BasicPlayer playerOwner ) : base( dynamicObjView , DYNAMIC_OBJECT_TYPE , bornX , bornZ , runtimeID)
  {
    _speedX = speedX;
    _attackValue = attackValue;
    _attackRadius = attackRadius;
    _retreatMax = retreatMax;
    _retreatMin = retreatMin;
    _isToBeDestroyed = false;
    
    _distanceX = 0;
    _explodeImmediate = explodeImmediate;
    _freezeTime = freezeTime;

    _playerOwner = playerOwner;

    // A positive speed sets the x scale to minus the z scale, mirroring the view. The explosion
    // effect later reads the sign of the x scale as its direction.
    if( speedX > 0 )
      _dynamicObjTransform.localScale = _dynamicObjTransform.localScale.HasChangedX( - _dynamicObjTransform.localScale.z );
    
    _explodeSound = ((GameObject)GameObject.Instantiate( Resources.Load( AudioData.FREEZE_EXPLODE_SOUND_RESOURCE_PATH ) as GameObject  )).GetComponent( typeof(AudioSource))as AudioSource;
    _explodeSound.loop = false;
  }
  
  protected override void UpdateAnimation() {
  }
  
  protected override void UpdateState() {
    
    if(MonoBasicLevel.levelManager.IsPause() )
    {
      if(_explodeSound.isPlaying ) _explodeSound.Pause();
    }
    else
    {
      if(_explodeSound.time != 0 && !AudioGeneralLogic.IsSoundMute() )
        _explodeSound.Play();
    }
    _distanceX += _speedX * Time.deltaTime;

    // Movement is frame-rate independent. At speed 10 and deltaTime 0.02, the arrow moves 0.2
    // along x per frame.
    _dynamicObjTransform.position = _dynamicObjTransform.position.HasChangedX( _dynamicObjTransform.position.x + _speedX * Time.deltaTime );
    


    float attackAccrruteValue = 0;
    float posX = _dynamicObjTransform.position.x;
    // With explodeImmediate the explosion happens on the first update whether or not anything is
    // touched, after the arrow has already moved one step.
    if( TestCollistion() || _explodeImmediate  )
    {

      List<BaseNPC> allNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
      for( int i = 0 ; i < allNPCs.Count ; i++ )
      {
        if( !allNPCs[i].IsActive() || allNPCs[i].IsBorn() )
          continue;
        
        Vector3 pos = allNPCs[i].GetPosition();
        float distX = pos.x - _dynamicObjTransform.position.x;
        float distZ = pos.z - _dynamicObjTransform.position.z;
        float dist = Mathf.Sqrt( distX * distX  +  distZ * distZ);
        
        if( dist < _attackRadius )
        {
          // The closeness ratio is 1 at the centre and 0 at the edge. With radius 100 and distance
          // 25 the ratio is 0.75. With retreat min 10 and max 50, that gives 10 + 40*0.75 = 40.
          float ratio = ( 1 - dist / _attackRadius );
          if( ratio < 0 ) ratio = 0;
          
          allNPCs[i].SetFreezingbyWeapon( _freezeTime );
          
          // The push direction is the angle from the arrow to the NPC in the x-z plane.
          float npcRadian = Mathf.Atan2( (allNPCs[i].GetPosition().z - _dynamicObjTransform.position.z) , (allNPCs[i].GetPosition().x - posX ) );
          // distX < 0 means the NPC is to the left of the arrow.
          allNPCs[i].BeHit( distX < 0 ,_attackValue ,(int) ( _retreatMin + ( _retreatMax - _retreatMin )*ratio ) , npcRadian , _playerOwner );
          
          // Only NPC hits add to the leech total; damage to containers and defend targets below
          // does not count.
          attackAccrruteValue += _attackValue;
          
          // The slow is chance-based. Random.value lies in [0,1), so an owner ratio of 0.3 slows
          // about 30% of the NPCs hit.
          if( UnityEngine.Random.value < _playerOwner.SLOW_NPC_DOWN_RATIO ) allNPCs[i].AddSlowBuff( _playerOwner.SLOW_NPC_DOWN_SPEED_RATIO , _playerOwner.SLOW_NPC_DOWN_TIME_RATIO );
        }
      }
      _playerOwner.ActLeech( attackAccrruteValue );
      
      List<ICollision> allCollisionObjects = MonoBasicLevel.levelManager.GetAllCollisionObjects() ;
      for( int i = 0 ; i < allCollisionObjects.Count ; i++ )
      {
        Vector3 pos = ( allCollisionObjects[i] ).GetPosition();
        int radius = ( allCollisionObjects[i] ).GetCollisionRadius();
        float distX = pos.x - _dynamicObjTransform.position.x;
        float distZ = pos.z - _dynamicObjTransform.position.z;
        float dist = Mathf.Sqrt( distX * distX  +  distZ * distZ);
        
        if( dist < _attackRadius )
        {
          // Containers get a direction-aware hit and defend targets take plain damage. Any other
          // collision object is left unharmed.
          BaseContainer objAsContainer = (allCollisionObjects[i]) as BaseContainer ;
          if( objAsContainer != null      )
            objAsContainer.BeHit( distX  < 0 , _attackValue );
          else
          {
            DefendTarget objAsDefendTarget = (allCollisionObjects[i]) as DefendTarget ;
            if( objAsDefendTarget != null      )
              objAsDefendTarget.BeHit( _attackValue );
          }
          
        }
      }
      
      BasicPlayer player = null;
      if(MonoBasicLevel.levelManager.IsPvPLevel() )
      {
        player = MonoBasicLevel.levelManager.GetRemotePlayer();
        Vector3 pos = player.GetPosition();
        float distX = pos.x - _dynamicObjTransform.position.x;
        float distZ = pos.z - _dynamicObjTransform.position.z;
        float dist = Mathf.Sqrt( distX * distX  +  distZ * distZ);
        if( dist < _attackRadius )
        {
        }

      }

      
      // A negative x scale, set in the constructor for right-moving arrows, selects the effect's
      // direction.
      MonoBasicLevel.levelManager.GetParticleManager().ActFreezeExplode( _dynamicObjTransform.position , (_dynamicObjTransform.localScale.x < 0)  );
      MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect( CAMERA_SHAKE_TIME , CAMERA_SHAKE_RANGE );
      
      if(!AudioGeneralLogic.IsSoundMute() ) 
        _explodeSound.Play();
       SetDestroy();
    }
    
    
    
  }

  public virtual void SetDestroy()
  {
    // Only the server sends the RPC. The !_isToBeDestroyed check keeps it to a single send even if
    // SetDestroy runs again.
    if( MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer && !_isToBeDestroyed )
        MonoBasicLevel.levelManager.GetLocalNetworkView().RPC(
          "DestroyDynamicObject" , RPCMode.Others , _ownerID , _typeID );
        
    _isToBeDestroyed = true;
  }
    
  public override bool IsToBeDestory() { return _isToBeDestroyed; }

  public override void Core() {
    base.Core();
  }
  
  /// <summary>
  /// Returns on the first hit, checking NPCs first, then collision objects, then the remote player.
  /// Only x is snapped to the target, so the explosion centre keeps the arrow's own z.
  /// </summary>
  private bool TestCollistion()
  {
    List<BaseNPC> allNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
    for( int i = 0 ; i < allNPCs.Count ; i++ )
    {
      if( !allNPCs[i].IsActive() || allNPCs[i].IsBorn() )
        continue;
      
      Vector3 pos = allNPCs[i].GetPosition();
      float distX = pos.x - _dynamicObjTransform.position.x;
      float distZ = pos.z - _dynamicObjTransform.position.z;
      float dist = Mathf.Sqrt( distX * distX  +  distZ * distZ);
      
      if( dist < DynamicObjectData.RPG_ARROW_COLLISION_RADIUS )
      {
        float posX = pos.x;
        _dynamicObjTransform.position = _dynamicObjTransform.position.HasChangedX( posX );
        return true;
      }
    }

    List<ICollision> allCollisionObjects = MonoBasicLevel.levelManager.GetAllCollisionObjects() ;
    for( int i = 0 ; i < allCollisionObjects.Count ; i++ )
    {
      Vector3 pos = ( allCollisionObjects[i] ).GetPosition();
      int radius = ( allCollisionObjects[i] ).GetCollisionRadius();
      float distX = pos.x - _dynamicObjTransform.position.x;
      float distZ = pos.z - _dynamicObjTransform.position.z;
      float dist = Mathf.Sqrt( distX * distX  +  distZ * distZ);
      
      if( dist < DynamicObjectData.RPG_ARROW_COLLISION_RADIUS )
      {
        float posX = pos.x;
        _dynamicObjTransform.position = _dynamicObjTransform.position.HasChangedX( posX );
        return true;
      }
      
    }
    BasicPlayer player = null;
    // The remote player stops the arrow only in PvP with friendly fire on.
    if( MonoBasicLevel.levelManager.IsPvPLevel() && MonoBasicLevel.levelManager.GetFrindlyFire())
    {
      player = MonoBasicLevel.levelManager.GetRemotePlayer();
      Vector3 pos = player.GetPosition();
      float distX = pos.x - _dynamicObjTransform.position.x;
      float distZ = pos.z - _dynamicObjTransform.position.z;
      float dist = Mathf.Sqrt( distX * distX  +  distZ * distZ);
      
      if( dist < DynamicObjectData.RPG_ARROW_COLLISION_RADIUS )
      {
        float posX = pos.x;
        _dynamicObjTransform.position = _dynamicObjTransform.position.HasChangedX( posX );
        return true;
      }
    }

    return false;
  }

  public override void Destory()
  {
    
    // The sound's object is destroyed after the clip's length, so an explosion sound that is
    // already playing can finish.
    GameObject.Destroy( _explodeSound.gameObject , _explodeSound.clip.length );
    base.Destory();
  }
  
  /// <summary>
  /// Shows the explosion effects with no damage pass, then flags the arrow through SetDestroy. That
  /// send is skipped if the arrow is already flagged or this peer is not the server.
  /// </summary>
  public override void SetDestroyRemote()
  {
    MonoBasicLevel.levelManager.GetParticleManager().ActFreezeExplode( _dynamicObjTransform.position , (_dynamicObjTransform.localScale.x < 0)  );
    MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect( CAMERA_SHAKE_TIME , CAMERA_SHAKE_RANGE );
    
    if(!AudioGeneralLogic.IsSoundMute() ) 
      _explodeSound.Play();
    
    SetDestroy();

  }

}
