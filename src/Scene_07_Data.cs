/*
 * Scene 7's version of the same static tuning set: sky color, resource path, platform numbers and
 * thirteen landscape pieces. Its five parallel landscape arrays share indices 0–12. Field names
 * and array shapes match the other scene classes; only the values differ.
 */
using UnityEngine;

[System.Serializable]
public class Scene_07_Data
{
	static public int PLATFORM_START_Z;
	static public int PLATFORM_OFFSET_Y;

	static public Color SKY_COLOR = new Color (0.518f, 0.204f, 0.039f);

	static public string SCENE_RESOURCE_PATH = "Scene/07/Scene7_Step_01";

	//Platform
	static public Vector2 PLATFORM_SIZE = new Vector2 (864, 882.7f);
	/// <summary>
	/// Lower than the 4 used by scenes 6, 9 and 10; this scene's platform width of 864 is the
	/// widest among them.
	/// </summary>
	static public int PLATFORM_VIEW_NUM = 3; //左或右各1塊，center 0, left -1 , right 1
	static public int PLATFORM_CAMERA_BORDER = 75;

	static public int PLATFORM_ITEM_RANDOM_INTERVAL = 1000;
	static public Vector2 PLATFORM_ITEM_Z_RANGE = new Vector2 (120, 680);
	/// <summary>
	/// Declared without a value, so it is 0; scene 8 is the only class here that sets it, to 1.
	/// </summary>
	static public int PLATFROM_ITEM_NUM;

	//Landscape
	static public int LANDSCAPE_NUM = 13;
	static public string[] LANDSCAPE_PATH_LIST = new string[]{ "Front1", "Front2", "Front3", "Front4", "Front5", "Front6", "Back1", "Back2", "Back3", "Back4", "Back5", "Back6", "Back7" };
	/// <summary>
	/// Each value is the piece count in a row times that row's x spacing in LANDSCAPE_INIT_POS.
	/// This gives 3 × 1162 = 3486 for both rows 0–2 and 3–5, 4 × 507 = 2028 for 6–9, and 3 × 1248 =
	/// 3744 for 10–12.
	/// </summary>
	static public int[] LANDSCAPE_INTERVAL = new int[]{ 3486, 3486, 3486, 3486, 3486, 3486, 2028, 2028, 2028, 2028, 3744, 3744, 3744 };
	static public Vector2[] LANDSCAPE_SIZE = new Vector2[]{ 
		new Vector2 (1162, 102), // 0
		new Vector2 (1162, 102), // 1
		new Vector2 (1162, 102), // 2
		new Vector2 (1162, 278), // 3 
		new Vector2 (1162, 278), // 4
		new Vector2 (1162, 278), // 5
		new Vector2 (507, 484), // 6
		new Vector2 (507, 484), // 7
		new Vector2 (507, 484), // 8
		new Vector2 (507, 484), // 9
		new Vector2 (748, 246), // 10
		new Vector2 (748, 246), // 11
		new Vector2 (748, 246) // 12
	};
	/// <summary>
	/// Indices 0–2 and 3–5 reuse the same x values (500, 1662, 2824) but sit at different y and z,
	/// forming two front rows.
	/// </summary>
	static public Vector3[] LANDSCAPE_INIT_POS = new Vector3[]{
		new Vector3 (500, 227, 400),//0 
		new Vector3 (1662, 227, 400),//1
		new Vector3 (2824, 227, 400),//2
		new Vector3 (500, 56, 333),//3
		new Vector3 (1662, 56, 333),//4
		new Vector3 (2824, 56, 333),//5
		new Vector3 (150, 611, 800),//6
		new Vector3 (657, 611, 800),//7
		new Vector3 (1164, 611, 800),//8
		new Vector3 (1671, 611, 800),//9
		new Vector3 (170, 657, 800),//10
		new Vector3 (1418, 657, 800),//11
		new Vector3 (2666, 657, 800),//12
	};

	/// <summary>
	/// Only indices 10–12 have nonzero ratios; the other ten are (0, 0).
	/// </summary>
	static public Vector2[] LANDSCAPE_CAMERA_FOLLOW_RATIO = new Vector2[]{ 
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), // 0 1 2
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), // 3 4 5
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), // 6 7 8 9
		new Vector2 (0.4f, 0.4f), new Vector2 (0.4f, 0.4f), new Vector2 (0.4f, 0.4f) // 10 11 12
	};

}
