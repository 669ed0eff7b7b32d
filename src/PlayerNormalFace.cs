/*
 * Player normal face: passes BaseCharacterFace that face's ID, priority, duration, frame UVs, quad
 * slot and frame timings from the data tables.
 */
using UnityEngine;

[System.Serializable]
public class PlayerNormalFace : BaseCharacterFace
{
    public PlayerNormalFace()
        : base(CharacterFaceData.PLAYER_NORMAL_FACE_ID, CharacterFaceData.PLAYER_NORMAL_FACE_PRIORITY, PlayerData.PLAYER_NORMAL_FACE_TIME,
        PlayerData.PLAYER_NORMAL_FACE_UV_LIST, PlayerData.PLAYER_NORMAL_FACE_ID, PlayerData.PLAYER_NORMAL_FACE_SEQUENCE_TIME, PlayerData.PLAYER_NORMAL_FACE_SEQUENCE_ID)
    {
    }
}
