/*
 * Sends a nickname change for a UUID. On Destroy, if FriendGeneralLogic is still WAITING for it,
 * it stores the return code and the nickname from the reply and marks the status RECEIVED.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ModifyNicknameSession : BaseSession
{
	private string 		_strUUID;
	private string 		_strNickName;
	private ModifyNicknameReadPacket _recvPack;
	
	public ModifyNicknameSession(string strUUID, string strNickName)
	: base(CommandType.MODIFY_NICKNAME_SESSION)
	{
		_strUUID   	 = strUUID;
		_strNickName = strNickName;
		_sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
	}

	protected override bool RunToDo ()
	{
		var writePack = new ModifyNicknameWritePacket(_strUUID, _strNickName);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			
			return false;
		}
		
		// Logged once the request is sent, before a reply is read, so it does not confirm the
		// change.
		Debug.Log("Modify Nickname Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack 		  = NetworkOperation.UnPack(recvBuffer) as ModifyNicknameReadPacket;
		
		if (_recvPack == null) {
			return false;	
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		if (_recvPack != null && FriendGeneralLogic.GetModifyNicknameStatus()
			== FriendGeneralLogic.WAITING) {
			
			FriendGeneralLogic.SetModifyNicknameStatus(FriendGeneralLogic.RECEIVED);
			FriendGeneralLogic.SetModifyNicknameRetCode(_recvPack.GetRetCode());
			// The stored name is the one in the reply, not _strNickName, so any difference from
			// the requested name is what ends up stored.
			FriendGeneralLogic.SetModifyNicknameName(_recvPack.GetNickName());
		}
		
		base.Destroy();
	}
}
