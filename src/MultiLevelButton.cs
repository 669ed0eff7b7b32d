/*
 * Level selection button that hosts a multiplayer room. Pressing one disables every level button
 * through a shared static flag, then registers a server with the chosen stage's serialized data
 * and sets up the room server. On success the registration callback loads the room scene for the
 * screen mode; on failure it only logs. The buttons are enabled again in both cases.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiLevelButton : SimpleRectButtonBase {
	public static Vector3 LEVEL_BTN_LOCAL_SCALE = Vector3.one * 1.5f;

	private GameObject _buttonView;

	static int _WIDTH = 210;
	static int _HEIGHT = 210;

	private int _levelType;
	private int _levelLevel;

	/// <summary>
	/// Shared by all instances, so one press blocks every level button until RegisterServerCallback
	/// runs.
	/// </summary>
	private static bool _allEnabled = true;

	/// <summary>
	/// The level icon is drawn by the HUD camera here, hence the layer, and shows its level number.
	/// </summary>
	public MultiLevelButton(GameObject buttonView, int levelType, int levelLevel) : base(buttonView.transform.Find("BtnUp"), buttonView.transform.Find("BtnDown"), _WIDTH, _HEIGHT) {
		_buttonView = buttonView;
		_levelType = levelType;
		_levelLevel = levelLevel;
		ChangeLayersRecursively(_buttonView.transform, "HUDLayer");
		_buttonView.transform.localScale = LEVEL_BTN_LOCAL_SCALE;
		// LvText is optional; when present it shows the level number, so 3 becomes "3".
		if(_buttonView.transform.Find("LvText"))
			((TextMesh)_buttonView.transform.Find("LvText").GetComponent(typeof(TextMesh))).text = string.Empty + levelLevel;
	}

	public static void SetAllEnabled(bool enabled) {
		_allEnabled = enabled;
	}

	public override void OnActiveHandler() {
		if(!_allEnabled)
			return;
		Debug.Log("Select:" + _levelType + ":" + _levelLevel);

		SetAllEnabled(false);
		// New rooms start with level ID 0, no nickname and not friends-only; this constructor also
		// draws a fresh random seed.
		MultiplayerStageData multiplayerStageData = new MultiplayerStageData(this._levelType, this._levelLevel, 0, string.Empty, false);
		MonoLobbyNetworkManager lobbyNetworkManager = MonoLobbyNetworkManager.GetLobbyNetworkManager();
		lobbyNetworkManager.StartCoroutine(lobbyNetworkManager.RegisterServer(multiplayerStageData.Serialize(), new CallableBoolean(RegisterServerCallback)));
		lobbyNetworkManager.SetupRoomServer(multiplayerStageData);
    }

    public override void OnDownHandler() {
    	// Needs a MultiPlayerCreateRoomManager object in the scene to play the click sound.
    	MonoMultiPlayerCreateRoomManager mutiPlayerCreateRoomManager = ((MonoMultiPlayerCreateRoomManager)GameObject.Find("MultiPlayerCreateRoomManager").GetComponent(typeof(MonoMultiPlayerCreateRoomManager)));
    	mutiPlayerCreateRoomManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }

    public override void Core() {
    	base.Core();
    }


	/// <summary>
	/// Sets the layer of every descendant, depth first; the root passed in keeps its own layer.
	/// </summary>
	private void ChangeLayersRecursively(Transform trans, string name) {
		foreach(Transform child in trans) {
			child.gameObject.layer = LayerMask.NameToLayer(name);
			ChangeLayersRecursively(child as Transform, name);
		}
	}

	private void RegisterServerCallback(bool success) {
		if(success) {
			LoadingWheel.Show();
			if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM_IPAD);
			else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM_IPHONE_5);
			else
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM);
		} else {
			Debug.Log("Sever creation failed.");
		}
		SetAllEnabled(true);
	}
}
