/*
 * Player sniper face: uses shared data for ID, priority, timing and quad slot, but takes its frame
 * UVs from the given role texture, so they vary per role.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSniperFace : BaseCharacterFace
{
    public PlayerSniperFace(RoleTexture roleTexture)
        : base(CharacterFaceData.PLAYER_SNIPER_FACE_ID, CharacterFaceData.PLAYER_SNIPER_FACE_PRIORITY, PlayerData.PLAYER_SNIPER_FACE_TIME,
        roleTexture.PLAYER_SNIPER_FACE_UV_LIST, PlayerData.PLAYER_SNIPER_FACE_ID, PlayerData.PLAYER_SNIPER_FACE_SEQUENCE_TIME, PlayerData.PLAYER_SNIPER_FACE_SEQUENCE_ID)
    {
    }
}
