/*
 * Parses the connection-server reply: a count, then for each entry a type byte, an IPv4 address as
 * an int and a port as a short. Only the first entry is reported back.
 */
using System;
[Serializable]
public class GetConnSvrInfoReadPacket : BaseNormalPacket
{
    private static byte MAX_CM_COUNT = 8;
    private byte[] _uTypeList;
    private int[] _uIPList;
    private short[] _uPortList;
    private byte _uNum;
    
    public GetConnSvrInfoReadPacket()
    : base(CommandType.CMD_GET_CONNSVRINFO)
    {
        _uNum = 0;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        // The count is read with MAX_CM_COUNT (8) passed alongside it, and it sizes all three
        // arrays.
        _uNum = readStream.Serialize(_uNum, MAX_CM_COUNT);
        _uTypeList = new byte[_uNum];
        _uIPList = new int[_uNum];
        _uPortList = new short[_uNum];
        // Entries are interleaved on the wire, so type, IP and port must be read in this order for
        // each index.
        for (var i = 0; i < _uNum; i++)
        {
            _uTypeList[i] = readStream.Serialize(_uTypeList[i]);
            _uIPList[i] = readStream.Serialize(_uIPList[i]);
            _uPortList[i] = readStream.Serialize(_uPortList[i]);
        }
    }
    
    public virtual string GetServerAddress()
    {
        byte[] ip = BitConverter.GetBytes(_uIPList[0]);
        return ip[0] + "." + ip[1] + "." + ip[2] + "."+ ip[3];
    }
    
    public virtual int GetServerPort()
    {
        // Casting through ushort maps a negative short back to the real port, e.g. -25536 becomes
        // 40000.
        return (ushort)_uPortList[0];
    }
}
