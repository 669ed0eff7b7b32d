/*
 * Dismisses the in-level charge dialog without buying: activation resumes the UI from the charge
 * state and then the level, and pressing plays the click sound. Show and Hide both reset the
 * button to its up graphic.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelChargeCancelButton:SimpleRectButtonBase
{
	public LevelChargeCancelButton(Transform buttonTrans):base(buttonTrans.Find("DialogButtonUp"),
			buttonTrans.Find("DialogButtonDown"),(int)InLevelUIData.LEVEL_PAUSE_DIALOG_RESUME_BUTTON_SIZE.x,
			(int)InLevelUIData.LEVEL_PAUSE_DIALOG_RESUME_BUTTON_SIZE.y)
	{
		CommonMenuUIData.SetupStoreButtonText(
			buttonTrans.Find("DialogButtonText"),CommonMenuUIData.IN_LEVEL_CANCEL_TEXT_ID);
	}
	
	public override void OnActiveHandler()
	{	
		// The UI state is restored before the level resumes.
		MonoBasicLevel.levelManager.GetInLevelUIManager().ResumeFromCharge();
		
		MonoBasicLevel.levelManager.LevelToResume();
	}
	
	public override void OnDownHandler()
	{
		MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	public virtual void Show()
	{
		base.SetGraphicUp();
	}
	
	public virtual void Hide()
	{
		base.SetGraphicUp();
	} 
}
