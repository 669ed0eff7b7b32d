/*
 * A thrown NPC projectile that flies in an arc from its born point to a target ground point and
 * explodes on landing. The constructor places it at the born x and z with a starting height and
 * attaches a shadow. It also solves for horizontal speeds and an initial vertical speed that bring
 * the height back to zero after NPCData.THROW_DROP_TIME. UpdateState moves the projectile each
 * frame until the flight time runs out, then Explode drops it to ground level, damages the local
 * player by distance, spawns particles, shakes the camera and plays the sound. Destory recycles
 * the shadow and delays removal of the sound object.
 */
using UnityEngine;

[System.Serializable]
public class NPCThrow :  BaseDynamicObject {

	private bool _isToBeDestroyed;
	
	[System.NonSerializedAttribute]
	private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.NPC_THROW_TYPE;

	protected float CAMERA_SHAKE_TIME;
	protected float CAMERA_SHAKE_RANGE;
	
	/// <summary>
	/// Target ground coordinates; the horizontal speeds are derived from these.
	/// </summary>
	protected float _targetX;
	protected float _targetZ;
	
	protected AudioSource _explodeSound;
	
	protected ShadowParticle _shadow;
	
	protected float _speedX;
	protected float _speedZ;
	protected float _speedY;
	/// <summary>
	/// Height above the ground line. The rendered y is z * LevelConstants.Z_Y_RATIO plus this
	/// value.
	/// </summary>
	protected float _currentHeight;
	/// <summary>
	/// Remaining flight time; once it goes below zero, UpdateState calls Explode instead of moving
	/// the projectile.
	/// </summary>
	protected float _leftTime;
	
	/// <summary>
	/// Degrees per second around the local z axis; 720 means two full turns each second.
	/// </summary>
	protected int _rotateSpeed;
	
	public NPCThrow(GameObject dynamicObjView, int bornX, int bornZ, int targetX, int targetZ, int runtimeID) : base (dynamicObjView, DYNAMIC_OBJECT_TYPE, bornX, bornZ, runtimeID, false) {
		CAMERA_SHAKE_TIME = 0.2f;
		CAMERA_SHAKE_RANGE = 3;
		
		_rotateSpeed = 720;
		
		_isToBeDestroyed = false;
		
		_targetX = targetX;
		_targetZ = targetZ;
		
		_explodeSound = ((GameObject)Object.Instantiate(Resources.Load(AudioData.NPC_THROW_EXPLODE_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;
		
		// x and z are written first and y after them, because the ground line's y depends on z
		// through Z_Y_RATIO.
		Vector3 bornPosition = _dynamicObjTransform.position;
		bornPosition.x = bornX;
		_dynamicObjTransform.position = bornPosition;
		bornPosition = _dynamicObjTransform.position;
		bornPosition.z = bornZ;
		_dynamicObjTransform.position = bornPosition;
		bornPosition = _dynamicObjTransform.position;
		bornPosition.y = _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO + NPCData.THROW_BORN_Y;
		_dynamicObjTransform.position = bornPosition;
		
		
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().ActShadow(_dynamicObjTransform, NPCData.THROW_SHADOW_RATIO);
		
		// Constant horizontal speeds cover the whole offset in THROW_DROP_TIME; e.g. an offset of
		// 6 over 1.5 s gives 4 units per second.
		_speedX = (_targetX - _dynamicObjTransform.position.x) / NPCData.THROW_DROP_TIME;
		_speedZ = (_targetZ - _dynamicObjTransform.position.z) / NPCData.THROW_DROP_TIME;
		// Solves H + v0*T + 0.5*g*T^2 = 0 for v0, giving v0 = -H/T - 0.5*g*T; e.g. H = 3, T = 1
		// and g = -10 give v0 = 2, so the projectile rises first and lands at T.
		_speedY = -NPCData.THROW_BORN_Y/NPCData.THROW_DROP_TIME - 0.5f * NPCData.THROW_GRACITY * NPCData.THROW_DROP_TIME;
		
		_currentHeight = NPCData.THROW_BORN_Y;
		_leftTime = NPCData.THROW_DROP_TIME;
		
	}
	
	protected override void UpdateAnimation() {
		Vector3 eulerAngles = _dynamicObjTransform.localEulerAngles;
		// Spins the projectile continuously while it is alive, scaled by frame time.
		eulerAngles.z = _dynamicObjTransform.localEulerAngles.z + _rotateSpeed * Time.deltaTime;
		_dynamicObjTransform.localEulerAngles = eulerAngles;
		
	}
	
	protected virtual bool ExplodeTestPlayer (BasicPlayer player) {
		
		// Distance is measured on the ground plane, so the projectile's height at impact does not
		// matter.
		float deltaPositionX = (player.GetPosition().x - _dynamicObjTransform.position.x);
		float deltaPositionZ = (player.GetPosition().z - _dynamicObjTransform.position.z);
		float distance = Mathf.Sqrt(deltaPositionX*deltaPositionX + deltaPositionZ*deltaPositionZ);
		if (distance < NPCData.THROW_ATTACK_RADIUS) {
			// Linear falloff from full damage at the centre to the minimum at the radius edge, the
			// same as the bomb.
			float valueRatio = 1 - distance/NPCData.THROW_ATTACK_RADIUS;
			valueRatio = valueRatio>=0?valueRatio:0;			
			player.BeAttackLocal(NPCData.GET_THROW_ATTACK_MIN_VALUE(MonoBasicLevel.levelManager.GetNPCHardLevel()) + (NPCData.GET_THROW_ATTACK_VALUE(MonoBasicLevel.levelManager.GetNPCHardLevel()) - NPCData.GET_THROW_ATTACK_MIN_VALUE(MonoBasicLevel.levelManager.GetNPCHardLevel())) * valueRatio, false);
		}

		return false;
	}
	
	protected virtual void Explode () {
		
		ExplodeTestPlayer(MonoBasicLevel.levelManager.GetPlayer());
		
		// Snaps y onto the ground line so the explosion effect spawns at ground height rather than
		// at the last point in the air.
		Vector3 groundPosition = _dynamicObjTransform.position;
		groundPosition.y = _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO;
		_dynamicObjTransform.position = groundPosition;
		MonoBasicLevel.levelManager.GetParticleManager ().ActNPCThrow_Explode (_dynamicObjTransform.position);
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect (CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		if (!AudioGeneralLogic.IsSoundMute())
			_explodeSound.Play ();
		_isToBeDestroyed = true;
	}
	
	protected override void UpdateState() {
		
		_leftTime -= Time.deltaTime;
		if (_leftTime < 0) {
			Explode ();
		} else {
			// The horizontal axes move at constant speed. The height advances by the current
			// vertical speed, and only then is gravity added to that speed for the next frame.
			Vector3 position = _dynamicObjTransform.position;
			position.x = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
			_dynamicObjTransform.position = position;
			position = _dynamicObjTransform.position;
			position.z = _dynamicObjTransform.position.z + _speedZ * Time.deltaTime;
			_dynamicObjTransform.position = position;
			_currentHeight += _speedY * Time.deltaTime;
			_speedY += NPCData.THROW_GRACITY * Time.deltaTime;
			
			position = _dynamicObjTransform.position;
			// Rebuilds y from the new z plus the flight height, so the arc follows the tilted
			// ground line.
			position.y = _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO + _currentHeight;
			_dynamicObjTransform.position = position;
		}
	
		
		// The pause handling runs every frame after the movement, whether or not the projectile
		// exploded this frame.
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
		Object.Destroy (_explodeSound.gameObject, _explodeSound.clip.length);
		// The shadow is recycled and the field cleared, so a second Destory call skips this step.
		if (_shadow != null) {
			_shadow.SetRecycle();
			_shadow = null;
		}
		base.Destory();
	}
	
}
