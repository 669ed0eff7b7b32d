using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The challenge level: a time challenge in a closed arena, run by the level script machine.
/// Each round spawns its NPCs and must be cleared before the round's countdown runs out; time
/// left over is carried into the next round. Running out of time fails the level, clearing the
/// last round wins it. The hard level (the challenge's progress plus its offset) picks the NPC
/// types, elites and drops.
/// </summary>
[System.Serializable]
public class LevelDesignChallenge1 : BaseLevelDesignExt
{
	[System.NonSerialized]
	private static int ARENA_RIGHT_X = 1600;
	[System.NonSerialized]
	private static int SPAWN_LEFT_X = 200;
	[System.NonSerialized]
	private static int SPAWN_RIGHT_X = 1400;
	/// <summary>
	/// Seconds of each round (index = round); later rounds use the last entry.
	/// </summary>
	[System.NonSerialized]
	private static int[] ROUND_TIME_LIST = new int[]{ 0, 25, 30, 35, 40, 45 };
	/// <summary>
	/// Seconds between clearing the last round and the end of the level.
	/// </summary>
	[System.NonSerialized]
	private static float WIN_DELAY = 1.5f;

	/// <summary>
	/// sna n: n plain NPCs; snb n: n NPCs with one elite attribute; snc n: n strong elites;
	/// sc n: n ammo containers (see BaseLevelDesignExt.MachineCore0 for the rest).
	/// </summary>
	[System.NonSerialized]
	private static string[] SCRIPT = new string[]{
		"tci", "tcm5", "tct1", "wt2", "tct2", "wt1",
		"tcp", "sna4", "wt1", "sna2", "tcw",
		"tcp", "sc1", "sna3", "snb1", "wt2", "sna3", "tcw",
		"tcp", "sna4", "snb2", "wt2", "sna2", "snb1", "tcw",
		"tcp", "sc1", "snc1", "sna3", "wt2", "snb2", "sna3", "tcw",
		"tcp", "sc2", "snc1", "snb2", "wt2", "sna4", "wt2", "snc1", "snb2", "tcw",
	};

	private int _hardLvlRaw;
	private int _hardLvl;
	private IntCardStack _npcTypeCards;
	private IntCardStack _npcDropCards;
	private bool _isFailed;

	public LevelDesignChallenge1(int levelID, int hardLevel)
	{
		_hardLvlRaw = hardLevel;
		_hardLvl = LDNpcData.ClampHardLevel(hardLevel);
		_NPCHardLevel = _hardLvl;

		_npcTypeCards = new IntCardStack(LDNpcData.GetNpcTypeCardsForHardLevel(_hardLvl));
		_npcDropCards = new IntCardStack(LDNpcData.GetNpcDropTypeCards(_hardLvl));
		_npcDropCards.Shuffle();

		_sceneSuiteID = SceneData.SCENE_SUITE_6 + (_hardLvl - 1) % SceneData.SCENE_SUITE_NUM;
		if(_sceneSuiteID == SceneData.SCENE_SUITE_7)
			_levelLowerZ = 440;
		_BGMID = AudioData.BGM_3;

		_levelRightX = _cameraRightX = ARENA_RIGHT_X;
		_destinationX = ARENA_RIGHT_X + 1;
		_levelLeftLock = true;
		_localPlayerBornX = _remotePlayerBornX = -200;
	}

	public override void Initialize()
	{
		base.Initialize();

		_gatheredData = new LevelDesignGatheredData();
		_gatheredData.levelTime = 0;
		_gatheredData.hardLevel = _hardLvl;
		_gatheredData.levelType = LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE;

		StartMachine0WithScript(SCRIPT);
	}

	protected override int GetChallengeTimeForRound(int round)
	{
		return ROUND_TIME_LIST[Mathf.Clamp(round, 1, ROUND_TIME_LIST.Length - 1)];
	}

	protected override void SpawnNpcA(int param)
	{
		for(int i = 0; i < param; i++)
		{
			SpawnNpc(_npcTypeCards.GetACard(), new List<int>());
		}
	}

	protected override void SpawnNpcB(int param)
	{
		for(int i = 0; i < param; i++)
		{
			int npcType = _npcTypeCards.GetACard();
			List<int> eliteList = LDUtils.RandomlyPickUniqueItemsFromIntList(LDNpcData.GetAvailableEliteAttributes(npcType, _hardLvl), 1);
			SpawnNpc(npcType, eliteList);
		}
	}

	protected override void SpawnNpcC(int param)
	{
		for(int i = 0; i < param; i++)
		{
			int npcType = _npcTypeCards.GetACard();
			List<int> eliteList = LDUtils.RandomlyPickUniqueItemsFromIntList(LDNpcData.GetAvailableEliteAttributes(npcType, _hardLvl),
				LDNpcData.GetNumEliteAttributes(_hardLvl));
			eliteList.Add(NPCData.STRONG_ELITE);
			SpawnNpc(npcType, eliteList);
		}
	}

	protected override void SpawnContainer(int param)
	{
		for(int i = 0; i < param; i++)
		{
			List<int> dropList = new List<int>();
			dropList.Add(StaticObjectData.AMMO_01_TYPE);
			Vector3 pos = GetFreeBornPosition();
			ExtCreateContainer((int)pos.x, (int)pos.z, dropList, true);
		}
	}

	/// <summary>
	/// Every NPC drops one card of the drop deck, a strong elite also a medic and an ammo pickup.
	/// </summary>
	protected virtual void SpawnNpc(int npcType, List<int> eliteList)
	{
		List<int> dropList = new List<int>();
		dropList.Add(_npcDropCards.GetACard());
		if(eliteList.Contains(NPCData.STRONG_ELITE))
		{
			dropList.Add(StaticObjectData.MEDIC_01_TYPE);
			dropList.Add(StaticObjectData.AMMO_01_TYPE);
		}

		Vector3 pos = GetFreeBornPosition();
		ExtCreateNPCWithAni(npcType, (int)pos.x, (int)pos.z, eliteList, dropList);
	}

	protected virtual Vector3 GetFreeBornPosition()
	{
		Vector3 pos = Vector3.zero;

		for(int tries = 0; tries < 5; tries++)
		{
			pos = new Vector3(LDUtils.RandomInt(SPAWN_LEFT_X, SPAWN_RIGHT_X), 0, LDUtils.RandomInt(GetLevelLowerZ(), GetLevelUpperZ()));
			if(!IsPositionRightOnAnyPlayer(pos))
			{
				break;
			}
		}

		return pos;
	}

	/// <summary>
	/// Runs when the last round is cleared, and also (from OnKillAllCountdownEnd) right before
	/// TimeChallengeEndFail when a round's time ran out; the win waits a moment, so a failure
	/// marked in between cancels it.
	/// </summary>
	protected override void OnScriptFinished()
	{
		AddTimeTrigger(WIN_DELAY, ChallengeWin);
	}

	protected override void TimeChallengeEndFail()
	{
		_isFailed = true;
		base.TimeChallengeEndFail();
	}

	protected virtual void ChallengeWin()
	{
		if(_isFailed)
		{
			return;
		}

		SetCountdownDisplayVisible(false);
		SetLevelEnd(true);
	}

	public override int GetPassLevelRewardSoftCoin()
	{
		return LevelGeneralLogicData_V4.GetChallengeLevelReward(_hardLvlRaw);
	}
}
