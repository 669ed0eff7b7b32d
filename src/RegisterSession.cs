/*
 * Registers this device's UUID and stores the user ID the server assigns. The ID is applied inside
 * RunToDo, so there is no Destroy override.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RegisterSession : BaseSession
{
	private string _UUID;
	
	public RegisterSession()
	: base(CommandType.REGISTER_SESSION)
	{
		_sessionTimeOutLimit = 10.0f;
		// The UUID is read once at construction.
		_UUID = GlobalVars.GetUUID();
	}
	
	protected override bool RunToDo ()
	{
		var writePack = new RegisterWritePacket(_UUID);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			
			return false;
		}
		
		Debug.Log("Send Reg Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		var recvPack 	  = NetworkOperation.UnPack(recvBuffer) as RegisterReadPacket;
		
		if (recvPack == null) {
			return false;	
		}
		
		// The UID is read from the raw buffer as a long and narrowed to int for SetUserID.
		long uid = recvPack.GetRegistedUID(recvBuffer);
		
		Debug.Log("Get UID:" + uid);
		
		PlayerGeneralLogic.SetUserID((int)uid);
		
		return true;
	}
}
