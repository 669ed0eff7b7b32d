/*
 * Requests the notification list with a request that carries only its command and an empty body;
 * reading this packet throws.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class QueryNotificationListWritePacket : BaseNormalPacket {
    public QueryNotificationListWritePacket():base(CommandType.CMD_FETCH_NOTIFI_LIST_REQ)
	{
	}

	public override void Serialize(WriteStream writeStream) {
	}
	
	public override void Serialize(ReadStream readStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
