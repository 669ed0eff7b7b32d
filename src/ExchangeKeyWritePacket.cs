/*
 * Sends the client's key for the key exchange as a UTF-8 string in a DATA_STRING of capacity 20;
 * reading this packet throws.
 */
using System;
[Serializable]
public class ExchangeKeyWritePacket : BaseNormalPacket
{
    private static int LIMIT_KEY_SIZE = 20;
    private DATA_STRING _exchangeKey;
    
    public ExchangeKeyWritePacket(string key)
    : base(CommandType.CMD_EXCHANGE_KEY_REQ)
    {
        var encoding = new System.Text.UTF8Encoding();
        var packetData = encoding.GetBytes(key);
        _exchangeKey = new DATA_STRING(LIMIT_KEY_SIZE);
        // The length passed is the UTF-8 byte count, so a non-ASCII character takes more than one
        // of the 20 slots.
        _exchangeKey.SetData(packetData, (short) packetData.Length);
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        writeStream.Serialize(_exchangeKey);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
}
