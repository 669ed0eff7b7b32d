/*
 * Static tuning values with no methods: six-entry arrays (TOTAL_GRADE_NUM 5, plus one) for attack,
 * ammo, cooldown, display stats and upgrade prices, then single values for spread, retreat, price,
 * unlocking, camera shake and bullet launch. Display damage and ammo alias ATTACK and MAX_AMMO.
 */
using UnityEngine;

[System.Serializable]
public class Shotgun_A_Data {
	
	[System.NonSerialized] public static int TOTAL_GRADE_NUM = 5;
	[System.NonSerialized] public static int[] ATTACK = new int[]{30, 35, 40, 45, 50, 60};
	/// <summary>
	/// The last two entries are both 40, so the final index adds no ammo while ATTACK still rises
	/// from 50 to 60.
	/// </summary>
	[System.NonSerialized] public static int[] MAX_AMMO = new int[]{20, 25, 30, 35, 40, 40};
	[System.NonSerialized] public static float[] CD = new float[]{0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f};
	[System.NonSerialized] public static float CRITICAL_RATE = 0.05f;
	[System.NonSerialized] public static float MAX_MISS_RATE = 0.6f;
	[System.NonSerialized] public static int SHOOT_FAN_ANGLE = 30;
	[System.NonSerialized] public static int SHOOT_RAND_ANGLE = 5;
	[System.NonSerialized] public static int SHOOT_LINE_NUM = 5;
	[System.NonSerialized] public static int RETREAT_DISTANCE = 24;
	[System.NonSerialized] public static int PRICE_SOFT = 25000;
	[System.NonSerialized] public static int PRICE_HARD;
	/// <summary>
	/// This has no initializer, so it is 0; PRICE_HARD above is also 0 for the same reason.
	/// </summary>
	[System.NonSerialized] public static int UNLOCK_LEVEL;
	[System.NonSerialized] public static string DISPLAY_TITLE = "TEXT35";
	[System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	[System.NonSerialized] public static int[] DISPLAY_DAMAGE = ATTACK;
	[System.NonSerialized] public static float[] DISPLAY_FIRE_RATE = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
	[System.NonSerialized] public static int[] DISPLAY_POWER = new int[]{0, 0, 0, 0, 0, 0};
	[System.NonSerialized] public static int[] DISPLAY_AMMO = MAX_AMMO;
	/// <summary>
	/// The only soft price is 8000, at index 1. Hard prices take over from index 2 (10 up to 20),
	/// so no index has both set.
	/// </summary>
	[System.NonSerialized] public static int[] UPGRADE_PRICE_SOFT = new int[]{0, 8000, 0, 0, 0, 0};
	[System.NonSerialized] public static int[] UPGRADE_PRICE_HARD = new int[]{0, 0, 10, 13, 16, 20};
	[System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.175f;
	/// <summary>
	/// This is computed once at class initialization, as 3.5 times the camera ratio.
	/// </summary>
	[System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*3.5f;
	
	[System.NonSerialized] public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(20,70,0);
	/// <summary>
	/// The implicit conversion to Vector2 keeps x = 300 and y = 400.
	/// </summary>
	[System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300,400);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(700,800);
    /// <summary>
    /// Both bounds are negative, unlike the 30, 30 used in the pistol files.
    /// </summary>
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(-5,-20);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1,1);
    [System.NonSerialized] public static int BULLET_ROTATE_SPEED = 360;
    [System.NonSerialized] public static int BULLET_HIT_GROUND_LIMITED = 3;
}
