/*
 * Commits a PK action against another user by sending only that user's 64-bit ID; reading this
 * packet throws.
 */
using System;
[Serializable]
public class PKActionWritePacket : BaseNormalPacket
{
    private long _uToUserId;
    
    public PKActionWritePacket(long uToUserID)
    : base(CommandType.CMD_PK_COMMIT_ACTION)
    {
        _uToUserId = uToUserID;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_uToUserId);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
