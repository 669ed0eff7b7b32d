using UnityEngine;

/// <summary>
/// Face IDs and priorities for the BaseCharacterFace subclasses. An ID is the key a
/// CharacterFaceManager looks a face up by, so the IDs only have to differ within one manager:
/// the player faces and the NPC faces are kept by different managers. A playing face is only
/// interrupted by a face of the same or a higher priority, so dying outranks everything and the
/// normal face outranks nothing.
/// </summary>
[System.Serializable]
public class CharacterFaceData
{
	// Player faces
	public static int PLAYER_NORMAL_FACE_ID = 0;
	public static int PLAYER_DIE_FACE_ID = 1;
	public static int PLAYER_FLAP1_FACE_ID = 2;
	public static int PLAYER_FLAP2_FACE_ID = 3;
	public static int PLAYER_HIT_FACE_ID = 4;
	public static int PLAYER_SNIPER_FACE_ID = 5;
	
	public static int PLAYER_NORMAL_FACE_PRIORITY = 0;
	public static int PLAYER_SNIPER_FACE_PRIORITY = 1;
	public static int PLAYER_HIT_FACE_PRIORITY = 2;
	public static int PLAYER_FLAP1_FACE_PRIORITY = 3;
	public static int PLAYER_FLAP2_FACE_PRIORITY = 3;
	public static int PLAYER_DIE_FACE_PRIORITY = 4;
	
	// NPC faces
	public static int NPC_NORMAL_FACE_ID = 0;
	public static int NPC_FLAP_FACE_ID = 1;
	public static int NPC_HIT_FACE_ID = 2;
	public static int NPC_DIE_FACE_ID = 3;
	
	public static int NPC_NORMAL_FACE_PRIORITY = 0;
	public static int NPC_HIT_FACE_PRIORITY = 1;
	public static int NPC_FLAP_FACE_PRIORITY = 2;
	public static int NPC_DIE_FACE_PRIORITY = 3;
}
