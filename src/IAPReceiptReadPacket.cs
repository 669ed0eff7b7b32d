/*
 * Receives the verdict on an in-app purchase receipt: a variable-length token, a signature of
 * capacity 32 and a result byte, read in that order. It uses the same CMD_VERIFY_RECEIPT command
 * as IAPReceiptWritePacket.
 */
using System;
[Serializable]
public class IAPReceiptReadPacket : BaseNormalPacket
{
    private static int LIMIT_MAX_TOKEN_SIZE = 32;
    private VAR_DATA_STRING _strVerifyToken;
    private DATA_STRING _strSign;
    private byte _uRes;
    public IAPReceiptReadPacket()
    : base(CommandType.CMD_VERIFY_RECEIPT)
    {
        _strVerifyToken = new VAR_DATA_STRING();
        _strSign = new DATA_STRING(LIMIT_MAX_TOKEN_SIZE);
        _uRes = 0;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        _strVerifyToken = readStream.Serialize(_strVerifyToken);
        _strSign = readStream.Serialize(_strSign);
        _uRes = readStream.Serialize(_uRes);
    }
    
    /// <summary>
    /// Decodes the returned token as UTF-8, or returns an empty string when none exists.
    /// </summary>
    public virtual string GetReceipt()
    {
        if (_strVerifyToken == null)
        {
            return string.Empty;
        }
        var encoding =new System.Text.UTF8Encoding();
        string signStr= encoding.GetString(_strVerifyToken.GetData());
        return signStr;
    }
    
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
    
    /// <summary>
    /// Only a result byte of exactly 1 counts as success; 0, 2 or any other value gives false.
    /// </summary>
    public virtual bool GetResult()
    {
        return (_uRes == 1) ? true : false;
    }
}
