/*
 * Fetches the notification list and, on Destroy, stores it in FriendGeneralLogic. This happens
 * only when a reply was decoded and the notification-list status is still WAITING; the status then
 * becomes RECEIVED.
 */
using UnityEngine;
using System;

[System.Serializable]
public class QueryNotificationListSession : BaseSession
{
	private QueryNotificationListReadPacket _recvPack;
	
	public QueryNotificationListSession()
	: base(CommandType.FETCH_NOTIFI_LIST_SESSION)
	{
		_sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
	}
	
	protected override bool RunToDo ()
	{
		var writePack = new QueryNotificationListWritePacket();
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {

			return false;
		}
		
		Debug.Log("Query Notification List Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		// A reply of another packet type casts to null and the run returns false.
		_recvPack 		  = NetworkOperation.UnPack(recvBuffer) as QueryNotificationListReadPacket;
		
		if (_recvPack == null) {
			return false;	
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		// Without this gate, a second reply could overwrite a list already received.
		if (_recvPack != null && FriendGeneralLogic.GetNotificationListStatus()
			== FriendGeneralLogic.WAITING) {
			
			FriendGeneralLogic.SetNotificationListStatus(FriendGeneralLogic.RECEIVED);
			FriendGeneralLogic.SetNotificationList(_recvPack.GetNotificationList());
		}
		
		base.Destroy();
	}
}
