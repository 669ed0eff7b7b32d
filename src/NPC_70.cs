/*
 * Runs one enemy type as a state machine (BORN, RUN, ATTACK, DIE) whose tuning is read from
 * NPC_70_Data, partly by the level's hard level. The constructor fills the tuning fields and then
 * calls Init, which sets up animation clips and picks the starting state. Each frame UpdateState
 * moves the state along and UpdateAnimation plays the matching clip and face. A local instance
 * steers itself toward its attack target, pushed apart from other NPCs and sliding along static
 * colliders; a remote instance follows the network sync data instead. Hits can push the NPC back
 * and cancel its attack, and attack start and cancel are sent to other peers by RPC.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class NPC_70 : BaseNPC
{
	protected int 		NPC_TYPE		;
	/// <summary>
	/// Clip names used by InitAnimation and UpdateAnimation; each must name a clip present on the
	/// view's Animation component.
	/// </summary>
	protected string	RUN_ANI			;
	protected string	HIT_ANI			;
	protected string	ATTACK_ANI		;
	protected string	DIE_ANI			;
	protected string	BORN_ANI		;
	
	/// <summary>
	/// Default render queue.
	/// </summary>
	private int 		_defaultRenderQueue		;
	
	/// <summary>
	/// The _flap eye left time.
	/// </summary>
	protected float 	_flapEyeLeftTime		;
	
	/// <summary>
	/// Upper bound in seconds for the random wait between eye-flap faces; each wait is Random.value
	/// times this, so between 0 and 5 seconds.
	/// </summary>
	[NonSerialized]
	protected static float 	FLAP_EYE_CYCLE			= 5.0f;
	
	/// <summary>
	/// Shorthand that always plays the birth. isMirror is passed on as an object and unboxed to
	/// bool, so it must hold a bool or the cast throws.
	/// </summary>
	public NPC_70(GameObject npcView, int bornX, int bornZ, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, System.Object isMirror)
		:this(npcView, bornX, bornZ, false, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
	{
	}

	/// <summary>
	/// The tuning comes from NPC_70_Data at the level's hard level; with skipBorn the NPC starts
	/// running instead of being born.
	/// </summary>
	public NPC_70(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, System.Object isMirror)
		: base(npcView, NPCData.NPC_70_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, (bool)isMirror)
	{
		NPC_TYPE = NPCData.NPC_70_TYPE;
		RUN_ANI = "NPC_70Run";
		HIT_ANI = "NPC_70Hit";
		ATTACK_ANI = "NPC_70Attack";
		DIE_ANI = "NPC_70Die";
		BORN_ANI = "NPC_70Born";

		// The hard level is read once here; only HP, kill experience, attack value and player slow
		// ratio depend on it, the other values are fixed per type.
		int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
		CREATE_COLLISION_RADIUS = NPC_70_Data.CREATE_COLLISION_RADIUS;
		HP_MAX_VALUE = NPC_70_Data.GET_HP_MAX_VALUE(hardLevel);
		SHOOTING_COLLISION_RADIUS = NPC_70_Data.SHOOTING_COLLISION_RADIUS;
		NORMAL_MOVE_ANIMATION_SPEED = NPC_70_Data.NORMAL_MOVE_ANIMATION_SPEED;
		MAX_NORMAL_MOVE_SPEED = NPC_70_Data.MAX_NORMAL_MOVE_SPEED;
		MAX_MOVE_INTERACT_RADIUS = NPC_70_Data.MAX_MOVE_INTERACT_RADIUS;
		MIN_MOVE_INTERACT_RADIUS = NPC_70_Data.MIN_MOVE_INTERACT_RADIUS;
		MOVE_K_PUSH_FACTOR = NPC_70_Data.MOVE_K_PUSH_FACTOR;
		KILL_NPC_EXP = NPC_70_Data.GET_KILL_NPC_EXP(hardLevel);
		ATTACK_RANGE_Z_RATIO = NPC_70_Data.ATTACK_RANGE_Z_RATIO;
		RUSH_ATTACK_RADIUS = NPC_70_Data.RUSH_ATTACK_RADIUS;
		ATTACK_FREEZING_TIME = NPC_70_Data.ATTACK_FREEZING_TIME;
		NEAR_ATTACK_RADIUS = NPC_70_Data.NEAR_ATTACK_RADIUS;
		FAR_ATTACK_RADIUS = NPC_70_Data.FAR_ATTACK_RADIUS;
		RUSH_TO_ATTACK_SPEED = NPC_70_Data.RUSH_TO_ATTACK_SPEED;
		ATTACK_VALUE = NPC_70_Data.GET_ATTACK_VALUE(hardLevel);
		PLAYER_SPEED_RATIO_UNDER_ATTACK = NPC_70_Data.GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(hardLevel);

		// The base constructor built HP before HP_MAX_VALUE was known.
		_HP = new XPer(HP_MAX_VALUE * HP_RATIO);

		// Init must run after the tuning above, because InitAnimation divides
		// MAX_NORMAL_MOVE_SPEED by NORMAL_MOVE_ANIMATION_SPEED.
		Init(skipBorn);
	}
	
	/// <summary>
	/// Inits the animation.
	/// </summary>
	public override void InitAnimation ()
	{
		_npcAnimation.wrapMode						= WrapMode.Loop;
		// Ties the run clip's speed to the move speed, so feet keep pace; if the max speed is
		// twice the animation's reference speed, the clip plays at 2x.
		_npcAnimation[RUN_ANI].speed				= MAX_NORMAL_MOVE_SPEED / NORMAL_MOVE_ANIMATION_SPEED;
		
		// The hit clip sits on a higher layer with additive blending, so it plays over the run
		// clip instead of replacing it, and runs once.
		_npcAnimation[HIT_ANI].layer				= 3;
		_npcAnimation[HIT_ANI].blendMode			= AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight				= 1.0f;
		_npcAnimation[HIT_ANI].wrapMode				= WrapMode.Once;
		_npcAnimation[HIT_ANI].speed				= 1.0f;
		
		_npcAnimation[DIE_ANI].speed				= 1.2f;
		// ClampForever holds the last frame, so the body stays in its final die pose.
		_npcAnimation[DIE_ANI].wrapMode				= WrapMode.ClampForever;
		
		_npcAnimation[BORN_ANI].wrapMode			= WrapMode.ClampForever;
	}
	
	/// <summary>
	/// Init the specified skipBorn.
	/// </summary>
	/// <param name='skipBorn'>
	/// Skip born.
	/// </param>
	protected virtual void Init(bool skipBorn)
	{
		_speedX								= 0;
		_speedZ								= 0;
		
		InitAnimation();
		
		_attackTimeLeft						= 0;
		_isAttacking						= false;
		// Remembers the first material's render queue of the first child Renderer, so UpdateState
		// can restore it when birth ends; the view needs a Renderer in its children or this line
		// throws.
		_defaultRenderQueue					= ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[ 0 ].renderQueue;
		
		_retreatDistanceX					= 0;
		_retreatDistanceZ					= 0;
		
		if(!skipBorn)
		{
			_currentState					= BORN;
			_currentStateTimeLeft			= STATE_TIME_INTERVAL[ BORN ];
			
			InitBorn();
		}
		else
		{
			// Skipping birth goes straight to RUN without setting a state timer or calling
			// InitBorn.
			_currentState					= RUN;
		}
		
		// Random first wait so each instance's first eye flap comes at its own time.
		_flapEyeLeftTime					= UnityEngine.Random.value * FLAP_EYE_CYCLE;
	}
	
	/// <summary>
	/// Updates the animation.
	/// </summary>
	protected override void UpdateAnimation ()
	{
		if(_currentState == BORN)
		{
			_npcAnimation.CrossFade(BORN_ANI);
		}
		else if(_currentState == RUN)
		{
			_npcAnimation.CrossFade(RUN_ANI);
			
			// The flap timer counts down only while running; once below zero it is redrawn just
			// below and a flap face plays.
			if(!(_flapEyeLeftTime < 0)) _flapEyeLeftTime -= Time.deltaTime;
			
			// Hit clip and hit face are played on top of the running cross-fade while _onHit is
			// set.
			if(_onHit) { _npcAnimation.Play(HIT_ANI); _faceMgr.PlayFace(CharacterFaceData.NPC_HIT_FACE_ID); }
			
			if(_flapEyeLeftTime < 0)
			{
				_flapEyeLeftTime			= UnityEngine.Random.value * FLAP_EYE_CYCLE;
				
				_faceMgr.PlayFace(CharacterFaceData.NPC_FLAP_FACE_ID);
			}
		}
		else if(_currentState == ATTACK)
		{
			_npcAnimation.CrossFade(ATTACK_ANI, 0.1f);
		}
		else if(_currentState == DIE)
		{
			// While frozen by a weapon the die clip and face are held back.
			if(!_isFreezingByWeapon)
			{
				_npcAnimation.Play(DIE_ANI);
				_faceMgr.PlayFace(CharacterFaceData.NPC_DIE_FACE_ID);
			}
		}
		else
		{
			// Any state outside the four handled ones is an error.
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	/// <summary>
	/// Updates the state.
	/// </summary>
	protected override void UpdateState ()
	{
		if(_currentState == BORN)
		{
			// The timer equals its start value only on the first BORN frame, before the first
			// decrement, so the birth sound plays once.
			if(_currentStateTimeLeft == STATE_TIME_INTERVAL[ BORN ]) PlaySoundByID(BORN_SOUND);
			
			_currentStateTimeLeft			-= Time.deltaTime;
			
			// When birth time runs out the saved render queue is put back and the NPC starts
			// running.
			if(_currentStateTimeLeft <= 0)
			{
				((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[ 0 ].renderQueue		= _defaultRenderQueue;
				
				_currentState				= RUN;
			}
		}
		else if(_currentState == RUN)
		{
			// Only the local instance decides movement and when to attack; a remote one follows
			// the synced position.
			if(_isLocal)
			{
				UpdateRetreat();
				UpdateMove();
				
				if(CanAttackTarget())
				{
					// Entering ATTACK starts its timer; leaving it is up to UpdateAttack or
					// UpdateAttackRemote.
					_currentState			= ATTACK;
					_currentStateTimeLeft	= STATE_TIME_INTERVAL[ ATTACK ];
				}
			}
			else
			{
				UpdateMoveRemote();
			}
		}
		else if(_currentState == ATTACK)
		{
			if(_isLocal)
				UpdateAttack();
			else
				UpdateAttackRemote();
		}
		else if(_currentState == DIE)
		{
			// During DIE the timer keeps falling, and the flash starts once the remaining time is
			// within DIE_FLASH_TIME_TOTAL and the flasher is idle, so it is not restarted while it
			// runs.
			UpdateDieRetreat();
			
			_currentStateTimeLeft			-= Time.deltaTime;
			
			if(_currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL && !_dieFlasher.IsActing())
				_dieFlasher.ActFlash(NPCData.DIE_FLASH_TIMES);
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	/// <summary>
	/// Updates the move remote.
	/// </summary>
	protected virtual void UpdateMoveRemote()
	{
		// Nothing to follow until a sync component exists.
		if(!_npcSync) return;
		
		NPCSyncData	_data												= _npcSync.GetNpcSyncData();
		float		_distX												= _data.x - _npcTransform.position.x;
		float		_distY												= _data.z - _npcTransform.position.z;
		
		Vector2		_distVec;
		float		_dx;
		float		_dy;
		
		_distVec														= new Vector2(_distX, _distY);
		
		// Too far from the synced spot snaps there; otherwise the NPC walks toward it at the
		// synced speed.
		if(_distVec.magnitude > NPCData.NETWORK_SYNC_WRAPPING_DISTANCE)
		{
			// Height is always z times Z_Y_RATIO, kept the same way by every position write in
			// this class.
			_npcTransform.position										= new Vector3(_data.x, _data.z * LevelConstants.Z_Y_RATIO, _data.z);
		}
		else
		{
			_distVec													= _distVec.normalized;
			// Slow factor is 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO; with SLOW_RATIO 0.5 and
			// STRONG_SLOW_RATIO 1 movement halves, with STRONG_SLOW_RATIO 0 it is unchanged.
			_dx															= _data.speedValue * _distVec.x * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
			_dy															= _data.speedValue * _distVec.y * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
			
			_npcTransform.position										= new Vector3(_npcTransform.position.x + _dx, (_npcTransform.position.z + _dy) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + _dy);
		}
		
		Vector3		_attackTargetPosition								= _attackTarget.GetPosition();
		float		_targetDistX										= _attackTargetPosition.x - _npcTransform.position.x;
		
		// Facing is set by the sign of x scale, using the z scale as magnitude: target to the
		// right gives negative x, to the left positive; equal x leaves it as is.
		if(_targetDistX > 0)
		{
			if(_npcTransform.localScale.x > 0)
			{
				float 	_s;
				Vector3	_v										= _npcTransform.localScale;
				
				_s														= -_npcTransform.localScale.z;
				
				_v.x													= _s;
				_npcTransform.localScale								= _v;
			}
		}
		else
		if(_targetDistX < 0)
		{
			if(_npcTransform.localScale.x < 0)
			{
				float 	_s;
				Vector3	_v										= _npcTransform.localScale;
				
				_s														= _npcTransform.localScale.z;
				
				_v.x													= _s;
				_npcTransform.localScale								= _v;
			}
		}
	}
	
	/// <summary>
	/// Updates the move.
	/// </summary>
	protected virtual void UpdateMove()
	{
		Vector3		_attackTargetPosition								= _attackTarget.GetPosition();
		float		_ax													= 0.0f;
		float		_ay													= 0.0f;
		
		float		_distX												= _attackTargetPosition.x - _npcTransform.position.x;
		float		_distY												= _attackTargetPosition.z - _npcTransform.position.z;
		float		_distTotal											= Mathf.Sqrt(_distX * _distX + _distY * _distY);
		// _v is the largest acceleration allowed this frame and the starting pull toward the
		// target.
		float		_v													= NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED;
		
		_ax																= _distX / _distTotal * _v;
		_ay																= _distY / _distTotal * _v;
		
		List<BaseNPC>	_npcList										= MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		Vector3			_position;
		
		float			_distX1;
		float			_distY1;
		float			_dist;
		float			_minR;
		float			_maxR;
		float			_a;
		float			_sx;
		float			_sy;
		
		// Separation: each other active NPC whose distance lies between the smaller min radius and
		// larger max radius of the pair pushes this one away.
		for(int i = 0; i < _npcList.Count; i ++)
		{
			if(_npcList[i] == this) continue;
			
			if(!_npcList[i].IsActive()) continue;
			
			_position													= _npcList[i].GetPosition();
			
			_distX1														= _position.x - _npcTransform.position.x;
			_distY1														= _position.z- _npcTransform.position.z;
			_dist														= Mathf.Sqrt(_distX1 * _distX1	+ _distY1 * _distY1);
			
			_maxR														= Mathf.Max(MAX_MOVE_INTERACT_RADIUS, _npcList[i].GetMaxMoveInteractRadius());
			_minR														= Mathf.Min(MIN_MOVE_INTERACT_RADIUS, _npcList[i].GetMinMoveInteractRadius());
			
			if(_dist <= _maxR && _dist >= _minR)
			{
				// Push strength is the product of both push factors over distance to MOVE_POWER;
				// factors 2 and 3 at distance 10 with power 2 give 6 / 100 = 0.06.
				_a														= MOVE_K_PUSH_FACTOR * _npcList[i].GetMoveKPushFactor() / Mathf.Pow(_dist, NPCData.MOVE_POWER);
				
				_sx														= _a * _distX1 / _dist;
				_sy														= _a * _distY1 / _dist;
				
				_ax														-= _sx;
				_ay														-= _sy;
			}
		}
		
		Vector2		_accel													= new Vector2(_ax, _ay);
		
		// Pull plus pushes is capped to length _v, keeping its direction.
		if(_accel.magnitude > _v)
		{
			_ax															= _accel.normalized.x * _v;
			_ay															= _accel.normalized.y * _v;
		}
		
		float		_dSpeedX												= _ax * Time.deltaTime;
		float		_dSpeedZ												= _ay * Time.deltaTime;
		
		_speedX															+= _dSpeedX;
		_speedZ															+= _dSpeedZ;
		
		// Damping per frame; with MOVE_DAMPING 2 and a 0.02 s frame speed is multiplied by 0.96.
		_speedX															*= 1.0f - NPCData.MOVE_DAMPING * Time.deltaTime;
		_speedZ															*= 1.0f - NPCData.MOVE_DAMPING * Time.deltaTime;
		
		float		_speedTotal												= Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
		
		// Speed is scaled back to MAX_NORMAL_MOVE_SPEED if longer, keeping direction.
		if(_speedTotal > MAX_NORMAL_MOVE_SPEED)
		{
			_speedX														= MAX_NORMAL_MOVE_SPEED / _speedTotal * _speedX;
			_speedZ														= MAX_NORMAL_MOVE_SPEED / _speedTotal * _speedZ;
		}
		
		List<ICollision>	_collisionList								= MonoBasicLevel.levelManager.GetAllCollisionObjects();
		Vector3				_staticPosition;
		
		int					_staticRadius;
		
		float				_dx;
		float				_dy;
		float				_dist1;
		
		float				_alpha;
		float				_vt;
		
		float				_vtx;
		float				_vrx;
		float				_vty;
		float				_vry;
		
		UnityEngine.Vector3	_p;
		
		int					_tmpResult;
		
		// Static colliders: inside an object's radius, velocity heading toward it is replaced by
		// its part along the tangent, so the NPC slides around the object.
		for(int i = 0; i < _collisionList.Count; i ++)
		{
			_staticPosition												= _collisionList[i].GetPosition();
			_staticRadius												= _collisionList[i].GetCollisionRadius();
			
			_dx															= _staticPosition.x - _npcTransform.position.x;
			_dy															= _staticPosition.z - _npcTransform.position.z;
			_dist1														= Mathf.Sqrt(_dx * _dx + _dy * _dy);
			
			if(_dist1 <= _collisionList[i].GetCollisionRadius())
			{
				_alpha													= Mathf.Atan2(_dy, _dx);
				// _vt is speed projected onto the direction to the object (cos(pi/2 - a) is sin
				// a); zero or more means moving toward or along it.
				_vt														= _speedX * Mathf.Cos(_alpha) + _speedZ * Mathf.Cos(Mathf.PI / 2.0f - _alpha);
				
				if(_vt >= 0)
				{
					_vtx												= _speedX * Mathf.Cos(Mathf.PI / 2.0f + _alpha) * Mathf.Cos(Mathf.PI / 2.0f + _alpha);
					_vrx												= _speedX * Mathf.Cos(Mathf.PI / 2.0f + _alpha) * Mathf.Cos(_alpha);
					
					_vty												= _speedZ * Mathf.Cos(_alpha) * Mathf.Cos(Mathf.PI / 2.0f + _alpha);
					_vry												= _speedZ * Mathf.Cos(_alpha) * Mathf.Cos(_alpha);
					
					// Projection onto the tangent; with the object straight ahead in +x (a = 0)
					// speed (3, 4) becomes (0, 4).
					_speedX												= _vtx + _vty;
					_speedZ												= _vrx + _vry;
					
					// Probe point is the position moved by the slid speed itself, not multiplied
					// by Time.deltaTime.
					_p													= new Vector3(_npcTransform.position.x + _speedX, _npcTransform.position.y + _speedZ * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + _speedZ);
					
					for(_tmpResult = 0; _tmpResult < _collisionList.Count; _tmpResult ++)
					{
						_staticPosition									= _collisionList[_tmpResult].GetPosition();
						_staticRadius									= _collisionList[_tmpResult].GetCollisionRadius();
						
						_dx												= _staticPosition.x - _p.x;
						_dy												= _staticPosition.z - _p.z;
						_dist1											= Mathf.Sqrt(_dx * _dx + _dy * _dy);
						
						// If the probe lies deeper than radius minus the critical edge inside any
						// object, the NPC stops this frame.
						if(_dist1 < _staticRadius - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE) { _speedX = 0; _speedZ = 0; break; }
					}
					
					// Only the first collider the NPC is inside and moving into is handled each
					// frame.
					break;
				}
			}
		}
		
		// Frame displacement with the same slow factor as remote movement.
		float		_dx1													= _speedX * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
		float		_dy1													= _speedZ * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
		
		if(_distX > 0)
		{
			if(_npcTransform.localScale.x > 0)
			{
				float 	_s;
				Vector3	_scale											= _npcTransform.localScale;
				
				_s														= -_npcTransform.localScale.z;
				
				_scale.x												= _s;
				_npcTransform.localScale								= _scale;
			}
		}
		else
		if(_distX < 0)
		{
			if(_npcTransform.localScale.x < 0)
			{
				float 	_s;
				Vector3	_scale											= _npcTransform.localScale;
				
				_s														= _npcTransform.localScale.z;
				
				_scale.x												= _s;
				_npcTransform.localScale								= _scale;
			}
		}
		
		// Each axis step is limited to the distance to the target on that axis; a step of 0.8 with
		// 0.5 left becomes 0.5, so the NPC stops at the target.
		if(Mathf.Abs(_dx1) > Mathf.Abs(_distX)) _dx1					= _distX;
		if(Mathf.Abs(_dy1) > Mathf.Abs(_distY)) _dy1					= _distY;
		
		_npcTransform.position											= new Vector3(_npcTransform.position.x + _dx1, (_npcTransform.position.z + _dy1) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + _dy1);
		
		// Depth is kept inside the level's upper and lower z bounds.
		if(_npcTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ())
		{
			_npcTransform.position										= new Vector3(_npcTransform.position.x, _npcTransform.position.y, MonoBasicLevel.levelManager.GetLevelUpperZ());
		}
		else
		if(_npcTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ())
		{
			_npcTransform.position										= new Vector3(_npcTransform.position.x, _npcTransform.position.y, MonoBasicLevel.levelManager.GetLevelLowerZ());
		}
	}
	
	/// <summary>
	/// Bes the hit remote.
	/// </summary>
	/// <param name='attackFaceLeft'>
	/// If set to <c>true</c> attack face left.
	/// </param>
	/// <param name='attackValue'>
	/// Attack value.
	/// </param>
	/// <param name='attackerPlayer'>
	/// Attacker player.
	/// </param>
	public override void BeHitRemote(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		// After the base handles the remote hit, death handling runs whenever HP is empty.
		base.BeHitRemote(attackFaceLeft, attackValue, attackerPlayer);
		
		if(_HP.IsEmpty()) HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
	}
	
	/// <summary>
	/// Be the hit.
	/// </summary>
	/// <param name='attackFaceLeft'>
	/// If set to <c>true</c> attack face left.
	/// </param>
	/// <param name='attackValue'>
	/// Attack value.
	/// </param>
	/// <param name='attackerPlayer'>
	/// Attacker player.
	/// </param>
	public override void BeHit(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		// Hits on an NPC with empty HP are ignored.
		if(_HP.IsEmpty()) return;
		
		base.BeHit(attackFaceLeft, attackValue, attackerPlayer);
		
		// Hit clip back to normal speed; the retreating overload below slows it again after this
		// call.
		_npcAnimation[HIT_ANI].speed								= 1.0f;
		
		if(_HP.IsEmpty()) HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
	}
	
	/// <summary>
	/// Be the hit.
	/// </summary>
	/// <param name='attackFaceLeft'>
	/// If set to <c>true</c> attack face left.
	/// </param>
	/// <param name='attackValue'>
	/// Attack value.
	/// </param>
	/// <param name='retreatDistance'>
	/// Retreat distance.
	/// </param>
	/// <param name='retreatRadian'>
	/// Retreat radian.
	/// </param>
	/// <param name='attackerPlayer'>
	/// Attacker player.
	/// </param>
	public override void BeHit(bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer)
	{
		if(_HP.IsEmpty()) return;
		
		// Retreat shrinks by the strong, hard-skin and type factors, truncated to int; 100 with
		// factors 1, 0.5 and 0.8 gives 40.
		retreatDistance												= (int)(retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO * NPC_70_Data.FAT_RETREAT_RATIO));
		
		// Damage and possible death go through the overload above, so the state check below sees
		// DIE if this hit killed it.
		BeHit(attackFaceLeft, attackValue, attackerPlayer);
		
		// A surviving NPC is knocked back into RUN, any attack is dropped and told to peers, and
		// the push is added to the retreat already pending.
		if(_currentState != DIE)
		{
			_currentState											= RUN;
			
			if(_isAttacking)
			{
				_isAttacking										= false;
				
				CancelAttackTarget();
			}
			
			_retreatDistanceX										+= retreatDistance * Mathf.Cos(retreatRadian);
			_retreatDistanceZ										+= retreatDistance * Mathf.Sin(retreatRadian);
			
			// Slower hit clip marks a knock-back hit.
			_npcAnimation[HIT_ANI].speed							= 0.3f;
		}
	}
	
	/// <summary>
	/// Determines whether this instance can attack target.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance can attack target; otherwise, <c>false</c>.
	/// </returns>
	protected override bool CanAttackTarget()
	{
		bool		_t		= base.CanAttackTarget();
		
		// When the base allows an attack and this instance sends, other peers get the target's
		// runtime ID.
		if(_t && NeedSending()) _npcNetworkView.RPC("NotifyCanAttack", RPCMode.Others, new object[]{ _attackTarget.GetRuntimeID() });
		
		return _t;
	}
	
	/// <summary>
	/// Cancels the attack target.
	/// </summary>
	public override void CancelAttackTarget()
	{
		base.CancelAttackTarget();
		
		// Tells other peers to drop the attack, with no arguments.
		if(NeedSending()) _npcNetworkView.RPC("NotifyCancelAttack", RPCMode.Others, new object[0]);
	}
}
