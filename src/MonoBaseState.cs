/*
 * Base behaviour for scene scripts that handles the app lifecycle. On quit or pause it clears
 * try-on states and saves all game data. On resume it starts a new data-collection session, logs
 * an enter-game event, and may queue a system-time network session. The remaining virtual members
 * do nothing by default, or return null or false, so callers can invoke them on any subclass.
 */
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
		
		// Try-on states are cleared before saving, so they never reach the saved data.
		GeneralLogicManager.SaveAll();
	}
	
	public virtual void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			// clear active records for unlocked costumes or unbought weapons 
			CostumeGeneralLogic.ClearTryOnStates();
			
			// A pause counts as leaving the game, so the leave event is logged before the save.
			DataCollectManager.AddEvent(DCEvent.GenerateLeaveGameEvent());
			GeneralLogicManager.SaveAll();
			
			
		}else 
		{
			// In debug builds only, the encryption method is reset to the current prefs version on
			// each resume.
			if (GlobalVars.DEBUG_BUILD) EncryptedPlayerPrefs.SetEncryptionMethod(GlobalVars.PLAYER_PREFS_VERSION);
			DataCollectManager.NewSession();
			DataCollectManager.AddEvent(DCEvent.GenerateEnterGameEvent());
			
			
			// If player has reached sign new player requirement, upload sys time session
			if (PlayerGeneralLogic.GetEXPLevel() >= DailyAwardGeneralLogicData.UNLOCK_LEVEL)
				MonoNetworkManager.GetInstance().AddNextSession(new GetSysTimeSession());
		}
	}

	// Scene hooks; each scene controller overrides the ones it has.
	public virtual void Awake(){}
	public virtual void Start(){}
	public virtual void Update(){}
	public virtual void OnDrawGizmos(){}
	public virtual UIAudioManager GetUIAudioManager(){ return null; }
	public virtual PossiveTab GetPossiveTab(){ return null; }
	public virtual BankTab GetBankTab(){ return null; }
	public virtual void PopUpChargeDialog(bool isHardCoin){}
	public virtual void ChangeToBank(){}
	public virtual void ShowTutorialText(int textID, float time){}
	public virtual void HideTutorialText(){}
	public virtual void SwitchStage(int stage){}
	public virtual void ShowBackwardButton(int stage){}
	public virtual SwitchStageButton_V4 ShowForwardButton(int stage){ return null; }
	public virtual void SelectLevel(LevelMetaData_V4 levelMeta){}
	public virtual void HideDialog(){}
	/// <summary>
	/// The base answer of false means "not in range" for scenes that do not override this.
	/// </summary>
	public virtual bool IsInActiveRange(){ return false; }
	public virtual void MarkPosition(){}
	public virtual void ShowTutorial(){}
	public virtual void ShowUnlockPvPTutorial(){}
	public virtual void ShowUnlockMapAreaTutorial(int stageUnlockLevel){}
	public virtual bool IsFreezeAllButtons(){ return false; }
	public virtual void JumpTolevel(int staminaCost){}
	
	
	
	
}
