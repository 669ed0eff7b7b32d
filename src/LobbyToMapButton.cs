/*
 * A 300 by 120 back button whose activation runs LobbyBack. LobbyBack works out the current screen
 * from whichever manager object exists and loads the previous scene, choosing the iPad, iPhone 5
 * or default variant from the screen mode. Pressing plays the back sound through the audio manager
 * of the lobby, create-room or room manager, whichever is found first; on the Map_V4 screen no
 * sound plays.
 */
using UnityEngine;

[System.Serializable]
public class LobbyToMapButton : SimpleRectButtonBase
{
	static int _WIDTH = 300;
	static int _HEIGHT = 120;


	public LobbyToMapButton(Transform buttonView) : base(buttonView.Find("MapButtonUp"),
		buttonView.Find("MapButtonDown"),
		_WIDTH, _HEIGHT)
	{
	}

	public override void Core()
	{
		base.Core();
	}


	public override void OnActiveHandler()
	{
		LobbyBack();
	}

	public static void LobbyBack()
	{
		// Returning while a level is loading stops a second tap from starting another load; the
		// loading wheel still shows even when no branch below matches.
		if (Application.isLoadingLevel) return;
		LoadingWheel.Show();
		// The checks run in this order and only the first manager found decides the target: the
		// game lobby goes to the map menu asynchronously, while the create-room, room and Map_V4
		// screens all load the game lobby.
		if (GameObject.Find("MultiPlayerGameLobbyManager") != null)
		{
			Object.Destroy(MonoLobbyNetworkManager.GetLobbyNetworkManager().gameObject);
			// PvP level selection is reset to -1 in both map classes and the level buttons are
			// re-enabled before leaving for the map.
			MapGeneralLogic_V4.SetPVPLevelSelect(-1);
			MonoTheMapV4.SetPVPLevelSelect(-1);
			LevelButton_V4.SetAllEnabled(true);
			
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
				Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU_IPAD);
			else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU_IPHONE_5);
			else				
				Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU);
		}
		else if (GameObject.Find("MultiPlayerCreateRoomManager") != null)
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)		
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPAD);
			else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPHONE_5);
			else
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY);
			
		else if (GameObject.Find("MultiPlayerRoomManager") != null)
		{
			if (Network.isServer)
			{
				MasterServer.UnregisterHost();
				Network.Disconnect();
			}
			// The in-room manager keeps itself across scene loads, so it is destroyed here; a
			// hosting player also leaves the master server list and disconnects first.
			Object.Destroy(GameObject.Find("InRoomNetworkManager"));
			
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)				
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPAD);
			else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPHONE_5);
			else
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY);
		}
		else if (GameObject.Find("Map_V4") != null)
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)		
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPAD);
			else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPHONE_5);
			else
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY);
		
	}

	public override void OnDownHandler()
	{
		if (GameObject.Find("MultiPlayerGameLobbyManager") != null)
			(GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager)) as MonoMultiPlayerGameLobbyManager).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		else if (GameObject.Find("MultiPlayerCreateRoomManager") != null)
			(GameObject.Find("MultiPlayerCreateRoomManager").GetComponent(typeof(MonoMultiPlayerCreateRoomManager)) as MonoMultiPlayerCreateRoomManager).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		else if (GameObject.Find("MultiPlayerRoomManager") != null)
			(GameObject.Find("MultiPlayerRoomManager").GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);		
	}

}
