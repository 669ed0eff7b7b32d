/*
 * Reads the save-data reply, whose body is a single result byte returned widened to int; writing
 * this packet throws.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class SaveDataReadPacket : BaseNormalPacket {
    private byte _status_res;
	public SaveDataReadPacket():base(CommandType.CMD_USER_BIN_SAVE_RSP)
	{
	    _status_res = 0;
	}

	public override void Serialize(WriteStream writeStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public override void Serialize(ReadStream readStream) {
		_status_res = readStream.Serialize(_status_res);
	}

	public virtual int GetResult(){
        return _status_res;
	}
}
