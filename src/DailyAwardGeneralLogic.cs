/*
 * Tracks a daily login award streak in saved game data: the streak day count, the time of the last
 * claim, and a server time string that SetServerTime supplies. A new award day starts at 06:00
 * local time. CountAwardDays compares the last claim against today's and yesterday's reset times
 * to decide whether to grant nothing, continue the streak or restart it at day 1. TryToGetAward
 * uses that count to open the award dialog.
 */
using System;

[Serializable]
public class DailyAwardGeneralLogic
{
	/// <summary>
	/// Kept only in memory; it is not one of the saved keys, so it is reset on every run.
	/// </summary>
	private static int _connectionStatus = DailyAwardGeneralLogicData.IDLE;

	private const int _keyNum = 3;
	private static string[] _keyList = new string[]
	{
		"GetAwardDays",
		"LastGetAwardTime",
		"ServerTime",
	};

	public static void Init()
	{
		if (!LanraRaGameData.GetInstance().HasKey("GetAwardDays"))
		{
			LanraRaGameData.GetInstance().SetInt("GetAwardDays", 1);
		}
		if (!LanraRaGameData.GetInstance().HasKey("LastGetAwardTime"))
		{
			// Starting from DateTime.MinValue makes the first CountAwardDays call see an old
			// claim, so it returns day 1.
			LanraRaGameData.GetInstance().SetString("LastGetAwardTime", DateTime.MinValue.ToString());
		}
		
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

	public static int GetGetAwardDays()
	{
		if (!LanraRaGameData.GetInstance().HasKey("GetAwardDays"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		return LanraRaGameData.GetInstance().GetInt("GetAwardDays");
	}

	public static void SetGetAwardDays(int days)
	{
		if (!LanraRaGameData.GetInstance().HasKey("GetAwardDays"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		LanraRaGameData.GetInstance().SetInt("GetAwardDays", days);

		Save();
	}

	public static DateTime GetLastGetAwardTime()
	{
		if (!LanraRaGameData.GetInstance().HasKey("LastGetAwardTime"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}

		return DateTime.Parse(LanraRaGameData.GetInstance().GetString("LastGetAwardTime"));
	}

	public static void SetLastGetAwardTime(DateTime time)
	{
		if (!LanraRaGameData.GetInstance().HasKey("LastGetAwardTime"))
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		LanraRaGameData.GetInstance().SetString("LastGetAwardTime", time.ToString());

		Save();
	}

	/// <summary>
	/// Moves the boundary back a day before 06:00. For example, 05:30 on the 10th gives a reset
	/// time of 06:00 on the 9th, while 07:00 on the 10th gives 06:00 on the 10th.
	/// </summary>
	public static DateTime TodayResetTime(DateTime now)
	{
		var resetTime = new DateTime(now.Year, now.Month, now.Day, 
			                         6, 0, 0);

		return (now.Hour >= 6) ? resetTime
							   : resetTime.AddDays(-1);
	}

	public static DateTime YesterdayResetTime(DateTime now) { return TodayResetTime(now).AddDays(-1); }
	
	public static void TryToGetAward()
	{
		var days = CountAwardDays();
		// The tag lookup stops a second dialog from opening while one already exists.
		if (days > 0 && UnityEngine.GameObject.FindWithTag("DailyAwardDialog") == null)
		{
			var dialog = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(DailyAwardGeneralLogicData.DAILY_AWARD_DIALOG_PATH));
			dialog.name = "DailyAwardDialog";
		}
	}

	// 需要从服务器拿到服务器的时间之后才能执行
	public static int CountAwardDays()
	{
		// note: 有时还未拿到服务器时间
		if (!LanraRaGameData.GetInstance().HasKey("ServerTime"))
		{
			return 0;
		}

		var today = DateTime.Parse(LanraRaGameData.GetInstance().GetString("ServerTime"));
		var days = 0;
		
		var todayReset = TodayResetTime(today);
		var yesterdayReset = YesterdayResetTime(today);
		var lastGet = GetLastGetAwardTime();
		// A return of 0 means the award was already claimed since today's reset. A claim at or
		// after yesterday's reset continues the streak, and the count wraps to 1 after
		// DAILY_AWARD_NUM. An older claim restarts the streak at 1.
		if (DateTime.Compare(todayReset, lastGet) > 0)
		{
			if (DateTime.Compare(yesterdayReset, lastGet) <= 0)
			{
				days = GetGetAwardDays() + 1;
				if (days > DailyAwardGeneralLogicData.DAILY_AWARD_NUM)
				{
					days = 1;
				}
			}
			else
			{
				days = 1;
			}
		}

		return days;
	}

	/// <summary>
	/// Turns Unix seconds into local time and stores it as a string for CountAwardDays to parse. It
	/// does not call Save itself.
	/// </summary>
	public static void SetServerTime(int time)
	{
		var start = new DateTime(1970, 1, 1, 0, 0, 0);
		var utcTime = DateTime.SpecifyKind(start.AddSeconds(time), DateTimeKind.Utc);
		utcTime = utcTime.ToLocalTime();
		LanraRaGameData.GetInstance().SetString("ServerTime", utcTime.ToString());		
	}

	public static void SetConnectionStatus(int status) { _connectionStatus = status; }
	public static int GetConnectionStatus() { return _connectionStatus; }
}
