/*
 * Holds fixed tuning values for in-level dynamic objects as static fields. These cover integer
 * type ids, a path table indexed by those ids, collision radii and range limits, flash timings and
 * colors, and the environment-gas and corrosion parameters. Every field is static, so no instance
 * is needed to read them. The only logic is GET_CORROSION_ATTACK_VALUE, which scales the private
 * corrosion base damage by a difficulty ratio looked up in NPCData.
 */
using U = UnityEngine;

[System.Serializable]
public class DynamicObjectData
{
  //Type
	[System.NonSerialized]
	public static int NULL_TYPE = 0;
  [System.NonSerialized]
  public static int DYNAMIC_OBJECT_TYPE_NUM = 15;
  [System.NonSerialized]
  public static int ARROW_TYPE = 1;
  [System.NonSerialized]
  public static int GAS_TYPE = 2;
  [System.NonSerialized]
  public static int CORROSION_TYPE = 3;
  [System.NonSerialized]
  public static int RPG_ARROW_TYPE = 4;
  [System.NonSerialized]
  public static int DEFEND_TARGET_TYPE = 5;
  [System.NonSerialized]
  public static int ENV_GAS_TYPE = 6;
  [System.NonSerialized]
  public static int FREEZE_ARROW_TYPE = 7;
  [System.NonSerialized]
  public static int THROW_A_TYPE = 8;
  [System.NonSerialized]
  public static int THROW_B_TYPE = 9;
  [System.NonSerialized]
  public static int THROW_C_TYPE = 10;
  [System.NonSerialized]
  public static int THROW_D_TYPE = 11;
  [System.NonSerialized]
  public static int THROW_E_TYPE = 12;
  [System.NonSerialized]
  public static int FIRE_AREA_TYPE = 13;
  [System.NonSerialized]
  public static int NPC_BOMB_TYPE = 14;
  [System.NonSerialized]
  public static int NPC_THROW_TYPE = 15;

  /// <summary>
  /// Indexed directly by the type ids above, so entry order must follow the ids. A new type needs
  /// its path at its id's index and a matching rise in DYNAMIC_OBJECT_TYPE_NUM.
  /// </summary>
  [System.NonSerialized]
  public static string[] RESOURCES_PATH = {
		string.Empty, 
		"DynamicObject/Arrow",
		"DynamicObject/Gas",
		"DynamicObject/Corrosion",
		"DynamicObject/RPGArrow",
		"DynamicObject/DefendTarget",
		"DynamicObject/Gas",
		"DynamicObject/FreezeArrow",
		"DynamicObject/Throw_1",
		"DynamicObject/Throw_2",
		"DynamicObject/Throw_3",
		"DynamicObject/Throw_4",
		"DynamicObject/Throw_5",
		"DynamicObject/FireArea",
		"DynamicObject/NPCBomb",
		"DynamicObject/NPCThrow"
	};

	[System.NonSerialized]
  public static int ARROW_COLLISION_RADIUS = 50;//箭头和NPC中心点碰撞检测半径
  [System.NonSerialized]
  public static int RPG_ARROW_COLLISION_RADIUS = 100;//RPG箭头爆炸半径
  [System.NonSerialized]
  public static int RPG_ARROW_LIMIT_RANGE = 2400;//RPG箭头飞行范围限制
  [System.NonSerialized]
  public static int DEFEND_TARGET_HP_MAX = 1000;//防御目标最大血量
  [System.NonSerialized]
  public static int DEFEND_TARGET_COLLISION_RADIUS = 180;
  [System.NonSerialized]
  public static int DEFEND_TARGET_SHOOT_COLLISION_RADIUS = 100;//防御目标被射中时碰撞检测半径
  [System.NonSerialized]
  public static int DEFEND_TARGET_ATTACK_COLLISION_RADIUS = 100;//防御目标防卫NPC时碰撞检测半径
  [System.NonSerialized]
  public static UnityEngine.Color HIT_FLASH_COLOR = new U.Color(1.0f, 0.941f, 0.427f, 1.0f);//动态物品受击变亮颜色
	/// <summary>
	/// The up, hold and down times add up to 0.12 s per flash, and HIT_FLASH_TIMES is 1.
	/// </summary>
	[System.NonSerialized]
	public static float HIT_FLASH_UP_TIME = 0.04f;//动态物品受击变亮上浮时间
	[System.NonSerialized]
	public static float HIT_FLASH_HOLD_TIME = 0.04f;//动态物品受击变亮停顿时间
	[System.NonSerialized]
	public static float HIT_FLASH_DOWN_TIME = 0.04f;//动态物品受击变亮下沉时间
	[System.NonSerialized]
	public static int HIT_FLASH_TIMES = 1;//动态物品受击闪烁次数
	[System.NonSerialized]
	public static float BORN_TIME = 1.0f;//动态物品生成时间
	[System.NonSerialized]
	public static float ENV_GAS_ACTIVE_RADIUS = 250.0f;//环境毒气激活半径
	[System.NonSerialized]
	public static float ENV_GAS_ATTACK_VALUE = 3.0f;//环境毒气单次攻击值
	[System.NonSerialized]
	public static float ENV_GAS_ATTACK_CD = 0.5f;//环境毒气攻击时间间隔
	[System.NonSerialized]
	public static UnityEngine.Color ENV_GAS_FADE_FLASH_COLOR = new U.Color(1.0f, 1.0f, 1.0f, 1.0f);//环境毒气失效变亮颜色
	/// <summary>
	/// Same white as ENV_GAS_FADE_FLASH_COLOR, but with alpha 0, so the two colors differ only in
	/// alpha.
	/// </summary>
	[System.NonSerialized]
	public static UnityEngine.Color ENV_GAS_FADE_FLASH_ORIGIN_COLOR = new U.Color(1.0f, 1.0f, 1.0f, 0.0f);//环境毒气失效变亮颜色
	[System.NonSerialized]
	public static float ENV_GAS_FADE_FLASH_UP_TIME = 2.0f;//环境毒气受击变亮上浮时间
	[System.NonSerialized]
	public static float ENV_GAS_FADE_FLASH_HOLD_TIME = 1000000000.0f;//环境毒气受击变亮停顿时间
	/// <summary>
	/// Has no initializer, so it holds the C# default of 0.0f; CORROSION_FADE_FLASH_DOWN_TIME is
	/// the same.
	/// </summary>
	[System.NonSerialized]
	public static float ENV_GAS_FADE_FLASH_DOWN_TIME;
	[System.NonSerialized]
	public static int ENV_GAS_FADE_FLASH_TIMES = 1;//环境毒气失效变亮次数
	[System.NonSerialized]
	public static int FREEZE_ARROW_COLLISION_RADIUS = 80;//冰冻箭碰撞检测半径
  [System.NonSerialized]
  public static int FREEZE_ARROW_LIMIT_RANGE = 2400;//冰冻箭飞行限制范围
  [System.NonSerialized]
  public static int MINER_COLLISION_RADIUS = 100;//矿物类动态物品碰撞检测半径，使用远程武器时攻击范围增幅为该值50%
  [System.NonSerialized]
  public static float CORROSION_CREATE_CD = 2.0f;//腐蚀液生成时间间隔
  [System.NonSerialized]
  public static float CORROSION_ACTIVE_RADIUS = 100;//腐蚀液激活半径
  /// <summary>
  /// Private, so it is read only through GET_CORROSION_ATTACK_VALUE, which applies the difficulty
  /// ratio.
  /// </summary>
  [System.NonSerialized]
  private static float CORROSION_ATTACK_VALUE = 3.0f;//腐蚀液单次攻击值
	/// <summary>
	/// Returns 3.0 times NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel]; for example, a ratio of
	/// 1.5 at that index gives 4.5. hardLevel must be a valid index into that list, or the indexer
	/// throws.
	/// </summary>
	public static float GET_CORROSION_ATTACK_VALUE(int hardLevel)
	{
		return CORROSION_ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel];
	}
  [System.NonSerialized]
  public static float CORROSION_EXITS_TIME = 10.0f;//腐蚀液存在时间
  [System.NonSerialized]
  public static float CORROSION_ATTACK_CD = 0.5f;//腐蚀液攻击时间间隔
  [System.NonSerialized]
  public static float CORROSION_SPEED_RATIO = 0.8f;//腐蚀液减速比例
  [System.NonSerialized]
  public static UnityEngine.Color CORROSION_FADE_FLASH_COLOR = new U.Color(1.0f, 1.0f, 1.0f, 0.05f);//腐蚀液失效变亮颜色
	[System.NonSerialized]
	public static float CORROSION_FADE_FLASH_UP_TIME = 2.0f;//腐蚀液受击变亮上浮时间
	[System.NonSerialized]
	public static float CORROSION_FADE_FLASH_HOLD_TIME = 0.1f;//腐蚀液受击变亮停顿时间
	[System.NonSerialized]
	public static float CORROSION_FADE_FLASH_DOWN_TIME;
	[System.NonSerialized]
	public static int CORROSION_FADE_FLASH_TIMES = 1;//腐蚀液受击闪烁失效变亮次数

}
