/*
 * Gives an NPC optional "elite" modifiers and draws an icon for each one above the NPC.
 * EliteManager builds one BaseElite subclass per type id and gives every elite except the strong
 * one a cloned icon prefab, placed by a per-count offset table. The expected order is
 * construction, then Start once, then Core every frame; OnDestroy and ClearICons run at teardown.
 * Some elites only scale NPC stats in Start, while others run cooldown timers in Core, act only on
 * the local NPC and notify other peers by RPC. All elites share BaseElite's static timing and size
 * constants.
 */
using System.Collections.Generic;
using UnityEngine;
using System;




/// <summary>
/// Base for one elite behaviour bound to one NPC. It owns an icon, a hidden clone of that icon, and
/// two timed clone animations: a one-shot shrink and a repeating grow that lasts a set total time.
/// Every timer uses -1 for idle, and any value of 0 or more means the animation is running.
/// </summary>
[Serializable]
public class BaseElite
{
	protected BaseNPC _npc;
	
	/// <summary>
	/// Set by each subclass constructor. It identifies the elite in GetEliteByType, in the icon RPC
	/// and in the mirror-only start check.
	/// </summary>
	protected int ELITE_TYPE_ID;
	
	protected GameObject _originIconView;
	/// <summary>
	/// Clone of the origin icon, parented to it and kept at scale zero while idle, so only the
	/// animations make it visible.
	/// </summary>
	protected GameObject _flashIconView;
	
	[NonSerialized]
	protected static float ONCE_END_ALPHA = 0.0f;
	protected float _onceAniLeftTime;
	protected Flasher _fadeFlasher;
	/// <summary>
	/// Has no initializer, so it starts at 0 and is passed to the flasher as its down time.
	/// </summary>
	[NonSerialized]
	public static float ONCE_FLASH_DOWN_TIME;	
	
	[NonSerialized]
	public static float CYCLE_FLASH_DOWN_TIME;
	/// <summary>
	/// Pause between cycled pulses. With no initializer it starts at 0, so the next pulse begins on
	/// the frame after the previous one ends.
	/// </summary>
	[NonSerialized]
	protected static float CYCLE_WAIT_TIME;
	[NonSerialized]
	protected static float CYCLE_END_ALPHA = 0.0f;
	protected float _cycleAniLeftTime;
	protected float _cycleWaitLeftTime;
	/// <summary>
	/// Bounds the whole cycled effect. The wait and pulse timers only advance while this stays at 0
	/// or above.
	/// </summary>
	protected float _cycleTotalLeftTime;
	 
	
	/// <summary>
	/// All timers start idle, so UpdateIconEffects does not touch the clone or the flasher until a
	/// Show method runs. Both are still null at this point.
	/// </summary>
	public BaseElite(BaseNPC npc)
	{
		_onceAniLeftTime = -1;
		_cycleAniLeftTime = -1;
		_cycleWaitLeftTime = -1;
		_cycleTotalLeftTime = -1;
		
		_npc = npc;
	}
	
	[NonSerialized]
	protected static float ONCE_START_SIZE = 2.5f;
	[NonSerialized]
	protected static float ONCE_STOP_SIZE = 1.0f;
	[NonSerialized]
	protected static float ONCE_ANI_TIME = 0.5f;
	[NonSerialized]
	protected static float ONCE_START_ALPHA = 1.0f;
	[NonSerialized]
	public static Color ONCE_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 0);
	[NonSerialized]
	public static float ONCE_FLASH_UP_TIME = 0.5f;
	[NonSerialized]
	public static float ONCE_FLASH_HOLD_TIME = 1.0f;
	[NonSerialized]
	public static int ONCE_FLASH_TIMES = 1;	
	
	[NonSerialized]
	public static Color CYCLE_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 0);
	[NonSerialized]
	public static float CYCLE_FLASH_UP_TIME = 0.5f;
	[NonSerialized]
	public static float CYCLE_FLASH_HOLD_TIME = 1.0f;
	[NonSerialized]
	public static int CYCLE_FLASH_TIMES = 1;
	[NonSerialized]
	protected static float CYCLE_START_SIZE = 1.0f;
	[NonSerialized]
	protected static float CYCLE_STOP_SIZE = 1.8f;
	[NonSerialized]
	protected static float CYCLE_ANI_TIME = 0.5f;
	[NonSerialized]
	protected static float CYCLE_START_ALPHA = 1.0f;
	
	/// <summary>
	/// Per-frame hook that EliteManager calls unless the NPC is a mirror or is frozen by a weapon.
	/// It is empty here, so subclasses that call base.Core get nothing from it.
	/// </summary>
	public virtual void Core()
	{
	}
	
	public virtual void UpdateIconEffects()
	{
		// One-shot animation. When the timer passes below zero the clone is hidden and the flasher
		// reset; until then the clone shrinks toward ONCE_STOP_SIZE.
		if (this._onceAniLeftTime >= 0)
		{
			this._onceAniLeftTime -= Time.deltaTime;
			if (this._onceAniLeftTime < 0)
			{
				this._flashIconView.transform.localScale = Vector3.zero;
				this._fadeFlasher.Reset();
			}
			else
			{
				// The lerp fraction is 1 - left/ONCE_ANI_TIME. With 0.25 of 0.5 seconds left it is
				// 0.5, so the scale moves halfway from its current value to 1.0. Because each
				// frame starts from the current scale rather than 2.5, the scale approaches its
				// target faster than a linear ramp would.
				this._flashIconView.transform.localScale = Vector3.Lerp(this._flashIconView.transform.localScale, Vector3.one * ONCE_STOP_SIZE, 1.0f - this._onceAniLeftTime/ONCE_ANI_TIME);
				_fadeFlasher.Core();
			}
		}
		if (this._cycleTotalLeftTime >= 0)
		{
			// Only the total time pauses while the NPC is frozen by a weapon. The wait and pulse
			// timers below still count down during the freeze.
			if (!this._npc.IsFreezingByWeapon())
				this._cycleTotalLeftTime -= Time.deltaTime;
			
			if (this._cycleTotalLeftTime < 0)
			{
				this._flashIconView.transform.localScale = Vector3.zero;
				this._fadeFlasher.Reset();
			}
			else
			{
				// ShowIconFlashEffectCycled sets the wait to 0, so on the first update it drops
				// below zero and starts a pulse at once, at CYCLE_START_SIZE.
				if (this._cycleWaitLeftTime >= 0)
				{
					this._cycleWaitLeftTime -= Time.deltaTime;
					if (this._cycleWaitLeftTime < 0)
					{
						this._cycleAniLeftTime = CYCLE_ANI_TIME;
						this._flashIconView.transform.localScale = Vector3.one * CYCLE_START_SIZE;
						this._fadeFlasher.ActFlash(CYCLE_FLASH_TIMES);
					}
				}
				else
				{
					// When a pulse ends, the wait is re-armed, which loops pulse and wait until
					// the total time runs out.
					if (this._cycleAniLeftTime >= 0)
					{
						this._cycleAniLeftTime -= Time.deltaTime;
						if (this._cycleAniLeftTime < 0)
						{
							this._cycleWaitLeftTime = CYCLE_WAIT_TIME;
							this._flashIconView.transform.localScale = Vector3.zero;
							this._fadeFlasher.Reset();
						}
						else
						{
							// Same fraction rule as the one-shot, growing from 1.0 toward
							// CYCLE_STOP_SIZE of 1.8.
							this._flashIconView.transform.localScale = Vector3.Lerp(this._flashIconView.transform.localScale, Vector3.one * CYCLE_STOP_SIZE, 1.0f - this._cycleAniLeftTime/CYCLE_ANI_TIME);
							_fadeFlasher.Core();
						}
					}
				}
			}
		}
	}
	
	public virtual void Start()
	{
	}
	
	public virtual int GetEliteType()
	{
		return ELITE_TYPE_ID;
	}
	
	/// <summary>
	/// Must run before either Show method, since both dereference the clone. The clone sits 0.1
	/// lower on z than the origin; it is parented after positioning, which Unity's parent setter
	/// keeps in world space, and then scaled to zero.
	/// </summary>
	public virtual void SetIconOrigin(GameObject iconView)
	{
		_originIconView = iconView;
		
		_flashIconView = UnityEngine.Object.Instantiate(_originIconView) as GameObject;
		
		_flashIconView.transform.position = _originIconView.transform.position - new Vector3(0, 0, 0.1f);
		_flashIconView.transform.parent = _originIconView.transform;
		_flashIconView.transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Restarts the one-shot at 2.5 scale. When the NPC needs sending, it also sends EliteFlashIcon
	/// with the type id to the other peers.
	/// </summary>
	public virtual void ShowIconFlashEffect()
	{
		this._onceAniLeftTime = ONCE_ANI_TIME;
		this._flashIconView.transform.localScale = Vector3.one * ONCE_START_SIZE;
		// One flasher serves both animations. Whichever Show method runs first fixes its colour
		// and timings, and later calls of either method reuse it.
		if (_fadeFlasher == null)
			_fadeFlasher = new Flasher(_flashIconView.renderer, ONCE_FLASH_COLOR, ONCE_FLASH_UP_TIME, ONCE_FLASH_HOLD_TIME, ONCE_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
		
		this._fadeFlasher.ActFlash(ONCE_FLASH_TIMES);
		
		if (this._npc.NeedSending())
			this._npc.GetNetworkView().RPC("EliteFlashIcon", RPCMode.Others, ELITE_TYPE_ID);
	}
	
	/// <summary>
	/// Unlike ShowIconFlashEffect, this sends no RPC and does not set the scale; the first pulse
	/// sets the scale on the next update.
	/// </summary>
	public virtual void ShowIconFlashEffectCycled(float cycleTime)
	{
		this._cycleWaitLeftTime = 0;
		this._cycleTotalLeftTime = cycleTime;
		if (_fadeFlasher == null)
			_fadeFlasher = new Flasher(_flashIconView.renderer, CYCLE_FLASH_COLOR, CYCLE_FLASH_UP_TIME, CYCLE_FLASH_HOLD_TIME, CYCLE_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
    }
	
	/// <summary>
	/// Distance on the x–z plane only, ignoring height. Offsets of (3, 4) give 5, which counts as
	/// in range only when range is greater than 5.
	/// </summary>
	public virtual bool PlayerInEffectRange(BasicPlayer player, float range)
	{
		float distance = Vector2.Distance(new Vector2(0, 0), new Vector2(
				player.GetPosition().x - _npc.GetPosition().x,
				player.GetPosition().z - _npc.GetPosition().z));
		
		return distance < range;
	}
	
	public virtual int GetEliteTypeID()
	{
		return ELITE_TYPE_ID;
	}
	
	public virtual void OnDestroy()
	{
	}
	
}
/// <summary>
/// On the local NPC, every BOMB_CD seconds it starts a burst of BOMB_TOTAL_NUMBER bombs spaced
/// BOMB_INTERVAL_TIME apart and flashes the icon.
/// </summary>
[Serializable]
public class BombElite : BaseElite
{
	float _activeCD;
	int _bombLeftNum;
	float _bombInterval;

	public BombElite(BaseNPC npc)
		:base(npc)
	{
		ELITE_TYPE_ID = NPCData.BOMB_ELITE;
		// Zero bombs left means nothing drops until the first cooldown expires.
		_bombLeftNum = 0;
	}
	
	public override void Start()
	{
		_activeCD = NPCData.BOMB_CD;
	}
	
	public override void Core()
	{
		base.Core();
		
		// Non-local copies run no timers; drops reach other peers through the EliteBombDrop RPC.
		if (!_npc.GetIsLocal())
			return;
		
		_activeCD -= Time.deltaTime;
		if (_activeCD < 0)
		{
			_bombLeftNum = NPCData.BOMB_TOTAL_NUMBER;
			// An interval of 0 lets the check below drop the first bomb in this same frame and
			// then re-arm the interval.
			_bombInterval = 0;
			_activeCD = NPCData.BOMB_CD;
			ShowIconFlashEffect();
		}
		
		if (_bombLeftNum > 0 && _bombInterval >= 0)
		{
			_bombInterval -= Time.deltaTime;
			if (_bombInterval < 0)
			{
				_bombInterval = NPCData.BOMB_INTERVAL_TIME;
				
				_bombLeftNum--;
				RandomDropBomb();
			}
		}
	}
	
	/// <summary>
	/// Picks a uniform angle and a radius between BOMB_CREATE_RADIUS_MIN and BOMB_CREATE_RADIUS_MAX
	/// around the NPC on the x–z plane. Points whose z falls outside the level's lower or upper
	/// bound are rejected and drawn again.
	/// </summary>
	void RandomDropBomb()
	{
		while (true)
		{
			float radian = 2 * UnityEngine.Random.value * Mathf.PI;
			float radius = NPCData.BOMB_CREATE_RADIUS_MIN + UnityEngine.Random.value * (NPCData.BOMB_CREATE_RADIUS_MAX - NPCData.BOMB_CREATE_RADIUS_MIN);
			var x = _npc.GetPosition().x + Mathf.Cos(radian) * radius;
			var z = _npc.GetPosition().z + Mathf.Sin(radian) * radius;
			
			if (z > MonoBasicLevel.levelManager.GetLevelUpperZ() ||
			    z < MonoBasicLevel.levelManager.GetLevelLowerZ())
				continue;
			
			// The bomb is created at truncated integer coordinates, while the RPC sends the float
			// x and z.
			MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateNPCBomb((int)x, (int)z);
			
			if (this._npc.NeedSending())
				this._npc.GetNetworkView().RPC("EliteBombDrop", RPCMode.Others, x, z);
			
			break;
		}
		
	}
}
/// <summary>
/// On the local NPC, every CHAOS_CD seconds it applies chaos to players within CHAOS_RANGE and
/// flashes the icon.
/// </summary>
[Serializable]
public class ChaosElite : BaseElite
{
	float _activeCD;
	
	public ChaosElite(BaseNPC npc):base(npc)
	{
		ELITE_TYPE_ID = NPCData.CHAOS_ELITE;
	}
	
	public override void Start()
	{
		_activeCD = NPCData.CHAOS_CD;
	}
	
	public override void Core()
	{
		base.Core();
		
		if (!_npc.GetIsLocal())
			return;
		
		_activeCD -= Time.deltaTime;
		if (_activeCD < 0)
		{
			// Outside PvP only the local player is tested. In PvP only the server applies the
			// effect, to both players, so clients running this NPC locally still reset the
			// cooldown but affect no one.
			if (!MonoBasicLevel.levelManager.IsPvPLevel())
			{
				if (this.PlayerInEffectRange(MonoBasicLevel.levelManager.GetPlayer(), NPCData.CHAOS_RANGE))
					MonoBasicLevel.levelManager.GetPlayer().SetChaos();
			}
			else
			{
				if (Network.isServer)
				{
					if (this.PlayerInEffectRange(MonoBasicLevel.levelManager.GetPlayer(), NPCData.CHAOS_RANGE))
						MonoBasicLevel.levelManager.GetPlayer().SetChaos();
					
					if (this.PlayerInEffectRange(MonoBasicLevel.levelManager.GetRemotePlayer(), NPCData.CHAOS_RANGE))
						MonoBasicLevel.levelManager.GetRemotePlayer().SetChaos();
				}
			}
				
			
			
			// The cooldown and flash reset whether or not anyone was in range.
			_activeCD = NPCData.CHAOS_CD;
			this.ShowIconFlashEffect();
		}
	}
	
}

/// <summary>
/// Every CORROSION_CREATE_CD seconds it creates a corrosion at the NPC's truncated x and z, with
/// strength taken from the level's NPC difficulty. Its Core checks neither locality nor base.Core,
/// and only the newest corrosion is kept in the field.
/// </summary>
[Serializable]
public class CorrosionElite : BaseElite
{
	Corrosion _corrosion;
	float _createCD;
	
	public CorrosionElite(BaseNPC npc):base(npc)
	{
		ELITE_TYPE_ID = NPCData.CORROSION_ELITE;
	}
	
	public override void Start()
	{
		_createCD = NPCData.CORROSION_CREATE_CD;
	}
	
	public override void Core()
	{
		_createCD -= Time.deltaTime;
		if (_createCD < 0)
		{
			_corrosion = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateCorrosion((int)_npc.GetPosition().x, (int)_npc.GetPosition().z, 
						NPCData.GET_CORROSION_ATTACK_VALUE(MonoBasicLevel.levelManager.GetNPCHardLevel()));
			
			_createCD = NPCData.CORROSION_CREATE_CD;
		}
	}
	
}
/// <summary>
/// Owns the elites of one NPC and a root GameObject that holds their icons. Each frame the root
/// follows the NPC, and the manager drives elite logic and icon animation.
/// </summary>
[Serializable]
public class EliteManager
{
	List<BaseElite> _eliteList;
	BaseNPC _npc;
	
	GameObject _view;
	Transform _transform;
	List<Transform> _iconList;
	
	/// <summary>
	/// A mirror copy runs no elite Core logic and starts only its strong elite, but it still moves
	/// and animates its icons.
	/// </summary>
	bool _isMirror;
	
	public EliteManager(List<int> eliteTypeList, BaseNPC npc, bool isMirror)
	{
		_npc = npc;
		_isMirror = isMirror;
		
		_eliteList = new List<BaseElite>();
		_view = new GameObject();
		_transform = _view.transform;
		
		_iconList = new List<Transform>();
		
		// Counts the icon-bearing elites: one is subtracted because the loop breaks after the
		// first strong elite. For [HARD_SKIN, STRONG, GAS] the count is 2, which selects
		// ELITE_ICON_SHIFT_LIST_2.
		int hasIconElitesNumber = eliteTypeList.Count;
		for (int i = 0; i < eliteTypeList.Count; i++)
			if (eliteTypeList[i] == NPCData.STRONG_ELITE)
			{
				hasIconElitesNumber--;
				break;
			}
		
		// Advances only for icon-bearing elites, so a strong elite does not use up an offset slot.
		// In the example above the icons take indexes 0 and 1.
		int allElitesRotateCounter = 0;
		
		for (int i = 0; i < eliteTypeList.Count; i++)
		{
			AddElite(eliteTypeList[i]);
			
			if (eliteTypeList[i] == NPCData.STRONG_ELITE)
			{
				continue;
			}
			
			// The prefab is loaded from ELITE_ICON_RESOURCES_PATH plus the normalized type number.
			var icon = UnityEngine.Object.Instantiate(Resources.Load(NPCData.ELITE_ICON_RESOURCES_PATH + GlobalVars.NormalizeNumberName(eliteTypeList[i]))) as GameObject;
			_iconList.Add(icon.transform);

			icon.transform.position = _transform.position;
			icon.transform.parent = _transform;
			icon.transform.localScale = new Vector3(NPCData.ELITE_ICON_MAX_SCALE, NPCData.ELITE_ICON_MAX_SCALE, NPCData.ELITE_ICON_MAX_SCALE);
			
			switch (hasIconElitesNumber)
			{
			case 1:
				icon.transform.position = icon.transform.position + NPCData.ELITE_ICON_SHIFT_LIST_1[allElitesRotateCounter];
				break;
			case 2:
				icon.transform.position = icon.transform.position + NPCData.ELITE_ICON_SHIFT_LIST_2[allElitesRotateCounter];
				break;
			case 3:
				icon.transform.position = icon.transform.position + NPCData.ELITE_ICON_SHIFT_LIST_3[allElitesRotateCounter];
				break;
			case 4:
				icon.transform.position = icon.transform.position + NPCData.ELITE_ICON_SHIFT_LIST_4[allElitesRotateCounter];
				break;
			default:
				icon.transform.position = icon.transform.position + NPCData.ELITE_ICON_SHIFT_LIST[allElitesRotateCounter];
				break;
			}
			
			// AddElite ran earlier in this iteration, so the last list entry is the elite that
			// owns this icon.
			_eliteList[_eliteList.Count - 1].SetIconOrigin(icon);
			
			allElitesRotateCounter++;
		}
	}
	
	/// <summary>
	/// Destroys the root and, through it, every icon. Unity's overloaded equality then reports the
	/// destroyed _transform as null, which makes UpdateICons return early.
	/// </summary>
	public virtual void ClearICons()
	{
		GameObject.Destroy(_view);
	}
	
	public virtual void OnDestroy()
	{
		for (int i = 0; i < _eliteList.Count; i++)
			_eliteList[i].OnDestroy();
	}
	
	/// <summary>
	/// Icons keep following the NPC and animating even when elite logic is skipped for mirrors or
	/// for a weapon freeze.
	/// </summary>
	public virtual void Core()
	{
		if (!_isMirror && !_npc.IsFreezingByWeapon())
		{
			for (int i = 0; i < _eliteList.Count; i++)
				_eliteList[i].Core();
		}
		
		UpdateICons();
	}
	
	/// <summary>
	/// Maps a type id to its class. An unknown id throws, so the constructor fails on any
	/// unrecognized type.
	/// </summary>
	void AddElite(int eliteType)
	{
		BaseElite elite = null;
		if (eliteType == NPCData.HARD_SKIN_ELITE)
			elite = new HardSkinElite(_npc);
		else if (eliteType == NPCData.FAST_RUNNER_ELITE)
			elite = new FastRunnerElite(_npc);
		else if (eliteType == NPCData.POWER_UP_ELITE)
			elite = new PowerUpElite(_npc);
		else if (eliteType == NPCData.GAS_ELITE)
			elite = new GasElite(_npc);
		else if (eliteType == NPCData.CORROSION_ELITE)
			elite = new CorrosionElite(_npc);
		else if (eliteType == NPCData.RETREAT_ELITE)
			elite = new RetreatElite(_npc);
		else if (eliteType == NPCData.TELEPORT_ELITE)
			elite = new TeleportElite(_npc);
		else if (eliteType == NPCData.STRONG_ELITE)
			elite = new StrongElite(_npc);
		else if (eliteType == NPCData.CHAOS_ELITE)
			elite = new ChaosElite(_npc);
		else if (eliteType == NPCData.HALT_ELITE)
			elite = new HaltElite(_npc);
		else if (eliteType == NPCData.STAB_ELITE)
			elite = new StabElite(_npc);
		else if (eliteType == NPCData.BOMB_ELITE)
			elite = new BombElite(_npc);
		else if (eliteType == NPCData.THROW_ELITE)
			elite = new ThrowElite(_npc);
		else if (eliteType == NPCData.MIRROR_ELITE)
			elite = new MirrorElite(_npc);
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		_eliteList.Add(elite);
	}
	
	/// <summary>
	/// A mirror copy starts only its strong elite, so it gets the strong stat multipliers while its
	/// other elites stay unstarted.
	/// </summary>
	public virtual void Start()
	{
		if (!_isMirror)
		{
			for (int i=0; i<_eliteList.Count; i++)
				_eliteList[i].Start();
		}
		else
		{
			int k;
			for (k=0; k<_eliteList.Count; k++)
				if (_eliteList[k].GetEliteTypeID() == NPCData.STRONG_ELITE)
					_eliteList[k].Start();
		}
		
		UpdateICons();
	}
	
	void UpdateICons()
	{
		if (_transform == null)
			return;
		
		// The offset table is indexed by the NPC's type id.
		_transform.position = _npc.GetPosition() + NPCData.ELITE_ICON_RECT_POSTION[_npc.GetTypeID()];
		
		// For NPC_01_TYPE the icons move 30 units more on x when the NPC faces left and 30 units
		// less otherwise.
		if (_npc.GetTypeID() == NPCData.NPC_01_TYPE)
		{
			Vector3 iconPosition = _transform.position;
			if (_npc.IsFaceLeft())
				iconPosition.x =  iconPosition.x + 30;
			else
				iconPosition.x =  iconPosition.x - 30;
			_transform.position = iconPosition;
		}
		
		for (int i = 0; i < _eliteList.Count; i++)
			_eliteList[i].UpdateIconEffects();
	}
	
	/// <summary>
	/// Returns the first elite whose id matches, or null when there is none.
	/// </summary>
	public virtual BaseElite GetEliteByType(int eliteType)
	{
		for (int i = 0; i < _eliteList.Count; i++)
		{
			BaseElite elite = _eliteList[i] as BaseElite;
			
			if (elite.GetEliteTypeID() == eliteType)
				return elite;
		}
		
		return null;
	}
}
[Serializable]
public class FastRunnerElite : BaseElite
{
	public FastRunnerElite(BaseNPC npc):
		base(npc)
	{
		
		ELITE_TYPE_ID = NPCData.FAST_RUNNER_ELITE;
	}
	
	/// <summary>
	/// Multiplies the max speed by 1 + a ratio that depends on NPC type and difficulty; a ratio of
	/// 0.2 turns 100 into 120. Each call compounds, so it should run once.
	/// </summary>
	public override void Start()
	{
		_npc.MAX_NORMAL_MOVE_SPEED = _npc.MAX_NORMAL_MOVE_SPEED *
			(1 + NPCData.GET_FAST_RUNNER_SPEED_INCREASE_RATIO(
			_npc.GetTypeID(), MonoBasicLevel.levelManager.GetNPCHardLevel()));
	}
}
/// <summary>
/// Start creates a gas cloud at the NPC, Core moves it with the NPC, and OnDestroy marks it to die.
/// None of these check locality.
/// </summary>
[Serializable]
public class GasElite : BaseElite
{
	Gas _gas;
	
	public GasElite(BaseNPC npc):base(npc)
	{
		ELITE_TYPE_ID = NPCData.GAS_ELITE;
	}
	
	public override void Start()
	{
		_gas = MonoBasicLevel.levelManager.GetDynamicObjectManager().CreateGas((int)_npc.GetPosition().x, (int)_npc.GetPosition().z, 
			NPCData.GET_GAS_ATTACK_VALUE(MonoBasicLevel.levelManager.GetNPCHardLevel()));
	}
	
	public override void Core()
	{
		if (_gas != null)
			_gas.SetPosition(_npc.GetPosition());
	}
	
	public override void OnDestroy()
	{
		if (_gas != null)
			_gas.SetPendingForDie();
	}
	
}
/// <summary>
/// Same schedule and PvP rules as ChaosElite, but applies halt using HALT_RANGE and HALT_CD.
/// </summary>
[Serializable]
public class HaltElite : BaseElite
{
	float _activeCD;
	
	public HaltElite(BaseNPC npc):base(npc)
	{
		ELITE_TYPE_ID = NPCData.HALT_ELITE;
	}
	
	public override void Start()
	{
		_activeCD = NPCData.HALT_CD;
	}
	
	public override void Core()
	{
		base.Core();
		
		if (!_npc.GetIsLocal())
			return;
		
		_activeCD -= Time.deltaTime;
		if (_activeCD < 0)
		{
			if (!MonoBasicLevel.levelManager.IsPvPLevel())
			{
				if (this.PlayerInEffectRange(MonoBasicLevel.levelManager.GetPlayer(), NPCData.HALT_RANGE))
					MonoBasicLevel.levelManager.GetPlayer().SetHalt();
			}
			else
			{
				if (Network.isServer)
				{
					if (this.PlayerInEffectRange(MonoBasicLevel.levelManager.GetPlayer(), NPCData.HALT_RANGE))
						MonoBasicLevel.levelManager.GetPlayer().SetHalt();
					
					if (this.PlayerInEffectRange(MonoBasicLevel.levelManager.GetRemotePlayer(), NPCData.HALT_RANGE))
						MonoBasicLevel.levelManager.GetRemotePlayer().SetHalt();
				}
			}
			
			
			_activeCD = NPCData.HALT_CD;
			this.ShowIconFlashEffect();
		}
	}
	
}
[Serializable]
public class HardSkinElite : BaseElite
{
	public HardSkinElite(BaseNPC npc):
		base(npc)
	{
		ELITE_TYPE_ID = NPCData.HARD_SKIN_ELITE;		
	}
	
	public override void Start()
	{
		// Shrinks the negative-effect ratio by HARD_SKIN_DECREASE_RATIO and scales the retreat
		// ratio. Both are multiplications, so they compound if run again.
		_npc.NAGTIVE_EFFECT_RATIO = _npc.NAGTIVE_EFFECT_RATIO * (1 - NPCData.HARD_SKIN_DECREASE_RATIO);
		_npc.HARD_SKIN_RETREAT_RATIO = _npc.HARD_SKIN_RETREAT_RATIO * NPCData.HARD_SKIN_RETREAT_RATIO;
	}
}
/// <summary>
/// Counts down MIRROR_CD, shakes the NPC during the last SHAKE_TIME second, then spawns
/// MIRROR_NUMBER mirrors and starts over.
/// </summary>
[Serializable]
public class MirrorElite : BaseElite
{
	float _activeCD;
	bool _shakeLeft;
	bool _shaking;
	
	[NonSerialized]
	static float SHAKE_DISTANCE = 30.0f;
	
	[NonSerialized]
	static float SHAKE_TIME = 1.0f; 
		
	public MirrorElite(BaseNPC npc):base(npc)
	{
		ELITE_TYPE_ID = NPCData.MIRROR_ELITE;
		_shakeLeft = false;
	}
	
	public override void Start()
	{
		_activeCD = NPCData.MIRROR_CD;
	}
	
	public override void Core()
	{
		base.Core();
		
		// The cooldown is clamped at 0, which keeps the shake amplitude formula inside 0 to 30.
		_activeCD -= Time.deltaTime;
		if (_activeCD < 0)
			_activeCD = 0;
			
		// The shake runs on every copy that has _shaking set and moves the NPC by alternating
		// signs each frame. The amplitude grows as the cooldown falls: at 0.25 left it is 30 ×
		// 0.75 = 22.5 units.
		if (this._shaking)
			if (_shakeLeft)
			{
				this._npc.SetPosition(this._npc.GetPosition() + new Vector3(SHAKE_DISTANCE * (1 - _activeCD/SHAKE_TIME), 0, 0));
				_shakeLeft = false;
			}
			else
			{
				this._npc.SetPosition(this._npc.GetPosition() + new Vector3(- SHAKE_DISTANCE * (1 - _activeCD/SHAKE_TIME), 0, 0));
				_shakeLeft = true;
			}
		
		if (!_npc.GetIsLocal())
			return;
		
		// Only the local NPC decides when to start and stop the shake and when to spawn mirrors.
		if (_activeCD <= 0)
		{
			for (int i = 0; i < NPCData.MIRROR_NUMBER; i++)
				_npc.SetMirror();
			
			StopShake();
		}
		else if (_activeCD < SHAKE_TIME)
		{
			if (!_shaking)
				StartShake();
		}
	}
	
	public virtual void StartShake()
	{
		_shaking = true;
		_activeCD = SHAKE_TIME;
		
		if (_npc.NeedSending())
		{
			_npc.GetNetworkView().RPC("EliteMirrorStartShake", RPCMode.Others, 
				new object [] { });
		}
	}
	
	public virtual void StopShake()
	{
		_shaking = false;
		_activeCD = NPCData.MIRROR_CD;
		
		if (_npc.NeedSending())
		{
			_npc.GetNetworkView().RPC("EliteMirrorStopShake", RPCMode.Others, 
				new object [] { });
		}
	}
	
}
[Serializable]
public class PowerUpElite : BaseElite
{
	public PowerUpElite(BaseNPC npc):
		base(npc)
	{
		ELITE_TYPE_ID = NPCData.POWER_UP_ELITE;
	}
 	
	public override void Start()
	{
		// Raises the attack ratio by POWER_UP_INCREASE_RATIO; this compounds with StrongElite's
		// attack boost.
		_npc.ATTACK_RATIO = _npc.ATTACK_RATIO * (1 + NPCData.POWER_UP_INCREASE_RATIO);
	}
}
[Serializable]
public class RetreatElite : BaseElite
{
	public RetreatElite(BaseNPC npc):
		base(npc)
	{
		ELITE_TYPE_ID = NPCData.RETREAT_ELITE;
	}
	
	public override void Start()
	{
		// Assigns the retreat distance outright rather than scaling it.
		_npc.RETREAT_DISTANCE = NPCData.RETREAT_DISTANCE;
	}
}
/// <summary>
/// On the local NPC, every STAB_CD seconds it puts the NPC under stab for STAB_ACTIVE_TIME, sends
/// an RPC and runs the cycled icon flash for the same duration.
/// </summary>
[Serializable]
public class StabElite : BaseElite
{
	float _activeCD;
	float _inStabTime;
	
	public StabElite(BaseNPC npc): base(npc)
	{
		ELITE_TYPE_ID = NPCData.STAB_ELITE;
	}
	
	public override void Start()
	{
		_activeCD = NPCData.STAB_CD;
	}
	
	public override void Core()
	{
		base.Core();
	
		if (!_npc.GetIsLocal())
			return;
		
		_activeCD -= Time.deltaTime;
		if (_activeCD < 0)
		{
			_inStabTime = NPCData.STAB_ACTIVE_TIME;
			_npc.SetUnderStab();
			
			if (_npc.NeedSending())
				_npc.GetNetworkView().RPC("EliteStartStabEffect", RPCMode.Others, new object[] {});
			
			_activeCD = NPCData.STAB_CD;
			this.ShowIconFlashEffectCycled(NPCData.STAB_ACTIVE_TIME);
		}
		
		// Counts the stab window down and clears the stab once, on the frame the timer first drops
		// below zero.
		if (_inStabTime >= 0)
		{
			_inStabTime -= Time.deltaTime;
			if (_inStabTime < 0)
			{
				_npc.UnSetUnderStab();
			}
		}
	}
	
	public virtual bool IsUnderStab()
	{
		if (_inStabTime >= 0)
			return true;
		else
			return false;
	}
	
}
[Serializable]
public class StrongElite : BaseElite
{
	public StrongElite(BaseNPC npc):
		base(npc)
	{
		ELITE_TYPE_ID = NPCData.STRONG_ELITE;	
	}
	
	public override void Start()
	{
		// Health grows by a ratio that depends on type and difficulty; a ratio of 0.5 turns an
		// HP_RATIO of 1 into 1.5. The other ratios use fixed constants.
		_npc.HP_RATIO = _npc.HP_RATIO * (1 + NPCData.GET_STRONG_HP_INCREASE_RATIO(_npc.GetTypeID(), MonoBasicLevel.levelManager.GetNPCHardLevel()));
		_npc.ATTACK_RATIO = _npc.ATTACK_RATIO * (1 + NPCData.STRONG_ATTACK_INCREASE_RATIO);
		_npc.EXP_RATIO = _npc.EXP_RATIO * (1 + NPCData.STRONG_EXP_INCREASE_RATIO);
		
		_npc.STRONG_RETREAT_RATIO = _npc.STRONG_RETREAT_RATIO * NPCData.STRONG_RETREAT_RATIO;
		_npc.STRONG_SLOW_RATIO = _npc.STRONG_SLOW_RATIO * NPCData.STRONG_SLOW_RATIO;
	}
}
[Serializable]
public class TeleportElite : BaseElite
{
	float _teleportCD;
	float _inTeleportTime;
	Vector3 _targetPosition;
	
	public TeleportElite(BaseNPC npc):
		base(npc)
	{
		ELITE_TYPE_ID = NPCData.TELEPORT_ELITE;
	}
	
	public override void Start()
	{
		_teleportCD = NPCData.TELEPORT_CD;
		// A very large value acts as the idle sentinel, so the countdown below never reaches zero
		// between teleports.
		_inTeleportTime = 99999999;
	}
	
	public override void Core()
	{
		// A dying NPC is unfrozen and skips all teleport logic, which releases any freeze left by
		// a teleport in progress.
		if (_npc.IsDying())
			_npc.UnSetFreeze();
		else
		{
			base.Core();
			
			if (_npc.GetIsLocal())
			{
				_teleportCD -= Time.deltaTime;
				if (_teleportCD < 0)
				{
					var effectStartPosition = _npc.GetPosition();
					effectStartPosition.z = effectStartPosition.z -1;
					// The ground effect plays one unit lower on z at both ends. The NPC stays
					// frozen at its start point until the transfer time elapses.
					MonoBasicLevel.levelManager.GetParticleManager().ActNPCBornGround(effectStartPosition, true);
					
	                _npc.SetFreeze();
	                _targetPosition = this.GetTargetPosition();
					
					var effectEndPosition = _targetPosition;
					effectEndPosition.z = effectEndPosition.z -1;
					MonoBasicLevel.levelManager.GetParticleManager().ActNPCBornGround(effectEndPosition, true);
				
	                _teleportCD = NPCData.TELEPORT_CD;
	                _inTeleportTime = NPCData.TELEPORT_TRANSFER_TIME;
					
					if (_npc.NeedSending())
						_npc.GetNetworkView().RPC("EliteTeleportRemote", RPCMode.Others, _targetPosition);
					
					this.ShowIconFlashEffect();
				}
				
				_inTeleportTime -= Time.deltaTime;
				if (_inTeleportTime < 0)
				{
					// The move happens only after TELEPORT_TRANSFER_TIME; then the NPC is unfrozen
					// and the timer returns to the sentinel.
					_npc.SetPosition(_targetPosition);
					_npc.UnSetFreeze();
					_inTeleportTime = 99999999;
				}
			}
		}
	}
	
	Vector3 GetTargetPosition()
	{
		return GetTargetPositionV2();
	}
	
	/// <summary>
	/// Takes the angle from the attack target toward the NPC, turns it by a random amount in
	/// radians, and places a point at a random radius around the target. The step from the NPC is
	/// then capped at TELEPORT_DISTANCE_MAX × SLOW_RATIO: with a max of 200 and a ratio of 0.5, a
	/// 250-unit step is scaled by 100/250.
	/// </summary>
	Vector3 GetTargetPositionV2()
	{
		Vector3 aimDist = _npc.GetAttackTarget().GetPosition();
		Vector3 curDist = _npc.GetPosition();
		Vector3 dist = curDist - aimDist;
		float preAngle = Mathf.Atan2(dist.z, dist.x);
		float angle = preAngle + UnityEngine.Random.Range(NPCData.TELEPORT_ANGLE_MIN, NPCData.TELEPORT_ANGLE_MAX);
		float radius = UnityEngine.Random.Range(NPCData.TELEPORT_RADIUS_MIN, NPCData.TELEPORT_RADIUS_MAX);
		Vector3 newPos = new Vector3(aimDist.x + radius * Mathf.Cos(angle), 0, aimDist.z + radius * Mathf.Sin(angle));
		Vector3 newDist = newPos - curDist;
		Vector2 newDir = new Vector2(newDist.x, newDist.z);
		float realDist = newDir.magnitude;
		if(realDist > NPCData.TELEPORT_DISTANCE_MAX * _npc.SLOW_RATIO)
		{
			newDir = newDir * (NPCData.TELEPORT_DISTANCE_MAX * _npc.SLOW_RATIO)/ realDist;
		}
		// Height is derived from depth: y is the new z times Z_Y_RATIO.
		return new Vector3(curDist.x + newDir.x, (curDist.z + newDir.y) * LevelConstants.Z_Y_RATIO, curDist.z + newDir.y);
	}
}
