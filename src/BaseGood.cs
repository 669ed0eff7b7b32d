/*
 * Base for pickup items on a level. Each item is born for half a second, stays alive until it is
 * picked up or its lifetime runs out, and the DIE state marks it for removal. Construction loads
 * the pickup sound, a shadow, a particle effect and a per-type flasher that blinks the item near
 * expiry. UpdateState advances the timers and the flasher. Active handles the pickup, and
 * subclasses add their own effect after calling it.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class BaseGood : BaseStaticObject{
	
	[NonSerialized]private static string BORN_ANI = "StaticObjectBorn";
	[NonSerialized]private static int DIE = 1;
	[NonSerialized]private static int BORN = 2;
	[NonSerialized]private static int ALIVE = 0;
	/// <summary>
	/// Counts down only in the BORN state; at zero or below, the state moves to ALIVE.
	/// </summary>
	private float _bornTimeLeft = 0.5f;
	private AudioSource _activeSound;
	private ShadowParticle _shadow;
	private GameObject _particleEffect;
	/// <summary>
	/// The constructor overwrites this with its particleEffect argument before Init loads it.
	/// </summary>
	protected string PARTICLE_EFFECT_RESOURCES_PATH = "Effect/PureParticle/MedicItemParticle";
	
	
	
	/// <summary>
	/// Starts at StaticObjectData.LIFE_TIME and falls every frame in every state; at or below zero
	/// the item dies.
	/// </summary>
	private float _lifeTimeLeft;
	
	protected Flasher _fadeOutFlasher;
	
	public BaseGood(Transform staticObjTrans, int typeID, int bornX, int bornZ, int runtimeID, string particleEffect):base(staticObjTrans,typeID,bornX,bornZ, runtimeID){
		PARTICLE_EFFECT_RESOURCES_PATH = particleEffect;
		
		Init();
	}

	protected virtual void Init () {
		_currentState = BORN;	
		
		
		_activeSound = ((GameObject)GameObject.Instantiate(Resources.Load(AudioData.GOOD_ACTIVE_SOUND_RESOURCE_PATH[_typeID]) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
		_activeSound.loop = false;
		
		
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().ActShadow(_staticObjTransform);
		
		_particleEffect = (GameObject)GameObject.Instantiate(Resources.Load(PARTICLE_EFFECT_RESOURCES_PATH) as GameObject);
		// The effect is placed on the item, then shifted 5 units along z.
		_particleEffect.transform.position = _staticObjTransform.position;
		Vector3 v = _particleEffect.transform.position;
		float z = v.z + 5;
		v.z = z;
		_particleEffect.transform.position = v;
		
		_particleEffect.transform.FindChild("GoodItemParticle").renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		
		// Each known type gets a flasher on its own skin renderer, and any other type id throws.
		// The infinite type also gets a lifetime of 999999999 seconds, so in practice it never
		// expires or flashes.
		_lifeTimeLeft = StaticObjectData.LIFE_TIME;
		
		if(_typeID == StaticObjectData.AMMO_01_TYPE)
			_fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Ammo_01_Ani/Ammo_01_Skin1").renderer, StaticObjectData.GOOD_FLASH_COLOR,
				StaticObjectData.GOOD_FLASH_UP_TIME,StaticObjectData.GOOD_FLASH_HOLD_TIME,StaticObjectData.GOOD_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
		else if(_typeID == StaticObjectData.MONEY_01_TYPE)
			_fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Money_01_Ani/Money_01_Skin2").renderer, StaticObjectData.GOOD_FLASH_COLOR,
				StaticObjectData.GOOD_FLASH_UP_TIME,StaticObjectData.GOOD_FLASH_HOLD_TIME,StaticObjectData.GOOD_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
		else if(_typeID == StaticObjectData.MONEY_02_TYPE)
			_fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Money_02_Ani/Money_02_Skin2").renderer, StaticObjectData.GOOD_FLASH_COLOR,
				StaticObjectData.GOOD_FLASH_UP_TIME,StaticObjectData.GOOD_FLASH_HOLD_TIME,StaticObjectData.GOOD_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
		else if(_typeID == StaticObjectData.MEDIC_01_TYPE)
			_fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Medic_01_Ani/Medic_01_Skin").renderer, StaticObjectData.GOOD_FLASH_COLOR,
				StaticObjectData.GOOD_FLASH_UP_TIME,StaticObjectData.GOOD_FLASH_HOLD_TIME,StaticObjectData.GOOD_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
		else if(_typeID == StaticObjectData.INFINITE_01_TYPE){
			_fadeOutFlasher = new Flasher(_staticObjTransform.FindChild("Infinite_01_Ani/Infinite_01_Skin").renderer, StaticObjectData.GOOD_FLASH_COLOR,
				StaticObjectData.GOOD_FLASH_UP_TIME,StaticObjectData.GOOD_FLASH_HOLD_TIME,StaticObjectData.GOOD_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
			_lifeTimeLeft = 999999999;
		}
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	protected override void UpdateAnimation () {
		if(_currentState == ALIVE){
			
		}
		else if(_currentState == BORN)
			_staticObjAnimation.Play(BORN_ANI);
		else if(_currentState == DIE)
			return;
		else
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	
	protected override void UpdateState () {
		
		_lifeTimeLeft -= Time.deltaTime;
		
		if(_currentState == BORN){
			_bornTimeLeft -= Time.deltaTime;
			if(!(_bornTimeLeft>0)){
				_currentState = ALIVE;
			}
		}
		
		// Once remaining life is at or below FLASH_TIME, a new flash run starts whenever the
		// previous one ends, so the item blinks until it dies. The flasher is stepped every frame.
		if(!(_lifeTimeLeft>StaticObjectData.FLASH_TIME) && !_fadeOutFlasher.IsActing()){
			_fadeOutFlasher.ActFlash(StaticObjectData.GOOD_FLASH_TIMES);
		}
		_fadeOutFlasher.Core();
		
		if(!(_lifeTimeLeft>0)){
			_currentState = DIE;
		}
	}
	
	/// <summary>
	/// Plays the pickup sound unless sound is muted, and marks the item for removal.
	/// </summary>
	public virtual void Active(bool isLocal){	
		if(!AudioGeneralLogic.IsSoundMute())
			_activeSound.Play();
		_currentState = DIE;
	}
	
	public override bool IsToBeDestory(){
		return _currentState == DIE;
	}
	
	public override void Core () {
		base.Core ();
		// Pauses the pickup sound while the level is paused. Afterwards, a sound with a nonzero
		// playback position is played again.
		if(MonoBasicLevel.levelManager.IsPause()){
			if(_activeSound.isPlaying)
				_activeSound.Pause();
		}
		else{
			if(_activeSound.time != 0){
				if(!AudioGeneralLogic.IsSoundMute())
					_activeSound.Play();
			}
		}
	}
	
	public override void Destory () {
		if(_shadow != null){
			_shadow.SetRecycle();
			_shadow = null;
		}
		
		// The sound object outlives the item by one clip length so the pickup sound can finish.
		GameObject.Destroy(_activeSound.gameObject,_activeSound.clip.length);
		if(_particleEffect)
			GameObject.Destroy(_particleEffect);
		base.Destory ();
	}
	
	public virtual void SetDestroy(){
		_currentState = DIE;
	}
}
