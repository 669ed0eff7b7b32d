/*
 * Builds the level dialog from one LevelMetaData_V4, then runs its input each frame through Core.
 * The constructor adds the level's dialog icon to the frame and computes the frame's screen bounds
 * as 0..1 fractions. It creates an AcceptButton, plus a RankButton for infinite levels, then shows
 * or hides frame children for challenge, infinite or any other level type. The accept button is
 * dropped for a finished challenge or an ended level of the other types, so Core null-checks both
 * buttons. Core forwards to the buttons and closes the dialog when a touch begins inside the frame
 * bounds but off every present button.
 */
using UnityEngine;

[System.Serializable]
public class LevelDialog_V4
{
	protected  float _top;
	
	protected  float _bottom;
	
	protected  float _left;
	
	protected  float _right;

	[System.NonSerialized]
	private static int _WIDTH = 564;
	
	[System.NonSerialized]
	private static int _HEIGHT = 408;
	
	private int _levelID;
	
	private int _levelIconID;
	
	private GameObject _frameView;
	
	private AcceptButton _acceptButton;
	
	private RankButton _rankButton;
	
	public LevelDialog_V4(GameObject frameView, LevelMetaData_V4 levelMeta)
	{
		_frameView = frameView;
		_levelID = levelMeta.GetLevelID();
		_levelIconID = levelMeta.GetIconType();
				
        // The icon resource follows the level's icon type. It is enlarged 1.25 times and placed
        // left of centre, slightly in front in z.
        GameObject iconView = Object.Instantiate(Resources.Load(LevelGeneralLogicData_V4.GetIconInDialogResourcePath(_levelIconID))) as GameObject;
        iconView.transform.localScale = Vector3.one*1.25f;
        iconView.transform.parent = _frameView.transform;
        iconView.transform.localPosition = new Vector3(-160, -12, -0.01f);
        
		// World position is treated as centred on the screen, so adding half the screen size and
		// dividing gives a 0..1 fraction that matches Core's touch values. For example, a frame at
		// y 0 on a 960-high screen gives top (480 + 204) / 960 = 0.7125 and bottom 276 / 960 =
		// 0.2875.
		_top = (GlobalVars.GetScreenHeight()/2 + (_frameView.transform.position.y + _HEIGHT/2))/GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight()/2 + (_frameView.transform.position.y - _HEIGHT/2))/GlobalVars.GetScreenHeight();
		_left = (GlobalVars.GetScreenWidth()/2 + (_frameView.transform.position.x - _WIDTH/2))/GlobalVars.GetScreenWidth();
		_right = (GlobalVars.GetScreenWidth()/2 + (_frameView.transform.position.x + _WIDTH/2))/GlobalVars.GetScreenWidth();
				
		_acceptButton = new AcceptButton(_frameView.transform.Find("AcceptButton"), _levelID, levelMeta.GetLevelType(), levelMeta.GetStaminaCost());
		_rankButton = null; 
				
		//change texts	
		if(levelMeta.GetLevelType() == LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE)
		{
			string title = LocalizationGeneralLogicData.GetTextByID(LocalizationGeneralLogicData.ParseTextID(levelMeta.GetTitle()));
			// The depth is indexed by the level ID minus the first challenge ID, so the title ends
			// in progress/depth, such as 2/5 for progress 2 of depth 5.
			title += levelMeta.GetChallengeProgress() + "/" + LevelGeneralLogicData_V4.CHALLENGE_LEVEL_DEPTH_LIST[_levelID - LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0]];
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("LevelTitleText"), title);
			//For finished challenge
			if(levelMeta.IsFinished())
			{
				// A finished challenge keeps its dialog but hides and drops the accept button.
				_acceptButton = null;
				_frameView.transform.Find("AcceptButton").localScale = Vector3.zero;					
			}
			
			_frameView.transform.Find("LevelHardLevelText").localScale = Vector3.zero;	
			
			int challengeIndex = _levelID - LevelGeneralLogicData_V4.CHALLENGE_LEVEL_INDEX[0];
			
			//change celling reward
			CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("BonusText"), "+"+LevelGeneralLogicData_V4.GetChallengeLevelReward(levelMeta.GetChallengeProgress() + LevelGeneralLogicData_V4.CHALLENGE_LEVEL_OFFSET[challengeIndex]));
			_frameView.transform.Find("BonusText").renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
			
			_frameView.transform.Find("RankButton").localScale = Vector3.zero;
			_frameView.transform.Find("ScoreText").localScale = Vector3.zero;
			
			// With the rank button hidden, the accept button is moved to x 0 in the frame.
			int lposx = 0;
			Vector3 acceptPos = _frameView.transform.Find("AcceptButton").localPosition;
			acceptPos.x = lposx;
			_frameView.transform.Find("AcceptButton").localPosition = acceptPos;
		}
		else if(levelMeta.GetLevelType() == LevelGeneralLogicData_V4.LEVEL_TYPE_INFINITE)
		{
			_frameView.transform.Find("SoftCoin").localScale = Vector3.zero;
			_frameView.transform.Find("BonusText").localScale = Vector3.zero;
			
			CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("ScoreText"), "最高分:1234");
			
			//UI adjustment
			_frameView.transform.Find("ScoreText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
			
			//change texts	
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("LevelTitleText"), LocalizationGeneralLogicData.ParseTextID(levelMeta.GetTitle()));
			
			// Only infinite levels get a live rank button, and all others leave it null.
			_rankButton = new RankButton(_frameView.transform.Find("RankButton"));
					
			//Move the icon for the same position but higher (the task descriptions are really too long for this dialog now)
			float icon_height = iconView.transform.localPosition.y + 10;
			iconView.transform.localPosition = new Vector3(iconView.transform.localPosition.x, icon_height, iconView.transform.localPosition.z);					
		}
		else
		{
			//Makesure completed one can not be played again
			if(levelMeta.IsEnd())
			{
				// An ended level of the other types hides and drops the accept button, and Core
				// then skips it.
				_acceptButton = null;
				_frameView.transform.Find("AcceptButton").localScale = Vector3.zero;	
			}
			
			//UPdate for headers
			_frameView.transform.Find("SoftCoin").localScale = Vector3.zero;
			_frameView.transform.Find("BonusText").localScale = Vector3.zero;
			
			//change texts	
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("LevelTitleText"), LocalizationGeneralLogicData.ParseTextID(levelMeta.GetTitle()));
			
			_frameView.transform.Find("RankButton").localScale = Vector3.zero;
			_frameView.transform.Find("ScoreText").localScale = Vector3.zero;
			
			int lposx = 0;
			Vector3 acceptPos = _frameView.transform.Find("AcceptButton").localPosition;
			acceptPos.x = lposx;
			_frameView.transform.Find("AcceptButton").localPosition = acceptPos;
		}		
		
		CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("LevelDescriptionText"), LocalizationGeneralLogicData.GetTextByID(LocalizationGeneralLogicData.ParseTextID(levelMeta.GetDescription())));
		_frameView.transform.Find("LevelDescriptionText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		// Levels that are not infinite show the on-map title here, with progress + 1 appended for
		// the last normal level. For example, progress 2 reads as the title followed by 3.
		if(levelMeta.GetLevelType() != LevelGeneralLogicData_V4.LEVEL_TYPE_INFINITE)
		{
			//We need to display the actual last normal level and the current progress
			if(levelMeta.GetLevelID() == LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM)
			{
				((TextMesh)_frameView.transform.Find("LevelHardLevelText").GetComponent("TextMesh")).text = levelMeta.GetTitleOnMap() + (levelMeta.GetChallengeProgress()+1);
			}
			else
			{
				((TextMesh)_frameView.transform.Find("LevelHardLevelText").GetComponent("TextMesh")).text = levelMeta.GetTitleOnMap();
			}
			
			_frameView.transform.Find("LevelHardLevelText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		}
		else
		{
			_frameView.transform.Find("LevelHardLevelText").localScale = Vector3.zero;
		}
		((TextMesh)_frameView.transform.Find("LevelStaminaText").GetComponent("TextMesh")).text = string.Empty + levelMeta.GetStaminaCost();
		_frameView.transform.Find("LevelStaminaText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("LevelCostStaminaText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.LEVEL_COST_STAMINA_TEXT_ID));
		_frameView.transform.Find("LevelCostStaminaText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
	}
	
	public virtual int GetLevelID()
	{
		return _levelID;
	}
	
	public virtual void Destory()
	{
		UnityEngine.Object.Destroy(_frameView);
	}
	
	public virtual void Core()
	{
		if(!object.ReferenceEquals(_acceptButton, null))
		{
			_acceptButton.Core();
		}
		if(!object.ReferenceEquals(_rankButton, null))
		{
			_rankButton.Core();
		}
		if(Input.touchCount != 0)
		{
			// Only the highest touch index is tested, divided by the screen size to match the
			// bounds.
			Touch myTouch = Input.GetTouch(Input.touchCount - 1);
			float tx = myTouch.position.x / Screen.width;
			float ty = myTouch.position.y / Screen.height;
			if(tx <= _right && tx >= _left && ty <= _top && ty >= _bottom)
			{
				// Reads as: no accept button, or one the touch is not over. The same test follows
				// for the rank button.
				if(object.ReferenceEquals(_acceptButton, null) || !object.ReferenceEquals(_acceptButton, null) && !_acceptButton.TestInRange())
				{
					if(object.ReferenceEquals(_rankButton, null) || !object.ReferenceEquals(_rankButton, null) && !_rankButton.TestInRange()) 
					{
						// Only a touch in its Began phase closes the dialog, so touches that are
						// moving or held inside the frame do not.
						if(myTouch.phase == TouchPhase.Began)
						{
							((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).HideDialog();
						}
					}
				}
			}
		}
	}
}
