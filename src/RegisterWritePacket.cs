/*
 * Builds the register request from a UUID encoded as UTF-8 into a fixed 50-byte string and writes
 * only that string. GetUUID decodes it back.
 */
using System;
using System.Net.Sockets;
using System.Text;

[Serializable]
public class RegisterWritePacket : BaseNormalPacket {
	[NonSerialized]
	static int LIMIT_MAX_TOKEN_SIZE = 50;
	
	DATA_STRING _strToken;
	
	public RegisterWritePacket(string UUID):base(CommandType.CMD_REGISTER)
	{
		UTF8Encoding enc = new UTF8Encoding();
		byte[] data = enc.GetBytes(UUID);
		_strToken = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
		// The stored length is the byte count, not the character count, cast to short.
		_strToken.SetData(data, (short)data.Length);
	}

	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_strToken);
	}
	
	public override void Serialize(ReadStream readStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public virtual string GetUUID(){
		if(_strToken == null)	return string.Empty;
		UTF8Encoding enc = new UTF8Encoding ();
		string str = enc.GetString(_strToken.GetData());
		return str;

	}
}
