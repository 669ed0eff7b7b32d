/*
 * Sends a purchase receipt for verification as a variable-length UTF-8 string, under the same
 * CMD_VERIFY_RECEIPT command its read counterpart uses.
 */
using System;
[Serializable]
public class IAPReceiptWritePacket : BaseNormalPacket
{
    private VAR_DATA_STRING _strToken;
    public IAPReceiptWritePacket(string receipt)
    : base(CommandType.CMD_VERIFY_RECEIPT)
    {
        var encoding = new System.Text.UTF8Encoding();
        var packetData = encoding.GetBytes(receipt);
        _strToken = new VAR_DATA_STRING();
        // The byte count is cast to short, so the encoded receipt length must fit in 16 bits.
        _strToken.SetData(packetData, (short) packetData.Length);
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_strToken);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    /// <summary>
    /// Decodes the stored bytes back to text, giving callers the receipt exactly as it will be
    /// sent.
    /// </summary>
    public virtual string GetReceipt()
    {
        if (_strToken == null)
        {
            return string.Empty;
        }
        var encoding =new System.Text.UTF8Encoding();
        string receiptStr = encoding.GetString(_strToken.GetData());
        return receiptStr;
    }
}
