/*
 * Static tuning values for a two-grade weapon, so per-grade arrays have three entries, indices 0
 * to 2. Attack and ammo grow slowly, prices sit in the soft fields with hard at zero, and the
 * unlock level is 5. Display damage and ammo reference the stat arrays, while fire rate and power
 * are their own constant arrays.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Sniper_C_Data
{
    [NonSerialized]
    public static int TOTAL_GRADE_NUM = 2;
    /// <summary>
    /// Each grade adds 10 attack, from 80 to 100; ammo goes 15, 17, 20.
    /// </summary>
    [NonSerialized]
    public static int[] ATTACK = { 80, 90, 100 };
    [NonSerialized]
    public static int[] MAX_AMMO = { 15, 17, 20 };
    [NonSerialized]
    public static float[] CD = { 0.6f, 0.6f, 0.6f };

    /// <summary>
    /// The same 0.4 and 0.6 pair as in Sniper_A_Data, but held in this class's own fields.
    /// </summary>
    [NonSerialized]
    public static float CHARGE_TIME = 0.4f;
    [NonSerialized]
    public static float ANI_CHARGE_TIME = 0.6f;

    [NonSerialized]
    public static float CRITICAL_RATE = 0.05f;
    /// <summary>
    /// Both default to 0 without an initializer.
    /// </summary>
    [NonSerialized]
    public static float MAX_MISS_RATE;
    [NonSerialized]
    public static int SHOOT_RAND_ANGLE;

    [NonSerialized]
    public static int PRICE_SOFT = 1600;
    [NonSerialized]
    public static int PRICE_HARD = 0;
    [NonSerialized]
    public static int UNLOCK_LEVEL = 5;

    //===Display===
    [NonSerialized]
    public static string DISPLAY_TITLE = TextManager.TEXT_45;
    [NonSerialized]
    public static string DISPLAY_DESCRIPTION = TextManager.TEXT_SPACE;
    [NonSerialized]
    public static int[] DISPLAY_DAMAGE = ATTACK;
    [NonSerialized]
    public static float[] DISPLAY_FIRE_RATE = { 0.05f, 0.05f, 0.05f };
    [NonSerialized]
    public static int[] DISPLAY_POWER = { 0, 0, 0 };
    [NonSerialized]
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    /// <summary>
    /// Soft upgrade costs are 500 and 1000 for indices 1 and 2; hard costs are zero throughout.
    /// </summary>
    [NonSerialized]
    public static int[] UPGRADE_PRICE_SOFT = { 0, 500, 1000 };
    [NonSerialized]
    public static int[] UPGRADE_PRICE_HARD = { 0, 0, 0 };

    //===Bullet===
    [NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.15f;
    [NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 3f;

    [NonSerialized]
    public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(5, 120, 0);
    [NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(200, 150);
    [NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(900, 1000);
    [NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(-5, -20);
    [NonSerialized]
    public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1.0f, 1.0f);
    [NonSerialized]
    public static int BULLET_ROTATE_SPEED = 3000;
    [NonSerialized]
    public static int BULLET_HIT_GROUND_LIMITED = 5;
}
