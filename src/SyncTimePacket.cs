/*
 * Carries one time value both ways: it is filled from the client's clock in seconds when built and
 * overwritten by the reply. GetTime casts it to int.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class SyncTimePacket : BaseNormalPacket {
	long _time;
	
	public SyncTimePacket():base(CommandType.CMD_SYNC_TIME)
	{
		_time = GlobalVars.GetTimeDateInSecs();
	}

	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_time);
	}
	
	public override void Serialize(ReadStream readStream) {
		_time = readStream.Serialize(_time);
	}

	public virtual int GetTime()
	{
		return (int)_time;
	}
}
