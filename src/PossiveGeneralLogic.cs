/*
 * Stores the player's passive skills (per-skill state, upgrade grade and icon mark) and a
 * free-revive counter under string keys. It also applies purchases, upgrades and slot equipping
 * against the player's coins. Each skill table is an int array indexed from 1 to
 * PossiveGeneralLogicData.POSSIVE_NUM, with index 0 left unused. Init must run before the other
 * methods, because Refresh and the getters throw when their key is missing. Methods that change
 * data write the array back and then persist through Save or GeneralLogicManager.SaveAll.
 * Purchases and upgrades also log a consume event, and upgrades and equipping re-check the star
 * achievements.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Every member is static, so the class works as a namespace around the stored keys rather than as
/// an instance.
/// </summary>
[Serializable]
public class PossiveGeneralLogic
{
	/// <summary>
	/// The low 8 bits are what SerializeGradeToByteArray writes in place of a zero grade; in the
	/// default unchecked context (byte)65535 is 255.
	/// </summary>
	[NonSerialized]
	private static readonly int ZERO_GRADE = 65535;

	/// <summary>
	/// Init writes this starting count only when the ReviveFreeTimeLeft key is absent, so an
	/// existing count survives a restart.
	/// </summary>
	[NonSerialized]
	private static readonly int REVIVE_FREE_INIT_TIME = 1;

	// 初始化：
	// 技能解锁状态
	// 技能等级
	// 图标状态
	// 如果数组的长度不足，则补全
	public static void Init()
	{
		// Runs ahead of every read of PossiveGeneralLogicData in the rest of Init.
		PossiveGeneralLogicData.LoadFromFile();

		int i = 0;
		if (!LanraRaGameData.GetInstance().HasKey("PossiveState")) 
		{
			int[] possiveStateList = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
			for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
			{
				possiveStateList[i] = PossiveGeneralLogicData.LOCKED;
			}
			PlayerPrefsX.SetIntArray("PossiveState", possiveStateList);
		}
		else
		{
			int[] possiveStateList = GetPossiveStateList();
			// Only a shorter array is rebuilt. Existing entries keep their values and only the new
			// tail is filled, so a saved game keeps its progress when POSSIVE_NUM grows. A longer
			// array is left as it is.
			if (possiveStateList.Length < PossiveGeneralLogicData.POSSIVE_NUM + 1)
			{
				int[] newContent = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
				for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
				{
					if (i < possiveStateList.Length)
					{
						newContent[i] = possiveStateList[i];
					}
					else
					{
						newContent[i] = PossiveGeneralLogicData.LOCKED;
					}
				}
				PlayerPrefsX.SetIntArray("PossiveState", newContent);
			}
		}
		
		if (!LanraRaGameData.GetInstance().HasKey("PossiveGrade"))
		{
			int[] possiveGradeList = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
			for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
			{
				possiveGradeList[i] = 0;
			}
			PlayerPrefsX.SetIntArray("PossiveGrade", possiveGradeList);
		}
		else
		{
			int[] possiveGradeList = GetPossiveGradeList();
			if (possiveGradeList.Length < PossiveGeneralLogicData.POSSIVE_NUM + 1)
			{
				int[] newContent = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
				for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
				{
					if (i < possiveGradeList.Length)
					{
						newContent[i] = possiveGradeList[i];
					}
					else
					{
						newContent[i] = 0;
					}
				}
				PlayerPrefsX.SetIntArray("PossiveGrade", newContent);
			}
		}

		if (!LanraRaGameData.GetInstance().HasKey("PossiveIcon"))
		{
			int[] possiveIconList = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
			for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
			{
				// Skills whose unlock level is 3 or lower start marked HAS_CHECKED, so they never
				// show as just unlocked. All others start as NOTHING, and Refresh can later turn
				// them into JUST_UNLOCKED.
				if (PossiveGeneralLogicData.UNLOCK_LEVEL[i] <= 3)
				{
					possiveIconList[i] = PossiveGeneralLogicData.HAS_CHECKED;
				}
				else
				{
					possiveIconList[i] = PossiveGeneralLogicData.NOTHING;
				}
			}
			PlayerPrefsX.SetIntArray("PossiveIcon", possiveIconList);
		}
		else
		{
			int[] possiveIconList = GetPossiveIconList();
			if (possiveIconList.Length < PossiveGeneralLogicData.POSSIVE_NUM + 1)
			{
				int[] newContent = new int[PossiveGeneralLogicData.POSSIVE_NUM + 1];
				for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
				{
					if (i < possiveIconList.Length)
					{
						newContent[i] = possiveIconList[i];
					}
					else
					{
						if(PossiveGeneralLogicData.UNLOCK_LEVEL[i] <= 3)
						{
							newContent[i] = PossiveGeneralLogicData.HAS_CHECKED;
						}
						else
						{
							newContent[i] = PossiveGeneralLogicData.NOTHING;
						}
					}
				}
				PlayerPrefsX.SetIntArray("PossiveIcon", newContent);
			}
		}

		if (!LanraRaGameData.GetInstance().HasKey("ReviveFreeTimeLeft"))
		{
			// No Save is needed inside this branch; the single Save at the end persists everything
			// written above.
			LanraRaGameData.GetInstance().SetInt("ReviveFreeTimeLeft", REVIVE_FREE_INIT_TIME);
		}

		Save();
	}

	// 更新状态方法
	// 将考虑技能解锁与锁定
	public static void Refresh()
	{
		// Only PossiveState is checked. PossiveIcon is read without a check, so this relies on
		// Init having created both keys.
		if(!LanraRaGameData.GetInstance().HasKey("PossiveState"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		int[] possiveStateList = PlayerPrefsX.GetIntArray("PossiveState");
		int[] possiveIconList = PlayerPrefsX.GetIntArray("PossiveIcon");
		for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			// Only LOCKED and NOTBUY can change here, and bought or equipped states are never
			// touched. Example: with EXP level 5 and UNLOCK_LEVEL 4, a LOCKED skill becomes NOTBUY
			// and its icon goes from NOTHING to JUST_UNLOCKED. If the level later reads 3, the
			// same skill drops back to LOCKED, but its icon mark stays as it is.
			if (possiveStateList[i] == PossiveGeneralLogicData.LOCKED)
			{
				if(PlayerGeneralLogic.GetEXPLevel() >= PossiveGeneralLogicData.UNLOCK_LEVEL[i])
				{
					possiveStateList[i] = PossiveGeneralLogicData.NOTBUY;
					if(possiveIconList[i] == PossiveGeneralLogicData.NOTHING)
					{
						possiveIconList[i] = PossiveGeneralLogicData.JUST_UNLOCKED;
					}
				}
			}
			else if(possiveStateList[i] == PossiveGeneralLogicData.NOTBUY)
			{
				if(PlayerGeneralLogic.GetEXPLevel() < PossiveGeneralLogicData.UNLOCK_LEVEL[i])
				{
					possiveStateList[i] = PossiveGeneralLogicData.LOCKED;	
				}
			}
		}

		PlayerPrefsX.SetIntArray("PossiveState", possiveStateList);
		PlayerPrefsX.SetIntArray("PossiveIcon", possiveIconList);
		Save();
	}

	public static void Save()
	{
		LanraRaGameData.GetInstance().Serialize();
	}

	// 删除掉已存储的游戏数据
	public static void DeleteAll()
	{
		// Removes the first _keyNum entries of _keyList. Afterwards the getters and Refresh throw
		// until Init recreates the keys.
		for (int i = 0; i < _keyNum; i++)
		{
			LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
		}
		Save();
	}

	public static int GetReviveFreeTimeLeft()
	{
		return LanraRaGameData.GetInstance().GetInt("ReviveFreeTimeLeft");
	}

	public static void IncreaseReviveFreeTimeLeft(int times)
	{
		// No upper bound is applied, and a negative times lowers the count without the zero floor
		// that DecreaseReviveFreeTimeLeft keeps.
		LanraRaGameData.GetInstance().SetInt("ReviveFreeTimeLeft", LanraRaGameData.GetInstance().GetInt("ReviveFreeTimeLeft")+times);
		Save();
	}

	public static void DecreaseReviveFreeTimeLeft()
	{
		// The count never goes below zero here; at zero nothing changes, but Save still runs.
		if(LanraRaGameData.GetInstance().GetInt("ReviveFreeTimeLeft") > 0)
		{
			LanraRaGameData.GetInstance().SetInt("ReviveFreeTimeLeft", LanraRaGameData.GetInstance().GetInt("ReviveFreeTimeLeft")-1);
		}
		Save();
	}

	// 尝试购买复活
	public static bool TryToBuyRevive(int costHardCoin)
	{
		// Only the coins are charged here and the event is logged; the revive count is not changed
		// and nothing is saved. Callers persist through their own save path.
		if (PlayerGeneralLogic.GetHardCoinNum() >= costHardCoin)
		{
			PlayerGeneralLogic.DecreaseHardCoinNum(costHardCoin);
			DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.REVIVE_CONSUME_TYPE, 0, 0, costHardCoin));
			return true;
		}
		return false;
	}

	// 尝试购买技能
	public static bool TryToBuyPossive(int possiveID, int coinType)
	{
		int[] possiveStateList = PlayerPrefsX.GetIntArray("PossiveState");

		// LOCKED is accepted as well as NOTBUY, so a skill can be bought before its unlock level.
		// Any already bought state throws.
		if(possiveStateList[possiveID] != PossiveGeneralLogicData.NOTBUY && possiveStateList[possiveID] != PossiveGeneralLogicData.LOCKED)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		if(coinType == GlobalVars.SOFT_COIN)
		{
			if (PlayerGeneralLogic.GetSoftCoinNum() >= PossiveGeneralLogicData.PRICE_SOFT[possiveID])
			{
				PlayerGeneralLogic.DecreaseSoftCoinNum(PossiveGeneralLogicData.PRICE_SOFT[possiveID]);
				// A bought skill enters NOTEQUIP; it occupies a slot only after
				// EquipPossiveAtSlot.
				possiveStateList[possiveID] = PossiveGeneralLogicData.NOTEQUIP;

				DataCollectManager.AddEvent(
					DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.POSSIVE_BUY_CONSUME_TYPE, possiveID, PossiveGeneralLogicData.PRICE_SOFT[possiveID], 0));
			}
			else
			{
				// When the coins are short, false is returned before anything is written, so
				// neither state nor coins change.
				return false;
			}
		}
		else if(coinType == GlobalVars.HARD_COIN)
		{
			if (PlayerGeneralLogic.GetHardCoinNum() >= PossiveGeneralLogicData.PRICE_HARD[possiveID])
			{
				PlayerGeneralLogic.DecreaseHardCoinNum(PossiveGeneralLogicData.PRICE_HARD[possiveID]);
				possiveStateList[possiveID] = PossiveGeneralLogicData.NOTEQUIP;

				DataCollectManager.AddEvent(
					DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.POSSIVE_BUY_CONSUME_TYPE, possiveID, 0, PossiveGeneralLogicData.PRICE_HARD[possiveID]));
			}
			else
			{
				return false;
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		PlayerPrefsX.SetIntArray("PossiveState", possiveStateList);

		// Saving goes through SaveAll here rather than Save; coins were changed through
		// PlayerGeneralLogic, not through this class.
		GeneralLogicManager.SaveAll();
		
		return true;
	}

	// 尝试升级技能
	public static bool TryToUpgradePossive(int possiveID, int coinType)
	{
		int[] possiveGradeList = PlayerPrefsX.GetIntArray("PossiveGrade");

		// The grade stored at TOTAL_GRADE_NUM is the cap, and upgrading past it throws. The bought
		// state is not checked, so an unbought skill can still be upgraded.
		if(possiveGradeList[possiveID] == PossiveGeneralLogicData.TOTAL_GRADE_NUM[possiveID])
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		if(coinType == GlobalVars.SOFT_COIN)
		{
			// The price of reaching grade g is stored at index g. Example: at grade 2 the check
			// and the charge use UPGRADE_PRICE_SOFT[id][3]. After the increment the grade is 3, so
			// the event logs that same entry.
			if(PlayerGeneralLogic.GetSoftCoinNum() >= PossiveGeneralLogicData.UPGRADE_PRICE_SOFT[possiveID][possiveGradeList[possiveID]+1])
			{
				PlayerGeneralLogic.DecreaseSoftCoinNum(PossiveGeneralLogicData.UPGRADE_PRICE_SOFT[possiveID][possiveGradeList[possiveID]+1]);
				possiveGradeList[possiveID]++;
				
				DataCollectManager.AddEvent(
					DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.POSSIVE_UPGRADE_CONSUME_TYPE, possiveID, 
				                             PossiveGeneralLogicData.UPGRADE_PRICE_SOFT[possiveID][possiveGradeList[possiveID]], 0));
			}
			else
			{
				return false;
			}
		}
		else if(coinType == GlobalVars.HARD_COIN)
		{
			if(PlayerGeneralLogic.GetHardCoinNum() >= PossiveGeneralLogicData.UPGRADE_PRICE_HARD[possiveID][possiveGradeList[possiveID]+1])
			{
				PlayerGeneralLogic.DecreaseHardCoinNum(PossiveGeneralLogicData.UPGRADE_PRICE_HARD[possiveID][possiveGradeList[possiveID]+1]);
				possiveGradeList[possiveID]++;

				DataCollectManager.AddEvent(
					DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.POSSIVE_UPGRADE_CONSUME_TYPE, possiveID, 
				                             0, PossiveGeneralLogicData.UPGRADE_PRICE_HARD[possiveID][possiveGradeList[possiveID]]));
			}
			else
			{
				return false;
			}
		}
		else
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		PlayerPrefsX.SetIntArray("PossiveGrade", possiveGradeList);

		GeneralLogicManager.SaveAll();

		// Runs after SaveAll, so the achievement check reads the grade that has just been written.
		CheckPossiveAchievements();

		return true;
	}

	// 将技能装入技能槽
	public static void EquipPossiveAtSlot(int possiveID, int slotID)
	{
		int slotFlag = 0;
		
		int slotValue = 0;
		
		// Maps slots 1–3 to their EQUIPED_AT_n state values; any other slotID throws before
		// storage is read.
		switch (slotID)
		{
		case 1:
			slotValue = PossiveGeneralLogicData.EQUIPED_AT_1;
			break;
		case 2:
			slotValue = PossiveGeneralLogicData.EQUIPED_AT_2;
			break;
		case 3:
			slotValue = PossiveGeneralLogicData.EQUIPED_AT_3;
			break;
		default:
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		int[] possiveStateArray = PlayerPrefsX.GetIntArray("PossiveState");
		
		// This relies on the state values being ordered, with LOCKED and NOTBUY below NOTEQUIP and
		// the equipped values at or above it. Skills that are not yet bought throw.
		if (possiveStateArray[possiveID] < PossiveGeneralLogicData.NOTEQUIP)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		if (possiveStateArray[possiveID] == PossiveGeneralLogicData.EQUIPED_AT_1 ||
		    possiveStateArray[possiveID] == PossiveGeneralLogicData.EQUIPED_AT_2 ||
		    possiveStateArray[possiveID] == PossiveGeneralLogicData.EQUIPED_AT_3)
		{
			// Equipping a skill into the slot it already holds is a no-op, though the array is
			// still written back and saved.
			if ((possiveStateArray[possiveID] == PossiveGeneralLogicData.EQUIPED_AT_1 && slotID == 1) ||
			    (possiveStateArray[possiveID] == PossiveGeneralLogicData.EQUIPED_AT_2 && slotID == 2) ||
			    (possiveStateArray[possiveID] == PossiveGeneralLogicData.EQUIPED_AT_3 && slotID == 3))
			{
			}
			else
			{
				slotFlag = 1;
				// Moving an equipped skill swaps slots. Example: skill 4 sits in slot 1 and skill
				// 7 in slot 2, then skill 4 is equipped at slot 2. Skill 7 takes EQUIPED_AT_1 and
				// skill 4 takes EQUIPED_AT_2. If slot 2 was empty, only skill 4 moves and slot 1
				// becomes empty.
				for (; slotFlag <= PossiveGeneralLogicData.POSSIVE_NUM; slotFlag++)
				{
					if (possiveStateArray[slotFlag] == slotValue)
					{
						possiveStateArray[slotFlag] = possiveStateArray[possiveID];
						break;
					}
				}
				possiveStateArray[possiveID] = slotValue;
			}
		}
		else
		{
			slotFlag = 1;
			// Equipping an unequipped skill pushes any current occupant of the slot back to
			// NOTEQUIP. The search stops at the first match, which keeps at most one skill per
			// slot.
			for (; slotFlag <= PossiveGeneralLogicData.POSSIVE_NUM; slotFlag++)
			{
				if (possiveStateArray[slotFlag] == slotValue)
				{
					possiveStateArray[slotFlag] = PossiveGeneralLogicData.NOTEQUIP;
					break;
				}
			}
			possiveStateArray[possiveID] = slotValue;
		}

		PlayerPrefsX.SetIntArray("PossiveState", possiveStateArray);

		Save();
		CheckPossiveAchievements();
	}

	public static int[] GetPossiveStateList()
	{
		if (!LanraRaGameData.GetInstance().HasKey("PossiveState"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return PlayerPrefsX.GetIntArray("PossiveState");
	}

	public static int[] GetPossiveGradeList()
	{
		if(!LanraRaGameData.GetInstance().HasKey("PossiveGrade"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return PlayerPrefsX.GetIntArray("PossiveGrade");
	}

	// 显示图标相关
	public static int[] GetPossiveIconList()
	{
		if(!LanraRaGameData.GetInstance().HasKey("PossiveIcon"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return PlayerPrefsX.GetIntArray("PossiveIcon");
	}

	public static int GetPossiveEquipAtSlot(int slotID)
	{
		int[] possiveState = PlayerPrefsX.GetIntArray("PossiveState");
		int i;
		// Returns the first skill holding the slot, or 0 when the slot is empty. An invalid slotID
		// throws on the first pass of the loop, so it goes unnoticed when POSSIVE_NUM is 0.
		for(i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			if (slotID == 1)
			{
				if(possiveState[i] == PossiveGeneralLogicData.EQUIPED_AT_1)
				{
					return i;
				}
			}
			else if (slotID == 2)
			{
				if(possiveState[i] == PossiveGeneralLogicData.EQUIPED_AT_2)
				{
					return i;
				}
			}
			else if (slotID == 3)
			{
				if(possiveState[i] == PossiveGeneralLogicData.EQUIPED_AT_3)
				{
					return i;
				}
			}
			else
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}
		return 0;
	}

	public static string Serialize()
	{
		string serialization = string.Empty;
		
		int[] possiveStateArray = GetPossiveStateList();
		int i = 1;
		for (; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			// Produces the states joined by DATA_SER_SPLIT, then META_SER_SPLIT, then the grades.
			// Example with separators written as , and ;: states 1,2 and grades 0,3 give
			// "1,2;0,3".
			serialization += possiveStateArray[i] + GeneralLogicManager.DATA_SER_SPLIT;
		}
		// Substring drops one character, the separator appended last. This relies on both
		// separators being one character long and POSSIVE_NUM being at least 1; an empty string
		// would make Substring throw.
		serialization = serialization.Substring(0, serialization.Length - 1) +
						GeneralLogicManager.META_SER_SPLIT;
		
		int[] possiveGradeArray = GetPossiveGradeList();
		i = 1;
		for (; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			serialization += possiveGradeArray[i] + GeneralLogicManager.DATA_SER_SPLIT;
		}
		serialization = serialization.Substring(0, serialization.Length - 1) +
						GeneralLogicManager.META_SER_SPLIT;
		
		return serialization.Substring(0, serialization.Length - 1);
	}
	
	public static byte[] SerializeStateToByteArray()
	{
		// The output is 0-based, with skill i stored at index i-1. Each value is cast to byte, so
		// only its low 8 bits are kept.
		byte[] resultByteArray = new byte[PossiveGeneralLogicData.POSSIVE_NUM];
		
		int[] possiveStateArray = GetPossiveStateList();
		for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			resultByteArray[i-1] = (byte)possiveStateArray[i];
		}
		
		return resultByteArray;
	}
	
	public static byte[] SerializeGradeToByteArray()
	{
		byte[] resultByteArray = new byte[PossiveGeneralLogicData.POSSIVE_NUM];
		
		int[] possiveGradeArray = GetPossiveGradeList();
		for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			resultByteArray[i-1] = (byte)possiveGradeArray[i];
			
			// A zero grade is replaced by (byte)ZERO_GRADE, so this array never holds 0 for a
			// grade.
			if (resultByteArray[i-1] == 0)
			{
				resultByteArray[i-1] = (byte)ZERO_GRADE;
			}
		}
		
		return resultByteArray;
	}

	public static int GetPossiveFrameMarkStatus(int possiveID)
	{
		return GetPossiveIconList()[possiveID];
	}

	// 是否有刚刚解锁的技能
	public static bool HasJustUnlocked()
	{
		int[] possiveIconStateList = GetPossiveIconList();
		// The scan starts at index 0, the slot that Init never fills.
		for (int i = 0; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			if(possiveIconStateList[i] == PossiveGeneralLogicData.JUST_UNLOCKED)
			{
				return true;
			}
		}

		return false;
	}

	public static void UnSetBuyedPossive(int possiveID)
	{
		// Puts the skill back to NOTBUY with grade 0 and grants 2 soft coins, whatever state the
		// skill had before; the charged price is not read here.
		int[] stateList = PlayerPrefsX.GetIntArray("PossiveState");
		stateList[possiveID] = PossiveGeneralLogicData.NOTBUY;
		PlayerPrefsX.SetIntArray("PossiveState", stateList);

		int[] gradeList = GetPossiveGradeList();
		gradeList[possiveID] = 0;
		PlayerPrefsX.SetIntArray("PossiveGrade", gradeList);

		PlayerGeneralLogic.IncreaseSoftCoinNum(2);

		Save();
	}

	public static int EvaluateTotalHardCoinValue()
	{
		int result = 0;
		int[] stateList = PlayerPrefsX.GetIntArray("PossiveState");
		for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			// Every state above NOTBUY counts as owned, so both unequipped and equipped skills add
			// their hard price.
			if(stateList[i] > PossiveGeneralLogicData.NOTBUY)
			{
				result += PossiveGeneralLogicData.PRICE_HARD[i];
			}
		}

		int[] gradeList = PlayerPrefsX.GetIntArray("PossiveGrade");
		for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
		{
			int grade = gradeList[i];
			if(grade > 0)
			{
				// Adds upgrade price entries 0 through grade inclusive. Example: grade 2 adds
				// UPGRADE_PRICE_HARD[i][0], [1] and [2]. Grade 0 adds nothing.
				for(int j = 0; j <= grade; j++)
				{
					result += PossiveGeneralLogicData.UPGRADE_PRICE_HARD[i][j];
				}
			}
		}

		return result;
	}

	// 可能触发的技能相关成就
	public static void CheckPossiveAchievements()
	{
		// Indexed by slot, not by skill; an empty slot keeps grade 0. This relies on
		// POSSIVE_CATCH_NUM being at most 3, since GetPossiveEquipAtSlot throws for any other
		// slot.
		int[] possiveGrade = new int[PossiveGeneralLogicData.POSSIVE_CATCH_NUM + 1];
		
		for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_CATCH_NUM; i++)
		{
			int equipedPossive = GetPossiveEquipAtSlot(i);

			if (equipedPossive == 0)
			{
				continue;
			}

			possiveGrade[i] = GetPossiveGradeList()[equipedPossive];
		}
		
		// Counts equipped skills at grade 3, 6 and 9 or above and reports each count to
		// achievements SKILL_COUNT_STAR_A, A+1 and A+2. Example: slot grades 4, 9 and 0 give
		// counts 2, 1 and 1.
		for (int grade = 1; grade <= 3; grade++)
		{
			int starCountGrade = 0;
			for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_CATCH_NUM; i++)
			{
				if (possiveGrade[i] >= grade*3)
				{
					starCountGrade++;
				}
			}
			AchivementGeneralLogic.SetValueTriggerAchivement(starCountGrade, 
			                                                 AchivementGeneralLogicData.SKILL_COUNT_STAR_A-1+grade, false);
		}
		
		AchivementGeneralLogic.Save();
	}

	/// <summary>
	/// DeleteAll reads this count rather than _keyList.Length, so it has to stay in step with the
	/// list.
	/// </summary>
	[NonSerialized]
	private static readonly int _keyNum = 4;

	// 存储相关
	// key list
	[NonSerialized] 
	private static readonly string[] _keyList = new string[] {"PossiveState", "PossiveGrade", 
		"ReviveFreeTimeLeft", "PossiveIcon"};
}
