/*
 * Receives the user's saved binary blob and a signature. A non-empty blob is split into an 8-byte
 * save time and a UTF-8 text payload.
 */
using System;
[Serializable]
public class GetDataReadPacket : BaseNormalPacket
{
    private static int LIMIT_MAX_SIGN_TOKEN = 32;
    private VAR_DATA_STRING _userBin;
    private DATA_STRING _strSign;
    private int _dataSaveTime;
    private string _savedData;
    public GetDataReadPacket()
    : base(CommandType.CMD_USER_BIN_GET_RSP)
    {
        _userBin = new VAR_DATA_STRING();
        _strSign = new DATA_STRING(LIMIT_MAX_SIGN_TOKEN);
        _savedData=null;
        _dataSaveTime = 0;
    }
    
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }
    
    public override void Serialize(ReadStream readStream)
    {
        // The blob is read before the signature, matching the sender's order.
        _userBin = readStream.Serialize(_userBin);
        _strSign = readStream.Serialize(_strSign);
        // An empty blob leaves _savedData null and the save time at 0.
        if (_userBin.GetData().Length<=0){
            return;
        }
        // The first 8 bytes are read as an unsigned 64-bit seconds value in machine byte order,
        // then converted to int.
        _dataSaveTime=((int)BitConverter.ToUInt64(_userBin.GetData(),0));
        var encoding =new System.Text.UTF8Encoding();
        // Everything after the 8-byte header is the saved text.
        _savedData=encoding.GetString(_userBin.GetData(), 8, _userBin.GetData().Length - 8);
    }
    
    public virtual String GetSavedTime(){
        // Adds the stored seconds to 1970-01-01 and keeps only the date, e.g. 86400 gives
        // "1970-01-02"; with no data it yields "1970-01-01".
        return new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(_dataSaveTime).ToString("yyyy-MM-dd");
    }

    
    public virtual string GetUserData(){
        return (_savedData != null) ? _savedData : string.Empty;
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
}
