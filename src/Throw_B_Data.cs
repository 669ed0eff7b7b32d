/*
 * Static tuning values for a thrown weapon with five grades, split into a throw part and a fire
 * part. The throw part carries attack, minimum attack, ammo, a fixed attack radius and a retreat
 * span. The NPC section holds the fire radius, per-grade fire damage and duration, a fire attack
 * interval and fade flash timing. Display damage is its own array of 2s, not a reference to
 * ATTACK, while DISPLAY_AMMO still shares MAX_AMMO.
 */
using UnityEngine;

[System.Serializable]
public class Throw_B_Data
{
    [System.NonSerialized]
    public static int TOTAL_GRADE_NUM = 5;
    [System.NonSerialized]
    public static int[] ATTACK = { 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// Ammo is 100 at grade 0 and 120 from grade 1 on; ATTACK and ATTACK_MIN are 1 at every grade.
    /// </summary>
    [System.NonSerialized]
    public static int[] MAX_AMMO = { 100, 120, 120, 120, 120, 120 };
    [System.NonSerialized]
    public static float[] CD = { 0.42f, 0.42f, 0.42f, 0.42f, 0.42f, 0.42f };

    [System.NonSerialized]
    public static float CRITICAL_RATE = 0.05f;
    [System.NonSerialized]
    public static float MAX_MISS_RATE = 0.30f;
    [System.NonSerialized]
    public static int SHOOT_RAND_ANGLE = 5;

    [System.NonSerialized]
    public static int[] ATTACK_MIN = { 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// One radius for all grades, unlike the per-grade ATTACK_RADIUS array in Shotgun_E_Data.
    /// </summary>
    [System.NonSerialized]
    public static float ATTACK_RADIUS = 260;
    [System.NonSerialized]
    public static float RETREAT_MAX = 20;
    [System.NonSerialized]
    public static float RETREAT_MIN = 10;

    [System.NonSerialized]
    public static int PRICE_SOFT = 1;
    [System.NonSerialized]
    public static int PRICE_HARD = 0;
    [System.NonSerialized]
    public static int UNLOCK_LEVEL = 17;

    //===Display===
    [System.NonSerialized]
    public static string DISPLAY_TITLE = TextManager.TEXT_56;
    [System.NonSerialized]
    public static string DISPLAY_DESCRIPTION = string.Empty;
    /// <summary>
    /// Separate from ATTACK, so it shows 2 while ATTACK stays 1, and changing ATTACK does not
    /// update it.
    /// </summary>
    [System.NonSerialized]
    public static int[] DISPLAY_DAMAGE = { 2, 2, 2, 2, 2, 2 };
    [System.NonSerialized]
    public static float[] DISPLAY_FIRE_RATE = { 2.2f, 2.2f, 2.2f, 2.2f, 2.2f, 2.2f };
    [System.NonSerialized]
    public static int[] DISPLAY_POWER = { 0, 0, 0, 0, 0, 0 };
    [System.NonSerialized]
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_SOFT = { 0, 250, 360, 360, 360, 360 };
    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_HARD = { 0, 0, 0, 0, 0, 0 };

    //===Bullet===
    [System.NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.03f;
    [System.NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 3;

    [System.NonSerialized]
    public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(70, 140, -1);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300, 400);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(300, 400);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(0, 0);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1.0f, 1.0f);
    /// <summary>
    /// The only negative rotate speed among these data classes.
    /// </summary>
    [System.NonSerialized]
    public static int BULLET_ROTATE_SPEED = -500;
    [System.NonSerialized]
    public static int BULLET_HIT_GROUND_LIMITED = 4;

    //===NPC===
    [System.NonSerialized]
    public static float SHADOW_RATIO = 0.8f;
    [System.NonSerialized]
    public static float FIRE_ACTIVE_RADIUS = 220;
    [System.NonSerialized]
    public static float FIRE_Z_RATIO = 0.33f;
    /// <summary>
    /// Per-grade fire values indexed 0 to 5: damage 50, 100, then 150 from grade 2; FIRE_EXITS_TIME
    /// rises from 4 by 0.5 per grade and then by 1 at the last grade, reaching 7.
    /// </summary>
    [System.NonSerialized]
    public static float[] FIRE_ATTACK_VALUE = { 50, 100, 150, 150, 150, 150 };
    [System.NonSerialized]
    public static float[] FIRE_EXITS_TIME = { 4, 4.5f, 5, 5.5f, 6, 7 };
    [System.NonSerialized]
    public static float FIRE_ATTACK_CD = 0.5f;
    /// <summary>
    /// Full white channels with an alpha of 0.05.
    /// </summary>
    [System.NonSerialized]
    public static Color FIRE_FADE_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.05f);
    [System.NonSerialized]
    public static float FIRE_FADE_FLASH_UP_TIME = 1.0f;
    /// <summary>
    /// No initializer, so the down time is 0; with an up time of 1.0 and a hold time of 0.1, the
    /// three phases sum to 1.1.
    /// </summary>
    [System.NonSerialized]
    public static float FIRE_FADE_FLASH_DOWN_TIME;
    [System.NonSerialized]
    public static float FIRE_FADE_FLASH_HOLD_TIME = 0.1f;
    [System.NonSerialized]
    public static int FIRE_FADE_FLASH_TIMES = 1;
}
