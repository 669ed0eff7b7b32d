/*
 * Sends a user status query whose whole body is one query-type byte; reading this packet throws.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class UserQueryWritePacket : BaseNormalPacket {
	byte _status_type;
	
	public UserQueryWritePacket(byte queryType):base(CommandType.CMD_USER_STATUS_QUERY_REQ)
	{
		_status_type = queryType;
	}

	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_status_type);
	}
	
	public override void Serialize(ReadStream readStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
