/*
 * EnvGas is a gas cloud that fades in with a flash started in its constructor. After a born delay,
 * it damages the player on a cooldown while the player is within its active radius. UpdateState
 * counts down the born time before doing any distance check. Core advances the fade flasher every
 * frame.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;
using System;

[System.Serializable]
public class EnvGas : BaseDynamicObject {
  
  [System.NonSerialized]
  private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.ENV_GAS_TYPE;
  
  private bool _isToBeDestroyed;

  private float _bornTimeLeft;
  private float _attackValue;
  private float _attackCD;

  private Flasher _fadeOutFlasher;

  public EnvGas( GameObject dynamicObjView , int bornX , int bornZ , int runtimeID , float attackValue  ) : base( dynamicObjView , DYNAMIC_OBJECT_TYPE , bornX , bornZ , runtimeID)
  {
    _attackValue = attackValue;
    _attackCD = 0;
    _isToBeDestroyed = false;

    _bornTimeLeft = DynamicObjectData.BORN_TIME;
    _fadeOutFlasher = new Flasher( ( _dynamicObjTransform.Find("Gas/Gas_Skin").renderer as SkinnedMeshRenderer ) , DynamicObjectData.ENV_GAS_FADE_FLASH_COLOR , DynamicObjectData.ENV_GAS_FADE_FLASH_UP_TIME , DynamicObjectData.ENV_GAS_FADE_FLASH_HOLD_TIME , DynamicObjectData.ENV_GAS_FADE_FLASH_DOWN_TIME , Flasher.MAINCOLOR ,DynamicObjectData.ENV_GAS_FADE_FLASH_ORIGIN_COLOR );
    // The flash is started and the flasher is advanced once here, before the first frame update
    // runs.
    _fadeOutFlasher.ActFlash( DynamicObjectData.ENV_GAS_FADE_FLASH_TIMES );
    _fadeOutFlasher.Core();
  }
  
  protected override void UpdateAnimation() {
  }
  
  protected override void UpdateState() {
    
    _bornTimeLeft -= Time.deltaTime;
    // No damage is dealt until the born time runs out, even if the player is standing inside the
    // cloud.
    if( _bornTimeLeft <= 0)
    {

      BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
      Vector3 playerPos = player.GetPosition();
      float playerDistX = playerPos.x - _dynamicObjTransform.position.x;
      float playerDistZ = playerPos.z - _dynamicObjTransform.position.z;
      // Only the x and z offsets count toward this distance.
      float playerDist = Mathf.Sqrt( playerDistX * playerDistX  +  playerDistZ * playerDistZ);
      
      if( playerDist < DynamicObjectData.ENV_GAS_ACTIVE_RADIUS )
      {
        
        _attackCD -= Time.deltaTime;
        // The cooldown starts at zero and resets only on a hit. So the first hit lands on the
        // first in-range frame after the born delay, and later hits come every ENV_GAS_ATTACK_CD
        // seconds while the player stays inside.
        if( _attackCD < 0)
        {
          _attackCD = DynamicObjectData.ENV_GAS_ATTACK_CD;
          player.BeAttack( _attackValue , false );
        }
      }

    }

  }
  
  public override bool IsToBeDestory() { return _isToBeDestroyed; }

  public override void Core()
  {
    base.Core();
     _fadeOutFlasher.Core();

  }
  

}
