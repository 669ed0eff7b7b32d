/*
 * Receives the result of an invitation-code check: a single byte, which GetRetCode widens to int;
 * it is 0 before any read.
 */
using System;
[Serializable]
public class InviteReadPacket : BaseNormalPacket
{
    private byte _retcode;
    public InviteReadPacket()
    : base(CommandType.CMD_VERIFY_INVITATION_CODE_RSP)
    {
        _retcode = 0;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        _retcode = readStream.Serialize(_retcode);
    }
    
    public virtual int GetRetCode()
    {
        return _retcode;
    }
}
