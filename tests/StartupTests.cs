// The game starts from its entry scene; its saved progress is stamped, kept and migrated.
using System;
using UnityEngine;
using Xunit;

public class StartupTests
{
	/// <summary>
	/// Loads the entry scene and steps up to seconds*30 frames (40 gives 1200), stopping once a
	/// load reports the level scene or the map. It returns the last scene loaded, or null if
	/// nothing loaded.
	/// </summary>
	static string RunFromEntry(float seconds)
	{
		string last = null;
		Action<string> seen = name => last = name;
		// The handler is removed in finally, so even a failing run leaves no listener on the
		// static event for later tests.
		EngineHost.SceneLoaded += seen;
		try
		{
			EngineHost.LoadScene(SceneGeneralLogicData.GAME_ENTRY_SCENE);
			for (int i = 0; i < seconds * 30 && last != SceneGeneralLogicData.GAME_LEVEL_SCENE && last != SceneGeneralLogicData.MAP_MENU; i++)
				EngineHost.Step();
		}
		finally { EngineHost.SceneLoaded -= seen; }
		return last;
	}

	[Fact]
	public void FirstLaunchPlaysTheLevelTutorialAndTheNextGoesToTheMap()
	{
		Game.NewProcess();
		Assert.Equal(SceneGeneralLogicData.GAME_LEVEL_SCENE, RunFromEntry(40));
		// The first start-up also stamps PlayerPrefs with the current prefs version.
		Assert.Equal(GlobalVars.PLAYER_PREFS_VERSION, PlayerPrefs.GetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY));

		// The map comes up only after the in-level tutorial is marked passed and saved before the
		// next process starts.
		PlayerGeneralLogic.SetPassInLevelTutorial();
		GeneralLogicManager.SaveAll();
		EngineHost.Quit();
		Game.NewProcess(keepPrefs: true);
		Assert.Equal(SceneGeneralLogicData.MAP_MENU, RunFromEntry(40));
	}

	[Fact]
	public void SecondLaunchKeepsProgress()
	{
		Game.Launch();
		int coins = PlayerGeneralLogic.GetSoftCoinNum();
		PlayerGeneralLogic.IncreaseSoftCoinNum(123);
		GeneralLogicManager.SaveAll();
		Game.Launch(keepPrefs: true);
		Assert.Equal(coins + 123, PlayerGeneralLogic.GetSoftCoinNum());
	}

	[Fact]
	public void StoreWithoutVersionKeyIsReencryptedThenMovedIntoTheGameData()
	{
		Game.NewProcess();
		// No version key is written, so the launch meets an unversioned store: EXP_Level goes in
		// through encryption method 0, while the coins go into the game data directly.
		EncryptedPlayerPrefs.SetEncryptionMethod(0);
		EncryptedPlayerPrefs.SetInt("EXP_Level", 7);
		Game.Store.SetInt("Soft_Coin_Num", 99999);
		Game.Store.Serialize();
		Game.Launch(keepPrefs: true);

		Assert.Equal(GlobalVars.PLAYER_PREFS_VERSION, PlayerPrefs.GetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY));
		Assert.Equal(7, PlayerGeneralLogic.GetEXPLevel());
		// The game data's own 99999 coins do not survive the migration that runs at launch.
		Assert.NotEqual(99999, PlayerGeneralLogic.GetSoftCoinNum());
	}

	[Fact]
	public void VersionOneStoreIsMovedIntoTheGameDataAndAnUnknownVersionStopsStartUp()
	{
		Game.Launch();
		int coins = PlayerGeneralLogic.GetSoftCoinNum();
		PlayerGeneralLogic.IncreaseSoftCoinNum(500);
		GeneralLogicManager.SaveAll();
		// The key is set back to 1, and values are written with encryption method 1, so this
		// launch migrates them and replaces the coins saved through SaveAll just above.
		PlayerPrefs.SetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY, 1);
		EncryptedPlayerPrefs.SetEncryptionMethod(1);
		EncryptedPlayerPrefs.SetInt("EXP_Level", 3);
		EncryptedPlayerPrefs.SetInt("Soft_Coin_Num", coins + 7);
		PlayerPrefs.Save();
		Game.Launch(keepPrefs: true);
		Assert.Equal(coins + 7, PlayerGeneralLogic.GetSoftCoinNum());
		Assert.Equal(3, PlayerGeneralLogic.GetEXPLevel());
		Assert.Equal(GlobalVars.PLAYER_PREFS_VERSION, PlayerPrefs.GetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY));

		// An unknown version 9 makes the launch throw, and the key is left as it was, not
		// rewritten.
		PlayerPrefs.SetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY, 9);
		PlayerPrefs.Save();
		Assert.ThrowsAny<Exception>(() => Game.Launch(keepPrefs: true));
		Assert.Equal(9, PlayerPrefs.GetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY));
	}

	[Fact]
	public void SerializeAllAndAvatarLayouts()
	{
		Game.Launch();
		// The full save splits into five '#'-separated parts.
		Assert.Equal(5, GeneralLogicManager.SerializeAll().Split('#').Length);

		int[] states = WeaponGeneralLogic.GetWeaponStateList();
		int[] grades = WeaponGeneralLogic.GetWeaponGradeList();
		byte[] avatar = GeneralLogicManager.SerializeAvatar();
		Assert.Equal(16, avatar.Length);
		// Slots are k = state - EQUIPED_AT_1. A weapon 4 equipped at the second slot (state
		// EQUIPED_AT_1 + 1) must give avatar[11] = 4, and avatar[14] must be its grade. The state
		// list is read from index 1.
		for (int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++)
			if (states[i] >= WeaponGeneralLogicData.EQUIPED_AT_1)
			{
				Assert.Equal((byte)i, avatar[10 + states[i] - WeaponGeneralLogicData.EQUIPED_AT_1]);
				Assert.Equal((byte)grades[i], avatar[13 + states[i] - WeaponGeneralLogicData.EQUIPED_AT_1]);
			}
	}
}
