using System;
using UnityEngine;

/// <summary>
/// 减速炸弹大招 配置
/// </summary>
[Serializable]
public class Throw_C_Data
{
    /// <summary> 硬货币价格 </summary>
    public static int PRICE_HARD = 0;

    /// <summary> 等级总数 </summary>
    public static int TOTAL_GRADE_NUM = 3;

    /// <summary> 攻击力值 </summary>
    public static int[] ATTACK = { 500, 570, 640, 640 };

    /// <summary> 弹药携带最大值 </summary>
    public static int[] MAX_AMMO = { 100, 120, 140, 140 };

    /// <summary> 攻击间隔 </summary>
    public static float[] CD = { 0.42f, 0.42f, 0.42f, 0.42f };

    /// <summary> 暴击触发概率 </summary>
    public static float CRITICAL_RATE = 0.05f;

    /// <summary> 最大躲闪概率 (攻击Miss概率随着距离减小增大） </summary>
    public static float MAX_MISS_RATE = 0.3f;

    /// <summary> 允许偏移角度 </summary>
    public static int SHOOT_RAND_ANGLE = 5;

    /// <summary> 攻击力范围 最小值 </summary>
    public static int[] ATTACK_MIN = { 1, 1, 1, 1 };

    /// <summary> 攻击范围 </summary>
    public static float ATTACK_RADIUS = 260;

    /// <summary> 撤退最大值 </summary>
    public static float RETREAT_MAX = 100;

    /// <summary> 撤退最小值 </summary>
    public static float RETREAT_MIN = 50;
    #region 界面

    /// <summary> 软货币价格 </summary>
    public static int PRICE_SOFT = 1;

    /// <summary> 解锁等级 </summary>
    public static int UNLOCK_LEVEL = 4;

    /// <summary> 展示标题 </summary>
    public static string DISPLAY_TITLE = "TEXT57";

    /// <summary> 展示描述 </summary>
    public static string DISPLAY_DESCRIPTION = string.Empty;

    /// <summary> 展示伤害 </summary>
    public static int[] DISPLAY_DAMAGE = ATTACK;

    /// <summary> 展示射速 </summary>
    public static float[] DISPLAY_FIRE_RATE = { 2.2f, 2.2f, 2.2f, 2.2f };

    /// <summary> 展示威力 </summary>
    public static int[] DISPLAY_POWER = { 0, 0, 0, 0 };

    /// <summary> 展示弹药 </summary>
    public static int[] DISPLAY_AMMO = MAX_AMMO;

    /// <summary> 软升级一 </summary>
    public static int[] UPGRADE_PRICE_SOFT = { 0, 250, 360, 360 };
    /// <summary> 硬升级一 </summary>
    public static int[] UPGRADE_PRICE_HARD = { 0, 0, 0, 0 };
    #endregion

    #region 子弹 建造相关数据

    /// <summary> Camera 震动时间 </summary>
    public static float CAMERA_SHAKE_TIME = 0.03f;

    /// <summary> 摄像头震动偏移最大限制 </summary>
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 3;

    /// <summary> 子弹 init 位置偏移 </summary>
    public static Vector3 BULLET_INIT_POSITION_SHIFT = new Vector3(70, 140, -1);

    /// <summary> 子弹 init X轴速度范围 </summary>
    public static Vector2 BULLET_INIT_SPEED_X_RANGE = new Vector3(300, 400);

    /// <summary> 子弹 init Y轴速度范围 </summary>
    public static Vector2 BULLET_INIT_SPEED_Y_RANGE = new Vector3(300, 400);

    /// <summary> 子弹 init Z轴速度范围 </summary>
    public static Vector2 BULLET_INIT_SPEED_Z_RANGE = new Vector3(0, 0);

    /// <summary> 子弹 init Scale范围 </summary>
    public static Vector2 BULLET_INIT_SCALE_RANGE = new Vector2(1, 1);

    /// <summary> 子弹 旋转速度 </summary>
    public static int BULLET_ROTATE_SPEED = -500;

    /// <summary> 子弹落地弹跳限制 </summary>
    public static int BULLET_HIT_GROUND_LIMITED = 4;

    /// <summary> 炸弹阴影比例 </summary>
    public static float SHADOW_RATIO = 0.6f;
    #endregion
}
