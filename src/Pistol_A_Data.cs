/*
 * Static tuning values with no methods: six-entry arrays (TOTAL_GRADE_NUM 5, plus one) for attack,
 * ammo, cooldown, display stats and upgrade prices, then single values for price, unlocking,
 * camera shake and bullet launch. DISPLAY_DAMAGE and DISPLAY_AMMO are the ATTACK and MAX_AMMO
 * arrays themselves, so the two views cannot drift apart.
 */
using UnityEngine;

[System.Serializable]
public class Pistol_A_Data {

	[System.NonSerialized] public static int TOTAL_GRADE_NUM = 5;
	[System.NonSerialized] public static int[] ATTACK = new int[]{50, 55, 60, 65, 70, 80};
	[System.NonSerialized] public static int[] MAX_AMMO = new int[]{80, 85, 90, 95, 100, 100};
	[System.NonSerialized] public static float[] CD = new float[]{0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f};
	[System.NonSerialized] public static float CRITICAL_RATE = 0.05f;
	[System.NonSerialized] public static float MAX_MISS_RATE = 0.3f;
	[System.NonSerialized] public static int SHOOT_RAND_ANGLE = 5;
	[System.NonSerialized] public static int PRICE_SOFT = 12000;
	[System.NonSerialized] public static int PRICE_HARD;
	[System.NonSerialized] public static int UNLOCK_LEVEL = 15;
	[System.NonSerialized] public static string DISPLAY_TITLE = "TEXT31";
	[System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	/// <summary>
	/// This shares the ATTACK array, so it must stay below ATTACK; declared earlier, it would be
	/// initialized first and hold null.
	/// </summary>
	[System.NonSerialized] public static int[] DISPLAY_DAMAGE = ATTACK;
	[System.NonSerialized] public static float[] DISPLAY_FIRE_RATE = new float[]{0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 0.3f};
	[System.NonSerialized] public static int[] DISPLAY_POWER = new int[]{0, 0, 0, 0, 0, 0};
	[System.NonSerialized] public static int[] DISPLAY_AMMO = MAX_AMMO;
	/// <summary>
	/// At no index are both the soft and hard upgrade prices nonzero. Indices 1 and 2 hold 3000 and
	/// 5000 soft, indices 3 to 5 hold 5, 7 and 10 hard, and index 0 is zero in both.
	/// </summary>
	[System.NonSerialized] public static int[] UPGRADE_PRICE_SOFT = new int[]{0, 3000, 5000, 0, 0, 0};
	[System.NonSerialized] public static int[] UPGRADE_PRICE_HARD = new int[]{0, 0, 0, 5, 7, 10};
	[System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.04f;
	/// <summary>
	/// This is computed once when the class initializes, as 2.75 times the camera ratio.
	/// </summary>
	[System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*2.75f;
	
	[System.NonSerialized] public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(50,120,0);
	/// <summary>
	/// The Vector3 converts implicitly to Vector2 and keeps only x and y, here 300 and 400. The
	/// same conversion happens on the next two lines.
	/// </summary>
	[System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300,400);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(500,600);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(30,30);
    [System.NonSerialized] public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1,1);
    [System.NonSerialized] public static int BULLET_ROTATE_SPEED = 360;
    [System.NonSerialized] public static int BULLET_HIT_GROUND_LIMITED = 3;
	
}
