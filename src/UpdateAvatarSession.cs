/*
 * Sends avatar bytes for a UUID and returns true as soon as the send completes. No reply is read,
 * so success only means the data was sent.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UpdateAvatarSession : BaseSession
{
	private string _UUID;
	private byte[] _avatar;
	
	
	public UpdateAvatarSession(string uuid, byte[] avatar)
	: base(CommandType.USER_AVATAR_SAVE_SESSION)
	{
		_sessionTimeOutLimit = 10.0f;
		_UUID 		 = uuid;
		_avatar 	 = avatar;	
	}
	
	protected override bool RunToDo ()
	{
		var writePack 	 = new UpdateAvatarPacket(_UUID, _avatar);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {

			return false;	
		}
		
		Debug.Log("Send Update Avatar Successfully!");			
		
		return true;
	}
	
	public override void Destroy ()
	{		
		base.Destroy();
	}
	
}
