/*
 * Drives one NPC type through a four-state machine (BORN, RUN, ATTACK, DIE). The constructor loads
 * tuning scaled by difficulty, and Init picks the starting state. Each frame, UpdateState advances
 * the logic and UpdateAnimation picks clips and faces for the current state. A local instance
 * steers itself in UpdateMove: it mixes pursuit of the attack target with repulsion from nearby
 * NPCs, then slides along collision objects. A remote copy follows its sync data instead. Hits
 * drain HP and lead to HandleHitToDie when it empties, and attack start and cancel are sent to
 * other peers by RPC when NeedSending allows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public partial class NPC_80 : BaseNPC
{
	protected int NPC_TYPE;
	protected string RUN_ANI;
	protected string HIT_ANI;
	protected string ATTACK_ANI;
	protected string DIE_ANI;
	protected string BORN_ANI;
	/// <summary>
	/// Render queue of the first material on the first child Renderer; captured in Init and written
	/// back when BORN ends.
	/// </summary>
	private int _defaultRenderQueue;
	/// <summary>
	/// Seconds until the next blink face. It counts down only in RUN and is re-rolled to a random
	/// value in 0..FLAP_EYE_CYCLE once it goes negative, so NPCs do not blink in step.
	/// </summary>
	protected float _flapEyeLeftTime;
	[NonSerialized] protected static float FLAP_EYE_CYCLE = 5;
	/// <summary>
	/// Same as the full constructor with skipBorn false, so the NPC plays its born sequence.
	/// </summary>
	public NPC_80(GameObject npcView,
	              int bornX,
	              int bornZ,
	              int runtimeID,
	              List<int> eliteTypeList,
	              List<int> dropList,
	              bool isLocal,
	              bool isMirror)
		: this(npcView, bornX, bornZ, false, runtimeID, eliteTypeList, dropList, isLocal, isMirror) {
	}

	/// <summary>
	/// The tuning comes from NPC_80_Data at the level's hard level; with skipBorn the NPC starts
	/// running instead of being born.
	/// </summary>
	public NPC_80(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
		: base(npcView, NPCData.NPC_80_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
	{
		// These names index the view's Animation component in InitAnimation; a name missing there
		// returns null and the setters would throw.
		NPC_TYPE = NPCData.NPC_80_TYPE;
		RUN_ANI = "NPC_80Run";
		HIT_ANI = "NPC_80Hit";
		ATTACK_ANI = "NPC_80Attack";
		DIE_ANI = "NPC_80Die";
		BORN_ANI = "NPC_80Born";

		// Difficulty is read once here. HP, kill experience, attack value and the player slow
		// ratio scale with it; the other values are fixed.
		int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
		CREATE_COLLISION_RADIUS = NPC_80_Data.CREATE_COLLISION_RADIUS;
		HP_MAX_VALUE = NPC_80_Data.GET_HP_MAX_VALUE(hardLevel);
		SHOOTING_COLLISION_RADIUS = NPC_80_Data.SHOOTING_COLLISION_RADIUS;
		NORMAL_MOVE_ANIMATION_SPEED = NPC_80_Data.NORMAL_MOVE_ANIMATION_SPEED;
		MAX_NORMAL_MOVE_SPEED = NPC_80_Data.MAX_NORMAL_MOVE_SPEED;
		MAX_MOVE_INTERACT_RADIUS = NPC_80_Data.MAX_MOVE_INTERACT_RADIUS;
		MIN_MOVE_INTERACT_RADIUS = NPC_80_Data.MIN_MOVE_INTERACT_RADIUS;
		MOVE_K_PUSH_FACTOR = NPC_80_Data.MOVE_K_PUSH_FACTOR;
		KILL_NPC_EXP = NPC_80_Data.GET_KILL_NPC_EXP(hardLevel);
		ATTACK_RANGE_Z_RATIO = NPC_80_Data.ATTACK_RANGE_Z_RATIO;
		RUSH_ATTACK_RADIUS = NPC_80_Data.RUSH_ATTACK_RADIUS;
		ATTACK_FREEZING_TIME = NPC_80_Data.ATTACK_FREEZING_TIME;
		NEAR_ATTACK_RADIUS = NPC_80_Data.NEAR_ATTACK_RADIUS;
		FAR_ATTACK_RADIUS = NPC_80_Data.FAR_ATTACK_RADIUS;
		RUSH_TO_ATTACK_SPEED = NPC_80_Data.RUSH_TO_ATTACK_SPEED;
		ATTACK_VALUE = NPC_80_Data.GET_ATTACK_VALUE(hardLevel);
		PLAYER_SPEED_RATIO_UNDER_ATTACK = NPC_80_Data.GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(hardLevel);

		// The base constructor built HP before HP_MAX_VALUE was known.
		_HP = new XPer(HP_MAX_VALUE * HP_RATIO);

		// Init must come after the tuning above, because InitAnimation divides by the move speeds
		// just assigned.
		Init(skipBorn);
	}
	public override void InitAnimation()
	{
		_npcAnimation.wrapMode = WrapMode.Loop;
		// Scales the run clip so its stride matches the move speed; for example, MAX 3 over NORMAL
		// 2 plays it at 1.5x.
		_npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED / NORMAL_MOVE_ANIMATION_SPEED;
		// The hit clip sits on a higher layer in additive mode, so it plays once over the running
		// clip instead of replacing it.
		_npcAnimation[HIT_ANI].layer = 3;
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1;
		// Both death variants get the same settings because UpdateAnimation may swap DIE_ANI to
		// the second one; ClampForever holds the final pose.
		_npcAnimation[DIE_ANI].speed = 1.2f;
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		_npcAnimation["NPC_80Die_2"].speed = 1.2f;
		_npcAnimation["NPC_80Die_2"].wrapMode = WrapMode.ClampForever;
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}
	protected virtual void Init(bool skipBorn)
	{
		// Resets the velocity that UpdateMove integrates across frames.
		_speedX = 0;
		_speedZ = 0;
		this.InitAnimation();
		_attackTimeLeft = 0;
		_isAttacking = false;
		// Captured before InitBorn runs, so UpdateState can write this value back when BORN ends.
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		// init retreat distance when born
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		// init state
		if (!skipBorn) {
			_currentState = BORN;
			// UpdateState compares against this exact value to play the born sound on the first
			// BORN frame, so it must equal STATE_TIME_INTERVAL[BORN] unchanged.
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN];
			this.InitBorn();
		} else {
			_currentState = RUN;
		}
		// init eye flap
		_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
	}
	/// <summary>
	/// Runs per frame and chooses clips and faces from _currentState alone; an unknown state
	/// throws.
	/// </summary>
	protected override void UpdateAnimation()
	{
		int state = _currentState;
		if (state == BORN) {//BORN ANIMATION
			_npcAnimation.CrossFade(BORN_ANI);
		} else if (state == RUN) {//RUN ANIMATION
			_npcAnimation.CrossFade(RUN_ANI);
			// eye flap
			if (_flapEyeLeftTime >= 0) {
				// The blink timer runs only in RUN, so blinks pause in the other states.
				_flapEyeLeftTime -= Time.deltaTime;
			}
			// Hit animation
			if (_onHit) {
				// The additive hit clip starts on top of the run crossfade, along with the hit
				// face.
				_npcAnimation.Play(HIT_ANI);
				_faceMgr.PlayFace(CharacterFaceData.NPC_HIT_FACE_ID);
			}
			if (_flapEyeLeftTime < 0){
				_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
				_faceMgr.PlayFace(CharacterFaceData.NPC_FLAP_FACE_ID);
			}
		} else if (state == ATTACK) {//ATTACK ANIMATION
			_npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
		} else if (state == DIE) {//DIE ANIMATION
			// While frozen by a weapon, no death clip or face is started.
			if (!_isFreezingByWeapon) {
				// special die effect
				if (_notDieDramatically) {
					// Overwrites the field, so every later call keeps playing the second death
					// clip.
					DIE_ANI = "NPC_80Die_2";
				}
				_npcAnimation.Play(DIE_ANI);
				_faceMgr.PlayFace(CharacterFaceData.NPC_DIE_FACE_ID);
			}
		} else {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	/// <summary>
	/// Advances logic per frame. A non-local instance skips its own movement and attack decisions
	/// and uses the remote variants.
	/// </summary>
	protected override void UpdateState()
	{
		int state = _currentState;
		if (state == BORN) {
			// True only before the first decrement, because Init set the timer to exactly this
			// value.
			if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN]) {
				this.PlaySoundByID(BORN_SOUND);
			}
			_currentStateTimeLeft -= Time.deltaTime;
			// When the born time runs out, the render queue captured in Init is restored before
			// switching to RUN.
			if (_currentStateTimeLeft <= 0) {
				((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
				_currentState = RUN;
			}
		} else if (state == RUN) {
			if (_isLocal) {
				// Retreat is applied before movement on each RUN frame; the knockback offsets come
				// from the extra BeHit overload.
				this.UpdateRetreat();
				this.UpdateMove();// Update Move
				
				// check attack, never stop
				if (this.CanAttackTarget()) {
					// Checked after moving; CanAttackTarget has already sent its RPC when this
					// instance broadcasts.
					_currentState = ATTACK;
				    _currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK];
				}
			} else {
				this.UpdateMoveRemote();
			}
		} else if (state == ATTACK) {
			if (_isLocal) {
				this.UpdateAttack();
			} else {
				this.UpdateAttackRemote();
			}
		} else if (state == DIE) {
			this.UpdateDieRetreat();
			// flash
			_currentStateTimeLeft -= Time.deltaTime;
			if((_currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL) && !_dieFlasher.IsActing()){
				_dieFlasher.ActFlash(NPCData.DIE_FLASH_TIMES);
			}
		} else {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	/// <summary>
	/// Moves a non-local copy toward the position in its sync data, or snaps to that position when
	/// too far away, then turns the copy toward the attack target.
	/// </summary>
	protected virtual void UpdateMoveRemote()
	{
		// Without a sync component, the copy neither moves nor turns this frame.
		if (! _npcSync) {
			return;
		}
		// Move & Sync
		NPCSyncData npcSyncData = _npcSync.GetNpcSyncData();
		float MoveX = npcSyncData.x - _npcTransform.position.x;
		// MoveZ holds the absolute synced z; the z offset is taken on the next line.
		float MoveZ = npcSyncData.z;
		Vector2 unitVector = new Vector2(MoveX, MoveZ - _npcTransform.position.z);
		// Beyond NETWORK_SYNC_WRAPPING_DISTANCE, the copy jumps straight to the synced point. y is
		// always z times Z_Y_RATIO, which ties screen height to depth.
		if (unitVector.magnitude > NPCData.NETWORK_SYNC_WRAPPING_DISTANCE) {
			// wrap
			_npcTransform.position = new Vector3(
				npcSyncData.x,
				npcSyncData.z * LevelConstants.Z_Y_RATIO,
				npcSyncData.z);
		} else {
			// add speed
			unitVector = unitVector.normalized;
			// The step is the synced speed along the unit direction, times deltaTime, times the
			// slow factor 1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO. For example, SLOW_RATIO 0.5 with
			// STRONG_SLOW_RATIO 1 gives half speed, and SLOW_RATIO 1 gives full speed.
			float speedX = npcSyncData.speedValue * unitVector.x * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
			float speedZ = npcSyncData.speedValue * unitVector.y * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
			_npcTransform.position = new Vector3(
				_npcTransform.position.x + speedX,
				(_npcTransform.position.z + speedZ) * LevelConstants.Z_Y_RATIO,
				_npcTransform.position.z + speedZ);
		}
		
		// Face
		Vector3 facePos = _attackTarget.GetPosition();
		// Facing is the sign of localScale.x, rebuilt from localScale.z. A target to the right
		// makes x negative, a target to the left makes it positive, and an equal x keeps the
		// current facing.
		float faceX = facePos.x - _npcTransform.position.x;
		// in x axis
		if(faceX > 0){
			// npc face left
			if(_npcTransform.localScale.x > 0){
				// npc face right
				float tmpZ = -_npcTransform.localScale.z;
				Vector3 tempScale = _npcTransform.localScale;
				tempScale.x = tmpZ;
				_npcTransform.localScale = tempScale;
			}
		}else if(faceX < 0){
			// npc face right
			if(_npcTransform.localScale.x < 0){
				// npc face left
				float tmpZ = _npcTransform.localScale.z;
				Vector3 tempScale = _npcTransform.localScale;
				tempScale.x = tmpZ;
				_npcTransform.localScale = tempScale;
			}
		}
	}
	/// <summary>
	/// Local steering. It builds a desired direction, adds it into the damped velocity
	/// _speedX/_speedZ, adjusts for collision objects, then moves by that velocity times deltaTime.
	/// </summary>
	protected virtual void UpdateMove()
	{
		var facePos = _attackTarget.GetPosition();
		float directionX = 0;
		float directionZ = 0;
		
		// move center
		var attackerX = facePos.x - _npcTransform.position.x;
		var attackerZ = facePos.z - _npcTransform.position.z;
		// The pull toward the target always has length maxPurchaseDistance, whatever the distance.
		float distanceDivider = Mathf.Sqrt(attackerX * attackerX + attackerZ * attackerZ);
		float maxPurchaseDistance = NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED;
		directionX = attackerX / distanceDivider * maxPurchaseDistance;
		directionZ = attackerZ / distanceDivider * maxPurchaseDistance;
		
		// move influence
		var npcList = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		// Another active NPC pushes only when its distance lies between the smaller min radius and
		// the larger max radius of the pair; NPCs closer or farther add nothing.
		for (int i = 0; i < npcList.Count; i++) {
			if (npcList[i] == this) {
				continue;
			}
			if (! npcList[i].IsActive()) {
				continue;
			}
			Vector3 npcPos = npcList[i].GetPosition();
			float distanceX = npcPos.x - _npcTransform.position.x;
			float distanceZ = npcPos.z - _npcTransform.position.z;
			float distanceNPC = Mathf.Sqrt(distanceX * distanceX + distanceZ * distanceZ);
			float maxInteractRadius = Mathf.Max(MAX_MOVE_INTERACT_RADIUS, npcList[i].GetMaxMoveInteractRadius());
			float minInteractRadius = Mathf.Min(MIN_MOVE_INTERACT_RADIUS, npcList[i].GetMinMoveInteractRadius());
			if (distanceNPC > maxInteractRadius) {
				continue;
			} else if (distanceNPC >= minInteractRadius) {
				// Push strength is K1*K2/d^MOVE_POWER, applied away from the other NPC. For
				// example, factors 2 and 2, MOVE_POWER 2 and d 2 give 4/4 = 1.
				var pushForce = MOVE_K_PUSH_FACTOR * npcList[i].GetMoveKPushFactor() / Mathf.Pow(distanceNPC, NPCData.MOVE_POWER);
				var cosTheta = pushForce * distanceX / distanceNPC;
				var sinTheta = pushForce * distanceZ / distanceNPC;
				directionX = directionX - cosTheta;
				directionZ = directionZ - sinTheta;
			} 
		}
		
		// get speed vector
		Vector2 newDirection = new Vector2(directionX, directionZ);
		// Caps the combined direction at the pull's length, so crowding can steer the NPC but not
		// add speed.
		if (newDirection.magnitude > maxPurchaseDistance) {
			directionX = newDirection.normalized.x * maxPurchaseDistance;
			directionZ = newDirection.normalized.y * maxPurchaseDistance;
		}
		
		// time factor
		float tempMoveX = directionX * Time.deltaTime;// npc purchase to move
		float tempMoveZ = directionZ * Time.deltaTime;
		
		// add to real damping speed
		_speedX += tempMoveX;
		_speedZ += tempMoveZ;
		
		// damping
		_speedX *= (1 - NPCData.MOVE_DAMPING * Time.deltaTime);
		_speedZ *= (1 - NPCData.MOVE_DAMPING * Time.deltaTime);
		
		// max speed limit
		var tempSpeed = Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
		// Rescales both components by the same ratio, so direction is kept and only the magnitude
		// drops to MAX_NORMAL_MOVE_SPEED.
		if (tempSpeed > MAX_NORMAL_MOVE_SPEED) {
			_speedX = MAX_NORMAL_MOVE_SPEED / tempSpeed * _speedX;
			_speedZ = MAX_NORMAL_MOVE_SPEED / tempSpeed * _speedZ;
		}
		
		// collision influence
		var collisionList = MonoBasicLevel.levelManager.GetAllCollisionObjects();
		// Only the first collision object that contains the NPC and that it is moving toward
		// changes the velocity; the break below ends the loop after it.
		for (int i = 0; i < collisionList.Count; i++) {
			var collisionObjPos = collisionList[i].GetPosition();
			var collisionRadius = collisionList[i].GetCollisionRadius();
			var distanceCollisionX = collisionObjPos.x - _npcTransform.position.x;
			var distanceCollisionZ = collisionObjPos.z - _npcTransform.position.z;
			var distanceCollision = Mathf.Sqrt(distanceCollisionX * distanceCollisionX + distanceCollisionZ * distanceCollisionZ);
			if (distanceCollision > collisionRadius) {
				continue;
			}
			var collisionTheta = Mathf.Atan2(distanceCollisionZ, distanceCollisionX);
			// This is the velocity component along the direction to the object, since cos(pi/2 -
			// theta) is sin(theta). A negative value means the NPC is moving away, so that object
			// is ignored.
			var horizeNormalSpeed = _speedX * Mathf.Cos(collisionTheta) + _speedZ * Mathf.Cos(Mathf.PI / 2 - collisionTheta);
			if (horizeNormalSpeed < 0) {
				continue;
			}
			// get specular reflection vector
			var reflexSpeedXX = _speedX * Mathf.Cos(Mathf.PI / 2 + collisionTheta) * Mathf.Cos(Mathf.PI / 2 + collisionTheta);
			var reflexSpeedXZ = _speedX * Mathf.Cos(Mathf.PI / 2 + collisionTheta) * Mathf.Cos(collisionTheta);
			var reflexSpeedZX = _speedZ * Mathf.Cos(collisionTheta) * Mathf.Cos(Mathf.PI / 2 + collisionTheta);
			var reflexSpeedZZ = _speedZ * Mathf.Cos(collisionTheta) * Mathf.Cos(collisionTheta);
			_speedX = reflexSpeedXX + reflexSpeedZX;
			_speedZ = reflexSpeedXZ + reflexSpeedZZ;
			// judge after move position
			var afterMovePos = new Vector3(
				_npcTransform.position.x + _speedX,
				_npcTransform.position.y + _speedZ * LevelConstants.Z_Y_RATIO,
				_npcTransform.position.z + _speedZ);
			// Looks ahead by one full velocity step, without deltaTime. If that point lies inside
			// any object's radius minus STATIC_OBJECT_COLLISION_CRITICAL_EDGE, the NPC stops dead.
			for (int j = 0; j < collisionList.Count; j++) {
				var afterMoveDistanceX = collisionList[j].GetPosition().x - afterMovePos.x;
				var afterMoveDistanceZ = collisionList[j].GetPosition().z - afterMovePos.z;
				var afterMoveDistance = Mathf.Sqrt(afterMoveDistanceX * afterMoveDistanceX + afterMoveDistanceZ * afterMoveDistanceZ);
				if (afterMoveDistance < collisionList[j].GetCollisionRadius() - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE) {
					_speedX = 0;
					_speedZ = 0;
					break;
				}
			}
			break;
		}
		
		// transform to real NPC's speed
		float realSpeedX = _speedX * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
		float realSpeedZ = _speedZ * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
		// NPC Face
		if(attackerX > 0){
			// npc face left
			if(_npcTransform.localScale.x > 0){
				// npc face right
				float tmpZ = -_npcTransform.localScale.z;
				Vector3 tempScale = _npcTransform.localScale;
				tempScale.x = tmpZ;
				_npcTransform.localScale = tempScale;
			}
		}else if(attackerX < 0){
			// npc face right
			if(_npcTransform.localScale.x < 0){
				// npc face left
				float tmpZ = _npcTransform.localScale.z;
				Vector3 tempScale = _npcTransform.localScale;
				tempScale.x = tmpZ;
				_npcTransform.localScale = tempScale;
			}
		}
		
		// limit speed to attack target from overshooting
		if (Mathf.Abs(realSpeedX) > Mathf.Abs(attackerX)) {
			realSpeedX = attackerX;
		}
		if (Mathf.Abs(realSpeedZ) > Mathf.Abs(attackerZ)) {
			realSpeedZ = attackerZ;
		}
		
		// update position
		_npcTransform.position = new Vector3(
			_npcTransform.position.x + realSpeedX,
			(_npcTransform.position.z + realSpeedZ) * LevelConstants.Z_Y_RATIO,
			_npcTransform.position.z + realSpeedZ);
		
		// limit move in level
		if (_npcTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ()) {
			// not too far
			_npcTransform.position = new Vector3(_npcTransform.position.x, _npcTransform.position.y, MonoBasicLevel.levelManager.GetLevelUpperZ());
		} else if (_npcTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ()) {
			// not too low
			_npcTransform.position = new Vector3(_npcTransform.position.x, _npcTransform.position.y, MonoBasicLevel.levelManager.GetLevelLowerZ());
		}
	}
	/// <summary>
	/// Applies a hit reported by another peer. Unlike BeHit it has no empty-HP check before the
	/// base call, and it goes to HandleHitToDie whenever HP is empty afterwards.
	/// </summary>
	public override void BeHitRemote(
		bool attackFaceLeft, 
		float attackValue, 
		BasicPlayer attackerPlayer)
	{
		base.BeHitRemote(attackFaceLeft, attackValue, attackerPlayer);
		// base hit, and then state change
		if (_HP.IsEmpty()) {
			this.HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
		}
	}
	public override void BeHit(
		bool attackFaceLeft,
		float attackValue,
		BasicPlayer attackerPlayer)
	{
		// Hits on an NPC whose HP is already empty are ignored, so this method reaches
		// HandleHitToDie only on the hit that empties HP.
		if (_HP.IsEmpty()) {
			return;
		}
		base.BeHit(attackFaceLeft, attackValue, attackerPlayer);
		// Resets the hit clip to normal speed; the knockback overload lowers it again afterwards.
		_npcAnimation[HIT_ANI].speed = 1;
		// base hit, and then state change
		if (_HP.IsEmpty()) {
			this.HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
		}
	}
	/**
	 * extra
	 */
	public override void BeHit(
		bool attackFaceLeft, 
		float attackValue, 
		int retreatDistance, 
		float retreatRadian, 
		BasicPlayer attackerPlayer)
	{
		// A dead NPC takes no knockback. Otherwise the distance is scaled by
		// STRONG_RETREAT_RATIO*HARD_SKIN_RETREAT_RATIO and truncated: 100 at 0.5 gives 50, and 3
		// at 0.5 gives 1.
		if (_HP.IsEmpty()) {
			return;
		}
		
		// reduce give distance
		retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO));
		// base
		this.BeHit(
			attackFaceLeft, 
			attackValue, 
			attackerPlayer);
		
		// The knockback applies only if the state is not DIE after the hit. Then any attack is
		// cancelled and the state is forced back to RUN.
		if (_currentState != DIE) {
			// special
			_currentState = RUN;
			if (_isAttacking) {
				_isAttacking = false;
				this.CancelAttackTarget();
			}
			// Offsets from successive hits add together; for example, 50 at retreatRadian 0 adds
			// 50 to X only.
			_retreatDistanceX += retreatDistance * Mathf.Cos(retreatRadian);
			_retreatDistanceZ += retreatDistance * Mathf.Sin(retreatRadian);
			// Set after the three-argument BeHit reset it to 1, so a knockback hit plays the hit
			// clip slowly.
			_npcAnimation[HIT_ANI].speed = 0.3f;
		}
	}
	/// <summary>
	/// Returns the base decision. When this instance broadcasts, it also tells other peers, by
	/// runtime ID, which target it will attack.
	/// </summary>
	protected override bool CanAttackTarget()
	{
		var canAttack = base.CanAttackTarget();
		if (canAttack && (this.NeedSending())) {
			_npcNetworkView.RPC("NotifyCanAttack", RPCMode.Others, _attackTarget.GetRuntimeID());
		}
		return canAttack;
	}
	/// <summary>
	/// Cancels locally first, then notifies other peers when this instance broadcasts.
	/// </summary>
	public override void CancelAttackTarget()
	{
		base.CancelAttackTarget();
		if (this.NeedSending()) {
			_npcNetworkView.RPC("NotifyCancelAttack", RPCMode.Others);
		}
	}
}
