/*
 * Requests the server time and, once it decodes, sets the daily mission time in PvPGeneralLogic
 * inside RunToDo. It uses the same packet as GetSysTimeSession but a different command and
 * destination.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SyncTimeSession : BaseSession
{
	public SyncTimeSession()
	: base(CommandType.SYNC_TIME_SESSION)
	{ 
	}
	
	protected override bool RunToDo ()
	{
		BaseNormalPacket writePack = new SyncTimePacket();
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		byte[] recvBuffer = RecvBuffer();
		var recvPack  	  = NetworkOperation.UnPack(recvBuffer) as SyncTimePacket;
		
		if (recvPack == null) {
			return false;	
		}
	
		Debug.Log("Sync Time:" + recvPack.GetTime());
	
		PvPGeneralLogic.SetDailyMissionTime(recvPack.GetTime());
		
		return true;
	}
}
