/*
 * Static tuning values for a weapon with a charge step: per-grade attack, ammo and cooldown arrays
 * sized TOTAL_GRADE_NUM + 1, a charge time kept apart from its animation time, display figures and
 * bullet launch settings. Both PRICE_SOFT and every UPGRADE_PRICE_SOFT entry are zero, so its
 * costs sit in the hard fields. The display damage and ammo arrays reference ATTACK and MAX_AMMO,
 * so they show the current per-grade values.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Sniper_A_Data
{
    [System.NonSerialized]
    public static int TOTAL_GRADE_NUM = 5;
    /// <summary>
    /// Attack climbs by 100 per grade from 500 to 1000, and ammo by 3 from 20 to 35, across indices
    /// 0 to 5.
    /// </summary>
    [System.NonSerialized]
    public static int[] ATTACK = { 500, 600, 700, 800, 900, 1000 };
    [System.NonSerialized]
    public static int[] MAX_AMMO = { 20, 23, 26, 29, 32, 35 };
    [System.NonSerialized]
    public static float[] CD = { 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f };

    /// <summary>
    /// CHARGE_TIME (0.4) is shorter than ANI_CHARGE_TIME (0.6); they are separate fields, so
    /// changing one does not move the other.
    /// </summary>
    [System.NonSerialized]
    public static float CHARGE_TIME = 0.4f;
    [System.NonSerialized]
    public static float ANI_CHARGE_TIME = 0.6f;

    [System.NonSerialized]
    public static float CRITICAL_RATE = 0.05f;
    /// <summary>
    /// Without initializers, MAX_MISS_RATE and SHOOT_RAND_ANGLE are 0.
    /// </summary>
    [System.NonSerialized]
    public static float MAX_MISS_RATE;
    [System.NonSerialized]
    public static int SHOOT_RAND_ANGLE;

    [System.NonSerialized]
    public static int PRICE_SOFT = 0;
    [System.NonSerialized]
    public static int PRICE_HARD = 80;
    [System.NonSerialized]
    public static int UNLOCK_LEVEL = 1;

    //===Display===
    [System.NonSerialized]
    public static string DISPLAY_TITLE = TextManager.TEXT_43;
    [System.NonSerialized]
    public static string DISPLAY_DESCRIPTION = TextManager.TEXT_SPACE;
    [System.NonSerialized]
    public static int[] DISPLAY_DAMAGE = ATTACK;
    [System.NonSerialized]
    public static float[] DISPLAY_FIRE_RATE = { 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f };
    [System.NonSerialized]
    public static int[] DISPLAY_POWER = { 0, 0, 0, 0, 0, 0 };
    [System.NonSerialized]
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_SOFT = { 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// The hard upgrade prices run 12, 16, 20, 24, 30 for indices 1 to 5, with index 0 at 0.
    /// </summary>
    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_HARD = { 0, 12, 16, 20, 24, 30 };

    //===Bullet===
    [System.NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.3f;
    [System.NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 5;

    [System.NonSerialized]
    public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(5, 120, 0);
    /// <summary>
    /// A two-argument Vector3 converted to Vector2, giving x 200 and y 150.
    /// </summary>
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(200, 150);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(900, 1000);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(-5, -20);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1.0f, 1.0f);
    [System.NonSerialized]
    public static int BULLET_ROTATE_SPEED = 3000;
    [System.NonSerialized]
    public static int BULLET_HIT_GROUND_LIMITED = 5;
}
