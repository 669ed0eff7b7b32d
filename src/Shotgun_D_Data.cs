/*
 * Static tuning values for one weapon, read straight from the type with no instance needed:
 * per-grade attack, ammo and cooldown arrays, shot spread and count, purchase and unlock values,
 * shop display figures, upgrade prices, camera shake and bullet launch ranges. Static initializers
 * run in textual order, so the display arrays that reference ATTACK and MAX_AMMO see them already
 * built. Every field is shared process-wide, so a write at runtime is seen by all readers.
 */
using UnityEngine;

[System.Serializable]
public class Shotgun_D_Data
{
    [System.NonSerialized]
    public static int TOTAL_GRADE_NUM = 5;
    /// <summary>
    /// Per-grade arrays hold TOTAL_GRADE_NUM + 1 entries, six here for 5, giving indices 0 through
    /// 5; an index of 6 would fall past the end. All six attack values are equal, so moving up a
    /// grade leaves attack unchanged.
    /// </summary>
    [System.NonSerialized]
    public static int[] ATTACK = { 10, 10, 10, 10, 10, 10 };
    [System.NonSerialized]
    public static int[] MAX_AMMO = { 10, 10, 10, 10, 10, 10 };
    [System.NonSerialized]
    public static float[] CD = { 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f };

    [System.NonSerialized]
    public static float CRITICAL_RATE = 0.05f;
    [System.NonSerialized]
    public static float MAX_MISS_RATE = 0.10f;
    [System.NonSerialized]
    public static int SHOOT_FAN_ANGLE = 0;
    [System.NonSerialized]
    public static int SHOOT_RAND_ANGLE = 0;
    [System.NonSerialized]
    public static int SHOOT_LINE_NUM = 1;
    [System.NonSerialized]
    public static int RETREAT_DISTANCE = 80;
    [System.NonSerialized]
    public static float PNERTRATE_RATIO = 0.5f;

    [System.NonSerialized]
    public static int PRICE_SOFT = 1;
    [System.NonSerialized]
    public static int PRICE_HARD = 0;
    [System.NonSerialized]
    public static int UNLOCK_LEVEL = 18;

    //===Display===
    [System.NonSerialized]
    public static string DISPLAY_TITLE = TextManager.TEXT_52;
    [System.NonSerialized]
    public static string DISPLAY_DESCRIPTION = TextManager.TEXT_SPACE;
    /// <summary>
    /// Same array object as ATTACK, not a copy: writing an element of ATTACK changes what this
    /// holds, but assigning a new array to ATTACK leaves this pointing at the old one. DISPLAY_AMMO
    /// shares MAX_AMMO the same way.
    /// </summary>
    [System.NonSerialized]
    public static int[] DISPLAY_DAMAGE = ATTACK;
    [System.NonSerialized]
    public static float[] DISPLAY_FIRE_RATE = { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };
    [System.NonSerialized]
    public static int[] DISPLAY_POWER = { 0, 0, 0, 0, 0, 0 };
    [System.NonSerialized]
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_SOFT = { 0, 1, 500, 500, 500, 500 };
    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_HARD = { 0, 0, 0, 0, 0, 0 };

    //===Bullet===
    [System.NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.15f;
    /// <summary>
    /// Computed once, when this type's statics initialize, as three times the camera ratio; a later
    /// change to BasicCamera.CAMERA_SHAKE_RATIO is not picked up here.
    /// </summary>
    [System.NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 3;

    [System.NonSerialized]
    public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(20, 70, 0);
    /// <summary>
    /// Built from a two-argument Vector3, whose z is 0, then implicitly converted to Vector2, which
    /// drops z and leaves (300, 400).
    /// </summary>
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300, 400);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(700, 800);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(-5, -20);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1.0f, 1.0f);
    [System.NonSerialized]
    public static int BULLET_ROTATE_SPEED = 360;
    [System.NonSerialized]
    public static int BULLET_HIT_GROUND_LIMITED = 3;
}
