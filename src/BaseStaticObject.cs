/*
 * Common base for ground-placed level objects. It clones a prefab, places it at height z *
 * Z_Y_RATIO and checks the type id. Core is the per-frame entry: when paused it freezes every
 * animation state; otherwise it restores their speed, runs UpdateState then UpdateAnimation, and
 * re-snaps height when _forceZY is set. UpdateState, UpdateAnimation and IsToBeDestory throw
 * unless overridden, and Destory destroys the clone.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseStaticObject:ICollision{
	protected	int				_runtimeID					= 0; // A number used to identify this object in pvp.
	
 	protected	Animation 		_staticObjAnimation			= null;
	protected	Transform 		_staticObjTransform			= null;
	
	// Type and state
	protected	int 			_typeID						= 0; // Type id is the type of this static object.



	protected	int 			_currentState				= 0; // Current state is driven by this value as each type internal value.
	protected 	float 			_currentStateTimeLeft		= 0; 
	
	protected	bool			_forceZY					= false;
	
	protected	bool			_isLocal					= false;
	
	public BaseStaticObject(Transform staticObjTrans, int typeID, int bornX, int bornZ, int runtimeID){
		_runtimeID						= runtimeID;
		
		_staticObjTransform				= (Transform) MonoBehaviour.Instantiate(staticObjTrans);
		_staticObjAnimation				= _staticObjTransform.animation;
		// Height follows depth, e.g. born at x=100, z=200 gives (100, 200 * Z_Y_RATIO, 200).
		_staticObjTransform.position 	= new Vector3(bornX, bornZ * LevelConstants.Z_Y_RATIO, bornZ);
					
		// Valid ids run from 1 to STATIC_OBJECT_TYPE_NUM inclusive. The id also indexes
		// StaticObjectData tables such as the collision radius.
		if(typeID > StaticObjectData.STATIC_OBJECT_TYPE_NUM || typeID <= 0)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		_typeID							= typeID;
		_forceZY						= true;
		
		// Default is true for pvp server each static object is server object.
		_isLocal						= true;
	}
	public virtual void Core(){
		if(MonoBasicLevel.levelManager.IsPause()){
			// Pause all animation.
			if(_staticObjAnimation[_staticObjAnimation.clip.name].speed != 0)
				foreach(AnimationState state in _staticObjAnimation){
					state.speed 	= 0;
				}
		}
		else{
			if(_staticObjAnimation[_staticObjAnimation.clip.name].speed == 0)
				foreach(AnimationState state in _staticObjAnimation){
					state.speed 	= 1f;
				}
			
			
			// State updates before animation so the animation reads this frame's state. The ZY
			// snap comes last and overrides any height the updates set.
			UpdateState();
			UpdateAnimation();
			
			if(_forceZY){
				Vector3 	objPosition				= _staticObjTransform.position;
				objPosition.y						= objPosition.z * LevelConstants.Z_Y_RATIO;
				_staticObjTransform.position		= objPosition;
			}
		}		
	}
	protected virtual void UpdateAnimation(){
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	protected virtual void UpdateState(){
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual int GetTypeID(){
		return _typeID;
	}
	public virtual Vector3 GetPosition(){
		return _staticObjTransform.position;
	}
	public virtual int GetCollisionRadius(){
		return StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[_typeID];
	}	
	public virtual bool IsToBeDestory(){
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	public virtual void Destory(){
		// Clearing the transform means any later call that reads it, such as GetPosition, fails.
		MonoBehaviour.Destroy(_staticObjTransform.gameObject);
		_staticObjTransform				= null;
	}
	public virtual int GetRuntimeID(){
		return _runtimeID;
	}
	public virtual void SetIsLocal(bool isLocal){
		_isLocal						= isLocal;
	}
}
