/*
 * A trigger area that spawns a lifted particle effect, waits half a second in BORN, then becomes
 * ALIVE. While ALIVE, each frame it measures player distance on the XZ plane and switches to DIE
 * once a player is inside the type's collision radius. BaseStaticObject.Core drives these steps
 * through UpdateState. IsToBeDestory turns true in DIE, and Destory removes the particle before
 * the base object.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseArea : BaseStaticObject{		
	// Animation
	[NonSerialized] 
	protected static int ALIVE				= 0;
	[NonSerialized] 
	protected static int DIE				= 1;
	[NonSerialized] 
	protected static int BORN				= 2;
	
	protected 	float			_bornTimeLeft		= 0;
	
 	protected	string			PARTICLE_EFFECT_RESOURCES_PATH	= "Effect/PureParticle/DestinationParticle";
	GameObject 	_particleEffect	= null;
	
	public BaseArea(Transform staticObjTrans, int typeID, int bornX, int bornZ, int runtimeID):base(staticObjTrans, typeID, bornX, bornZ, runtimeID){	
		// Half-second grace period before the area can trigger. It is set before Init runs, so a
		// subclass overriding Init already sees it.
		_bornTimeLeft				= 0.5f;
		Init();
	}
	protected virtual void Init(){
		_currentState				= BORN;
		
		_particleEffect				= (GameObject) MonoBehaviour.Instantiate(Resources.Load(PARTICLE_EFFECT_RESOURCES_PATH) as GameObject);
		_particleEffect.transform.position	= _staticObjTransform.position;
		Vector3 	particlePosition		= _particleEffect.transform.position;
		// Raises the effect 500 units above the area's ground position.
		particlePosition.y 				+=	500;
		_particleEffect.transform.position	= particlePosition;
		_particleEffect.renderer.materials[0].renderQueue	= ParticleData.PURE_PARTICLE_RENERDER_QUEUE;

	}	

	protected override void UpdateAnimation(){
		// Core calls this every unpaused frame, so each concrete area must override it or the
		// frame throws.
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	protected override void UpdateState(){
		if(_currentState == BORN){
			_bornTimeLeft	-= Time.deltaTime;
			if(_bornTimeLeft <= 0)
				_currentState	= ALIVE;
		}
		else if(_currentState == ALIVE){
			if(MonoBasicLevel.levelManager.IsPvPLevel()){
				// In PvP only the server tests both players, so a client never triggers the area
				// itself.
				if(Network.isServer){
					TestPlayerActive(MonoBasicLevel.levelManager.GetPlayer());
					TestPlayerActive(MonoBasicLevel.levelManager.GetRemotePlayer());
				}
			}
			else{
				TestPlayerActive(MonoBasicLevel.levelManager.GetPlayer());
			}
		}
		else if(_currentState == DIE){
		}
	}
	void TestPlayerActive(BasicPlayer player){			
		Vector3 	playerPos	= player.GetPosition();
		float 		distance	= Vector2.Distance(new Vector2(playerPos.x, playerPos.z), 
												new Vector2(_staticObjTransform.position.x, _staticObjTransform.position.z)); 
					
		// Example: a player at x=3, z=4 and an area at the origin are 5 apart. This triggers only
		// if the type's radius is greater than 5.
		if(distance < StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[_typeID])	{
			Active();
		}
	}			
	
	public virtual void Active(){
		_currentState	= DIE;
	}
	
	public override bool IsToBeDestory(){
		return _currentState == DIE;
	}	
	public override void Destory(){
		if(_particleEffect)
			MonoBehaviour.Destroy(_particleEffect);
		base.Destory();
	}
}
