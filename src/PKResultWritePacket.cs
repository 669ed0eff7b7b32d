/*
 * Commits a PK outcome. It writes the target user ID, a result code of 100 for a win or 200 for a
 * loss, and a signature, in that order.
 */
using System;
using Boo.Lang.Runtime;
[Serializable]
public class PKResultWritePacket : BaseNormalPacket
{
    private static byte _WIN = 100;
    private static byte _LOSE = 200;
    private static int LIMIT_MAX_SIGN_TOKEN = 50;
    private long _uToUserId;
    private byte _uResult;
    private DATA_STRING _strSign;
    public PKResultWritePacket(bool iWin, long uToUserID)
    : base(CommandType.CMD_PK_COMMIT_RESULT)
    {
        _uToUserId = uToUserID;
        if (iWin)
        {
            _uResult = _WIN;
        }
        else
        {
            _uResult = _LOSE;
        }

        var encoding = new System.Text.UTF8Encoding();
        // The signed text joins the current user ID, the target ID and the numeric result. For
        // example, uid 7 winning against 9 gives "uid=7&pkUID=9+&result=100", and any change to
        // this text changes the signature.
        var packetData = encoding.GetBytes(EncryptedPlayerPrefs.Md5("uid=" + PlayerGeneralLogic.GetUserID() + "&pkUID=" + _uToUserId + "+&result=" + _uResult));
        _strSign = new DATA_STRING(LIMIT_MAX_SIGN_TOKEN);
        _strSign.SetData(packetData, (short) packetData.Length);
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_uToUserId);
        writeStream.Serialize(_uResult);
        writeStream.Serialize(_strSign);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
