/*
 * Runs one TCP request/response exchange per session. Run opens a connection to the server that
 * the network manager names and hands control to the subclass's RunToDo. It then either marks the
 * session as failed or closes the connection and marks it stopped. RecvBuffer is the helper a
 * subclass uses to read one framed response, and Destroy releases whatever connection is still
 * open.
 */
using System;
using System.Net.Sockets;
using UnityEngine; //important!

[Serializable]
public class BaseSession {
	protected int _sessionType;
	protected float _sessionTimeOutLimit;
	protected int	_status;
	
	protected TcpClient _tcpClient;
	protected NetworkStream _stream;
	protected MonoNetworkManager _networkMgr;

	public BaseSession(int sessionType){
		_sessionType = sessionType;
		_sessionTimeOutLimit = NetworkConstants.DEFAULT_SESSION_TIME_OUT_LIMIT;
		_status = NetworkConstants.ALIVING_SESSION_STATUS;
		// Requires a scene object named NetworkManager carrying a MonoNetworkManager component;
		// Run later reads the server address and port from it.
		_networkMgr = (MonoNetworkManager)GameObject.Find("NetworkManager").GetComponent(typeof(MonoNetworkManager));
	}
	
	public virtual void Destroy(){
		if (_stream != null)
		{
			_stream.Close();
			_stream = null;
		}
		if (_tcpClient != null)
		{
			_tcpClient.Close();
			_tcpClient = null;
		}
		_networkMgr = null;
	}

	public virtual int GetSessionType() { return _sessionType; }
	public virtual float GetSessionTimeOutLimit() { return _sessionTimeOutLimit; }

	public virtual void Run(){
		_status = NetworkConstants.PENDING_SESSION_STATUS;
		
		//try to connect
		_tcpClient = new TcpClient(_networkMgr.GetServerAddress(), _networkMgr.GetServerPort());
		_tcpClient.ReceiveBufferSize = NetworkConstants.MAX_PACKET_SIZE;
		_stream = _tcpClient.GetStream();
		
		Debug.Log("Session Type:"+_sessionType);
		
		//run to do and inner status setting up..
		if (!RunToDo())
		{
			// On this path the connection stays open until Destroy closes it.
			SetError();
		}
		else
		{
			_stream.Close();
			_tcpClient.Close();
			_stream = null;
			_tcpClient = null;

			_status = NetworkConstants.STOPING_SESSION_STATUS;
		}
	}

	protected virtual byte[] RecvBuffer(){
		//waiting for response
		byte[] buffer = new byte[NetworkConstants.MAX_PACKET_SIZE + 1];
		
		int recvlen = 0;
		int packlen = -1;//default status
		while(true)
		{
			int read = _stream.Read(buffer, recvlen, buffer.Length - recvlen);
			if (read <= 0)
				throw new Exception("Connection closed by the server");
			recvlen += read;
			// The length is read only after the whole size field has arrived. For example, a
			// packet length of 100 with a first read of 60 bytes makes the loop read again until
			// at least 100 bytes are in.
			if (packlen < 0 && recvlen >= ProtocolHead.ENU_PACKET_SIZE_OFFSET + sizeof(int))
			{
				packlen = ProtocolHead.GetLen(buffer);
				if (packlen < 0 || packlen > buffer.Length)
					throw new Exception("Invalid packet length: " + packlen);
			}
			if( (packlen != -1) && (packlen <= recvlen) )
			{
				break;
			}
		}
		return buffer;
	}
	
	// abstract function
	protected virtual bool RunToDo(){
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
	}
	
	public virtual int GetStatus() { return _status; }
	public virtual void SetError() { _status = NetworkConstants.ERROR_SESSION_STATUS; }
}
