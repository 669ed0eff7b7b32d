/*
 * Scene 10's static tuning set: sky color, resource path, platform numbers and ten landscape
 * pieces in parallel arrays indexed 0–9. Unlike the other scenes, every follow ratio here is zero.
 * Its back layers extend to z 2000.
 */
using UnityEngine;

[System.Serializable]
public class Scene_10_Data
{
	static public int PLATFORM_START_Z;
	static public int PLATFORM_OFFSET_Y;

	static public Color SKY_COLOR = new Color (0.525f, 0.306f, 0.643f);

	static public string SCENE_RESOURCE_PATH = "Scene/10/Scene10_Step_01";

	//Platform
	static public Vector2 PLATFORM_SIZE = new Vector2 (542, 882.7f);
	/// <summary>
	/// Same value as scenes 6 and 9.
	/// </summary>
	static public int PLATFORM_VIEW_NUM = 4;
	static public int PLATFORM_CAMERA_BORDER = 75;

	static public int PLATFORM_ITEM_RANDOM_INTERVAL = 1400;
	static public Vector2 PLATFORM_ITEM_Z_RANGE = new Vector2 (200, 600);
	/// <summary>
	/// Declared without a value, so it is 0.
	/// </summary>
	static public int PLATFROM_ITEM_NUM;

	//Landscape
	static public int LANDSCAPE_NUM = 10;
	/// <summary>
	/// Names are out of numeric order: Back6 sits at index 2 and Back3–Back5 at 7–9.
	/// </summary>
	static public string[] LANDSCAPE_PATH_LIST = new string[]{ "Back1", "Back2", "Back6", "Front1", "Front2", "Front3", "Front4", "Back3", "Back4", "Back5" };
	/// <summary>
	/// Each interval is group count times x spacing: 3 × 1228 = 3684, 4 × 405 = 1620 and 3 × 1020 =
	/// 3060. The widths 1228.8 and 405.55 are fractional while the spacing is whole.
	/// </summary>
	static public int[] LANDSCAPE_INTERVAL = new int[]{ 3684,3684,3684,1620,1620,1620,1620 ,3060 ,3060 ,3060};
	static public Vector2[] LANDSCAPE_SIZE = new Vector2[]{ 
		new Vector2 (1228.8f, 374.4f), new Vector2 (1228.8f, 374.4f), new Vector2 (1228.8f, 374.4f),//0 1 2
		new Vector2 (405.55f, 156.65f), new Vector2 (405.55f, 156.65f), new Vector2 (405.55f, 156.65f), new Vector2 (405.55f, 156.65f),//3 4 5 6
		new Vector2 (1020, 354), new Vector2 (1020, 354), new Vector2 (1020, 354)//7 8 9
	};

	/// <summary>
	/// Front pieces 3–6 sit at z 0, while the back groups sit at z 800 and 2000.
	/// </summary>
	static public Vector3[] LANDSCAPE_INIT_POS = new Vector3[]{
		new Vector3 (530, 543, 800), new Vector3 (1758, 543, 800), new Vector3 (2986, 543, 800),//0 1 2
		new Vector3 (400, 50, 0), new Vector3 (805, 50, 0), new Vector3 (1210, 50, 0), new Vector3 (1615, 50, 0),//3 4 5 6
		new Vector3 (100, 840, 2000), new Vector3 (1120, 840, 2000), new Vector3 (2140, 840, 2000)//7 8 9 
	};

	static public Vector2[] LANDSCAPE_CAMERA_FOLLOW_RATIO = new Vector2[]{ 
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0),//0 1 2
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0),//3 4 5 6
		new Vector2 (0, 0), new Vector2 (0, 0), new Vector2 (0, 0)//7 8 9
	};
}
