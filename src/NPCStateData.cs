using UnityEngine;

/// <summary>
/// Life states shared by NPCs and bosses. The values match the state constants BaseNPC keeps for
/// itself (BORN 0, RUN 1, ATTACK 2, DIE 3), so a state can index a per-state table such as
/// STATE_TIME_INTERVAL.
/// </summary>
[System.Serializable]
public class NPCStateData
{
	public static int BORN = 0;
	public static int RUN = 1;
	public static int ATTACK = 2;
	public static int DIE = 3;
}
