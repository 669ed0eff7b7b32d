/*
 * Quit button of the pause dialog: activating ends the level through LevelToEnd(false) and removes
 * any SaveMeButton object still in the scene, while Show and Hide only reset the up graphic.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelPauseQuitButton : SimpleRectButtonBase
{
	public LevelPauseQuitButton(Transform buttonTrans):base (buttonTrans.Find("DialogButtonUp"), buttonTrans.Find("DialogButtonDown"), (int)InLevelUIData.LEVEL_PAUSE_DIALOG_QUIT_BUTTON_SIZE.x, (int)InLevelUIData.LEVEL_PAUSE_DIALOG_QUIT_BUTTON_SIZE.y)
	{
		CommonMenuUIData.SetupStoreButtonText(buttonTrans.Find("DialogButtonText"), CommonMenuUIData.IN_LEVEL_QUIT_TEXT_ID);
	}
	
	public override  void OnActiveHandler()
	{
		MonoBasicLevel.levelManager.LevelToEnd(false);
		// GameObject.Find returns null when the revive prompt is absent, so the destroy is
		// guarded.
		GameObject tmpObjectHolder = GameObject.Find("SaveMeButton");
		if (tmpObjectHolder != null)
		{
			GameObject.Destroy(tmpObjectHolder);
		}
	}
	
	public override  void OnDownHandler()
	{
		MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	public virtual  void Show()
	{
		SetGraphicUp();
	}
	
	public virtual  void Hide()
	{
		SetGraphicUp();
	}
}
