/*
 * Static tuning table for an NPC kind whose movement speeds are private and read through
 * level-aware getters, unlike the public speed fields of the other tables. The animation-speed
 * getter returns a fixed 125, while the maximum move speed switches between two values at a
 * difficulty threshold. HP, attack and kill experience scale private bases by NPCData's
 * per-difficulty ratio lists indexed by hardLevel; the slowdown ratio is fixed. Face animations
 * use face ID 12, with four UV corners per frame and parallel start-time and frame-index arrays.
 */
using UnityEngine;

[System.Serializable]
public class NPC_20_Data
{
	private static float NORMAL_MOVE_ANIMATION_SPEED = 125f;
	private static float MAX_NORMAL_MOVE_SPEED = 180f;
	/// <summary>
	/// The lower speed used at hardLevel 4 and below; see GET_MAX_NORMAL_MOVE_SPEED.
	/// </summary>
	private static float MAX_NORMAL_MOVE_SPEED_S = 150f;
	public static float MAX_MOVE_INTERACT_RADIUS = 120f;
	public static float MIN_MOVE_INTERACT_RADIUS = 1f;
	public static float MOVE_K_PUSH_FACTOR = 866f;

	public static float ATTACK_FREEZING_TIME = 0.11f;
	/// <summary>
	/// The rush radius of 60 lies between the near 50 and far 100 radii.
	/// </summary>
	public static float RUSH_ATTACK_RADIUS = 60f;
	public static float NEAR_ATTACK_RADIUS = 50f;
	public static float FAR_ATTACK_RADIUS = 100f;
	public static float ATTACK_RANGE_Z_RATIO = 0.8f;
	public static float RUSH_TO_ATTACK_SPEED = 800f;
	public static int CREATE_COLLISION_RADIUS = 60;
	public static int SHOOTING_COLLISION_RADIUS = 100;

	private static float HP_MAX_VALUE = 30f;
	private static float ATTACK_VALUE = 0.5f;
	private static float PLAYER_SPEED_RATIO_UNDER_ATTACK = 0.666667f;
	private static float KILL_NPC_EXP = 3.5f;

	/// <summary>
	/// Ignores hardLevel; every level gets 125, below both move speeds.
	/// </summary>
	public static float GET_NORMAL_MOVE_ANIMATION_SPEED ( int hardLevel ) { return NORMAL_MOVE_ANIMATION_SPEED ; }
	/// <summary>
	/// Only levels above 4 get the faster value: hardLevel 5 returns 180, and hardLevel 4 or lower
	/// returns 150. No list is read, so any int works.
	/// </summary>
	public static float GET_MAX_NORMAL_MOVE_SPEED ( int hardLevel ) { return hardLevel>4 ? MAX_NORMAL_MOVE_SPEED : MAX_NORMAL_MOVE_SPEED_S ; }
	public static float GET_HP_MAX_VALUE ( int hardLevel ) { return HP_MAX_VALUE * NPCData.HARD_LEVEL_HP_RATIO_LIST[hardLevel] ; }
	public static float GET_ATTACK_VALUE ( int hardLevel ) { return ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel] ; }
	/// <summary>
	/// Fixed at 0.666667 for all levels.
	/// </summary>
	public static float GET_PLAYER_SPEED_RATIO_UNDER_ATTACK ( int hardLevel ) { return PLAYER_SPEED_RATIO_UNDER_ATTACK ; }
	/// <summary>
	/// The int cast truncates: with a ratio of 1, the 3.5 base yields 3.
	/// </summary>
	public static int GET_KILL_NPC_EXP ( int hardLevel ) { return (int)(KILL_NPC_EXP*NPCData.HARD_LEVEL_EXP_RATIO_LIST[hardLevel]) ; }



	public static float NPC_NORMAL_FACE_TIME = 0.1f;
	public static Vector2[] NPC_NORMAL_FACE_UV_LIST = new Vector2[4] {
		new Vector2(0.63671875f, 0.32421875f),
		new Vector2(0.94921875f, 0.32421875f),
		new Vector2(0.63671875f, 0.6582031f),
		new Vector2(0.94921875f, 0.6582031f)
	};
	/// <summary>
	/// Face ID 12 is shared by all four faces of this kind, where NPC_01_Data and NPC_10_Data use
	/// 10.
	/// </summary>
	public static int NPC_NORMAL_FACE_ID = 12;
	
	public static float [] NPC_NORMAL_FACE_SEQUENCE_TIME = new float [1] {
		0f
	};
	public static int [] NPC_NORMAL_FACE_SEQUENCE_ID = new int [1] {
		0
  };
	public static float NPC_FLAP_FACE_TIME = 0.125f;
	public static Vector2[] NPC_FLAP_FACE_UV_LIST = new Vector2[8] {
	  new Vector2(0.00390625f, 0.296875f),
	  new Vector2(0.31640625f, 0.296875f),
	  new Vector2(0.00390625f, 0.6308594f),
	  new Vector2(0.31640625f, 0.6308594f),
	  new Vector2(0.2890625f, 0.6621094f),
	  new Vector2(0.6015625f, 0.6621094f),
	  new Vector2(0.2890625f, 0.99609375f),
	  new Vector2(0.6015625f, 0.99609375f)
	};
	public static int NPC_FLAP_FACE_ID = 12;
	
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
	/// Sixteen entries make four frames; frame 0 is new, frames 1 and 3 copy flap frame 1 and frame
	/// 2 copies flap frame 0.
	/// </summary>
	public static Vector2[] NPC_HIT_FACE_UV_LIST = new Vector2[16]
	{
	  new Vector2(0.3203125f, 0.32421875f),
	  new Vector2(0.6328125f, 0.32421875f),
	  new Vector2(0.3203125f, 0.6582031f),
	  new Vector2(0.6328125f, 0.6582031f),
	  new Vector2(0.2890625f, 0.6621094f),
	  new Vector2(0.6015625f, 0.6621094f),
	  new Vector2(0.2890625f, 0.99609375f),
	  new Vector2(0.6015625f, 0.99609375f),
	  new Vector2(0.00390625f, 0.296875f),
	  new Vector2(0.31640625f, 0.296875f),
	  new Vector2(0.00390625f, 0.6308594f),
	  new Vector2(0.31640625f, 0.6308594f),
	  new Vector2(0.2890625f, 0.6621094f),
	  new Vector2(0.6015625f, 0.6621094f),
	  new Vector2(0.2890625f, 0.99609375f),
	  new Vector2(0.6015625f, 0.99609375f),
	};
  	public static int NPC_HIT_FACE_ID = 12;
	
	/// <summary>
	/// Start times ascend within the 1 s hit duration; frames 1 to 3 follow each other within 0.15.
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
	/// A single frame with a 99999 duration, unlike the 0.1 to 1 of the other faces.
	/// </summary>
	public static float NPC_DIE_FACE_TIME = 99999f;
	public static Vector2[] NPC_DIE_FACE_UV_LIST = new Vector2[4] {
	  new Vector2(0.60546875f, 0.6621094f),
	  new Vector2(0.91796875f, 0.6621094f),
	  new Vector2(0.60546875f, 0.99609375f),
	  new Vector2(0.91796875f, 0.99609375f),
	};
	public static int NPC_DIE_FACE_ID = 12;
	
	public static float [] NPC_DIE_FACE_SEQUENCE_TIME = new float [1] {
		0f,
  };
	public static int [] NPC_DIE_FACE_SEQUENCE_ID = new int [1] {
    0,
  };
}
