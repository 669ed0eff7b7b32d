/*
 * A breakable container with hit points. It can fall in from above, flashes when struck, explodes
 * at zero HP and spawns the goods in its drop list. BeHit applies the flash; on the local side it
 * passes damage to HandleHit and, in PvP, sends the hit to the other peers by RPC with the runtime
 * id. HandleHit runs the explosion, the sound and the drops. While _drop is set, UpdateState
 * simulates gravity and up to two rebounds with _forceZY off, so the base class does not snap the
 * height mid-fall. Core also pauses and resumes the explode sound with the level and drives the
 * flasher.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BaseContainer : BaseStaticObject{	
	protected 	Flasher			_hitFlasher 		= null;
	protected 	XPer			_HP					= null;
	
	protected	List<int>		_dropList			= null;
	
	protected 	AudioSource		_explodeSound		= null;

	[NonSerialized]
	protected static float DROP_HEIGHT				= 780;
	[NonSerialized]
	protected static float DROP_GRAVITY				= 4000f;
	[NonSerialized]
	protected static float BOUNCE_STOP_SPEED		= -100f;
	[NonSerialized]
	protected static float BOUNCE_SPEED_RATIO		= 0.2f;
	
	/// <summary>
	/// True while the container is still falling. It blocks hits and keeps ZY snapping off.
	/// </summary>
	protected 			bool _drop					= false;
	protected 			float _dropSpeed			= 0;
	/// <summary>
	/// Ground contacts left before the fall is forced to stop; each contact in UpdateState uses
	/// one.
	/// </summary>
	protected 			int _bounceTimes			= 3;
	
	ShadowParticle 		_shadow						= null; 
	
	//particle effect
	[NonSerialized]
	static string PARTICLE_EFFECT_RESOURCES_PATH= "Effect/PureParticle/ContainerExplodeParticle";
	GameObject _particleEffect						= null;
	protected BaseContainer(Transform staticObjTrans, int typeID, int bornX, int bornZ, int runtimeID, bool drop):base(staticObjTrans, typeID, bornX, bornZ, runtimeID){
		_drop						= drop;
		Init();
	}
		
	public BaseContainer(Transform staticObjTrans, int typeID, int bornX, int bornZ, List<int> dropList, int runtimeID, bool drop):
		this(staticObjTrans, typeID, bornX, bornZ, runtimeID, drop){
		// Set after the chained constructor's Init, which nulls the list, so this assignment must
		// stay after that call.
		_dropList						= dropList;
		
		// Shadow
		_shadow							= MonoBasicLevel.levelManager.GetParticleManager().ActShadow(_staticObjTransform);
	}
	
	protected virtual void Init(){
		_dropList						= null;
		_HP								= new XPer(StaticObjectData.HP_MAX_VALUE[_typeID]);
		_hitFlasher						= new Flasher(
			(Renderer) _staticObjTransform.GetComponentInChildren(typeof(Renderer)), 
			StaticObjectData.HIT_FLASH_COLOR, 
			StaticObjectData.HIT_FLASH_UP_TIME, StaticObjectData.HIT_FLASH_HOLD_TIME, StaticObjectData.HIT_FLASH_DOWN_TIME,
			Flasher.EMISSION);
		_explodeSound					= (AudioSource)((GameObject)MonoBehaviour.Instantiate(Resources.Load(AudioData.CONTAINER_EXPLODE_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource));
		_explodeSound.loop				= false;
		
		// A falling container starts DROP_HEIGHT (780) above its ground height, with zero speed.
		if(_drop){
			_forceZY				= false;
			Vector3 	dropPosition	= _staticObjTransform.position;
			dropPosition.y 				= DROP_HEIGHT + dropPosition.y;
			_staticObjTransform.position = dropPosition;
			this._dropSpeed = 0;
		}
	}
	
	protected override void UpdateAnimation(){
	}
	protected override void UpdateState(){
		if(_drop){
			// Speed is negative while falling and gains -4000 per second, e.g. a 0.02 s frame adds
			// -80.
			_dropSpeed						-= Time.deltaTime * DROP_GRAVITY;
			Vector3 	dropPosition;
			// Ground height is z * Z_Y_RATIO, and the container only moves while it is above that
			// height.
			if(_staticObjTransform.position.y > _staticObjTransform.position.z * LevelConstants.Z_Y_RATIO){
				dropPosition				= _staticObjTransform.position;
				dropPosition.y 				= dropPosition.y + this._dropSpeed * Time.deltaTime;
				_staticObjTransform.position = dropPosition;
			}
			// Checked again after the move, so a landing is handled in the same frame the
			// container reaches or passes the ground.
			if(_staticObjTransform.position.y <= _staticObjTransform.position.z * LevelConstants.Z_Y_RATIO){
				_bounceTimes--;
				// The fall stops when impact speed is above -100 (slower) or no contacts remain.
				// With 3 starting contacts, there are at most two rebounds.
				if(_dropSpeed > BOUNCE_STOP_SPEED || _bounceTimes <= 0){
					dropPosition				= _staticObjTransform.position;
					dropPosition.y 				= dropPosition.z * LevelConstants.Z_Y_RATIO;
					_staticObjTransform.position = dropPosition;
					_drop						= false;
					_forceZY					= true;
				}
				else{
					// A rebound reverses the speed at 20%, e.g. landing at -1000 leaves at +200.
					_dropSpeed					= -_dropSpeed * BOUNCE_SPEED_RATIO;				
					dropPosition				= _staticObjTransform.position;
					// One unit above ground, so next frame the container still counts as airborne
					// and the move step runs.
					dropPosition.y 				= dropPosition.z * LevelConstants.Z_Y_RATIO + 1;
					_staticObjTransform.position = dropPosition;
				}
			}
		}
	}
	
	/// <summary>
	/// Removal depends only on HP, so an emptied container is reported for destruction at once.
	/// </summary>
	public override bool IsToBeDestory (){
		return _HP.IsEmpty();
	}
	
	public virtual void BeHit(bool attackFaceLeft, float attackValue){
		// Hits are ignored while falling and once HP is empty, so a container cannot explode
		// twice.
		if(_drop) return;
		
		// Container
 		if(_HP.IsEmpty())	return;		
		
		// Flasher
		_hitFlasher.ActFlash(StaticObjectData.HIT_FLASH_TIMES);
		
		// Do hit only in local side.
		if(_isLocal){
			HandleHit(attackFaceLeft, attackValue);
			
			if(MonoBasicLevel.levelManager.IsPvPLevel()){
		        MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyHitContainer", RPCMode.Others,
		                                                              _runtimeID, 
		                                                              attackFaceLeft,
		                                                              attackValue);
				
			}
		}
	}	
	public virtual void HandleHit(bool attackFaceLeft, float attackValue){
		_HP.DecreaseValueSafe(attackValue);

		if(_HP.IsEmpty()){
			ActExplode();
			// Explosion and sound play on each side that handles the hit, while goods are spawned
			// only on the local side.
			if(!AudioGeneralLogic.IsSoundMute())	_explodeSound.Play();
			
			// Drop goods only in local side.
			if(_isLocal)							DropGood();
		}
	}

	public override void Core(){
		base.Core();
		
		// Sound
		if(MonoBasicLevel.levelManager.IsPause()){
			if(_explodeSound.isPlaying)				_explodeSound.Pause();
		}
		else{
			// A time other than zero marks a clip paused mid-play rather than one never started.
			if(!_explodeSound.isPlaying && _explodeSound.time != 0 && !AudioGeneralLogic.IsSoundMute())
				_explodeSound.Play();
		}
		
		// Hit flasher
		_hitFlasher.Core();
	}
	
	/// <summary>
	/// Adds the shared container explosion from the particle manager, then its own effect shifted
	/// 30 down in z and 80 up in y.
	/// </summary>
	protected virtual void ActExplode(){	
		MonoBasicLevel.levelManager.GetParticleManager().ActContainerExplode(_staticObjTransform.position);
		
		_particleEffect				= (GameObject) MonoBehaviour.Instantiate(Resources.Load(PARTICLE_EFFECT_RESOURCES_PATH) as GameObject);
		_particleEffect.transform.position	= _staticObjTransform.position;
		Vector3 	particlePosition		= _particleEffect.transform.position;
		particlePosition.z 				-= 30;
		_particleEffect.transform.position	= particlePosition;
		particlePosition				= _particleEffect.transform.position;
		particlePosition.y 				+=	80;
		_particleEffect.transform.position	= particlePosition;
		_particleEffect.renderer.materials[0].renderQueue	= ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
	}
	/// <summary>
	/// A null list drops nothing, and an empty list runs the loop zero times.
	/// </summary>
	protected virtual void DropGood(){
		// No drop good.
		if(_dropList == null) return;
		
		// Only one drop good.
		if(_dropList.Count == 1){
			MonoBasicLevel.levelManager.GetStaticObjectManager().CreateSpecificContainerGood(_staticObjTransform.position, _dropList[0]);
			return;
		}
		
		for(int i = 0; i < _dropList.Count; i++){					
			// With several goods, each gets a random offset inside DROP_GOOD_RADIUS. The circle's
			// x and y map to world x and z.
			Vector2	random	=	UnityEngine.Random.insideUnitCircle * StaticObjectData.DROP_GOOD_RADIUS;
			MonoBasicLevel.levelManager.GetStaticObjectManager().CreateSpecificContainerGood(
				new Vector3(_staticObjTransform.position.x + random.x, 
					_staticObjTransform.position.y, 
					_staticObjTransform.position.z + random.y), _dropList[i]);
		}
	}
	  
	/// <summary>
	/// The shadow is handed back to its manager through SetRecycle rather than destroyed.
	/// </summary>
	public override void Destory(){
		if(_shadow != null){
			_shadow.SetRecycle();
			_shadow							= null;
		}
		
		// The sound lives on its own object, so delaying its destruction by the clip length lets
		// an explosion that has just started finish playing.
		MonoBehaviour.Destroy(_explodeSound.gameObject, _explodeSound.clip.length);

		base.Destory();
	}
}
