/*
 * Submits the user's PK info by having the stored PKInfoEventItem write its own fields when the
 * packet is sent; this packet cannot be read.
 */
using System;
[Serializable]
public class PKUserInfoWritePacket : BaseNormalPacket
{
    private PKInfoEventItem _pkUserInfo;
    public PKUserInfoWritePacket(PKInfoEventItem userInfo)
    : base(CommandType.CMD_PK_COMMIT_USERINFO)
    {
        _pkUserInfo = userInfo;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        _pkUserInfo.Serialize(writeStream);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
