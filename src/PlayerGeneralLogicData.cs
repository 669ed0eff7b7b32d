using UnityEngine;
using System;

/// <summary>
/// Player progress tables: experience levels 1 to EXP_LEVEL_MAX with the experience each one needs,
/// the HP and stamina caps per level, the starting values Init seeds a fresh profile with, stamina
/// charging, level rewards and punishments, and the levels that unlock the challenge levels and the
/// passive skills. The per-level tables are indexed by the level itself, so they hold
/// EXP_LEVEL_MAX + 1 entries; entry 0 repeats level 1 so that a level read as 0 still gives a
/// usable value.
/// </summary>
[Serializable]
public class PlayerGeneralLogicData
{
	public static string PLAYER_RESOURCE_PATH = "Player/Player";
	
	// flags stored as ints
	public static int TRUE = 1;
	public static int FALSE = 0;
	
	/// <summary>
	/// The user ID of a player the server has not registered yet. The store answers 0 for a
	/// missing UserID as well.
	/// </summary>
	public static int NULL_USER_ID = 0;
	
	// nothing to unlock (UnLock_Type_ID / UnLock_Object_ID)
	public static int NULL_TYPE = 0;
	public static int NULL_OBJECT = 0;
	
	// starting values of a fresh profile
	public static int EXP_Level = 1;
	/// <summary>
	/// Progress toward the next level; a fresh profile starts with none.
	/// </summary>
	public static int EXP_For_Next_Level = 0;
	public static int Hard_Coin_Num = 10;
	public static int Soft_Coin_Num = 500;
	
	public static int EXP_LEVEL_MAX = 30;
	
	/// <summary>
	/// Experience needed to leave each level. At EXP_LEVEL_MAX the stored progress is pinned to
	/// this value.
	/// </summary>
	public static int[] EXP_FOR_EACH_LEVEL =
	{
		100, 100, 168, 252, 352, 468, 600, 748, 912, 1092,
		1288, 1500, 1728, 1972, 2232, 2508, 2800, 3108, 3432, 3772,
		4128, 4500, 4888, 5292, 5712, 6148, 6600, 7068, 7552, 8052,
		8568
	};
	
	public static int[] HP_MAX_VALUE_FOR_EACH_LEVEL =
	{
		100, 100, 110, 120, 130, 140, 150, 160, 170, 180,
		190, 200, 210, 220, 230, 240, 250, 260, 270, 280,
		290, 300, 310, 320, 330, 340, 350, 360, 370, 380,
		390
	};
	
	public static int[] STAMINA_MAX_VALUE_FOR_EACH_LEVEL =
	{
		10, 10, 11, 12, 13, 14, 15, 16, 17, 18,
		19, 20, 21, 22, 23, 24, 25, 26, 27, 28,
		29, 30, 31, 32, 33, 34, 35, 36, 37, 38,
		39
	};
	
	/// <summary>
	/// Seconds for one point of stamina to come back.
	/// </summary>
	public static int STAMINA_CHARGE_TIME = 300;
	
	/// <summary>
	/// A level-up refills stamina to the new cap.
	/// </summary>
	public static bool CHARGE_STAMINA_WHEN_LEVEL_UP = true;
	
	// stamina bought with hard coins: the small pack (also the free one) and the big pack
	public static int STAMINIA_CHARGE_NUM_1 = 10;
	public static int STAMINIA_COST_NUM_1 = 5;
	public static int STAMINIA_CHARGE_NUM_2 = 30;
	public static int STAMINIA_COST_NUM_2 = 12;
	
	/// <summary>
	/// Share of the experience and soft coins kept after losing a level, and after an infinite
	/// level, which always ends by the player falling.
	/// </summary>
	public static float LEVEL_FAILED_PUNISH_RATIO = 0.3f;
	public static float LEVEL_FAILED_PUNISH_RATIO_INFINITE = 0.6f;
	
	public static int LEVEL_UP_AWARD_HARD_COIN = 2;
	
	/// <summary>
	/// Player levels from which the challenge levels show on the map and the passive skills can be
	/// bought (PvP opens at PvPGeneralLogic.PVP_UNLOCK_EXP_LEVEL).
	/// </summary>
	public static int UNLOCK_CHALLENGE_LEVEL_LEVEL = 5;
	public static int UNLOCK_POSSIVE_SKILL_LEVEL = 3;
	
	/// <summary>
	/// The tables are compiled in; this checks that every per-level table covers levels 0 to
	/// EXP_LEVEL_MAX, which the player logic indexes without bounds checks.
	/// </summary>
	public static void LoadFromFile()
	{
		if (EXP_FOR_EACH_LEVEL.Length != EXP_LEVEL_MAX + 1
			|| HP_MAX_VALUE_FOR_EACH_LEVEL.Length != EXP_LEVEL_MAX + 1
			|| STAMINA_MAX_VALUE_FOR_EACH_LEVEL.Length != EXP_LEVEL_MAX + 1)
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
