/*
 * NPC_40 is a shielded enemy. The constructor loads its tuning from NPC_40_Data at the level's
 * hard level, and Init starts it in BORN or RUN. UpdateState moves it through BORN, RUN, ATTACK
 * and DIE. A local instance steers toward its attack target, is pushed by nearby NPCs and slides
 * along collision objects; a remote instance follows sync data. UpdateAnimation maps the same
 * state to clips and faces, then shows or hides shield parts according to _SHILD_HP. Local hits
 * can drain the shield instead of the body and are relayed by RPC, and the shield stage also picks
 * which freeze shape is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public partial class NPC_40 : BaseNPC
{
	/// <summary>
	/// Delegates with skipBorn false, so an NPC made this way always plays its born phase.
	/// </summary>
	public NPC_40(GameObject npcView, int bornX, int bornZ, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror):
			this(npcView, bornX, bornZ, false, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
	{
	}

	/// <summary>
	/// The tuning comes from NPC_40_Data at the level's hard level; with skipBorn the NPC starts
	/// running instead of being born.
	/// </summary>
	public NPC_40(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
		: base(npcView, NPCData.NPC_40_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
	{
		NPC_TYPE = NPCData.NPC_40_TYPE;
		RUN_ANI = "NPC_40Run";
		HIT_ANI = "NPC_40Hit";
		ATTACK_ANI = "NPC_40Attack";
		DIE_ANI = "NPC_40Die";
		BORN_ANI = "NPC_40Born";

		// Read once. Values fetched through GET_ functions vary with the hard level; the others
		// are fixed constants.
		int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
		CREATE_COLLISION_RADIUS = NPC_40_Data.CREATE_COLLISION_RADIUS;
		HP_MAX_VALUE = NPC_40_Data.GET_HP_MAX_VALUE(hardLevel);
		SHOOTING_COLLISION_RADIUS = NPC_40_Data.SHOOTING_COLLISION_RADIUS;
		NORMAL_MOVE_ANIMATION_SPEED = NPC_40_Data.NORMAL_MOVE_ANIMATION_SPEED;
		MAX_NORMAL_MOVE_SPEED = NPC_40_Data.MAX_NORMAL_MOVE_SPEED;
		MAX_MOVE_INTERACT_RADIUS = NPC_40_Data.MAX_MOVE_INTERACT_RADIUS;
		MIN_MOVE_INTERACT_RADIUS = NPC_40_Data.MIN_MOVE_INTERACT_RADIUS;
		MOVE_K_PUSH_FACTOR = NPC_40_Data.MOVE_K_PUSH_FACTOR;
		KILL_NPC_EXP = NPC_40_Data.GET_KILL_NPC_EXP(hardLevel);
		ATTACK_RANGE_Z_RATIO = NPC_40_Data.ATTACK_RANGE_Z_RATIO;
		RUSH_ATTACK_RADIUS = NPC_40_Data.RUSH_ATTACK_RADIUS;
		ATTACK_FREEZING_TIME = NPC_40_Data.ATTACK_FREEZING_TIME;
		NEAR_ATTACK_RADIUS = NPC_40_Data.NEAR_ATTACK_RADIUS;
		FAR_ATTACK_RADIUS = NPC_40_Data.FAR_ATTACK_RADIUS;
		RUSH_TO_ATTACK_SPEED = NPC_40_Data.RUSH_TO_ATTACK_SPEED;
		ATTACK_VALUE = NPC_40_Data.GET_ATTACK_VALUE(hardLevel);
		PLAYER_SPEED_RATIO_UNDER_ATTACK = NPC_40_Data.GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(hardLevel);
		SHILD_HP_MAX_VALUE = NPC_40_Data.GET_SHILD_HP_MAX_VALUE(hardLevel);

		// The base constructor built HP before HP_MAX_VALUE was known.
		_HP = new XPer(HP_MAX_VALUE * HP_RATIO);
		// The shield is scaled by the same HP_RATIO as the body HP.
		_SHILD_HP = new XPer(SHILD_HP_MAX_VALUE * HP_RATIO);

		// The effect a hit on the shield shows; it rides on the NPC, hidden until then, and
		// Destory removes it.
		_shieldEffectView = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("NPC/NPC_40_ShieldEffect"));
		_shieldEffectView.transform.parent = _npcTransform;
		// Zero scale hides the effect until ShowHitOnShieldEffects sets it to one.
		_shieldEffectView.transform.localScale = Vector3.zero;

		// Must come after the tuning above, because InitAnimation divides MAX_NORMAL_MOVE_SPEED by
		// NORMAL_MOVE_ANIMATION_SPEED.
		Init(skipBorn);
	}

	protected int NPC_TYPE;
	/// <summary>
	/// Upper bound, in seconds, of the random delay between blinks.
	/// </summary>
	[NonSerialized]	protected static float FLAP_EYE_CYCLE = 5f;
	/// <summary>
	/// Normalized shield HP above this shows the intact shield and freeze variant 1; at or below
	/// it, the broken shield and variant 2.
	/// </summary>
	[NonSerialized]	protected static float SHILD_CHANGE_UV_THRESHOLD = 0.5f;	
	[NonSerialized]	protected static string SHILED_ANI = "ShieldEffectAni";
	
	protected string RUN_ANI;
	protected string HIT_ANI;	
	protected string ATTACK_ANI;
	protected string DIE_ANI;
	protected string BORN_ANI;
	
	/// <summary>
	/// Captured in Init and written back when the born phase ends.
	/// </summary>
	int _defaultRenderQueue;
	
	protected float _flapEyeLeftTime;
	
	protected XPer _SHILD_HP;
	protected float SHILD_HP_MAX_VALUE;
	
	/// <summary>
	/// Lets DoSetFreezingbyWeapon keep the current freeze shape unless the shield stage has changed
	/// since it was made.
	/// </summary>
	protected string _lastFreezePath;
	
	protected GameObject _shieldEffectView;
	
	public override void  InitElite()
	{
		base.InitElite();
		// Rebuilds the shield at full value with the HP_RATIO in force after the base elite setup
		// has run.
		_SHILD_HP 	= new XPer(SHILD_HP_MAX_VALUE * HP_RATIO);
	}
	
	
	public override void  InitAnimation()
	{
		_npcAnimation.wrapMode = WrapMode.Loop;
		// The run clip's rate follows movement speed; if MAX_NORMAL_MOVE_SPEED is twice
		// NORMAL_MOVE_ANIMATION_SPEED, the clip plays at 2x.
		_npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED/NORMAL_MOVE_ANIMATION_SPEED;
		// Additive on layer 3 and played once, so the hit twitch overlays the running cycle
		// without replacing it.
		_npcAnimation[HIT_ANI].layer = 3;
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1;
		_npcAnimation[DIE_ANI].speed = 1.2f;
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		// Alternate death clip, swapped in by UpdateAnimation when _notDieDramatically is set.
		_npcAnimation["NPC_40Die_2"].speed = 1.2f;
		_npcAnimation["NPC_40Die_2"].wrapMode = WrapMode.ClampForever;
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}
	
	protected virtual void  Init(bool skipBorn)
	{		
		_speedX = 0;
		_speedZ = 0;	
		InitAnimation();
		_attackTimeLeft = 0;
		_isAttacking = false;
		// Render queue of the first material on the first Renderer found under the view.
		_defaultRenderQueue = ((Renderer)this._npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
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
		// A random start between 0 and FLAP_EYE_CYCLE, so blinks of different NPCs are not in
		// step.
		_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
	}
	
	protected override void  UpdateAnimation()
	{
		if (_currentState == BORN)
		{
			_npcAnimation.CrossFade(BORN_ANI);
		}
		else if (_currentState == RUN)
		{
			_npcAnimation.CrossFade(RUN_ANI);
			// Counts down; once it drops below zero, the branch below plays a blink and re-arms
			// it.
			if (_flapEyeLeftTime >= 0)	_flapEyeLeftTime-=Time.deltaTime;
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
		}
		else if (_currentState == ATTACK)
		{
			_npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
		}
		else if (_currentState == DIE)
		{
			// A frozen NPC keeps its frozen pose and gets no death clip or face.
			if (!_isFreezingByWeapon)
			{
				// Overwrites DIE_ANI for the rest of this instance's life.
				if (_notDieDramatically)	DIE_ANI = "NPC_40Die_2";
				_npcAnimation.Play(DIE_ANI);
				_faceMgr.PlayFace(CharacterFaceData.NPC_DIE_FACE_ID);
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// Runs in every state, so shield visuals track _SHILD_HP even while dying.
		UpdateShildArmSwitch();
	}
	
	/// <summary>
	/// Hides parts by zero scale. With shield HP above the threshold, the plain arm and the broken
	/// shield are hidden. At or below it, the intact shield is hidden and the broken one shown.
	/// With no shield HP, all shield pieces are hidden. Besides ShiledBreak, nothing here is scaled
	/// back to visible.
	/// </summary>
	void UpdateShildArmSwitch()
	{
		if (!_SHILD_HP.IsEmpty())
		{
			_npcTransform.Find("NPC_01_Body/UpBody/LeftArm/NPC_01_LeftArm").localScale = new Vector3(0,0,0);
			_npcTransform.Find("NPC_01_Body/UpBody/LeftArm/LeftHand/NPC_01_LeftHand").localScale = new Vector3(0,0,0);
			if (_SHILD_HP.GetNormalizedValue() > SHILD_CHANGE_UV_THRESHOLD)
			{
				_npcTransform.Find("NPC_01_Body/UpBody/ShiledArm/Shild/ShiledBreak").localScale = new Vector3(0,0,0);
			}
			else
			{
				_npcTransform.Find("NPC_01_Body/UpBody/ShiledArm/Shild/Shiled").localScale = new Vector3(0,0,0);
				_npcTransform.Find("NPC_01_Body/UpBody/ShiledArm/Shild/ShiledBreak").localScale = new Vector3(1,1,1);
			}
		}
		else
		{
			_npcTransform.Find("NPC_01_Body/UpBody/ShiledArm/Shild/Shiled").localScale = new Vector3(0,0,0);
			_npcTransform.Find("NPC_01_Body/UpBody/ShiledArm/Shild/ShiledBreak").localScale = new Vector3(0,0,0);
			_npcTransform.Find("NPC_01_Body/UpBody/ShiledArm/ShiledArm 1").localScale = new Vector3(0,0,0);
		}
	}

	protected override void  UpdateState()
	{
		if (_currentState == BORN)
		{
			// The timer equals its start value only before the first decrement, so the born sound
			// plays on the first born frame only.
			if (_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN])		PlaySoundByID(BORN_SOUND);
			_currentStateTimeLeft -= Time.deltaTime;
			// When the born time runs out, the saved render queue is restored before switching to
			// RUN.
			if (_currentStateTimeLeft <= 0)
			{
				((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
				_currentState = RUN;
			}
		}
		else if (_currentState == RUN)
		{
			// Only the local instance steers and decides to attack; a remote instance just chases
			// the synced position.
			if (_isLocal)
			{
				UpdateRetreat();
				UpdateMove();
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
		}
		else if (_currentState == ATTACK)
		{
			if (_isLocal)	UpdateAttack();
			else 			UpdateAttackRemote();
		}
		else if (_currentState == DIE)
		{
			// Dying NPCs keep retreating; flashing starts once the remaining time falls to
			// DIE_FLASH_TIME_TOTAL, and the IsActing check keeps it from restarting every frame.
			UpdateDieRetreat();
			_currentStateTimeLeft -= Time.deltaTime;
			if (_currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL)
			{
				if (!_dieFlasher.IsActing())	_dieFlasher.ActFlash(NPCData.DIE_FLASH_TIMES);
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	protected virtual void  UpdateMoveRemote()
	{
		// Without a sync component, a remote NPC stays put this frame.
		if (!_npcSync)		return;
		NPCSyncData syncData = _npcSync.GetNpcSyncData();
		float dX = syncData.x - _npcTransform.position.x;
		float dZ = syncData.z - _npcTransform.position.z;
		Vector2 deltaMove = new Vector2(dX, dZ);
		// Far off, it snaps to the synced point; otherwise it steps toward it at the synced speed.
		if (deltaMove.magnitude>NPCData.NETWORK_SYNC_WRAPPING_DISTANCE)
		{
			// Y is always derived from z through Z_Y_RATIO, keeping the drawn height tied to
			// depth.
			_npcTransform.position = new Vector3(syncData.x, syncData.z * LevelConstants.Z_Y_RATIO, syncData.z);
		}
		else
		{
			float lx, lz;
			deltaMove = deltaMove.normalized;
			// Slow factor: with SLOW_RATIO 0.5 and STRONG_SLOW_RATIO 1 the step is halved
			// (1-0.5*1); with STRONG_SLOW_RATIO 0 it is unchanged.
			lx = syncData.speedValue * deltaMove.x * Time.deltaTime*(1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO);
			lz = syncData.speedValue * deltaMove.y * Time.deltaTime*(1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO);
			_npcTransform.position = new Vector3(_npcTransform.position.x+lx, (_npcTransform.position.z+lz)*LevelConstants.Z_Y_RATIO, _npcTransform.position.z+lz);			
		}
		Vector3 targetPosition = _attackTarget.GetPosition();
		float deltaX = targetPosition.x - _npcTransform.position.x;
		float deltaZ = targetPosition.z - _npcTransform.position.z;
		// Faces the target: a positive x scale is turned negative when the target is to the right,
		// and back when it is to the left; the magnitude is taken from the z scale.
		if (deltaX > 0)
		{
			if (_npcTransform.localScale.x > 0)
			{
				Vector3 sc = _npcTransform.localScale;
				_npcTransform.localScale = new Vector3(-_npcTransform.localScale.z, sc.y, sc.z);
			}
		}
		else if (deltaX < 0)
		{
			if (_npcTransform.localScale.x < 0)
			{
				Vector3 sc = _npcTransform.localScale;
				_npcTransform.localScale = new Vector3(_npcTransform.localScale.z, sc.y, sc.z);
			}
		}
	}
	
	/// <summary>
	/// Desired velocity points at the target with size baseVelocity. Pushes from nearby NPCs are
	/// subtracted and the result is clamped to baseVelocity. It is then integrated into
	/// _speedX/_speedZ with damping, capped at MAX_NORMAL_MOVE_SPEED, slid along an overlapping
	/// collision object, and applied as a clamped step.
	/// </summary>
	protected virtual void  UpdateMove()
	{
		Vector3 targetPosition = _attackTarget.GetPosition();
		float velocityX, velocityZ;
		velocityX = velocityZ = 0;
		float deltaX = targetPosition.x - _npcTransform.position.x;
		float deltaZ = targetPosition.z - _npcTransform.position.z;
		float deltaLength = Mathf.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
		float baseVelocity = NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED;
		velocityX = deltaX / deltaLength * baseVelocity;
		velocityZ = deltaZ / deltaLength * baseVelocity;
		List<BaseNPC> npcs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		for (int i = 0; i < npcs.Count; ++i)
		{
			if (npcs[i] == this)	continue;
			if (!npcs[i].IsActive())	continue;
			Vector3 pos2 = npcs[i].GetPosition();
			float dx = pos2.x - _npcTransform.position.x;
			float dz = pos2.z - _npcTransform.position.z;
		
			// The pair uses the wider of the two outer radii and the narrower of the two inner
			// radii.
			float interactRadius = Mathf.Max(MAX_MOVE_INTERACT_RADIUS, npcs[i].GetMaxMoveInteractRadius());
			float minInteractRadius = Mathf.Min(MIN_MOVE_INTERACT_RADIUS, npcs[i].GetMinMoveInteractRadius());
			float distance = Mathf.Sqrt(dx * dx + dz * dz);
			if (distance > interactRadius)	continue;
			if (distance < minInteractRadius)	continue;
			// Force falls with distance to the power MOVE_POWER; with a power of 2, doubling the
			// distance quarters the push. Both NPCs' push factors multiply in.
			float force = MOVE_K_PUSH_FACTOR*npcs[i].GetMoveKPushFactor() / Mathf.Pow(distance, NPCData.MOVE_POWER);
		
			float vx = force * dx / distance;
			float vz = force * dz / distance;
			// Subtracting the vector toward the neighbour pushes this NPC away from it.
			velocityX -= vx;
			velocityZ -= vz;
		}
		Vector2 velocity = new Vector2(velocityX, velocityZ);
		if (velocity.magnitude > baseVelocity)
		{
			velocityX = velocity.normalized.x * baseVelocity;
			velocityZ = velocity.normalized.y * baseVelocity;
		}
		float aX = velocityX * Time.deltaTime;
		float aZ = velocityZ * Time.deltaTime;
		_speedX += aX;
		_speedZ += aZ;
		// Damping per frame; MOVE_DAMPING 2 at deltaTime 0.02 multiplies the speed by 0.96.
		_speedX *= (1 - NPCData.MOVE_DAMPING * Time.deltaTime);
		_speedZ *= (1 - NPCData.MOVE_DAMPING * Time.deltaTime);
		float v = Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
		if (v > MAX_NORMAL_MOVE_SPEED)
		{
			_speedX = MAX_NORMAL_MOVE_SPEED / v * _speedX;
			_speedZ = MAX_NORMAL_MOVE_SPEED / v * _speedZ;
		}

		List<ICollision> collisionObjects = MonoBasicLevel.levelManager.GetAllCollisionObjects();
		for (int i = 0; i < collisionObjects.Count; ++i)
		{
			Vector3 position = collisionObjects[i].GetPosition();
			int radius = collisionObjects[i].GetCollisionRadius();
			float dx = position.x - _npcTransform.position.x;
			float dz = position.z - _npcTransform.position.z;
			float distance = Mathf.Sqrt(dx * dx + dz * dz);
			if (distance > radius)	continue;
			// direction is the dot product of speed with the unit vector toward the obstacle,
			// since cos(PI/2 - theta) is sin(theta). Negative means moving away, so the speed is
			// left alone.
			float theta = Mathf.Atan2(dz, dx);
			float direction = _speedX * Mathf.Cos(theta) + _speedZ * Mathf.Cos(Mathf.PI / 2 - theta);
			if (direction < 0)	continue;
			float v1, v2, v3, v4;
			// These terms project the speed onto the obstacle's tangent (cos(PI/2 + theta) is
			// -sin(theta)), removing the part heading into it. Obstacle straight along +x (theta
			// 0) with speed (3,4) gives (0,4).
			v1 = _speedX * Mathf.Cos(Mathf.PI / 2 + theta) * Mathf.Cos(Mathf.PI / 2 + theta);
			v2 = _speedX * Mathf.Cos(Mathf.PI / 2 + theta) * Mathf.Cos(theta);
			v3 = _speedZ * Mathf.Cos(theta) * Mathf.Cos(Mathf.PI / 2 + theta);
			v4 = _speedZ * Mathf.Cos(theta) * Mathf.Cos(theta);
			_speedX = v1 + v3;
			_speedZ = v2 + v4;
			// The test point adds the speed itself, not scaled by deltaTime.
			Vector3 testPos = new Vector3(_npcTransform.position.x + _speedX, _npcTransform.position.y + _speedZ * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + _speedZ);
			for (int j = 0; j < collisionObjects.Count; ++j)
			{
				position = collisionObjects[j].GetPosition();
				radius = collisionObjects[j].GetCollisionRadius();
				dx = position.x - testPos.x;
				dz = position.z - testPos.z;
				distance = Mathf.Sqrt(dx * dx + dz * dz);
				// If the test point sits inside any object's radius less the critical edge, the
				// NPC stops.
				if (distance < radius - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE)
				{
					_speedX = 0;
					_speedZ = 0;
					break;
				}
			}
			// Only the first obstacle in range is handled each frame.
			break;
		}
		float deltaXCoord = _speedX * Time.deltaTime*(1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO);
		float deltaZCoord = _speedZ * Time.deltaTime*(1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO);
		if (deltaX > 0)
		{
			if (_npcTransform.localScale.x > 0)
			{
				Vector3 sc = _npcTransform.localScale;
				_npcTransform.localScale = new Vector3(-_npcTransform.localScale.z, sc.y, sc.z);
			}
		}
		else if (deltaX < 0)
		{
			if (_npcTransform.localScale.x < 0)
			{
				Vector3 sc = _npcTransform.localScale;
				_npcTransform.localScale = new Vector3(_npcTransform.localScale.z, sc.y, sc.z);
			}
		}
		// Clamps each axis so one step never passes the target's coordinate.
		if (Mathf.Abs(deltaXCoord) > Mathf.Abs(deltaX))		deltaXCoord = deltaX;
		if (Mathf.Abs(deltaZCoord) > Mathf.Abs(deltaZ))		deltaZCoord = deltaZ;
		_npcTransform.position = new Vector3(_npcTransform.position.x+deltaXCoord, (_npcTransform.position.z+deltaZCoord)*LevelConstants.Z_Y_RATIO, _npcTransform.position.z+deltaZCoord);
		// Depth is kept within the level's upper and lower z.
		if (_npcTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ())
		{
			Vector3 pos = _npcTransform.position;
			pos.z = MonoBasicLevel.levelManager.GetLevelUpperZ();
			_npcTransform.position = pos;
		}
		else if (_npcTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ())
		{
			Vector3 pos = _npcTransform.position;
			pos.z = MonoBasicLevel.levelManager.GetLevelLowerZ();
			_npcTransform.position = pos;
		}
	}
	
	/// <summary>
	/// Dead targets and zero-damage hits are ignored. A frozen NPC re-runs the freeze with its
	/// remaining time so the freeze shape can follow the shield stage, then restores the timer,
	/// undoing the elite multiplier that DoSetFreezingbyWeapon applies.
	/// </summary>
	public override void  BeHitRemote(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		if (_HP.IsEmpty() || attackValue == 0)	return;
		if (_isFreezingByWeapon)
		{
			float freezeLeft = _freezingByWeaponTimeLeft;
			DoSetFreezingbyWeapon(freezeLeft);
			_freezingByWeaponTimeLeft = freezeLeft;
		}
		// This path drains body HP directly, with no shield check.
		_HP.DecreaseValueSafe(attackValue);
		if (_HP.IsEmpty())	HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
	}
	
	public override void  BeHit(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		if (_HP.IsEmpty())	return;
		// Body hits flash here only once the shield is gone; shield hits flash on peers through
		// ShieldOnHitRemote.
		if (_SHILD_HP.IsEmpty())		_hitFlasher.ActFlash(NPCData.HIT_FLASH_TIMES);
		if (_isLocal)
		{
			// The shield absorbs the hit only when the attacker's facing differs from this NPC's,
			// shield HP remains and the NPC is not frozen; a frozen NPC always takes body damage.
			if (attackFaceLeft != IsFaceLeft() && !_SHILD_HP.IsEmpty() && !_isFreezingByWeapon)		//attack hit the shield.
			{
				_SHILD_HP.DecreaseValueSafe(attackValue);
				ShowHitOnShieldEffects();
				// Other peers are sent the shield damage amount by RPC.
				if (NeedSending())
					_npcNetworkView.RPC("NPC40NofityShieldOnHit", RPCMode.Others, attackValue);												
				return;
			}
			_onHit = true;
			base.BeHit(attackFaceLeft, attackValue, attackerPlayer);
			// Resets the hit clip to normal speed; the knockback overload slows it afterward.
			_npcAnimation[HIT_ANI].speed = 1;
		}
		// A non-local instance reaches this check without having changed its HP here.
		if (_HP.IsEmpty())	HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());		
	}
	
	public override void  BeHit(bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer)
	{
		if (_HP.IsEmpty())	return;
		// Knockback is scaled and truncated to int; 100 with a combined ratio of 0.5 becomes 50.
		retreatDistance = (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO));
		BeHit(attackFaceLeft, attackValue, attackerPlayer);		
		
		// If the hit did not leave it in DIE, it drops any attack, returns to RUN and accumulates
		// the retreat offset along retreatRadian, with a slowed hit clip for a longer stagger.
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
	
	public override float GetTotalHPRatio()
	{
		// Body HP only; the shield is not counted.
		return _HP.GetValue() / _HP.GetMaxValue();
	}
	
	protected override bool  CanAttackTarget()
	{
		bool r = base.CanAttackTarget();
		// Peers learn the target's runtime ID only when an attack is about to start and this
		// instance must send.
		if (r && 	NeedSending())	_npcNetworkView.RPC("NotifyCanAttack", RPCMode.Others, this._attackTarget.GetRuntimeID());
		return r;				
	}
	
	public override void  CancelAttackTarget()
	{
		base.CancelAttackTarget();
		if (NeedSending())		_npcNetworkView.RPC("NotifyCancelAttack", RPCMode.Others);
	}
	
	protected override string GetFreezeResourcePath()
	{
		// Freeze variant 3 with no shield, 1 for an intact shield, 2 for a broken one.
		if (_SHILD_HP.IsEmpty()) return NPCData.GET_NPC_FREEZE_RESOURCES_PATH(_typeID, 3);
		else
			return (_SHILD_HP.GetNormalizedValue() > SHILD_CHANGE_UV_THRESHOLD)
				? NPCData.GET_NPC_FREEZE_RESOURCES_PATH(_typeID, 1)
				: NPCData.GET_NPC_FREEZE_RESOURCES_PATH(_typeID, 2);
	}
	
	public override void DoSetFreezingbyWeapon(float freezeTime)
	{
		if (_HP.IsEmpty())	return;												
		_isFreezingByWeapon = true;
		// The first freeze instantiates a shape; later freezes reuse it unless the shield stage's
		// path has changed.
		if (_freezeShape == null)
		{
			_lastFreezePath = GetFreezeResourcePath();
			_freezeShape = (UnityEngine.Object.Instantiate(Resources.Load(_lastFreezePath)) as GameObject).transform;		
		}
		else
		{
			string freezePath = GetFreezeResourcePath();
			if (_lastFreezePath != freezePath)
			{
				UnityEngine.Object.Destroy(_freezeShape.gameObject);
				_freezeShape = (UnityEngine.Object.Instantiate(Resources.Load(freezePath)) as GameObject).transform;
				_lastFreezePath = freezePath;
			}
		}
		
		_freezeShape.position = _npcTransform.position;
		// These two assignments set x and y to the z scale; the x sign is then flipped when facing
		// left.
		_freezeShape.localScale = new Vector3(_freezeShape.localScale.x, _freezeShape.localScale.z, _freezeShape.localScale.z);
		_freezeShape.localScale = new Vector3(_freezeShape.localScale.z, _freezeShape.localScale.y, _freezeShape.localScale.z);
		if (IsFaceLeft())
		{
			_freezeShape.localScale = new Vector3(-_freezeShape.localScale.z, _freezeShape.localScale.y, _freezeShape.localScale.z);
		}
		// The HP bar moves onto the ice shape, and zero y scale hides the NPC's body behind it.
		if (_HPBar != null)	_HPBar.transform.parent = _freezeShape;		
		_npcTransform.localScale = new Vector3(_npcTransform.localScale.x, 0, _npcTransform.localScale.z);		
		_freezingByWeaponTimeLeft = freezeTime;
		// Elites (non-null _eliteMgr) have their freeze time multiplied.
		if (_eliteMgr != null)		_freezingByWeaponTimeLeft*=NPCData.STRONG_WEAPON_FREEZE_RATIO;
	}
	
	void ShowHitOnShieldEffects()
	{
		_shieldEffectView.animation.Play(SHILED_ANI);
		_shieldEffectView.transform.localScale = Vector3.one;
		Vector2 rand = UnityEngine.Random.insideUnitCircle;
		// Random offset: x in [-10, 10], y in [-36, 24] from (rand.y - 0.2) * 30, z fixed at 1.
		_shieldEffectView.transform.localPosition = new Vector3(rand.x * 10, (rand.y - 0.2f) * 30, 1);
	}	
	
	/// <summary>
	/// Peer side of a shield hit: it flashes, shows the effect and drains shield HP without
	/// changing body HP.
	/// </summary>
	public virtual void ShieldOnHitRemote(float attackValue)
	{
		_hitFlasher.ActFlash(NPCData.HIT_FLASH_TIMES);
		ShowHitOnShieldEffects();
		_SHILD_HP.DecreaseValueSafe(attackValue);
	}
	
	public override void Destory()
	{
		base.Destory();
		// The shield effect is a separate instantiated object, so it is destroyed after the base
		// cleanup.
		UnityEngine.Object.Destroy(_shieldEffectView);
	}
	
	public virtual XPer GetShieldHP()
	{
		return _SHILD_HP;
	}
	
	public override BaseNPC SetMirror()
	{
		// The mirror gets this NPC's current shield HP, and peers are sent the mirror's runtime ID
		// with that value through the level's network view.
		NPC_40 myNpc = (base.SetMirror() as NPC_40);
		myNpc.GetShieldHP().SetValue(this._SHILD_HP.GetValue());
		if (myNpc.NeedSending())
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("EliteMirrorNPC40SetShieldHP", RPCMode.Others, myNpc.GetRuntimeID(), this._SHILD_HP.GetValue());
		return null;
	}
}
