/*
 * Sends an avatar update made of the UUID as UTF-8 in a fixed 50-byte string, then the avatar
 * bytes unchanged in a variable-length string.
 */
using System;
using System.Net.Sockets;
using System.Text;

[Serializable]
public class UpdateAvatarPacket : BaseNormalPacket {
	[NonSerialized]
	static int LIMIT_MAX_TOKEN_SIZE = 50;
	DATA_STRING _strUUID;
	VAR_DATA_STRING _avatar; //binary is ok!
	
	public UpdateAvatarPacket(string UUID, byte[] avatar):base(CommandType.CMD_USER_AVATAR_SAVE_REQ)
	{
		UTF8Encoding enc = new UTF8Encoding();
		byte[] data = enc.GetBytes(UUID);
		_strUUID = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
		_strUUID.SetData(data, (short)data.Length);
		
		_avatar = new VAR_DATA_STRING();
		// The avatar's byte count is stored as a short alongside the data.
		_avatar.SetData(avatar, (short)avatar.Length);
	}

	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_strUUID);
		writeStream.Serialize(_avatar);
	}
	
	public override void Serialize(ReadStream readStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
