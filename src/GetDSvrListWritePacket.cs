/*
 * Server-list request that carries nothing beyond its command type; it can only be sent, and
 * reading it throws.
 */
using System;
[Serializable]
public class GetDSvrListWritePacket : BaseNormalPacket
{
    public GetDSvrListWritePacket()
    : base(CommandType.CMD_D_SVRLIST_REQ)
    {
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(WriteStream writeStream)
    {
    }
}
