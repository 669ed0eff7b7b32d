/*
 * Static tuning values with no methods: six-entry arrays (TOTAL_GRADE_NUM 5, plus one) for attack,
 * minimum attack, ammo, cooldown, display stats and upgrade prices, then single values for price,
 * unlocking, camera shake, speed, radius and retreat range.
 */
using UnityEngine;

[System.Serializable]
public class RPG_A_Data {
	
	[System.NonSerialized] public static int TOTAL_GRADE_NUM = 5;
	[System.NonSerialized] public static int[] ATTACK = new int[]{500, 570, 640, 710, 780, 850};
	/// <summary>
	/// Each entry is exactly half of the ATTACK entry at the same index; for example, index 5 pairs
	/// 850 with 425. Keep the two arrays the same length.
	/// </summary>
	[System.NonSerialized] public static int[] ATTACK_MIN = new int[]{250, 285, 320, 355, 390, 425};
	[System.NonSerialized] public static int[] MAX_AMMO = new int[]{10, 12, 14, 16, 18, 20};
	[System.NonSerialized] public static float[] CD = new float[]{0.83f, 0.83f, 0.83f, 0.83f, 0.83f, 0.83f};
	/// <summary>
	/// The critical rate, miss rate and random angle are all zero.
	/// </summary>
	[System.NonSerialized] public static float CRITICAL_RATE = 0.0f;
	[System.NonSerialized] public static float MAX_MISS_RATE = 0.0f;
	[System.NonSerialized] public static int SHOOT_RAND_ANGLE = 0;
	[System.NonSerialized] public static int PRICE_SOFT = 0;
	[System.NonSerialized] public static int PRICE_HARD = 90;
	[System.NonSerialized] public static int UNLOCK_LEVEL = 1;
	[System.NonSerialized] public static string DISPLAY_TITLE = "TEXT50";
	[System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	[System.NonSerialized] public static int[] DISPLAY_DAMAGE = ATTACK;
	[System.NonSerialized] public static float[] DISPLAY_FIRE_RATE = new float[]{0.06f, 0.06f, 0.06f, 0.06f, 0.06f, 0.06f};
	[System.NonSerialized] public static int[] DISPLAY_POWER = new int[]{0, 0, 0, 0, 0, 0};
	[System.NonSerialized] public static int[] DISPLAY_AMMO = MAX_AMMO;
	[System.NonSerialized] public static int[] UPGRADE_PRICE_SOFT = new int[]{0, 0, 0, 0, 0, 0};
	/// <summary>
	/// The upgrade prices are hard only (12 to 40), and the soft array is all zero.
	/// </summary>
	[System.NonSerialized] public static int[] UPGRADE_PRICE_HARD = new int[]{0, 12, 18, 24, 30, 40};
	[System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.3f;
	/// <summary>
	/// This is computed once at class initialization, as five times the camera ratio.
	/// </summary>
	[System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*5.0f;
	
	[System.NonSerialized] public static float SPEED_X = 1800f;
	[System.NonSerialized] public static float ATTACK_RADIUS = 260;
	/// <summary>
	/// RETREAT_MIN (50) is below RETREAT_MAX (100), giving a range of 50 to 100.
	/// </summary>
	[System.NonSerialized] public static float RETREAT_MAX = 100;
	[System.NonSerialized] public static float RETREAT_MIN = 50;
	[System.NonSerialized] public static float SHOOT_FREEZE_TIME = 0.8f;
}
