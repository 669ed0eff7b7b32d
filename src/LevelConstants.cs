[System.Serializable]
public class LevelConstants
{
	[System.NonSerialized] public static int LEVEL_ORIGIN_X = 0;
	[System.NonSerialized] public static int LEVEL_ORIGIN_Y = 0;
	
	[System.NonSerialized] public static int PLANTFORM_RATATION_X = 25;
	/// <summary>
	/// Tangent of the 25-degree platform tilt, about 0.466.
	/// </summary>
	[System.NonSerialized] public static float Z_Y_RATIO = UnityEngine.Mathf.Tan(PLANTFORM_RATATION_X * UnityEngine.Mathf.Deg2Rad);

	[System.NonSerialized] public static int OBJECT_REMOVE_RANGE = 480;
	[System.NonSerialized] public static int LEVEL_LEFT_LOCK_RANGE = 960;

	// x offset of a full-screen particle effect from the camera centre (it stays centred).
	[System.NonSerialized] public static float BOUND_PARTICLE_EFFECT_POS_INFLUENCE = 0f;
	// Share of the player's run speed added to a thrown bullet's x speed (the same 0.25 the other throw states use).
	[System.NonSerialized] public static float PLAYER_SPEED_INFUENCE_ON_X_SPEED = 0.25f;

	/// <summary>
	/// Prefixes occupy the top four bits; RUNTIME_ID_PREFIX_MASK keeps the low 28 bits, which hold
	/// the sequence number.
	/// </summary>
	[System.NonSerialized] public static int DYNAMIC_OBJ_RUNTIME_ID_PREFIX = 0x10000000;
	[System.NonSerialized] public static int STATIC_OBJ_RUNTIME_ID_PREFIX = 0x20000000;
	[System.NonSerialized] public static int NPC_RUNTIME_ID_PREFIX = 0x30000000;
	[System.NonSerialized] public static int PLAYER_RUNTIME_ID_PREFIX = 0x40000000;
	[System.NonSerialized] public static int RUNTIME_ID_PREFIX_MASK = 0x0FFFFFFF;
}
