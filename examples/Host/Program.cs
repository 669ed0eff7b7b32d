// The start: the engine's part and no more. Sets the screen, points the game's server at this
// machine, registers each scene of SceneGeneralLogicData with its root script, loads the entry
// scene and steps frames in real time for the seconds given (default 10), then sends quit.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	// scene constant (without its _IPAD/_IPHONE_5 suffix) -> root object name and script
	static readonly object[,] SCENES = {
		{ "GAME_ENTRY_SCENE", "GameEntry", typeof(MonoGameEntry) },
		{ "GAME_ENTRY_SCENE", "StoreKitEventListener", typeof(MonoStoreKitEventListener) },
		{ "INDEX_MENU", "TheIndex", typeof(MonoTheIndex) },
		{ "LOADING_MENU", "TheLoading", typeof(MonoTheLoading) },
		{ "MAP_MENU", "TheMapV4", typeof(MonoTheMapV4) },
		{ "STORE_MENU", "StoreTab", typeof(MonoStoreTab) },
		{ "STORE_MENU", "MapButton", typeof(MonoMapButton) },
		{ "FRIEND_MENU", "FriendTab", typeof(MonoFriendTab) },
		{ "ACHIEVE_MENU", "AchieveUIManager", typeof(MonoAchieveUIManager) },
		{ "GAME_LEVEL_SCENE", "BasicLevel", typeof(MonoBasicLevel) },
		{ "MULTI_PLAYER_GAME_LOBBY", "MultiPlayerGameLobbyManager", typeof(MonoMultiPlayerGameLobbyManager) },
		{ "MULTI_PLAYER_GAME_ROOM", "MultiPlayerRoomManager", typeof(MonoMultiPlayerRoomManager) },
		{ "DEBUG_REGIST_MENU", "DebugRegistPanel", typeof(DebugRegistPanelScript) },
	};

	// Objects the game makes itself (dialogs, plug-in receivers, managers) and then looks up to see
	// whether they exist: no scene holds them, so the engine answers no placeholder for them.
	public static readonly string[] TAGS_MADE_BY_GAME = { "ChargeDialog", "ChargeIAPDialog", "ChargeStaminaDialog",
		"SetupDialog", "LevelUpDialog", "LevelDialogFrame", "DailyAwardDialog", "DailyBonusDialog", "DailyMissionDialog", "FreeCoinDialog" };
	public static readonly string[] NAMES_MADE_BY_GAME = { "ChargeDialog", "ChargeStaminaDialog", "SetupDialog", "LevelUpDialog",
		"DailyAwardDialog", "DailyBonusDialog", "FreeCoinDialog", "ChargeIAPDialog", "FriendRequireDialog", "WeiboDialog",
		"LoadingWheel", "LoadingWheel(Clone)", "SinaWeibo", "The91Plugin", "ToLevelTutorial", "ToChallengeLevelTutorial", "ToPvPTutorial",
		"UnlockMapTutorial", "TutorialArrow", "WeaponScroller", "WeaponSlotTabs", "PossiveScroller", "PossiveSlotTabs", "CostumeScroller",
		"BankScroller", "MultiPlayerGameLobbyManager", "MultiPlayerRoomManager", "MultiPlayerCreateRoomManager", "InRoomNetworkManager",
		"LobbyNetworkManager", "StoreTab", "BasicLevel", "SaveMeButton", "InfiniteDialog" };

	// everything the start does before it loads the entry scene
	public static void Setup()
	{
		EngineHost.SetScreenSize(960, 640);
		NetworkConstants.SERVER_ADDRESS = "127.0.0.1";
		EngineHost.TagsWithoutPlaceholder.UnionWith(TAGS_MADE_BY_GAME);
		EngineHost.NamesWithoutPlaceholder.UnionWith(NAMES_MADE_BY_GAME);
		// the scripts the prefabs hold that the game looks up on its own clones
		EngineHost.RegisterPrefab("InLevelUI/SaveMeButton", typeof(MonoSaveMeButton));
		EngineHost.RegisterPrefab("InLevelUI/Infinite/InfiniteDialog", typeof(MonoInfiniteDialog));
		RegisterScenes();
	}

	public static void RegisterScenes()
	{
		foreach (FieldInfo field in typeof(SceneGeneralLogicData).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (field.FieldType != typeof(string))
				continue;
			string key = field.Name.Replace("_IPHONE_5", "").Replace("_IPAD", "");
			for (int i = 0; i < SCENES.GetLength(0); i++)
				if ((string)SCENES[i, 0] == key)
					EngineHost.RegisterScene((string)field.GetValue(null), (string)SCENES[i, 1], (Type)SCENES[i, 2]);
		}
	}

	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
		Setup();
		if (Environment.GetEnvironmentVariable("GAME_SERVER_PORT") != null)
			NetworkConstants.SERVER_PORT = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"));
		EngineHost.SceneLoaded += name => Console.WriteLine("[host] scene loaded: " + name);
		EngineHost.LoadScene(SceneGeneralLogicData.GAME_ENTRY_SCENE);
		// frames run in real time, as on the phone: the game's network sessions time out by frame time
		for (int frame = 0; frame < seconds / EngineHost.DeltaTime; frame++)
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep((int)(EngineHost.DeltaTime * 1000));
		}
		EngineHost.Quit();
		Console.WriteLine("[host] quit after " + seconds + " s");
		Environment.Exit(0);   // the player's process ends on quit, whatever session thread still runs
	}
}
