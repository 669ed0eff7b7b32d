/*
 * Request and response packets for friend operations: adding a friend, answering a notification
 * and deleting a friend. Each write packet encodes its fields in the constructor and writes them
 * after the head. Each read packet fills its fields from the stream and exposes them through
 * getters. Every packet here throws if it is serialized in the direction it does not support.
 */
using UnityEngine;
using System.Text;


/*************************************************
 * 好友请求
 */
[System.Serializable] 

//底层请求封装
public class AddFriendWritePacket : BaseNormalPacket
{
	private DATA_STRING _strUUID;
	private int _uFriendID;
	/// <summary>
	/// This instance field is set to 50 in the constructor before the DATA_STRING is created with
	/// it as capacity.
	/// </summary>
	private int LIMIT_MAX_TOKEN_LEN;
//请求一方的UUID，待添加的朋友	
	public AddFriendWritePacket (string strUUID,int uFriendID)  	
		: base(CommandType.CMD_ADD_FRIEND_REQ) 
	{
		//使用utf-8格式写入
		LIMIT_MAX_TOKEN_LEN = 50;
		UTF8Encoding _utf8 = new UTF8Encoding();
		byte[] _byteToken = _utf8.GetBytes(strUUID);
		_strUUID = new DATA_STRING(LIMIT_MAX_TOKEN_LEN);
		_strUUID.SetData(_byteToken, (short)_byteToken.Length);
		_uFriendID = uFriendID;
	}

	public override void Serialize (WriteStream writeStream)
	{
		writeStream.Serialize (_strUUID);
		// The friend id is written after the UUID, so the reader must expect this order.
		writeStream.Serialize (_uFriendID);
	}

	public override void Serialize (ReadStream readStream)
	{
		throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
	}

	

}

[System.Serializable]
public class AddFriendReadPacket : BaseNormalPacket{	
	private byte _retcode;


	public AddFriendReadPacket () : base( CommandType.CMD_ADD_FRIEND_RSP ){
		_retcode = 0;
	}


		//当添加成功时候retcode为0
	public virtual int GetRetCode(){
		// The stored byte is widened to int, so the code ranges from 0 to 255.
		return _retcode;
	}
	

	public override void Serialize (WriteStream writeStream)
	{
		throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
	}

	public override void Serialize (ReadStream readStream)
	{
		// The overload is chosen by the argument's type, so passing the byte field reads one byte;
		// that value is returned and stored.
		_retcode = readStream.Serialize (_retcode);
	}

}

/*
 * 通过日常服务器的好友请求
 */
//请求包
[System.Serializable]
public class AnswerNotificationWritePacket : BaseNormalPacket 
{
	private DATA_STRING _strUUID; //请求一方的UUID
	private long _messageId;
	private byte _actType;
	private static int LIMIT_MAX_TOKEN_SIZE = 50;

	public AnswerNotificationWritePacket ( string UUID,long messageid,byte actType)   
		: base( CommandType.CMD_REACT_NOTIFI_REQ) {
		UTF8Encoding _utf8 = new UTF8Encoding();
		byte[] _byteToken = _utf8.GetBytes (UUID);
		_strUUID = new DATA_STRING (LIMIT_MAX_TOKEN_SIZE);
		_strUUID.SetData (_byteToken, (short)_byteToken.Length);
		_messageId = messageid;
		_actType = actType;
	}

	public override void Serialize (WriteStream writeStream)
	{
		writeStream.Serialize (_strUUID);
		writeStream.Serialize (_messageId);
		writeStream.Serialize (_actType);
	}
	//不做处理
	public override void Serialize (ReadStream readStream)
	{
		throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
	}	


}


//返回包
[System.Serializable]
public class AnswerNotificationReadPacket : BaseNormalPacket 
{
	private long _messageId;
	private byte _retcode;

	public AnswerNotificationReadPacket() : base( CommandType.CMD_REACT_NOTIFI_RSP ){
		_retcode = 0;
	}


	public override void Serialize (WriteStream writeStream)
	{
		throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
	}
	
	public override void Serialize (ReadStream readStream)
	{
		// The message id is read before the result code, matching the response layout.
		_messageId = readStream.Serialize (_messageId);
		_retcode = readStream.Serialize (_retcode);
	}
	
	public virtual long GetMessageID(){
		return _messageId;
	}
	
	public virtual int GetRetCode(){
		return _retcode;
	}
}



/*
 * 删除好友
 */

//返回包
[System.Serializable]
public class DeleteFriendReadPacket : BaseNormalPacket 
{
	private byte _retcode;
	
	public DeleteFriendReadPacket() : base( CommandType.CMD_DEL_FRIEND_RSP ){
		_retcode = 0;
	}
	
	
	public override void Serialize (WriteStream writeStream)
	{
		throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
	}
	
	public override void Serialize (ReadStream readStream)
	{
		// A single result byte makes up the whole body.
		_retcode = readStream.Serialize (_retcode);
	}

	public virtual int GetRetCode(){
		return _retcode;
	}
}
