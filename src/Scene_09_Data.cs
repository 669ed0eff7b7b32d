/*
 * Scene 9's static tuning set is the largest here, with thirty-two landscape pieces in parallel
 * arrays indexed 0–31. Path names are not in numeric order (Back17 sits at index 12, Back25 at
 * 18), so it is the index, not the asset name, that ties a path to its interval, size, position
 * and ratio. The platform, sky and item fields follow the same layout as the other scene classes.
 */
using UnityEngine;

[System.Serializable]
public class Scene_09_Data
{
	static public int PLATFORM_START_Z;
	static public int PLATFORM_OFFSET_Y;

	static public Color SKY_COLOR = new Color (0.035f, 0.051f, 0.145f);

	static public string SCENE_RESOURCE_PATH = "Scene/09/Scene9_Step_01";

	//Platform
	static public Vector2 PLATFORM_SIZE = new Vector2 (496, 882.7f);
	static public int PLATFORM_VIEW_NUM = 4; //左右各2塊，center 0, left -1, -2 , right 1 , 2
	static public int PLATFORM_CAMERA_BORDER = 75;

	/// <summary>
	/// Declared without a value, so it is 0.
	/// </summary>
	static public int PLATFROM_ITEM_NUM;
	static public int PLATFORM_ITEM_RANDOM_INTERVAL = 1400;
	static public Vector2 PLATFORM_ITEM_Z_RANGE = new Vector2 (200, 600);

	//Landscape
	static public int LANDSCAPE_NUM = 32;
	static public string[] LANDSCAPE_PATH_LIST = new string[]{ "Front1", "Front2", "Front3", "Front4", "Front5", "Front6", "Front7",
		"Back10", "Back11", "Back12", "Back13", "Back14", "Back17", "Back15", "Back16", "Back1", "Back2", "Back25", "Back3", "Back4", "Back5", "Back6",	"Back7", "Back8", "Back9", "Back18", "Back19", "Back20", "Back21", "Back22", "Back23", "Back24" };
	/// <summary>
	/// Intervals equal group count times x spacing: 7 × 173 = 1211, 6 × 294 = 1764, 2 × 3400 = 6800
	/// and 3 × 6294 = 18882. Indices 26–31 form two interleaved sets of three, giving 3 × 9600 =
	/// 28800. Indices 18–25 share 999999999, far above every other value.
	/// </summary>
	static public int[] LANDSCAPE_INTERVAL = new int[]{ 1211, 1211, 1211, 1211, 1211, 1211, 1211,
		1764, 1764, 1764, 1764, 1764, 1764, 6800, 6800, 18882, 18882, 18882,
		999999999,999999999,999999999,999999999,999999999,999999999,999999999,999999999,
		28800,28800,28800,28800,28800,28800};
	/// <summary>
	/// Indices 0–6 are written as half of 346 by 210, which gives 173 by 105; 173 is also their x
	/// spacing in LANDSCAPE_INIT_POS.
	/// </summary>
	static public Vector2[] LANDSCAPE_SIZE = new Vector2[]{
		new Vector2 (346f / 2, 210f / 2), new Vector2 (346f / 2, 210f / 2), new Vector2 (346f / 2, 210f / 2), new Vector2 (346f / 2, 210f / 2), new Vector2 (346f / 2, 210f / 2), new Vector2 (346f / 2, 210f / 2), new Vector2 (346f / 2, 210f / 2), // 0 1 2 3 4 5 6
		new Vector2 (294, 104), new Vector2 (294, 104), new Vector2 (294, 104), new Vector2 (294, 104), new Vector2 (294, 104), new Vector2 (294, 104), // 7 8 9 10 11 12
		new Vector2 (965, 184), new Vector2 (965, 184), // 13 14
		new Vector2 (1887, 443), new Vector2 (1887, 443), new Vector2 (1887, 443), // 15 16 17
		new Vector2 (604, 286), // 18
		new Vector2 (382.5f, 460.5f),new Vector2 (382.5f, 460.5f),new Vector2 (382.5f, 460.5f),new Vector2 (382.5f, 460.5f),new Vector2 (382.5f, 460.5f),new Vector2 (382.5f, 460.5f),new Vector2 (382.5f, 460.5f),  // 19 20 21 22 23 24 25
		new Vector2 (568, 142), new Vector2 (568, 142), new Vector2 (568, 142), new Vector2 (488, 143), new Vector2 (488, 143), new Vector2 (488, 143)};//26 27 28 29 30 31

	/// <summary>
	/// Indices 19–25 start 33500 apart, from -85000 to 116000. Indices 26–28 (-10000, -400, 9200)
	/// and 29–31 (-5200, 4400, 14000) each step by 9600.
	/// </summary>
	static public Vector3[] LANDSCAPE_INIT_POS = new Vector3[]{
		new Vector3 (0, 50, 0), new Vector3 (173, 50, 0), new Vector3 (346, 50, 0), new Vector3 (519, 50, 0), new Vector3 (692, 50, 0), new Vector3 (865, 50, 0), new Vector3 (1038, 50, 0),
		new Vector3 (100, 418, 800), new Vector3 (394, 418, 800), new Vector3 (688, 418, 800), new Vector3 (982, 418, 800), new Vector3 (1276, 418, 800), new Vector3 (1570, 418, 800),
		new Vector3 (200, 570, 1800), new Vector3 (3600, 570, 1800),
		new Vector3 (300, 620, 1800), new Vector3 (6594, 620, 1800), new Vector3 (12888, 620, 1800),
		new Vector3 (16500, 800, 1800),
		new Vector3 (-85000, 700, 1800), new Vector3 (-51500, 700, 1800), new Vector3 (-18000, 700, 1800), new Vector3 (15500, 700, 1800),
		new Vector3 (49000, 700, 1800), new Vector3 (82500, 700, 1800), new Vector3 (116000, 700, 1800),
		new Vector3 (-10000, 700, 1800), new Vector3 (-400, 700, 1800), new Vector3 (9200, 700, 1800), new Vector3 (-5200, 700, 1800), new Vector3 (4400, 700, 1800), new Vector3 (14000, 700, 1800)
	};

	/// <summary>
	/// X ratios reach 0.99 for indices 19–25. Indices 13–14 carry a y of -0.15, the only negative
	/// ratio in these scene tables.
	/// </summary>
	static public Vector2[] LANDSCAPE_CAMERA_FOLLOW_RATIO = new Vector2[]{ 
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), // 0 1 2 3 4 5 6
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), // 7 8 9 10 11 12
		new Vector2 (0.6f, -0.15f), new Vector2 (0.6f, -0.15f), // 13 14
		new Vector2 (0.7f, 0), new Vector2 (0.7f, 0), new Vector2 (0.7f, 0), //15 16 17
		new Vector2 (0.98f, 0.5f), new Vector2 (0.99f, 0.5f), new Vector2 (0.99f, 0.5f), new Vector2 (0.99f, 0.5f), new Vector2 (0.99f, 0.5f), new Vector2 (0.99f, 0.5f), new Vector2 (0.99f, 0.5f), new Vector2 (0.99f, 0.5f), //18 19 20 21 22 23 24 25
		new Vector2 (0.9f, 0.5f), new Vector2 (0.9f, 0.5f), new Vector2 (0.9f, 0.5f), new Vector2 (0.9f, 0.5f), new Vector2 (0.9f, 0.5f), new Vector2 (0.9f, 0.5f) //26 27 28 29 30 31
	};
}
