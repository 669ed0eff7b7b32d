/*
 * Reads a user status query reply as two bytes, the query type and then the result, and hands each
 * out widened to int; writing this packet throws.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class UserQueryReadPacket : BaseNormalPacket {
	private byte _status_type;
	private byte _status_res;
	
	public UserQueryReadPacket():base(CommandType.CMD_USER_STATUS_QUERY_RSP)
	{
	    _status_type = 0;
	    _status_res = 0;
	}

	public override void Serialize(WriteStream writeStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public override void Serialize(ReadStream readStream) {
		_status_type = readStream.Serialize(_status_type);
		_status_res = readStream.Serialize(_status_res);
	}

	public virtual int GetQueryType(){
        return _status_type;
	}

	public virtual int GetResult(){
        return _status_res;
	}
}
