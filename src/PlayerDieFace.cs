/*
 * Player death face: passes BaseCharacterFace the die face's ID, priority, duration, frame UVs,
 * quad slot and frame timings from the data tables.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDieFace : BaseCharacterFace
{
    public PlayerDieFace()
        : base(CharacterFaceData.PLAYER_DIE_FACE_ID, CharacterFaceData.PLAYER_DIE_FACE_PRIORITY, PlayerData.PLAYER_DIE_FACE_TIME, 
        PlayerData.PLAYER_DIE_FACE_UV_LIST, PlayerData.PLAYER_DIE_FACE_ID, PlayerData.PLAYER_DIE_FACE_SEQUENCE_TIME, PlayerData.PLAYER_DIE_FACE_SEQUENCE_ID)
    {
    }
}
