/*
 * Static tuning table for one NPC kind: fixed movement and melee figures, plus four getters that
 * scale private base stats by the difficulty level passed in. HP, attack and kill experience
 * multiply a base by the matching entry of NPCData's per-difficulty ratio lists, so hardLevel must
 * be a valid index into those lists; the slowdown getter only compares hardLevel. The rest
 * describes four face animations (normal, flap, hit, die), each as a duration, a flat UV array
 * with four corners per frame, a face ID, and parallel start-time and frame-index arrays. Every
 * field is static and writable, so a runtime change is seen by every reader of the class.
 */
using UnityEngine;

[System.Serializable]
public class NPC_01_Data
{
	public static float NORMAL_MOVE_ANIMATION_SPEED = 66f;
	public static float MAX_NORMAL_MOVE_SPEED = 66f;
	public static float MAX_MOVE_INTERACT_RADIUS = 120f;
	public static float MIN_MOVE_INTERACT_RADIUS = 1f;
	public static float MOVE_K_PUSH_FACTOR = 866f;

	public static float ATTACK_FREEZING_TIME = 0.11f;
	public static float RUSH_ATTACK_RADIUS = 90f;
	public static float NEAR_ATTACK_RADIUS = 45f;
	public static float FAR_ATTACK_RADIUS = 100f;
	public static float ATTACK_RANGE_Z_RATIO = 0.8f;
	public static float RUSH_TO_ATTACK_SPEED = 800f;
	public static int CREATE_COLLISION_RADIUS = 60;
	public static int SHOOTING_COLLISION_RADIUS = 100;

	/// <summary>
	/// Private so callers go through the GET_ methods, which apply the difficulty scaling.
	/// </summary>
	private static float HP_MAX_VALUE = 40f;
	private static float ATTACK_VALUE = 0.75f;
	private static float PLAYER_SPEED_RATIO_UNDER_ATTACK = 0.33333f;
	private static float KILL_NPC_EXP = 3.5f;

	public static float GET_HP_MAX_VALUE ( int hardLevel ) { return HP_MAX_VALUE * NPCData.HARD_LEVEL_HP_RATIO_LIST[hardLevel] ; }
	public static float GET_ATTACK_VALUE ( int hardLevel ) { return ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[hardLevel] ; }
	/// <summary>
	/// No ratio list is read here, so any int is accepted: hardLevel 3 or above gives 0.33333, and
	/// 2 or lower gives 0.66666.
	/// </summary>
	public static float GET_PLAYER_SPEED_RATIO_UNDER_ATTACK ( int hardLevel ) { return hardLevel>2 ? PLAYER_SPEED_RATIO_UNDER_ATTACK : 0.66666f ; }
	/// <summary>
	/// The int cast truncates toward zero: with a ratio of 1, 3.5 becomes 3, and with a ratio of
	/// 1.5, 5.25 becomes 5.
	/// </summary>
	public static int GET_KILL_NPC_EXP ( int hardLevel ) { return (int)(KILL_NPC_EXP*NPCData.HARD_LEVEL_EXP_RATIO_LIST[hardLevel]) ; }


	public static float NPC_NORMAL_FACE_TIME = 0.1f;
	/// <summary>
	/// Four Vector2 per frame, ordered by value as (minU, minV), (maxU, minV), (minU, maxV), (maxU,
	/// maxV); one frame here, matching the single sequence entry.
	/// </summary>
	public static Vector2[] NPC_NORMAL_FACE_UV_LIST = new Vector2[4] {
		new Vector2(0.34570312f, 0.3359375f),
		new Vector2(0.68359375f, 0.3359375f),
		new Vector2(0.34570312f, 0.6640625f),
		new Vector2(0.68359375f, 0.6640625f)
	};
	public static int NPC_NORMAL_FACE_ID = 10;
	
	public static float [] NPC_NORMAL_FACE_SEQUENCE_TIME = new float [1] {
		0f
	};
	/// <summary>
	/// Same length as NPC_NORMAL_FACE_SEQUENCE_TIME, entry for entry: start time i goes with frame
	/// index i.
	/// </summary>
	public static int [] NPC_NORMAL_FACE_SEQUENCE_ID = new int [1] {
		0
  };
	public static float NPC_FLAP_FACE_TIME = 0.125f;
	public static Vector2[] NPC_FLAP_FACE_UV_LIST = new Vector2[8] {
	  new Vector2(0.00390625f, 0.66796875f),
	  new Vector2(0.34179688f, 0.66796875f),
	  new Vector2(0.00390625f, 0.99609375f),
	  new Vector2(0.34179688f, 0.99609375f),
	  new Vector2(0.34570312f, 0.66796875f),
	  new Vector2(0.68359375f, 0.66796875f),
	  new Vector2(0.34570312f, 0.99609375f),
	  new Vector2(0.68359375f, 0.99609375f)
	};
	public static int NPC_FLAP_FACE_ID = 10;
	
	/// <summary>
	/// The second frame starts at 0.1, inside the 0.125 flap duration.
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
	/// Sixteen entries give four frames; frames 1 and 3 reuse the UVs of flap frame 1 and frame 2
	/// those of flap frame 0, so only frame 0 is a new image.
	/// </summary>
	public static Vector2[] NPC_HIT_FACE_UV_LIST = new Vector2[16]
	{
	  new Vector2(0.00390625f, 0.3359375f),
	  new Vector2(0.34179688f, 0.3359375f),
	  new Vector2(0.00390625f, 0.6640625f),
	  new Vector2(0.34179688f, 0.6640625f),
	  new Vector2(0.34570312f, 0.66796875f),
	  new Vector2(0.68359375f, 0.66796875f),
	  new Vector2(0.34570312f, 0.99609375f),
	  new Vector2(0.68359375f, 0.99609375f),
	  new Vector2(0.00390625f, 0.66796875f),
	  new Vector2(0.34179688f, 0.66796875f),
	  new Vector2(0.00390625f, 0.99609375f),
	  new Vector2(0.34179688f, 0.99609375f),
	  new Vector2(0.34570312f, 0.66796875f),
	  new Vector2(0.68359375f, 0.66796875f),
	  new Vector2(0.34570312f, 0.99609375f),
	  new Vector2(0.68359375f, 0.99609375f),
	};
  	public static int NPC_HIT_FACE_ID = 10;
	
	/// <summary>
	/// Start times ascend and all lie below the 1 s NPC_HIT_FACE_TIME; frames 1 to 3 all fall in
	/// the last 0.15 of it.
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
	/// One frame with a 99999 duration, far longer than the 0.1 to 1 of the other faces.
	/// </summary>
	public static float NPC_DIE_FACE_TIME = 99999f;
	public static Vector2[] NPC_DIE_FACE_UV_LIST = new Vector2[4] {
	  new Vector2(0.00390625f, 0.00390625f),
	  new Vector2(0.34179688f, 0.00390625f),
	  new Vector2(0.00390625f, 0.33203125f),
	  new Vector2(0.34179688f, 0.33203125f),
	};
	public static int NPC_DIE_FACE_ID = 10;
	
	public static float [] NPC_DIE_FACE_SEQUENCE_TIME = new float [1] {
		0f,
  };
	public static int [] NPC_DIE_FACE_SEQUENCE_ID = new int [1] {
    0,
  };
}
