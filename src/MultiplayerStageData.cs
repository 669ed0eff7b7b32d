/*
 * Carries the stage chosen for a multiplayer room and turns it into a single separator-joined
 * string and back. Serialize writes six fields in a fixed order, and Load reads them in the same
 * order, accepting strings that end right after the seed.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiplayerStageData {
	public static int LENGTH = 6;
	public static string DATA_SPLIT = "|";

	public int stageType;
	public int stageLevel;
	public int stageLevelID;
	public string stageNickname;
	public bool onlyFriend;
	public int randSeed;

	/// <summary>
	/// Starts with an unknown stage type and a seed of 0 until Load fills it.
	/// </summary>
	public MultiplayerStageData() {
		this.stageType = LevelGeneralLogicData_V4.LEVEL_TYPE_UNKNOWN;
	}

	public MultiplayerStageData(int stageType_, int stageLevel_, int stageLevelID_, string stageNickname_, bool onlyFriend_) {
		this.stageType = stageType_;
		this.stageLevel = stageLevel_;
		this.stageLevelID = stageLevelID_;
		this.stageNickname = stageNickname_;
		this.onlyFriend = onlyFriend_;
		this.randSeed = LDRandom.GenerateRandomSeed();
	}

	public virtual string Serialize() {
		// Field order is type, level, seed, level ID, nickname, friends-only, and Load must match
		// it; a bool prints as True or False, so type 2, level 5, seed 99, ID 5 and an empty
		// nickname give "2|5|99|5||False".
		return stageType + DATA_SPLIT + stageLevel + DATA_SPLIT + randSeed + DATA_SPLIT + stageLevelID + DATA_SPLIT + stageNickname + DATA_SPLIT + onlyFriend;
	}

	public virtual void Load(string s) {
		// Splits on the separator's first character; the first three fields are required, and
		// int.Parse throws if one is missing or not a number.
		string[] splitted = s.Split(DATA_SPLIT[0]);
        this.stageType = int.Parse(splitted[0]);
        this.stageLevel = int.Parse(splitted[1]);
        this.randSeed = int.Parse(splitted[2]);

        int tmpNum;
        // A missing or non-numeric level ID falls back to the stage level, so "1|3|42" gives level
        // ID 3 and leaves nickname and friends-only as they were.
        if(splitted.Length > 3 && int.TryParse(splitted[3], out tmpNum))
			this.stageLevelID = tmpNum;
        else
        	this.stageLevelID = this.stageLevel;
        if(splitted.Length > 4) {
        	this.stageNickname = splitted[4];
        }
        if(splitted.Length > 5) {
        	this.onlyFriend = bool.Parse(splitted[5]);
        }
	}

	public static MultiplayerStageData FromString(string s) {
		MultiplayerStageData stageData = new MultiplayerStageData();
		stageData.Load(s);
		return stageData;
	}
}
