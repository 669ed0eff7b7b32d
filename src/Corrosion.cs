/*
 * Corrosion is a timed ground hazard. Each frame UpdateState measures the player's distance in x
 * and z. While the player is inside the active radius it slows them and damages them on a
 * cooldown. The remaining lifetime counts down, and once it goes negative IsToBeDestory reports
 * true. Core runs the base update, starts a fade-out flash once the lifetime drops below the flash
 * rise time, and advances the flasher every frame.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;
using System;

[System.Serializable]
public class Corrosion : BaseDynamicObject {
  
  [System.NonSerialized]
  private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.CORROSION_TYPE;
  
  private bool _isToBeDestroyed;

  private float _existTimeLeft;
  private float _attackValue;
  private float _attackCD;

  private Flasher _fadeOutFlasher;

  public Corrosion( GameObject dynamicObjView , int bornX , int bornZ , int runtimeID , float attackValue  ) : base( dynamicObjView , DYNAMIC_OBJECT_TYPE , bornX , bornZ , runtimeID)
  {
    _attackValue = attackValue;
    // The cooldown starts at zero, so the first frame in range already hits, because 0 minus
    // deltaTime is below zero.
    _attackCD = 0;
    _isToBeDestroyed = false;

    _existTimeLeft = NPCData.CORROSION_EXITS_TIME;
    _fadeOutFlasher = new Flasher( _dynamicObjTransform.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer , NPCData.CORROSION_FADE_FLASH_COLOR , NPCData.CORROSION_FADE_FLASH_UP_TIME , NPCData.CORROSION_FADE_FLASH_HOLD_TIME , NPCData.CORROSION_FADE_FLASH_DOWN_TIME , Flasher.MAINCOLOR );
    
    
    ((MeshRenderer)(_dynamicObjTransform.GetComponentInChildren(typeof(MeshRenderer))) ).material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");

  }
  
  protected override void UpdateAnimation() {
  }
  
  protected override void UpdateState() {
    

    BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
    Vector3 playerPos = player.GetPosition();
    float playerDistX = playerPos.x - _dynamicObjTransform.position.x;
    float playerDistZ = playerPos.z - _dynamicObjTransform.position.z;
    // Height is ignored; only the x and z offsets count toward the distance.
    float playerDist = Mathf.Sqrt( playerDistX * playerDistX  +  playerDistZ * playerDistZ);
    
    if( playerDist < NPCData.CORROSION_ACTIVE_RADIUS )
    {
      
      _attackCD -= Time.deltaTime;
      if( _attackCD < 0 )
      {
        _attackCD = NPCData.CORROSION_ATTACK_CD;
        player.BeAttackByCorrosion( _attackValue );
      }
      // The slow is applied on every in-range frame, not only on cooldown ticks.
      player.SetSpeedRatio( NPCData.CORROSION_SPEED_RATIO );
    }

    _existTimeLeft -= Time.deltaTime;
    if( _existTimeLeft < 0 ) _isToBeDestroyed = true;
  }

  public override bool IsToBeDestory() { return _isToBeDestroyed; }

  public override void Core()
  {
    base.Core();

    // The IsActing check stops the flash from restarting every frame while it is still running.
    if( (_existTimeLeft < NPCData.CORROSION_FADE_FLASH_UP_TIME) &&
        !_fadeOutFlasher.IsActing() )
    {
      _fadeOutFlasher.ActFlash( NPCData.CORROSION_FADE_FLASH_TIMES );
    }
    _fadeOutFlasher.Core();
  }

}
