/*
 * Request and response packets for the blacklist query: the request has no body beyond the head,
 * and the response carries a result byte followed by a variable-length message.
 */
using System;
using System.Text;

[Serializable]
public class BlackListReadPacket : BaseNormalPacket
{
    private byte _result;           //0成功，1格式不正确，2服务器处理失败
    private VAR_DATA_STRING _message;  //登录信息

    public BlackListReadPacket() :base(CommandType.CMD_BLACKLIST_RSP){
        _result = 0;
        _message = new VAR_DATA_STRING();
    }
	//不做处理
    public override void Serialize(WriteStream writeStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    //通过此函数进行反序列化
    //将返回的结果序列化至_result，_message中
    public override void Serialize(ReadStream readStream)
    {
        // Fields are read in the order they appear in the response: the result first, then the
        // message.
        _result = readStream.Serialize(_result);
        _message = readStream.Serialize(_message);
    }
	//获取返回值
    public virtual int GetResult() { return _result; }

    public virtual string GetMessage()
    {
        if (null == _message) return String.Empty;

        UTF8Encoding _utf8 = new UTF8Encoding();
        // The message bytes are decoded as UTF-8.
        string mes = _utf8.GetString(_message.GetData());

        return mes;
    }
}




[Serializable]
public class BlackListWritePacket : BaseNormalPacket
{
    /// <summary>
    /// Sending this packet through BaseSerialize writes only the head with code 27, because its
    /// body Serialize writes nothing.
    /// </summary>
    public BlackListWritePacket() : base(CommandType.CMD_BLACKLIST_REQ) { }
	//反序列化
	//不做处理
    public override void Serialize(ReadStream readStream)
    {
        throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

	//序列化
    public override void Serialize(WriteStream writeStream)
    {
    }
}
