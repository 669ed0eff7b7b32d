using UnityEngine;
using System;

/// <summary>
/// The level table of the map. Normal levels have IDs 1 to NORMAL_LEVEL_NUM, listed in ID order so
/// that level n is NORMAL_LEVEL_LIST[n - 1]; each one opens when its parent level (the one before
/// it) is completed. Level 1 is the tutorial. The last normal level repeats: each round played
/// advances its progress, switches it between types A and B and raises its hard level every two
/// rounds, for LAST_NORMAL_LEVEL_DEPTH rounds. The list ends with level NORMAL_LEVEL_NUM + 1, the
/// endless level, which the last normal level opens and which is never completed. Challenge levels
/// have IDs from CHALLENGE_LEVEL_INDEX[0] on, one after another; challenge i opens when normal level
/// CHALLENGE_LEVEL_UNLOCK_LEVEL_ID[i] is completed, shows from player level
/// PlayerGeneralLogicData.UNLOCK_CHALLENGE_LEVEL_LEVEL, and runs CHALLENGE_LEVEL_DEPTH_LIST[i] steps
/// at hard level step + CHALLENGE_LEVEL_OFFSET[i]. The map shows three stages, each an area of its
/// own: normal levels 1 to 7 with the first challenge on stage 0, 8 to 14 with the second on stage 1,
/// 15 to 21 with the third on stage 2. A stage's area opens when the player's level reaches
/// STAGE_UNLOCK_LEVEL of that stage. PvP matches are played as level
/// PVP_LEVEL_ID, an ID no table level uses.
///
/// Icon types are numbered like the level types, so a level's icon follows its type.
/// </summary>
[Serializable]
public class LevelGeneralLogicData_V4
{
	// level types
	public static int LEVEL_TYPE_UNKNOWN = 0;
	public static int LEVEL_TYPE_A = 1;
	/// <summary>
	/// Must stay LEVEL_TYPE_A + 1: the repeatable last level alternates by adding 0 or 1 to A.
	/// </summary>
	public static int LEVEL_TYPE_B = 2;
	public static int LEVEL_TYPE_CHALLENGE = 3;
	public static int LEVEL_TYPE_INFINITE = 4;
	public static int LEVEL_TYPE_TUTORIAL = 5;
	
	// level states, saved with the map's level lists
	public static int LOCKED = 0;
	public static int NEW = 1;
	public static int DOING = 2;
	public static int DONE = 3;
	public static int END = 4;
	public static int REMOVE = 5;
	
	public static int PVP_LEVEL_ID = 99;
	
	public static int NORMAL_LEVEL_NUM = 20;
	
	/// <summary>
	/// Hard level of the repeatable last level in its first round.
	/// </summary>
	public static int LAST_NORMAL_HARD_LEVEL = 16;
	
	/// <summary>
	/// Rounds of the repeatable last level; after the last one it is closed (END).
	/// </summary>
	public static int LAST_NORMAL_LEVEL_DEPTH = 30;
	
	public static int CHALLENGE_LEVEL_NUM = 3;
	public static int[] CHALLENGE_LEVEL_INDEX = {51, 52, 53};
	public static int[] CHALLENGE_LEVEL_UNLOCK_LEVEL_ID = {5, 10, 15};
	public static int[] CHALLENGE_LEVEL_DEPTH_LIST = {10, 15, 20};
	public static int[] CHALLENGE_LEVEL_OFFSET = {2, 6, 10};
	
	/// <summary>
	/// For saves older than the level lists: the highest level reached on the old ten-level plate
	/// (index 0 to 9) gives the new level ID up to which the levels are opened.
	/// </summary>
	public static int[] oldPlateToNewLevelID = {2, 4, 6, 8, 10, 12, 14, 16, 18, 20};
	
	/// <summary>
	/// Player level that opens each stage's area, one entry per stage (as
	/// MapGeneralLogic_V4.STAGE_RANGE); stage 0 is open from the start.
	/// </summary>
	public static int[] STAGE_UNLOCK_LEVEL = {1, 5, 10};
	
	public static string FORWARD_ICON = "Map/StageForwardButton";
	public static string BACKWARD_ICON = "Map/StageBackwardButton";
	public static string LOCK_ICON = "Map/StageLockButton";
	public static string MORE_GAME_ICON_ON_MAP_RESOURCE_PATH = "Map/LevelIcons/MoreGameIconOnMap";
	public static string SOCIETY_ICON_ON_MAP_RESOURCE_PATH = "Map/LevelIcons/SocietyIconOnMap";
	public static string ESCAPE_ICON_ON_MAP_3_RESOURCE_PATH = "Map/LevelIcons/EscapeIconOnMap3";
	public static string SURVIVAL_ICON_ON_MAP_3_RESOURCE_PATH = "Map/LevelIcons/SurvivalIconOnMap3";
	
	/// <summary>
	/// Indexed by icon type, which is numbered like the level types.
	/// </summary>
	private static string[] ICON_ON_MAP_RESOURCE_PATH =
	{
		"Map/LevelIcons/UnknownIconOnMap",
		"Map/LevelIcons/EscapeIconOnMap",
		"Map/LevelIcons/SurvivalIconOnMap",
		"Map/LevelIcons/ChallengeIconOnMap",
		"Map/LevelIcons/InfiniteIconOnMap",
		"Map/LevelIcons/TutorialIconOnMap"
	};
	
	private static string[] ICON_IN_DIALOG_RESOURCE_PATH =
	{
		"Map/LevelIcons/UnknownIconInDialog",
		"Map/LevelIcons/EscapeIconInDialog",
		"Map/LevelIcons/SurvivalIconInDialog",
		"Map/LevelIcons/ChallengeIconInDialog",
		"Map/LevelIcons/InfiniteIconInDialog",
		"Map/LevelIcons/TutorialIconInDialog"
	};
	
	public static LevelMetaData_V4[] NORMAL_LEVEL_LIST = NewNormalLevelList();
	
	public static LevelMetaData_V4[] CHALLENGE_LEVEL_LIST = NewChallengeLevelList();
	
	/// <summary>
	/// The table is compiled in. This rebuilds both lists in their starting state (every level
	/// LOCKED, challenges at step 1) and checks that IDs and the challenge tables fit together, as
	/// MapGeneralLogic_V4 looks levels up by ID offset.
	/// </summary>
	public static void LoadFromFile()
	{
		NORMAL_LEVEL_LIST = NewNormalLevelList();
		CHALLENGE_LEVEL_LIST = NewChallengeLevelList();
		
		if (NORMAL_LEVEL_LIST.Length != NORMAL_LEVEL_NUM + 1
			|| CHALLENGE_LEVEL_LIST.Length != CHALLENGE_LEVEL_NUM
			|| CHALLENGE_LEVEL_INDEX.Length != CHALLENGE_LEVEL_NUM
			|| CHALLENGE_LEVEL_UNLOCK_LEVEL_ID.Length != CHALLENGE_LEVEL_NUM
			|| CHALLENGE_LEVEL_DEPTH_LIST.Length != CHALLENGE_LEVEL_NUM
			|| CHALLENGE_LEVEL_OFFSET.Length != CHALLENGE_LEVEL_NUM
			|| STAGE_UNLOCK_LEVEL.Length != MapGeneralLogic_V4.STAGE_RANGE.Length)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		for (int i = 0; i < NORMAL_LEVEL_LIST.Length; i++)
			if (NORMAL_LEVEL_LIST[i].GetLevelID() != i + 1)
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		for (int i = 0; i < CHALLENGE_LEVEL_NUM; i++)
			if (CHALLENGE_LEVEL_LIST[i].GetLevelID() != CHALLENGE_LEVEL_INDEX[0] + i
				|| CHALLENGE_LEVEL_INDEX[i] != CHALLENGE_LEVEL_INDEX[0] + i)
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Soft coins for passing a challenge step played at the given hard level.
	/// </summary>
	public static int GetChallengeLevelReward(int hardLevel)
	{
		return 100 + 50 * hardLevel;
	}
	
	public static string GetIconOnMapResourcePath(int iconType)
	{
		return ICON_ON_MAP_RESOURCE_PATH[IconIndex(iconType)];
	}
	
	public static string GetIconInDialogResourcePath(int iconType)
	{
		return ICON_IN_DIALOG_RESOURCE_PATH[IconIndex(iconType)];
	}
	
	private static int IconIndex(int iconType)
	{
		if (iconType < 0 || iconType >= ICON_ON_MAP_RESOURCE_PATH.Length)
			return LEVEL_TYPE_UNKNOWN;
		return iconType;
	}
	
	/// <summary>
	/// Columns: ID, type, hard level, parent ID, stage, map location, icon type, title key,
	/// description key, scene suite (SceneData), label on the map button. The label of the
	/// repeatable last level gets the round number appended.
	/// </summary>
	private static LevelMetaData_V4[] NewNormalLevelList()
	{
		return new LevelMetaData_V4[]
		{
			new LevelMetaData_V4(1, LEVEL_TYPE_TUTORIAL, 1, 0, 0, "Location1", LEVEL_TYPE_TUTORIAL, "TEXT3001", "TEXT3101", 8, "1"),
			new LevelMetaData_V4(2, LEVEL_TYPE_A, 1, 1, 0, "Location2", LEVEL_TYPE_A, "TEXT3002", "TEXT3102", 8, "2"),
			new LevelMetaData_V4(3, LEVEL_TYPE_A, 2, 2, 0, "Location3", LEVEL_TYPE_A, "TEXT3003", "TEXT3103", 8, "3"),
			new LevelMetaData_V4(4, LEVEL_TYPE_B, 2, 3, 0, "Location4", LEVEL_TYPE_B, "TEXT3004", "TEXT3104", 8, "4"),
			new LevelMetaData_V4(5, LEVEL_TYPE_A, 3, 4, 0, "Location5", LEVEL_TYPE_A, "TEXT3005", "TEXT3105", 8, "5"),
			new LevelMetaData_V4(6, LEVEL_TYPE_A, 3, 5, 0, "Location6", LEVEL_TYPE_A, "TEXT3006", "TEXT3106", 9, "6"),
			new LevelMetaData_V4(7, LEVEL_TYPE_B, 4, 6, 0, "Location7", LEVEL_TYPE_B, "TEXT3007", "TEXT3107", 9, "7"),
			new LevelMetaData_V4(8, LEVEL_TYPE_A, 5, 7, 1, "Location8", LEVEL_TYPE_A, "TEXT3008", "TEXT3108", 9, "8"),
			new LevelMetaData_V4(9, LEVEL_TYPE_A, 5, 8, 1, "Location9", LEVEL_TYPE_A, "TEXT3009", "TEXT3109", 9, "9"),
			new LevelMetaData_V4(10, LEVEL_TYPE_B, 6, 9, 1, "Location10", LEVEL_TYPE_B, "TEXT3010", "TEXT3110", 9, "10"),
			new LevelMetaData_V4(11, LEVEL_TYPE_A, 7, 10, 1, "Location11", LEVEL_TYPE_A, "TEXT3011", "TEXT3111", 10, "11"),
			new LevelMetaData_V4(12, LEVEL_TYPE_A, 8, 11, 1, "Location12", LEVEL_TYPE_A, "TEXT3012", "TEXT3112", 10, "12"),
			new LevelMetaData_V4(13, LEVEL_TYPE_B, 9, 12, 1, "Location13", LEVEL_TYPE_B, "TEXT3013", "TEXT3113", 10, "13"),
			new LevelMetaData_V4(14, LEVEL_TYPE_A, 10, 13, 1, "Location14", LEVEL_TYPE_A, "TEXT3014", "TEXT3114", 10, "14"),
			new LevelMetaData_V4(15, LEVEL_TYPE_A, 11, 14, 2, "Location15", LEVEL_TYPE_A, "TEXT3015", "TEXT3115", 10, "15"),
			new LevelMetaData_V4(16, LEVEL_TYPE_B, 12, 15, 2, "Location16", LEVEL_TYPE_B, "TEXT3016", "TEXT3116", 11, "16"),
			new LevelMetaData_V4(17, LEVEL_TYPE_A, 13, 16, 2, "Location17", LEVEL_TYPE_A, "TEXT3017", "TEXT3117", 11, "17"),
			new LevelMetaData_V4(18, LEVEL_TYPE_A, 14, 17, 2, "Location18", LEVEL_TYPE_A, "TEXT3018", "TEXT3118", 11, "18"),
			new LevelMetaData_V4(19, LEVEL_TYPE_B, 15, 18, 2, "Location19", LEVEL_TYPE_B, "TEXT3019", "TEXT3119", 11, "19"),
			new LevelMetaData_V4(20, LEVEL_TYPE_A, 16, 19, 2, "Location20", LEVEL_TYPE_A, "TEXT3020", "TEXT3120", 11, "20-"),
			new LevelMetaData_V4(21, LEVEL_TYPE_INFINITE, 10, 20, 2, "Location21", LEVEL_TYPE_INFINITE, "TEXT3021", "TEXT3121", 6, "E")
		};
	}
	
	/// <summary>
	/// Same columns; a challenge's hard level here is its first step, and its parent is the normal
	/// level that opens it.
	/// </summary>
	private static LevelMetaData_V4[] NewChallengeLevelList()
	{
		return new LevelMetaData_V4[]
		{
			new LevelMetaData_V4(51, LEVEL_TYPE_CHALLENGE, 3, 5, 0, "Location51", LEVEL_TYPE_CHALLENGE, "TEXT3051", "TEXT3151", 9, "C1"),
			new LevelMetaData_V4(52, LEVEL_TYPE_CHALLENGE, 7, 10, 1, "Location52", LEVEL_TYPE_CHALLENGE, "TEXT3052", "TEXT3152", 10, "C2"),
			new LevelMetaData_V4(53, LEVEL_TYPE_CHALLENGE, 11, 15, 2, "Location53", LEVEL_TYPE_CHALLENGE, "TEXT3053", "TEXT3153", 11, "C3")
		};
	}
}
