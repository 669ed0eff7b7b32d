using UnityEngine;
using System.Collections;

/// <summary>
/// Test lobby handshake. When a player connects, the server sends its serialized data. The client
/// stores it and replies with its own. The server stores that and tells everyone to load the PvP
/// level.
/// </summary>
public class TestMultiPlayerGameLobby : MonoBehaviour {
	
	public string remoteIP = "127.0.0.1";
	public int remotePort = 25000;
	
	public int listenPort = 25000;
	public bool useNAT;
	
	
	public string yourIP = "";
	public string yourPort = "";
	
	public virtual void Awake()
	{
		DontDestroyOnLoad(this);
		// Makes sure message handling and sending on group 0 are on at start, since
		// NetworkLoadLevel switches both off while a level loads.
		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);
		
	}
	
	// this is just temporary GUI for testing connection on pc.
	public virtual void OnGUI()
	{
		
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			if (GUI.Button(new Rect(10, 10, 200, 60), "Connect"))
				Network.Connect(remoteIP, remotePort);
			if (GUI.Button(new Rect(10, 90, 200, 60), "Start Server"))
				Network.InitializeServer(32, listenPort, useNAT);
		
		
			remoteIP = GUI.TextField(new Rect(240, 10, 200, 40), remoteIP);
			int parsedPort;
			// The port changes only when the text parses, so invalid input falls back to the
			// previous port on the next frame.
			if (int.TryParse(GUI.TextField(new Rect(500, 10, 80, 40), remotePort.ToString()), out parsedPort))
				remotePort = parsedPort;
		}
		else
		{
			string ip = Network.player.ipAddress;
			string port = Network.player.port.ToString();
			GUI.Label(new Rect(280, 20, 500, 80), "IP Adress: " + ip + ":" + port);
			
			// The 200 is the disconnect timeout in milliseconds.
			if (GUI.Button(new Rect(10, 10, 200, 100), "Disconnect"))
				Network.Disconnect(200);
			 
			
		}
	}
	
	public virtual void OnServerInitialized()
	{
		Debug.Log("Server Initialized, waiting for 2p.");
	}
	public virtual void OnPlayerConnected(NetworkPlayer otherPlayer)
	{
		Debug.Log("Player connected, starting level.");
		string serialStr = GeneralLogicManager.SerializeAll();
		
		// Sent from the server to the connected client, which runs
		// SetupRemotePlayerForLevelClient.
		networkView.RPC("SetupRemotePlayerForLevelClient", RPCMode.Others, serialStr);
	}
	
	public virtual void OnConnectedToServer()
	{
		// nothing happens here
	}
	
	
	[RPC]
	public virtual void SetupRemotePlayerForLevelClient(string serialStr)
	{
		RemotePlayerMetaData data = new RemotePlayerMetaData(serialStr);
		
		PvPGeneralLogic.SetRemotePlayerID(data.GetUserID());
		PvPGeneralLogic.SetRemotePlayerExpLevel(data.GetExpLevel());
		
		PvPGeneralLogic.SetClothEquipedList(data.GetCostumeEqupied());
		PvPGeneralLogic.SetWeaponEquipedList(data.GetWeaponEquipedList());
		PvPGeneralLogic.SetPossiveStateList(data.GetPossiveStateList());
		Debug.Log("ReciveServer");
		string serialStr_Out = GeneralLogicManager.SerializeAll();
		
		networkView.RPC("SetupRemotePlayerForLevelServer", RPCMode.Others, serialStr_Out);
		Debug.Log("CallServer");
	
		
	}
	
	[RPC]
	public virtual void SetupRemotePlayerForLevelServer(string serialStr)
	{
		
		RemotePlayerMetaData data = new RemotePlayerMetaData(serialStr);
		
		PvPGeneralLogic.SetRemotePlayerID(data.GetUserID());
		PvPGeneralLogic.SetRemotePlayerExpLevel(data.GetExpLevel());
		
		PvPGeneralLogic.SetClothEquipedList(data.GetCostumeEqupied());
		PvPGeneralLogic.SetWeaponEquipedList(data.GetWeaponEquipedList());
		PvPGeneralLogic.SetPossiveStateList(data.GetPossiveStateList());
		
		
		Debug.Log("ReciveClient");
		
		// AllBuffered runs the load on the server too, and on peers that connect later.
		networkView.RPC("NetworkLoadLevel", RPCMode.AllBuffered);
		
		Debug.Log("CallAll");
		
	}
	
	[RPC]
	public virtual IEnumerator NetworkLoadLevel()
	{
		// We disable all sending and receiving of network messages.
		// The server should do this before calling Application.LoadLevel.
		// Simply setting isMessageQueueRunning = false is not good enough.
		// Product looks too bad on laggy network.
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
		
		// This is the actual loading part.
		// Note that if you don't disable message sending, the messages
		// will suopspend safely at the moment of Application.LoadLevel.
		// So they are all processed right after you are in the lew level.
		// Except those "tranmitting" messages will be lost.
        PvPGeneralLogic.REMOTE_LEVEL_START = false;
        LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(LevelGeneralLogicData_V4.PVP_LEVEL_ID, LevelGeneralLogicData_V4.PVP_LEVEL_ID, 0);
		Application.LoadLevel(SceneGeneralLogicData.GAME_LEVEL_SCENE);
		
		
        // Suppose nothing really costy happens
		yield return null;
		yield return null;
		yield return null;
		
		// To avoid the crowd we initialize the messages again here.
		// Standard network messages such as instantiation for network objects
		// will now be buffered by network view.
		// This message buffering is the defalt behaviour of the networking
		// library, so it can be also disabled.
		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);
	
		Debug.Log("Level Loaded.");
		
	
		
		// Removes only this component. Its game object stays, since it was kept across loads.
		Destroy(this);
		
		yield break;
	}
	
}
