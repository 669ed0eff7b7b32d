/*
 * Drives one kind of enemy through a born, run, attack and die state machine, with stats taken
 * from NPC_01_Data at the level's hard level. The constructor fills in the clip names and stats,
 * rebuilds HP and then calls Init, which sets up the clips, caches the model's render queue and
 * picks the start state. Each frame, UpdateState advances the state and UpdateAnimation plays the
 * matching clip and face. A local NPC steers toward its attack target using pull, NPC repulsion,
 * damping and obstacle sliding, and sends attack starts and cancels by RPC when NeedSending
 * allows. A remote copy glides or snaps to its synced position instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class NPC_01: BaseNPC{
	/// <summary>
	/// Set to NPCData.NPC_01_TYPE by the constructor.
	/// </summary>
	protected int NPC_TYPE;
					
	
	/// <summary>
	/// Clip names for each state, filled in by the constructor before Init runs, because
	/// InitAnimation and UpdateAnimation index the Animation component with them.
	/// </summary>
	protected String RUN_ANI;
	protected String HIT_ANI;
	protected String ATTACK_ANI;
	protected String DIE_ANI;
	protected String BORN_ANI;
	
	/// <summary>
	/// Material render queue recorded in Init and written back when the BORN state ends.
	/// </summary>
	private int _defaultRenderQueue;
	[NonSerialized]
	protected static float FLAP_EYE_CYCLE = 5;
	/// <summary>
	/// Seconds until the next blink face. Init and each blink reset it to a random value in [0,
	/// FLAP_EYE_CYCLE).
	/// </summary>
	protected float _flapEyeLeftTime;

	/// <summary>
	/// Same as the constructor below with skipBorn set to false, so the NPC starts in BORN.
	/// </summary>
	public NPC_01(GameObject npcView, int bornX, int bornZ, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror):this (npcView, bornX, bornZ, false, runtimeID, eliteTypeList, dropList, isLocal, isMirror){}

	/// <summary>
	/// The tuning comes from NPC_01_Data at the level's hard level; with skipBorn the NPC starts
	/// running instead of being born.
	/// </summary>
	public NPC_01(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
		: base(npcView, NPCData.NPC_01_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
	{
		NPC_TYPE = NPCData.NPC_01_TYPE;
		RUN_ANI = "NPC_01Run";
		HIT_ANI = "NPC_01Hit";
		ATTACK_ANI = "NPC_01Attack";
		DIE_ANI = "NPC_01Die";
		BORN_ANI = "NPC_01Born";

		// The hard level selects the HP, kill experience, attack value and player slow ratio. The
		// other stats are the same at every level.
		int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
		CREATE_COLLISION_RADIUS = NPC_01_Data.CREATE_COLLISION_RADIUS;
		HP_MAX_VALUE = NPC_01_Data.GET_HP_MAX_VALUE(hardLevel);
		SHOOTING_COLLISION_RADIUS = NPC_01_Data.SHOOTING_COLLISION_RADIUS;
		NORMAL_MOVE_ANIMATION_SPEED = NPC_01_Data.NORMAL_MOVE_ANIMATION_SPEED;
		MAX_NORMAL_MOVE_SPEED = NPC_01_Data.MAX_NORMAL_MOVE_SPEED;
		MAX_MOVE_INTERACT_RADIUS = NPC_01_Data.MAX_MOVE_INTERACT_RADIUS;
		MIN_MOVE_INTERACT_RADIUS = NPC_01_Data.MIN_MOVE_INTERACT_RADIUS;
		MOVE_K_PUSH_FACTOR = NPC_01_Data.MOVE_K_PUSH_FACTOR;
		KILL_NPC_EXP = NPC_01_Data.GET_KILL_NPC_EXP(hardLevel);
		ATTACK_RANGE_Z_RATIO = NPC_01_Data.ATTACK_RANGE_Z_RATIO;
		RUSH_ATTACK_RADIUS = NPC_01_Data.RUSH_ATTACK_RADIUS;
		ATTACK_FREEZING_TIME = NPC_01_Data.ATTACK_FREEZING_TIME;
		NEAR_ATTACK_RADIUS = NPC_01_Data.NEAR_ATTACK_RADIUS;
		FAR_ATTACK_RADIUS = NPC_01_Data.FAR_ATTACK_RADIUS;
		RUSH_TO_ATTACK_SPEED = NPC_01_Data.RUSH_TO_ATTACK_SPEED;
		ATTACK_VALUE = NPC_01_Data.GET_ATTACK_VALUE(hardLevel);
		PLAYER_SPEED_RATIO_UNDER_ATTACK = NPC_01_Data.GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(hardLevel);

		// The base constructor built HP before HP_MAX_VALUE was known.
		_HP = new XPer(HP_MAX_VALUE * HP_RATIO);

		// Init must run after the clip names and stats are set, because InitAnimation reads
		// MAX_NORMAL_MOVE_SPEED and the clip names.
		Init(skipBorn);
	}

	public override void InitAnimation()
	{		
			_npcAnimation.wrapMode = WrapMode.Loop;
			// Scales the run clip so its steps match top speed. For example, a top speed of 200
			// against a clip tuned for 100 plays it at double speed.
			_npcAnimation[RUN_ANI].speed =  MAX_NORMAL_MOVE_SPEED / NORMAL_MOVE_ANIMATION_SPEED;
			// The hit clip sits on layer 3 and blends additively, so it plays once on top of the
			// running pose instead of replacing it.
			_npcAnimation[HIT_ANI].layer = 3;
			_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
			_npcAnimation[HIT_ANI].weight = 1.0f;
			_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
			_npcAnimation[HIT_ANI].speed = 1.0f;
			_npcAnimation[DIE_ANI].speed = 1.2f;
			// ClampForever holds the last frame of the death and birth clips instead of looping
			// them.
			_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
							
			_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
			
			
	}

	protected virtual void Init(bool skipBorn)
	{
		// Clears the velocity and knock-back that UpdateMove and the hit methods add to.
		_speedX = 0;
		_speedZ = 0;
		InitAnimation();
		
		_attackTimeLeft = 0;
		_isAttacking = false;
		// Reads the first material of the first child Renderer. UpdateState puts this value back
		// when BORN ends, replacing whatever queue the material has at that point.
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof (Renderer))).materials[0].renderQueue;
		
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		if(skipBorn == false)
		{
			_currentState = BORN;
			// The BORN timer starts at exactly the state interval. UpdateState relies on this
			// equality to play the birth sound once.
			_currentStateTimeLeft = STATE_TIME_INTERVAL[_currentState];
			InitBorn();
		}
		else
		_currentState = RUN;
		
		// A random start time spreads the blinks, so NPCs created together don't blink at the same
		// moment.
		_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
		
	}

	

	/// <summary>
	/// Called each frame; picks the clip and face for the current state and throws on any other
	/// state.
	/// </summary>
	protected override void UpdateAnimation()
	{
		if(_currentState == BORN)
		{
			_npcAnimation.CrossFade(BORN_ANI);
		}
		else if(_currentState == RUN)
		{
			_npcAnimation.CrossFade(RUN_ANI);
			// The blink timer runs down only while the NPC is running, and only while it is
			// non-negative.
			if(_flapEyeLeftTime >= 0)
					_flapEyeLeftTime -= Time.deltaTime;
			// HIT_ANI is additive on its own layer, so Play adds the flinch over the run
			// cross-fade.
			if(_onHit)
			{
				_npcAnimation.Play(HIT_ANI);
				_faceMgr.PlayFace(CharacterFaceData.NPC_HIT_FACE_ID);
			}
			
			
			// When the timer drops below zero, the NPC shows the blink face and draws a new wait
			// between 0 and FLAP_EYE_CYCLE seconds.
			if(_flapEyeLeftTime < 0)
			{
				_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
				_faceMgr.PlayFace(CharacterFaceData.NPC_FLAP_FACE_ID);
			}
		}
		else if(_currentState == ATTACK)
		{
			_npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
		}
		else if(_currentState == DIE)
		{
			// No death clip or face plays while the NPC is frozen by a weapon.
			if(_isFreezingByWeapon == false)
			{
							String dieAni = DIE_ANI;
							if(_notDieDramatically)
							{
								// The alternate death clip copies the main clip's speed and
								// hold-at-end mode, so both last the same and stay on their final
								// frame.
								dieAni = "NPC_01Die_2";
								_npcAnimation[dieAni].speed = _npcAnimation[DIE_ANI].speed;
								_npcAnimation[dieAni].wrapMode = WrapMode.ClampForever;
							}
							_npcAnimation.Play(dieAni);
							_faceMgr.PlayFace(CharacterFaceData.NPC_DIE_FACE_ID);
			}
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	protected override void UpdateState()
	{
		if(_currentState == BORN)
		{
			// This holds only on the first BORN tick, before any time is taken off, so the birth
			// sound plays once.
			if(_currentStateTimeLeft == STATE_TIME_INTERVAL[_currentState])
				PlaySoundByID(BORN_SOUND);
			_currentStateTimeLeft -= Time.deltaTime;
			if(_currentStateTimeLeft <= 0)
			{
				((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
				_currentState = RUN;
			}
		}
		else if(_currentState == RUN)
		{
			// Only the local copy steers and decides to attack. Remote copies follow the synced
			// data.
			if(_isLocal == true)
			{
				UpdateRetreat();
				UpdateMove();
				// A true result also sends NotifyCanAttack to the other peers, as the override
				// below shows.
				if(CanAttackTarget())
				{
					_currentState = ATTACK;
					_currentStateTimeLeft = STATE_TIME_INTERVAL[_currentState];
				}
			}
			else
				UpdateMoveRemote();
		}
		else if(_currentState == ATTACK)
		{
			if(_isLocal == true)
				UpdateAttack();
			else
				UpdateAttackRemote();
		}
		else if(_currentState == DIE)
		{
			UpdateDieRetreat();
			_currentStateTimeLeft -= Time.deltaTime;
			
			// The death flash starts once the remaining DIE time falls to the total flash time.
			// The IsActing check stops it from restarting every frame.
			if(_currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL)
			{
				if(!_dieFlasher.IsActing())
					_dieFlasher.ActFlash(NPCData.DIE_FLASH_TIMES);
			}
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	protected virtual void UpdateMoveRemote()
	{
		// With no sync component there is no position to follow, so the NPC stays put this frame.
		if(!_npcSync)
			return;
		NPCSyncData syncData = _npcSync.GetNpcSyncData();
		float npcMoveRelativeX = syncData.x - _npcTransform.position.x;
		float npcMoveRelativeZ = syncData.z;
		// Combined with the line above, this is the vector from the current position to the synced
		// (x, z) position.
		Vector2 moveDirectionVector = new Vector2(npcMoveRelativeX, npcMoveRelativeZ - _npcTransform.position.z);
		// Small gaps are closed at the synced speed. Gaps past NETWORK_SYNC_WRAPPING_DISTANCE snap
		// straight to the synced spot.
		if(moveDirectionVector.magnitude <= NPCData.NETWORK_SYNC_WRAPPING_DISTANCE)
		{
			moveDirectionVector = moveDirectionVector.normalized;
			// The slow factor is 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO. With SLOW_RATIO 0.5 and
			// STRONG_SLOW_RATIO 1, the step is halved. With SLOW_RATIO 1, it is not slowed.
			float deltaX = syncData.speedValue * moveDirectionVector.x * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
			float deltaZ = syncData.speedValue * moveDirectionVector.y * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
			// Height is always rebuilt as z times Z_Y_RATIO, so the model's y follows its depth.
			_npcTransform.position = new Vector3(_npcTransform.position.x + deltaX, (_npcTransform.position.z + deltaZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + deltaZ);
				
		}
		else
			_npcTransform.position = new Vector3(syncData.x, syncData.z * LevelConstants.Z_Y_RATIO, syncData.z);
		
		
		
		Vector3 targetPosition = _attackTarget.GetPosition();
		float deltaTargetX = targetPosition.x - _npcTransform.position.x;
		float deltaTargetZ = targetPosition.z - _npcTransform.position.z;
				

		// Turns the NPC toward its target by flipping the sign of scale.x, using the size of
		// scale.z: negative when the target is to the right, positive when it is to the left.
		// Nothing changes when they are level.
		if(deltaTargetX > 0)  //modify face direction 
		{
			if(_npcTransform.localScale.x > 0)
			{
				float tempScaleZ = - _npcTransform.localScale.z;
				Vector3 newScale = _npcTransform.localScale;
				newScale.x = tempScaleZ;
				_npcTransform.localScale = newScale;
			}
		}
		else if(deltaTargetX < 0)
		{
			if(_npcTransform.localScale.x < 0)
			{
				float tempScaleZ = _npcTransform.localScale.z;
				Vector3 newScale = _npcTransform.localScale;
				newScale.x = tempScaleZ;
				_npcTransform.localScale = newScale;
			}
		}
	}
			
	/// <summary>
	/// Runs each frame for a local NPC in RUN. It builds a steering force, turns it into velocity,
	/// deflects that off the first obstacle it is heading into, then moves, turns and clamps z.
	/// </summary>
	protected virtual void  UpdateMove()
	{
		
		Vector3 targetPosition = _attackTarget.GetPosition();
		float movePowerX = 0;
		float movePowerZ = 0;
		
		//force to target
		float deltaTargetX = targetPosition.x - _npcTransform.position.x;
		float deltaTargetZ = targetPosition.z - _npcTransform.position.z;
		float targetDistance = Mathf.Sqrt(deltaTargetX * deltaTargetX + deltaTargetZ * deltaTargetZ);
		// Without the speed cap below, damping would settle the speed near 1.5 times
		// MAX_NORMAL_MOVE_SPEED. So with nothing pushing back, the cap is what sets the running
		// speed.
		float maxMovePower = NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED;
		movePowerX = deltaTargetX / targetDistance * maxMovePower;
		movePowerZ = deltaTargetZ / targetDistance * maxMovePower;
		
		//force to avoid all the NPC interacting with me
		List<BaseNPC> npcs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		for(int i=0;i<npcs.Count; i++)
		{
			if(npcs[i] == this)
				continue;
			if(npcs[i].IsActive() == false)
				continue;			
			
			Vector3 npcN = npcs[i].GetPosition();
			float deltaNpcX = npcN.x - _npcTransform.position.x;
			float deltaNpcZ = npcN.z - _npcTransform.position.z;
			float npcDistance = Mathf.Sqrt(deltaNpcX * deltaNpcX + deltaNpcZ * deltaNpcZ);
			
			// Each pair uses the wider outer radius and the narrower inner radius of the two NPCs.
			// NPCs closer than the inner radius or farther than the outer radius don't push.
			float interactRadius = Mathf.Max(MAX_MOVE_INTERACT_RADIUS, npcs[i].GetMaxMoveInteractRadius());
			float noInteractRadius = Mathf.Min(MIN_MOVE_INTERACT_RADIUS, npcs[i].GetMinMoveInteractRadius());
			if(npcDistance > interactRadius || npcDistance < noInteractRadius)
				continue;//not affected
			
			//K * q1 * q2 / r^n
			float coulumbForceMagnitude = MOVE_K_PUSH_FACTOR * npcs[i].GetMoveKPushFactor() / Mathf.Pow(npcDistance, NPCData.MOVE_POWER);
			float deltaCoulumbPowerX = coulumbForceMagnitude * deltaNpcX / npcDistance;
			float deltaCoulumbPowerY = coulumbForceMagnitude * deltaNpcZ / npcDistance;
			
			movePowerX -=deltaCoulumbPowerX;
			movePowerZ -=deltaCoulumbPowerY;
			
		}
		
		Vector2 movePowerVector = new Vector2(movePowerX, movePowerZ);
		// The pull and the pushes together are capped at maxMovePower, keeping their direction.
		if(movePowerVector.magnitude > maxMovePower)
		{
			movePowerX = movePowerVector.normalized.x * maxMovePower;
			movePowerZ = movePowerVector.normalized.y * maxMovePower;
		}

		float accSpeedX = movePowerX * Time.deltaTime;
		float accSpeedZ = movePowerZ * Time.deltaTime;
		_speedX += accSpeedX;
		_speedZ += accSpeedZ;
		// The speed is damped by MOVE_DAMPING times deltaTime each frame, then capped at
		// MAX_NORMAL_MOVE_SPEED keeping its direction.
		_speedX *= (1 - NPCData.MOVE_DAMPING * Time.deltaTime);
		_speedZ *= (1 - NPCData.MOVE_DAMPING * Time.deltaTime);
		float speedMagnitude = Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
		if(speedMagnitude > MAX_NORMAL_MOVE_SPEED)
		{
			_speedX = MAX_NORMAL_MOVE_SPEED / speedMagnitude * _speedX;
			_speedZ = MAX_NORMAL_MOVE_SPEED / speedMagnitude * _speedZ;
		}
		//change speed by crash
		List<ICollision> collisions = MonoBasicLevel.levelManager.GetAllCollisionObjects();
		for(int i=0; i< collisions.Count; i++)
		{
			Vector3 crashPos = collisions[i].GetPosition();
			int crashRadius = collisions[i].GetCollisionRadius();
			
			float deltaCrashX = crashPos.x - _npcTransform.position.x;
			float deltaCrashZ = crashPos.z - _npcTransform.position.z;
			float crashDistance = Mathf.Sqrt(deltaCrashX * deltaCrashX + deltaCrashZ * deltaCrashZ);
			// Obstacles farther away than their own collision radius are ignored.
			if(crashDistance > crashRadius)
				continue;//not affected
			
			float collideAngle = Mathf.Atan2(deltaCrashZ, deltaCrashX);
			
			//speed component on the symmetric line
			float speedCompomentOnSymmericLine = _speedX * Mathf.Cos(collideAngle) + _speedZ * Mathf.Cos((float)(Math.PI / 2.0) - collideAngle);
			if(speedCompomentOnSymmericLine < 0)//moving away, not affected
				continue;
			
			

			
			float speedcompoX_X = _speedX * Mathf.Cos((float)(Math.PI / 2.0) + collideAngle) * Mathf.Cos((float)(Math.PI / 2.0) + collideAngle);
			
			float speedcompoX_Z = _speedX * Mathf.Cos((float)(Math.PI / 2.0) + collideAngle) * Mathf.Cos(collideAngle);
			float speedcompoZ_X = _speedZ * Mathf.Cos(collideAngle) * Mathf.Cos((float)(Math.PI / 2.0) + collideAngle);
			float speedcompoZ_Z = _speedZ * Mathf.Cos(collideAngle) * Mathf.Cos(collideAngle);
			
			// These terms project the velocity onto the tangent (-sin a, cos a), dropping the part
			// aimed at the obstacle so the NPC slides along it. For example, with the obstacle
			// straight along +x (a = 0), (vx, vz) becomes (0, vz).
			float newSpeedX = speedcompoX_X + speedcompoZ_X;
			float newSpeedZ = speedcompoX_Z + speedcompoZ_Z;

			_speedX = newSpeedX;
			_speedZ = newSpeedZ;
			//simple sollution, if the new position collide the other crashRadius, set _speed = zero;
			float newPosX = _npcTransform.position.x + _speedX;
			float newPosZ = _npcTransform.position.y + _speedZ * LevelConstants.Z_Y_RATIO;
			Vector3 tempNewPos = new Vector3(newPosX, newPosZ, _npcTransform.position.z + _speedZ);
			for(int j=0; j< collisions.Count; j++)
			{
				Vector3 tempcrashPos = collisions[j].GetPosition();
				int tempcrashRadius = collisions[j].GetCollisionRadius();
			
				float tempdeltaCrashX = tempcrashPos.x - tempNewPos.x;
				float tempdeltaCrashZ = tempcrashPos.z - tempNewPos.z;
				float tempcrashDistance = Mathf.Sqrt(tempdeltaCrashX * tempdeltaCrashX + tempdeltaCrashZ * tempdeltaCrashZ);
				if(tempcrashDistance < tempcrashRadius - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE)//collide 
				{
					_speedX = 0;
					_speedZ = 0;
					break;
				}				
			}
			// Only the first obstacle the NPC is heading into deflects it in a frame.
			break;
		}

		
		float normalDeltaX = _speedX* Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
		float normalDeltaZ = _speedZ * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
		if(deltaTargetX > 0)  //modify face direction 
		{
			if(_npcTransform.localScale.x > 0)
			{
				float tempScaleZ = - _npcTransform.localScale.z;
				Vector3 newScale = _npcTransform.localScale;
				newScale.x = tempScaleZ;
				_npcTransform.localScale = newScale;
			}
		}
		else if(deltaTargetX < 0)
		{
			if(_npcTransform.localScale.x < 0)
			{
				float tempScaleZ = _npcTransform.localScale.z;
				Vector3 newScale = _npcTransform.localScale;
				newScale.x = tempScaleZ;
				_npcTransform.localScale = newScale;
			}
		}


		// Each axis step is capped at the remaining offset to the target. For example, a step of 5
		// with the target 2 away becomes 2.
		if(Mathf.Abs(normalDeltaX) > Mathf.Abs(deltaTargetX))
			normalDeltaX = deltaTargetX;
		if(Mathf.Abs(normalDeltaZ) > Mathf.Abs(deltaTargetZ))
			normalDeltaZ = deltaTargetZ;
		
		_npcTransform.position = new Vector3(_npcTransform.position.x + normalDeltaX, (_npcTransform.position.z + normalDeltaZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + normalDeltaZ);
		// Keeps depth inside the level's upper and lower z bounds.
		if(_npcTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ())
		{
			Vector3 newPos = _npcTransform.position;
			newPos.z = MonoBasicLevel.levelManager.GetLevelUpperZ();
			_npcTransform.position = newPos;
		}
		else if(_npcTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ())
		{
			Vector3 newPos = _npcTransform.position;
			newPos.z = MonoBasicLevel.levelManager.GetLevelLowerZ();
			_npcTransform.position = newPos;
		}
		
	}

	public override void BeHitRemote(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		
		base.BeHitRemote(attackFaceLeft, attackValue, attackerPlayer);
		// Only the remote override checks for death after the base hit, passing whether the
		// attacker is local.
		if(_HP.IsEmpty())
			HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
	}

	public override void BeHit(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		// A hit on an already-empty HP is ignored, so death handling runs once.
		if(_HP.IsEmpty())
			return;
		
		base.BeHit(attackFaceLeft, attackValue, attackerPlayer);
		
		// Resets the flinch speed. The retreat overload below then lowers it after this call.
		_npcAnimation[HIT_ANI].speed = 1.0f;
		if(_HP.IsEmpty())
			HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
	}

	public override void BeHit(bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer)
	{
		if(_HP.IsEmpty())
			return;
		
		// Knock-back is scaled by both ratios and truncated. For example, 100 × (0.5 × 0.8) gives
		// 40.
		retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO));
		BeHit(attackFaceLeft, attackValue, attackerPlayer);
		
		if(_currentState != DIE)
		{
			// A hit that leaves the NPC alive forces it back to RUN and ends any attack in
			// progress, which also sends the cancel RPC.
			_currentState = RUN;
			
			if(_isAttacking)
			{
				_isAttacking = false;
				CancelAttackTarget();
	
			}
			
			// The push adds up across hits: cos of the angle goes to x, sin to z. UpdateRetreat
			// uses this on the next RUN frames.
			_retreatDistanceX += retreatDistance * Mathf.Cos(retreatRadian);
			_retreatDistanceZ += retreatDistance * Mathf.Sin(retreatRadian);
			
			
			// Plays the flinch at 0.3 speed, so it lasts about 3.3 times as long as a plain hit.
			_npcAnimation[HIT_ANI].speed = 0.3f;
		}
	}

	protected override bool CanAttackTarget()
	{
		bool result = base.CanAttackTarget();
		// When NeedSending is true, other peers get the target's runtime ID, so their copies can
		// follow the attack.
		if(result && NeedSending())
			_npcNetworkView.RPC("NotifyCanAttack", RPCMode.Others, new object[]{_attackTarget.GetRuntimeID()});
		return result;
	}


	public override void CancelAttackTarget()
	{

		base.CancelAttackTarget();
		// The cancel is sent after the base call, and only when NeedSending is true.
		if(NeedSending())
			_npcNetworkView.RPC("NotifyCancelAttack", RPCMode.Others, new object[0]);
	}
							
		
}
