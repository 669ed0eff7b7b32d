/*
 * Sends one user query of the given type, reads a single reply and keeps it only if it unpacks as
 * a UserQueryReadPacket, which is what RunToDo's success depends on. Destroy then applies any kept
 * reply, to the invite status and time for invite-code queries or to SPGeneralLogic for other
 * types.
 */
using UnityEngine;
using System;

[Serializable]
public class UserQuerySession : BaseSession
{
	private byte _queryType;
	private UserQueryReadPacket _recvPack;
	
	public UserQuerySession(byte queryType)
		:base(CommandType.USER_QUERY_SESSION)
	{
		_sessionTimeOutLimit = 20f;
		_queryType = queryType;
	}
	protected override bool RunToDo()
	{
		UserQueryWritePacket writePack = new UserQueryWritePacket(_queryType);
		if (NetworkOperation.SendPack(_stream, writePack))
        {
            Debug.Log("Send User Query Successfully!");

            byte[] recvBuf = RecvBuffer();
            BasePacket recvBase = NetworkOperation.UnPack(recvBuf);
            // A reply of any other packet type becomes null here, so RunToDo fails and Destroy
            // applies nothing.
            _recvPack = ((BasePacket)recvBase) as UserQueryReadPacket;
			return _recvPack != null;
        }
		return false;
	}
	public override void Destroy()
	{
		if(_recvPack != null)
		{
			Debug.Log(_recvPack.GetQueryType() +":" + _recvPack.GetResult());
			if(_queryType == FriendGeneralLogic.USE_INVITE_CODE)
			{
				if(FriendGeneralLogic.GetHasInviteStatus() == FriendGeneralLogic.WAITING)
				{
					FriendGeneralLogic.SetHasInviteStatus(FriendGeneralLogic.RECEIVED);
					FriendGeneralLogic.SetHasInviteTime(_recvPack.GetResult());
				}
			}
			else
				SPGeneralLogic.HandleUserSPQuery(_recvPack.GetQueryType(),_recvPack.GetResult());
		}

		base.Destroy();
	}
}
