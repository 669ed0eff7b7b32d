using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The in-level tutorial that a first launch starts with (LevelDesignGlobalScript picks it while
/// PlayerGeneralLogic.GetPassInLevelTutorial() is false). Step by step it shows a hint text and
/// highlights a control: move, shoot the first NPCs, break a container for ammo, move on, clear a
/// small wave, walk into the destination. The player can't die here (HP stays above a floor).
/// Reaching the destination ends the level, and that end sets the "PassInLevelTutorial" flag
/// (PlayerGeneralLogic.SetPassInLevelTutorial), which LevelManager.LevelToEnd then saves with
/// GeneralLogicManager.SaveAll; from then on the game enters the map instead.
/// </summary>
[System.Serializable]
public class LevelDesignTutorial : BaseLevelDesignExt
{
	/// <summary>
	/// Hint texts (LocalizationGeneralLogicData ids); the ammo hint is the one the in-level UI
	/// also shows when the ammo runs out.
	/// </summary>
	[System.NonSerialized]
	private static int MOVE_TEXT_ID = 537;
	[System.NonSerialized]
	private static int ATTACK_TEXT_ID = 538;
	[System.NonSerialized]
	private static int AMMO_TEXT_ID = 532;
	[System.NonSerialized]
	private static int MOVE_ON_TEXT_ID = 539;
	[System.NonSerialized]
	private static int DESTINATION_TEXT_ID = 542;

	[System.NonSerialized]
	private static float MIN_PLAYER_HP_RATIO = 0.2f;
	[System.NonSerialized]
	private static int LEVEL_RIGHT_X = 4000;
	[System.NonSerialized]
	private static float FIRST_STEP_DELAY = 1f;
	[System.NonSerialized]
	private static float MOVE_DISTANCE = 250f;
	[System.NonSerialized]
	private static float MOVE_ON_DISTANCE = 400f;
	[System.NonSerialized]
	private static float AMMO_PICK_UP_TIME = 2f;
	[System.NonSerialized]
	private static float DESTINATION_TEXT_TIME = 3f;
	[System.NonSerialized]
	private static int FIRST_NPC_NUM = 3;
	[System.NonSerialized]
	private static int WAVE_NPC_01_NUM = 4;
	[System.NonSerialized]
	private static int WAVE_NPC_10_NUM = 2;
	[System.NonSerialized]
	private static int NPC_MIN_DX = 400;
	[System.NonSerialized]
	private static int NPC_MAX_DX = 650;
	[System.NonSerialized]
	private static int CONTAINER_DX = 300;
	[System.NonSerialized]
	private static int DESTINATION_DX = 500;

	private int _hardLvl;
	private bool _isTextShown;
	private bool _isDestinationOpen;

	public LevelDesignTutorial(int levelID, int hardLevel)
	{
		_hardLvl = LDNpcData.ClampHardLevel(hardLevel);
		_NPCHardLevel = _hardLvl;

		_sceneSuiteID = SceneData.SCENE_SUITE_6;
		_BGMID = AudioData.BGM_1;

		_levelRightX = _cameraRightX = LEVEL_RIGHT_X;
		_destinationX = LEVEL_RIGHT_X + 1;
		_levelLeftLock = true;
		_localPlayerBornZ = (GetLevelLowerZ() + GetLevelUpperZ()) / 2;
	}

	public override void Initialize()
	{
		base.Initialize();

		_gatheredData = new LevelDesignGatheredData();
		_gatheredData.levelTime = 0;
		_gatheredData.hardLevel = _hardLvl;
		_gatheredData.levelType = LevelGeneralLogicData_V4.LEVEL_TYPE_TUTORIAL;

		SetMinPlayerHPRatio(MIN_PLAYER_HP_RATIO);

		AddTimeTrigger(FIRST_STEP_DELAY, StepMove);
	}

	/* 1. move with the stick */
	protected virtual void StepMove()
	{
		ShowText(MOVE_TEXT_ID);
		SetHighLightMoveStick();
		AddPositionXForwardTrigger(MOVE_DISTANCE, StepAttack);
	}

	/* 2. shoot the first NPCs */
	protected virtual void StepAttack()
	{
		UnSetHighLightMoveStick();
		ShowText(ATTACK_TEXT_ID);
		SetHighLightWeaponButton();

		SpawnNpcs(NPCData.NPC_01_TYPE, FIRST_NPC_NUM);

		AddNpcLeftCountTrigger(0, StepAmmo);
	}

	/* 3. break the container and pick up its ammo */
	protected virtual void StepAmmo()
	{
		UnSetHighLightWeaponButton();
		ShowText(AMMO_TEXT_ID);
		SetHighLightAmmo();

		List<int> dropList = new List<int>();
		dropList.Add(StaticObjectData.AMMO_01_TYPE);
		ExtCreateContainer((int)GetMultiPlayerLeaderPosition().x + CONTAINER_DX, (GetLevelLowerZ() + GetLevelUpperZ()) / 2, dropList, true);

		// Fires at once when no container could be placed.
		AddStaticObjectLeftCountTrigger(0, OnContainerBroken);
	}

	protected virtual void OnContainerBroken()
	{
		AddTimeTrigger(AMMO_PICK_UP_TIME, StepMoveOn);
	}

	/* 4. move on */
	protected virtual void StepMoveOn()
	{
		UnSetHighLightAmmo();
		ShowText(MOVE_ON_TEXT_ID);
		SetHighLightMoveOn();
		AddPositionXForwardTrigger(MOVE_ON_DISTANCE, StepWave);
	}

	/* 5. clear a small wave */
	protected virtual void StepWave()
	{
		UnSetHighLightMoveOn();
		HideText();

		SpawnNpcs(NPCData.NPC_01_TYPE, WAVE_NPC_01_NUM);
		SpawnNpcs(NPCData.NPC_10_TYPE, WAVE_NPC_10_NUM);

		AddNpcLeftCountTrigger(0, StepDestination);
	}

	/* 6. walk into the destination */
	protected virtual void StepDestination()
	{
		_isDestinationOpen = true;

		CreateArea(StaticObjectData.DESTINATION_01_TYPE,
			Mathf.Min((int)GetMultiPlayerLeaderPosition().x + DESTINATION_DX, LEVEL_RIGHT_X - 100),
			(GetLevelLowerZ() + GetLevelUpperZ()) / 2);

		ShowText(DESTINATION_TEXT_ID);
		AddTimeTrigger(DESTINATION_TEXT_TIME, HideText);
	}

	protected virtual void SpawnNpcs(int npcType, int count)
	{
		Vector3 leader = GetMultiPlayerLeaderPosition();

		for(int i = 0; i < count; i++)
		{
			ExtCreateNPCWithAni(npcType,
				Mathf.Min((int)leader.x + LDUtils.RandomInt(NPC_MIN_DX, NPC_MAX_DX), LEVEL_RIGHT_X - 100),
				LDUtils.RandomInt(GetLevelLowerZ(), GetLevelUpperZ()));
		}
	}

	/// <summary>
	/// The UI keeps one hint text; a new one replaces the old.
	/// </summary>
	protected virtual void ShowText(int textID)
	{
		SetTutorialDisplay(textID);
		_isTextShown = true;
	}

	protected virtual void HideText()
	{
		if(_isTextShown)
		{
			UnSetTutorialDisplay();
			_isTextShown = false;
		}
	}

	/// <summary>
	/// The level ends through the destination once the last step has opened it: the tutorial is
	/// passed.
	/// </summary>
	public override void LevelEnd()
	{
		base.LevelEnd();

		if(_isDestinationOpen)
		{
			PlayerGeneralLogic.SetPassInLevelTutorial();
		}
	}
}
