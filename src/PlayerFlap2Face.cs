/*
 * Player second flap face: passes BaseCharacterFace that face's ID, priority, duration, frame UVs,
 * quad slot and frame timings from the data tables.
 */
using UnityEngine;

[System.Serializable]
public class PlayerFlap2Face : BaseCharacterFace
{
    public PlayerFlap2Face()
        : base(CharacterFaceData.PLAYER_FLAP2_FACE_ID, CharacterFaceData.PLAYER_FLAP2_FACE_PRIORITY, PlayerData.PLAYER_FLAP2_FACE_TIME,
        PlayerData.PLAYER_FLAP2_FACE_UV_LIST, PlayerData.PLAYER_FLAP2_FACE_ID, PlayerData.PLAYER_FLAP2_FACE_SEQUENCE_TIME, PlayerData.PLAYER_FLAP2_FACE_SEQUENCE_ID)
    {
    }
}
