/*
 * Queries the black list with an empty request, using a limit of 20.0 instead of the default. On
 * Destroy it passes the result to whichever status holder the scene offers.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

[Serializable]
public class BlackListSession : BaseSession {
	private BlackListReadPacket _recvPack;

	public BlackListSession():base(CommandType.TRY_BLACKLIST_SESSION)
	{
		_sessionTimeOutLimit = 20.0f;
		_recvPack = null;
	}

	protected override bool RunToDo(){
		BlackListWritePacket p = new BlackListWritePacket();
		if (!NetworkOperation.SendPack(_stream, p))
			return false;

		UnityEngine.Debug.Log("Send Black List Query Successfully!");
		byte[] buffer = RecvBuffer();
		
		_recvPack = NetworkOperation.UnPack(buffer) as BlackListReadPacket;
		if (_recvPack == null)
			return false;
		return true;
	}
	////set and inform
	public override void Destroy(){
		// With a LobbyNetworkManager GameObject present, the lobby manager gets the status, or
		// nothing does if its getter returns null. Without that object, FriendButton gets it.
		if (_recvPack != null)
		{
			// instance a new way
			if(GameObject.Find("LobbyNetworkManager"))
			{
				if(MonoLobbyNetworkManager.GetLobbyNetworkManager() != null)
				{
					// A result of 1 sets the status true with the server message; any other value
					// sets it false with null.
					if(_recvPack.GetResult() == 1)
				    	MonoLobbyNetworkManager.GetLobbyNetworkManager().SetBlackListStatus(true, _recvPack.GetMessage());
				    else
				    	MonoLobbyNetworkManager.GetLobbyNetworkManager().SetBlackListStatus(false, null);
			    }
			}
			else
			{
				//old way
				if (_recvPack.GetResult() == 1)
		                FriendButton.SetBlackListStatus(true, _recvPack.GetMessage());
		        else
		                FriendButton.SetBlackListStatus(false, null);
			}
		}
		base.Destroy();
	}
}
