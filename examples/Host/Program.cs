// The start: the engine's part and no more. Sets the screen, points the game's server at this
// machine, registers what the game's scenes and prefabs hold (each scene of SceneGeneralLogicData
// with its objects and their scripts, the prefabs with theirs, the inspector fields bound to
// prefabs), loads the entry scene and steps frames in real time for the seconds given (default
// 10), then sends quit.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	// scene constant (without its _IPAD/_IPHONE_5 suffix) -> each object of that scene holding a game
	// script, under the name the code finds it by, and the script (the objects the code finds by tag
	// are all clones of prefabs, tagged as the prefab is named)
	static readonly object[,] SCENES = {
		{ "GAME_ENTRY_SCENE", "GameEntry", typeof(MonoGameEntry) },
		{ "GAME_ENTRY_SCENE", "StoreKitEventListener", typeof(MonoStoreKitEventListener) },
		{ "INDEX_MENU", "TheIndex", typeof(MonoTheIndex) },
		{ "LOADING_MENU", "TheLoading", typeof(MonoTheLoading) },
		{ "LOADING_MENU", "LoadingUIDebugger", typeof(UIDebugger) },
		{ "MAP_MENU", "TheMapV4", typeof(MonoTheMapV4) },
		{ "MAP_MENU", "StoreButton", typeof(MonoStoreButton) },
		{ "MAP_MENU", "PvPButton", typeof(MonoPvPButton) },
		{ "MAP_MENU", "AchieveButton", typeof(MonoAchieveButton) },
		{ "MAP_MENU", "FriendButton", typeof(MonoFriendButton) },
		{ "MAP_MENU", "SetupUpButton", typeof(MonoSetupButton) },
		{ "MAP_MENU", "StaminaUI_V2", typeof(MonoStaminaUI) },
		{ "MAP_MENU", "LobbyToMapButton", typeof(MonoLobbyToMapButton) },
		{ "MAP_MENU", "OnlyFriendButton", typeof(MonoOnlyFriendButton) },
		{ "STORE_MENU", "StoreTab", typeof(MonoStoreTab) },
		{ "STORE_MENU", "MapButton", typeof(MonoMapButton) },
		{ "STORE_MENU", "PlayerFigure", typeof(MonoPlayerFigure) },
		{ "FRIEND_MENU", "FriendTab", typeof(MonoFriendTab) },
		{ "FRIEND_MENU", "FriendMapButton", typeof(MonoFriendToMapButton) },
		{ "ACHIEVE_MENU", "AchieveUIManager", typeof(MonoAchieveUIManager) },
		{ "ACHIEVE_MENU", "AchieveScroller", typeof(MonoAchieveScroller) },
		{ "ACHIEVE_MENU", "AchieveMapButton", typeof(MonoAchieveToMapButton) },
		{ "ACHIEVE_MENU", "PlayerBasicPropsUI", typeof(MonoPlayerBasicProps) },
		{ "GAME_LEVEL_SCENE", "BasicLevel", typeof(MonoBasicLevel) },
		{ "MULTI_PLAYER_GAME_LOBBY", "MultiPlayerGameLobbyManager", typeof(MonoMultiPlayerGameLobbyManager) },
		{ "MULTI_PLAYER_GAME_LOBBY", "LobbyRoomScroller", typeof(MonoLobbyRoomScroller) },
		{ "MULTI_PLAYER_GAME_LOBBY", "LobbyToMapButton", typeof(MonoLobbyToMapButton) },
		{ "MULTI_PLAYER_GAME_LOBBY", "PlayerBasicPropsUI", typeof(MonoPlayerBasicProps) },
		{ "MULTI_PLAYER_GAME_ROOM", "MultiPlayerRoomManager", typeof(MonoMultiPlayerRoomManager) },
		{ "MULTI_PLAYER_GAME_ROOM", "LobbyToMapButton", typeof(MonoLobbyToMapButton) },
		{ "MULTI_PLAYER_GAME_ROOM", "PlayerBasicPropsUI", typeof(MonoPlayerBasicProps) },
		{ "DEBUG_REGIST_MENU", "DebugRegistPanel", typeof(DebugRegistPanelScript) },
	};

	// Resources path of a prefab the game instantiates and then drives or looks up through a script
	// -> the script it holds (its clones carry it)
	static readonly object[,] PREFABS = {
		{ "Network/NetworkManager", typeof(MonoNetworkManager) },
		{ "Menus/Common/SaveDataStatus", typeof(MonoSaveDataStatus) },
		{ "AlertPlugins/AlertDialogPlugin", typeof(MonoAlertDialogPlugin) },
		{ "91Plugins/The91Plugin", typeof(MonoThe91Plugin) },
		{ "Menus/MapV2/LoadingWheel", typeof(MonoLoadingWheel) },
		{ "Menus/Loading/WeiboDialog", typeof(MonoWeiboDialog) },
		{ "Menus/MapV2/LevelUpDialog", typeof(MonoLevelUpDialog) },
		{ "Menus/MapV2/SetupDialog", typeof(MonoSetupDialog) },
		{ "Menus/MapV2/ChargeStaminaDialog", typeof(MonoChargeStaminaDialog) },
		{ "Menus/MapV2/DailyBonusDialog", typeof(MonoDailyBonusDialog) },
		{ "Menus/MapV2/DailyAward/DailyAwardDialog", typeof(MonoDailyAwardDialog) },
		{ "Menus/MapV2/DailyAward/DailyAwardScroller", typeof(MonoDailyAwardScroller) },
		{ "Menus/Achieve/AchievePop", typeof(MonoAchievePop) },
		{ "Menus/Store/ChargeDialog", typeof(MonoChargeDialog) },
		{ "Menus/Store/ChargeIAPDialog", typeof(MonoChargeIAPDialog) },
		{ "Menus/Store/FreeCoinDialog", typeof(MonoFreeCoinDialog) },
		{ "Menus/Store/Scrollers/WeaponScroller", typeof(MonoWeaponScroller) },
		{ "Menus/Store/WeaponSlotTabs", typeof(MonoWeaponSlotTabs) },
		{ "Menus/Store/Scrollers/PossiveScroller", typeof(MonoPossiveScroller) },
		{ "Menus/Store/PossiveSlotTabs", typeof(MonoPossiveSlotTabs) },
		{ "Menus/Store/Scrollers/CostumeScroller", typeof(MonoCostumeScroller) },
		{ "Menus/Store/Scrollers/BankScroller", typeof(MonoBankScroller) },
		{ "Menus/Store/91Button", typeof(Mono91Button) },
		{ "AdPlugins/ImmobPlugin", typeof(MonoImmobPlugin) },
		{ "AdPlugins/DianruPlugin", typeof(MonoDianruPlugin) },
		{ "AdPlugins/DomobPlugin", typeof(MonoDomobPlugin) },
		{ "Menus/Friend/FriendScroller", typeof(MonoFriendScroller) },
		{ "Menus/Friend/NotificationScroller", typeof(MonoNotificationScroller) },
		{ "Menus/Lobby/LobbyNetworkManager", typeof(MonoLobbyNetworkManager) },
		{ "Menus/Lobby/inRoomNetworkManager", typeof(MonoInRoomNetworkManager) },
		{ "Menus/Lobby/DailyMissionDialog", typeof(MonoDailyMissionDialog) },
		{ "Menus/Lobby/FriendRequireDialog", typeof(MonoFriendRequireDialog) },
		{ "Network/MultiplayerManager", typeof(MonoNetworkGameManager) },
		{ "InLevelUI/InLevelSnapShoot", typeof(MonoSnapShootButton) },
		{ "InLevelUI/InLevelSnapShootWithPhoto", typeof(MonoSnapShootButton) },
		{ "InLevelUI/SaveMeButton", typeof(MonoSaveMeButton) },
		{ "InLevelUI/Infinite/InfiniteDialog", typeof(MonoInfiniteDialog) },
	};

	// inspector fields: script, field -> the prefab (Resources path) the scene or prefab holding the
	// script points it at
	static readonly object[,] FIELDS = {
		{ typeof(MonoTheMapV4), "levelDialogView", "Map/LevelDialogFrame" },
		{ typeof(MonoWeaponScroller), "weaponButtonView", "Menus/Store/WeaponFrame" },
		{ typeof(MonoWeaponScroller), "weaponDialogView", "Menus/Store/WeaponDialog" },
		{ typeof(MonoWeaponScroller), "weaponUpgradeDialogView", "Menus/Store/WeaponUpgradeDialog" },
		{ typeof(MonoWeaponScroller), "weaponSlotTabs", "Menus/Store/WeaponSlotTabs" },
		{ typeof(MonoWeaponSlotTabs), "weaponSlotView", "Menus/Store/WeaponSlot" },
		{ typeof(MonoPossiveScroller), "possiveButtonView", "Menus/Store/PossiveFrame" },
		{ typeof(MonoPossiveScroller), "possiveDialogView", "Menus/Store/PossiveDialog" },
		{ typeof(MonoPossiveScroller), "possiveUpgradeDialogView", "Menus/Store/PossiveUpgradeDialog" },
		{ typeof(MonoPossiveScroller), "possiveSlotTabs", "Menus/Store/PossiveSlotTabs" },
		{ typeof(MonoPossiveSlotTabs), "possiveSlotView", "Menus/Store/PossiveSlot" },
		{ typeof(MonoCostumeScroller), "costumeButtonView", "Menus/Store/CostumeFrame" },
		{ typeof(MonoCostumeScroller), "costumeDialogView", "Menus/Store/CostumeDialog" },
		{ typeof(MonoBankScroller), "bankButtonView", "Menus/Store/BankFrame" },
		{ typeof(MonoBankScroller), "bankDialogView", "Menus/Store/BankDialog" },
		{ typeof(MonoBankScroller), "freeBankDialogView", "Menus/Store/FreeBankDialog" },
	};

	// Objects the game makes itself (dialogs, panels, texts, music, plug-in receivers, managers, from their
	// prefabs; a path below one too, else its lookup makes a blank one) and then looks up to see whether
	// they exist, and MultiPlayerCreateRoomManager, whose scene no name loads: no scene holds them, so the
	// engine answers no placeholder for them (nor for the scene objects above while their scene isn't loaded).
	public static readonly string[] TAGS_MADE_BY_GAME = { "ChargeDialog", "ChargeIAPDialog", "ChargeStaminaDialog",
		"SetupDialog", "LevelUpDialog", "LevelDialogFrame", "DailyAwardDialog", "DailyBonusDialog", "DailyMissionDialog", "FreeCoinDialog",
		"NetworkManager", "WeaponScroller", "WeaponSlotTabs", "PossiveScroller", "PossiveSlotTabs", "BankScroller", "IAPStatusText", "LoadingWheel",
		"LevelPauseDialog", "LevelEndDialog", "LevelChargeDialog" };
	public static readonly string[] NAMES_MADE_BY_GAME = { "ChargeDialog", "ChargeStaminaDialog", "SetupDialog", "LevelUpDialog",
		"DailyAwardDialog", "DailyBonusDialog", "FreeCoinDialog", "ChargeIAPDialog", "FriendRequireDialog", "WeiboDialog",
		"LoadingWheel", "LoadingWheel(Clone)", "SinaWeibo", "The91Plugin", "ToLevelTutorial", "ToChallengeLevelTutorial", "ToPvPTutorial",
		"UnlockMapTutorial", "TutorialArrow", "WeaponScroller", "WeaponSlotTabs", "PossiveScroller", "PossiveSlotTabs", "CostumeScroller",
		"BankScroller", "MultiPlayerCreateRoomManager", "InRoomNetworkManager", "LobbyNetworkManager", "SaveMeButton", "InfiniteDialog",
		"NetworkManager", "ImmobPlugin", "DianruPlugin", "DomobPlugin", "FriendScroller", "NotificationScroller", "DailyMissionDialog",
		"AddFriendByID", "AddFriendByID/InfoText", "InviteFriend", "InviteCode", "ChangeNameDialog", "ChangeNameDialog/InfoText",
		"ChangeNameButton", "DeleteFriendButton", "TouchFriendButton", "NotificationStatusText", "IAPStatusText", "91Button",
		"AddDespText", "AddDespFigureText", "AddDespSText", "AddDamageSText", "AddDespUpgradeText", "AddDespFigureUpgradeText",
		"BGM_SHOP", "BGM_1", "BGM_2", "BGM_3", "BGM_1_BANG", "BGM_SONG_3" };

	// everything the start does before it loads the entry scene
	public static void Setup()
	{
		EngineHost.SetScreenSize(960, 640);
		NetworkConstants.SERVER_ADDRESS = "127.0.0.1";
		if (Environment.GetEnvironmentVariable("GAME_SERVER_PORT") != null)
			NetworkConstants.SERVER_PORT = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"));
		EngineHost.TagsWithoutPlaceholder.UnionWith(TAGS_MADE_BY_GAME);
		EngineHost.NamesWithoutPlaceholder.UnionWith(NAMES_MADE_BY_GAME);
		for (int i = 0; i < FIELDS.GetLength(0); i++)
			EngineHost.BindField((Type)FIELDS[i, 0], (string)FIELDS[i, 1], (string)FIELDS[i, 2]);
		for (int i = 0; i < PREFABS.GetLength(0); i++)
			EngineHost.RegisterPrefab((string)PREFABS[i, 0], (Type)PREFABS[i, 1]);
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
