/*
 * Holds the static tuning table for enemy NPCs. It defines NPC type ids 1–10 and elite ids 1–14,
 * resource paths indexed by type id, and per-elite timings, radii and damage. It also holds
 * 100-entry multiplier tables indexed by hard level. The GET_ methods combine a private base value
 * with a hard-level table entry or a type-specific factor, so callers pass a type id from the
 * constants and a hardLevel of 0–99. Every field is static and not readonly, so any assignment
 * changes the value for every reader.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// The type is marked serializable, but every member is static, so a serialized instance carries
/// none of these values.
/// </summary>
[Serializable]
public class NPCData
{
    //NPC
    [NonSerialized]
    public static int NPC_TYPE_NUM = 10;
    /// <summary>
    /// NPC type ids run 1 to 10 with no gaps, matching NPC_TYPE_NUM. 0 is not a type and is the
    /// placeholder slot in every length-11 array indexed by type id.
    /// </summary>
    [NonSerialized]
    public static int NPC_01_TYPE = 1;
    [NonSerialized]
    public static int NPC_02_TYPE = 2;
    [NonSerialized]
    public static int NPC_10_TYPE = 3;
    [NonSerialized]
    public static int NPC_20_TYPE = 4;
    [NonSerialized]
    public static int NPC_30_TYPE = 5;
    [NonSerialized]
    public static int NPC_40_TYPE = 6;
    [NonSerialized]
    public static int NPC_50_TYPE = 7;
    [NonSerialized]
    public static int NPC_TYPE_50 = NPC_50_TYPE;
    [NonSerialized]
    public static int NPC_60_TYPE = 8;
    [NonSerialized]
    public static int NPC_70_TYPE = 9;
    [NonSerialized]
    public static int NPC_80_TYPE = 10;



    /// <summary>
    /// Indexed directly by type id, e.g. RESOURCES_PATH[NPC_10_TYPE] is RESOURCES_PATH[3]. The
    /// empty first entry keeps id 0 from naming a resource. A new type id needs an entry appended
    /// here and in each other length-11 array.
    /// </summary>
    [NonSerialized]
    public static string[] RESOURCES_PATH = { string.Empty, "NPC/NPC_01_Step_07", "NPC/NPC_02_Step_01", "NPC/NPC_10_Step_02", "NPC/NPC_20_Step_01", "NPC/NPC_30_Step_01", "NPC/NPC_40_Step_01", "NPC/NPC_50_Step_01", "NPC/NPC_60_Step_02", "NPC/NPC_70_Step_01", "NPC/NPC_80_Step_00" };
    /// <summary>
    /// Types 1 and 2 share the same face resource; every other type has its own, in type-id order.
    /// </summary>
    [NonSerialized]
    public static string[] NPC_BUBBLE_FACE_RESOURCES_PATH = { string.Empty, "NPC/NPC_01_Face", "NPC/NPC_01_Face", "NPC/NPC_10_Face", "NPC/NPC_20_Face", "NPC/NPC_30_Face", "NPC/NPC_40_Face", "NPC/NPC_50_Face", "NPC/NPC_60_Face", "NPC/NPC_70_Face", "NPC/NPC_80_Face" };

    /// <summary>
    /// Maps a type id to its freeze resource; status matters only for NPC_40_TYPE. Type 2
    /// (NPC_02_TYPE) has no branch, so it reaches the final throw, as does any id outside 1–10.
    /// </summary>
    public static string GET_NPC_FREEZE_RESOURCES_PATH(int npcType, int status)
    {
        // Every branch below either assigns a path or throws, so the empty starting value is never
        // returned.
        string result = string.Empty;
        if (npcType == NPC_01_TYPE)
        {
            result = "NPC/NPC_Freeze_01";
        }
        else if (npcType == NPC_10_TYPE)
        {
            result = "NPC/NPC_Freeze_10";
        }
        else if (npcType == NPC_20_TYPE)
        {
            result = "NPC/NPC_Freeze_20";
        }
        else if (npcType == NPC_30_TYPE)
        {
            result = "NPC/NPC_Freeze_30";
        }
        else if (npcType == NPC_40_TYPE)
        {
            // NPC_40_TYPE has three freeze variants chosen by status 1–3. A status of 0 or above 3
            // throws rather than falling back to a default.
            if (status == 1)
            {
                result = "NPC/NPC_Freeze_40_1";
            }
            else if (status == 2)
            {
                result = "NPC/NPC_Freeze_40_2";
            }
            else if (status == 3)
            {
                result = "NPC/NPC_Freeze_40_3";
            }
            else
            {
                throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
            }
        }
        else if (npcType == NPC_50_TYPE)
        {
            result = "NPC/NPC_Freeze_50";
        }
        else if (npcType == NPC_60_TYPE)
        {
            result = "NPC/NPC_Freeze_60";
        }
        else if (npcType == NPC_70_TYPE)
        {
            result = "NPC/NPC_Freeze_70";
        }
        else if (npcType == NPC_80_TYPE)
        {
            result = "NPC/NPC_Freeze_80";
        }
        else
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        return result;
    }
    /// <summary>
    /// Elite ids 1–14 are a separate numbering from NPC type ids. Both start at 1, so only the
    /// parameter name tells which kind an int is.
    /// </summary>
    [NonSerialized]
    public static int ELITE_TYPE_NUM = 14;
    [NonSerialized]
    public static int HARD_SKIN_ELITE = 1;
    [NonSerialized]
    public static int FAST_RUNNER_ELITE = 2;
    [NonSerialized]
    public static int POWER_UP_ELITE = 3;
    [NonSerialized]
    public static int GAS_ELITE = 4;
    [NonSerialized]
    public static int CORROSION_ELITE = 5;
    [NonSerialized]
    public static int RETREAT_ELITE = 6;
    [NonSerialized]
    public static int TELEPORT_ELITE = 7;
    [NonSerialized]
    public static int STRONG_ELITE = 8;
    [NonSerialized]
    public static int CHAOS_ELITE = 9;
    [NonSerialized]
    public static int HALT_ELITE = 10;
    [NonSerialized]
    public static int STAB_ELITE = 11;
    [NonSerialized]
    public static int BOMB_ELITE = 12;
    [NonSerialized]
    public static int THROW_ELITE = 13;
    [NonSerialized]
    public static int MIRROR_ELITE = 14;

    [NonSerialized]
    public static float HARD_SKIN_DECREASE_RATIO = 0.4f;
    [NonSerialized]
    public static float HARD_SKIN_RETREAT_RATIO = 0.5f;
    [NonSerialized]
    private static float FAST_RUNNER_SPEED_INCREASE_RATIO = 0.9f;
    /// <summary>
    /// Halves the 0.9 base for NPC_20_TYPE (id 4), giving 0.45; every other type id gets 0.9.
    /// </summary>
    public static float GET_FAST_RUNNER_SPEED_INCREASE_RATIO(int npcTypeID, int hardLevel)
    {
        float result = FAST_RUNNER_SPEED_INCREASE_RATIO;
        if (npcTypeID == NPC_20_TYPE)
        {
            result *= 0.5f;
        }
        return result;
    }
    [NonSerialized]
    public static float POWER_UP_INCREASE_RATIO = 1f;

    [NonSerialized]
    public static float GAS_ACTIVE_RADIUS = 210f;
    [NonSerialized]
    private static float GAS_ATTACK_VALUE = 3f;
    /// <summary>
    /// Scales the private base 3 by the attack table entry at hardLevel, e.g. hardLevel 3 gives 3 ×
    /// 1.21 = 3.63. A hardLevel outside 0–99 throws IndexOutOfRangeException from the lookup. The
    /// table is declared further down, which works because it is read only when the method runs,
    /// after all static fields are set.
    /// </summary>
    public static float GET_GAS_ATTACK_VALUE(int hardLevel)
    {
        return GAS_ATTACK_VALUE * HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel];
    }
    [NonSerialized]
    public static float GAS_ATTACK_CD = 0.5f;
    [NonSerialized]
    public static float GAS_EXITS_TIME_AFTER_NPC_DIE = 5f;
    [NonSerialized]
    public static Color GAS_FADE_FLASH_COLOR = new Color(1f, 1f, 1f, 0.05f);
    /// <summary>
    /// Derived from GAS_EXITS_TIME_AFTER_NPC_DIE, giving 4.9. It must stay below that field,
    /// because initializers run top to bottom; placed earlier, it would read 0 and become -0.1.
    /// </summary>
    [NonSerialized]
    public static float GAS_FADE_FLASH_UP_TIME = GAS_EXITS_TIME_AFTER_NPC_DIE - 0.1f;

    [NonSerialized]
    public static float GAS_FADE_FLASH_HOLD_TIME = 1f;
    [NonSerialized]
    public static int GAS_FADE_FLASH_TIMES = 1;
    [NonSerialized]
    public static float GAS_FADE_FLASH_DOWN_TIME = 0f;

    [NonSerialized]
    public static float CORROSION_CREATE_CD = 2f;
    [NonSerialized]
    public static float CORROSION_ACTIVE_RADIUS = 100;
    [NonSerialized]
    private static float CORROSION_ATTACK_VALUE = 3f;
    /// <summary>
    /// Same pattern as the gas damage: base 3 times the attack table entry, so hardLevel 10 gives 3
    /// × 2.36 = 7.08.
    /// </summary>
    public static float GET_CORROSION_ATTACK_VALUE(int hardLevel)
    {
        return CORROSION_ATTACK_VALUE * HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel];
    }
    [NonSerialized]
    public static float CORROSION_EXITS_TIME = 10f;
    [NonSerialized]
    public static float CORROSION_ATTACK_CD = 0.5f;
    [NonSerialized]
    public static float CORROSION_SPEED_RATIO = 0.8f;
    [NonSerialized]
    public static Color CORROSION_FADE_FLASH_COLOR = new Color(1f, 1f, 1f, 0.05f);
    [NonSerialized]
    public static float CORROSION_FADE_FLASH_UP_TIME = 2f;
    [NonSerialized]
    public static float CORROSION_FADE_FLASH_HOLD_TIME = 0.1f;
    [NonSerialized]
    public static int CORROSION_FADE_FLASH_TIMES = 1;
    [NonSerialized]
    public static float CORROSION_FADE_FLASH_DOWN_TIME = 0f;

    [NonSerialized]
    public static int RETREAT_DISTANCE = 150;
    [NonSerialized]
    public static float RETREAT_FREEZE_TIME = 0.5f;
    [NonSerialized]
    public static float RETREAT_POWER = 12;

    [NonSerialized]
    public static float TELEPORT_CD = 3f;
    [NonSerialized]
    public static float TELEPORT_RADIUS_MIN = 80;
    [NonSerialized]
    public static float TELEPORT_RADIUS_MAX = 180;
    [NonSerialized]
    public static float TELEPORT_ANGLE_MIN = 1.88495559f;
    [NonSerialized]
    public static float TELEPORT_ANGLE_MAX = 4.3982296f;
    [NonSerialized]
    public static float TELEPORT_DISTANCE_MAX = 250;

    [NonSerialized]
    private static float STRONG_HP_INCREASE_RATIO = 14f;
    /// <summary>
    /// Reads the strong-elite HP table at hardLevel, then scales it by type: 0.75 for NPC_20_TYPE
    /// and NPC_40_TYPE, 0.6 for NPC_70_TYPE, unchanged otherwise. E.g. hardLevel 4 with type 4
    /// gives 9 × 0.75 = 6.75; hardLevel 20 with type 9 gives 14 × 0.6 = 8.4.
    /// </summary>
    public static float GET_STRONG_HP_INCREASE_RATIO(int npcTypeID, int hardLevel)
    {
        float result = HARD_LEVEL_STRONG_ELITE_HP_RATIO_LIST[hardLevel];
        if (npcTypeID == NPC_20_TYPE)
        {
            result *= 0.75f;
        }
        else if (npcTypeID == NPC_70_TYPE)
        {
            result *= 0.6f;
        }
        else if (npcTypeID == NPC_40_TYPE)
        {
            result *= 0.75f;
        }
        return result;
    }
    [NonSerialized]
    public static float STRONG_ATTACK_INCREASE_RATIO = 1.4f;
    [NonSerialized]
    public static float STRONG_EXP_INCREASE_RATIO = 9f;
    [NonSerialized]
    public static float STRONG_RETREAT_RATIO = 0.5f;
    [NonSerialized]
    public static float STRONG_SLOW_RATIO = 0.5f;
    [NonSerialized]
    public static float STRONG_WEAPON_FREEZE_RATIO = 0.4f;

    [NonSerialized]
    public static float CHAOS_CD = 6f;
    [NonSerialized]
    public static float CHAOS_FREEZE_TIME = 3f;
    [NonSerialized]
    public static float CHAOS_RANGE = 700;

    [NonSerialized]
    public static float HALT_CD = 4f;
    [NonSerialized]
    public static float HALT_FREEZE_TIME = 1.333333f;
    [NonSerialized]
    public static float HALT_RANGE = 500;

    [NonSerialized]
    public static float STAB_CD = 6f;
    [NonSerialized]
    public static float STAB_ACTIVE_TIME = 3f;
    [NonSerialized]
    public static float STAB_RATIO = 0.15f;

    [NonSerialized]
    public static float BOMB_CD = 4f;
    [NonSerialized]
    public static int BOMB_TOTAL_NUMBER = 4;
    [NonSerialized]
    public static float BOMB_INTERVAL_TIME = 0.5f;
    [NonSerialized]
    public static float BOMB_CREATE_RADIUS_MAX = 400f;
    [NonSerialized]
    public static float BOMB_CREATE_RADIUS_MIN = 200f;
    [NonSerialized]
    public static float BOMB_ATTACK_RADIUS = 160;
    [NonSerialized]
    private static float BOMB_ATTACK = 90;
    /// <summary>
    /// Base 90 scaled by the attack table, so hardLevel 2 gives 90 × 1.1 = 99.
    /// </summary>
    public static float GET_BOMB_ATTACK_VALUE(int hardLevel)
    {
        return BOMB_ATTACK * HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel];
    }
    [NonSerialized]
    private static float BOMB_ATTACK_MIN = 10;
    /// <summary>
    /// Floor counterpart with base 10, giving 11 at hardLevel 2. Both methods use the same
    /// multiplier, so maximum and minimum keep a 9:1 ratio at every level.
    /// </summary>
    public static float GET_BOMB_ATTACK_MIN_VALUE(int hardLevel)
    {
        return BOMB_ATTACK_MIN * HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel];
    }
    [NonSerialized]
    public static float BOMB_EXIST_TIME = 3f;

    [NonSerialized]
    public static float THROW_CD = 2f;
    [NonSerialized]
    public static int THROW_TOTAL_NUMBER = 3;
    [NonSerialized]
    public static float THROW_INTERVAL_TIME = 0.2f;
    [NonSerialized]
    public static float THROW_RADIUS_MAX = 1200f;
    [NonSerialized]
    public static float THROW_RADIUS_MIN = 480f;
    [NonSerialized]
    public static float THROW_RANDOM_RADIUS = 80f;
    [NonSerialized]
    public static float THROW_ATTACK_RADIUS = 100;
    [NonSerialized]
    private static float THROW_ATTACK = 12;
    [NonSerialized]
    private static float THROW_ATTACK_MIN = 8;
    /// <summary>
    /// Base 12 times the attack multiplier, e.g. hardLevel 5 gives 12 × 1.46 = 17.52. The minimum
    /// below gives 8 × 1.46 = 11.68 at that level.
    /// </summary>
    public static float GET_THROW_ATTACK_VALUE(int hardLevel)
    {
        return THROW_ATTACK * HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel];
    }
    public static float GET_THROW_ATTACK_MIN_VALUE(int hardLevel)
    {
        return THROW_ATTACK_MIN * HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel];
    }
    [NonSerialized]
    public static float THROW_BORN_Y = 240f;
    [NonSerialized]
    public static float THROW_SHADOW_RATIO = 0.6f;
    [NonSerialized]
    public static float THROW_DROP_TIME = 1f;
    /// <summary>
    /// Negative, so it accelerates along -y.
    /// </summary>
    [NonSerialized]
    public static float THROW_GRACITY = -2500f;

    [NonSerialized]
    public static float MIRROR_CD = 6f;
    [NonSerialized]
    public static int MIRROR_NUMBER = 2;
    [NonSerialized]
    public static float MIRROR_EXIST_TIME = 4f;
    [NonSerialized]
    public static float MIRROR_HURT_RATIO = 2f;
    [NonSerialized]
    public static float MIRROR_ATTACK_RATIO = 0.5f;

    /// <summary>
    /// One multiplier per hard level, indexed 0–99, with 1 at level 0 as the unscaled baseline.
    /// From index 34 (55.1) onward, each step adds exactly 4.96, ending at 377.5.
    /// </summary>
    [NonSerialized]
    public static float[] HARD_LEVEL_HP_RATIO_LIST = new float[100]
        {
	1,1.4f,1.58f,2.02f,2.32f,2.62f,2.95f,3.31f,3.71f,4.16f,
	4.67f,5.24f,5.88f,6.6f,7.41f,8.25f,9.19f,10.24f,11.41f,12.71f,
	14.16f,15.77f,17.44f,19.29f,21.33f,23.59f,26.09f,28.86f,31.92f,35.3f,
	39.04f,42.55f,46.38f,50.55f,55.1f,60.06f,65.02f,69.98f,74.94f,79.9f,
	84.86f,89.82f,94.78f,99.74f,104.7f,109.66f,114.62f,119.58f,124.54f,129.5f,
	134.46f,139.42f,144.38f,149.34f,154.3f,159.26f,164.22f,169.18f,174.14f,179.1f,
	184.06f,189.02f,193.98f,198.94f,203.9f,208.86f,213.82f,218.78f,223.74f,228.7f,
	233.66f,238.62f,243.58f,248.54f,253.5f,258.46f,263.42f,268.38f,273.34f,278.3f,
	283.26f,288.22f,293.18f,298.14f,303.1f,308.06f,313.02f,317.98f,322.94f,327.9f,
	332.86f,337.82f,342.78f,347.74f,352.7f,357.66f,362.62f,367.58f,372.54f,377.5f
        };
    /// <summary>
    /// Levels 0 and 1 are both 1. Values then grow about 10% per level (1.1, 1.21, 1.33…) to 9.85
    /// at index 25, step by 0.5 to 12 at index 29, and add exactly 1 per level to 82 at index 99.
    /// Every GET_ attack method reads this table.
    /// </summary>
    [NonSerialized]
    public static float[] HARD_LEVEL_ATTACK_RATIO_LIST = new float[100]
        {
	1,1,1.1f,1.21f,1.33f,1.46f,1.61f,1.77f,1.95f,2.14f,
	2.36f,2.59f,2.85f,3.14f,3.45f,3.8f,4.18f,4.59f,5.05f,5.56f,
	6.12f,6.73f,7.4f,8.14f,8.95f,9.85f,10.5f,11f,11.5f,12f,
	13f,14f,15f,16f,17f,18f,19f,20f,21f,22f,
	23f,24f,25f,26f,27f,28f,29f,30f,31f,32f,
	33f,34f,35f,36f,37f,38f,39f,40f,41f,42f,
	43f,44f,45f,46f,47f,48f,49f,50f,51f,52f,
	53f,54f,55f,56f,57f,58f,59f,60f,61f,62f,
	63f,64f,65f,66f,67f,68f,69f,70f,71f,72f,
	73f,74f,75f,76f,77f,78f,79f,80f,81f,82f
        };
    /// <summary>
    /// Mostly rises by 0.2 per level, with larger jumps in places, such as 4.8 to 5.3 at index 19
    /// and 8.2 to 9 at index 30. From index 30 it rises strictly by 0.2, reaching 22.8.
    /// </summary>
    [NonSerialized]
    public static float[] HARD_LEVEL_EXP_RATIO_LIST = new float[100]
        {
	1,1.2f,1.4f,1.6f,1.8f,2,2.2f,2.4f,2.6f,2.8f,
	3,3.2f,3.4f,3.6f,3.8f,4,4.4f,4.6f,4.8f,5.3f,
	5.5f,5.7f,6.3f,6.5f,6.7f,7.4f,7.6f,7.8f,8,8.2f,
	9,9.2f,9.4f,9.6f,9.8f,10,10.2f,10.4f,10.6f,10.8f,
	11,11.2f,11.4f,11.6f,11.8f,12,12.2f,12.4f,12.6f,12.8f,
	13,13.2f,13.4f,13.6f,13.8f,14,14.2f,14.4f,14.6f,14.8f,
	15,15.2f,15.4f,15.6f,15.8f,16,16.2f,16.4f,16.6f,16.8f,
	17,17.2f,17.4f,17.6f,17.8f,18,18.2f,18.4f,18.6f,18.8f,
	19,19.2f,19.4f,19.6f,19.8f,20,20.2f,20.4f,20.6f,20.8f,
	21,21.2f,21.4f,21.6f,21.8f,22,22.2f,22.4f,22.6f,22.8f
        };
    /// <summary>
    /// Levels 0 and 1 are both 1, and the table jumps from 12.2 to 15.2 at index 30. After that,
    /// each step is 0.1 larger than the one before (+0.5, +0.6, +0.7…), so the last step, 277 to
    /// 284.3, is +7.3.
    /// </summary>
    [NonSerialized]
    public static float[] HARD_LEVEL_MONEY_RATIO_LIST = new float[100]
        {
	1,1,1.1f,1.3f,1.9f,2.4f,2.9f,3.7f,3.8f,4,
	4.8f,4.9f,5.1f,5.9f,6.1f,6.3f,7.1f,7.3f,7.5f,8.4f,
	8.6f,8.8f,9.8f,10f,10.2f,11.4f,11.6f,11.8f,12f,12.2f,
	15.2f,15.7f,16.3f,17f,17.8f,18.7f,19.7f,20.8f,22f,23.3f,
	24.7f,26.2f,27.8f,29.5f,31.3f,33.2f,35.2f,37.3f,39.5f,41.8f,
	44.2f,46.7f,49.3f,52f,54.8f,57.7f,60.7f,63.8f,67f,70.3f,
	73.7f,77.2f,80.8f,84.5f,88.3f,92.2f,96.2f,100.3f,104.5f,108.8f,
	113.2f,117.7f,122.3f,127f,131.8f,136.7f,141.7f,146.8f,152f,157.3f,
	162.7f,168.2f,173.8f,179.5f,185.3f,191.2f,197.2f,203.3f,209.5f,215.8f,
	222.2f,228.7f,235.3f,242f,248.8f,255.7f,262.7f,269.8f,277f,284.3f
        };
    /// <summary>
    /// Read by GET_STRONG_HP_INCREASE_RATIO. It is 1 at level 0, 7 at levels 1–3, then climbs 9,
    /// 10, 11, 12, 13, 14 over levels 4–9, and stays at 14 from level 9 to 99.
    /// </summary>
    [NonSerialized]
    public static float[] HARD_LEVEL_STRONG_ELITE_HP_RATIO_LIST = new float[100]
        {
	1f,7,7,7,9,10,11,12,13,14,
	14,14,14,14,14,14,14,14,14,14,
	14,14,14,14,14,14,14,14,14,14,
	14,14,14,14,14,14,14,14,14,14,
	14,14,14,14,14,14,14,14,14,14,
	14,14,14,14,14,14,14,14,14,14,
	14,14,14,14,14,14,14,14,14,14,
	14,14,14,14,14,14,14,14,14,14,
	14,14,14,14,14,14,14,14,14,14,
	14,14,14,14,14,14,14,14,14,14
        };

    [NonSerialized]
    public static string ELITE_ICON_RESOURCES_PATH = "Effect/Elite/Elite";
    /// <summary>
    /// Indexed by NPC type id like the other length-11 arrays. Types 9 and 10 (NPC_70_TYPE,
    /// NPC_80_TYPE) sit at height 320, and types 1–8 at 240.
    /// </summary>
    [NonSerialized]
    public static Vector3[] ELITE_ICON_RECT_POSTION = new Vector3[11]
        {
	new Vector3(0f,0f,0f),new Vector3(0f,240f,0f),new Vector3(0f,240f,0f),new Vector3(0f,240f,0f),new Vector3(0f,240f,0f),new Vector3(0f,240f,0f),new Vector3(0f,240f,0f),new Vector3(0f,240f,0f),new Vector3(0f,240f,0f),new Vector3(0f,320f,0f),new Vector3(0f,320f,0f)
        };
    /// <summary>
    /// Nine offsets on a 3×3 grid. Each row lists centre, left (-50) and right (+50), and rows rise
    /// by 50, so slots 0–2 are at y 0, 3–5 at y 50 and 6–8 at y 100. Index 9 or above throws.
    /// </summary>
    [NonSerialized]
    public static Vector3[] ELITE_ICON_SHIFT_LIST = new Vector3[9] { new Vector3(0f, 0f, 0f), new Vector3(-50f, 0f, 0f), new Vector3(50f, 0f, 0f), new Vector3(0f, 50f, 0f), new Vector3(-50f, 50f, 0f), new Vector3(50f, 50f, 0f), new Vector3(0f, 100f, 0f), new Vector3(-50f, 100f, 0f), new Vector3(50f, 100f, 0f) };
    /// <summary>
    /// The numbered lists lay 1 to 4 icons in one row centred on x 0. Two and three icons are
    /// spaced 60 apart and four are spaced 50 apart, e.g. four icons at -75, -25, 25 and 75.
    /// </summary>
    [NonSerialized]
    public static Vector3[] ELITE_ICON_SHIFT_LIST_1 = new Vector3[1] { new Vector3(0f, 0f, 0f) };
    [NonSerialized]
    public static Vector3[] ELITE_ICON_SHIFT_LIST_2 = new Vector3[2] { new Vector3(-30f, 0f, 0f), new Vector3(30f, 0f, 0f) };
    [NonSerialized]
    public static Vector3[] ELITE_ICON_SHIFT_LIST_3 = new Vector3[3] { new Vector3(-60f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(60f, 0f, 0f) };
    [NonSerialized]
    public static Vector3[] ELITE_ICON_SHIFT_LIST_4 = new Vector3[4] { new Vector3(-75f, 0f, 0f), new Vector3(-25f, 0f, 0f), new Vector3(25f, 0f, 0f), new Vector3(75f, 0f, 0f) };
    [NonSerialized]
    public static float ELITE_ICON_RADIUS = 50;
    [NonSerialized]
    public static float ELITE_ICON_OMIGA = 120;
    [NonSerialized]
    public static float ELITE_ICON_MAX_SCALE = 0.6f;
    [NonSerialized]
    public static float ELITE_ICON_MIN_SCALE = 0.4f;

    [NonSerialized]
    public static float MOVE_DAMPING = 2f;
    [NonSerialized]
    public static float MOVE_POWER = 2f;

    /// <summary>
    /// Unity's Color multiplied by a float scales all four channels, alpha included, so this is (2,
    /// 0.156, 0.33, 2). Channels above 1 are kept, not clamped.
    /// </summary>
    [NonSerialized]
    public static Color HIT_FLASH_COLOR = new Color(1f, 0.078f, 0.165f, 1f) * 2f;
    [NonSerialized]
    public static float HIT_FLASH_UP_TIME = 0.04f;
    [NonSerialized]
    public static float HIT_FLASH_HOLD_TIME = 0.04f;
    [NonSerialized]
    public static float HIT_FLASH_DOWN_TIME = 0.04f;
    [NonSerialized]
    public static int HIT_FLASH_TIMES = 1;

    /// <summary>
    /// The same scaling by 10 gives (6.58, 0, 8.67, 10).
    /// </summary>
    [NonSerialized]
    public static Color ELITE_FLASH_COLOR = new Color(0.658f, 0f, 0.867f, 1f) * 10f;
    [NonSerialized]
    public static float ELITE_FLASH_UP_TIME = 0.5f;
    [NonSerialized]
    public static float ELITE_FLASH_HOLD_TIME = 1f;
    [NonSerialized]
    public static float ELITE_FLASH_DOWN_TIME = 0.5f;
    /// <summary>
    /// One cycle lasts 0.5 + 1 + 0.5 = 2 s, so this count amounts to roughly 20 million seconds of
    /// flashing.
    /// </summary>
    [NonSerialized]
    public static int ELITE_FLASH_TIMES = 9999999;

    [NonSerialized]
    public static Color DIE_FLASH_COLOR = new Color(1f, 1f, 1f, 0.1f);
    [NonSerialized]
    public static float DIE_FLASH_UP_TIME = 0.04f;
    [NonSerialized]
    public static float DIE_FLASH_HOLD_TIME = 0.04f;
    [NonSerialized]
    public static float DIE_FLASH_DOWN_TIME = 0.04f;
    [NonSerialized]
    public static int DIE_FLASH_TIMES = 6;
    /// <summary>
    /// (0.04 + 0.04 + 0.04) × 6 = 0.72 s. Like GAS_FADE_FLASH_UP_TIME, it depends on its inputs
    /// being declared above it.
    /// </summary>
    [NonSerialized]
    public static float DIE_FLASH_TIME_TOTAL = (DIE_FLASH_UP_TIME + DIE_FLASH_HOLD_TIME + DIE_FLASH_DOWN_TIME) * (float)DIE_FLASH_TIMES;

    /// <summary>
    /// At 500 units per second held for DIE_RETREAT_TIME (0.127 s), a constant-speed push covers
    /// about 63.5 units.
    /// </summary>
    [NonSerialized]
    public static int DIE_RETREAT_SPEED_X = 500;
    [NonSerialized]
    public static float DIE_RETREAT_TIME = 0.127f;

    /// <summary>
    /// Length 11, indexed by type id with a zero slot 0. Types 1–10 all hold the same pair, so
    /// tuning one type means editing only its slot.
    /// </summary>
    [NonSerialized]
    public static Vector2[] HIT_POSITION_LEFT_RIGHT = new Vector2[11]
        {
	new Vector2(0f,0f),new Vector2(-10f,20f),new Vector2(-10f,20f),new Vector2(-10f,20f),new Vector2(-10f,20f),new Vector2(-10f,20f),new Vector2(-10f,20f),new Vector2(-10f,20f),new Vector2(-10f,20f),new Vector2(-10f,20f),new Vector2(-10f,20f)
        };
    [NonSerialized]
    public static Vector2[] HIT_POSITION_TOP_BOTTOM = new Vector2[11]
        {
	new Vector2(0f,0f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f)
        };

    [NonSerialized]
    public static float SHOOT_BLOOD_WITH_DROP_BLOOD_MAX_NUM = 2.4f;

    [NonSerialized]
    public static Vector2[] DIE_POSITION_LEFT_RIGHT = new Vector2[11]
        {
	new Vector2(0f,0f),new Vector2(60f,80f),new Vector2(60f,80f),new Vector2(60f,80f),new Vector2(60f,80f),new Vector2(60f,80f),new Vector2(60f,80f),new Vector2(60f,80f),new Vector2(60f,80f),new Vector2(60f,80f),new Vector2(60f,80f)
        };
    [NonSerialized]
    public static Vector2[] DIE_POSITION_TOP_BOTTOM = new Vector2[11]
        {
	new Vector2(0f,0f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f),new Vector2(70f,120f)
        };

    /// <summary>
    /// Each MIN stays below its MAX: blood 6.2–14.2, meat 4.2–8.6 and solid 3.6–4.4.
    /// </summary>
    [NonSerialized]
    public static float DIE_BLOOD_WITH_DROP_BLOOD_MAX_NUM = 14.2f;
    [NonSerialized]
    public static float DIE_BLOOD_WITH_DROP_BLOOD_MIN_NUM = 6.2f;
    [NonSerialized]
    public static float DIE_BLOOD_WITH_DROP_MEAT_MAX_NUM = 8.6f;
    [NonSerialized]
    public static float DIE_BLOOD_WITH_DROP_MEAT_MIN_NUM = 4.2f;
    [NonSerialized]
    public static float DIE_BLOOD_WITH_DROP_SOLID_MAX_NUM = 4.4f;
    [NonSerialized]
    public static float DIE_BLOOD_WITH_DROP_SOLID_MIN_NUM = 3.6f;

    [NonSerialized]
    public static float BORN_WITH_DROP_GROUND_SOLID_MAX_NUM = 5.2f;
    [NonSerialized]
    public static float BORN_WITH_DROP_GROUND_SOLID_MIN_NUM = 3.2f;
    [NonSerialized]
    public static int BORN_OFFSET_ON_Y = 110;
    [NonSerialized]
    public static float DROP_GOOD_RADIUS = 50f;


    /// <summary>
    /// Indexed by type id; types 1–10 share (0, 120, -10), a shift of 120 along y and -10 along z.
    /// </summary>
    [NonSerialized]
    public static Vector3[] DIE_PARTICLE_SHIFT = new Vector3[11]
    {
        new Vector3(0f, 0f, 0f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f),
        new Vector3(0f, 120f, -10f)
    };

    [NonSerialized]
    public static float NETWORK_SYNC_WRAPPING_DISTANCE = 200f;
    [NonSerialized]
    public static float NETWORK_SYNC_STOPPING_DISTANCE = 5.5f;

    [NonSerialized]
    public static float TELEPORT_TRANSFER_TIME = 0.5f;
}
