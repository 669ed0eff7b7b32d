/*
 * Fetches the friend list and hands it to FriendGeneralLogic in Destroy. This happens only when a
 * reply decoded and the friend-list status is still WAITING; the status is set to RECEIVED in the
 * same step.
 */
using UnityEngine;
using System;

[System.Serializable]
public class QueryFriendListSession : BaseSession
{
	private QueryFriendListReadPacket _recvPack;
	
	public QueryFriendListSession()
	: base(CommandType.FETCH_FRIEND_LIST_SESSION)
	{
		_sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
	}
	
	protected override bool RunToDo ()
	{
		var writePack = new QueryFriendListWritePacket();
		
		Debug.Log("Query Friend List send");
		
		// A failed send is logged and ends the run with false, leaving _recvPack null.
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			
			Debug.Log("Query Friend List send fail");
			return false;
		}
		
		Debug.Log("Query Friend List Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack 		  = NetworkOperation.UnPack(recvBuffer) as QueryFriendListReadPacket;

		if (_recvPack == null) {
			return false;	
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		// Same WAITING gate as the other friend sessions: a reply that arrives after the status
		// has changed is not applied.
		if (_recvPack != null && FriendGeneralLogic.GetFriendListStatus()
			== FriendGeneralLogic.WAITING) {
			
			FriendGeneralLogic.SetFriendListStatus(FriendGeneralLogic.RECEIVED);
			FriendGeneralLogic.SetFriendList(_recvPack.GetFriendList());
		}
		
		base.Destroy();
	}
}
