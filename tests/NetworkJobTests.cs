// The game's network jobs against the game-server stand-in (stubs/GameServer), started by
// each test on a free loopback port; then the packet layouts and the error paths.
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkJobTests : IDisposable
{
	const BindingFlags STATIC = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;
	int _port;

	public NetworkJobTests()
	{
		_port = GameServer.Start(0);
	}

	public void Dispose()
	{
		GameServer.Stop();
		ForgetProcess();
	}

	// a launch of the game's process (keepPrefs: the same install) with its server at the stand-in
	void Boot(bool keepPrefs = false)
	{
		Game.NewProcess(keepPrefs);
		ForgetProcess();
		NetworkConstants.SERVER_PORT = _port;
		GeneralLogicManager.InitAll();
		typeof(FriendGeneralLogic).GetField("networkMgr", STATIC).SetValue(null, MonoNetworkManager.GetInstance());
	}

	// what a new process would not carry over: the user id cache, the in-memory server flag, the alerts
	static void ForgetProcess()
	{
		typeof(PlayerGeneralLogic).GetField("_UID_CACHE", STATIC).SetValue(null, PlayerGeneralLogicData.NULL_USER_ID);
		SPGeneralLogic.SetFreeLimitContentVersion(0);
		AlertDialogManager.TestReset();
	}

	// a launch that has registered
	int BootRegistered()
	{
		Boot();
		Run(new RegisterSession());
		FriendGeneralLogic.Init();
		return PlayerGeneralLogic.GetUserID();
	}

	// another player's device: the game's own packets on a connection of its own
	BaseNormalPacket Other(BaseNormalPacket request, bool reply = true)
	{
		using (TcpClient c = new TcpClient("127.0.0.1", _port))
		{
			NetworkOperation.SendPack(c.GetStream(), request);
			if (!reply) { Thread.Sleep(50); return null; }
			byte[] buf = new byte[NetworkConstants.MAX_PACKET_SIZE + 1];
			int n = 0;
			do n += c.GetStream().Read(buf, n, buf.Length - n); while (n < 4 || n < ProtocolHead.GetLen(buf));
			return NetworkOperation.UnPack(buf);
		}
	}

	// the server restarted as a user starts it, with these arguments; answers what it printed
	string StartServer(params string[] args)
	{
		return LevelJobTests.Logged(() => _port = GameServer.Start(args));
	}

	const string OTHER = "other-device";

	int RegisterOther()
	{
		return Other(new RegisterWritePacket(OTHER)).GetUID();
	}

	static MonoFriendTab OpenFriends()
	{
		EngineHost.LoadScene(SceneGeneralLogicData.FRIEND_MENU);
		EngineHost.Step(2);
		Idle();
		return PlaceFriends();
	}

	// the friends scene's tabs in their row and its map button in its corner, as the scene places them
	static MonoFriendTab PlaceFriends()
	{
		Transform friends = GameObject.Find("FriendTab").transform;
		string[] tabs = { "FriendListTab", "NotificationTab", "AddFriendTab" };
		for (int i = 0; i < tabs.Length; i++)
			friends.Find(tabs[i] + "/" + tabs[i] + "Up").position = new Vector3(180 + 120 * i, 250, 0);
		GameObject.Find("FriendMapButton").transform.position = new Vector3(400, -250, 0);
		return (MonoFriendTab)friends.GetComponent(typeof(MonoFriendTab));
	}

	static void TapTab(string tab)
	{
		StoreJobTests.Tap(GameObject.Find("FriendTab").transform.Find(tab + "/" + tab + "Up"));
	}

	// a field of the add-friend tab tapped where its touch box is (x as a fraction of the screen), typed into, done
	static void TypeInto(float x, string text)
	{
		EngineHost.Tap(new Vector2(x * Screen.width, 0.65f * Screen.height));
		EngineHost.Step(2);
		TouchScreenKeyboard.HostType(text);
		EngineHost.Step();
	}

	// until the sessions a scene started on its own are done
	static void Idle()
	{
		for (int i = 0; i < 3; i++)
		{
			Pump(() => Net.CanUse());
			EngineHost.Step(10);
		}
	}

	static string Text(string path)
	{
		return ((TextMesh)GameObject.Find(path).GetComponent(typeof(TextMesh))).text;
	}

	// steps frames until done, within a bound; while a session's thread is still talking to the
	// server a frame waits for it (up to 1 s), so a busy machine doesn't time the session out
	static void Pump(Func<bool> done, int frames = 900, bool waitForThreads = true)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Thread.Sleep(3);
			for (int w = 0; waitForThreads && w < 500 && Net.GetCurrentSession() != null && Net.GetCurrentSession().GetStatus() == NetworkConstants.PENDING_SESSION_STATUS; w++)
				Thread.Sleep(2);
			EngineHost.Step();
		}
		Assert.True(done(), "timed out");
	}

	static MonoNetworkManager Net { get { return MonoNetworkManager.GetInstance(); } }

	// runs a session through the manager to its end; answers its final status
	static int Run(BaseSession session, bool waitForThreads = true)
	{
		Pump(() => Net.CanUse());
		Net.AddNextSession(session);
		Pump(() => Net.GetCurrentSession() == null, 900, waitForThreads);
		return session.GetStatus();
	}

	// the title screen of a launch, until its network part is done
	static void RunTitle()
	{
		EngineHost.LoadScene(SceneGeneralLogicData.INDEX_MENU);
		Pump(() => Application.loadedLevelName != SceneGeneralLogicData.INDEX_MENU || AlertDialogManager.Open.Count > 0);
	}

	[Fact]
	public void ConnectionServerComesFromTheDispatcherAndTheBankTestsItWithKeepLive()
	{
		Boot();
		Assert.False(Net.CanUse());
		Pump(() => Net.CanUse());
		Assert.Equal("127.0.0.1", Net.GetServerAddress());
		Assert.Equal(_port, Net.GetServerPort());
		StoreJobTests.Tap(StoreJobTests.OpenStore().Find("BankTab/BankTabUp"));   // the bank tab tests the connection
		Pump(() => Net.GetCurrentSession() == null);
		Assert.NotEqual(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IAP_VERIFICATION_UNAVAILABLE_TEXT_ID), Text("IAPStatusText"));
		// the lobby's server list names the legacy network's servers
		MasterServer.port = 0;
		Assert.Equal(NetworkConstants.STOPING_SESSION_STATUS, Run(new GetDSvrListSession()));
		Assert.Equal("127.0.0.1", MasterServer.ipAddress);
		Assert.Equal(GameServer.MasterServerPort, MasterServer.port);
	}

	[Fact]
	public void TitleScreenRegistersAndTheUserIdIsKept()
	{
		Boot();
		RunTitle();
		int uid = PlayerGeneralLogic.GetUserID();
		Assert.NotEqual(PlayerGeneralLogicData.NULL_USER_ID, uid);
		Boot(keepPrefs: true);
		Assert.Equal(uid, PlayerGeneralLogic.GetUserID());
		// a reinstall on the same device gets the same id back
		Boot();
		RunTitle();
		Assert.Equal(uid, PlayerGeneralLogic.GetUserID());
	}

	[Fact]
	public void CloudSaveUploadsProgressAndTheChoiceDecidesWhetherItComesBack()
	{
		Boot();
		RunTitle();                                       // registers; nothing on the server yet: synced
		Assert.True(PlayerGeneralLogic.GetDataSynced());
		PlayerGeneralLogic.IncreaseHardCoinNum(77);
		int coins = PlayerGeneralLogic.GetHardCoinNum();
		Boot(keepPrefs: true);
		RunTitle();                                       // synced: uploads
		Pump(() => GameObject.Find("SaveDataStatus(Clone)") != null || GameObject.Find("SaveDataStatus") != null);

		Boot();                                           // reinstall: the server copy is offered
		RunTitle();
		Assert.Single(AlertDialogManager.Open);
		AlertDialogManager.PressButton(0);                // not overwrite...
		EngineHost.Step(2);
		AlertDialogManager.PressButton(1);                // ...keep the local progress
		EngineHost.Step(2);
		Assert.True(PlayerGeneralLogic.GetDataSynced());
		Assert.NotEqual(coins, PlayerGeneralLogic.GetHardCoinNum());

		Boot();
		RunTitle();
		AlertDialogManager.PressButton(1);                // overwrite
		EngineHost.Step(2);
		Assert.Equal(coins, PlayerGeneralLogic.GetHardCoinNum());
	}

	[Fact]
	public void ServerFlagsReachTheTitleScreenAndAStatusSetIsAnsweredBack()
	{
		string version = GlobalVars.GetGameVersionShort().ToString();
		StartServer("0", "--sp", "1", version, "--sp", "2", version);   // RESTRICT_CONTENT, FREE_LIMIT_CONTENT
		Boot();
		Assert.False(SPGeneralLogic.IsRestrictContentOn());
		RunTitle();
		Assert.True(SPGeneralLogic.IsRestrictContentOn());
		Assert.True(SPGeneralLogic.IsFreeLimitContentOn());
	}

	[Fact]
	public void ReturningPlayerIsRewardedOnceAndTheServerRemembersIt()
	{
		int uid = BootRegistered();
		GameServer.SetSPFlag(SPGeneralLogic.REWARD_LAST_UID, (short)uid);   // registered before the cut
		int coins = PlayerGeneralLogic.GetHardCoinNum();
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		Pump(() => AlertDialogManager.Open.Count > 0);
		AlertDialogManager.PressButton(0);
		Pump(() => PlayerGeneralLogic.GetHardCoinNum() == coins + SPGeneralLogic.FREE_COIN_NUM);
		Idle();                                                              // UserSetStatusSession sent
		Assert.True(SPGeneralLogic.IsFreeCoinTaken());

		BootRegistered();                                                    // a reinstall: the server says taken
		Assert.False(SPGeneralLogic.IsFreeCoinTaken());
		string log = LevelJobTests.Logged(() =>
		{
			EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
			Pump(() => SPGeneralLogic.IsFreeCoinTaken());
			Idle();
		});
		Assert.Contains("Session Type:" + CommandType.USER_QUERY_SESSION, log);
		Assert.Empty(AlertDialogManager.Alerts);
	}

	[Fact]
	public void FriendsOpenFromTheMapARequestIsAcceptedShownAndDeleted()
	{
		int uid = BootRegistered();
		string other = RegisterOther().ToString();
		Other(new ModifyNicknameWritePacket(OTHER, "Rival"));
		Other(new UpdateAvatarPacket(OTHER, GeneralLogicManager.SerializeAvatar()), false);
		Assert.Equal(FriendGeneralLogic.ADD_FRIEND_SUCCESS, ((AddFriendReadPacket)Other(new AddFriendWritePacket(OTHER, uid))).GetRetCode());

		// the map's friend button: black list checked, level and figure pushed, then the friends scene
		PlayerGeneralLogic.SetPassStoreTutorial();       // the store's tutorial holds the map's buttons till passed
		StoreJobTests.Prefab("Menus/Friend/NotificationFrame").transform.Find("AgreeButtonUp").localPosition = new Vector3(250, 0, 0);   // apart from IgnoreButtonUp, as the prefab places it
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		GameObject.Find("FriendButton").transform.position = new Vector3(400, -250, 0);   // in its corner, as the scene places it
		EngineHost.Step(2);
		Idle();
		string log = LevelJobTests.Logged(() =>
		{
			StoreJobTests.Tap(GameObject.Find("FriendButton").transform);
			Pump(() => Application.loadedLevelName == SceneGeneralLogicData.FRIEND_MENU);
			Idle();
		});
		Assert.Contains("Session Type:" + CommandType.UPDATE_USER_EXPLEVEL_SESSION, log);
		PlaceFriends();

		TapTab("NotificationTab");                         // the requests tab
		Pump(() => FriendGeneralLogic.GetNotificationListLength() == 1);
		NotificationItem request = FriendGeneralLogic.GetNotificationList()[0];
		Assert.Equal("Rival", request.GetSender());
		string accept = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ACCEPT_FRIEND_TEXT_ID);
		Pump(() => UnityEngine.Object.FindObjectOfType(typeof(MonoNotificationScroller)) != null);
		EngineHost.Step(1);
		Assert.Equal(accept, Text("NotificationFrame" + request.GetID() + "/AgreeButtonText"));       // its frame, with accept and ignore
		StoreJobTests.Tap(GameObject.Find("NotificationFrame" + request.GetID()).transform.Find("AgreeButtonUp"));   // accept
		Pump(() => FriendGeneralLogic.GetFriendListChanged() == FriendGeneralLogic.HAS_NEW);
		TapTab("FriendListTab");                            // the list tab
		Pump(() => FriendGeneralLogic.IsFriend(other) && GameObject.Find("FriendScroller") != null);
		EngineHost.Step(1);

		StoreJobTests.Tap(GameObject.Find("FriendFrame" + other).transform.Find("BG"));              // his figure
		Pump(() => GameObject.Find("DeleteFriendButton") != null);
		Assert.NotNull(FriendGeneralLogic.GetPlayerMetaData());

		// the delete button's alert: cancel (1) deletes nothing and closes it, confirm (0) deletes
		StoreJobTests.Tap(GameObject.Find("DeleteFriendButton").transform.Find("DeleteFriendButtonUp"));
		Assert.True(AlertDialogManager.PressButton(1));
		EngineHost.Step(2);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(MonoAlertDialogPlugin)));
		Assert.True(FriendGeneralLogic.IsFriend(other));
		StoreJobTests.Tap(GameObject.Find("DeleteFriendButton").transform.Find("DeleteFriendButtonUp"));
		AlertDialogManager.PressButton(0);
		Pump(() => !FriendGeneralLogic.IsFriend(other));
	}

	[Fact]
	public void AddFriendSendsARequestAndAnUnknownAnswerIsRefused()
	{
		BootRegistered();
		int other = RegisterOther();
		MonoFriendTab tab = OpenFriends();
		TapTab("AddFriendTab");                           // it builds its panels first
		Pump(() => !LoadingWheel.IsShow());
		TypeInto(0.6f, other.ToString());                // the ID field
		StoreJobTests.Tap(GameObject.Find("AddFriendByID").transform.Find("AddButton/AddButtonUp"));   // send
		Pump(() => Text("AddFriendByID/InfoText") == LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SEND_SUCCESS_TEXT_ID));

		tab.StartCoroutine(FriendGeneralLogic.AnswerAddFriend("999", true));   // an id no frame shows: the server never listed it
		Pump(() => AlertDialogManager.Alerts.Count > 0);
		Assert.Equal(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ANSWER_FAIL_TEXT_ID), AlertDialogManager.Alerts[0].message);
	}

	[Fact]
	public void AddFriendTabFindsItsPanelsOnlyOnceItHasBuiltThem()
	{
		BootRegistered();
		OpenFriends();                                    // on the list tab; the add-friend tab's Core runs each frame too
		Assert.Null(GameObject.Find("AddFriendByID"));
		TapTab("AddFriendTab");                           // the wheel shows until it has built its panels
		Pump(() => !LoadingWheel.IsShow());
		Assert.Single(Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "AddFriendByID"));
	}

	[Fact]
	public void NicknameChangeIsAcceptedAndKeptForTheNextLaunch()
	{
		void Tap(int x, int y) { EngineHost.Tap(new Vector2(x, y)); EngineHost.Step(3); }
		BootRegistered();
		StoreJobTests.Prefab("Menus/Friend/ChangeNameButton").transform.position = new Vector3(-200, -200, 0);   // clear of the tabs, as the prefab places it
		StoreJobTests.Prefab("Menus/Friend/ChangeNameDialog").transform.Find("CancelButton").position = new Vector3(0, -200, 0);   // apart from SubmitButton, as the prefab places it
		OpenFriends();                                    // the list opens on the player's own profile
		Tap(230, 90);                                     // the change-name button opens the dialog
		Assert.True(FriendGeneralLogic._freazeButton);
		Tap(480, 300);                                    // confirm with no name: the dialog closes without a server call
		Pump(() => !FriendGeneralLogic._freazeButton);
		Tap(230, 90);
		Tap(600, 350);                                    // the text area opens the keyboard
		TouchScreenKeyboard.HostType("Hero");
		EngineHost.Step();
		Assert.Equal("Hero", Text("ChangeNameDialog/InputText"));
		Tap(480, 300);                                    // confirm
		Pump(() => FriendGeneralLogic.GetNickName() == "Hero");
		Boot(keepPrefs: true);
		Assert.Equal("Hero", FriendGeneralLogic.GetNickName());
	}

	[Fact]
	public void TextShareCarriesTheInviteCodeRetriesAfterAuthorisationAndAnswersOnceASuccess()
	{
		SinaWeibo.TestReset();
		Boot();
		OpenFriends();
		TapTab("AddFriendTab");                           // it builds the invite-code panel
		Pump(() => GameObject.Find("InviteFriend") != null && !LoadingWheel.IsShow());
		Transform share = GameObject.Find("InviteCode").transform.Find("WeiboButton");
		StoreJobTests.Tap(share, () => EngineHost.Step(2));
		Assert.True(LoadingWheel.IsShow());
		EngineHost.Step(2);
		Assert.Single(SinaWeibo.SharedTexts);
		Assert.Contains(FriendGeneralLogic.DOWNLOAD_WEBSITE, SinaWeibo.SharedTexts[0]);
		Assert.Contains("邀请码" + FriendGeneralLogic.GetMyInvite(), SinaWeibo.SharedTexts[0]);
		Assert.False(LoadingWheel.IsShow());
		// the default answer: the service can't be reached; nothing is claimed
		Assert.Empty(AlertDialogManager.Alerts);

		// refused until authorised: authorised, then shared again, and the success alert once
		SinaWeibo.NextResults.Enqueue(UniShare.ReturnType.AUTHORIZE_FAILTURE);
		SinaWeibo.NextResults.Enqueue(UniShare.ReturnType.SUCCESS);
		StoreJobTests.Tap(share, () => EngineHost.Step(6));
		Assert.Equal(1, SinaWeibo.AuthorizeCount);
		Assert.Equal(3, SinaWeibo.SharedTexts.Count);
		Assert.Single(AlertDialogManager.Alerts);
		Assert.False(LoadingWheel.IsShow());
	}

	[Fact]
	public void InvitationCodeIsAcceptedOnceAndItsAwardClaimed()
	{
		BootRegistered();
		int other = RegisterOther();
		Game.Store.SetInt("EXP_Level", FriendGeneralLogic.INVITE_UNLOCK_LEVEL);   // the code field opens from this level
		OpenFriends();
		TapTab("AddFriendTab");                           // it asks the server first
		Pump(() => !LoadingWheel.IsShow());
		Transform addButton = GameObject.Find("InviteFriend").transform.Find("AddButton");
		Assert.NotEqual(Vector3.zero, addButton.localScale);
		TypeInto(0.1f, ParseUID2EncodedID.parse_10_34(other, true));   // the code field
		StoreJobTests.Tap(addButton.Find("AddButtonUp"));
		Pump(() => addButton.localScale == Vector3.zero);

		TapTab("NotificationTab");
		Pump(() => FriendGeneralLogic.GetNotificationListLength() == 1 && !LoadingWheel.IsShow());
		NotificationItem award = FriendGeneralLogic.GetNotificationList()[0];
		Assert.Equal(QueryNotificationListReadPacket.FN_AWARD_INVITATION, award.GetNotificationType());
		int coins = PlayerGeneralLogic.GetHardCoinNum();
		EngineHost.Step(1);
		StoreJobTests.Tap(GameObject.Find("NotificationFrame" + award.GetID()).transform.Find("AgreeButtonUp"));   // claim
		Pump(() => PlayerGeneralLogic.GetHardCoinNum() == coins + award.GetInviteAward());
		Assert.True(award.GetInviteAward() > 0);

		// a second code is refused: the server knows this player was invited
		Assert.Equal(FriendGeneralLogic.INVITE_FAIL, ((InviteReadPacket)Other(new InviteWritePacket(GlobalVars.GetUUID(), ParseUID2EncodedID.parse_10_34(other, true)))).GetRetCode());
	}

	[Fact]
	public void ExchangeCodeFromTheLongPressAddsCoinsOnceAndAnotherCodeNothing()
	{
		string key = System.Text.RegularExpressions.Regex.Match(StartServer("0", "--key", "500"), "exchange key (\\w+)").Groups[1].Value;   // 500 soft coins
		BootRegistered();
		PlayerGeneralLogic.SetPassStoreTutorial();
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		GameObject setup = GameObject.Find("SetupUpButton");
		setup.transform.position = new Vector3(0, 250, 0);
		EngineHost.Step(2);
		Idle();
		int soft = PlayerGeneralLogic.GetSoftCoinNum();
		EngineHost.TouchBegin(0, new Vector2(0.5f * Screen.width, (0.5f + 250f / GlobalVars.GetScreenHeight()) * Screen.height));
		EngineHost.Step(170);                                                // held 5 s: the keyboard opens
		TouchScreenKeyboard.HostType(key, false);                          // typed, then Done
		EngineHost.Step(1);
		TouchScreenKeyboard.HostType(key);
		EngineHost.TouchEnd(0);
		Pump(() => PlayerGeneralLogic.GetSoftCoinNum() == soft + 500);

		Assert.Equal(NetworkConstants.STOPING_SESSION_STATUS, Run(new ExchangeKeySession(key)));   // used up
		Run(new ExchangeKeySession("NEVERISSUED"));
		Assert.Equal(soft + 500, PlayerGeneralLogic.GetSoftCoinNum());
	}

	[Fact]
	public void PurchaseReceiptIsNeverValidSoNoCoinsAreAdded()
	{
		BootRegistered();
		int coins = PlayerGeneralLogic.GetHardCoinNum();
		StoreKitGeneralLogic.AddReceipt(new string('R', 1500), 1);           // a purchase StoreKit reported
		Pump(() => Net.CanUse());
		StoreKitGeneralLogic.CheckFakePay();
		Assert.IsType<IAPVerifySession>(Net.GetCurrentSession());
		Pump(() => Net.GetCurrentSession() == null);
		Assert.Null(StoreKitGeneralLogic.GetReceipt());
		Assert.Equal(coins, PlayerGeneralLogic.GetHardCoinNum());
	}

	[Fact]
	public void TelemetryIsSentAndTheCacheEmptied()
	{
		BootRegistered();
		DataCollectManager.AddEvent(DCEvent.GenerateEnterGameEvent());
		int waiting = Game.Store.GetInt("DC_EVENT_WAIT_NUM");
		Assert.True(waiting > 0);
		Net.StartCoroutine(DataCollectManager.SendEvents());
		Pump(() => Game.Store.GetInt("DC_EVENT_WAIT_NUM") == 0 && GameServer.EventsReceived == waiting);
		Assert.Empty(PlayerPrefsX.GetIntArray("DC_EVENT_CACHE"));
	}

	[Fact]
	public void ServerTimeFeedsTheDailyAwardAndTheDailyMission()
	{
		const int T = 1400000000;
		GameServer.SetTime(T);
		Boot();
		Game.Store.SetInt("EXP_Level", DailyAwardGeneralLogicData.UNLOCK_LEVEL);
		RunTitle();
		string expected = DateTime.SpecifyKind(new DateTime(1970, 1, 1).AddSeconds(T), DateTimeKind.Utc).ToLocalTime().ToString();
		Pump(() => Game.Store.GetString("ServerTime") == expected);

		Assert.Equal(NetworkConstants.STOPING_SESSION_STATUS, Run(new SyncTimeSession()));   // the lobby's
		bool shown = PvPGeneralLogic.PVP_SHOW_DAILY_BONUS;
		PvPGeneralLogic.PVP_SHOW_DAILY_BONUS = true;
		Game.Store.SetInt("DailyMissionStartTime", 0);
		PvPGeneralLogic.IsDailyMissionFinishedAll();
		PvPGeneralLogic.PVP_SHOW_DAILY_BONUS = shown;
		Assert.Equal(T, Game.Store.GetInt("DailyMissionStartTime"));
	}

	[Fact]
	public void ASessionWithoutAnswerTimesOutInErrorAndTheNextStillRuns()
	{
		Boot();
		Pump(() => Net.CanUse());
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);         // accepts, never answers
		silent.Start();
		try
		{
			Net.SetServerAddressPort("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port);
			Assert.Equal(NetworkConstants.ERROR_SESSION_STATUS, Run(new RegisterSession(), false));
			Assert.Equal(PlayerGeneralLogicData.NULL_USER_ID, PlayerGeneralLogic.GetUserID());
		}
		finally { silent.Stop(); }
		Net.SetServerAddressPort("127.0.0.1", _port);
		Assert.Equal(NetworkConstants.STOPING_SESSION_STATUS, Run(new RegisterSession()));
		Assert.NotEqual(PlayerGeneralLogicData.NULL_USER_ID, PlayerGeneralLogic.GetUserID());
	}

	// a session whose thread goes on a moment after its answer is handled, as a thread does before it ends
	sealed class LingeringSession : BaseSession
	{
		public bool ran;
		public LingeringSession() : base(0) { }
		public override void Run() { ran = true; _status = NetworkConstants.STOPING_SESSION_STATUS; Thread.Sleep(300); }
	}

	[Fact]
	public void ASessionQueuedWhileTheLastSessionsThreadEndsIsNotDropped()
	{
		Boot();
		Pump(() => Net.CanUse());
		LingeringSession first = new LingeringSession(), next = new LingeringSession();
		Net.AddNextSession(first);
		Pump(() => Net.GetCurrentSession() == null, 900, false);             // handled, its thread still ending
		Assert.False(Net.CanUse());
		Net.AddNextSession(next);
		Pump(() => next.ran, 900, false);
	}

	[Fact]
	public void PacketsAreWrittenAndReadInTheGamesLayout()
	{
		Game.NewProcess();
		PlayerGeneralLogic.SetUserID(0x01020304);
		byte[] raw = NetworkOperation.SendPackToLocal(new SaveDataWritePacket("uuid-1", "data"));
		PlayerGeneralLogic.SetUserID(PlayerGeneralLogicData.NULL_USER_ID);
		// header: length, command, version, uid... in network byte order
		Assert.Equal(38 + 50 + 2 + 4 + 32, raw.Length);
		Assert.Equal(new byte[] { 0, 0, 0, (byte)raw.Length, 0, 21, 0, 1, 0, 0, 0, 0, 1, 2, 3, 4 }, Slice(raw, 0, 16));
		// a fixed string: its bytes then zeros to its size; a variable one: a 2-byte length then its bytes
		Assert.Equal("uuid-1\0", System.Text.Encoding.UTF8.GetString(raw, 38, 7));
		Assert.Equal(new byte[] { 0, 4, (byte)'d', (byte)'a', (byte)'t', (byte)'a' }, Slice(raw, 88, 6));
		Assert.Equal(EncryptedPlayerPrefs.Md5("uuid=uuid-1&uid=16909060&bin=data"), System.Text.Encoding.UTF8.GetString(raw, 94, 32));

		// a reply as the server sends it: the save time (machine order) ahead of the data, then the sign
		byte[] reply = new byte[38 + 2 + 8 + 2 + 32];
		reply[3] = (byte)reply.Length; reply[5] = 24;
		reply[39] = 10;
		BitConverter.GetBytes(86400UL).CopyTo(reply, 40);
		reply[48] = (byte)'h'; reply[49] = (byte)'i';
		reply[50] = (byte)'s';
		GetDataReadPacket read = (GetDataReadPacket)NetworkOperation.UnPack(reply);
		Assert.Equal("hi", read.GetUserData());
		Assert.Equal("1970-01-02", read.GetSavedTime());
		Assert.Equal("s", read.GetSign());

		// a count over its bound is refused
		byte[] list = new byte[39];
		list[3] = 39; list[5] = 6; list[38] = 9;
		Assert.Null(NetworkOperation.UnPack(list));
	}

	static byte[] Slice(byte[] a, int at, int n)
	{
		byte[] r = new byte[n];
		Array.Copy(a, at, r, 0, n);
		return r;
	}
}
