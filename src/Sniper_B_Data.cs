/*
 * Static tuning values for a weapon with only three grades, so every per-grade array here has four
 * entries, indices 0 to 3. It keeps the layout of the other sniper data: a charge time and
 * animation charge time, display arrays that reference ATTACK and MAX_AMMO, and bullet launch
 * values equal to those in Sniper_A_Data but held in separate fields.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Sniper_B_Data
{
    /// <summary>
    /// Every per-grade array in this class holds four entries to match the value 3; an index of 4
    /// would fall outside them.
    /// </summary>
    [NonSerialized]
    public static int TOTAL_GRADE_NUM = 3;
    [NonSerialized]
    public static int[] ATTACK = { 200, 240, 280, 320 };
    [NonSerialized]
    public static int[] MAX_AMMO = { 15, 17, 20, 23 };
    [NonSerialized]
    public static float[] CD = { 0.6f, 0.6f, 0.6f, 0.6f };

    [NonSerialized]
    public static float CHARGE_TIME = 0.5f;
    [NonSerialized]
    public static float ANI_CHARGE_TIME = 0.6f;

    [NonSerialized]
    public static float CRITICAL_RATE = 0.05f;
    [NonSerialized]
    public static float MAX_MISS_RATE;
    [NonSerialized]
    public static int SHOOT_RAND_ANGLE;

    [NonSerialized]
    public static int PRICE_SOFT = 9000;
    [NonSerialized]
    public static int PRICE_HARD = 0;
    /// <summary>
    /// No initializer, so UNLOCK_LEVEL is 0.
    /// </summary>
    [NonSerialized]
    public static int UNLOCK_LEVEL;

    //===Display===
    [NonSerialized]
    public static string DISPLAY_TITLE = TextManager.TEXT_44;
    [NonSerialized]
    public static string DISPLAY_DESCRIPTION = TextManager.TEXT_SPACE;
    [NonSerialized]
    public static int[] DISPLAY_DAMAGE = ATTACK;
    [NonSerialized]
    public static float[] DISPLAY_FIRE_RATE = { 0.05f, 0.05f, 0.05f, 0.05f };
    [NonSerialized]
    public static int[] DISPLAY_POWER = { 0, 0, 0, 0 };
    [NonSerialized]
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    /// <summary>
    /// Indices 1 and 2 cost 2500 and 5000 in the soft array, while index 3 is 0 there and 6 in the
    /// hard array, so the last step is priced only in hard.
    /// </summary>
    [NonSerialized]
    public static int[] UPGRADE_PRICE_SOFT = { 0, 2500, 5000, 0 };
    [NonSerialized]
    public static int[] UPGRADE_PRICE_HARD = { 0, 0, 0, 6 };

    //===Bullet===
    [NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.2f;
    /// <summary>
    /// 3.5 times the camera ratio, computed once at type initialization and not updated afterwards.
    /// </summary>
    [NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 3.5f;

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
