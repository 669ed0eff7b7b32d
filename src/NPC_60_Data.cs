/*
 * Holds fixed tuning numbers and face animation tables for an NPC kind that has no attack values
 * and no attack getters; only HP and kill experience have scaled getters. It also holds distance
 * and ratio settings for its movement: a minimum and maximum range for choosing a new direction, a
 * stop range, an escape time, and an HP-change ratio. Because all fields are static and not
 * readonly, a value changed at run time applies to every NPC of this kind. The face tables use a
 * 256 scale and face id 13.
 */
using UnityEngine;

[System.Serializable]
public class NPC_60_Data
{
	// Info
	[System.NonSerialized]
	public static float NORMAL_MOVE_ANIMATION_SPEED		= 200f;
	
	[System.NonSerialized]
	public static float MAX_NORMAL_MOVE_SPEED			= 450f;	// 최고 달리기 속도
	
	[System.NonSerialized]
	public static float MAX_MOVE_INTERACT_RADIUS		= 120f; 
	
	[System.NonSerialized]
	public static float MIN_MOVE_INTERACT_RADIUS		= 1f;	
	
	/// <summary>
	/// Evaluates to 866 (16 × 54.125).
	/// </summary>
	[System.NonSerialized]
	public static float MOVE_K_PUSH_FACTOR				= 16f * 54.125f;
	
	/// <summary>
	/// Base value of 150, read only through GET_HP_MAX_VALUE after difficulty scaling.
	/// </summary>
	[System.NonSerialized]
	private	static float HP_MAX_VALUE					= 150f;
	
	/// <summary>
	/// No initializer, so the field holds the default 0f.
	/// </summary>
	[System.NonSerialized]
	private static float KILL_NPC_EXP;
	
	[System.NonSerialized]
	public static int CREATE_COLLISION_RADIUS			= 60;

	/// <summary>
	/// Evaluates to 100.
	/// </summary>
	[System.NonSerialized]
	public static int SHOOTING_COLLISION_RADIUS			= 50 * 2;

	// 해당 거리 밖에서만 새로운 방향을 찾는다
	[System.NonSerialized]
	public static float RANDOM_MIN_RANGE				= 100;
	
	// 취직한 방향이 이 거리 이하라면 다시 취직한다
	[System.NonSerialized]
	public static float RANDOM_MAX_RANGE				= 500;

	// 상대와 거리가 해당 거리 이하라면 멈춘다
	[System.NonSerialized]
	public static float STOP_RANGE				= 20;

	// 먹으면 빠져나감
	[System.NonSerialized]
	public static float ESCAPE_TIME_LEFT				= 3;	
    
    
	// 줄어든 HP에 대한 비율이 이 이상 증가해야만 달린다
	// 현재 HP / HP() 값으로 계산한다
	// 1이면 100% . 즉, 늘어난 HP가 없으면 도주하지 않는다
	[System.NonSerialized]
	public static float DROP_GOOD_AFTER_HP_DECREASE_RATIO	= 0.2f;	
	
	/// <summary>
	/// Multiplies 150 by the HP ratio at hardLevel. An index outside the list throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static float GET_HP_MAX_VALUE( int hardLevel )
	{
		return NPC_60_Data.HP_MAX_VALUE * NPCData.HARD_LEVEL_HP_RATIO_LIST[ hardLevel ];
	}
	
	/// <summary>
	/// KILL_NPC_EXP is 0, so for any finite ratio the product is 0 and the method returns 0.
	/// </summary>
	public static int GET_KILL_NPC_EXP( int hardLevel )
	{
		return (int)( NPC_60_Data.KILL_NPC_EXP * NPCData.HARD_LEVEL_EXP_RATIO_LIST[ hardLevel ] );
	}		
	
	// Texture
	[System.NonSerialized]
	public static float 		NPC_NORMAL_FACE_TIME				= 0.1f;	// sec	
	
	/// <summary>
	/// Pixel positions divided by 256; the x values are 86 and 170, and the y values are 58 and
	/// 156.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] 	NPC_NORMAL_FACE_UV_LIST				=	new Vector2[] {
																			new Vector2( 86f/256f,  58f / 256f), 
																			new Vector2(170f/256f,  58f / 256f), 
																			new Vector2( 86f/256f, 156f / 256f), 
																			new Vector2(170f/256f, 156f / 256f),							
																		};
	
	[System.NonSerialized]
	public static int 			NPC_NORMAL_FACE_ID					= 13;	
	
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
	/// Eight points in two groups of four, as many groups as NPC_FLAP_FACE_SEQUENCE_ID has ids.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] 	NPC_FLAP_FACE_UV_LIST				= new Vector2[] {
																			new Vector2(  1f/256f, 157f / 256f), 
																			new Vector2( 85f/256f, 157f / 256f), 
																			new Vector2(  1f/256f, 255f / 256f), 
																			new Vector2( 85f/256f, 255f / 256f),	
																			new Vector2( 86f/256f, 157f / 256f), 
																			new Vector2(170f/256f, 157f / 256f), 
																			new Vector2( 86f/256f, 255f / 256f), 
																			new Vector2(170f/256f, 255f / 256f),
																		};
	
	[System.NonSerialized]
	public static int 			NPC_FLAP_FACE_ID					= 13;	
	
	/// <summary>
	/// Index-paired with the ids: id 0 at 0f and id 1 at 0.1f.
	/// </summary>
	[System.NonSerialized]
	public static float[] 		NPC_FLAP_FACE_SEQUENCE_TIME			= new float[2] { 0f, 0.1f };
	
	[System.NonSerialized]
	public static int[] 		NPC_FLAP_FACE_SEQUENCE_ID			= new int[2] { 0, 1 };	// 0, 1
	
	[System.NonSerialized]
	public static float 		NPC_HIT_FACE_TIME					= 1f;	

	/// <summary>
	/// Sixteen points in four groups. The second and fourth groups equal the flap list's second
	/// group, while the first and third groups match no flap group.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] 	NPC_HIT_FACE_UV_LIST				= new Vector2[] {
																			new Vector2(171f/256f, 157f / 256f), 
																			new Vector2(255f/256f, 157f / 256f), 
																			new Vector2(171f/256f, 255f / 256f), 
																			new Vector2(255f/256f, 255f / 256f),							
																			new Vector2( 86f/256f, 157f / 256f), 
																			new Vector2(170f/256f, 157f / 256f), 
																			new Vector2( 86f/256f, 255f / 256f), 
																			new Vector2(170f/256f, 255f / 256f),
																			new Vector2(  1f/256f, 171f / 256f), 
																			new Vector2( 87.5f/256f, 171f / 256f), 
																			new Vector2(  1f/256f, 255f / 256f), 
																			new Vector2( 87.5f/256f, 255f / 256f),	
																			new Vector2( 86f/256f, 157f / 256f), 
																			new Vector2(170f/256f, 157f / 256f), 
																			new Vector2( 86f/256f, 255f / 256f), 
																			new Vector2(170f/256f, 255f / 256f),								
																		};
	
	[System.NonSerialized]
	public static int 			NPC_HIT_FACE_ID						= 13;	
	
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
	/// One group of four points, the same height range (58 to 156) as the normal face but starting
	/// at x = 1.
	/// </summary>
	[System.NonSerialized]
	public static Vector2[] 	NPC_DIE_FACE_UV_LIST				= new Vector2[] {
																			new Vector2(  1f/256f,  58f / 256f), 
																			new Vector2( 85f/256f,  58f / 256f), 
																			new Vector2(  1f/256f, 156f / 256f), 
																			new Vector2( 85f/256f, 156f / 256f),							
																		};
	
	[System.NonSerialized]
	public static int 			NPC_DIE_FACE_ID						= 13;	
	
	/// <summary>
	/// Holds a single 0f, and the die id array a single 0.
	/// </summary>
	[System.NonSerialized]
	public static float[] 		NPC_DIE_FACE_SEQUENCE_TIME			= new float[1];
	
	[System.NonSerialized]
	public static int[] 		NPC_DIE_FACE_SEQUENCE_ID			= new int[1];	// 0, 1
    	
}
