/*
 * Coordinates the lobby side of peer-to-peer multiplayer on Unity's legacy networking API.
 * SetupNetwork runs as a coroutine that waits for helper sessions, polls the NAT connection test
 * each frame through LobbyTestConnection, and then waits for blacklist and required-version
 * replies that arrive through SetBlackListStatus and SetNetworkGameRequiredVersion. The
 * availability status it leaves decides whether RegisterServer hosts directly or through a proxy.
 * Hosting and joining are coroutines that spin on status fields which Unity's network and
 * master-server message callbacks on this same object flip. Callers must pass ICallable callbacks
 * to receive host lists, connection results and player events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class MonoLobbyNetworkManager : MonoBehaviour {
	[System.NonSerialized]
	private static MonoLobbyNetworkManager _instance = null;
	/// <summary>
	/// The NAT test result, done flag and NAT choice are written by LobbyTestConnection and read by
	/// SetupNetwork, RegisterServer and Update.
	/// </summary>
	private ConnectionTesterStatus _natCapable = ConnectionTesterStatus.Undetermined;
	private bool _probingPublicIP = false;
	private bool _doneTesting = false;
	private bool _useNat = false;
	private float _timer = 0.0f;
	private string _testMessage = "None";
	private ConnectionTesterStatus _connectionTestResult;
	private string _playerID;
	[System.NonSerialized]
	private static int CREATE_NONE = 0;
	[System.NonSerialized]
	public static int PROXY_PORT = 9002;
	[System.NonSerialized]
	public static int GAME_SERVER_PORT = 25259;
	[System.NonSerialized]
	public static string GAME_TYPE = "HSOD_PVP_V_1_6";
	[System.NonSerialized]
	private static int CREATE_STARTING = 1;
	[System.NonSerialized]
	private static int CREATE_SUCCESS = 2;
	[System.NonSerialized]
	private static int CREATE_FAIL = 3;
	/// <summary>
	/// Holds one of the CREATE_ codes; RegisterServer sets it to CREATE_STARTING and
	/// OnMasterServerEvent moves it to success or failure.
	/// </summary>
	private int _serverCreateStatus = CREATE_NONE;
	private ICallable _serverListCallback;
	/// <summary>
	/// Seconds since the last host-list request; reset to zero each time Update starts
	/// FetchHostList.
	/// </summary>
	private float _serverListTimer;
	[System.NonSerialized]
	public static int CONNECT_NONE = 0;
	[System.NonSerialized]
	public static int CONNECT_STARTING = 1;
	[System.NonSerialized]
	public static int CONNECT_SUCCESS = 2;
	[System.NonSerialized]
	public static int CONNECT_FAIL = 3;
	/// <summary>
	/// Holds one of the CONNECT_ codes; ConnectToServer sets it to CONNECT_STARTING and
	/// OnConnectedToServer, OnFailedToConnect or its own timeout move it on.
	/// </summary>
	private int _connectStatus = CONNECT_NONE;
	private ICallable _playerConnectedCallback;
	private ICallable _playerDisconnectedCallback;
	private ICallable _serverDownCallback;
	private bool _isServer;
	private MultiplayerStageData _stageData;
	/// <summary>
	/// Holds one of NOT, FULL, LIMITED or GAME_VER_LOW; only LIMITED makes RegisterServer host
	/// through the proxy.
	/// </summary>
	private int _networkConnectionAvailibilityStatus;
	[System.NonSerialized]
	public static int NOT = 0;
	[System.NonSerialized]
	public static int FULL = 1;
	[System.NonSerialized]
	public static int LIMITED = 2;
	[System.NonSerialized]
	public static int GAME_VER_LOW = 3;
	/// <summary>
	/// Holds WAITING, PASS or REJECT; stays WAITING until SetBlackListStatus is called.
	/// </summary>
	private int _blackListStatus;
	[System.NonSerialized]
	public static int WAITING = -1;
	[System.NonSerialized]
	public static int PASS = 1;
	[System.NonSerialized]
	public static int REJECT = 2;
	private string _rejectMessage;
    /// <summary>
    /// Shares the WAITING value of -1 as its sentinel, so SetupNetwork treats -1 as "no version
    /// reply yet".
    /// </summary>
    private int _networkGameReqVersion;
	
	private bool _initedNetworkTest = false;
	private bool _initedNATTest = false;
	
	private bool _serverInited = false;
	/// <summary>
	/// Filled by OnServerInitialized only while the proxy is in use; RegisterServer reads its port
	/// and addresses afterwards.
	/// </summary>
	private NetworkPlayer _proxyNetworkPlayer;
	private bool _pauseUpdating = false;
	
	public static MonoLobbyNetworkManager GetLobbyNetworkManager()
	{
		return _instance;
	}

	/// <summary>
	/// Throws if a second instance awakes, so exactly one manager survives scene loads, and it
	/// resets every status to its starting value.
	/// </summary>
	public virtual void Awake(){
		_playerID = PlayerGeneralLogic.GetUserID().ToString();
		DontDestroyOnLoad(this);
		if(_instance != null)
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		_instance = this;
		
		_networkConnectionAvailibilityStatus = NOT;
		_blackListStatus = WAITING;
		_rejectMessage = null;
        _networkGameReqVersion = WAITING;
				
		Network.isMessageQueueRunning = true;
	 	// NetworkFailHandler finds this object with GameObject.Find by this name, so the two must
	 	// stay equal.
	 	name = "LobbyNetworkManager";
		
		_initedNetworkTest = false;
		_initedNATTest = false;
		
		Network.useProxy = false;
		
		MasterServer.updateRate = 3;		
		
		_serverInited = false;
		_pauseUpdating = false;
	}
	
	/// <summary>
	/// Disconnecting here means destroying the manager, as NetworkFailHandler does, also ends any
	/// session.
	/// </summary>
	public virtual void OnDestroy(){
		Network.Disconnect();
		if(_instance == this)
			_instance = null;
	}
	
	public virtual void SetupRoomServer(MultiplayerStageData stageData){
		_isServer = true;
		_stageData = stageData;
	}
	
	public virtual void SetupRoomClient(HostData hostData){
		_isServer = false;
		// The host's master-server comment carries the serialized stage data, possibly followed by
		// proxy fields that RegisterServer appended.
		_stageData = MultiplayerStageData.FromString(hostData.comment);
	}
	
	public virtual int GetConnectStatus(){return _connectStatus;}
	public virtual bool GetIsServer(){return _isServer;}
	public virtual MultiplayerStageData GetStageData(){return _stageData;}
	
	/// <summary>
	/// Called once per frame by SetupNetwork until _doneTesting is set.
	/// </summary>
	private void LobbyTestConnection() {
		if (!_initedNetworkTest) {
            // Start/Poll the connection test
            _connectionTestResult = Network.TestConnection(true);
			_initedNetworkTest = true;
        } else {
        	_connectionTestResult = Network.TestConnection();
        }
        
    	switch (_connectionTestResult) {
		case ConnectionTesterStatus.Error:
			_testMessage = "Problem determining NAT capabilities";
			_doneTesting = true;
			_networkConnectionAvailibilityStatus = NOT;
			break;
		
		case ConnectionTesterStatus.Undetermined:
			_testMessage = "Undetermined NAT capabilities";
			_doneTesting = false;
			break;
		
		case ConnectionTesterStatus.PublicIPIsConnectable:
			_testMessage = "Directly connectable public IP address.";
			_useNat = false;
			_doneTesting = true;
			_networkConnectionAvailibilityStatus = FULL;
			break;
		
		// This case is a bit special as we now need to check if we can 
		// circumvent the blocking by using NAT punchthrough
		case ConnectionTesterStatus.PublicIPPortBlocked:
			_testMessage = "Non-connectable public IP address (port " +
				 GAME_SERVER_PORT + " blocked), running a server is impossible.";
			_useNat = false;
			// If no NAT punchthrough test has been performed on this public 
			// IP, force a test
			if (!_probingPublicIP) {
				if (!_initedNATTest) {
					// Start/Poll the NAT connection test
					_connectionTestResult = Network.TestConnectionNAT(true);
					_initedNATTest = true;
				} else {
					_connectionTestResult = Network.TestConnectionNAT();
				}
				_probingPublicIP = true;
				_timer = Time.time + 3;
			}
			// NAT punchthrough test was performed but we still get blocked
			else if (Time.time > _timer) {
				_probingPublicIP = false; 		// reset
				_useNat = true;
				_doneTesting = true;
				_networkConnectionAvailibilityStatus = LIMITED;
			}
			break;

		// Neither this case nor the default sets _doneTesting, so SetupNetwork keeps polling.
		case ConnectionTesterStatus.PublicIPNoServerStarted:
			_testMessage = "Public IP address but server not initialized, " +
				"it must be started to check server accessibility. Restart " +
				"connection test when ready.";
			break;
		
		case ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted:
			_testMessage = "Limited NAT punchthrough capabilities. Cannot " +
				"connect to all types of NAT servers. Running a server " +
				"is ill advised as not everyone can connect.";
			_useNat = true;
			_doneTesting = true;
			_networkConnectionAvailibilityStatus = LIMITED;
			break;
			
		case ConnectionTesterStatus.LimitedNATPunchthroughSymmetric:
			_testMessage = "Limited NAT punchthrough capabilities. Cannot " +
				"connect to all types of NAT servers. Running a server " +
				"is ill advised as not everyone can connect.";
			_useNat = true;
			_doneTesting = true;
			_networkConnectionAvailibilityStatus = LIMITED;
			break;
		
		case ConnectionTesterStatus.NATpunchthroughAddressRestrictedCone:
		case ConnectionTesterStatus.NATpunchthroughFullCone:
			_testMessage = "NAT punchthrough capable. Can connect to all " +
				"servers and receive connections from all clients. Enabling " +
				"NAT punchthrough functionality.";
			_useNat = true;
			_doneTesting = true;
			_networkConnectionAvailibilityStatus = FULL;
			break;
		
    	default:
			_testMessage = "Error in test routine, got " + _connectionTestResult;
			break;
		}
	}
	
	/// <summary>
	/// Each wait loop below allows 25 steps of 0.2 seconds, about five seconds, before it gives up.
	/// </summary>
	public virtual IEnumerator SetupNetwork() {
		// The address is set to a sentinel so that the loop below can tell when the server-list
		// session has replaced it.
		Network.connectionTesterIP = "127.0.0.0";
		
		MonoNetworkManager networkMgr = MonoNetworkManager.GetInstance();
		
		//wait for get server list session
		int waitTimes = 25;
		while(!networkMgr.CanUse() && waitTimes > 0){
			waitTimes -= 1;
			yield return new WaitForSeconds(0.2f);
		}
		
		if(networkMgr.CanUse()){
			networkMgr.StartSession(new GetDSvrListSession());
		}else{
			_networkConnectionAvailibilityStatus = NOT;
			yield break;	
		}
		
		waitTimes = 25;
		//wait for get server list session
		while(Network.connectionTesterIP == "127.0.0.0" && waitTimes > 0){
			waitTimes -= 1;
			yield return new WaitForSeconds(0.2f);
		}
		
		if(Network.connectionTesterIP == "127.0.0.0"){
			_networkConnectionAvailibilityStatus = NOT;
			yield break;
		}
		//now let tester test connection
		while (!_doneTesting) {
			LobbyTestConnection();
			yield return null;
		}
		
		// A failed NAT test is downgraded to LIMITED so that hosting can still go through the
		// proxy.
		if(_networkConnectionAvailibilityStatus == NOT){
			Debug.Log("Treat Not as Limited");
			_networkConnectionAvailibilityStatus = LIMITED;
			_blackListStatus = WAITING;
		}
		
		//do black list session
		if(PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID){
			waitTimes = 25;
			while(!networkMgr.CanUse() && waitTimes > 0){
				waitTimes -= 1;
				yield return new WaitForSeconds(0.2f);
			}
			
			if(networkMgr.CanUse()){
				_blackListStatus = WAITING;
				networkMgr.StartSession(new BlackListSession());
			}
		}
		
		// If no reply reaches SetBlackListStatus in about five seconds, including when no session
		// was started, availability ends as NOT.
		waitTimes = 25;
		//wait for black list session
		while(_blackListStatus == WAITING && waitTimes > 0){
			waitTimes -= 1;
			yield return new WaitForSeconds(0.2f);
		}
		
		if(_blackListStatus == WAITING){
			_networkConnectionAvailibilityStatus = NOT;
			yield break;
		}else{
			//do network game version session
			waitTimes = 25;
			while(!networkMgr.CanUse() && waitTimes > 0){
				waitTimes -= 1;
				yield return new WaitForSeconds(0.2f);
			}
				
			if(networkMgr.CanUse()){
				_networkGameReqVersion = WAITING;
				networkMgr.StartSession(new SPSession((byte)SPGeneralLogic.NETWORK_NEED_GAME_VERSION));
			}
			
			waitTimes = 25;
			while(_networkGameReqVersion == WAITING && waitTimes > 0){
				waitTimes -= 1;
				yield return new WaitForSeconds(0.2f);
			}
			
			// WAITING is -1, so this is the case where no version reply came in time.
			if(_networkGameReqVersion == -1){
				_networkConnectionAvailibilityStatus = NOT;	
			}else if(_networkGameReqVersion > GlobalVars.GetGameVersionShort()){
				_networkConnectionAvailibilityStatus = GAME_VER_LOW;
			}
			
		}
	}
	
	/// <summary>
	/// True as soon as the NAT test settles, which is before the blacklist and version steps of
	/// SetupNetwork finish.
	/// </summary>
	public virtual bool DoneSetup(){return _doneTesting;}
	
	/// <summary>
	/// Host-list refreshes happen only after the NAT test has settled and while a server-list
	/// callback is set.
	/// </summary>
	public virtual void Update() {
		if(_pauseUpdating)
			return;
		
		if(_doneTesting && _serverListCallback != null){
			_serverListTimer += Time.deltaTime;
			if(_serverListTimer > MultiplayerData.SERVER_LIST_REFRESH_DURATION)
			{
				Debug.Log("Requesting Host List");
				_serverListTimer = 0;
				// The coroutine is started by name, so renaming FetchHostList breaks this call.
				StartCoroutine("FetchHostList");
			}
		}
	}
	
	/// <summary>
	/// Requests the host list once, then polls at most four times, 0.5 seconds apart, because
	/// --tries stops when tries reaches zero, and keeps whatever the last poll returned, possibly
	/// empty.
	/// </summary>
	public virtual IEnumerator FetchHostList() {
		MasterServer.RequestHostList(GAME_TYPE);

		int tries = 5;
		HostData[] hostDataArray = null;
		while (--tries > 0)
		{
			hostDataArray = MasterServer.PollHostList();
			if (hostDataArray.Length == 0)
				yield return new WaitForSeconds(0.5f);
			else
				break;
		}
		List<HostData> hostDataList = new List<HostData>();
		
		Debug.Log("Raw HostData: " + hostDataArray.Length);
		for(int i = 0; i < hostDataArray.Length; ++i)
		{
			// Only hosts that report exactly one connected player are offered to the callback.
			if(hostDataArray[i].connectedPlayers == 1)
				hostDataList.Add(hostDataArray[i]);
		}
		
		Debug.Log("Got New HostData: " + hostDataList.Count);
		if(_serverListCallback != null)
			_serverListCallback.Call(new object[]{hostDataList});
		
		// Clearing the list means the next refresh does not start from stale entries.
		MasterServer.ClearHostList();
	}
	
	public virtual void SetServerListCallback(ICallable callback)
	{
		_serverListCallback = callback;
		// Priming the timer with the full duration makes Update request a list on the first frame
		// whose deltaTime is positive.
		_serverListTimer = MultiplayerData.SERVER_LIST_REFRESH_DURATION;
	}
	
	public virtual void SetPlayerConnectedCallback(ICallable callback)
	{
		_playerConnectedCallback = callback;
	}
	public virtual void SetPlayerDisconnectedCallback(ICallable callback)
	{
		_playerDisconnectedCallback = callback;
	}
	public virtual void SetServerDownCallback(ICallable callback)
	{
		_serverDownCallback = callback;
	}
	/// <summary>
	/// Unity calls this once InitializeServer has finished; RegisterServer waits on _serverInited.
	/// </summary>
	public virtual void OnServerInitialized(NetworkPlayer player) {
		if(Network.useProxy)
		{
			Debug.Log("Successfully started server with proxy support. We are connectable through " + player.ipAddress + ":" + player.port + ";" + player.externalIP + ":" + player.externalPort);
			_proxyNetworkPlayer = player;
		}
		_serverInited = true;
	}
	
	/// <summary>
	/// Hosts a one-opponent game, registers it with the master server and calls back with true or
	/// false; LoadingWheel is hidden on each exit path.
	/// </summary>
	public virtual IEnumerator RegisterServer(string comment, ICallable callback) {
		Debug.Log("Creating Server");
		Network.useProxy = false;
		Network.proxyPort = PROXY_PORT;
		
		_serverInited = false;
		LoadingWheel.Show();
		// LIMITED hosts go through the proxy on PROXY_PORT instead of listening directly.
		if(_networkConnectionAvailibilityStatus == LIMITED){
			Network.useProxy = true;
			Network.proxyPort = PROXY_PORT;
		}
		
		NetworkConnectionError result = new NetworkConnectionError();
		if(Network.useProxy)
			result = Network.InitializeServer(1, GAME_SERVER_PORT, false);
		else
			result = Network.InitializeServer(1, GAME_SERVER_PORT, _useNat);
	 	
		Network.maxConnections = 1;
		
		if(result != NetworkConnectionError.NoError){
			Network.Disconnect();
			Debug.Log(result);
			LoadingWheel.Hide();
			callback.Call(new object[]{false});
			yield break;
		}
		
		//Wait for server inited
		while(!_serverInited)
			yield return null;
		
		if(Network.useProxy)
		{
			// A zero proxy port reported through OnServerInitialized is treated as a failed proxy
			// connection.
			if(_proxyNetworkPlayer.port == 0)
			{
				//Proxy connction error
				AlertDialogManager.ShowNotificationAlertDialog(
					LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_STATUS_TITLE_OK_TEXT_ID),
					LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_STATUS_LIMITED_TEXT_ID),
					LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
				LoadingWheel.Hide();
				Network.Disconnect();
				callback.Call(new object[]{false});
				yield break;
			}
						
			// ConnectToServer reads the split comment at LENGTH+1 for the proxy port and LENGTH+2
			// for the external port, so the order of these appends must match that parsing.
			comment += (MultiplayerStageData.DATA_SPLIT + _proxyNetworkPlayer.ipAddress + MultiplayerStageData.DATA_SPLIT + _proxyNetworkPlayer.port);
			if(_proxyNetworkPlayer.externalPort != 0)
				comment += (MultiplayerStageData.DATA_SPLIT + _proxyNetworkPlayer.externalPort);
		}
		
		MasterServer.updateRate = 3;
		MasterServer.RegisterHost(GAME_TYPE, _playerID, comment);
		_serverCreateStatus = CREATE_STARTING;
		//Wait for server registed
		while(_serverCreateStatus == CREATE_STARTING)
			yield return null;
		
		if(_serverCreateStatus == CREATE_SUCCESS)
			callback.Call(new object[]{true});
		else
		{
			Network.Disconnect();
			callback.Call(new object[]{false});
		}
		
		LoadingWheel.Hide();
		// Resetting to CREATE_NONE stops later master-server events from changing the status.
		_serverCreateStatus = CREATE_NONE;
	}
	
	public virtual IEnumerator ConnectToServer(HostData hostData, ICallable callback)
	{
		Network.useProxy = false;
		Network.proxyPort = PROXY_PORT;
		LoadingWheel.Show();
		// The last entry of the host's address list is the one that is dialed.
		string hostIP = hostData.ip[hostData.ip.Length - 1];
		int hostPort = hostData.port;
		
		for(int i = 0;i<hostData.ip.Length;++i)
			Debug.Log(hostData.ip[i] + ":" + hostData.port);
		
		// Private hosts are dialed directly; otherwise proxy fields appended by RegisterServer,
		// when present, switch on the proxy.
		if(IsInnerIP(hostIP) == true)
			Debug.Log("Inner IP");
		else{
			Debug.Log("HostData Comment:" + hostData.comment);
			// Splits on the first character of DATA_SPLIT only.
			string[] tup = hostData.comment.Split(MultiplayerStageData.DATA_SPLIT[0]);
			
			if(tup.Length >= MultiplayerStageData.LENGTH + 2)
			{
				// Example: if LENGTH were 3, the split comment would need at least five parts to
				// use a proxy, with the proxy port at index 4 and, when a sixth part exists, the
				// dialed port at index 5.
				int proxyPort = UnityBuiltins.parseInt(tup[MultiplayerStageData.LENGTH + 1]);
				if(tup.Length >= MultiplayerStageData.LENGTH + 3)
				{
					hostPort = UnityBuiltins.parseInt(tup[MultiplayerStageData.LENGTH + 2]);
					Debug.Log("External Port:" + hostPort);
				}
				Network.useProxy = true;
				Network.proxyPort = proxyPort;
			}
		}
		Debug.Log(hostIP + ":" + hostPort);
		Network.Connect(hostIP, hostPort);
		
		_connectStatus = CONNECT_STARTING;
		float waited = 0;
		
		// The loop checks every 0.5 seconds and marks failure once the waited time passes
		// CONNECT_TO_SERVER_TIMEOUT.
		while(_connectStatus == CONNECT_STARTING){
			yield return new WaitForSeconds(0.5f);
			waited += 0.5f;
			if(waited > MultiplayerData.CONNECT_TO_SERVER_TIMEOUT){
				_connectStatus = CONNECT_FAIL;
				break;
			}
		}
		
		if(_connectStatus == CONNECT_SUCCESS)
			callback.Call(new object[]{hostData, true});
		else
			callback.Call(new object[]{hostData, false});
		
		_connectStatus = CONNECT_NONE;
	}	
	
	/// <summary>
	/// Only matters while a registration is pending; at other times master-server events are
	/// ignored here.
	/// </summary>
	public virtual void OnMasterServerEvent(MasterServerEvent msEvent) {
		if(_serverCreateStatus == CREATE_STARTING)
		{
			if(msEvent == MasterServerEvent.RegistrationSucceeded){
			
				_serverCreateStatus = CREATE_SUCCESS;
			
			}else if(msEvent == MasterServerEvent.RegistrationFailedGameName 
			  || msEvent == MasterServerEvent.RegistrationFailedGameType 
			  || msEvent == MasterServerEvent.RegistrationFailedNoServer
			){
				_serverCreateStatus = CREATE_FAIL;
			}
		}
	}
	
	/// <summary>
	/// Success is only recorded while ConnectToServer is waiting, so late events are ignored.
	/// </summary>
	public virtual void OnConnectedToServer() {
		if(_connectStatus == CONNECT_STARTING)
			_connectStatus = CONNECT_SUCCESS;
	}
	
	/// <summary>
	/// Stops network message handling, drops buffered RPCs in group 0, resets the PVP level
	/// selection, destroys both network managers and loads the map menu that matches the screen
	/// mode.
	/// </summary>
	public virtual void NetworkFailHandler(){
		Network.isMessageQueueRunning = false;
		Network.RemoveRPCsInGroup(0);
		
		MapGeneralLogic_V4.SetPVPLevelSelect(-1);
		MonoTheMapV4.SetPVPLevelSelect(-1);
		LevelButton_V4.SetAllEnabled(true);
		
		GameObject lobbyManager = GameObject.Find("LobbyNetworkManager");
		// Destroying this object runs OnDestroy, which disconnects and clears the static instance.
		if(lobbyManager!=null)
			Destroy(lobbyManager);
		GameObject roomManager = GameObject.Find("InRoomNetworkManager");
		if(roomManager!=null)
			Destroy(roomManager);
		
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE){
			Application.LoadLevel(SceneGeneralLogicData.MAP_MENU_IPAD);
		}else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE){
			Application.LoadLevel(SceneGeneralLogicData.MAP_MENU_IPHONE_5);
		}else{
			Application.LoadLevel(SceneGeneralLogicData.MAP_MENU);
		}
	}
	
	public virtual void OnFailedToConnect(NetworkConnectionError info) {
		if(_connectStatus == CONNECT_STARTING)
		{
			Debug.Log(info);
			_connectStatus = CONNECT_FAIL;
		}
		
		// A full host only sets the connect status to failed; the alert and the return to the map
		// menu are skipped.
		if(info == NetworkConnectionError.TooManyConnectedPlayers)
			return;
		AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_CONNECTION_FAILED_TEXT_ID),
			LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID),
			LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null
		);
		NetworkFailHandler();
	}
	
	/// <summary>
	/// Any master-server connection failure shows an alert and runs the full failure path.
	/// </summary>
	public virtual void OnFailedToConnectToMasterServer(NetworkConnectionError info) {
		Debug.Log(info);
		AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_CONNECTION_FAILED_TEXT_ID),
			LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_MASTER_SERVER_CONNECTION_FAILED_TEXT_ID),
			LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null
		);
		NetworkFailHandler();
	}

	/// <summary>
	/// The player-event callbacks are optional; a null callback drops the event.
	/// </summary>
	public virtual void OnPlayerConnected(NetworkPlayer player) {
		if(_playerConnectedCallback != null)
			_playerConnectedCallback.Call(new object[]{player});
	}

	public virtual void OnPlayerDisconnected(NetworkPlayer player) {
		if(_playerDisconnectedCallback != null)
			_playerDisconnectedCallback.Call(new object[]{player});
	}

	public virtual void OnDisconnectedFromServer(NetworkDisconnection mode) {
		if(_serverDownCallback != null)
			_serverDownCallback.Call(new object[0]);
	}
	
	public virtual int GetNetworkConnectionAvailibilityStatus(){
		return _networkConnectionAvailibilityStatus;
	}
	
	/// <summary>
	/// Called when the blacklist reply arrives; either branch moves the status off WAITING and so
	/// ends the wait in SetupNetwork.
	/// </summary>
	public virtual void SetBlackListStatus(bool isReject, string message){
		if(isReject){
			_blackListStatus = REJECT;
			_rejectMessage = message;
		}else{
			_blackListStatus = PASS;
		}
	}
	
	public virtual int GetBlackListStatus(){
		return _blackListStatus;
	}
	
	public virtual string GetBlackListRejectMessage(){
		return _rejectMessage;
	}
	
	/// <summary>
	/// Any value other than -1 ends the version wait in SetupNetwork.
	/// </summary>
	public virtual void SetNetworkGameRequiredVersion(int version){
		_networkGameReqVersion = version;
	}
	
	/// <summary>
	/// While paused, Update skips host-list refreshes and their timer does not advance.
	/// </summary>
	public virtual void SetPauseUpdating(bool pause){
		_pauseUpdating = pause;
	}
	
	private bool IsInnerIP(string ipAddress) {
		long userIp = GetIpNum(ipAddress);
		
		long aBegin = GetIpNum("10.0.0.0");
		long aEnd = GetIpNum("10.255.255.255");
		
		long bBegin = GetIpNum("172.16.0.0");
		long bEnd = GetIpNum("172.31.255.255");
		
		long cBegin = GetIpNum("192.168.0.0");
		long cEnd = GetIpNum("192.168.255.255");
		
		bool isC = IsInner(userIp, cBegin, cEnd);

		if (!isC) {
			isC = ipAddress.Equals("127.0.0.1");
		}
		
		return isC;
	}

	
	/// <summary>
	/// Expects four dot-separated parts; fewer makes ip[3] throw.
	/// </summary>
	private long GetIpNum(string ipAddress) {
		string [] ip = ipAddress.Split(new char[]{'.'});
		
		long a = UnityBuiltins.parseInt(ip[0]);
		long b = UnityBuiltins.parseInt(ip[1]);
		long c = UnityBuiltins.parseInt(ip[2]);
		long d = UnityBuiltins.parseInt(ip[3]);
		
		long ipNum = a*256*256*256 + b*256*256 + c*256 + d;//int 长度有限
		return ipNum;
	}

	/// <summary>
	/// Both bounds are inclusive.
	/// </summary>
	private bool IsInner(long userIp, long begin, long end) {
		return (userIp >= begin && userIp <= end);
	}
}
