/*
 * Builds a send-only request to remove a friend. The UUID text is UTF-8 encoded into a
 * fixed-capacity string, and it is written before the int friend ID.
 */
using System;
[Serializable]
public class DeleteFriendWritePacket : BaseNormalPacket
{
    private static int LIMIT_MAX_TOKEN_SIZE = 50;
    private DATA_STRING _strUUID;
    private int _uFriendID;
    
    public DeleteFriendWritePacket(string UUID, int uFriendID)
    : base(CommandType.CMD_DEL_FRIEND_REQ)
    {
        var encoding = new System.Text.UTF8Encoding();
        var packetData = encoding.GetBytes(UUID);
        // Capacity is 50. SetData gets the UTF-8 byte count, not the character count, of the UUID.
        _strUUID = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
        _strUUID.SetData(packetData, (short) packetData.Length);
        _uFriendID = uFriendID;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_strUUID);
        writeStream.Serialize(_uFriendID);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        // This packet is send-only, so any attempt to read it throws.
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
