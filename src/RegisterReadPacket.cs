/*
 * Register reply with an empty body. The registered user ID is read from the header of the raw
 * buffer, so callers must pass the whole received buffer.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class RegisterReadPacket : BaseNormalPacket {
    public RegisterReadPacket():base(CommandType.CMD_REGISTER_RSP)
	{
	}

	public override void Serialize(WriteStream writeStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public override void Serialize(ReadStream readStream) {
	}

	public virtual long GetRegistedUID(byte[] buffer){
		return ProtocolHead.GetUID(buffer);

	}
}
