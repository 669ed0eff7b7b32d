/*
 * Requests the user bin of a player by UID. On Destroy, if FriendGeneralLogic is still WAITING, it
 * stores the reply's UID, user bin and return code there and sets the status to RECEIVED.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GetPlayerMetaSession : BaseSession
{
	private int 	_uid;
	private GetPlayerMetaReadPacket _recvPack;
	
	public GetPlayerMetaSession(int uid)
	: base(CommandType.FETCH_FRIEND_USERBIN_SESSION)
	{
		_uid = uid;
		_sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
	}
	
	protected override bool RunToDo ()
	{
		var writePack = new GetPlayerMetaWritePacket(_uid);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			
			return false;
		}
		
		// Logged right after the send succeeds, before any reply has been read.
		Debug.Log("Get Player MetaData Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack 		  = NetworkOperation.UnPack(recvBuffer) as GetPlayerMetaReadPacket;
		
		if (_recvPack == null) {
			Debug.Log("fail");
			return false;	
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		// The stored UID comes from the reply, not from _uid, so the player the server answered
		// for is the one recorded.
		if (_recvPack != null && FriendGeneralLogic.GetPlayerMetaStatus()
			== FriendGeneralLogic.WAITING) {
			
			FriendGeneralLogic.SetPlayerMetaStatus(FriendGeneralLogic.RECEIVED);
			FriendGeneralLogic.SetPlayerMetaUID(_recvPack.GetUID());
			FriendGeneralLogic.SetPlayerMetaUserBin(_recvPack.GetUserBin());
			FriendGeneralLogic.SetPlayerMetaRetCode(_recvPack.GetRetCode());
		}
		
		base.Destroy();
	}
}
