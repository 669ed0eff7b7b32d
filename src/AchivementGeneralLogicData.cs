/*
 * Holds the fixed catalogue of 48 achievements: integer IDs 1 to 48, their order in the store, and
 * one icon resource path per ID. LoadFromFile must run before NAME_LIST, FLAG_LIST, POINT_LIST,
 * DESC_LIST or TOTAL_POINTS are read. It parses a delimited text asset row by row and stores each
 * row's localized name and description, flag and point value at the matching ID index. Every
 * per-ID array leaves index 0 unused, so an achievement ID can index it directly.
 */
using UnityEngine;

[System.Serializable]
public class AchivementGeneralLogicData
{
	/// <summary>
	/// Resources-relative path without an extension, as Resources.Load expects; LoadFromFile reads
	/// the achievement table from here.
	/// </summary>
	public static string DATA_FILE_RESOURCES_PATH = "Data/AchievementData";
	
	/// <summary>
	/// Highest achievement ID and the number of data rows LoadFromFile reads; the ID constants
	/// below run without gaps from 1 to this value.
	/// </summary>
	public static int ACHIEVE_NUM = 48;
	public static int CHAR_LEVEL_A = 1;
	public static int CHAR_LEVEL_B = 2;
	public static int CHAR_LEVEL_C = 3;
	public static int CHALLENGE_GROUP_A = 4;
	public static int CHALLENGE_GROUP_B = 5;
	public static int CHALLENGE_GROUP_C = 6;
	public static int WEAPON_DAMAGE_A = 7;
	public static int WEAPON_DAMAGE_B = 8;
	public static int WEAPON_DAMAGE_C = 9;
	public static int SKILL_COUNT_STAR_A = 10;
	public static int SKILL_COUNT_STAR_B = 11;
	public static int SKILL_COUNT_STAR_C = 12;
	public static int LEVEL_25_FINISH_COUNT_A = 13;
	public static int LEVEL_25_FINISH_COUNT_B = 14;
	public static int LEVEL_25_FINISH_COUNT_C = 15;
	public static int LEVEL_15_TO_24_FINISH_COUNT_A = 16;
	public static int LEVEL_15_TO_24_FINISH_COUNT_B = 17;
	public static int LEVEL_15_TO_24_FINISH_COUNT_C = 18;
	public static int MULTIPLAYER_FINISH_COUNT_A = 19;
	public static int MULTIPLAYER_FINISH_COUNT_B = 20;
	public static int MULTIPLAYER_FINISH_COUNT_C = 21;
	public static int MULTIPLAYER_FINISH_COUNT_D = 22;
	public static int SOFT_COIN_GET_A = 23;
	public static int SOFT_COIN_GET_B = 24;
	public static int SOFT_COIN_GET_C = 25;
	public static int HARD_COIN_USED_A = 26;
	public static int HARD_COIN_USED_B = 27;
	public static int HARD_COIN_USED_C = 28;
	public static int MAX_COMBO_A = 29;
	public static int MAX_COMBO_B = 30;
	public static int MAX_COMBO_C = 31;
	public static int BOUGHT_COSTUME_A = 32;
	public static int BOUGHT_COSTUME_B = 33;
	public static int BOUGHT_COSTUME_C = 34;
	public static int MELEE_KILL_A = 35;
	public static int PISTOL_KILL_A = 36;
	public static int ROCKET_KILL_A = 37;
	public static int RIFLE_KILL_A = 38;
	public static int SHOTGUN_KILL_A = 39;
	public static int MINE_KILL_A = 40;
	public static int KILL_FROZEN_A = 41;
	public static int REVIVE_COUNT_A = 42;
	public static int REVIVE_COUNT_B = 43;
	public static int ACHIEVEMENT_A = 44;
	public static int ACHIEVEMENT_B = 45;
	public static int SNIPER_KILL_A = 46;
	public static int REVIVE_COUNT_C = 47;
	public static int ACHIEVEMENT_C = 48;
	
	/// <summary>
	/// Store display order holding 47 IDs: every achievement ID except MULTIPLAYER_FINISH_COUNT_B
	/// appears exactly once, and ACHIEVEMENT_C comes before ACHIEVEMENT_B.
	/// </summary>
	public static int[] ACHIEVEMENT_SEQUENCE_IN_STORE = {
		CHAR_LEVEL_A,
		CHAR_LEVEL_B,
		CHAR_LEVEL_C,
		WEAPON_DAMAGE_A,
		WEAPON_DAMAGE_B,
		WEAPON_DAMAGE_C,
		SKILL_COUNT_STAR_A,
		SKILL_COUNT_STAR_B,
		SKILL_COUNT_STAR_C,
		MAX_COMBO_A,
		MAX_COMBO_B,
		MAX_COMBO_C,
		PISTOL_KILL_A,
		SHOTGUN_KILL_A,
		RIFLE_KILL_A,
		SNIPER_KILL_A,
		MELEE_KILL_A,
		ROCKET_KILL_A,
		MINE_KILL_A,
		KILL_FROZEN_A,
		REVIVE_COUNT_A,
		REVIVE_COUNT_B,
		REVIVE_COUNT_C,
		CHALLENGE_GROUP_A,
		CHALLENGE_GROUP_B,
		CHALLENGE_GROUP_C,
		LEVEL_15_TO_24_FINISH_COUNT_A,
		LEVEL_15_TO_24_FINISH_COUNT_B,
		LEVEL_15_TO_24_FINISH_COUNT_C,
		LEVEL_25_FINISH_COUNT_A,
		LEVEL_25_FINISH_COUNT_B,
		LEVEL_25_FINISH_COUNT_C,
		MULTIPLAYER_FINISH_COUNT_A,
		MULTIPLAYER_FINISH_COUNT_C,
		MULTIPLAYER_FINISH_COUNT_D,
		SOFT_COIN_GET_A,
		SOFT_COIN_GET_B,
		SOFT_COIN_GET_C,
		HARD_COIN_USED_A,
		HARD_COIN_USED_B,
		HARD_COIN_USED_C,
		BOUGHT_COSTUME_A,
		BOUGHT_COSTUME_B,
		BOUGHT_COSTUME_C,
		ACHIEVEMENT_A,
		ACHIEVEMENT_C,
		ACHIEVEMENT_B};
	
	/// <summary>
	/// Indexed directly by achievement ID, so it has 49 entries with an empty slot at 0; some IDs
	/// share a path, for example IDs 20 and 21, and IDs 35 through 41 plus 46.
	/// </summary>
	public static string[] ACHIEVE_ICON_RESOURCES_PATH =
	{
		string.Empty,
		"Menus/Icons/Achivement/P001",
		"Menus/Icons/Achivement/P002",
		"Menus/Icons/Achivement/P003",
		"Menus/Icons/Achivement/P004",
		"Menus/Icons/Achivement/P005",
		"Menus/Icons/Achivement/P006",
		"Menus/Icons/Achivement/P007",
		"Menus/Icons/Achivement/P008",
		"Menus/Icons/Achivement/P009",
		"Menus/Icons/Achivement/P010",
		"Menus/Icons/Achivement/P011",
		"Menus/Icons/Achivement/P012",
		"Menus/Icons/Achivement/P013",
		"Menus/Icons/Achivement/P014",
		"Menus/Icons/Achivement/P015",
		"Menus/Icons/Achivement/P016",
		"Menus/Icons/Achivement/P017",
		"Menus/Icons/Achivement/P018",
		"Menus/Icons/Achivement/P019",
		"Menus/Icons/Achivement/P020",
		"Menus/Icons/Achivement/P020",
		"Menus/Icons/Achivement/P021",
		"Menus/Icons/Achivement/P022",
		"Menus/Icons/Achivement/P023",
		"Menus/Icons/Achivement/P024",
		"Menus/Icons/Achivement/P025",
		"Menus/Icons/Achivement/P026",
		"Menus/Icons/Achivement/P027",
		"Menus/Icons/Achivement/P028",
		"Menus/Icons/Achivement/P029",
		"Menus/Icons/Achivement/P030",
		"Menus/Icons/Achivement/P031",
		"Menus/Icons/Achivement/P032",
		"Menus/Icons/Achivement/P033",
		"Menus/Icons/Achivement/P034",
		"Menus/Icons/Achivement/P034",
		"Menus/Icons/Achivement/P034",
		"Menus/Icons/Achivement/P034",
		"Menus/Icons/Achivement/P034",
		"Menus/Icons/Achivement/P034",
		"Menus/Icons/Achivement/P034",
		"Menus/Icons/Achivement/P035",
		"Menus/Icons/Achivement/P036",
		"Menus/Icons/Achivement/P038",
		"Menus/Icons/Achivement/P040",
		"Menus/Icons/Achivement/P034",
		"Menus/Icons/Achivement/P037",
		"Menus/Icons/Achivement/P039"};
	
	/// <summary>
	/// Null until LoadFromFile runs; after that, this list and the three below are sized
	/// ACHIEVE_NUM + 1, and slot 0 keeps its default value.
	/// </summary>
	public static string[] NAME_LIST = null;
	
	public static int[] FLAG_LIST = null;
	
	public static int[] POINT_LIST = null;
	
	public static string[] DESC_LIST = null;
	
	/// <summary>
	/// Sum of POINT_LIST over IDs 1 to ACHIEVE_NUM, recomputed on each LoadFromFile call.
	/// </summary>
	public static int TOTAL_POINTS = 0;
	
	public static void LoadFromFile()
	{
		// The 'as' cast gives null if the asset is missing or is not a text asset, and the next
		// line then throws NullReferenceException.
		TextAsset textAsset = Resources.Load(DATA_FILE_RESOURCES_PATH) as TextAsset;
		
		string[] lineList = textAsset.text.Split(GlobalVars.CSV_LINE_TOKEN[0]); 
		
		// Resetting the total and allocating fresh arrays means a repeat call does not double the
		// points; if a parse below throws, the arrays stay partly filled.
		TOTAL_POINTS = 0;
		NAME_LIST = new string[ACHIEVE_NUM + 1];
        FLAG_LIST = new int[ACHIEVE_NUM + 1];

        POINT_LIST = new int[ACHIEVE_NUM + 1];
        
        DESC_LIST = new string[ACHIEVE_NUM + 1];
        
        for (int i = 1; i <= ACHIEVE_NUM; i ++) {
			
			// Column 0 is ignored; columns 1 to 4 supply the name key, flag, points and
			// description key.
			string[] wordList = lineList[i].Split(GlobalVars.CSV_WORD_TAB_TOKEN[0]);
            // Drops the first four characters of the cell and parses the rest as a localization
            // ID, e.g. four leading characters followed by 101 give ID 101; a cell shorter than
            // that, or with non-digits after the prefix, throws.
            NAME_LIST[i] = LocalizationGeneralLogicData.GetTextByID(int.Parse(wordList[1].Substring(4)));
			// int.Parse throws FormatException on a blank or non-numeric cell, as it also does for
			// the points column.
			FLAG_LIST[i] = int.Parse(wordList[2]);
			
			POINT_LIST[i] = int.Parse(wordList[3]);

            DESC_LIST[i] = LocalizationGeneralLogicData.GetTextByID(int.Parse(wordList[4].Substring(4)));

			// Running sum: with points 10, 20 and 30 in rows 1 to 3, TOTAL_POINTS is 60 once i
			// reaches 3.
			TOTAL_POINTS += POINT_LIST[i];
		}
	}
}
