/*
 * Drives a self-destructing enemy that is born, chases its target, and explodes on contact,
 * damaging the target and any player close enough. The constructor loads tuning and an extra
 * sound, then Init picks the starting state. Each frame UpdateState and UpdateAnimation branch on
 * the shared _currentState (BORN, RUN, ATTACK, DIE). Only the local copy runs movement and the
 * attack, while remote copies follow NPCSyncData. The explosion goes through BeHit with a null
 * attacker, which calls SuicideToDie and tells other peers by RPC.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public partial class NPC_50 : BaseNPC
{
	protected int NPC_TYPE = NPCData.NPC_TYPE_50;
	protected string RUN_ANI = "NPC_50Run";
	protected string HIT_ANI = "NPC_50Hit";
	protected string ATTACK_ANI = "NPC_50Attack";
	protected string DIE_ANI = "NPC_50Die";
	protected string BORN_ANI = "NPC_50Born";
	[System.NonSerialized]
	protected static int EXPLODE_SOUND = 3;
	[System.NonSerialized]
	protected static float FLAP_EYE_CYCLE = 5.0f;	

	/// <summary>
	/// Render queue of the first material on the first child Renderer, captured in Init and written
	/// back when BORN ends.
	/// </summary>
	private int _defaultRenderQueue;
	/// <summary>
	/// Seconds until the next blink face; counted down only while in RUN.
	/// </summary>
	protected float _flapEyeLeftTime = 0;
	protected float CAMERA_SHAKE_TIME = 0.5f;
	protected float CAMERA_SHAKE_RANGE = 0.5f;

	/// <summary>
	/// Straight-line distance from the NPC within which a player is hurt by the explosion; the
	/// constructor replaces this default with the data value.
	/// </summary>
	protected float EXPLODE_ATTACK_RADIUS = 2.0f;
	
	public NPC_50( GameObject npcView, int bornX, int bornZ, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror ) : this( npcView, bornX, bornZ, false, runtimeID, eliteTypeList, dropList, isLocal, isMirror )
	{
	}

	/// <summary>
	/// The tuning comes from NPC_50_Data at the level's hard level; with skipBorn the NPC starts
	/// running instead of being born.
	/// </summary>
	public NPC_50(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
		: base(npcView, NPCData.NPC_50_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
	{
		// Only HP, kill experience, attack value and the player slow ratio depend on the hard
		// level; the other values are fixed.
		int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
		CREATE_COLLISION_RADIUS = NPC_50_Data.CREATE_COLLISION_RADIUS;
		HP_MAX_VALUE = NPC_50_Data.GET_HP_MAX_VALUE(hardLevel);
		SHOOTING_COLLISION_RADIUS = NPC_50_Data.SHOOTING_COLLISION_RADIUS;
		NORMAL_MOVE_ANIMATION_SPEED = NPC_50_Data.NORMAL_MOVE_ANIMATION_SPEED;
		MAX_NORMAL_MOVE_SPEED = NPC_50_Data.MAX_NORMAL_MOVE_SPEED;
		MAX_MOVE_INTERACT_RADIUS = NPC_50_Data.MAX_MOVE_INTERACT_RADIUS;
		MIN_MOVE_INTERACT_RADIUS = NPC_50_Data.MIN_MOVE_INTERACT_RADIUS;
		MOVE_K_PUSH_FACTOR = NPC_50_Data.MOVE_K_PUSH_FACTOR;
		KILL_NPC_EXP = NPC_50_Data.GET_KILL_NPC_EXP(hardLevel);
		ATTACK_RANGE_Z_RATIO = NPC_50_Data.ATTACK_RANGE_Z_RATIO;
		RUSH_ATTACK_RADIUS = NPC_50_Data.RUSH_ATTACK_RADIUS;
		ATTACK_FREEZING_TIME = NPC_50_Data.ATTACK_FREEZING_TIME;
		NEAR_ATTACK_RADIUS = NPC_50_Data.NEAR_ATTACK_RADIUS;
		FAR_ATTACK_RADIUS = NPC_50_Data.FAR_ATTACK_RADIUS;
		RUSH_TO_ATTACK_SPEED = NPC_50_Data.RUSH_TO_ATTACK_SPEED;
		ATTACK_VALUE = NPC_50_Data.GET_ATTACK_VALUE(hardLevel);
		PLAYER_SPEED_RATIO_UNDER_ATTACK = NPC_50_Data.GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(hardLevel);
		CAMERA_SHAKE_TIME = NPC_50_Data.CAMERA_SHAKE_TIME;
		CAMERA_SHAKE_RANGE = NPC_50_Data.CAMERA_SHAKE_RANGE;
		EXPLODE_ATTACK_RADIUS = NPC_50_Data.EXPLODE_ATTACK_RADIUS;

		// Its own sound follows the base ones, at EXPLODE_SOUND.
		AudioSource explodeSound = (AudioSource)((GameObject)GameObject.Instantiate(Resources.Load(AudioData.NPC_EXPLODE_SOUND_RESOURCE_PATH))).GetComponent(typeof(AudioSource));
		// The explosion sound plays once per call instead of looping.
		explodeSound.loop = false;
		_soundList.Add(explodeSound);

		// The base constructor built HP before HP_MAX_VALUE was known.
		_HP = new XPer(HP_MAX_VALUE * HP_RATIO);

		// Init runs last, after every tuning field is set, because InitAnimation reads
		// MAX_NORMAL_MOVE_SPEED and NORMAL_MOVE_ANIMATION_SPEED.
		Init(skipBorn);
	}
	
	public override void InitAnimation()
	{
	_npcAnimation.wrapMode = WrapMode.Loop; 
		// The run clip is played faster as the move speed rises; for example, a move speed of 4
		// against an animation speed of 2 plays it at double rate.
		_npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED / NORMAL_MOVE_ANIMATION_SPEED;
		// Hit sits on a higher layer and blends additively, so it plays over the run clip instead
		// of replacing it, and it plays only once per Play.
		_npcAnimation[HIT_ANI].layer = 3;
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1.0f;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1f;
		_npcAnimation[DIE_ANI].speed = 1.2f;
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		// This alternate death clip is set up like DIE_ANI, because UpdateAnimation may switch to
		// it.
		_npcAnimation["NPC_50Die_2"].speed = 1.2f;
		_npcAnimation["NPC_50Die_2"].wrapMode = WrapMode.ClampForever;
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}
	
	protected virtual void Init( bool skipBorn )
	{
		_speedX = 0;
		_speedZ = 0;
		InitAnimation();
		_attackTimeLeft = 0;
		_isAttacking = false;
		// The queue is read before InitBorn runs, so the value stored is the one the material had
		// at spawn.
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren( typeof( Renderer ) )).materials[0].renderQueue;
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		if( !skipBorn )
		{
			_currentState = BORN;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN];
			InitBorn();
		}
		else
			_currentState = RUN;
		// The first blink comes at a random time between 0 and FLAP_EYE_CYCLE seconds, so NPCs
		// spawned together don't blink in step.
		_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
	}
	
	protected override void UpdateAnimation()
	{		
		if( _currentState == BORN )
		{
			_npcAnimation.CrossFade( BORN_ANI );
		}
		else if( _currentState == RUN )
		{
			_npcAnimation.CrossFade( RUN_ANI );
			// The timer only counts down while in RUN, so time spent in the other states doesn't
			// bring the next blink closer.
			if( _flapEyeLeftTime >= 0 )
				_flapEyeLeftTime -= Time.deltaTime;
			if( _onHit )
			{
				// Play restarts the additive hit clip on its own layer while the CrossFade to
				// RUN_ANI keeps running underneath.
				_npcAnimation.Play( HIT_ANI );
				_faceMgr.PlayFace( CharacterFaceData.NPC_HIT_FACE_ID );
			}
			if( _flapEyeLeftTime < 0 )
			{
				// The next gap is random again, from 0 up to the full cycle.
				_flapEyeLeftTime = UnityEngine.Random.value * FLAP_EYE_CYCLE;
				_faceMgr.PlayFace( CharacterFaceData.NPC_FLAP_FACE_ID );
			}
		}
		else if( _currentState == ATTACK )
		{
			_npcAnimation.CrossFade( ATTACK_ANI, 0.1f );
		}
		else if( _currentState == DIE )
		{
			// While frozen by a weapon, the death clip and face are held back.
			if( !_isFreezingByWeapon )
			{
				if (_notDieDramatically)
					DIE_ANI = "NPC_50Die_2";
				_npcAnimation.Play( DIE_ANI );
				_faceMgr.PlayFace( CharacterFaceData.NPC_DIE_FACE_ID );
			}
		}
		else
		{
			throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		}	
	}
	
	protected override void UpdateState()
	{
		if( _currentState == BORN )
		{
			// The timer equals the full interval only on the first BORN frame, before it is
			// decremented, so the sound starts once.
			if( _currentStateTimeLeft == STATE_TIME_INTERVAL[BORN] )	//avoid sending reapting messages
				PlaySoundByID( BORN_SOUND );
			_currentStateTimeLeft -= Time.deltaTime;
			if( _currentStateTimeLeft <= 0 )
			{
				((Renderer)_npcView.GetComponentInChildren( typeof( Renderer ) )).materials[0].renderQueue = _defaultRenderQueue;
				_currentState = RUN;
			}
		}
		else if( _currentState == RUN )
		{
			// Only the owning peer moves, retreats and decides to attack; other peers steer toward
			// the synced position.
			if( _isLocal )
			{
				UpdateRetreat();
				UpdateMove();
				// On entering ATTACK the state timer is reset, and CanAttackTarget may also send
				// NotifyCanAttack to the other peers.
				if( CanAttackTarget() )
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
		else if( _currentState == ATTACK )
		{
			if( _isLocal )
			{
				UpdateAttack();
			}
			else
			{
				UpdateMoveRemote();
			}
		}
		else if( _currentState == DIE )
		{
			// The DIE state never leaves by itself here; it only runs the knockback and starts the
			// flash.
			UpdateDieRetreat();
			_currentStateTimeLeft -= Time.deltaTime;
			// The flash starts once the time left drops to the total flash time; the IsActing
			// check keeps it from starting again on later frames.
			if( _currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL && !_dieFlasher.IsActing() ) 
				_dieFlasher.ActFlash( NPCData.DIE_FLASH_TIMES );
		}
		else
		{
			throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		}
	}
	
	protected virtual void UpdateMoveRemote()
	{
		// Without a sync component the NPC stays where it is and keeps its current facing.
		if( !_npcSync )
			return;
		NPCSyncData npcSyncData = _npcSync.GetNpcSyncData();
		float dx = npcSyncData.x - _npcTransform.position.x;
		float dz = npcSyncData.z;
		Vector2 move = new Vector2( dx, dz - _npcTransform.position.z );
		// Past the wrap distance the NPC snaps straight to the synced spot; closer than that, it
		// moves toward the spot at the synced speed.
		if( move.magnitude > NPCData.NETWORK_SYNC_WRAPPING_DISTANCE )
		{
			_npcTransform.position = new Vector3( npcSyncData.x, npcSyncData.z * LevelConstants.Z_Y_RATIO, npcSyncData.z );
		}
		else
		{
			move = move.normalized;
			// The slow factor is 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO; for example, SLOW_RATIO
			// 0.5 and STRONG_SLOW_RATIO 1 give half speed, and SLOW_RATIO 1 gives full speed.
			float offsetX = npcSyncData.speedValue * move.x * Time.deltaTime * (1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO);
			float offsetZ = npcSyncData.speedValue * move.y * Time.deltaTime * (1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO);
			// Height is always recomputed as z times Z_Y_RATIO, so depth on the floor plane sets
			// the drawn height.
			_npcTransform.position = new Vector3( _npcTransform.position.x + offsetX, ( _npcTransform.position.z + offsetZ ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + offsetZ );
		}	
		Vector3 targetPos = _attackTarget.GetPosition();
		float dttx = targetPos.x - _npcTransform.position.x;
		// Facing is kept in the sign of localScale.x: negative when the target is to the right,
		// positive when it is to the left, with the magnitude taken from localScale.z.
		if( dttx > 0 )
		{
			if( _npcTransform.localScale.x > 0 )	//orientation changes
			{
				float tmp = -_npcTransform.localScale.z;
				Vector3 newScale = _npcTransform.localScale;
				newScale.x = tmp;
				_npcTransform.localScale = newScale;
			}
		}
		else if( dttx < 0 )
		{
			if( _npcTransform.localScale.x < 0 )	//orientation changes
			{
				float tmp = _npcTransform.localScale.z;
				Vector3 newScale = _npcTransform.localScale;
				newScale.x = tmp;
				_npcTransform.localScale = newScale;
			}
		}
	}
	
	protected override void UpdateAttack()
	{
		Vector3 targetPos = _attackTarget.GetPosition();	
		// Once the explosion has fired this frame, later ATTACK frames do nothing more here.
		if( _isAttacking )
			return;
		
		float dx = targetPos.x - _npcTransform.position.x;
		float dz = targetPos.z;
		Vector2 move = new Vector2( dx, dz - _npcTransform.position.z );
		// The NPC rushes straight at the target at RUSH_TO_ATTACK_SPEED, with no push from other
		// NPCs and no obstacle checks.
		float moveX = move.normalized.x * RUSH_TO_ATTACK_SPEED * Time.deltaTime;
		float moveZ = move.normalized.y * RUSH_TO_ATTACK_SPEED * Time.deltaTime;
		_npcTransform.position = new Vector3( _npcTransform.position.x + moveX, ( _npcTransform.position.z + moveZ ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + moveZ );
		
		// The z gap is scaled by ATTACK_RANGE_Z_RATIO before the distance test, and the reach adds
		// the target's own collision radius to NEAR_ATTACK_RADIUS.
		if( Vector2.Distance( new Vector2( 0, 0 ), new Vector2( targetPos.x - _npcTransform.position.x, ( targetPos.z - _npcTransform.position.z ) * ATTACK_RANGE_Z_RATIO ) ) < NEAR_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius() )
		{
			_isAttacking = true;
			_attackTimeLeft = ATTACK_FREEZING_TIME;
			AttackTarget();
			
			// A target that is not a player takes ATTACK_VALUE directly; players are damaged only
			// through the range checks below.
			if( _attackTarget as BasicPlayer == null )
				_attackTarget.BeAttack( ATTACK_VALUE );
			//KILL ITSELF
			BeHit(_npcTransform.localScale.x < 0, _HP.GetMaxValue(), null);
			
			//attack all the players in range.
			CancelAttackTarget();
			// In PvP only the local copy hurts both players, so the blast is applied once; outside
			// PvP only the local player is checked.
			if(MonoBasicLevel.levelManager.IsPvPLevel())
			{
				if(_isLocal)
				{
					AttackPlayerIfInRange(MonoBasicLevel.levelManager.GetRemotePlayer());
					AttackPlayerIfInRange(MonoBasicLevel.levelManager.GetPlayer());
				}
			}
			else
			{
				AttackPlayerIfInRange(MonoBasicLevel.levelManager.GetPlayer());
			}
			
			// The bite sound is not restarted if it is already playing.
			if( !_soundList[BITE_SOUND].isPlaying )
				PlaySoundByID( BITE_SOUND );
		}		
	}

	/// <summary>
	/// Dead players and players at least EXPLODE_ATTACK_RADIUS away, measured in full 3D, are
	/// skipped.
	/// </summary>
	private void AttackPlayerIfInRange(BasicPlayer player)
	{
		if(player.IsDied())return;
		if(Vector3.Distance(player.GetPosition(), _npcTransform.position) >= EXPLODE_ATTACK_RADIUS)return;
		BasicPlayer attackerPlayer = _attackTarget as BasicPlayer;
		// SetPlayerBeAttack is called while _attackTarget points at this player, and the previous
		// target is put back afterwards.
		_attackTarget = player;
		SetPlayerBeAttack(ATTACK_VALUE);
		_attackTarget = attackerPlayer;
	}
	
	/// <summary>
	/// The NPC is pulled toward the target and pushed away by nearby NPCs. It slides along static
	/// obstacles and is kept within the level's z band.
	/// </summary>
	protected virtual void UpdateMove()
	{
		Vector3 targetPos = _attackTarget.GetPosition();
		float forceX = 0;
		float forceZ = 0;
		float dtttX = targetPos.x - _npcTransform.position.x;
		float dtttZ = targetPos.z - _npcTransform.position.z;
		float dtttS = Mathf.Sqrt( dtttX * dtttX + dtttZ * dtttZ );	// distance to target
		
		// This pull is also the cap on the combined force, so pushes from other NPCs can turn the
		// NPC aside but can't make the total force larger than the pull.
		float forceToTarget = NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED;
			
		forceX = dtttX / dtttS * forceToTarget;
		forceZ = dtttZ / dtttS * forceToTarget;
		
		List<BaseNPC> capturedNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		for( int i = 0; i < capturedNPCs.Count; i++ )
		{
			if( capturedNPCs[i] == (BaseNPC)this )
			{
				continue;
			}
			
			if( !capturedNPCs[i].IsActive() )
			{
				continue;
			}
			
			Vector3 capturedNPCPosition = capturedNPCs[i].GetPosition();
			float ddX = capturedNPCPosition.x - _npcTransform.position.x;
			float ddZ = capturedNPCPosition.z - _npcTransform.position.z;
			float dS = Mathf.Sqrt( ddX * ddX + ddZ * ddZ );
			// The push applies only inside a ring: the larger of the two max radii and the smaller
			// of the two min radii set its outer and inner edges.
			float cMaxRadius = Mathf.Max( MAX_MOVE_INTERACT_RADIUS, capturedNPCs[i].GetMaxMoveInteractRadius() );
			float cMinRadius = Mathf.Min( MIN_MOVE_INTERACT_RADIUS, capturedNPCs[i].GetMinMoveInteractRadius() );
			if( dS > cMaxRadius || dS < cMinRadius )
			{
				continue;
			}
			
			// The push grows with both push factors and falls off as distance to the power
			// MOVE_POWER, and it points away from the other NPC.
			float temp = MOVE_K_PUSH_FACTOR * capturedNPCs[i].GetMoveKPushFactor() / Mathf.Pow( dS, NPCData.MOVE_POWER );
            float forceDx = temp * ddX / dS;
            float forceDz = temp * ddZ / dS;
			
			forceX -= forceDx;
			forceZ -= forceDz;
		}
		
		Vector2 force = new Vector2( forceX, forceZ );
		if( force.magnitude > forceToTarget )
		{
			forceX = force.normalized.x * forceToTarget;
			forceZ = force.normalized.y * forceToTarget;
		}
		
		float addX = forceX * Time.deltaTime;
		float addZ = forceZ * Time.deltaTime;
		_speedX += addX;
		_speedZ += addZ;
		// Damping scales speed by 1 - MOVE_DAMPING * deltaTime each frame, so with a steady force
		// speed settles where the added force matches the damping loss.
		_speedX *= 1 - NPCData.MOVE_DAMPING * Time.deltaTime;
		_speedZ *= 1 - NPCData.MOVE_DAMPING * Time.deltaTime;
		// add this to avoid too fast moving (float error causes it)
		float tempS = Mathf.Sqrt( _speedX * _speedX + _speedZ * _speedZ );
		if( tempS > MAX_NORMAL_MOVE_SPEED )
		{
			_speedX = MAX_NORMAL_MOVE_SPEED / tempS * _speedX;
			_speedZ = MAX_NORMAL_MOVE_SPEED / tempS * _speedZ;
		}
		
		List<ICollision> collisionObjects = MonoBasicLevel.levelManager.GetAllCollisionObjects();
		for( int i = 0; i < collisionObjects.Count; i++ )
		{
			Vector3 collisionObjectPosition = collisionObjects[i].GetPosition();
			int cRadius = collisionObjects[i].GetCollisionRadius();
			float ddX = collisionObjectPosition.x - _npcTransform.position.x;
			float ddZ = collisionObjectPosition.z - _npcTransform.position.z;
			float dS = Mathf.Sqrt( ddX * ddX + ddZ * ddZ );
			if( dS > cRadius )
			{
				continue;
			}
			
			// The angle gives the unit direction u = (cos, sin) from the NPC to the obstacle, and
			// n is the speed's component along u, since cos(pi/2 - a) equals sin(a).
			float tempDegree = Mathf.Atan2( ddZ, ddX ); // interval [-pi, pi]
			float n = _speedX * Mathf.Cos( tempDegree ) + _speedZ * Mathf.Cos( Mathf.PI / 2 - tempDegree );
			// Moving away from the obstacle, or along its edge, leaves the speed unchanged.
			if( n < 0 )
			{
				continue;
			}
			
			// These four terms remove the part of the speed that points at the obstacle, leaving
			// the part along its edge. For example, with the obstacle straight along +x and speed
			// (3, 4), n is 3 and the new speed is (0, 4).
			float speedX1 = _speedX * Mathf.Cos( Mathf.PI / 2 + tempDegree ) * Mathf.Cos( Mathf.PI / 2 + tempDegree );
			float speedZ1 = _speedX * Mathf.Cos( Mathf.PI / 2 + tempDegree ) * Mathf.Cos( tempDegree );
			float speedX2 = _speedZ * Mathf.Cos( tempDegree ) * Mathf.Cos( Mathf.PI / 2 + tempDegree );
			float speedZ2 = _speedZ * Mathf.Cos( tempDegree ) * Mathf.Cos( tempDegree );
			
			_speedX = speedX1 + speedX2;
			_speedZ = speedZ1 + speedZ2;
			
			// The test point is one full speed step ahead, not scaled by deltaTime; if it falls
			// inside any obstacle's radius minus the critical edge, the NPC stops.
			Vector3 collisionTestPosition = new Vector3( _npcTransform.position.x + _speedX, _npcTransform.position.y + _speedZ * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + _speedZ );
			for( int j = 0; j < collisionObjects.Count; j++ )
			{
				collisionObjectPosition = collisionObjects[j].GetPosition();
				cRadius = collisionObjects[j].GetCollisionRadius();
				ddX = collisionObjectPosition.x - collisionTestPosition.x;
				ddZ = collisionObjectPosition.z - collisionTestPosition.z;
				dS = Mathf.Sqrt( ddX * ddX + ddZ * ddZ );
				if( dS < cRadius - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE )
				{
					_speedX = 0;
					_speedZ = 0;
					break;
				}
			}
			
			// Only the first obstacle found to be blocking the NPC is handled each frame.
			break;
		}
		
		float offsetX = _speedX * Time.deltaTime * (1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO);
		float offsetZ = _speedZ * Time.deltaTime * (1-(1-SLOW_RATIO)*STRONG_SLOW_RATIO);
		if( dtttX > 0 )
		{
			if( _npcTransform.localScale.x > 0 )	//orientation changes
			{
				float tmp = -_npcTransform.localScale.z;
				Vector3 newScale = _npcTransform.localScale;
				newScale.x = tmp;
				_npcTransform.localScale = newScale;
			}
		}
		else if( dtttX < 0 )
		{
			if( _npcTransform.localScale.x < 0 )	//orientation changes
			{
				float tmp = _npcTransform.localScale.z;
				Vector3 newScale = _npcTransform.localScale;
				newScale.x = tmp;
				_npcTransform.localScale = newScale;
			}
		}
		if( Mathf.Abs( offsetX ) > Mathf.Abs( dtttX ) )	//to avoid the wobbling shake
			offsetX = dtttX;
		if( Mathf.Abs( offsetZ ) > Mathf.Abs( dtttZ ) )	//to avoid the wobbling shake
			offsetZ = dtttZ;
		
		// The z clamp below moves z back inside the level band but leaves the height already set
		// on this line.
		_npcTransform.position = new Vector3( _npcTransform.position.x + offsetX, ( _npcTransform.position.z + offsetZ ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + offsetZ );
		if( _npcTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ() )
		{
			Vector3 tempPos = _npcTransform.position;
			tempPos.z = MonoBasicLevel.levelManager.GetLevelUpperZ();
			_npcTransform.position = tempPos;
		}
		else if( _npcTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ() )
		{
			Vector3 tempPos = _npcTransform.position;
			tempPos.z = MonoBasicLevel.levelManager.GetLevelLowerZ();
			_npcTransform.position = tempPos;
		}
	}

	public override void BeHitRemote( bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer )
	{
		// Death caused on another peer still goes through HandleHitToDie here once HP reaches
		// zero.
		base.BeHitRemote( attackFaceLeft, attackValue, attackerPlayer );
		if( _HP.IsEmpty() )
			HandleHitToDie( attackFaceLeft, attackerPlayer.IsLocal() );
	}

	public override void BeHit( bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer )
	{
		// A dead NPC ignores further hits, so the explosion and death handling happen only once.
		if( _HP.IsEmpty() )
			return;
		
		// A null attacker is the self-destruct from UpdateAttack; it only acts on the local copy,
		// which then tells the other peers by RPC.
		if (attackerPlayer != null)
		{
			base.BeHit( attackFaceLeft, attackValue, attackerPlayer );
			// The hit clip is set back to normal speed here; the retreat overload then slows it to
			// 0.3 if the NPC survives.
			_npcAnimation[HIT_ANI].speed = 1f;
			if( _HP.IsEmpty() )
				HandleHitToDie( attackFaceLeft, attackerPlayer.IsLocal() );
		}
		else if (_isLocal)
		{
			SuicideToDie(attackFaceLeft);
			if (_npcNetworkView) _npcNetworkView.RPC("NPC50NotifySuicide", RPCMode.Others, attackFaceLeft);
		}
	}

	public override void BeHit( bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer )
	{
		if( _HP.IsEmpty() )
			return;
		// The knockback is scaled by both ratios and truncated; for example, 10 with ratios 0.5
		// and 0.8 gives (int)4.0, which is 4.
		retreatDistance = (int)(retreatDistance * ( STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO ));
		BeHit( attackFaceLeft, attackValue, attackerPlayer );
		// A hit the NPC survives stops its rush and puts it back in RUN, and the retreat it gets
		// adds to any retreat already pending.
		if( _currentState != DIE )
		{
			_currentState = RUN;
			if( _isAttacking )
			{
				_isAttacking = false;
				CancelAttackTarget();
			}
			_retreatDistanceX += retreatDistance * Mathf.Cos( retreatRadian );
			_retreatDistanceZ += retreatDistance * Mathf.Sin( retreatRadian );
			_npcAnimation[HIT_ANI].speed = 0.3f;
		}
	}
	
	protected override bool CanAttackTarget()
	{
		bool ret = base.CanAttackTarget();
		// The RPC is sent only when the base check allows the attack and NeedSending is true, so
		// peers learn which target was chosen.
		if( ret && NeedSending() ) // synchronizing
			_npcNetworkView.RPC( "NotifyCanAttack", RPCMode.Others, _attackTarget.GetRuntimeID() );
		return ret;
	}
	
	public override void CancelAttackTarget()
	{
		base.CancelAttackTarget();
		// NotifyCancelAttack is sent on every cancel, not only when an attack was active, as long
		// as NeedSending is true.
		if( NeedSending() ) // synchronizing
			_npcNetworkView.RPC( "NotifyCancelAttack", RPCMode.Others );
	}

	public virtual void SuicideToDie(bool attackFaceLeft)
	{
		// HP is set to zero directly, which makes later BeHit calls return right away.
		_HP.SetValue( 0 );
		_onHit = false;
		_currentState = DIE;
		_currentStateTimeLeft = STATE_TIME_INTERVAL[DIE];
		if( _isAttacking )
		{
			_isAttacking = false;
			CancelAttackTarget();
		}
		PlaySoundByID( DIE_SOUND );
		ActDieBlood(attackFaceLeft);
		ClearElite();
		// Explosion particles, the explosion sound at EXPLODE_SOUND and the camera shake follow
		// the normal death sound and blood effect.
		MonoBasicLevel.levelManager.GetParticleManager().ActBombExplode( _npcTransform.position );
		PlaySoundByID(EXPLODE_SOUND);
		MonoBasicLevel.levelManager.GetMainCamera().ActShakeEffect( CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE );
	}

}
