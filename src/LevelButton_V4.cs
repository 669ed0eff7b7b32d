/*
 * Drives one level icon on the map. It labels the icon from its LevelMetaData_V4, plays a delayed
 * grow-in for new levels and a shrink-away for removed ones, and sends taps either to the map's
 * level dialog or, when a PVP level pick is active, to registering an online room. UpdateEffect
 * must run each frame to advance the animation. Core passes input to the base button only once the
 * map is in active range and both animation timers have run out. A removed icon below the last
 * normal depth is reused in place: its metadata advances one step and the icon grows in again with
 * new textures.
 */
using UnityEngine;

[System.Serializable]
public class LevelButton_V4 : SimpleRectButtonBase
{
	/// <summary>
	/// Full on-map scale that the grow animation ends at and the shrink starts from.
	/// </summary>
	[System.NonSerialized]
	public static Vector3 LEVEL_BTN_ON_MAP_LOCAL_SCALE = new Vector3(1.15f, 1.15f, 1.15f);

	/// <summary>
	/// Extra factor for challenge icons, so a challenge icon ends at 1.15 × 1.3 = 1.495 per axis.
	/// </summary>
	[System.NonSerialized]
	public static float CHALLENGE_LEVEL_BTN_BIG = 1.3f;
	
	private GameObject _buttonView;
	
	private int _levelID;
	
	private int _levelIConID;
	
	private int _levelType;
	
	private int _inStage;
	
	private LevelMetaData_V4 _levelMeta;

	[System.NonSerialized]
	private static int _WIDTH = 120;
	
	[System.NonSerialized]
	private static int _HEIGHT = 120;
	
	/// <summary>
	/// Seconds left in the 0.3 s scale animation, which starts only when _aniWaitTimeLeft reaches
	/// zero.
	/// </summary>
	private float _aniTimeLeft;
	
	/// <summary>
	/// Seconds of random delay before the animation starts, set by SetNewButtonEffect or
	/// SetRemoveButtonEffect.
	/// </summary>
	private float _aniWaitTimeLeft;
	
	[System.NonSerialized]
	private static float ANI_TOTAL_WAIT_TIME = 0.5f;
	
	[System.NonSerialized]
	private static float REMOVE_ANI_WAIT_TIME_MAX = 0.5f;
	
	[System.NonSerialized]
	private static float NEW_ANI_WAIT_TIME_MAX = 0.75f;
	
	[System.NonSerialized]
	private static float ANI_PLAY_TIME = 0.3f;
	
	/// <summary>
	/// Called once when a grow animation ends on a doing or ended level, and ShowTutorial sets it
	/// to hold back the arrow.
	/// </summary>
	private Boo.Lang.ICallable _animationCallBack;
	
	// Show tutorial when animation has played
	private bool _showTutorial = false;
	
	/// <summary>
	/// Static, so SetAllEnabled turns tap handling on or off for every level button at once. The
	/// online path clears it while a room server registers.
	/// </summary>
	[System.NonSerialized]
	private static bool _allEnabled = true;
	public static void SetAllEnabled(bool enabled)
	{
		_allEnabled = enabled;
	}
	
	/// <summary>
	/// The map icon holds BtnUp, BtnDown, BtnFinished and LvText. A new level grows in and a removed
	/// one shrinks away, through UpdateEffect.
	/// </summary>
	public LevelButton_V4(GameObject buttonView, LevelMetaData_V4 levelMeta) : base(buttonView.transform.Find("BtnUp"), buttonView.transform.Find("BtnDown"), _WIDTH, _HEIGHT)
	{
		_buttonView = buttonView;
		_levelMeta = levelMeta;
		_levelID = levelMeta.GetLevelID();
		_levelIConID = levelMeta.GetIconType();
		_levelType = levelMeta.GetLevelType();
		_inStage = levelMeta.GetStageID();
		_aniTimeLeft = 0;
		_aniWaitTimeLeft = 0;
		
		// The repeatable last normal level shows its current depth, as LevelDialog_V4 does.
		if(_levelID == LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM)
			((TextMesh)_buttonView.transform.Find("LvText").GetComponent(typeof(TextMesh))).text = _levelMeta.GetTitleOnMap() + (_levelMeta.GetChallengeProgress()+1);
		else
			((TextMesh)_buttonView.transform.Find("LvText").GetComponent(typeof(TextMesh))).text = _levelMeta.GetTitleOnMap();
		// The finished overlay shows only on an ended level.
		if(!_levelMeta.IsEnd())
			_buttonView.transform.Find("BtnFinished").localScale = Vector3.zero;
		
		// A new icon starts at scale zero and grows in, while a removed one starts at full scale
		// and shrinks.
		if(_levelMeta.IsNew())
			SetNewButtonEffect();
		else if(_levelMeta.IsRemove())
			SetRemoveButtonEffect();
	}
	
	public virtual void SetNewButtonEffect()
	{
		// The delay is 0.75·r + 0.3 + 0.5 with r in 0..1, so it lies between 0.8 and 1.55 s and
		// staggers the icons. For example, r = 0.4 gives 1.1 s.
		_aniWaitTimeLeft = NEW_ANI_WAIT_TIME_MAX * UnityEngine.Random.value + ANI_PLAY_TIME + ANI_TOTAL_WAIT_TIME;
		_buttonView.transform.localScale = Vector3.zero;
	}
	
	public virtual void SetRemoveButtonEffect()
	{		
		_aniWaitTimeLeft = NEW_ANI_WAIT_TIME_MAX * UnityEngine.Random.value + ANI_PLAY_TIME + ANI_TOTAL_WAIT_TIME;
		_buttonView.transform.localScale = LEVEL_BTN_ON_MAP_LOCAL_SCALE;
	}
	
	//MAkesure we always set level MetaData, otherwise we might enter the same level multiple times and this will cosume extra stamena
	public override void OnActiveHandler()
	{
		if(!_allEnabled)
		{
			return;
		}
		
		//start game
		if(MapGeneralLogic_V4.GetPVPLevelSelect() == -1)
		{
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).SelectLevel(_levelMeta);		
		}
		//online game
		else
		{
			// Every level button is disabled before the asynchronous registration starts, and
			// RegisterServerCallback re-enables them whether it succeeds or fails.
			SetAllEnabled(false);
			MapGeneralLogic_V4.SetPVPLevelSelect(_levelID);
			MonoTheMapV4.SetPVPLevelSelect(_levelID);
			MultiplayerStageData stageData = new MultiplayerStageData(_levelType, _levelMeta.GetHardLevel(), _levelID, FriendGeneralLogic.GetNickName(), OnlyFriendButton.GetOnlyFriend());
			MonoLobbyNetworkManager lobby = MonoLobbyNetworkManager.GetLobbyNetworkManager();
			// RegisterServer runs as a coroutine on the lobby, and its callback receives the
			// outcome as args[0], converted to bool.
			lobby.StartCoroutine(lobby.RegisterServer(stageData.Serialize(), new CallableAdapter(args => RegisterServerCallback(System.Convert.ToBoolean(args[0])))));
			lobby.SetupRoomServer(stageData);
		}
	}
	
	public override void OnDownHandler()
	{
		((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
		((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).MarkPosition();
	}
	
	//Just to inactive some functions during update
	public override void Core()
	{
		// An animating icon cannot be tapped. A pending tutorial is shown on the first idle,
		// in-range frame and then cleared.
		if(((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).IsInActiveRange() && _aniWaitTimeLeft <= 0 && _aniTimeLeft <= 0)
		{
			if(_showTutorial)
			{
				ShowTutorial();
				_showTutorial = false;
			}
			base.Core();
		}
	}
	
	public virtual void UpdateEffect()
	{
		// First the delay counts down. The frame it reaches zero starts the 0.3 s scale animation,
		// which is already decremented in this same call.
		if( _aniWaitTimeLeft > 0)
		{
			_aniWaitTimeLeft -= Time.deltaTime;
			if(_aniWaitTimeLeft <= 0)
			{
				_aniTimeLeft = ANI_PLAY_TIME; 
			}
		}
		
		if(_aniTimeLeft > 0)
		{
			_aniTimeLeft -= Time.deltaTime;
			if( _aniTimeLeft <= 0)
			{
				// When the animation ends, a doing or ended level snaps to full scale (×1.3 for
				// challenges) and fires any stored callback. A removed level snaps to zero.
				if(_levelMeta.IsDoing() || _levelMeta.IsEnd())
				{
					_buttonView.transform.localScale = LEVEL_BTN_ON_MAP_LOCAL_SCALE;
					if(_levelMeta.IsChallengeLevel())
					{
						_buttonView.transform.localScale = _buttonView.transform.localScale*CHALLENGE_LEVEL_BTN_BIG;
					}
						
					if(!object.ReferenceEquals(_animationCallBack, null))
					{
						_animationCallBack.Call(new object[0]);
					}
				}
				else if(_levelMeta.IsRemove())
				{
					_buttonView.transform.localScale = Vector3.zero;
				}				
			}
			else
			{
				if(_levelMeta.IsDoing() || _levelMeta.IsEnd())
				{
					// Grow curve 1.15·(1 − t/0.3)²: with t = 0.15 s left the factor is 0.25,
					// giving 0.2875 per axis.
					_buttonView.transform.localScale = LEVEL_BTN_ON_MAP_LOCAL_SCALE*Mathf.Pow(1-_aniTimeLeft/ANI_PLAY_TIME, 2);
					if(_levelMeta.IsChallengeLevel())
					{
						_buttonView.transform.localScale = _buttonView.transform.localScale*CHALLENGE_LEVEL_BTN_BIG;
					}
				}
				else if(_levelMeta.IsRemove())
				{
					// Shrink curve 1.15·(t/0.3)², the mirror of the grow, so with 0.15 s left it
					// is also 0.2875.
					_buttonView.transform.localScale = LEVEL_BTN_ON_MAP_LOCAL_SCALE*Mathf.Pow(_aniTimeLeft/ANI_PLAY_TIME, 2);
					if(_levelMeta.IsChallengeLevel())
					{
						_buttonView.transform.localScale = _buttonView.transform.localScale*CHALLENGE_LEVEL_BTN_BIG;
					}
				}
			}
		}
				
		// Both timers must be strictly negative, which happens after each countdown overshoots
		// zero, and the level must still be marked removed.
		if( _aniTimeLeft < 0 && _aniWaitTimeLeft < 0 && _levelMeta.IsRemove())
		{					
			//Keep the same stage and increase the level number
			int cur_progress = _levelMeta.GetChallengeProgress();
			// Below the last normal depth the same icon is reused as the next depth. Otherwise it
			// stays shrunk and only the level list is saved.
			if(cur_progress < LevelGeneralLogicData_V4.LAST_NORMAL_LEVEL_DEPTH - 1)
			{				
				_levelMeta.SetLevelState(LevelGeneralLogicData_V4.DOING);
				_levelMeta.SetProgress(cur_progress + 1);													
				
				// The type alternates with the parity of the challenge progress, and the hard
				// level rises by one for every two steps. For example, progress 3 gives
				// LEVEL_TYPE_A + 1 and LAST_NORMAL_HARD_LEVEL + 1.
				_levelMeta.SetLevelType(LevelGeneralLogicData_V4.LEVEL_TYPE_A + _levelMeta.GetChallengeProgress() % 2);
				_levelMeta.SetHardLevel(LevelGeneralLogicData_V4.LAST_NORMAL_HARD_LEVEL + _levelMeta.GetChallengeProgress()/2);					
						
				// The icon type is read again after the metadata changes and selects the resource
				// loaded below.
				_levelIConID = _levelMeta.GetIconType();
				
				
				//prepare for the new level
				GameObject tmpButtonView = Object.Instantiate(Resources.Load(LevelGeneralLogicData_V4.GetIconOnMapResourcePath(_levelIConID))) as GameObject;            	            
            	// This instance only supplies UV arrays for the existing view's meshes and is kept
            	// at zero scale.
            	tmpButtonView.transform.localScale = Vector3.zero;
	        		            	            
	            //Refresh UI
	            //Refress texts
	            ((TextMesh)_buttonView.transform.Find("LvText").GetComponent(typeof(TextMesh))).text = _levelMeta.GetTitleOnMap() + (_levelMeta.GetChallengeProgress()+1);	                    	           
	            //Refresh button textures
	            ((MeshFilter)_buttonView.transform.Find("BtnUp").GetComponent(typeof(MeshFilter))).mesh.uv = ((MeshFilter)tmpButtonView.transform.Find("BtnUp").GetComponent(typeof(MeshFilter))).mesh.uv;
         		((MeshFilter)_buttonView.transform.Find("BtnDown").GetComponent(typeof(MeshFilter))).mesh.uv = ((MeshFilter)tmpButtonView.transform.Find("BtnDown").GetComponent(typeof(MeshFilter))).mesh.uv;
				((MeshFilter)_buttonView.transform.Find("BtnFinished").GetComponent(typeof(MeshFilter))).mesh.uv = ((MeshFilter)tmpButtonView.transform.Find("BtnFinished").GetComponent(typeof(MeshFilter))).mesh.uv;
         			     	
       			// The reused level is not ended, so its finished overlay is hidden again.
       			_buttonView.transform.Find("BtnFinished").localScale = Vector3.zero;

       			// Refreshes the base class's _buttonUp reference, which CalibrateRange projects to
       			// the screen.
       			_buttonUp = _buttonView.transform.Find("BtnUp");	      
							
				// Restarts the delayed grow-in with a new random delay of at least 0.8 s, which
				// also keeps this block from running again on the next frame.
				SetNewButtonEffect();
				SetActive();
			}
			
			// Saved every time this block runs, whether or not the icon was reused.
			MapGeneralLogic_V4.SaveLevelList();
		}
	}
	
	public virtual int GetLevelID()
	{
		return _levelID;
	}
	
	//World position is not configurable dynamically in Unity3D, so here we have to use local position just for run time texting purpose
	public virtual int GetPositionX()
	{
		// The int casts truncate toward zero, so 12.9 becomes 12 and −12.9 becomes −12.
		return (int)_buttonView.transform.position.x;
	}

	public virtual int GetPositionY()
	{
		return (int)_buttonView.transform.position.y;
	}

	public virtual int GetLocalPositionX()
	{
		return (int)_buttonView.transform.localPosition.x;
	}
	
	public virtual int GetLocalPositionY()
	{
		return (int)_buttonView.transform.localPosition.y;
	}
	
	public virtual int GetLocalPositionZ()
	{
		return (int)_buttonView.transform.localPosition.z;
	}
	
	public virtual bool IsLocked()
	{
		return _levelMeta.IsLocked();
	}
	
	protected override void CalibrateRange()
	{		
		// BtnUp is projected through BasicCamera and divided by the Screen size, giving its centre
		// as a 0..1 fraction. Half of _width and _height over GlobalVars' screen size then sets
		// the edges around it. For example, a centre at x 480 on a 960-wide screen is 0.5.
		Camera basic_camera = (Camera)(GameObject.Find("BasicCamera").GetComponent(typeof(Camera)));
		Vector3 buttonTrueScreenPos = basic_camera.WorldToScreenPoint(_buttonUp.position);
        
        _top = buttonTrueScreenPos.y / Screen.height + _height/2/GlobalVars.GetScreenHeight();
        _bottom = buttonTrueScreenPos.y / Screen.height - _height/2/GlobalVars.GetScreenHeight();
        _left = buttonTrueScreenPos.x / Screen.width - _width/2/GlobalVars.GetScreenWidth();
        _right = buttonTrueScreenPos.x / Screen.width + _width/2/GlobalVars.GetScreenWidth();
	}
	
	public virtual void SetShowTutorial()
	{
		// Only sets the flag, and Core shows the arrow once the icon is idle and the map is in
		// active range.
		_showTutorial = true;
	}
	
	public virtual void ShowTutorial()
	{
		// For a new level still animating, the arrow waits for the grow animation, through the
		// callback UpdateEffect calls when it finishes.
		if(_levelMeta.IsNew() && (_aniWaitTimeLeft > 0 || _aniTimeLeft > 0))
		{
			_animationCallBack = new CallableAdapter(args => ToShowTutorial());
		}
		else
		{
			ToShowTutorial();
		}
	}
	
	private void ToShowTutorial()
	{
		// The arrow is placed at the icon and moved one unit nearer in z. It is raised 160 for
		// challenge icons and 120 otherwise, and its scale is halved.
		Transform tutorialArrow = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")))).transform;
		// Only descendants of the arrow get the Default layer, and the root keeps the layer of its
		// prefab.
		ChangeLayersRecursively(tutorialArrow, "Default");
		tutorialArrow.position = _buttonView.transform.position;
		
		// Move it ahead of all elements for rendering
		tutorialArrow.position = new Vector3(tutorialArrow.position.x, tutorialArrow.position.y, tutorialArrow.position.z - 1);
		if(_levelMeta.IsChallengeLevel())
		{
			tutorialArrow.position = new Vector3(tutorialArrow.position.x, tutorialArrow.position.y + 160, tutorialArrow.position.z);
		}
		else
		{
			tutorialArrow.position = new Vector3(tutorialArrow.position.x, tutorialArrow.position.y + 120, tutorialArrow.position.z);
		}
		tutorialArrow.localScale = Vector3.one*0.5f;
		// Parenting last keeps the world position and scale already set, so the arrow then follows
		// the icon.
		tutorialArrow.parent = _buttonView.transform;		
	}
	
	public virtual bool IsChallengeLevel()
	{
		// Compares the type captured in the constructor, not the metadata's current type.
		return _levelType == LevelGeneralLogicData_V4.LEVEL_TYPE_CHALLENGE;
	}
	
	//We want to keep transpartency effect, see http://answers.unity3d.com/questions/1190996/set-layer-for-object-and-all-child-objects.html
	private void ChangeLayersRecursively(Transform trans, string name)
	{
		foreach(Transform child in trans)
		{
			child.gameObject.layer = LayerMask.NameToLayer(name);
			ChangeLayersRecursively(child, name);
		}
	}

	public virtual void Destory(){
		// Destroys the whole icon view, including any tutorial arrow parented to it.
		UnityEngine.Object.Destroy(_buttonView);
	}
	
    // Callback functions for registering the network server.
    private void RegisterServerCallback(bool success) {
        // On success the room scene is picked by screen mode: iPad, iPhone 5, or the default room
        // scene for any other mode.
        if (success) {
        	LoadingWheel.Show();
           	if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
        	{
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM_IPAD);
			}
			else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
			{
				Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM_IPHONE_5);
			}
			else
			{
        		Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM);
        	}
        }
        else{
        	Debug.Log("Sever creation failed.");
        }
        // Runs on both outcomes, so level buttons accept taps again once registration ends.
        SetAllEnabled(true);
    }
	
	/// <summary>
	/// Wraps a C# delegate as a Boo ICallable for the lobby and animation callbacks, and Call
	/// always returns null.
	/// </summary>
	private class CallableAdapter : Boo.Lang.ICallable
	{
		private System.Action<object[]> _action;
		
		public CallableAdapter(System.Action<object[]> action)
		{
			_action = action;
		}
		
		public object Call(object[] args)
		{
			_action(args);
			return null;
		}
	}
}
