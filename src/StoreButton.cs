/*
 * Store button on the map. It labels its StoreText child with localized text in the shared blue,
 * and on press plays a click sound and records the map position. On activation it keeps the music,
 * shows a loading wheel and loads the store scene for the current screen mode.
 */
using UnityEngine;

[System.Serializable] 

public class StoreButton : SimpleRectButtonBase
{
	[System.NonSerialized] 
	private static int _WIDTH = 210;
	[System.NonSerialized] 
	private static int _HEIGHT = 170;
	
	public StoreButton(Transform buttonView) : base(
	buttonView.Find("StoreButtonUp"), buttonView.Find("StoreButtonDown"), _WIDTH, _HEIGHT)
	{
		CommonMenuUIData.SetupSpeedTextDirectly(buttonView.transform.Find("StoreText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.STORE_BUTTON_TEXT_ID));
		buttonView.transform.Find("StoreText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
	}
	
	public override void OnActiveHandler()
	{
		// Ignored while a scene is loading, so repeated activations start no second load or second
		// wheel.
		if(Application.isLoadingLevel){
			return;
		}
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().KeepBGM();
		
		Object.Instantiate(Resources.Load(CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH) as GameObject); 
		
		// Picks the store scene variant that matches GlobalVars' screen mode, and the default
		// scene for any other mode.
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			Application.LoadLevelAsync(SceneGeneralLogicData.STORE_MENU_IPAD);
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)		
			Application.LoadLevelAsync(SceneGeneralLogicData.STORE_MENU_IPHONE_5);
		else  
			Application.LoadLevelAsync(SceneGeneralLogicData.STORE_MENU);
	}
	
	public override void OnDownHandler()
	{		
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).MarkPosition();
	}
}
