/*
 * Sends an invitation code with the player's UUID. On Destroy, it reports the reply's return code
 * to FriendGeneralLogic if that logic is still WAITING for an invite result.
 */
using UnityEngine;
using System;

[System.Serializable]
public class InviteSession : BaseSession
{
	private string _UUID;
	private string _code;
	
	private InviteReadPacket _recvPack;
	
	public InviteSession(string uuid, string code)
	: base(CommandType.VERIFY_INVITATION_SESSION)
	{
		_sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
		_UUID 		 = uuid;
		_code 		 = code;	
	}
	
	protected override bool RunToDo ()
	{
		var writePack 	 = new InviteWritePacket(_UUID, _code);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {

			return false;	
		}
		
		Debug.Log("Send Invite Friend Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack   	  = NetworkOperation.UnPack(recvBuffer) as InviteReadPacket;
		
		if (_recvPack == null) {
			return false;	
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		if (_recvPack != null && FriendGeneralLogic.GetInviteStatus()
			== FriendGeneralLogic.WAITING) {
			
			FriendGeneralLogic.SetInviteStatus(FriendGeneralLogic.RECEIVED);
			// The return code is cast to byte before being passed on. The status is set to
			// RECEIVED in the same step, so later replies are ignored.
			FriendGeneralLogic.SetInviteRetCode((byte)_recvPack.GetRetCode());
		}
		
		base.Destroy();
	}
}
