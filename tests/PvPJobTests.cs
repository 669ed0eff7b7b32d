// The PvP lobby, rooms and match on the stand-in's legacy networking (loopback TCP, the
// master server kept by the server stand-in). The game's scenes run for one peer (NetworkPeer.Current);
// most tests play the other player as a second NetworkPeer whose Receiver collects what the game sends
// it, and answer as that peer; one plays it as a second process (tests/PvPPlayer).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class PvPJobTests : IDisposable
{
	// the frames the lobby makes for these tests' rooms
	static readonly string[] GAME_MADE = { "RoomFrame888", "RoomFrame999" };

	const int MY_ID = 1001;

	public PvPJobTests()
	{
		Game.NewProcess();
		NetworkConstants.SERVER_PORT = GameServer.Start(0);
		MasterServer.port = GameServer.MasterServerPort;
		MonoLobbyNetworkManager.GAME_SERVER_PORT = FreePort();
		GeneralLogicManager.InitAll();
		// its level-up was shown and its store tutorial passed (saved without a user id): the map's buttons take taps
		PlayerGeneralLogic.UnSetJustLevelUp();
		PlayerGeneralLogic.SetPassStoreTutorial();
		PlayerGeneralLogic.SetUserID(MY_ID);
		EngineHost.NamesWithoutPlaceholder.UnionWith(GAME_MADE);
		Game.Store.SetInt("EXP_Level", 5);
		// the player has reached level 2 (level 1 is the tutorial, which the map hides in room-select mode)
		Level2().SetLevelState(LevelGeneralLogicData_V4.DOING);
	}

	static LevelMetaData_V4 Level2() { return MapGeneralLogic_V4.GetNormalLevelList()[1]; }

	public void Dispose()
	{
		NetworkPeer.ResetAll();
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
			System.Threading.Thread.Sleep(pending != null ? 3 : 1);
			EngineHost.Step(1);
		}
	}

	static int FreePort()
	{
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// Steps frames until done (each frame reads what reached this process's peers), for at most the seconds given.
	static void Until(Func<bool> done, int seconds = 10)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		while (!done() && DateTime.UtcNow < end)
			StepWithServer(1);
		Assert.True(done());
	}

	// The other player: a peer of this process that keeps what reaches it.
	static NetworkPeer Remote(List<NetworkPeerEvent> got)
	{
		NetworkPeer p = NetworkPeer.Create("remote");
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
			Assert.Equal(NetworkConnectionError.NoError, Network.InitializeServer(1, FreePort()));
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

	// Creating a room as the game runs it: lobby, Create (the map in room-select mode), the level's button.
	static void CreateRoom()
	{
		EnterLobby();
		Tap(GameObject.Find("MultiPlayerGameLobbyManager").transform.Find("CreateButton"));
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Application.loadedLevelName);
		// where the scene and the prefab put the back, friends-only and next-stage buttons, clear of the level icons
		GameObject.Find("LobbyToMapButton").transform.position = new Vector3(-380, 270, 0);
		GameObject.Find("OnlyFriendButton").transform.position = new Vector3(380, 270, 0);
		GameObject.Find("StageForwardButton(Clone)").transform.position = new Vector3(400, 0, 0);
		EngineHost.Step(1);
		// the button the map made for level 2, at the level's map point
		Tap(GameObject.Find("Map_V4/Locations/" + Level2().GetLocation()).transform, false);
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
			Until(() => p.isClient);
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

	// The room, the profiles, Go; the host's level runs and its match manager reaches the other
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

	// Joining fails when the host is gone before the tap on its room. The connect fails, the game alerts
	// and goes back to the map, and the room has left the master server's list.
	[Fact]
	public void JoiningARoomWhoseHostIsGoneAlertsAndLeavesForTheMap()
	{
		AlertDialogManager.TestReset();
		NetworkPeer host = Host("777", StageOfLevel2(false), new List<NetworkPeerEvent>());
		EnterLobby();
		Transform frame = GameObject.Find("RoomFrame777").transform.Find("BG");
		using (NetworkPeer.Use(host)) Network.Disconnect();
		Tap(frame, false);
		EngineHost.Step(5);
		Assert.Equal(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), AlertDialogManager.Alerts[0].message);
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Application.loadedLevelName);
		using (NetworkPeer.Use(Remote(new List<NetworkPeerEvent>())))
		{
			MasterServer.RequestHostList(MonoLobbyNetworkManager.GAME_TYPE);
			Assert.Empty(MasterServer.PollHostList());
		}
	}

	[Fact]
	public void FullRoomsAreLeftOutRoomsAboveThePlayersLevelAreListedAndQuickJoinTakesTheOpenOne()
	{
		var got = new List<NetworkPeerEvent>();
		LevelMetaData_V4 locked = MapGeneralLogic_V4.GetNormalLevelList()[9];
		Host("888", new MultiplayerStageData(locked.GetLevelType(), locked.GetHardLevel(), locked.GetLevelID(), "", false).Serialize(), got);
		NetworkPeer full = Host("999", StageOfLevel2(false), got);
		NetworkPeer joiner = Remote(got);
		using (NetworkPeer.Use(joiner)) Network.Connect("127.0.0.1", full.port);
		Until(() => joiner.isClient);
		NetworkPeer open = Host("777", StageOfLevel2(false), got);
		EnterLobby();
		Assert.NotNull(GameObject.Find("RoomFrame888"));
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

	// The match up to its first playing frames: the other player's match manager reaches the host
	// (the other's own copy is a blank object with its view: only the host's side runs scripts), the
	// host tells it to start, it answers. Returns its manager's view id (the state it sends).
	static NetworkViewID StartMatch(List<NetworkPeerEvent> got, NetworkPeer other, NetworkView view)
	{
		// the room's match seed, and with it the level the host's design builds
		UnityEngine.Random.InitState(7);
		view.viewID = PlayToLevel(got, other).viewID;
		GameObject copy;
		using (NetworkPeer.Use(other))
			copy = Network.Instantiate(Resources.Load("Network/MultiplayerManager"), Vector3.zero, Quaternion.identity, 0) as GameObject;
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
		EngineHost.Step(3);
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

	// Two copies of the game: this process hosts (lobby, Create, the room, Go, the
	// match), the second player is its own process (tests/PvPPlayer) with its own PlayerPrefs file and
	// device id, and both see the match end as lost and leave it for the lobby.
	[Fact]
	public void TwoProcessesMeetInTheLobbyPlayAMatchAndBothLeave()
	{
		// the second player's install: this progress past the level tutorial, without a user id (its game registers)
		string otherPrefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		PlayerGeneralLogic.SetUserID(PlayerGeneralLogicData.NULL_USER_ID);
		PlayerGeneralLogic.SetPassInLevelTutorial();
		MapGeneralLogic_V4.SaveLevelList();
		GeneralLogicManager.SaveAll();
		PlayerPrefs.Save();
		File.Copy(Environment.GetEnvironmentVariable(PlayerPrefs.FILE_VARIABLE), otherPrefs);
		PlayerGeneralLogic.SetUserID(MY_ID);
		CreateRoom();
		int before = PvPGeneralLogic.GetRemotePlayerID();
		var start = new ProcessStartInfo("mono", "PvPPlayer.exe " + MY_ID + " 100")
		{
			WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
			UseShellExecute = false,
			RedirectStandardOutput = true
		};
		start.EnvironmentVariables["GAME_SERVER_PORT"] = NetworkConstants.SERVER_PORT.ToString();
		start.EnvironmentVariables[PlayerPrefs.FILE_VARIABLE] = otherPrefs;
		start.EnvironmentVariables[SystemInfo.ID_VARIABLE] = "0000000000000000000000000000000000000002";
		var output = new System.Text.StringBuilder();
		bool played = false;
		using (Process other = Process.Start(start))
		{
			other.OutputDataReceived += (o, e) => { lock (output) output.AppendLine(e.Data); };
			other.BeginOutputReadLine();
			try
			{
				// the other player joins and its profile arrives: a second user of the server stand-in
				Until(() => PvPGeneralLogic.GetRemotePlayerID() != before, 60);
				Assert.NotEqual(MY_ID, PvPGeneralLogic.GetRemotePlayerID());
				EngineHost.Step(3);
				Tap(GameObject.Find("MultiPlayerRoomManager").transform.Find("GoButton"));
				LevelManager last = MonoBasicLevel.levelManager;
				Until(() => MonoBasicLevel.levelManager != null && MonoBasicLevel.levelManager != last && MonoBasicLevel.levelManager.IsEnd(), 60);
				Assert.False(PvPGeneralLogic.GetWin());
				EngineHost.RunSeconds(2);
				Tap(GameObject.Find("LevelEndDialog(Clone)/ContinueButton/DialogButtonUp").transform);
				Until(() => Application.loadedLevelName == SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY && other.HasExited, 30);
				other.WaitForExit();
				string said;
				lock (output) said = output.ToString();
				Assert.True(other.ExitCode == 0, said);
				Assert.Contains("win False", said);
				played = true;
			}
			finally
			{
				if (!other.HasExited) other.Kill();
				File.Delete(otherPrefs);
				// what the other player printed, when the test fails
				if (!played) lock (output) Console.WriteLine(output);
			}
		}
	}

	[Fact]
	public void MapPvPButtonOpensTheLobbyOnlyFromItsUnlockLevel()
	{
		Game.Store.SetInt("EXP_Level", PvPGeneralLogic.PVP_UNLOCK_EXP_LEVEL - 1);
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		StepWithServer(3);
		Tap(GameObject.Find("PvPButton").transform);
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("UnlockMapTutorial"));
		Game.Store.SetInt("EXP_Level", PvPGeneralLogic.PVP_UNLOCK_EXP_LEVEL);
		Tap(GameObject.Find("PvPButton").transform);
		StepWithServer(3);
		Assert.Equal(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY, Application.loadedLevelName);
	}
}
