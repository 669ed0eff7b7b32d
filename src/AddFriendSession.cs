/*
 * Sends an add-friend request for a UUID and user ID, waits for one reply, and keeps it until
 * Destroy copies its return code into FriendGeneralLogic.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class AddFriendSession : BaseSession {
	private string _UUID;
	private int _userid;
	private AddFriendReadPacket _recvPack;

	public AddFriendSession(string uuid, int userid):base(CommandType.ADD_FRIEND_SESSION)
	{
		_sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
		_UUID = uuid;
		_userid = userid;
	}

	protected override bool RunToDo(){
		AddFriendWritePacket p = new AddFriendWritePacket(_UUID, _userid);
		if (!NetworkOperation.SendPack(_stream, p))
			return false;

		UnityEngine.Debug.Log("Send Add Friend Successfully!");
		byte[] buffer = RecvBuffer();
		
		// The as cast yields null when the unpacked reply is some other packet type, which makes
		// RunToDo report failure.
		_recvPack = NetworkOperation.UnPack(buffer) as AddFriendReadPacket;
		if (_recvPack == null)
			return false;
		
		return true;
	}

	public override void Destroy(){
		// Only a status still at WAITING moves to RECEIVED, so a reply is dropped once that status
		// has moved on.
		if (_recvPack != null && FriendGeneralLogic.GetAddFriendStatus() == FriendGeneralLogic.WAITING)
		{
			FriendGeneralLogic.SetAddFriendStatus(FriendGeneralLogic.RECEIVED);
			FriendGeneralLogic.SetAddFriendRetCode(_recvPack.GetRetCode());
		}
		base.Destroy();
	}
}
