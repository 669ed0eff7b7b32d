/*
 * Builds a save-data request carrying the UUID, the user data as UTF-8 bytes in a variable-length
 * string, and a signature, written in that order.
 */
using System;
using System.Net.Sockets;
using System.Text;

[Serializable]
public class SaveDataWritePacket : BaseNormalPacket {
	[NonSerialized]
	static int LIMIT_MAX_TOKEN_SIZE = 50;
	[NonSerialized]
	static int LIMIT_MAX_SIGN_TOKEN = 32;
	DATA_STRING _strToken;
	VAR_DATA_STRING _userBin;
	DATA_STRING _strSign;
	public SaveDataWritePacket(string UUID, string userData):base(CommandType.CMD_USER_BIN_SAVE_REQ)
	{
		UTF8Encoding enc = new UTF8Encoding();
		byte[] data = enc.GetBytes(userData);
		_userBin = new VAR_DATA_STRING();
		_userBin.SetData(data, (short)data.Length);

		data = enc.GetBytes(UUID);
		_strToken = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
		_strToken.SetData(data, (short)data.Length);

		// The signature hashes the UUID, the current user ID and the raw data string joined as a
		// query string. UUID abc, user 7 and data x give uuid=abc&uid=7&bin=x before hashing.
		data = enc.GetBytes(EncryptedPlayerPrefs.Md5("uuid="+UUID+"&uid="+PlayerGeneralLogic.GetUserID()+"&bin="+userData));

		_strSign = new DATA_STRING(LIMIT_MAX_SIGN_TOKEN);
		_strSign.SetData(data, (short)data.Length);
	}

	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_strToken);
		writeStream.Serialize(_userBin);
		writeStream.Serialize(_strSign);
	}
	
	public override void Serialize(ReadStream readStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
