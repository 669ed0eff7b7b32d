/*
 * Receives another player's metadata: a user ID, a variable-length binary blob and a one-byte
 * return code, read in that order.
 */
using System;
[Serializable]
public class GetPlayerMetaReadPacket : BaseNormalPacket
{
    private int _uid;
    private VAR_DATA_STRING _userBin;
    private byte _retcode;
    public GetPlayerMetaReadPacket()
    : base(CommandType.CMD_FETCH_FRIEND_USERBIN_RSP)
    {
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        _uid = readStream.Serialize(_uid);
        // A fresh container is created for each read.
        _userBin = new VAR_DATA_STRING();
        _userBin = readStream.Serialize(_userBin);
        _retcode = readStream.Serialize(_retcode);
    }
    
    public override int GetUID()
    {
        return _uid;
    }
    
    /// <summary>
    /// Returns the raw blob bytes; only valid after Serialize(ReadStream) has run.
    /// </summary>
    public virtual byte[] GetUserBin()
    {
        return _userBin.GetData();
    }
    
    public virtual byte GetRetCode()
    {
        return _retcode;
    }
}
