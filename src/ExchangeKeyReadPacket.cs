/*
 * Receives the server's key-exchange reply: an int value, then a signature string of capacity 32.
 * GetValue and GetSign expose both once Serialize(ReadStream) has filled them.
 */
using System;
[Serializable]
public class ExchangeKeyReadPacket : BaseNormalPacket
{
    private static int LIMIT_MAX_SIGN_TOKEN = 32;
    private int _value;
    private DATA_STRING _strSign;
    
    public ExchangeKeyReadPacket()
    : base(CommandType.CMD_EXCHANGE_KEY_RSP)
    {
        _value = 0;
        _strSign = new DATA_STRING(LIMIT_MAX_SIGN_TOKEN);
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        // Field order must match the sender, so the int is read before the signature.
        _value = readStream.Serialize(_value);
        _strSign = readStream.Serialize(_strSign);
    }
    
    public virtual int GetValue()
    {
        return _value;
    }
    
    /// <summary>
    /// Decodes the stored signature bytes as UTF-8, or returns an empty string when no signature
    /// object exists.
    /// </summary>
    public virtual string GetSign()
    {
        if (_strSign == null)
        {
            return string.Empty;
        }
        var encoding = new System.Text.UTF8Encoding();
        string signStr = encoding.GetString(_strSign.GetData());
        return signStr;
    }
}
