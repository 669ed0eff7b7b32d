/*
 * Reads an SP reply as a type byte followed by a two-byte result, both handed out widened to int.
 * It shares its command ID with SPWritePacket.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class SPReadPacket : BaseNormalPacket {
	private byte _status_type;
	private short _status_res;
	
	public SPReadPacket():base(CommandType.CMD_SP_SESSION)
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

	public virtual int GetSPType(){
        return _status_type;
	}

	public virtual int GetResult(){
        return _status_res;
	}
}
