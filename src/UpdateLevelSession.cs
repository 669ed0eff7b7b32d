/*
 * Sends a user's identifier and experience level as one update packet over the inherited stream,
 * returning false if sending fails and logging only after a successful send.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UpdateLevelSession : BaseSession
{
	private string _UUID;
	private byte   _expLevel;
	
	
	public UpdateLevelSession(string uuid, byte expLevel)
	: base(CommandType.UPDATE_USER_EXPLEVEL_SESSION)
	{
		_sessionTimeOutLimit = 10.0f;
		_UUID 		 = uuid;
		_expLevel 	 = expLevel;	
	}
	
	protected override bool RunToDo ()
	{
		var writePack 	 = new UpdateLevelPacket(_UUID, _expLevel);
		
		// A failed send returns false right away, so the success log below is reached only when
		// the packet went out.
		if (!NetworkOperation.SendPack(_stream, writePack)) {

			return false;	
		}
		
		Debug.Log("Send Update Level Successfully!");			
		
		return true;
	}
	
	public override void Destroy ()
	{		
		base.Destroy();
	}
	
}
