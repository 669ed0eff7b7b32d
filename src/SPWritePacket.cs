/*
 * Sends an SP request made of the client game version as a short, then the type byte, in that
 * order; reading this packet throws.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class SPWritePacket : BaseNormalPacket {
	
	short _game_ver;
	byte _status_type;
	
	public SPWritePacket(byte spType):base(CommandType.CMD_SP_SESSION)
	{
		_game_ver = GlobalVars.GetGameVersionShort();
		_status_type = spType;
	}

	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_game_ver);
		writeStream.Serialize(_status_type);
	}
	
	public override void Serialize(ReadStream readStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
