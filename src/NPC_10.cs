/*
 * Runs one enemy type as a per-frame state machine: BORN, then RUN, from which it enters a short
 * range attack (rush, then repeated bites) or a long range attack (one arrow), and finally DIE.
 * UpdateState moves positions and changes state. UpdateAnimation plays clips, faces and timed
 * sounds from the same _currentState and from flags that UpdateState sets. A local instance makes
 * the attack decisions and announces them by RPC. A remote instance follows synced movement and is
 * put into attack states by StartShortRangeAttackRemote and StartLongRangeAttackRemote. The
 * constructor must finish its sound list, state-time table and HP before calling Init.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public partial class NPC_10 : BaseNPC
{
	protected int NPC_TYPE;
	
	protected string RUN_ANI;
	protected string HIT_ANI;
	protected string SHORT_RANGE_ATTACK_ANI;
	protected string LONG_RANGE_ATTACK_ANI;
	protected string AFTER_LONG_RANGE_ATTACK_ANI;
	protected string DIE_ANI;
	protected string BORN_ANI;
	
	[System.NonSerialized]
	private static int SHORT_RANGE_ATTACK = BaseNPC.ATTACK;//短攻击
	[System.NonSerialized]
	protected static int BOW_DRAW_SOUND = 3;//弓张开音
	[System.NonSerialized]
	protected static float BOW_DRAW_SOUND_PLAY_TIME = 0.5f;//长攻击动作中播放弓张开音的时间点
	[System.NonSerialized]
	private static int LONG_RANGE_ATTACK = 5;//长攻击
	[System.NonSerialized]
	protected static int ARROW_SHOOT_SOUND = 4;//射箭音
	[System.NonSerialized]
	protected static float ARROW_SHOOT_SOUND_PLAY_TIME = 1.45f;//长攻击动作中播放射箭音的时间点
	
	//攻击（咬）状态的上一次状态时间
	private float _shortRangeAttackTimeLeft;
	/// <summary>
	/// False while the NPC rushes toward the target and true once it is close enough to bite.
	/// </summary>
	private bool _isShortRangeAttacking;
	//长攻击CD时间
	private float _longRangeAttackCDTimeLeft;
	/// <summary>
	/// Set on the first frame of a long attack and cleared by CycleResetInfos. While set,
	/// UpdateAnimation cross-fades into the long attack clip.
	/// </summary>
	private bool _onLongRangeAttacking;
	/// <summary>
	/// Set when a long attack ends. While RUN and set, UpdateAnimation restarts the additive
	/// after-attack overlay. CycleResetInfos clears it.
	/// </summary>
	private bool _onLeaveLongRangeAttacking;
	/// <summary>
	/// Makes sure each long attack creates only one arrow.
	/// </summary>
	private bool _arrowShooted;
	
	/// <summary>
	/// Init captures this value and the end of BORN writes it back to the same material.
	/// </summary>
	private int _defaultRenderQueue;
	
	protected float SHORT_RANGE_ATTACK_FREEZING_TIME;//每次短攻击的冰冻时间
	
	protected float RUSH_SHORT_RANGE_ATTACK_RADIUS;//冲刺短攻击的半径
	/// <summary>
	/// The rush stops and biting starts inside this radius. Biting only ends beyond
	/// FAR_SHORT_RANGE_ATTACK_RADIUS, so the gap between the two keeps the NPC from switching every
	/// frame at the edge.
	/// </summary>
	protected float NEAR_SHORT_RANGE_ATTACK_RADIUS;//不冲刺短攻击的半径
	protected float FAR_SHORT_RANGE_ATTACK_RADIUS;//不冲刺短攻击的半径
	/// <summary>
	/// Multiplies the z offset in the short range distance checks, which changes how far the reach
	/// extends along z compared with x.
	/// </summary>
	protected float SHORT_RANGE_ATTACK_RANGE_Z_RATIO;//短攻击Z范围沾整体的比例
	protected float RUSH_TO_SHORT_RANGE_ATTACK_SPEED;//冲刺短攻击的冲刺速度
	
	protected float SHORT_RANGE_ATTACK_VALUE;//短攻击攻击性	
	[System.NonSerialized]
	protected static float LONG_RANGE_ATTACK_CD;//长攻击CD
	[System.NonSerialized]
	protected static float LONG_RANGE_SET_ARROW_NORMALIZED_TIME;//长攻击射箭的时间占长攻击动作总时间的比例
	[System.NonSerialized]
	protected static float LONG_RANGE_ATTACK_VALUE;//长攻击攻击性
	[System.NonSerialized]
	protected static float LONG_RANGE_DYNAMIC_OBJECT_SPEED;//射箭的飞行速度
	[System.NonSerialized]
	protected static float LONG_RANGE_ATTACK_RADIUS;//长攻击启动范围
	/// <summary>
	/// Seconds until the next blink. It counts down only while RUN.
	/// </summary>
	protected float _flapEyeLeftTime;
	[System.NonSerialized]
	protected static float FLAP_EYE_CYCLE = 5;//眨眼睛的时间间隔
	
	/// <summary>
	/// Same as the full constructor with skipBorn false, so the NPC plays its born phase.
	/// </summary>
	public NPC_10(GameObject npcView, int bornX, int bornZ, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror) : this(npcView, bornX, bornZ, false, runtimeID, eliteTypeList, dropList,isLocal, isMirror)
	{
	}

	/// <summary>
	/// The tuning comes from NPC_10_Data at the level's hard level; with skipBorn the NPC starts
	/// running instead of being born.
	/// </summary>
	public NPC_10(GameObject npcView, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isLocal, bool isMirror)
		: base(npcView, NPCData.NPC_10_TYPE, bornX, bornZ, runtimeID, eliteTypeList, dropList, isLocal, isMirror)
	{
		NPC_TYPE = NPCData.NPC_10_TYPE;
		RUN_ANI = "NPC_10Run";
		HIT_ANI = "NPC_10Hit";
		SHORT_RANGE_ATTACK_ANI = "NPC_10ShortRangeAttack";
		LONG_RANGE_ATTACK_ANI = "NPC_10LongRangeAttack";
		AFTER_LONG_RANGE_ATTACK_ANI = "NPC_10AfterLongRangeAttack";
		DIE_ANI = "NPC_10Die";
		BORN_ANI = "NPC_10Born";

		// The hard level selects the HP, experience, attack values, player slow ratio and long
		// attack CD. The other values do not depend on it.
		int hardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
		CREATE_COLLISION_RADIUS = NPC_10_Data.CREATE_COLLISION_RADIUS;
		HP_MAX_VALUE = NPC_10_Data.GET_HP_MAX_VALUE(hardLevel);
		SHOOTING_COLLISION_RADIUS = NPC_10_Data.SHOOTING_COLLISION_RADIUS;
		NORMAL_MOVE_ANIMATION_SPEED = NPC_10_Data.NORMAL_MOVE_ANIMATION_SPEED;
		MAX_NORMAL_MOVE_SPEED = NPC_10_Data.MAX_NORMAL_MOVE_SPEED;
		MAX_MOVE_INTERACT_RADIUS = NPC_10_Data.MAX_MOVE_INTERACT_RADIUS;
		MIN_MOVE_INTERACT_RADIUS = NPC_10_Data.MIN_MOVE_INTERACT_RADIUS;
		MOVE_K_PUSH_FACTOR = NPC_10_Data.MOVE_K_PUSH_FACTOR;
		KILL_NPC_EXP = NPC_10_Data.GET_KILL_NPC_EXP(hardLevel);
		PLAYER_SPEED_RATIO_UNDER_ATTACK = NPC_10_Data.GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(hardLevel);
		SHORT_RANGE_ATTACK_FREEZING_TIME = NPC_10_Data.SHORT_RANGE_ATTACK_FREEZING_TIME;
		RUSH_SHORT_RANGE_ATTACK_RADIUS = NPC_10_Data.RUSH_SHORT_RANGE_ATTACK_RADIUS;
		NEAR_SHORT_RANGE_ATTACK_RADIUS = NPC_10_Data.NEAR_SHORT_RANGE_ATTACK_RADIUS;
		FAR_SHORT_RANGE_ATTACK_RADIUS = NPC_10_Data.FAR_SHORT_RANGE_ATTACK_RADIUS;
		SHORT_RANGE_ATTACK_RANGE_Z_RATIO = NPC_10_Data.SHORT_RANGE_ATTACK_RANGE_Z_RATIO;
		RUSH_TO_SHORT_RANGE_ATTACK_SPEED = NPC_10_Data.RUSH_TO_SHORT_RANGE_ATTACK_SPEED;
		SHORT_RANGE_ATTACK_VALUE = NPC_10_Data.GET_SHORT_RANGE_ATTACK_VALUE(hardLevel);
		LONG_RANGE_ATTACK_CD = NPC_10_Data.GET_LONG_RANGE_ATTACK_CD(hardLevel);
		LONG_RANGE_SET_ARROW_NORMALIZED_TIME = NPC_10_Data.LONG_RANGE_SET_ARROW_NORMALIZED_TIME;
		LONG_RANGE_ATTACK_VALUE = NPC_10_Data.GET_LONG_RANGE_ATTACK_VALUE(hardLevel);
		LONG_RANGE_DYNAMIC_OBJECT_SPEED = NPC_10_Data.LONG_RANGE_DYNAMIC_OBJECT_SPEED;
		LONG_RANGE_ATTACK_RADIUS = NPC_10_Data.LONG_RANGE_ATTACK_RADIUS;

		// Its own sounds follow the base ones, at BOW_DRAW_SOUND and ARROW_SHOOT_SOUND.
		AudioSource bowDrawSound = (AudioSource)((GameObject)GameObject.Instantiate(Resources.Load(AudioData.NPC_BOW_DRAW_SOUND_RESOURCE_PATH))).GetComponent(typeof(AudioSource));
		// Not looping, so isPlaying turns false after one playback. The UpdateAnimation checks
		// depend on that.
		bowDrawSound.loop = false;
		_soundList.Add(bowDrawSound);
		AudioSource arrowShootSound = (AudioSource)((GameObject)GameObject.Instantiate(Resources.Load(AudioData.NPC_ARROW_SHOOT_SOUND_RESOURCE_PATH))).GetComponent(typeof(AudioSource));
		arrowShootSound.loop = false;
		_soundList.Add(arrowShootSound);

		// The long range attack is a timed state of its own.
		float[] stateTimes = new float[LONG_RANGE_ATTACK + 1];
		// The base entries keep their indices. Any slot between the end of the base array and
		// LONG_RANGE_ATTACK stays 0.
		System.Array.Copy(STATE_TIME_INTERVAL, stateTimes, STATE_TIME_INTERVAL.Length);
		stateTimes[LONG_RANGE_ATTACK] = NPC_10_Data.LONG_RANGE_ATTACK_TIME;
		STATE_TIME_INTERVAL = stateTimes;

		// The base constructor built HP before HP_MAX_VALUE was known.
		_HP = new XPer(HP_MAX_VALUE * HP_RATIO);

		// Init comes last because it reads STATE_TIME_INTERVAL[BORN] and LONG_RANGE_ATTACK_CD,
		// which are set above.
		Init(skipBorn);
	}
	
	/// <summary>
	/// Run and the other base clips loop. Hit and after-long-attack sit on layer 3, are additive
	/// and play once, so they add on top of the running clip without replacing it.
	/// </summary>
	public override void InitAnimation()
	{		
		_npcAnimation.wrapMode = WrapMode.Loop;
		// Scales the run clip to the move speed. For example, a max speed of 3 with an animation
		// speed of 1.5 plays the run at 2 times speed.
		_npcAnimation[RUN_ANI].speed = MAX_NORMAL_MOVE_SPEED / NORMAL_MOVE_ANIMATION_SPEED;
		_npcAnimation[HIT_ANI].layer = 3;
		_npcAnimation[HIT_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[HIT_ANI].weight = 1.0f;
		_npcAnimation[HIT_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[HIT_ANI].speed = 1.0f;
		//这两个不要轻易修改
		_npcAnimation[DIE_ANI].speed = 1.2f;
		_npcAnimation[DIE_ANI].wrapMode = WrapMode.ClampForever;
		// This is the alternate death clip that UpdateAnimation switches DIE_ANI to.
		_npcAnimation["NPC_10Die_2"].speed = 1.2f;
		_npcAnimation["NPC_10Die_2"].wrapMode = WrapMode.ClampForever;
		_npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].layer = 3;
		_npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].blendMode = AnimationBlendMode.Additive;
		_npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].weight = 1.0f;
		_npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].wrapMode = WrapMode.Once;
		_npcAnimation[BORN_ANI].wrapMode = WrapMode.ClampForever;
	}
	
	protected virtual void Init(bool skipBorn)
	{
		_speedX = 0;
		_speedZ = 0;
		InitAnimation();
		_shortRangeAttackTimeLeft = 0;
		_isShortRangeAttacking = false;
		// The CD starts full, so no long attack can happen right after spawning.
		_longRangeAttackCDTimeLeft = LONG_RANGE_ATTACK_CD;
		_onLongRangeAttacking = false;
		_onLeaveLongRangeAttacking = false;
		_arrowShooted = false;
		// Reads the first material of the first child Renderer. This is the same material the end
		// of BORN restores.
		_defaultRenderQueue = ((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue;
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		if(!skipBorn)
		{
			_currentState = BORN;
			// UpdateState plays the born sound only while time left still equals exactly this
			// value, which is the first frame.
			_currentStateTimeLeft = STATE_TIME_INTERVAL[BORN];
			InitBorn();
		}
		else
		{
			_currentState = RUN;
		}
		// A random start in [0, FLAP_EYE_CYCLE) makes NPCs that spawn together blink at different
		// times.
		_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
	}
	
	protected override void UpdateAnimation()
	{
		if(_currentState == BORN)
		{
			_npcAnimation.CrossFade(BORN_ANI);
		}
		else if(_currentState == RUN)
		{
			_npcAnimation.CrossFade(RUN_ANI);
			// The countdown stops once it goes negative. The check below then blinks and draws a
			// new random delay.
			if(_flapEyeLeftTime >= 0)
			{
				_flapEyeLeftTime -= Time.deltaTime;
			}
			if(_onHit)
			{
				_npcAnimation.Play(HIT_ANI);
				_faceMgr.PlayFace(CharacterFaceData.NPC_HIT_FACE_ID);
			}
			if(_flapEyeLeftTime < 0)
			{
				_flapEyeLeftTime = Random.value * FLAP_EYE_CYCLE;
				_faceMgr.PlayFace(CharacterFaceData.NPC_FLAP_FACE_ID);
			}
			if(_onLeaveLongRangeAttacking)
			{
				_npcAnimation.Play(AFTER_LONG_RANGE_ATTACK_ANI);
				// Setting the time restarts the overlay near its beginning even if it is already
				// playing.
				_npcAnimation[AFTER_LONG_RANGE_ATTACK_ANI].time = 0.02f;
			}
		}
		else if(_currentState == SHORT_RANGE_ATTACK)
		{
			_npcAnimation.CrossFade(SHORT_RANGE_ATTACK_ANI, 0.1f);
		}
		else if(_currentState == LONG_RANGE_ATTACK)
		{
			if(_onLongRangeAttacking)
			{
				_npcAnimation.CrossFade(LONG_RANGE_ATTACK_ANI, 0.1f);
			}
			// Finds the position inside the current loop of the clip. For example, time 3.2 with
			// length 1.5 gives cycleNum 2 and cycleTime 0.2.
			int cycleNum = (int)(_npcAnimation[LONG_RANGE_ATTACK_ANI].time / _npcAnimation[LONG_RANGE_ATTACK_ANI].length);
			float cycleTime = _npcAnimation[LONG_RANGE_ATTACK_ANI].time - _npcAnimation[LONG_RANGE_ATTACK_ANI].length * cycleNum;
			// The window is 0.1 seconds long and can span several frames. The isPlaying check
			// stops the sound from restarting in each of them.
			if(cycleTime > BOW_DRAW_SOUND_PLAY_TIME && cycleTime < BOW_DRAW_SOUND_PLAY_TIME + 0.1f)
			{
				if(!_soundList[BOW_DRAW_SOUND].isPlaying)
				{
					PlaySoundByID(BOW_DRAW_SOUND);
				}
			}
			if(cycleTime > ARROW_SHOOT_SOUND_PLAY_TIME && cycleTime < ARROW_SHOOT_SOUND_PLAY_TIME + 0.1f)
			{
				if(!_soundList[ARROW_SHOOT_SOUND].isPlaying)
				{
					PlaySoundByID(ARROW_SHOOT_SOUND);
				}
			}
		}
		else if(_currentState == DIE)
		{
			if(!_isFreezingByWeapon)
			{
				if(_notDieDramatically)
				{
					// This overwrites the DIE_ANI field, so the alternate clip stays in use from
					// then on.
					DIE_ANI = "NPC_10Die_2";
				}
				_npcAnimation.Play(DIE_ANI);
				_faceMgr.PlayFace(CharacterFaceData.NPC_DIE_FACE_ID);
			}
		}
		else
		{
			// A state outside the handled set throws, rather than being ignored.
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	protected override void UpdateState()
	{
		if(_currentState == BORN)
		{
			// The exact equality holds only before the first decrement, so the born sound plays
			// once.
			if(_currentStateTimeLeft == STATE_TIME_INTERVAL[BORN])
			{
				PlaySoundByID(BORN_SOUND);
			}
			_currentStateTimeLeft -= Time.deltaTime;
			if(_currentStateTimeLeft <= 0)
			{
				((Renderer)_npcView.GetComponentInChildren(typeof(Renderer))).materials[0].renderQueue = _defaultRenderQueue;
				_currentState = RUN;
			}
		}
		else if(_currentState == RUN)
		{
			if(_isLocal)
			{
				UpdateRetreat();
				UpdateMove();
				// The short attack is tested first and wins when both are possible. In that frame
				// CanLongRangeAttackPlayer is not called, so the long attack CD does not tick.
				if(CanShortRangeAttackPlayer())
				{
					_currentState = SHORT_RANGE_ATTACK;
					_currentStateTimeLeft = STATE_TIME_INTERVAL[SHORT_RANGE_ATTACK];
					// The local instance chooses the attack and sends the notification to the
					// other peers.
					if( NeedSending() )
					{
						_npcNetworkView.RPC("NPC10NotifyShortRangeAttack", RPCMode.Others);
					}
				}
				else if(CanLongRangeAttackPlayer())
				{
					_currentState = LONG_RANGE_ATTACK;
					_currentStateTimeLeft = STATE_TIME_INTERVAL[LONG_RANGE_ATTACK];
					if( NeedSending() )
					{
						_npcNetworkView.RPC("NPC10NotifyLongRangeAttack", RPCMode.Others);
					}
				}
			}
			else
			{
				UpdateMoveRemote();
			}
		}
		else if(_currentState == SHORT_RANGE_ATTACK)
		{
			if(_isLocal)
			{
				UpdateShortRangeAttack();
			}
			else
			{
				UpdateShortRangeAttackRemote();
			}
		}
		else if(_currentState == LONG_RANGE_ATTACK)
		{
			// Runs on local and remote instances alike. The remote enters this state through
			// StartLongRangeAttackRemote with a full timer, so the first-frame check there still
			// works.
			UpdateLongRangeAttack();
		}
		else if(_currentState == DIE)
		{
			UpdateDieRetreat();
			_currentStateTimeLeft -= Time.deltaTime;
			// Death flashing starts once the remaining time falls to DIE_FLASH_TIME_TOTAL.
			// IsActing stops it from restarting on every later frame.
			if(_currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL && !_dieFlasher.IsActing())
			{
				_dieFlasher.ActFlash(NPCData.DIE_FLASH_TIMES);	
			}
		}
		else
		{
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	/// <summary>
	/// Moves a remote copy toward its synced position. Without _npcSync the method returns and the
	/// NPC does not move or turn.
	/// </summary>
	protected virtual void UpdateMoveRemote()
	{
		if(!_npcSync)
		{
			return;
		}
		NPCSyncData syncData = _npcSync.GetNpcSyncData();
		// xBS is already the x difference, while zBS is the raw synced z. Both are turned into one
		// offset from the current position.
		float xBS = syncData.x - _npcTransform.position.x;
		float zBS = syncData.z;
		Vector2 offsetNPC = new Vector2(xBS, zBS - _npcTransform.position.z);
		// Past the wrapping distance the NPC snaps to the synced position. Closer than that, it
		// moves toward it at the synced speed.
		if(offsetNPC.magnitude > NPCData.NETWORK_SYNC_WRAPPING_DISTANCE)
		{
			// Every position write keeps y equal to z times Z_Y_RATIO.
			_npcTransform.position = new Vector3(syncData.x, syncData.z * LevelConstants.Z_Y_RATIO, syncData.z);
		}
		else
		{
			offsetNPC = offsetNPC.normalized;
			// The slow factor is 1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO. For example, SLOW_RATIO
			// 0.5 with STRONG_SLOW_RATIO 1 halves the speed, and STRONG_SLOW_RATIO 0 leaves it
			// unchanged.
			float deltaXNPC = syncData.speedValue * offsetNPC.x * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
			float deltaZNPC = syncData.speedValue * offsetNPC.y * Time.deltaTime * (1 - (1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
			_npcTransform.position = new Vector3(_npcTransform.position.x + deltaXNPC, (_npcTransform.position.z + deltaZNPC) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + deltaZNPC);
		}
		Vector3 position = _attackTarget.GetPosition();
		float offsetX = position.x - _npcTransform.position.x;
		float offsetZ = position.z - _npcTransform.position.z;	
		
		// A positive localScale.x means facing -x, which is why long attack arrows go left then.
		// When the target is to the right, scale.x is set negative. An offset of exactly 0 keeps
		// the current facing.
		if(offsetX > 0)
		{
			if(_npcTransform.localScale.x > 0)
			{
				Vector3 scale = _npcTransform.localScale;
				scale.x = -scale.z;
				_npcTransform.localScale = scale;
			}
		}
		else if(offsetX < 0)
		{
			if(_npcTransform.localScale.x < 0)
			{
				Vector3 scale = _npcTransform.localScale;
				scale.x = scale.z;
				_npcTransform.localScale = scale;
			}
		}
	}
	
	//判断能否给玩家短攻击
	protected virtual bool CanShortRangeAttackPlayer()
	{
		Vector3 position = _attackTarget.GetPosition();
		float offsetX = position.x - _npcTransform.position.x;
		// For example, offsetX 3 and a z offset of 8 with ratio 0.5 give 4, so the distance is 5.
		// The attack starts if 5 is less than the rush radius plus the target's collision radius.
		float offsetZ = (position.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO;
		float distance = Mathf.Sqrt(offsetX * offsetX + offsetZ * offsetZ);
		return !(distance >= RUSH_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius());
	}
	
	/// <summary>
	/// Works like UpdateShortRangeAttack without the far-radius exit, so a remote copy never leaves
	/// this state by itself.
	/// </summary>
	protected virtual void UpdateShortRangeAttackRemote()
	{
		Vector3 position = _attackTarget.GetPosition();	
		if(_isShortRangeAttacking)
		{
			float offsetX = position.x - _npcTransform.position.x;

			if(offsetX > 0)
			{
				if(_npcTransform.localScale.x > 0)
				{
					Vector3 scale = _npcTransform.localScale;
					scale.x = -scale.z;
					_npcTransform.localScale = scale;
				}
			}
			else if(offsetX < 0)
			{
				if(_npcTransform.localScale.x < 0)
				{
					Vector3 scale = _npcTransform.localScale;
					scale.x = scale.z;
					_npcTransform.localScale = scale;
				}
			}
			
			// Bites repeat every SHORT_RANGE_ATTACK_FREEZING_TIME. The first bite comes one full
			// interval after contact, because contact sets the timer to that value.
			_shortRangeAttackTimeLeft -= Time.deltaTime;
			if(_shortRangeAttackTimeLeft <= 0)
			{
				_shortRangeAttackTimeLeft = SHORT_RANGE_ATTACK_FREEZING_TIME;
				SetPlayerBeAttack(SHORT_RANGE_ATTACK_VALUE);
				if(!_soundList[BITE_SOUND].isPlaying)
				{
					PlaySoundByID(BITE_SOUND);
				}
			}
		}
		else
		{
			float offsetX = position.x - _npcTransform.position.x;
			float offsetZ = position.z - _npcTransform.position.z;
			Vector2 offsetDirection = new Vector2(offsetX, offsetZ);	
			// A zero offset normalizes to a zero vector in Unity, so the NPC stays in place.
			float deltaX = offsetDirection.normalized.x * RUSH_TO_SHORT_RANGE_ATTACK_SPEED * Time.deltaTime;
			float deltaZ = offsetDirection.normalized.y * RUSH_TO_SHORT_RANGE_ATTACK_SPEED * Time.deltaTime;
			_npcTransform.position = new Vector3(_npcTransform.position.x + deltaX, 
				(_npcTransform.position.z + deltaZ) * LevelConstants.Z_Y_RATIO,
				_npcTransform.position.z + deltaZ);
			
			if(Vector2.Distance(new Vector2(0, 0), new Vector2(position.x - _npcTransform.position.x, (position.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO)) < NEAR_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius())
			{
				_isShortRangeAttacking = true;
				_shortRangeAttackTimeLeft = SHORT_RANGE_ATTACK_FREEZING_TIME;
				AttackTarget();
			}
		}
	}
	
	/// <summary>
	/// Local short attack in two phases. First it rushes straight at the target until it is inside
	/// the near radius, then it bites on a timer until the target moves beyond the far radius.
	/// </summary>
	protected virtual void UpdateShortRangeAttack()
	{
		Vector3 position = _attackTarget.GetPosition();	
		if(_isShortRangeAttacking)
		{
			float offsetX = position.x - _npcTransform.position.x;

			if(offsetX > 0)
			{
				if(_npcTransform.localScale.x > 0)
				{
					Vector3 scale = _npcTransform.localScale;
					scale.x = -scale.z;
					_npcTransform.localScale = scale;
				}
			}
			else if(offsetX < 0)
			{
				if(_npcTransform.localScale.x < 0)
				{
					Vector3 scale = _npcTransform.localScale;
					scale.x = scale.z;
					_npcTransform.localScale = scale;
				}
			}
			
			_shortRangeAttackTimeLeft -= Time.deltaTime;
			if(_shortRangeAttackTimeLeft <= 0)
			{
				_shortRangeAttackTimeLeft = SHORT_RANGE_ATTACK_FREEZING_TIME;
				SetPlayerBeAttack(SHORT_RANGE_ATTACK_VALUE);
				if(!_soundList[BITE_SOUND].isPlaying)
				{
					PlaySoundByID(BITE_SOUND);
				}
			}
			// The exit uses the far radius while the entry uses the near radius. This gap stops
			// the NPC from entering and leaving the attack on alternate frames at the boundary.
			if(Vector2.Distance(new Vector2(0, 0), new Vector2(position.x - _npcTransform.position.x, (position.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO)) > FAR_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius())
			{
				_isShortRangeAttacking = false;
				_shortRangeAttackTimeLeft = 0;
				//NPC_10在被短攻击过程中退出攻击时，如果啃还没结束，也要向周围发送空值
				CancelAttackTarget();
				_currentState = RUN;
				_currentStateTimeLeft = STATE_TIME_INTERVAL[RUN];
				// Resetting the CD stops a long attack from starting right after the bite ends.
				_longRangeAttackCDTimeLeft = LONG_RANGE_ATTACK_CD;
			}
		}
		else
		{
			float offsetX = position.x - _npcTransform.position.x;
			float offsetZ = position.z - _npcTransform.position.z;
			Vector2 offsetDirection = new Vector2(offsetX, offsetZ);	
			float deltaX = offsetDirection.normalized.x * RUSH_TO_SHORT_RANGE_ATTACK_SPEED * Time.deltaTime;
			float deltaZ = offsetDirection.normalized.y * RUSH_TO_SHORT_RANGE_ATTACK_SPEED * Time.deltaTime;
			_npcTransform.position = new Vector3(_npcTransform.position.x + deltaX, 
				(_npcTransform.position.z + deltaZ) * LevelConstants.Z_Y_RATIO,
				_npcTransform.position.z + deltaZ);
			
			if(Vector2.Distance(new Vector2(0, 0), new Vector2(position.x - _npcTransform.position.x, (position.z - _npcTransform.position.z) * SHORT_RANGE_ATTACK_RANGE_Z_RATIO)) < NEAR_SHORT_RANGE_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius())
			{
				_isShortRangeAttacking = true;
				_shortRangeAttackTimeLeft = SHORT_RANGE_ATTACK_FREEZING_TIME;
				AttackTarget();
			}
		}
	}
	
	/// <summary>
	/// Computes one movement step. It adds a pull toward the target and pushes away from nearby
	/// active NPCs, caps the force, applies damping and a speed cap, slides along static obstacles,
	/// turns to face the target and clamps z to the level.
	/// </summary>
	protected virtual void UpdateMove()
	{
		Vector3 position = _attackTarget.GetPosition();
		float forceX = 0;
		float forceZ = 0;
		float offsetX = position.x - _npcTransform.position.x;
		float offsetZ = position.z - _npcTransform.position.z;
		float distance = Mathf.Sqrt(offsetX*offsetX + offsetZ*offsetZ);
		// The damping term removes MOVE_DAMPING times the speed each second. The force alone would
		// therefore settle at 1.5 times MAX_NORMAL_MOVE_SPEED, so the speed cap below is what
		// limits the speed.
		float FORCE_BY_P = NPCData.MOVE_DAMPING * 1.5f * MAX_NORMAL_MOVE_SPEED;
		forceX = offsetX/distance * FORCE_BY_P;
		forceZ = offsetZ/distance * FORCE_BY_P;

		List<BaseNPC> npcList = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
		for(int i = 0; i < npcList.Count; i++)
		{
			if(npcList[i] == this)
			{
				continue;
			}
			
			if(!npcList[i].IsActive())
			{
				continue;
			}

			Vector3 opPosition = npcList[i].GetPosition();
			float opOffsetX = opPosition.x - _npcTransform.position.x;
			float opOffsetZ = opPosition.z - _npcTransform.position.z;
			float opDistance = Mathf.Sqrt(opOffsetX * opOffsetX + opOffsetZ * opOffsetZ);
			// lowerBorder is the larger of the two max radii and upperBorder the smaller of the
			// two min radii. Another NPC pushes only when its distance lies between them.
			float lowerBorder = Mathf.Max(MAX_MOVE_INTERACT_RADIUS, npcList[i].GetMaxMoveInteractRadius());
			float upperBorder = Mathf.Min(MIN_MOVE_INTERACT_RADIUS, npcList[i].GetMinMoveInteractRadius());
			if(opDistance <= lowerBorder && opDistance >= upperBorder)
			{
				// The push is the product of both push factors divided by distance to the power
				// MOVE_POWER, so it grows as the NPCs get closer.
				float opFORCE_BY_P = MOVE_K_PUSH_FACTOR * npcList[i].GetMoveKPushFactor() / Mathf.Pow(opDistance, NPCData.MOVE_POWER);
				float forceX_1 = opFORCE_BY_P * opOffsetX / opDistance;
				float forceZ_1 = opFORCE_BY_P * opOffsetZ / opDistance;
				forceX -= forceX_1;
				forceZ -= forceZ_1;
			}
		}		
		Vector2 tempV = new Vector2(forceX, forceZ);
		// Caps the total force at FORCE_BY_P, so crowding can redirect the NPC but cannot drive it
		// faster than the pull alone.
		if(tempV.magnitude > FORCE_BY_P)
		{
			forceX = tempV.normalized.x * FORCE_BY_P;
			forceZ = tempV.normalized.y * FORCE_BY_P;
		}
		float deltaSpeedX = forceX * Time.deltaTime;
		float deltaSpeedZ = forceZ * Time.deltaTime;
		_speedX += deltaSpeedX;
		_speedZ += deltaSpeedZ;
		//阻力，对于速度，装的是阻力系数
		_speedX *= 1f - NPCData.MOVE_DAMPING * Time.deltaTime;
		_speedZ *= 1f - NPCData.MOVE_DAMPING * Time.deltaTime;
		
		float speed = Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
		if(speed > MAX_NORMAL_MOVE_SPEED)
		{
			_speedX = MAX_NORMAL_MOVE_SPEED / speed * _speedX;
			_speedZ = MAX_NORMAL_MOVE_SPEED / speed * _speedZ;
		}

		List<ICollision> staticList = MonoBasicLevel.levelManager.GetAllCollisionObjects();
		for(int i = 0; i < staticList.Count; i++)
		{
			Vector3 staticPosition = staticList[i].GetPosition();
			int staticCollisionRadius = staticList[i].GetCollisionRadius();
			float offsetStaticX = staticPosition.x - _npcTransform.position.x;
			float offsetStaticZ = staticPosition.z - _npcTransform.position.z;
			float staticDistance = Mathf.Sqrt(offsetStaticX * offsetStaticX + offsetStaticZ * offsetStaticZ);
			if(staticDistance <= staticCollisionRadius)
			{
				float staticRadian = Mathf.Atan2(offsetStaticZ, offsetStaticX);
				// The velocity component toward the obstacle center, since cos(PI/2 - a) = sin a.
				// A negative value means the NPC is moving away, so no sliding is needed.
				float SLExpectedDistance = _speedX * Mathf.Cos(staticRadian) +
					_speedZ * Mathf.Cos(Mathf.PI / 2 - staticRadian);
				if(SLExpectedDistance < 0)
				{
					continue;
				}
				// Removes the radial component so the velocity follows the obstacle edge. The
				// result is the projection onto the tangent (-sin a, cos a).
				float vxx = _speedX * Mathf.Cos(Mathf.PI / 2 + staticRadian) * Mathf.Cos(Mathf.PI / 2 + staticRadian);
				float vxy = _speedX * Mathf.Cos(Mathf.PI / 2 + staticRadian) * Mathf.Cos(staticRadian);
				float vzx = _speedZ * Mathf.Cos(staticRadian) * Mathf.Cos(Mathf.PI / 2 + staticRadian);
				float vzy = _speedZ * Mathf.Cos(staticRadian) * Mathf.Cos(staticRadian);
				_speedX = vxx + vzx;
				_speedZ = vxy + vzy;
				Vector3 newPosition = new Vector3(_npcTransform.position.x + _speedX, _npcTransform.position.y + _speedZ * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + _speedZ);
				for(int j = 0; j < staticList.Count; j++)
				{
					Vector3 anotherPosition = staticList[j].GetPosition();
					int anotherRadius = staticList[j].GetCollisionRadius();
					float offsetAnotherStaticX = anotherPosition.x - newPosition.x;
					float offsetAnotherStaticZ = anotherPosition.z - newPosition.z;
					float anotherDistance = Mathf.Sqrt(offsetAnotherStaticX * offsetAnotherStaticX + offsetAnotherStaticZ * offsetAnotherStaticZ);
					// If the slid step would end deep inside any obstacle, closer than its radius
					// minus the critical edge, the NPC stops for this frame.
					if(anotherDistance < anotherRadius - StaticObjectData.STATIC_OBJECT_COLLISION_CRITICAL_EDGE)
					{
						_speedX = 0;
						_speedZ = 0;
						break;
					}
				}
				// Only the first obstacle that contains the NPC is handled in each frame.
				break;
			}
		}
		float deltaX = _speedX * Time.deltaTime * ( 1 - ( 1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
		float deltaZ = _speedZ * Time.deltaTime * ( 1 - ( 1 - SLOW_RATIO) * STRONG_SLOW_RATIO);
		if(offsetX > 0)
		{
			if(_npcTransform.localScale.x > 0)
			{
				Vector3 scale = _npcTransform.localScale;
				scale.x = -scale.z;
				_npcTransform.localScale = scale;
			}
		}
		else if(offsetX < 0)
		{
			if(_npcTransform.localScale.x < 0)
			{
				Vector3 scale = _npcTransform.localScale;
				scale.x = scale.z;
				_npcTransform.localScale = scale;
			}
		}
		// Limits each axis step to the remaining offset, so the NPC never passes the target
		// position.
		if(Mathf.Abs(deltaX) > Mathf.Abs(offsetX))
		{
			deltaX = offsetX;
		}
		if(Mathf.Abs(deltaZ) > Mathf.Abs(offsetZ))
		{
			deltaZ = offsetZ;
		}
		_npcTransform.position = new Vector3(_npcTransform.position.x + deltaX, (_npcTransform.position.z + deltaZ) * LevelConstants.Z_Y_RATIO, _npcTransform.position.z + deltaZ);
		// Keeps z inside the level's lower and upper bounds.
		if(_npcTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ())
		{
			Vector3 clampedPosition = _npcTransform.position;
			clampedPosition.z = MonoBasicLevel.levelManager.GetLevelUpperZ();
			_npcTransform.position = clampedPosition;
		}
		else if(_npcTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ())
		{
			Vector3 clampedPosition = _npcTransform.position;
			clampedPosition.z = MonoBasicLevel.levelManager.GetLevelLowerZ();
			_npcTransform.position = clampedPosition;
		}
	}
	
	public override void BeHitRemote(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		base.BeHitRemote(attackFaceLeft, attackValue, attackerPlayer);
		// When base processing leaves HP empty, the remote copy runs the same death handling as a
		// local hit.
		if(_HP.IsEmpty())
		{
			HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
		}
	}
	
	protected override void HandleHitToDie(bool attackFaceLeft, bool local)
	{
		// A bite in progress is released and cancelled before the base death handling runs.
		if(_isShortRangeAttacking)
		{
			_isShortRangeAttacking = false;
			CancelAttackTarget();
		}
		base.HandleHitToDie(attackFaceLeft, local);
	}
	
	public override void BeHit(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{
		// Hits on an already empty HP are ignored, so death handling runs only once.
		if(_HP.IsEmpty())
		{
			return;
		}
		base.BeHit(attackFaceLeft, attackValue, attackerPlayer);
		// Puts the hit clip back to normal speed after the slower 0.3 used by the knockback
		// overload.
		_npcAnimation[HIT_ANI].speed = 1.0f;
		if(_HP.IsEmpty())
		{
			HandleHitToDie(attackFaceLeft, attackerPlayer.IsLocal());
		}
	}
	
	public override void BeHit(bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer)
	{
		if(_HP.IsEmpty())
		{
			return;
		}
		//对于硬壳类型的攻击，也要考虑击退NPC的距离RETREAT_DISTANCE＊(STRONG_RETREAT_RATIO＊HARD_SKIN_RETREAT_RATIO)
		retreatDistance = (int) (retreatDistance * (STRONG_RETREAT_RATIO * HARD_SKIN_RETREAT_RATIO));
		BeHit(attackFaceLeft, attackValue, attackerPlayer);
		// The call above may have killed the NPC. Death keeps its own state, so the knockback is
		// skipped.
		if(_currentState == DIE)
		{
			return;
		}
		// A hit with knockback cancels any attack and puts the NPC back in RUN.
		_currentState = RUN;
		if(_isShortRangeAttacking)
		{
			_isShortRangeAttacking = false;
			CancelAttackTarget();
		}
		// The CD is refilled only when it has already run out. A remaining countdown is kept as it
		// is, and a long attack cannot follow the hit at once.
		if(_longRangeAttackCDTimeLeft <= 0)
		{
			_longRangeAttackCDTimeLeft = LONG_RANGE_ATTACK_CD;
		}
		// Knockback builds up across hits along retreatRadian.
		_retreatDistanceX += retreatDistance * Mathf.Cos(retreatRadian);
		_retreatDistanceZ += retreatDistance * Mathf.Sin(retreatRadian);
		_npcAnimation[HIT_ANI].speed = 0.3f;
	}
	
	//判断能否给玩家长攻击
	protected virtual bool CanLongRangeAttackPlayer()
	{
		Vector3 position = MonoBasicLevel.levelManager.GetPlayer().GetPosition();
		float offsetX = position.x - _npcTransform.position.x;
		float offsetZ = position.z - _npcTransform.position.z;
		float distance = Mathf.Sqrt(offsetX * offsetX + offsetZ * offsetZ);
		if(distance <= LONG_RANGE_ATTACK_RADIUS)
		{
			if(_longRangeAttackCDTimeLeft > 0)
			{
				_longRangeAttackCDTimeLeft -= Time.deltaTime;
			}
			if(_longRangeAttackCDTimeLeft <= 0)
			{
				return true;
			}
		}
		return false;
	}
	
	protected virtual void UpdateLongRangeAttack()
	{
		Vector3 position = _attackTarget.GetPosition();
		// Full time left marks the first frame. That frame sets the cross-fade flag and re-arms
		// the single arrow.
		if(_currentStateTimeLeft == STATE_TIME_INTERVAL[LONG_RANGE_ATTACK])
		{
			_onLongRangeAttacking = true;
			_arrowShooted = false;
		}
		_currentStateTimeLeft -= Time.deltaTime;
		// The arrow fires once this much time remains. For example, an interval of 2 with a
		// normalized time of 0.6 gives 0.8, so it fires 1.2 seconds into the attack.
		float tempTime = STATE_TIME_INTERVAL[LONG_RANGE_ATTACK] * (1 - LONG_RANGE_SET_ARROW_NORMALIZED_TIME);
		if(_currentStateTimeLeft < tempTime)
		{
			if(!_arrowShooted)
			{
				_arrowShooted = true;
				// The arrow goes left when the NPC faces left (localScale.x > 0) and right
				// otherwise. The spawn position is truncated to int.
				if(_npcTransform.localScale.x > 0)
				{
					MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateArrow((int)_npcTransform.position.x, (int)_npcTransform.position.z, -LONG_RANGE_DYNAMIC_OBJECT_SPEED, LONG_RANGE_ATTACK_VALUE * ATTACK_RATIO, RETREAT_DISTANCE, _runtimeID);
				}
				else
				{
					MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateArrow((int)_npcTransform.position.x, (int)_npcTransform.position.z, LONG_RANGE_DYNAMIC_OBJECT_SPEED, LONG_RANGE_ATTACK_VALUE * ATTACK_RATIO, RETREAT_DISTANCE, _runtimeID);
				}
			}
		}
		if(_currentStateTimeLeft <= 0)
		{
			_currentState = RUN;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[RUN];
			_longRangeAttackCDTimeLeft = LONG_RANGE_ATTACK_CD;
			// Raises the flag that makes RUN play the after-attack overlay. The refilled CD spaces
			// out the next shot.
			_onLeaveLongRangeAttacking = true;
		}
	}
	
	protected override void CycleResetInfos()
	{
		base.CycleResetInfos();
		// Both flags are triggers that UpdateAnimation reads. Clearing them here along with the
		// base reset keeps them from acting again until they are set again.
		_onLongRangeAttacking = false;
		_onLeaveLongRangeAttacking = false;
	}
	
	public override void CancelAttackRemote()
	{
		// Clears the bite timer and flag before the base cancel, so the next short attack starts
		// again with the rush phase.
		_shortRangeAttackTimeLeft = 0;
		_isShortRangeAttacking = false;
		base.CancelAttackRemote();
	}
	
	public override void CancelAttackTarget()
	{
		// During a long attack nothing is cancelled and no notification is sent.
		if(_currentState == LONG_RANGE_ATTACK)
		{
			return;
		}
		base.CancelAttackTarget();
		if( NeedSending() )
		{
			_npcNetworkView.RPC("NotifyCancelAttack", RPCMode.Others);
		}
	}
	
	public virtual void StartShortRangeAttackRemote()
	{
		// _isShortRangeAttacking is left as it is, so a fresh remote attack starts with the rush
		// phase.
		_currentState = SHORT_RANGE_ATTACK;
		_currentStateTimeLeft = STATE_TIME_INTERVAL[SHORT_RANGE_ATTACK];
	}
	
	public virtual void StartLongRangeAttackRemote()
	{
		_currentState = LONG_RANGE_ATTACK;
		// A full timer makes the first-frame check in UpdateLongRangeAttack fire on the remote
		// copy as well.
		_currentStateTimeLeft = STATE_TIME_INTERVAL[LONG_RANGE_ATTACK];
	}
	
	//NPC10调属性后会发生闪烁回问题：受击后CD时间小于攻击CD时间，这样会导致受击后马上攻击
	public override void SetRetreatRemote(float retreatX, float retreatZ)
	{
		// Unlike the local knockback BeHit, this always refills the CD to its full length.
		_longRangeAttackCDTimeLeft = LONG_RANGE_ATTACK_CD;
		base.SetRetreatRemote(retreatX, retreatZ);
	}
}
