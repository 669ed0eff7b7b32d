/*
 * Persists the current level choice and in-level progress as keyed values in the LanraRaGameData
 * singleton. Init loads the static level data, seeds defaults for the six level keys that are
 * missing, and flushes the store. Setters that change the selection or completion state call Save,
 * which serializes the store. The infinite-challenge setters only write, so their values reach
 * storage at the next Save. The store-buff pair copies player buffs, gained EXP, soft coin and max
 * combo into the store and later back onto the live level. StoreBreakResumeToLevel restarts the
 * current level through a loading scene chosen by screen mode.
 */
using UnityEngine;

[System.Serializable]
public class LevelGeneralLogic_V4{
	public static int levelType = 0;
	public static int levelHardLevel = 0;
	public static int levelRandomSeed = 0;
	/// <summary>
	/// Must equal the number of entries in _keyList (13), because DeleteAll loops by this count
	/// rather than by the array length.
	/// </summary>
	static int _keyNum = 13;
	static string[] _keyList = {"Level_ID", "Level_Type", "Is_Level_Completed",
		"Stamina_Cost", "InfiniteChallengeLevelRoundNum", "InfiniteChallengeLevelHighScore",
		"BuffHPRatio", "BuffAmmoRatio", "BuffAtkRatio", "BuffLifeCount",
		"BuffStoreBreakExp", "BuffStoreBreakSoftCoin", "BuffStoreBreakComboEXP"};
	/// <summary>
	/// Held in memory only: it is never written to the store, so it starts false on every run.
	/// </summary>
	static bool _isStoreBuffBreaking = false;
	
	public static void Init(){
		LevelGeneralLogicData_V4.LoadFromFile();
		
		// Defaults are written only when a key is absent, so existing progress survives repeated
		// Init calls; the buff keys are not seeded here.
		if (!LanraRaGameData.GetInstance().HasKey("Level_ID")){
    		LanraRaGameData.GetInstance().SetInt("Level_ID", 1);
		}
		if (!LanraRaGameData.GetInstance().HasKey("Level_Type")){
			LanraRaGameData.GetInstance().SetInt("Level_Type", 1);
		}
		if (!LanraRaGameData.GetInstance().HasKey("Is_Level_Completed")){
			LanraRaGameData.GetInstance().SetInt("Is_Level_Completed", 0);
		}
		if (!LanraRaGameData.GetInstance().HasKey("Stamina_Cost")){
			LanraRaGameData.GetInstance().SetInt("Stamina_Cost", 0);
		}
		if (!LanraRaGameData.GetInstance().HasKey("InfiniteChallengeLevelRoundNum")){
			LanraRaGameData.GetInstance().SetInt("InfiniteChallengeLevelRoundNum", 0);
		}
		if (!LanraRaGameData.GetInstance().HasKey("InfiniteChallengeLevelHighScore")){
			LanraRaGameData.GetInstance().SetInt("InfiniteChallengeLevelHighScore", 0);
		}
		Save();
	}
	
	public static void Save(){
		LanraRaGameData.GetInstance().Serialize();
	}
	
	public static void DeleteAll(){
		for (int i = 0; i < _keyNum; i++){
			LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
		}
		Save();
	}
	
	public static int GetLevelID(){
		return LanraRaGameData.GetInstance().GetInt("Level_ID");
	}
	
	public static int GetLevelType(){
		return LanraRaGameData.GetInstance().GetInt("Level_Type");
	}
	
	/// <summary>
	/// Starting a level also resets the completion flag to 0, so a completion left over from the
	/// previous level is not reported for the new one.
	/// </summary>
	public static void SetLevelIDAndTypeAndStamina(int levelID, int type, int stamina){
		LanraRaGameData.GetInstance().SetInt("Level_ID", levelID);
		LanraRaGameData.GetInstance().SetInt("Level_Type", type);
		LanraRaGameData.GetInstance().SetInt("Is_Level_Completed", 0);
		LanraRaGameData.GetInstance().SetInt("Stamina_Cost", stamina);
		Save();
	}
	
	public static int GetStaminaCost(){
		return LanraRaGameData.GetInstance().GetInt("Stamina_Cost");
	}
	
	public static void ClearStaminaCost(){
		LanraRaGameData.GetInstance().SetInt("Stamina_Cost", 0);
		Save();
	}
	
	public static bool GetLevelCompleted(){
		// Only a stored value of exactly 1 counts as completed.
		return LanraRaGameData.GetInstance().GetInt("Is_Level_Completed") == 1 ? true : false;
	}
	
	public static void UnSetLevelCompleted(){
		LanraRaGameData.GetInstance().SetInt("Is_Level_Completed", 0);
		Save();
	}
	
	/// <summary>
	/// Completion and a zero stamina cost are written together and flushed by a single Save.
	/// </summary>
	public static void SetLevelCompleted(){
		LanraRaGameData.GetInstance().SetInt("Is_Level_Completed", 1);
		LanraRaGameData.GetInstance().SetInt("Stamina_Cost", 0);
		Save();
	}
	
	/// <summary>
	/// No Save here; the value is persisted by the next Save from any caller of the shared store.
	/// </summary>
	public static void SetInfiniteChallengeLevelRoundNum(int roundNum){
		LanraRaGameData.GetInstance().SetInt("InfiniteChallengeLevelRoundNum", roundNum);
	}
	
	public static int GetInfiniteChallengeLevelRoundNum(){
		return LanraRaGameData.GetInstance().GetInt("InfiniteChallengeLevelRoundNum");
	}
	
	public static void SetInfiniteChallengeLevelHighScore(int highScore){
		LanraRaGameData.GetInstance().SetInt("InfiniteChallengeLevelHighScore", highScore);
	}
	
	public static int GetInfiniteChallengeLevelHighScore(){
		return LanraRaGameData.GetInstance().GetInt("InfiniteChallengeLevelHighScore");
	}
	
	/// <summary>
	/// Requires MonoBasicLevel.levelManager to be set and to have a player; the max combo is stored
	/// under the ComboEXP key.
	/// </summary>
	public static void StoreBuffSaveLevelStates(){
		BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
		
		LanraRaGameData.GetInstance().SetFloat("BuffHPRatio", player.BUFF_HP_RATIO);
		LanraRaGameData.GetInstance().SetFloat("BuffAmmoRatio", player.BUFF_AMMO_RATIO);
    	LanraRaGameData.GetInstance().SetFloat("BuffAtkRatio", player.BUFF_ATK_RATIO);
		LanraRaGameData.GetInstance().SetInt("BuffLifeCount", player.BUFF_LIFE_COUNT);
		
		LevelManager levelManager = MonoBasicLevel.levelManager;
		LanraRaGameData.GetInstance().SetInt("BuffStoreBreakExp", levelManager.GetLevelScorer().GetGainedEXP());
		LanraRaGameData.GetInstance().SetInt("BuffStoreBreakSoftCoin", levelManager.GetLevelScorer().GetGainedSoftCoin());
		LanraRaGameData.GetInstance().SetInt("BuffStoreBreakComboEXP", levelManager.GetInLevelUIManager().GetCombo().GetMaxComboNumber());
		
		Save();
	}
	
	/// <summary>
	/// Reverses StoreBuffSaveLevelStates key for key. It only reads the store, so it does not call
	/// Save.
	/// </summary>
	public static void StoreBuffLoadLevelStates(){
		BasicPlayer player = MonoBasicLevel.levelManager.GetPlayer();
		player.BUFF_HP_RATIO = LanraRaGameData.GetInstance().GetFloat("BuffHPRatio");
		player.BUFF_AMMO_RATIO = LanraRaGameData.GetInstance().GetFloat("BuffAmmoRatio");
    	player.BUFF_ATK_RATIO = LanraRaGameData.GetInstance().GetFloat("BuffAtkRatio");
		player.BUFF_LIFE_COUNT = LanraRaGameData.GetInstance().GetInt("BuffLifeCount");
		
		LevelManager levelManager = MonoBasicLevel.levelManager;
		levelManager.GetLevelScorer().SetScore(LanraRaGameData.GetInstance().GetInt("BuffStoreBreakExp"),
												LanraRaGameData.GetInstance().GetInt("BuffStoreBreakSoftCoin"));
		levelManager.GetInLevelUIManager().GetCombo().SetMaxComboNumber(LanraRaGameData.GetInstance().GetInt("BuffStoreBreakComboEXP"));
	}
	
	public static void SetStoreBuffBreak(bool isBuffBreak){
		_isStoreBuffBreaking = isBuffBreak;
	}
	
	public static bool IsStoreBuffBreak(){
		return _isStoreBuffBreaking;
	}
	
	/// <summary>
	/// Reuses the stored ID and type with stamina 0, which also clears the completion flag and
	/// saves.
	/// </summary>
	public static void StoreBreakResumeToLevel(){
		// Resuming restarts the current level with its type and zero stamina, which also clears
		// completion.
		LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(LevelGeneralLogic_V4.GetLevelID(), LevelGeneralLogic_V4.GetLevelType(), 0);
		// The game-level scene is recorded as the next scene before a loading-menu scene is
		// loaded.
		SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.GAME_LEVEL_SCENE);
		// Any screen mode other than iPad or iPhone 5 uses the default loading menu.
		if (GlobalVars.GetScreenMode()==GlobalVars.IPAD_SCREEN_MODE){
			Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU_IPAD);
		}else if (GlobalVars.GetScreenMode()==GlobalVars.IPHONE_5_SCREEN_MODE){
			Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU_IPHONE_5);
		}else{
			Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU);
		}
	}
	
}
