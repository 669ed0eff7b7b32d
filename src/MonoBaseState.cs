using UnityEngine;

public class MonoBaseState : MonoBehaviour
{
	public MonoBaseState()
	{
		
	}
	
	public virtual void OnApplicationQuit()
	{
		// clear active records for unlocked costumes or unbought weapons 
		CostumeGeneralLogic.ClearTryOnStates();
		
		GeneralLogicManager.SaveAll();
	}
	
	public virtual void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			// clear active records for unlocked costumes or unbought weapons 
			CostumeGeneralLogic.ClearTryOnStates();
			
			DataCollectManager.AddEvent(DCEvent.GenerateLeaveGameEvent());
			GeneralLogicManager.SaveAll();
			
			
		}else 
		{
			if (GlobalVars.DEBUG_BUILD) EncryptedPlayerPrefs.SetEncryptionMethod(GlobalVars.PLAYER_PREFS_VERSION);
			DataCollectManager.NewSession();
			DataCollectManager.AddEvent(DCEvent.GenerateEnterGameEvent());
			
			
			// If player has reached sign new player requirement, upload sys time session
			if (PlayerGeneralLogic.GetEXPLevel() >= DailyAwardGeneralLogicData.UNLOCK_LEVEL)
				MonoNetworkManager.GetInstance().AddNextSession(new GetSysTimeSession());
		}
	}
	
	
	
	
}
