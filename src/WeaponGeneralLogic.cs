/*
 * Keeps the player's weapon inventory as two stored int arrays under "WeaponState" and
 * "WeaponGrade". Both are indexed by weapon ID from 1 to WEAPON_NUM, with slot 0 unused, and sit
 * alongside static price, unlock-level and display tables. Init must run first: LoadFromFile
 * parses the weapon CSV resource into the per-weapon data classes, InitData copies those classes
 * into the static tables, and the stored arrays are then created or padded to the current weapon
 * count. Buying, upgrading and equipping read a stored array, check the state and the coin
 * balance, charge through PlayerGeneralLogic, record a consume event, write the array back and
 * save. Refresh moves weapons between locked and buyable states as the player level changes, and
 * the daily bonus offers one unowned weapon per time interval counted from a stored start time.
 * The remaining methods encode the arrays as strings or bytes, remap the player mesh's weapon UVs
 * and feed the equipped weapons' power into achievements.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityScript.Lang;

/// <summary>
/// All members are static, so one shared copy of the tables serves the whole game; the table arrays
/// below are null until InitData runs and are indexed by weapon ID, leaving index 0 unused.
/// </summary>
[Serializable]
public class WeaponGeneralLogic{
	
	//equal to UInt16.MaxValue
	[NonSerialized]
	private static int ZERO_GRADE = 65535;
	
	//all price list
	[NonSerialized]
	public static int[] PRICE_SOFT;
	/// <summary>
	/// Purchase prices in hard coins by weapon ID; TryToBuyWeapon charges these and
	/// EvaluateTotalHardCoinValue adds them up for owned weapons.
	/// </summary>
	[NonSerialized]
	public static int[] PRICE_HARD;
	/// <summary>
	/// Player level at which Refresh moves a weapon from LOCKED to JUST_UNLOCKED, and below which a
	/// NOTBUY weapon drops back to LOCKED.
	/// </summary>
	[NonSerialized]
	public static int[] UNLOCK_LEVEL;
	
	//display attribution list
	[NonSerialized]
	public static string[] DISPLAY_TITLE;
	/// <summary>
	/// Copied from each weapon's data class in InitData; no logic in this class reads it.
	/// </summary>
	[NonSerialized]
	public static string[] DISPLAY_DESCRIPTION;
	/// <summary>
	/// One list per weapon ID with an entry for every grade from 0 to TOTAL_GRADE_NUM, so the value
	/// for a weapon's current grade is DISPLAY_DAMAGE[id][grade].
	/// </summary>
	[NonSerialized]
	public static List<int>[] DISPLAY_DAMAGE;
	/// <summary>
	/// Same weapon-then-grade indexing as DISPLAY_DAMAGE, holding floats.
	/// </summary>
	[NonSerialized]
	public static List<float>[] DISPLAY_FIRE_RATE;
	/// <summary>
	/// Same indexing; filled only from the data classes, since LoadFromFile writes MAX_AMMO there
	/// but not DISPLAY_AMMO.
	/// </summary>
	[NonSerialized]
	public static List<int>[] DISPLAY_AMMO;
	/// <summary>
	/// Power per weapon and grade; CheckWeaponAchievements sums this for the equipped weapons and
	/// counts -1 as 0.
	/// </summary>
	[NonSerialized]
	public static List<int>[] DISPLAY_POWER;
	
	//key list
	[NonSerialized]
	private static int _keyNum = 5;
	/// <summary>
	/// Every key this class writes to LanraRaGameData. DeleteAll walks the first _keyNum entries,
	/// so _keyNum has to be raised along with this list when a key is added.
	/// </summary>
	[NonSerialized]
	private static string[] _keyList = new string[]{
		"WeaponState", "WeaponGrade", "DailyBonusStartTime", "LastStoreWeaponWindow", "Unlock3rdSlot"
	};
	
	//resources path
	[NonSerialized]
	public static string DATA_FILE_RESOURCES_PATH = "Data/WeaponData";
	
	/// <summary>
	/// Highest grade per weapon ID. TryToUpgradeWeapon refuses to go past it, and InitData bounds
	/// each grade list by it, so the lists hold TOTAL_GRADE_NUM + 1 entries.
	/// </summary>
	[NonSerialized]
	public static int[] TOTAL_GRADE_NUM;
	//0 stand for not exist grade, == total num, res lvl == total grade number -1
	[NonSerialized]
	public static List<int>[] UPGRADE_PRICE_SOFT; 
	//1 stand no need to pay, grade wll == 1, res level = 0, player own two gun pistol c
	[NonSerialized]
	public static List<int>[] UPGRADE_PRICE_HARD;
	
	//init
	public static void Init(){
		// LoadFromFile has to run before InitData, because InitData copies prices, unlock levels
		// and display values out of the per-weapon data classes that LoadFromFile has just filled
		// from the CSV. Calling Init again rebuilds the tables from scratch.
		LoadFromFile();
		InitData();
		
		int i = 0;
		
		//condition state, equip or not
		if(!LanraRaGameData.GetInstance().HasKey("WeaponState")){
			// First run: every weapon starts LOCKED, and index 0 is left at 0 because weapon IDs
			// start at 1.
			int[] temp = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
			for(i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
				temp[i] = WeaponGeneralLogicData.LOCKED;
			// The two starting weapons are written straight into slots 1 and 2, overriding LOCKED,
			// so both slots are filled from the start.
			temp[WeaponGeneralLogicData.WEAPON_ID_EQUIP_AT_1] = WeaponGeneralLogicData.EQUIPED_AT_1;
			temp[WeaponGeneralLogicData.WEAPON_ID_EQUIP_AT_2] = WeaponGeneralLogicData.EQUIPED_AT_2;
			PlayerPrefsX.SetIntArray("WeaponState", temp);
		}
		else{
			// An existing array shorter than WEAPON_NUM + 1 is grown, keeping the stored states
			// and setting the new IDs to LOCKED. For example, a stored length of 20 with
			// WEAPON_NUM 23 copies IDs 1 to 19 and locks IDs 20 to 23. A longer array is left as
			// it is.
			int[] temp = GetWeaponStateList();
			if(temp.Length < WeaponGeneralLogicData.WEAPON_NUM + 1){
				int[] newContent = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
				for(i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
					if(i < temp.Length)
						newContent[i] = temp[i];
					else
						newContent[i] = WeaponGeneralLogicData.LOCKED;
				PlayerPrefsX.SetIntArray("WeaponState", newContent);
			}
		}
		
		//grade lvl of each weapon
		if(!LanraRaGameData.GetInstance().HasKey("WeaponGrade")){
			// Every weapon starts at grade 0, so its first upgrade in TryToUpgradeWeapon charges
			// the grade 1 price.
			int[] temp = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
			for(i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
				temp[i] = 0;
			PlayerPrefsX.SetIntArray("WeaponGrade", temp);
		}
		else{
			// Same growth rule as the state array, with the added IDs getting grade 0.
			int[] temp = GetWeaponGradeList();
			if(temp.Length < WeaponGeneralLogicData.WEAPON_NUM + 1){
				int[] newContent = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
				for(i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
					if(i < temp.Length)
						newContent[i] = temp[i];
					else
						newContent[i] = 0;
				PlayerPrefsX.SetIntArray("WeaponGrade", newContent);
			}
		}
		
		// The daily bonus cycle is counted from this moment. It is stored with DateTime.ToString
		// and read back by DateTime.Parse in GetDailyBonusDay and GetDailyBonusTimeLeft, and it is
		// set only when missing, so later launches do not restart the cycle.
		if(!LanraRaGameData.GetInstance().HasKey("DailyBonusStartTime"))
			LanraRaGameData.GetInstance().SetString("DailyBonusStartTime", System.DateTime.Now.ToString());
		
		// The remembered store window defaults to 1.
		if(!LanraRaGameData.GetInstance().HasKey("LastStoreWeaponWindow"))
			LanraRaGameData.GetInstance().SetInt("LastStoreWeaponWindow", 1);
		
		// The third slot flag defaults to 0, meaning locked, until SetUnlock3rdSlot writes 1.
		if(!LanraRaGameData.GetInstance().HasKey("Unlock3rdSlot"))
			LanraRaGameData.GetInstance().SetInt("Unlock3rdSlot", 0);
		
		// A single save covers everything Init created or padded above.
		Save();
	}

	//refresh something after player level up or equip something
	public static void Refresh(){
		// Needs Init to have run: the key must exist, and UNLOCK_LEVEL, read below, must already
		// be filled by InitData.
		if(!LanraRaGameData.GetInstance().HasKey("WeaponState")){
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		// Assumes the array holds WEAPON_NUM + 1 entries, which Init guarantees by padding.
		int[] stateList = PlayerPrefsX.GetIntArray("WeaponState");
		//change locked -> just locked query player level
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
			if(stateList[i] == WeaponGeneralLogicData.LOCKED){
				// A LOCKED weapon whose unlock level the player has reached becomes JUST_UNLOCKED,
				// which JustUnlocked reports and CheckNewWeapon later turns into NOTBUY. For
				// example, an unlock level of 5 at player level 5 unlocks it.
				if(PlayerGeneralLogic.GetEXPLevel() >= UNLOCK_LEVEL[i])
					stateList[i] = WeaponGeneralLogicData.JUST_UNLOCKED;
			}
			else if(stateList[i] == WeaponGeneralLogicData.NOTBUY){
				// The reverse step: a NOTBUY weapon goes back to LOCKED if the player level is
				// below its unlock level. Any state other than LOCKED and NOTBUY is left alone.
				if(PlayerGeneralLogic.GetEXPLevel() < UNLOCK_LEVEL[i])
					stateList[i] = WeaponGeneralLogicData.LOCKED;
			}
		PlayerPrefsX.SetIntArray("WeaponState", stateList);
		
		Save();
	}
	
	//save to file
	public static void Save(){
		// Asks LanraRaGameData to serialize its data. The methods below that change weapon data
		// call this, or GeneralLogicManager.SaveAll, after writing; SetLastStoreWeaponWindow and
		// SetUnlock3rdSlot do not save on their own.
		LanraRaGameData.GetInstance().Serialize();
	}
	
	//delete all
	public static void DeleteAll(){
		// Removes all keys listed in _keyList, so the next Init call recreates them with defaults;
		// the static tables are not cleared.
		for(int i = 0; i < _keyNum; ++i){
			LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
		}
		
		Save();
	}
	
	//buy a weapon slot
	public static bool TryToBuyWeaponSlot(int coinType){
		// The slot can be bought only once; a second attempt throws instead of returning false.
		if(Is3rdSlotUnlock())
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		// The price is checked against the hard coin balance and taken from it.
		int weaponSlotPrice = WeaponGeneralLogicData.WEAPON_SLOT_PRICE;
		
		if(PlayerGeneralLogic.GetHardCoinNum() >= weaponSlotPrice){
			PlayerGeneralLogic.DecreaseHardCoinNum(weaponSlotPrice);
			
			// The slot tab object is found by tag in the current scene, so a GameObject tagged
			// WeaponSlotTabs with a MonoWeaponSlotTabs component has to exist when this runs.
			GameObject.FindWithTag("WeaponSlotTabs").GetComponent<MonoWeaponSlotTabs>().UnlockSlot();
			
			// The consume event puts 0 in the soft coin field and the slot price in the hard one,
			// with WEAPON_SLOT in place of a weapon ID.
			DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(
				ConsumeGeneralLogicData.WEAPON_BUY_CONSUME_TYPE, 
				WeaponGeneralLogicData.WEAPON_SLOT, 
				0, 
				weaponSlotPrice
			));
		}
		else
			return false;
		
		// The flag is set only after coins were taken. On a short balance the method has already
		// returned false with nothing changed.
		SetUnlock3rdSlot();
		
		// SaveAll rather than Save, because the coin balance held by PlayerGeneralLogic changed as
		// well.
		GeneralLogicManager.SaveAll();
		
		return true;
	}
	
	//try to buy a weapon, discount -> if is in drop sale and want to buy
	public static bool TryToBuyWeapon(int weaponID, bool discount, int coinType){
		// A discount multiplies the price by DAILY_BONUS_DISCOUNT_RATIO, and the int cast
		// truncates; for example, a price of 99 with a ratio of 0.5 costs 49.
		float ratio = 1.0F;
		if(discount)
			ratio = WeaponGeneralLogicData.DAILY_BONUS_DISCOUNT_RATIO;
		
		int[] stateList = PlayerPrefsX.GetIntArray("WeaponState");
		// Only the NOTBUY and LOCKED states pass this check. JUST_UNLOCKED and every owned or
		// equipped state throw.
		if(stateList[weaponID] != WeaponGeneralLogicData.NOTBUY && stateList[weaponID] != WeaponGeneralLogicData.LOCKED)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		// coinType picks which balance and which price table are used; any value other than
		// SOFT_COIN or HARD_COIN throws after the state check.
		if(coinType == GlobalVars.SOFT_COIN){
			int weaponPrice = (int)((float)PRICE_SOFT[weaponID] * ratio);
			
			if(PlayerGeneralLogic.GetSoftCoinNum() >= weaponPrice){
				PlayerGeneralLogic.DecreaseSoftCoinNum(weaponPrice);
				
				// A bought weapon becomes NOTEQUIP and stays out of the slots until
				// EquipWeaponAtSlot places it.
				stateList[weaponID] = WeaponGeneralLogicData.NOTEQUIP;
								
				//collect data
				DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(
					ConsumeGeneralLogicData.WEAPON_BUY_CONSUME_TYPE, 
					weaponID, 
					weaponPrice, 
					0
				));
			}
			else
				return false;
		}
		else if(coinType == GlobalVars.HARD_COIN){
			// Same flow for hard coins, with the price logged in the fourth argument of the event
			// instead of the third.
			int weaponPrice = (int)((float)PRICE_HARD[weaponID] * ratio);
			
			if(PlayerGeneralLogic.GetHardCoinNum() >= weaponPrice){
				PlayerGeneralLogic.DecreaseHardCoinNum(weaponPrice);

				stateList[weaponID] = WeaponGeneralLogicData.NOTEQUIP;
				
				//data collect
				DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(
					ConsumeGeneralLogicData.WEAPON_BUY_CONSUME_TYPE, 
					weaponID, 
					0, 
					weaponPrice					
				));
			}
			else
				return false;
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		
		// The state array is written back only on success. Every failure path above returned or
		// threw before anything was charged.
		PlayerPrefsX.SetIntArray("WeaponState", stateList);
		
		
		// SaveAll persists the changed coin balance together with the new weapon state.
		GeneralLogicManager.SaveAll();
		
		return true;
	}
	
	//try to upgrade a weapon
	public static bool TryToUpgradeWeapon(int weaponID, int coinType){
		int[] gradeList = PlayerPrefsX.GetIntArray("WeaponGrade");
		// A grade equal to TOTAL_GRADE_NUM is the top and throws. Otherwise the next grade's price
		// sits at index grade + 1: with TOTAL_GRADE_NUM 3, a weapon at grade 1 pays
		// UPGRADE_PRICE_SOFT[id][2] and moves to grade 2.
		if(gradeList[weaponID] == TOTAL_GRADE_NUM[weaponID])
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		if(coinType == GlobalVars.SOFT_COIN){
			// The balance check and the charge use the same entry, grade + 1.
			if(PlayerGeneralLogic.GetSoftCoinNum() >= UPGRADE_PRICE_SOFT[weaponID][gradeList[weaponID] + 1]){
				PlayerGeneralLogic.DecreaseSoftCoinNum(UPGRADE_PRICE_SOFT[weaponID][gradeList[weaponID] + 1]);
				// The grade is incremented before the event is built, so the event reads the price
				// at the new grade index, which is the same amount just charged.
				gradeList[weaponID] ++;
				
				//collect coins
				DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(
					ConsumeGeneralLogicData.WEAPON_UPGRADE_CONSUME_TYPE, 
					weaponID,
					UPGRADE_PRICE_SOFT[weaponID][gradeList[weaponID]],
					0
				));
			}
			else
				return false;
		}
		else if(coinType == GlobalVars.HARD_COIN){
			// The hard coin branch mirrors the soft one, with the price logged in the hard coin
			// field of the event.
			if(PlayerGeneralLogic.GetHardCoinNum() >= UPGRADE_PRICE_HARD[weaponID][gradeList[weaponID] + 1]){
				PlayerGeneralLogic.DecreaseHardCoinNum(UPGRADE_PRICE_HARD[weaponID][gradeList[weaponID] + 1]);
				gradeList[weaponID] ++;
				
				//collect data
				DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(
					ConsumeGeneralLogicData.WEAPON_UPGRADE_CONSUME_TYPE,
					weaponID,
					0,
					UPGRADE_PRICE_HARD[weaponID][gradeList[weaponID]]
				));
			}
			else
				return false;
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		// The grade array is written only on success, then saved with SaveAll because coins
		// changed too.
		PlayerPrefsX.SetIntArray("WeaponGrade", gradeList);
		
		GeneralLogicManager.SaveAll();
		
		// An upgrade can raise the DISPLAY_POWER of an equipped weapon, so the summed power is
		// checked again.
		CheckWeaponAchievements();
		
		return true;
	}
	
	//entirely for test only
	public static void UnSetBuyedWeapon(int weaponID){
		// Puts a weapon back to NOTBUY at grade 0 and adds 2 soft coins. Any slot code the weapon
		// held is overwritten along with its state.
		int[] stateList = PlayerPrefsX.GetIntArray("WeaponState");
		stateList[weaponID] = WeaponGeneralLogicData.NOTBUY;
		PlayerPrefsX.SetIntArray("WeaponState", stateList);
		
		int[] gradeList = GetWeaponGradeList();
		gradeList[weaponID] = 0;
		PlayerPrefsX.SetIntArray("WeaponGrade", gradeList);
		
		PlayerGeneralLogic.IncreaseSoftCoinNum(2);
		
		Save();
	}
	
	//equip a weapon to a slot
	public static void EquipWeaponAtSlot(int weaponID, int slotID){
		// formerState becomes the state code that marks the target slot; slot IDs outside 1 to 3
		// throw before the state array is read.
		int i = 0;
		int formerState;
		switch(slotID){
			case 1:
				formerState = WeaponGeneralLogicData.EQUIPED_AT_1;
				break;
			case 2:
				formerState = WeaponGeneralLogicData.EQUIPED_AT_2;
				break;
			case 3:
				formerState = WeaponGeneralLogicData.EQUIPED_AT_3;
				break;
			default:
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		int[] stateList = PlayerPrefsX.GetIntArray("WeaponState");
		
		// Any state below NOTEQUIP throws, so only states from NOTEQUIP upward can be equipped.
		if(stateList[weaponID] < WeaponGeneralLogicData.NOTEQUIP)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		else{
			// The weapon already sits in some slot. Equipping it to that same slot returns at once
			// without saving or checking achievements; otherwise it swaps places with the target
			// slot's occupant.
			if(stateList[weaponID] == WeaponGeneralLogicData.EQUIPED_AT_1 || stateList[weaponID] == WeaponGeneralLogicData.EQUIPED_AT_2 || stateList[weaponID] == WeaponGeneralLogicData.EQUIPED_AT_3){
				if((stateList[weaponID] == WeaponGeneralLogicData.EQUIPED_AT_1 && slotID == 1) || (stateList[weaponID] == WeaponGeneralLogicData.EQUIPED_AT_2 && slotID == 2) || (stateList[weaponID] == WeaponGeneralLogicData.EQUIPED_AT_3 && slotID == 3))
					return;
				//swap
				for(i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
					if(stateList[i] == formerState){
						// The weapon now in the target slot takes over the moved weapon's old slot
						// code. For example, with A in slot 1 and B in slot 2, equipping A to slot
						// 2 leaves B at EQUIPED_AT_1 and A at EQUIPED_AT_2. If the target slot is
						// empty, nothing matches and the old slot is simply vacated.
						stateList[i] = stateList[weaponID];
						break;
					}
				
				// In both branches the chosen weapon ends up holding the target slot's code.
				stateList[weaponID] = formerState;
			}
			else{
				//unwear a weapon
				for(i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
					if(stateList[i] == formerState){
						// The weapon comes from outside the slots, so the current occupant of the
						// target slot, if any, goes back to NOTEQUIP. Each search stops at its
						// first match, which relies on at most one weapon holding each slot code.
						stateList[i] = WeaponGeneralLogicData.NOTEQUIP;
						break;
					}
				
				stateList[weaponID] = formerState;
			}
		}
		
		PlayerPrefsX.SetIntArray("WeaponState", stateList);
		
		Save();
		
		// Changing the equipped set changes the summed power, so the achievements are checked
		// again.
		CheckWeaponAchievements();
	}
	
	//get date
	public static int[] GetWeaponStateList(){
		// Both getters throw when the key is missing instead of returning an empty array, so they
		// can be used only after Init has created the keys.
		if(!LanraRaGameData.GetInstance().HasKey("WeaponState")){
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return PlayerPrefsX.GetIntArray("WeaponState");
	}
	
	public static int[] GetWeaponGradeList(){
		if(!LanraRaGameData.GetInstance().HasKey("WeaponGrade")){
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return PlayerPrefsX.GetIntArray("WeaponGrade");
	}
	
	public static int GetWeaponEquipAtSlot(int slotID){
		// Returns the lowest weapon ID holding the slot's code, or 0 when the slot is empty. An
		// invalid slotID throws on the first loop pass.
		int[] stateList = PlayerPrefsX.GetIntArray("WeaponState");
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i){
			switch(slotID){
				case 1:
					if(stateList[i] == WeaponGeneralLogicData.EQUIPED_AT_1)
						return i;
					break;
				case 2:
					if(stateList[i] == WeaponGeneralLogicData.EQUIPED_AT_2)
						return i;
					break;
				case 3:
					if(stateList[i] == WeaponGeneralLogicData.EQUIPED_AT_3)
						return i;
					break;
				default:
					throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}
		// 0 is never a weapon ID, so callers such as CheckWeaponAchievements read it as an empty
		// slot.
		return 0;
	}
	
	private static void InitData(){
		// Fresh arrays replace any earlier ones, so a repeated Init does not append duplicate
		// grade entries to old lists.
		PRICE_SOFT = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
		PRICE_HARD = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
		UNLOCK_LEVEL = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
		
		DISPLAY_TITLE = new string[WeaponGeneralLogicData.WEAPON_NUM + 1];
		DISPLAY_DESCRIPTION = new string[WeaponGeneralLogicData.WEAPON_NUM + 1];
		DISPLAY_DAMAGE = new List<int>[WeaponGeneralLogicData.WEAPON_NUM + 1];
		DISPLAY_FIRE_RATE = new List<float>[WeaponGeneralLogicData.WEAPON_NUM + 1];
		DISPLAY_AMMO = new List<int>[WeaponGeneralLogicData.WEAPON_NUM + 1];
		DISPLAY_POWER = new List<int>[WeaponGeneralLogicData.WEAPON_NUM + 1];
		TOTAL_GRADE_NUM = new int[WeaponGeneralLogicData.WEAPON_NUM + 1];
		
		UPGRADE_PRICE_SOFT = new List<int>[WeaponGeneralLogicData.WEAPON_NUM + 1];
		UPGRADE_PRICE_HARD = new List<int>[WeaponGeneralLogicData.WEAPON_NUM + 1];
		
		// Index 0 of each list array stays null, matching the unused weapon ID 0.
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i){
			DISPLAY_DAMAGE[i] = new List<int>();
			DISPLAY_FIRE_RATE[i] = new List<float>();
			DISPLAY_AMMO[i] = new List<int>();
			DISPLAY_POWER[i] = new List<int>();
			
			UPGRADE_PRICE_SOFT[i] = new List<int>();
			UPGRADE_PRICE_HARD[i] = new List<int>();
		}
		
		// Each ID from 1 to WEAPON_NUM must match one of the weapon constants below, or this
		// throws. A new weapon therefore needs a branch here and another in LoadFromFile.
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i){
			
			if(i == WeaponGeneralLogicData.PISTOL_C){
				PRICE_SOFT[i] = Pistol_C_Data.PRICE_SOFT;
				PRICE_HARD[i] = Pistol_C_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Pistol_C_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Pistol_C_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Pistol_C_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Pistol_C_Data.TOTAL_GRADE_NUM;
				// j runs to TOTAL_GRADE_NUM inclusive, so each list holds TOTAL_GRADE_NUM + 1
				// entries and the list index equals the grade. For example, TOTAL_GRADE_NUM 4
				// gives entries for grades 0 to 4, and every array in the data class must be at
				// least that long.
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Pistol_C_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Pistol_C_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Pistol_C_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Pistol_C_Data.DISPLAY_AMMO[j]);
					
					// LoadFromFile writes upgrade prices only for grades above 0, so entry 0 holds
					// whatever value the data class started with.
					UPGRADE_PRICE_SOFT[i].Add(Pistol_C_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Pistol_C_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.PISTOL_B){
				PRICE_SOFT[i] = Pistol_B_Data.PRICE_SOFT;
				PRICE_HARD[i] = Pistol_B_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Pistol_B_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Pistol_B_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Pistol_B_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Pistol_B_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Pistol_B_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Pistol_B_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Pistol_B_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Pistol_B_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Pistol_B_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Pistol_B_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.PISTOL_A){
				PRICE_SOFT[i] = Pistol_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = Pistol_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Pistol_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Pistol_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Pistol_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Pistol_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Pistol_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Pistol_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Pistol_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Pistol_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Pistol_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Pistol_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SHOTGUN_C){
				PRICE_SOFT[i] = Shotgun_C_Data.PRICE_SOFT;
				PRICE_HARD[i] = Shotgun_C_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Shotgun_C_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Shotgun_C_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Shotgun_C_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Shotgun_C_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Shotgun_C_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Shotgun_C_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Shotgun_C_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Shotgun_C_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Shotgun_C_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Shotgun_C_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SHOTGUN_B){
				PRICE_SOFT[i] = Shotgun_B_Data.PRICE_SOFT;
				PRICE_HARD[i] = Shotgun_B_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Shotgun_B_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Shotgun_B_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Shotgun_B_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Shotgun_B_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Shotgun_B_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Shotgun_B_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Shotgun_B_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Shotgun_B_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Shotgun_B_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Shotgun_B_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SHOTGUN_A){
				PRICE_SOFT[i] = Shotgun_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = Shotgun_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Shotgun_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Shotgun_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Shotgun_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Shotgun_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Shotgun_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Shotgun_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Shotgun_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Shotgun_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Shotgun_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Shotgun_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.AUTOGUN_C){
				PRICE_SOFT[i] = Autogun_C_Data.PRICE_SOFT;
				PRICE_HARD[i] = Autogun_C_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Autogun_C_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Autogun_C_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Autogun_C_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Autogun_C_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Autogun_C_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Autogun_C_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Autogun_C_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Autogun_C_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Autogun_C_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Autogun_C_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.AUTOGUN_B){
				PRICE_SOFT[i] = Autogun_B_Data.PRICE_SOFT;
				PRICE_HARD[i] = Autogun_B_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Autogun_B_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Autogun_B_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Autogun_B_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Autogun_B_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Autogun_B_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Autogun_B_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Autogun_B_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Autogun_B_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Autogun_B_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Autogun_B_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.AUTOGUN_A){
				PRICE_SOFT[i] = Autogun_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = Autogun_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Autogun_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Autogun_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Autogun_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Autogun_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Autogun_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Autogun_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Autogun_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Autogun_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Autogun_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Autogun_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SNIPER_C){
				PRICE_SOFT[i] = Sniper_C_Data.PRICE_SOFT;
				PRICE_HARD[i] = Sniper_C_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Sniper_C_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Sniper_C_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Sniper_C_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Sniper_C_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Sniper_C_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Sniper_C_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Sniper_C_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Sniper_C_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Sniper_C_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Sniper_C_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SNIPER_B){
				PRICE_SOFT[i] = Sniper_B_Data.PRICE_SOFT;
				PRICE_HARD[i] = Sniper_B_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Sniper_B_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Sniper_B_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Sniper_B_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Sniper_B_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Sniper_B_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Sniper_B_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Sniper_B_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Sniper_B_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Sniper_B_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Sniper_B_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SNIPER_A){
				PRICE_SOFT[i] = Sniper_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = Sniper_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Sniper_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Sniper_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Sniper_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Sniper_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Sniper_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Sniper_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Sniper_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Sniper_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Sniper_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Sniper_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.PISTOL_D){
				PRICE_SOFT[i] = Pistol_D_Data.PRICE_SOFT;
				PRICE_HARD[i] = Pistol_D_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Pistol_D_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Pistol_D_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Pistol_D_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Pistol_D_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Pistol_D_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Pistol_D_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Pistol_D_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Pistol_D_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Pistol_D_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Pistol_D_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.AUTOGUN_D){
				PRICE_SOFT[i] = Autogun_D_Data.PRICE_SOFT;
				PRICE_HARD[i] = Autogun_D_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Autogun_D_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Autogun_D_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Autogun_D_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Autogun_D_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Autogun_D_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Autogun_D_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Autogun_D_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Autogun_D_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Autogun_D_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Autogun_D_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.RPG_B){
				PRICE_SOFT[i] = RPG_B_Data.PRICE_SOFT;
				PRICE_HARD[i] = RPG_B_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = RPG_B_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = RPG_B_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = RPG_B_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = RPG_B_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(RPG_B_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(RPG_B_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(RPG_B_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(RPG_B_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(RPG_B_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(RPG_B_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.RPG_A){
				PRICE_SOFT[i] = RPG_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = RPG_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = RPG_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = RPG_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = RPG_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = RPG_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(RPG_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(RPG_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(RPG_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(RPG_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(RPG_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(RPG_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.ZIGZAW_A){
				PRICE_SOFT[i] = ZigZaw_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = ZigZaw_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = ZigZaw_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = ZigZaw_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = ZigZaw_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = ZigZaw_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(ZigZaw_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(ZigZaw_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(ZigZaw_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(ZigZaw_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(ZigZaw_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(ZigZaw_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.NEAR_C){
				PRICE_SOFT[i] = Near_C_Data.PRICE_SOFT;
				PRICE_HARD[i] = Near_C_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Near_C_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Near_C_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Near_C_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Near_C_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Near_C_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Near_C_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Near_C_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Near_C_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Near_C_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Near_C_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.NEAR_B){
				PRICE_SOFT[i] = Near_B_Data.PRICE_SOFT;
				PRICE_HARD[i] = Near_B_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Near_B_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Near_B_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Near_B_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Near_B_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Near_B_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Near_B_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Near_B_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Near_B_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Near_B_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Near_B_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.NEAR_A){
				PRICE_SOFT[i] = Near_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = Near_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Near_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Near_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Near_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Near_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Near_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Near_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Near_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Near_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Near_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Near_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SHOTGUN_D){
				PRICE_SOFT[i] = Shotgun_D_Data.PRICE_SOFT;
				PRICE_HARD[i] = Shotgun_D_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Shotgun_D_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Shotgun_D_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Shotgun_D_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Shotgun_D_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Shotgun_D_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Shotgun_D_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Shotgun_D_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Shotgun_D_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Shotgun_D_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Shotgun_D_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SHOTGUN_E){
				PRICE_SOFT[i] = Shotgun_E_Data.PRICE_SOFT;
				PRICE_HARD[i] = Shotgun_E_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Shotgun_E_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Shotgun_E_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Shotgun_E_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Shotgun_E_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Shotgun_E_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Shotgun_E_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Shotgun_E_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Shotgun_E_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Shotgun_E_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Shotgun_E_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.SPRAY_A){
				PRICE_SOFT[i] = Spray_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = Spray_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Spray_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Spray_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Spray_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Spray_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Spray_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Spray_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Spray_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Spray_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Spray_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Spray_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.THROW_A){
				PRICE_SOFT[i] = Throw_A_Data.PRICE_SOFT;
				PRICE_HARD[i] = Throw_A_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Throw_A_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Throw_A_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Throw_A_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Throw_A_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					// LoadFromFile fills DISPLAY_DAMAGE from the CSV attack column only for
					// THROW_A, THROW_B and THROW_D; for every other weapon, this list is copied
					// from the data class as written there.
					DISPLAY_DAMAGE[i].Add(Throw_A_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Throw_A_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Throw_A_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Throw_A_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Throw_A_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Throw_A_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.THROW_B){
				PRICE_SOFT[i] = Throw_B_Data.PRICE_SOFT;
				PRICE_HARD[i] = Throw_B_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Throw_B_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Throw_B_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Throw_B_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Throw_B_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Throw_B_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Throw_B_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Throw_B_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Throw_B_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Throw_B_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Throw_B_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.THROW_C){
				PRICE_SOFT[i] = Throw_C_Data.PRICE_SOFT;
				PRICE_HARD[i] = Throw_C_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Throw_C_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Throw_C_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Throw_C_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Throw_C_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Throw_C_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Throw_C_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Throw_C_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Throw_C_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Throw_C_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Throw_C_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.THROW_D){
				PRICE_SOFT[i] = Throw_D_Data.PRICE_SOFT;
				PRICE_HARD[i] = Throw_D_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Throw_D_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Throw_D_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Throw_D_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Throw_D_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Throw_D_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Throw_D_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Throw_D_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Throw_D_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Throw_D_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Throw_D_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else if(i == WeaponGeneralLogicData.THROW_E){
				PRICE_SOFT[i] = Throw_E_Data.PRICE_SOFT;
				PRICE_HARD[i] = Throw_E_Data.PRICE_HARD;
				UNLOCK_LEVEL[i] = Throw_E_Data.UNLOCK_LEVEL;
				DISPLAY_TITLE[i] = Throw_E_Data.DISPLAY_TITLE;
				DISPLAY_DESCRIPTION[i] = Throw_E_Data.DISPLAY_DESCRIPTION;
				TOTAL_GRADE_NUM[i] = Throw_E_Data.TOTAL_GRADE_NUM;
				for(int j = 0; j <= TOTAL_GRADE_NUM[i]; ++j){
					DISPLAY_DAMAGE[i].Add(Throw_E_Data.DISPLAY_DAMAGE[j]);
					DISPLAY_FIRE_RATE[i].Add(Throw_E_Data.DISPLAY_FIRE_RATE[j]);
					DISPLAY_POWER[i].Add(Throw_E_Data.DISPLAY_POWER[j]);
					DISPLAY_AMMO[i].Add(Throw_E_Data.DISPLAY_AMMO[j]);
					
					UPGRADE_PRICE_SOFT[i].Add(Throw_E_Data.UPGRADE_PRICE_SOFT[j]);
					UPGRADE_PRICE_HARD[i].Add(Throw_E_Data.UPGRADE_PRICE_HARD[j]);
				}
			}
			else
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			
		}
	}

	//update weapon uv every time, called when updatePlayerView
	public static void UpdateWeaponUV(int weaponID, GameObject playerView, RoleTexture roleTexture){
		// Mesh.uv returns a copy of the array, so these edits take effect only when the array is
		// assigned back at the end. Writing to sharedMesh changes the mesh for every renderer that
		// shares it.
		Vector2[] uvs = ((playerView.transform.Find("Player_Skin")).renderer as SkinnedMeshRenderer).sharedMesh.uv;
		// Each texture region covers 4 consecutive UV entries. The weapon's four source UVs at
		// weaponID * 4 are copied to the mesh region WEAPON_TEXTURE_ID[weaponID] * 4; for example,
		// weaponID 3 with texture ID 5 copies source entries 12 to 15 into mesh entries 20 to 23.
		for(int i = 0; i < 4; ++i)
			uvs[WeaponGeneralLogicData.WEAPON_TEXTURE_ID[weaponID] * 4 + i] = roleTexture.WEAPON_TEXTURE_UV[weaponID * 4 + i];
		//second right hand texture
		if(weaponID == WeaponGeneralLogicData.AUTOGUN_D || weaponID == WeaponGeneralLogicData.ZIGZAW_A){
			// AUTOGUN_D and ZIGZAW_A use the second group of second-hand UVs, entries 4 to 7.
			// Every other weapon writes entries 0 to 3 into the same mesh region, so switching
			// away from those two restores it.
			for(int i = 0; i < 4; ++i)
				uvs[RoleTexture.SECOND_WEAPON_HAND_TEXTURE_ID * 4 + i] = roleTexture.SECOND_WEAPON_HAND_TEXTURE_UV[4 + i];
		}
		else{
			for(int i = 0; i < 4; ++i)
				uvs[RoleTexture.SECOND_WEAPON_HAND_TEXTURE_ID * 4 + i] = roleTexture.SECOND_WEAPON_HAND_TEXTURE_UV[i];
		}
		//for rpg attach texture
		if(weaponID == WeaponGeneralLogicData.RPG_B || weaponID == WeaponGeneralLogicData.RPG_A){
			// The two RPG weapons pick their arrow UVs by their offset from RPG_B: RPG_B reads
			// entries 0 to 3, and RPG_A reads the block (RPG_A - RPG_B) * 4 further on. For other
			// weapons this region keeps whatever it held before.
			for(int i = 0; i < 4; ++i)
				uvs[RoleTexture.RPG_ARROW_TEXTURE_ID * 4 + i] = roleTexture.RPG_ARROW_TEXTURE_UV[(weaponID - WeaponGeneralLogicData.RPG_B) * 4 + i];
		}
		((playerView.transform.Find("Player_Skin")).renderer as SkinnedMeshRenderer).sharedMesh.uv = uvs;
	}
		//serialize data
#region Serialize
	//Grade and State
	public static string Serialize(){		
		//state
		string str = string.Empty;
		// The state list comes first and the grade list second, joined by DATA_SER_SPLIT within
		// each list and by META_SER_SPLIT between them. Both getters throw if Init has not run.
		int[] weaponStateList = GetWeaponStateList();
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
			str += weaponStateList[i] + GeneralLogicManager.DATA_SER_SPLIT;
		// Substring drops the trailing data separator before the list separator is appended, so
		// each separator is expected to be one character long. With three weapons in states 2, 0,
		// 5 and grades 1, 0, 0, the result reads 2D0D5M1D0D0, where D and M are the two
		// separators.
		str = str.Substring(0, str.Length - 1) + GeneralLogicManager.META_SER_SPLIT;
		
		//grade
		int[] weaponGradeList = GetWeaponGradeList();
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
			str += weaponGradeList[i] + GeneralLogicManager.DATA_SER_SPLIT;
		str = str.Substring(0, str.Length - 1) + GeneralLogicManager.META_SER_SPLIT;
		
		// Drops the final META_SER_SPLIT so the string ends with the last grade.
		return str.Substring(0, str.Length - 1);
	}
	
	/// <summary>
	/// One byte per weapon, at position i - 1 for ID i. The int state is cast to byte, so only its
	/// low 8 bits survive.
	/// </summary>
	public static byte[] SerializeStateToByteArray(){
		byte[] resultContent = new byte[WeaponGeneralLogicData.WEAPON_NUM];
		int[] weaponStateList = GetWeaponStateList();
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
			resultContent[i - 1] = (byte)weaponStateList[i];
		return resultContent;
	}
	
	public static byte[] SerializeGradeToByteArray(){
		byte[] resultContent = new byte[WeaponGeneralLogicData.WEAPON_NUM];
		int[] weaponGradeList = GetWeaponGradeList();
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i){
			// Grades are cast to byte the same way.
			resultContent[i - 1] = (byte)weaponGradeList[i];
			// Grade 0 is replaced by (byte)ZERO_GRADE. In the default unchecked context this keeps
			// the low 8 bits of 65535 and becomes 255, so no grade byte is left at 0.
			if(resultContent[i - 1] == 0)
				resultContent[i - 1] = (byte)ZERO_GRADE;
		}
		return resultContent;
	}
#endregion
	
	//load from CSV
	public static void LoadFromFile(){
		//line num
		int i = 0;
		
		//json length
		int size = 0;
		
		//weaponID
		List<int> weaponIDList = new List<int>();
		//gradeID
		List<int> weaponGradeList = new List<int>();
		//attack
		List<int> attackList = new List<int>();
		//cd
		List<float> cdList = new List<float>();
		//maxTotalAmmo
		List<int> maxTotalAmmoList = new List<int>();
		//softPrice
		List<int> softPriceList = new List<int>();
		//hardPrice
		List<int> hardPriceList = new List<int>();
		//displayFireRate
		List<float> displayFireRateList = new List<float>();
		//displayPower
		List<int> displayPowerList = new List<int>();
		//unlock level
		List<int> unlockLevelList = new List<int>();
		
		//load file
		TextAsset csvFile = Resources.Load(DATA_FILE_RESOURCES_PATH) as TextAsset;
		
		//split
		string[] sections = csvFile.text.Split(GlobalVars.CSV_LINE_TOKEN[0]);
		// Sections are the CSV lines, and the scan stops at the first empty one. For example, text
		// made of a header line, row1 and row2 followed by a final line break splits into four
		// sections; the scan stops at index 3.
		for(i = 0; i < sections.Length; ++i)
			if(sections[i].Length < 1)
				break;
		// size = i - 1 leaves out the first line, which is treated as a header. In the
		// four-section example, size is 2 and rows 1 and 2 are parsed. If the first section is
		// empty, size is -1 and no rows are read.
		size = i - 1;
		
		//tempstr
		string[] tempStr = null;
		
		// i counts rows after the header, so row i is sections[i + 1].
		for(i = 0; i < size; ++i){
			// Fields are split on CSV_WORD_TAB_TOKEN[0]. Column 0 is not read, and columns 1 to 10
			// feed the ten lists declared above in the order they were declared.
			tempStr = sections[i + 1].Split(GlobalVars.CSV_WORD_TAB_TOKEN[0]);
			// A row with fewer than 11 fields is skipped without error, so none of its values
			// reach the data classes.
			if(tempStr.Length >= 11){
				weaponIDList.Add(UnityBuiltins.parseInt(tempStr[1]));
				weaponGradeList.Add(UnityBuiltins.parseInt(tempStr[2]));
				attackList.Add(UnityBuiltins.parseInt(tempStr[3]));
				cdList.Add(UnityBuiltins.parseFloat(tempStr[4]));
				maxTotalAmmoList.Add(UnityBuiltins.parseInt(tempStr[5]));
				softPriceList.Add(UnityBuiltins.parseInt(tempStr[6]));
				hardPriceList.Add(UnityBuiltins.parseInt(tempStr[7]));
				displayFireRateList.Add(UnityBuiltins.parseFloat(tempStr[8]));
				displayPowerList.Add(UnityBuiltins.parseInt(tempStr[9]));
				unlockLevelList.Add(UnityBuiltins.parseInt(tempStr[10]));
			}
		}
		
		//set variable
		for(i = 0; i < weaponIDList.Count; ++i){
			// Each parsed row writes one weapon's data class at index gradeLvl, so gradeLvl must
			// fall inside that class's arrays. A weapon ID with no branch below throws.
			int weaponID = weaponIDList[i];
			int gradeLvl = weaponGradeList[i];
			//PISTOL_C
			if(weaponID == WeaponGeneralLogicData.PISTOL_C){
				Pistol_C_Data.ATTACK[gradeLvl] = attackList[i];
				Pistol_C_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Pistol_C_Data.CD[gradeLvl] = cdList[i];
				Pistol_C_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Pistol_C_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				// The grade 0 row also carries the purchase prices and the unlock level. Rows for
				// higher grades carry the price of upgrading to that grade instead.
				if(gradeLvl == 0){
					Pistol_C_Data.PRICE_SOFT = softPriceList[i];
					Pistol_C_Data.PRICE_HARD = hardPriceList[i];
					Pistol_C_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Pistol_C_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Pistol_C_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//PISTOL_B
			else if(weaponID == WeaponGeneralLogicData.PISTOL_B){
				Pistol_B_Data.ATTACK[gradeLvl] = attackList[i];
				Pistol_B_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Pistol_B_Data.CD[gradeLvl] = cdList[i];
				Pistol_B_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Pistol_B_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Pistol_B_Data.PRICE_SOFT = softPriceList[i];
					Pistol_B_Data.PRICE_HARD = hardPriceList[i];
					Pistol_B_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Pistol_B_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Pistol_B_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//PISTOL_A
			else if(weaponID == WeaponGeneralLogicData.PISTOL_A){
				Pistol_A_Data.ATTACK[gradeLvl] = attackList[i];
				Pistol_A_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Pistol_A_Data.CD[gradeLvl] = cdList[i];
				Pistol_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Pistol_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Pistol_A_Data.PRICE_SOFT = softPriceList[i];
					Pistol_A_Data.PRICE_HARD = hardPriceList[i];
					Pistol_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Pistol_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Pistol_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SHOTGUN_C
			else if(weaponID == WeaponGeneralLogicData.SHOTGUN_C){
				Shotgun_C_Data.ATTACK[gradeLvl] = attackList[i];
				Shotgun_C_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Shotgun_C_Data.CD[gradeLvl] = cdList[i];
				Shotgun_C_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Shotgun_C_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Shotgun_C_Data.PRICE_SOFT = softPriceList[i];
					Shotgun_C_Data.PRICE_HARD = hardPriceList[i];
					Shotgun_C_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Shotgun_C_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Shotgun_C_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SHOTGUN_B
			else if(weaponID == WeaponGeneralLogicData.SHOTGUN_B){
				Shotgun_B_Data.ATTACK[gradeLvl] = attackList[i];
				Shotgun_B_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Shotgun_B_Data.CD[gradeLvl] = cdList[i];
				Shotgun_B_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Shotgun_B_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Shotgun_B_Data.PRICE_SOFT = softPriceList[i];
					Shotgun_B_Data.PRICE_HARD = hardPriceList[i];
					Shotgun_B_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Shotgun_B_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Shotgun_B_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SHOTGUN_A
			else if(weaponID == WeaponGeneralLogicData.SHOTGUN_A){
				Shotgun_A_Data.ATTACK[gradeLvl] = attackList[i];
				Shotgun_A_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Shotgun_A_Data.CD[gradeLvl] = cdList[i];
				Shotgun_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Shotgun_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Shotgun_A_Data.PRICE_SOFT = softPriceList[i];
					Shotgun_A_Data.PRICE_HARD = hardPriceList[i];
					Shotgun_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Shotgun_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Shotgun_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//AUTOGUN_C
			else if(weaponID == WeaponGeneralLogicData.AUTOGUN_C){
				Autogun_C_Data.ATTACK[gradeLvl] = attackList[i];
				Autogun_C_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Autogun_C_Data.CD[gradeLvl] = cdList[i];
				Autogun_C_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Autogun_C_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Autogun_C_Data.PRICE_SOFT = softPriceList[i];
					Autogun_C_Data.PRICE_HARD = hardPriceList[i];
					Autogun_C_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Autogun_C_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Autogun_C_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//AUTOGUN_B
			else if(weaponID == WeaponGeneralLogicData.AUTOGUN_B){
				Autogun_B_Data.ATTACK[gradeLvl] = attackList[i];
				Autogun_B_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Autogun_B_Data.CD[gradeLvl] = cdList[i];
				Autogun_B_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Autogun_B_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Autogun_B_Data.PRICE_SOFT = softPriceList[i];
					Autogun_B_Data.PRICE_HARD = hardPriceList[i];
					Autogun_B_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Autogun_B_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Autogun_B_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//AUTOGUN_A
			else if(weaponID == WeaponGeneralLogicData.AUTOGUN_A){
				Autogun_A_Data.ATTACK[gradeLvl] = attackList[i];
				Autogun_A_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Autogun_A_Data.CD[gradeLvl] = cdList[i];
				Autogun_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Autogun_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Autogun_A_Data.PRICE_SOFT = softPriceList[i];
					Autogun_A_Data.PRICE_HARD = hardPriceList[i];
					Autogun_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Autogun_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Autogun_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SNIPER_C
			else if(weaponID == WeaponGeneralLogicData.SNIPER_C){
				Sniper_C_Data.ATTACK[gradeLvl] = attackList[i];
				Sniper_C_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Sniper_C_Data.CD[gradeLvl] = cdList[i];
				Sniper_C_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Sniper_C_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Sniper_C_Data.PRICE_SOFT = softPriceList[i];
					Sniper_C_Data.PRICE_HARD = hardPriceList[i];
					Sniper_C_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Sniper_C_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Sniper_C_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SNIPER_B
			else if(weaponID == WeaponGeneralLogicData.SNIPER_B){
				Sniper_B_Data.ATTACK[gradeLvl] = attackList[i];
				Sniper_B_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Sniper_B_Data.CD[gradeLvl] = cdList[i];
				Sniper_B_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Sniper_B_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Sniper_B_Data.PRICE_SOFT = softPriceList[i];
					Sniper_B_Data.PRICE_HARD = hardPriceList[i];
					Sniper_B_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Sniper_B_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Sniper_B_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SNIPER_A
			else if(weaponID == WeaponGeneralLogicData.SNIPER_A){
				Sniper_A_Data.ATTACK[gradeLvl] = attackList[i];
				Sniper_A_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Sniper_A_Data.CD[gradeLvl] = cdList[i];
				Sniper_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Sniper_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Sniper_A_Data.PRICE_SOFT = softPriceList[i];
					Sniper_A_Data.PRICE_HARD = hardPriceList[i];
					Sniper_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Sniper_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Sniper_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//PISTOL_D
			else if(weaponID == WeaponGeneralLogicData.PISTOL_D){
				Pistol_D_Data.ATTACK[gradeLvl] = attackList[i];
				Pistol_D_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Pistol_D_Data.CD[gradeLvl] = cdList[i];
				Pistol_D_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Pistol_D_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Pistol_D_Data.PRICE_SOFT = softPriceList[i];
					Pistol_D_Data.PRICE_HARD = hardPriceList[i];
					Pistol_D_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Pistol_D_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Pistol_D_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//AUTOGUN_D
			else if(weaponID == WeaponGeneralLogicData.AUTOGUN_D){
				Autogun_D_Data.ATTACK[gradeLvl] = attackList[i];
				Autogun_D_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Autogun_D_Data.CD[gradeLvl] = cdList[i];
				Autogun_D_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Autogun_D_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Autogun_D_Data.PRICE_SOFT = softPriceList[i];
					Autogun_D_Data.PRICE_HARD = hardPriceList[i];
					Autogun_D_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Autogun_D_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Autogun_D_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//RPG_B
			else if(weaponID == WeaponGeneralLogicData.RPG_B){
				RPG_B_Data.ATTACK[gradeLvl] = attackList[i];
				// ATTACK_MIN is the attack value times 0.1667, truncated by the int cast; for
				// example, 600 gives 100.
				RPG_B_Data.ATTACK_MIN[gradeLvl] = (int)((float)attackList[i] * 0.1667F);
				RPG_B_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				RPG_B_Data.CD[gradeLvl] = cdList[i];
				RPG_B_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				RPG_B_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					RPG_B_Data.PRICE_SOFT = softPriceList[i];
					RPG_B_Data.PRICE_HARD = hardPriceList[i];
					RPG_B_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					RPG_B_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					RPG_B_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//RPGA
			else if(weaponID == WeaponGeneralLogicData.RPG_A){
				RPG_A_Data.ATTACK[gradeLvl] = attackList[i];
				RPG_A_Data.ATTACK_MIN[gradeLvl] = (int)((float)attackList[i] * 0.1667F);
				RPG_A_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				RPG_A_Data.CD[gradeLvl] = cdList[i];
				RPG_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				RPG_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					RPG_A_Data.PRICE_SOFT = softPriceList[i];
					RPG_A_Data.PRICE_HARD = hardPriceList[i];
					RPG_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					RPG_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					RPG_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//ZIGZAW_A
			else if(weaponID == WeaponGeneralLogicData.ZIGZAW_A){
				// This branch and the three NEAR branches below write no MAX_AMMO, so their ammo
				// column does not reach the data class.
				ZigZaw_A_Data.ATTACK[gradeLvl] = attackList[i];
				ZigZaw_A_Data.CD[gradeLvl] = cdList[i];
				ZigZaw_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				ZigZaw_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					ZigZaw_A_Data.PRICE_SOFT = softPriceList[i];
					ZigZaw_A_Data.PRICE_HARD = hardPriceList[i];
					ZigZaw_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					ZigZaw_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					ZigZaw_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//NEAR_C
			else if(weaponID == WeaponGeneralLogicData.NEAR_C){
				Near_C_Data.ATTACK[gradeLvl] = attackList[i];
				Near_C_Data.CD[gradeLvl] = cdList[i];
				Near_C_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Near_C_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Near_C_Data.PRICE_SOFT = softPriceList[i];
					Near_C_Data.PRICE_HARD = hardPriceList[i];
					Near_C_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Near_C_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Near_C_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//NEAR_B
			else if(weaponID == WeaponGeneralLogicData.NEAR_B){
				Near_B_Data.ATTACK[gradeLvl] = attackList[i];
				Near_B_Data.CD[gradeLvl] = cdList[i];
				Near_B_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Near_B_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Near_B_Data.PRICE_SOFT = softPriceList[i];
					Near_B_Data.PRICE_HARD = hardPriceList[i];
					Near_B_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Near_B_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Near_B_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//NEAR_A
			else if(weaponID == WeaponGeneralLogicData.NEAR_A){
				Near_A_Data.ATTACK[gradeLvl] = attackList[i];
				Near_A_Data.CD[gradeLvl] = cdList[i];
				Near_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Near_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Near_A_Data.PRICE_SOFT = softPriceList[i];
					Near_A_Data.PRICE_HARD = hardPriceList[i];
					Near_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Near_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Near_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SHOTGUN_D
			else if(weaponID == WeaponGeneralLogicData.SHOTGUN_D){
				Shotgun_D_Data.ATTACK[gradeLvl] = attackList[i];
				Shotgun_D_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Shotgun_D_Data.CD[gradeLvl] = cdList[i];
				Shotgun_D_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Shotgun_D_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Shotgun_D_Data.PRICE_SOFT = softPriceList[i];
					Shotgun_D_Data.PRICE_HARD = hardPriceList[i];
					Shotgun_D_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Shotgun_D_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Shotgun_D_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SHOTGUN_E
			else if(weaponID == WeaponGeneralLogicData.SHOTGUN_E){
				Shotgun_E_Data.ATTACK[gradeLvl] = attackList[i];
				Shotgun_E_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Shotgun_E_Data.CD[gradeLvl] = cdList[i];
				Shotgun_E_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Shotgun_E_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Shotgun_E_Data.PRICE_SOFT = softPriceList[i];
					Shotgun_E_Data.PRICE_HARD = hardPriceList[i];
					Shotgun_E_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Shotgun_E_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Shotgun_E_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//SPRAY_A
			else if(weaponID == WeaponGeneralLogicData.SPRAY_A){
				Spray_A_Data.ATTACK[gradeLvl] = attackList[i];
				Spray_A_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Spray_A_Data.CD[gradeLvl] = cdList[i];
				Spray_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Spray_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Spray_A_Data.PRICE_SOFT = softPriceList[i];
					Spray_A_Data.PRICE_HARD = hardPriceList[i];
					Spray_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Spray_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Spray_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//THROW_A
			else if(weaponID == WeaponGeneralLogicData.THROW_A){
				Throw_A_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				// For this weapon, the attack column fills both HP_MAX and DISPLAY_DAMAGE, and the
				// cd column fills COUNT_DOWN_TIME rather than CD.
				Throw_A_Data.HP_MAX[gradeLvl] = attackList[i];
				Throw_A_Data.COUNT_DOWN_TIME[gradeLvl] = cdList[i];
				Throw_A_Data.DISPLAY_DAMAGE[gradeLvl] = attackList[i];
				Throw_A_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Throw_A_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Throw_A_Data.PRICE_SOFT = softPriceList[i];
					Throw_A_Data.PRICE_HARD = hardPriceList[i];
					Throw_A_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Throw_A_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Throw_A_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//THROW_B
			else if(weaponID == WeaponGeneralLogicData.THROW_B){
				// FIRE_ATTACK_VALUE is the attack column times FIRE_ATTACK_CD, while
				// DISPLAY_DAMAGE keeps the raw attack value. For example, attack 20 with
				// FIRE_ATTACK_CD 3 stores 60.
				Throw_B_Data.FIRE_ATTACK_VALUE[gradeLvl] = attackList[i] * Throw_B_Data.FIRE_ATTACK_CD;
				Throw_B_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Throw_B_Data.CD[gradeLvl] = cdList[i];
				Throw_B_Data.DISPLAY_DAMAGE[gradeLvl] = attackList[i];
				Throw_B_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Throw_B_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Throw_B_Data.PRICE_SOFT = softPriceList[i];
					Throw_B_Data.PRICE_HARD = hardPriceList[i];
					Throw_B_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Throw_B_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Throw_B_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//THROW_C
			else if(weaponID == WeaponGeneralLogicData.THROW_C){
				Throw_C_Data.ATTACK[gradeLvl] = attackList[i];
				// ATTACK_MIN is the attack value times 0.2, truncated; for example, 47 gives 9.
				Throw_C_Data.ATTACK_MIN[gradeLvl] = (int)((float)attackList[i] * 0.2F);
				Throw_C_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Throw_C_Data.CD[gradeLvl] = cdList[i];
				Throw_C_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Throw_C_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Throw_C_Data.PRICE_SOFT = softPriceList[i];
					Throw_C_Data.PRICE_HARD = hardPriceList[i];
					Throw_C_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Throw_C_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Throw_C_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//THROW_D
			else if(weaponID == WeaponGeneralLogicData.THROW_D){
				Throw_D_Data.DISPLAY_DAMAGE[gradeLvl] = attackList[i];
				// The attack column is read as a percentage: 35 becomes a ratio of 0.35, while the
				// raw 35 goes to DISPLAY_DAMAGE.
				Throw_D_Data.ATTACK_HP_RATIO[gradeLvl] = (float)attackList[i] / 100.0F;
				Throw_D_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Throw_D_Data.CD[gradeLvl] = cdList[i];
				Throw_D_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Throw_D_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Throw_D_Data.PRICE_SOFT = softPriceList[i];
					Throw_D_Data.PRICE_HARD = hardPriceList[i];
					Throw_D_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Throw_D_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Throw_D_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			//THROW_E
			else if(weaponID == WeaponGeneralLogicData.THROW_E){
				Throw_E_Data.ATTACK[gradeLvl] = attackList[i];
				// ATTACK_MIN follows the same 0.2 rule as THROW_C.
				Throw_E_Data.ATTACK_MIN[gradeLvl] = (int)((float)attackList[i] * 0.2F);
				Throw_E_Data.MAX_AMMO[gradeLvl] = maxTotalAmmoList[i];
				Throw_E_Data.CD[gradeLvl] = cdList[i];
				Throw_E_Data.DISPLAY_FIRE_RATE[gradeLvl] = displayFireRateList[i];
				Throw_E_Data.DISPLAY_POWER[gradeLvl] = displayPowerList[i];
				if(gradeLvl == 0){
					Throw_E_Data.PRICE_SOFT = softPriceList[i];
					Throw_E_Data.PRICE_HARD = hardPriceList[i];
					Throw_E_Data.UNLOCK_LEVEL = unlockLevelList[i];
				}
				else{
					Throw_E_Data.UPGRADE_PRICE_SOFT[gradeLvl] = softPriceList[i];
					Throw_E_Data.UPGRADE_PRICE_HARD[gradeLvl] = hardPriceList[i];
				}
			}
			else
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	//is just unlocked
	public static bool JustUnlocked(int weaponID){
		//[weaponID](is player has)
		int[] weaponStateList = PlayerPrefsX.GetIntArray("WeaponState");
		// True only for JUST_UNLOCKED, which Refresh sets and CheckNewWeapon clears.
		return weaponStateList[weaponID] == WeaponGeneralLogicData.JUST_UNLOCKED ? true : false;
	}
	
	//Get frame status
	public static int GetWeaponFrameMarkStatus(int expLevel, int weaponID){
		int[] weaponStateList = PlayerPrefsX.GetIntArray("WeaponState");
		
		// Owned weapons, in any state from NOTEQUIP upward, get no mark. Otherwise SALE_STATUS is
		// returned when the weapon is the current daily bonus pick, computed from
		// PlayerGeneralLogic.GetEXPLevel and GetDailyBonusDay.
		if(weaponStateList[weaponID] >= WeaponGeneralLogicData.NOTEQUIP)
			return WeaponGeneralLogicData.NULL_STATUS;
		else if(GetWeaponDailyBonusID(PlayerGeneralLogic.GetEXPLevel(), GetDailyBonusDay()) == weaponID && weaponStateList[weaponID] <= WeaponGeneralLogicData.NOTBUY)
			return WeaponGeneralLogicData.SALE_STATUS;
		else
			return WeaponGeneralLogicData.NULL_STATUS;
	}
	
	//get weapom daily bonus status, expLement shoud be player's level
	public static int GetWeaponDailyBonusStatus(int expLevel, int dayNum){
		// Returns the bonus weapon ID itself, so a result of 0 means there is no bonus.
		return GetWeaponDailyBonusID(expLevel, dayNum);
	}

	//get weapom daily bonus weapon id, if == 0 no daily bonus
	private static int GetWeaponDailyBonusID(int expLevel, int dayNum){
		// Players below level 4 get no daily bonus.
		if(expLevel < 4)
			return 0;
		// The day number cycles through DAILY_BONUS_LIST; for example, a list of 5 IDs on day 7
		// picks index 2.
		int weaponID = WeaponGeneralLogicData.DAILY_BONUS_LIST[dayNum % WeaponGeneralLogicData.DAILY_BONUS_LIST.Length];
		int[] weaponStateList = PlayerPrefsX.GetIntArray("WeaponState");
		// If the picked weapon is already owned (state above NOTBUY), there is no bonus that day;
		// no other weapon is chosen in its place.
		return weaponStateList[weaponID] <= WeaponGeneralLogicData.NOTBUY ? weaponID : 0;
	}	
	
	//get daily bonus day
	public static int GetDailyBonusDay(){
		// Throws if Init never stored the start time.
		if(!LanraRaGameData.GetInstance().HasKey("DailyBonusStartTime"))
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		// Days are counted in whole DAILY_BONUS_TIME_INTERVAL blocks since the stored start time.
		// For example, with an interval of 3600 seconds, 7300 elapsed seconds is day 2.
		DateTime cur = System.DateTime.Now;
		DateTime last = System.DateTime.Parse(LanraRaGameData.GetInstance().GetString("DailyBonusStartTime"));
		TimeSpan span = cur - last;
		// The cast to int drops the fractional seconds.
		int totalSeconds = (int)span.TotalSeconds;
		// The absolute value keeps the day count non-negative when the current clock reads earlier
		// than the stored start time.
		totalSeconds = Mathf.Abs(totalSeconds);
		return totalSeconds / WeaponGeneralLogicData.DAILY_BONUS_TIME_INTERVAL;
	}
	
	//time left for daily bonus, e.g 12:15:14
	public static string GetDailyBonusTimeLeft(){
		if(!LanraRaGameData.GetInstance().HasKey("DailyBonusStartTime"))
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		// The elapsed time is computed from the same stored start time as GetDailyBonusDay.
		DateTime cur = System.DateTime.Now;
		DateTime last = System.DateTime.Parse(LanraRaGameData.GetInstance().GetString("DailyBonusStartTime"));
		TimeSpan span = cur - last;
		int totalSeconds = (int)span.TotalSeconds;
		int dayNum = totalSeconds / WeaponGeneralLogicData.DAILY_BONUS_TIME_INTERVAL;
		// Seconds left until the next interval boundary. With an interval of 86400 and 100000
		// seconds elapsed, dayNum is 1, and 172800 - 100000 = 72800 seconds remain.
		int leftSeconds = (dayNum + 1) * WeaponGeneralLogicData.DAILY_BONUS_TIME_INTERVAL - totalSeconds;
		
		// Hours, minutes and seconds are split out by integer division: 72800 gives 20 hours, then
		// 800 seconds left give 13 minutes and 20 seconds.
		int hour = leftSeconds / 3600;
		int minute = (leftSeconds - 3600 * hour) / 60;
		int second = (leftSeconds - 3600 * hour - 60 * minute);
		// Minutes and seconds are padded to two digits and hours are not, so 72800 seconds formats
		// as 20:13:20.
		return hour + ":" + string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second);
	}
	
//evaluate hard coin total
	public static int EvaluateTotalHardCoinValue(){
		// Adds up the hard coin value of what the player holds: the purchase price of every weapon
		// whose state is above NOTBUY, plus the hard upgrade prices of each upgraded weapon.
		int sum = 0;
		
		//weapon state eval
		int[] stateList = PlayerPrefsX.GetIntArray("WeaponState");
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i)
			if(stateList[i] > WeaponGeneralLogicData.NOTBUY)
				sum += PRICE_HARD[i];
			
		//weapon grade eval
		int[] weaponGradeList = PlayerPrefsX.GetIntArray("WeaponGrade");
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; ++i){
			int curGrade = weaponGradeList[i];
			if(curGrade > 0){
				// Entries from 0 to curGrade inclusive are summed; for example, a weapon at grade
				// 2 adds UPGRADE_PRICE_HARD[id][0], [1] and [2]. Weapons at grade 0 add nothing.
				for(int lvl = 0; lvl <= curGrade; ++lvl){
					sum += UPGRADE_PRICE_HARD[i][lvl];
				}
			}
		}

		return sum;
	}

	//check for weapon achievements
	public static void CheckWeaponAchievements(){
		int totalDamage = 0;
		
		// Slots 1 to 3 are all checked whether or not the third slot is unlocked; an empty slot
		// returns 0 and is skipped.
		for(int i = 1; i <= 3; ++i){
			int weaponID = GetWeaponEquipAtSlot(i);
			if(weaponID == 0)
				continue;
			// Power is read at the weapon's current grade, and -1 counts as 0. For example,
			// equipped powers of 40, -1 and 25 give a total of 65.
			int power = DISPLAY_POWER[weaponID][GetWeaponGradeList()[weaponID]];
			if(power == -1)
				power = 0;
			totalDamage += power;
		}
	
		// The same total is passed to all three weapon damage achievements, and the achievement
		// data is saved afterwards.
		AchivementGeneralLogic.SetValueTriggerAchivement(totalDamage, AchivementGeneralLogicData.WEAPON_DAMAGE_A, false);
		AchivementGeneralLogic.SetValueTriggerAchivement(totalDamage, AchivementGeneralLogicData.WEAPON_DAMAGE_B, false);
		AchivementGeneralLogic.SetValueTriggerAchivement(totalDamage, AchivementGeneralLogicData.WEAPON_DAMAGE_C, false);

		AchivementGeneralLogic.Save();
	}
	
	//set last store weapon window
	public static void SetLastStoreWeaponWindow(int lastWindow){
		// No save follows this write.
		LanraRaGameData.GetInstance().SetInt("LastStoreWeaponWindow", lastWindow);
	}
	
	//get last store weapon window
	public static int GetLastStoreWeaponWindow(){
		// Returns the value Init defaults to 1 when the key is first created.
		return LanraRaGameData.GetInstance().GetInt("LastStoreWeaponWindow");
	}
	
	//this func is force call check new weapon
	public static void CheckNewWeapon(int weaponID){
		int[] weaponStateList = PlayerPrefsX.GetIntArray("WeaponState");
		// Only a JUST_UNLOCKED weapon changes here: it becomes NOTBUY and the state is saved. Any
		// other state leaves storage untouched and skips the scroller lookup.
		if(weaponStateList[weaponID] == WeaponGeneralLogicData.JUST_UNLOCKED){
			weaponStateList[weaponID] = WeaponGeneralLogicData.NOTBUY;
			// The scroller is found by the WeaponScroller tag, so a GameObject with that tag and a
			// MonoWeaponScroller component has to exist when a just-unlocked weapon is checked.
			GameObject.FindWithTag("WeaponScroller").GetComponent<MonoWeaponScroller>().ClearNewFrameMark(weaponID);
			PlayerPrefsX.SetIntArray("WeaponState", weaponStateList);
			Save();
		}
	}

	//unlock 3rd slot
	public static void SetUnlock3rdSlot(){
		// Sets the flag read by Is3rdSlotUnlock without saving. TryToBuyWeaponSlot calls
		// GeneralLogicManager.SaveAll right after this.
		LanraRaGameData.GetInstance().SetInt("Unlock3rdSlot", 1);
	}
	
	/// <summary>
	/// Only the stored value 1 counts as unlocked; Init writes 0 when the key is first created.
	/// </summary>
	public static bool Is3rdSlotUnlock(){
		return LanraRaGameData.GetInstance().GetInt("Unlock3rdSlot") == 1;
	}
}
