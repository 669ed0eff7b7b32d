// The map stages: the stage arrows and the lock of an area not yet open, tapped on the
// map scene as the player would.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StageJobTests
{
	// The map scene for a player of this level past the first-run store hint (keepPrefs: the saved
	// player), with the HUD buttons the scene holds at the screen's corners.
	static void OpenMap(int level, bool keepPrefs = false)
	{
		Game.Launch(keepPrefs);
		PlayerGeneralLogic.SetPassStoreTutorial();
		PlayerGeneralLogic.UnSetJustLevelUp();
		Game.Store.SetInt("EXP_Level", level);
		// this run's daily offer was already shown
		typeof(MonoTheMapV4).GetField("FIRST_TIME", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		EngineHost.LoadScene(SceneGeneralLogicData.MAP_MENU);
		string[] hud = { "StoreButton", "PvPButton", "AchieveButton", "FriendButton" };
		for (int i = 0; i < hud.Length; i++)
			GameObject.Find(hud[i]).transform.position = new Vector3(i % 2 == 0 ? -400 : 400, i < 2 ? 250 : -250, 0);
		Step(90);
	}

	// a script's exception fails the test
	static void Step(int frames)
	{
		Assert.DoesNotContain("Exception:", LevelJobTests.Logged(() => EngineHost.Step(frames)));
	}

	// A tap on a map icon, at the place its prefab gives it clear of the level icons.
	static void TapIcon(string name)
	{
		Transform icon = GameObject.Find(name).transform;
		icon.position = new Vector3(3, 0, 0);
		ProgressJobTests.TapWorld(icon.Find("BtnUp").position);
	}

	// the labels of the level icons on the map
	static string[] Levels()
	{
		List<string> labels = new List<string>();
		foreach (Transform t in GameObject.Find("Map_V4").transform)
			if (t.name.EndsWith("IconOnMap(Clone)"))
				labels.Add(t.Find("LvText").GetComponent<TextMesh>().text);
		return labels.ToArray();
	}

	[Fact]
	public void TheForwardArrowShowsTheNextStageAndTheMapReopensOnIt()
	{
		OpenMap(LevelGeneralLogicData_V4.STAGE_UNLOCK_LEVEL[1]);
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "C1" }, Levels());
		TapIcon("StageForwardButton(Clone)");
		Assert.Equal(1, MapGeneralLogic_V4.GetInStage());
		Assert.Equal(new[] { "8", "9", "10", "11", "12", "13", "14", "C2" }, Levels());

		GeneralLogicManager.SaveAll();
		OpenMap(LevelGeneralLogicData_V4.STAGE_UNLOCK_LEVEL[1], keepPrefs: true);
		Assert.Equal(new[] { "8", "9", "10", "11", "12", "13", "14", "C2" }, Levels());
		TapIcon("StageBackwardButton(Clone)");
		Assert.Equal(0, MapGeneralLogic_V4.GetInStage());
	}

	[Fact]
	public void AnAreaBelowItsPlayerLevelShowsTheLevelThatOpensItAndStaysShut()
	{
		int level = LevelGeneralLogicData_V4.STAGE_UNLOCK_LEVEL[1];
		OpenMap(level - 1);
		TapIcon("StageLockButton(Clone)");
		Assert.Equal("This area unlocks at level " + level + ".", GameObject.Find("UnlockMapTutorial/TutorialText(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal(0, MapGeneralLogic_V4.GetInStage());
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, Levels());
		Step(90);
		Assert.Null(GameObject.Find("UnlockMapTutorial"));
	}
}
