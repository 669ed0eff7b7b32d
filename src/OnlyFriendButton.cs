/*
 * Toggle button for the friends-only room option. The choice is kept in a static field, so it
 * outlasts any one button. Each new button shows it at once, each press flips it and swaps the
 * StatusOn and StatusOff markers, and GetOnlyFriend lets other code read it.
 */
using System;
using UnityEngine;

[Serializable]
public class OnlyFriendButton : SimpleRectButtonBase {
	static int _WIDTH = 300;
	static int _HEIGHT = 80;

	/// <summary>
	/// Static and set once, so the choice carries over when a new button is built, for example on
	/// returning to the scene.
	/// </summary>
	private static bool _onlyFriend = false;

	private Transform _buttonTransform;

	/// <summary>
	/// Shows the kept choice at once: StatusOn or StatusOff.
	/// </summary>
	public OnlyFriendButton(Transform buttonView) : base(buttonView.Find("OnlyFriendButtonUp"), buttonView.Find("OnlyFriendButtonDown"), _WIDTH, _HEIGHT) {
		_buttonTransform = buttonView;
		if(_onlyFriend) {
			_buttonTransform.Find("StatusOff").localScale = Vector3.zero;
			_buttonTransform.Find("StatusOn").localScale = Vector3.one;
		} else {
			_buttonTransform.Find("StatusOff").localScale = Vector3.one;
			_buttonTransform.Find("StatusOn").localScale = Vector3.zero;
		}
	}

	public override void Core() { base.Core(); }

	public override void OnActiveHandler() {
		// Logs the value before and after flipping it, then shows StatusOn for true and StatusOff
		// for false.
		Debug.Log(_onlyFriend);
		_onlyFriend = !_onlyFriend;
		Debug.Log(_onlyFriend);
    	if(_onlyFriend) {
        	_buttonTransform.Find("StatusOff").localScale = Vector3.zero;
        	_buttonTransform.Find("StatusOn").localScale = Vector3.one;
    	} else {
        	_buttonTransform.Find("StatusOff").localScale = Vector3.one;
        	_buttonTransform.Find("StatusOn").localScale = Vector3.zero;
    	}
	}
    public override void OnDownHandler() {
    	// Needs a TheMapV4 object in the scene to play the click sound.
    	MonoTheMapV4 mapManager = ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)));
    	mapManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }

	public static bool GetOnlyFriend() {
		return _onlyFriend;
	}
}
