/*
 * Runs the two-player waiting room: it lays out the room UI, shows a figure for each player and
 * starts a match over Unity's legacy networking. Awake places the controls and finds the lobby
 * network manager. Start adds the local figure, lays out the stage from the lobby's stage data,
 * and then splits by role. The server spawns the in-room network manager, accepts the first player
 * who connects and offers the go button, while a client only waits for the server. _ready, set on
 * the server once a remote player is accepted, blocks a second connection and gates go button
 * input.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoMultiPlayerRoomManager : MonoBehaviour {
	private UIAudioManager _UIAudioManager;

	private GoButton _goButton;

	private PvPPlayerFigureV2 _localPlayerFigure;
	private PvPPlayerFigureV2 _remotePlayerFigure;
	private Transform _levelIconTransform;

	private MonoLobbyNetworkManager _lobbyNetwork;
	private MonoInRoomNetworkManager _inRoomNetwork;

	private bool _ready;
	private bool _isStartingGame;

	/// <summary>
	/// Static, so the scale taken from ServerWaitingText is shared by every instance and reused
	/// whenever RemovePlyer shows a waiting text again.
	/// </summary>
	private static Vector3 _textOriginalScale;

	public virtual void Awake() {
		if (GlobalVars.DEBUG_BUILD) {
			GeneralLogicManager.InitAll();
			Instantiate(Resources.Load(InLevelUIData.FPS_INDICATOR_RESOURCE_PATH));
		}

		_UIAudioManager = new UIAudioManager(AudioData.BGM_SHOP);

		float buttonY;
		Vector3 vector;

		// GoButton and WaitText are moved to the height of the back button, keeping their own x
		// and z.
		buttonY = GameObject.Find("LobbyToMapButton").transform.position.y;
		vector = transform.Find("GoButton").position;
		vector.y = buttonY;
		transform.Find("GoButton").position = vector;

		buttonY = GameObject.Find("LobbyToMapButton").transform.position.y;
		vector = transform.Find("WaitText").position;
		vector.y = buttonY;
		transform.Find("WaitText").position = vector;

		this._goButton = new GoButton(transform.Find("GoButton"));

		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("ServerWaitingText"), CommonMenuUIData.IN_NETWORK_WAITING_PLAYER_TEXT_ID);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("ClientWaitingText"), CommonMenuUIData.IN_NETWORK_WAITING_PLAYER_TEXT_ID);
		// Recorded here because AddPlayer in Start shrinks a waiting text to zero, and RemovePlyer
		// needs the original scale to show it again.
		_textOriginalScale = transform.Find("ServerWaitingText").localScale;

		this._lobbyNetwork = MonoLobbyNetworkManager.GetLobbyNetworkManager();

		this._ready = false;
		this._isStartingGame = false;
	}

	public virtual void Start() {
		_UIAudioManager.StartBGM();

		((Camera)GameObject.Find("HUDCamera").GetComponent(typeof(Camera))).orthographicSize = GlobalVars.GetScreenHeight() / 2;

		CommonMenuUIData.SetupStoreButtonText(GameObject.Find("LobbyToMapButton").transform.Find("BackText"), CommonMenuUIData.BACK_BUTTON_TEXT_ID);

		// The local figure takes the server or client slot by this peer's role and carries its own
		// serialized data; ReadyCallback later fills the opposite slot.
		this._localPlayerFigure = this.AddPlayer(_lobbyNetwork.GetIsServer(), new RemotePlayerMetaData(GeneralLogicManager.SerializeAll()), true);
		MultiplayerStageData stageData = _lobbyNetwork.GetStageData();
		this.Init(stageData.stageType, stageData.stageLevel, stageData.onlyFriend);

		// Only the server creates the in-room manager with Network.Instantiate, listens for
		// players joining and leaving, and answers the go button; a client only watches for the
		// server going away.
		if (Network.isServer) {
			GameObject networkManagerObj = Network.Instantiate(Resources.Load("Menus/Lobby/inRoomNetworkManager"), Vector3.zero, Quaternion.identity, 0) as GameObject;
			_inRoomNetwork = (MonoInRoomNetworkManager)networkManagerObj.GetComponent(typeof(MonoInRoomNetworkManager));
			_lobbyNetwork.SetPlayerConnectedCallback(new CallablePlayer(this.PlayerConnectedCallback));
			_lobbyNetwork.SetPlayerDisconnectedCallback(new CallablePlayer(this.PlayerDisconnectedCallback));
			this._goButton.SetGoCallback(new Callable(this.StartGameCallback));

			// The server never waits for a start signal, so its WaitText is hidden.
			transform.Find("WaitText").localScale = Vector3.zero;
		} else
			_lobbyNetwork.SetServerDownCallback(new Callable(this.ServerDownCallback));

		if (!Network.isServer)
			CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("WaitText"), CommonMenuUIData.NETWORK_WAIT_FOR_SERVER_START_TEXT_ID);
		// Hidden for both roles until ReadyCallback shows it on the server.
		this._goButton.Hide();
	}
	public virtual void OnDestroy() {
		// Clears the same callbacks Start set for this role, so the lobby manager no longer calls
		// into this room once it is destroyed.
		if (Network.isServer) {
			_lobbyNetwork.SetPlayerConnectedCallback(null);
			_lobbyNetwork.SetPlayerDisconnectedCallback(null);
		} else
			_lobbyNetwork.SetServerDownCallback(null);

		if (GameObject.Find("NotificationStatusText") != null)
			GameObject.Destroy(GameObject.Find("NotificationStatusText"));
	}
	/// <summary>
	/// The title comes from the map's PvP level selection, a one-based index into
	/// NORMAL_LEVEL_LIST, and the icon and text colour come from roomType; any type other than A or
	/// B throws.
	/// </summary>
	public virtual void Init(int roomType, int roomLevel, bool onlyFriend) {
		((TextMesh)((Component)transform.Find("LevelText")).GetComponent(typeof(TextMesh))).text = LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST[MapGeneralLogic_V4.GetPVPLevelSelect() - 1].GetTitleOnMap();

		if (roomType == LevelGeneralLogicData_V4.LEVEL_TYPE_A) {
			_levelIconTransform = (Instantiate(Resources.Load("Menus/Lobby/LevelICons/EscapeLevelICon", typeof(GameObject))) as GameObject).transform;
			((Component)transform.Find("LevelText")).renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		} else if (roomType == LevelGeneralLogicData_V4.LEVEL_TYPE_B) {
			_levelIconTransform = (Instantiate(Resources.Load("Menus/Lobby/LevelICons/SurvivalLevelICon", typeof(GameObject))) as GameObject).transform;
			((Component)transform.Find("LevelText")).renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		} else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);

		float roomIconY;
		Vector3 vector;

		// The icon takes the y of PlayerBasicPropsUI, and its x is half the screen width minus 60,
		// so a width of 1024 gives x 452.
		roomIconY = GameObject.Find("PlayerBasicPropsUI").transform.position.y;
		vector = _levelIconTransform.position;
		vector.y = roomIconY;
		_levelIconTransform.position = vector;

		float roomIconX;

		roomIconX = (GlobalVars.GetScreenWidth()) / 2 - 60;
		vector = _levelIconTransform.position;
		vector.x = roomIconX;
		_levelIconTransform.position = vector;

		float textY;

		// LevelText is centred under the icon, 70 units lower; an icon at y 200 puts the text at y
		// 130.
		textY = _levelIconTransform.position.y - 70;
		vector = transform.Find("LevelText").position;
		vector.y = textY;
		transform.Find("LevelText").position = vector;

		float textX;

		textX = _levelIconTransform.position.x;
		vector = transform.Find("LevelText").position;
		vector.x = textX;
		transform.Find("LevelText").position = vector;

		GameObject onlyFriendText = GameObject.Find("OnlyFriendText");
		// In a friends-only room the notice is shown in white at x 300 and z 0, level with the
		// back button; otherwise it is hidden by zero scale.
		if (onlyFriend) {
			CommonMenuUIData.SetupStoreFrameTitleFrontText(onlyFriendText.transform, CommonMenuUIData.ONLY_FRIEND_TEXT_ID);
			onlyFriendText.transform.renderer.material.SetColor("_Color", CommonMenuUIData.WHITE_COLOR_1);

			float x;
			vector = onlyFriendText.transform.position;
			vector.x = x = 300;
			onlyFriendText.transform.position = vector;

			float y;
			vector = GameObject.Find("LobbyToMapButton").transform.position;
			y = vector.y;
			vector = onlyFriendText.transform.position;
			vector.y = y;
			onlyFriendText.transform.position = vector;

			float z;
			vector = onlyFriendText.transform.position;
			vector.z = z = 0;
			onlyFriendText.transform.position = vector;
		} else {
			onlyFriendText.transform.localScale = Vector3.zero;
		}
	}
	/// <summary>
	/// Empties one slot and shows its waiting text again: true clears the remote figure and the
	/// client text, false clears the local figure and the server text. In this class only the
	/// server's disconnect handler calls it, passing true.
	/// </summary>
	public virtual void RemovePlyer(bool isServer) {
		if (isServer) {
			transform.Find("ClientWaitingText").localScale = _textOriginalScale;
			this._remotePlayerFigure.Destroy();
			this._remotePlayerFigure = null;
		} else {
			transform.Find("ServerWaitingText").localScale = _textOriginalScale;
			this._localPlayerFigure.Destroy();
			this._localPlayerFigure = null;
		}
	}
	/// <summary>
	/// Hides the waiting text of the slot being filled, then builds the figure for it.
	/// </summary>
	public virtual PvPPlayerFigureV2 AddPlayer(bool isServer, RemotePlayerMetaData metaData, bool isLocal) {
		if (isServer)
			transform.Find("ServerWaitingText").localScale = Vector3.zero;
		else
			transform.Find("ClientWaitingText").localScale = Vector3.zero;
		return new PvPPlayerFigureV2(isServer, metaData, isLocal);
	}
	public virtual void Update() {
		_UIAudioManager.Core();

		if (this._localPlayerFigure != null)
			this._localPlayerFigure.Core();
		if (this._remotePlayerFigure != null)
			this._remotePlayerFigure.Core();

		// Losing the connection, on either side, sends the player back out of the room.
		if (Network.peerType == NetworkPeerType.Disconnected)
			LobbyToMapButton.LobbyBack();

		// In this class _ready is set only on the server, so only the server's go button takes
		// input.
		if (this._ready)
			_goButton.Core();
	}
	public virtual UIAudioManager GetUIAudioManager() {
		return this._UIAudioManager;
	}
	public virtual void OnDrawGizmos() {
		if (this._localPlayerFigure != null)
			this._localPlayerFigure.OnDrawGizmos();
		if (this._remotePlayerFigure != null)
			this._remotePlayerFigure.OnDrawGizmos();
	}

	/// <summary>
	/// Fills the slot opposite this peer's own role with the other player's data; on the server the
	/// go button appears now that both players are present.
	/// </summary>
	public virtual void ReadyCallback(RemotePlayerMetaData remotePlayerMetaData) {
		if (Network.isServer)
			this._goButton.Show();
		this._remotePlayerFigure = this.AddPlayer(!_lobbyNetwork.GetIsServer(), remotePlayerMetaData, false);
		Debug.Log("Added Remote Player Figure");
	}
	public virtual void PlayerConnectedCallback(NetworkPlayer player) {
		Debug.Log(player.ipAddress + player.port);
		Debug.Log(player.guid + player.externalIP);
		Debug.Log(player.externalPort + player.externalIP);
		Debug.Log("index" + player);
		// One opponent per room: once a player is accepted, any later connection has its buffered
		// RPCs removed and is closed through the in-room manager and Network.CloseConnection, with
		// a disconnection notice sent.
		if (this._ready) {
			Network.RemoveRPCs(player);
			_inRoomNetwork.CloseConnection(player);
			Network.CloseConnection(player, true);
		} else {
			// The first player to join is recorded as the remote player before ServerSetupGame
			// runs.
			this._ready = true;
			PvPGeneralLogic.SetRemoteNetworkPlayer(player);
			_inRoomNetwork.ServerSetupGame();
		}
	}
	public virtual void PlayerDisconnectedCallback(NetworkPlayer player) {
		// Disconnects from rejected players are ignored; only the accepted player's leaving resets
		// the room.
		if (player != PvPGeneralLogic.GetRemoteNetworkPlayer ())
			return;
		// A default NetworkPlayer marks that no opponent is held, and clearing _ready lets the
		// next player in.
		PvPGeneralLogic.SetRemoteNetworkPlayer(new NetworkPlayer());
		_goButton.Hide();
		this._ready = false;
		this.RemovePlyer(true);
	}

	private void ServerDownCallback() {
		// Returns the client to the lobby scene that matches the current screen mode.
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPAD);
		else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
			Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPHONE_5);
		else
			Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY);
	}
	private void StartGameCallback() {
		this._inRoomNetwork.ServerStartupGame(_lobbyNetwork.GetStageData());
	}
}
