// Weapons, costumes and passives bought, tried and equipped from the store scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreJobTests
{
	/// <summary>
	/// The cast is unchecked. PlaceStoreButtons edits the objects loaded here before any dialog is
	/// opened.
	/// </summary>
	internal static GameObject Prefab(string path) { return (GameObject)Resources.Load(path); }

	// where the prefab or the scene puts a child
	static void Place(Transform root, string child, float x, float y)
	{
		// Transform.Find gives null for a missing child, so a wrong path fails here with a
		// NullReferenceException.
		root.Find(child).localPosition = new Vector3(x, y, 0);
	}

	// the store scene with its prefabs' buttons placed, entered after the store tutorial; its first
	// frames stepped by settle (default three), as those of a tap below
	internal static Transform OpenStore(Action settle = null)
	{
		PlayerGeneralLogic.SetPassStoreTutorial();
		// The dialog prefabs are placed before the scene loads. The scene's own buttons are placed
		// after the load but before any frame, so the first frames already see them where the taps
		// expect. settle defaults to three frames.
		PlaceStoreButtons();
		EngineHost.LoadScene(SceneGeneralLogicData.STORE_MENU);
		Transform store = PlaceStore();
		(settle ?? (() => EngineHost.Step(3)))();
		return store;
	}

	// where the store scene puts its buttons, set before its first frame
	static Transform PlaceStore()
	{
		// The tabs sit on one row at y=270, spaced 120 apart from -360. The tab lock shares the
		// passive tab's spot, so a tap there lands on whichever one the scene shows.
		GameObject.Find("MapButton").transform.position = new Vector3(380, 270, 0);
		Transform store = GameObject.Find("StoreTab").transform;
		Place(store, "WeaponTab/WeaponTabUp", -360, 270);
		Place(store, "PossiveTab/PossiveTabUp", -240, 270);
		Place(store, "PossiveTab/PossiveTabLock", -240, 270);
		Place(store, "CostumeTab/CostumeTabUp", -120, 270);
		Place(store, "BankTab/BankTabUp", 0, 270);
		return store;
	}

	// where the dialog prefabs put their buttons
	internal static void PlaceStoreButtons()
	{
		foreach (string dialog in new[] { "WeaponDialog", "PossiveDialog", "CostumeDialog" })
		{
			Transform d = Prefab("Menus/Store/" + dialog).transform;
			// Every buy dialog gets the same layout: soft buy at bottom left, hard buy at bottom
			// right, and equip above soft. The costume dialog's try button takes the place the
			// others give to upgrade.
			Place(d, "SoftBuyButton", -130, -150);
			Place(d, "HardBuyButton", 130, -150);
			Place(d, "EquipButton", -130, -40);
			Place(d, dialog == "CostumeDialog" ? "TryButton" : "UpgradeButton", 130, -40);
		}
		foreach (string dialog in new[] { "WeaponUpgradeDialog", "PossiveUpgradeDialog" })
		{
			Place(Prefab("Menus/Store/" + dialog).transform, "SoftOkButton", -130, -150);
			Place(Prefab("Menus/Store/" + dialog).transform, "HardOkButton", 130, -150);
		}
	}

	// a tap where the HUD camera (orthographic, one unit a pixel, centred) shows the transform
	internal static void Tap(Transform t, Action settle = null)
	{
		// Maps centred game units to screen pixels. With a game width of 960 and a screen 1920
		// wide, x = -360 becomes (480 - 360) / 960 * 1920 = 240.
		float gw = GlobalVars.GetScreenWidth(), gh = GlobalVars.GetScreenHeight();
		EngineHost.Tap(new Vector2((gw / 2 + t.position.x) / gw * Screen.width, (gh / 2 + t.position.y) / gh * Screen.height));
		(settle ?? (() => EngineHost.Step(3)))();
	}

	// a finger drawn across the screen, then time for the scroller to settle
	static void Swipe(Vector2 from, Vector2 to)
	{
		// The finger moves in four even steps; from (800,320) to (200,320) that is x = 650, 500,
		// 350, 200, with a frame after each step.
		EngineHost.TouchBegin(0, from);
		EngineHost.Step();
		for (int i = 1; i <= 4; i++)
		{
			EngineHost.TouchMove(0, Vector2.Lerp(from, to, i / 4f));
			EngineHost.Step();
		}
		EngineHost.TouchEnd(0);
		EngineHost.RunSeconds(2);
	}

	// the index-th frame the scroller laid out (store order)
	static Transform Frame(string scroller, int index)
	{
		List<Transform> frames = new List<Transform>();
		// "WeaponScroller" becomes "WeaponFrame(Clone)". Only children with exactly that name
		// count, in child order, and an index past them throws.
		string frame = scroller.Replace("Scroller", "Frame(Clone)");
		foreach (Transform t in GameObject.Find(scroller).transform)
			if (t.name == frame) frames.Add(t);
		return frames[index].Find("BG");
	}

	static Transform In(string dialog, string button)
	{
		// Dialogs are found by their clone name. The tap aims at the button's DialogButtonUp
		// child.
		return GameObject.Find(dialog + "(Clone)").transform.Find(button + "/DialogButtonUp");
	}

	static Transform Slot(string tabs, int slot)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in GameObject.Find(tabs).transform) list.Add(t);
		// slot is 1-based over the tabs object's children in their order.
		return list[slot - 1].Find("ButtonUp");
	}

	// after SaveAll, a new process restores the save with the start-up's InitAll
	static void Relaunch()
	{
		// SaveAll has to come first, since the relaunch restores only what is in the prefs file.
		GeneralLogicManager.SaveAll();
		Game.Launch(keepPrefs: true);
	}

	[Fact]
	public void WeaponIsBoughtEquippedAndUpgradedFromTheStore()
	{
		Game.Launch();
		PlayerGeneralLogic.IncreaseSoftCoinNum(5000);
		OpenStore();
		int gun = WeaponGeneralLogicData.AUTOGUN_C;
		// The expected balance is worked out before any tap: the buy price plus the price of the
		// first upgrade step, index 1 of the upgrade table.
		int soft = PlayerGeneralLogic.GetSoftCoinNum() - WeaponGeneralLogic.PRICE_SOFT[gun] - WeaponGeneralLogic.UPGRADE_PRICE_SOFT[gun][1];
		// The frame index is the gun's position in the store order.
		Tap(Frame("WeaponScroller", Array.IndexOf(WeaponGeneralLogicData.WEAPON_ORDER_IN_STORE, gun)));
		Tap(In("WeaponDialog", "SoftBuyButton"));
		Tap(In("WeaponDialog", "EquipButton"));
		Tap(Slot("WeaponSlotTabs", 1));
		Tap(In("WeaponDialog", "UpgradeButton"));
		Tap(In("WeaponUpgradeDialog", "SoftOkButton"));
		// the map button leaves the store for the map
		Tap(GameObject.Find("MapButton").transform.Find("MapButtonUp"));
		EngineHost.Step(5);
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Application.loadedLevelName);

		Relaunch();
		Assert.Equal(WeaponGeneralLogicData.EQUIPED_AT_1, WeaponGeneralLogic.GetWeaponStateList()[gun]);
		Assert.Equal(1, WeaponGeneralLogic.GetWeaponGradeList()[gun]);
		Assert.Equal(soft, PlayerGeneralLogic.GetSoftCoinNum());
	}

	[Fact]
	public void ThirdSlotIsBoughtWithHardCoinsOnlyWhenThereAreEnough()
	{
		Game.Launch();
		// The balance is set one hard coin short of the slot price.
		Game.Store.SetInt("Hard_Coin_Num", WeaponGeneralLogicData.WEAPON_SLOT_PRICE - 1);
		OpenStore();
		// A 600-pixel right-to-left swipe scrolls the weapon list so the frame at index WEAPON_NUM
		// is on screen.
		Swipe(new Vector2(800, 320), new Vector2(200, 320));
		Tap(Frame("WeaponScroller", WeaponGeneralLogicData.WEAPON_NUM));
		Tap(In("WeaponDialog", "HardBuyButton"));
		// Short of coins, a charge dialog opens, the slot stays locked, and no coins are taken.
		Assert.NotNull(GameObject.FindWithTag("ChargeDialog"));
		Assert.False(WeaponGeneralLogic.Is3rdSlotUnlock());
		Assert.Equal(WeaponGeneralLogicData.WEAPON_SLOT_PRICE - 1, PlayerGeneralLogic.GetHardCoinNum());

		// The charge dialog is removed at once, not over frames, before the coin is added and the
		// buy is tapped again.
		UnityEngine.Object.DestroyImmediate(GameObject.Find("ChargeDialog"));
		PlayerGeneralLogic.IncreaseHardCoinNum(1);
		Tap(In("WeaponDialog", "HardBuyButton"));
		// The purchase takes exactly the slot price, so nothing is left.
		Assert.Equal(0, PlayerGeneralLogic.GetHardCoinNum());
		Relaunch();
		Assert.True(WeaponGeneralLogic.Is3rdSlotUnlock());
	}

	[Fact]
	public void CostumeIsTriedOnBoughtAndEquippedAndATryOnEndsOnPauseAndQuit()
	{
		Game.Launch();
		PlayerGeneralLogic.IncreaseSoftCoinNum(20000);
		Tap(OpenStore().Find("CostumeTab/CostumeTabUp"));
		int costume = CostumeGeneralLogicData.COSTUME_ORDER_IN_STORE[0];
		Tap(Frame("CostumeScroller", 0));
		Tap(In("CostumeDialog", "TryButton"));
		Assert.True(CostumeGeneralLogic.IsTryOnState(costume));
		// A pause ends the try-on and returns the costume to NOTBUY. After resuming, it is tried
		// again, and quitting ends it the same way.
		EngineHost.Pause(true);
		Assert.Equal(CostumeGeneralLogicData.NOTBUY, CostumeGeneralLogic.GetCostumeStateList()[costume]);
		EngineHost.Pause(false);
		Tap(In("CostumeDialog", "TryButton"));
		Assert.True(CostumeGeneralLogic.IsTryOnState(costume));
		EngineHost.Quit();
		Assert.Equal(CostumeGeneralLogicData.NOTBUY, CostumeGeneralLogic.GetCostumeStateList()[costume]);

		// The expected balance is worked out before the buy tap, from the costume's soft price.
		int soft = PlayerGeneralLogic.GetSoftCoinNum() - CostumeGeneralLogicData.PRICE_SOFT[costume];
		Tap(In("CostumeDialog", "SoftBuyButton"));
		Tap(In("CostumeDialog", "EquipButton"));
		Relaunch();
		Assert.Equal(CostumeGeneralLogicData.EQUIPED, CostumeGeneralLogic.GetCostumeStateList()[costume]);
		Assert.Equal(soft, PlayerGeneralLogic.GetSoftCoinNum());
	}

	[Fact]
	public void PassiveIsBoughtUpgradedAndEquippedFromTheStore()
	{
		Game.Launch();
		while (PlayerGeneralLogic.GetEXPLevel() < PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL) PlayerGeneralLogic.IncreaseEXP(100000);
		PlayerGeneralLogic.SetPassPossiveTutorial();
		PlayerGeneralLogic.IncreaseHardCoinNum(1000);
		int skill = PossiveGeneralLogicData.POSSIVE_ORDER_IN_STORE[1];
		// The hard price is the buy price plus the price of the first upgrade step, both worked
		// out before the taps.
		int hard = PlayerGeneralLogic.GetHardCoinNum() - PossiveGeneralLogicData.PRICE_HARD[skill] - PossiveGeneralLogicData.UPGRADE_PRICE_HARD[skill][1];
		Tap(OpenStore().Find("PossiveTab/PossiveTabUp"));
		Tap(Frame("PossiveScroller", 1));
		Tap(In("PossiveDialog", "HardBuyButton"));
		Tap(In("PossiveDialog", "EquipButton"));
		// Tapping the second slot after Equip should give the state EQUIPED_AT_2 checked after the
		// relaunch.
		Tap(Slot("PossiveSlotTabs", 2));
		Tap(In("PossiveDialog", "UpgradeButton"));
		Tap(In("PossiveUpgradeDialog", "HardOkButton"));

		Relaunch();
		Assert.Equal(PossiveGeneralLogicData.EQUIPED_AT_2, PossiveGeneralLogic.GetPossiveStateList()[skill]);
		Assert.Equal(1, PossiveGeneralLogic.GetPossiveGradeList()[skill]);
		Assert.Equal(hard, PlayerGeneralLogic.GetHardCoinNum());
	}

	[Fact]
	public void PassiveTutorialIsFollowedByTapsFromTheMapToItsEndAndBackToTheMap()
	{
		Game.Launch();
		PlayerGeneralLogic.SetPassStoreTutorial();
		PlayerGeneralLogic.UnSetJustLevelUp();
		Game.Store.SetInt("EXP_Level", PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL);
		PlaceStoreButtons();
		ProgressJobTests.OpenMap();
		// Leaving the map loads the store over frames, so the settle waits up to 300 frames for
		// it. It then places the store's buttons before stepping, as OpenStore does.
		Tap(GameObject.Find("StoreButton").transform.Find("StoreButtonUp"), () =>
		{
			for (int i = 0; i < 300 && Application.loadedLevelName != SceneGeneralLogicData.STORE_MENU; i++) EngineHost.Step();
			PlaceStore();
			EngineHost.Step(3);
		});
		// the arrow leads to the passive tab, then to the skill the tutorial buys and equips
		Tap(GameObject.Find("StoreTab").transform.Find("PossiveTab/PossiveTabUp"));
		// The tutorial's skill is POSSIVE_UTC, found by its position in the passive store order.
		Tap(Frame("PossiveScroller", Array.IndexOf(PossiveGeneralLogicData.POSSIVE_ORDER_IN_STORE, PossiveGeneralLogicData.POSSIVE_UTC)));
		Tap(In("PossiveDialog", "SoftBuyButton"));
		Tap(In("PossiveDialog", "EquipButton"));
		Tap(Slot("PossiveSlotTabs", 1));
		// Equipping into the first slot is what ends the passive tutorial.
		Assert.True(PlayerGeneralLogic.GetPassPossiveTutorial());
		Assert.Equal(PossiveGeneralLogicData.EQUIPED_AT_1, PossiveGeneralLogic.GetPossiveStateList()[PossiveGeneralLogicData.POSSIVE_UTC]);
		Tap(GameObject.Find("MapButton").transform.Find("MapButtonUp"));
		EngineHost.Step(5);
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, Application.loadedLevelName);
	}
}
