/*
 * Sends a batch of collected events to the server as a count followed by the raw event bytes; the
 * packet is send-only.
 */
using System;
using UnityEngine;


[Serializable]
public class CommitUAEPacket : BaseNormalPacket
{
	private short _uEventNum;
	private byte[] _byteData;
	//这个值在DataCollectManager中定义
	private static short EVENT_NUM_MAX = (short)DataCollectManager.EVENT_MAX_WAIT_NUM;

	public CommitUAEPacket(int eventNum, byte[] bytes) : base(CommandType.CMD_COMMIT_UAE) {
		// Event counts above 32767 do not fit in the short and wrap.
		_uEventNum = (short)eventNum;
		_byteData = bytes;
	}

	//这里事件响应用于统计，具体数据在DataCollectManager中.
	public override void Serialize(WriteStream writeStream) {
		writeStream.Serialize(_uEventNum, EVENT_NUM_MAX);
		Debug.Log("Event Num:" + _uEventNum + "Length:" + _byteData.Length);
		writeStream.Serialize(_byteData);
	}

	//这个版本不用反序列化
	public override void Serialize(ReadStream readStream){
		throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION );
	}
}
