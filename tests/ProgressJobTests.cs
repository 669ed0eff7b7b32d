// The map and levels, achievements, daily rewards, level-up, settings, texts and
// tutorials, each run from its screen on the stand-in engine; then the rules they rest on.
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProgressJobTests : IDisposable
{
	static readonly List<string> _loaded = new List<string>();

	public ProgressJobTests()
	{
		EngineHost.SceneLoaded += Loaded;
	}

	static void Loaded(string scene) { _loaded.Add(scene); }

	public void Dispose()
	{
		EngineHost.SceneLoaded -= Loaded;
	}

	// The game's own start-up, with the statics a new process starts afresh and no scenes seen yet.
	static void Launch(bool keepPrefs = false)
	{
		Game.Launch(keepPrefs);
		// a new process starts these statics afresh
		MonoAchievePop._alreadyShow = false;
		typeof(MonoTheMapV4).GetField("FIRST_TIME", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
		_loaded.Clear();
	}

	static void Step(int frames, bool check = true)
	{
		string log = LevelJobTests.Logged(() => EngineHost.Step(frames));
		if (check) Assert.DoesNotContain("Exception:", log);
	}

	// a player past the first-run store hint, with no level-up pending
	static void Player(int level)
	{
		Launch();
		PlayerGeneralLogic.SetPassStoreTutorial();
		PlayerGeneralLogic.UnSetJustLevelUp();
		Game.Store.SetInt("EXP_Level", level);
	}

	// a dialog the game made from its prefab, with the script the prefab holds
	static T Dialog<T>(string name) where T : Component
	{
		T script = GameObject.Find(name).GetComponent<T>();
		Step(1);
		return script;
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<TextMesh>().text;
	}

	// The map scene as the start lays it out, its HUD buttons at the screen's corners (the scene
	// places them there).
	internal static MonoTheMapV4 OpenMap()
	{
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		MonoTheMapV4 map = GameObject.Find("TheMapV4").GetComponent<MonoTheMapV4>();
		Corner("StoreButton", -400, 250);
		Corner("PvPButton", 400, 250);
		Corner("AchieveButton", -400, -250);
		Corner("FriendButton", 400, -250);
		Corner("SetupUpButton", 0, 250);
		Step(90);
		return map;
	}

	static void Corner(string name, float x, float y)
	{
		GameObject.Find(name).transform.position = new Vector3(x, y, 0);
	}

	// A tap where the map's camera shows this world point (map icons).
	internal static void TapWorld(Vector3 world)
	{
		Vector3 p = GameObject.Find("BasicCamera").GetComponent<Camera>().WorldToScreenPoint(world);
		EngineHost.Tap(new Vector2(p.x, p.y));
		Step(3);
	}

	// A tap on a menu button placed in the game's centred virtual screen units.
	internal static void TapUI(Vector3 pos)
	{
		EngineHost.Tap(new Vector2((0.5f + pos.x / GlobalVars.GetScreenWidth()) * Screen.width, (0.5f + pos.y / GlobalVars.GetScreenHeight()) * Screen.height));
		Step(3);
	}

	static LanraRaGameData Relaunched()
	{
		GeneralLogicManager.SaveAll();
		Launch(keepPrefs: true);
		return Game.Store;
	}

	[Fact]
	public void ChoosingALevelSpendsStaminaStoresTheLevelAndLoadsTheLoadingScene()
	{
		Launch();
		PlayerGeneralLogic.SetPassStoreTutorial();
		// level 1 was played and won: the map opens level 2
		LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(1, LevelGeneralLogicData_V4.LEVEL_TYPE_TUTORIAL, 0);
		LevelGeneralLogic_V4.SetLevelCompleted();
		OpenMap();
		GameObject.Find("TutorialIconOnMap(Clone)").transform.position += new Vector3(3, 0, 0);
		int stamina = PlayerGeneralLogic.GetStamina();

		TapWorld(GameObject.Find("Map_V4/Locations/Location2").transform.position);
		Assert.NotNull(GameObject.FindWithTag("LevelDialogFrame"));
		TapUI(GameObject.Find("LevelDialogFrame(Clone)/AcceptButton/DialogButtonUp").transform.position);
		// the loading scene and the level beyond it are other tests'
		Step(40, check: false);

		Assert.Contains(SceneGeneralLogicData.LOADING_MENU, _loaded);
		Assert.Equal(stamina - 2, PlayerGeneralLogic.GetStamina());
		Assert.Equal(SceneGeneralLogicData.GAME_LEVEL_SCENE, SceneGeneralLogic.GetNextScene());
		LanraRaGameData saved = Relaunched();
		Assert.Equal(2, saved.GetInt("Level_ID"));
		Assert.Equal(2, LevelGeneralLogic_V4.GetStaminaCost());
		Assert.Equal(stamina - 2, PlayerGeneralLogic.GetStamina());
	}

	[Fact]
	public void LevelsOpenOnlyWhenTheirParentIsWonAndChallengesFromTheirLevelAndPlayerLevel()
	{
		Launch();
		Assert.True(MapGeneralLogic_V4.GetNormalLevelList()[1].IsLocked());
		for (int id = 1; id <= 5; id++)
		{
			LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(id, LevelGeneralLogicData_V4.LEVEL_TYPE_A, 2);
			LevelGeneralLogic_V4.SetLevelCompleted();
			MapGeneralLogic_V4.GetLevelListInStage();
		}
		// a level started but not won opens nothing
		LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(6, LevelGeneralLogicData_V4.LEVEL_TYPE_A, 2);
		MapGeneralLogic_V4.GetLevelListInStage();
		Relaunched();
		LevelMetaData_V4[] normal = MapGeneralLogic_V4.GetNormalLevelList();
		Assert.Equal(LevelGeneralLogicData_V4.DONE, normal[4].GetLevelState());
		Assert.True(normal[5].IsNew());
		Assert.True(normal[6].IsLocked());
		Assert.True(MapGeneralLogic_V4.GetChallengeLevelList()[0].IsNew());
		Assert.True(MapGeneralLogic_V4.GetChallengeLevelList()[1].IsLocked());
		// the first stage's challenge shows on the map only from the player's level that unlocks it
		Assert.Equal(7, MapGeneralLogic_V4.GetLevelListInStage().Count);
		Game.Store.SetInt("EXP_Level", PlayerGeneralLogicData.UNLOCK_CHALLENGE_LEVEL_LEVEL);
		Assert.Equal(8, MapGeneralLogic_V4.GetLevelListInStage().Count);
	}

	[Fact]
	public void ALockedLevelCannotBeChosenOnTheMap()
	{
		Player(1);
		OpenMap();
		// level 1 (new) moved aside; level 2, still locked, sits where the tap goes
		GameObject.Find("TutorialIconOnMap(Clone)").transform.position += new Vector3(3, 0, 0);
		TapWorld(GameObject.Find("Map_V4/Locations/Location2").transform.position);
		Assert.Null(GameObject.FindWithTag("LevelDialogFrame"));
		Assert.True(MapGeneralLogic_V4.GetNormalLevelList()[1].IsLocked());
	}

	[Fact]
	public void AnAchievementTriggersOncePopsUpIsSavedAndListed()
	{
		Player(4);
		Game.Store.SetInt("AchieveState_" + AchivementGeneralLogicData.CHAR_LEVEL_A, 4);
		OpenMap();
		// the level end's experience takes the player to level 5: "reach level 5" is done
		PlayerGeneralLogic.IncreaseEXP(PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[4] + 1);
		Assert.True(MonoAchievePop.IsAlreadyShow());
		Assert.Equal(AchivementGeneralLogicData.NAME_LIST[AchivementGeneralLogicData.CHAR_LEVEL_A], Text("AchievePop(Clone)/TitleText"));
		Step(200);
		Assert.False(MonoAchievePop.IsAlreadyShow());
		PlayerGeneralLogic.IncreaseEXP(PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[5] + 1);
		Assert.False(MonoAchievePop.IsAlreadyShow());

		// the achievements scene
		TapUI(GameObject.Find("AchieveButton/AchieveButtonUp").transform.position);
		Step(3);
		Assert.Contains(SceneGeneralLogicData.ACHIEVE_MENU, _loaded);
		Assert.Equal(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ACHIEVEMENT_ACOMPLISHED_TEXT_ID), Text("AchieveFrame" + AchivementGeneralLogicData.CHAR_LEVEL_A + "/ProgressText"));
		Relaunched();
		Assert.True(AchivementGeneralLogic.IsAchivementFinished(AchivementGeneralLogicData.CHAR_LEVEL_A));
		Assert.False(AchivementGeneralLogic.IsAchivementFinished(AchivementGeneralLogicData.CHAR_LEVEL_B));
	}

	[Fact]
	public void TheDailyAwardIsTakenOnceADay()
	{
		Player(2);
		// what the server-time session leaves: the time, and its success
		Game.Store.SetString("ServerTime", DateTime.Now.ToString());
		DailyAwardGeneralLogic.SetConnectionStatus(DailyAwardGeneralLogicData.SUCCESSED);
		int hard = PlayerGeneralLogic.GetHardCoinNum(), soft = PlayerGeneralLogic.GetSoftCoinNum();
		OpenMap();
		Dialog<MonoDailyAwardDialog>("DailyAwardDialog");
		TapUI(GameObject.Find("DailyAwardDialog/OkButton/DialogButtonUp").transform.position);
		Step(1);
		Assert.Null(GameObject.FindWithTag("DailyAwardDialog"));
		Assert.True(PlayerGeneralLogic.GetHardCoinNum() > hard || PlayerGeneralLogic.GetSoftCoinNum() > soft);

		Relaunched();
		Assert.Equal(1, DailyAwardGeneralLogic.GetGetAwardDays());
		DailyAwardGeneralLogic.SetConnectionStatus(DailyAwardGeneralLogicData.SUCCESSED);
		OpenMap();
		Assert.Null(GameObject.FindWithTag("DailyAwardDialog"));
	}

	[Fact]
	public void TheDailyWeaponOfferShowsOncePerRunAndLeadsToTheStore()
	{
		Player(5);
		OpenMap();
		Assert.NotNull(GameObject.Find("DailyBonusDialog").GetComponent<MonoDailyBonusDialog>());
		int weapon = WeaponGeneralLogic.GetWeaponDailyBonusStatus(5, WeaponGeneralLogic.GetDailyBonusDay());
		Assert.NotEqual(0, weapon);
		Vector3 buy = GameObject.Find("DailyBonusDialog/OkButton/DialogButtonUp").transform.position;
		EngineHost.Tap(new Vector2((0.5f + buy.x / GlobalVars.GetScreenWidth()) * Screen.width, (0.5f + buy.y / GlobalVars.GetScreenHeight()) * Screen.height));
		Step(4);
		Assert.Contains(SceneGeneralLogicData.STORE_MENU, _loaded);
		// the store opens that weapon's dialog at once and the offer is used up
		Assert.NotNull(GameObject.Find("WeaponDialog(Clone)"));
		Assert.Equal(0, Relaunched().GetInt("UnLock_Object_ID"));
	}

	[Fact]
	public void TheDailyPvPMissionPaysOnceADayAndStartsOverTheNextDay()
	{
		Launch();
		bool shown = PvPGeneralLogic.PVP_SHOW_DAILY_BONUS;
		PvPGeneralLogic.PVP_SHOW_DAILY_BONUS = true;
		try
		{
			int hard = PlayerGeneralLogic.GetHardCoinNum();
			PvPGeneralLogic.SetDailyMissionTime(1000000);
			PvPGeneralLogic.SetWin(true);
			PvPGeneralLogic.TakeCurrentDailyMissionAward();
			PvPGeneralLogic.TakeCurrentDailyMissionAward();
			Assert.Equal(hard + PvPGeneralLogicData.DAILY_MISSION_AWARD_NUM[0], PlayerGeneralLogic.GetHardCoinNum());
			Relaunched();
			Assert.Equal(1, PvPGeneralLogic.GetDailyMissionOverallProgress());
			PvPGeneralLogic.SetDailyMissionTime(1000000 + PvPGeneralLogicData.DAILY_MISSION_TIME_INTERVAL);
			PvPGeneralLogic.SetWin(true);
			Assert.Equal(0, PvPGeneralLogic.GetDailyMissionOverallProgress());
			PvPGeneralLogic.TakeCurrentDailyMissionAward();
			Assert.Equal(hard + 2 * PvPGeneralLogicData.DAILY_MISSION_AWARD_NUM[0], PlayerGeneralLogic.GetHardCoinNum());
		}
		finally { PvPGeneralLogic.PVP_SHOW_DAILY_BONUS = shown; }
	}

	[Fact]
	public void ExperiencePastTheBoundRaisesTheLevelAndTheMapRefillsStamina()
	{
		Player(1);
		Assert.True(PlayerGeneralLogic.IncreaseEXP(PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[1] + 1));
		Game.Store.SetInt("Stamina", 0);
		OpenMap();
		Assert.Equal(PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2], PlayerGeneralLogic.GetStamina());
		Dialog<MonoLevelUpDialog>("LevelUpDialog");
		Assert.Equal("+" + PlayerGeneralLogicData.LEVEL_UP_AWARD_HARD_COIN, Text("LevelUpDialog/HardCoinText"));
		TapUI(GameObject.Find("LevelUpDialog/OkButton/DialogButtonUp").transform.position);
		Step(1);
		Assert.Null(GameObject.FindWithTag("LevelUpDialog"));
		Relaunched();
		Assert.Equal(2, PlayerGeneralLogic.GetEXPLevel());
		Assert.False(PlayerGeneralLogic.GetJustLevelUp());
		Assert.Equal(PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[2], PlayerGeneralLogic.GetStamina());
	}

	[Fact]
	public void ExperienceRaisesOneLevelOnlyPastTheBoundAndStopsAtTheTop()
	{
		Launch();
		int bound = PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[1];
		Assert.False(PlayerGeneralLogic.IncreaseEXP(bound));
		Assert.Equal(1, PlayerGeneralLogic.GetEXPLevel());
		Assert.True(PlayerGeneralLogic.IncreaseEXP(1));
		Assert.Equal(1, PlayerGeneralLogic.GetEXPForNextLevel());
		// a huge gain still raises one level, its carry held at the new level's bound
		Assert.True(PlayerGeneralLogic.IncreaseEXP(100000));
		Assert.Equal(3, PlayerGeneralLogic.GetEXPLevel());
		Assert.Equal(PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[3], PlayerGeneralLogic.GetEXPForNextLevel());
		Game.Store.SetInt("EXP_Level", PlayerGeneralLogicData.EXP_LEVEL_MAX);
		Assert.False(PlayerGeneralLogic.IncreaseEXP(100000));
		Assert.Equal(PlayerGeneralLogicData.EXP_LEVEL_MAX, PlayerGeneralLogic.GetEXPLevel());
		Assert.Throws<Exception>(() => PlayerGeneralLogic.IncreaseEXP(-1));
	}

	[Fact]
	public void EachSettingIsSavedAndAppliedToTheSound()
	{
		Player(2);
		OpenMap();
		AudioSource bgm = GameObject.Find(AudioData.BGM_GAME_OBJECT_NAME[AudioData.BGM_SHOP]).GetComponent<AudioSource>();
		Assert.True(bgm.isPlaying);
		TapUI(GameObject.Find("SetupUpButton/SetupButtonUp").transform.position);
		Transform dialog = Dialog<MonoSetupDialog>("SetupDialog").transform;
		// the dialog's layout: its buttons one above the other
		string[] buttons = { "MusicSetupButton", "SoundSetupButton", "CVSetupButton", "GFXSetupButton", "OKButton" };
		for (int i = 0; i < buttons.Length; i++)
			dialog.Find(buttons[i]).localPosition = new Vector3(0, 160 - 80 * i, 0);
		int cv = AudioGeneralLogic.GetCVState();
		for (int i = 0; i < buttons.Length; i++)
			TapUI(dialog.Find(buttons[i] + "/DialogButtonUp").position);

		Assert.Null(GameObject.Find("SetupDialog"));
		Assert.False(bgm.isPlaying);
		Assert.True(AudioGeneralLogic.IsMusicMute() && AudioGeneralLogic.IsSoundMute() && AudioGeneralLogic.IsBloodOff());
		Assert.Equal(cv % AudioGeneralLogic.CV_OPTIONS_COUNT + 1, AudioGeneralLogic.GetCVState());
		Relaunched();
		Assert.True(AudioGeneralLogic.IsMusicMute() && AudioGeneralLogic.IsSoundMute() && AudioGeneralLogic.IsBloodOff());
		Assert.Equal(cv % AudioGeneralLogic.CV_OPTIONS_COUNT + 1, AudioGeneralLogic.GetCVState());
		// the next map keeps its music off
		OpenMap();
		Assert.False(GameObject.Find(AudioData.BGM_GAME_OBJECT_NAME[AudioData.BGM_SHOP]).GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheLevelDialogShowsTheTitleTheTextFileHoldsForItsID()
	{
		Player(1);
		OpenMap();
		TapWorld(GameObject.Find("TutorialIconOnMap(Clone)/BtnUp").transform.position);
		string line = Array.Find(File.ReadAllLines(Path.Combine(EngineHost.DataFolder, "Resources/Data/LocalizationData.txt")), l => l.StartsWith("3001\t"));
		Assert.Equal(line.Substring(5), Text("LevelDialogFrame(Clone)/LevelTitleText"));
	}

	[Fact]
	public void TheMapHintsFreezeUntilTheStoreStepsArePassedAndEachFlagIsSavedOnce()
	{
		Launch();
		PlayerGeneralLogic.UnSetJustLevelUp();
		MonoTheMapV4 map = OpenMap();
		// first run: the store hint holds every level button until the store steps are passed
		Assert.True(map.IsFreezeAllButtons());
		TapWorld(GameObject.Find("TutorialIconOnMap(Clone)/BtnUp").transform.position);
		Assert.Null(GameObject.FindWithTag("LevelDialogFrame"));
		Assert.False(PlayerGeneralLogic.GetPassToLevelTutorial());

		PlayerGeneralLogic.SetPassStoreTutorial();
		Game.Store.SetInt("EXP_Level", PlayerGeneralLogicData.UNLOCK_CHALLENGE_LEVEL_LEVEL);
		map = OpenMap();
		Assert.False(map.IsFreezeAllButtons());
		Assert.NotNull(GameObject.Find("ToLevelTutorial"));
		Assert.Null(GameObject.Find("ToChallengeLevelTutorial"));
		// one hint a visit: the challenge hint comes on the next
		Relaunched();
		OpenMap();
		Assert.Null(GameObject.Find("ToLevelTutorial"));
		Assert.NotNull(GameObject.Find("ToChallengeLevelTutorial"));
		Relaunched();
		Assert.True(PlayerGeneralLogic.GetPassStoreTutorial() && PlayerGeneralLogic.GetPassToLevelTutorial() && PlayerGeneralLogic.GetPassToChallengeLevelTutorial());
	}
}
