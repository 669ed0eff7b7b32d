/*
 * Base class for an in-level enemy NPC. It clones a view prefab and owns that clone's sounds,
 * flashers, face meshes, buffs, elite status, HP bar and freeze shape, driving them all from Core,
 * which uses Time.deltaTime and runs each frame. Core picks the attack target and calls the state
 * and animation updates that derived types must supply. It then ticks effects, buffs, elites,
 * mirror or teleport timers and the death bubble, and finally re-derives Y from Z. Damage enters
 * through BeHit or BeHitRemote, and HandleHitToDie moves the NPC to DIE, plays death effects,
 * drops goods and scores. In PvP levels the server copy decides targets, slows, freezes and
 * retreats and forwards them by RPC, while non-local copies take them through the Remote methods.
 * Destory must be the last call, as it destroys the cloned objects and clears the sound list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BaseNPC
{
	/// <summary>
	/// Returned by GetRuntimeID and sent in RPCs that refer to this NPC; SetMirror finds its new
	/// copy by the id CreateNPC returns.
	/// </summary>
	protected int 	_runtimeID;
	/// <summary>
	/// False until Core's first call, which only sets it, so the view stays at zero scale for one
	/// frame and Core reveals it from the second call on.
	/// </summary>
	protected bool	_firstUpdate;
 	
	/// <summary>
	/// X scale of the prefab clone, used to restore the view's size after it has been zeroed.
	/// </summary>
	protected float 	_originLocalScale;
	protected GameObject 		_npcView;
	protected Animation 		_npcAnimation;
	protected Transform	  	 		_npcTransform;
	
	protected int _typeID;
	
	protected Flasher _hitFlasher;
	protected Flasher _dieFlasher;
	protected Flasher _eliteFlasher;
	
	/// <summary>
	/// Indices into _soundList; they match the order the constructor adds the sources: die 0, born
	/// 1, bite 2.
	/// </summary>
	[NonSerialized] protected static int BORN_SOUND = 1;
	[NonSerialized] protected static int BITE_SOUND = 2;
	[NonSerialized] protected static int DIE_SOUND = 0;
	protected List<AudioSource> _soundList;
	
	/// <summary>
	/// Current hit points; an empty value is treated as death throughout, e.g. in BeHit, the elite
	/// update and DropGood.
	/// </summary>
	protected XPer _HP;
	/// <summary>
	/// Set by BeHit for the current frame and cleared by CycleResetInfos at the end of Core.
	/// </summary>
	protected bool _onHit;
	
	
	
	//For npc's collision with player
	protected int CREATE_COLLISION_RADIUS;
	
	//param
	protected float HP_MAX_VALUE;
	
	protected int SHOOTING_COLLISION_RADIUS;
	
	
	protected float NORMAL_MOVE_ANIMATION_SPEED;
	public float MAX_NORMAL_MOVE_SPEED;
	
	//for iteracting with other
	protected float MAX_MOVE_INTERACT_RADIUS;
	protected float MIN_MOVE_INTERACT_RADIUS;
	protected float MOVE_K_PUSH_FACTOR;

	 
	protected int KILL_NPC_EXP;
	
	
	/// <summary>
	/// Damage multiplier applied in BeHit on the local copy; 1 leaves damage unchanged.
	/// </summary>
	public float NAGTIVE_EFFECT_RATIO;
	public float HARD_SKIN_RETREAT_RATIO;
	public float ATTACK_RATIO;
	public int RETREAT_DISTANCE;
	public float HP_RATIO;
	public float EXP_RATIO;
	public float SLOW_RATIO;
	public float STRONG_RETREAT_RATIO;
	public float STRONG_SLOW_RATIO;
	
	
	/// <summary>
	/// Full width of the elite HP bar in mesh units; UpdateEffect moves the inner bar's edge across
	/// a span of this length centred on 0.
	/// </summary>
	[NonSerialized] private static float HP_BAR_LENGTH = 182.7f;
	
	protected EliteManager _eliteMgr;
	protected List<int> _eliteTypeList;
	
	protected bool _freeze;
	
	//attack stuff
	protected float ATTACK_RANGE_Z_RATIO;
	protected float RUSH_ATTACK_RADIUS;
	
	protected float _attackTimeLeft;
	
	protected bool _isAttacking;
	protected float ATTACK_FREEZING_TIME;
	protected float NEAR_ATTACK_RADIUS;
	protected float FAR_ATTACK_RADIUS;
	protected float RUSH_TO_ATTACK_SPEED;
	protected float ATTACK_VALUE;
	protected float PLAYER_SPEED_RATIO_UNDER_ATTACK;
	
	/// <summary>
	/// Candidates are compared against the current target's distance times this ratio, and a switch
	/// also needs the candidate under half of that value; see UpdateAttackTarget.
	/// </summary>
	[NonSerialized] private static float SWITCH_ATTACK_TARGET_DISTANCE_RATIO = 0.5f;
	
	/********************BORN DIE STUFF**********************/
	[NonSerialized] protected const int BORN = 0;
	[NonSerialized] protected const int RUN = 1;
	[NonSerialized] protected const int ATTACK = 2;
	[NonSerialized] protected const int DIE = 3;
	/// <summary>
	/// Seconds spent in each state, indexed by the BORN, RUN, ATTACK and DIE constants above; RUN
	/// and ATTACK have no fixed length, while DIE lasts 3.4 seconds, which the bubble and
	/// die-retreat timings count down from.
	/// </summary>
	protected float[] STATE_TIME_INTERVAL = {0.6f, 0, 0, 3.4f};
	
	protected int	  _currentState;
	/// <summary>
	/// Seconds left in _currentState; IsToBeDestory treats DIE with this at or below zero as
	/// finished.
	/// </summary>
	protected float _currentStateTimeLeft;
	
	/**************************HIT STUFF*****************************/
	
	//retreat
	protected float _retreatDistanceX;
	/// <summary>
	/// Pending retreat offset in X and Z; UpdateRetreat applies it once, shortened before a
	/// container, then resets both to zero.
	/// </summary>
	protected float _retreatDistanceZ;
	/// <summary>
	/// _speedX is the die-slide velocity set by ActDieRetreat; GetSpeedValue reports the length of
	/// the _speedX/_speedZ pair.
	/// </summary>
	protected float _speedX;
	protected float _speedZ;
	
	//if NPC attack player 
	protected INPCAttackable _attackTarget;
	
	/// <summary>
	/// Shadow particle following the view; ActDieBlood hands it back for recycling and clears the
	/// reference.
	/// </summary>
	private ShadowParticle _shadow;	
	
	protected CharacterFaceManager _faceMgr;
	
	/// <summary>
	/// Goods ids to drop; null means nothing drops. While the NPC is alive, DropGood consumes items
	/// from the front.
	/// </summary>
	protected List<int> _dropList;
	
	private BuffManager _buffManager;
	
	/// <summary>
	/// Slow particle created on the first slow and reused afterwards by toggling its emitter.
	/// </summary>
	private GameObject _slowParticle;
	private ParticleEmitter _slowParticleEmitter;
	
	/*****************HpBar Stuff ***************/
	protected GameObject _HPBar;
	private Mesh 		  _HPBarInner;
	/// <summary>
	/// UV X values at the empty and full ends of the inner bar, read from the mesh when the bar is
	/// created.
	/// </summary>
	private float _HPBarInnerUVXMAX;
	private float _HPBarInnerUVXMIN;
	/// <summary>
	/// Final bubble scale; the bubble appears when 2.5 seconds of DIE remain and reaches full
	/// height by 2 seconds left.
	/// </summary>
	[NonSerialized] private static float BUBBLE_SCALE = 0.7f;
	[NonSerialized] private static float BUBBLE_SHOW_UP_TIME = 2.5f;
	[NonSerialized] private static float BUBBLE_ZOOM_UP_TIME = 2;
	
	/*PVP**/
	protected MonoNPCNetworkSync _npcSync;
	protected NetworkView 		_npcNetworkView;
	/// <summary>
	/// True on the copy that applies damage, retreat, weapon unfreeze and mirror timing; other
	/// copies follow through the Remote methods and the teleport timer.
	/// </summary>
	protected bool _isLocal;
	
	protected bool _forceWrap;
	
	
	
	/// <summary>
	/// Seconds until a remote teleport completes; -1 means no teleport is pending.
	/// </summary>
	private float _inTeleportTime;
	private Vector3 _teleportTargetPosition;
	
	private Transform _bubbleFace;
	private Flasher _bubbleFlasher;
	protected Transform _freezeShape;
	/// <summary>
	/// While true, UpdateState is skipped and the view is hidden by a zero Y scale, with
	/// _freezeShape shown in its place.
	/// </summary>
	protected bool _isFreezingByWeapon;
	protected float _freezingByWeaponTimeLeft;
	
	/// <summary>
	/// During the last FREEZE_SHAKE_TIME seconds of a weapon freeze, the ice shape is moved up to
	/// half of FREEZE_SHAKE_RANGE either side of the NPC in X.
	/// </summary>
	[NonSerialized] protected static float FREEZE_SHAKE_TIME = 1f;
	[NonSerialized] protected static float FREEZE_SHAKE_RANGE = 10f;
	
	/// <summary>
	/// While positive and the target is a live Thrower_1, UpdateAttackTarget counts this down and
	/// keeps that target instead of searching.
	/// </summary>
	protected float _attackFreezeTimeLeft;
	
	
	protected bool _notDieDramatically; 
	
	/// <summary>
	/// Set by SetToBeDestroyed to end the NPC early, without waiting for the DIE timer.
	/// </summary>
	protected bool _toBeDestroyed;
	
	
	/// <summary>
	/// While true, BeHit reflects part of the local damage back to the attacking player.
	/// </summary>
	protected bool _isUnderStab;
	
	
	protected bool _isMirror;
	/// <summary>
	/// Seconds a mirror copy has left; 0 means no lifetime is running.
	/// </summary>
	protected float _mirrorTime;
	
	/// <summary>
	/// Builds a hidden NPC at (bornX, bornZ * Z_Y_RATIO, bornZ) from a clone of npcView, with its
	/// flashers, sounds, shadow, face set and a first attack target. The clone's scale is zeroed
	/// here, InitElite zeroes it again after elite setup, and Core makes it visible; InitAnimation
	/// is left to the derived type. Throws when typeID is outside 1..NPC_TYPE_NUM.
	/// </summary>
	public BaseNPC( GameObject npcView, 
					int typeID,
					int bornX, 
					int bornZ,
					int runtimeID,
					List<int> eliteTypeList,
					List<int> dropList,
					bool isLocal,
					bool isMirror)
	{
		_runtimeID = runtimeID;
	
		_firstUpdate = false;
		
		_isLocal = isLocal;
		
		_isMirror = isMirror;
		_mirrorTime = 0;
		
		
		//duplicate a new npc
		_npcView = (GameObject)GameObject.Instantiate( npcView );
		_npcAnimation = _npcView.animation;
		_npcTransform = _npcView.transform;
		_originLocalScale = _npcView.transform.localScale.x;
		_npcTransform.localScale = Vector3.zero;
		// Z is the depth axis and Y is derived from it; each move in this class rebuilds Y as Z
		// times Z_Y_RATIO.
		_npcTransform.position = new Vector3(bornX, bornZ*LevelConstants.Z_Y_RATIO, 
											 bornZ);
		
			
		_dropList = dropList;

		//effect ratio
		NAGTIVE_EFFECT_RATIO = 1;
		HARD_SKIN_RETREAT_RATIO = 1; //for some npcs which is resistent to retreat
		ATTACK_RATIO = 1;
		HP_RATIO = 1;
		SLOW_RATIO = 1;
		RETREAT_DISTANCE = 0;
		
		STRONG_RETREAT_RATIO = 1; //for the  strong elite
		STRONG_SLOW_RATIO = 1;
		EXP_RATIO = 1;
		
		//set type id and flash stuff
		if (typeID > NPCData.NPC_TYPE_NUM || typeID <= 0)
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		

		_typeID = typeID;
		// All three flashers drive the first Renderer found under the view; the hit flash changes
		// emission, while the die and elite flashes change the main color.
		_hitFlasher = new Flasher( _npcView.GetComponentInChildren(typeof(Renderer)) as Renderer, 
			NPCData.HIT_FLASH_COLOR, 
			NPCData.HIT_FLASH_UP_TIME,
			NPCData.HIT_FLASH_HOLD_TIME,
			NPCData.HIT_FLASH_DOWN_TIME,
			Flasher.EMISSION);

		_dieFlasher = new Flasher( _npcView.GetComponentInChildren(typeof(Renderer)) as Renderer, 
			NPCData.DIE_FLASH_COLOR,
			NPCData.DIE_FLASH_UP_TIME,
			NPCData.DIE_FLASH_HOLD_TIME,
			NPCData.DIE_FLASH_DOWN_TIME,
			Flasher.MAINCOLOR);

		_eliteFlasher = new Flasher( _npcView.GetComponentInChildren(typeof(Renderer)) as Renderer, 
			NPCData.ELITE_FLASH_COLOR,
			NPCData.ELITE_FLASH_UP_TIME,
			NPCData.ELITE_FLASH_HOLD_TIME,
			NPCData.ELITE_FLASH_DOWN_TIME,
			Flasher.MAINCOLOR);
	
		//set the parameter to give it some level effect
		
		_eliteTypeList = eliteTypeList;
		
		// PvP levels raise the attack and HP multipliers; e.g. with an add-on ratio of 0.5,
		// ATTACK_RATIO goes from 1 to 1.5, and a mirror then multiplies it by MIRROR_ATTACK_RATIO
		// as well.
		if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
			ATTACK_RATIO = ATTACK_RATIO * (1+PvPGeneralLogic.NPC_ATK_ADD_ON_RATIO);
			HP_RATIO = HP_RATIO * (1+PvPGeneralLogic.NPC_HP_ADD_ON_RATIO);
		}
		
		if (_isMirror == true)
			ATTACK_RATIO = ATTACK_RATIO * NPCData.MIRROR_ATTACK_RATIO;
		
		// HP starts at HP_MAX_VALUE scaled by HP_RATIO; InitElite rebuilds it with the same
		// formula.
		_HP = new XPer( HP_MAX_VALUE * HP_RATIO );
		_onHit = false;
		
		//sound for npc, index para see CONSTANT
		_soundList = new List<AudioSource>();
		// Each sound gets its own instantiated object; the Add order here defines the DIE_SOUND,
		// BORN_SOUND and BITE_SOUND indices.
		AudioSource dieSound = (AudioSource)((GameObject)GameObject.Instantiate(Resources.Load(AudioData.NPC_DIE_SOUND_RESOURCE_PATH))).GetComponent(typeof(AudioSource));
		dieSound.loop = false;
		_soundList.Add(dieSound);
		AudioSource bornSound = (AudioSource)((GameObject)GameObject.Instantiate(Resources.Load(AudioData.NPC_BORN_SOUND_RESOURCE_PATH))).GetComponent(typeof(AudioSource));
		bornSound.loop = false;
		_soundList.Add(bornSound);
		AudioSource biteSound = (AudioSource)((GameObject)GameObject.Instantiate(Resources.Load(AudioData.NPC_BITE_SOUND_RESOURCE_PATH))).GetComponent(typeof(AudioSource));
		biteSound.loop = false;
		_soundList.Add(biteSound);
					
		
		//basic freeze
		_freeze = false;
		
		
		//attack target stuff
		InitAttackTarget();

		//shadow
		_shadow = MonoBasicLevel.levelManager.GetParticleManager().ActShadow( _npcTransform );
		
		//face
		Mesh srcFace = ((_npcView.transform.FindChild("NPC_Skin").renderer as SkinnedMeshRenderer)).sharedMesh;
		// The skinned face mesh is copied and assigned back, so face changes made through
		// CharacterFaceManager touch this NPC's copy and not the shared asset.
		Mesh dupFace = (Mesh) GameObject.Instantiate(srcFace);
		(_npcView.transform.FindChild("NPC_Skin").renderer as SkinnedMeshRenderer).sharedMesh = dupFace;
		
		BaseCharacterFace[] dupFaceArray = new BaseCharacterFace[]{	new NPCNormalFace( _typeID ),
														new NPCFlapFace( _typeID ),
														new NPCHitFace( _typeID ),
														new NPCDieFace( _typeID )		
																	};
		_faceMgr = new CharacterFaceManager( dupFaceArray, CharacterFaceData.NPC_NORMAL_FACE_ID, dupFace );
														
		_buffManager = new BuffManager();
		
		_inTeleportTime = -1;
		
		_isFreezingByWeapon = false;
		_freezingByWeaponTimeLeft = 0;
		_attackFreezeTimeLeft = 0;
		
		_notDieDramatically = false;
		
		_toBeDestroyed = false;
		
		_isUnderStab = false;
			
		
	}
	
	//for pvp recycle
	public virtual void SetupNetworkSync( NetworkViewID allocatedViewID )
	{
		// Only allowed in PvP levels. Attaches a NetworkView with the given view id and a
		// MonoNPCNetworkSync bound to this NPC, and makes the view observe that component.
		if (!MonoBasicLevel.levelManager.IsPvPLevel())
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
			
		_npcNetworkView = (_npcView.AddComponent(typeof(NetworkView)) as NetworkView);
		_npcNetworkView.viewID = allocatedViewID;
		_npcSync = (_npcView.AddComponent(typeof(MonoNPCNetworkSync)) as MonoNPCNetworkSync);
		_npcSync.SetNPC( this );
		_npcNetworkView.observed = _npcSync;
	}
	
	//after fade
	public virtual void InitElite()
	{
		//init npc size 
		_npcTransform.localScale = Vector3.one * _originLocalScale;
		
		// Restores full scale and shows the normal face. For an elite it then starts the
		// EliteManager, rebuilds HP and adds an HP bar parented to the view, placed by type and,
		// for NPC_01, by the sign of localScale.x. Both branches end with the scale zeroed, so
		// Core reveals the NPC on a later frame.
		_faceMgr.PlayFace( CharacterFaceData.NPC_NORMAL_FACE_ID );
		
		// Without an elite list the NPC stays ordinary: no elite manager and no HP bar, so
		// UpdateEffect skips the bar.
		if (_eliteTypeList == null )
			_npcTransform.localScale = Vector3.zero;
		else
		{	
			//elite manager stuff
			_eliteMgr = new EliteManager( _eliteTypeList, this, _isMirror);
			_eliteMgr.Start();
			 
			_HP = new XPer( HP_MAX_VALUE * HP_RATIO );
			_eliteFlasher.ActFlash(NPCData.ELITE_FLASH_TIMES);
			
			//elite status hp bar same as NPC
			_HPBar = GameObject.Instantiate( Resources.Load(InLevelUIData.IN_LEVEL_ELITE_NPC_HP_BAR_RESOURCE_PATH) ) as GameObject;
			_HPBarInner = (_HPBar.transform.FindChild("EliteHPBarInner").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
			// The inner bar's first two UV X values are taken as the empty and full ends of its
			// texture range.
			_HPBarInnerUVXMIN = _HPBarInner.uv[0].x;
			_HPBarInnerUVXMAX = _HPBarInner.uv[1].x;
			_HPBar.transform.parent = _npcTransform;
			if (_typeID == NPCData.NPC_01_TYPE)
			if (_npcTransform.localScale.x < 0)
				_HPBar.transform.position = _npcTransform.position + NPCData.ELITE_ICON_RECT_POSTION[_typeID] + new Vector3(-30, -35, 0);
			else
				_HPBar.transform.position = _npcTransform.position + NPCData.ELITE_ICON_RECT_POSTION[_typeID] + new Vector3(30, -35, 0);
			else
				_HPBar.transform.position = _npcTransform.position + NPCData.ELITE_ICON_RECT_POSTION[_typeID] + new Vector3(0, -35, 0);
		
			_npcTransform.localScale = Vector3.zero;
			
		}
		
	}
	
	
	/// <summary>
	/// Must be overridden, or calling it throws; Core also calls it after a pause ends to restart
	/// animations.
	/// </summary>
	public virtual void InitAnimation()
	{
		//localscale = 0 , move animation not inited too
		//init me in the specific npc
		throw new Exception( MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION );
	}
	
	//Main while loop
	public virtual void Core()
	{		
		// On later calls a zero scale is restored to full, except while weapon-frozen, where the
		// view is hidden on purpose.
		if (_firstUpdate == false)
		{
			_firstUpdate = true;
		}
		else if (_npcTransform.localScale == Vector3.zero && !_isFreezingByWeapon) 
		{
			_npcTransform.localScale = Vector3.one * _originLocalScale;
		}
		
		if (MonoBasicLevel.levelManager.IsPause())
		{
			// The default clip's speed doubles as the paused flag, so pausing sets every state's
			// speed to 0 and pauses playing sounds only once; resuming below restores speed 1.
			if (_npcAnimation[_npcAnimation.clip.name].speed != 0)
			{
				foreach (AnimationState state in _npcAnimation)
				{
					state.speed = 0;
				}
				for (int i = 0; i < _soundList.Count; i ++)
				{
					if (_soundList[i].isPlaying == true)
						_soundList[i].Pause();
				}
			}
		}
		else
		{
			if (_npcAnimation[_npcAnimation.clip.name].speed == 0)
			{
				foreach(AnimationState state in _npcAnimation)
				{
					state.speed = 1f;
				}
				InitAnimation();
				for (int i = 0; i < _soundList.Count; i ++)
				{
					// Sounds paused mid-play keep a non-zero playback time, so those are played
					// again on resume.
					if (_soundList[i].time != 0)
						PlaySoundByID(i); 
				}
			}
			
			// In PvP only the server picks targets; outside PvP the single player's side always
			// does.
			if ((MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer) ||
			     !MonoBasicLevel.levelManager.IsPvPLevel())
				UpdateAttackTarget();
			//Freeze the whole update when the npc is elited
			if (_freeze == false && !_isFreezingByWeapon)
				UpdateState();
			
			// A weapon-frozen NPC skips UpdateState, but the local copy still applies pending
			// retreat, so hits can push the ice block.
			if (_isFreezingByWeapon)
			{
				if (_isLocal == true)
					UpdateRetreat();
				UpdateWeaponFreeze();
			}
			
			
			UpdateAnimation();
			//game face update
			_faceMgr.Core();
		
			_buffManager.Core();
			
			UpdateEffect();
			// Elite abilities stop running once HP is empty.
			if (_eliteMgr != null && !_HP.IsEmpty())
				_eliteMgr.Core();
				
			// Local copies count down mirror life; remote copies instead finish teleports started
			// by DoTeleportRemote.
			if (_isLocal == true)
			{	
				UpdateMirror();
			}
			else
			{
				UpdateTeleportRemote();
			}
				
			if (_bubbleFace != null)
			{
				UpdateDieBubble();
			}
			
			// Runs last, so any movement above ends with Y = Z * Z_Y_RATIO and _onHit cleared for
			// the next frame.
			CycleResetInfos();
		}
	}
	
	//the nearest player
	protected virtual void UpdateAttackTarget()
	{
		// Re-targets the NPC. When all relevant players are dead it only repairs a missing or
		// unavailable Thrower_1 target by aiming at the nearest player. Otherwise, unless dead,
		// held by an attack freeze or attacking an available target, it greedily searches
		// available Thrower_1 objects and living players for a clearly closer one, and sends an
		// RPC when the choice changed.
		if ((MonoBasicLevel.levelManager.IsPvPLevel() && 
				 MonoBasicLevel.levelManager.GetRemotePlayer().IsDied() && 
				 MonoBasicLevel.levelManager.GetPlayer().IsDied()) ||
			 (!MonoBasicLevel.levelManager.IsPvPLevel() &&
				 MonoBasicLevel.levelManager.GetPlayer().IsDied()))
		{
			if (_attackTarget == null ||
				( (_attackTarget is Thrower_1) && !_attackTarget.IsAvaiable() ))
					TargetNearestPlayer();
		}
		else
		{
			if (_HP.IsEmpty()) 
				return ;
			
			
			//For adding freeze time when in freeze
			if (_attackFreezeTimeLeft > 0 && 
				 _attackTarget is Thrower_1 && !((Thrower_1)_attackTarget).IsToBeDestory())
			{
				// A Thrower_1 target set through SetAttackThrower1 is held for
				// Throw_A_Data.FREEZE_TIME before a new search may replace it.
				_attackFreezeTimeLeft -= Time.deltaTime;
			}
			else
			{
				INPCAttackable newTarget = _attackTarget;
				//If current attack target is untouchable then find another
				if (_currentState == ATTACK)
				{
					// While attacking, an available target is kept; an unavailable one ends the
					// attack, and in PvP the cancel is sent to the other peers.
					if (_attackTarget.IsAvaiable() == false)
					{
						ForceCancelAttack();
						newTarget = null;
						if (MonoBasicLevel.levelManager.IsPvPLevel())
							_npcNetworkView.RPC("NotifyCancelAttack", RPCMode.Others);
					}
					else
					{
						return ;
					}
				}
				
				if (_attackTarget is Thrower_1 && ((Thrower_1)_attackTarget).IsToBeDestory())
				{
					newTarget = null;
				}
				//Greedy in finding another target
				float distance = 9999999;
				// Worked example: a current target 100 units away gives distance 50, so a
				// candidate has to be under 25, a quarter of the current distance; each accepted
				// candidate lowers the bar to half its own weighted distance. With no current
				// target, any candidate under 4999999.5 is taken.
				if (newTarget != null)
					distance = Vector3.Distance(newTarget.GetPosition(), _npcTransform.position) * SWITCH_ATTACK_TARGET_DISTANCE_RATIO;
					
				List<INPCAttackable> walkableTarget = MonoBasicLevel.levelManager.GetDynamicObjectManager().GetAllThrower_1s();
				int i = 0;
				// Removes unavailable entries in place; i only advances when the entry stays.
				while (i < walkableTarget.Count)
				{
					if (walkableTarget[i].IsAvaiable() == false)
						walkableTarget.RemoveAt(i);
					else
						i ++;
				}
				if (MonoBasicLevel.levelManager.GetPlayer().IsDied() == false)
					walkableTarget.Add( MonoBasicLevel.levelManager.GetPlayer() );
				if (MonoBasicLevel.levelManager.IsPvPLevel())
					if (MonoBasicLevel.levelManager.GetRemotePlayer().IsDied() == false )
						walkableTarget.Add	( MonoBasicLevel.levelManager.GetRemotePlayer() );
					
				// IMT ratios weight players against the current player target: a candidate with
				// IMT_RATIO 0.2 against a base of 0 has its distance multiplied by 0.8, so it
				// counts as closer.
				float baseIMT = 0;
				if (newTarget is BasicPlayer)
					baseIMT = (newTarget as BasicPlayer).IMT_RATIO;
					
				for (i = 0; i < walkableTarget.Count; i ++)
				{
					if (newTarget == walkableTarget[i])
						continue;	
					
					float newNodePlayerDistance = Vector3.Distance ( walkableTarget[i].GetPosition() , _npcTransform.position);
					
					//imt
					BasicPlayer player = walkableTarget[i] as BasicPlayer;
					if (player != null)
						newNodePlayerDistance *= 1 - (player.IMT_RATIO - baseIMT);
						
					if (newNodePlayerDistance < distance / 2)
					{
						_attackTarget = walkableTarget[i];
						distance = newNodePlayerDistance;
					}	
				}	
				// Thrower_1 targets and player targets are announced with different RPC names.
				if (_attackTarget != newTarget)
				{
					if (_npcNetworkView != null)
					{
						if (_attackTarget is Thrower_1 )
							_npcNetworkView.RPC( "DynamicObjectSetAttackThrower1", RPCMode.Others, _attackTarget.GetRuntimeID() );
						else
							_npcNetworkView.RPC( "NotifySetAttackTarget", RPCMode.Others, _attackTarget.GetRuntimeID());
							
					}
				}
			}
		}
	}
	
	/************************BUFF MANAGE **********************/
	public virtual void AddSlowBuff( float slowValue, float slowTimeRatio )
	{
		// In PvP the server applies the slow and forwards it with the SkillSlow RPC, while a
		// client ignores direct calls. Outside PvP the slow applies at once.
		if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
			if (Network.isServer)
				_npcNetworkView.RPC("SkillSlow", RPCMode.Others, slowValue, slowTimeRatio);
			else
				return ;
		}	
	
		DoAddSlowBuff(slowValue, slowTimeRatio);
	}
	
	/// <summary>
	/// Adds an NPCSlowBuff to the buff manager. The particle is instantiated on first use, parented
	/// to the view and placed 5 units further in Z; later slows only switch its emitter back on,
	/// and UpdateEffect turns it off when SLOW_RATIO is back at 1.
	/// </summary>
	public virtual void DoAddSlowBuff( float slowValue, float slowTimeRatio )
	{
		_buffManager.AddBuff( new NPCSlowBuff( this, slowValue, slowTimeRatio ) );
	
		//npc colorful
		if (_slowParticle == null)
		{
			_slowParticle = (GameObject) GameObject.Instantiate( Resources.Load( "Effect/PureParticle/SlowNPCParticle" ) as GameObject );
			_slowParticleEmitter = _slowParticle.particleEmitter;
			
			_slowParticle.transform.position = _npcTransform.position;
			Vector3 slowPosition = _slowParticle.transform.position;
			slowPosition.z = slowPosition.z + 5; //hard coding , make the effect above shadow
			_slowParticle.transform.position = slowPosition;
	
			_slowParticle.renderer.materials[0].renderQueue  = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
			
			_slowParticle.transform.parent = _npcTransform;
		}
		else
		{
			_slowParticleEmitter.emit = true;
		}	
	}
	
	/// <summary>
	/// Ends each unpaused Core pass by clearing the hit flag and snapping Y to Z * Z_Y_RATIO, which
	/// code that changes only X or Z relies on.
	/// </summary>
	protected virtual void CycleResetInfos()
	{
		_onHit = false;
		Vector3 npcPosition = _npcTransform.position;
		npcPosition.y = npcPosition.z * LevelConstants.Z_Y_RATIO;
		_npcTransform.position = npcPosition;
	}
	
	/// <summary>
	/// Must be overridden; Core calls it every unpaused frame, so the base version would throw.
	/// </summary>
	protected virtual void UpdateAnimation()
	{
		//model will call me?
		throw new Exception( MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION );
	}
	
	/// <summary>
	/// Must be overridden; Core calls it each unpaused frame unless the NPC is frozen or
	/// weapon-frozen.
	/// </summary>
	protected virtual void UpdateState()
	{
		//model will call me?
		throw new Exception( MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION );
	}

	public virtual int GetTypeID()
	{
		return _typeID;
	}
	
	
	/// <summary>
	/// Ticks the three flashers, stops slow particles once SLOW_RATIO is 1, and for a living elite
	/// redraws the inner HP bar.
	/// </summary>
	protected virtual void UpdateEffect()
	{

		_eliteFlasher.Core();
		_hitFlasher.Core();
		_dieFlasher.Core();	
		
		if (_slowParticleEmitter != null && SLOW_RATIO == 1)
			_slowParticleEmitter.emit = false;

		//hp bar
		if (_eliteMgr != null && !_HP.IsEmpty())
		{
			Vector3[] verTmp = _HPBarInner.vertices;
			// Moves the bar's right-edge vertices to x = -ratio * 182.7 + 91.35, so full HP gives
			// -91.35, half gives 0 and empty gives 91.35. Which second vertex moves depends on
			// GlobalVars.UV_MOD.
			verTmp[1].x = -GetTotalHPRatio() * HP_BAR_LENGTH + HP_BAR_LENGTH/2;
			if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
				verTmp[3].x = -GetTotalHPRatio() * HP_BAR_LENGTH + HP_BAR_LENGTH/2;
			else
				verTmp[2].x = -GetTotalHPRatio() * HP_BAR_LENGTH + HP_BAR_LENGTH/2;
			_HPBarInner.vertices = verTmp;
			
			Vector2[] uvTmp = _HPBarInner.uv;
			// The UVs follow the same ratio; e.g. at half HP the edge samples the midpoint between
			// the stored min and max U.
			uvTmp[1].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetTotalHPRatio();
			if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
				uvTmp[3].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetTotalHPRatio();
			else
				uvTmp[2].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetTotalHPRatio();
			_HPBarInner.uv = uvTmp;
			
			
			
			// The bar is a child of the view, so a negative view X scale mirrors it and setting
			// the bar to -1 cancels that. Nothing changes while the view's Y scale is 0.
			if (_npcTransform.localScale.x < 0 )
			{
				if ( _npcTransform.localScale.y != 0)
				{
					Vector3 barScale = _HPBar.transform.localScale;
					barScale.x = -1;
					_HPBar.transform.localScale = barScale;
				}
			}
			else if (_npcTransform.localScale.y != 0)
			{
				Vector3 barScale = _HPBar.transform.localScale;
				barScale.x = +1;
				_HPBar.transform.localScale = barScale;
			}
		}
	}
	
	/// <summary>
	/// Counts down a pending teleport; when it passes zero the NPC is unfrozen, moved to the stored
	/// target, and the timer returns to -1.
	/// </summary>
	private void UpdateTeleportRemote()
	{
		if (_inTeleportTime > 0)
		{
			_inTeleportTime -= Time.deltaTime;
			if (_inTeleportTime < 0)
			{
				UnSetFreeze();
				SetPosition(_teleportTargetPosition);
				_inTeleportTime = -1;
			}	
		}
	}
	
	
	//attack value is on each move not total
	public virtual void BeHitRemote( bool attackFaceLeft, float finalAttackValue, BasicPlayer attackerPlayer )
	{
		// Remote damage only lowers HP: no flash, blood, stab reflection or network message.
		// Ignored when already dead or for zero damage.
		if ( _HP.IsEmpty() || finalAttackValue == 0)
			return ;
			
		_HP.DecreaseValueSafe( finalAttackValue );
	}
	
	
	//Keep overload for all kind of situation
	public virtual void BeHit(bool attackFaceLeft, float attackValue, BasicPlayer attackerPlayer)
	{		
		// Damage against an elite is first scaled by the attacker's EHT_ATTACK_RATIO. Only the
		// local copy lowers HP, reflects stab damage, shows damage text and sends NotifyBeHit;
		// every copy plays the hit flash and blood. Nothing happens if HP is already empty or the
		// value is zero.
		if (_eliteMgr != null)
			attackValue *= attackerPlayer.EHT_ATTACK_RATIO;
		
		if ( _HP.IsEmpty() || attackValue == 0)
			return ;
		
		_onHit = true;
	
		float realKnockValue;
		if (_isLocal == true)
		{
			// e.g. 10 damage with NAGTIVE_EFFECT_RATIO 0.8 removes 8 HP, which a mirror further
			// scales by MIRROR_HURT_RATIO.
			realKnockValue= attackValue * NAGTIVE_EFFECT_RATIO;
			if (_isMirror)
				realKnockValue = realKnockValue * NPCData.MIRROR_HURT_RATIO;
			
			_HP.DecreaseValueSafe( realKnockValue );
			
			//Player's stab skill
			if (IsUnderStab() && !attackerPlayer.IsReviving())
				attackerPlayer.BeAttack(realKnockValue * NPCData.STAB_RATIO);
			
			//NGUI popuptext
			if (GlobalVars.SHOW_DAMAGE_TEXT)
				MonoGizmoManager.GetInstance().PopupTextAtWorld(_npcTransform.position, "-" + realKnockValue.ToString("F2"));
			
			if (_npcNetworkView)
				_npcNetworkView.RPC( "NotifyBeHit", RPCMode.Others , attackFaceLeft, realKnockValue, attackerPlayer.GetRuntimeID() );
		}
		
		//hit effect
		_hitFlasher.ActFlash(NPCData.HIT_FLASH_TIMES);
			
		// Blood spawns at a random offset within the per-type X and Y ranges around the NPC
		// position.
		Vector2 bloodShift = new Vector2( UnityEngine.Random.Range(NPCData.HIT_POSITION_LEFT_RIGHT[_typeID].x, NPCData.HIT_POSITION_LEFT_RIGHT[_typeID].y), UnityEngine.Random.Range(NPCData.HIT_POSITION_TOP_BOTTOM[_typeID].x, NPCData.HIT_POSITION_TOP_BOTTOM[_typeID].y));
		
		Vector3 realAttackOffset = new Vector3(_npcTransform.position.x + bloodShift.x,
											_npcTransform.position.y + bloodShift.y,
											_npcTransform.position.z);
		
		MonoBasicLevel.levelManager.GetParticleManager().ActShootBlood(realAttackOffset, attackFaceLeft);
	}
	
	
	//for special type's stab
	public virtual void BeHit(bool attackFaceLeft, float attackValue, int retreatDistance, float retreatRadian, BasicPlayer attackerPlayer)
	{		
		// Must be overridden; DoUntouchable calls this overload on each active NPC near the
		// player.
		throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	/// <summary>
	/// Switches to DIE with its 3.4-second timer, ends any bite and clears elite parts. A mirror
	/// only bursts and is flagged for removal, with no sound, drops or score. Otherwise it plays
	/// the die sound and blood, then either shatters at once when weapon-frozen, granting the
	/// frozen-kill achievement on the local side, or shows the death bubble and slide; it then
	/// drops goods and scores experience.
	/// </summary>
	protected virtual void HandleHitToDie( bool attackFaceLeft , bool local)
	{
		_onHit = false;
		_currentState = DIE;
		_currentStateTimeLeft = STATE_TIME_INTERVAL[DIE];
		
		if (_isAttacking)
		{
			_isAttacking = false;
			CancelAttackTarget();
		}
		
		ClearElite();
		
		if (_isMirror == true)
		{
			MirrorDestroyEffects();
			SetToBeDestroyed();
		}
		else
		{
			PlaySoundByID (DIE_SOUND);
			
			ActDieBlood(attackFaceLeft);
			
			if (_isFreezingByWeapon)
			{ 
				SetToBeDestroyed();
				if (local == true)
					AchivementGeneralLogic.TriggerAchivement(AchivementGeneralLogic.FROZEN_MAN, AchivementGeneralLogicData.KILL_FROZEN_A, false);
			}
			else
			{
				ActDieBubble();
				ActDieRetreat(attackFaceLeft);
			}
			
			DropGood();
			
			MonoBasicLevel.levelManager.GetLevelScorer().KillOneNPC( GetKillNPCExp() , local);	
		}
	}
	
	public virtual Vector3	GetPosition()
	{
		return _npcTransform.position;
	}
	
	/// <summary>
	/// The ice shape follows the NPC, so a frozen NPC moves as one piece.
	/// </summary>
	public virtual void		SetPosition( Vector3 pos )
	{
		_npcTransform.position = pos;
		if (_freezeShape != null)
			_freezeShape.position = pos;
	}
	
	/// <summary>
	/// Destroys the elite manager, sound objects, death bubble, view and ice shape. The sound list
	/// is null afterwards, so no method that plays sounds may run after this.
	/// </summary>
	public virtual void Destory()
	{
		if (_eliteMgr != null)
		{
			_eliteMgr.OnDestroy();
			_eliteMgr = null;
		}
		
		for (int i = 0; i < _soundList.Count; i ++)
		{
			GameObject.Destroy(_soundList[i].gameObject);
			_soundList[i] = null;
		}
		_soundList = null;
		
		if (_bubbleFace)
			GameObject.Destroy(_bubbleFace.gameObject);

		GameObject.Destroy( _npcView );
		
		if (_freezeShape)
			GameObject.Destroy( _freezeShape.gameObject );
	}
	
	//drop some good in die, don't forget _dropList will be set 
	protected virtual void DropGood()
	{
		//dead before activing
		if (_dropList == null)
			return ;
		
		// While alive, each call drops only the first remaining item and removes it from the list.
		// Once HP is empty, a single item drops on the spot, and two or more are scattered at
		// random points within DROP_GOOD_RADIUS in the X-Z plane. An empty list drops nothing.
		if (_HP.IsEmpty() == false)
		{
			if (_dropList.Count >= 1)
			{
				MonoBasicLevel.levelManager.GetStaticObjectManager().CreateSpecificContainerGood(_npcTransform.position, _dropList[0]);
				_dropList.RemoveAt(0);
			}
		}
		else
		{
			if (_dropList.Count == 1)
				MonoBasicLevel.levelManager.GetStaticObjectManager().CreateSpecificContainerGood(_npcTransform.position, _dropList[0]);
			else
			{	
				for (int i = 0; i < _dropList.Count; i++)
				{
					Vector2 dropPosition = UnityEngine.Random.insideUnitCircle * StaticObjectData.DROP_GOOD_RADIUS;
					MonoBasicLevel.levelManager.GetStaticObjectManager().CreateSpecificContainerGood(new Vector3(_npcTransform.position.x + dropPosition.x,
																													_npcTransform.position.y ,
                                                                                                                    _npcTransform.position.z + dropPosition.y),
																	_dropList[i]);
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Applies ATTACK_VALUE scaled by ATTACK_RATIO to the target, with a push in the NPC-to-target
	/// direction when RETREAT_DISTANCE is non-zero. The untouch chance is then rolled: in PvP only
	/// on the server and for both players, outside PvP for the local player.
	/// </summary>
	protected virtual void SetPlayerBeAttack( float attackValue)
	{
		if (RETREAT_DISTANCE == 0)
			_attackTarget.BeAttack(attackValue * ATTACK_RATIO);
		else
		{
			// Angle in radians in the X-Z plane, pointing from the NPC towards the target.
			float retreatDirection = Mathf.Atan2(_attackTarget.GetPosition().z - _npcTransform.position.z,
											_attackTarget.GetPosition().x - _npcTransform.position.x);
			
			_attackTarget.BeAttackWithRetreat( attackValue * ATTACK_RATIO, RETREAT_DISTANCE, retreatDirection);
		}
		
		//for random untouchable
		if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
			if (Network.isServer)
			{
				if (DoUntouchable(MonoBasicLevel.levelManager.GetPlayer()))
					MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("ActUntouchableEffects", RPCMode.Others, MonoBasicLevel.levelManager.GetPlayer().GetRuntimeID());
				
				if (DoUntouchable(MonoBasicLevel.levelManager.GetRemotePlayer()))
					MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("ActUntouchableEffects", RPCMode.Others, MonoBasicLevel.levelManager.GetRemotePlayer().GetRuntimeID());
			}
		}
		else
		{
			DoUntouchable(MonoBasicLevel.levelManager.GetPlayer());
		}
	}
	
	/// <summary>
	/// Only triggers when this NPC's target is the given player and that player is alive; returns
	/// whether the untouch happened.
	/// </summary>
	private bool DoUntouchable(BasicPlayer player)
	{
		if (_attackTarget == player as INPCAttackable)
		{
			float untouchedRatio = player.UNTOUCH_RATIO;
			// e.g. an UNTOUCH_RATIO of 0.1 triggers on about one bite in ten; NPC_30 scales that
			// chance.
			if (_typeID == NPCData.NPC_30_TYPE)
				untouchedRatio *= PossiveGeneralLogicData.UNTOUCH_RATIO_TIMES_FOR_NPC_30;
			
			if (UnityEngine.Random.value < untouchedRatio && !player.IsDied())
			{
				Vector3 playerPosition = player.GetPosition();
				List<BaseNPC> activeNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs();
				for (int i = 0; i < activeNPCs.Count; i ++)
				{
					if (!activeNPCs[i].IsActive())
						continue;
					
					// Each active NPC within UNTOUCH_ACTIVE_RANGE of the player, this one
					// included, takes a retreat hit pushing it away from the player, and the
					// player leeches the hurt once per NPC hit.
					Vector3 npcPosition = activeNPCs[i].GetPosition();
					float disX = npcPosition.x - playerPosition.x;
					float disZ = npcPosition.z - playerPosition.z;
					float monsterPlayerDistance = Mathf.Sqrt(disX * disX + disZ * disZ);
					
					if (monsterPlayerDistance < PossiveGeneralLogicData.UNTOUCH_ACTIVE_RANGE)
					{
						//attack direction same as bitted direction
						float retreatDirection =  Mathf.Atan2(activeNPCs[i].GetPosition().z - playerPosition.z,
														activeNPCs[i].GetPosition().x - playerPosition.x);
			
						// The hurt is the player's untouch value times its attack ratio, further
						// scaled by EHT_ATTACK_RATIO when the biting NPC is elite.
						float retreatHurt = player.UNTOUCH_HURT * player.ATTACK_RATIO;
						if (_eliteMgr != null)
							retreatHurt *= player.EHT_ATTACK_RATIO;
						player.ActLeech(retreatHurt);
						// disX < 0 means the NPC stands left of the player.
						activeNPCs[i].BeHit(disX < 0, retreatHurt, (int)PossiveGeneralLogicData.UNTOUCH_RETREAT_DISTANCE,
									 retreatDirection, _attackTarget as BasicPlayer);
					}
				}
				
				player.ActUntouchEffect();
				
				return true;
			}
		}
		
		return false;
	}
	
	public virtual int GetCreateCollisionRadius()
	{
		return CREATE_COLLISION_RADIUS;
	}
	
	public virtual int GetShootingCollisionRadius()
	{
		return SHOOTING_COLLISION_RADIUS;
	}
	
	public virtual float GetMaxMoveInteractRadius()
	{
		return MAX_MOVE_INTERACT_RADIUS;
	}
	
	public virtual float GetMinMoveInteractRadius()
	{
		return MIN_MOVE_INTERACT_RADIUS;
	}
	
	public virtual float GetMoveKPushFactor()
	{
		return MOVE_K_PUSH_FACTOR;
	}
	
	/// <summary>
	/// Truncated to int: 10 exp with EXP_RATIO 1.25 gives 12.
	/// </summary>
	public virtual int GetKillNPCExp()
	{
		return (int)(KILL_NPC_EXP * EXP_RATIO);
	}
	
	public virtual int GetRuntimeID()
	{
		return _runtimeID;
	}
	
	public virtual bool IsDying()
	{
		return _HP.IsEmpty();
	}
		
	public virtual  float GetTotalHPRatio()
	{
		return _HP.GetNormalizedValue();
	}
	
	public virtual XPer GetHP()
	{
		return _HP;
	}
	
	/// <summary>
	/// Indexes _soundList by the constants near the top; does nothing when sound is muted.
	/// </summary>
	protected virtual void PlaySoundByID(int soundID)
	{
		if (AudioGeneralLogic.IsSoundMute() == false)
			_soundList[soundID].Play();
	}
	
	//Set it to remote for pvp
	public virtual void SetFreeze()
	{
		// _freeze stops UpdateState in Core; DoTeleportRemote sets it for the length of a
		// transfer.
		_freeze = true;
	}
	
	public virtual void UnSetFreeze()
	{
		_freeze = false;
	}
	
	/// <summary>
	/// Only acts on elites: flashes once, removes the elite icons and destroys the HP bar.
	/// </summary>
	protected virtual void ClearElite()
	{
		if (_eliteMgr != null)
		{
			_eliteFlasher.ActFlash(1);
			
			_eliteMgr.ClearICons();
			GameObject.Destroy( _HPBar );
		}
	}
	
	
	/// <summary>
	/// Only valid on non-local copies; the local copy throws.
	/// </summary>
	public virtual void SetAttackRemote()
	{
		if (_isLocal == false)
		{
			_currentState = ATTACK;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[ATTACK];
		}
		else
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
	}
	
	public virtual void CancelAttackRemote()
	{
		if (_isLocal == false)
		{
			ForceCancelAttack();
		}
		else
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
			
	}
	
	/// <summary>
	/// Ends a bite and removes this NPC from its target's attacker list; a living NPC returns to
	/// RUN.
	/// </summary>
	public virtual void ForceCancelAttack()
	{
		_isAttacking = false;
		_attackTimeLeft = 0;
		CancelAttackTarget();
		if (!_HP.IsEmpty())
		{
			_currentState = RUN;
			_currentStateTimeLeft = STATE_TIME_INTERVAL[RUN];
		}
	}
	
	/// <summary>
	/// Remote counterpart of UpdateAttack: it rushes and bites the same way but never leaves the
	/// attack because of distance.
	/// </summary>
	protected virtual void UpdateAttackRemote()
	{
		Vector3 attackTargetPosition = _attackTarget.GetPosition();
		
		if (_isAttacking)
		{
			// A positive X scale faces left, so a target to the right flips X to -Z and a target
			// to the left flips it back to +Z; Z holds the unsigned scale.
			float facingFactor = (attackTargetPosition.x - _npcTransform.position.x);
			//left change
			if (facingFactor > 0 && _npcTransform.localScale.x > 0)
			{
				_npcTransform.localScale = new Vector3(-_npcTransform.localScale.z, 
													_npcTransform.localScale.y,
													_npcTransform.localScale.z);
			}
			//right change
			if (facingFactor < 0 && _npcTransform.localScale.x < 0)
			{
				_npcTransform.localScale = new Vector3(_npcTransform.localScale.z, 
													_npcTransform.localScale.y,
													_npcTransform.localScale.z);
			}

			// Bites repeat every ATTACK_FREEZING_TIME seconds; the bite sound only restarts when
			// it is not already playing.
			_attackTimeLeft -= Time.deltaTime;
			if (_attackTimeLeft <= 0)
			{
				_attackTimeLeft = ATTACK_FREEZING_TIME;
				SetPlayerBeAttack( ATTACK_VALUE );
				
				if ( _soundList[BITE_SOUND].isPlaying == false) 
					PlaySoundByID (BITE_SOUND);
			}
		}
		else
		{
			Vector2 dif = new Vector2(attackTargetPosition.x - _npcTransform.position.x, 
									attackTargetPosition.z - _npcTransform.position.z);
			// Rushes at RUSH_TO_ATTACK_SPEED units per second along the X-Z direction; Y is
			// rebuilt from the new Z.
			float speedX = (dif.normalized * RUSH_TO_ATTACK_SPEED * Time.deltaTime).x;
			float speedZ = (dif.normalized * RUSH_TO_ATTACK_SPEED * Time.deltaTime).y;						
	
			_npcTransform.position = new Vector3(_npcTransform.position.x + speedX,
											(_npcTransform.position.z + speedZ) * LevelConstants.Z_Y_RATIO,
											_npcTransform.position.z + speedZ);
			
			// The range test scales Z by ATTACK_RANGE_Z_RATIO: dx 30 and dz 40 with ratio 0.5 give
			// sqrt(900 + 400) ≈ 36.1, compared with NEAR_ATTACK_RADIUS plus the target's collision
			// radius. An attack starts with a full interval before the first bite.
			if (Vector2.Distance( new Vector2(0, 0), new Vector2(attackTargetPosition.x - _npcTransform.position.x,
						
						(attackTargetPosition.z - _npcTransform.position.z) * ATTACK_RANGE_Z_RATIO)) < NEAR_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius()	)
			{
				_isAttacking = true;
				_attackTimeLeft = ATTACK_FREEZING_TIME;
				//hit the player
				AttackTarget();
			}
		}
		
		
	
	}
	
	
	
	/// <summary>
	/// Uses the same Z-scaled distance as the attack checks, but against RUSH_ATTACK_RADIUS.
	/// </summary>
	protected virtual bool CanAttackTarget()
	{
		Vector3 attackTargetPosition = _attackTarget.GetPosition();
		float disX = attackTargetPosition.x - _npcTransform.position.x;
		float disZ = (attackTargetPosition.z - _npcTransform.position.z) * ATTACK_RANGE_Z_RATIO;
		float realDistance = Mathf.Sqrt(disX * disX + disZ * disZ);
		
		return (realDistance < RUSH_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius() )? true : false;
	}

	
	protected virtual void UpdateAttack()
	{	
		Vector3 attackTargetPosition = _attackTarget.GetPosition();
		
		if (_isAttacking)
		{
			float facingFactor = (attackTargetPosition.x - _npcTransform.position.x);
			//left change
			if (facingFactor > 0 && _npcTransform.localScale.x > 0)
			{
				_npcTransform.localScale = new Vector3(-_npcTransform.localScale.z, 
													_npcTransform.localScale.y,
													_npcTransform.localScale.z);
			}
			//right change
			if (facingFactor < 0 && _npcTransform.localScale.x < 0)
			{
				_npcTransform.localScale = new Vector3(_npcTransform.localScale.z, 
													_npcTransform.localScale.y,
													_npcTransform.localScale.z);
			}

			_attackTimeLeft -= Time.deltaTime;
			if (_attackTimeLeft <= 0)
			{
				_attackTimeLeft = ATTACK_FREEZING_TIME;
				SetPlayerBeAttack( ATTACK_VALUE );
				
				if ( _soundList[BITE_SOUND].isPlaying == false) 
					PlaySoundByID (BITE_SOUND);
			}
			
			
			//check if out of attack range
			if (Vector2.Distance(new Vector2(0, 0), new Vector2(attackTargetPosition.x - _npcTransform.position.x,
						
						(attackTargetPosition.z - _npcTransform.position.z) * ATTACK_RANGE_Z_RATIO)) > FAR_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius())
			{
				_isAttacking = false;
				_attackTimeLeft = 0;
				CancelAttackTarget();
				if (!_HP.IsEmpty())
				{
					_currentState = RUN;
					_currentStateTimeLeft = STATE_TIME_INTERVAL[RUN];
				}
			}
		}
		else
		{
			Vector2 dif = new Vector2(attackTargetPosition.x - _npcTransform.position.x, 
									attackTargetPosition.z - _npcTransform.position.z);
			float speedX = (dif.normalized * RUSH_TO_ATTACK_SPEED * Time.deltaTime).x;
			float speedZ = (dif.normalized * RUSH_TO_ATTACK_SPEED * Time.deltaTime).y;						
	
			_npcTransform.position = new Vector3(_npcTransform.position.x + speedX,
											(_npcTransform.position.z + speedZ) * LevelConstants.Z_Y_RATIO,
											_npcTransform.position.z + speedZ);
			
			if (Vector2.Distance( new Vector2(0, 0), new Vector2(attackTargetPosition.x - _npcTransform.position.x,
						
						(attackTargetPosition.z - _npcTransform.position.z) * ATTACK_RANGE_Z_RATIO)) < NEAR_ATTACK_RADIUS + _attackTarget.GetAttackCollisionRadius()	)
			{
				_isAttacking = true;
				_attackTimeLeft = ATTACK_FREEZING_TIME;
				//hit the player
				AttackTarget();
			}
		}
	}
	
	/// <summary>
	/// Registers this NPC with the target as an attacker; CancelAttackTarget removes it.
	/// </summary>
	protected virtual void AttackTarget()
	{
		_attackTarget.AddAttackNPC( this );
	}
	
	public virtual void CancelAttackTarget()
	{
		// In PvP with a player target, this NPC is removed from both players' attacker lists;
		// otherwise only from the current target, if any.
		if (MonoBasicLevel.levelManager.IsPvPLevel() && !(_attackTarget as BasicPlayer == null))
		{
			MonoBasicLevel.levelManager.GetPlayer().RemoveAttackNPC( this );
			MonoBasicLevel.levelManager.GetRemotePlayer().RemoveAttackNPC( this );
		}
		else if (_attackTarget != null)
		{	
			_attackTarget.RemoveAttackNPC( this );
		}
	}
	
	protected virtual void InitBorn()
	{	
		//enemy in same plan
		if (MonoBasicLevel.levelManager.GetPlayer().GetPosition().x - _npcTransform.position.x > 0 && _npcTransform.localScale.x > 0)
		{
			// On birth the NPC turns towards the local player with the same X/Z scale flip as
			// UpdateAttack, then a ground particle plays one unit lower in Z.
			_npcTransform.localScale = new Vector3(-_npcTransform.localScale.z, 
													_npcTransform.localScale.y,
													_npcTransform.localScale.z);
		}
		else if (MonoBasicLevel.levelManager.GetPlayer().GetPosition().x - _npcTransform.position.x < 0 && _npcTransform.localScale.x < 0)
		{
			_npcTransform.localScale = new Vector3(_npcTransform.localScale.z, 
													_npcTransform.localScale.y,
													_npcTransform.localScale.z);
		}		
		
		Vector3 particlePos = _npcTransform.position;
		particlePos.z = particlePos.z - 1; 
		MonoBasicLevel.levelManager.GetParticleManager().ActNPCBornGround( particlePos, false );
	}
	
	/// <summary>
	/// NPCs in BORN or DIE cannot be attacked.
	/// </summary>
	public virtual bool IsAttackable()
	{
		return (_currentState == BORN || _currentState == DIE) ? false : true;
	}
	
	public virtual void SetToBeDestroyed()
	{
		_toBeDestroyed = true;
	}
	
	/// <summary>
	/// True when flagged, or when the DIE timer has run out.
	/// </summary>
	public virtual bool IsToBeDestory()
	{
		return (_toBeDestroyed || (_currentState == DIE && _currentStateTimeLeft <= 0)) ? true : false;
	}
	
	public virtual bool IsActive()
	{
		return (_currentState == DIE) ? false : true;
	}

	
	
	/// <summary>
	/// Shows and grows the death bubble. Once under 2.5 seconds of DIE remain, a still-hidden
	/// bubble appears at 0.35 scale, mirrored for facing, at the type's head bone and one unit
	/// lower in Z. On later frames Y eases towards 0.7 with t = 1 - (timeLeft - 2) / 0.5: at 2.25
	/// seconds t is 0.5, and at 2 or less it reaches full size. Above 2.5, t clamps to 0 and the
	/// bubble stays hidden. X copies Y with the facing sign.
	/// </summary>
	protected virtual void UpdateDieBubble()
	{
		if (_currentStateTimeLeft < BUBBLE_SHOW_UP_TIME && _bubbleFace.localScale == Vector3.zero)
		{
			_bubbleFace.localScale = Vector3.one * BUBBLE_SCALE * 0.5f;
			if (IsFaceLeft())
			{
				Vector3 flippedScale = _bubbleFace.localScale;
				flippedScale.x = -flippedScale.x;
				_bubbleFace.localScale = flippedScale;
			}			
			if (_typeID == NPCData.NPC_01_TYPE)
				_bubbleFace.position = _npcTransform.Find("NPC_01_Body/Head/NPC_01_Head").position;
			else if (_typeID == NPCData.NPC_10_TYPE)
				_bubbleFace.position = _npcTransform.Find("NPC_10 1/Head/Head 1").position;
			else if (_typeID == NPCData.NPC_20_TYPE)
				_bubbleFace.position = _npcTransform.Find("Body/UpBody/Head/Face").position;
			else if (_typeID == NPCData.NPC_30_TYPE)
				_bubbleFace.position = _npcTransform.Find("Body/UpBody/Head/Head 1").position;
			else if (_typeID == NPCData.NPC_40_TYPE)
				_bubbleFace.position = _npcTransform.Find("NPC_01_Body/Head/NPC_01_Head").position;
			else if (_typeID == NPCData.NPC_50_TYPE)
				_bubbleFace.position = _npcTransform.Find("Body/UpBody/Head/Face").position;
			else if (_typeID == NPCData.NPC_60_TYPE)
				_bubbleFace.position = _npcTransform.Find("Body/UpBody/Head/Head 1").position;
			else if (_typeID == NPCData.NPC_70_TYPE)
				_bubbleFace.position = _npcTransform.Find("Body/BodyJ/TopBody/TopHead/TopHead 1").position;
				
			
			Vector3 bubblePosition = _bubbleFace.position;
			bubblePosition.z = bubblePosition.z - 1;
			_bubbleFace.position = bubblePosition;
		}
		else
		{
			Vector3 bubbleScale = _bubbleFace.localScale;
			bubbleScale.y = Mathf.Lerp(bubbleScale.y, BUBBLE_SCALE, 1- (_currentStateTimeLeft - BUBBLE_ZOOM_UP_TIME) / (BUBBLE_SHOW_UP_TIME - BUBBLE_ZOOM_UP_TIME));
			if (IsFaceLeft())
			{
				bubbleScale.x = -bubbleScale.y;			
			}
			else
			{
		    	bubbleScale.x = bubbleScale.y;
			}	
			_bubbleFace.localScale = bubbleScale;
		}	
		
		// The bubble's die flasher is created once, when DIE_FLASH_TIME_TOTAL seconds remain, and
		// ticked every frame after that.
		if (_currentStateTimeLeft <= NPCData.DIE_FLASH_TIME_TOTAL && _bubbleFlasher == null)
		{
			_bubbleFlasher = new Flasher( _bubbleFace.renderer, 
			NPCData.DIE_FLASH_COLOR,
			NPCData.DIE_FLASH_UP_TIME,
			NPCData.DIE_FLASH_HOLD_TIME,
			NPCData.DIE_FLASH_DOWN_TIME,
			Flasher.MAINCOLOR);
		
			if (!_bubbleFlasher.IsActing())
			{
				_bubbleFlasher.ActFlash(NPCData.DIE_FLASH_TIMES);
			}	
		}
		
		if (_bubbleFlasher != null)
			_bubbleFlasher.Core();
	}
	
	/// <summary>
	/// The bubble starts at zero scale, which UpdateDieBubble uses as its not-yet-shown marker.
	/// </summary>
	protected virtual void ActDieBubble()
	{
		_bubbleFace = (GameObject.Instantiate( Resources.Load( NPCData.NPC_BUBBLE_FACE_RESOURCES_PATH[_typeID] ) ) as GameObject).transform; 
		_bubbleFace.localScale = Vector3.zero;
	}

	protected virtual void UpdateDieRetreat()
	{
		// Elapsed DIE time is 3.4 minus the time left; the body slides along X only during the
		// first DIE_RETREAT_TIME seconds.
		if (STATE_TIME_INTERVAL[DIE] - _currentStateTimeLeft <= NPCData.DIE_RETREAT_TIME)
		{
			Vector3 npcPosition = _npcTransform.position;
			npcPosition.x = npcPosition.x + _speedX * Time.deltaTime;
			_npcTransform.position = npcPosition;
		}
	}
	
	protected virtual void ActDieRetreat(bool attackFaceLeft)
	{
		// The corpse slides the way the attack faced: a left-facing hit gives a negative X speed.
		if (attackFaceLeft)
			_speedX = -NPCData.DIE_RETREAT_SPEED_X;
		else
			_speedX = NPCData.DIE_RETREAT_SPEED_X;
		
	}
	
	/// <summary>
	/// Applies the pending retreat once. If a container lies on the retreat line, the move is
	/// shortened to stop at its collision edge: a retreat of (30, 40), length 50, with the edge 25
	/// away becomes (15, 20). The ice shape follows, and the PvP server sends the offset to the
	/// other peers.
	/// </summary>
	protected virtual void UpdateRetreat()
	{
		//fixed retreat until no shrink
		
		if (_retreatDistanceX != 0 || _retreatDistanceZ != 0)
		{
			BaseContainer bc = MonoBasicLevel.levelManager.GetStaticObjectManager().
				NearestContainerOnRetreatLine(_npcTransform, _retreatDistanceZ / _retreatDistanceX, _retreatDistanceX < 0);
			if (bc != null)
			{
				float npcContainerDis = Vector2.Distance( new Vector2(bc.GetPosition().x, bc.GetPosition().z),
					                             new Vector2(_npcTransform.position.x, _npcTransform.position.z) 
												  ) - StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[ bc.GetTypeID()];
				float retrDis = new Vector2( _retreatDistanceX, _retreatDistanceZ ).magnitude;
				
				if (npcContainerDis <= retrDis)
				{
					_retreatDistanceX *= npcContainerDis / retrDis;
					_retreatDistanceZ *= npcContainerDis / retrDis;
				}
			}
			
			
			_npcTransform.position = new Vector3 (_npcTransform.position.x + _retreatDistanceX, 
												  (_npcTransform.position.z + _retreatDistanceZ) * LevelConstants.Z_Y_RATIO,
													_npcTransform.position.z + _retreatDistanceZ);
			if (_freezeShape != null)
				_freezeShape.position = _npcTransform.position;
			
			
			if (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer)
				_npcNetworkView.RPC( "NotifyRetreat", RPCMode.Others, _retreatDistanceX, _retreatDistanceZ );
			
			_retreatDistanceX = 0;
			_retreatDistanceZ = 0;
		}
	}
	
	protected virtual void ActDieBlood( bool attackFaceLeft )
    {
        // The blood offset comes from the per-type die ranges and is mirrored in X when the attack
        // faced left.
        Vector2 bloodShift = new Vector2(UnityEngine.Random.Range(NPCData.DIE_POSITION_LEFT_RIGHT[_typeID].x, NPCData.DIE_POSITION_LEFT_RIGHT[_typeID].y), UnityEngine.Random.Range(NPCData.DIE_POSITION_TOP_BOTTOM[_typeID].x, NPCData.DIE_POSITION_TOP_BOTTOM[_typeID].y));

        if (attackFaceLeft==true)
        {
            bloodShift.x = -bloodShift.x;
        }

        Vector3 bloodPosition = new Vector3(_npcTransform.position.x + bloodShift.x, _npcTransform.position.y + bloodShift.y, _npcTransform.position.z);
        MonoBasicLevel.levelManager.GetParticleManager().ActNPCDieBlood( bloodPosition, attackFaceLeft );
        if (_isFreezingByWeapon)
        	MonoBasicLevel.levelManager.GetParticleManager().ActFreezeSolidDieExplode(bloodPosition, attackFaceLeft);
        
        // The shadow is recycled here and the reference cleared, so only the first call releases
        // it.
        if (_shadow != null)
        {
        	_shadow.SetRecycle();
        	_shadow = null;
        }
        	
        
        GameObject dieShape = (GameObject)GameObject.Instantiate(Resources.Load("Effect/PureParticle/NPCDieParticle") as GameObject);
        dieShape.transform.position = _npcTransform.position + NPCData.DIE_PARTICLE_SHIFT[_typeID];
        dieShape.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		
	     // The die particle direction follows facing: with X scale = Z (facing left) the factor is
	     // -1 and the emitter velocity is kept, while X = -Z reverses it. A zero Z scale also
	     // reverses it.
	     Vector3 dieVelocity = dieShape.particleEmitter.localVelocity;
	     if (_npcTransform.localScale.z == 0)
	     {
			dieVelocity.x = -dieVelocity.x;
	     }
	     else
	     {
	     	dieVelocity.x = -dieVelocity.x * (_npcTransform.localScale.x / -_npcTransform.localScale.z);
	     }
	     dieShape.particleEmitter.localVelocity = dieVelocity;
    }
	
	/// <summary>
	/// A positive X scale means facing left; the flip code keeps the magnitude in Z.
	/// </summary>
	public virtual bool IsFaceLeft()
	{
		return _npcTransform.localScale.x > 0 ;
	}
	
	public virtual float GetPlayerSpeedRatioUnderAttack()
	{
		return PLAYER_SPEED_RATIO_UNDER_ATTACK;
	}
	
	public virtual Transform GetTransform()
	{
		return 	_npcTransform;
	}
	
	/// <summary>
	/// Length of the X/Z speed pair; e.g. 3 and 4 give 5.
	/// </summary>
	public virtual float GetSpeedValue()
	{
		return  Mathf.Sqrt(_speedX * _speedX + _speedZ * _speedZ);
	}
	
	public virtual INPCAttackable GetAttackTarget()
	{
		return _attackTarget;
	}
	
	
	/// <summary>
	/// Points the NPC at a Thrower_1, cancelling any attack on a different target, and starts the
	/// hold timer so UpdateAttackTarget keeps it for FREEZE_TIME. The PvP server forwards the
	/// choice.
	/// </summary>
	public virtual void SetAttackThrower1( INPCAttackable target )
	{
		if (_attackTarget != target)
			ForceCancelAttack();
		
		_attackTarget = target;
		_attackFreezeTimeLeft = Throw_A_Data.FREEZE_TIME;

		if (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer)
			_npcNetworkView.RPC( "DynamicObjectSetAttackThrower1", RPCMode.Others, _attackTarget.GetRuntimeID());
		
	}
	
	/// <summary>
	/// Changing targets first removes this NPC from the old target's attacker list; the PvP server
	/// forwards the new target.
	/// </summary>
	public virtual void SetAttackTarget( INPCAttackable target )
	{
		if (_attackTarget != target)
		{
			CancelAttackTarget();
		}
		
		_attackTarget = target;
		if (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer)
			_npcNetworkView.RPC( "NotifySetAttackTarget", RPCMode.Others, _attackTarget.GetRuntimeID());
	}
	
	/// <summary>
	/// Applies a retreat sent by the server and copies the new X and Z into the sync data, so the
	/// synchronised position matches the moved view.
	/// </summary>
	public virtual void SetRetreatRemote( float retreatX, float retreatZ )
	{
		_npcTransform.position = new Vector3 (_npcTransform.position.x + retreatX, 
											  (_npcTransform.position.z + retreatZ) * LevelConstants.Z_Y_RATIO,
												_npcTransform.position.z + retreatZ);
		_npcSync.GetNpcSyncData().x = _npcTransform.position.x;
		_npcSync.GetNpcSyncData().z = _npcTransform.position.z;
		
		if (_freezeShape != null)
			_freezeShape.position = _npcTransform.position;
	}
	
	/// <summary>
	/// Plays ground effects at both ends, each one unit lower in Z, then freezes the NPC for
	/// TELEPORT_TRANSFER_TIME. The stored target keeps its original Z, because the shift is undone
	/// before saving.
	/// </summary>
	public virtual void DoTeleportRemote( Vector3 targetPosition )
	{
		Vector3 particlePos = _npcTransform.position;
		particlePos.z = particlePos.z - 1;
		MonoBasicLevel.levelManager.GetParticleManager().ActNPCBornGround( particlePos , true);
		
		targetPosition.z = targetPosition.z - 1;
		MonoBasicLevel.levelManager.GetParticleManager().ActNPCBornGround( targetPosition , true);
		
		_inTeleportTime = NPCData.TELEPORT_TRANSFER_TIME;
		targetPosition.z = targetPosition.z + 1;
		_teleportTargetPosition = targetPosition;
		SetFreeze();
	}
	
	public virtual NetworkView GetNetworkView()
	{
		return _npcNetworkView;
	}
	
	public virtual bool GetIsLocal()
	{
		return _isLocal;
	}
	
	public virtual void SetIsLocal( bool isLocal )
	{
		_isLocal = isLocal;
	}
	
	/// <summary>
	/// True only on the PvP server's local copy that has a network view.
	/// </summary>
	public virtual bool NeedSending()
	{
		return _npcNetworkView != null && _isLocal == true && Network.isServer;
		
	}
	
	
	/// <summary>
	/// Same PvP split as AddSlowBuff: the server sends EffectFreezeByWeapon with the position and
	/// applies it, while clients ignore direct calls.
	/// </summary>
	public virtual void SetFreezingbyWeapon( float freezeTime )
	{
		if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
			if	(Network.isServer)
			{
				_npcNetworkView.RPC( "EffectFreezeByWeapon", RPCMode.Others, freezeTime, _npcTransform.position );
			}
			else
				return ;
		}
		
		DoSetFreezingbyWeapon(freezeTime);
	}
	
	/// <summary>
	/// Ignored for dead NPCs. The first freeze shows an ice shape, reused if one exists, at the
	/// NPC, scaled uniformly from its Z scale and mirrored when facing left. It moves the HP bar
	/// under the ice and hides the view by zeroing its Y scale. Each call restarts the timer, and
	/// elites stay frozen STRONG_WEAPON_FREEZE_RATIO times as long.
	/// </summary>
	public virtual void DoSetFreezingbyWeapon( float freezeTime )
	{
		if (_HP.IsEmpty())
			return ;
		
		if (_isFreezingByWeapon == false)
		{	
			_isFreezingByWeapon = true;
			
			if (_freezeShape == null)
				_freezeShape = (GameObject.Instantiate( Resources.Load( GetFreezeResourcePath() ) ) as GameObject).transform;
			
			_freezeShape.position = _npcTransform.position;
			Vector3 freezeScale = _freezeShape.localScale;
			freezeScale.y = freezeScale.z;
			freezeScale.x = freezeScale.z;

			//turn the face
			if (IsFaceLeft() == true)
				freezeScale.x = -freezeScale.z;
			_freezeShape.localScale = freezeScale;
			
			if (_HPBar != null)
				_HPBar.transform.parent = _freezeShape;
			
			//hide spine
			Vector3 npcScale = _npcTransform.localScale;
			npcScale.y = 0;
			_npcTransform.localScale = npcScale;
		}
		
		_freezingByWeaponTimeLeft = freezeTime;
		
		if ( _eliteMgr != null )
			_freezingByWeaponTimeLeft *= NPCData.STRONG_WEAPON_FREEZE_RATIO;
	}
	
	protected virtual string GetFreezeResourcePath()
	{
		return NPCData.GET_NPC_FREEZE_RESOURCES_PATH( _typeID, 0 );
	}
	
	/// <summary>
	/// A dead frozen NPC only has its ice hidden. Otherwise the timer runs down and the local copy
	/// unfreezes at zero. During the final FREEZE_SHAKE_TIME seconds the ice jitters up to 5 units
	/// either side in X; e.g. a random value of 0.2 shifts it by +3. On a remote copy the timer
	/// alone never ends the freeze here.
	/// </summary>
	private void UpdateWeaponFreeze()
	{
		if (_isFreezingByWeapon == false)
			return ;
		
		//DeadBody Remains
		if (_HP.IsEmpty() == true)
		{
			_freezeShape.localScale = Vector3.zero; //hide tamparly
		}
		else
		{
			//time forward
			_freezingByWeaponTimeLeft -= Time.deltaTime;
			if (_isLocal == true && _freezingByWeaponTimeLeft <= 0)
				FreezingByWeaponUnfreeze();
			else if (_freezingByWeaponTimeLeft <= FREEZE_SHAKE_TIME)
			{
				Vector3 shakePosition = _freezeShape.position;
				shakePosition.x = _npcTransform.position.x + (0.5f - UnityEngine.Random.value) * FREEZE_SHAKE_RANGE;
				_freezeShape.position = shakePosition;
			}
		}
	}
	
	public virtual bool IsBorn()
	{
		return _currentState == BORN;
	}
	
	/// <summary>
	/// A level defend target takes priority. In PvP a local copy targets the nearer player and a
	/// remote copy starts with none; otherwise the target is the local player.
	/// </summary>
	private void InitAttackTarget()
	{
		if (MonoBasicLevel.levelManager.GetDefendTarget() != null )
			_attackTarget = MonoBasicLevel.levelManager.GetDefendTarget();
		else if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
			if ( _isLocal == true )
				if ((Vector3.Distance(_npcTransform.position, MonoBasicLevel.levelManager.GetPlayer().GetPosition()) <
				     Vector3.Distance(_npcTransform.position, MonoBasicLevel.levelManager.GetRemotePlayer().GetPosition())))
					_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
				else
					_attackTarget = MonoBasicLevel.levelManager.GetRemotePlayer();
			else
				_attackTarget = null;
		}
		else
		{	
			_attackTarget = MonoBasicLevel.levelManager.GetPlayer();
		}
	}
	
	public virtual void SetNotDieDramatically()
	{
		_notDieDramatically = true;
	}
	
	/// <summary>
	/// Ties go to the remote player.
	/// </summary>
	public virtual void TargetNearestPlayer()
	{
		if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
			float localPlayerDistance = Vector3.Distance( MonoBasicLevel.levelManager.GetPlayer().GetPosition(), _npcTransform.position );
			float remotePlayerDistance = Vector3.Distance( MonoBasicLevel.levelManager.GetRemotePlayer().GetPosition(), _npcTransform.position );
			
			if (localPlayerDistance < remotePlayerDistance)
				SetAttackTarget( MonoBasicLevel.levelManager.GetPlayer() );
			else
				SetAttackTarget( MonoBasicLevel.levelManager.GetRemotePlayer() );
		}
		else
		{
			SetAttackTarget( MonoBasicLevel.levelManager.GetPlayer() );
		}
	}
	
	/// <summary>
	/// Shows the view again by copying Z scale into Y and moves the HP bar back at unit scale. It
	/// flattens the ice shape to zero X and Y so it can be reused, plays the shatter effect and, on
	/// the PvP server, sends the unfreeze.
	/// </summary>
	public virtual void FreezingByWeaponUnfreeze()
	{
		//local
		_isFreezingByWeapon = false;
		//ENABLE THE SPINE
		Vector3 npcScale = _npcTransform.localScale;
		npcScale.y = npcScale.z;
		_npcTransform.localScale = npcScale;
		
		if (_HPBar != null)
		{
			_HPBar.transform.parent = _npcTransform;
			_HPBar.transform.localScale = Vector3.one;
		}
			
		//hit by sth and release cold		
		Vector3 freezeScale = _freezeShape.localScale;
		freezeScale.y = freezeScale.x = 0;
		_freezeShape.localScale = freezeScale;
		
		//add frozen exploes
		MonoBasicLevel.levelManager.GetParticleManager().ActFreezeSolidExplode(_npcTransform.position);
		
		if (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer)
			_npcNetworkView.RPC( "EffectFreezeByWeaponUnfreeze", RPCMode.Others);
	}
	
	
	public virtual bool IsFreezingByWeapon()
	{
		return _isFreezingByWeapon;
	}
	
	public virtual void SetUnderStab()
	{
		_isUnderStab = true;
	}
	
	public virtual void UnSetUnderStab()
	{
		_isUnderStab = false;
	}
	
	public virtual bool IsUnderStab()
	{
		return _isUnderStab;
	}
	
	/// <summary>
	/// Spawns a mirror of the same type and elites up to 10 units away in X and Z (truncated to
	/// int), with no drops. The copy gets this NPC's current HP and a MIRROR_EXIST_TIME lifetime,
	/// and that HP is sent when NeedSending holds.
	/// </summary>
	public virtual BaseNPC SetMirror()
	{
		int newID = MonoBasicLevel.levelManager.GetNPCManager().CreateNPC( _typeID, 
									(int)(_npcTransform.position.x + UnityEngine.Random.value * 10), (int)(_npcTransform.position.z + UnityEngine.Random.value * 10),
									true, _eliteTypeList, null, true);
		
		BaseNPC mirror = MonoBasicLevel.levelManager.GetNPCManager().GetNPCByRuntimeID( newID );
		
		mirror.SetMirrorDestroyTime(NPCData.MIRROR_EXIST_TIME);
		mirror.GetHP().SetValue( _HP.GetValue() );
		
		if (NeedSending())
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC( "EliteMirrorSetHP", RPCMode.Others, newID, _HP.GetValue() );
		
		return mirror;
	}
	
	public virtual bool IsMirror()
	{
		return _isMirror;
	}
	
	/// <summary>
	/// Plays a container-style burst and a one-shot crash sound; when sound is on, the sound object
	/// is destroyed after the clip's length.
	/// </summary>
	protected virtual void MirrorDestroyEffects()
	{
		MonoBasicLevel.levelManager.GetParticleManager().ActContainerExplode(_npcTransform.position);
		AudioSource mirrorcrushSound = (AudioSource)((GameObject)GameObject.Instantiate(Resources.Load(AudioData.THROW_ABANDON_SOUND_RESOURCE_PATH))).GetComponent(typeof(AudioSource));
		mirrorcrushSound.loop = false;
		if (AudioGeneralLogic.IsSoundMute() == false)
		{
			mirrorcrushSound.Play();
			GameObject.Destroy(mirrorcrushSound.gameObject, mirrorcrushSound.clip.length);
		}
		
	}
	/// <summary>
	/// Ends a mirror: flags it, sets DIE with its timer, and sends EliteDestroyMirror when
	/// NeedSending holds.
	/// </summary>
	public virtual void DestroyMirror()
	{		
		SetToBeDestroyed();
		
		_onHit = false;
		_currentState = DIE;
		_currentStateTimeLeft = STATE_TIME_INTERVAL[DIE];

		//Cancel attack target BEFORE FOR eliteup tween
		ForceCancelAttack();
		ClearElite();

		//Particles
		MirrorDestroyEffects();

		if (NeedSending())
		{
			_npcNetworkView.RPC( "EliteDestroyMirror", RPCMode.Others);
		}
	}
	
	/// <summary>
	/// Counts down only while a lifetime is set; on reaching zero the mirror destroys itself.
	/// </summary>
	public virtual void UpdateMirror()
	{
		if (_mirrorTime > 0)
		{
			_mirrorTime -= Time.deltaTime;
			
			if (_mirrorTime <= 0)
				DestroyMirror();
		}
	}
	
	public virtual void SetMirrorDestroyTime(float time)
	{
		_mirrorTime = time;
	}
	
	//for remote
	public virtual void FlashEliteIconRemote( int eliteType )
	{
		// Throws when the NPC is not elite or has no elite of the given type.
		if (_eliteMgr == null)
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		
		BaseElite be = _eliteMgr.GetEliteByType( eliteType );
		
		if (be == null)
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		
		be.ShowIconFlashEffect();
	}
	
	public virtual EliteManager GetEliteManager()
	{
		return _eliteMgr;
	}
}
