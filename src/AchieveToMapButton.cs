/*
 * A back button on the achievement screen. Pressing it plays the back sound through the
 * achievement UI manager, and activating it loads the map menu scene that matches the current
 * screen mode.
 */
using UnityEngine;

[System.Serializable]
public class AchieveToMapButton : SimpleRectButtonBase {
	[System.NonSerialized]
	static int _WIDTH = 300;
	
	[System.NonSerialized]
	static int _HEIGHT = 120;
	
	public AchieveToMapButton(Transform buttonView) : 
		base( buttonView.Find("MapButtonUp") , buttonView.Find("MapButtonDown") , _WIDTH , _HEIGHT ){

	}

	public override void Core()
	{
		base.Core();
	}

	public override void OnActiveHandler(){
		AchieveBack();
	}
	
	/// <summary>
	/// Returns at once while a level is loading, so repeated taps start only one load. It shows the
	/// loading wheel before the async load. iPad and iPhone 5 modes get their own map scene; any
	/// other mode gets the default one.
	/// </summary>
	public static void AchieveBack(){
		if(Application.isLoadingLevel) return;
		LoadingWheel.Show();
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU_IPAD);
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
			Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU_IPHONE_5);
		else
			Application.LoadLevelAsync(SceneGeneralLogicData.MAP_MENU);
	}

	public override void OnDownHandler(){
		((MonoAchieveUIManager)GameObject.Find("AchieveUIManager").GetComponent(typeof(MonoAchieveUIManager))).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);

	}
}
