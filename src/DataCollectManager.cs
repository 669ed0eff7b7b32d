/*
 * Queues analytics events in persistent storage and sends them as one batch. AddEvent serializes a
 * DCEvent, appends it as one int per byte to a stored int array, and increments a stored wait
 * count. SendEvents, run as a coroutine, snapshots that cache and count and starts a commit
 * session. EventSendOut records the outcome and raises needHandleCache, and HandleCache then
 * removes the sent part, or after a failure drops an oversized cache. Init, SendEvents,
 * EventSendOut, NewSession and AddEvent return at once when GlobalVars.USE_DATA_COLLECTION is
 * false.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class DataCollectManager
{
	/// <summary>
	/// SendEvents sets this when collection is off or nothing waits, and EventSendOut sets it when
	/// a send reports back.
	/// </summary>
	public static bool FinishedSending;
	
	public static bool needHandleCache;
	
	private static string SESSION_NUM_KEY = "DC_SESSION_NUM";
	private static string EVENT_WAIT_NUM_KEY = "DC_EVENT_WAIT_NUM";
	public static int EVENT_MAX_WAIT_NUM = 256;
	private static string EVENT_LOCAL_CACHE_KEY = "DC_EVENT_CACHE";

	private static bool _sendSuccess;

	/// <summary>
	/// Snapshot of the count and int length handed to the session, so HandleCache removes exactly
	/// that prefix even if events were added meanwhile.
	/// </summary>
	private static int _sentNum;
	private static int _sentLength;

	public DataCollectManager()
	{
	}

	public static void Init()
	{
		if(!GlobalVars.USE_DATA_COLLECTION)
			return;
		
		// Keys are created only when absent, so the session counter and wait count persist across
		// launches.
		if(!LanraRaGameData.GetInstance().HasKey(SESSION_NUM_KEY))
			LanraRaGameData.GetInstance().SetInt(SESSION_NUM_KEY, 0);

		if(!LanraRaGameData.GetInstance().HasKey(EVENT_WAIT_NUM_KEY))
			LanraRaGameData.GetInstance().SetInt(EVENT_WAIT_NUM_KEY, 0);

		_sendSuccess = false;
		
		Save();
	}
	
	public static void Save()
	{
		LanraRaGameData.GetInstance().Serialize();
	}
	
	public static short GetSessionID()
	{
		// The stored int is narrowed to short to match DCEvent.uSessionID.
		return (short)LanraRaGameData.GetInstance().GetInt(SESSION_NUM_KEY);
	}
	
	public static IEnumerator SendEvents()
	{
		
		if(!GlobalVars.USE_DATA_COLLECTION)
		{
			FinishedSending = true;
			yield break;
		}
		
		int waitNum = LanraRaGameData.GetInstance().GetInt(EVENT_WAIT_NUM_KEY);
		if(waitNum == 0)
		{
			FinishedSending = true;
			yield break;
		}
		
		MonoNetworkManager networkMgr = MonoNetworkManager.GetInstance();
		            
		// Stored as one int per byte by AddEvent; converting back yields the concatenated raw
		// event bytes.
		int[] intData = PlayerPrefsX.GetIntArray(EVENT_LOCAL_CACHE_KEY);
		
		byte[] byteData = ConvertIntArrayToByteArray(intData);
		
		// Polls the network up to 10 times, 0.2 s apart, for at most about 2 seconds.
		int waitTimes = 10;
		while(!networkMgr.CanUse() && waitTimes > 0)
		{
			waitTimes --;
			yield return new WaitForSeconds(0.2f);
		}

		if(networkMgr.CanUse())
		{
			_sentNum = waitNum;
			_sentLength = intData.Length;
			networkMgr.StartSession(new CommitUAESession(waitNum, byteData));
		}

		yield break;
	}
	
	public static void EventSendOut(bool success)
	{
		if(!GlobalVars.USE_DATA_COLLECTION)
			return;
		
		FinishedSending = true;
	
		_sendSuccess = success;
	
		Debug.Log("Send__" + _sendSuccess);
		
		needHandleCache = true;
	}
	
	public static void HandleCache()
	{
		Debug.Log("Cache Handled");
		
		//Handle cache
		if(_sendSuccess)
		{
			int waitNum = LanraRaGameData.GetInstance().GetInt(EVENT_WAIT_NUM_KEY);
			int[] intData = PlayerPrefsX.GetIntArray(EVENT_LOCAL_CACHE_KEY);
			// If nothing was added since the snapshot, the whole cache is cleared. Otherwise only
			// the sent prefix goes. For example, if 3 events in 90 ints were sent and one event of
			// 30 ints arrived meanwhile, giving 4 and 120, the last 30 ints stay and the count
			// becomes 1.
			if(waitNum <= _sentNum || intData.Length <= _sentLength)
			{
				LanraRaGameData.GetInstance().SetInt(EVENT_WAIT_NUM_KEY, 0);
				LanraRaGameData.GetInstance().RemoveKey(EVENT_LOCAL_CACHE_KEY);
			}
			else
			{
				int[] restData = new int[intData.Length - _sentLength];
				Array.Copy(intData, _sentLength, restData, 0, restData.Length);
				PlayerPrefsX.SetIntArray(EVENT_LOCAL_CACHE_KEY, restData);
				LanraRaGameData.GetInstance().SetInt(EVENT_WAIT_NUM_KEY, waitNum - _sentNum);
			}
			Save();
		}
		else
		{
			int waitNum = LanraRaGameData.GetInstance().GetInt(EVENT_WAIT_NUM_KEY);
            int[] intData = PlayerPrefsX.GetIntArray(EVENT_LOCAL_CACHE_KEY);
            
			// After a failure the cache is kept for a retry unless it has grown past the event
			// limit or the packet data size, in which case it is discarded.
			if(waitNum > EVENT_MAX_WAIT_NUM || 
               intData.Length > NetworkConstants.MAX_PACKET_DATA_SIZE)
			{
				LanraRaGameData.GetInstance().SetInt(EVENT_WAIT_NUM_KEY, 0);
				LanraRaGameData.GetInstance().RemoveKey(EVENT_LOCAL_CACHE_KEY);
				Save();
			}	
		}
	}
	
	public static void NewSession()
	{
		if(!GlobalVars.USE_DATA_COLLECTION)
			return;
		
		int sessionNum = GetSessionID();
		sessionNum ++;
		
		LanraRaGameData.GetInstance().SetInt(SESSION_NUM_KEY, sessionNum);
		
		Save();
	}
	
	public static void AddEvent(DCEvent aEvent)
	{
		if(!GlobalVars.USE_DATA_COLLECTION)
			return;
		
		int waitNum = LanraRaGameData.GetInstance().GetInt(EVENT_WAIT_NUM_KEY);
		
		// Once the count exceeds EVENT_MAX_WAIT_NUM, new events are dropped without being stored.
		if(waitNum > EVENT_MAX_WAIT_NUM)
			return;
		
		byte[] byteData = aEvent.SerializeToByteArray();
		
		int[] intData = ConvertByteArrayToIntArray(byteData);
		
		if(!LanraRaGameData.GetInstance().HasKey(EVENT_LOCAL_CACHE_KEY))
			PlayerPrefsX.SetIntArray(EVENT_LOCAL_CACHE_KEY, intData);
		else
		{
			int[] origintData = PlayerPrefsX.GetIntArray(EVENT_LOCAL_CACHE_KEY); 
			int[] newintData = new int[origintData.Length + intData.Length];
			
			for(int i = 0; i < origintData.Length; i ++)
				newintData[i] = origintData[i];
			
			for(int i = 0; i < intData.Length; i ++)
				newintData[i + origintData.Length] = intData[i];
			
			// If appending would exceed MAX_PACKET_DATA_SIZE, the event is dropped and the count
			// is left unchanged.
			if(newintData.Length > NetworkConstants.MAX_PACKET_DATA_SIZE)
				return;
			
			PlayerPrefsX.SetIntArray(EVENT_LOCAL_CACHE_KEY, newintData);
		}
		
		// The count rises only after the bytes are stored, so it tracks the events actually in the
		// cache.
		waitNum ++;
		LanraRaGameData.GetInstance().SetInt(EVENT_WAIT_NUM_KEY, waitNum);
		Debug.Log("ADD:" + aEvent.uEventID);
		Save();
	}
	
	static private int[] ConvertByteArrayToIntArray(byte[] byteArray)
	{
		// Widens each byte to an int in 0..255 so the data can be kept with
		// PlayerPrefsX.SetIntArray.
		int[] intArray = new int[byteArray.Length];
		for(int i = 0; i < byteArray.Length; i ++)
			intArray[i] = byteArray[i];
		
		return intArray;
	}
	
	static private byte[] ConvertIntArrayToByteArray(int[] intArray)
	{
		// The byte cast keeps the low 8 bits, which round-trips values produced by
		// ConvertByteArrayToIntArray.
		byte[] byteArray = new byte[intArray.Length];
		for(int i = 0; i < intArray.Length; i ++)
			byteArray[i] = (byte)intArray[i];
		
		return byteArray;
	}
}
