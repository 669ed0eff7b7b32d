/*
 * Sets a user status by sending the type byte, the value byte and a signature. The UUID is used
 * only inside the signature and is not written on its own.
 */
using System;
using System.Net.Sockets;
using System.Text;

[Serializable]
public class UserSetStatusPacket : BaseNormalPacket {
	
	[NonSerialized]
	static int LIMIT_MAX_TOKEN_SIZE = 32;
	
	byte 	_status_type;
	byte	_status_value;
	string 	_UUID;
	DATA_STRING _strSign;
	
	public UserSetStatusPacket(byte queryType, byte queryValue, string UUID):base(CommandType.CMD_USER_STATUS_SET)
	{
		_status_type = queryType;
		_status_value = queryValue;
		_UUID = UUID;

		int queryValueInt= _status_value;
		// The signature text joins the UUID and the value as a decimal number; UUID abc with value
		// 3 gives uuid=abc&status_value=3 before hashing.
		string md5param = EncryptedPlayerPrefs.Md5("uuid="+_UUID+"&status_value="+queryValueInt);
		UTF8Encoding enc = new UTF8Encoding();
		byte[] data = enc.GetBytes(md5param);
		_strSign = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
		_strSign.SetData(data, (short)data.Length);
	}

	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_status_type);
		writeStream.Serialize(_status_value);
		writeStream.Serialize(_strSign);
	}
	
	public override void Serialize(ReadStream readStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
