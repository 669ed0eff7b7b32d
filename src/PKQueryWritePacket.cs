/*
 * Requests PK history by sending one byte for how many entries to fetch, so the request ranges
 * from 0 to 255.
 */
using System;
using Boo.Lang.Runtime;
[Serializable]
public class PKQueryWritePacket : BaseNormalPacket
{
    private byte _uCount;
    
    public PKQueryWritePacket(byte uCount)
    : base(CommandType.CMD_PK_QUERY_HISTORY)
    {
        _uCount = uCount;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_uCount);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
