/*
 * Closes the level-up dialog. A press plays the click sound, and a tap plays the back sound and
 * then calls Destroy on the MonoLevelUpDialog found on the LevelUpDialog object.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpOkButton : SimpleRectButtonBase
{
	/// <summary>
	/// Expects DialogButtonUp, DialogButtonDown and DialogText under the view, and labels the text
	/// with the OK text ID.
	/// </summary>
	public LevelUpOkButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
	{
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.OK_BUTTON_TEXT_ID);
	}
	
	[System.NonSerialized]
	private static int _WIDTH = 233;
	
	[System.NonSerialized]
	private static int _HEIGHT = 100;
	
	public override void OnActiveHandler()
	{
		((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		
		((MonoLevelUpDialog)(GameObject.Find("LevelUpDialog").GetComponent(typeof(MonoLevelUpDialog)))).Destroy();
	}
	
	public override void OnDownHandler()
	{
		((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
