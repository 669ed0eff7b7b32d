/*
 * Sends one rank type and weight for the UUID read at construction, with a limit of 10.0. It
 * reports success as soon as the send works and reads no reply.
 */
using System;
using System.Net.Sockets;

[Serializable]
public class CommitRankSession : BaseSession {
	
	private string _UUID;
	private short _rankType;
	private int _rankWeight;
	public CommitRankSession(short rankType, int rankWeight):base(CommandType.COMMIT_RANK_SESSION)
	{
        _sessionTimeOutLimit = 10.0f;

		_UUID = GlobalVars.GetUUID();
		_rankType = rankType;
		_rankWeight = rankWeight;
	}

	protected override bool RunToDo(){
		BaseNormalPacket p = new CommitRankWeightPacket(_UUID, _rankType, _rankWeight);
		if (!NetworkOperation.SendPack(_stream, p))
			return false;
		
		UnityEngine.Debug.Log("Send Rank Successfully!");
		
		return true;
	}
}
