/*
 * Holds the scene suite count and the suite id constants.
 */
using UnityEngine;

[System.Serializable]
public class SceneData{
	/// <summary>
	/// There are six id constants below, numbered 6 through 11, which matches this count of 6.
	/// </summary>
	[System.NonSerialized] public static int SCENE_SUITE_NUM =6;
	[System.NonSerialized] public static int SCENE_SUITE_6 = 6;//相当于测试环节
	[System.NonSerialized] public static int SCENE_SUITE_7 = 7;//相当于测试环节
	[System.NonSerialized] public static int SCENE_SUITE_8 = 8;
	[System.NonSerialized] public static int SCENE_SUITE_9 = 9;
	[System.NonSerialized] public static int SCENE_SUITE_10 = 10;
	[System.NonSerialized] public static int SCENE_SUITE_11 = 11;
}
