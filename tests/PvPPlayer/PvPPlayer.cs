// The second player of the two-process PvP test: starts the game as the start does (examples/Host:
// Program.Setup(), the entry scene, frames) with its own PlayerPrefs file and device id (environment),
// then plays the joining side: the map's daily dialogs and PvP button, the given host's room in the lobby, the room, the
// match to its end, the end dialog's continue back to the lobby, and the lobby's back button to the map.
// Usage: PvPPlayer.exe <host's room name> <seconds allowed>, with the start's settings in the environment
// (GAME_SERVER_PORT, PLAYERPREFS_FILE, DEVICE_UNIQUE_ID). Prints each step; exit 0 when done.
using System;
using UnityEngine;

public static class PvPPlayer
{
	static DateTime s_deadline;

	public static int Main(string[] args)
	{
		Program.Setup();
		string room = "RoomFrame" + args[0];
		s_deadline = DateTime.UtcNow.AddSeconds(int.Parse(args[1]));
		// the lobby makes the room's frame itself
		EngineHost.NamesWithoutPlaceholder.Add(room);
		EngineHost.SceneLoaded += name => Console.WriteLine("[player] scene loaded: " + name);
		EngineHost.LoadScene(SceneGeneralLogicData.GAME_ENTRY_SCENE);
		StepUntil("the map", () => Application.loadedLevelName == SceneGeneralLogicData.MAP_MENU);
		MonoPvPButton pvp = (MonoPvPButton)GameObject.Find("PvPButton").GetComponent(typeof(MonoPvPButton));
		StepUntil("the PvP button", () => pvp.GetPvPButton() != null);
		// the day's first visit: its award is taken (once the server's time is in) and its weapon offer
		// closed by a touch beside the offer's button; then the PvP button
		StepUntil("the lobby", () =>
		{
			if (GameObject.FindWithTag("DailyAwardDialog") != null)
				Tap(GameObject.Find("DailyAwardDialog/OkButton/DialogButtonUp").transform, false);
			else if (GameObject.FindWithTag("DailyBonusDialog") != null)
				Tap(GameObject.Find("DailyBonusDialog").transform, false, 200, 150);
			else
				Tap(pvp.transform, true);
			return Application.loadedLevelName == SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY;
		});
		StepUntil("the room in the lobby", () => GameObject.Find(room) != null);
		Tap(GameObject.Find(room).transform.Find("BG"), false);
		StepUntil("the match", () => Application.loadedLevelName == SceneGeneralLogicData.GAME_LEVEL_SCENE && MonoBasicLevel.levelManager != null);
		StepUntil("the match's end", () => MonoBasicLevel.levelManager.IsEnd());
		Console.WriteLine("[player] match over, user " + PlayerGeneralLogic.GetUserID() + " against " + PvPGeneralLogic.GetRemotePlayerID() + ", win " + PvPGeneralLogic.GetWin());
		Step(60);
		Tap(GameObject.Find("LevelEndDialog(Clone)/ContinueButton/DialogButtonUp").transform, true);
		StepUntil("the lobby", () => Application.loadedLevelName == SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY);
		Step(30);
		Tap(GameObject.Find("LobbyToMapButton").GetComponent(typeof(MonoLobbyToMapButton)).transform, true);
		StepUntil("the map", () => Application.loadedLevelName == SceneGeneralLogicData.MAP_MENU);
		EngineHost.Quit();
		Console.WriteLine("[player] done");
		Environment.Exit(0);
		return 0;
	}

	// A touch at the button's view (moved to a free spot of the screen first, unless a scroller places it), or that far beside it.
	static void Tap(Transform view, bool move, float dx = 0, float dy = 0)
	{
		if (move) view.position = new Vector3(300, -250, view.position.z);
		EngineHost.Tap(new Vector2(480 + view.position.x + dx, 320 + view.position.y + dy));
		Step(3);
	}

	static void StepUntil(string what, Func<bool> done)
	{
		Console.WriteLine("[player] waiting for " + what);
		while (!done())
		{
			if (DateTime.UtcNow > s_deadline)
			{
				Console.WriteLine("[player] timed out waiting for " + what + " in " + Application.loadedLevelName);
				Environment.Exit(1);
			}
			Step(1);
		}
	}

	// Frames as fast as the game's network sessions (threads) and the other player allow.
	static void Step(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			MonoNetworkManager manager = MonoNetworkManager.GetInstance();
			BaseSession pending = manager != null ? manager.GetCurrentSession() : null;
			for (int w = 0; w < 1000 && pending != null && pending.GetStatus() == NetworkConstants.PENDING_SESSION_STATUS; w++)
				System.Threading.Thread.Sleep(2);
			System.Threading.Thread.Sleep(1);
			EngineHost.Step(1);
		}
	}
}
