using UnityEngine;

/// <summary>
/// One level of the map: what LevelGeneralLogicData_V4 lists for it (ID, type, hard level, the
/// level whose completion unlocks it, stage, map location, icon, text keys, scene suite, the label
/// on its map button) and the player's state on it, which MapGeneralLogic_V4 saves as three ints
/// per level: ID, state and progress.
///
/// Progress is a challenge level's current step, from 1 up to its depth and depth + 1 once every
/// step is done; for the repeatable last normal level it counts the rounds played from 0; other
/// levels keep 0.
///
/// States (LevelGeneralLogicData_V4): LOCKED until the parent level is completed, NEW when just
/// opened, DOING while being played (NEW counts as open and playable too), DONE once completed and
/// still playable, END when closed for good, and REMOVE while the last normal level's finished round
/// leaves the map before the next round appears.
/// </summary>
[System.Serializable]
public class LevelMetaData_V4
{
	/// <summary>
	/// Stamina a level costs, by level type (unknown, A, B, challenge, infinite, tutorial).
	/// </summary>
	private static int[] STAMINA_COST_BY_TYPE = {0, 2, 2, 3, 3, 0};
	
	private int _levelID;
	private int _levelType;
	private int _hardLevel;
	private int _parentID;
	private int _stageID;
	private string _location;
	private int _iconType;
	private string _title;
	private string _description;
	private int _sceneID;
	private string _titleOnMap;
	
	private int _levelState;
	private int _challengeProgress;
	
	/// <summary>
	/// location names the map point under the map's "Locations" node. title and description are
	/// text keys ("TEXTnnnn"); titleOnMap is the label printed on the map button. The level starts
	/// LOCKED, a challenge level at step 1 and any other at progress 0.
	/// </summary>
	public LevelMetaData_V4(int levelID, int levelType, int hardLevel, int parentID, int stageID,
		string location, int iconType, string title, string description, int sceneID, string titleOnMap)
	{
		_levelID = levelID;
		_levelType = levelType;
		_hardLevel = hardLevel;
		_parentID = parentID;
		_stageID = stageID;
		_location = location;
		_iconType = iconType;
		_title = title;
		_description = description;
		_sceneID = sceneID;
		_titleOnMap = titleOnMap;
		
		_levelState = LevelGeneralLogicData_V4.LOCKED;
		_challengeProgress = (levelType == LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE) ? 1 : 0;
	}
	
	public virtual int GetLevelID()
	{
		return _levelID;
	}
	
	public virtual int GetLevelType()
	{
		return _levelType;
	}
	
	/// <summary>
	/// The repeatable last normal level switches between types A and B; its icon follows the type,
	/// as the icon types are numbered like the level types.
	/// </summary>
	public virtual void SetLevelType(int levelType)
	{
		_levelType = levelType;
		_iconType = levelType;
	}
	
	public virtual int GetHardLevel()
	{
		return _hardLevel;
	}
	
	public virtual void SetHardLevel(int hardLevel)
	{
		_hardLevel = hardLevel;
	}
	
	public virtual int GetParentID()
	{
		return _parentID;
	}
	
	public virtual int GetStageID()
	{
		return _stageID;
	}
	
	public virtual string GetLocation()
	{
		return _location;
	}
	
	public virtual int GetIconType()
	{
		return _iconType;
	}
	
	public virtual string GetTitle()
	{
		return _title;
	}
	
	public virtual string GetDescription()
	{
		return _description;
	}
	
	public virtual int GetSceneID()
	{
		return _sceneID;
	}
	
	public virtual string GetTitleOnMap()
	{
		return _titleOnMap;
	}
	
	public virtual int GetStaminaCost()
	{
		if (_levelType < 0 || _levelType >= STAMINA_COST_BY_TYPE.Length)
			return 0;
		return STAMINA_COST_BY_TYPE[_levelType];
	}
	
	public virtual int GetLevelState()
	{
		return _levelState;
	}
	
	public virtual void SetLevelState(int levelState)
	{
		_levelState = levelState;
	}
	
	public virtual int GetChallengeProgress()
	{
		return _challengeProgress;
	}
	
	public virtual void SetChallengeProgress(int progress)
	{
		_challengeProgress = progress;
	}
	
	/// <summary>
	/// The round of the repeatable last normal level; kept in the same field as a challenge's step.
	/// </summary>
	public virtual void SetProgress(int progress)
	{
		_challengeProgress = progress;
	}
	
	public virtual bool IsChallengeLevel()
	{
		return _levelType == LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE;
	}
	
	public virtual bool IsLocked()
	{
		return _levelState == LevelGeneralLogicData_V4.LOCKED;
	}
	
	public virtual bool IsNew()
	{
		return _levelState == LevelGeneralLogicData_V4.NEW;
	}
	
	public virtual bool IsDoing()
	{
		return _levelState == LevelGeneralLogicData_V4.DOING || _levelState == LevelGeneralLogicData_V4.NEW;
	}
	
	public virtual bool IsEnd()
	{
		return _levelState == LevelGeneralLogicData_V4.END;
	}
	
	public virtual bool IsRemove()
	{
		return _levelState == LevelGeneralLogicData_V4.REMOVE;
	}
	
	/// <summary>
	/// A challenge level is finished once its progress has passed its depth (or it was closed);
	/// any other level once it has been completed.
	/// </summary>
	public virtual bool IsFinished()
	{
		if (_levelState == LevelGeneralLogicData_V4.END)
			return true;
		if (IsChallengeLevel())
		{
			int index = _levelID - LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0];
			if (index < 0 || index >= LevelGeneralLogicData_V4.CHALLENGE_LEVEL_DEPTH_LIST.Length)
				return false;
			return _challengeProgress > LevelGeneralLogicData_V4.CHALLENGE_LEVEL_DEPTH_LIST[index];
		}
		return _levelState == LevelGeneralLogicData_V4.DONE;
	}
}
