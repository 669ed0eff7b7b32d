/*
 * A map button built from a view's BtnUp and BtnDown children. Activating it opens an external web
 * page, and pressing it plays the UI click sound.
 */
using UnityEngine;
using System;

/// <summary>
/// Free site button.
/// </summary>
[System.Serializable]
public class FreeSiteButton : SimpleRectButtonBase
{
	[System.NonSerialized]
	public static Vector3 LEVEL_BTN_ON_MAP_LOCAL_SCALE = new Vector3(.6f,.6f,.6f);
	
	[System.NonSerialized]
	private static int _WIDTH = 120;
	
	[System.NonSerialized]
	private static int _HEIGHT = 120;
	
	private GameObject _buttonView;
	
	/// <summary>
	/// A map icon with BtnUp and BtnDown.
	/// </summary>
	public FreeSiteButton(GameObject buttonView) : base(buttonView.transform.Find("BtnUp"), buttonView.transform.Find("BtnDown"), _WIDTH, _HEIGHT)
	{
		_buttonView = buttonView;
	}
	
	public override void OnActiveHandler()
	{
			Application.OpenURL("http://freeapps.example/?from=studio");
	}
	
	public override void OnDownHandler()
	{	
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	/// <summary>
	/// Base button logic runs only while the map component reports it is in its active range, so
	/// touches outside that state are ignored.
	/// </summary>
	public override void Core()
	{
		if (((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsInActiveRange())
			base.Core();
	}
}
