/*
 * Reads PK history: a short count, then that many history items, each of which parses itself from
 * the stream in turn.
 */
using System;
[Serializable]
public class PKQueryReadPacket : BaseNormalPacket
{
    private static int _LIST_COUNT = 255;
    private PKHistoryEventItem[] _pkQueryArray;
    private short _uNum;
    public PKQueryReadPacket()
    : base(CommandType.CMD_PK_QUERY_HISTORY)
    {
        _uNum = 0;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {       
        _uNum = readStream.Serialize(_uNum);
        // A count above 255 is rejected by throwing before any array is allocated.
        if (_uNum > _LIST_COUNT)
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        _pkQueryArray = new PKHistoryEventItem[_uNum];
        for (var i = 0; i < _uNum; i++)
        {
            // Each item is created and then fills itself, so the stream advances one item at a
            // time.
            _pkQueryArray[i] = new PKHistoryEventItem();
            _pkQueryArray[i].Serialize(readStream);
        }
    }
    
    public virtual PKHistoryEventItem[] GetPKHistoryList()
    {
        return _pkQueryArray;
    }
}
