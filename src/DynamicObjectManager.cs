/*
 * Keeps a level's dynamic objects (arrows, gases, throwers, defend targets and the like) in one
 * list. Each Create method loads the prefab for its type from DynamicObjectData.RESOURCES_PATH,
 * stamps the object with a fresh runtime id and appends it to that list. Core removes objects that
 * are flagged or out of horizontal range, then updates the rest. In PvP levels the server sends
 * RPCs that announce new throwers and abandoned ones; MatchDynamicObject and DestroyMatchedThrower
 * let a peer pair its own copy with the server's runtime id and act on it later. The list stays in
 * creation order, and the owner limits and "latest" lookups depend on that.
 */
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DynamicObjectManager
{
	/// <summary>
	/// Per-manager counter behind GenerateNextRuntimeID; it starts at 0, so the first id issued
	/// uses 1.
	/// </summary>
	private int _sequenceID;
	/// <summary>
	/// Append-only except for removals in Core, so index order is creation order: oldest first,
	/// newest last.
	/// </summary>
	private List<BaseDynamicObject> _dynamicObjectsList;

	/// <summary>
	/// Only the list needs creating; the id counter keeps its default of 0.
	/// </summary>
	public DynamicObjectManager()
	{
		_dynamicObjectsList = new List<BaseDynamicObject>();
	}

	/// <summary>
	/// Does a removal pass and then an update pass, so objects removed in this call never get their
	/// Core run. With a level spanning x 0 to 1920 and OBJECT_REMOVE_RANGE 480, an object survives
	/// only while its x lies in [-480, 2400] and it is not flagged for destruction.
	/// </summary>
	public virtual void Core()
	{
		var leftRange = MonoBasicLevel.levelManager.GetLevelLeftX() - LevelConstants.OBJECT_REMOVE_RANGE;
		var rightRange = MonoBasicLevel.levelManager.GetLevelRightX() + LevelConstants.OBJECT_REMOVE_RANGE;

		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
		{
			// The bounds are strict, so an object exactly on leftRange or rightRange is kept.
			if (_dynamicObjectsList[index].IsToBeDestory() || _dynamicObjectsList[index].GetPosition().x < leftRange || _dynamicObjectsList[index].GetPosition().x > rightRange)
			{
				// The object's own Destory runs before it leaves the list, while it can still be
				// reached.
				_dynamicObjectsList[index].Destory();
				_dynamicObjectsList.RemoveAt(index);
				// RemoveAt shifts the next object into this slot, so the index steps back to
				// examine it too instead of skipping it.
				--index;
			}
		}

		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
		{
			_dynamicObjectsList[index].Core();
		}
	}

	#region create methods

	public virtual Arrow CreateArrow(int bornX, int bornZ, float speedX, float attackValue, float retreatDistance, int ownerID)
	{
		var arrow = new Arrow((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.ARROW_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID(), speedX, attackValue, retreatDistance);
		// The owner id is set after construction; GetLatestDynamicObject and the owner filters
		// below read it.
		arrow.SetOwnerID(ownerID);

		_dynamicObjectsList.Add(arrow);

		return arrow;
	}

	public virtual RPGArrow CreateRPGArrow(int bornX, int bornZ, float speedX, float attackValue, float attackRadius, float retreatMax, float retreatMin, float attackMin,
		bool explodeImmediate, BasicPlayer attackerPlayer, int ownerID)
	{
		var rpgArrow = new RPGArrow((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.RPG_ARROW_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID(), speedX, attackValue, attackRadius, retreatMax, retreatMin, attackMin, explodeImmediate, attackerPlayer);
		rpgArrow.SetOwnerID(ownerID);

		_dynamicObjectsList.Add(rpgArrow);
		return rpgArrow;
	}

	public virtual FreezeArrow CreateFreezeArrow(int bornX, int bornZ, float speedX, float attackValue, float attackRadius, float retreatMax, float retreatMin,
		bool explodeImmediate, BasicPlayer attackerPlayer, int ownerID, float freezeTime)
	{
		var freezeArrow = new FreezeArrow((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.FREEZE_ARROW_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID(), speedX, attackValue, attackRadius, retreatMax, retreatMin, explodeImmediate, freezeTime, attackerPlayer);
		freezeArrow.SetOwnerID(ownerID);

		_dynamicObjectsList.Add(freezeArrow);
		return freezeArrow;
	}

	/// <summary>
	/// Unlike the other creators, this one enforces a per-owner cap, announces the new thrower on a
	/// PvP server, and returns null on a PvP client even though the client still keeps and updates
	/// its own copy.
	/// </summary>
	public virtual Thrower_1 CreateThrower_1(UnityEngine.Vector3 activePos, bool attackFaceLeft, UnityEngine.Vector2 xSpeedRange, UnityEngine.Vector2 ySpeedRange,
		UnityEngine.Vector2 zSpeedRange, int angleSpeed, int hitGroundTotalCount, BasicPlayer attackerPlayer, int ownerID, int hpMax, float countDownTime,
		float activeRatio, int limitedNumber, float activeRangeRadius)
	{
		var thrower_1 = new Thrower_1((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.THROW_A_TYPE]), GenerateNextRuntimeID(),
			activePos, attackFaceLeft,
			xSpeedRange, ySpeedRange, zSpeedRange,
			angleSpeed, hitGroundTotalCount, attackerPlayer, hpMax,
			countDownTime, activeRatio, limitedNumber, activeRangeRadius);
		thrower_1.SetOwnerID(ownerID);

		// Fetched before the new thrower is added, so only existing throwers are counted against
		// limitedNumber.
		var thrower1s = GetAllThrower_1sByOwner(ownerID);
		var totalThrower_1Count = thrower1s.Count;
		// Walks oldest first and abandons until room is left for the new one. With limitedNumber 3
		// and three existing throwers: the first is abandoned, the count drops to 2, and the next
		// pass breaks. With four existing, the two oldest go.
		foreach (var thrower in thrower1s)
		{
			// On a PvP client, throwers already paired with a server copy are left for the
			// server's abandon RPC. They still count toward the total, so a client whose existing
			// throwers are all matched abandons none of them.
			if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isClient && thrower.IsMatched())
			{
				continue;
			}

			if (totalThrower_1Count < limitedNumber)
			{
				break;
			}

			// Abandon does not remove the thrower from the list here; removal happens in Core.
			thrower.Abandon();

			if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer)
			{
				// Sends type and runtime id, matching the parameters DestroyMatchedThrower takes
				// to find the peer's copy.
				MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyAbandonThrower", UnityEngine.RPCMode.Others, thrower.GetTypeID(), thrower.GetRuntimeID());
			}

			totalThrower_1Count--;
		}

		if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer)
		{
			// Owner, type and runtime id line up with MatchDynamicObject's parameters, which let
			// the receiving side pair its newest unmatched object of that owner and type with this
			// id.
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyMatchDynamicObject", UnityEngine.RPCMode.Others,
				thrower_1.GetOwnerID(), thrower_1.GetTypeID(), thrower_1.GetRuntimeID());
		}

		_dynamicObjectsList.Add(thrower_1);

		// Outside PvP, and on a PvP server, the thrower is handed itself as its NPC attack target;
		// a PvP client skips this.
		if (!MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer))
			thrower_1.SetNPCAttackTarget(thrower_1);

		return MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isClient ? null : thrower_1;
	}

	/// <summary>
	/// No owner cap here. The object is added to the list before the server announces it, which
	/// differs from Thrower_1 and does not affect the RPC.
	/// </summary>
	public virtual Thrower_2 CreateThrower_2(UnityEngine.Vector3 activePos, bool attackFaceLeft, UnityEngine.Vector2 xSpeedRange, UnityEngine.Vector2 ySpeedRange,
		UnityEngine.Vector2 zSpeedRange, int angleSpeed, int hitGroundTotalCount, BasicPlayer attackerPlayer, int ownerID, float attackValue, float attackRadius,
		float retreatMax, float retreatMin, float attackMin, float fireAttack, float fireTime)
	{
		var thrower_2 = new Thrower_2((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.THROW_B_TYPE]), GenerateNextRuntimeID(),
			activePos, attackFaceLeft,
			xSpeedRange, ySpeedRange, zSpeedRange,
			angleSpeed, hitGroundTotalCount, attackerPlayer,
			attackValue, attackRadius, retreatMax, retreatMin, attackMin,
			fireAttack, fireTime);
		thrower_2.SetOwnerID(ownerID);

		_dynamicObjectsList.Add(thrower_2);

		if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer)
		{
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyMatchDynamicObject", UnityEngine.RPCMode.Others,
				thrower_2.GetOwnerID(), thrower_2.GetTypeID(), thrower_2.GetRuntimeID());
		}

		return thrower_2;
	}

	/// <summary>
	/// Same flow as CreateThrower_2: build, set owner, add, and announce on a PvP server.
	/// </summary>
	public virtual Thrower_3 CreateThrower_3(UnityEngine.Vector3 activePos, bool attackFaceLeft, UnityEngine.Vector2 xSpeedRange, UnityEngine.Vector2 ySpeedRange,
		UnityEngine.Vector2 zSpeedRange, int angleSpeed, int hitGroundTotalCount, BasicPlayer attackerPlayer, int ownerID, float attackValue, float attackRadius, 
		float retreatMax, float retreatMin, float attackMin)
	{
		var thrower_3 = new Thrower_3((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.THROW_C_TYPE]), GenerateNextRuntimeID(),
			activePos, attackFaceLeft,
			xSpeedRange, ySpeedRange, zSpeedRange,
			angleSpeed, hitGroundTotalCount, attackerPlayer,
			attackValue, attackRadius, retreatMax, retreatMin, attackMin);
		thrower_3.SetOwnerID(ownerID);

		_dynamicObjectsList.Add(thrower_3);

		if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer)
		{
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyMatchDynamicObject", UnityEngine.RPCMode.Others,
				thrower_3.GetOwnerID(), thrower_3.GetTypeID(), thrower_3.GetRuntimeID());
		}

		return thrower_3;
	}

	/// <summary>
	/// Same cap-and-abandon flow as CreateThrower_1, but the PvP client still receives the object,
	/// and no NPC attack target is set.
	/// </summary>
	public virtual Thrower_4 CreateThrower_4(UnityEngine.Vector3 activePos, bool attackFaceLeft, UnityEngine.Vector2 xSpeedRange, UnityEngine.Vector2 ySpeedRange,
		UnityEngine.Vector2 zSpeedRange, int angleSpeed, int hitGroundTotalCount, BasicPlayer attackerPlayer, int ownerID, float attackValue, float attackRadius,
		float retreatMax, float retreatMin, float attackMin,
		float slowRatio, int limitedNumber, float attackHPRatio)
	{
		var thrower_4 = new Thrower_4((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.THROW_D_TYPE]), GenerateNextRuntimeID(),
			activePos, attackFaceLeft,
			xSpeedRange, ySpeedRange, zSpeedRange,
			angleSpeed, hitGroundTotalCount, attackerPlayer,
			attackValue, attackRadius, retreatMax, retreatMin, attackMin,
			slowRatio, limitedNumber, attackHPRatio);
		thrower_4.SetOwnerID(ownerID);

		// Filtered by owner like the Thrower_1 lookup, so other owners' throwers never count
		// toward this cap.
		var thrower4s = GetAllThrower_4s(ownerID);
		var totalThrower_4Count = thrower4s.Count;
		foreach (var thrower in thrower4s)
		{
			if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isClient && thrower.IsMatched())
			{
				continue;
			}

			if (totalThrower_4Count < limitedNumber)
			{
				break;
			}

			thrower.Abandon();

			if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer)
			{
				MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyAbandonThrower", UnityEngine.RPCMode.Others, thrower.GetTypeID(), thrower.GetRuntimeID());
			}

			totalThrower_4Count--;
		}

		if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer)
		{
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyMatchDynamicObject", UnityEngine.RPCMode.Others,
				thrower_4.GetOwnerID(), thrower_4.GetTypeID(), thrower_4.GetRuntimeID());
		}

		_dynamicObjectsList.Add(thrower_4);

		return thrower_4;
	}

	/// <summary>
	/// Same cap-and-abandon flow as CreateThrower_4, using the Thrower_5 list and type.
	/// </summary>
	public virtual Thrower_5 CreateThrower_5(UnityEngine.Vector3 activePos, bool attackFaceLeft, UnityEngine.Vector2 xSpeedRange, UnityEngine.Vector2 ySpeedRange,
		UnityEngine.Vector2 zSpeedRange, int angleSpeed, int hitGroundTotalCount, BasicPlayer attackerPlayer, int ownerID, float attackValue, float attackRadius,
		float retreatMax, float retreatMin, float attackMin, float slowRatio, int limitedNumber)
	{
		var thrower_5 = new Thrower_5((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.THROW_E_TYPE]), GenerateNextRuntimeID(),
			activePos, attackFaceLeft,
			xSpeedRange, ySpeedRange, zSpeedRange,
			angleSpeed, hitGroundTotalCount, attackerPlayer,
			attackValue, attackRadius, retreatMax, retreatMin, attackMin,
			slowRatio, limitedNumber);
		thrower_5.SetOwnerID(ownerID);

		var thrower5s = GetAllThrower_5s(ownerID);
		var totalThrower_5Count = thrower5s.Count;
		foreach (var thrower in thrower5s)
		{
			if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isClient && thrower.IsMatched())
			{
				continue;
			}

			if (totalThrower_5Count < limitedNumber)
			{
				break;
			}

			thrower.Abandon();

			if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer)
			{
				MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyAbandonThrower", UnityEngine.RPCMode.Others, thrower.GetTypeID(), thrower.GetRuntimeID());
			}

			totalThrower_5Count--;
		}

		if (MonoBasicLevel.levelManager.IsPvPLevel() && UnityEngine.Network.isServer)
		{
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("NotifyMatchDynamicObject", UnityEngine.RPCMode.Others,
				thrower_5.GetOwnerID(), thrower_5.GetTypeID(), thrower_5.GetRuntimeID());
		}

		_dynamicObjectsList.Add(thrower_5);

		return thrower_5;
	}

	/// <summary>
	/// Gas, EnvGas and Corrosion take no owner id, so GetOwnerID returns whatever the base object
	/// defaults to.
	/// </summary>
	public virtual Gas CreateGas(int bornX, int bornZ, float attackValue)
	{
		var gas = new Gas((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.GAS_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID(), attackValue);

		_dynamicObjectsList.Add(gas);
		return gas;
	}

	public virtual EnvGas CreateEnvGas(int bornX, int bornZ, float attackValue)
	{
		var gas = new EnvGas((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.ENV_GAS_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID(), attackValue);

		_dynamicObjectsList.Add(gas);
		return gas;
	}

	public virtual Corrosion CreateCorrosion(int bornX, int bornZ, float attackValue)
	{
		var corrosion = new Corrosion((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.CORROSION_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID(), attackValue);

		_dynamicObjectsList.Add(corrosion);
		return corrosion;
	}

	/// <summary>
	/// Stores the target coordinates alongside the birth point; no owner or network step is
	/// involved.
	/// </summary>
	public virtual NPCThrow CreateNPCThrow(int bornX, int bornZ, int targetX, int targetZ)
	{
		var npcThrow = new NPCThrow((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.NPC_THROW_TYPE]), 
			bornX, bornZ, targetX, targetZ, GenerateNextRuntimeID());

		_dynamicObjectsList.Add(npcThrow);

		return npcThrow;
	}

	public virtual NPCBomb CreateNPCBomb(int bornX, int bornZ)
	{
		var npcBomb = new NPCBomb((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.NPC_BOMB_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID());

		_dynamicObjectsList.Add(npcBomb);

		return npcBomb;
	}

	/// <summary>
	/// The owning player goes into the constructor here rather than through SetOwnerID.
	/// </summary>
	public virtual FireArea CreateFireArea(int bornX, int bornZ, float fireAttack, float fireTime, BasicPlayer playerOwner)
	{
		var fireArea = new FireArea((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.FIRE_AREA_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID(), fireAttack, fireTime, playerOwner);

		_dynamicObjectsList.Add(fireArea);

		return fireArea;
	}

	/// <summary>
	/// Defend targets are the only objects the collision and defend-target queries below return.
	/// </summary>
	public virtual DefendTarget CreateDefendTarget(int bornX, int bornZ)
	{
		var defendTarget = new DefendTarget((UnityEngine.GameObject)UnityEngine.Resources.Load(DynamicObjectData.RESOURCES_PATH[DynamicObjectData.DEFEND_TARGET_TYPE]),
			bornX, bornZ, GenerateNextRuntimeID());

		_dynamicObjectsList.Add(defendTarget);

		return defendTarget;
	}

	/// <summary>
	/// Pre-increments, then ORs in the dynamic-object prefix. The first call yields 0x10000001 and
	/// the second 0x10000002, which keeps these ids apart from the static, NPC and player prefixes
	/// (0x20000000, 0x30000000, 0x40000000). RUNTIME_ID_PREFIX_MASK (0x0FFFFFFF) recovers the
	/// sequence part.
	/// </summary>
	private int GenerateNextRuntimeID()
	{
		return (++_sequenceID) | LevelConstants.DYNAMIC_OBJ_RUNTIME_ID_PREFIX;
	}

	#endregion

	#region check collision

	/// <summary>
	/// Returns the live list, not a copy, so callers that add or remove items change what Core
	/// iterates.
	/// </summary>
	public virtual List<BaseDynamicObject> GetAllDynamicObjects()
	{
		return _dynamicObjectsList;
	}

	/// <summary>
	/// Builds a new list on each call and includes only defend-target objects; an object that does
	/// not implement ICollision would be added as null.
	/// </summary>
	public virtual List<ICollision> GetAllCollisionObjects()
	{
		var collisionList = new List<ICollision>();
		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
		{
			if (_dynamicObjectsList[index].GetTypeID() == DynamicObjectData.DEFEND_TARGET_TYPE)
				collisionList.Add(_dynamicObjectsList[index] as ICollision);
		}

		return collisionList;
	}

	/// <summary>
	/// A new list on each call; it is empty when no defend targets exist.
	/// </summary>
	public virtual List<DefendTarget> GetAllDefendTargets()
	{
		var defendTargetList = new List<DefendTarget>();
		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
		{
			if (_dynamicObjectsList[index].GetTypeID() == DynamicObjectData.DEFEND_TARGET_TYPE)
				defendTargetList.Add(_dynamicObjectsList[index] as DefendTarget);
		}

		return defendTargetList;
	}

	#endregion

	/// <summary>
	/// Scans from the end, so it returns the most recently created object of that owner, or null
	/// when the owner has none.
	/// </summary>
	public virtual BaseDynamicObject GetLatestDynamicObject(int ownerID)
	{
		BaseDynamicObject result = null;
		for (var index = _dynamicObjectsList.Count - 1; index >= 0; --index)
		{
			if (_dynamicObjectsList[index].GetOwnerID() == ownerID)
			{
				result = _dynamicObjectsList[index];
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Same newest-first scan, narrowed to one type id; returns null when nothing matches.
	/// </summary>
	public virtual BaseDynamicObject GetLatestDynamicObject(int ownerID, int typeID)
	{
		BaseDynamicObject result = null;
		for (var index = _dynamicObjectsList.Count - 1; index >= 0; --index)
		{
			if (_dynamicObjectsList[index].GetOwnerID() == ownerID && _dynamicObjectsList[index].GetTypeID() == typeID)
			{
				result = _dynamicObjectsList[index];
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Coroutine that pairs the newest local object of this owner and type that is not yet matched
	/// with the server's runtime id. If none exists yet, it yields a frame and retries, up to three
	/// passes, then ends without pairing.
	/// </summary>
	public virtual IEnumerator MatchDynamicObject(int ownerID, int typeID, int serverRuntimeID)
	{
		var tries = 3;
		while (tries-- > 0)
		{
			for (var index = _dynamicObjectsList.Count - 1; index >= 0; --index)
			{
				var cur = _dynamicObjectsList[index];
				// Skipping already-matched objects means repeated announcements for the same owner
				// and type pair successive objects rather than re-pairing the newest one.
				if (!cur.IsMatched() && cur.GetOwnerID() == ownerID && cur.GetTypeID() == typeID)
				{
					cur.SetMatched(serverRuntimeID);
					yield break;
				}
			}

			yield return null;
		}
	}

	/// <summary>
	/// Coroutine that finds the object paired with serverRuntimeID and either abandons it or marks
	/// it for remote destruction. It retries once per frame, up to four passes, then gives up.
	/// </summary>
	public virtual IEnumerator DestroyMatchedThrower(int typeID, int serverRuntimeID, bool isAbandon)
	{
		var tries = 4;

		while (tries-- > 0)
		{
			foreach (BaseDynamicObject obj in _dynamicObjectsList)
			{
				// The matched object is cast to BaseThrower, so only thrower types should carry
				// this pairing.
				if (obj.IsMatched() && obj.MatchWith(serverRuntimeID))
				{
					if (isAbandon)
					{
						(obj as BaseThrower).Abandon();
					} 
					else 
					{
						(obj as BaseThrower).SetDestroyRemote();
					}
					// Leaving right after acting also means the foreach never continues over a
					// list that another step may change.
					yield break;
				}
			}

			yield return null;
		}
	}

	/// <summary>
	/// Returns the first Thrower_1 in creation order paired with that server id, or null when none
	/// is.
	/// </summary>
	public virtual INPCAttackable GetMatchedThrower_1(int serverRuntimeID)
	{
		INPCAttackable result = null;
		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
		{
			if (_dynamicObjectsList[index].GetTypeID() == DynamicObjectData.THROW_A_TYPE && _dynamicObjectsList[index].IsMatched() && _dynamicObjectsList[index].MatchWith(serverRuntimeID))
			{
				result = _dynamicObjectsList[index] as INPCAttackable;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Covers every owner, unlike the owner-filtered lookups below.
	/// </summary>
	public virtual List<INPCAttackable> GetAllThrower_1s()
	{
		var throwerList = new List<INPCAttackable>();
		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
		{
			if (_dynamicObjectsList[index].GetTypeID() == DynamicObjectData.THROW_A_TYPE)
				throwerList.Add(_dynamicObjectsList[index] as INPCAttackable);
		}

		return throwerList;
	}

	/// <summary>
	/// The creation-ordered result is what lets CreateThrower_1 abandon the oldest throwers first.
	/// </summary>
	public virtual List<Thrower_1> GetAllThrower_1sByOwner(int ownerID)
	{
		var thrower_1List = new List<Thrower_1>();
		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
		{
			if (_dynamicObjectsList[index].GetTypeID() == DynamicObjectData.THROW_A_TYPE && _dynamicObjectsList[index].GetOwnerID() == ownerID)
				thrower_1List.Add(_dynamicObjectsList[index] as Thrower_1);
		}

		return thrower_1List;
	}

	/// <summary>
	/// Used by CreateThrower_4's cap and likewise ordered oldest first.
	/// </summary>
	public virtual List<Thrower_4> GetAllThrower_4s(int ownerID)
	{
		var thrower_4List = new List<Thrower_4>();
		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
			{
				if (_dynamicObjectsList[index].GetTypeID() == DynamicObjectData.THROW_D_TYPE && _dynamicObjectsList[index].GetOwnerID() == ownerID)
					thrower_4List.Add(_dynamicObjectsList[index] as Thrower_4);
			}

		return thrower_4List;
	}

	/// <summary>
	/// Used by CreateThrower_5's cap and likewise ordered oldest first.
	/// </summary>
	public virtual List<Thrower_5> GetAllThrower_5s(int ownerID)
	{
		var thrower_5List = new List<Thrower_5>();
		for (var index = 0; index < _dynamicObjectsList.Count; ++index)
			{
				if (_dynamicObjectsList[index].GetTypeID() == DynamicObjectData.THROW_E_TYPE && _dynamicObjectsList[index].GetOwnerID() == ownerID)
					thrower_5List.Add(_dynamicObjectsList[index] as Thrower_5);
			}

		return thrower_5List;
	}
}
