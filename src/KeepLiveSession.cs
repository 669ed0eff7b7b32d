/*
 * Sends a keep-alive packet and tells the store's bank tab whether the server is reachable. It
 * reports true after a decoded reply and false when the session ends in the error status.
 */
using UnityEngine;
using System;

[System.Serializable]
public class KeepLiveSession : BaseSession
{
	public KeepLiveSession()
	: base(CommandType.KEEP_LIVE_SESSION)
	{ 
	}
	
	protected override bool RunToDo()
	{
		var writePack = new KeepLivePacket();
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		byte[] recvBuffer = RecvBuffer();
		var recvPack  	  = NetworkOperation.UnPack(recvBuffer) as KeepLivePacket;
		
		if (recvPack == null) {
			return false;	
		}
		
		Debug.Log("Keep Live:" + recvPack.GetTimeStamp());
		
		// The bank tab is only notified when a StoreTab object exists in the scene; otherwise the
		// reply is just logged.
		if (GameObject.Find("StoreTab") != null) {
			(GameObject.Find("StoreTab").
			  GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).
			 GetBankTab().TestConnectionToIAPServerCallBack(true);
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		// The status is checked instead of a packet because the reply is not kept in a field.
		if (_status == NetworkConstants.ERROR_SESSION_STATUS) {
			if (GameObject.Find("StoreTab") != null) {
				(GameObject.Find("StoreTab").
				  GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).
				 GetBankTab().TestConnectionToIAPServerCallBack(false);
			}
		}
		
		base.Destroy();
	}
}
