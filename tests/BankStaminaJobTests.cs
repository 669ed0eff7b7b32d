// The bank (StoreKit products, unpaid purchases, the server's receipt check)
// from the store scene, and stamina (spent, refilled with hard coins, regained, refunded) from the map.
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class BankStaminaJobTests : IDisposable
{
	int _port;

	public void Dispose()
	{
		if (_port != 0) GameServer.Stop();
	}

	// the App Store build on the server stand-in, started from the entry scene (which holds the StoreKit
	// listener); the store is opened next, before the entry scene's first frame moves on
	void BootBank(bool keepPrefs = false)
	{
		GlobalVars.BUILD_BRANCH = GlobalVars.BUILD_APPSTORE;
		StoreKitBinding.TestReset();
		AlertDialogManager.TestReset();
		if (_port == 0) _port = GameServer.Start(0);
		Game.NewProcess(keepPrefs);
		typeof(PlayerGeneralLogic).GetField("_UID_CACHE", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, PlayerGeneralLogicData.NULL_USER_ID);
		NetworkConstants.SERVER_PORT = _port;
		EngineHost.LoadScene(SceneGeneralLogicData.GAME_ENTRY_SCENE);
		BankBuyButton.UnSetIAPPurchasing();
	}

	// steps frames until done; while a session's thread runs (its callbacks touch the scene from
	// there) it only waits, so no frame runs beside them
	static void Pump(Func<bool> done)
	{
		for (int i = 0; i < 900 && !done(); i++)
		{
			Thread.Sleep(3);
			BaseSession s = MonoNetworkManager.GetInstance().GetCurrentSession();
			if (s == null || s.GetStatus() != NetworkConstants.PENDING_SESSION_STATUS) EngineHost.Step();
		}
		Assert.True(done(), "timed out");
	}

	// no purchase under way and no session left to end
	static bool Idle()
	{
		return !BankBuyButton.IsIAPPurchasing() && MonoNetworkManager.GetInstance().GetCurrentSession() == null;
	}


	static string Text(Transform t) { return ((TextMesh)t.GetComponent(typeof(TextMesh))).text; }

	static string TextByID(int id) { return LocalizationGeneralLogicData.GetTextByID(id); }

	// the bank opened from its tab: products asked of StoreKit once the server answered KeepLive
	static Transform OpenBank()
	{
		Transform tab = StoreJobTests.OpenStore(() => Pump(() => MonoNetworkManager.GetInstance().CanUse())).Find("BankTab/BankTabUp");
		StoreJobTests.Tap(tab, () => Pump(() => GameObject.Find("BankScroller") != null && Idle()));
		return GameObject.Find("BankScroller").transform;
	}

	static Transform Buy()
	{
		return GameObject.Find("BankDialog(Clone)").transform.Find("BuyButton/DialogButtonUp");
	}

	[Fact]
	public void BankListsStoreKitProductsAPurchaseStaysUnpaidAndThePaidReceiptIsRefusedByTheServer()
	{
		BootBank();
		int hard = PlayerGeneralLogic.GetHardCoinNum();
		Transform frame = OpenBank().Find("BankFrame(Clone)");
		Assert.Equal("$0.99", Text(frame.Find("PriceText")));

		StoreJobTests.Tap(frame.Find("BG"));
		StoreJobTests.Tap(Buy());
		Pump(Idle);
		Assert.Equal(BankGeneralLogicData.PRODUCT_ID_APPSTORE[0], Assert.Single(StoreKitBinding.PurchaseRequests).Key);
		Assert.Empty(AlertDialogManager.Alerts);

		StoreKitBinding.TestPayNext(new string('R', 1500));
		StoreJobTests.Tap(Buy());
		Pump(Idle);
		Assert.Equal(TextByID(CommonMenuUIData.IAP_SERVER_VERIFY_FAILED_MESSAGE_TEXT), Assert.Single(AlertDialogManager.Alerts).message);
		Assert.Null(StoreKitGeneralLogic.GetReceipt());
		GeneralLogicManager.SaveAll();
		Game.Launch(keepPrefs: true);
		Assert.Equal(hard, PlayerGeneralLogic.GetHardCoinNum());
	}

	[Fact]
	public void AForgedReceiptNeverReachesTheServerAndAPurchaseEndedAwayFromTheBankIsCheckedOnTheNextVisit()
	{
		BootBank();
		int hard = PlayerGeneralLogic.GetHardCoinNum(), soft = PlayerGeneralLogic.GetSoftCoinNum();
		StoreJobTests.Tap(OpenBank().Find("BankFrame(Clone)/BG"));
		// too short for a store receipt: the game's own check turns it away
		StoreKitBinding.TestPayNext();
		StoreJobTests.Tap(Buy());
		Pump(Idle);
		Assert.Equal(TextByID(CommonMenuUIData.IAP_LOCAL_VERIFY_FAILED_MESSAGE_TEXT), Assert.Single(AlertDialogManager.Alerts).message);
		Assert.Null(StoreKitGeneralLogic.GetReceipt());

		// the store finishes a purchase nothing waits for: the receipt is kept for its pack
		StoreKitBinding.TestPayNext(new string('S', 1500));
		StoreKitBinding.purchaseProduct(BankGeneralLogicData.PRODUCT_ID_APPSTORE[5], 1);
		EngineHost.Step(2);
		Assert.Equal(new string('S', 1500), StoreKitGeneralLogic.GetReceipt());
		Assert.EndsWith("6", Game.Store.GetString("receipt"));
		// the next launch's bank sends it to the server, whose answer (invalid) drops it quietly
		GeneralLogicManager.SaveAll();
		BootBank(keepPrefs: true);
		OpenBank();
		Assert.Null(StoreKitGeneralLogic.GetReceipt());
		Assert.Empty(AlertDialogManager.Alerts);
		Assert.Equal(hard, PlayerGeneralLogic.GetHardCoinNum());
		Assert.Equal(soft, PlayerGeneralLogic.GetSoftCoinNum());
	}

	// ---- stamina, on the map ----

	// a player past the first-run store hint, with no level-up pending
	static void Player(int level, int stamina)
	{
		Game.Launch();
		typeof(MonoTheMapV4).GetField("FIRST_TIME", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		PlayerGeneralLogic.SetPassStoreTutorial();
		PlayerGeneralLogic.UnSetJustLevelUp();
		Game.Store.SetInt("EXP_Level", level);
		Game.Store.SetInt("Stamina", stamina);
	}

	// the map scene with the stamina widget its scene holds, and the charge dialog's prefab laid out
	static Transform OpenMap()
	{
		Transform dialog = StoreJobTests.Prefab(CommonMenuUIData.CHARGE_STAMINA_POP_UP_RESOURCE_PATH).transform;
		dialog.Find("ChargeButton1").localPosition = new Vector3(-130, -100, 0);
		dialog.Find("ChargeButton2").localPosition = new Vector3(130, -100, 0);
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		Transform ui = GameObject.Find("StaminaUI_V2").transform;
		ui.position = new Vector3(0, -250, 0);
		EngineHost.Step(90);
		return ui;
	}

	static Transform ChargeButton(int n)
	{
		return GameObject.Find("ChargeStaminaDialog").transform.Find("ChargeButton" + n + "/DialogButtonUp");
	}

	[Fact]
	public void TheStaminaButtonOpensTheRefillWhichTakesHardCoinsAndPassesTheStaminaHint()
	{
		Player(2, 1);
		Game.Store.SetInt("Hard_Coin_Num", 20);
		Transform ui = OpenMap();
		Assert.NotNull(GameObject.Find("TutorialArrow"));
		StoreJobTests.Tap(ui.Find("BG"));
		Assert.Null(GameObject.Find("TutorialArrow"));
		StoreJobTests.Tap(ChargeButton(2));
		Assert.Null(GameObject.Find("ChargeStaminaDialog"));
		int max = PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2];
		Assert.Equal(max + "/" + max, Text(ui.Find("StaminaText")));

		GeneralLogicManager.SaveAll();
		Game.Launch(keepPrefs: true);
		Assert.Equal(max, PlayerGeneralLogic.GetStamina());
		Assert.Equal(20 - PlayerGeneralLogicData.STAMINIA_COST_NUM_2, PlayerGeneralLogic.GetHardCoinNum());
		Assert.True(PlayerGeneralLogic.GetPassStaminaTutorial());
	}

	[Fact]
	public void TheFirstRefillsAreFreeThenCostCoinsAndWithTooFewCoinsOrFullStaminaNothingIsTaken()
	{
		Player(2, 0);
		PlayerGeneralLogic.SetPassStaminaTutorial();
		Game.Store.SetInt("Hard_Coin_Num", PlayerGeneralLogicData.STAMINIA_COST_NUM_1);
		Transform ui = OpenMap();
		for (int i = 0; i < 2; i++)
		{
			StoreJobTests.Tap(ui.Find("BG"));
			StoreJobTests.Tap(ChargeButton(1));
		}
		Assert.Equal(0, PlayerGeneralLogic.GetStaminaFreeTimeLeft());
		Assert.Equal(PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2], PlayerGeneralLogic.GetStamina());
		Assert.Equal(PlayerGeneralLogicData.STAMINIA_COST_NUM_1, PlayerGeneralLogic.GetHardCoinNum());

		// full: the dialog stays and takes nothing
		StoreJobTests.Tap(ui.Find("BG"));
		StoreJobTests.Tap(ChargeButton(1));
		Assert.NotNull(GameObject.Find("ChargeStaminaDialog"));
		Assert.Equal(PlayerGeneralLogicData.STAMINIA_COST_NUM_1, PlayerGeneralLogic.GetHardCoinNum());

		PlayerGeneralLogic.UseStamina(3);
		StoreJobTests.Tap(ChargeButton(1));
		Assert.Equal(0, PlayerGeneralLogic.GetHardCoinNum());
		Assert.Equal(PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2], PlayerGeneralLogic.GetStamina());

		// no coins left: the charge dialog that leads to the bank, stamina unchanged
		PlayerGeneralLogic.UseStamina(3);
		StoreJobTests.Tap(ui.Find("BG"));
		StoreJobTests.Tap(ChargeButton(2));
		Assert.NotNull(GameObject.Find("ChargeDialog"));
		Assert.Equal(PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2] - 3, PlayerGeneralLogic.GetStamina());
	}

	[Fact]
	public void StaminaComesBackOnePointForEachWholeChargeTimeUpToTheLevelsMaximum()
	{
		Player(2, 1);
		PlayerGeneralLogic.SetPassStaminaTutorial();
		int t = PlayerGeneralLogicData.STAMINA_CHARGE_TIME;
		Game.Store.SetString("Last_Stamina_Time", DateTime.Now.AddSeconds(-(t - 5)).ToString());
		Transform ui = OpenMap();
		Assert.Equal(1, PlayerGeneralLogic.GetStamina());

		Game.Store.SetString("Last_Stamina_Time", DateTime.Now.AddSeconds(-(2 * t + 5)).ToString());
		EngineHost.Step(2);
		Assert.Equal("3/" + PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2], Text(ui.Find("StaminaText")));

		Game.Store.SetString("Last_Stamina_Time", DateTime.Now.AddSeconds(-100 * t).ToString());
		EngineHost.Step(1);
		Assert.Equal(PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2], PlayerGeneralLogic.GetStamina());
		// a spend from full starts the clock anew
		PlayerGeneralLogic.UseStamina(2);
		EngineHost.Step(1);
		Assert.Equal(PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2] - 2, PlayerGeneralLogic.GetStamina());
	}

	[Fact]
	public void TheMapRefundsAStartedLevelsStaminaOnceUnlessTheLevelWasFinished()
	{
		Player(2, 10);
		PlayerGeneralLogic.SetPassStaminaTutorial();
		// what the level dialog's accept leaves: stamina spent, its cost stored with the level
		Assert.True(PlayerGeneralLogic.UseStamina(2));
		LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(1, LevelGeneralLogicData_V4.LEVEL_TYPE_TUTORIAL, 2);
		OpenMap();
		Assert.Equal(10, PlayerGeneralLogic.GetStamina());
		OpenMap();
		Assert.Equal(10, PlayerGeneralLogic.GetStamina());

		Assert.True(PlayerGeneralLogic.UseStamina(2));
		LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(1, LevelGeneralLogicData_V4.LEVEL_TYPE_TUTORIAL, 2);
		LevelGeneralLogic_V4.SetLevelCompleted();
		OpenMap();
		Assert.Equal(8, PlayerGeneralLogic.GetStamina());
		Assert.Equal(0, LevelGeneralLogic_V4.GetStaminaCost());
	}
}
