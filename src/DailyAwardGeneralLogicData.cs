/// <summary>
/// Defines a 15-step daily reward schedule as two parallel zero-based arrays, so step n reads index
/// n - 1. DAILY_AWARD_TYPE picks the reward kind and DAILY_AWARD_CONTENT the amount; e.g. index 4
/// grants 6 hard coins and index 14 grants 16. Steps 3, 8 and 13 give revives, steps 5, 10 and 15
/// give hard coins, and the rest give soft coins, so IDLE never appears. The class also holds
/// resource paths for the dialog, frame, scroller, effect and reward icons, plus result codes 1 and
/// 2.
/// </summary>
[System.Serializable]
public class DailyAwardGeneralLogicData
{
	public static int UNLOCK_LEVEL = 2;
	public static int IDLE = 0;
	public static int HARD_COIN_AWARD = 1;
	public static int SOFT_COIN_AWARD = 2;
	public static int REVIVE_AWARD = 3;
	
	public static int DAILY_AWARD_NUM = 15;
	
	public static int[] DAILY_AWARD_TYPE = {
		SOFT_COIN_AWARD, // 1 
		SOFT_COIN_AWARD, // 2
		REVIVE_AWARD, // 3
		SOFT_COIN_AWARD, // 4
		HARD_COIN_AWARD, // 5
		SOFT_COIN_AWARD, // 6
		SOFT_COIN_AWARD, // 7
		REVIVE_AWARD, // 8
		SOFT_COIN_AWARD, // 9
		HARD_COIN_AWARD, // 10
		SOFT_COIN_AWARD, // 11
		SOFT_COIN_AWARD, // 12
		REVIVE_AWARD, // 13
		SOFT_COIN_AWARD, // 14
		HARD_COIN_AWARD // 15
	};

	public static int[] DAILY_AWARD_CONTENT = {
		200, // 1
		400, // 2
		1, // 3
		600, // 4
		6, // 5
		800, // 6
		900, // 7
		2, // 8
		1000, // 9
		10, // 10
		1200, // 11
		1300, // 12
		3, // 13
		1600, // 14
		16 // 15
	};
	
	public static int LARGE_HARD_COIN_AWARD = 8;
	public static int LARGE_SOFT_COIN_AWARD = 500;
	
	public static string DAILY_AWARD_DIALOG_PATH = "Menus/MapV2/DailyAward/DailyAwardDialog";
	public static string DAILY_AWARD_FRAME_PATH = "Menus/MapV2/DailyAward/DailyAwardFrame";
	public static string DAILY_AWARD_SCROLLER_PATH = "Menus/MapV2/DailyAward/DailyAwardScroller";
	public static string TODAY_EFFECT_PATH =  "Menus/MapV2/DailyAward/TodayEffect";
	
	public static string HARD_ICON_PATH = "Menus/MapV2/DailyAward/Icon/HardIcon";	
	public static string LARGE_HARD_ICON_PATH = "Menus/MapV2/DailyAward/Icon/LargeHardIcon";	
	public static string SOFT_ICON_PATH = "Menus/MapV2/DailyAward/Icon/SoftIcon";	
	public static string LARGE_SOFT_ICON_PATH = "Menus/MapV2/DailyAward/Icon/LargeSoftIcon";	
	public static string REVIVE_ICON_PATH = "Menus/MapV2/DailyAward/Icon/ReviveIcon";	
	public static int SUCCESSED = 1;
	public static int FAILED = 2;
}
