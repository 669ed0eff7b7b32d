/*
 * Static tuning values with no methods: arrays of three entries (TOTAL_GRADE_NUM 2, plus one) for
 * attack, cooldown, display stats and upgrade prices, plus single values for timing, reach, price,
 * unlocking and camera shake.
 */
using UnityEngine;

[System.Serializable]
public class Near_C_Data {
	
	[System.NonSerialized] public static int TOTAL_GRADE_NUM = 2;
	[System.NonSerialized] public static int[] ATTACK = new int[]{15, 20, 25};
	[System.NonSerialized] public static float[] CD = new float[]{0.3f, 0.29f, 0.28f};
	[System.NonSerialized] public static float CRITICAL_RATE = 0.05f;
	[System.NonSerialized] public static float ANIMATION_CD = 0.333f;
	[System.NonSerialized] public static float MAX_MISS_RATE = 0.1f;
	[System.NonSerialized] public static float ATTACK_RADIUS = 200;
	[System.NonSerialized] public static float SHOOT_FREEZE_TIME = 0.4f;
	[System.NonSerialized] public static float ATTACK_TRIGGER_TIME = 0.16f;
	[System.NonSerialized] public static int RETREAT_DISTANCE = 90;
	[System.NonSerialized] public static float ATTACK_HALF_DEGREE = 30;
	[System.NonSerialized] public static float ATTACK_INNER_FACTOR = 0.5f;
	[System.NonSerialized] public static int PRICE_SOFT = 200;
	[System.NonSerialized] public static int PRICE_HARD;
	[System.NonSerialized] public static int UNLOCK_LEVEL = 1;
	[System.NonSerialized] public static string DISPLAY_TITLE = "TEXT48";
	[System.NonSerialized] public static string DISPLAY_DESCRIPTION = " ";
	/// <summary>
	/// This points to the same array object as ATTACK, so writing an element through either name
	/// changes both. Keep it below ATTACK: static initializers run in text order, and declared
	/// earlier it would hold null.
	/// </summary>
	[System.NonSerialized] public static int[] DISPLAY_DAMAGE = ATTACK;
	/// <summary>
	/// This is its own literal and is not computed from CD, so editing CD leaves these values as
	/// they are.
	/// </summary>
	[System.NonSerialized] public static float[] DISPLAY_FIRE_RATE = new float[]{0.13f, 0.15f, 0.17f};
	[System.NonSerialized] public static int[] DISPLAY_POWER = new int[]{0, 0, 0};
	/// <summary>
	/// There is no MAX_AMMO field here to alias, so this is a separate zero-filled array of the
	/// same length as ATTACK.
	/// </summary>
	[System.NonSerialized] public static int[] DISPLAY_AMMO = new int[]{0, 0, 0};
	[System.NonSerialized] public static int[] UPGRADE_PRICE_SOFT = new int[]{0, 100, 180};
	[System.NonSerialized] public static int[] UPGRADE_PRICE_HARD = new int[]{0, 0, 0};
	[System.NonSerialized] public static float CAMERA_SHAKE_TIME = 0.2f;
	/// <summary>
	/// This is computed once when the class initializes, as four times the camera ratio. A later
	/// change to BasicCamera.CAMERA_SHAKE_RATIO does not update it.
	/// </summary>
	[System.NonSerialized] public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO*4.0f;
}
