/*
 * Sends the experience level as one byte after the UUID, which is UTF-8 encoded into a fixed
 * 50-byte string; reading this packet throws.
 */
using System;
using System.Net.Sockets;
using System.Text;

[Serializable]
public class UpdateLevelPacket : BaseNormalPacket {
	[NonSerialized]
	static int LIMIT_MAX_TOKEN_SIZE = 50;
	DATA_STRING _strUUID;
	byte _expLevel;
	
	public UpdateLevelPacket(string UUID, byte expLevel):base(CommandType.CMD_UPDATE_USER_EXPLEVEL)
	{
		UTF8Encoding enc = new UTF8Encoding();
		byte[] data = enc.GetBytes(UUID);
		_strUUID = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
		// The UUID's byte length, cast to short, is stored with the data.
		_strUUID.SetData(data, (short)data.Length);
		
		_expLevel = expLevel;
	}

	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_strUUID);
		writeStream.Serialize(_expLevel);
	}
	
	public override void Serialize(ReadStream readStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
