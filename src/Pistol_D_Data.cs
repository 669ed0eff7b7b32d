/*
 * Static tuning values with no methods: six-entry arrays (TOTAL_GRADE_NUM 5, plus one) for attack,
 * ammo, cooldown, display stats and upgrade prices, then single values for price, unlocking,
 * camera shake and bullet launch. The displayed damage and ammo alias ATTACK and MAX_AMMO.
 */
using UnityEngine;

[System.Serializable]
public class Pistol_D_Data {
	
	[System.NonSerialized] public static int TOTAL_GRADE_NUM = 5;
	[System.NonSerialized] public static int[] ATTACK = new int[]{250, 300, 350, 400, 450, 500};
	[System.NonSerialized] public static int[] MAX_AMMO = new int[]{20, 22, 24, 26, 28, 30};
	[System.NonSerialized] public static float[] CD = new float[]{0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f};
	[System.NonSerialized] public static float CRITICAL_RATE = 0.05f;
	[System.NonSerialized] public static float MAX_MISS_RATE = 0.1f;
	[System.NonSerialized] public static int SHOOT_RAND_ANGLE = 5;
	/// <summary>
	/// The soft price is zero and the hard price is 20. UNLOCK_LEVEL has no initializer, so it is
	/// 0.
	/// </summary>
	[System.NonSerialized] public static int PRICE_SOFT = 0;
	[System.NonSerialized] public static int PRICE_HARD = 20;
	[System.NonSerialized] public static int UNLOCK_LEVEL;
	[System.NonSerialized] public static string DISPLAY_TITLE = "TEXT34";
	[System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	/// <summary>
	/// This shares the ATTACK array, so it shows 250 to 500 in steps of 50 and must stay below
	/// ATTACK.
	/// </summary>
	[System.NonSerialized] public static int[] DISPLAY_DAMAGE = ATTACK;
	[System.NonSerialized] public static float[] DISPLAY_FIRE_RATE = new float[]{0.09f, 0.09f, 0.09f, 0.09f, 0.09f, 0.09f};
	[System.NonSerialized] public static int[] DISPLAY_POWER = new int[]{0, 0, 0, 0, 0, 0};
	[System.NonSerialized] public static int[] DISPLAY_AMMO = MAX_AMMO;
	[System.NonSerialized] public static int[] UPGRADE_PRICE_SOFT = new int[]{0, 0, 0, 0, 0, 0};
	/// <summary>
	/// Every upgrade price here is hard (4, 6, 9, 12, 15 for indices 1 to 5), and the soft array is
	/// all zero.
	/// </summary>
	[System.NonSerialized] public static int[] UPGRADE_PRICE_HARD = new int[]{0, 4, 6, 9, 12, 15};
	[System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.2f;
	/// <summary>
	/// This is computed once at class initialization, as four times the camera ratio.
	/// </summary>
	[System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*4.0f;
	
	[System.NonSerialized] public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(20,120,0);
	[System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300,400);
    /// <summary>
    /// The implicit conversion to Vector2 keeps x = 800 and y = 900, higher than the 500 to 600 set
    /// in the Pistol_A, Pistol_B and Pistol_C files.
    /// </summary>
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(800,900);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(30,30);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1,1);
    [System.NonSerialized] public static int BULLET_ROTATE_SPEED = 1200;
    [System.NonSerialized] public static int BULLET_HIT_GROUND_LIMITED = 4;
}
