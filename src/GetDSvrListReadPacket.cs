/*
 * Parses the server-list reply into parallel type, IP and port arrays. Callers can then look up
 * the first entry of a given type, such as one of the D_SVR_* codes.
 */
using System;
[Serializable]
public class GetDSvrListReadPacket : BaseNormalPacket
{
    /// <summary>
    /// Type codes compared with each entry's type byte by GetServerAddress and GetServerPort.
    /// </summary>
    public static int D_SVR_CONN_TESTER = 1;
    public static int D_SVR_FACILITY = 2;
    public static int D_SVR_MASTERSVR = 3;
    public static int D_SVR_PROXY = 4;
    private static byte MAX_LIST_COUNT = 255;
    private byte[] _uTypeList;
    private int[] _uIPList;
    private short[] _uPortList;
    private byte _uNum;
    public GetDSvrListReadPacket()
    : base(CommandType.CMD_D_SVRLIST_RSP)
    {
        _uNum = 0;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        // The count is read with MAX_LIST_COUNT (255) passed alongside it and sizes all three
        // arrays; each entry is then read as type, IP, port.
        _uNum = readStream.Serialize(_uNum, MAX_LIST_COUNT);
        _uTypeList = new byte[_uNum];
        _uIPList = new int[_uNum];
        _uPortList = new short[_uNum];
        for (var i = 0; i < _uNum; i++)
        {
            _uTypeList[i] = readStream.Serialize(_uTypeList[i]);
            _uIPList[i] = readStream.Serialize(_uIPList[i]);
            _uPortList[i] = readStream.Serialize(_uPortList[i]);
        }
    }
    
    /// <summary>
    /// Call only after Serialize(ReadStream). The scan runs in list order, so with duplicate types
    /// the first match wins. Address bytes follow BitConverter's machine byte order.
    /// </summary>
    public virtual string GetServerAddress(int type)
    {
        for (var i = 0; i < _uTypeList.Length; i++)
        {
            if (_uTypeList[i] != type)
            {
                continue;
            }
            byte[] ip = BitConverter.GetBytes(_uIPList[i]);
            return ip[0] + "." + ip[1] + "." + ip[2] + "."+ ip[3];
        }
        // When no entry has the requested type, the loopback address is returned.
        return "127.0.0.1";
    }
    
    /// <summary>
    /// Uses the same scan as GetServerAddress. The ushort cast turns a short such as -25536 into
    /// port 40000, and 0 means no entry matched.
    /// </summary>
    public virtual int GetServerPort(int type)
    {
        for (var i = 0; i < _uTypeList.Length; i++)
        {
            if (_uTypeList[i] != type)
            {
                continue;
            }
            return (ushort)_uPortList[i];
        }
        return 0;
    }
}
