/*
 * Static tuning values with no methods: four-entry arrays (TOTAL_GRADE_NUM 3, plus one) for
 * attack, ammo, cooldown, display stats and upgrade prices, then single values for price,
 * unlocking, camera shake and bullet launch. The displayed damage and ammo are the ATTACK and
 * MAX_AMMO arrays themselves.
 */
using UnityEngine;

[System.Serializable]
public class Pistol_B_Data {
	
	[System.NonSerialized] public static int TOTAL_GRADE_NUM = 3;
	[System.NonSerialized] public static int[] ATTACK = new int[]{25, 30, 35, 40};
	[System.NonSerialized] public static int[] MAX_AMMO = new int[]{50, 60, 70, 80};
	[System.NonSerialized] public static float[] CD = new float[]{0.1f, 0.1f, 0.1f, 0.1f};
	[System.NonSerialized] public static float CRITICAL_RATE = 0.05f;
	[System.NonSerialized] public static float MAX_MISS_RATE = 0.3f;
	[System.NonSerialized] public static int SHOOT_RAND_ANGLE = 5;
	[System.NonSerialized] public static int PRICE_SOFT = 1800;
	[System.NonSerialized] public static int PRICE_HARD;
	[System.NonSerialized] public static int UNLOCK_LEVEL = 3;
	[System.NonSerialized] public static string DISPLAY_TITLE = "TEXT32";
	[System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	[System.NonSerialized] public static int[] DISPLAY_DAMAGE = ATTACK;
	[System.NonSerialized] public static float[] DISPLAY_FIRE_RATE = new float[]{0.3f, 0.3f, 0.3f, 0.3f};
	[System.NonSerialized] public static int[] DISPLAY_POWER = new int[]{0, 0, 0, 0};
	/// <summary>
	/// This shares the MAX_AMMO array, so it shows 50, 60, 70 and 80 and follows any element edit.
	/// It must stay declared after MAX_AMMO.
	/// </summary>
	[System.NonSerialized] public static int[] DISPLAY_AMMO = MAX_AMMO;
	/// <summary>
	/// Soft prices fill indices 1 and 2 (500 and 750), and the single hard price sits at index 3.
	/// No index has both set.
	/// </summary>
	[System.NonSerialized] public static int[] UPGRADE_PRICE_SOFT = new int[]{0, 500, 750, 0};
	[System.NonSerialized] public static int[] UPGRADE_PRICE_HARD = new int[]{0, 0, 0, 1};
	[System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.03f;
	/// <summary>
	/// This is computed once at class initialization, as 2.5 times the camera ratio.
	/// </summary>
	[System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*2.5f;
	
	[System.NonSerialized] public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(50,120,0);
	/// <summary>
	/// This Vector3 becomes a Vector2 through implicit conversion and keeps x = 300 and y = 400.
	/// </summary>
	[System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300,400);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(500,600);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(30,30);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1,1);
    [System.NonSerialized] public static int BULLET_ROTATE_SPEED = 360;
    [System.NonSerialized] public static int BULLET_HIT_GROUND_LIMITED = 3;
}
