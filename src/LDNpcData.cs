using System.Collections.Generic;

/// <summary>
/// NPC tables of the level design (LDNpcWaves): which NPC types and elite attributes a hard level
/// brings in, how many strong elites it has, what NPCs drop and what an NPC costs against a
/// wave's NPC count. Hard levels run from 1 to 99 like the NPCData.HARD_LEVEL_* lists.
/// </summary>
[System.Serializable]
public class LDNpcData
{
	/// <summary>
	/// NPC types that waves are built from, in the order the levels bring them in. The thief
	/// (NPC_60) is left out: it runs off with its loot and is spawned on its own.
	/// </summary>
	[System.NonSerialized]
	public static int[] WAVE_NPC_TYPES = new int[]{
		NPCData.NPC_01_TYPE, NPCData.NPC_10_TYPE, NPCData.NPC_20_TYPE, NPCData.NPC_30_TYPE,
		NPCData.NPC_40_TYPE, NPCData.NPC_50_TYPE, NPCData.NPC_70_TYPE, NPCData.NPC_80_TYPE};
	/// <summary>
	/// First hard level of each WAVE_NPC_TYPES entry.
	/// </summary>
	[System.NonSerialized]
	public static int[] WAVE_NPC_UNLOCK_HARD_LEVEL = new int[]{1, 2, 3, 5, 7, 9, 12, 15};
	/// <summary>
	/// Cards of each WAVE_NPC_TYPES entry in a type deck: the first grunts stay the most common.
	/// </summary>
	[System.NonSerialized]
	public static int[] WAVE_NPC_CARD_NUM = new int[]{6, 4, 3, 3, 3, 2, 2, 2};

	/// <summary>
	/// What one NPC of a type (indexed by type id) takes from a wave's NPC count.
	/// </summary>
	[System.NonSerialized]
	public static int[] NPC_COUNT_COST = new int[]{0, 1, 1, 1, 2, 2, 2, 2, 1, 3, 3};
	[System.NonSerialized]
	public static int STRONG_ELITE_COUNT_COST_RATIO = 3;

	/// <summary>
	/// Elite attributes (besides STRONG_ELITE, which every elite gets) in the order the levels
	/// bring them in, with the first hard level of each.
	/// </summary>
	[System.NonSerialized]
	public static int[] ELITE_ATTRIBUTES = new int[]{
		NPCData.HARD_SKIN_ELITE, NPCData.FAST_RUNNER_ELITE, NPCData.POWER_UP_ELITE, NPCData.RETREAT_ELITE,
		NPCData.GAS_ELITE, NPCData.CORROSION_ELITE, NPCData.TELEPORT_ELITE, NPCData.HALT_ELITE,
		NPCData.CHAOS_ELITE, NPCData.STAB_ELITE, NPCData.BOMB_ELITE, NPCData.THROW_ELITE, NPCData.MIRROR_ELITE};
	[System.NonSerialized]
	public static int[] ELITE_ATTRIBUTE_UNLOCK_HARD_LEVEL = new int[]{3, 4, 5, 6, 8, 10, 12, 14, 16, 18, 20, 22, 25};

	/// <summary>
	/// First hard level with strong elites.
	/// </summary>
	[System.NonSerialized]
	public static int ELITE_START_HARD_LEVEL = 3;

	/// <summary>
	/// The drop deck: most NPCs drop nothing or a few coins; ammo and medic are rarer.
	/// </summary>
	[System.NonSerialized]
	public static int[] DROP_CARD_TYPES = new int[]{
		StaticObjectData.NULL_TYPE, StaticObjectData.MONEY_02_TYPE, StaticObjectData.MONEY_01_TYPE,
		StaticObjectData.AMMO_01_TYPE, StaticObjectData.MEDIC_01_TYPE};
	[System.NonSerialized]
	public static int[] DROP_CARD_NUM = new int[]{5, 4, 1, 2, 1};

	public static int ClampHardLevel(int hardLevel)
	{
		if(hardLevel < 1) return 1;
		if(hardLevel > 99) return 99;
		return hardLevel;
	}

	/// <summary>
	/// A shuffled deck of the NPC types of the hard level, WAVE_NPC_CARD_NUM cards of each.
	/// </summary>
	public static int[] GetNpcTypeCardsForHardLevel(int hardLevel)
	{
		List<int> cards = new List<int>();

		for(int i = 0; i < WAVE_NPC_TYPES.Length; i++)
		{
			if(WAVE_NPC_UNLOCK_HARD_LEVEL[i] <= hardLevel)
			{
				for(int j = 0; j < WAVE_NPC_CARD_NUM[i]; j++)
				{
					cards.Add(WAVE_NPC_TYPES[i]);
				}
			}
		}

		int[] ret = cards.ToArray();
		LDUtils.ShuffleIntArray(ret);
		return ret;
	}

	/// <summary>
	/// Strong elites of a level: none below ELITE_START_HARD_LEVEL, then 1, 2 from 10, 3 from 20,
	/// and one more every 15 levels up to 5.
	/// </summary>
	public static int GetEliteCountForHardLevel(int hardLevel)
	{
		if(hardLevel < ELITE_START_HARD_LEVEL) return 0;
		if(hardLevel < 10) return 1;
		if(hardLevel < 20) return 2;
		return System.Math.Min(5, 3 + (hardLevel - 20) / 15);
	}

	/// <summary>
	/// An NPC type becomes elite only from the level after the one that brought it in, so a new
	/// type is first met plain.
	/// </summary>
	public static bool CanMakeElite(int npcTypeID, int hardLevel)
	{
		if(hardLevel < ELITE_START_HARD_LEVEL)
		{
			return false;
		}

		for(int i = 0; i < WAVE_NPC_TYPES.Length; i++)
		{
			if(WAVE_NPC_TYPES[i] == npcTypeID)
			{
				return WAVE_NPC_UNLOCK_HARD_LEVEL[i] < hardLevel;
			}
		}

		return false;
	}

	/// <summary>
	/// Attributes an elite gets besides STRONG_ELITE: none below 5, 1 from 5, 2 from 12, 3 from 25.
	/// </summary>
	public static int GetNumEliteAttributes(int hardLevel)
	{
		if(hardLevel < 5) return 0;
		if(hardLevel < 12) return 1;
		if(hardLevel < 25) return 2;
		return 3;
	}

	/// <summary>
	/// The elite attributes the hard level has brought in (all of them suit every wave NPC type).
	/// </summary>
	public static List<int> GetAvailableEliteAttributes(int npcTypeID, int hardLevel)
	{
		List<int> ret = new List<int>();

		for(int i = 0; i < ELITE_ATTRIBUTES.Length; i++)
		{
			if(ELITE_ATTRIBUTE_UNLOCK_HARD_LEVEL[i] <= hardLevel)
			{
				ret.Add(ELITE_ATTRIBUTES[i]);
			}
		}

		return ret;
	}

	/// <summary>
	/// The drop deck, DROP_CARD_NUM cards of each DROP_CARD_TYPES entry; LDNpcWaves shuffles it.
	/// The better coin card is added once more every 20 hard levels.
	/// </summary>
	public static int[] GetNpcDropTypeCards(int hardLevel)
	{
		List<int> cards = new List<int>();

		for(int i = 0; i < DROP_CARD_TYPES.Length; i++)
		{
			for(int j = 0; j < DROP_CARD_NUM[i]; j++)
			{
				cards.Add(DROP_CARD_TYPES[i]);
			}
		}

		for(int k = 0; k < hardLevel / 20; k++)
		{
			cards.Add(StaticObjectData.MONEY_01_TYPE);
		}

		return cards.ToArray();
	}

	public static int GetNpcCountCost(NpcCreateInfo info)
	{
		int type = info.GetNpcType();
		int cost = (type >= 0 && type < NPC_COUNT_COST.Length) ? NPC_COUNT_COST[type] : 1;

		if(info.IsStrongElite())
		{
			cost *= STRONG_ELITE_COUNT_COST_RATIO;
		}

		return System.Math.Max(1, cost);
	}
}
