/*
 * Static tuning values for a weapon with four grades, so per-grade arrays hold five entries. Every
 * grade has the same attack of 1, ammo of 1 and cooldown of 0.1, and the class adds an
 * ACTIVE_RANGE of 150. Display damage and ammo reference the stat arrays, and the description is
 * an empty string rather than a TextManager entry.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Spray_A_Data
{
    [System.NonSerialized]
    public static int TOTAL_GRADE_NUM = 4;
    [System.NonSerialized]
    public static int[] ATTACK = { 1, 1, 1, 1, 1 };
    [System.NonSerialized]
    public static int[] MAX_AMMO = { 1, 1, 1, 1, 1 };
    [System.NonSerialized]
    public static float[] CD = { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };

    [System.NonSerialized]
    public static float CRITICAL_RATE = 0.05f;
    /// <summary>
    /// At 0.30 this is six times the 0.05 CRITICAL_RATE and three times the 0.10 in Shotgun_D_Data.
    /// </summary>
    [System.NonSerialized]
    public static float MAX_MISS_RATE = 0.30f;
    [System.NonSerialized]
    public static int SHOOT_RAND_ANGLE = 5;
    [System.NonSerialized]
    public static float ACTIVE_RANGE = 150;

    [System.NonSerialized]
    public static int PRICE_SOFT = 1;
    [System.NonSerialized]
    public static int PRICE_HARD = 0;
    [System.NonSerialized]
    public static int UNLOCK_LEVEL = 5;

    //===Display===
    [System.NonSerialized]
    public static string DISPLAY_TITLE = TextManager.TEXT_54;
    /// <summary>
    /// String.Empty, unlike the TextManager.TEXT_SPACE used by the shotgun and sniper data, so its
    /// length is 0.
    /// </summary>
    [System.NonSerialized]
    public static string DISPLAY_DESCRIPTION = String.Empty;
    [System.NonSerialized]
    public static int[] DISPLAY_DAMAGE = ATTACK;
    [System.NonSerialized]
    public static float[] DISPLAY_FIRE_RATE = { 0.3f, 0.3f, 0.3f, 0.3f, 0.3f };
    [System.NonSerialized]
    public static int[] DISPLAY_POWER = { 0, 0, 0, 0, 0 };
    [System.NonSerialized]
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    /// <summary>
    /// The soft upgrade cost is 250 at index 1 and 360 for indices 2 to 4; index 0 is 0, as in
    /// every upgrade array here.
    /// </summary>
    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_SOFT = { 0, 250, 360, 360, 360 };
    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_HARD = { 0, 0, 0, 0, 0 };

    //===Bullet===
    [System.NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.03f;
    [System.NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 2;

    [System.NonSerialized]
    public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(50, 120, 0);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300, 400);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(500, 600);
    /// <summary>
    /// Both z bounds are 30, so the span collapses to the single value 30; the Vector3 z of 0 is
    /// dropped by the Vector2 conversion.
    /// </summary>
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(30, 30);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1.0f, 1.0f);
    [System.NonSerialized]
    public static int BULLET_ROTATE_SPEED = 360;
    [System.NonSerialized]
    public static int BULLET_HIT_GROUND_LIMITED = 3;
}
