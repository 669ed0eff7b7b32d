using System;

/// <summary>
/// 断舍离炸弹 配置
/// </summary>
[Serializable]
public class ZigZaw_A_Data
{

    /// <summary> 硬货币价格 </summary>
    public static int PRICE_HARD = 50;

    /// <summary> 软货币价格 </summary>
    public static int PRICE_SOFT = 0;

    /// <summary> 等级总数 </summary>
    public static int TOTAL_GRADE_NUM = 5;

    /// <summary> 攻击力值 </summary>
    public static int[] ATTACK = { 60, 70, 80, 90, 100, 110 };

    /// <summary> 攻击间隔 </summary>
    public static float[] CD = { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };

    /// <summary> 动画流程时间间隔</summary>
    public static float ANIMATION_CD = 0.1f;

    /// <summary> 最大躲闪概率 攻击Miss概率随着距离减小增大 </summary>
    public static float MAX_MISS_RATE = 0.1f;

    /// <summary> 暴击触发概率 </summary>
    public static float CRITICAL_RATE = 0.05f;

    /// <summary> 攻击范围 </summary>
    public static float ATTACK_RADIUS = 200.0f;

    /// <summary> 解锁等级 </summary>
    public static int UNLOCK_LEVEL = 1;

    #region 界面
    /// <summary> 展示标题 </summary>
    public static string DISPLAY_TITLE = "TEXT49";

    /// <summary> 展示描述 </summary>
    public static string DISPLAY_DESCRIPTION = " ";

    /// <summary> 展示伤害 </summary>
    public static int[] DISPLAY_DAMAGE = ATTACK;

    /// <summary> 展示射速 </summary>
    public static float[] DISPLAY_FIRE_RATE = { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

    /// <summary> 展示威力 </summary>
    public static int[] DISPLAY_POWER = { 0, 0, 0, 0, 0, 0 };

    /// <summary> 展示弹药 </summary>
    public static int[] DISPLAY_AMMO = { 0, 0, 0, 0, 0, 0 };

    /// <summary> 软升级价 </summary>
    public static int[] UPGRADE_PRICE_SOFT = { 0, 0, 0, 0, 0, 0 };

    /// <summary> 硬升级价 </summary>
    public static int[] UPGRADE_PRICE_HARD = { 0, 10, 18, 26, 34, 42 };
    #endregion

    #region 子弹 建造相关数据

    /// <summary> Camera 震动时间 </summary>
    public static float CAMERA_SHAKE_TIME = 0.03f;

    /// <summary> 摄像头震动偏移最大限制 </summary>
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 3;
    #endregion
}
