/*
 * A timed NPC bomb that sits in place and explodes when its fuse runs out. The constructor loads
 * an explosion sound and stretches the fuse animation to last the bomb's whole lifetime. It also
 * starts fade flashers on the bomb skin and on its ground marker. Each frame UpdateState counts
 * the time down; once it drops below zero, Explode damages the local player by distance, spawns
 * particles, shakes the camera, plays the sound and sets the flag that IsToBeDestory returns.
 */
using UnityEngine;

[System.Serializable]
public class NPCBomb :  BaseDynamicObject {

	/// <summary>
	/// Set by Explode and returned by IsToBeDestory.
	/// </summary>
	private bool _isToBeDestroyed;

	/// <summary>
	/// Seconds left before detonation. It starts at NPCData.BOMB_EXIST_TIME and UpdateState
	/// subtracts Time.deltaTime from it.
	/// </summary>
	private float _existTimeLeft;
	
	[System.NonSerializedAttribute]
	private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.NPC_BOMB_TYPE;

	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;
	
	protected AudioSource _explodeSound;
	
	protected Flasher _fadeFlasher;
	[System.NonSerializedAttribute]
	protected static Color FADE_FLASH_COLOR = new Color(1,1,1,1);
	[System.NonSerializedAttribute]
	protected static Color FADE_FLASH_ORIGIN_COLOR = new Color(1,1,1,0);
	[System.NonSerializedAttribute]
	protected static float FADE_FLASH_UP_TIME = 0.5f;
	[System.NonSerializedAttribute]
	protected static float FADE_FLASH_HOLD_TIME = 1000000000;
	[System.NonSerializedAttribute]
	protected static float FADE_FLASH_DOWN_TIME;
	[System.NonSerializedAttribute]
	protected static int FADE_FLASH_TIMES = 1;
	protected Flasher _groundFadeFlasher;

	public NPCBomb(GameObject dynamicObjView, int bornX, int bornZ, int runtimeID) : base (dynamicObjView, DYNAMIC_OBJECT_TYPE, bornX, bornZ, runtimeID) {
		CAMERA_SHAKE_TIME = 0.2f;
		CAMERA_SHAKE_RANGE = 3;
		
		_isToBeDestroyed = false;
		_existTimeLeft = NPCData.BOMB_EXIST_TIME;
		
		// The sound sits on its own instantiated GameObject rather than on the bomb view, so
		// Destory can keep it alive after the bomb is removed.
		_explodeSound = ((GameObject)Object.Instantiate(Resources.Load(AudioData.NPC_BOMB_EFFECT_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;
		// Sets the playback speed so that one pass of the clip spans the bomb's lifetime; e.g. a 2
		// s clip with a 4 s lifetime plays at speed 0.5.
		_dynamicObjAnimation["NPCBombAni"].speed = _dynamicObjAnimation["NPCBombAni"].length/NPCData.BOMB_EXIST_TIME;
		_dynamicObjAnimation.Play("NPCBombAni");
		
		_fadeFlasher = new Flasher(_dynamicObjTransform.Find("NPCBomb_Skin").renderer as SkinnedMeshRenderer, FADE_FLASH_COLOR, FADE_FLASH_UP_TIME, FADE_FLASH_HOLD_TIME, FADE_FLASH_DOWN_TIME, Flasher.MAINCOLOR, FADE_FLASH_ORIGIN_COLOR);
		((MeshRenderer)_dynamicObjTransform.Find("BombGround").GetComponent(typeof(MeshRenderer))).material.shader=Shader.Find ("lanraRa/Both Side Vertex Lit With Color Effect For Platform Object");
		_groundFadeFlasher = new Flasher(((MeshRenderer)_dynamicObjTransform.Find("BombGround").GetComponent(typeof(MeshRenderer))), FADE_FLASH_COLOR, FADE_FLASH_UP_TIME, FADE_FLASH_HOLD_TIME, FADE_FLASH_DOWN_TIME, Flasher.MAINCOLOR, FADE_FLASH_ORIGIN_COLOR);
		
		_fadeFlasher.ActFlash(FADE_FLASH_TIMES);
		_groundFadeFlasher.ActFlash(FADE_FLASH_TIMES);
	}
	
	protected override void UpdateAnimation() {
		// Both flashers were started together with the same timings, so only the skin flasher's
		// state is checked to drive both.
		if (_fadeFlasher.IsActing()) {
			_fadeFlasher.Core();
			_groundFadeFlasher.Core();
		}
	}
	
	protected virtual bool ExplodeTestPlayer (BasicPlayer player) {
		
		// Distance is measured on the ground plane (x and z only), so height is ignored.
		float deltaPositionX = (player.GetPosition().x - _dynamicObjTransform.position.x);
		float deltaPositionZ = (player.GetPosition().z - _dynamicObjTransform.position.z);
		float distance = Mathf.Sqrt(deltaPositionX*deltaPositionX + deltaPositionZ*deltaPositionZ);
		if (distance < NPCData.BOMB_ATTACK_RADIUS) {
			// Damage falls linearly from the full value at the centre to the minimum at the radius
			// edge; e.g. radius 4 and distance 1 give ratio 0.75, so the damage is min + 0.75 *
			// (max - min).
			float valueRatio = 1 - distance/NPCData.BOMB_ATTACK_RADIUS;
			valueRatio = valueRatio>=0?valueRatio:0;			
			player.BeAttackLocal(NPCData.GET_BOMB_ATTACK_MIN_VALUE(MonoBasicLevel.levelManager.GetNPCHardLevel()) + (NPCData.GET_BOMB_ATTACK_VALUE(MonoBasicLevel.levelManager.GetNPCHardLevel()) - NPCData.GET_BOMB_ATTACK_MIN_VALUE(MonoBasicLevel.levelManager.GetNPCHardLevel())) * valueRatio, false);
		}
		
		return false;
	}
	
	protected virtual void Explode () {
		
		ExplodeTestPlayer(MonoBasicLevel.levelManager.GetPlayer());
		
		MonoBasicLevel.levelManager.GetParticleManager ().ActNPCBombExplode (_dynamicObjTransform.position);
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect (CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		if (!AudioGeneralLogic.IsSoundMute())
			_explodeSound.Play ();
		_isToBeDestroyed = true;
	}
	
	protected override void UpdateState() {
		
		_existTimeLeft -= Time.deltaTime;
		if (_existTimeLeft < 0) {
			Explode ();
		}
		
		// While the level is paused, a playing explosion sound is paused. Once unpaused, a sound
		// whose time is nonzero, meaning it has already started, is played again unless sound is
		// muted.
		if (MonoBasicLevel.levelManager.IsPause()) {
			if(_explodeSound.isPlaying)
				_explodeSound.Pause();
		} else {
			if(_explodeSound.time != 0 && !AudioGeneralLogic.IsSoundMute())
				_explodeSound.Play();
		}
	
	}
	
	public override bool IsToBeDestory () {
		return _isToBeDestroyed;
	}
	
	public override void Destory () {
		// The sound object is destroyed only after the clip's length, so an explosion that has
		// just started can finish playing.
		Object.Destroy (_explodeSound.gameObject, _explodeSound.clip.length);
		base.Destory ();
	}
	
}
