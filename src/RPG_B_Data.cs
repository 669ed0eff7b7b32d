/*
 * Static tuning values with no methods: four-entry arrays (TOTAL_GRADE_NUM 3, plus one) for
 * attack, minimum attack, ammo, cooldown, display stats and upgrade prices, then single values for
 * price, unlocking, camera shake, speed, radius and retreat range.
 */
using UnityEngine;

[System.Serializable]
public class RPG_B_Data {
	
	[System.NonSerialized] public static int TOTAL_GRADE_NUM = 3;
	[System.NonSerialized] public static int[] ATTACK = new int[]{200, 233, 266, 300};
	/// <summary>
	/// Each entry is below the ATTACK entry at the same index, and both arrays have four entries.
	/// </summary>
	[System.NonSerialized] public static int[] ATTACK_MIN = new int[]{100, 126, 133, 150};
	[System.NonSerialized] public static int[] MAX_AMMO = new int[]{10, 12, 14, 16};
	[System.NonSerialized] public static float[] CD = new float[]{0.83f, 0.83f, 0.83f, 0.83f};
	[System.NonSerialized] public static float CRITICAL_RATE = 0.0f;
	[System.NonSerialized] public static float MAX_MISS_RATE = 0.0f;
	[System.NonSerialized] public static int SHOOT_RAND_ANGLE = 0;
	[System.NonSerialized] public static int PRICE_SOFT = 0;
	/// <summary>
	/// The soft price is zero and the hard price is 20.
	/// </summary>
	[System.NonSerialized] public static int PRICE_HARD = 20;
	[System.NonSerialized] public static int UNLOCK_LEVEL = 12;
	[System.NonSerialized] public static string DISPLAY_TITLE = "TEXT51";
	[System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	/// <summary>
	/// This shares the ATTACK array (200 to 300), so it must stay declared after ATTACK.
	/// </summary>
	[System.NonSerialized] public static int[] DISPLAY_DAMAGE = ATTACK;
	[System.NonSerialized] public static float[] DISPLAY_FIRE_RATE = new float[]{0.06f, 0.06f, 0.06f, 0.06f};
	[System.NonSerialized] public static int[] DISPLAY_POWER = new int[]{0, 0, 0, 0};
	[System.NonSerialized] public static int[] DISPLAY_AMMO = MAX_AMMO;
	[System.NonSerialized] public static int[] UPGRADE_PRICE_SOFT = new int[]{0, 0, 0, 0};
	/// <summary>
	/// The upgrade prices are hard only (4, 7, 12 at indices 1 to 3), and the soft array is all
	/// zero.
	/// </summary>
	[System.NonSerialized] public static int[] UPGRADE_PRICE_HARD = new int[]{0, 4, 7, 12};
	[System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.3f;
	/// <summary>
	/// This is computed once at class initialization, as four times the camera ratio.
	/// </summary>
	[System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*4.0f;
	
	[System.NonSerialized] public static float SPEED_X = 1800f;
	[System.NonSerialized] public static float ATTACK_RADIUS = 260;
	[System.NonSerialized] public static float RETREAT_MAX = 100;
	[System.NonSerialized] public static float RETREAT_MIN = 50;
	[System.NonSerialized] public static float SHOOT_FREEZE_TIME = 0.8f;
}
