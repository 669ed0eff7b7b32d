/*
 * Static tuning values for a second weapon in the same layout, with an added per-grade attack
 * radius and NPC freeze time, a single X speed and a retreat span. Unlike the flat arrays in
 * Shotgun_D_Data, ATTACK and MAX_AMMO rise across the first grades. DISPLAY_DAMAGE and
 * DISPLAY_AMMO reference those same arrays, so the shown figures follow them.
 */
using UnityEngine;

[System.Serializable]
public class Shotgun_E_Data
{
    [System.NonSerialized]
    public static int TOTAL_GRADE_NUM = 5;
    /// <summary>
    /// Attack goes 10, 20, 30 and stays at 30 from index 2 on; ammo goes 20, 25, 30 and stays at 30
    /// likewise.
    /// </summary>
    [System.NonSerialized]
    public static int[] ATTACK = { 10, 20, 30, 30, 30, 30 };
    [System.NonSerialized]
    public static int[] MAX_AMMO = { 20, 25, 30, 30, 30, 30 };
    [System.NonSerialized]
    public static float[] CD = { 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f };

    /// <summary>
    /// No initializer, so CRITICAL_RATE, MAX_MISS_RATE and SHOOT_FAN_ANGLE hold the default 0 until
    /// something assigns them.
    /// </summary>
    [System.NonSerialized]
    public static float CRITICAL_RATE;
    [System.NonSerialized]
    public static float MAX_MISS_RATE;
    [System.NonSerialized]
    public static int SHOOT_FAN_ANGLE;
    [System.NonSerialized]
    public static int SHOOT_RAND_ANGLE = 5;
    [System.NonSerialized]
    public static int SHOOT_LINE_NUM = 1;

    [System.NonSerialized]
    public static float SPEED_X = 2000;

    /// <summary>
    /// Six entries, one per grade from 0 to TOTAL_GRADE_NUM, growing by 10 each step from 200 to
    /// 250; NPC_FREEZE_TIME below uses the same indexing and rises unevenly from 3 to 12.
    /// </summary>
    [System.NonSerialized]
    public static float[] ATTACK_RADIUS = { 200, 210, 220, 230, 240, 250 };
    /// <summary>
    /// RETREAT_MIN (40) sits below RETREAT_MAX (50), giving a span of 10.
    /// </summary>
    [System.NonSerialized]
    public static float RETREAT_MAX = 50;
    [System.NonSerialized]
    public static float RETREAT_MIN = 40;
    [System.NonSerialized]
    public static float[] NPC_FREEZE_TIME = { 3, 4, 5.5f, 7, 9, 12 };

    [System.NonSerialized]
    public static int PRICE_SOFT = 1;
    [System.NonSerialized]
    public static int PRICE_HARD = 0;
    [System.NonSerialized]
    public static int UNLOCK_LEVEL = 1;

    //===Display===
    [System.NonSerialized]
    public static string DISPLAY_TITLE = TextManager.TEXT_53;
    [System.NonSerialized]
    public static string DISPLAY_DESCRIPTION = TextManager.TEXT_SPACE;
    [System.NonSerialized]
    public static int[] DISPLAY_DAMAGE = ATTACK;
    [System.NonSerialized]
    public static float[] DISPLAY_FIRE_RATE = { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };
    [System.NonSerialized]
    public static int[] DISPLAY_POWER = { 0, 0, 0, 0, 0, 0 };
    [System.NonSerialized]
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    /// <summary>
    /// Index 0 is 0; the soft price is 1 at index 1 and 500 from index 2 on, while every hard entry
    /// is 0.
    /// </summary>
    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_SOFT = { 0, 1, 500, 500, 500, 500 };
    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_HARD = { 0, 0, 0, 0, 0, 0 };

    //===Bullet===
    [System.NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.15f;
    [System.NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 3;

    [System.NonSerialized]
    public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(20, 70, 0);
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
