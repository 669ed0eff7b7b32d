/*
 * Sends an exchange key to the server and credits coins only if the reply's signature checks out.
 * The reply is decoded in RunToDo and acted on only in Destroy, so a run that decodes nothing
 * credits nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ExchangeKeySession : BaseSession
{
	private string _key;
	
	private ExchangeKeyReadPacket _recvPack;
	
	public ExchangeKeySession(string key)
	: base(CommandType.TRY_EXCHANGE_KEY_SESSION)
	{
		_sessionTimeOutLimit = 20.0f;
		_key = key;
		_recvPack = null;
	}
	
	protected override bool RunToDo()
	{
		ExchangeKeyWritePacket writePack = new ExchangeKeyWritePacket(_key);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		Debug.Log("Send Exchange Key Query Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack   	  = NetworkOperation.UnPack(recvBuffer) as ExchangeKeyReadPacket;
		
		if (_recvPack == null) {
			return false;
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		if (_recvPack != null) {
			// The expected sign is the MD5 of "exchangeKey=<key>&value=<value>". Coins are
			// credited only when it equals the reply's sign; otherwise only a log line is written.
			string checksumStr = EncryptedPlayerPrefs.Md5("exchangeKey="+_key
				+ "&value="+_recvPack.GetValue());
			if (checksumStr.Equals(_recvPack.GetSign())) {
				Debug.Log("Verify Token Successfully");
				BankGeneralLogic.GetExchangeCoin(_recvPack.GetValue());
			} else {
				Debug.Log("Verify Token Failed");	
			}
		}
		
		base.Destroy();
	}
}
