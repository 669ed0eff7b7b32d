/*
 * Fetches a list of dedicated servers. On Destroy it writes four entries into Unity's global
 * networking settings: connection tester, NAT facilitator, proxy and master server. If no reply
 * was decoded, those settings keep their previous values.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GetDSvrListSession : BaseSession
{
	private GetDSvrListReadPacket _recvPack;
	
	public GetDSvrListSession()
	: base(CommandType.D_SVRLIST_SESSION)
	{
	}
	
	protected override bool RunToDo()
	{
		BaseNormalPacket writePack = new GetDSvrListWritePacket();
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack 		  = NetworkOperation.UnPack(recvBuffer) as GetDSvrListReadPacket;
		
		if (_recvPack == null) {
			return false;	
		}
		
		return true;
	}
	
	public override void Destroy ()
	{		
		if (_recvPack != null) {
			
			// Each entry is looked up by a D_SVR_* index on the packet, and each index gives one
			// address and one port.
			Network.connectionTesterIP = _recvPack.GetServerAddress(GetDSvrListReadPacket.D_SVR_CONN_TESTER);
			Network.connectionTesterPort = _recvPack.GetServerPort(GetDSvrListReadPacket.D_SVR_CONN_TESTER);
			
			Network.natFacilitatorIP = _recvPack.GetServerAddress(GetDSvrListReadPacket.D_SVR_FACILITY);
			Network.natFacilitatorPort = _recvPack.GetServerPort(GetDSvrListReadPacket.D_SVR_FACILITY);
			
			Network.proxyIP = _recvPack.GetServerAddress(GetDSvrListReadPacket.D_SVR_PROXY);
			// The proxy port is also kept in MonoLobbyNetworkManager.PROXY_PORT, and
			// Network.proxyPort is then set from that field, so both hold the same value.
			MonoLobbyNetworkManager.PROXY_PORT = _recvPack.GetServerPort(GetDSvrListReadPacket.D_SVR_PROXY);
			Network.proxyPort = MonoLobbyNetworkManager.PROXY_PORT;
			
			MasterServer.ipAddress = _recvPack.GetServerAddress(GetDSvrListReadPacket.D_SVR_MASTERSVR);
			MasterServer.port = _recvPack.GetServerPort(GetDSvrListReadPacket.D_SVR_MASTERSVR);
		}
		
		base.Destroy();
	}
}
