/*
 * Uploads user data for a UUID. When a reply decodes, Destroy instantiates the SaveDataStatus
 * prefab and initializes its MonoSaveDataStatus component with the reply's result. Without a
 * reply, no status object is created.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SetDataSession : BaseSession
{
	private string 			_UUID;
	private string 			_userData;
	private SaveDataReadPacket _recvPack;
	
	public SetDataSession(string UUID, string userData)
	: base(CommandType.SAVE_DATA_SESSION)
	{
		// The limit here is ten seconds, half the 20-second limit GetDataSession uses for the
		// download.
		_sessionTimeOutLimit = 10.0f;
		_UUID 				 = UUID;
		_userData 			 = userData;
		_recvPack			 = null;
	}
	
	protected override bool RunToDo ()
	{
		var writePack = new SaveDataWritePacket(_UUID, _userData);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		Debug.Log("Send Save Data Query Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack   	  = NetworkOperation.UnPack(recvBuffer) as SaveDataReadPacket;
		
		if (_recvPack == null) {
			return false;
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		if (_recvPack != null) {
			
			GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("Menus/Common/SaveDataStatus"))
				as GameObject;
			((MonoSaveDataStatus)obj.GetComponent(typeof(MonoSaveDataStatus)))
				.Init(_recvPack.GetResult());
			
		}
		
		base.Destroy();
	}
}
