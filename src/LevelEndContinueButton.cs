/*
 * Leaves a finished level: activation returns to the PvP menu when the level is a PvP level and to
 * the main menu otherwise. Pressing plays the click sound, and both Show and Hide restore the up
 * graphic.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelEndContinueButton:SimpleRectButtonBase
{
	/// <summary>
	/// The size comes from LEVEL_END_DIALOG_BUTTON_SIZE, truncated to int.
	/// </summary>
	public LevelEndContinueButton(Transform buttonTrans):base(buttonTrans.Find("DialogButtonUp"),
			buttonTrans.Find("DialogButtonDown"),(int)InLevelUIData.LEVEL_END_DIALOG_BUTTON_SIZE.x,
			(int)InLevelUIData.LEVEL_END_DIALOG_BUTTON_SIZE.y)
	{
		CommonMenuUIData.SetupStoreButtonText(
			buttonTrans.Find("DialogButtonText"),CommonMenuUIData.LEVEL_END_CONTINUE_TEXT_ID);
	}
	
	public override void OnActiveHandler()
	{	
		if(MonoBasicLevel.levelManager.IsPvPLevel())
		{
			MonoBasicLevel.levelManager.BackToPvPMenu();
		}
		else
		{
			MonoBasicLevel.levelManager.BackToMenu();
		}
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
