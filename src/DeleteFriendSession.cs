/*
 * Sends a delete-friend request for one friend ID and keeps the decoded reply. On Destroy, the
 * reply's return code goes to FriendGeneralLogic, but only while that logic still reports WAITING
 * for a delete result.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DeleteFriendSession : BaseSession
{
	private string _UUID;
	private int _uFriendID;
	
	private DeleteFriendReadPacket _recvPack;
	
	public DeleteFriendSession(string uuid, int uFriendID)
	: base(CommandType.DEL_FRIEND_SESSION)
	{
		_sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
		_UUID 		 = uuid;
		_uFriendID   = uFriendID;
	}
	
	protected override bool RunToDo ()
	{
		var writePack 	 = new DeleteFriendWritePacket(_UUID, _uFriendID);
		
		// A failed send ends the run with false before any receive is attempted, so _recvPack
		// stays null.
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			
			return false;
		}
		
		Debug.Log("Send Delete Friend Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack   	  = NetworkOperation.UnPack(recvBuffer) as DeleteFriendReadPacket;
		
		if (_recvPack == null) {
			return false;
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		// The WAITING gate means the result is stored once. A reply that arrives after the status
		// has changed is not applied.
		if (_recvPack != null && FriendGeneralLogic.GetDeleteFriendStatus()
			== FriendGeneralLogic.WAITING) {
			
			FriendGeneralLogic.SetDeleteFriendStatus(FriendGeneralLogic.RECEIVED);
			FriendGeneralLogic.SetDeleteFriendRetCode(_recvPack.GetRetCode());
		}
		
		base.Destroy();
	}
}
