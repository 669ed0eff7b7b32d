/*
 * Fetches the server time for daily awards. After each base run, Run reports the connection
 * outcome to DailyAwardGeneralLogic from the session status, and Destroy passes the decoded time.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GetSysTimeSession : BaseSession
{
	private SyncTimePacket _recvPack;
	
	public GetSysTimeSession()
	: base(CommandType.CMD_SYNC_TIME)
	{
		_sessionTimeOutLimit = 20.0f;
		_recvPack 			 = null;
	}
	
	public override void Run ()
	{
		base.Run();

		// Only the error and stopping statuses change the connection status; any other status
		// leaves it as it was.
		int status = GetStatus();
		
		if (status == NetworkConstants.ERROR_SESSION_STATUS) {
			
			DailyAwardGeneralLogic.SetConnectionStatus(DailyAwardGeneralLogicData.FAILED);
			
		} else if (status == NetworkConstants.STOPING_SESSION_STATUS) {
			
			DailyAwardGeneralLogic.SetConnectionStatus(DailyAwardGeneralLogicData.SUCCESSED);
			
		}
	}
	
	protected override bool RunToDo ()
	{
		BaseNormalPacket writePack = new SyncTimePacket();
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack   	  = NetworkOperation.UnPack(recvBuffer) as SyncTimePacket;
		
		if (_recvPack == null) {
			return false;
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		if (_recvPack != null) {
			
			// The time is set only when a reply was decoded, so a failed session reports FAILED
			// but sets no time.
			DailyAwardGeneralLogic.SetServerTime(_recvPack.GetTime());
			
		}
		
		base.Destroy();
	}
}
