using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Static facade over the LanraRaGameData store. Every setter saves at once, and the sync flag is
/// kept in PlayerPrefs instead.
/// </summary>
[System.Serializable]
public class PlayerGeneralLogic
{
    // Non Inner Attributes
    [NonSerialized]
    static private int STAMINA_FREE_INIT_TIME = 2;
    [NonSerialized]
    static private int AMMO_LOW_HINT_INIT_TIME = 2;
    /// <summary>
    /// DataSynced lives in PlayerPrefs, apart from the LanraRaGameData store. Only
    /// DATA_SYNCED_TRUE reads as synced, so DATA_SYNCED_FALSE, a missing key (PlayerPrefs.GetInt
    /// gives 0) or any other number all read as not synced.
    /// </summary>
    [NonSerialized]
    static private int DATA_SYNCED_TRUE = 201314;
    [NonSerialized]
    static private int DATA_SYNCED_FALSE = 524;

    /// <summary>
    /// Set through SetUserID before Init runs so that Init, and every later Save, writes this ID
    /// over whatever UserID the store holds.
    /// </summary>
    [NonSerialized]
    static private int _UID_CACHE = PlayerGeneralLogicData.NULL_USER_ID;  // For Easy Init (Somes init logic is below game init), We should read userID directly before read userData, for userID will always add or minus 49

    // Static Attributes and Methods
    [NonSerialized]
    static private int _keyNum = 24;
    /// <summary>
    /// Must list every key Init seeds. DeleteAll walks the first _keyNum entries, so _keyNum has to
    /// equal this array's length (24). A smaller value leaves keys behind, and a larger one throws
    /// IndexOutOfRangeException.
    /// </summary>
    [NonSerialized]
    static private string[] _keyList = new string[]{
        "UserID", 
        "EXP_For_Next_Level",
        "EXP_Level",
        "Hard_Coin_Num",
        "Soft_Coin_Num",
		"Just_Level_Up",
        "Map_Moved",  // Use for Prologue, For future achivement panel
        "UnLock_Type_ID",  // 0 for Nothing, 1 for Character, 2 for Map, 3 for Item ...
        "UnLock_Object_ID", // 1 for XXX, 2 for XXX ...
        "Stamina",
        "Last_Stamina_Time",
        "PassInLevelTutorial",
        "PassStoreTutorial",
        "PassToLevelTutorial",
        "PassToChallengeTutorial",
        "PassSurvivalTutorial",
        "PassStaminaTutorial",
        "PassPossiveTutorial",
        "PassPossiveMark",
        "PassCostumeMark",
        "StaminaFreeTimeLeft",
        "AmmoLowHintLeft",
        "PassPvPTutorial",
        "LastChartBoostTime"
    };

	public static void Init ()
	{
        PlayerGeneralLogicData.LoadFromFile();

        // Read Default Data From playerPrefs
        if(!LanraRaGameData.GetInstance().HasKey("UserID")
        || LanraRaGameData.GetInstance().GetInt("UserID") == 325395)    // 325395 is the old NULL_USER_ID, to Fix some bugs from the prev version
            LanraRaGameData.GetInstance().SetInt("UserID", _UID_CACHE);  // Use the cached version

        // A cache other than NULL_USER_ID always wins over the stored ID, even when the stored key
        // is present and valid.
        if(_UID_CACHE != PlayerGeneralLogicData.NULL_USER_ID
        && LanraRaGameData.GetInstance().GetInt("UserID") != _UID_CACHE)
            LanraRaGameData.GetInstance().SetInt("UserID", _UID_CACHE);  // If really changed, use cache.

        if(!LanraRaGameData.GetInstance().HasKey("EXP_For_Next_Level"))
            LanraRaGameData.GetInstance().SetInt("EXP_For_Next_Level", PlayerGeneralLogicData.EXP_For_Next_Level);
        // EXP_Level must be seeded before the check below, which indexes EXP_FOR_EACH_LEVEL with
        // it.
        if(!LanraRaGameData.GetInstance().HasKey("EXP_Level"))
            LanraRaGameData.GetInstance().SetInt("EXP_Level", PlayerGeneralLogicData.EXP_Level);
        // If the archive before not storage the EXP_For_Next_Level
        // This Three Sentence is important, for later update, change EXP_Level's value
        if(GetEXPForNextLevel() == 99999999)
            LanraRaGameData.GetInstance().SetInt("EXP_For_Next_Level", PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[GetEXPLevel()]);
        if(!LanraRaGameData.GetInstance().HasKey("Hard_Coin_Num"))
            LanraRaGameData.GetInstance().SetInt("Hard_Coin_Num", PlayerGeneralLogicData.Hard_Coin_Num);
        if(!LanraRaGameData.GetInstance().HasKey("Soft_Coin_Num"))
            LanraRaGameData.GetInstance().SetInt("Soft_Coin_Num", PlayerGeneralLogicData.Soft_Coin_Num);
		if(!LanraRaGameData.GetInstance().HasKey("Just_Level_Up"))
			LanraRaGameData.GetInstance().SetInt("Just_Level_Up", PlayerGeneralLogicData.TRUE);
        if(!LanraRaGameData.GetInstance().HasKey("Map_Moved"))
            LanraRaGameData.GetInstance().SetInt("Map_Moved", PlayerGeneralLogicData.FALSE);
        if(!LanraRaGameData.GetInstance().HasKey("UnLock_Type_ID"))
            LanraRaGameData.GetInstance().SetInt("UnLock_Type_ID", PlayerGeneralLogicData.NULL_TYPE);
        if(!LanraRaGameData.GetInstance().HasKey("UnLock_Object_ID"))
            LanraRaGameData.GetInstance().SetInt("UnLock_Object_ID", PlayerGeneralLogicData.NULL_OBJECT);
        // A fresh profile starts with the level-1 stamina cap, whatever its EXP_Level.
        if(!LanraRaGameData.GetInstance().HasKey("Stamina"))
            LanraRaGameData.GetInstance().SetInt("Stamina", PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[1]);
        if(!LanraRaGameData.GetInstance().HasKey("Last_Stamina_Time"))
            LanraRaGameData.GetInstance().SetString("Last_Stamina_Time", DateTime.Now.ToString());
        // Setup Sample
        if(!LanraRaGameData.GetInstance().HasKey("PassInLevelTutorial"))
        {
            // Tutorial flags are seeded only when the key is missing, so changing USE_TUTORIAL
            // later leaves existing saves as they are.
            if(GlobalVars.USE_TUTORIAL)
                LanraRaGameData.GetInstance().SetInt("PassInLevelTutorial", PlayerGeneralLogicData.FALSE);
            else
                LanraRaGameData.GetInstance().SetInt("PassInLevelTutorial", PlayerGeneralLogicData.TRUE);
        }
        if(!LanraRaGameData.GetInstance().HasKey("PassStoreTutorial"))
        {
            if(GlobalVars.USE_TUTORIAL)
                LanraRaGameData.GetInstance().SetInt("PassStoreTutorial", PlayerGeneralLogicData.FALSE);
            else
                LanraRaGameData.GetInstance().SetInt("PassStoreTutorial", PlayerGeneralLogicData.TRUE);
        }
        if(!LanraRaGameData.GetInstance().HasKey("PassStaminaTutorial"))
        {
			if(GlobalVars.USE_TUTORIAL)
                LanraRaGameData.GetInstance().SetInt("PassStaminaTutorial", PlayerGeneralLogicData.FALSE);
			else
				LanraRaGameData.GetInstance().SetInt("PassStaminaTutorial", PlayerGeneralLogicData.TRUE);
        }
        if(!LanraRaGameData.GetInstance().HasKey("PassPossiveTutorial")) 
        {
			if(GlobalVars.USE_TUTORIAL)
                LanraRaGameData.GetInstance().SetInt("PassPossiveTutorial", PlayerGeneralLogicData.FALSE);
			else
				LanraRaGameData.GetInstance().SetInt("PassPossiveTutorial", PlayerGeneralLogicData.TRUE);
        }
        if(!LanraRaGameData.GetInstance().HasKey("PassToLevelTutorial")) 
        {
            if(GlobalVars.USE_TUTORIAL)
                LanraRaGameData.GetInstance().SetInt("PassToLevelTutorial", PlayerGeneralLogicData.FALSE);
            else
                LanraRaGameData.GetInstance().SetInt("PassToLevelTutorial", PlayerGeneralLogicData.TRUE);
        }
        if(!LanraRaGameData.GetInstance().HasKey("PassToChallengeTutorial")) 
        {   
            if(GlobalVars.USE_TUTORIAL)
                LanraRaGameData.GetInstance().SetInt("PassToChallengeTutorial", PlayerGeneralLogicData.FALSE);
            else
                LanraRaGameData.GetInstance().SetInt("PassToChallengeTutorial", PlayerGeneralLogicData.TRUE);
        }
        if(!LanraRaGameData.GetInstance().HasKey("PassSurvivalTutorial"))
        {   
            if(GlobalVars.USE_TUTORIAL)
                LanraRaGameData.GetInstance().SetInt("PassSurvivalTutorial", PlayerGeneralLogicData.FALSE);
            else
                LanraRaGameData.GetInstance().SetInt("PassSurvivalTutorial", PlayerGeneralLogicData.TRUE);
        }
        if(!LanraRaGameData.GetInstance().HasKey("PassPossiveMark"))
            LanraRaGameData.GetInstance().SetInt("PassPossiveMark", PlayerGeneralLogicData.FALSE);
        if(!LanraRaGameData.GetInstance().HasKey("PassCostumeMark"))
            LanraRaGameData.GetInstance().SetInt("PassCostumeMark", PlayerGeneralLogicData.FALSE);
        if(!LanraRaGameData.GetInstance().HasKey("StaminaFreeTimeLeft")) // For Once UserData to Show Special Introduction
            LanraRaGameData.GetInstance().SetInt("StaminaFreeTimeLeft", STAMINA_FREE_INIT_TIME);
        if(!LanraRaGameData.GetInstance().HasKey("AmmoLowHintLeft")) // For Some UserData to Show Special Introduction
            LanraRaGameData.GetInstance().SetInt("AmmoLowHintLeft", AMMO_LOW_HINT_INIT_TIME);
        if(!LanraRaGameData.GetInstance().HasKey("PassPvPTutorial")) 
        {
			if(GlobalVars.USE_TUTORIAL)
                LanraRaGameData.GetInstance().SetInt("PassPvPTutorial", PlayerGeneralLogicData.FALSE);
			else
				LanraRaGameData.GetInstance().SetInt("PassPvPTutorial", PlayerGeneralLogicData.TRUE);
        }


        // Refreshing the cache after seeding lets a NULL_USER_ID cache pick up the ID already on
        // disk.
        _UID_CACHE = LanraRaGameData.GetInstance().GetInt("UserID");
        // Persists every value seeded above in one write.
        Save();

        // For keep PlayerPrefs Consistenls
        if(!PlayerPrefs.HasKey("DataSynced")) // HK: INT
        {
            PlayerPrefs.SetInt("DataSynced", DATA_SYNCED_FALSE);
            PlayerPrefs.Save();
        }
	}

    /// <summary>
    /// Every setter ends here, so the cached UserID is put back into the store before each write to
    /// disk.
    /// </summary>
    static public void Save()
    {
        // If sharp checked engine error prevent
        if(_UID_CACHE != PlayerGeneralLogicData.NULL_USER_ID
        && LanraRaGameData.GetInstance().GetInt("UserID") != _UID_CACHE)
            LanraRaGameData.GetInstance().SetInt("UserID", _UID_CACHE);  // If really changed, use cache.
        
        LanraRaGameData.GetInstance().Serialize();
    }

    static public void DeleteAll()
    {
        for(int i=0; i<_keyNum; ++i)
        {
            LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
        }
        // _UID_CACHE is not reset here. Save writes it back whenever it is not NULL_USER_ID and
        // differs from the stored value.
        Save();

        PlayerPrefs.DeleteKey("DataSynced");
        PlayerPrefs.Save();
    }

    // For DataSync
    static public bool GetDataSynced()
    {
        return PlayerPrefs.GetInt("DataSynced") == DATA_SYNCED_TRUE;
    }

    static public void SetDataSynced()
    {
        PlayerPrefs.SetInt("DataSynced", DATA_SYNCED_TRUE);
        PlayerPrefs.Save();
    }

    static public int GetAmmoLowHintLeft()
    {
        return LanraRaGameData.GetInstance().GetInt("AmmoLowHintLeft");
    }

    static public void DecreaseAmmoLowHintLeft()
    {
        // The counter never goes below zero. Save runs even when nothing changed.
        if(LanraRaGameData.GetInstance().GetInt("AmmoLowHintLeft") > 0)
            LanraRaGameData.GetInstance().SetInt("AmmoLowHintLeft", LanraRaGameData.GetInstance().GetInt("AmmoLowHintLeft") - 1);
        Save();
    }

    static public int GetStaminaFreeTimeLeft()
    {
        return LanraRaGameData.GetInstance().GetInt("StaminaFreeTimeLeft");
    }

    static public void DecreaseStaminaFreeTimeLeft()
    {
        // Same floor at zero as the ammo hint counter.
        if(LanraRaGameData.GetInstance().GetInt("StaminaFreeTimeLeft") > 0)
            LanraRaGameData.GetInstance().SetInt("StaminaFreeTimeLeft", LanraRaGameData.GetInstance().GetInt("StaminaFreeTimeLeft") - 1);
        Save();
    }

    // Tutorial:: Costume-Related
    static public bool GetPassCostumeMark()
    {
        return LanraRaGameData.GetInstance().GetInt("PassCostumeMark") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassCostumeMark()
    {
        LanraRaGameData.GetInstance().SetInt("PassCostumeMark", PlayerGeneralLogicData.TRUE);
        Save();
    }

    // Tutorial:: Costume-Related
    static public bool GetPassPossiveMark()
    {
        return LanraRaGameData.GetInstance().GetInt("PassPossiveMark") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassPossiveMark()
    {
        LanraRaGameData.GetInstance().SetInt("PassPossiveMark", PlayerGeneralLogicData.TRUE);
        Save();
    }
    
    // Tutorial:: To LevelScene-Related
    static public bool GetPassToLevelTutorial()
    {
        return LanraRaGameData.GetInstance().GetInt("PassToLevelTutorial") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassToLevelTutorial()
    {
        LanraRaGameData.GetInstance().SetInt("PassToLevelTutorial", PlayerGeneralLogicData.TRUE);
        Save();
    }

    // Tutorial:: To Challenge-Related
    static public bool GetPassToChallengeLevelTutorial()
    {
        return LanraRaGameData.GetInstance().GetInt("PassToChallengeTutorial") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassToChallengeLevelTutorial()
    {
        LanraRaGameData.GetInstance().SetInt("PassToChallengeTutorial", PlayerGeneralLogicData.TRUE);
        Save();
    }

    // Tutorial:: To Survival-Related
    static public bool GetPassSurvivalLevelTutorial()
    {
        return LanraRaGameData.GetInstance().GetInt("PassSurvivalTutorial") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassSurvivalLevelTutorial()
    {
        LanraRaGameData.GetInstance().SetInt("PassSurvivalTutorial", PlayerGeneralLogicData.TRUE);
        Save();
    }

    // Tutorial:: Stamina-Related
    static public bool GetPassStaminaTutorial()
    {
        return LanraRaGameData.GetInstance().GetInt("PassStaminaTutorial") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassStaminaTutorial()
    {
        LanraRaGameData.GetInstance().SetInt("PassStaminaTutorial", PlayerGeneralLogicData.TRUE);
        Save();
    }

    // Tutorial:: Possive-Related
    static public bool GetPassPossiveTutorial()
    {
        return LanraRaGameData.GetInstance().GetInt("PassPossiveTutorial") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassPossiveTutorial()
    {
        LanraRaGameData.GetInstance().SetInt("PassPossiveTutorial", PlayerGeneralLogicData.TRUE);
        Save();
    }

	// Tutorial:: Store-Related
	static public bool GetPassStoreTutorial()
	{
		return LanraRaGameData.GetInstance().GetInt("PassStoreTutorial") == PlayerGeneralLogicData.TRUE;
	}

	static public void SetPassStoreTutorial()
	{
		LanraRaGameData.GetInstance().SetInt("PassStoreTutorial", PlayerGeneralLogicData.TRUE);
        Save();
	}

    // Tutorial:: PVP-Related
    static public bool GetPassPvPTutorial()
    {
        // When PVP_SHOW_TUTORIAL is off, this reads as passed whatever the stored flag holds.
        return !PvPGeneralLogic.PVP_SHOW_TUTORIAL || 
            LanraRaGameData.GetInstance().GetInt("PassPvPTutorial") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassPvPTutorial()
    {
        LanraRaGameData.GetInstance().SetInt("PassPvPTutorial", PlayerGeneralLogicData.TRUE);
        Save();
    }

    // Tutorial:: In-Level-Related
    static public bool GetPassInLevelTutorial()
    {
        return LanraRaGameData.GetInstance().GetInt("PassInLevelTutorial") == PlayerGeneralLogicData.TRUE;
    }

    static public void SetPassInLevelTutorial()
    {
        LanraRaGameData.GetInstance().SetInt("PassInLevelTutorial", PlayerGeneralLogicData.TRUE);
        Save();
    }

    // Common
    static public int GetUserID()
    {
        return _UID_CACHE;
    }

    static public void SetUserID(int userID)
    {
        // Changes only the cache. The store picks it up at the next Save or Init.
        _UID_CACHE = userID;
    }

    static public int GetHPMaxValue()
    {
        return GetHPMaxValue(GetEXPLevel());
    }

    static public int GetHPMaxValue(int expLevel)
    {
        // expLevel indexes the table directly. A value outside its bounds throws
        // IndexOutOfRangeException.
        return PlayerGeneralLogicData.HP_MAX_VALUE_FOR_EACH_LEVEL[expLevel];
    }

	// For Each Player, The EXPLevel are decided by his id
    // So such method is OK
	static public int GetEXPLevel ()
	{
		return LanraRaGameData.GetInstance().GetInt("EXP_Level");
	}

	static public int GetEXPForNextLevel ()
	{
		return LanraRaGameData.GetInstance().GetInt("EXP_For_Next_Level");
	}

    static public int GetStamina()
    {
        return LanraRaGameData.GetInstance().GetInt("Stamina");
    }

    static public int GetStaminaMaxValue()
    {
        return GetStaminaMaxValue(GetEXPLevel());
    }

    static public int GetStaminaMaxValue(int expLevel)
    {
        // The stamina cap is looked up the same way as the HP cap, with the same bounds rule.
        return PlayerGeneralLogicData.STAMINA_MAX_VALUE_FOR_EACH_LEVEL[expLevel];
    }

    /// <summary>
    /// Auto sync player's stamina value between <LastStaminaTime>() and DateTime.now() by ?, and store into userdata
    /// Return:
    ///     -1: Value Error
    ///     >= 0: Seconds
    /// functions which use this function should return success or not if it actual costs stamina (UseStamina())
    static public int UpdateStamina()
    {
        if(!LanraRaGameData.GetInstance().HasKey("Last_Stamina_Time"))
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        // The gap uses local time, and (int) truncates the fraction. If the clock moves back,
        // seconds is negative and below the charge time, so nothing changes and the negative value
        // is returned.
        DateTime now = System.DateTime.Now;
        // Written with DateTime.ToString and read back with DateTime.Parse, both under the current
        // culture. The stored text must stay parseable, or this throws FormatException.
        DateTime last = DateTime.Parse(LanraRaGameData.GetInstance().GetString("Last_Stamina_Time"));
        TimeSpan distance = now - last;
        int seconds = (int)distance.TotalSeconds;

        // If distance time is bigger then the recover time needed for stamina
        if(seconds >= PlayerGeneralLogicData.STAMINA_CHARGE_TIME)
        {
            // Whole charges only. For example, with a charge time of 300 and 700 seconds elapsed,
            // this gives 2, and the later reset of Last_Stamina_Time to now restarts the remaining
            // 100 seconds.
            int value_increase = (int)(seconds/PlayerGeneralLogicData.STAMINA_CHARGE_TIME);

            // If player's stamina is already greater or equal to max value for him/her' level, 
            // Ignore this time's update but let the last stamina time set as now
            // Or the player will lose the time which use to recover stamina
            if(GetStamina() < GetStaminaMaxValue())
            {
                // If (stamina + value) > staminaMaxValue,  (value = staminaMaxValue - stamina) == 0
                if(value_increase > (GetStaminaMaxValue() - GetStamina()))
                    value_increase = GetStaminaMaxValue() - GetStamina();

                LanraRaGameData.GetInstance().SetInt("Stamina", GetStamina() + value_increase);

                // Set Last_Stamina_Time as now, for restart calculate recover time
                LanraRaGameData.GetInstance().SetString("Last_Stamina_Time", System.DateTime.Now.ToString());
                Save();
            }
        }
        // Returns the elapsed seconds, not the stamina gained. The caller gets the same value
        // whether or not anything was charged.
        return seconds;
    }
    
    // Only be called when exchange commodity now.
    static public void IncreaseStamina(int value)
    {
        // At or above the cap nothing is added, but Save still runs. Last_Stamina_Time is never
        // touched here.
        if(GetStamina() < GetStaminaMaxValue())
        {
            if(value + GetStamina() > GetStaminaMaxValue())
                value = (GetStaminaMaxValue() - GetStamina());
            LanraRaGameData.GetInstance().SetInt("Stamina", GetStamina() + value);
        }
        Save();
    }

    // Everytime we want use use Stamina, we must call UpdateStamina()
    // But GetStamina() or THIS method value is the same
    // Returns: Success Or Not
    static public bool UseStamina(int value)
    {
        if(!LanraRaGameData.GetInstance().HasKey("Last_Stamina_Time"))
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        // If stamina is eqaul to maximum value, set Last_Stamina_Time to now
        // This can avoid strange bug which make stamina charge faster then it should be
        if(GetStamina() >= value)
        {
            // If player's stamina is the max one, his charging time is 0, or ==> max - cur + stamina == max. 
            if(GetStamina() == GetStaminaMaxValue())
                LanraRaGameData.GetInstance().SetString("Last_Stamina_Time", System.DateTime.Now.ToString());
            // Stamina can never drop below zero here, because a request larger than the current
            // value returns false above.
            LanraRaGameData.GetInstance().SetInt("Stamina", GetStamina() - value);
            Save();
            return true;
        }
        else
        {
            // A failed spend writes and saves nothing.
            return false;
        }
    }

    static public float GetEXPRatioForNextLevel()
    {
        float cur = GetEXPForNextLevel();
        float total = PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[GetEXPLevel()];
        // At EXP_LEVEL_MAX, IncreaseEXP pins the stored value to the full requirement, so this
        // reads 1. Float division means a zero table entry gives Infinity or NaN rather than an
        // exception.
        return cur / total;
    }

	/// <summary>
	/// Inreases the exp.
	/// But the ExpLevel decide by ID
	/// NOT USED RECENTLY. BEFORE 0.910, MAYBE WE NEED SUCH SETTINGS.
	/// </summary>
	/// <returns>Success or Not.</returns>
	/// <param name="value">Value.</param>
	static public bool IncreaseEXP(int value)
	{
        // Negative input throws before anything is read or written.
        if (value < 0)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }

        //For display choose view, before level make change
        bool if_just_level_up = false;
        //For the real level <-> correct value
        int cur_exp_for_next_level = GetEXPForNextLevel();
        int cur_exp_level = GetEXPLevel();
        // The stored value is the progress toward the next level, not the total experience.
        cur_exp_for_next_level += value;

        //Normal Situation
        if(cur_exp_level < PlayerGeneralLogicData.EXP_LEVEL_MAX
            && cur_exp_for_next_level > PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[cur_exp_level])
        {
            // Only one level per call. For example, if the level needs 100 and progress is 90,
            // adding 30 gives 120, so the level rises by one with 20 carried. Any carry above the
            // new level's requirement is clamped below.
            cur_exp_for_next_level -= PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[cur_exp_level];
            ++cur_exp_level;
            if_just_level_up = true;
            // The flag stays TRUE until UnSetJustLevelUp, so it outlives the boolean returned by
            // this call.
            LanraRaGameData.GetInstance().SetInt("Just_Level_Up", PlayerGeneralLogicData.TRUE);
            
            //Achivement System
            AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.CHAR_LEVEL_A, false);
            // All three level achievements get the same count of 1, and the achievement data is
            // saved once after them.
            AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.CHAR_LEVEL_B, false);
            AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.CHAR_LEVEL_C, false);
            AchivementGeneralLogic.Save();
        }
        //Let EXP_For_Next_Level keep Consistency
        if(cur_exp_level < PlayerGeneralLogicData.EXP_LEVEL_MAX)
            if(cur_exp_for_next_level > PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[cur_exp_level])
                cur_exp_for_next_level = PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[cur_exp_level];
        // At the top level, progress is pinned to the full requirement. This needs
        // EXP_FOR_EACH_LEVEL to have an entry at index EXP_LEVEL_MAX.
        if(cur_exp_level == PlayerGeneralLogicData.EXP_LEVEL_MAX)
            cur_exp_for_next_level = PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[cur_exp_level];

        LanraRaGameData.GetInstance().SetInt("EXP_Level", cur_exp_level);
        LanraRaGameData.GetInstance().SetInt("EXP_For_Next_Level", cur_exp_for_next_level);
        Save();
        return if_just_level_up;
	}

	static public bool GetJustLevelUp()
	{
		return LanraRaGameData.GetInstance().GetInt("Just_Level_Up") == PlayerGeneralLogicData.TRUE;
	}

	static public void UnSetJustLevelUp()
	{
		LanraRaGameData.GetInstance().SetInt("Just_Level_Up", PlayerGeneralLogicData.FALSE);
        Save();
	}

    // For Prologue -- MapMoved
    static public bool GetMapMoved()
    {
        return (LanraRaGameData.GetInstance().GetInt("Map_Moved") == PlayerGeneralLogicData.TRUE);
    }

    static public void SetMapMoved()
    {
        LanraRaGameData.GetInstance().SetInt("Map_Moved", PlayerGeneralLogicData.TRUE);
        Save();
    }

    static public int GetHardCoinNum()
    {
        return LanraRaGameData.GetInstance().GetInt("Hard_Coin_Num");
    }

    static public void IncreaseHardCoinNum(int value)
    {
        if (value < 0)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        LanraRaGameData.GetInstance().SetInt("Hard_Coin_Num", GetHardCoinNum() + value);
        Save();
    }

    static public void DecreaseHardCoinNum(int value)
    {
        if (value < 0)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        int cur_value = GetHardCoinNum() - value;
        // The balance floors at zero. Achievements below still receive the requested value, so
        // spending 8 with 5 held leaves 0 and reports 8.
        if (cur_value < 0)
            cur_value = 0;
        LanraRaGameData.GetInstance().SetInt("Hard_Coin_Num", cur_value);
        Save();

        AchivementGeneralLogic.TriggerAchivement(value, AchivementGeneralLogicData.HARD_COIN_USED_A, false);
        AchivementGeneralLogic.TriggerAchivement(value, AchivementGeneralLogicData.HARD_COIN_USED_B, false);
        AchivementGeneralLogic.TriggerAchivement(value, AchivementGeneralLogicData.HARD_COIN_USED_C, false);
        AchivementGeneralLogic.Save();
    }

    static public int GetSoftCoinNum()
    {
        return LanraRaGameData.GetInstance().GetInt("Soft_Coin_Num");
    }

    static public void IncreaseSoftCoinNum(int value)
    {
        if (value < 0)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        LanraRaGameData.GetInstance().SetInt("Soft_Coin_Num", GetSoftCoinNum() + value);
        Save();
        // Achievements are triggered only after the coin balance is saved, so a failure there
        // leaves the new balance on disk.
        AchivementGeneralLogic.TriggerAchivement(value, AchivementGeneralLogicData.SOFT_COIN_GET_A, false);
        AchivementGeneralLogic.TriggerAchivement(value, AchivementGeneralLogicData.SOFT_COIN_GET_B, false);
        AchivementGeneralLogic.TriggerAchivement(value, AchivementGeneralLogicData.SOFT_COIN_GET_C, false);
        AchivementGeneralLogic.Save();
    }

    static public void DecreaseSoftCoinNum(int value)
    {
        if (value < 0)
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        int cur_value = GetSoftCoinNum() - value;
        if (cur_value < 0)
            cur_value = 0;
        LanraRaGameData.GetInstance().SetInt("Soft_Coin_Num", cur_value);
        Save();
    }

    static public int GetUnlockTypeID()
    {
        return LanraRaGameData.GetInstance().GetInt("UnLock_Type_ID");
    }

    static public void SetUnlockTypeID(int typeID)
    {
        LanraRaGameData.GetInstance().SetInt("UnLock_Type_ID", typeID);
        Save();
    }

    static public void UnSetUnlockTypeID()
    {
        // NULL_TYPE is the same value Init seeds, so an unset marker reads the same as on a fresh
        // profile.
        LanraRaGameData.GetInstance().SetInt("UnLock_Type_ID", PlayerGeneralLogicData.NULL_TYPE);
        Save();
    }

    // May Useless (Characters in hall)
    static public int GetUnlockObjectID()
    {
        return LanraRaGameData.GetInstance().GetInt("UnLock_Object_ID");
    }

    static public void SetUnlockObjectID(int objectID)
    {
        LanraRaGameData.GetInstance().SetInt("UnLock_Object_ID", objectID);
        Save();
    }

    static public void UnSetUnlockObjectID()
    {
        // NULL_OBJECT is the same value Init seeds for a fresh profile.
        LanraRaGameData.GetInstance().SetInt("UnLock_Object_ID", PlayerGeneralLogicData.NULL_OBJECT);
        Save();
    }

    // This function is used in main-menu scene
    // When run the game, countdown the recover for Stamina
    // Stamina is the only value that increase time sensititively
    static public int GetDateTimeInSecs()
    {
        // WORK-AROUND-CODE
        if(!LanraRaGameData.GetInstance().HasKey("Last_Stamina_Time"))
        {
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        DateTime now = System.DateTime.Now;
        Debug.Log(System.DateTime.Compare(now, now));
        return 0;
    }

    // User ID and Level Info ser
    static public string Serialize()
    {
        // The record order is: user ID, progress to next level, level, hard coins, soft coins. Any
        // reader must split on META_SER_SPLIT and expect exactly these five fields in this order.
        return String.Concat(
            GetUserID(),
            GeneralLogicManager.META_SER_SPLIT,

            GetEXPForNextLevel(),
            GeneralLogicManager.META_SER_SPLIT,

            GetEXPLevel(),
            GeneralLogicManager.META_SER_SPLIT,

            GetHardCoinNum(),
            GeneralLogicManager.META_SER_SPLIT,

            GetSoftCoinNum()
            );
    }
}
