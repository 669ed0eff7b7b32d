/*
 * Sends a one-way status update carrying a type, a value and the UUID from GlobalVars; success
 * means only that the packet was sent, as no reply is read.
 */
using UnityEngine;
using System;

[Serializable]
public class UserSetStatusSession : BaseSession
{
	private byte _queryType;
	private byte _queryValue;
	private string _UUID;

	public UserSetStatusSession(byte queryType,byte queryValue)
		:base(CommandType.USER_STATUS_SET_SESSION)
	{
		_sessionTimeOutLimit = 20f;
		_queryType = queryType;
		_queryValue = queryValue;
		// The UUID is taken when the session is built, not when it sends.
		_UUID = GlobalVars.GetUUID();
	}
	protected override bool RunToDo()
	{
		UserSetStatusPacket writePack = new UserSetStatusPacket(_queryType,_queryValue,_UUID);
		if (NetworkOperation.SendPack(_stream, writePack))
        {
            Debug.Log("Send Set User Status Successfully! "+_queryType +":" + _queryValue);
            return true;
        }
		return false;
	}
}
