/*
 * Keeps the player's PvP state in the LanraRaGameData key-value store: the remote opponent's
 * identity and loadout, the last match result, daily-mission progress and a few UI choices. The
 * loadout arrays are written through PlayerPrefsX. Init must run first, because it seeds a default
 * for every missing key and the array getters throw while their keys are absent. Most setters save
 * at once. SetWin counts wins toward the current mission, and TakeCurrentDailyMissionAward pays
 * that mission and moves to the next. IsDailyMissionFinishedAll, called from SetWin, starts a
 * fresh set once the time given to SetDailyMissionTime crosses into a later day.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PvPGeneralLogic
{
	[NonSerialized]
	public static int PVP_UNLOCK_EXP_LEVEL = 3;
	[NonSerialized]
	public static float NPC_HP_ADD_ON_RATIO = 1f;
	[NonSerialized]
	public static float NPC_ATK_ADD_ON_RATIO = 0.1f;
	[NonSerialized]
	public static float NPC_EXP_ADD_ON_RATIO = 0.9f;
	[NonSerialized]
	public static float MONEY_ADD_ON_RATIO = .9f;
	
	/// <summary>
	/// Current time for the daily-mission day count, held only in memory. SetDailyMissionTime
	/// supplies it and Init zeroes it, so the day arithmetic needs a real time set after Init.
	/// </summary>
	[NonSerialized]
	private static int _dailyMissionTime = 0;
	
	/// <summary>
	/// Runtime switches that are not persisted. With PVP_SHOW_DAILY_BONUS off,
	/// IsDailyMissionFinishedAll reports everything finished, which stops SetWin from counting
	/// progress.
	/// </summary>
	[NonSerialized]
	public static bool PVP_SHOW_TUTORIAL = false;
	[NonSerialized]
	public static bool PVP_SHOW_DAILY_BONUS = false;
	[NonSerialized]
	public static bool REMOTE_LEVEL_START = false;
	
	/// <summary>
	/// DeleteAll loops to this count rather than to the array length, so it must equal the number
	/// of entries in _keyList; both are 14 here.
	/// </summary>
	[NonSerialized]
	private static int _keyNum = 14;
	[NonSerialized]
	private static string[] _keyList = {
		"PvP_RemotePlayerID",
		"PvP_RemotePlayerExpLevel",
		
		"PvP_ClothEquiped",
		"PvP_WeaponEquiped",
		"PvP_WeaponGrade",
		"PvP_PossiveState",
		"PvP_PossiveGrade",
		
		"Win",
		"DailyMissionOverallProgress",
		"DailyMissionSingleProgress",
		"DailyMissionStartTime",
		"DailyMissionLastDay",
		"LastCreateRoomWindow",
		"PvP_RemotePlayerNickname",
	};
	
	/// <summary>
	/// Writes defaults only for keys that are missing, so existing progress survives repeated
	/// calls. A new opponent ID starts at NULL_USER_ID, the last result starts as a win (1) and the
	/// create-room window starts at 1.
	/// </summary>
	public static void Init()
	{
		_dailyMissionTime = 0;
		
		if( !LanraRaGameData.GetInstance().HasKey("PvP_RemotePlayerID") )
			LanraRaGameData.GetInstance().SetInt("PvP_RemotePlayerID", PlayerGeneralLogicData.NULL_USER_ID );
		if( !LanraRaGameData.GetInstance().HasKey("PvP_RemotePlayerNickname") )
			LanraRaGameData.GetInstance().SetString("PvP_RemotePlayerNickname", string.Empty );
		if( !LanraRaGameData.GetInstance().HasKey("PvP_RemotePlayerExpLevel") )
			LanraRaGameData.GetInstance().SetInt("PvP_RemotePlayerExpLevel", 0 );
		
		if( !LanraRaGameData.GetInstance().HasKey("PvP_ClothEquiped") )
		{
			// Arrays hold one more element than the item count so items can be addressed by their
			// 1-based number; element 0 keeps its default 0.
			int[] list = new int[ CostumeGeneralLogicData.COSTUME_TYPE_NUM + 1 ];
			for(int i = 1; i <= CostumeGeneralLogicData.COSTUME_TYPE_NUM; i++)
				list[i] = 0;
			
			PlayerPrefsX.SetIntArray("PvP_ClothEquiped", list);
		}
		if( !LanraRaGameData.GetInstance().HasKey("PvP_WeaponEquiped") )
		{
			int[] list = new int[ WeaponGeneralLogicData.WEAPON_NUM + 1 ];
			for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++)
				list[i] = WeaponGeneralLogicData.LOCKED;
			
			PlayerPrefsX.SetIntArray("PvP_WeaponEquiped", list);
		}
		if( !LanraRaGameData.GetInstance().HasKey("PvP_WeaponGrade") )
		{
			int[] list = new int[ WeaponGeneralLogicData.WEAPON_NUM + 1 ];
			for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++)
				list[i] = 0;
			
			PlayerPrefsX.SetIntArray("PvP_WeaponGrade", list);
		}
		
		if( !LanraRaGameData.GetInstance().HasKey("PvP_PossiveState") )
		{
			int[] list = new int[ PossiveGeneralLogicData.POSSIVE_NUM + 1 ];
			for(int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
				list[i] = PossiveGeneralLogicData.LOCKED;
			
			PlayerPrefsX.SetIntArray("PvP_PossiveState", list);
		}
		if( !LanraRaGameData.GetInstance().HasKey("PvP_PossiveGrade") )
		{
			int[] list = new int[ PossiveGeneralLogicData.POSSIVE_NUM + 1 ];
			for(int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++)
				list[i] = 0;
			
			PlayerPrefsX.SetIntArray("PvP_PossiveGrade", list);
		}
		
		if( !LanraRaGameData.GetInstance().HasKey("Win") )
			LanraRaGameData.GetInstance().SetInt("Win", 1 );
			
		if( !LanraRaGameData.GetInstance().HasKey("DailyMissionOverallProgress") )
			LanraRaGameData.GetInstance().SetInt("DailyMissionOverallProgress", 0);
		
		if( !LanraRaGameData.GetInstance().HasKey("DailyMissionSingleProgress") )
			LanraRaGameData.GetInstance().SetInt("DailyMissionSingleProgress", 0);
			
		if( !LanraRaGameData.GetInstance().HasKey("DailyMissionStartTime") )
			LanraRaGameData.GetInstance().SetInt("DailyMissionStartTime", 0);
		
		if( !LanraRaGameData.GetInstance().HasKey("DailyMissionLastDay") )
			LanraRaGameData.GetInstance().SetInt("DailyMissionLastDay", 0);
		
		if( !LanraRaGameData.GetInstance().HasKey("LastCreateRoomWindow") )
			LanraRaGameData.GetInstance().SetInt("LastCreateRoomWindow", 1);
		
		Save();
	}
	
	public static void Save()
	{
		LanraRaGameData.GetInstance().Serialize();
	}
	
	/// <summary>
	/// Removes only the PvP keys named in _keyList and saves. Init must run again before the array
	/// getters are used, since they throw once their keys are gone.
	/// </summary>
	public static void DeleteAll()
	{
		for(int i = 0; i < _keyNum; i++)
			LanraRaGameData.GetInstance().RemoveKey( _keyList[i] );
		
		Save();
	}
	
	public static int GetRemotePlayerID()
	{
		return LanraRaGameData.GetInstance().GetInt("PvP_RemotePlayerID");
	}
	public static void SetRemotePlayerID( int emenyID )
	{
		LanraRaGameData.GetInstance().SetInt("PvP_RemotePlayerID", emenyID );
		
		Save();
	}
	
	public static string GetRemotePlayerNickName()
	{
		return LanraRaGameData.GetInstance().GetString("PvP_RemotePlayerNickname");
	}
	public static void SetRemotePlayerNickName( string name )
	{
		LanraRaGameData.GetInstance().SetString("PvP_RemotePlayerNickname", name );
		
		Save();
	}
	
	public static int GetRemotePlayerExpLevel()
	{
		return LanraRaGameData.GetInstance().GetInt("PvP_RemotePlayerExpLevel");
	}
	public static void SetRemotePlayerExpLevel( int expLevel )
	{
		LanraRaGameData.GetInstance().SetInt("PvP_RemotePlayerExpLevel", expLevel );
		
		Save();
	}
	
	public static int[] GetClothEquipedList()
	{
		if( !LanraRaGameData.GetInstance().HasKey("PvP_ClothEquiped") )
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		
		return PlayerPrefsX.GetIntArray("PvP_ClothEquiped");
	}
	public static void SetClothEquipedList( int[] clothList )
	{
		PlayerPrefsX.SetIntArray("PvP_ClothEquiped", clothList);
		
		Save();
	}
	
	public static int[] GetWeaponEquipedList()
	{
		if( !LanraRaGameData.GetInstance().HasKey("PvP_WeaponEquiped") )
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		
		return PlayerPrefsX.GetIntArray("PvP_WeaponEquiped");
	}
	public static void SetWeaponEquipedList( int[] weaponList )
	{
		PlayerPrefsX.SetIntArray("PvP_WeaponEquiped", weaponList);
		
		Save();
	}
	public static int[] GetWeaponGradeList()
	{
		if( !LanraRaGameData.GetInstance().HasKey("PvP_WeaponGrade") )
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		
		return PlayerPrefsX.GetIntArray("PvP_WeaponGrade");
	}
	public static void SetWeaponGradeList( int[] weaponGradeList )
	{
		PlayerPrefsX.SetIntArray("PvP_WeaponGrade", weaponGradeList);
		
		Save();
	}
	
	public static int[] GetPossiveStateList()
	{
		if( !LanraRaGameData.GetInstance().HasKey("PvP_PossiveState") )
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		return PlayerPrefsX.GetIntArray("PvP_PossiveState");
	}
	public static void SetPossiveStateList( int[] possiveList )
	{
		PlayerPrefsX.SetIntArray("PvP_PossiveState", possiveList);
		
		Save();
	}
	
	public static void SetPossiveGradeList( int[] possiveGradeList )
	{
		PlayerPrefsX.SetIntArray("PvP_PossiveGrade", possiveGradeList);
		
		Save();
	}
	
	public static int[] GetPossiveGradeList()
	{
		if( !LanraRaGameData.GetInstance().HasKey("PvP_PossiveGrade") )
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		return PlayerPrefsX.GetIntArray("PvP_PossiveGrade");
	}
	
	public static bool GetWin()
	{
		return LanraRaGameData.GetInstance().GetInt("Win") == 1 ? true : false;
	}
	/// <summary>
	/// A loss only records 0. A win records 1 and, while today's missions are open, adds one to the
	/// single-mission counter, capped at the current mission's target. For example, with a target
	/// of 3 and a count of 2 the win makes it 3, and later wins leave it at 3 until the award is
	/// taken.
	/// </summary>
	public static void SetWin( bool win )
	{
		if( win )
		{
			LanraRaGameData.GetInstance().SetInt("Win", 1 );
			
			// IsDailyMissionFinishedAll runs first and may reset both counters for a new day, so
			// the progress read after it belongs to the current day.
			if( !IsDailyMissionFinishedAll() && 
			 	LanraRaGameData.GetInstance().GetInt("DailyMissionSingleProgress") < PvPGeneralLogicData.DAILY_MISSION_GAME_TIME_NUM[ LanraRaGameData.GetInstance().GetInt("DailyMissionOverallProgress") ] )
				LanraRaGameData.GetInstance().SetInt("DailyMissionSingleProgress", LanraRaGameData.GetInstance().GetInt("DailyMissionSingleProgress") + 1);
		}
		else
			LanraRaGameData.GetInstance().SetInt("Win", 0 );
		
		Save();
	}
	
	/// <summary>
	/// The target is looked up by the overall counter, which is the index of the mission now in
	/// play.
	/// </summary>
	public static bool IsCurrentDailyMissionFinished()
	{
		if( LanraRaGameData.GetInstance().GetInt("DailyMissionSingleProgress")  >= PvPGeneralLogicData.DAILY_MISSION_GAME_TIME_NUM[ LanraRaGameData.GetInstance().GetInt("DailyMissionOverallProgress") ] )
			return true;
		return false;
	}
	
	/// <summary>
	/// Pays only when the counter equals the target exactly. It then advances the overall counter
	/// without clearing the single counter, so wins accumulate across the day: with targets 3 and
	/// 5, reaching 3 pays the first award and two more wins complete the second. Saves even when
	/// nothing was paid.
	/// </summary>
	public static void TakeCurrentDailyMissionAward()
	{
		if( LanraRaGameData.GetInstance().GetInt("DailyMissionSingleProgress") == PvPGeneralLogicData.DAILY_MISSION_GAME_TIME_NUM[ LanraRaGameData.GetInstance().GetInt("DailyMissionOverallProgress") ])
		{
			int medalNum = PvPGeneralLogicData.DAILY_MISSION_AWARD_NUM[ LanraRaGameData.GetInstance().GetInt("DailyMissionOverallProgress") ];
			PlayerGeneralLogic.IncreaseHardCoinNum( medalNum );
			DataCollectManager.AddEvent(DCEvent.GenerateTakeFreeEvent(medalNum));
			LanraRaGameData.GetInstance().SetInt("DailyMissionOverallProgress", LanraRaGameData.GetInstance().GetInt("DailyMissionOverallProgress") + 1) ; 
			
			// The sound plays only when the lobby manager object is in the scene; elsewhere the
			// award is granted silently.
			if( GameObject.Find("MultiPlayerGameLobbyManager") != null )
				((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager))).GetUIAudioManager().PlaySoundByID( AudioData.UI_GENERAL_BUY_SOUND_ID );
		}
		
		Save();
	}
	/// <summary>
	/// Doubles as the daily rollover. Besides answering, it may write and save fresh counters, so a
	/// caller that only queries can still change stored state.
	/// </summary>
	public static bool IsDailyMissionFinishedAll()
	{
		if( !PVP_SHOW_DAILY_BONUS )
			return true;
		
		if( !LanraRaGameData.GetInstance().HasKey("DailyMissionStartTime") )
			throw new Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		
		// A zero start is replaced by the current time. While that time is itself 0, the start
		// stays 0 and is re-anchored on a later call.
		if( LanraRaGameData.GetInstance().GetInt("DailyMissionStartTime") == 0 )
			LanraRaGameData.GetInstance().SetInt("DailyMissionStartTime", _dailyMissionTime);
		
		// Days since the start, by integer division. With an interval of 86400, a start of 1000
		// and a time of 173800, the gap is 172800 and the day is 2. Division truncates toward
		// zero, so a gap slightly below zero still counts as day 0.
		int _timeGap = _dailyMissionTime - LanraRaGameData.GetInstance().GetInt("DailyMissionStartTime");
		int _currentDay = _timeGap / PvPGeneralLogicData.DAILY_MISSION_TIME_INTERVAL;
		
		// Any later day, even after skipped days, resets both counters and records that day, so
		// unfinished missions from earlier days are dropped.
		if( _currentDay > LanraRaGameData.GetInstance().GetInt("DailyMissionLastDay") )		//reach new day for new mmission
		{
			LanraRaGameData.GetInstance().SetInt("DailyMissionLastDay", _currentDay );
			LanraRaGameData.GetInstance().SetInt("DailyMissionOverallProgress", 0);
			LanraRaGameData.GetInstance().SetInt("DailyMissionSingleProgress", 0);
			
			Save();
			return false;		//cannot be all finished because new mission is generated now
		}
		else if( _currentDay != LanraRaGameData.GetInstance().GetInt("DailyMissionLastDay") )		//back to a date before mission started
			return true;
		else
		{
			// On the same day, all missions are finished once the overall counter reaches
			// DAILY_MISSION_NUM; a day below the stored one has already returned true.
			return LanraRaGameData.GetInstance().GetInt("DailyMissionOverallProgress") >= PvPGeneralLogicData.DAILY_MISSION_NUM ? true : false;
		}
	}
	
	public static int GetDailyMissionOverallProgress()
	{
		return LanraRaGameData.GetInstance().GetInt("DailyMissionOverallProgress");
	}

	public static int GetDailyMissionSingleProgress()
	{
		return LanraRaGameData.GetInstance().GetInt("DailyMissionSingleProgress");
	}

	/// <summary>
	/// Unlike the other setters this does not call Save, so the value is persisted only by a later
	/// save.
	/// </summary>
	public static void SetLastCreateRoomWindow( int lastWindow )
	{
		LanraRaGameData.GetInstance().SetInt("LastCreateRoomWindow", lastWindow );
	}
	public static int GetLastCreateRoomWindow()
	{
		return LanraRaGameData.GetInstance().GetInt("LastCreateRoomWindow");
	}
	
	public static void SetDailyMissionTime( int time )
	{
		_dailyMissionTime = time;
	}
	
	/// <summary>
	/// The opponent's network handle and the just-complete flag live only in memory; Init and
	/// DeleteAll do not touch them.
	/// </summary>
	[NonSerialized]
	private static NetworkPlayer _remotePlayer;
	public static void SetRemoteNetworkPlayer( NetworkPlayer player )
	{
		_remotePlayer = player;
	}
	public static NetworkPlayer GetRemoteNetworkPlayer()
	{
		return _remotePlayer;
	}
	
	[NonSerialized]
	private static bool _justComplete = false;
	public static void SetJustComplete(bool comp)
	{
		_justComplete = comp;
	}
	public static bool GetJustComplete()
	{
		return _justComplete;
	}
}
