/*
 * Asks the server for a connection server's address and port, and passes them to the network
 * manager as soon as the reply decodes, so no Destroy step is needed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GetConnSvrInfoSession : BaseSession
{
	public GetConnSvrInfoSession()
	: base(CommandType.GET_CONNSVRINFO_SESSION)
	{
	}
	
	protected override bool RunToDo()
	{
		BaseNormalPacket writePack = new GetConnSvrInfoWritePacket();
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		byte[] recvBuffer = RecvBuffer();
		var recvPack 	  = NetworkOperation.UnPack(recvBuffer) as GetConnSvrInfoReadPacket;
		
		// A reply of another packet type makes `as` yield null, which ends the run with false and
		// leaves the address unchanged.
		if (recvPack == null) {
			return false;	
		}
		
		_networkMgr.SetServerAddressPort(recvPack.GetServerAddress(), recvPack.GetServerPort());
		
		return true;
	}
}
