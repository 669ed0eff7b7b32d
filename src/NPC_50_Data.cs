/*
 * Holds fixed tuning numbers and face animation tables for a second NPC kind, again as shared
 * static fields. Base HP, attack and kill experience stay private and are read through GET_
 * methods that multiply them by NPCData's per-difficulty ratio lists at index hardLevel. There is
 * no shield value. This class adds camera shake values and an explosion radius. The face data
 * follows the same layout as the other NPC data classes: frame time, UV points on a 256 scale,
 * face id 15, and paired sequence time and id arrays.
 */
using UnityEngine;

[System.Serializable]
public class NPC_50_Data
{

    // Info
    [System.NonSerialized]
    public static float NORMAL_MOVE_ANIMATION_SPEED = 100f;

    [System.NonSerialized]
    public static float MAX_NORMAL_MOVE_SPEED = 132f;

    [System.NonSerialized]
    public static float MAX_MOVE_INTERACT_RADIUS = 120f;

    [System.NonSerialized]
    public static float MIN_MOVE_INTERACT_RADIUS = 1f;

    /// <summary>
    /// Evaluates to 866 (16 × 54.125).
    /// </summary>
    [System.NonSerialized]
    public static float MOVE_K_PUSH_FACTOR = 16f * 54.125f;

    [System.NonSerialized]
    private static float HP_MAX_VALUE = 30f;

    [System.NonSerialized]
    private static float ATTACK_VALUE = 30f;

    // 공격당했을때 플레이어 스피드에 대한 비율
    // ex)	0.3 -> 30% 감소
    [System.NonSerialized]
    private static float PLAYER_SPEED_RATIO_UNDER_ATTACK = 0.33333f;

    [System.NonSerialized]
    private static float KILL_NPC_EXP = 3.5f;

    [System.NonSerialized]
    public static float ATTACK_FREEZING_TIME = 10000f;

    /// <summary>
    /// With the 0.8 ratio noted beside these fields, the X limits come to 44 for this rush radius,
    /// 36 for the near radius and 52 for the far radius.
    /// </summary>
    [System.NonSerialized]
    public static float RUSH_ATTACK_RADIUS = 55f;   // Y Radius Max
													// ( X Radius Max = Y Radius Max * 0.8 )

    [System.NonSerialized]
    public static float NEAR_ATTACK_RADIUS = 45f;   // Y Radius Max
													// ( X Radius Max = Y Radius Max * 0.8 )

    [System.NonSerialized]
    public static float FAR_ATTACK_RADIUS = 65f;    // Y Radius Max
													// ( X Radius Max = Y Radius Max * 0.8 )

    [System.NonSerialized]
    public static float ATTACK_RANGE_Z_RATIO = 0.8f; // Z Range Ratio (= 0.8)

    /// <summary>
    /// Evaluates to 800 (16 × 50).
    /// </summary>
    [System.NonSerialized]
    public static float RUSH_TO_ATTACK_SPEED = 16f * 50f;   // 돌진할때 목표 Pos으로 가는 고정 스피드
											

    [System.NonSerialized]
    public static int CREATE_COLLISION_RADIUS = 60;

    [System.NonSerialized]
    public static int SHOOTING_COLLISION_RADIUS = 50 * 2;

    [System.NonSerialized]
    public static float CAMERA_SHAKE_TIME = 0.4f;

    /// <summary>
    /// The static initializer reads BasicCamera.CAMERA_SHAKE_RATIO once, when this class is first
    /// initialized. A later change to that ratio does not reach this field.
    /// </summary>
    [System.NonSerialized]
    public static float CAMERA_SHAKE_RANGE = BasicCamera.CAMERA_SHAKE_RATIO * 10f;

    /// <summary>
    /// Larger than each of the three attack radii above (55, 45 and 65).
    /// </summary>
    [System.NonSerialized]
    public static float EXPLODE_ATTACK_RADIUS = 200f;


    /// <summary>
    /// Multiplies the base 30 by the HP ratio at hardLevel. An index outside the list throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static float GET_HP_MAX_VALUE(int hardLevel)
    {
        return NPC_50_Data.HP_MAX_VALUE * NPCData.HARD_LEVEL_HP_RATIO_LIST[ hardLevel ];
    }

    /// <summary>
    /// The base attack of 30 is scaled by the attack ratio list rather than the HP list.
    /// </summary>
    public static float GET_ATTACK_VALUE(int hardLevel)
    {
        return NPC_50_Data.ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[ hardLevel ];
    }

    /// <summary>
    /// Returns 0.33333 for any hardLevel; the parameter is never read.
    /// </summary>
    public static float GET_PLAYER_SPEED_RATIO_UNDER_ATTACK(int hardLevel)
    {
        return NPC_50_Data.PLAYER_SPEED_RATIO_UNDER_ATTACK;
    }

    /// <summary>
    /// The cast truncates: at a ratio of 1, 3.5 becomes 3, and at a ratio of 2 it becomes 7.
    /// </summary>
    public static int GET_KILL_NPC_EXP(int hardLevel)
    {
        return (int)(NPC_50_Data.KILL_NPC_EXP * NPCData.HARD_LEVEL_EXP_RATIO_LIST[ hardLevel ]);
    }

    // Texture
    [System.NonSerialized]
    public static float NPC_NORMAL_FACE_TIME = 0.1f;   // sec	

    /// <summary>
    /// Pixel positions divided by 256; the x values are 159 and 237, and the y values are 171.5 and
    /// 255.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] NPC_NORMAL_FACE_UV_LIST = new Vector2[] {
																		new Vector2(159f/256f, 171.5f / 256f),
																		new Vector2(237f/256f, 171.5f / 256f),
																		new Vector2(159f/256f, 255f / 256f),
																		new Vector2(237f/256f, 255f / 256f),
																	};

    [System.NonSerialized]
    public static int NPC_NORMAL_FACE_ID = 15;

    /// <summary>
    /// Holds one element with the default 0f; NPC_NORMAL_FACE_SEQUENCE_ID likewise holds a single
    /// 0.
    /// </summary>
    [System.NonSerialized]
    public static float[] NPC_NORMAL_FACE_SEQUENCE_TIME = new float[1];

    [System.NonSerialized]
    public static int[] NPC_NORMAL_FACE_SEQUENCE_ID = new int[1];   // 0, 1

    [System.NonSerialized]
    public static float NPC_FLAP_FACE_TIME = 0.125f;

    /// <summary>
    /// Eight points in two groups of four, matching the two ids in NPC_FLAP_FACE_SEQUENCE_ID. Every
    /// x value here is 1 or 79.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] NPC_FLAP_FACE_UV_LIST = new Vector2[] {
																		new Vector2(  1f/256f, 171.5f / 256f), 
																		new Vector2( 79f/256f, 171.5f / 256f), 
																		new Vector2(  1f/256f, 255f / 256f), 
																		new Vector2( 79f/256f, 255f / 256f),	
																		new Vector2(  1f/256f,  87f / 256f), 
																		new Vector2( 79f/256f,  87f / 256f), 
																		new Vector2(  1f/256f, 170.5f / 256f), 
																		new Vector2( 79f/256f, 170.5f / 256f), 
																	};

    [System.NonSerialized]
    public static int NPC_FLAP_FACE_ID = 15;

    /// <summary>
    /// Index-paired with NPC_FLAP_FACE_SEQUENCE_ID: id 0 at time 0f and id 1 at 0.1f.
    /// </summary>
    [System.NonSerialized]
    public static float[] NPC_FLAP_FACE_SEQUENCE_TIME = new float[2] { 0f, 0.1f };

    [System.NonSerialized]
    public static int[] NPC_FLAP_FACE_SEQUENCE_ID = new int[2] { 0, 1 };	// 0, 1

    [System.NonSerialized]
    public static float NPC_HIT_FACE_TIME = 1f;
    /// <summary>
    /// Sixteen points in four groups. The second and fourth groups equal the flap list's second
    /// group, and the third group equals the flap list's first group; only the first group appears
    /// nowhere else.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] NPC_HIT_FACE_UV_LIST = new Vector2[] {
																		new Vector2(  1f/256f,   2.5f / 256f), 
																		new Vector2( 79f/256f,   2.5f / 256f), 
																		new Vector2(  1f/256f,  86f / 256f), 
																		new Vector2( 79f/256f,  86f / 256f),
																		new Vector2(  1f/256f,  87f / 256f), 
																		new Vector2( 79f/256f,  87f / 256f), 
																		new Vector2(  1f/256f, 170.5f / 256f), 
																		new Vector2( 79f/256f, 170.5f / 256f),
																		new Vector2(  1f/256f, 171.5f / 256f), 
																		new Vector2( 79f/256f, 171.5f / 256f), 
																		new Vector2(  1f/256f, 255f / 256f), 
																		new Vector2( 79f/256f, 255f / 256f),	
																		new Vector2(  1f/256f,  87f / 256f), 
																		new Vector2( 79f/256f,  87f / 256f), 
																		new Vector2(  1f/256f, 170.5f / 256f), 
																		new Vector2( 79f/256f, 170.5f / 256f), 
																	};

    [System.NonSerialized]
    public static int NPC_HIT_FACE_ID = 15;

    /// <summary>
    /// Four rising times below NPC_HIT_FACE_TIME of 1, one beside each of the ids 0 to 3.
    /// </summary>
    [System.NonSerialized]
    public static float[] NPC_HIT_FACE_SEQUENCE_TIME = new float[4] { 0f, 0.85f, 0.9f, 0.975f };

    [System.NonSerialized]
    public static int[] NPC_HIT_FACE_SEQUENCE_ID = new int[4] { 0, 1, 2, 3 };

    [System.NonSerialized]
    public static float NPC_DIE_FACE_TIME = 99999f;

    /// <summary>
    /// A single group of four points, matching the one-entry die sequence arrays that follow.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] NPC_DIE_FACE_UV_LIST = new Vector2[] {
																		new Vector2( 80f/256f, 171.5f / 256f), 
																		new Vector2(158f/256f, 171.5f / 256f),
																		new Vector2( 80f/256f, 255f / 256f), 
																		new Vector2(158f/256f, 255f / 256f),
																	};

    [System.NonSerialized]
    public static int NPC_DIE_FACE_ID = 15;

    /// <summary>
    /// Holds one element with the default 0f.
    /// </summary>
    [System.NonSerialized]
    public static float[] NPC_DIE_FACE_SEQUENCE_TIME = new float[1];

    [System.NonSerialized]
    public static int[] NPC_DIE_FACE_SEQUENCE_ID = new int[1];   // 0, 1

}
