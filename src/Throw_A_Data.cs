/*
 * Static tuning values for a thrown item that has no ATTACK array: display damage is its own fixed
 * array of 100s. An Npc section gives the thrown object per-grade health, countdown, activation
 * radius and ratio, and a count limit, plus a freeze time, collision radius, shadow ratio and hit
 * flash settings. With four grades, every per-grade array has five entries.
 */
using UnityEngine;

[System.Serializable]
public class Throw_A_Data
{
    [System.NonSerialized]
    public static int TOTAL_GRADE_NUM = 4;
    [System.NonSerialized]
    public static int[] MAX_AMMO = { 1, 1, 1, 1, 1 };
    [System.NonSerialized]
    public static float[] CD = { 0.42f, 0.42f, 0.42f, 0.42f, 0.42f };

    [System.NonSerialized]
    public static int PRICE_SOFT = 1;
    [System.NonSerialized]
    public static int PRICE_HARD = 0;
    [System.NonSerialized]
    public static int UNLOCK_LEVEL = 0;

    //===Display===
    [System.NonSerialized]
    public static string DISPLAY_TITLE = TextManager.TEXT_55;
    [System.NonSerialized]
    public static string DISPLAY_DESCRIPTION = string.Empty;
    /// <summary>
    /// Not linked to any stat array, so editing it changes only the displayed figure.
    /// </summary>
    [System.NonSerialized]
    public static int[] DISPLAY_DAMAGE = { 100, 100, 100, 100, 100 };
    [System.NonSerialized]
    public static float[] DISPLAY_FIRE_RATE = { 2.2f, 2.2f, 2.2f, 2.2f, 2.2f };
    /// <summary>
    /// Every entry is -1, while the other weapon data here use 0.
    /// </summary>
    [System.NonSerialized]
    public static int[] DISPLAY_POWER = { -1, -1, -1, -1, -1 };
    [System.NonSerialized]
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_SOFT = { 0, 1, 1, 1, 1 };
    [System.NonSerialized]
    public static int[] UPGRADE_PRICE_HARD = { 0, 0, 0, 0, 0 };

    //===Bullet===
    [System.NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.03f;
    [System.NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 3;

    [System.NonSerialized]
    public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(50, 110, -1);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(250, 350);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(200, 300);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(0, 0);
    [System.NonSerialized]
    public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1.0f, 1.0f);
    /// <summary>
    /// No initializer, so the rotate speed is 0.
    /// </summary>
    [System.NonSerialized]
    public static int BULLET_ROTATE_SPEED;
    /// <summary>
    /// Set to 1, the lowest value among these data classes, which otherwise use 3 to 5.
    /// </summary>
    [System.NonSerialized]
    public static int BULLET_HIT_GROUND_LIMITED = 1;

    //===Npc===
    [System.NonSerialized]
    public static int[] HP_MAX = { 10, 10, 10, 10, 10 };
    [System.NonSerialized]
    public static float[] COUNT_DOWN_TIME = { 1, 1, 1, 1, 1 };
    [System.NonSerialized]
    public static float FREEZE_TIME = 2;
    [System.NonSerialized]
    public static float COLLISION_RADIUS = 4;
    [System.NonSerialized]
    public static float[] ACTIVE_RANGE_RADIUS = { 400, 400, 400, 400, 400};
    [System.NonSerialized]
    public static float[] ACTIVE_RATIO = { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
    [System.NonSerialized]
    public static int[] LIMITED_NUMBER = { 1, 1, 1, 1, 1 };
    [System.NonSerialized]
    public static float SHADOW_RATIO = 0.8f;
    /// <summary>
    /// Unity's Color times a float scales all four channels, so this comes to about (2.0, 0.156,
    /// 0.33, 2.0), with red and alpha above 1.
    /// </summary>
    [System.NonSerialized]
    public static Color HIT_FLASH_COLOR = new Color(1.0f, 0.078f, 0.165f, 1.0f) * 2.0f;
    /// <summary>
    /// The up, hold and down times of 0.04 each sum to 0.12.
    /// </summary>
    [System.NonSerialized]
    public static float HIT_FLASH_UP_TIME = 0.04f;
    [System.NonSerialized]
    public static float HIT_FLASH_HOLD_TIME = 0.04f;
    [System.NonSerialized]
    public static float HIT_FLASH_DOWN_TIME = 0.04f;
    [System.NonSerialized]
    public static int HIT_FLASH_TIMES = 1;
}
