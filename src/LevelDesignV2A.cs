using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Normal level of type A (escape): a long scrolling level. LDNpcWaves plans the NPC waves for the
/// hard level; a distance metronome spawns one wave each WAVE_INTERVAL_X the foremost player
/// advances. Static NPCs of a wave stand ahead, off the right of the screen, and dynamic ones are
/// born around the player. Once the last wave is cleared the destination appears ahead, and
/// reaching it wins the level.
/// </summary>
[System.Serializable]
public class LevelDesignV2A : BaseLevelDesignExt
{
	/// <summary>
	/// Wave n (from 0) comes when the leader passes FIRST_WAVE_X + n * WAVE_INTERVAL_X.
	/// </summary>
	[System.NonSerialized]
	private static int FIRST_WAVE_X = 300;
	[System.NonSerialized]
	private static int WAVE_INTERVAL_X = 420;
	/// <summary>
	/// Static NPCs stand this far ahead of the leader.
	/// </summary>
	[System.NonSerialized]
	private static int STATIC_NPC_MIN_DX = 550;
	[System.NonSerialized]
	private static int STATIC_NPC_MAX_DX = 900;
	/// <summary>
	/// Dynamic NPCs are born this far from the leader (never right on a player).
	/// </summary>
	[System.NonSerialized]
	private static int DYNAMIC_NPC_MIN_DX = -150;
	[System.NonSerialized]
	private static int DYNAMIC_NPC_MAX_DX = 550;
	/// <summary>
	/// Every CONTAINER_WAVE_INTERVAL-th wave also brings a container with ammo.
	/// </summary>
	[System.NonSerialized]
	private static int CONTAINER_WAVE_INTERVAL = 3;
	[System.NonSerialized]
	private static int CONTAINER_MIN_DX = 400;
	[System.NonSerialized]
	private static int CONTAINER_MAX_DX = 700;
	[System.NonSerialized]
	private static int DESTINATION_DX = 600;
	/// <summary>
	/// Room left after the last wave for the destination.
	/// </summary>
	[System.NonSerialized]
	private static int LEVEL_END_EXTRA_X = 1400;

	private int _hardLvl;
	private LDNpcWaves _npcWaves;
	private int _numWaves;
	private int _waveIndex;

	public LevelDesignV2A(int levelID, int hardLevel)
	{
		_hardLvl = LDNpcData.ClampHardLevel(hardLevel);
		_NPCHardLevel = _hardLvl;

		// Planned here, right after LevelManager has seeded LDRandom (with the match seed in PvP).
		_npcWaves = new LDNpcWaves(_hardLvl);
		_numWaves = _npcWaves.GetNumWaves();

		_sceneSuiteID = SceneData.SCENE_SUITE_6 + ((_hardLvl - 1) / 5) % SceneData.SCENE_SUITE_NUM;
		if(_sceneSuiteID == SceneData.SCENE_SUITE_7)
			_levelLowerZ = 440;
		_BGMID = AudioData.BGM_1;

		_levelRightX = _cameraRightX = FIRST_WAVE_X + _numWaves * WAVE_INTERVAL_X + LEVEL_END_EXTRA_X;
		// Nothing is won at this x; the destination area that the last wave leaves ends the level.
		_destinationX = _levelRightX + 1;
		_levelLeftLock = true;
	}

	public override void Initialize()
	{
		base.Initialize();

		_gatheredData = _npcWaves.GetGatheredData();
		_gatheredData.hardLevel = _hardLvl;
		_gatheredData.levelType = LevelGeneralLogicData_V4.LEVEL_TYPE_A;
		_gatheredData.levelTime = 0;

		_waveIndex = 0;
		AddRegularDistanceMetronome(FIRST_WAVE_X, WAVE_INTERVAL_X, _numWaves, SpawnNextWave);
	}

	protected virtual void SpawnNextWave()
	{
		int i;
		List<NpcCreateInfo> staticList = _npcWaves.GetNextStaticNpcCreateInfoList();
		List<NpcCreateInfo> dynamicList = _npcWaves.GetNextDynamicNpcCreateInfoList();
		Vector3 leader = GetMultiPlayerLeaderPosition();

		_waveIndex++;

		for(i = 0; i < staticList.Count; i++)
		{
			SpawnNpc(staticList[i], (int)leader.x + LDUtils.RandomInt(STATIC_NPC_MIN_DX, STATIC_NPC_MAX_DX), GetRandomZ(), true);
		}

		for(i = 0; i < dynamicList.Count; i++)
		{
			Vector3 pos = GetFreeBornPosition((int)leader.x + DYNAMIC_NPC_MIN_DX, (int)leader.x + DYNAMIC_NPC_MAX_DX);
			SpawnNpc(dynamicList[i], (int)pos.x, (int)pos.z, false);
		}

		if(_waveIndex % CONTAINER_WAVE_INTERVAL == 0)
		{
			List<int> dropList = new List<int>();
			dropList.Add(StaticObjectData.AMMO_01_TYPE);
			ExtCreateContainer(ClampX((int)leader.x + LDUtils.RandomInt(CONTAINER_MIN_DX, CONTAINER_MAX_DX)), GetRandomZ(), dropList, true);
		}

		if(_waveIndex >= _numWaves)
		{
			AddNpcLeftCountTrigger(0, OnAllWavesCleared);
		}
	}

	protected virtual void OnAllWavesCleared()
	{
		Vector3 leader = GetMultiPlayerLeaderPosition();

		CreateArea(StaticObjectData.DESTINATION_01_TYPE, ClampX((int)leader.x + DESTINATION_DX), (GetLevelLowerZ() + GetLevelUpperZ()) / 2);
	}

	/// <summary>
	/// The lists are copied, because an NPC uses up its drop list.
	/// </summary>
	protected virtual int SpawnNpc(NpcCreateInfo info, int bornX, int bornZ, bool skipBorn)
	{
		return ExtCreateNPC(info.GetNpcType(), ClampX(bornX), bornZ, skipBorn,
			new List<int>(info.GetEliteList()), new List<int>(info.GetDropList()));
	}

	protected virtual int GetRandomZ()
	{
		return LDUtils.RandomInt(GetLevelLowerZ(), GetLevelUpperZ());
	}

	protected virtual int ClampX(int x)
	{
		return Mathf.Clamp(x, GetLevelLeftX(), GetLevelRightX() - 100);
	}

	/// <summary>
	/// A random spot between the two x values that is not right on a player; after a few tries
	/// the last one is taken anyway.
	/// </summary>
	protected virtual Vector3 GetFreeBornPosition(int minX, int maxX)
	{
		Vector3 pos = Vector3.zero;

		for(int tries = 0; tries < 5; tries++)
		{
			pos = new Vector3(ClampX(LDUtils.RandomInt(minX, maxX)), 0, GetRandomZ());
			if(!IsPositionRightOnAnyPlayer(pos))
			{
				break;
			}
		}

		return pos;
	}
}
