/*
 * Holds scene 6's tuning values as public static fields: platform sizing and item numbers, a sky
 * color, a resource path, and eighteen landscape pieces described by parallel arrays. Each
 * landscape array has one entry per index 0–17. The path, interval, size, start position and
 * follow ratio at the same index describe one piece, and LANDSCAPE_NUM matches that length.
 */
using UnityEngine;

[System.Serializable]
public class Scene_06_Data
{
	/// <summary>
	/// Neither this field nor the next has an initializer, so both start at the C# default 0; being
	/// public static, they can be assigned at run time.
	/// </summary>
	static public int PLATFORM_START_Z;
	static public int PLATFORM_OFFSET_Y;

	/// <summary>
	/// A three-argument Unity Color, so alpha is 1.
	/// </summary>
	static public Color SKY_COLOR = new Color (0.454f, 0.22f, 0.372f);

	static public string SCENE_RESOURCE_PATH = "Scene/06/Scene6_Step_01";

	//Platform
	static public Vector2 PLATFORM_SIZE = new Vector2 (463, 882.7f);
	static public int PLATFORM_VIEW_NUM = 4; //左右各2塊，center 0, left -1, -2 , right 1 , 2
	static public int PLATFORM_CAMERA_BORDER = 75;

	static public int PLATFORM_ITEM_RANDOM_INTERVAL = 1000;
	static public Vector2 PLATFORM_ITEM_Z_RANGE = new Vector2 (120, 680);
	/// <summary>
	/// Declared without a value, so it is 0.
	/// </summary>
	static public int PLATFROM_ITEM_NUM;

	//Landscape
	static public int LANDSCAPE_NUM = 18;
	static public string[] LANDSCAPE_PATH_LIST = new string[]{ "Front1", "Front2", "Back16", "Back15", "Back14", "Back13", "Back12", "Back11", "Back10", "Back9", "Back8", "Back7", "Back6", "Back5", "Back4", "Back3", "Back2", "Back1" };
	/// <summary>
	/// For indices 0–5 and 12–17, each interval is the group's piece count times the x spacing in
	/// LANDSCAPE_INIT_POS. For example, 2 × 811 = 1622 for indices 0–1, 4 × 528 = 2112 for 2–5, and
	/// 4 × 740 = 2960 for 12–15.
	/// </summary>
	static public int[] LANDSCAPE_INTERVAL = new int[]{ 1622, 1622, 2112, 2112, 2112, 2112, 4000, 4000, 4000, 4000, 4000, 4000, 2960, 2960, 2960, 2960, 5520, 5520 };
	static public Vector2[] LANDSCAPE_SIZE = new Vector2[]{
		new Vector2 (812, 129), new Vector2 (812, 129),
		new Vector2 (530, 252), new Vector2 (530, 252),
		new Vector2 (530, 252), new Vector2 (530, 252),
		new Vector2 (934, 300), new Vector2 (856, 298),
		new Vector2 (526, 281), new Vector2 (749, 285), new Vector2 (749, 285), new Vector2 (749, 285),
		new Vector2 (465, 191), new Vector2 (465, 191), new Vector2 (465, 191),	new Vector2 (465, 191),
		new Vector2 (1107, 245), new Vector2 (1107, 245)
	};
	static public Vector3[] LANDSCAPE_INIT_POS = new Vector3[]{
		new Vector3 (550, 60, 0), new Vector3 (1361, 60, 0),
		new Vector3 (150, 495, 780), new Vector3 (678, 495, 780), new Vector3 (1206, 495, 780), new Vector3 (1734, 495, 780),
		new Vector3 (200, 560, 800), new Vector3 (1600, 558, 800), new Vector3 (2800, 541, 800),
		new Vector3 (850, 560, 800), new Vector3 (2250, 560, 800), new Vector3 (3400, 560, 800),
		new Vector3 (-100, 635, 800), new Vector3 (670, 635, 800), new Vector3 (1410, 635, 800), new Vector3 (2150, 635, 800), 
		new Vector3 (-200, 600, 800), new Vector3 (2560, 600, 800)
	};

	/// <summary>
	/// One x/y pair per landscape index, rising from (0, 0) for indices 0–5 to (0.6, 0.4) for
	/// 16–17.
	/// </summary>
	static public Vector2[] LANDSCAPE_CAMERA_FOLLOW_RATIO = new Vector2[]{ 
		new Vector2 (0, 0), new Vector2 (0, 0), // 0 1
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), // 2 3 4 5
		new Vector2 (0.1f, 0.1f), new Vector2 (0.1f, 0.1f), new Vector2 (0.1f, 0.1f), // 6 7 8
		new Vector2 (0.15f, 0.1f), new Vector2 (0.15f, 0.1f), new Vector2 (0.15f, 0.1f), // 9 10 11
		new Vector2 (0.4f, 0.3f), new Vector2 (0.4f, 0.3f), new Vector2 (0.4f, 0.3f), new Vector2 (0.4f, 0.3f), // 12 13 14 15
		new Vector2 (0.6f, 0.4f), new Vector2 (0.6f, 0.4f) // 16 17
	};
}
