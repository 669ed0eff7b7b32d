/*
 * Builds fixed-layout analytics event records and turns them into byte arrays. Each static
 * Generate method creates a DCEvent and stamps it with the session ID, device type, game version,
 * event ID and time in seconds. It then fills whichever player or event fields that kind uses, and
 * any field left unset stays zero or empty. SerializeToByteArray writes every field in a fixed
 * order through a WriteStream and returns a copy trimmed to the written length. Several numeric
 * fields take different meanings for different event kinds, so the event ID decides how the rest
 * of a record is read.
 */
using System;

[Serializable]
public class DCEvent
{
	//EVENT ID
	static public short ENTER_GAME_EVENT = 10;
	static public short REGIST_EVENT = 20;
	static public short IAP_EVENT = 30;
	static public short CONSUME_EVENT = 40;
	static public short LEAVE_GAME_EVENT = 50;
	static public short LEVEL_END_EVENT = 60;
	static public short LEVEL_UP_EVENT = 70;
	static public short TAKE_FREE_EVENT = 80;
	static public short NOTIFICATION_ENTER_EVENT = 90;
	static public short CHOOSE_SAVE_DATA_EVENT = 100;
	static public short DAILY_ACHEIVEMENT_EVENT = 110;
	/// <summary>
	/// DAILY_AWARD_TYPE and ACHEIVEMENT_TYPE are not event IDs; they are stored in uIAPID to tell
	/// apart the two kinds that share DAILY_ACHEIVEMENT_EVENT.
	/// </summary>
	static public short DAILY_AWARD_TYPE = 1;
	static public short ACHEIVEMENT_TYPE = 2;
	
	//EVENT LEVEL END STATUS
	static short _WIN = 100;
	static short _LOSE = 200;
	static short _DISCONNECT = 300;
	
	/// <summary>
	/// The width of each field, together with the write order in Serialize, shapes the output, so
	/// widening or reordering a field shifts everything written after it.
	/// </summary>
	public short uSessionID;
	public byte uDeviceType;
	public short uGameVer;
	public short uEventID;
	public int uTimeStamp;
	public byte uIAPID;
	public byte uExpLevel;
	/// <summary>
	/// For IAP events this holds the caller's price tier, and for take-free events the granted hard
	/// coin amount, rather than the player's balance.
	/// </summary>
	public int uHCoinNum;
	public int uSCoinNum;
	public short uStamina;
	public byte uConsumeType;
	public short uConsumeID;
	public int uCostSCoin;
	public short uCostHCoin;
	/// <summary>
	/// The six variable-length blocks are filled only by GenerateLevelFinishEvent; every other
	/// event writes them as they were created here.
	/// </summary>
	public VAR_DATA_STRING vCostumeStat;
	public VAR_DATA_STRING vPossiveStat;
	public VAR_DATA_STRING vPossiveGrade;
	public VAR_DATA_STRING vWeaponStat;
	public VAR_DATA_STRING vWeaponGrade;
	public VAR_DATA_STRING vLevelInfo;

	public DCEvent()
	{
		uSessionID = 0;
		uDeviceType = 0;
		uGameVer = 0;
		uEventID = 0;
		uTimeStamp = 0;
		uIAPID = 0;
		uExpLevel = 0;
		uHCoinNum = 0;
		uSCoinNum = 0;
		uStamina = 0;	
		uConsumeType = 0;
		uConsumeID = 0;
		uCostSCoin = 0;
		uCostHCoin = 0;
		// Allocated up front so every event has a non-null block for Serialize to write, even when
		// no data is set.
		vCostumeStat = new VAR_DATA_STRING();
		vPossiveStat = new VAR_DATA_STRING();
		vPossiveGrade = new VAR_DATA_STRING();
		vWeaponStat = new VAR_DATA_STRING();
		vWeaponGrade = new VAR_DATA_STRING();
		vLevelInfo = new VAR_DATA_STRING();
	}

	virtual public void Serialize (WriteStream writeStream)
	{
		// This write order is the record layout; keep it in step with the field list when adding
		// or moving a field.
		writeStream.Serialize(uSessionID);
		writeStream.Serialize(uDeviceType);
		writeStream.Serialize(uGameVer);
		writeStream.Serialize(uEventID);
		writeStream.Serialize(uTimeStamp);
		writeStream.Serialize(uIAPID);
		writeStream.Serialize(uExpLevel);
		writeStream.Serialize(uHCoinNum);
		writeStream.Serialize(uSCoinNum);
		writeStream.Serialize(uStamina);
		writeStream.Serialize(uConsumeType);
		writeStream.Serialize(uConsumeID);
		writeStream.Serialize(uCostSCoin);
		writeStream.Serialize(uCostHCoin);
		writeStream.Serialize(vCostumeStat);
		writeStream.Serialize(vPossiveStat);
		writeStream.Serialize(vPossiveGrade);
		writeStream.Serialize(vWeaponStat);
		writeStream.Serialize(vWeaponGrade);
		writeStream.Serialize(vLevelInfo);
	}
	
	/// <summary>
	/// Reading an event back is not supported; this overload always throws.
	/// </summary>
	virtual public void Serialize (ReadStream readStream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	virtual public byte[] SerializeToByteArray()
	{
		// The array is one byte longer than the limit given to WriteStream. Only GetLen() bytes
		// are copied out, so the result holds just what Serialize wrote.
		byte[] buf = new byte[NetworkConstants.MAX_PACKET_SIZE + 1];
		WriteStream writeStream = new WriteStream(buf, (uint)NetworkConstants.MAX_PACKET_SIZE);
		this.Serialize(writeStream);
		byte[] realmByteArray = new byte[writeStream.GetLen()];
		Array.Copy(writeStream.GetBuf(), 0, realmByteArray, 0, realmByteArray.Length);
		return realmByteArray;
	}
	
	static public DCEvent GenerateEnterGameEvent()
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		eventObj.uEventID = ENTER_GAME_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		// Values are narrowed by plain casts, so an EXP level above 255 or stamina above 32767
		// wraps instead of failing.
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		eventObj.uHCoinNum = PlayerGeneralLogic.GetHardCoinNum();
		eventObj.uSCoinNum = PlayerGeneralLogic.GetSoftCoinNum();
		eventObj.uStamina = (short)PlayerGeneralLogic.GetStamina();
		
		return eventObj;
	}
	
	static public DCEvent GenerateLeaveGameEvent()
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		// Carries the same snapshot as the enter-game event; only the event ID differs.
		eventObj.uEventID = LEAVE_GAME_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		eventObj.uHCoinNum = PlayerGeneralLogic.GetHardCoinNum();
		eventObj.uSCoinNum = PlayerGeneralLogic.GetSoftCoinNum();
		eventObj.uStamina = (short)PlayerGeneralLogic.GetStamina();
		
		return eventObj;
	}
	
	/// <summary>
	/// The balances are not read here: uSCoinNum stays zero, uHCoinNum carries priceTier, and the
	/// IAP ID is narrowed to a byte.
	/// </summary>
	static public DCEvent GenerateIAPEvent(int IAPID, int priceTier)
	{
		DCEvent eventObj = new DCEvent();
		eventObj.uIAPID = (byte)IAPID;
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		eventObj.uEventID = IAP_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		
		eventObj.uStamina = (short)PlayerGeneralLogic.GetStamina();
		
		eventObj.uHCoinNum = priceTier;
		
		return eventObj;
	}
	
	/// <summary>
	/// Snapshots balances and stamina, then records the spend. consumeType is narrowed to a byte,
	/// consumeID to a short and hard to a short, while soft stays an int.
	/// </summary>
	static public DCEvent GenerateConsumeEvent(int consumeType,
											   int consumeID,
											   int soft,
											   int hard)
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		eventObj.uEventID = CONSUME_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		eventObj.uHCoinNum = PlayerGeneralLogic.GetHardCoinNum();
		eventObj.uSCoinNum = PlayerGeneralLogic.GetSoftCoinNum();
		eventObj.uStamina = (short)PlayerGeneralLogic.GetStamina();
		
		eventObj.uConsumeType = (byte)consumeType;
		eventObj.uConsumeID = (short)consumeID;
		eventObj.uCostSCoin = soft;
		eventObj.uCostHCoin = (short)hard;

		return eventObj;
	}
	
	static public DCEvent GenerateRegisterEvent()
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		// Only the five header fields are set; level, balances and stamina stay zero.
		eventObj.uEventID = REGIST_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		
		return eventObj;	
	}
	
	/// <summary>
	/// Packs a level result into the consume fields: level type, hard level, level time and a
	/// 100/200/300 status code. It also attaches serialized costume, passive and weapon state. For
	/// PvP the level type is offset by PVP_LEVEL_ID before being narrowed to a byte.
	/// </summary>
	static public DCEvent GenerateLevelFinishEvent(int status, LevelDesignGatheredData levelData, bool isPvP)
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		eventObj.uEventID = LEVEL_END_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		eventObj.uHCoinNum = PlayerGeneralLogic.GetHardCoinNum();
		eventObj.uSCoinNum = PlayerGeneralLogic.GetSoftCoinNum();
		eventObj.uStamina = (short)PlayerGeneralLogic.GetStamina();
		
		//Game Stat
		if(isPvP)
			eventObj.uConsumeType = (byte)(levelData.levelType + LevelGeneralLogicData_V4.PVP_LEVEL_ID);
		else
			eventObj.uConsumeType = (byte)levelData.levelType;
		
		eventObj.uConsumeID = (short)levelData.hardLevel;
		eventObj.uCostSCoin = levelData.levelTime;
		
		// Any status other than LEVEL_END_WIN or LEVEL_END_LOSE is recorded as 300.
		if(status == LevelManager.LEVEL_END_WIN)
			eventObj.uCostHCoin = _WIN;
		else if(status == LevelManager.LEVEL_END_LOSE)
			eventObj.uCostHCoin = _LOSE;
		else
			eventObj.uCostHCoin = _DISCONNECT;
		
		//Game State
		byte[] buf;
		
		// Each block's length is cast to short before SetData, so every serialized state must stay
		// within that range.
		buf = CostumeGeneralLogic.SerializeToByteArray();
		eventObj.vCostumeStat.SetData(buf, (short)buf.Length);
		buf = PossiveGeneralLogic.SerializeStateToByteArray();
		eventObj.vPossiveStat.SetData(buf, (short)buf.Length);
		buf = PossiveGeneralLogic.SerializeGradeToByteArray();
		eventObj.vPossiveGrade.SetData(buf, (short)buf.Length);
		buf = WeaponGeneralLogic.SerializeStateToByteArray();
		eventObj.vWeaponStat.SetData(buf, (short)buf.Length);
		buf = WeaponGeneralLogic.SerializeGradeToByteArray();
		eventObj.vWeaponGrade.SetData(buf, (short)buf.Length);
		
		// Level data is attached only in PvP and only where Unity's Network.isServer is true;
		// otherwise vLevelInfo stays empty.
		if(isPvP && UnityEngine.Network.isServer)
		{
			buf = levelData.SerializeToByteArray();
			eventObj.vLevelInfo.SetData(buf, (short)buf.Length);
		}
		
		return eventObj;
	}
	
	static public DCEvent GenerateLevelUpEvent()
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		// Carries the same snapshot as the enter-game event, tagged LEVEL_UP_EVENT.
		eventObj.uEventID = LEVEL_UP_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		eventObj.uHCoinNum = PlayerGeneralLogic.GetHardCoinNum();
		eventObj.uSCoinNum = PlayerGeneralLogic.GetSoftCoinNum();
		eventObj.uStamina = (short)PlayerGeneralLogic.GetStamina();
		
		return eventObj;	
	}
	
	static public DCEvent GenerateTakeFreeEvent(int hardCoinNum)
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		eventObj.uEventID = TAKE_FREE_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		eventObj.uStamina = (short)PlayerGeneralLogic.GetStamina();
		
		// uHCoinNum carries the granted amount rather than the balance, and uSCoinNum stays zero.
		eventObj.uHCoinNum = hardCoinNum;
		
		return eventObj;	
	}
	
	static public DCEvent GenerateNotificationEnterEvent(bool isLocal)
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		eventObj.uEventID = NOTIFICATION_ENTER_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		// isLocal is encoded with the level status codes, 100 when true and 200 when false;
		// balances and stamina are not recorded.
		if(isLocal)
			eventObj.uCostHCoin = _WIN;
		else
			eventObj.uCostHCoin = _LOSE;
		
		return eventObj;	
	}
	
	static public DCEvent GenerateSaveDataEvent(bool isLocal)
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		eventObj.uEventID = CHOOSE_SAVE_DATA_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uExpLevel = (byte)PlayerGeneralLogic.GetEXPLevel();
		if(isLocal)
			eventObj.uCostHCoin = _WIN;
		else
			eventObj.uCostHCoin = _LOSE;
		
		return eventObj;	
	}
	
	static public DCEvent GenerateDailyAwardEvent(int day)
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		// Daily award and achievement events share one event ID. uIAPID holds the subtype (1
		// here), uConsumeType holds the day narrowed to a byte, and uConsumeID is always 1.
		eventObj.uEventID = DAILY_ACHEIVEMENT_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		eventObj.uIAPID = (byte)DAILY_AWARD_TYPE;
		eventObj.uConsumeType = (byte)day;
		eventObj.uConsumeID = 1;			
		
		return eventObj;
	}
	
	static public DCEvent GenerateAcheivementEvent(int id)
	{
		DCEvent eventObj = new DCEvent();
		
		eventObj.uSessionID = DataCollectManager.GetSessionID();
		eventObj.uDeviceType = (byte)GlobalVars.GetDeviceType();
		eventObj.uGameVer = GlobalVars.GetGameVersionShort();
		eventObj.uEventID = DAILY_ACHEIVEMENT_EVENT;
		eventObj.uTimeStamp = GlobalVars.GetTimeDateInSecs();
		// Same layout as the daily award event, with subtype 2 and the achievement ID in
		// uConsumeType.
		eventObj.uIAPID = (byte)ACHEIVEMENT_TYPE;
		eventObj.uConsumeType = (byte)id;
		eventObj.uConsumeID = 1;			
		
		return eventObj;
	}
}
