/*
 * Gas is a cloud that damages the local player on a cooldown while they stand within its active
 * radius, measured in x and z. It starts with a very large lifetime, so it stays until
 * SetPendingForDie cuts the time to a short fixed span and starts the fade-out flash. Once that
 * time goes negative, the object is flagged for destruction. SetPosition moves the cloud in x and
 * z and keeps its current y.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;
using System;

[System.Serializable]
public class Gas : BaseDynamicObject {
  
  [System.NonSerialized]
  private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.GAS_TYPE;
  
  private bool _isToBeDestroyed;
  private float _existTimeLeft;
  private float _attackValue;
  private float _attackCD;

  private Flasher _fadeOutFlasher;

  public Gas( GameObject dynamicObjView , int bornX , int bornZ , int runtimeID , float attackValue  ) : base( dynamicObjView , DYNAMIC_OBJECT_TYPE , bornX , bornZ , runtimeID)
  {
    _attackValue = attackValue;
    // A zero cooldown means the first frame the player is in range already deals a hit.
    _attackCD = 0;
    _isToBeDestroyed = false;
    _existTimeLeft = 99999999;

    _fadeOutFlasher = new Flasher( ( _dynamicObjTransform.Find("Gas/Gas_Skin").renderer as SkinnedMeshRenderer ) , NPCData.GAS_FADE_FLASH_COLOR , NPCData.GAS_FADE_FLASH_UP_TIME , NPCData.GAS_FADE_FLASH_HOLD_TIME , NPCData.GAS_FADE_FLASH_DOWN_TIME , Flasher.MAINCOLOR  );
  }
  
  protected override void UpdateAnimation() {
  }
  
  protected override void UpdateState() {
    
    if( InRange( MonoBasicLevel.levelManager.GetPlayer() ) )
    {
      
      _attackCD -= Time.deltaTime;
      if( _attackCD < 0)
      {
        _attackCD = NPCData.GAS_ATTACK_CD;
        // The cooldown resets only when a hit lands, so hits come every GAS_ATTACK_CD seconds
        // while the player stays inside.
        MonoBasicLevel.levelManager.GetPlayer().BeAttackLocal( _attackValue , false );
      }
    }

    _existTimeLeft -= Time.deltaTime;
    // With the large starting value this countdown only matters after SetPendingForDie has
    // shortened it.
    if( _existTimeLeft < 0) _isToBeDestroyed = true;
    
  }
  
  private bool InRange( BasicPlayer player )
  {

    Vector3 playerPos = player.GetPosition();
    float playerDistX = playerPos.x - _dynamicObjTransform.position.x;
    float playerDistZ = playerPos.z - _dynamicObjTransform.position.z;
    float playerDist = Mathf.Sqrt( playerDistX * playerDistX  +  playerDistZ * playerDistZ);
    
    return playerDist < NPCData.GAS_ACTIVE_RADIUS;
  }


  public virtual void SetPendingForDie()
  {
    // Calling this again resets the countdown to the full after-death span.
    _existTimeLeft = NPCData.GAS_EXITS_TIME_AFTER_NPC_DIE;
    
    _fadeOutFlasher.ActFlash( NPCData.GAS_FADE_FLASH_TIMES );
  }
  
  
  public override bool IsToBeDestory() { return _isToBeDestroyed; }
  
  public override void Core()
  {
    base.Core();
    _fadeOutFlasher.Core();
  }
  
  public virtual void SetPosition(Vector3 pos)
  {
    _dynamicObjTransform.position = _dynamicObjTransform.position.HasChangedX( pos.x );
    // z is placed one unit below the given z, while y is kept from the current position.
    _dynamicObjTransform.position = _dynamicObjTransform.position.HasChangedZ( pos.z - 1 );
  }

}
