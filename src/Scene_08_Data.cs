/*
 * Scene 8's static tuning set: sky color, resource path, platform numbers and thirteen landscape
 * pieces held in parallel arrays indexed 0–12. It is the only scene class shown that gives
 * PLATFROM_ITEM_NUM an explicit value. Its item interval and z bounds, 1400 and 200–600, are the
 * same as scenes 9 and 10.
 */
using UnityEngine;

[System.Serializable]
public class Scene_08_Data
{
	static public int PLATFORM_START_Z;
	static public int PLATFORM_OFFSET_Y;

	static public Color SKY_COLOR = new Color (0.063f, 0.553f, 0.914f);

	static public string SCENE_RESOURCE_PATH = "Scene/08/Scene8_Step_01";

	//Platform
	static public Vector2 PLATFORM_SIZE = new Vector2 (292, 882.7f);
	/// <summary>
	/// The largest view count here, paired with the narrowest platform width, 292.
	/// </summary>
	static public int PLATFORM_VIEW_NUM = 6; //左或右各3塊，center 0, left -1,-2,-3 , right 1,2,3
	static public int PLATFORM_CAMERA_BORDER = 75;

	/// <summary>
	/// Set explicitly to 1; the other scene classes leave it at 0.
	/// </summary>
	static public int PLATFROM_ITEM_NUM = 1;
	static public int PLATFORM_ITEM_RANDOM_INTERVAL = 1400;
	static public Vector2 PLATFORM_ITEM_Z_RANGE = new Vector2 (200, 600);

	//Landscape
	static public int LANDSCAPE_NUM = 13;
	static public string[] LANDSCAPE_PATH_LIST = new string[]{ "Front1", "Front2", "Front3", "Back1", "Back2", "Back3", "Back4", "Back5", "Back6", "Back7", "Back8", "Back9", "Back10" };
	/// <summary>
	/// For indices 0–8, each interval is three times the x spacing of that group's start positions.
	/// For example, 3 × 636 = 1908, 3 × 1596 = 4788 and 3 × 1056 = 3168.
	/// </summary>
	static public int[] LANDSCAPE_INTERVAL = new int[]{1908, 1908, 1908, 4788, 4788, 4788, 3168, 3168, 3168, 4046, 4046, 4046, 4046};
	static public Vector2[] LANDSCAPE_SIZE = new Vector2[]{ 
		new Vector2 (636, 136), new Vector2 (636, 136), new Vector2 (636, 136), // 0 1 2
		new Vector2 (1596, 640), new Vector2 (1596, 640), new Vector2 (1596, 640), // 3 4 5
		new Vector2 (844, 363), new Vector2 (844, 363), new Vector2 (844, 363), // 6 7 8
		new Vector2 (610, 228), new Vector2 (610, 228), new Vector2 (610, 228), new Vector2 (610, 228) // 9 10 11 12
	};
	/// <summary>
	/// Indices 0–2 lie at z 0 and y 50; every other piece sits at z 800.
	/// </summary>
	static public Vector3[] LANDSCAPE_INIT_POS = new Vector3[]{
		new Vector3 (200, 50, 0), new Vector3 (836, 50, 0), new Vector3 (1472, 50, 0),
		new Vector3 (720, 692, 800), new Vector3 (2316, 692, 800), new Vector3 (3912, 692, 800),
		new Vector3 (250, 590, 800), new Vector3 (1306, 590, 800), new Vector3 (2362, 590, 800),
		new Vector3 (50, 620, 800), new Vector3 (1066, 620, 800), new Vector3 (2082, 620, 800), new Vector3 (3098, 620, 800)
	};

	/// <summary>
	/// Indices 0–5 have no follow ratio, 6–8 use 0.2 on both axes, and 9–12 use 0.4.
	/// </summary>
	static public Vector2[] LANDSCAPE_CAMERA_FOLLOW_RATIO = new Vector2[]{ 
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), // 0 1 2
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), // 3 4 5
		new Vector2 (0.2f, 0.2f), new Vector2 (0.2f, 0.2f), new Vector2 (0.2f, 0.2f), // 6 7 8
		new Vector2 (0.4f, 0.4f), new Vector2 (0.4f, 0.4f), new Vector2 (0.4f, 0.4f), new Vector2 (0.4f, 0.4f) // 9 10 11 12
	};
}
