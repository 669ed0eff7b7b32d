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
