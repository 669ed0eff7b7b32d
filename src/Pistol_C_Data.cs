/*
 * Static tuning values with no methods: three-entry arrays (TOTAL_GRADE_NUM 2, plus one) for
 * attack, ammo, cooldown, display stats and upgrade prices, then single values for price,
 * unlocking, camera shake and bullet launch. Display damage and ammo alias ATTACK and MAX_AMMO.
 */
using UnityEngine;

[System.Serializable]
public class Pistol_C_Data {
	
	
	[System.NonSerialized] public static int TOTAL_GRADE_NUM = 2;
	[System.NonSerialized] public static int[] ATTACK = new int[]{10, 15, 20};
	[System.NonSerialized] public static int[] MAX_AMMO = new int[]{100, 120, 140};
	[System.NonSerialized] public static float[] CD = new float[]{0.1f, 0.1f, 0.1f};
	[System.NonSerialized] public static float CRITICAL_RATE = 0.05f;
	[System.NonSerialized] public static float MAX_MISS_RATE = 0.3f;
	[System.NonSerialized] public static int SHOOT_RAND_ANGLE = 5;
	[System.NonSerialized] public static int PRICE_SOFT = 1;
	/// <summary>
	/// This has no initializer, so it is 0, the default for an int; UNLOCK_LEVEL below is also 0
	/// for the same reason.
	/// </summary>
	[System.NonSerialized] public static int PRICE_HARD;
	[System.NonSerialized] public static int UNLOCK_LEVEL;
	[System.NonSerialized] public static string DISPLAY_TITLE = "TEXT33";
	[System.NonSerialized] public static string DISPLAY_DESCRIPTION = string.Empty;
	/// <summary>
	/// This is the same array object as ATTACK (10, 15, 20), not a copy, and it depends on ATTACK
	/// being declared first.
	/// </summary>
	[System.NonSerialized] public static int[] DISPLAY_DAMAGE = ATTACK;
	[System.NonSerialized] public static float[] DISPLAY_FIRE_RATE = new float[]{0.3f, 0.3f, 0.3f};
	[System.NonSerialized] public static int[] DISPLAY_POWER = new int[]{0, 0, 0};
	[System.NonSerialized] public static int[] DISPLAY_AMMO = MAX_AMMO;
	/// <summary>
	/// All upgrade prices here are soft (250 and 360 at indices 1 and 2), and every hard price is
	/// zero.
	/// </summary>
	[System.NonSerialized] public static int[] UPGRADE_PRICE_SOFT = new int[]{0, 250, 360};
	[System.NonSerialized] public static int[] UPGRADE_PRICE_HARD = new int[]{0, 0, 0};
	[System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.03f;
	/// <summary>
	/// This is computed once at class initialization, as twice the camera ratio.
	/// </summary>
	[System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*2.0f;
	
	[System.NonSerialized] public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(50,120,0);
	/// <summary>
	/// The implicit Vector3-to-Vector2 conversion keeps x = 300 and y = 400.
	/// </summary>
	[System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300,400);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(500,600);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(30,30);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1,1);
    [System.NonSerialized] public static int BULLET_ROTATE_SPEED = 360;
    [System.NonSerialized] public static int BULLET_HIT_GROUND_LIMITED = 3;
}
