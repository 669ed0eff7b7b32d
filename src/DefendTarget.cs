/*
 * DefendTarget is a stationary object with hit points. BeAttack and BeAttackWithRetreat both end
 * in BeHit, which lowers the HP and flashes the body. When the HP becomes empty, BeHit triggers an
 * explosion particle, plays the explode sound and marks the object for destruction. It then
 * reshapes the HP bar mesh so the inner strip shrinks with the remaining HP. Core pauses the
 * explode sound while the level is paused and advances the hit flasher.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DefendTarget : BaseDynamicObject , ICollision , INPCAttackable {

  [System.NonSerialized]
  private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.DEFEND_TARGET_TYPE;

  [System.NonSerialized]
  private static float HP_BAR_LENGTH = 210;

  
  protected Flasher _hitFlasher;
  
  private bool _isToBeDestroyed;
  
  private XPer _HP;
  private Mesh _HPBarInner;
  private float _HPBarInnerUVXMAX;
  private float _HPBarInnerUVXMIN;
  
  protected AudioSource _explodeSound;

  public DefendTarget( GameObject dynamicObjView , int bornX , int bornZ , int runtimeID  ) : base( dynamicObjView , DYNAMIC_OBJECT_TYPE , bornX , bornZ , runtimeID)
  {
    _isToBeDestroyed = false;

    _HP = new XPer( DynamicObjectData.DEFEND_TARGET_HP_MAX )  ;



   
    _explodeSound = ((GameObject)GameObject.Instantiate( Resources.Load( AudioData.CONTAINER_EXPLODE_SOUND_RESOURCE_PATH ) as GameObject  )).GetComponent( typeof(AudioSource))as AudioSource;
    _explodeSound.loop = false;
    _hitFlasher = new Flasher( _dynamicObjTransform.Find("Body").GetComponentInChildren( typeof(Renderer)  ) as Renderer , DynamicObjectData.HIT_FLASH_COLOR , DynamicObjectData.HIT_FLASH_UP_TIME , DynamicObjectData.HIT_FLASH_HOLD_TIME , DynamicObjectData.HIT_FLASH_DOWN_TIME , Flasher.EMISSION  );



    _HPBarInner = ((MeshFilter)((_dynamicObjTransform.transform.Find("BarInner")).GetComponent( typeof(MeshFilter) ) ) ).mesh ;
    // The starting UV x range of the inner bar is stored so that each update can place the moving
    // edge between these two values.
    _HPBarInnerUVXMIN = _HPBarInner.uv[0].x;
    _HPBarInnerUVXMAX = _HPBarInner.uv[1].x;
  }

  protected override void UpdateAnimation() {
  }
  
  protected override void UpdateState() {
    
  }

  public override bool IsToBeDestory() { return _isToBeDestroyed; }

  public override void Core()
  {
   base.Core();
      

   if( MonoBasicLevel.levelManager.IsPause() )
   {
        if(_explodeSound.isPlaying ) _explodeSound.Pause();
   }
   else
   {
     if( _explodeSound.time != 0 && !AudioGeneralLogic.IsSoundMute() )
       _explodeSound.Play();
   }
    _hitFlasher.Core();

  }


  public virtual bool IsDied() { return _HP.IsEmpty(); }
  public virtual bool IsAvaiable() { return !IsDied(); }
  public virtual void BeHit( float attackValue )
  {

    // Once the HP is empty, further hits return early, so the explosion and the destroy flag
    // happen only once.
    if( _HP.IsEmpty() ) return; 
    

    _HP.DecreaseValueSafe( attackValue );
    _hitFlasher.ActFlash( DynamicObjectData.HIT_FLASH_TIMES );


    if( _HP.IsEmpty() )
    {
      MonoBasicLevel.levelManager.GetParticleManager().ActContainerExplode( _dynamicObjTransform.position );
      
      
      
      if(!AudioGeneralLogic.IsSoundMute() )
        _explodeSound.Play();
      _isToBeDestroyed = true;
      
    }

    
    Vector3[] barInnerVertices = _HPBarInner.vertices;
    // Worked example: at normalized HP 0.5 this gives x = -0.5*210 + 105 = 0, which puts the
    // moving edge at the bar centre. Full HP gives -105 and empty gives +105.
    barInnerVertices[1].x = -_HP.GetNormalizedValue() * HP_BAR_LENGTH + HP_BAR_LENGTH / 2;
    // Which vertex pairs with vertex 1 as the moving edge depends on GlobalVars.UV_MOD. Both
    // branches write the same value.
    if(GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
      barInnerVertices[3].x = -_HP.GetNormalizedValue() * HP_BAR_LENGTH + HP_BAR_LENGTH / 2;
    else
      barInnerVertices[2].x = -_HP.GetNormalizedValue() * HP_BAR_LENGTH + HP_BAR_LENGTH / 2;
    _HPBarInner.vertices = barInnerVertices;

    
    Vector2[] innerUV = _HPBarInner.uv;
    // The UVs shrink in step with the vertices, so the texture is cut rather than squashed. For
    // example, with a UV range of 0 to 1 and HP at 0.25, u becomes 0.25.
    innerUV[1].x = _HPBarInnerUVXMIN +  (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * _HP.GetNormalizedValue() ;
    if(GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
      innerUV[3].x = _HPBarInnerUVXMIN +  (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * _HP.GetNormalizedValue() ;
    else
      innerUV[2].x = _HPBarInnerUVXMIN +  (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * _HP.GetNormalizedValue() ;
    _HPBarInner.uv = innerUV;

  }

  public virtual int GetCollisionRadius() { return DynamicObjectData.DEFEND_TARGET_COLLISION_RADIUS ;} 

  public virtual void BeAttack( float attackValue ) { BeHit( attackValue ); }
  /// <summary>
  /// The retreat distance and angle are ignored; this target only takes the damage.
  /// </summary>
  public virtual void BeAttackWithRetreat( float attackValue , int retreatDistance , float retreatRadian ) { BeAttack( attackValue ); }
  
  /// <summary>
  /// Attacking NPCs are not tracked for this target, so registering and removing them does nothing.
  /// </summary>
  public virtual void AddAttackNPC( BaseNPC aNPC ) {  }
  public virtual void RemoveAttackNPC( BaseNPC aNPC ) {  }
  
  public virtual int GetAttackCollisionRadius() { return DynamicObjectData.DEFEND_TARGET_ATTACK_COLLISION_RADIUS; }
}
