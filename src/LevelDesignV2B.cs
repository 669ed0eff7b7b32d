using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Normal level of type B (survival): a closed arena. LDNpcWaves plans the NPC waves for the hard
/// level; a time metronome sends one wave every WAVE_INTERVAL_TIME seconds, holding a wave back
/// while more than the hard level's maximum of NPCs are alive. Static NPCs of a wave walk in at
/// the arena's edges, dynamic ones are born inside it. When the last wave is cleared the
/// destination appears in the arena, and reaching it wins the level.
/// </summary>
[System.Serializable]
public class LevelDesignV2B : BaseLevelDesignExt
{
	[System.NonSerialized]
	private static int ARENA_RIGHT_X = 1600;
	/// <summary>
	/// Where NPCs and containers are placed: inside the arena, clear of its borders.
	/// </summary>
	[System.NonSerialized]
	private static int SPAWN_LEFT_X = 200;
	[System.NonSerialized]
	private static int SPAWN_RIGHT_X = 1400;
	/// <summary>
	/// Width of the strips at both edges where static NPCs come in.
	/// </summary>
	[System.NonSerialized]
	private static int EDGE_WIDTH = 150;
	[System.NonSerialized]
	private static int[] DESTINATION_X_LIST = new int[]{ 580, 880, 1180 };
	[System.NonSerialized]
	private static float FIRST_WAVE_TIME = 3f;
	[System.NonSerialized]
	private static float WAVE_INTERVAL_TIME = 5f;
	/// <summary>
	/// A wave waits while more NPCs than MAX_ALIVE_NPC_BASE + hard level / 4 (at most
	/// MAX_ALIVE_NPC_LIMIT) are alive.
	/// </summary>
	[System.NonSerialized]
	private static int MAX_ALIVE_NPC_BASE = 6;
	[System.NonSerialized]
	private static int MAX_ALIVE_NPC_LIMIT = 16;
	[System.NonSerialized]
	private static int CONTAINER_WAVE_INTERVAL = 3;

	private int _hardLvl;
	private LDNpcWaves _npcWaves;
	private int _numWaves;
	private int _waveIndex;

	public LevelDesignV2B(int levelID, int hardLevel)
	{
		_hardLvl = LDNpcData.ClampHardLevel(hardLevel);
		_NPCHardLevel = _hardLvl;

		// Planned here, right after LevelManager has seeded LDRandom (with the match seed in PvP).
		_npcWaves = new LDNpcWaves(_hardLvl);
		_numWaves = _npcWaves.GetNumWaves();

		_sceneSuiteID = SceneData.SCENE_SUITE_6 + ((_hardLvl - 1) / 5 + 3) % SceneData.SCENE_SUITE_NUM;
		if(_sceneSuiteID == SceneData.SCENE_SUITE_7)
			_levelLowerZ = 440;
		_BGMID = AudioData.BGM_2;

		_levelRightX = _cameraRightX = ARENA_RIGHT_X;
		// Nothing is won at this x; the destination area that appears after the last wave ends
		// the level.
		_destinationX = ARENA_RIGHT_X + 1;
		_levelLeftLock = true;
		_localPlayerBornX = _remotePlayerBornX = -200;
	}

	public override void Initialize()
	{
		base.Initialize();

		_gatheredData = _npcWaves.GetGatheredData();
		_gatheredData.hardLevel = _hardLvl;
		_gatheredData.levelType = LevelGeneralLogicData_V4.LEVEL_TYPE_B;
		_gatheredData.levelTime = 0;

		SetSurvivalHint();

		_waveIndex = 0;
		AddRegularTimeMetronome(FIRST_WAVE_TIME, WAVE_INTERVAL_TIME, _numWaves,
			Mathf.Min(MAX_ALIVE_NPC_LIMIT, MAX_ALIVE_NPC_BASE + _hardLvl / 4), SpawnNextWave);
	}

	protected virtual void SpawnNextWave()
	{
		int i;
		List<NpcCreateInfo> staticList = _npcWaves.GetNextStaticNpcCreateInfoList();
		List<NpcCreateInfo> dynamicList = _npcWaves.GetNextDynamicNpcCreateInfoList();

		_waveIndex++;

		for(i = 0; i < staticList.Count; i++)
		{
			int x = (LDUtils.RandomInt(0, 2) == 0)
				? LDUtils.RandomInt(SPAWN_LEFT_X, SPAWN_LEFT_X + EDGE_WIDTH)
				: LDUtils.RandomInt(SPAWN_RIGHT_X - EDGE_WIDTH, SPAWN_RIGHT_X);
			SpawnNpc(staticList[i], x, GetRandomZ(), true);
		}

		for(i = 0; i < dynamicList.Count; i++)
		{
			Vector3 pos = GetFreeBornPosition();
			SpawnNpc(dynamicList[i], (int)pos.x, (int)pos.z, false);
		}

		if(_waveIndex % CONTAINER_WAVE_INTERVAL == 0)
		{
			List<int> dropList = new List<int>();
			dropList.Add((_waveIndex % (2 * CONTAINER_WAVE_INTERVAL) == 0) ? StaticObjectData.MEDIC_01_TYPE : StaticObjectData.AMMO_01_TYPE);
			Vector3 pos = GetFreeBornPosition();
			ExtCreateContainer((int)pos.x, (int)pos.z, dropList, true);
		}

		if(_waveIndex >= _numWaves)
		{
			AddNpcLeftCountTrigger(0, OnAllWavesCleared);
		}
	}

	protected virtual void OnAllWavesCleared()
	{
		int x = DESTINATION_X_LIST[LDUtils.RandomInt(0, DESTINATION_X_LIST.Length)];

		CreateArea(StaticObjectData.DESTINATION_01_TYPE, x, (GetLevelLowerZ() + GetLevelUpperZ()) / 2);
	}

	/// <summary>
	/// The lists are copied, because an NPC uses up its drop list.
	/// </summary>
	protected virtual int SpawnNpc(NpcCreateInfo info, int bornX, int bornZ, bool skipBorn)
	{
		return ExtCreateNPC(info.GetNpcType(), bornX, bornZ, skipBorn,
			new List<int>(info.GetEliteList()), new List<int>(info.GetDropList()));
	}

	protected virtual int GetRandomZ()
	{
		return LDUtils.RandomInt(GetLevelLowerZ(), GetLevelUpperZ());
	}

	/// <summary>
	/// A random spot in the arena that is not right on a player; after a few tries the last one
	/// is taken anyway.
	/// </summary>
	protected virtual Vector3 GetFreeBornPosition()
	{
		Vector3 pos = Vector3.zero;

		for(int tries = 0; tries < 5; tries++)
		{
			pos = new Vector3(LDUtils.RandomInt(SPAWN_LEFT_X, SPAWN_RIGHT_X), 0, GetRandomZ());
			if(!IsPositionRightOnAnyPlayer(pos))
			{
				break;
			}
		}

		return pos;
	}
}
