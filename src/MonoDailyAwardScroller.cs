/*
 * A horizontally scrolling strip of daily award frames, one per entry in the award tables, with
 * today's frame at the strip's origin. Awake initializes DailyAwardGeneralLogic and sizes the
 * elements and visible window from the screen mode. It then creates an AlignScrollerBase over the
 * total strip width and instantiates each frame with its icon, day label and amount text. Start
 * and Update forward to the scroller's Core, and IsInActiveRange and OnDrawGizmos also delegate to
 * it. HideDialog moves the strip to z 0.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

[Serializable]public class MonoDailyAwardScroller : MonoBehaviour {
	/// <summary>
	/// These statics are all reassigned in Awake before use, so the values here are replaced.
	/// Because they are static, every instance shares whatever the latest Awake set.
	/// </summary>
	[NonSerialized]static int ELEMENT_WIDTH = 289;
	[NonSerialized]static int ELEMENT_HEIGHT = 204;
	[NonSerialized]static int SCROLLER_LEFT_X = -100;
	[NonSerialized]static int SCROLLER_RIGHT_X = 480;
	[NonSerialized]static int SCROLLER_TOP_Y = 203;
	[NonSerialized]static int SCROLLER_BOTTOM_Y = -174;

	private AlignScrollerBase _scroller;
	
	public virtual void Awake(){
		DailyAwardGeneralLogic.Init();
		
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE){
			ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_4_3;
			ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_4_3;
			// The strip is lifted by half an element height, plus 4 units in iPhone 5 mode and 2
			// in the other non-iPad modes.
			transform.localPosition = new Vector3(0, ELEMENT_HEIGHT/2, -1);
		}
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE){
			ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_3_2;
			ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_3_2;
			transform.localPosition = new Vector3(0, ELEMENT_HEIGHT/2 + 4, -1);
		}
		else{
			ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_3_2;
			ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_3_2;
			transform.localPosition = new Vector3(0, ELEMENT_HEIGHT/2 + 2, -1);
		}
		// The visible window spans the full screen width and one element height above and below
		// the strip's center.
		SCROLLER_LEFT_X = -GlobalVars.GetScreenWidth()/2;
		SCROLLER_RIGHT_X = GlobalVars.GetScreenWidth()/2;
		SCROLLER_TOP_Y = ELEMENT_HEIGHT;
		SCROLLER_BOTTOM_Y = -ELEMENT_HEIGHT;
		
		// Content width is the element width times the award count; for example, 7 awards at a
		// width of 289 give 2023.
		_scroller = new AlignScrollerBase(this.transform, ELEMENT_WIDTH * DailyAwardGeneralLogicData.DAILY_AWARD_NUM, ELEMENT_WIDTH, SCROLLER_LEFT_X, SCROLLER_RIGHT_X, SCROLLER_TOP_Y, SCROLLER_BOTTOM_Y);
				
		// days is 1-based, so today's entry is index days - 1.
		int days = DailyAwardGeneralLogic.CountAwardDays();
		for(int i = 0 ; i < DailyAwardGeneralLogicData.DAILY_AWARD_NUM ; i++){
			int type = DailyAwardGeneralLogicData.DAILY_AWARD_TYPE[i];
			int amount = DailyAwardGeneralLogicData.DAILY_AWARD_CONTENT[i];
			
			GameObject awardFrame = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(DailyAwardGeneralLogicData.DAILY_AWARD_FRAME_PATH) as GameObject);
			
			GameObject award = null;
			
			if(type == DailyAwardGeneralLogicData.HARD_COIN_AWARD){
				// Amounts at or above the large threshold get the large icon; smaller amounts get
				// the normal one.
				if(amount >= DailyAwardGeneralLogicData.LARGE_HARD_COIN_AWARD)
					award = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(DailyAwardGeneralLogicData.LARGE_HARD_ICON_PATH) as GameObject);
				else
					award = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(DailyAwardGeneralLogicData.HARD_ICON_PATH) as GameObject);
			}
			else if(type == DailyAwardGeneralLogicData.SOFT_COIN_AWARD){
				if(amount >= DailyAwardGeneralLogicData.LARGE_SOFT_COIN_AWARD)
					award = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(DailyAwardGeneralLogicData.LARGE_SOFT_ICON_PATH) as GameObject);
				else
					award = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(DailyAwardGeneralLogicData.SOFT_ICON_PATH) as GameObject);
			}
			else if(type == DailyAwardGeneralLogicData.REVIVE_AWARD){
				// Revive awards have a single icon regardless of amount; an unknown type throws
				// before any parenting happens.
				award = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(DailyAwardGeneralLogicData.REVIVE_ICON_PATH) as GameObject);
			}
			else
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			
			award.transform.parent = awardFrame.transform;
			// The icon is scaled to 1.2 relative to the frame it was just parented to.
			award.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			
			awardFrame.transform.parent = transform;
			// Frames are placed relative to today. With days = 3 and width 289, index 2 sits at x
			// 0, index 0 at -578 and index 4 at 578.
			awardFrame.transform.localPosition = new Vector3(ELEMENT_WIDTH * (i - days + 1), 0, -0.5f);	
			
			Regex pattern = null;
			string dayText = null;
			
			// Only today's frame gets the effect and the DAILY_AWARD_TODAY label. The other frames
			// show the localized day text with #1 replaced by the 1-based day number, so index 4
			// shows 5.
			if(days - 1 == i){
				GameObject todayEffect = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(DailyAwardGeneralLogicData.TODAY_EFFECT_PATH) as GameObject);
				todayEffect.transform.parent = awardFrame.transform;
				todayEffect.transform.localPosition = new Vector3(0, 0, -0.1f);
				CommonMenuUIData.SetupStoreFrameTitleFrontText(awardFrame.transform.Find("DayText"), CommonMenuUIData.DAILY_AWARD_TODAY);
			}
			else{
				dayText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DAILY_AWARD_DAY);
				
				pattern = new Regex("#1");
				if(pattern.IsMatch(dayText))
					dayText = pattern.Replace(dayText, "" + (i+1));
				
				CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(awardFrame.transform.Find("DayText"), dayText);
			}
			
			// The award text ID is DAILY_AWARD_TODAY offset by the award type, so each type's text
			// must sit at that base ID plus the type. Here #1 is replaced with the amount.
			string text = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DAILY_AWARD_TODAY + type);
			
			pattern = new Regex("#1");
			if(pattern.IsMatch(text))
				text = pattern.Replace(text, "" + amount);
			
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(awardFrame.transform.Find("AwardText"), text);
		}
	}
	
	public virtual void Start(){
		// Calling Update here runs the scroller's Core once during Start, ahead of the regular
		// Update calls.
		Update();
	}
	
	public virtual void Update(){
		_scroller.Core();
	}
	
	public virtual void HideDialog(){
		Vector3 position = transform.position;
		// Only z changes; x and y keep their current values.
		position.z = 0;
		transform.position = position;
	}
	
	public virtual bool IsInActiveRange(){
		return _scroller.IsInActiveRange();
	}
	
	public virtual void OnDrawGizmos(){
		// _scroller is null until Awake has built it, so the check skips GizmoCore when gizmos are
		// drawn before that.
		if(_scroller != null)
			_scroller.GizmoCore();
	}
}
