/*
 * Static tuning table for an NPC kind with both a short-range and a long-range attack. Movement
 * and short-range figures are plain fields; HP, both attack values and kill experience scale a
 * private base by NPCData's per-difficulty ratio lists indexed by hardLevel, while the long-range
 * cooldown uses its own formula and the slowdown ratio ignores the level. The long-range block
 * also fixes the attack duration, a normalized time mark and the projectile's speed, damping and
 * range. Face data keeps the same layout as the other NPC tables: duration, four UV corners per
 * frame, face ID, and parallel start-time and frame-index arrays.
 */
using UnityEngine;

[System.Serializable]
public class NPC_10_Data
{
	public static float NORMAL_MOVE_ANIMATION_SPEED = 50f;
	public static float MAX_NORMAL_MOVE_SPEED = 50f;
	public static float MAX_MOVE_INTERACT_RADIUS = 120f;
	public static float MIN_MOVE_INTERACT_RADIUS = 1f;
	public static float MOVE_K_PUSH_FACTOR = 866f;

	public static float SHORT_RANGE_ATTACK_FREEZING_TIME = 0.11f;
	public static float RUSH_SHORT_RANGE_ATTACK_RADIUS = 90f;
	/// <summary>
	/// The near radius is 65 here, against 45 in NPC_01_Data; rush and far radii are the same 90
	/// and 100.
	/// </summary>
	public static float NEAR_SHORT_RANGE_ATTACK_RADIUS = 65f;
	public static float FAR_SHORT_RANGE_ATTACK_RADIUS = 100f;
	public static float SHORT_RANGE_ATTACK_RANGE_Z_RATIO = 0.8f;
	public static float RUSH_TO_SHORT_RANGE_ATTACK_SPEED = 800f;
	public static int CREATE_COLLISION_RADIUS = 60;
	public static int SHOOTING_COLLISION_RADIUS = 100;

	private static float HP_MAX_VALUE = 50f;
	private static float SHORT_RANGE_ATTACK_VALUE = 0.8f;
	private static float PLAYER_SPEED_RATIO_UNDER_ATTACK = 0.666666f;
	private static float KILL_NPC_EXP = 3.5f;

	public static float GET_HP_MAX_VALUE ( int hardLevel ) { return HP_MAX_VALUE * NPCData.HARD_LEVEL_HP_RATIO_LIST[hardLevel] ; }
	public static float GET_SHORT_RANGE_ATTACK_VALUE ( int hardLevel ) { return SHORT_RANGE_ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel] ; }
	/// <summary>
	/// Ignores hardLevel and always returns 0.666666.
	/// </summary>
	public static float GET_PLAYER_SPEED_RATIO_UNDER_ATTACK ( int hardLevel ) { return PLAYER_SPEED_RATIO_UNDER_ATTACK ; }
	public static int GET_KILL_NPC_EXP ( int hardLevel ) { return (int)(KILL_NPC_EXP*NPCData.HARD_LEVEL_EXP_RATIO_LIST[hardLevel]) ; }

	private static float LONG_RANGE_ATTACK_CD = 3f;
	/// <summary>
	/// Shrinks the 3 s base by 2% per level above 1, clamped at 10%: level 1 gives 3 s, level 11
	/// gives 0.8 × 3 = 2.4 s, and level 46 or higher gives 0.1 × 3 = 0.3 s; level 0 gives 1.02 × 3
	/// = 3.06 s. No list is indexed, so any hardLevel is accepted.
	/// </summary>
	public static float GET_LONG_RANGE_ATTACK_CD ( int hardLevel ) { float cdRatio=-(hardLevel-1f)/50f+1; cdRatio = cdRatio>=0.1f ? cdRatio : 0.1f; return LONG_RANGE_ATTACK_CD * cdRatio ; }

	public static float LONG_RANGE_ATTACK_TIME = 1.916f;
	public static float LONG_RANGE_SET_ARROW_NORMALIZED_TIME = 0.834f;
	private static float LONG_RANGE_ATTACK_VALUE = 13.5f;
	public static float LONG_RANGE_DYNAMIC_OBJECT_SPEED = 2000f;
	public static float LONG_RANGE_DYNAMIC_OBJECT_DAMPING = 0.5f;
	public static float LONG_RANGE_DYNAMIC_OBJECT_RANGE = 2400f;
	public static float LONG_RANGE_ATTACK_RANGE_Z_RATIO = 0.8f;
	public static float LONG_RANGE_ATTACK_RADIUS = 550f;
	
	/// <summary>
	/// No initializer, so it reads 0 until something assigns it.
	/// </summary>
	public static float LONG_RANGE_DYNAMIC_OBJECT_SPEED_MIN;

	/// <summary>
	/// Uses the same attack ratio list as the short-range getter, so both attacks scale by the same
	/// factor at a given hardLevel; with a ratio of 1 this returns 13.5 against 0.8.
	/// </summary>
	public static float GET_LONG_RANGE_ATTACK_VALUE ( int hardLevel ) { return LONG_RANGE_ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel] ; }


	public static float NPC_NORMAL_FACE_TIME = 0.1f;
	/// <summary>
	/// Corner order as in the other tables: (minU, minV), (maxU, minV), (minU, maxV), (maxU, maxV).
	/// </summary>
	public static Vector2[] NPC_NORMAL_FACE_UV_LIST = new Vector2[4] {
		new Vector2(0.66015625f, 0.125f),
		new Vector2(0.984375f, 0.125f),
		new Vector2(0.66015625f, 0.44726562f),
		new Vector2(0.984375f, 0.44726562f)
	};
	public static int NPC_NORMAL_FACE_ID = 10;
	
	public static float [] NPC_NORMAL_FACE_SEQUENCE_TIME = new float [1] {
		0f
	};
	public static int [] NPC_NORMAL_FACE_SEQUENCE_ID = new int [1] {
		0
  };
	public static float NPC_FLAP_FACE_TIME = 0.125f;
	public static Vector2[] NPC_FLAP_FACE_UV_LIST = new Vector2[8] {
	  new Vector2(0.00390625f, 0.140625f),
	  new Vector2(0.328125f, 0.140625f),
	  new Vector2(0.00390625f, 0.46289062f),
	  new Vector2(0.328125f, 0.46289062f),
	  new Vector2(0.15625f, 0.6738281f),
	  new Vector2(0.48046875f, 0.6738281f),
	  new Vector2(0.15625f, 0.99609375f),
	  new Vector2(0.48046875f, 0.99609375f)
	};
	public static int NPC_FLAP_FACE_ID = 10;
	
	/// <summary>
	/// Two frames; the second takes over at 0.1 of the 0.125 flap duration.
	/// </summary>
	public static float [] NPC_FLAP_FACE_SEQUENCE_TIME = new float [2] {
		0f,
    0.1f
	};
	public static int [] NPC_FLAP_FACE_SEQUENCE_ID = new int [2] {
		0,
    1
  };
	public static float NPC_HIT_FACE_TIME = 1f;
	/// <summary>
	/// Only frame 0 is a new image; frames 1 and 3 repeat flap frame 1 and frame 2 repeats flap
	/// frame 0.
	/// </summary>
	public static Vector2[] NPC_HIT_FACE_UV_LIST = new Vector2[16]
	{
	  new Vector2(0.484375f, 0.6738281f),
	  new Vector2(0.80859375f, 0.6738281f),
	  new Vector2(0.484375f, 0.99609375f),
	  new Vector2(0.80859375f, 0.99609375f),
	  new Vector2(0.15625f, 0.6738281f),
	  new Vector2(0.48046875f, 0.6738281f),
	  new Vector2(0.15625f, 0.99609375f),
	  new Vector2(0.48046875f, 0.99609375f),
	  new Vector2(0.00390625f, 0.140625f),
	  new Vector2(0.328125f, 0.140625f),
	  new Vector2(0.00390625f, 0.46289062f),
	  new Vector2(0.328125f, 0.46289062f),
	  new Vector2(0.15625f, 0.6738281f),
	  new Vector2(0.48046875f, 0.6738281f),
	  new Vector2(0.15625f, 0.99609375f),
	  new Vector2(0.48046875f, 0.99609375f),
	};
  	public static int NPC_HIT_FACE_ID = 10;
	
	/// <summary>
	/// Ascending start times inside the 1 s hit duration; the last three frames come in its final
	/// 0.15.
	/// </summary>
	public static float [] NPC_HIT_FACE_SEQUENCE_TIME = new float [4] {
		0f,
    0.85f,
    0.9f,
    0.975f
	};
	public static int [] NPC_HIT_FACE_SEQUENCE_ID = new int [4] {
	  0,
    1,
    2,
    3
  };

	public static float NPC_DIE_FACE_TIME = 99999f;
	/// <summary>
	/// Single die frame, held for the 99999 duration.
	/// </summary>
	public static Vector2[] NPC_DIE_FACE_UV_LIST = new Vector2[4] {
	  new Vector2(0.33203125f, 0.24414062f),
	  new Vector2(0.65625f, 0.24414062f),
	  new Vector2(0.33203125f, 0.56640625f),
	  new Vector2(0.65625f, 0.56640625f)
	};
	public static int NPC_DIE_FACE_ID = 10;
	
	public static float [] NPC_DIE_FACE_SEQUENCE_TIME = new float [1] {
		0f,
  };
	/// <summary>
	/// One entry, matching the single frame of NPC_DIE_FACE_UV_LIST.
	/// </summary>
	public static int [] NPC_DIE_FACE_SEQUENCE_ID = new int [1] {
    0,
  };
}
