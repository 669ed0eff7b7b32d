/*
 * A thrown mine. Once it stops moving it lies flat at ground height and waits a short arming
 * delay. After that, every frame it looks for an active, fully spawned NPC close by, and explodes
 * when it finds one. The explosion damages and knocks back NPCs within _attackRadius, scaled by
 * distance, and gives the total damage back to the owner as leech. It also hits containers and
 * defend targets in range at full value, then plays effects and destroys itself. SetDestroyRemote
 * plays only the effects, and Abandon swaps in a separate sound and particle.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Thrower_5 : BaseThrower
{	
	//-----------------------------------Constants
	protected float CAMERA_SHAKE_TIME = 0.2f;
	protected float CAMERA_SHAKE_RANGE = 3f;
	
	/// <summary>
	/// Damage at the centre of the blast; _attackMinValue is the damage at the very edge of the
	/// radius.
	/// </summary>
	private float _attackValue;
	private float _attackMinValue;
	
	private float _attackRadius;		//the max explode affect radius

	/// <summary>
	/// Knockback range, blended by distance in the same way as damage.
	/// </summary>
	private float _retreatMax;
	private float _retreatMin;
	
	[System.NonSerialized]
	static float FINAL_ROTATION;
	
	[System.NonSerialized]
	static int DYNAMID_OBJECT_TYPE = DynamicObjectData.THROW_E_TYPE;
	
	[System.NonSerialized]
	static float WAIT_TIME = 0.5f;
	
	/// <summary>
	/// Set only by TriggerStopMovementLogic; until then UpdateState never checks for nearby NPCs.
	/// </summary>
	private bool _plantReady;
	private float _waitTimeLeft;
	
	//-----------------------------------Constructors
	
	public Thrower_5(GameObject dynamicObjView,
	                 int      runtimeID,
	                 Vector3  activePos,
	                 bool     attackFaceLeft, 
	                 Vector2 xSpeedRange, 
	                 Vector2 ySpeedRange,
	                 Vector2 zSpeedRange,
	                 int angleSpeed,
	                 int hitGroundTotalCount,
	                 BasicPlayer playerOwner,
	                 float attackValue,
	                 float attackRadius,
	                 float retreatMax,
	                 float retreatMin,
	                 float attackValueMin,
	                 float slowRatio,
	                 int limitedNumber):base(dynamicObjView,DYNAMID_OBJECT_TYPE,
	                                       runtimeID,
		    	                           activePos,
		    	                           attackFaceLeft,
		    	                           xSpeedRange, 
		                                   ySpeedRange,
		                                   zSpeedRange,
		                                   angleSpeed,
		                                   hitGroundTotalCount,
		    	                           playerOwner,
		    			                   false,
		    			                   slowRatio,
		    	                           Throw_E_Data.SHADOW_RATIO,
		    	                           AudioData.RPG_EXPLODE_SOUND_RESOURCE_PATH)
	{        
		_attackValue = attackValue;
		_attackMinValue = attackValueMin;	
		_attackRadius = attackRadius;
		_retreatMax = retreatMax;
		_retreatMin = retreatMin;
		_plantReady = false;
	}
		
	//-----------------------------------Overrides
	public override void Abandon()
	{
		// The explode sound object is destroyed and replaced by the abandon sound, so an abandoned
		// mine never plays its blast sound.
		GameObject.Destroy(_explodeSound.gameObject);
		// Loop is turned off on the next line so the clip plays once.
		_explodeSound = ((GameObject)GameObject.Instantiate(Resources.Load(AudioData.THROW_ABANDON_SOUND_RESOURCE_PATH) as GameObject)).GetComponent(typeof(AudioSource)) as AudioSource;
		_explodeSound.loop = false;
		// Abandon shows the container-explode particle instead of the bomb explosion and deals no
		// damage.
		MonoBasicLevel.levelManager.GetParticleManager().ActContainerExplode(_dynamicObjTransform.position);
		if (!AudioGeneralLogic.IsSoundMute())
			_explodeSound.Play();
		SetDestroy();
	}
	
	//override if has difference
	protected virtual void Explode()      
	{
		//find npc in the explode range and do injury
		float leechValue = 0;
		
		float dynamicObjX = _dynamicObjTransform.position.x;
		List<BaseNPC> activeNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		for(int i=0;i<activeNPCs.Count;++i)
		{
			if(activeNPCs[i].IsActive() == false || activeNPCs[i].IsBorn())
				continue;
			
			Vector3 activeNPCPos = activeNPCs[i].GetPosition();
			
			// Distance is measured on the XZ ground plane only; height is ignored.
			float dX = activeNPCPos.x - _dynamicObjTransform.position.x;	//get the radius
			float dZ = activeNPCPos.z - _dynamicObjTransform.position.z;
			float currentDistance = Mathf.Sqrt( dX*dX + dZ*dZ) ;
			
			if(currentDistance < _attackRadius)	//means injury
			{
				// Linear falloff. With radius 10 and distance 4, effectRatio is 0.6. With damage
				// 100/20 that gives 20 + 80*0.6 = 68. With retreat 10/2 it gives 2 + 8*0.6 = 6.8,
				// which the int cast below truncates to 6.
				float effectRatio = 1 - currentDistance / _attackRadius;
				if(effectRatio < 0)
					effectRatio = 0;
				
				//3D position cast to 2D position
				float angVal = Mathf.Atan2(activeNPCs[i].GetPosition().z - _dynamicObjTransform.position.z,activeNPCs[i].GetPosition().x - dynamicObjX);
				
				// The first argument is true when the NPC is left of the mine, so it is pushed
				// away from the blast.
				activeNPCs[i].BeHit(dX < 0 ,
									(_attackValue - _attackMinValue ) * effectRatio + _attackMinValue,
									(int)(_retreatMin + (_retreatMax - _retreatMin ) * effectRatio),
									angVal,
									_playerOwner);	//the send of explode will move to the left, so use < 0
				// Adds the same amount dealt to each hit NPC; ActLeech is called once below, even
				// when nothing was hit.
				leechValue += (_attackValue - _attackMinValue ) * effectRatio + _attackMinValue;
				
				// Slow is rolled separately for each NPC hit.
				if(Random.value < _playerOwner.SLOW_NPC_DOWN_RATIO)
				{
					activeNPCs[i].AddSlowBuff(_playerOwner.SLOW_NPC_DOWN_SPEED_RATIO,_playerOwner.CNT_RATIO);	
				}
				
				AchivementGeneralLogic.CheckWeaponKillAchievement(_playerOwner,activeNPCs[i],AchivementGeneralLogicData.MINE_KILL_A);
			}
		}
		
		_playerOwner.ActLeech(leechValue);
		
		List<ICollision> activeCollisions = MonoBasicLevel.levelManager.GetAllCollisionObjects();
		for(int i=0;i<activeCollisions.Count;++i)
		{
			//NOTE:for now we only have the containers and defendtarger which can be hit
			//		NPC excluded,because it can be killed by the explode
			
			Vector3 activeNPCPos = activeCollisions[i].GetPosition();
			
			float dX = activeNPCPos.x - _dynamicObjTransform.position.x;	//get the radius
			float dZ = activeNPCPos.z - _dynamicObjTransform.position.z;
			float currentDistance = Mathf.Sqrt( dX*dX + dZ*dZ) ;
			
			if(currentDistance < _attackRadius)	//means injury
			{
				// Containers and defend targets take full _attackValue with no distance falloff;
				// other collision types are ignored.
				if(activeCollisions[i] is BaseContainer)
					((BaseContainer)activeCollisions[i]).BeHit(dX < 0 ,_attackValue);
				else if(activeCollisions[i] is DefendTarget)
					((DefendTarget)activeCollisions[i]).BeHit(_attackValue);
				
			}
		}
		
		//judge opposite local player
		BasicPlayer oppositeLocalPlayer = null;
		if(MonoBasicLevel.levelManager.IsPvPLevel()){
			
			oppositeLocalPlayer = MonoBasicLevel.levelManager.GetRemotePlayer();
			Vector3 activeNPCPos = oppositeLocalPlayer.GetPosition();
			
			float dX = activeNPCPos.x - _dynamicObjTransform.position.x;	//get the radius
			float dZ = activeNPCPos.z - _dynamicObjTransform.position.z;
			float currentDistance = Mathf.Sqrt( dX*dX + dZ*dZ) ;
			
			if(currentDistance < _attackRadius)	//means injury
			{
				//do nothing here,because hp syn will be done by net msg 
			}
		}
		
		MonoBasicLevel.levelManager.GetParticleManager().ActBombExplode(_dynamicObjTransform.position);
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME,CAMERA_SHAKE_RANGE);
		

		if(!AudioGeneralLogic.IsSoundMute())
			_explodeSound.Play();
		
		SetDestroy();
	}
	
	protected override void TriggerStopMovementLogic()
	{
		// Keeps the current x and y rotation and replaces only z.
		_dynamicObjTransform.localEulerAngles = new Vector3(_dynamicObjTransform.localEulerAngles.x,
					                                        _dynamicObjTransform.localEulerAngles.y,
					                                        FINAL_ROTATION);
		
		// Height is derived from depth so the planted mine sits on the ground plane at its z.
		float yPos = _dynamicObjTransform.position.z * LevelConstants.Z_Y_RATIO;
		_dynamicObjTransform.position = new Vector3(_dynamicObjTransform.position.x,
					                                yPos,
					                                _dynamicObjTransform.position.z);
		_plantReady = true;
		_waitTimeLeft = WAIT_TIME;
	}
	protected override void UpdateState ()
	{
		base.UpdateState ();
		
		// The arming timer and proximity check run only after landing and while _isMatched is
		// false.
		if(_plantReady && !_isMatched)
		{
			if(_waitTimeLeft > 0)
				_waitTimeLeft -= Time.deltaTime;
			
			// After the delay the check repeats every frame until an NPC comes close.
			if(_waitTimeLeft <= 0)
			if(TestCollistion())
			{
				
				Explode();
				// In PvP only the server sends this, telling other peers which thrower exploded by
				// its type and runtime IDs.
				if(MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer)
					MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyExplodeThrower",RPCMode.Others,_typeID,_runtimeID);
				
			}
		}
	}
	
	//Note:test if a npc near the mine,used for explode
	bool TestCollistion()
	{
		// Returns on the first active, fully spawned NPC inside MINER_COLLISION_RADIUS; NPCs still
		// being born are skipped.
		List<BaseNPC> activeNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		for(int i=0;i<activeNPCs.Count;++i)
		{
			if(activeNPCs[i].IsActive() == false ||
				activeNPCs[i].IsBorn())
				continue;
			
			Vector3 activeNPCPos = activeNPCs[i].GetPosition();
			
			float dX = activeNPCPos.x - _dynamicObjTransform.position.x;	//get the radius
			float dZ = activeNPCPos.z - _dynamicObjTransform.position.z;
			float currentDistance = Mathf.Sqrt( dX*dX + dZ*dZ) ;
			
			if(currentDistance < DynamicObjectData.MINER_COLLISION_RADIUS)	//means injury
			{
				// Snaps the mine's x to the triggering NPC before Explode runs. This centres the
				// blast horizontally on that NPC and changes the distances and the left/right side
				// for the others.
				_dynamicObjTransform.position = new Vector3(activeNPCPos.x,
				                                            _dynamicObjTransform.position.y,
				                                            _dynamicObjTransform.position.z);
				return true;
			}
		}
		
		return false;
	}

	//used for net sync
	public override void SetDestroyRemote()
	{
		// Remote copy: effects and sound only, with no damage, leech or knockback.
		MonoBasicLevel.levelManager.GetParticleManager().ActBombExplode(_dynamicObjTransform.position);
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect(CAMERA_SHAKE_TIME,CAMERA_SHAKE_RANGE);
		if(!AudioGeneralLogic.IsSoundMute())
			_explodeSound.Play();
		
		SetDestroy();
	}
}
