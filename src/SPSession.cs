/*
 * Sends a one-byte SP type request. On Destroy, it passes the reply's SP type and result to
 * SPGeneralLogic.HandleSPSetup; without a decoded reply, nothing is handed on.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SPSession : BaseSession
{
	private byte 			_SPType;
	private SPReadPacket 	_recvPack;
	
	public SPSession(byte spType)
	: base(CommandType.CMD_SP_SESSION)
	{
		_sessionTimeOutLimit = 20.0f;
		_SPType				 = spType;
		_recvPack 			 = null;
	}
	
	protected override bool RunToDo ()
	{
		var writePack = new SPWritePacket(_SPType);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		Debug.Log("Send SP Query Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack   	  = NetworkOperation.UnPack(recvBuffer) as SPReadPacket;
		
		if (_recvPack == null) {
			return false;
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		if (_recvPack != null) {
			// The type comes from the reply, not from _SPType, so the handler sees what the server
			// answered for.
			SPGeneralLogic.HandleSPSetup(_recvPack.GetSPType(), _recvPack.GetResult());
		}
	
		base.Destroy();
	}
}
