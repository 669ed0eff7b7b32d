/*
 * Keeps a per-costume ownership and equip state array plus a chosen default outfit in saved game
 * data, and moves costumes between not-bought, tried-on, owned-but-unequipped and equipped states.
 * Init must run first: it creates the state array, or pads an older shorter one, and the other
 * methods index straight into that array by costume id. The state array is indexed 1..COSTUME_NUM,
 * and slot 0 is left unused. Buying, equipping and unequipping rewrite the whole array and then
 * save, while try-on states are rolled back by ClearTryOnStates with the help of OLD_COSTUME_ID.
 */
using System;

[Serializable]
public class CostumeGeneralLogic
{
	/// <summary>
	/// Costume id that ClearTryOnStates re-equips after undoing a try-on; COSTUME_NULL means there
	/// is nothing to restore, and Init resets it to that.
	/// </summary>
	public static int OLD_COSTUME_ID;

	/// <summary>
	/// Must match the length of _keyList, because DeleteAll loops by this count rather than by the
	/// array's length.
	/// </summary>
	private const int _keyNum = 2;
	private static string[] _keyList = new string[]
	{
		"CostumeState",
		"CostumeDefault",
	};

	public static void Init()
	{
		// Players above EXP level 1 get COSTUME_001 as their default. New players get a random
		// entry from COSTUME_DEFAULT_LIST, chosen by scaling Random.value by the list length.
		if (!LanraRaGameData.GetInstance().HasKey("CostumeDefault"))
		{
			if (PlayerGeneralLogic.GetEXPLevel() > 1)
			{
				LanraRaGameData.GetInstance().SetInt("CostumeDefault", CostumeGeneralLogicData.COSTUME_001);
			}
			else
			{
				var roll = (int)(UnityEngine.Random.value * CostumeGeneralLogicData.COSTUME_DEFAULT_LIST.Length);
				LanraRaGameData.GetInstance().SetInt("CostumeDefault", CostumeGeneralLogicData.COSTUME_DEFAULT_LIST[roll]);
			}
		}

		if (!LanraRaGameData.GetInstance().HasKey("CostumeState"))
		{
			// Size is COSTUME_NUM + 1 so that costume ids can be used directly as indexes. Every
			// id starts as NOTBUY, and then the default outfit and the default shoe are marked
			// EQUIPED.
			var stateList = new int[CostumeGeneralLogicData.COSTUME_NUM + 1];
			for (var i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
			{
				stateList[i] = CostumeGeneralLogicData.NOTBUY;
			}
			stateList[GetCostumeDefault()] = CostumeGeneralLogicData.EQUIPED;
			stateList[CostumeGeneralLogicData.SHOE_DEFAULT] = CostumeGeneralLogicData.EQUIPED;
			PlayerPrefsX.SetIntArray("CostumeState", stateList);
		}
		else
		{
			var stateList = GetCostumeStateList();
			// A saved array shorter than the current catalogue is rebuilt at full length. Existing
			// entries are kept and the new ids become NOTBUY, so when costumes are added, older
			// saves are not indexed out of range.
			if (stateList.Length < CostumeGeneralLogicData.COSTUME_NUM + 1)
			{
				var newStateList = new int[CostumeGeneralLogicData.COSTUME_NUM + 1];
				for (var i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
				{
					if (i < stateList.Length)
					{
						newStateList[i] = stateList[i];
					}
					else
					{
						newStateList[i] = CostumeGeneralLogicData.NOTBUY;
					}
				}
				PlayerPrefsX.SetIntArray("CostumeState", newStateList);
			}
		}

		OLD_COSTUME_ID = CostumeGeneralLogicData.COSTUME_NULL;

		Save();
	}

	public static void Save()
	{
		LanraRaGameData.GetInstance().Serialize();
	}

	public static void DeleteAll()
	{
		for (int i = 0; i < _keyNum; ++i)
		{
			LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
		}
		
		Save();
	}

	public static int GetCostumeDefault()
	{
		return LanraRaGameData.GetInstance().GetInt("CostumeDefault");
	}

	public static void SetCostumeDefault(int defaultCostume)
	{
		LanraRaGameData.GetInstance().SetInt("CostumeDefault", defaultCostume);

		Save();
	}

	/// <summary>
	/// Returns false with nothing changed when the player lacks enough coins. It throws if the
	/// costume is already owned or if coinType is neither soft nor hard coin.
	/// </summary>
	public static bool TryToBuyCostume(int costumeID, int coinType)
	{
		var stateList = PlayerPrefsX.GetIntArray("CostumeState");
		if (stateList[costumeID] != CostumeGeneralLogicData.NOTBUY && 
			stateList[costumeID] != CostumeGeneralLogicData.TRYED)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		if (coinType == GlobalVars.SOFT_COIN)
		{
			if (PlayerGeneralLogic.GetSoftCoinNum() >= CostumeGeneralLogicData.PRICE_SOFT[costumeID])
			{
				PlayerGeneralLogic.DecreaseSoftCoinNum(CostumeGeneralLogicData.PRICE_SOFT[costumeID]);
				// A tried-on costume is already being worn, so buying it leaves it EQUIPED. A
				// costume that was never tried becomes owned but unequipped.
				if (stateList[costumeID] == CostumeGeneralLogicData.TRYED)
				{
					stateList[costumeID] = CostumeGeneralLogicData.EQUIPED;
				}
				else 
				{
					stateList[costumeID] = CostumeGeneralLogicData.NOTEQUIP;
				}
				// The consume event carries the soft price in one amount slot and 0 in the other.
				// The hard-coin branch below swaps them.
				DataCollectManager.AddEvent(
					DCEvent.GenerateConsumeEvent(
					ConsumeGeneralLogicData.COSTUME_CONSUME_TYPE,
					costumeID,
					CostumeGeneralLogicData.PRICE_SOFT[costumeID],
					0));
			}
			else
			{
				return false;
			}
		}
		else if (coinType == GlobalVars.HARD_COIN)
		{
			if (PlayerGeneralLogic.GetHardCoinNum() >= CostumeGeneralLogicData.PRICE_HARD[costumeID])
			{
				PlayerGeneralLogic.DecreaseHardCoinNum(CostumeGeneralLogicData.PRICE_HARD[costumeID]);
				if (stateList[costumeID] == CostumeGeneralLogicData.TRYED)
				{
					stateList[costumeID] = CostumeGeneralLogicData.EQUIPED;
				}
				else 
				{
					stateList[costumeID] = CostumeGeneralLogicData.NOTEQUIP;
				}
				DataCollectManager.AddEvent(
					DCEvent.GenerateConsumeEvent(
					ConsumeGeneralLogicData.COSTUME_CONSUME_TYPE,
					costumeID,
					0,
					CostumeGeneralLogicData.PRICE_HARD[costumeID]));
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

		PlayerPrefsX.SetIntArray("CostumeState", stateList);

		// Uses SaveAll rather than Save, because the coin balance changed as well as the costume
		// states.
		GeneralLogicManager.SaveAll();

		AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.BOUGHT_COSTUME_A, false);
		AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.BOUGHT_COSTUME_B, false);
		AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.BOUGHT_COSTUME_C, false);
		AchivementGeneralLogic.Save();
		
		return true;
	}

	/// <summary>
	/// Returns the id of the same-type costume it took off, or COSTUME_NULL if there was none. If
	/// several matched, it returns the last one found. A costume that is already EQUIPED leaves the
	/// array unchanged.
	/// </summary>
	public static int EquipCostume(int costumeID)
	{
		var idUnEquiped = CostumeGeneralLogicData.COSTUME_NULL;
		var i = 0;
		var stateList = PlayerPrefsX.GetIntArray("CostumeState");
		// States below NOTEQUIP take the try-on path: the costume becomes TRYED instead of
		// EQUIPED, and any same-type item that was worn drops to NOTEQUIP.
		if (stateList[costumeID] < CostumeGeneralLogicData.NOTEQUIP)
		{
			for (i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
			{
				if (stateList[i] == CostumeGeneralLogicData.EQUIPED &&
					CostumeGeneralLogicData.GetCostumeType(i) == CostumeGeneralLogicData.GetCostumeType(costumeID))
				{
					stateList[i] = CostumeGeneralLogicData.NOTEQUIP;
					idUnEquiped = i;
				}
			}
			stateList[costumeID] = CostumeGeneralLogicData.TRYED;
		}
		else if (stateList[costumeID] >= CostumeGeneralLogicData.NOTEQUIP &&
				 stateList[costumeID] != CostumeGeneralLogicData.EQUIPED)
		{
			for (i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
			{
				if (stateList[i] == CostumeGeneralLogicData.EQUIPED &&
					CostumeGeneralLogicData.GetCostumeType(i) == CostumeGeneralLogicData.GetCostumeType(costumeID))
				{
					stateList[i] = CostumeGeneralLogicData.NOTEQUIP;
					idUnEquiped = i;
				}
			}
			stateList[costumeID] = CostumeGeneralLogicData.EQUIPED;
		}

		PlayerPrefsX.SetIntArray("CostumeState", stateList);

		Save();

		return idUnEquiped;
	}

	public static bool IsTryOnState(int costumeID)
	{
		var stateList = PlayerPrefsX.GetIntArray("CostumeState");
		return (stateList[costumeID] == CostumeGeneralLogicData.TRYED) ? true : false;
	}

	/// <summary>
	/// Undoing a try-on returns the costume to NOTBUY. Taking off a NOTEQUIP costume throws. Any
	/// other state becomes NOTEQUIP, and the default cloth or default shoe of the same type is
	/// equipped so that the slot is never left empty.
	/// </summary>
	public static void UnEquipCostume(int costumeID)
	{
		var stateList = PlayerPrefsX.GetIntArray("CostumeState");
		if (stateList[costumeID] == CostumeGeneralLogicData.TRYED)
		{
			stateList[costumeID] = CostumeGeneralLogicData.NOTBUY;
		}
		else if (stateList[costumeID] == CostumeGeneralLogicData.NOTEQUIP)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		else
		{
			stateList[costumeID] = CostumeGeneralLogicData.NOTEQUIP;
			if (CostumeGeneralLogicData.GetCostumeType(costumeID) == CostumeGeneralLogicData.CLOTH_TYPE)
			{
				stateList[GetCostumeDefault()] = CostumeGeneralLogicData.EQUIPED;
			}
			else if (CostumeGeneralLogicData.GetCostumeType(costumeID) == CostumeGeneralLogicData.SHOE_TYPE)
			{
				stateList[CostumeGeneralLogicData.SHOE_DEFAULT] = CostumeGeneralLogicData.EQUIPED;
			}
		}

		PlayerPrefsX.SetIntArray("CostumeState", stateList);

		Save();
	}

	public static void ClearTryOnStates()
	{
		var stateList = GetCostumeStateList();
		// The loop checks the array read before the loop, while UnEquipCostume and EquipCostume
		// write their own copies to storage.
		for (int i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
		{
			if (stateList[i] == CostumeGeneralLogicData.TRYED)
			{
				UnEquipCostume(i);
				if (OLD_COSTUME_ID != CostumeGeneralLogicData.COSTUME_NULL)
				{
					EquipCostume(OLD_COSTUME_ID);
					OLD_COSTUME_ID = CostumeGeneralLogicData.COSTUME_NULL;
				}
			}
		}

		Save();
	}

	public static int[] GetCostumeStateList()
	{
		if (!LanraRaGameData.GetInstance().HasKey("CostumeState"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		return PlayerPrefsX.GetIntArray("CostumeState");
	}

	/// <summary>
	/// Builds a result indexed by costume type that holds the worn id for each type, counting both
	/// EQUIPED and TRYED. If two ids of the same type are worn, the higher id wins because it is
	/// written last.
	/// </summary>
	public static int[] GetCostumeEqupied()
	{
		var list = new int[CostumeGeneralLogicData.COSTUME_TYPE_NUM + 1];
		var stateList = PlayerPrefsX.GetIntArray("CostumeState");
		for(var i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
		{
			if (stateList[i] == CostumeGeneralLogicData.EQUIPED ||
				stateList[i] == CostumeGeneralLogicData.TRYED)
			{
				list[CostumeGeneralLogicData.GetCostumeType(i)] = i;
			}
		}
		return list;
	}

	public static string Serialize()
	{
		var buffer = String.Empty;
		var stateList = GetCostumeStateList();
		for (var i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
		{
			// Gives a string such as "3,1,0" for three costumes when the split is a comma. The
			// final Substring drops the trailing separator, which assumes the separator is one
			// character long.
			buffer = buffer + (stateList[i] + GeneralLogicManager.DATA_SER_SPLIT);
		}
		return buffer.Substring(0, buffer.Length - 1); // 移除最后一个分隔符
	}

	public static byte[] SerializeToByteArray()
	{
		var buffer = new byte[CostumeGeneralLogicData.COSTUME_NUM];
		var stateList = GetCostumeStateList();
		for (var i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
		{
			// Shifts ids down by one so that costume 1 lands at byte 0. The byte cast keeps only
			// the low 8 bits of each state.
			buffer[i - 1] = (byte)stateList[i];
		}
		return buffer;
	}

	public static int EvaluateTotalHardCoinValue()
	{
		var sum = 0;
		var stateList = PlayerPrefsX.GetIntArray("CostumeState");
		for (var i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
		{
			// Any state above NOTBUY counts as owned, and each one adds its hard-coin price
			// whether it was bought with soft or hard coin.
			if (stateList[i] > CostumeGeneralLogicData.NOTBUY)
			{
				sum += CostumeGeneralLogicData.PRICE_HARD[i];
			}
		}

		return sum;
	}
	
	public static int GetBoughtCostumeCount()
	{
		var sum = 0;
		var stateList = PlayerPrefsX.GetIntArray("CostumeState");
		for (var i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; ++i)
		{
			if (stateList[i] > CostumeGeneralLogicData.NOTBUY)
			{
				++sum;
			}
		}
		
		return sum;
	}
}
