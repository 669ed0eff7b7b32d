/*
 * Request for connection-server info with an empty body, so only the command type is sent; reading
 * it throws.
 */
using System;
[Serializable]
public class GetConnSvrInfoWritePacket : BaseNormalPacket
{
    public GetConnSvrInfoWritePacket()
    : base(CommandType.CMD_GET_CONNSVRINFO)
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
