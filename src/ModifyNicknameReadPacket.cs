/*
 * Receives the reply to a nickname change: the nickname string (capacity 50), then a one-byte
 * return code.
 */
using System;
[Serializable]
public class ModifyNicknameReadPacket : BaseNormalPacket
{
    private static byte LIMIT_MAX_NICKNAME_LENGTH = 50;
    private DATA_STRING _strNickName;
    private string _strNickNameStr;
    private byte _retcode;
    
    public ModifyNicknameReadPacket()
    : base(CommandType.CMD_MODIFY_NICKNAME_RSP)
    {
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        // A new container is created per read and decoded to text at once, so GetNickName needs no
        // further decoding.
        _strNickName = readStream.Serialize(new DATA_STRING(LIMIT_MAX_NICKNAME_LENGTH));
        _strNickNameStr = new System.Text.UTF8Encoding().GetString(_strNickName.GetData());
        _retcode = readStream.Serialize(_retcode);
    }
    
    public virtual byte GetRetCode()
    {
        return _retcode;
    }
    
    /// <summary>
    /// Returns null until Serialize(ReadStream) has run.
    /// </summary>
    public virtual string GetNickName()
    {
        return _strNickNameStr;
    }
}
