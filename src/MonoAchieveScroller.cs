/*
 * Builds the scrolling achievement list. Awake creates a VerticalScrollerBase on this transform
 * with limits worked out from screen size and mode. Start adds one AchieveFrameButton per id, in
 * the order of the store sequence, putting each into both this list and the scroller. Update runs
 * the scroller every frame, and runs the row buttons only when the scroller reports InRange. On
 * destroy it clears the logic's record of newly unlocked achievements.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MonoAchieveScroller : MonoBehaviour {
	
	private VerticalScrollerBase _scroller;
	
	private List<AchieveFrameButton> _achieveButtonList;
	
	//尺寸数据
	[System.NonSerialized]
	static int TOP_RESTRICT = 160;
	
	[System.NonSerialized]
	static int TOP_RESTRICT_IPAD = 190;	
	
	[System.NonSerialized]
	static int TOP_RESTRICT_IPHONE_5 = 160;	
	
	/// <summary>
	/// Passed to the scroller as its last constructor argument.
	/// </summary>
	[System.NonSerialized]
	public static float MOVE_RATIO = 0.7f;

	//边框数据
	[System.NonSerialized]
	static int TOP_BORDER = 90;
	
	[System.NonSerialized]
	static int TOP_BORDER_IPAD = 100;
	
	[System.NonSerialized]
	static int TOP_BORDER_IPHONE_5 = 90;
	
	[System.NonSerialized]
	static int BOTTOM_BORDER = 80;
	
	[System.NonSerialized]
	static int BOTTOM_BORDER_IPAD = 110;
	
	[System.NonSerialized]
	static int BOTTOM_BORDER_IPHONE_5 = 80;
	

	public MonoAchieveScroller(){

	}

	public virtual void Awake()
	{
		// The limits are half-screen offsets. For the default mode with a screen 640 wide and 960
		// tall, the values passed are 480 - 160 = 320, -320, 320, 480 - 90 = 390 and -480 + 80 =
		// -400.
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			_scroller = new VerticalScrollerBase(transform , GlobalVars.GetScreenHeight() / 2 - TOP_RESTRICT_IPAD, -GlobalVars.GetScreenWidth() / 2 , GlobalVars.GetScreenWidth() / 2 , GlobalVars.GetScreenHeight() / 2 - TOP_BORDER_IPAD , -GlobalVars.GetScreenHeight() / 2 + BOTTOM_BORDER_IPAD , MOVE_RATIO);
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
			_scroller = new VerticalScrollerBase(transform , GlobalVars.GetScreenHeight() / 2 - TOP_RESTRICT_IPHONE_5, -GlobalVars.GetScreenWidth() / 2 , GlobalVars.GetScreenWidth() / 2 , GlobalVars.GetScreenHeight() / 2 - TOP_BORDER_IPHONE_5 , -GlobalVars.GetScreenHeight() / 2 + BOTTOM_BORDER_IPHONE_5 , MOVE_RATIO);
		else
			_scroller = new VerticalScrollerBase(transform , GlobalVars.GetScreenHeight() / 2 - TOP_RESTRICT, -GlobalVars.GetScreenWidth() / 2 , GlobalVars.GetScreenWidth() / 2 , GlobalVars.GetScreenHeight() / 2 - TOP_BORDER , -GlobalVars.GetScreenHeight() / 2 + BOTTOM_BORDER , MOVE_RATIO);	
		
		_achieveButtonList = new List<AchieveFrameButton>();
	}
	
	public virtual void Start(){
		//添加所有成就
		for(int i = 0 ; i < AchivementGeneralLogicData.ACHIEVEMENT_SEQUENCE_IN_STORE.Length ; ++i)
			AddAchieve(AchivementGeneralLogicData.ACHIEVEMENT_SEQUENCE_IN_STORE[i]);
	}
	
	public virtual void Update(){
		if(_scroller != null)
			_scroller.Core();
		
		// Rows take input only while InRange returns true.
		if(_scroller.InRange()){
			for(int i = 0 ; i < _achieveButtonList.Count ; ++i)
				_achieveButtonList[i].Core();
		}
	}
	
	public virtual void OnDrawGizmos(){
		if(_scroller != null)
			_scroller.GizmosCore();
	}
	
	public virtual void OnDestroy(){
		AchivementGeneralLogic.ClearNewAchiveUnlocked();
	}
	
	/// <summary>
	/// The row is both kept here, for per-frame Core calls, and handed to the scroller, which
	/// positions it.
	/// </summary>
	public virtual void AddAchieve(int id){
		AchieveFrameButton temp = new AchieveFrameButton(id);
		_achieveButtonList.Add(temp);
		
		_scroller.AddFrame(temp);
	}
}
