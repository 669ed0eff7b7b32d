/*
 * Pause button for the running level: pressing plays the click sound and activating pauses the
 * level through the level manager, with its hit size taken from InLevelUIData.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelPauseButton : SimpleRectButtonBase
{
	public LevelPauseButton(Transform btnUp, Transform btnDown):base (btnUp, btnDown, (int)InLevelUIData.LEVEL_PAUSE_BUTTON_SIZE.x, (int)InLevelUIData.LEVEL_PAUSE_BUTTON_SIZE.y)
	{
	}
	
	public override  void Core()
	{
		base.Core();
	}
	
	public override  void OnActiveHandler()
	{
		MonoBasicLevel.levelManager.LevelToPause();
	}
	
	public override  void OnDownHandler()
	{
		MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
