/*
 * Keep-alive packet used in both directions, carrying one int timestamp in whole seconds.
 */
using System;

[Serializable]
public class KeepLivePacket : BaseNormalPacket
{
    private int _uSndTimeStamp;

    public KeepLivePacket()
    : base(CommandType.CMD_KEEP_LIVE)
    {
        // Environment.TickCount is milliseconds since system start, so 125400 becomes 125;
        // TickCount turns negative after about 24.9 days.
        _uSndTimeStamp = ((int)(Environment.TickCount / 1000));
    }

    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_uSndTimeStamp);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        _uSndTimeStamp = readStream.Serialize(_uSndTimeStamp);
    }
    
    public virtual int GetTimeStamp()
    {
        return _uSndTimeStamp;
    }
}
