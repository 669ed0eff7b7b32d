/*
 * Asks for a player's metadata by sending only their int user ID; this packet is send-only and
 * reading it throws.
 */
using System;
[Serializable]
public class GetPlayerMetaWritePacket : BaseNormalPacket
{
    private int _uid;
    public GetPlayerMetaWritePacket(int uid)
    : base(CommandType.CMD_FETCH_FRIEND_USERBIN_REQ)
    {
        _uid = uid;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_uid);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
