/*
 * Carries the two players from the multiplayer room into a PvP level over Unity's legacy
 * networking. ServerSetupGame starts a handshake: the client stores the host's serialized profile,
 * waits for the room manager, fires its ReadyCallback, then sends its own profile back for the
 * host to store and report the same way. ServerStartupGame then has both sides run
 * NetworkLoadLevel with the same stage data, after which the object destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MonoInRoomNetworkManager : MonoBehaviour
{
	private System.Action<RemotePlayerMetaData> _readyCallback;

	public virtual void Awake()
	{
		// The object is kept alive across scene loads so NetworkLoadLevel can keep running while
		// the level replaces the room; LobbyToMapButton looks up the name set here to destroy it.
		DontDestroyOnLoad(this);
		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);
		name = "InRoomNetworkManager";
	}

	public virtual void ServerStartupGame(MultiplayerStageData stageData)
	{
		MasterServer.UnregisterHost();
		// Unregistering and setting maxConnections to 0 stops further players joining once the
		// game starts.
		Network.maxConnections = 0;
		
		int stageLevel = stageData.stageLevel;
		int stageType = stageData.stageType;
		int randSeed = stageData.randSeed;
		
		// A stageType of 0 or below sends and loads nothing; otherwise the remote player gets the
		// same type, level and seed by RPC while the host runs the same coroutine locally, so both
		// build the same level.
		if (stageType > 0)
		{	
			networkView.RPC("NetworkLoadLevel", PvPGeneralLogic.GetRemoteNetworkPlayer(), stageType, stageLevel, randSeed);
			StartCoroutine(NetworkLoadLevel(stageType, stageLevel, randSeed));
		}
	}
	
	public virtual void ServerSetupGame()
	{
		string serialStrLocal = GeneralLogicManager.SerializeAll();
			
		networkView.RPC("SetupRemotePlayerForLevelClient", PvPGeneralLogic.GetRemoteNetworkPlayer(), serialStrLocal);
		Debug.Log("Start Seting Up");
	}
	
	[RPC]
	public virtual IEnumerator SetupRemotePlayerForLevelClient(string serialStr)
	{
		RemotePlayerMetaData remotePlayerMetaData =  new RemotePlayerMetaData(serialStr);
		
		PvPGeneralLogic.SetRemotePlayerID(remotePlayerMetaData.GetUserID());
		PvPGeneralLogic.SetRemotePlayerNickName(remotePlayerMetaData.GetUserNickName());
		PvPGeneralLogic.SetRemotePlayerExpLevel(remotePlayerMetaData.GetExpLevel());
		PvPGeneralLogic.SetClothEquipedList(remotePlayerMetaData.GetCostumeEqupied());
		PvPGeneralLogic.SetWeaponEquipedList(remotePlayerMetaData.GetWeaponEquipedList());
		PvPGeneralLogic.SetWeaponGradeList(remotePlayerMetaData.GetWeaponGradeList());
		PvPGeneralLogic.SetPossiveStateList(remotePlayerMetaData.GetPossiveStateList());
		PvPGeneralLogic.SetPossiveGradeList(remotePlayerMetaData.GetPossiveGradeList());
		
		Debug.Log("ReciveServer");

		// Polls every half second until the room scene exists, because the callback lives on its
		// room manager.
		while (GameObject.Find("MultiPlayerRoomManager") == null)
			yield return new WaitForSeconds (0.5f);
			
		_readyCallback = (GameObject.Find("MultiPlayerRoomManager").GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).ReadyCallback;
		_readyCallback(remotePlayerMetaData);
		
		yield return null;
		
		string serialStrLocal = GeneralLogicManager.SerializeAll();
		
		networkView.RPC("SetupRemotePlayerForLevelServer", RPCMode.Server, serialStrLocal);
		Debug.Log("CallServer");
	}
	
	[RPC]
	public virtual void SetupRemotePlayerForLevelServer(string serialStr)
	{
		RemotePlayerMetaData remotePlayerMetaData =  new RemotePlayerMetaData(serialStr);
		
		PvPGeneralLogic.SetRemotePlayerID(remotePlayerMetaData.GetUserID());
		PvPGeneralLogic.SetRemotePlayerNickName(remotePlayerMetaData.GetUserNickName());
		PvPGeneralLogic.SetRemotePlayerExpLevel(remotePlayerMetaData.GetExpLevel());
		PvPGeneralLogic.SetClothEquipedList(remotePlayerMetaData.GetCostumeEqupied());
		PvPGeneralLogic.SetWeaponEquipedList(remotePlayerMetaData.GetWeaponEquipedList());
		PvPGeneralLogic.SetWeaponGradeList(remotePlayerMetaData.GetWeaponGradeList());
		PvPGeneralLogic.SetPossiveStateList(remotePlayerMetaData.GetPossiveStateList());
		PvPGeneralLogic.SetPossiveGradeList(remotePlayerMetaData.GetPossiveGradeList());
		
		Debug.Log("ReciveClient");
		
		_readyCallback = (GameObject.Find("MultiPlayerRoomManager").GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).ReadyCallback;
		_readyCallback(remotePlayerMetaData);
	}
	
	[RPC]
	public virtual IEnumerator NetworkLoadLevel(int type, int hardLevel, int randSeed)
	{
		// Sending and the message queue are paused during the scene change so RPCs arriving
		// mid-load are held, and they resume once BasicLevel is found.
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
		
		PvPGeneralLogic.REMOTE_LEVEL_START = false;
		
		(GameObject.Find("MultiPlayerRoomManager").GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).GetUIAudioManager().DestroyBGM();
		
		// Level ID and type are both set to the PvP level ID with zero stamina, then the type,
		// hard level and seed received here override the level settings.
		LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(LevelGeneralLogicData_V4.PVP_LEVEL_ID, LevelGeneralLogicData_V4.PVP_LEVEL_ID, 0);
		LevelGeneralLogic_V4.levelType = type;
		LevelGeneralLogic_V4.levelHardLevel = hardLevel;
		LevelGeneralLogic_V4.levelRandomSeed = randSeed;
		
		SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.GAME_LEVEL_SCENE);
		
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)		
			Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU_IPAD);
		else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
			Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU_IPHONE_5);
		else
			Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU);

		while (GameObject.Find("BasicLevel") == null)
			yield return new WaitForSeconds (0.5f);

		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);
		
		Debug.Log("Level Loaded.");
		
		// Only the host waits, one frame at a time, for the remote player's network manager and
		// then tells the other side to start.
		if (Network.isServer)
		{
			while (MonoBasicLevel.levelManager.GetPlayerManager().GetRemotePlayerNetworkManager() == null) yield return null;
			
			MonoBasicLevel.levelManager.GetLocalNetworkView().RPC("RemoteLevelStartClient", RPCMode.Others);
		}
		
		Destroy(gameObject);
	}
	
	public virtual void OnPlayerConnected(NetworkPlayer player)
	{
		// Outside the room scene, any connecting player other than the expected opponent is told
		// by RPC to disconnect itself before the host closes the connection.
		if (GameObject.Find("MultiPlayerRoomManager") == null)
			if (player != PvPGeneralLogic.GetRemoteNetworkPlayer())
			{	
				CloseConnection(player);
				Network.CloseConnection(player, true);
			}
	}
	
	public virtual void CloseConnection(NetworkPlayer player)
	{
		networkView.RPC("ClientCloseConnection", player);
	}

	[RPC]
	public virtual void ClientCloseConnection()
	{
		Network.Disconnect();
	}
	
}
