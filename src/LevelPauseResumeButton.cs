/*
 * Resume button of the pause dialog: it labels itself with the resume text ID, resumes the level
 * when activated, plays the click sound when pressed and returns to its up graphic on Show or
 * Hide.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelPauseResumeButton : SimpleRectButtonBase
{
	public LevelPauseResumeButton(Transform buttonTrans):base (buttonTrans.Find("DialogButtonUp"), buttonTrans.Find("DialogButtonDown"), (int)InLevelUIData.LEVEL_PAUSE_DIALOG_RESUME_BUTTON_SIZE.x, (int)InLevelUIData.LEVEL_PAUSE_DIALOG_RESUME_BUTTON_SIZE.y)
	{
		CommonMenuUIData.SetupStoreButtonText(buttonTrans.Find("DialogButtonText"), CommonMenuUIData.IN_LEVEL_RESUME_TEXT_ID);
	}
	
	public override  void OnActiveHandler()
	{
		MonoBasicLevel.levelManager.LevelToResume();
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
