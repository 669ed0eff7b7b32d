/*
 * Receives the user's rank after a PK result is committed: a single int that stays 0 until
 * Serialize(ReadStream) runs.
 */
using System;
[Serializable]
public class PKResultReadPacket : BaseNormalPacket
{
    private int _uRank;
    public PKResultReadPacket()
    : base(CommandType.CMD_PK_COMMIT_RESULT)
    {
        _uRank = 0;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        _uRank = readStream.Serialize(_uRank);
    }
    
    public virtual int GetPKUserRank()
    {
        return _uRank;
    }
}
