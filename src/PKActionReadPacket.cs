/*
 * Reads the PK action reply by handing the stream to a PKInfoEventItem, which parses its own
 * fields. It uses the same CMD_PK_COMMIT_ACTION command as PKActionWritePacket.
 */
using System;
[Serializable]
public class PKActionReadPacket : BaseNormalPacket
{
    private PKInfoEventItem _stUserInfo;
    public PKActionReadPacket()
    : base(CommandType.CMD_PK_COMMIT_ACTION)
    {
        _stUserInfo = new PKInfoEventItem();
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        _stUserInfo.Serialize(readStream);
    }
    
    public virtual PKInfoEventItem GetPKUserInfo()
    {
        return _stUserInfo;
    }
}
