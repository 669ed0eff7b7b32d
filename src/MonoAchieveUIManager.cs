/*
 * Sets up the achievement screen. Awake creates the UI audio manager with the shop music and finds
 * the scroller; in debug builds it first initializes all logic and adds an FPS indicator. It then
 * builds the status text, filling "#1" with total completed points and "#2" with the progress
 * percentage. Start plays the music, sizes the HUD camera, labels the back button and hides the
 * loading wheel. Buttons reach the audio manager by finding this object by name.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

[System.Serializable]
public class MonoAchieveUIManager : MonoBehaviour {
	
	//状态数据
	private UIAudioManager _UIAudioManager;
	private MonoAchieveScroller _scroller;
	
	private GameObject _achieveText;
	
	public MonoAchieveUIManager(){

	}
	
	public virtual void Awake(){
		if(GlobalVars.DEBUG_BUILD)
		{
			GeneralLogicManager.InitAll();
			Instantiate(Resources.Load(InLevelUIData.FPS_INDICATOR_RESOURCE_PATH));
		}
		//在激活的时候初始化所有状态数据
		_UIAudioManager = new UIAudioManager(AudioData.BGM_SHOP);
		
		_scroller = (MonoAchieveScroller)GameObject.Find("AchieveScroller").GetComponent(typeof(MonoAchieveScroller));
		//***************************初始化2DText部分
		_achieveText = Instantiate(Resources.Load("Menus/Achieve/AchieveText")) as GameObject;
		
		string str = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ACHIEVEMENT_STATUS_TEXT_ID);
		
		int completedNum = AchivementGeneralLogic.GetAchivementTotalCompletedPoints();
		
		// The progress fraction becomes a truncated percentage; 0.456 gives 45.
		int completedProgress = (int)(AchivementGeneralLogic.GetAchivementTotalProgress() * 100);
		
		Regex regex = null;
		// "#1" and "#2" contain no regex specials, so every occurrence is replaced literally.
		regex = new Regex("#1");
		if(regex.IsMatch(str))
			str = regex.Replace(str , string.Empty + completedNum);
		
		regex = new Regex("#2");
		if(regex.IsMatch(str))
			str = regex.Replace(str , string.Empty + completedProgress);
		
		CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_achieveText.transform.Find("AchieveFrontText"),str);
		CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(_achieveText.transform.Find("AchieveBackText"),str);
		
		// The text takes the player props UI position, then its x is set to 40 left of half the
		// screen width, for example 280 when the width is 640.
		_achieveText.transform.position = GameObject.Find("PlayerBasicPropsUI").transform.position;
		
		int tempPosition = GlobalVars.GetScreenWidth() /2  - 40;
		Vector3 tempVector = _achieveText.transform.position;
		tempVector.x = tempPosition;
		_achieveText.transform.position = tempVector;
		
	}

	public virtual IEnumerator Start(){
		_UIAudioManager.StartBGM();
		((Camera)GameObject.Find("HUDCamera").GetComponent(typeof(Camera))).orthographicSize = GlobalVars.GetScreenHeight() / 2;	

		CommonMenuUIData.SetupStoreButtonText(GameObject.Find("AchieveMapButton").transform.Find("BackText"), CommonMenuUIData.BACK_BUTTON_TEXT_ID);
		
		LoadingWheel.Hide();
		return null;
	}
	
	public virtual void Update(){
		_UIAudioManager.Core();
	}

	public virtual UIAudioManager GetUIAudioManager(){
		return _UIAudioManager;
	}	
	
	public virtual MonoAchieveScroller GetScroller(){
		return _scroller;
	}
}
