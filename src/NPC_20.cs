/*
 * Runs one enemy type as a four-state machine: BORN, RUN, ATTACK and DIE. The constructor loads
 * its tuning from NPC_20_Data, scaled by the level's hard level, and then calls Init, which sets
 * the starting state and the animation clips. UpdateState moves between states. In RUN, a local
 * instance steers toward its attack target, pushed away by nearby NPCs and sliding along
 * obstacles, while a remote instance follows the positions in _npcSync. UpdateAnimation picks the
 * clip and face for the current state. The hit handlers let the base apply damage and then trigger
 * death. Starting or cancelling an attack is sent to other peers by RPC when NeedSending is true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public partial class NPC_20 : BaseNPC
{
	protected int NPC_TYPE = 0;
	protected string RUN_ANI;
	protected string HIT_ANI;
	protected string ATTACK_ANI;
	protected string DIE_ANI;
	/// <summary>
	/// Clip names used by InitAnimation and UpdateAnimation. When _notDieDramatically is set,
	/// UpdateAnimation replaces DIE_ANI with "NPC_20Die_2", and it stays replaced for the rest of
	/// this instance's life.
	/// </summary>
	protected string BORN_ANI;

	/// <summary>
	/// Render queue of the first material on the first child Renderer, captured in Init and written
	/// back when the BORN state ends.
	/// </summary>
	private int _defaultRenderQueue = 0;
	/// <summary>
	/// Countdown in seconds to the next eye-flap face. It is reset to a random value in [0,
	/// FLAP_EYE_CYCLE].
	/// </summary>
	protected float _flapEyeLeftTime = 0;
	[NonSerialized]
	static protected float FLAP_EYE_CYCLE = 5f;

	/// <summary>
	/// Passes skipBorn as false, so an NPC built this way always starts in BORN.
	/// </summary>
	public NPC_20(GameObject npcView, int bornX, int bornZ, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror) : this (npcView, bornX, bornZ, false, runtimeID, eliteTypeList, dropList, isLocal, isMirror) {}

	/// <summary>
	/// The tuning comes from NPC_20_Data at the level's hard level; with skipBorn the NPC starts
	/// running instead of being born.
	/// </summary>
	public NPC_20(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
		: base(npcView, NPCData.NPC_20_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
	{
		NPC_TYPE = NPCData.NPC_20_TYPE;
		RUN_ANI = "NPC_20Run";
		HIT_ANI = "NPC_20Hit";
		ATTACK_ANI = "NPC_20Attack";
		DIE_ANI = "NPC_20Die";
		BORN_ANI = "NPC_20Born";

		// The hard level is read once here, so the GET_ values below stay fixed for this NPC's
		// life. The other values do not depend on the level.
		int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
		CREATE_COLLISION_RADIUS = NPC_20_Data.CREATE_COLLISION_RADIUS;
		HP_MAX_VALUE = NPC_20_Data.GET_HP_MAX_VALUE(hardLevel);
		SHOOTING_COLLISION_RADIUS = NPC_20_Data.SHOOTING_COLLISION_RADIUS;
		NORMAL_MOVE_ANIMATION_SPEED = NPC_20_Data.GET_NORMAL_MOVE_ANIMATION_SPEED(hardLevel);
		MAX_NORMAL_MOVE_SPEED = NPC_20_Data.GET_MAX_NORMAL_MOVE_SPEED(hardLevel);
		MAX_MOVE_INTERACT_RADIUS = NPC_20_Data.MAX_MOVE_INTERACT_RADIUS;
		MIN_MOVE_INTERACT_RADIUS = NPC_20_Data.MIN_MOVE_INTERACT_RADIUS;
		MOVE_K_PUSH_FACTOR = NPC_20_Data.MOVE_K_PUSH_FACTOR;
		KILL_NPC_EXP = NPC_20_Data.GET_KILL_NPC_EXP(hardLevel);
		ATTACK_RANGE_Z_RATIO = NPC_20_Data.ATTACK_RANGE_Z_RATIO;
		RUSH_ATTACK_RADIUS = NPC_20_Data.RUSH_ATTACK_RADIUS;
		ATTACK_FREEZING_TIME = NPC_20_Data.ATTACK_FREEZING_TIME;
		NEAR_ATTACK_RADIUS = NPC_20_Data.NEAR_ATTACK_RADIUS;
		FAR_ATTACK_RADIUS = NPC_20_Data.FAR_ATTACK_RADIUS;
		RUSH_TO_ATTACK_SPEED = NPC_20_Data.RUSH_TO_ATTACK_SPEED;
		ATTACK_VALUE = NPC_20_Data.GET_ATTACK_VALUE(hardLevel);
		PLAYER_SPEED_RATIO_UNDER_ATTACK = NPC_20_Data.GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(hardLevel);

		// The base constructor built HP before HP_MAX_VALUE was known.
		_HP = new XPer(HP_MAX_VALUE * HP_RATIO);

		// Must run after the tuning above, because InitAnimation divides MAX_NORMAL_MOVE_SPEED by
		// NORMAL_MOVE_ANIMATION_SPEED.
		Init(skipBorn);
	}

	public override void InitAnimation()
	{
		_npcAnimation.wrapMode = WrapMode.Loop;
		// Scales the run clip to the move speed. For example, a max speed of 2 with an animation
		// speed of 1 plays the clip at double rate.
		_npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED / NORMAL_MOVE_ANIMATION_SPEED;
		// The hit clip sits on layer 3, is additive with weight 1 and plays once, so it plays on
		// top of the run clip without replacing it.
		_npcAnimation[HIT_ANI].layer = 3;
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1f;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1f;
		_npcAnimation[DIE_ANI].speed = 1.2f;
		// ClampForever holds the last frame, so both death clips and the born clip stay on their
		// final pose.
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_npcAnimation["NPC_20Die_2"].speed = 1.2f;
		_npcAnimation["NPC_20Die_2"].wrapMode = WrapMode.ClampForever;
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}

	protected virtual void Init(bool skipBorn)
	{
		_speedX = 0;
		_speedZ = 0;
		
		InitAnimation();
		
		_attackTimeLeft = 0;
		_isAttacking = false;
		
		// Requires at least one Renderer among the view's children. Otherwise the cast yields null
		// and the indexing throws.
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;

		// With skipBorn the BORN timer and InitBorn are skipped, so the render-queue restore in
		// UpdateState never runs for this NPC.
		if (!skipBorn)
		{
			_currentState = BORN;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN];
			InitBorn();
		}
		else
		{
			_currentState = RUN;
		}
        // A random start phase means NPCs created together do not blink in step.
        _flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
	}

	protected override void UpdateAnimation()
	{
		switch(_currentState)
		{
		case BORN : {
			_npcAnimation.CrossFade(BORN_ANI);
			break;
		}
		case RUN :
		{
            _npcAnimation.CrossFade(RUN_ANI);
            // The eye countdown only advances while running, so it pauses in every other state.
            if (_flapEyeLeftTime >= 0) 
            {
                _flapEyeLeftTime -= Time.deltaTime;
            }
            // Plays the hit clip and hit face on top of the run crossfade.
            if (_onHit)
            {
                _npcAnimation.Play(HIT_ANI);
                _faceMgr.PlayFace(CharacterFaceData.NPC_HIT_FACE_ID);
            }
            if (_flapEyeLeftTime < 0)
            {
                _flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
                _faceMgr.PlayFace(CharacterFaceData.NPC_FLAP_FACE_ID);
            }
            break;
		}
		case ATTACK : {
			_npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
			break;
		}
		case DIE : {
            // While frozen by a weapon, neither the death clip nor the death face is started.
            if (!_isFreezingByWeapon)
            {
                if (_notDieDramatically)
                {
                    DIE_ANI = "NPC_20Die_2";
                }
    			_npcAnimation.Play(DIE_ANI);
                _faceMgr.PlayFace(CharacterFaceData.NPC_DIE_FACE_ID);
            }
			break;
		}
		default : {
			// Any state value outside the four handled ones throws.
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}}
	}

	protected override void UpdateState()
	{
		switch(_currentState)
		{
		case BORN:
		{
			// The born sound plays only on the first BORN tick, while the timer still equals the
			// value Init assigned, because the subtraction follows.
			if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN]) 
				PlaySoundByID(BORN_SOUND);
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft <= 0) 
			{
				((Renderer)_npcView.GetComponentInChildren (typeof(Renderer))).materials [0].renderQueue = _defaultRenderQueue;
				_currentState = RUN;
			}
			break;
		}
		case RUN :
		{
			// Only the local instance steers and decides to attack. Remote copies just track the
			// synced position.
			if (_isLocal)
			{
				UpdateRetreat();
				UpdateMove();
			
				// The override below also broadcasts NotifyCanAttack when the attack begins.
				if (CanAttackTarget())
				{
					_currentState = ATTACK;
					_currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK];
				}
			}
			else
			{
				UpdateMoveRemote();
			}
			break;
		}
		case ATTACK :
		{
			if (_isLocal)
			{
				UpdateAttack();
			}
			else
			{
				UpdateAttackRemote();
			}
			break;
		}
		case DIE :
		{
			// Knockback keeps playing out while dying. Once the remaining time is at or below
			// DIE_FLASH_TIME_TOTAL, the flash starts, and the IsActing check stops it from
			// restarting each tick.
			UpdateDieRetreat();
			
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL && !_dieFlasher.IsActing())
			{
				_dieFlasher.ActFlash(NPCData.DIE_FLASH_TIMES);
			}
			break;
		}
		default : {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}}
	}
	
	protected virtual void UpdateMoveRemote()
	{
		// Without a sync component there is no movement and no facing update.
		if (!_npcSync) return;
		
		NPCSyncData npcSyncData = _npcSync.GetNpcSyncData();
		float dX = npcSyncData.x - _npcTransform.position.x;
		float dZ = npcSyncData.z;
		{
			Vector2 direction = new Vector2(dX, dZ - _npcTransform.position.z);
			// If the NPC is farther than NETWORK_SYNC_WRAPPING_DISTANCE from the synced point, it
			// snaps there, with y derived from z by Z_Y_RATIO. Otherwise it moves toward that
			// point at the synced speed.
			if (direction.magnitude > NPCData.NETWORK_SYNC_WRAPPING_DISTANCE)
			{
				_npcTransform.position = new Vector3(npcSyncData.x, npcSyncData.z * LevelConstants.Z_Y_RATIO, npcSyncData.z);
			}
			else
			{
				direction = direction.normalized;
				
				float speedX = npcSyncData.speedValue * direction.x * Time.deltaTime;
				// The slow factor is 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO. For example,
				// SLOW_RATIO 0.5 with STRONG_SLOW_RATIO 1 gives 0.5 (half speed), and SLOW_RATIO 1
				// gives 1.
				speedX *= 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO;
			
				float speedZ = npcSyncData.speedValue * direction.y * Time.deltaTime;
				speedZ *= 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO;
				
				_npcTransform.position = new Vector3(_npcTransform.position.x + speedX, (_npcTransform.position.z + speedZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + speedZ);
			}
		}
		
		Vector3 targetPos = _attackTarget.GetPosition();
		
		float dirX = targetPos.x - _npcTransform.position.x;
		float dirZ = targetPos.z - _npcTransform.position.z;

		// Facing comes from the sign of the x scale: negative when the target is to the right,
		// positive when it is to the left. The magnitude is copied from localScale.z. When dirX is
		// 0 the facing is unchanged.
		if (dirX > 0)
		{
			if (_npcTransform.localScale.x > 0)
			{
				float temp = - _npcTransform.localScale.z;
				_npcTransform.localScale = new Vector3(temp, _npcTransform.localScale.y, _npcTransform.localScale.z);
			}
		}
		else if (dirX < 0)
		{
			if (_npcTransform.localScale.x < 0)
			{
				float temp = _npcTransform.localScale.z;
				_npcTransform.localScale = new Vector3(temp, _npcTransform.localScale.y, _npcTransform.localScale.z);
			}
		}
	}
	
	protected virtual void UpdateMove()
	{
		Vector3 targetPos = _attackTarget.GetPosition();
		
		float m_speedX = 0;
		float m_speedZ = 0;
		
		float dirX = targetPos.x - _npcTransform.position.x;
		float dirZ = targetPos.z - _npcTransform.position.z;
		float dir = Mathf.Sqrt(dirX * dirX + dirZ * dirZ);
		// Steering acceleration toward the target. It is added as acceleration and then damped
		// below.
		float speed = NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED;
		
		m_speedX = dirX / dir * speed;
		m_speedZ = dirZ / dir * speed;
		
		/* Implement the so-called "气场斥力" in the game frame */
		List<BaseNPC> allNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		// Repulsion: each other active NPC whose distance lies within the pair's band (the larger
		// max radius, the smaller min radius) pushes with force product / distance^MOVE_POWER. For
		// example, a product of 4 at distance 2 with power 2 subtracts 1 along the line to that
		// NPC.
		for (int i = 0; i < allNPCs.Count; i++)
		{
			if (allNPCs[i] == this)
			{
				continue;
			}
			
			if (!allNPCs[i].IsActive())
			{
				continue;
			}
			
			Vector3 iPos = allNPCs[i].GetPosition();
			
			float dirNPCX = iPos.x - _npcTransform.position.x;
			float dirNPCZ = iPos.z - _npcTransform.position.z;
			float dirNPC = Mathf.Sqrt(dirNPCX * dirNPCX + dirNPCZ * dirNPCZ);
		
			float maxInteractRadius = Mathf.Max(MAX_MOVE_INTERACT_RADIUS, allNPCs[i].GetMaxMoveInteractRadius());
			float minInteractRadius = Mathf.Min(MIN_MOVE_INTERACT_RADIUS, allNPCs[i].GetMinMoveInteractRadius());
			if (dirNPC > maxInteractRadius || dirNPC < minInteractRadius)
			{
				continue;
			}
			float speedNPC = MOVE_K_PUSH_FACTOR * allNPCs[i].GetMoveKPushFactor() / Mathf.Pow(dirNPC, NPCData.MOVE_POWER);
			float speedNPCX = speedNPC * dirNPCX / dirNPC;
			float speedNPCZ = speedNPC * dirNPCZ / dirNPC;
			
			m_speedX -= speedNPCX;
			m_speedZ -= speedNPCZ;
		}
	
		/* Use '牛顿弹力' to control this NPC*/
		Vector2 direction = new Vector2(m_speedX, m_speedZ);

		// Caps the combined steering vector at speed while keeping its direction.
		if (direction.magnitude > speed)
		{
			m_speedX = direction.normalized.x * speed;
			m_speedZ = direction.normalized.y * speed;
		}
		
		float detaSpeedX = m_speedX * Time.deltaTime;
		float detaSpeedZ = m_speedZ * Time.deltaTime;
		
		_speedX += detaSpeedX;
		_speedZ += detaSpeedZ;
		
		// Adding a*dt and then scaling by (1 - k*dt) settles near a/k, here about 1.5 *
		// MAX_NORMAL_MOVE_SPEED. That is why the cap below normally limits the actual speed.
		_speedX *= (1 - NPCData.MOVE_DAMPING * Time.deltaTime);
		_speedZ *= (1 - NPCData.MOVE_DAMPING * Time.deltaTime);

		float total = Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
		if (total > MAX_NORMAL_MOVE_SPEED)
		{
			_speedX = MAX_NORMAL_MOVE_SPEED / total * _speedX;
			_speedZ = MAX_NORMAL_MOVE_SPEED / total * _speedZ;
		}
		
		
		// For the first obstacle whose radius contains the NPC and that the velocity points into
		// (relSpeed is the dot product with the unit vector toward it), the velocity is projected
		// onto the tangent. For example, an obstacle along +x (theta 0) turns velocity (3,1) into
		// (0,1).
		List<ICollision> collisionObjects = MonoBasicLevel.levelManager.GetAllCollisionObjects();
		
		for (int i = 0; i < collisionObjects.Count; i++)
		{
			Vector3 objPosition = collisionObjects[i].GetPosition();
			int objRadius = collisionObjects[i].GetCollisionRadius();
			
			float disX = objPosition.x - _npcTransform.position.x;
			float disZ = objPosition.z - _npcTransform.position.z;
			float dis = Mathf.Sqrt(disX * disX + disZ * disZ);

			if (dis > objRadius)
			{
				continue;
			}

			float theta = Mathf.Atan2(disZ, disX);
			
			float relSpeed = _speedX * Mathf.Cos(theta) + _speedZ * Mathf.Cos(Mathf.PI / 2 - theta);
			
			if (relSpeed >= 0)
			{
				float tempSpeedX1 = _speedX * Mathf.Cos(Mathf.PI / 2 + theta) * Mathf.Cos(Mathf.PI / 2 + theta);
				float tempSpeedX2 = _speedX * Mathf.Cos(Mathf.PI / 2 + theta) * Mathf.Cos(theta);
				float tempSpeedZ1 = _speedZ * Mathf.Cos(theta) * Mathf.Cos(Mathf.PI / 2 + theta);
				float tempSpeedZ2 = _speedZ * Mathf.Cos(theta) * Mathf.Cos(theta);
					
				_speedX = tempSpeedX1 + tempSpeedZ1;
				_speedZ = tempSpeedX2 + tempSpeedZ2;
				
				// Probes one full speed step ahead, not scaled by deltaTime. If that point lies
				// deeper than the critical edge inside any obstacle, the NPC stops.
				Vector3 targetPosition = new Vector3(_npcTransform.position.x + _speedX, _npcTransform.position.y + _speedZ * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + _speedZ);
				{
					for (int j = 0; j < collisionObjects.Count; j++)
					{
						objPosition = collisionObjects[j].GetPosition();
						objRadius = collisionObjects[j].GetCollisionRadius();

						disX = objPosition.x - targetPosition.x;
						disZ = objPosition.z - targetPosition.z;
						dis = Mathf.Sqrt(disX * disX + disZ * disZ);

						if (dis < objRadius - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE)
						{
							_speedX = _speedZ = 0;
							break;
						}
					}
				}

				// Only the first obstacle met is handled this tick.
				break;
			}
		}
			
		float positionX = _speedX * Time.deltaTime;
		float positionZ = _speedZ * Time.deltaTime;
		{
			positionX *= 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO;
			positionZ *= 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO;
		}
		
		if (dirX > 0)
		{
			if (_npcTransform.localScale.x > 0)
			{
				float temp = - _npcTransform.localScale.z;
				_npcTransform.localScale = new Vector3(temp, _npcTransform.localScale.y, _npcTransform.localScale.z);
			}
		}
		else if (dirX < 0)
		{
			if (_npcTransform.localScale.x < 0)
			{
				float temp = _npcTransform.localScale.z;
				_npcTransform.localScale = new Vector3(temp, _npcTransform.localScale.y, _npcTransform.localScale.z);
			}
		}
		
		// Per axis, a step larger than the remaining distance to the target is replaced by dirX or
		// dirZ. For example, dirX 0.1 with a step of 0.3 becomes 0.1.
		if (Mathf.Abs(positionX) > Mathf.Abs(dirX))	positionX = dirX;
		if (Mathf.Abs(positionZ) > Mathf.Abs(dirZ))	positionZ = dirZ;
		
		_npcTransform.position = new Vector3(_npcTransform.position.x + positionX, (_npcTransform.position.z + positionZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + positionZ);

		// Keeps z inside the level's lower and upper bounds. Here y is not recomputed.
		if (_npcTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ())
		{
			_npcTransform.position = new Vector3(_npcTransform.position.x, _npcTransform.position.y, MonoBasicLevel.levelManager.GetLevelUpperZ());
		}
		else if (_npcTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ())
		{
			_npcTransform.position = new Vector3(_npcTransform.position.x, _npcTransform.position.y, MonoBasicLevel.levelManager.GetLevelLowerZ());
		}
	}
	
	public override void BeHitRemote(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		base.BeHitRemote(attackFaceLeft, attackValue, attackerPlayer);

		// Unlike the local overload, this one has no early exit for an already empty HP.
		if (_HP.IsEmpty())
		{
			HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
		}
	}

	public override void BeHit(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		// Hits are ignored once HP is empty, so the death handling runs only once per kill from
		// local hits.
		if (_HP.IsEmpty())
		{
			return;
		}
		
		base.BeHit(attackFaceLeft, attackValue, attackerPlayer);
		
		// Resets the hit clip to normal speed. The knockback overload slows it to 0.3 after
		// calling this.
		_npcAnimation[HIT_ANI].speed = 1f;
		if (_HP.IsEmpty())
		{
			HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
		}
	}
	
	public override void BeHit(bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer)
	{
		if (_HP.IsEmpty())
		{
			return;
		}
		/* Uniform the support of level config for retreat distance */
		retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO));		
		
		BeHit(attackFaceLeft, attackValue, attackerPlayer);
		
		
		// A survivor is forced back to RUN, loses any attack in progress, and adds the knockback
		// as x/z components. A radian of 0 pushes along +x, and pi/2 pushes along +z.
		if (_currentState != DIE)
		{
			_currentState = RUN;
			
			if (_isAttacking)
			{
				_isAttacking = false;
				CancelAttackTarget();
			}
			
			_retreatDistanceX += retreatDistance * Mathf.Cos(retreatRadian);
			_retreatDistanceZ += retreatDistance * Mathf.Sin(retreatRadian);
			_npcAnimation[HIT_ANI].speed = 0.3f;
		}
	}
	
	protected override bool CanAttackTarget()
	{
		bool ret = base.CanAttackTarget();
		// Peers are told about the attack only when the base allows it and this instance sends,
		// with the target's runtime ID attached.
		if (ret && NeedSending())
		_npcNetworkView.RPC("NotifyCanAttack", RPCMode.Others, _attackTarget.GetRuntimeID());
		return ret;
	}
	
	public override void CancelAttackTarget()
	{
		base.CancelAttackTarget();
		// The cancel is sent whenever this instance sends, even if no attack was active.
		if (NeedSending())
		_npcNetworkView.RPC("NotifyCancelAttack", RPCMode.Others);
	}
}
