/*
 * Holds gameplay tuning constants as public static fields in three classes: one NPC kind, the
 * player, and particle effects. Difficulty-dependent NPC values are not stored directly. Small
 * getters multiply a private base value by a per-level ratio read from NPCData's lists, indexed by
 * the caller's hardLevel. Face animations are described by UV corner lists in pixels divided by
 * 256, plus parallel arrays of sequence start times and frame ids. The particle tables are
 * parallel arrays indexed by particle type id. None of the fields are readonly, so any assignment
 * at runtime changes the value for every reader.
 */
using UnityEngine;
using System;

/// <summary>
/// Serializable has no effect on these static fields, because serialization only writes instance
/// fields and this class declares none.
/// </summary>
[Serializable]
public class NPC_80_Data
{
	public static float NORMAL_MOVE_ANIMATION_SPEED = 66.0f; // 动画速度
	public static float MAX_NORMAL_MOVE_SPEED = 66.0f; // 最大移动速度
	/// <summary>
	/// The interaction radius spans 1 to 120. MOVE_K_PUSH_FACTOR is the spring constant meant for
	/// use inside this band.
	/// </summary>
	public static float MAX_MOVE_INTERACT_RADIUS = 120.0f; // 玩家对HSBoy的最大运动影响区域
	public static float MIN_MOVE_INTERACT_RADIUS = 1.0f; // 玩家对HSBoy的最小运动影响区域(只小于此之后HSBoy的速度会为0)
	public static float MOVE_K_PUSH_FACTOR = 866.0f; // 经过实验计算得到的影响区域不同半径时的弹力kx参数
	public static float ATTACK_FREEZING_TIME = 0.11f;
	/// <summary>
	/// Of the radii here, NEAR (45) is the smallest, then RUSH (90) and FAR (100), and all fit
	/// inside MAX_MOVE_INTERACT_RADIUS (120).
	/// </summary>
	public static float RUSH_ATTACK_RADIUS = 90.0f; // HSBOY的冲锋攻击范围，玩家如果在这个径向范围内的话就会对玩家发起冲锋攻击
	public static float NEAR_ATTACK_RADIUS = 45.0f; // HSBOY的近距离攻击范围，此范围内HSBOY会发起近距离攻击以使玩家远离它（在经过一段时间冲锋攻击之后才会发起近距离攻击）
	public static float FAR_ATTACK_RADIUS = 100.0f; // HSBOY的远距离攻击范围，此范围内HSBOY不会对玩家造成伤害
	public static float ATTACK_RANGE_Z_RATIO = 0.8f; // 计算玩家是否在HSBoy的攻击范围内的时候使用的计算z方向的缩小比例，这是因为由于视觉误差
	public static float RUSH_TO_ATTACK_SPEED = 800.0f;
	public static int CREATE_COLLISION_RADIUS = 60; // NPC出生判定碰撞半径
	public static int SHOOTING_COLLISION_RADIUS = 100; // NPC击中的判定范围

	/// <summary>
	/// Multiplies the base of 40 by NPCData.HARD_LEVEL_HP_RATIO_LIST[hardLevel]. A hardLevel
	/// outside that array's bounds throws IndexOutOfRangeException.
	/// </summary>
	public static float GET_HP_MAX_VALUE(int hardLevel) { return HP_MAX_VALUE * NPCData.HARD_LEVEL_HP_RATIO_LIST[hardLevel]; }
	private static float HP_MAX_VALUE = 40.0f; // NPC血量上限
	/// <summary>
	/// Scales the base attack of 0.75 by the same kind of per-level ratio, so the index rule of
	/// GET_HP_MAX_VALUE applies here too.
	/// </summary>
	public static float GET_ATTACK_VALUE(int hardLevel) { return ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel]; }
	private static float ATTACK_VALUE = 0.75f; // NPC攻击力
	/// <summary>
	/// Has no lookup table, only a threshold: levels 0 through 2 return 0.66666 and any level above
	/// 2 returns 0.33333. Negative levels also take 0.66666.
	/// </summary>
	public static float GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(int hardLevel) { return hardLevel > 2 ? PLAYER_SPEED_RATIO_UNDER_ATTACK : 0.66666f; }
	private static float PLAYER_SPEED_RATIO_UNDER_ATTACK = 0.33333f; // 玩家在受击时的移动速度比例
	/// <summary>
	/// The cast to int truncates toward zero. For example, a ratio of 1.0 gives 3.5, which becomes
	/// 3 experience, and a ratio of 2.0 gives exactly 7.
	/// </summary>
	public static int GET_KILL_NPC_EXP(int hardLevel) { return (int)(KILL_NPC_EXP * NPCData.HARD_LEVEL_EXP_RATIO_LIST[hardLevel]); }
	private static float KILL_NPC_EXP = 3.5f; // 击杀NPC获得的经验

	// 以下为NPC表情数据，通用
	public static float NPC_NORMAL_FACE_TIME = 0.1f; // NPC脸部状态的改变间隔
	/// <summary>
	/// Each face frame uses four corner UVs, and dividing pixels by 256 maps a 256-pixel texture
	/// into 0–1. For example, 175/256 ≈ 0.684. This list holds one frame, matching the single
	/// sequence entry below.
	/// </summary>
	public static Vector2[] NPC_NORMAL_FACE_UV_LIST = new Vector2[]{new Vector2(88.5f, 86.0f) / 256.0f,
		new Vector2(175.0f, 86.0f) / 256.0f,
		new Vector2(88.5f, 170.0f) / 256.0f,
		new Vector2(175.0f, 170.0f) / 256.0f}; // UV数据
	public static int NPC_NORMAL_FACE_ID = 10; // 面板的ID,只要UV变了就要改正确的ID
	/// <summary>
	/// new float[1] and new int[1] each give one zero element, so the face starts at frame 0 at
	/// time 0 and never switches.
	/// </summary>
	public static float[] NPC_NORMAL_FACE_SEQUENCE_TIME = new float[1]; // 不需要序列
	public static int[] NPC_NORMAL_FACE_SEQUENCE_ID = new int[1];

	public static float NPC_FLAP_FACE_TIME = 0.125f; // NPC脸部状态的改变间隔
	/// <summary>
	/// Eight UVs form two four-corner frames, matching the two ids {0, 1} in the sequence below.
	/// </summary>
	public static Vector2[] NPC_FLAP_FACE_UV_LIST = new Vector2[]{new Vector2(1.0f, 171.0f) / 256.0f,
		new Vector2(87.5f, 171.0f) / 256.0f,
		new Vector2(1.0f, 255.0f) / 256.0f,
		new Vector2(87.5f, 255.0f) / 256.0f,
		new Vector2(88.5f, 171.0f) / 256.0f,
		new Vector2(175.0f, 171.0f) / 256.0f,
		new Vector2(88.5f, 255.0f) / 256.0f,
		new Vector2(175.0f, 255.0f) / 256.0f};
	public static int NPC_FLAP_FACE_ID = 10; // 面板的ID
	/// <summary>
	/// Frame 1 starts 0.1 s into the 0.125 s cycle, so frame 0 shows for 0.1 s and frame 1 for the
	/// remaining 0.025 s.
	/// </summary>
	public static float[] NPC_FLAP_FACE_SEQUENCE_TIME = new float[]{0.0f, 0.1f};
	public static int[] NPC_FLAP_FACE_SEQUENCE_ID = new int[]{0, 1};

	public static float NPC_HIT_FACE_TIME = 1.0f; // NPC脸部状态的改变间隔
	/// <summary>
	/// Sixteen UVs form four frames, one for each of the ids 0–3 in NPC_HIT_FACE_SEQUENCE_ID.
	/// </summary>
	public static Vector2[] NPC_HIT_FACE_UV_LIST = new Vector2[]{new Vector2(1.0f, 86.0f) / 256.0f,
		new Vector2(87.5f, 86.0f) / 256.0f,
		new Vector2(1.0f, 170.0f) / 256.0f,
		new Vector2(87.5f, 170.0f) / 256.0f,
		new Vector2(88.5f, 171.0f) / 256.0f,
		new Vector2(175.0f, 171.0f) / 256.0f,
		new Vector2(88.5f, 255.0f) / 256.0f,
		new Vector2(175.0f, 255.0f) / 256.0f,
		new Vector2(1.0f, 171.0f) / 256.0f,
		new Vector2(87.5f, 171.0f) / 256.0f,
		new Vector2(1.0f, 255.0f) / 256.0f,
		new Vector2(87.5f, 255.0f) / 256.0f,
		new Vector2(88.5f, 171.0f) / 256.0f,
		new Vector2(175.0f, 171.0f) / 256.0f,
		new Vector2(88.5f, 255.0f) / 256.0f,
		new Vector2(175.0f, 255.0f) / 256.0f}; // UV数据
	public static int NPC_HIT_FACE_ID = 10; // 面板的ID
	/// <summary>
	/// Static initializers run in declaration order, so NPC_HIT_FACE_TIME is already 1.0 here,
	/// giving start times 0, 0.85, 0.9 and 0.975. Moving that field below this line would make
	/// every derived time 0.
	/// </summary>
	public static float[] NPC_HIT_FACE_SEQUENCE_TIME = new float[]{0.0f, NPC_HIT_FACE_TIME * 0.85f,
		 NPC_HIT_FACE_TIME * 0.9f,
		 NPC_HIT_FACE_TIME * 0.975f};
	public static int[] NPC_HIT_FACE_SEQUENCE_ID = new int[]{0, 1, 2, 3};

	public static float NPC_DIE_FACE_TIME = 99999.0f; // NPC脸部状态的改变间隔
	public static Vector2[] NPC_DIE_FACE_UV_LIST = new Vector2[]{new Vector2(1.0f, 1.0f) / 256.0f,
		new Vector2(87.5f, 1.0f) / 256.0f,
		new Vector2(1.0f, 85.0f) / 256.0f,
		new Vector2(87.5f, 85.0f) / 256.0f,}; // UV数据
	public static int NPC_DIE_FACE_ID = 10; // 面板的ID
	public static float[] NPC_DIE_FACE_SEQUENCE_TIME = new float[1];
	public static int[] NPC_DIE_FACE_SEQUENCE_ID = new int[1];
}

[Serializable]
public class PlayerData
{
	/// <summary>
	/// Unlike the NPC's movement values, this speed has no difficulty getter and applies at every
	/// level.
	/// </summary>
	public static float MOVE_SPEED = 250; // 玩家的绝对速度

	// 受击闪烁效果
	public static Color HIT_FLASH_COLOR = new Color(1.0f, 0.078f, 0.165f, 1.0f); // 受击闪烁颜色
	/// <summary>
	/// One hit flash lasts 0.04 + 0.04 + 0.04 = 0.12 s, and HIT_FLASH_TIMES plays it once.
	/// </summary>
	public static float HIT_FLASH_UP_TIME = 0.04f; // 受击闪烁淡入
	public static float HIT_FLASH_HOLD_TIME = 0.04f; // 受击闪烁保持
	public static float HIT_FLASH_DOWN_TIME = 0.04f; // 受击闪烁淡出
	public static int HIT_FLASH_TIMES = 1;

	// 绿血特效
	public static Color GOOD_FLASH_COLOR = new Color(1.0f, 0.941f, 0.427f, 1.0f); // 闪烁颜色
	/// <summary>
	/// Each flash lasts 0.09 s, and GOOD_FLASH_TIMES = 2 repeats it, for about 0.18 s in all. The
	/// medic flash below uses the same timing with a different colour.
	/// </summary>
	public static float GOOD_FLASH_UP_TIME = 0.03f; // 闪烁淡入
	public static float GOOD_FLASH_HOLD_TIME = 0.03f; // 闪烁保持
	public static float GOOD_FLASH_DOWN_TIME = 0.03f; // 闪烁淡出
	public static int GOOD_FLASH_TIMES = 2;

	// 医疗包效果
	public static Color MEDIC_FLASH_COLOR = new Color(0.324f, 0.804f, 1.0f, 1.0f); // 闪烁颜色
	public static float MEDIC_FLASH_UP_TIME = 0.03f; // 闪烁淡入
	public static float MEDIC_FLASH_HOLD_TIME = 0.03f; // 闪烁保持
	public static float MEDIC_FLASH_DOWN_TIME = 0.03f; // 闪烁淡出
	public static int MEDIC_FLASH_TIMES = 2;

	// 玩家受击角色摇动
	public static Vector2 HIT_POSITION_LEFT_RIGHT = new Vector2(-15,15); // 面板中左右每个瞬间都是瞬时抖动到这个范围内的窗口
	/// <summary>
	/// Each of these Vector2 pairs gives a lower and an upper bound, -15 to 15 horizontally and 70
	/// to 120 vertically.
	/// </summary>
	public static Vector2 HIT_POSITION_TOP_BOTTOM = new Vector2(70,120); // 面板中上下每个瞬间都是瞬时抖动到这个范围内的窗口

	// 玩家受击血液特效
	public static float BITE_BLOOD_WITH_DROP_BLOOD_MAX_NUM = 2.4f; // 玩家受击喷出血液时最多掉血上限，如果大于此上限则会停止血液特效(但仍然掉血)

	/// <summary>
	/// Stored as a lower and an upper bound, from 200 to 600.
	/// </summary>
	public static Vector2 MISS_RANGE = new Vector2(200,600); // 在此范围内将会触发MISS

	// 玩家开火
	public static string GUN_FIRE_VIEW_PATH = "Effect/GunFire/GunEffect_04";
	public static int CORE_FIRE_TYPE_NUM = 2; // 单个NPC死亡时核心火花的数目
	public static int LINE_FIRE_TOTAL_NUM = 5; // 一次点击产生的单个NPC死亡时的十字线火花数目
	/// <summary>
	/// Has the same value as NPC_80_Data.SHOOTING_COLLISION_RADIUS, but the two are separate
	/// fields, so changing one does not change the other.
	/// </summary>
	public static int SHOOTING_COLLISION_RADIUS = 100; // NPC击中的判定范围

	// 以下为剪刀手面板数据
	// 通用数据
	public static float PLAYER_NORMAL_FACE_TIME = 0.1f; // 玩家脸部状态的改变间隔
	/// <summary>
	/// The player UV arrays are only allocated here, with 4, 8 and 20 elements, and no values are
	/// filled in. Their sizes still follow the four-corners-per-frame pattern of the sequence ids.
	/// </summary>
	public static Vector2[] PLAYER_NORMAL_FACE_UV_LIST = new Vector2[4]; // UV数据
	public static int PLAYER_NORMAL_FACE_ID = 29; // 面板的ID
	public static float[] PLAYER_NORMAL_FACE_SEQUENCE_TIME = new float[1];
	public static int[] PLAYER_NORMAL_FACE_SEQUENCE_ID = new int[1];

	public static float PLAYER_FLAP1_FACE_TIME = 0.125f; // 玩家脸部状态的改变间隔
	public static Vector2[] PLAYER_FLAP1_FACE_UV_LIST = new Vector2[8]; // UV数据
	public static int PLAYER_FLAP1_FACE_ID = 29; // 面板的ID
	public static float[] PLAYER_FLAP1_FACE_SEQUENCE_TIME = new float[]{0.0f, 0.1f};
	public static int[] PLAYER_FLAP1_FACE_SEQUENCE_ID = new int[]{0, 1};

	public static float PLAYER_FLAP2_FACE_TIME = 1.125f; // 玩家脸部状态的改变间隔
	public static Vector2[] PLAYER_FLAP2_FACE_UV_LIST = new Vector2[20]; // UV数据
	public static int PLAYER_FLAP2_FACE_ID = 29; // 面板的ID
	/// <summary>
	/// Five start times match five frames (20 UVs). Frames 2 and 3 begin at 0.125 s and 1.0 s, so
	/// frame 2 holds for most of the 1.125 s cycle.
	/// </summary>
	public static float[] PLAYER_FLAP2_FACE_SEQUENCE_TIME = new float[]{0.0f, 0.1f,
		0.125f,
		1.0f,
		1.1f};
	public static int[] PLAYER_FLAP2_FACE_SEQUENCE_ID = new int[]{0, 1, 2, 3, 4};

	/// <summary>
	/// The sniper face has no UV list in this class, unlike the other player faces.
	/// </summary>
	public static float PLAYER_SNIPER_FACE_TIME = 0.1f; // 玩家脸部状态的改变间隔
	public static int PLAYER_SNIPER_FACE_ID = 29; // 面板的ID
	public static float[] PLAYER_SNIPER_FACE_SEQUENCE_TIME = new float[1];
	public static int[] PLAYER_SNIPER_FACE_SEQUENCE_ID = new int[1];

	public static float PLAYER_HIT_FACE_TIME = 0.3f; // 玩家脸部状态的改变间隔
	public static Vector2[] PLAYER_HIT_FACE_UV_LIST = new Vector2[4]; // UV数据
	public static int PLAYER_HIT_FACE_ID = 29; // 面板的ID
	public static float[] PLAYER_HIT_FACE_SEQUENCE_TIME = new float[1];
	public static int[] PLAYER_HIT_FACE_SEQUENCE_ID = new int[1];

	public static float PLAYER_DIE_FACE_TIME = 99999.0f; // 玩家脸部状态的改变间隔
	public static Vector2[] PLAYER_DIE_FACE_UV_LIST = new Vector2[4]; // UV数据
	public static int PLAYER_DIE_FACE_ID = 29; // 面板的ID
	public static float[] PLAYER_DIE_FACE_SEQUENCE_TIME = new float[1];
	public static int[] PLAYER_DIE_FACE_SEQUENCE_ID = new int[1];

	public static Vector3 PLAYER_PARTICLE_SHIFT = new Vector3(0,100.0f,-10.0f); // 由于受击摆动的缘故，因此摇动之后玩家的位置被保存了下来，要造成新的随机误差，借助此常量
	public static float CAMERA_SHAKE_TIME = 0.2f; // 玩家受击时的震动时间
	/// <summary>
	/// Evaluating this triggers BasicCamera's static initialization during PlayerData's own. The
	/// range is twice that class's CAMERA_SHAKE_RATIO.
	/// </summary>
	public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 2.0f; // 玩家受击时震动单次摆动距离
}

[Serializable]
public class ParticleData
{
	public static string PARTICLE_VIEW_01_PATH = "Effect/Particle/BloodEffect_V2_Rebuild_05"; // 血花等各种粒子地址
	public static string PARTICLE_VIEW_02_PATH = "Effect/Particle/ExplodeNPCEffect"; // NPC爆炸特效地址
	public static string PARTICLE_VIEW_03_PATH = "Effect/Particle/RPGSmoke"; // RPG火箭特效地址
	public static string PARTICLE_VIEW_04_PATH = "Effect/Particle/FreezeSmoke"; // Freeze Smoke
	public static string PARTICLE_VIEW_05_PATH = "Effect/Particle/FreezeExplodeEffect"; // Freeze Explode
	public static string PARTICLE_VIEW_06_PATH = "Effect/Particle/SpraySmokeEffect"; // Spray Smoke
	public static string PARTICLE_VIEW_07_PATH = "Effect/Particle/TeslaEffect"; // Spray Tesla Load
	public static string PARTICLE_VIEW_08_PATH = "Effect/Particle/DummyExplodeEffect"; // Dummy Explode
	public static string PARTICLE_VIEW_09_PATH = "Effect/Particle/NPCBombEffect"; // NPC Bomb Explode
	public static string PARTICLE_VIEW_01_RESTRICT_TEXTURE_PATH = "Restrict/Blood_V2_05"; // 血花等各种粒子地址
	/// <summary>
	/// Type ids run from 1 to 21. PARTICLE_ENTITY_NUM, PARTICLE_META_NUM, PARTICLE_ANIMATION_NAME
	/// and PARTICLE_ANIMATION_TIME each hold 22 entries indexed directly by id, with slot 0 unused.
	/// Adding a type means raising this count and extending all four arrays.
	/// </summary>
	public static int PARTICLE_TYPE_NUM = 21; // 特效种类总数
	public static int SINGLE_BLOOD_TYPE = 1; // 单次NPC掉血的特效
	public static int CENTER_BLOOD_TYPE = 2; // 从NPC爆体形成血液的效果
	public static int SHOOT_BLOOD_TYPE = 3; // 枪击到NPC的特效
	public static int SINGLE_MEAT_BLOOD_TYPE = 4; // 单个NPC死亡时飞出的四种肉
	public static int SINGLE_SOLID_BLOOD_TYPE = 5; // 单个NPC死亡时破碎血模型飞出的碎片
	public static int SINGLE_SOLID_GROUND_TYPE = 6; // 单个NPC死亡时破碎血模型飞出的碎片，然后停留在地面上(一个单位停留5秒钟后消失)
	public static int BORN_EFFECT_TYPE = 7; // NPC出生市所需要的特效
	public static int EXPLODE_EFFECT_TYPE = 8; // 双管爆炸效果(kboom)
	public static int EXPLODE_NPC_EFFECT_TYPE = 9; // NPC死亡时的尸体爆炸效果
	public static int RPGSMOKE_TYPE = 10; // RPG火箭时应出的特效
	public static int SHADOW_TYPE = 11; // NPC的影子，用以做镜子效果
	public static int BULLET_SHELL_TYPE = 12; // 子弹壳
	public static int FREEZE_SOLID_TYPE = 13; // Freeze模型碎片
	public static int FREEZE_SMOKE_TYPE = 14; // Freeze Smoke
	public static int FREEZE_EXPLODE_TYPE = 15; // Freeze Explode
	public static int SPRAY_SMOKE_TYPE = 16; // Spray Smoke
	public static int TESLA_EXPLODE_TYPE = 17; // Spray Tesla Load
	public static int DUMMY_EXPLODE_TYPE = 18; // Dummy Explode
	public static int NPC_BMOB_EXPLODE_TYPE = 19; // NPC Explode to two more NPCs (our first enemies in Holiday_Shooter game)
	public static int POSION_SOLID_TYPE = 20; // NPC Meat from Kboo effect
	public static int POSION_SINGLE_BLOOD_TYPE = 21; // NPC Blood from kboom effect
	// 从PARTICLE VIEW_ID = 1从1开始一直记数到PARTICLE_VIEW_NUM-1的整个过程中的每个PARTICLE_VIEW的元素的数目，0号位置空，防止数组越界
	public static int[] PARTICLE_ENTITY_NUM = new int[]{0, 32, 8, 8, 4, 8, 30, 8, 4, 4, 2, 32, 16, 15, 2, 4, 4, 3, 3, 3, 12, 12};
	// 从META VIEW_ID = 1从1开始一直记数到META_VIEW_NUM-1的整个过程中的每个PARTICLE_VIEW的元素的数目，0号位置空，防止数组越界
	public static int[] PARTICLE_META_NUM = new int[]{0, 2, 3, 3, 1, 2, 3, 1, 1, 1, 1, 1, 1, 5, 1, 1, 1, 1, 1, 1, 4, 2};
	// 每个数组分别为粒子名称，之前最后一个prefab的名称加上整个数组一直到此数组时看还有多少META_VIEW(prefab)
	// 若对应于Animation中不需要动画的请对应设定为“null”，对应于字典文件时则为0.0f
	public static string[] PARTICLE_ANIMATION_NAME = new string[]{null,null,"BloodSplash","BloodSplash",null,null, null, "BornEffect", "ExplodeEffect", "ExplodeNPCEffect", "RPGSmoke", null, null, null, "FreezeSmoke", "FreezeExplode", "SpraySmoke", "TeslaEffect", "DummyExplode", "NPCBombEffectAni", null, null};
	/// <summary>
	/// Must stay aligned with PARTICLE_ANIMATION_NAME entry by entry, because both are read with
	/// the same type id.
	/// </summary>
	public static float[] PARTICLE_ANIMATION_TIME = new float[]{0.0f,0.0f,0.333f,0.333f,0.0f,0.0f,0.0f,1.334f, 2.0f, 2.0f, 0.84f, 0.0f, 0.0f, 0.0f, 0.84f, 1.5f, 0.84f, 0.333f, 2.0f, 1.17f, 0, 0};

	// 各种粒子特效关键数据
	// 速度范围
	public static int SMALL_X_RANGE = 0;
	public static int MEDIUM_X_RANGE = 1;
	public static int LARGE_X_RANGE = 2;
	/// <summary>
	/// SMALL, MEDIUM and LARGE (0, 1, 2) index this array. For example, MEDIUM_X_RANGE picks
	/// 100–300, and the Y ranges below use the same scheme.
	/// </summary>
	public static Vector2[] X_INIT_SPEED_RANGE = new Vector2[]{new Vector2(0,150), new Vector2(100,300), new Vector2(100,1000)};

	public static int SMALL_Y_RANGE = 0;
	public static int MEDIUM_Y_RANGE = 1;
	public static int LARGE_Y_RANGE = 2;
	public static Vector2[] Y_INIT_SPEED_RANGE = new Vector2[]{new Vector2(150,300), new Vector2(300,600), new Vector2(600,1200)};

	/// <summary>
	/// A single range with no size indices, running from -240 to 240.
	/// </summary>
	public static Vector2 Z_INIT_SPEED_RANGE = new Vector2(-240,240);

	public static Vector2 FINAL_SCALE_RANGE = new Vector2(0.5f,1.3f);
	public static Vector2 START_SCALE_RANGE = new Vector2(0.3f,0.5f);
	/// <summary>
	/// Particles start at a scale in START_SCALE_RANGE and grow at this rate toward a value in
	/// FINAL_SCALE_RANGE.
	/// </summary>
	public static float SCALE_INCREASE_SPEED = 5.2f;

	public static int GRAVITY = -4000;
	/// <summary>
	/// The int cast truncates 1.5 to 1.
	/// </summary>
	public static int FLOOR_BLOOD_EXIST_TIME = (int) 1.5f;

	public static int SOLID_PARTICLE_ROTATE_SPEED = 360;
	public static float SOLID_PARTICLE_VELOCITY_SLOW_RATIO = 0.618f; // 半衰期0.618
	/// <summary>
	/// Works together with SOLID_PARTICLE_VELOCITY_SLOW_RATIO: with a ratio of 0.618, velocity
	/// after three bounces is 0.618³ ≈ 0.236 of its starting value.
	/// </summary>
	public static int SOLID_PARTICLE_HIT_GROUND_LIMITED_TIMES = 3; // SOLID PARTICLE弹跳最多次数

	public static Color BORN_FLASH_COLOR = new Color(1, 1, 1, 0.1f); // flash颜色
	public static float BORN_FLASH_UP_TIME = 0.7f; // flash淡入时间
	public static float BORN_FLASH_HOLD_TIME = 0.1f; // flash保持时间
	public static float BORN_FLASH_DOWN_TIME = 0.0f; // flash淡出时间
	public static int BORN_FLASH_TIMES = 1; // 爆炸效果将会一闪一闪的闪烁1次，目前只有kboom爆炸效果会使用

	/// <summary>
	/// 0f / 256.0f is 0, so this colour starts fully transparent. The bomb, RPG, ground and
	/// NPC-bomb flashes below use the same colour and differ only in fade-in time.
	/// </summary>
	public static Color CONTAINER_EXPLODE_FLASH_COLOR = new Color(1, 1, 1, 0f / 256.0f); // flash颜色
	public static float CONTAINER_EXPLODE_FLASH_UP_TIME = 0.5f; // flash淡入时间
	public static float CONTAINER_EXPLODE_FLASH_HOLD_TIME = 1.0f; // flash保持时间
	public static float CONTAINER_EXPLODE_FLASH_DOWN_TIME = 0.0f; // flash淡出时间
	public static int CONTAINER_EXPLODE_FLASH_TIMES = 1; // 爆炸效果将会一闪一闪的闪烁1次，目前只有kboom爆炸效果会使用

	public static Color BOMB_EXPLODE_FLASH_COLOR = new Color(1, 1, 1, 0f / 256.0f); // flash颜色
	public static float BOMB_EXPLODE_FLASH_UP_TIME = 0.6f; // flash淡入时间
	public static float BOMB_EXPLODE_FLASH_HOLD_TIME = 1.0f; // flash保持时间
	public static float BOMB_EXPLODE_FLASH_DOWN_TIME = 0.0f; // flash淡出时间
	public static int BOMB_EXPLODE_FLASH_TIMES = 1; // 爆炸效果将会一闪一闪的闪烁1次，目前只有kboom爆炸效果会使用

	public static Color RPG_EXPLODE_FLASH_COLOR = new Color(1, 1, 1, 0f / 256.0f); // flash颜色
	public static float RPG_EXPLODE_FLASH_UP_TIME = 1.0f; // flash淡入时间
	public static float RPG_EXPLODE_FLASH_HOLD_TIME = 1.0f; // flash保持时间
	public static float RPG_EXPLODE_FLASH_DOWN_TIME = 0.0f; // flash淡出时间
	public static int RPG_EXPLODE_FLASH_TIMES = 1; // 爆炸效果将会一闪一闪的闪烁1次，目前只有kboom爆炸效果会使用

	public static Color GROUND_EXPLODE_FLASH_COLOR = new Color(1, 1, 1, 0f / 256.0f); // flash颜色
	public static float GROUND_EXPLODE_FLASH_UP_TIME = 1.2f; // flash淡入时间
	public static float GROUND_EXPLODE_FLASH_HOLD_TIME = 1.0f; // flash保持时间
	public static float GROUND_EXPLODE_FLASH_DOWN_TIME = 0.0f; // flash淡出时间
	public static int GROUND_EXPLODE_FLASH_TIMES = 1; // 爆炸效果将会一闪一闪的闪烁1次，目前只有kboom爆炸效果会使用

	/// <summary>
	/// Unity draws higher queues later, and 3100 comes after the standard Transparent queue of
	/// 3000.
	/// </summary>
	public static int PURE_PARTICLE_RENERDER_QUEUE = 3100; // 公共特效的RenderQueue

	public static Color NPC_BOMB_EXPLODE_FLASH_COLOR = new Color(1, 1, 1, 0f / 256.0f); // flash颜色
	public static float NPC_BOMB_EXPLODE_FLASH_UP_TIME = 0.34f; // flash淡入时间
	public static float NPC_BOMB_EXPLODE_FLASH_HOLD_TIME = 1.0f; // flash保持时间
	public static float NPC_BOMB_EXPLODE_FLASH_DOWN_TIME = 0.0f; // flash淡出时间
	public static int NPC_BOMB_EXPLODE_FLASH_TIMES = 1; // 爆炸效果将会一闪一闪的闪烁1次，目前只有kboom爆炸效果会使用
}
