// The save store, the daily award rules and the next scene.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Game.NewProcess, which gives a new prefs file unless keepPrefs is passed,
/// so no keys carry over from an earlier test.
/// </summary>
public class SaveStoreTests
{
	[Fact]
	public void StoreKeepsKeysThroughPlayerPrefsIntoTheNextProcess()
	{
		Game.NewProcess();
		Game.Store.SetInt("Coins", 42);
		Game.Store.SetFloat("Ratio", 0.25f);
		// The value holds '=', ';' and a backslash, so the round trip also checks that the stored
		// text comes back unchanged, separators included.
		Game.Store.SetString("Name", "a=b;c\\d");
		Game.Store.SetInt("Gone", 1);
		// A removed key must stay absent after the reload, not come back with a default value.
		Game.Store.RemoveKey("Gone");
		// Serialize is the step that hands the store's keys to PlayerPrefs; the next process reads
		// only what reached the prefs file.
		Game.Store.Serialize();

		// keepPrefs keeps the same prefs file while the store's singleton is dropped, so the
		// values below come from the file alone.
		Game.NewProcess(keepPrefs: true);
		Assert.Equal(42, Game.Store.GetInt("Coins"));
		Assert.Equal(0.25f, Game.Store.GetFloat("Ratio"));
		Assert.Equal("a=b;c\\d", Game.Store.GetString("Name"));
		Assert.False(Game.Store.HasKey("Gone"));
	}

	[Fact]
	public void StringFormRestoresIntoAnIndependentStore()
	{
		Game.NewProcess();
		Game.Store.SetInt("Level", 7);
		Game.Store.SetString("Nick", "x|y");
		string saved = Game.Store.SerializeToString();

		LanraRaGameData other = LanraRaGameData.CreateIndepedentOne();
		// The second store starts empty, so the values read after DeserializeFromString can only
		// have come through the string.
		Assert.False(other.HasKey("Level"));
		other.DeserializeFromString(saved);
		Assert.Equal(7, other.GetInt("Level"));
		Assert.Equal("x|y", other.GetString("Nick"));
	}

	[Fact]
	public void SceneGeneralLogicStartsAtTheEntrySceneAndKeepsTheNextScene()
	{
		Game.NewProcess();
		SceneGeneralLogic.Init();
		Assert.Equal(SceneGeneralLogicData.GAME_ENTRY_SCENE, SceneGeneralLogic.GetNextScene());
		SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.MAP_MENU);
		// Without Save the next scene lives only in memory, and the reloaded process would be back
		// at the entry scene.
		SceneGeneralLogic.Save();
		Game.NewProcess(keepPrefs: true);
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, SceneGeneralLogic.GetNextScene());
	}
}

public class DailyAwardTests
{
	/// <summary>
	/// Each call starts a fresh process with a streak of days, the last claim time, and the server
	/// time stored as its ToString text under "ServerTime".
	/// </summary>
	static void Claimed(DateTime serverTime, DateTime lastClaim, int days)
	{
		Game.NewProcess();
		DailyAwardGeneralLogic.Init();
		DailyAwardGeneralLogic.SetGetAwardDays(days);
		DailyAwardGeneralLogic.SetLastGetAwardTime(lastClaim);
		Game.Store.SetString("ServerTime", serverTime.ToString());
	}

	[Fact]
	public void NoAwardBeforeTheServerTimeIsKnown()
	{
		Game.NewProcess();
		DailyAwardGeneralLogic.Init();
		Assert.Equal(0, DailyAwardGeneralLogic.CountAwardDays());
	}

	[Fact]
	public void FirstCheckGivesDayOne()
	{
		Game.NewProcess();
		DailyAwardGeneralLogic.Init();
		Game.Store.SetString("ServerTime", new DateTime(2026, 12, 10, 12, 0, 0).ToString());
		Assert.Equal(1, DailyAwardGeneralLogic.CountAwardDays());
	}

	[Fact]
	public void StreakCountsOncePerDayFromSixAndWraps()
	{
		DateTime now = new DateTime(2026, 12, 10, 12, 0, 0);
		// A claim one day before, with a streak of 3, gives day 4; the claim earlier today at
		// 06:30 gives 0; a three-day gap restarts at 1; and a streak at DAILY_AWARD_NUM wraps to
		// 1.
		Claimed(now, now.AddDays(-1), 3);
		Assert.Equal(4, DailyAwardGeneralLogic.CountAwardDays());
		Claimed(now, new DateTime(2026, 12, 10, 6, 30, 0), 3);
		Assert.Equal(0, DailyAwardGeneralLogic.CountAwardDays());
		Claimed(now, now.AddDays(-3), 3);
		Assert.Equal(1, DailyAwardGeneralLogic.CountAwardDays());
		Claimed(now, now.AddDays(-1), DailyAwardGeneralLogicData.DAILY_AWARD_NUM);
		Assert.Equal(1, DailyAwardGeneralLogic.CountAwardDays());
		// 05:30 still belongs to the day that began at 06:00 the day before
		Claimed(new DateTime(2026, 12, 11, 5, 30, 0), new DateTime(2026, 12, 10, 7, 0, 0), 3);
		Assert.Equal(0, DailyAwardGeneralLogic.CountAwardDays());
	}
}
