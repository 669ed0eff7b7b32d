/*
 * Static tuning table for a slow NPC kind with a heavy melee attack and a dash. Besides the usual
 * movement and melee radii, it adds an attack cooldown, a stop range and a block of dash figures:
 * a range window, cooldowns, a speed, and a public DASH_TEST flag set to true. HP, attack and kill
 * experience scale private bases by NPCData's per-difficulty ratio lists indexed by hardLevel; the
 * slowdown ratio is fixed. Face animations use face ID 9, with four UV corners per frame and
 * parallel start-time and frame-index arrays.
 */
using UnityEngine;

[System.Serializable]
public class NPC_30_Data
{
	public static float NORMAL_MOVE_ANIMATION_SPEED = 43f;
	/// <summary>
	/// A move speed of 33 is below the 43 animation speed; the other tables shown keep the move
	/// speed equal to it or higher.
	/// </summary>
	public static float MAX_NORMAL_MOVE_SPEED = 33f;

	public static float MAX_MOVE_INTERACT_RADIUS = 120f;
	public static float MIN_MOVE_INTERACT_RADIUS = 1f;
	public static float MOVE_K_PUSH_FACTOR = 866f;

	/// <summary>
	/// The freeze of 0.2 is nearly twice the 0.11 used by the other tables.
	/// </summary>
	public static float ATTACK_FREEZING_TIME = 0.2f;
	public static float ATTACK_CD_TIME = 2f;
	public static float RUSH_ATTACK_RADIUS = 95f;
	public static float NEAR_ATTACK_RADIUS = 85f;
	public static float FAR_ATTACK_RADIUS = 105f;
	public static float ATTACK_RANGE_Z_RATIO = 0.8f;
	/// <summary>
	/// 1500 equals DASH_SPEED and is nearly twice the 800 of the other tables.
	/// </summary>
	public static float RUSH_TO_ATTACK_SPEED = 1500f;
	public static int CREATE_COLLISION_RADIUS = 60;
	public static int SHOOTING_COLLISION_RADIUS = 100;

	public static float STOP_MOVE_RANGE = 45f;

	/// <summary>
	/// The dash window runs from 120 to 430; its lower bound equals MAX_MOVE_INTERACT_RADIUS.
	/// </summary>
	public static float DASH_MIN_RANGE = 120;
	public static float DASH_MAX_RANGE = 430;
	public static float DASH_CD_TIME = 5f;
	public static float DASH_ACTIVE_CD_TIME = 0.5f;
	public static float BORN_CD_TIME = 3f;
	public static float DASH_SPEED = 1500f;
	public static bool DASH_TEST = true;

	private static float HP_MAX_VALUE = 60f;
	/// <summary>
	/// A base of 15, twenty times NPC_01_Data's 0.75, still scaled per level by GET_ATTACK_VALUE.
	/// </summary>
	private static float ATTACK_VALUE = 15f;
	private static float PLAYER_SPEED_RATIO_UNDER_ATTACK = 0.33333f;
	private static float KILL_NPC_EXP = 3.5f;

	public static float GET_HP_MAX_VALUE ( int hardLevel ) { return HP_MAX_VALUE * NPCData.HARD_LEVEL_HP_RATIO_LIST[hardLevel] ; }
	public static float GET_ATTACK_VALUE ( int hardLevel ) { return ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel] ; }
	public static float GET_PLAYER_SPEED_RATIO_UNDER_ATTACK ( int hardLevel ) { return PLAYER_SPEED_RATIO_UNDER_ATTACK ; }
	/// <summary>
	/// The int cast truncates: with a ratio of 1, 3.5 gives 3.
	/// </summary>
	public static int GET_KILL_NPC_EXP ( int hardLevel ) { return (int)(KILL_NPC_EXP*NPCData.HARD_LEVEL_EXP_RATIO_LIST[hardLevel]) ; }

	public static float NPC_NORMAL_FACE_TIME = 0.1f;
	/// <summary>
	/// These UVs reach exactly 0 and 1, the edges of texture space, with no inset as in the other
	/// tables.
	/// </summary>
	public static Vector2[] NPC_NORMAL_FACE_UV_LIST = new Vector2[4] {
		new Vector2(0.609375f, 0.6699219f),
		new Vector2(0.91015625f, 0.6699219f),
		new Vector2(0.609375f, 1f),
		new Vector2(0.91015625f, 1f)
	};
	public static int NPC_NORMAL_FACE_ID = 9;
	
	public static float [] NPC_NORMAL_FACE_SEQUENCE_TIME = new float [1] {
		0f
	};
	public static int [] NPC_NORMAL_FACE_SEQUENCE_ID = new int [1] {
		0
  };
	public static float NPC_FLAP_FACE_TIME = 0.125f;
	public static Vector2[] NPC_FLAP_FACE_UV_LIST = new Vector2[8] {
	  new Vector2(0f, 0.6699219f),
	  new Vector2(0.30078125f, 0.6699219f),
	  new Vector2(0f, 1f),
	  new Vector2(0.30078125f, 1f),
	  new Vector2(0f, 0.3359375f),
	  new Vector2(0.30078125f, 0.3359375f),
	  new Vector2(0f, 0.6660156f),
	  new Vector2(0.30078125f, 0.6660156f)
	};
	public static int NPC_FLAP_FACE_ID = 9;
	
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
	/// Four frames; frame 0 is new, frames 1 and 3 reuse flap frame 1's UVs and frame 2 reuses flap
	/// frame 0's.
	/// </summary>
	public static Vector2[] NPC_HIT_FACE_UV_LIST = new Vector2[16]
	{
	  new Vector2(0f, 0.001953125f),
	  new Vector2(0.30078125f, 0.001953125f),
	  new Vector2(0f, 0.33203125f),
	  new Vector2(0.30078125f, 0.33203125f),
	  new Vector2(0f, 0.3359375f),
	  new Vector2(0.30078125f, 0.3359375f),
	  new Vector2(0f, 0.6660156f),
	  new Vector2(0.30078125f, 0.6660156f),
	  new Vector2(0f, 0.6699219f),
	  new Vector2(0.30078125f, 0.6699219f),
	  new Vector2(0f, 1f),
	  new Vector2(0.30078125f, 1f),
	  new Vector2(0f, 0.3359375f),
	  new Vector2(0.30078125f, 0.3359375f),
	  new Vector2(0f, 0.6660156f),
	  new Vector2(0.30078125f, 0.6660156f),
	};
  	public static int NPC_HIT_FACE_ID = 9;
	
	/// <summary>
	/// Ascending start times inside the 1 s hit duration.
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

	/// <summary>
	/// One frame held for 99999, far beyond the other face durations.
	/// </summary>
	public static float NPC_DIE_FACE_TIME = 99999f;
	public static Vector2[] NPC_DIE_FACE_UV_LIST = new Vector2[4] {
	  new Vector2(0.3046875f, 0.6699219f),
	  new Vector2(0.60546875f, 0.6699219f),
	  new Vector2(0.3046875f, 1f),
	  new Vector2(0.60546875f, 1f)
	};
	public static int NPC_DIE_FACE_ID = 9;
	
	public static float [] NPC_DIE_FACE_SEQUENCE_TIME = new float [1] {
		0f,
  };
	public static int [] NPC_DIE_FACE_SEQUENCE_ID = new int [1] {
    0,
  };
}
