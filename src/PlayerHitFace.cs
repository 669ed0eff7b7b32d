/*
 * Player hit face: passes BaseCharacterFace the hit face's ID, priority, duration, frame UVs, quad
 * slot and frame timings from the data tables.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHitFace : BaseCharacterFace
{
    public PlayerHitFace()
        : base(CharacterFaceData.PLAYER_HIT_FACE_ID, CharacterFaceData.PLAYER_HIT_FACE_PRIORITY, PlayerData.PLAYER_HIT_FACE_TIME,
        PlayerData.PLAYER_HIT_FACE_UV_LIST, PlayerData.PLAYER_HIT_FACE_ID, PlayerData.PLAYER_HIT_FACE_SEQUENCE_TIME, PlayerData.PLAYER_HIT_FACE_SEQUENCE_ID)
    {
    }
}
