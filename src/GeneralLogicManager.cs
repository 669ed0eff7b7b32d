/*
 * Startup, saving, reset, migration and export of player data are coordinated here across the
 * game's static logic modules. InitAll first picks the EncryptedPlayerPrefs encryption method and
 * infers whether this is a first launch and which data version is stored. It then runs every
 * module's Init, loads level design and saves. When the stored version differs, it migrates old
 * keys into the LanraRaGameData singleton, then re-inits and saves again. The encryption method
 * and that singleton are shared static state, so the call order in InitAll matters. The remaining
 * methods turn game state into strings or bytes for export and read it back.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so no instance of this class holds state. The separators and version key
/// are shared process-wide.
/// </summary>
[System.Serializable]
public class GeneralLogicManager
{
	/// <summary>
	/// Separators for composed save strings. SerializeAll places LOGIC_SER_SPLIT between module
	/// blocks and then trims one trailing character.
	/// </summary>
	[System.NonSerialized]
	public static string PLAYER_SER_SPLIT = "$";
	[System.NonSerialized]
	public static string LOGIC_SER_SPLIT = "#";
	[System.NonSerialized]
	public static string META_SER_SPLIT = "|";
	[System.NonSerialized]
	public static string DATA_SER_SPLIT = ",";

	/// <summary>
	/// Plain PlayerPrefs integer key, read and written without EncryptedPlayerPrefs, that records
	/// which storage version the saved data uses. Because it bypasses encryption, InitAll can read
	/// it before it knows which encryption method the rest of the data needs. DeleteAll leaves this
	/// key in place.
	/// </summary>
	[System.NonSerialized]
	public static string PLAYER_PREFS_VERSION_KEY = "PlayerPrefsVersion";

	/// <summary>
	/// Player logic saves first, then the LanraRaGameData singleton serializes. InitAll calls this
	/// after each full Init pass, including once while the old encryption method is still selected
	/// and a migration is pending.
	/// </summary>
	public static void SaveAll()
	{
		PlayerGeneralLogic.Save();
		// This is the same GetInstance object that migration and the V1 and V2 methods read and
		// write.
		LanraRaGameData.GetInstance().Serialize();
	}

	/// <summary>
	/// Only the PlayerPrefs entry under LanraRaGameData.PLAYERPREFS_KEY is removed and the
	/// in-memory instance reset. The version key and any other PlayerPrefs keys survive, and no
	/// module Init is re-run here.
	/// </summary>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteKey(LanraRaGameData.PLAYERPREFS_KEY);
		LanraRaGameData.GetInstance().ResetData();
	}

	/// <summary>
	/// Runs once at startup before modules are used. It selects the current encryption method,
	/// detects first launch and the stored version, inits all modules, loads level design and
	/// saves. It then migrates and stamps the version when needed and finally checks notifications.
	/// Example: stored version 1 with current version 2 switches encryption to method 1, inits and
	/// saves, then migrates from 1. It then writes 2 to the version key, switches to method 2, and
	/// inits and saves again.
	/// </summary>
	public static void InitAll()
	{
		GlobalVars.InitUV();

		LocalizationGeneralLogicData.LoadFromFile();

		// The current method is selected first so the first-launch probe below reads with it. The
		// version checks that follow may swap in an older method.
		EncryptedPlayerPrefs.SetEncryptionMethod(GlobalVars.PLAYER_PREFS_VERSION);

		bool isFirstLaunch = false;

		// A missing EXP_Level entry, probed through the method selected just above, is taken as
		// the sign of a first launch.
		if(EncryptedPlayerPrefs.HasKey ("EXP_Level") == false)
			isFirstLaunch = true;

		// check player prefs version
		bool needsMigration = false;
		// Zero stands for data saved before the version key existed. MigrationPlayerPrefs accepts
		// only 0 and 1 and throws for anything else.
		int oldPlayerPrefsVer = 0;
		// Three outcomes apply. No version key on a device that already has data means version 0.
		// No version key on a first launch means nothing to migrate. A stored key that differs
		// from GlobalVars.PLAYER_PREFS_VERSION means migrating from that stored number. A stored
		// key equal to the current version leaves needsMigration false.
		if(PlayerPrefs.HasKey(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY) == false)
		{
			if(isFirstLaunch == false)
			{
				needsMigration = true;
				oldPlayerPrefsVer = 0;
				// The old method stays selected through CallAllInit, level loading and the first
				// SaveAll below, until the migration block switches back to the current one.
				EncryptedPlayerPrefs.SetEncryptionMethod(oldPlayerPrefsVer);
			}
		}
		else
		{
			// Read with plain PlayerPrefs.GetInt, matching how the key is written in the two
			// stamping blocks below.
			int playerPrefsVersion = PlayerPrefs.GetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY);		
			if(playerPrefsVersion != GlobalVars.PLAYER_PREFS_VERSION)
			{
				needsMigration = true;
				oldPlayerPrefsVer = playerPrefsVersion;
				EncryptedPlayerPrefs.SetEncryptionMethod(oldPlayerPrefsVer);
			}
		}
		
		// During a migrating launch this first pass runs with the old encryption method.
		// CallAllInit then runs a second time after migration, so every module Init must tolerate
		// being called twice in one launch.
		CallAllInit ();

        LevelDesignDataLoader.loadFromFile();

		// The save happens before migration as well, so state from the first Init pass is already
		// written if MigrationPlayerPrefs throws.
		SaveAll ();

		// do the migration
		if(needsMigration)
		{
			// data migration
			GeneralLogicManager.MigrationPlayerPrefs(oldPlayerPrefsVer);
			
			// update version
			needsMigration = false;
			// The version is stamped after migration because MigrationPlayerPrefsFrom1to2 ends
			// with PlayerPrefs.DeleteAll, which also clears this key. If migration throws, this
			// line is never reached, so the next launch takes the migration path again.
			PlayerPrefs.SetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY, GlobalVars.PLAYER_PREFS_VERSION);
			// The current method is restored before the second Init pass and save. From here on,
			// all encrypted reads and writes use it.
			EncryptedPlayerPrefs.SetEncryptionMethod(GlobalVars.PLAYER_PREFS_VERSION);
			
			// rere-init GL
			CallAllInit();
			
			// update data
			SaveAll();
		}
		// A first launch stamps the current version so the next launch finds a matching key and
		// skips migration. The extra SaveAll writes module state again after the stamp and method
		// switch.
		if(isFirstLaunch == true)
		{
			PlayerPrefs.SetInt(GeneralLogicManager.PLAYER_PREFS_VERSION_KEY, GlobalVars.PLAYER_PREFS_VERSION);
			EncryptedPlayerPrefs.SetEncryptionMethod(GlobalVars.PLAYER_PREFS_VERSION);
			SaveAll();
		}
		// Remote notifications are not checked on the BUILD_91 branch. The local check below runs
		// on every branch.
		if(GlobalVars.BUILD_BRANCH != GlobalVars.BUILD_91)
			NotificationGeneralLogic.CheckRemoteNotification();
		
		// The local check runs last, after data has been saved and the stored version settled.
		NotificationGeneralLogic.CheckLocalNotification();
	}
	
	/// <summary>
	/// Inits every static logic module in a fixed order. InitAll calls it once per launch, or twice
	/// when migrating. Each payment module inits only when BUILD_BRANCH equals its constant, so a
	/// branch matching neither constant inits neither.
	/// </summary>
	private static void CallAllInit()
	{
		PossiveGeneralLogic.Init();
		PlayerGeneralLogic.Init();
		PvPGeneralLogic.Init();
		LevelGeneralLogic_V4.Init();
		MapGeneralLogic_V4.Init();
		WeaponGeneralLogic.Init();
		CostumeGeneralLogic.Init();
		AudioGeneralLogic.Init();
		SceneGeneralLogic.Init();
		BankGeneralLogic.Init();
		NotificationGeneralLogic.Init();
		DataCollectManager.Init();
		SPGeneralLogic.Init();
		RoleUVGeneralLogic.Init();
		AchivementGeneralLogic.Init();
		DailyAwardGeneralLogic.Init();
		FriendGeneralLogic.Init();
		
		if(GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91)
			The91IAPGeneralLogic.Init();
		
		if(GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE)
			StoreKitGeneralLogic.Init();
	}
	
	
	/// <summary>
	/// Concatenates five module strings in a fixed order (player, possive, costume, weapon,
	/// friend), appending LOGIC_SER_SPLIT after each. Example: module strings a, b, c, d and e
	/// build a#b#c#d#e#, and the trim below yields a#b#c#d#e. Any reader that splits this string
	/// must expect the fields in this order.
	/// </summary>
	public static string SerializeAll()
	{
		string dataStr = string.Empty;
		dataStr += PlayerGeneralLogic.Serialize() + LOGIC_SER_SPLIT;
		dataStr += PossiveGeneralLogic.Serialize() + LOGIC_SER_SPLIT;
		dataStr += CostumeGeneralLogic.Serialize() + LOGIC_SER_SPLIT;
		dataStr += WeaponGeneralLogic.Serialize() + LOGIC_SER_SPLIT;
		dataStr += FriendGeneralLogic.Serialize() + LOGIC_SER_SPLIT;
		// Cutting exactly one character removes the trailing separator only because
		// LOGIC_SER_SPLIT is one character long. A longer separator would leave part of it at the
		// end.
		return dataStr.Substring(0,dataStr.Length-1);
	}

	/// <summary>
	/// Packs the equipped avatar into a 16-byte record. Bytes 0 to 3 hold the costume entries at
	/// indexes 1 to 4, bytes 4 to 6 the possive ids by equip slot, and 7 to 9 their grades. Bytes
	/// 10 to 12 hold the weapon ids by slot and 13 to 15 their grades. Slots with nothing equipped
	/// stay 0. The byte casts keep only the low 8 bits, so values above 255 wrap.
	/// </summary>
	public static byte[] SerializeAvatar()
	{
		byte[] result  = new byte[16];
		int i;
		
		// Index 0 of the equipped-costume array is skipped, so the array needs at least five
		// entries.
		int[] equipedCostumes = CostumeGeneralLogic.GetCostumeEqupied();
		result[0] = (byte)equipedCostumes[1];
		result[1] = (byte)equipedCostumes[2];
		result[2] = (byte)equipedCostumes[3];
		result[3] = (byte)equipedCostumes[4];
		
		int[] possiveStates = PossiveGeneralLogic.GetPossiveStateList();
		int[] possiveGrades = PossiveGeneralLogic.GetPossiveGradeList();
		// Indexes run from 1 to POSSIVE_NUM inclusive, so both lists need POSSIVE_NUM + 1 entries.
		// A state at or above EQUIPED_AT_1 marks an equipped item, and its offset from
		// EQUIPED_AT_1 picks the slot. Example: possive 5 in state EQUIPED_AT_1 + 1 with grade 2
		// sets byte 5 to 5 and byte 8 to 2.
		for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++) 
		{
			if(possiveStates[i] >= PossiveGeneralLogicData.EQUIPED_AT_1 )
			{
				result[4+possiveStates[i]-PossiveGeneralLogicData.EQUIPED_AT_1] = (byte)i;
				result[7+possiveStates[i]-PossiveGeneralLogicData.EQUIPED_AT_1] = (byte)possiveGrades[i];
			}
		}
		
		int[] weaponStates = WeaponGeneralLogic.GetWeaponStateList();
		int[] weaponGrades = WeaponGeneralLogic.GetWeaponGradeList();		
		// This follows the same slot scheme as the possive loop, shifted to bytes 10 to 15 and
		// running from 1 to WEAPON_NUM. If two weapons share a state, the higher id is written
		// later and wins that slot.
		for (i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++) 
		{
			if(weaponStates[i] >= WeaponGeneralLogicData.EQUIPED_AT_1 )
			{
				result[10+weaponStates[i]-WeaponGeneralLogicData.EQUIPED_AT_1] = (byte)i;
				result[13+weaponStates[i]-WeaponGeneralLogicData.EQUIPED_AT_1] = (byte)weaponGrades[i];
			}
		}
		
		return result;
	}

    /// <summary>
    /// Dispatches by the version InitAll found. Any other number throws
    /// MoleExceptions.INVALID_STATE_EXCEPTION out of InitAll after the first Init pass and save
    /// have already run. In that case the old encryption method stays selected and the version key
    /// is unchanged.
    /// </summary>
    public static void MigrationPlayerPrefs(int oldPlayerPrefsVer)
    {
		int oldVer = oldPlayerPrefsVer;
		
		if(oldVer == 0)
		{
			// Version 0 data is first re-encrypted key by key under method 1. It is then copied
			// into the shared game data. Version 1 only gets the copy.
			MigrationPlayerPrefsFrom0to1();
			MigrationPlayerPrefsFrom1to2();
		}
		else if(oldVer == 1)
		{
			MigrationPlayerPrefsFrom1to2();
		}
		else
		{
			// Also reached when the stored number is higher than GlobalVars.PLAYER_PREFS_VERSION.
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}

	/// <summary>
	/// Re-encrypts each listed key in place: the method is switched to 0, the value read, the
	/// method switched to 1, and the value written back under the same key. The switch is repeated
	/// around every value because EncryptedPlayerPrefs holds one global method at a time. On
	/// return, method 1 is still selected.
	/// </summary>
	public static void MigrationPlayerPrefsFrom0to1()
	{
		int oldEncryption = 0;
		int newEncryption = 1;
		int tmpInt = 0;
		string tmpStr = string.Empty;
		float tmpFloat = 0;
		
		// Each key is read and written with the same typed accessor it is stored with: Int for
		// flags and counters, String for lists and times, Float for map positions.
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("IS_MUSIC_MUTE");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("IS_MUSIC_MUTE", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("IS_SOUND_MUTE");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("IS_SOUND_MUTE", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("IS_GFX_LOW");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("IS_GFX_LOW", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("CostumeState");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("CostumeState", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Level_ID");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Level_ID", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Level_Type");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Level_Type", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Is_Level_Completed");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Is_Level_Completed", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpFloat = EncryptedPlayerPrefs.GetInt("Stamina_Cost");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Stamina_Cost", (int)tmpFloat);
				
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("NormalLevelList");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("NormalLevelList", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("ChallengeLevelList");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("ChallengeLevelList", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("InStage");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("InStage", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpFloat = EncryptedPlayerPrefs.GetFloat("Last_Map_X");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetFloat("Last_Map_X", tmpFloat);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpFloat = EncryptedPlayerPrefs.GetFloat("Last_Map_Y");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);		
		EncryptedPlayerPrefs.SetFloat("Last_Map_Y", tmpFloat);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PVPLevelSelect");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PVPLevelSelect", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("UserID");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("UserID", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("EXP_For_Next_Level");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("EXP_For_Next_Level", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("EXP_Level");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("EXP_Level", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Hard_Coin_Num");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Hard_Coin_Num", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Soft_Coin_Num");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Soft_Coin_Num", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Just_Level_Up");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Just_Level_Up", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Map_Moved");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Map_Moved", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("UnLock_Type_ID");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("UnLock_Type_ID", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("UnLock_Object_ID");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("UnLock_Object_ID", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Stamina");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Stamina", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("Last_Stamina_Time");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("Last_Stamina_Time", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassInLevelTutorial");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassInLevelTutorial", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassStoreTutorial");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassStoreTutorial", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassStaminaTutorial");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassStaminaTutorial", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassPossiveTutorial");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassPossiveTutorial", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassToLevelTutorial");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassToLevelTutorial", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassToChallengeTutorial");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassToChallengeTutorial", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassSurvivalTutorial");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassSurvivalTutorial", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassPossiveMark");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassPossiveMark", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PassCostumeMark");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PassCostumeMark", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("StaminaFreeTimeLeft");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("StaminaFreeTimeLeft", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("AmmoLowHintLeft");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("AmmoLowHintLeft", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("PossiveState");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("PossiveState", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("PossiveGrade");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("PossiveGrade", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("ReviveFreeTimeLeft");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("ReviveFreeTimeLeft", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("PossiveIcon");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("PossiveIcon", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		// The PvP_ entries, Win and NextScene are re-encrypted here, but
		// MigrationPlayerPrefsFrom1to2 does not copy them into LanraRaGameData. Its
		// PlayerPrefs.DeleteAll then removes them.
		tmpInt = EncryptedPlayerPrefs.GetInt("PvP_RemotePlayerID");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PvP_RemotePlayerID", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("PvP_RemotePlayerExpLevel");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("PvP_RemotePlayerExpLevel", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("PvP_ClothEquiped");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("PvP_ClothEquiped", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("PvP_WeaponEquiped");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("PvP_WeaponEquiped", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("PvP_PossiveState");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("PvP_PossiveState", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpInt = EncryptedPlayerPrefs.GetInt("Win");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetInt("Win", tmpInt);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("NextScene");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("NextScene", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("cooOrderSerialList");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("cooOrderSerialList", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("WeaponState");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("WeaponState", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("WeaponGrade");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("WeaponGrade", tmpStr);
		
		EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);
		tmpStr = EncryptedPlayerPrefs.GetString("DailyBonusStartTime");
		EncryptedPlayerPrefs.SetEncryptionMethod(newEncryption);
		EncryptedPlayerPrefs.SetString("DailyBonusStartTime", tmpStr);
	}
	
	/// <summary>
	/// Copies each method-1 key into the LanraRaGameData singleton under the same name and with the
	/// same typed accessor. It then clears all PlayerPrefs and re-inits player logic from the
	/// copied data. FreeHardCoinNum, RestrictContent and FreeCoinToken are copied here although the
	/// version-0 step does not re-encrypt them.
	/// </summary>
	public static void MigrationPlayerPrefsFrom1to2()
    {
        int oldEncryption = 1;

        // Selecting method 1 here lets this step run on its own for version-1 data, not only after
        // the version-0 step.
        EncryptedPlayerPrefs.SetEncryptionMethod(oldEncryption);

        // IS_MUSIC_MUTE
        // IS_SOUND_MUTE
        LanraRaGameData gameData = LanraRaGameData.GetInstance();
        // Only the two sound flags and FreeHardCoinNum pass an explicit default of 0. The other
        // reads use the overload without a default.
        int intVal = EncryptedPlayerPrefs.GetInt("IS_MUSIC_MUTE", 0);
        gameData.SetInt("IS_MUSIC_MUTE", intVal);
        intVal = EncryptedPlayerPrefs.GetInt("IS_SOUND_MUTE", 0);
        gameData.SetInt("IS_SOUND_MUTE", intVal);

        // FreeHardCoinNum
        intVal = EncryptedPlayerPrefs.GetInt("FreeHardCoinNum", 0);
        gameData.SetInt("FreeHardCoinNum", intVal);

        // CostumeState
        string strVal = EncryptedPlayerPrefs.GetString("CostumeState");
        gameData.SetString("CostumeState", strVal);

        // Level_ID
        intVal = EncryptedPlayerPrefs.GetInt("Level_ID");
        gameData.SetInt("Level_ID", intVal);

        // Level_Type
        intVal = EncryptedPlayerPrefs.GetInt("Level_Type");
        gameData.SetInt("Level_Type", intVal);

        // Is_Level_Completed
        intVal = EncryptedPlayerPrefs.GetInt("Is_Level_Completed");
        gameData.SetInt("Is_Level_Completed", intVal);

        // Stamina_Cost
        intVal = EncryptedPlayerPrefs.GetInt("Stamina_Cost");
        gameData.SetInt("Stamina_Cost", intVal);

        // NormalLevelList
        strVal = EncryptedPlayerPrefs.GetString("NormalLevelList");
        gameData.SetString("NormalLevelList", strVal);

        // ChallengeLevelList
        strVal = EncryptedPlayerPrefs.GetString("ChallengeLevelList");
        gameData.SetString("ChallengeLevelList", strVal);

        // InStage
        strVal = EncryptedPlayerPrefs.GetString("InStage");
        gameData.SetString("InStage", strVal);

        // Last_Map_X
        float floatVal = EncryptedPlayerPrefs.GetFloat("Last_Map_X");
        gameData.SetFloat("Last_Map_X", floatVal);

        // Last_Map_Y
        floatVal = EncryptedPlayerPrefs.GetFloat("Last_Map_Y");
        gameData.SetFloat("Last_Map_Y", floatVal);

        // PVPLevelSelect
        intVal = EncryptedPlayerPrefs.GetInt("PVPLevelSelect");
        gameData.SetInt("PVPLevelSelect", intVal);

        // UserID
        intVal = EncryptedPlayerPrefs.GetInt("UserID");
        gameData.SetInt("UserID", intVal);

        // EXP_For_Next_Level
        intVal = EncryptedPlayerPrefs.GetInt("EXP_For_Next_Level");
        gameData.SetInt("EXP_For_Next_Level", intVal);

        // EXP_Level
        intVal = EncryptedPlayerPrefs.GetInt("EXP_Level");
        gameData.SetInt("EXP_Level", intVal);

        // Hard_Coin_Num
        intVal = EncryptedPlayerPrefs.GetInt("Hard_Coin_Num");
        gameData.SetInt("Hard_Coin_Num", intVal);

        // Soft_Coin_Num
        intVal = EncryptedPlayerPrefs.GetInt("Soft_Coin_Num");
        gameData.SetInt("Soft_Coin_Num", intVal);

        // Just_Level_Up
        intVal = EncryptedPlayerPrefs.GetInt("Just_Level_Up");
        gameData.SetInt("Just_Level_Up", intVal);

        // Map_Moved
        intVal = EncryptedPlayerPrefs.GetInt("Map_Moved");
        gameData.SetInt("Map_Moved", intVal);

        // UnLock_Type_ID
        intVal = EncryptedPlayerPrefs.GetInt("UnLock_Type_ID");
        gameData.SetInt("UnLock_Type_ID", intVal);

        // UnLock_Object_ID
        intVal = EncryptedPlayerPrefs.GetInt("UnLock_Object_ID");
        gameData.SetInt("UnLock_Object_ID", intVal);

        // Stamina
        intVal = EncryptedPlayerPrefs.GetInt("Stamina");
        gameData.SetInt("Stamina", intVal);

        // Last_Stamina_Time
        strVal = EncryptedPlayerPrefs.GetString("Last_Stamina_Time");
        gameData.SetString("Last_Stamina_Time", strVal);

        // PassInLevelTutorial
        intVal = EncryptedPlayerPrefs.GetInt("PassInLevelTutorial");
        gameData.SetInt("PassInLevelTutorial", intVal);

        // PassStoreTutorial
        intVal = EncryptedPlayerPrefs.GetInt("PassStoreTutorial");
        gameData.SetInt("PassStoreTutorial", intVal);

        // PassStaminaTutorial
        intVal = EncryptedPlayerPrefs.GetInt("PassStaminaTutorial");
        gameData.SetInt("PassStaminaTutorial", intVal);

        // PassPossiveTutorial
        intVal = EncryptedPlayerPrefs.GetInt("PassPossiveTutorial");
        gameData.SetInt("PassPossiveTutorial", intVal);

        // PassToLevelTutorial
        intVal = EncryptedPlayerPrefs.GetInt("PassToLevelTutorial");
        gameData.SetInt("PassToLevelTutorial", intVal);

        // PassToChallengeTutorial
        intVal = EncryptedPlayerPrefs.GetInt("PassToChallengeTutorial");
        gameData.SetInt("PassToChallengeTutorial", intVal);

        // PassSurvivalTutorial
        intVal = EncryptedPlayerPrefs.GetInt("PassSurvivalTutorial");
        gameData.SetInt("PassSurvivalTutorial", intVal);

        // PassPossiveMark
        intVal = EncryptedPlayerPrefs.GetInt("PassPossiveMark");
        gameData.SetInt("PassPossiveMark", intVal);

        // PassCostumeMark
        intVal = EncryptedPlayerPrefs.GetInt("PassCostumeMark");
        gameData.SetInt("PassCostumeMark", intVal);

        // StaminaFreeTimeLeft
        intVal = EncryptedPlayerPrefs.GetInt("StaminaFreeTimeLeft");
        gameData.SetInt("StaminaFreeTimeLeft", intVal);

        // AmmoLowHintLeft
        intVal = EncryptedPlayerPrefs.GetInt("AmmoLowHintLeft");
        gameData.SetInt("AmmoLowHintLeft", intVal);

        // PossiveState
        strVal = EncryptedPlayerPrefs.GetString("PossiveState");
        gameData.SetString("PossiveState", strVal);
        
        // PossiveGrade
        strVal = EncryptedPlayerPrefs.GetString("PossiveGrade");
        gameData.SetString("PossiveGrade", strVal);

        // ReviveFreeTimeLeft
        intVal = EncryptedPlayerPrefs.GetInt("ReviveFreeTimeLeft");
        gameData.SetInt("ReviveFreeTimeLeft", intVal);

        // PossiveIcon
        strVal = EncryptedPlayerPrefs.GetString("PossiveIcon");
        gameData.SetString("PossiveIcon", strVal);

        // RestrictContent
        intVal = EncryptedPlayerPrefs.GetInt("RestrictContent");
        gameData.SetInt("RestrictContent", intVal);

        // FreeCoinToken
        intVal = EncryptedPlayerPrefs.GetInt("FreeCoinToken");
        gameData.SetInt("FreeCoinToken", intVal);
       
        // cooOrderSerialList
        strVal = EncryptedPlayerPrefs.GetString("cooOrderSerialList");
        gameData.SetString("cooOrderSerialList", strVal);

        // WeaponState
        strVal = EncryptedPlayerPrefs.GetString("WeaponState");
        gameData.SetString("WeaponState", strVal);

        // WeaponGrade
        strVal = EncryptedPlayerPrefs.GetString("WeaponGrade");
        gameData.SetString("WeaponGrade", strVal);

        // DailyBonusStartTime
        strVal = EncryptedPlayerPrefs.GetString("DailyBonusStartTime");
        gameData.SetString("DailyBonusStartTime", strVal);

        // This runs only after every read above, because it clears all PlayerPrefs keys: the
        // encrypted entries, the version key, and the stored game data under
        // LanraRaGameData.PLAYERPREFS_KEY. The migrated values then exist only in the in-memory
        // singleton until InitAll's next SaveAll serializes it.
        PlayerPrefs.DeleteAll();

        // reinit
        PlayerGeneralLogic.Init();
	}

    /// <summary>
    /// Builds a SerializableMap from a fixed list of LanraRaGameData keys, stamped with the current
    /// version, and returns its serialized string. The sound flags, FreeHardCoinNum,
    /// RestrictContent, FreeCoinToken and cooOrderSerialList are not in the list. CostumeDefault
    /// and PassPvPTutorial are included, though migration never writes those two.
    /// </summary>
    public static string SerializationToData_V1()
    {
        SerializableMap dataSer = new SerializableMap();

        // The literal key name spells the same string as PLAYER_PREFS_VERSION_KEY.
        dataSer.Add("PlayerPrefsVersion", GlobalVars.PLAYER_PREFS_VERSION);

        dataSer.Add("CostumeState", LanraRaGameData.GetInstance().GetString("CostumeState"));
        dataSer.Add("CostumeDefault", LanraRaGameData.GetInstance().GetInt("CostumeDefault"));

        dataSer.Add("NormalLevelList", LanraRaGameData.GetInstance().GetString("NormalLevelList"));
        dataSer.Add("ChallengeLevelList", LanraRaGameData.GetInstance().GetString("ChallengeLevelList"));
        dataSer.Add("InStage", LanraRaGameData.GetInstance().GetInt("InStage"));

        dataSer.Add("Last_Map_X", LanraRaGameData.GetInstance().GetFloat("Last_Map_X"));
        dataSer.Add("Last_Map_Y", LanraRaGameData.GetInstance().GetFloat("Last_Map_Y"));

        dataSer.Add("PVPLevelSelect", LanraRaGameData.GetInstance().GetInt("PVPLevelSelect"));

        dataSer.Add("UserID", LanraRaGameData.GetInstance().GetInt("UserID"));
        dataSer.Add("EXP_For_Next_Level", LanraRaGameData.GetInstance().GetInt("EXP_For_Next_Level"));
        dataSer.Add("EXP_Level", LanraRaGameData.GetInstance().GetInt("EXP_Level"));

        dataSer.Add("Hard_Coin_Num", LanraRaGameData.GetInstance().GetInt("Hard_Coin_Num"));
        dataSer.Add("Soft_Coin_Num", LanraRaGameData.GetInstance().GetInt("Soft_Coin_Num"));
        dataSer.Add("Just_Level_Up", LanraRaGameData.GetInstance().GetInt("Just_Level_Up"));

        dataSer.Add("Map_Moved", LanraRaGameData.GetInstance().GetInt("Map_Moved"));
        dataSer.Add("UnLock_Type_ID", LanraRaGameData.GetInstance().GetInt("UnLock_Type_ID"));
        dataSer.Add("UnLock_Object_ID", LanraRaGameData.GetInstance().GetInt("UnLock_Object_ID"));

        dataSer.Add("Stamina", LanraRaGameData.GetInstance().GetInt("Stamina"));
        dataSer.Add("Last_Stamina_Time", LanraRaGameData.GetInstance().GetString("Last_Stamina_Time"));

        dataSer.Add("PassInLevelTutorial", LanraRaGameData.GetInstance().GetInt("PassInLevelTutorial"));
        dataSer.Add("PassStoreTutorial", LanraRaGameData.GetInstance().GetInt("PassStoreTutorial"));
        dataSer.Add("PassStaminaTutorial", LanraRaGameData.GetInstance().GetInt("PassStaminaTutorial"));
        dataSer.Add("PassPossiveTutorial", LanraRaGameData.GetInstance().GetInt("PassPossiveTutorial"));
        dataSer.Add("PassToLevelTutorial", LanraRaGameData.GetInstance().GetInt("PassToLevelTutorial"));
        dataSer.Add("PassToChallengeTutorial", LanraRaGameData.GetInstance().GetInt("PassToChallengeTutorial"));
        dataSer.Add("PassSurvivalTutorial", LanraRaGameData.GetInstance().GetInt("PassSurvivalTutorial"));

        dataSer.Add("PassPossiveMark", LanraRaGameData.GetInstance().GetInt("PassPossiveMark"));
        dataSer.Add("PassCostumeMark", LanraRaGameData.GetInstance().GetInt("PassCostumeMark"));

        dataSer.Add("StaminaFreeTimeLeft", LanraRaGameData.GetInstance().GetInt("StaminaFreeTimeLeft"));
        dataSer.Add("AmmoLowHintLeft", LanraRaGameData.GetInstance().GetInt("AmmoLowHintLeft"));
		//PvP tutorial
        dataSer.Add("PassPvPTutorial", LanraRaGameData.GetInstance().GetInt("PassPvPTutorial"));
        
        dataSer.Add("PossiveState", LanraRaGameData.GetInstance().GetString("PossiveState"));
        dataSer.Add("PossiveGrade", LanraRaGameData.GetInstance().GetString("PossiveGrade"));
        dataSer.Add("ReviveFreeTimeLeft", LanraRaGameData.GetInstance().GetInt("ReviveFreeTimeLeft"));
        dataSer.Add("PossiveIcon", LanraRaGameData.GetInstance().GetString("PossiveIcon"));

        dataSer.Add("WeaponState", LanraRaGameData.GetInstance().GetString("WeaponState"));
        dataSer.Add("WeaponGrade", LanraRaGameData.GetInstance().GetString("WeaponGrade"));
        dataSer.Add("DailyBonusStartTime", LanraRaGameData.GetInstance().GetString("DailyBonusStartTime"));

        return dataSer.Serialize();
    }

    /// <summary>
    /// Parses a V1 string and writes each listed key back into the singleton, overwriting current
    /// values. Keys outside the list keep whatever they held. The list mirrors
    /// SerializationToData_V1, so a key added to one must be added to the other to survive a round
    /// trip.
    /// </summary>
    public static void DeserializationFromData_V1(string data)
    {
        // The whole payload is parsed up front, and every setter below reads from this map.
        SerializableMap dataSer = SerializableMap.FromString(data);

        int playerPrefsVersion = dataSer.GetInt("PlayerPrefsVersion");

        LanraRaGameData.GetInstance().SetString("CostumeState", dataSer.GetString("CostumeState"));
        LanraRaGameData.GetInstance().SetInt("CostumeDefault", dataSer.GetInt("CostumeDefault"));

        LanraRaGameData.GetInstance().SetString("NormalLevelList", dataSer.GetString("NormalLevelList"));
        LanraRaGameData.GetInstance().SetString("ChallengeLevelList", dataSer.GetString("ChallengeLevelList"));
        LanraRaGameData.GetInstance().SetInt("InStage", dataSer.GetInt("InStage"));

        LanraRaGameData.GetInstance().SetFloat("Last_Map_X", dataSer.GetFloat("Last_Map_X"));
        LanraRaGameData.GetInstance().SetFloat("Last_Map_Y", dataSer.GetFloat("Last_Map_Y"));

        LanraRaGameData.GetInstance().SetInt("PVPLevelSelect", dataSer.GetInt("PVPLevelSelect"));

        LanraRaGameData.GetInstance().SetInt("UserID", dataSer.GetInt("UserID"));
        LanraRaGameData.GetInstance().SetInt("EXP_For_Next_Level", dataSer.GetInt("EXP_For_Next_Level"));
        LanraRaGameData.GetInstance().SetInt("EXP_Level", dataSer.GetInt("EXP_Level"));

        LanraRaGameData.GetInstance().SetInt("Hard_Coin_Num", dataSer.GetInt("Hard_Coin_Num"));
        LanraRaGameData.GetInstance().SetInt("Soft_Coin_Num", dataSer.GetInt("Soft_Coin_Num"));
        LanraRaGameData.GetInstance().SetInt("Just_Level_Up", dataSer.GetInt("Just_Level_Up"));

        LanraRaGameData.GetInstance().SetInt("Map_Moved", dataSer.GetInt("Map_Moved"));
        LanraRaGameData.GetInstance().SetInt("UnLock_Type_ID", dataSer.GetInt("UnLock_Type_ID"));
        LanraRaGameData.GetInstance().SetInt("UnLock_Object_ID", dataSer.GetInt("UnLock_Object_ID"));

        LanraRaGameData.GetInstance().SetInt("Stamina", dataSer.GetInt("Stamina"));
        LanraRaGameData.GetInstance().SetString("Last_Stamina_Time", dataSer.GetString("Last_Stamina_Time"));

        LanraRaGameData.GetInstance().SetInt("PassInLevelTutorial", dataSer.GetInt("PassInLevelTutorial"));
        LanraRaGameData.GetInstance().SetInt("PassStoreTutorial", dataSer.GetInt("PassStoreTutorial"));
        LanraRaGameData.GetInstance().SetInt("PassStaminaTutorial", dataSer.GetInt("PassStaminaTutorial"));
        LanraRaGameData.GetInstance().SetInt("PassPossiveTutorial", dataSer.GetInt("PassPossiveTutorial"));
        LanraRaGameData.GetInstance().SetInt("PassToLevelTutorial", dataSer.GetInt("PassToLevelTutorial"));
        LanraRaGameData.GetInstance().SetInt("PassToChallengeTutorial", dataSer.GetInt("PassToChallengeTutorial"));
        LanraRaGameData.GetInstance().SetInt("PassSurvivalTutorial", dataSer.GetInt("PassSurvivalTutorial"));

        LanraRaGameData.GetInstance().SetInt("PassPossiveMark", dataSer.GetInt("PassPossiveMark"));
        LanraRaGameData.GetInstance().SetInt("PassCostumeMark", dataSer.GetInt("PassCostumeMark"));

        LanraRaGameData.GetInstance().SetInt("StaminaFreeTimeLeft", dataSer.GetInt("StaminaFreeTimeLeft"));
        LanraRaGameData.GetInstance().SetInt("AmmoLowHintLeft", dataSer.GetInt("AmmoLowHintLeft"));
        //PvP tutorial
        LanraRaGameData.GetInstance().SetInt("PassPvPTutorial", dataSer.GetInt("PassPvPTutorial"));

        LanraRaGameData.GetInstance().SetString("PossiveState", dataSer.GetString("PossiveState"));
        LanraRaGameData.GetInstance().SetString("PossiveGrade", dataSer.GetString("PossiveGrade"));
        LanraRaGameData.GetInstance().SetInt("ReviveFreeTimeLeft", dataSer.GetInt("ReviveFreeTimeLeft"));
        LanraRaGameData.GetInstance().SetString("PossiveIcon", dataSer.GetString("PossiveIcon"));

        LanraRaGameData.GetInstance().SetString("WeaponState", dataSer.GetString("WeaponState"));
        LanraRaGameData.GetInstance().SetString("WeaponGrade", dataSer.GetString("WeaponGrade"));
        LanraRaGameData.GetInstance().SetString("DailyBonusStartTime", dataSer.GetString("DailyBonusStartTime"));
    }


    /// <summary>
    /// Unlike V1, the payload is whatever LanraRaGameData writes for itself rather than a
    /// hand-picked key list, so keys added to the game data need no change here.
    /// </summary>
    public static string SerializationToData_V2()
    {
        return LanraRaGameData.GetInstance().SerializeToString();
    }

    public static void DeserializationFromData_V2(string data)
    {
        // Loads the string into the shared singleton that every module reads. No module Init is
        // re-run here.
        LanraRaGameData.GetInstance().DeserializeFromString(data);
    }

    public static int GetPlayerExpLevelFromData(string data)
    {
        // The string is parsed into the object from CreateIndepedentOne rather than the
        // GetInstance singleton, and only EXP_Level is read from it.
        LanraRaGameData gameData = LanraRaGameData.CreateIndepedentOne();
        gameData.DeserializeFromString(data);
        return gameData.GetInt("EXP_Level");
    }

    //计算potion中硬币数
	public static int EvaluateTotalHardCoinValue() {
		// Sums the hard-coin valuations reported by the weapon, possive and costume modules, then
		// adds the player's current hard-coin balance. Example: weapons 120, possives 80, costumes
		// 50 and a balance of 30 give 280.
		int total = 0;
		//武器
		total += WeaponGeneralLogic.EvaluateTotalHardCoinValue();
		//能力
		total += PossiveGeneralLogic.EvaluateTotalHardCoinValue();
		//皮肤
		total += CostumeGeneralLogic.EvaluateTotalHardCoinValue();
		//现金
		total += PlayerGeneralLogic.GetHardCoinNum();
		
		return total;
	}
}
