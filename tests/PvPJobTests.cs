// Issue 7, jobs 39-44: the PvP lobby, rooms and match on the stand-in's legacy networking. The game's
// scenes run for one peer (NetworkPeer.Current); the test plays the other player as a second
// NetworkPeer whose Receiver collects what the game sends it, and answers as that peer.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PvPJobTests : IDisposable
{
	// the frames the lobby makes for these tests' rooms, and the revive prompt
	static readonly string[] GAME_MADE = { "RoomFrame888", "RoomFrame999" };

	const int MY_ID = 1001;

	public PvPJobTests()
	{
		Game.NewProcess();
		NetworkConstants.SERVER_PORT = GameServer.Start(0);
		GeneralLogicManager.InitAll();
		PlayerGeneralLogic.SetUserID(MY_ID);
		EngineHost.SetScreenSize(960, 640);
		EngineHost.NamesWithoutPlaceholder.UnionWith(GAME_MADE);
		Game.Store.SetInt("EXP_Level", 5);
		// the player has reached level 2 (level 1 is the tutorial, which the map hides in room-select mode)
		Level2().SetLevelState(LevelGeneralLogicData_V4.DOING);
	}

	static LevelMetaData_V4 Level2() { return MapGeneralLogic_V4.GetNormalLevelList()[1]; }

	public void Dispose()
	{
		GameServer.Stop();
		// statics a new process would not carry over
		PlayerGeneralLogic.SetUserID(PlayerGeneralLogicData.NULL_USER_ID);
		MapGeneralLogic_V4.SetPVPLevelSelect(-1);
		MonoTheMapV4.SetPVPLevelSelect(-1);
		LevelButton_V4.SetAllEnabled(true);
		EngineHost.NamesWithoutPlaceholder.ExceptWith(GAME_MADE);
	}

	// A touch at the button's view (moved to a free spot of the screen first, unless a scroller places it).
	static void Tap(Transform view, bool move = true)
	{
		if (move) view.position = new Vector3(300, -250, view.position.z);
		EngineHost.Tap(new Vector2(480 + view.position.x, 320 + view.position.y));
		EngineHost.Step(3);
	}

	// Steps frames, giving the game's network sessions (threads) the time to meet the server stand-in.
	static void StepWithServer(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			BaseSession pending = MonoNetworkManager.GetInstance().GetCurrentSession();
			for (int w = 0; w < 1000 && pending != null && pending.GetStatus() == NetworkConstants.PENDING_SESSION_STATUS; w++)
				System.Threading.Thread.Sleep(2);
			if (pending != null) System.Threading.Thread.Sleep(3);
			EngineHost.Step(1);
		}
	}

	// The other player: a peer of this process that keeps what reaches it.
	static NetworkPeer Remote(List<NetworkPeerEvent> got)
	{
		NetworkPeer p = NetworkPeer.Create("remote");
		p.ipAddress = "127.0.0.2";
		p.Receiver = got.Add;
		return p;
	}

	static string StageOfLevel2(bool onlyFriend)
	{
		LevelMetaData_V4 level = Level2();
		return new MultiplayerStageData(level.GetLevelType(), level.GetHardLevel(), level.GetLevelID(), "Rival", onlyFriend).Serialize();
	}

	static NetworkPeer Host(string id, string stage, List<NetworkPeerEvent> got)
	{
		NetworkPeer h = Remote(got);
		using (NetworkPeer.Use(h))
		{
			Assert.Equal(NetworkConnectionError.NoError, Network.InitializeServer(1, MonoLobbyNetworkManager.GAME_SERVER_PORT));
			MasterServer.RegisterHost(MonoLobbyNetworkManager.GAME_TYPE, id, stage);
		}
		return h;
	}

	static void EnterLobby()
	{
		EngineHost.LoadScene(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY);
		StepWithServer(300);
	}

	// The other player's profile as its game serialises it (here: this one's data under its user id).
	static string Profile(int userId)
	{
		int mine = PlayerGeneralLogic.GetUserID();
		PlayerGeneralLogic.SetUserID(userId);
		try { return GeneralLogicManager.SerializeAll(); }
		finally { PlayerGeneralLogic.SetUserID(mine); }
	}

	// Job 2 as the game runs it: lobby, Create (the map in room-select mode), the level's button.
	static void CreateRoom()
	{
		EnterLobby();
		Tap(GameObject.Find("MultiPlayerGameLobbyManager").transform.Find("CreateButton"));
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Application.loadedLevelName);
		// the map's button for level 2 (the map scene makes one per level)
		new LevelButton_V4(GameObject.Find("LevelButton2"), Level2()).OnActiveHandler();
		EngineHost.Step(10);
	}

	// The other player joins the game's room: finds it in the master server's list and connects.
	static HostData Join(NetworkPeer p)
	{
		using (NetworkPeer.Use(p))
		{
			MasterServer.RequestHostList(MonoLobbyNetworkManager.GAME_TYPE);
			HostData[] rooms = MasterServer.PollHostList();
			Assert.Single(rooms);
			Network.Connect(rooms[0]);
			EngineHost.Step(5);
			return rooms[0];
		}
	}

	static NetworkPeerEvent Got(List<NetworkPeerEvent> got, string name)
	{
		return got.Find(e => e.name == name);
	}

	[Fact]
	public void CreatedRoomIsRegisteredAndTheCreatorEntersIt()
	{
		CreateRoom();
		Assert.Equal(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM, Application.loadedLevelName);
		Assert.True(Network.isServer);
		HostData room = Join(Remote(new List<NetworkPeerEvent>()));
		Assert.Equal(MY_ID.ToString(), room.gameName);
		Assert.Equal(2, MultiplayerStageData.FromString(room.comment).stageLevelID);
	}

	[Fact]
	public void LobbyListsTheMasterServersRoomsAndTheSecondPeerJoinsTheOneTapped()
	{
		var got = new List<NetworkPeerEvent>();
		NetworkPeer host = Host("777", StageOfLevel2(false), got);
		EnterLobby();
		Tap(GameObject.Find("RoomFrame777").transform.Find("BG"), false);
		EngineHost.Step(30);
		Assert.Equal(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM, Application.loadedLevelName);
		Assert.True(Network.isClient);
		Assert.NotNull(Got(got, "OnPlayerConnected"));
		using (NetworkPeer.Use(host)) Assert.Single(Network.connections);
	}

	[Fact]
	public void RoomExchangesProfilesAndGoStartsThePvPLevelOnBothPeers()
	{
		var got = new List<NetworkPeerEvent>();
		PlayToLevel(got, Remote(got));
	}

	// Job 4: the room, the profiles, Go; the host's level runs and its match manager reaches the other
	// player (the Instantiate event it got, whose view id the other answers on).
	static NetworkPeerEvent PlayToLevel(List<NetworkPeerEvent> got, NetworkPeer other)
	{
		CreateRoom();
		Join(other);
		EngineHost.Step(5);
		NetworkPeerEvent hostProfile = Got(got, "SetupRemotePlayerForLevelClient");
		Assert.Equal(MY_ID, new RemotePlayerMetaData((string)hostProfile.args[0]).GetUserID());
		// the other player answers with its profile on its copy of the room's network object
		NetworkView view = new GameObject("OtherInRoom").AddComponent(typeof(NetworkView)) as NetworkView;
		using (NetworkPeer.Use(other))
		{
			view.viewID = got.Find(e => e.kind == NetworkPeerEventKind.Instantiate).viewID;
			view.RPC("SetupRemotePlayerForLevelServer", RPCMode.Server, Profile(4242));
		}
		EngineHost.Step(3);
		Assert.Equal(4242, PvPGeneralLogic.GetRemotePlayerID());
		Tap(GameObject.Find("MultiPlayerRoomManager").transform.Find("GoButton"));
		MultiplayerStageData stage = MonoLobbyNetworkManager.GetLobbyNetworkManager().GetStageData();
		Assert.Equal(new object[] { stage.stageType, stage.stageLevel, stage.randSeed }, Got(got, "NetworkLoadLevel").args);
		Assert.Equal(SceneGeneralLogicData.LOADING_MENU, Application.loadedLevelName);
		StepWithServer(60);
		// the host's level runs as PvP, and its match manager (made while sending was off) reaches the other peer
		Assert.Equal(SceneGeneralLogicData.GAME_LEVEL_SCENE, Application.loadedLevelName);
		Assert.True(MonoBasicLevel.levelManager.IsPvPLevel());
		NetworkPeerEvent manager = got.Find(e => e.kind == NetworkPeerEventKind.Instantiate && e.name == "MultiplayerManager");
		Assert.NotNull(manager);
		return manager;
	}

	[Fact]
	public void ServerGoingDownReturnsToTheLobbyAndBackLeavesForTheMap()
	{
		NetworkPeer host = Host("777", StageOfLevel2(false), new List<NetworkPeerEvent>());
		EnterLobby();
		Tap(GameObject.Find("RoomFrame777").transform.Find("BG"), false);
		EngineHost.Step(30);
		using (NetworkPeer.Use(host)) Network.Disconnect();
		EngineHost.Step(5);
		Assert.Equal(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY, Application.loadedLevelName);
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
		StepWithServer(30);
		// the lobby scene holds the back button's script
		Tap(GameObject.Find("LobbyToMapButton").GetComponent(typeof(MonoLobbyToMapButton)).transform);
		EngineHost.Step(5);
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Application.loadedLevelName);
		Assert.Null(MonoLobbyNetworkManager.GetLobbyNetworkManager());
		Assert.Equal(-1, MapGeneralLogic_V4.GetPVPLevelSelect());
	}

	[Fact]
	public void FullRoomsAndRoomsAboveThePlayersLevelAreLeftOutAndQuickJoinTakesTheOpenOne()
	{
		var got = new List<NetworkPeerEvent>();
		LevelMetaData_V4 locked = MapGeneralLogic_V4.GetNormalLevelList()[9];
		NetworkPeer high = Host("888", new MultiplayerStageData(locked.GetLevelType(), locked.GetHardLevel(), locked.GetLevelID(), "", false).Serialize(), got);
		high.ipAddress = "127.0.0.3";
		NetworkPeer full = Host("999", StageOfLevel2(false), got);
		full.ipAddress = "127.0.0.4";
		using (NetworkPeer.Use(Remote(got))) Network.Connect("127.0.0.4", MonoLobbyNetworkManager.GAME_SERVER_PORT);
		NetworkPeer open = Host("777", StageOfLevel2(false), got);
		EnterLobby();
		Assert.Null(GameObject.Find("RoomFrame888"));
		Assert.Null(GameObject.Find("RoomFrame999"));
		Tap(GameObject.Find("MultiPlayerGameLobbyManager").transform.Find("QuickJoinButton"));
		EngineHost.Step(60);
		Assert.Equal(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM, Application.loadedLevelName);
		using (NetworkPeer.Use(open)) Assert.Single(Network.connections);
	}

	[Fact]
	public void OpponentLostInTheRoomReopensItForTheNextOne()
	{
		var got = new List<NetworkPeerEvent>();
		NetworkPeer first = Remote(got);
		CreateRoom();
		Join(first);
		using (NetworkPeer.Use(first)) Network.Disconnect();
		EngineHost.Step(5);
		Assert.Equal(new NetworkPlayer(), PvPGeneralLogic.GetRemoteNetworkPlayer());
		got.Clear();
		NetworkPeer second = Remote(got);
		Join(second);
		EngineHost.Step(3);
		Assert.Equal(second.player, PvPGeneralLogic.GetRemoteNetworkPlayer());
		Assert.NotNull(Got(got, "SetupRemotePlayerForLevelClient"));
	}

	// Job 5 up to the match's first playing frames: the other player's match manager reaches the host
	// (its copy here stands for the prefab while it is delivered, then goes: only the host's side runs
	// scripts), the host tells it to start, it answers. Returns its manager's view id (the state it sends).
	static NetworkViewID StartMatch(List<NetworkPeerEvent> got, NetworkPeer other, NetworkView view)
	{
		// the room's match seed, and with it the level the host's design builds
		UnityEngine.Random.InitState(7);
		view.viewID = PlayToLevel(got, other).viewID;
		GameObject copy;
		// the other player's own copy wakes in its own process: the static controller it makes there isn't this one's
		System.Reflection.FieldInfo controller = typeof(MonoNetworkGameManager).GetField("_netplayerController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		object mine = controller.GetValue(null);
		using (NetworkPeer.Use(other))
			copy = Network.Instantiate(Resources.Load("Network/MultiplayerManager"), Vector3.zero, Quaternion.identity, 0) as GameObject;
		controller.SetValue(null, mine);
		NetworkViewID state = copy.networkView.viewID;
		EngineHost.Step(1);
		UnityEngine.Object.Destroy(copy);
		EngineHost.Step(3);
		Assert.NotNull(Got(got, "RemoteLevelStartClient"));
		Assert.True(MonoBasicLevel.levelManager.IsWaitRemote());
		using (NetworkPeer.Use(other)) view.RPC("RemoteLevelStartServer", RPCMode.Others);
		EngineHost.RunSeconds(4);
		Assert.True(MonoBasicLevel.levelManager.IsRun());
		return state;
	}

	[Fact]
	public void MatchRunsOnTheOtherPlayersStateAndRpcsAndEndsBackInTheLobby()
	{
		// the last match was won
		Game.Store.SetInt("Win", 1);
		var got = new List<NetworkPeerEvent>();
		NetworkPeer other = Remote(got);
		NetworkView view = new GameObject("OtherManager").AddComponent(typeof(NetworkView)) as NetworkView;
		NetworkViewID state = StartMatch(got, other, view);
		// the host's level design made an NPC, and the other player got it
		BaseNPC npc = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCs()[0];
		Assert.Contains(got, e => e.name == "CreateNPCRemote" && (int)e.args[6] == npc.GetRuntimeID());
		// the other player stands left of the NPC (its state: x, z, ammo, hp) and fires facing right
		Vector3 at = npc.GetPosition();
		other.SendState(state, at.x - 150f, at.z, 30, 30, 30, 100f);
		EngineHost.Step(2);
		BasicPlayer remote = MonoBasicLevel.levelManager.GetRemotePlayer();
		Assert.Equal(at.x - 150f, remote.GetPosition().x, 0);
		Assert.Null(Got(got, "NotifyBeHit"));
		using (NetworkPeer.Use(other)) view.RPC("ButtonEvent", RPCMode.Others, 1, GlobalVars.BUTTON_DOWN, false);
		EngineHost.Step(10);
		Assert.False(remote.IsFaceLeft());
		Assert.Contains(got, e => e.name == "NotifyBeHit" && (int)e.args[2] == remote.GetRuntimeID());
		// the other player dies; the match is lost once the host's player has died too and let its revive pass
		other.SendState(state, at.x - 150f, at.z, 30, 30, 30, 0f);
		using (NetworkPeer.Use(other))
		{
			view.RPC("PlayerDie", RPCMode.Others);
			view.RPC("NotifySkipRevive", RPCMode.Others);
		}
		for (int i = 0; i < 120 && !MonoBasicLevel.levelManager.IsEnd(); i++) EngineHost.RunSeconds(1);
		Assert.Equal(new object[] { false, "" }, Got(got, "NotifyLevelToEnd").args);
		Assert.False(PvPGeneralLogic.GetWin());
		EngineHost.RunSeconds(2);
		Tap(GameObject.Find("LevelEndDialog(Clone)/ContinueButton/DialogButtonUp").transform);
		StepWithServer(60);
		Assert.Equal(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY, Application.loadedLevelName);
	}

	[Fact]
	public void OpponentLeavingMidMatchEndsItAsALoss()
	{
		Game.Store.SetInt("Win", 1);
		var got = new List<NetworkPeerEvent>();
		NetworkPeer other = Remote(got);
		StartMatch(got, other, new GameObject("OtherManager").AddComponent(typeof(NetworkView)) as NetworkView);
		using (NetworkPeer.Use(other)) Network.Disconnect();
		EngineHost.Step(3);
		// the host's manager ends the level as lost and stops the network traffic
		Assert.True(MonoBasicLevel.levelManager.IsEnd());
		Assert.False(PvPGeneralLogic.GetWin());
		Assert.False(Network.isMessageQueueRunning);
	}

	[Fact]
	public void MapPvPButtonOpensTheLobbyOnlyFromItsUnlockLevel()
	{
		Game.Store.SetInt("EXP_Level", PvPGeneralLogic.PVP_UNLOCK_EXP_LEVEL - 1);
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		// the map's scene holds the button's script
		MonoPvPButton mono = (MonoPvPButton)GameObject.Find("PvPButton").GetComponent(typeof(MonoPvPButton));
		StepWithServer(3);
		PvPButton button = mono.GetPvPButton();
		button.OnActiveHandler();
		StepWithServer(3);
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("UnlockMapTutorial"));
		Game.Store.SetInt("EXP_Level", PvPGeneralLogic.PVP_UNLOCK_EXP_LEVEL);
		button.OnActiveHandler();
		StepWithServer(3);
		Assert.Equal(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY, Application.loadedLevelName);
	}
}
