/*
 * Builds the face shown when an enemy is hit, chosen by enemy type. The base constructor gets the
 * hit face's fixed ID and priority, together with zero times and null lists. The selected branch
 * then overwrites the inherited timing, UV and sequence fields with that type's hit-face data.
 * Only those five fields depend on the type.
 */
using UnityEngine;

[System.Serializable]
public class NPCHitFace : BaseCharacterFace
{
    /// <summary>
    /// The enemy type picks its NPC_xx_Data timing, UVs and quad index; NPC_02 shares NPC_01's art.
    /// The CharacterFaceData ID is the lookup key. An unknown type throws.
    /// </summary>
    public NPCHitFace(int typeID)
        : base(CharacterFaceData.NPC_HIT_FACE_ID, CharacterFaceData.NPC_HIT_FACE_PRIORITY, 0, null, 0, null, null)
    {
        // The base constructor ran with zeros and nulls, so the five assignments in each branch
        // are what give the hit face its duration and frames.
        if (typeID == NPCData.NPC_01_TYPE || typeID == NPCData.NPC_02_TYPE)
        {
            // The duration, UV list, UV index and sequence values are all read from one data
            // class, keeping one enemy's hit timing matched to its own frames.
            _totalTime = NPC_01_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_01_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_01_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_01_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_01_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else if (typeID == NPCData.NPC_10_TYPE)
        {
            _totalTime = NPC_10_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_10_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_10_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_10_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_10_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else if (typeID == NPCData.NPC_20_TYPE)
        {
            _totalTime = NPC_20_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_20_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_20_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_20_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_20_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else if (typeID == NPCData.NPC_30_TYPE)
        {
            _totalTime = NPC_30_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_30_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_30_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_30_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_30_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else if (typeID == NPCData.NPC_40_TYPE)
        {
            _totalTime = NPC_40_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_40_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_40_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_40_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_40_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else if (typeID == NPCData.NPC_50_TYPE)
        {
            _totalTime = NPC_50_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_50_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_50_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_50_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_50_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else if (typeID == NPCData.NPC_60_TYPE)
        {
            _totalTime = NPC_60_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_60_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_60_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_60_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_60_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else if (typeID == NPCData.NPC_70_TYPE)
        {
            _totalTime = NPC_70_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_70_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_70_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_70_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_70_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else if (typeID == NPCData.NPC_80_TYPE)
        {
            _totalTime = NPC_80_Data.NPC_HIT_FACE_TIME;
            _uvList = NPC_80_Data.NPC_HIT_FACE_UV_LIST;
            _uvID = NPC_80_Data.NPC_HIT_FACE_ID;
            _sequenceTime = NPC_80_Data.NPC_HIT_FACE_SEQUENCE_TIME;
            _sequenceID = NPC_80_Data.NPC_HIT_FACE_SEQUENCE_ID;
        }
        else
        {
            // Because this throws from the constructor, the partly initialized face is never
            // returned to the caller.
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
    }
}
