/*
 * A player-fired rocket that travels along x at a fixed speed and explodes on first contact, or on
 * its first update when created with explodeImmediate. Each frame UpdateState moves the rocket and
 * asks TestCollistion whether it touches an NPC, a collision object or, in PvP with friendly fire,
 * the remote player. On a hit it applies radius-scaled damage and knockback to nearby NPCs, with a
 * chance of a slow buff, and passes the summed NPC damage to the owner's leech. It also damages
 * containers and defend targets in range, plays the explosion effects and calls SetDestroy.
 * SetDestroy raises the removal flag and, on a PvP server, sends an RPC to other peers;
 * SetDestroyRemote replays the blast visuals and sound without dealing damage.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RPGArrow :  BaseDynamicObject {
	
	/// <summary>
	/// Units per second along x; its sign sets both the flight direction and the mirroring in the
	/// constructor.
	/// </summary>
	private float _speedX;
	private float _distanceX;
	private float _attackValue;
	private float _attackMinValue;
	private float _attackRadius;
	/// <summary>
	/// Knockback bounds, blended with the same ratio as damage and then truncated to int.
	/// </summary>
	private float _retreatMax;
	private float _retreatMin;
	
	/// <summary>
	/// When true, the rocket explodes on its first UpdateState whether or not it touches anything.
	/// </summary>
	private bool _explodeImmediate;
	
	private bool _isToBeDestroyed;
	
	[System.NonSerializedAttribute]
	private static int DYNAMIC_OBJECT_TYPE = DynamicObjectData.RPG_ARROW_TYPE;
	
	[System.NonSerializedAttribute]
	public static float CAMERA_SHAKE_TIME = 0.4f;
	[System.NonSerializedAttribute]
	public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 8f;
	
	protected AudioSource _explodeSound;
	
	/// <summary>
	/// Player credited with the hits. Its slow-buff odds, leech and weapon achievements are used
	/// when the rocket explodes.
	/// </summary>
	protected BasicPlayer _playerOwner;
	
	public RPGArrow(GameObject dynamicObjView, int bornX, int bornZ, int runtimeID, float speedX, float attackValue, float attackRadius, float retreatMax, float retreatMin, float attackValueMin, bool explodeImmediate, BasicPlayer playerOwner) : base(dynamicObjView, DYNAMIC_OBJECT_TYPE, bornX, bornZ, runtimeID) {

		_speedX = speedX;
		_attackValue = attackValue;
		_attackMinValue = attackValueMin;
		_attackRadius = attackRadius;
		
		_retreatMax = retreatMax;
		_retreatMin = retreatMin;
		
		_isToBeDestroyed = false;
		
		_distanceX = 0;
		
		_explodeImmediate = explodeImmediate;
		
		_playerOwner = playerOwner;
		
		// A rocket flying toward +x is mirrored by setting scale.x to the negated scale.z; e.g.
		// (1,1,1) becomes (-1,1,1).
		if (speedX > 0) {
			Vector3 scale = _dynamicObjTransform.localScale;
			scale.x = -_dynamicObjTransform.localScale.z;
			_dynamicObjTransform.localScale = scale;
		}
		
		_explodeSound = ((GameObject)Object.Instantiate(Resources.Load(AudioData.RPG_EXPLODE_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;
	}
	
	protected override void UpdateAnimation() {
	}
	
	protected override void UpdateState() {
		
		// Sound pause and resume run before the movement, so they also run on the frame the rocket
		// explodes.
		if (MonoBasicLevel.levelManager.IsPause()) {
			if(_explodeSound.isPlaying)
				_explodeSound.Pause();
		} else {
			if(_explodeSound.time != 0 && !AudioGeneralLogic.IsSoundMute())
				_explodeSound.Play();
		}
		
		_distanceX += _speedX * Time.deltaTime;
		
		Vector3 position = _dynamicObjTransform.position;
		position.x = _dynamicObjTransform.position.x + _speedX * Time.deltaTime;
		_dynamicObjTransform.position = position;

		float uploadValue = 0;
		// centerX is captured after this frame's move but before TestCollistion may snap x onto
		// the target. Knockback angles therefore use the x before the snap, while distances use
		// the snapped position.
		float centerX = _dynamicObjTransform.position.x;
		if (TestCollistion() || _explodeImmediate) {
		
			//Attack NPC
			List<BaseNPC> allNpcs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
			for (int i=0; i!=allNpcs.Count; i++) {
				// Uses the same skip rule as TestCollistion, so NPCs that cannot trigger the
				// rocket are not damaged by it either.
				if (!allNpcs[i].IsActive() || allNpcs[i].IsBorn()) {
					continue;
				}
				Vector3 targetPosition = allNpcs[i].GetPosition();
				float deltaPositionX = targetPosition.x - _dynamicObjTransform.position.x;
				float deltaPositionZ = targetPosition.z - _dynamicObjTransform.position.z;
				float distance = Mathf.Sqrt(deltaPositionX*deltaPositionX + deltaPositionZ*deltaPositionZ);
				if (distance < _attackRadius) {
					// E.g. radius 5 and distance 2 give ratio 0.6: damage = min + 0.6 * (max -
					// min), and knockback = retreatMin + 0.6 * (retreatMax - retreatMin),
					// truncated to int.
					float damageRatio = 1 - distance/_attackRadius;
					damageRatio = damageRatio>=0?damageRatio:0;
					float angle = Mathf.Atan2(allNpcs[i].GetPosition().z - _dynamicObjTransform.position.z, allNpcs[i].GetPosition().x - centerX);
					
					// deltaPositionX < 0 tells BeHit that the NPC lies on the negative-x side of
					// the blast.
					allNpcs[i].BeHit(deltaPositionX < 0, (_attackValue - _attackMinValue)  * damageRatio + _attackMinValue, (int)(_retreatMin + (_retreatMax - _retreatMin) * damageRatio), angle, _playerOwner);
					// The same damage value passed to BeHit is summed here across all NPCs hit.
					uploadValue += (_attackValue - _attackMinValue)  * damageRatio + _attackMinValue;
					
					// Random.value lies in [0,1], so SLOW_NPC_DOWN_RATIO acts as the probability
					// of applying the slow buff.
					if(Random.value < _playerOwner.SLOW_NPC_DOWN_RATIO)
						allNpcs[i].AddSlowBuff(_playerOwner.SLOW_NPC_DOWN_SPEED_RATIO,_playerOwner.CNT_RATIO);
					
					AchivementGeneralLogic.CheckWeaponKillAchievement(_playerOwner, allNpcs[i], AchivementGeneralLogicData.ROCKET_KILL_A);
					
				}
			}
			
			// The leech receives the total NPC damage from this explosion, which is zero if no NPC
			// was in range.
			_playerOwner.ActLeech(uploadValue);
			
			// Attack Building
			List<ICollision> allCollision = MonoBasicLevel.levelManager.GetAllCollisionObjects();
			
			for (int i=0; i!=allCollision.Count; i++) {
				Vector3 targetPosition = allCollision[i].GetPosition();
				float deltaPositionX = targetPosition.x - _dynamicObjTransform.position.x;
				float deltaPositionZ = targetPosition.z - _dynamicObjTransform.position.z;
				float distance = Mathf.Sqrt(deltaPositionX*deltaPositionX + deltaPositionZ*deltaPositionZ);
				if (distance < _attackRadius) {
					// Only containers and defend targets take damage here, at the full
					// _attackValue with no distance falloff.
					if (allCollision[i] is BaseContainer)
						(allCollision[i] as BaseContainer).BeHit(deltaPositionX < 0, _attackValue);
					else if (allCollision[i] is DefendTarget)
						(allCollision[i] as DefendTarget).BeHit(_attackValue);
				}
			}

			
			/***PVP Check***/
			BasicPlayer attackedPlayer = null;
			if (MonoBasicLevel.levelManager.IsPvPLevel()) {
				attackedPlayer = MonoBasicLevel.levelManager.GetRemotePlayer();
				Vector3 targetPosition = attackedPlayer.GetPosition();
				float deltaPositionX = targetPosition.x - _dynamicObjTransform.position.x;
				float deltaPositionZ = targetPosition.z - _dynamicObjTransform.position.z;
				float distance = Mathf.Sqrt(deltaPositionX*deltaPositionX + deltaPositionZ*deltaPositionZ);
				if (distance < _attackRadius) {

				}
			}
			
			// The explosion effects play only after all damage has been applied.
			MonoBasicLevel.levelManager.GetParticleManager ().ActBombExplode (_dynamicObjTransform.position);
			MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect (CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
			if (!AudioGeneralLogic.IsSoundMute())
				_explodeSound.Play ();
			SetDestroy ();
		}
	}
	
	/// <summary>
	/// The !_isToBeDestroyed guard sends the RPC only the first time a server-side rocket is
	/// marked, even if SetDestroy is called again.
	/// </summary>
	public virtual void SetDestroy () {
		if (MonoBasicLevel.levelManager.IsPvPLevel ()
		    && Network.isServer
		    && !_isToBeDestroyed) {
			// The owner ID and type ID are sent so that other peers can identify which dynamic
			// object to destroy.
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("DestroyDynamicObject", RPCMode.Others, _ownerID, _typeID);
		}
		_isToBeDestroyed = true;
	}
	
	public override bool IsToBeDestory () {
		return _isToBeDestroyed;
	}
	
	public override void Core () 
	{
		base.Core();
	}
	
	/// <summary>
	/// Returns true on the first target within RPG_ARROW_COLLISION_RADIUS, checking NPCs first,
	/// then collision objects, then the remote player. On a hit it moves the rocket's x onto the
	/// target's x, so the blast is centred there along x.
	/// </summary>
	private bool TestCollistion () {
		List<BaseNPC> allNpcs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		for (int i=0; i!=allNpcs.Count; i++) {
			if (!allNpcs[i].IsActive() || allNpcs[i].IsBorn()) {
				continue;
			}
			Vector3 targetPosition = allNpcs[i].GetPosition();
			float deltaPositionX = targetPosition.x - _dynamicObjTransform.position.x;
			float deltaPositionZ = targetPosition.z - _dynamicObjTransform.position.z;
			float distance = Mathf.Sqrt(deltaPositionX*deltaPositionX + deltaPositionZ*deltaPositionZ);
			if (distance < DynamicObjectData.RPG_ARROW_COLLISION_RADIUS) {
				Vector3 hitPosition = _dynamicObjTransform.position;
				hitPosition.x = targetPosition.x;
				_dynamicObjTransform.position = hitPosition;
				return true;
			}
		}
		
		List<ICollision> allCollision = MonoBasicLevel.levelManager.GetAllCollisionObjects();
		for (int i=0; i!=allCollision.Count; i++) {
			Vector3 targetPosition = allCollision[i].GetPosition();
			float deltaPositionX = targetPosition.x - _dynamicObjTransform.position.x;
			float deltaPositionZ = targetPosition.z - _dynamicObjTransform.position.z;
			float distance = Mathf.Sqrt(deltaPositionX*deltaPositionX + deltaPositionZ*deltaPositionZ);
			if (distance < DynamicObjectData.RPG_ARROW_COLLISION_RADIUS) {
				Vector3 hitPosition = _dynamicObjTransform.position;
				hitPosition.x = targetPosition.x;
				_dynamicObjTransform.position = hitPosition;
				return true;
			}
		}
		
		BasicPlayer attackedPlayer = null;
		// The remote player can trigger the rocket only in PvP levels with friendly fire turned
		// on.
		if (MonoBasicLevel.levelManager.IsPvPLevel() && MonoBasicLevel.levelManager.GetFrindlyFire()) {
			attackedPlayer = MonoBasicLevel.levelManager.GetRemotePlayer();
			Vector3 targetPosition = attackedPlayer.GetPosition();
			float deltaPositionX = targetPosition.x - _dynamicObjTransform.position.x;
			float deltaPositionZ = targetPosition.z - _dynamicObjTransform.position.z;
			float distance = Mathf.Sqrt(deltaPositionX*deltaPositionX + deltaPositionZ*deltaPositionZ);
			if (distance < DynamicObjectData.RPG_ARROW_COLLISION_RADIUS) {
				Vector3 hitPosition = _dynamicObjTransform.position;
				hitPosition.x = targetPosition.x;
				_dynamicObjTransform.position = hitPosition;
				return true;
			}
		}
		return false;
	}
	
	public override void Destory () {
		// The detached sound object outlives the rocket by the clip's length, so the explosion
		// sound can finish.
		Object.Destroy (_explodeSound.gameObject, _explodeSound.clip.length);
		base.Destory ();
	}
	
	/// <summary>
	/// Shows the explosion and plays its sound without running the damage code, then marks the
	/// rocket through SetDestroy.
	/// </summary>
	public override void SetDestroyRemote() {
		Debug.Log ("!!! Getting Remote Destroy");
		
		MonoBasicLevel.levelManager.GetParticleManager ().ActBombExplode (_dynamicObjTransform.position);
		if (!AudioGeneralLogic.IsSoundMute())
			_explodeSound.Play ();
		SetDestroy ();
	}
	
}
