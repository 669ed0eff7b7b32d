/*
 * Keeps every live NPC, spawns new ones either at once or through a timed queue, and runs them
 * each frame. Core drains the due queue entries, culls NPCs that left the level bounds or were
 * flagged, updates the rest, advances the shrinking spawn zone, and then resets the per-frame
 * spawn stagger. Every creation overload ends in the nine-argument CreateNPC, which checks static
 * collisions, builds the concrete NPC type and, on a PvP server, mirrors the spawn to the other
 * peers by RPC. Runtime IDs come from one counter, so queued and live NPCs share a single ID
 * space.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NPCManager
{
	private int _sequenceID;
	/// <summary>
	/// Live NPCs. Entries are removed in Core once destroyed, so every entry refers to an NPC not
	/// yet torn down.
	/// </summary>
	private List<BaseNPC> _npcList;
	private float _npcGenerateLeftX;
	private float _npcGenerateRightX;
	private float _npcGenerateShrinkVelocity;
	private bool _npcGeneratorActive;
	/// <summary>
	/// Pending spawns. Each entry carries its spawn time and the runtime ID it was already given.
	/// </summary>
	private List<ToCreateNPCMeta> _createList;
	/// <summary>
	/// Set whenever an entry is queued, so Core re-sorts the queue only on frames that added
	/// something.
	/// </summary>
	private bool _addNewNPCInFuture;
	
	public NPCManager ()
	{
		this._npcList = new List<BaseNPC> ();
		Init ();
	}
	
	[NonSerialized]
	private static float DEALY_TIME_SLIDE = 0.1f;
	/// <summary>
	/// Grows by DEALY_TIME_SLIDE with each non-immediate CreateNPC call and is cleared at the end
	/// of Core, so it counts the calls since the last frame.
	/// </summary>
	private float _autoDealyTime;
	
	private void Init ()
	{
		this._npcGenerateLeftX = 0;
		this._npcGenerateRightX = 0;
		this._npcGenerateShrinkVelocity = 0;
		this._npcGeneratorActive = false;
		this._createList = new List<ToCreateNPCMeta> ();
		this._sequenceID = 0;
		this._autoDealyTime = 0;
	}
	
	public virtual void CacheUp ()
	{
		// Preloads the prefab of each NPC type the level design lists. An unknown type ID throws
		// here rather than later, at spawn time.
		int[] typeList = MonoBasicLevel.levelManager.GetLevelDesign ().GetNPCTypeList ();
		for (int i = 0; i < typeList.Length; i++) {
			var typeID = typeList [i];
			if (typeID == NPCData.NPC_01_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_01_TYPE]);
			} else if (typeID == NPCData.NPC_10_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_10_TYPE]);
			} else if (typeID == NPCData.NPC_20_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_20_TYPE]);
			} else if (typeID == NPCData.NPC_30_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_30_TYPE]);
			} else if (typeID == NPCData.NPC_40_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_40_TYPE]);
			} else if (typeID == NPCData.NPC_50_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_50_TYPE]);
			} else if (typeID == NPCData.NPC_60_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_60_TYPE]);
			} else if (typeID == NPCData.NPC_70_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_70_TYPE]);
			} else if (typeID == NPCData.NPC_80_TYPE) {
				Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_80_TYPE]);
			} else {
				throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);				
			}
		}
	}
	
	public virtual void Core ()
	{
		// Entries are sorted only when new ones were added since the last frame.
		if (this._addNewNPCInFuture) {
			this._addNewNPCInFuture = false;
			this._createList.Sort (ToCreateNPCMeta.Compare);
		}
		
		for (int i = 0; i < this._createList.Count; i++) {
			// Each due entry goes back through the non-immediate CreateNPC path with its stored
			// runtime ID. If several come due in one frame, only the first is built; later ones
			// are requeued 0.2 s, 0.3 s and so on ahead, keeping the same ID.
			if (this._createList [i].GetCreateTime () < Time.time) {
				ToCreateNPCMeta npcMeta = this._createList [i] as ToCreateNPCMeta;
				CreateNPC (npcMeta.GetTypeID (), (int)npcMeta.GetBornX (), (int)npcMeta.GetBornZ(), npcMeta.IsSkipBorn(), npcMeta.GetRuntimeID(), npcMeta.GetEliteTypeList(), npcMeta.GetDropList(), npcMeta.GetIsMirror());
				this._createList.RemoveAt (i);
				// Step back one index so the entry that shifted into this slot is not skipped.
				i--;
			}
		}
		
		// NPCs farther than OBJECT_REMOVE_RANGE outside the level's left or right edge are culled.
		float removeLeftX = MonoBasicLevel.levelManager.GetLevelLeftX () - LevelConstants.OBJECT_REMOVE_RANGE;
		float removeRightX = MonoBasicLevel.levelManager.GetLevelRightX () + LevelConstants.OBJECT_REMOVE_RANGE;
		bool removedAny = false;
		for (int i = 0; i < this._npcList.Count; i++) {
			float npcX = this._npcList [i].GetPosition ().x;
			if (npcX < removeLeftX || npcX > removeRightX) {
				this._npcList [i].SetToBeDestroyed ();
				// On a PvP server, clients are told to drop the same NPC by its runtime ID.
				if (MonoBasicLevel.levelManager.IsPvPLevel () && Network.isServer) {
					MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("DestroyNPCRemote", RPCMode.Others, this._npcList [i].GetRuntimeID ());
				}
			}
			// This also catches NPCs flagged for destruction elsewhere, not only those culled
			// above.
			if (this._npcList [i].IsToBeDestory ()) {
				this._npcList [i].Destory ();
				this._npcList [i] = null;
				this._npcList.RemoveAt (i);
				removedAny = true;
				i--;
			}
		}
		// A full garbage collection is forced only on frames where at least one NPC was torn down.
		if (removedAny) {
			GC.Collect ();
		}
		
		for (int i = 0; i < this._npcList.Count; i++) {
			this._npcList [i].Core ();
		}
		this.NPCGeneratorUpdate ();
		// Clearing the stagger here means the first non-immediate spawn request of the next frame
		// is built at once.
		this._autoDealyTime = 0;
	}
	
	private void NPCGeneratorUpdate ()
	{
		if (!this._npcGeneratorActive) { 
			return;
		}
		// Both edges move inward by shrinkVelocity per second. For example, left 0, right 100 and
		// velocity 10 become 10 and 90 after one second. The exception is thrown once the edges
		// meet while the zone is still active.
		if (this._npcGenerateLeftX < this._npcGenerateRightX) {
			this._npcGenerateLeftX += this._npcGenerateShrinkVelocity * Time.deltaTime;
			this._npcGenerateRightX -= this._npcGenerateShrinkVelocity * Time.deltaTime;
		} else {
			throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		var playerX = MonoBasicLevel.levelManager.GetPlayer ().GetPosition ().x;
		// Leaving past either edge turns the zone off and tells the level design which side the
		// player left by: true for right, false for left.
		if (playerX > this._npcGenerateRightX) {
			this._npcGeneratorActive = false;
			MonoBasicLevel.levelManager.GetLevelDesign ().NPCGeneratorOnTrigger (true);
		} else if (playerX < this._npcGenerateLeftX) {
			this._npcGeneratorActive = false;
			MonoBasicLevel.levelManager.GetLevelDesign ().NPCGeneratorOnTrigger (false);
		}
	}
	
	public virtual void GizmoCore ()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine (new Vector3 (this._npcGenerateRightX, 0, 0 ), new Vector3 (this._npcGenerateRightX, GlobalVars.GetScreenHeight(), 0));
		Gizmos.DrawLine (new Vector3 (this._npcGenerateLeftX, 0, 0 ), new Vector3 (this._npcGenerateLeftX, GlobalVars.GetScreenHeight(), 0));
	}
	
	/// <summary>
	/// Returns true when the point lies within any active NPC's creation radius, measured in the XZ
	/// plane. For example, an NPC at (3, 4) with radius 5 hits a test point at (0, 0), because the
	/// distance is exactly 5.
	/// </summary>
	public virtual bool TestAllNPCCollision (float testX, float testZ)
	{	
		for (int i = 0; i < this._npcList.Count; i++) {
			if (!this._npcList [i].IsActive ()) {
				continue;
			}
			Vector3 npcPos = this._npcList [i].GetPosition ();
			float diffX = npcPos.x - testX;
			float diffZ = npcPos.z - testZ;
			float diffDist = Mathf.Sqrt (diffX * diffX + diffZ * diffZ);
			if (diffDist <= this._npcList [i].GetCreateCollisionRadius ()) {
				return true;
			}
		}
		return false;
	}
	
	public virtual int CreateNPC (int typeID, int bornX, int bornZ, bool skipBorn, List<int> eliteTypeList, List<int> dropList, bool isMirror)
	{
		int runtimeID = GenerateNextNPCRuntimeID ();
		return this.CreateNPC(typeID, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, isMirror, isMirror);
	}
	
	public virtual int CreateNPC (int typeID, int bornX, int bornZ, bool skipBorn, List<int> eliteTypeList, List<int> dropList)
	{
		int runtimeID = GenerateNextNPCRuntimeID ();
		return this.CreateNPC(typeID, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, false, false);
	}
	
	/// <summary>
	/// Bypasses the per-frame stagger, so the NPC is built in this call unless a static collision
	/// blocks it.
	/// </summary>
	protected virtual int CreateNPCImmediately (int typeID, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isMirror)
	{
		return CreateNPC(typeID, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, true, isMirror);
	}
	
	protected virtual int CreateNPC (int typeID, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isMirror)
	{		
		return CreateNPC(typeID, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, false, isMirror);
	}
	
	protected virtual int CreateNPC (int typeID, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList)
	{		
		return CreateNPC(typeID, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, false, false);
	}
	
	/// <summary>
	/// Client side of the server's CreateNPCRemote RPC. It rebuilds the elite and drop lists from
	/// the strings the server sent, spawns immediately with the server's runtime ID, then binds the
	/// NPC to the server-allocated network view and attack target.
	/// </summary>
	public virtual int CreateNPCRemote(NetworkViewID allocatedViewID, INPCAttackable attackTarget, int typeID, int bornX, int bornZ, bool skipBorn, int runtimeID, string eliteTypeStr, string dropStr, bool isMirror)
	{
		var eliteTypeList = ListUtils.ConvertStringToIntList(eliteTypeStr);	
		var dropList = ListUtils.ConvertStringToIntList(dropStr);
		var newRuntimeID = this.CreateNPCImmediately (typeID, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, isMirror);
		BaseNPC npc = GetNPCByRuntimeID(newRuntimeID);
		npc.SetupNetworkSync(allocatedViewID);
		npc.SetAttackTarget(attackTarget);
		return newRuntimeID;
	}
	
	protected virtual int CreateNPC (int typeID, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool immediately, bool isMirror)
	{
		// Stagger example: the first call after Core's reset raises the delay from 0 to 0.1, and
		// 0.1 minus 0.1 is 0, so the NPC is built now. A second call raises it to 0.2, so that NPC
		// is queued for Time.time + 0.2, a third for Time.time + 0.3, and so on.
		if (!immediately ) {
			this._autoDealyTime += DEALY_TIME_SLIDE;
			if (this._autoDealyTime - DEALY_TIME_SLIDE != 0) {
				float spawnTime = Time.time + this._autoDealyTime;
				ToCreateNPCMeta metaData = new ToCreateNPCMeta (spawnTime, typeID, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, isMirror);
				this._createList.Add (metaData);
				this._addNewNPCInFuture = true;
				// Queued requests return their ID before any collision check. The static collision
				// test runs only when the entry comes due.
				return metaData.GetRuntimeID ();
			}
		}
		
		// Returns 0 instead of an ID when a static collision object occupies the spawn point.
		if (MonoBasicLevel.levelManager.GetStaticObjectManager ().TestAllCollisionObjectCollision (bornX, bornZ)) {
			return 0;
		}       
		BaseNPC newNPC = null;
		var newNPCTypeID = typeID;
		if (newNPCTypeID == NPCData.NPC_01_TYPE) {
			// The flag passed after dropList is true outside PvP, or on the PvP server, and false
			// on PvP clients.
			newNPC = new NPC_01 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_01_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else if (newNPCTypeID == NPCData.NPC_10_TYPE) {
			newNPC = new NPC_10 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_10_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else if (newNPCTypeID == NPCData.NPC_20_TYPE) {
			newNPC = new NPC_20 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_20_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else if (newNPCTypeID == NPCData.NPC_30_TYPE) {
			newNPC = new NPC_30 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_30_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else if (newNPCTypeID == NPCData.NPC_40_TYPE) {
			newNPC = new NPC_40 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_40_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else if (newNPCTypeID == NPCData.NPC_50_TYPE) {
			newNPC = new NPC_50 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_50_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else if (newNPCTypeID == NPCData.NPC_60_TYPE) {
			newNPC = new NPC_60 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_60_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else if (newNPCTypeID == NPCData.NPC_70_TYPE) {
			newNPC = new NPC_70 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_70_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else if (newNPCTypeID == NPCData.NPC_80_TYPE) {
			newNPC = new NPC_80 (Resources.Load (NPCData.RESOURCES_PATH [NPCData.NPC_80_TYPE]) as GameObject, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, !MonoBasicLevel.levelManager.IsPvPLevel() || (MonoBasicLevel.levelManager.IsPvPLevel() && Network.isServer), isMirror);
		} else {
			throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		if (MonoBasicLevel.levelManager.IsPvPLevel () && Network.isServer) {
			Debug.Log("Call Create NPC Remote");
			NetworkViewID allocatedViewID = Network.AllocateViewID();
			var targetID = (newNPC.GetAttackTarget() as BasicPlayer).GetRuntimeID();
			newNPC.SetupNetworkSync(allocatedViewID);
			// The server allocates the network view and sends clients the target player's ID, the
			// same runtime ID and the lists flattened to strings. The cast assumes the NPC's
			// attack target is a BasicPlayer.
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("CreateNPCRemote", RPCMode.Others, allocatedViewID, targetID, typeID, bornX, bornZ, skipBorn, runtimeID, ListUtils.ConvertIntListToString (eliteTypeList), ListUtils.ConvertIntListToString (dropList), newNPC.IsMirror());
		}
		
		newNPC.InitElite ();
		
		if (GlobalVars.SHOW_DAMAGE_TEXT) {
			MonoGizmoManager.GetInstance ().StickNPCHealth (newNPC);
		}
		
		if (newNPC != null) {
			this._npcList.Add (newNPC);
			PlayCVLogic ();
			return newNPC.GetRuntimeID();
		}
		
		return 0;
	}
	
	private void PlayCVLogic ()
	{
		// Plays the single-NPC voice cue while 1–3 NPCs are alive and the crowd cue above 5. At 4
		// or 5 NPCs no cue plays.
		if (this._npcList.Count > 0 && this._npcList.Count < 4) {
			MonoBasicLevel.levelManager.GetPlayer ().GetCVManager ().PlayNewNPCSound();
		} else if(this._npcList.Count > 5) {
			MonoBasicLevel.levelManager.GetPlayer ().GetCVManager ().PlayNewNPCCrowdSound();
		}
	}
	
	/// <summary>
	/// Always queues the spawn, even with a delay of zero. The NPC can therefore appear no earlier
	/// than the next Core pass after Time.time + delay.
	/// </summary>
	public virtual int CreateNPC (int typeID, int bornX, int bornZ, float delay, bool skipBorn, List<int> eliteTypeList, List<int> dropList, bool isMirror)
	{
		float spawnTime = Time.time + delay;
		ToCreateNPCMeta metaData = new ToCreateNPCMeta (spawnTime, typeID, bornX, bornZ, skipBorn, this.GenerateNextNPCRuntimeID(), eliteTypeList, dropList, isMirror);
		this._createList.Add (metaData);
		this._addNewNPCInFuture = true;
		return metaData.GetRuntimeID ();
	}
	
	/// <summary>
	/// Starts the shrinking spawn zone polled by NPCGeneratorUpdate. It throws on reversed bounds
	/// or a negative velocity.
	/// </summary>
	public virtual void CreateNPCGenerator (float leftX, float rightX, float shrinkVelocity)
	{
		if (leftX > rightX || shrinkVelocity < 0) {
			throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);	
		}
		this._npcGenerateLeftX = leftX;
		this._npcGenerateRightX = rightX;
		this._npcGenerateShrinkVelocity = shrinkVelocity;
		this._npcGeneratorActive = true;
	}
	
	public virtual List<BaseNPC> GetAllNPCs ()
	{
		// Returns the live list itself, so callers see the removals Core makes and must not change
		// it while Core runs.
		return this._npcList;
	}
	
	public virtual List<BaseNPC> GetAllNPCsClone()
	{
		// Shallow copy: the same NPC objects in a separate list, so callers can iterate while NPCs
		// are added or removed.
		List<BaseNPC> retList = new List<BaseNPC>();
		for(int i = 0; i < this._npcList.Count; i++)
		{
			retList.Add(this._npcList[i]);
		}
		
		return retList;
	}
	
	public virtual BaseNPC GetNPCByRuntimeID (int runtimeID)
	{
		for (int i = 0; i < this._npcList.Count; i++) {
			if (this._npcList [i].GetRuntimeID () == runtimeID) {
				return this._npcList [i];
			}
		}
		return null;
	}
	
	private int GenerateNextNPCRuntimeID ()
	{
		this._sequenceID++;
		// The counter is ORed with the NPC prefix, so the first ID has sequence 1, and NPC IDs
		// stay apart from player IDs built the same way with their own prefix.
		return this._sequenceID | LevelConstants.NPC_RUNTIME_ID_PREFIX;
	}
	
	/// <summary>
	/// A dying NPC counts as not alive. A queued NPC that has not spawned yet counts as alive. An
	/// unknown ID returns false.
	/// </summary>
	public virtual bool IsNPCAlive (int runtimeID)
	{
		for (int i = 0; i < this._npcList.Count; i++) {
			if (this._npcList [i].GetRuntimeID () == runtimeID) {
				if (this._npcList [i].IsDying()) {
					return false;
				}
				return true;
			}
		}
		for (int i = 0; i < this._createList.Count; i++) {
			if (this._createList [i].GetRuntimeID () == runtimeID) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Turns every NPC into a locally driven one and retargets it at the level's player, dropping
	/// the previous attack target first.
	/// </summary>
	public virtual void SetAllLocal()
	{
		foreach(BaseNPC npc in this._npcList)
		{
			npc.SetIsLocal(true);
			npc.CancelAttackTarget();
			npc.SetAttackTarget(MonoBasicLevel.levelManager.GetPlayer());
		}
	}
}
