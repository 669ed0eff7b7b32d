/*
 * The daily award dialog, which positions itself for the screen mode and sets its back and front
 * title text. In Start it spawns the award scroller from Resources as its child and builds the
 * take button. Update only drives that button, which destroys this dialog after granting the
 * award.
 */
using UnityEngine;
using System;

[Serializable]public class MonoDailyAwardDialog : MonoBehaviour {
	private DailyAwardOKButton _okButton;
	private GameObject _scroller;
	
	public virtual void Awake(){
		Vector3 position = transform.position;
		// iPad mode centers the dialog, while iPhone 5 mode and every other mode shift it down by
		// 10 and 15 units; z stays at -1 in all modes.
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE){
			position.x = 0;
			position.y = 0;
			position.z = -1;
		}
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE){
			position.x = 0;
			position.y = -10;
			position.z = -1;
		}
		else{
			position.x = 0;
			position.y = -15;
			position.z = -1;
		}
		transform.position = position;

		CommonMenuUIData.SetupStoreFrameTitleBackText(this.transform.Find("TitleTextBack"), CommonMenuUIData.DAILY_AWARD_TEXT_ID);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(this.transform.Find("TitleTextFront"), CommonMenuUIData.DAILY_AWARD_TEXT_ID);
	}

	public virtual void Start(){
		_scroller = UnityEngine.Object.Instantiate(Resources.Load(DailyAwardGeneralLogicData.DAILY_AWARD_SCROLLER_PATH)) as GameObject;
		_scroller.name = "DailyAwardScroller";
		_scroller.transform.parent = transform;
		
		// The button is built in Start, which Unity runs before the first Update, so Core always
		// has a button to run.
		_okButton = new DailyAwardOKButton(this.transform.Find("OkButton"));
	}
	
	public virtual void Update(){
		_okButton.Core();
	}
	
	public virtual void Destroy(){
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
