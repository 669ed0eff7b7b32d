using UnityEngine;

/// <summary>
/// PvP daily missions. Each day brings DAILY_MISSION_NUM missions in a row; mission n asks for
/// DAILY_MISSION_GAME_TIME_NUM[n] PvP wins and pays DAILY_MISSION_AWARD_NUM[n] medals (hard coins).
/// Both lists are indexed by the day's overall progress, which reaches DAILY_MISSION_NUM once every
/// mission is done, so they hold one more entry than there are missions: the last one repeats the
/// final mission for the dialogs that still show it.
/// </summary>
[System.Serializable]
public class PvPGeneralLogicData
{
	public static int DAILY_MISSION_NUM = 3;
	
	/// <summary>
	/// Length of a mission day in seconds, the unit of the server time SyncTimeSession hands to
	/// PvPGeneralLogic.SetDailyMissionTime.
	/// </summary>
	public static int DAILY_MISSION_TIME_INTERVAL = 86400;
	
	public static int[] DAILY_MISSION_GAME_TIME_NUM = {1, 3, 5, 5};
	
	public static int[] DAILY_MISSION_AWARD_NUM = {1, 2, 3, 3};
}
