// Sharing, web pages, offer walls, notifications, the 91 build, alerts and the debug tools,
// each from the game's own button or script to its plug-in stand-in and back.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a fresh instance for each test and calls Dispose after it, so the build branch and
/// debug flag that Start or a test sets are put back before the next test runs.
/// </summary>
public class PluginJobTests : IDisposable
{
	static void Start(int branch = 3)
	{
		GlobalVars.BUILD_BRANCH = branch;
		NotificationServices.HostReset();
		SinaWeibo.TestReset(); Bonjour.TestReset(); AlertDialogManager.TestReset(); NativeCallbacks.Reset();
		ImmobManager.TestReset(); DianruManager.TestReset(); DomobManager.TestReset(); WebviewManager.Shown.Clear();
		Game.Launch();
	}

	public void Dispose()
	{
		GlobalVars.BUILD_BRANCH = GlobalVars.BUILD_APPSTORE;
		GlobalVars.DEBUG_BUILD = false;
	}

	/// <summary>
	/// Steps at most `frames` frames and stops as soon as `done` holds; the final assert checks
	/// once more so a timeout fails the test. For example, with frames 20 and a condition that
	/// becomes true after 7 steps, the loop runs 7 steps and the assert passes.
	/// </summary>
	static void StepUntil(Func<bool> done, int frames = 300)
	{
		for (int i = 0; i < frames && !done(); i++) EngineHost.Step();
		Assert.True(done());
	}

	/// <summary>
	/// The three extra frames let the tap be handled before the caller checks its effect. On a
	/// 960x640 screen the tap lands at (480, 320).
	/// </summary>
	static void TapCenter()
	{
		EngineHost.Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
		EngineHost.Step(3);
	}

	[Fact]
	public void SnapshotInTheLevelIsSharedFromTheLoadingScreenWhichThenGoesOn()
	{
		Start();
		EngineHost.LoadScene(SceneGeneralLogicData.GAME_LEVEL_SCENE);
		EngineHost.Step(5);
		// Removing the file first means its existence below can only come from the snapshot
		// button.
		File.Delete(FriendGeneralLogic.PIC_PATH_IOS);
		StoreJobTests.Tap(GameObject.Find("InLevelSnapShoot(Clone)/ButtonUp").transform);
		Assert.True(FriendGeneralLogic.has_photo);
		Assert.True(File.Exists(FriendGeneralLogic.PIC_PATH_IOS));

		SinaWeibo.NextResults.Enqueue(UniShare.ReturnType.SUCCESS);
		SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU);
		EngineHost.LoadScene(SceneGeneralLogicData.LOADING_MENU);
		StepUntil(() => GameObject.Find("WeiboDialog") != null);
		EngineHost.Step(2);
		// The dialog is tapped only after the loading wheel reports hidden.
		StepUntil(() => !LoadingWheel.IsShow());
		TapCenter();

		// Exactly one share: its Value is the saved snapshot path, and its Key is the text
		// carrying the player's user ID.
		Assert.Single(SinaWeibo.SharedImages);
		Assert.Equal(FriendGeneralLogic.PIC_PATH_IOS, SinaWeibo.SharedImages[0].Value);
		Assert.Contains("ID是" + PlayerGeneralLogic.GetUserID(), SinaWeibo.SharedImages[0].Key);
		// Once the share is done, the loading screen goes on to its next scene and clears
		// has_photo.
		StepUntil(() => Application.loadedLevelName == SceneGeneralLogicData.MAP_MENU);
		Assert.False(FriendGeneralLogic.has_photo);
	}

	[Fact]
	public void MapIconsAndRankButtonOpenTheirWebPages()
	{
		Start();
		SPGeneralLogic.SetRestrictContentVersion(GlobalVars.GetGameVersionShort());
		// the last stage's map once its last normal level is won: its endless level opens
		PlayerGeneralLogic.SetPassStoreTutorial();
		PlayerGeneralLogic.UnSetJustLevelUp();
		LevelJobTests.LastNormalLevelWon();
		// where the icon prefabs put their buttons, apart from the stage's level icons, and the dialog its rank button
		StoreJobTests.Prefab(LevelGeneralLogicData_V4.MORE_GAME_ICON_ON_MAP_RESOURCE_PATH).transform.Find("BtnUp").localPosition = new Vector3(-3, 0, 0);
		StoreJobTests.Prefab(LevelGeneralLogicData_V4.SOCIETY_ICON_ON_MAP_RESOURCE_PATH).transform.Find("BtnUp").localPosition = new Vector3(3, 0, 0);
		StoreJobTests.Prefab("Map/LevelIcons/InfiniteIconOnMap").transform.Find("BtnUp").localPosition = new Vector3(0, -2.5f, 0);
		StoreJobTests.Prefab("Map/LevelDialogFrame").transform.Find("RankButton").localPosition = new Vector3(0, -150, 0);
		ProgressJobTests.OpenMap();
		// The tap order sets the order of WebviewManager.Shown, which the next assert checks.
		foreach (string icon in new[] { "MoreGameIcon", "SocietyIcon", "InfiniteIconOnMap(Clone)" })
			ProgressJobTests.TapWorld(GameObject.Find(icon + "/BtnUp").transform.position);
		ProgressJobTests.TapUI(GameObject.Find("LevelDialogFrame(Clone)/RankButton/DialogButtonUp").transform.position);

		string uid = PlayerGeneralLogic.GetUserID().ToString();
		Assert.Equal(new[] { MapGeneralLogic_V4.MOREGAMES_VIEW, MapGeneralLogic_V4.SOCIETY_VIEW, MapGeneralLogic_V4.LEADERBOARD_VIEW },
			WebviewManager.Shown.ConvertAll(r => r.webviewType).ToArray());
		Assert.All(WebviewManager.Shown, r => Assert.Equal(uid, r.uid));
		Assert.All(WebviewManager.Shown, r => Assert.Equal(GlobalVars.GetGameVersionString(), r.gameVersion));

		// the community page's bonus string: "uuid|uid|level|last level|SHA1 of the rest", AES-encrypted
		RijndaelManaged aes = new RijndaelManaged { Key = Encoding.UTF8.GetBytes(SocietyButton.OLD_PLAYER_BONUS_AES_KEY), IV = Encoding.UTF8.GetBytes(SocietyButton.OLD_PLAYER_BONUS_AES_LV), Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
		// Index 1 is the society page, the second one tapped.
		byte[] cipher = Convert.FromBase64String(WebviewManager.Shown[1].extra);
		string plain = Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length)).TrimEnd('\0');
		string[] parts = plain.Split('|');
		Assert.Equal(new[] { GlobalVars.GetUUID(), uid, PlayerGeneralLogic.GetEXPLevel().ToString(), "1" }, new[] { parts[0], parts[1], parts[2], parts[3] });
		// info is everything before the last '|', the first four fields. Their UTF-8 SHA1, in
		// Base64, must equal the fifth field.
		string info = plain.Substring(0, plain.LastIndexOf('|'));
		Assert.Equal(Convert.ToBase64String(new SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes(info))), parts[4]);
	}

	[Fact]
	public void OfferWallPointsBecomeHardCoinsOnce()
	{
		Start(GlobalVars.BUILD_FREE);
		SPGeneralLogic.SetRestrictContentVersion(GlobalVars.GetGameVersionShort());
		// The three walls' points add up to 30 + 20 + 5 = 55.
		ImmobManager.Points = 30; DianruManager.Points = 20; DomobManager.Points = 5;
		// where the free bank dialog's prefab puts its buttons
		Transform prefab = StoreJobTests.Prefab("Menus/Store/FreeBankDialog").transform;
		prefab.Find("BuyButton").localPosition = new Vector3(0, -150, 0);
		// BoxButton1..3 land at x -180, 0 and 180.
		for (int i = 1; i <= 3; i++) prefab.Find("BoxButton" + i).localPosition = new Vector3(180 * i - 360, 0, 0);
		// the free build's bank: its first frame is the free pack, whose dialog takes the walls' points
		StoreJobTests.Tap(StoreJobTests.OpenStore().Find("BankTab/BankTabUp"));
		Transform free = GameObject.Find("BankScroller/BankFrame(Clone)/BG").transform;
		StoreJobTests.Tap(free);
		EngineHost.Step(2);
		Assert.Equal(55, BankGeneralLogic.GetFreeHardCoinNumber());
		// After the dialog is closed and reopened, the count is still 55, not 110, so reopening
		// does not take the walls' points again.
		EngineHost.Tap(new Vector2(480, 470));   // in the dialog, off its buttons: it closes
		EngineHost.Step(3);
		StoreJobTests.Tap(free);
		EngineHost.Step(2);
		Assert.Equal(55, BankGeneralLogic.GetFreeHardCoinNumber());

		Transform dialog = GameObject.Find("FreeBankDialog(Clone)").transform;
		// The button suffixes come from the wall IDs, so each tap opens that wall.
		StoreJobTests.Tap(dialog.Find("BoxButton" + GlobalVars.IMMOB_ID + "/DialogButtonUp"));
		StoreJobTests.Tap(dialog.Find("BoxButton" + GlobalVars.DIANRU_ID + "/DialogButtonUp"));
		Assert.Contains(MonoImmobPlugin.AdWall, ImmobManager.DisplayedViews);
		Assert.True(DianruManager.WallShowing);

		int hard = PlayerGeneralLogic.GetHardCoinNum();
		// Buy is tapped twice, but hard coins rise by 55 only once and the free count drops to 0.
		StoreJobTests.Tap(dialog.Find("BuyButton/DialogButtonUp"));
		StoreJobTests.Tap(dialog.Find("BuyButton/DialogButtonUp"));
		Assert.Equal(hard + 55, PlayerGeneralLogic.GetHardCoinNum());
		Assert.Equal(0, BankGeneralLogic.GetFreeHardCoinNumber());
	}

	[Fact]
	public void FreeCoinGiftIsGivenOnce()
	{
		Start();
		// The dialog is built and confirmed twice; the free count equals FREE_COIN_NUM once, not
		// twice.
		for (int i = 0; i < 2; i++)
		{
			UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.FREE_COIN_DIALOG_RESOURCES_PATH)).name = "FreeCoinDialog";
			((MonoFreeCoinDialog)GameObject.Find("FreeCoinDialog").GetComponent(typeof(MonoFreeCoinDialog))).SetFreeCoinStatus(0);
			new FreeCoinButton(GameObject.Find("OkButton").transform).OnActiveHandler();
			EngineHost.Step();
		}
		Assert.Equal(SPGeneralLogic.FREE_COIN_NUM, BankGeneralLogic.GetFreeHardCoinNumber());
		Assert.True(SPGeneralLogic.IsFreeCoinTaken());
	}

	[Fact]
	public void MapRegistersForPushesAndRecallNotificationIsScheduledAtEightAndMovesOnWhenItFired()
	{
		Start();
		// The launch alone enables alert, badge and sound pushes, yet requests no URL.
		Assert.Equal(RemoteNotificationType.Alert | RemoteNotificationType.Badge | RemoteNotificationType.Sound, NotificationServices.enabledRemoteNotificationTypes);
		// the launch registers; the map asks for the token and registers it with the push provider, once a launch
		Assert.Empty(EngineHost.RequestedUrls);
		PlayerGeneralLogic.SetUserID(4242);
		// The map is loaded twice, but only one registration request is made.
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		string request = Assert.Single(EngineHost.RequestedUrls);
		// BitConverter gives uppercase hex joined by dashes; with the dashes removed, bytes {0x0A,
		// 0xFF} become "0AFF".
		Assert.Contains("&devicetoken=" + BitConverter.ToString(NotificationServices.deviceToken).Replace("-", "") + "&", request);
		Assert.Contains("&clientid=4242&", request);
		LocalNotification recall = Assert.Single(NotificationServices.scheduledLocalNotifications);
		// The recall fires tomorrow at 20:00 local time.
		Assert.Equal(DateTime.Now.Date.AddDays(1).AddHours(20), recall.fireDate);
		Assert.Equal(1, recall.userInfo["TypeID"]);
		Assert.Equal(1, recall.applicationIconBadgeNumber);
		Assert.Equal(LocalizationGeneralLogicData.GetTextByID(601), recall.alertBody);

		// back before it fired: the pending one is replaced, the delay kept
		Game.Launch(keepPrefs: true);
		recall = Assert.Single(NotificationServices.scheduledLocalNotifications);
		Assert.Equal(DateTime.Now.Date.AddDays(1).AddHours(20), recall.fireDate);

		// it fired: the player stayed away, so the next one waits a day longer
		recall.fireDate = DateTime.Now.AddMinutes(-1);
		Game.Launch(keepPrefs: true);
		recall = Assert.Single(NotificationServices.scheduledLocalNotifications);
		Assert.Equal(DateTime.Now.Date.AddDays(2).AddHours(20), recall.fireDate);
		Assert.Equal(0, NotificationServices.localNotificationCount);
	}

	[Fact]
	public void The91BuildLogsInAndItsPurchasesStayUnpaid()
	{
		Start(GlobalVars.BUILD_91);
		EngineHost.LoadScene(SceneGeneralLogicData.GAME_ENTRY_SCENE);
		// Waits at most 20 frames for the entry scene to reach the index menu.
		StepUntil(() => Application.loadedLevelName == SceneGeneralLogicData.INDEX_MENU, 20);
		Assert.Equal(MonoThe91Plugin.APP_ID_91, Bonjour.AppId);
		Assert.Equal(MonoThe91Plugin.APP_KEY_91, Bonjour.AppKey);
		// This branch enables no remote push types but still schedules the one local recall.
		Assert.Equal(RemoteNotificationType.None, NotificationServices.enabledRemoteNotificationTypes);
		Assert.Single(NotificationServices.scheduledLocalNotifications);

		// the bank tab of this build: its first pack's dialog, its buy button clear of the 91 button (as the prefab places it)
		int hard = PlayerGeneralLogic.GetHardCoinNum();
		// The buy button is moved to x 130, clear of the 91 button.
		StoreJobTests.Prefab("Menus/Store/BankDialog").transform.Find("BuyButton").localPosition = new Vector3(130, -150, 0);
		StoreJobTests.Tap(StoreJobTests.OpenStore().Find("BankTab/BankTabUp"));
		StoreJobTests.Tap(GameObject.Find("BankScroller/BankFrame(Clone)/BG").transform);
		Transform buy = GameObject.Find("BankDialog(Clone)/BuyButton/DialogButtonUp").transform;
		// Before login, tapping buy sends no pay request and does not leave a login in progress.
		StoreJobTests.Tap(buy);
		Assert.Empty(Bonjour.PayRequests);
		Assert.False(MonoThe91Plugin.LOGINING);

		// After login, the same tap yields one pay request, and no order serial is left stored.
		Bonjour.TestLogin();
		StoreJobTests.Tap(buy);
		EngineHost.Step(2);
		Assert.Single(Bonjour.PayRequests);
		Assert.Equal(string.Empty, Game.Store.GetString("cooOrderSerialList"));

		The91IAPGeneralLogic.AddCooOrderSerial("missed");
		The91IAPGeneralLogic.CheckMissPay();
		EngineHost.Step(2);
		Assert.Contains("The91Plugin.searchPayResultInfoDidFinish(error=0&success=0&CooOrderSerial=missed)", NativeCallbacks.Sent);
		Assert.Equal(string.Empty, Game.Store.GetString("cooOrderSerialList"));
		Assert.Equal(hard, PlayerGeneralLogic.GetHardCoinNum());

		// the bank tab of this build shows the 91 button
		StoreJobTests.Tap(GameObject.Find("91Button").transform.Find("91ButtonUp"));
		Assert.Contains("The91Plugin.kNdCPLeavePlatformNotification()", NativeCallbacks.Sent);
	}

	[Fact]
	public void AlertButtonsReachTheCallbackTheGameSet()
	{
		Start();
		int hard = PlayerGeneralLogic.GetHardCoinNum();
		// The SP setup with the reward key and the player's ID raises an alert. Pressing its first
		// button returns true, gives FREE_COIN_NUM hard coins, marks the gift taken and removes
		// the alert plugin object.
		SPGeneralLogic.HandleSPSetup(SPGeneralLogic.REWARD_LAST_UID, PlayerGeneralLogic.GetUserID());
		Assert.True(AlertDialogManager.PressButton(0));
		EngineHost.Step(2);
		Assert.Equal(hard + SPGeneralLogic.FREE_COIN_NUM, PlayerGeneralLogic.GetHardCoinNum());
		Assert.True(SPGeneralLogic.IsFreeCoinTaken());
		Assert.Null(GameObject.FindObjectOfType(typeof(MonoAlertDialogPlugin)));
	}

	[Fact]
	public void DebugCheatCodesAndRegisterFormChecks()
	{
		Start();
		// Debug is switched on after the launch, so only the scenes loaded afterwards see it;
		// Dispose switches it off.
		GlobalVars.DEBUG_BUILD = true;
		// the loading scene's debugger, on the way to the map
		SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU);
		EngineHost.LoadScene(SceneGeneralLogicData.LOADING_MENU);
		int hard = PlayerGeneralLogic.GetHardCoinNum(), soft = PlayerGeneralLogic.GetSoftCoinNum();
		foreach (string code in new[] { "Hc 50", "Sc 7", "Nope 1" })
		{
			// Four touches at x 0, 10, 20, 30 begin in one frame and end together, which opens the
			// debugger for each code.
			for (int f = 0; f < 4; f++) EngineHost.TouchBegin(f, new Vector2(10 * f, 10));
			EngineHost.Step();
			for (int f = 0; f < 4; f++) EngineHost.TouchEnd(f);
			EngineHost.Step(2);
			// Each code is typed once with false as the second argument and then with the default.
			// Only "Hc 50" and "Sc 7" change coins; "Nope 1" changes nothing.
			TouchScreenKeyboard.HostType(code, false);
			EngineHost.Step();
			TouchScreenKeyboard.HostType(code);
			EngineHost.Step();
		}
		Assert.Equal(hard + 50, PlayerGeneralLogic.GetHardCoinNum());
		Assert.Equal(soft + 7, PlayerGeneralLogic.GetSoftCoinNum());

		EngineHost.LoadScene(SceneGeneralLogicData.DEBUG_REGIST_MENU);
		EngineHost.Step();
		TextMesh message = (TextMesh)GameObject.Find("DebugRegistPanel/Message").GetComponent(typeof(TextMesh));
		// the panel's fields: normalized rects x 0.425, width 0.375, height 0.1, y from the top;
		// a tap at a field's centre (Input y from the bottom) focuses it, then the keyboard types
		Action<float, string> type = (top, text) =>
		{
			// A field's centre is at x (0.425 + 0.1875) = 0.6125 of the width and y (1 - top -
			// 0.05) of the height. For EMAIL (top 0.25) that is y 0.7.
			EngineHost.Tap(new Vector2((0.425f + 0.375f / 2) * Screen.width, (1f - top - 0.05f) * Screen.height));
			EngineHost.Step();
			TouchScreenKeyboard.HostType(text);
			EngineHost.Step();
		};
		const float EMAIL = 0.25f, NAME = 0.375f, PASSWORD = 0.5f, RETYPE = 0.625f;
		type(EMAIL, "not-an-address");
		EngineHost.Step();
		Assert.Equal(string.Empty, message.text); // not judged while its field has the focus
		// Moving the focus to the name field judges the e-mail that was left.
		type(NAME, "ab");
		Assert.Equal("Invalid E-mail\nAddress!", message.text);
		type(EMAIL, "me@mail.example.com");
		Assert.StartsWith("Name can only", message.text);
		type(NAME, "player_1"); type(PASSWORD, "secret1"); type(RETYPE, "secret2");
		// (10, 10) is outside every field, so the focus is dropped and the retyped password is
		// compared.
		EngineHost.Tap(new Vector2(10, 10)); // outside every field: no focus
		EngineHost.Step(2);
		Assert.Equal("password not\nthe same!", message.text);
		type(RETYPE, "secret1");
		EngineHost.Tap(new Vector2(10, 10));
		EngineHost.Step(2);
		// With matching passwords and valid fields, the message is cleared.
		Assert.Equal(string.Empty, message.text);
	}
}
