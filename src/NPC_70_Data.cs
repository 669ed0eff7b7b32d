/*
 * Holds fixed tuning numbers and face animation tables for a slower NPC kind, again as shared
 * static fields. Base HP, attack and kill experience are private and are read through GET_ methods
 * that scale them by NPCData's per-difficulty ratio lists at index hardLevel. Unlike the other
 * data classes, its speed-under-attack getter returns a value that depends on hardLevel. Its UV
 * coordinates are divided by 512 instead of 256, and every face state uses id 14.
 */
using UnityEngine;

[System.Serializable]
public class NPC_70_Data
{
	// Info
	[System.NonSerialized]
	public static float NORMAL_MOVE_ANIMATION_SPEED		= 33f;
	
	[System.NonSerialized]
	public static float MAX_NORMAL_MOVE_SPEED			= 33f;	
	
	[System.NonSerialized]
	public static float MAX_MOVE_INTERACT_RADIUS		= 120f; 
	
	[System.NonSerialized]
	public static float MIN_MOVE_INTERACT_RADIUS		= 1f;	
	
	/// <summary>
	/// Evaluates to 866 (16 × 54.125).
	/// </summary>
	[System.NonSerialized]
	public static float MOVE_K_PUSH_FACTOR				= 16f * 54.125f;

	[System.NonSerialized]
	private	static float HP_MAX_VALUE					= 160f;
	
	[System.NonSerialized]
	private	static float ATTACK_VALUE					= 1f;
	
	// 공격당했을때 플레이어 스피드에 대한 비율
	// ex)	0.3 -> 30% 감소
	[System.NonSerialized]
	private static float PLAYER_SPEED_RATIO_UNDER_ATTACK		= 0.33333f;		
		
	/// <summary>
	/// Evaluates to 10.5.
	/// </summary>
	[System.NonSerialized]
	private static float KILL_NPC_EXP						= 21f / 2f;
		
	[System.NonSerialized]
	public static float ATTACK_FREEZING_TIME				= 0.11f;
	
	/// <summary>
	/// With the 0.8 ratio noted beside these fields, the X limits come to 80 for rush, 40 for near
	/// and 88 for far.
	/// </summary>
	[System.NonSerialized]
	public static float RUSH_ATTACK_RADIUS					= 100f;	// Y Radius Max
																	// ( X Radius Max = Y Radius Max * 0.8 )
	
	[System.NonSerialized]
	public static float NEAR_ATTACK_RADIUS					= 50f;	// Y Radius Max
																	// ( X Radius Max = Y Radius Max * 0.8 )
	
	[System.NonSerialized]
	public static float FAR_ATTACK_RADIUS					= 110f;	// Y Radius Max
																	// ( X Radius Max = Y Radius Max * 0.8 )
	
	[System.NonSerialized]
	public static float ATTACK_RANGE_Z_RATIO				= 0.8f; // Z Range Ratio (= 0.8)
	
	/// <summary>
	/// Evaluates to 800 (16 × 50).
	/// </summary>
	[System.NonSerialized]
	public static float RUSH_TO_ATTACK_SPEED				= 16f * 50f;	// 돌진할때 목표 Pos으로 가는 고정 스피드	
	
	[System.NonSerialized]
	public static int CREATE_COLLISION_RADIUS				= 60;
	
	[System.NonSerialized]
	public static int SHOOTING_COLLISION_RADIUS				= 50 * 2;
	
	/// <summary>
	/// Casting 0.3f to int truncates toward zero, so the field holds 0.
	/// </summary>
	[System.NonSerialized]
	public static int FAT_RETREAT_RATIO						= (int)(0.3f);
	
	/// <summary>
	/// Multiplies 160 by the HP ratio at hardLevel. An index outside the list throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static float GET_HP_MAX_VALUE( int hardLevel )
	{
		return NPC_70_Data.HP_MAX_VALUE * NPCData.HARD_LEVEL_HP_RATIO_LIST[ hardLevel ];		
	}
	
	public static float GET_ATTACK_VALUE( int hardLevel )
	{
		return NPC_70_Data.ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[ hardLevel ];
	}
	
	/// <summary>
	/// A hardLevel above 2 gets the stored 0.33333, while 2 and below (including negatives) get
	/// 0.66666; for example, 3 gives 0.33333 and 2 gives 0.66666. The list is never indexed, so no
	/// index error can occur.
	/// </summary>
	public static float GET_PLAYER_SPEED_RATIO_UNDER_ATTACK( int hardLevel )
	{
		if( hardLevel > 2 )
			return NPC_70_Data.PLAYER_SPEED_RATIO_UNDER_ATTACK;
		else
			return 0.66666f;
	}
	
	/// <summary>
	/// With the base of 10.5, a ratio of 1 gives 10 after truncation, and a ratio of 2 gives 21.
	/// </summary>
	public static int GET_KILL_NPC_EXP( int hardLevel )
	{
		return (int)( NPC_70_Data.KILL_NPC_EXP * NPCData.HARD_LEVEL_EXP_RATIO_LIST[ hardLevel ] );	
	}	
	
	// Texture
	[System.NonSerialized]
	public static float 		NPC_NORMAL_FACE_TIME				= 0.1f;	// sec	
	
	/// <summary>
	/// Pixel positions divided by 512; the x values are 155 and 290, and the y values are 9 and 99.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] 	NPC_NORMAL_FACE_UV_LIST				=	new Vector2[] {
																			new Vector2(155f/512f,   9f / 512f), 
																			new Vector2(290f/512f,   9f / 512f), 
																			new Vector2(155f/512f,  99f / 512f), 
																			new Vector2(290f/512f,  99f / 512f),							
																		};
	
	[System.NonSerialized]
	public static int 			NPC_NORMAL_FACE_ID					= 14;
	
	/// <summary>
	/// Holds a single 0f, and NPC_NORMAL_FACE_SEQUENCE_ID a single 0.
	/// </summary>
	[System.NonSerialized]
	public static float[] 		NPC_NORMAL_FACE_SEQUENCE_TIME		= new float[1];
	
	[System.NonSerialized]
	public static int[] 		NPC_NORMAL_FACE_SEQUENCE_ID			= new int[1];	// 0, 1
	
	[System.NonSerialized]
	public static float 		NPC_FLAP_FACE_TIME					= 0.125f;	
	
	/// <summary>
	/// Eight points in two groups of four, as many groups as NPC_FLAP_FACE_SEQUENCE_ID has ids; all
	/// x values are 289 or 424.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] 	NPC_FLAP_FACE_UV_LIST				= new Vector2[] {
																			new Vector2(289f/512f, 420f / 512f), 
																			new Vector2(424f/512f, 420f / 512f), 
																			new Vector2(289f/512f, 510f / 512f), 
																			new Vector2(424f/512f, 510f / 512f),	
																			new Vector2(289f/512f, 328f / 512f), 
																			new Vector2(424f/512f, 328f / 512f), 
																			new Vector2(289f/512f, 418f / 512f), 
																			new Vector2(424f/512f, 418f / 512f),
																		};
	
	[System.NonSerialized]
	public static int 			NPC_FLAP_FACE_ID					= 14;	
	
	[System.NonSerialized]
	public static float[] 		NPC_FLAP_FACE_SEQUENCE_TIME			= new float[2] { 0f, 0.1f };
	
	[System.NonSerialized]
	public static int[] 		NPC_FLAP_FACE_SEQUENCE_ID			= new int[2] { 0, 1 };	// 0, 1
	
	[System.NonSerialized]
	public static float 		NPC_HIT_FACE_TIME					= 1f;	

	/// <summary>
	/// Sixteen points in four groups. The second and fourth groups equal the flap list's second
	/// group, the third equals the flap list's first group, and only the first group is new.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] 	NPC_HIT_FACE_UV_LIST				= new Vector2[] {
																			new Vector2(289f/512f, 236f / 512f), 
																			new Vector2(424f/512f, 236f / 512f), 
																			new Vector2(289f/512f, 326f / 512f), 
																			new Vector2(424f/512f, 326f / 512f),							
																			new Vector2(289f/512f, 328f / 512f), 
																			new Vector2(424f/512f, 328f / 512f), 
																			new Vector2(289f/512f, 418f / 512f), 
																			new Vector2(424f/512f, 418f / 512f),
																			new Vector2(289f/512f, 420f / 512f), 
																			new Vector2(424f/512f, 420f / 512f), 
																			new Vector2(289f/512f, 510f / 512f), 
																			new Vector2(424f/512f, 510f / 512f),							
																			new Vector2(289f/512f, 328f / 512f), 
																			new Vector2(424f/512f, 328f / 512f), 
																			new Vector2(289f/512f, 418f / 512f), 
																			new Vector2(424f/512f, 418f / 512f),
																		};
	
	[System.NonSerialized]
	public static int 			NPC_HIT_FACE_ID						= 14;	
	
	/// <summary>
	/// Four rising times below NPC_HIT_FACE_TIME of 1, one beside each id from 0 to 3.
	/// </summary>
	[System.NonSerialized]
	public static float[] 		NPC_HIT_FACE_SEQUENCE_TIME			= new float[4] {0f, 0.85f, 0.9f, 0.975f};
	
	[System.NonSerialized]
	public static int[] 		NPC_HIT_FACE_SEQUENCE_ID			= new int[4] { 0, 1, 2, 3 };
	
	[System.NonSerialized]
	public static float 		NPC_DIE_FACE_TIME					= 99999f;
	
	/// <summary>
	/// One group of four points, the same x range as the normal face, with y values of 101 and 191.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] 	NPC_DIE_FACE_UV_LIST				= new Vector2[] {
																			new Vector2(155f/512f, 101f / 512f), 
																			new Vector2(290f/512f, 101f / 512f), 
																			new Vector2(155f/512f, 191f / 512f), 
																			new Vector2(290f/512f, 191f / 512f),							
																		};
	
	[System.NonSerialized]
	public static int 			NPC_DIE_FACE_ID						= 14;	
	
	/// <summary>
	/// Holds a single 0f, and the die id array a single 0.
	/// </summary>
	[System.NonSerialized]
	public static float[] 		NPC_DIE_FACE_SEQUENCE_TIME			= new float[1];
	
	[System.NonSerialized]
	public static int[] 		NPC_DIE_FACE_SEQUENCE_ID			= new int[1];	// 0, 1
	
}
