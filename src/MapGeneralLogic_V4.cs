/*
 * Tracks the player's progress across the normal and challenge levels of the map. Each list is
 * saved through PlayerPrefsX as a flat int array of three ints per level: ID, state and challenge
 * progress. It is rebuilt by combining those ints with static metadata from
 * LevelGeneralLogicData_V4. Init migrates an older save format when one is present, seeds any
 * missing keys, and caches both lists, the current stage and the PvP selection in static fields.
 * GetLevelListInStage collects the levels of the current stage and applies any completion flagged
 * by LevelGeneralLogic_V4 before saving.
 */
using UnityEngine;

[System.Serializable]
public class MapGeneralLogic_V4{
	public static int MOREGAMES_VIEW = 1;
	public static int LEADERBOARD_VIEW = 2;
	public static int SOCIETY_VIEW = 0;
	/// <summary>
	/// GetShowingArea indexes this by _inStage, so a stage number outside 0..2 throws.
	/// </summary>
	public static Vector4[] STAGE_RANGE = {new Vector4(-9999, 9999, -9999, 9999),
										new Vector4(-9999, 9999, -9999, 9999),
										new Vector4(-9999, 9999, -9999, 9999)};
	
	static LevelMetaData_V4[] _normalLevelList;
	static LevelMetaData_V4[] _challengeLevelList;
	
	/// <summary>
	/// Cached copy of the InStage key; SetInStage updates both together.
	/// </summary>
	static int _inStage = 0;

	/// <summary>
	/// Set in GetLevelListInStage and read by the two completion handlers to find the level that
	/// was finished.
	/// </summary>
	static int _justCompletedLevelID = 0;

	/// <summary>
	/// -1 means no PvP selection; any other value makes GetLevelListInStage skip challenge levels
	/// and completion handling.
	/// </summary>
	static int _pvpLevelSelect;

	/// <summary>
	/// Must equal the number of entries in _keyList (6), because DeleteAll loops by this count.
	/// </summary>
	static int _keyNum = 6;
	static string[] _keyList = {"NormalLevelList", "ChallengeLevelList","InStage", "Last_Map_X", "Last_Map_Y", "PVPLevelSelect"};
	/// <summary>
	/// Width of one saved record; for example, the level at index 4 occupies ints 12, 13 and 14.
	/// </summary>
	static int saveDataLength = 3;
	
	/// <summary>
	/// Writes three ints per level in list order. An empty list yields an empty array.
	/// </summary>
	static int[] LevelArrayToIntArray(LevelMetaData_V4[] levelList){
		int i = 0;
		int[] retval = new int[levelList.Length * MapGeneralLogic_V4.saveDataLength];
		for (i = 0; i < levelList.Length; i++){
			LevelMetaData_V4 levelData = levelList[i];
			
			retval[i * MapGeneralLogic_V4.saveDataLength + 0] = levelData.GetLevelID();
			retval[i * MapGeneralLogic_V4.saveDataLength + 1] = levelData.GetLevelState();
			retval[i * MapGeneralLogic_V4.saveDataLength + 2] = levelData.GetChallengeProgress();
		}
		return retval;
	}
	
	/// <summary>
	/// The first saved ID decides which reference list supplies the metadata and which base ID is
	/// subtracted to index it. For example, normal ID 5 with base 1 maps to index 4. The array must
	/// be non-empty, and it must hold only one kind of level.
	/// </summary>
	static LevelMetaData_V4[] IntArrayToLevelArray(int[] intArray){
		int i = 0;
		int len = intArray.Length / MapGeneralLogic_V4.saveDataLength;
		LevelMetaData_V4[] refLevelList = null;
		int baseLevel = 1;
		if (intArray[0] < LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0]){
			refLevelList = LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST;
		}else{
			refLevelList = LevelGeneralLogicData_V4.CHALLENGE_LEVEL_LIST;
			baseLevel = LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0];
		}
		LevelMetaData_V4[] retval = new LevelMetaData_V4[len];
		for (i = 0; i < len; i++){
			int index = intArray[i * MapGeneralLogic_V4.saveDataLength + 0] - baseLevel;
			// Static metadata comes from the reference entry; only the state and challenge
			// progress come from the saved ints.
			retval[i] = new LevelMetaData_V4(intArray[i * MapGeneralLogic_V4.saveDataLength + 0],
										refLevelList[index].GetLevelType(),
										refLevelList[index].GetHardLevel(),
										refLevelList[index].GetParentID(),
										refLevelList[index].GetStageID(),
										refLevelList[index].GetLocation(),
										refLevelList[index].GetIconType(),
										refLevelList[index].GetTitle(),
										refLevelList[index].GetDescription(),
										refLevelList[index].GetSceneID(),
										refLevelList[index].GetTitleOnMap());
			retval[i].SetLevelState(intArray[i * MapGeneralLogic_V4.saveDataLength + 1]);
			retval[i].SetChallengeProgress(intArray[i * MapGeneralLogic_V4.saveDataLength + 2]);
			
			// For the last normal level, progress p picks the variant: the type alternates with
			// the parity of p and the hard level rises every two steps. For example, p = 3 gives
			// LEVEL_TYPE_A + 1 and LAST_NORMAL_HARD_LEVEL + 1.
			if (intArray[i * MapGeneralLogic_V4.saveDataLength + 0]==LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM){
				int p = intArray[i * MapGeneralLogic_V4.saveDataLength + 2];
				retval[i].SetProgress(p);
				retval[i].SetLevelType(LevelGeneralLogicData_V4.LEVEL_TYPE_A + p % 2);
				retval[i].SetHardLevel(LevelGeneralLogicData_V4.LAST_NORMAL_HARD_LEVEL + p / 2);
			}
		}
		return retval;
	}
	
	
	public static void TryMigrate_to_1_4(){
		int i;
		int j;
		//Transform Level Data to new format
		
		int[] oldPlate = PlayerPrefsX.GetIntArray("LevelProgress");
		// Finds the highest of the first ten old entries with a positive value. This needs at
		// least ten entries. If none is positive, all data is wiped and migration stops.
		for (i = 9; i >= 0; i--){
			if (oldPlate[i] > 0){
				break;
			}
		}
		if (i < 0){
			GeneralLogicManager.DeleteAll();
			return;
		}
		int[] newNormalLevelList = new int[LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM * MapGeneralLogic_V4.saveDataLength];
		
		// Level 1 is marked DONE if the tutorial was passed; otherwise it is NEW.
		if (PlayerGeneralLogic.GetPassInLevelTutorial()){
			newNormalLevelList[0 * MapGeneralLogic_V4.saveDataLength + 0] = 1;
			newNormalLevelList[0 * MapGeneralLogic_V4.saveDataLength + 1] = LevelGeneralLogicData_V4.DONE;
			newNormalLevelList[0 * MapGeneralLogic_V4.saveDataLength + 2] = 0;
		}else{
			newNormalLevelList[0 * MapGeneralLogic_V4.saveDataLength + 0] = 1;
			newNormalLevelList[0 * MapGeneralLogic_V4.saveDataLength + 1] = LevelGeneralLogicData_V4.NEW;
			newNormalLevelList[0 * MapGeneralLogic_V4.saveDataLength + 2] = 0;
		}
		
		
		// Levels after the first, up to the mapped ID, become DOING, and the rest become LOCKED.
		// For example, a mapped ID of 7 makes IDs 2 to 7 DOING and IDs from 8 on LOCKED.
		for (j = 1; j < LevelGeneralLogicData_V4.oldPlateToNewLevelID[i]; j++){
			newNormalLevelList[j * MapGeneralLogic_V4.saveDataLength + 0] = j + 1;
			newNormalLevelList[j * MapGeneralLogic_V4.saveDataLength + 1] = LevelGeneralLogicData_V4.DOING;
			newNormalLevelList[j * MapGeneralLogic_V4.saveDataLength + 2] = 0;
		}
		for (j = LevelGeneralLogicData_V4.oldPlateToNewLevelID[i]; j < LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM; j++){
			newNormalLevelList[j * MapGeneralLogic_V4.saveDataLength + 0] = j + 1;
			newNormalLevelList[j * MapGeneralLogic_V4.saveDataLength + 1] = LevelGeneralLogicData_V4.LOCKED;
			newNormalLevelList[j * MapGeneralLogic_V4.saveDataLength + 2] = 0;
		}
		
		int[] oldChallengePlate = PlayerPrefsX.GetIntArray("ChallengeLevelProgress");
		int[] newChallengeLevelList = new int[LevelGeneralLogicData_V4.CHALLENGE_LEVEL_NUM*MapGeneralLogic_V4.saveDataLength];
		// An old value of 0 gives progress 1, with the level DOING if its unlocking level is below
		// the mapped ID and LOCKED otherwise. A value below the depth becomes DOING with the value
		// plus 1. Anything else becomes END at full depth.
		for (j = 0; j < LevelGeneralLogicData_V4.CHALLENGE_LEVEL_NUM; j++){
			newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 0] = LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[j];
			if (oldChallengePlate[j] == 0){
				if (LevelGeneralLogicData_V4.CHALLENGE_LEVEL_UNLOCK_LEVEL_ID[j] < LevelGeneralLogicData_V4.oldPlateToNewLevelID[i]){
					newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 1] = LevelGeneralLogicData_V4.DOING;
					newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 2] = 1;
				}else{
					newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 1] = LevelGeneralLogicData_V4.LOCKED;
					newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 2] = 1;
				}
			}else if (oldChallengePlate[j] < LevelGeneralLogicData_V4.CHALLENGE_LEVEL_DEPTH_LIST[j]){
				newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 1] = LevelGeneralLogicData_V4.DOING;
				newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 2] = oldChallengePlate[j] + 1;
			}else{
				newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 1] = LevelGeneralLogicData_V4.END;
				newChallengeLevelList[j * MapGeneralLogic_V4.saveDataLength + 2] = LevelGeneralLogicData_V4.CHALLENGE_LEVEL_DEPTH_LIST[j];
			}
		}
		
		//Store migrated data
		PlayerPrefsX.SetIntArray("NormalLevelList", newNormalLevelList);
		PlayerPrefsX.SetIntArray("ChallengeLevelList", newChallengeLevelList);
		
		// Scalar map settings are reset to the same defaults that Init seeds.
		LanraRaGameData.GetInstance().SetInt("InStage", 0);
		LanraRaGameData.GetInstance().SetFloat("Last_Map_X", 0);
		LanraRaGameData.GetInstance().SetFloat("Last_Map_Y", 0);
		LanraRaGameData.GetInstance().SetInt("PVPLevelSelect", -1);
		
		//Delete old key
		LanraRaGameData.GetInstance().RemoveKey("LevelList");
		LanraRaGameData.GetInstance().RemoveKey("LevelProgress");
		LanraRaGameData.GetInstance().RemoveKey("ChallengeLevelProgress");
	}

	public static void Init(){
		// Migration runs only when the new InStage key is absent and the old LevelList key is
		// present.
		if (!LanraRaGameData.GetInstance().HasKey("InStage") &&
			LanraRaGameData.GetInstance().HasKey("LevelList")){
			MapGeneralLogic_V4.TryMigrate_to_1_4();
		}
		
		// A missing list is seeded from the static default list, then immediately read back
		// through the same decoder.
		if (!LanraRaGameData.GetInstance().HasKey("NormalLevelList")){
			PlayerPrefsX.SetIntArray("NormalLevelList", MapGeneralLogic_V4.LevelArrayToIntArray(LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST));
		}
		
		_normalLevelList = MapGeneralLogic_V4.IntArrayToLevelArray(PlayerPrefsX.GetIntArray("NormalLevelList"));
		
		if (!LanraRaGameData.GetInstance().HasKey("ChallengeLevelList")){
			PlayerPrefsX.SetIntArray("ChallengeLevelList", MapGeneralLogic_V4.LevelArrayToIntArray(LevelGeneralLogicData_V4.CHALLENGE_LEVEL_LIST));
		}
		_challengeLevelList = MapGeneralLogic_V4.IntArrayToLevelArray(PlayerPrefsX.GetIntArray("ChallengeLevelList"));
		
		if (!LanraRaGameData.GetInstance().HasKey("InStage")){
			LanraRaGameData.GetInstance().SetInt("InStage", 0);
		}
		_inStage = LanraRaGameData.GetInstance().GetInt("InStage");
		
		if (!LanraRaGameData.GetInstance().HasKey("Last_Map_X")){
			LanraRaGameData.GetInstance().SetFloat("Last_Map_X", 0);
		}
		if (!LanraRaGameData.GetInstance().HasKey("Last_Map_Y")){
			LanraRaGameData.GetInstance().SetFloat("Last_Map_Y", 0);
		}
		
		if (!LanraRaGameData.GetInstance().HasKey("PVPLevelSelect")){
			LanraRaGameData.GetInstance().SetInt("PVPLevelSelect", -1);
		}
		_pvpLevelSelect = LanraRaGameData.GetInstance().GetInt("PVPLevelSelect");
		
		// Level 1 is never left locked.
		if (_normalLevelList[0].IsLocked()){
			_normalLevelList[0].SetLevelState(LevelGeneralLogicData_V4.NEW);
		}
		
		// Writes both lists and serializes the store, which also flushes the scalar defaults
		// seeded above.
		SaveLevelList();
	}
	
	public static void Save(){
		LanraRaGameData.GetInstance().Serialize();
	}
	
	public static void SaveLevelList(){
		PlayerPrefsX.SetIntArray("NormalLevelList", MapGeneralLogic_V4.LevelArrayToIntArray(_normalLevelList));
		PlayerPrefsX.SetIntArray("ChallengeLevelList", MapGeneralLogic_V4.LevelArrayToIntArray(_challengeLevelList));
		Save();
	}
	
	
	public static void DeleteAll(){
		for (int i = 0; i < _keyNum; i++){
			LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
		}
		Save();
	}
	
	public static void SetJustCompletedLevelID(int id){
		_justCompletedLevelID = id;
	}
	
	/// <summary>
	/// Besides building the list, this has side effects: it refreshes the last normal level's
	/// variant, applies a pending completion exactly once, and saves.
	/// </summary>
	public static System.Collections.Generic.List<LevelMetaData_V4> GetLevelListInStage(){
		System.Collections.Generic.List<LevelMetaData_V4> retval = new System.Collections.Generic.List<LevelMetaData_V4>();
		int i = 0;
		for (i = 0; i < _normalLevelList.Length; i++){
			if (_normalLevelList[i].GetStageID() == _inStage){
				if (_normalLevelList[i].GetLevelID() == LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM){
					// Same variant formula as in IntArrayToLevelArray, recomputed from the current
					// progress.
					_normalLevelList[i].SetLevelType(LevelGeneralLogicData_V4.LEVEL_TYPE_A + _normalLevelList[i].GetChallengeProgress() % 2);
					_normalLevelList[i].SetHardLevel(LevelGeneralLogicData_V4.LAST_NORMAL_HARD_LEVEL + _normalLevelList[i].GetChallengeProgress() / 2);
				}
				retval.Add(_normalLevelList[i]);
			}
		}
		if (_pvpLevelSelect == -1){
			for (i = 0; i < _challengeLevelList.Length; i++){
				// Challenge levels are shown only once the player's EXP level reaches the unlock
				// threshold.
				if (PlayerGeneralLogic.GetEXPLevel() >= PlayerGeneralLogicData.UNLOCK_CHALLENGE_LEVEL_LEVEL){
					if (_challengeLevelList[i].GetStageID() == _inStage){
						retval.Add(_challengeLevelList[i]);
					}
				}
			}
			_justCompletedLevelID = 0;
			if (LevelGeneralLogic_V4.GetLevelCompleted()){
				_justCompletedLevelID = LevelGeneralLogic_V4.GetLevelID();
				// IDs at or above the first challenge index are routed to the challenge handler;
				// lower IDs go to the normal handler.
				if (_justCompletedLevelID >= LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0]){
					OnChallengeLevelCompleted();
				}else{
					OnNormalLevelCompleted();
				}
				// Clearing the flag keeps the same completion from being applied on the next call.
				LevelGeneralLogic_V4.UnSetLevelCompleted();
			}
		}else{
			// With a PvP selection, the last collected normal level is dropped. If no level
			// matched the stage, RemoveAt(-1) throws.
			retval.RemoveAt(retval.Count - 1);
		}
		SaveLevelList();
		return retval;
	}
	
	/// <summary>
	/// Marks the finished level DONE and opens its locked children, which are levels whose parent
	/// ID equals it. The last normal level then becomes REMOVE while its progress is below
	/// LAST_NORMAL_LEVEL_DEPTH - 1, and END after that. Challenge levels are indexed by position,
	/// so _challengeLevelList must follow CHALLENGE_LEVEL_INDEX order.
	/// </summary>
	public static void OnNormalLevelCompleted(){
		int i;
		
		for (i = 0; i < _normalLevelList.Length; i++){
			if (_normalLevelList[i].GetLevelID() == _justCompletedLevelID){
				_normalLevelList[i].SetLevelState(LevelGeneralLogicData_V4.DONE);
			}else if (_justCompletedLevelID == _normalLevelList[i].GetParentID() && _normalLevelList[i].IsLocked()){
				_normalLevelList[i].SetLevelState(LevelGeneralLogicData_V4.NEW);
			}
		}
		
		if (_justCompletedLevelID == LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM){
			for (i = _normalLevelList.Length - 1; i >= 0; i--){
				if (_normalLevelList[i].GetLevelID() == _justCompletedLevelID){
					if (_normalLevelList[i].GetChallengeProgress() < LevelGeneralLogicData_V4.LAST_NORMAL_LEVEL_DEPTH - 1){
						_normalLevelList[i].SetLevelState(LevelGeneralLogicData_V4.REMOVE);
					}else{
						_normalLevelList[i].SetLevelState(LevelGeneralLogicData_V4.END);
					}
					break;
				}
			}
		}
		
		for (i = 0; i < LevelGeneralLogicData_V4.CHALLENGE_LEVEL_NUM; i++){
			if (LevelGeneralLogicData_V4.CHALLENGE_LEVEL_UNLOCK_LEVEL_ID[i] == _justCompletedLevelID && _challengeLevelList[i].IsLocked()){
				_challengeLevelList[i].SetLevelState(LevelGeneralLogicData_V4.NEW);
			}
		}
	}
	
	public static void OnChallengeLevelCompleted(){
		// Finished IDs that do not map into the challenge list are ignored.
		int idx = _justCompletedLevelID - LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0];
		if (idx >= 0 && idx < LevelGeneralLogicData_V4.CHALLENGE_LEVEL_NUM){
			int cp = _challengeLevelList[idx].GetChallengeProgress();
			// Because the comparison is <=, progress can step to one past the depth; for example,
			// with a depth of 5, a progress of 5 becomes 6.
			if (cp <= LevelGeneralLogicData_V4.CHALLENGE_LEVEL_DEPTH_LIST[idx]){
				_challengeLevelList[idx].SetChallengeProgress(cp + 1);
				// Only the first three challenge levels trigger a group achievement; the others
				// advance progress without one.
				switch (idx){
				case 0:
					AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.CHALLENGE_GROUP_A, true);
					break;
				case 1:
					AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.CHALLENGE_GROUP_B, true);
					break;
				case 2:
					AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.CHALLENGE_GROUP_C, true);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the cached array itself, so changes made by a caller are written out at the next
	/// SaveLevelList.
	/// </summary>
	public static LevelMetaData_V4[] GetNormalLevelList(){
		return _normalLevelList;
	}
	
	public static LevelMetaData_V4[] GetChallengeLevelList(){
		return _challengeLevelList;
	}
	
	public static int GetInStage(){
		return _inStage;
	}
	
	public static void SetInStage(int stage){
		LanraRaGameData.GetInstance().SetInt("InStage", stage);
		_inStage = stage;
		Save();
	}
	
	public static Vector2 GetLastMapPos(){
		return new Vector2(LanraRaGameData.GetInstance().GetFloat("Last_Map_X"), LanraRaGameData.GetInstance().GetFloat("Last_Map_Y"));
	}
	
	public static void SetLastMapPos(Vector2 pos){
		LanraRaGameData.GetInstance().SetFloat("Last_Map_X", pos.x);
		LanraRaGameData.GetInstance().SetFloat("Last_Map_Y", pos.y);
		Save();
	}
	
	/// <summary>
	/// Reads the store rather than the cached _pvpLevelSelect; SetPVPLevelSelect keeps the two
	/// equal.
	/// </summary>
	public static int GetPVPLevelSelect(){
		return LanraRaGameData.GetInstance().GetInt("PVPLevelSelect");
	}
	
	public static void SetPVPLevelSelect(int level){
		LanraRaGameData.GetInstance().SetInt("PVPLevelSelect", level);
		_pvpLevelSelect = level;
		Save();
	}
	
	public static Vector4 GetShowingArea(){
		return STAGE_RANGE[_inStage];
	}
}
