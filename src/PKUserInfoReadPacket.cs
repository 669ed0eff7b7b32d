/*
 * Reads PK opponent info: an int rank, a short count, then that many PKInfoEventItem records, each
 * parsing itself in turn.
 */
using System;
[Serializable]
public class PKUserInfoReadPacket : BaseNormalPacket
{
    private static int _LIST_COUNT = 5;
    private PKInfoEventItem[] _pkUserInfoArray;
    private int _uRank;
    private short _uNum;
    public PKUserInfoReadPacket()
    : base(CommandType.CMD_PK_COMMIT_USERINFO)
    {
        // -1 marks a rank that has not been read yet.
        _uRank = -1;
        _uNum = 0;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        _uRank = readStream.Serialize(_uRank);
        _uNum = readStream.Serialize(_uNum);
        // More than 5 records is rejected by throwing before the array is allocated.
        if (_uNum > _LIST_COUNT)
        {
            throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        _pkUserInfoArray = new PKInfoEventItem[_uNum];
        for (var i = 0; i < _uNum; i++)
        {
            _pkUserInfoArray[i] = new PKInfoEventItem();
            _pkUserInfoArray[i].Serialize(readStream);
        }
    }
    
    /// <summary>
    /// Stays -1 until Serialize(ReadStream) has run.
    /// </summary>
    public virtual int GetPKRank()
    {
        return _uRank;
    }
    
    public virtual PKInfoEventItem[] GetPKUserList()
    {
        return _pkUserInfoArray;
    }
}
