/*
 * Synchronises a two-player PvP match over Unity's legacy networking. OnSerializeNetworkView
 * streams the local player's position, three ammo counts and HP, and on the receiving side fills a
 * PlayerSyncData that UpdateRemotePlayerData later applies to the remote player. That method
 * steers the remote player through a static NetworkPlayerController, which also queues the button
 * RPCs sent by SendLocalPlayerData. Disconnect callbacks on the owning instance end the level
 * once. The remaining RPCs let the server drive the client's copies of NPCs, objects, goods,
 * effects and level end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Last values received from the peer, with fields in the order the stream reads them.
/// </summary>
[System.Serializable]
class PlayerSyncData {
	public float x;
	public float z;
	public int ammo0;
	public int ammo1;
	public int ammo2;
	public float hp;
}

[System.Serializable]
public class MonoNetworkGameManager : MonoBehaviour {
	/// <summary>
	/// Shared by every instance but created only in Awake of the instance whose network view is
	/// mine; button RPCs and remote-player updates all go through it.
	/// </summary>
	[System.NonSerialized]
	private static NetworkPlayerController _netplayerController;
	
	private PlayerSyncData _remotePlayerData;
	/// <summary>
	/// Last state seen per button ID; SendLocalPlayerData only covers IDs 1 to 3, so slot 0 is
	/// never compared.
	/// </summary>
	private int[] _lastButtonStates;
	
	private string _debugString;
	
	private bool _hasDisconnect;

	/// <summary>
	/// Distance rules for UpdateRemotePlayerData, measured in world units between the remote
	/// player's shown position and its last received one.
	/// </summary>
	[System.NonSerialized]
	private static float MOVING_THRESH = 4;
	[System.NonSerialized]
	private static float CATCHUP_THRESH = 40;
	[System.NonSerialized]
	private static float TELEPORT_THRESH = 200;

	/// <summary>
	/// Exists only on the server, since Awake creates it only there; the cache methods below rely
	/// on that.
	/// </summary>
	private List<int> _clientCachedAchievements;
	
	public MonoNetworkGameManager() {
		_lastButtonStates = new int[] {GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE, GlobalVars.BUTTON_INACTIVE};
		_debugString = string.Empty;
	}

	public static NetworkPlayerController GetNetworkPlayerController() {
		// Rebinds the controller to the level's current remote player on every call before handing
		// it out.
		_netplayerController.SetPlayer(MonoBasicLevel.levelManager.GetRemotePlayer());
		return _netplayerController;
	}

	public virtual void Awake () {
		if (networkView.isMine) {
			_netplayerController = new NetworkPlayerController();
		}

		_remotePlayerData = new PlayerSyncData();

		if (Network.isServer) {
			_clientCachedAchievements = new List<int>();
		}
	}

	public virtual void OnNetworkInstantiate(NetworkMessageInfo info) {
		// The server drops RPCs buffered for this view as soon as it is instantiated, so they are
		// not replayed to later connections.
		if (Network.isServer) {
			Network.RemoveRPCs(networkView.viewID);
		}

		// Only the peer's copy registers itself as the remote player's network manager; with no
		// level manager yet, registration is skipped.
		if (!networkView.isMine) {
			if (MonoBasicLevel.levelManager == null) {
				return;
			}
			MonoBasicLevel.levelManager.GetPlayerManager().SetRemotePlayerNetworkManager(this);
		}
	}
	
	public virtual void UpdateRemotePlayerData() {
		// While IsStart reports true, nothing is applied.
		if (MonoBasicLevel.levelManager.IsStart()) {
			return;
		}
		
		BasicPlayer remotePlayer = MonoBasicLevel.levelManager.GetRemotePlayer();
		Vector3 currentPos = remotePlayer.GetTransform().position;

		// The gap runs from the shown position to the received one. Example: a gap of x 30 and z
		// 40 gives dist 50 and an angle of 53 degrees, so the player is marked moving and, being
		// over 40 but not over 200, moves at double speed.
		float xDiff = _remotePlayerData.x - currentPos.x;
		float zDiff = _remotePlayerData.z - currentPos.z;
		
		float dist = Mathf.Sqrt(zDiff*zDiff + xDiff*xDiff);
		
		_netplayerController.SetMoveAngle((int) (Mathf.Atan2(zDiff, xDiff) * Mathf.Rad2Deg));
		_netplayerController.SetMoving(dist > MOVING_THRESH);

		// Checked from the largest threshold down: over 200 snaps to the received position, over
		// 40 doubles move speed, otherwise normal speed is restored.
		if (dist > TELEPORT_THRESH) {
			remotePlayer.ForcePlayerPosition(_remotePlayerData.x, _remotePlayerData.z);
		} else if (dist > CATCHUP_THRESH) {
			remotePlayer.SetMoveSpeed(PlayerData.MOVE_SPEED*2);
		} else {
			remotePlayer.ResetMoveSpeed();
		}

		// Ammo and HP are copied from the last received values with no smoothing.
		remotePlayer.SetAmmo(0, _remotePlayerData.ammo0);
		remotePlayer.SetAmmo(1, _remotePlayerData.ammo1);
		remotePlayer.SetAmmo(2, _remotePlayerData.ammo2);
		remotePlayer.SetHP(_remotePlayerData.hp);
	}
		
	public virtual void SendLocalPlayerData() {
		BasicPlayer localPlayer = MonoBasicLevel.levelManager.GetPlayer();
		IController localController = localPlayer.GetController();
			
		// An RPC goes out only when a button's state differs from the last one seen; since all
		// states start inactive, a button already pressed on the first call is sent.
		for (int i = 1; i < 4; i++) {
			int buttonState = localController.GetButtonStateByID(i);
			if (buttonState != _lastButtonStates[i]) {
				networkView.RPC("ButtonEvent", RPCMode.Others, i, buttonState, localPlayer.IsFaceLeft());
			}
			_lastButtonStates[i] = buttonState;
		}
	}
	
	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) {
		// Write and read sides must keep the same order: x, z, the three ammo counts, then HP, or
		// the peer reads values into the wrong fields.
		if (stream.isWriting) {
			PlayerSyncData data = new PlayerSyncData();
			
			Vector3 localPlayerPos = MonoBasicLevel.levelManager.GetPlayer().GetTransform().position;
			IController localController = MonoBasicLevel.levelManager.GetPlayer().GetController();
				
			stream.Serialize(ref localPlayerPos.x);
			stream.Serialize(ref localPlayerPos.z);

			// Expects at least three weapon states, indexed 0 to 2.
			BasePlayerState[] states = MonoBasicLevel.levelManager.GetPlayer().GetAllWeaponStates();
			int ammo0 = states[0].GetAmmo();
			int ammo1 = states[1].GetAmmo();
			int ammo2 = states[2].GetAmmo();
				
			stream.Serialize(ref ammo0);
			stream.Serialize(ref ammo1);
			stream.Serialize(ref ammo2);

			float hp = MonoBasicLevel.levelManager.GetPlayer().GetHP();
			stream.Serialize(ref hp);
		} else {
			
			// Reading fills the shared PlayerSyncData in place, and UpdateRemotePlayerData
			// consumes it later.
			stream.Serialize(ref _remotePlayerData.x);
			stream.Serialize(ref _remotePlayerData.z);

			stream.Serialize(ref _remotePlayerData.ammo0);
			stream.Serialize(ref _remotePlayerData.ammo1);
			stream.Serialize(ref _remotePlayerData.ammo2);
			stream.Serialize(ref _remotePlayerData.hp);
		}
	}

	public virtual void OnGUI() {
	}

	public virtual void Update() {
	}

	/// <summary>
	/// Any player that connects while this object exists is turned away: its buffered RPCs are
	/// removed, it is told through ClientCloseConnection to disconnect itself, and the connection
	/// is then closed with notification.
	/// </summary>
	public virtual void OnPlayerConnected(NetworkPlayer player) {
		Network.RemoveRPCs(player);
		networkView.RPC("ClientCloseConnection", player);
		Network.CloseConnection(player, true);
	}

	public virtual void OnPlayerDisconnected(NetworkPlayer player) {
		// Only the tracked remote player's disconnect is handled; all others are ignored.
		if (player != PvPGeneralLogic.GetRemoteNetworkPlayer()) {
			return;
		}
		//Server disconnect
		if (networkView.isMine) {
			// A level that has already ended is left alone, so the end is not triggered twice.
			if (MonoBasicLevel.levelManager.IsEnd()) {
				return;
			}
			OnDropConnection();
		}
	}
	
	public virtual void OnDisconnectedFromServer(NetworkDisconnection mode) {
		//Client disconnect
		if (networkView.isMine) {
			if (MonoBasicLevel.levelManager.IsEnd()) {
				return;
			}
			OnDropConnection();
		}
	}

	/// <summary>
	/// Ends the level with the disconnect reason, then stops sending on group 0 and halts the
	/// message queue so no further network messages or RPCs are handled.
	/// </summary>
	private void OnDropConnection(){
		MonoBasicLevel.levelManager.LevelToEnd(LevelManager.LEVEL_END_DISCONNECT, false);
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
	}

	public virtual void CacheClientAchievement(int achievement) {
		_clientCachedAchievements.Add(achievement);
	}

	public virtual List<int> GetCachedClientAchievements() {
		return _clientCachedAchievements;
	}

	/// <summary>
	/// On the server the buffered RPCs are removed directly; a client forwards the same request to
	/// the server, which then takes the first branch.
	/// </summary>
	[RPC]
	public virtual void RemoveBufferedPRCs(NetworkViewID viewID) {
		if (Network.isServer) {
			Network.RemoveRPCs(viewID);
		} else {
			networkView.RPC("RemoveBufferedPRCs", RPCMode.Server, viewID);
		}
	}

	[RPC]
	public virtual void PlayerDie() {
		MonoBasicLevel.levelManager.GetRemotePlayer().SetDie();
	}

	[RPC]
	public virtual void NotifyRevive() {
		MonoBasicLevel.levelManager.GetRemotePlayer().Revive();
	}

	[RPC]
	public virtual void NotifySkipRevive() {
		MonoBasicLevel.levelManager.GetRemotePlayer().SkipRevive();
	}

	[RPC]
	public virtual void NotifyAttackEffects(bool showActionEffect) {
		MonoBasicLevel.levelManager.GetRemotePlayer().BeAttackEffects(showActionEffect);
	}

	/// <summary>
	/// Received button changes are queued on the shared controller that drives the remote player.
	/// </summary>
	[RPC]
	public virtual void ButtonEvent(int btnID, int @event, bool facingLeft) {
		_netplayerController.AddButtonEvent(btnID, @event, facingLeft);
	}

	/// <summary>
	/// Two-step handshake: the side receiving this sets the start flag, then tells the other side
	/// to set its own.
	/// </summary>
	[RPC]
	public virtual void RemoteLevelStartClient() {
		PvPGeneralLogic.REMOTE_LEVEL_START = true;
		networkView.RPC("RemoteLevelStartServer", RPCMode.Others);
	}

	[RPC]
	public virtual void RemoteLevelStartServer() {
		PvPGeneralLogic.REMOTE_LEVEL_START = true;
	}

	[RPC]
	public virtual void NotifyClientBeAttack(float attackValue, bool showActionEffect) {
		// This and every other handler with the same check runs on the client only; on the server
		// it throws INVALID_STATE_EXCEPTION.
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetPlayer().BeAttackClient(attackValue, showActionEffect);
	}

	[RPC]
	public virtual void CreateNPCRemote(NetworkViewID allocatedViewID, int attackTargetID, int typeID, int bornX, int bornZ, bool skipBorn, int runtimeID, string eliteTypeStr, string dropStr, bool isMirror) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// The attack target is looked up by runtime ID and cast to INPCAttackable before the NPC
		// is built from the spawn data sent by the server.
		MonoBasicLevel.levelManager.GetNPCManager().CreateNPCRemote(allocatedViewID,
				 													(INPCAttackable) MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(attackTargetID), 
		                                                            typeID, bornX, bornZ, skipBorn, runtimeID, eliteTypeStr, dropStr, isMirror);
	}

	[RPC]
	public virtual void DestroyNPCRemote(int runtimeID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		BaseNPC npc = MonoBasicLevel.levelManager.GetNPCManager().GetNPCByRuntimeID(runtimeID);
		// Unknown NPCs and those already marked are skipped, so a repeated destroy message does
		// nothing.
		if (npc == null || npc.IsToBeDestory()) {
			return;
		}
		npc.SetToBeDestroyed();
	}

	[RPC]
	public virtual IEnumerator DestroyDynamicObject(int ownerID, int typeID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		BaseDynamicObject dynamicObject = null;
		// The matching object may not exist locally yet, so the lookup runs up to three times and
		// yields one frame after each miss; if all three miss, nothing is destroyed.
		for (	int tries = 3;
				tries > 0;
				tries--) {
			dynamicObject = MonoBasicLevel.levelManager.GetDynamicObjectManager().GetLatestDynamicObject(ownerID, typeID);
			if (dynamicObject != null) {
				break;
			}
			yield return null;
		}

		if (dynamicObject != null) {
			dynamicObject.SetDestroyRemote();
		}
	}

	[RPC]
	public virtual void CreateContainerRemote(int typeID, int bornX, int bornZ, int runtimeID, string dropStr, bool drop) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetStaticObjectManager().CreateContainerRemote(typeID, bornX, bornZ, runtimeID, dropStr, drop);
	}

	[RPC]
	public virtual void NotifyHitContainer(int runtimeID, bool attackFaceLeft, float attackValue) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		BaseContainer container = MonoBasicLevel.levelManager.GetStaticObjectManager().GetStaticObjectByRuntimeID(runtimeID) as BaseContainer;
		container.HandleHit(attackFaceLeft, attackValue);
	}

	[RPC]
	public virtual int CreateGoodRemote(int typeID, int bornX, int bornZ, int runtimeID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetStaticObjectManager().CreateGoodRemote(typeID, bornX, bornZ, runtimeID);
		return 0;
	}

	[RPC]
	public virtual void TakeGoodRemote(int playerID, int goodID, int typeID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(playerID).TakeGoodRemote(typeID, goodID);
	}

	[RPC]
	public virtual void CreateAreaRemote(int typeID, int bornX, int bornZ, int runtimeID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetStaticObjectManager().CreateAreaRemote(typeID, bornX, bornZ, runtimeID);
	}

	[RPC]
	public virtual void NotifyLevelToEnd(bool win, string earnedAchievementList) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// The achievement list arrives as a string and is converted back to ints; a null result
		// skips the triggers, but the level still ends.
		List<int> achievementList = ListUtils.ConvertStringToIntList(earnedAchievementList);
		if (achievementList != null) {
			for (int i = 0; i < achievementList.Count; i++) {
				//Since the old achievement will not be trigger, we need to trigger it on the client side
				AchivementGeneralLogic.TriggerAchivement(1, achievementList[i], false);
			}
		}
		MonoBasicLevel.levelManager.LevelToEndRemote(win);
	}

	[RPC]
	public virtual void NotifyClientRetreat(int playerID, int retreatDistance, float retreatRadian) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(playerID).SetRetreat(retreatDistance, retreatRadian);
	}

	[RPC]
	public virtual void ActUntouchableEffects(int playerID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(playerID).ActUntouchEffect();
	}

	[RPC]
	public virtual void NotifyMatchDynamicObject(int ownerID, int typeID, int runtimeID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// MatchDynamicObject runs as a coroutine on this component.
		StartCoroutine(MonoBasicLevel.levelManager.GetDynamicObjectManager().MatchDynamicObject(ownerID, typeID, runtimeID));
	}

	[RPC]
	public virtual void NotifyAbandonThrower(int typeID, int runtimeID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// Abandon and explode both go through DestroyMatchedThrower and differ only in the final
		// flag: true here, false for explode.
		StartCoroutine(MonoBasicLevel.levelManager.GetDynamicObjectManager().DestroyMatchedThrower(typeID, runtimeID, true));
	}

	[RPC]
	public virtual void NotifyExplodeThrower(int typeID, int runtimeID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		StartCoroutine(MonoBasicLevel.levelManager.GetDynamicObjectManager().DestroyMatchedThrower(typeID, runtimeID, false));
	}

	[RPC]
	public virtual void NotifyClientSprayHealed(float attack) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		Debug.Log("RECEIVE HEALED!!!");
		// The heal amount arrives as attack and is added to the local player's HP before the medic
		// particle is shown.
		MonoBasicLevel.levelManager.GetPlayer().IncreaseHPByValue(attack);
		MonoBasicLevel.levelManager.GetPlayer().ShowMedicParticle();
	}

	/// <summary>
	/// Sent by the server from OnPlayerConnected; the receiving client disconnects itself.
	/// </summary>
	[RPC]
	public virtual void ClientCloseConnection() {
		Network.Disconnect();
	}

	/// <summary>
	/// Chaos and halt are set and cleared per player by runtime ID, through matching pairs of RPCs.
	/// </summary>
	[RPC]
	public virtual void EliteChaosRemote(int playerID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(playerID).SetChaos();
	}

	[RPC]
	public virtual void EliteUnsetChaosRemote(int playerID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(playerID).UnsetChaos();
	}

	[RPC]
	public virtual void EliteHaltRemote(int playerID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(playerID).SetHalt();
	}
	
	[RPC]
	public virtual void EliteUnsetHaltRemote(int playerID) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		MonoBasicLevel.levelManager.GetPlayerManager().GetPlayerByRuntimeID(playerID).UnsetHalt();
	}

	[RPC]
	public virtual void EliteMirrorSetHP(int npcID, float value) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		BaseNPC npc = MonoBasicLevel.levelManager.GetNPCManager().GetNPCByRuntimeID(npcID);
		// An NPC not found locally is ignored.
		if (npc != null) {
			npc.GetHP().SetValue(value);
		}
	}

	[RPC]
	public virtual void EliteMirrorNPC40SetShieldHP(int npcID, float value) {
		if (Network.isServer) {
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		// The as cast yields null for an NPC of any other type, which is then ignored just like a
		// missing one.
		NPC_40 npc = MonoBasicLevel.levelManager.GetNPCManager().GetNPCByRuntimeID(npcID) as NPC_40;
		if (npc != null) {
			npc.GetShieldHP().SetValue(value);
		}
	}
}
