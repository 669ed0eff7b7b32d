/*
 * Requests the user's saved data by sending the UUID and a signature. The signature is built by
 * EncryptedPlayerPrefs.Md5 over the UUID and the current user ID.
 */
using System;
[Serializable]
public class GetDataWritePacket : BaseNormalPacket
{
    private static int LIMIT_MAX_TOKEN_SIZE = 50;
    private static int LIMIT_MAX_SIGN_TOKEN = 32;
    private DATA_STRING _strToken;
    private DATA_STRING _strSign;
    public GetDataWritePacket(string UUID)
    : base(CommandType.CMD_USER_BIN_GET_REQ)
    {
        var encoding = new System.Text.UTF8Encoding();
        var packetData = encoding.GetBytes(UUID);
        _strToken = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
        _strToken.SetData(packetData, (short) packetData.Length);

        // The signed text has the form "uuid=<UUID>&uid=<user ID>". The user ID is read from
        // PlayerGeneralLogic when the packet is constructed, so it must already be set by then.
        packetData = encoding.GetBytes(EncryptedPlayerPrefs.Md5("uuid=" + UUID + "&uid=" + PlayerGeneralLogic.GetUserID()));
        _strSign = new DATA_STRING(LIMIT_MAX_SIGN_TOKEN);
        _strSign.SetData(packetData, (short) packetData.Length);
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        // The token is written before the signature.
        writeStream.Serialize(_strToken);
        writeStream.Serialize(_strSign);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
