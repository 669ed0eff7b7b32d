/*
 * Requests a nickname change. The UUID and the new nickname are sent as UTF-8 strings, each in a
 * DATA_STRING of capacity 50, UUID first; reading this packet throws.
 */
using System;
[Serializable]
public class ModifyNicknameWritePacket : BaseNormalPacket
{
    private static int LIMIT_MAX_TOKEN_LEN = 50;
    private static int LIMIT_MAX_NICKNAME_LENGTH = 50;
    private DATA_STRING _strUUID;
    private DATA_STRING _strNickName;
    public ModifyNicknameWritePacket(string strUUID, string strNickName)
    : base(CommandType.CMD_MODIFY_NICKNAME_REQ) 
    {
        var encoding = new System.Text.UTF8Encoding();
        var packetData = encoding.GetBytes(strUUID);
        _strUUID = new DATA_STRING(LIMIT_MAX_TOKEN_LEN);
        _strUUID.SetData(packetData, (short) packetData.Length);
        // Byte length is what counts here: each multi-byte character in the nickname uses several
        // of the 50 slots.
        packetData = encoding.GetBytes(strNickName);
        _strNickName = new DATA_STRING(LIMIT_MAX_NICKNAME_LENGTH);
        _strNickName.SetData(packetData, (short) packetData.Length);
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_strUUID);
        writeStream.Serialize(_strNickName);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
