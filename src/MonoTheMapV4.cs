/*
 * Runs the stage map screen. SwitchStage builds one button per level of the current stage from
 * level metadata, adds arrows to the neighbouring stages or a lock icon, and may add two extra
 * icons. Every frame, Update moves the scroller, turns buttons on or off depending on which
 * dialogs are open, counts down timed tutorial banners, and after a jump-to-level delay loads a
 * loading scene. A static field selects a PvP level-select mode, which removes the lobby buttons,
 * hides level 1 and skips every tutorial. Awake must run before Start, because Start uses the
 * scroller and the audio manager that SwitchStage creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[System.Serializable]
public class MonoTheMapV4 : MonoBaseState
{
    /// <summary>
    /// Map object that Awake finds by name. Its texture size sets the scroll limits, its
    /// "Locations/..." children give each button's position, and every button is parented to it so
    /// buttons scroll with the map.
    /// </summary>
    private GameObject _mapView;
    /// <summary>
    /// Prefab that SelectLevel clones for each level dialog it opens.
    /// </summary>
    public GameObject levelDialogView;
    /// <summary>
    /// Static, so it keeps its value across scene reloads in the same run. Start sets it to false
    /// the first time its daily bonus check runs, so that check happens at most once per run.
    /// </summary>
    static private bool FIRST_TIME = true;
    /// <summary>
    /// Rebuilt by every SwitchStage call. Update loops over it without a null check, so Awake must
    /// have run SwitchStage before the first Update.
    /// </summary>
    private List<LevelButton_V4> _levelButtonList;
    static int TUTORIAL_TEXT_ID = 421;
    /// <summary>
    /// Colour and timings handed to Flasher for the pulsing tutorial highlight. One cycle lasts
    /// 0.45 + 0.1 + 0.45 = 1.0 seconds, and ActFlash is asked for 9999 cycles.
    /// </summary>
    public static Color BUTTON_BG_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1);
    public static float BUTTON_BG_FLASH_UP_TIME = 0.45f;
    public static float BUTTON_BG_FLASH_HOLD_TIME = 0.1f;
    public static float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;
    public static int BUTTON_BG_FLASH_TIMES = 9999;
    
    /// <summary>
    /// The map's optional buttons. SwitchStage destroys and nulls each one before rebuilding, and
    /// Update skips any that are null.
    /// </summary>
    private MoreGameButton _moreGameButton;
    private SocietyButton _societyButton;
    private SwitchStageButton_V4 _stageBackwardButton;
    private SwitchStageButton_V4 _stageForwardButton;
    private LevelLockButton _stageLockButton;
    /// <summary>
    /// Recreated by every SwitchStage call with the screen bounds and the current map texture size.
    /// </summary>
    private MoveScrollerBase_V4 _scroller;
    /// <summary>
    /// ID of the highest-numbered new level in the stage, or -1. Update scrolls to that level once
    /// and then sets it back to -1; the &gt; 0 test there means level ID 0 never triggers a scroll.
    /// </summary>
    private int _moveID;
    
    /// <summary>
    /// Touch and scroll rectangle in screen-centred design units, inset 20 units from each edge.
    /// For example, a design width of 960 gives x from -460 to 460. SwitchStage sets these; the
    /// scroller and IsInActiveRange read them.
    /// </summary>
    static int SCROLLER_LEFT_X;
    static int SCROLLER_RIGHT_X;
    static int SCROLLER_TOP_Y;
    static int SCROLLER_BOTTOM_Y;
    
    /// <summary>
    /// Non-null while a level dialog is open. While it is set, Update runs no button's Core, and
    /// SelectLevel refuses to open a second dialog.
    /// </summary>
    private LevelDialog_V4 _levelDialog = null;
    /// <summary>
    /// Taken from PlayerGeneralLogic in SwitchStage. Start reads it to choose between the level-up
    /// flow and the daily award and bonus flow.
    /// </summary>
    private bool _justLevelUp = false;
    
    static private int PVP_TUTORIAL_TEXT_ID = 544;
    private UIAudioManager _UIAudioManager = null;
    
    /// <summary>
    /// When true, Update deactivates every button. ShowTutorial sets it during the store tutorial,
    /// and JumpTolevel sets it while the scene change is pending.
    /// </summary>
    private bool _freezeAllButton = false;
    
    /// <summary>
    /// Flasher for whichever button the last To-Store or To-PvP tutorial points at. Update calls
    /// Core on it every frame, even while a dialog is open.
    /// </summary>
    private Flasher _storeBGLightFlasher;
    
    /// <summary>
    /// Countdown timers for the tutorial banners. A positive value means the banner is showing.
    /// Each Update method subtracts deltaTime and hides the banner once the value is no longer
    /// positive.
    /// </summary>
    private float _toPvPTutorialTimeLeft = 0;
    private static float TO_PVP_TUTORIAL_SHOW_TIME = 3.0f;
    private static float JUMP_TO_LEVEL_TIME = 1.0f;
    /// <summary>
    /// Stays at 0 in PvP mode and is set to -1 by Start otherwise, so in both cases the scroller
    /// runs. JumpTolevel sets it to 1.0, which pauses the scroller until UpdateJumpToLevel loads
    /// the next scene.
    /// </summary>
    private float _jumpToLevelTimeLeft;
    
    
    static private float LEVEL_LOCK_TUTORIAL_SHOW_TIME = 2f;
    private float _levelLockTutorialTimeLeft = 0;
    
    static private int MAP_LOCK_TUTORIAL_TEXT_ID = 531;
    
    static private float TO_LEVEL_TUTORIAL_SHOW_TIME = 2f;
    private float _toLevelTutorialTimeLeft = 0;
    
    static private int TO_LEVEL_TUTORIAL_TEXT_ID = 533;
    
    static private float TO_CHALLENGE_LEVEL_TUTORIAL_SHOW_TIME = 3f;
    private float _toChallengeLevelTutorialTimeLeft = 0;
    
    static private int TO_CHALLENGE_LEVEL_TUTORIAL_TEXT_ID = 534;
    
    /// <summary>
    /// Static, so SetPVPLevelSelect can set it before the map scene loads. -1 means the normal map.
    /// Any other value turns on PvP level-select mode, and Awake then replaces the value with the
    /// one stored in MapGeneralLogic_V4.
    /// </summary>
    static private int _pvpLevelSelect = -1;
    
    static private float PVP_LOCK_TUTORIAL_SHOW_TIME = 2f;
    private float _pvpLockTutorialTimeLeft = 0;
    
    static private int PVP_LOCK_TEXT_ID = 543;

	/// <summary>
	/// Sets up the scene before Start. In debug builds it first initialises all logic managers and
	/// adds an FPS indicator. It then picks the mode, removes the buttons that mode does not use,
	/// and builds the current stage.
	/// </summary>
	override public void Awake () {
        if(GlobalVars.DEBUG_BUILD)
        {
            GeneralLogicManager.InitAll();
            
            Instantiate(Resources.Load(InLevelUIData.FPS_INDICATOR_RESOURCE_PATH));
        }
        
        NotificationGeneralLogic.CheckNotificationRegistStatus();
        
        Application.targetFrameRate = GlobalVars.FRAME_RATE;
        
        _mapView = GameObject.Find("Map_V4");
        
        // In normal mode this clears the stored selection. In PvP mode the static field only says
        // the mode is on, and the level number is reloaded from MapGeneralLogic_V4.
        if(_pvpLevelSelect == -1)
            MapGeneralLogic_V4.SetPVPLevelSelect(-1);
        else
            _pvpLevelSelect = MapGeneralLogic_V4.GetPVPLevelSelect();
        
        // PvP mode removes the main-map buttons and keeps the back and friend-only buttons.
        // IsInActiveRange later looks up exactly the set of buttons that the current mode keeps.
        if(_pvpLevelSelect>-1)
        {
            Destroy(GameObject.Find("AchieveButton"));
            Destroy(GameObject.Find("PvPButton"));
            Destroy(GameObject.Find("SetupUpButton"));
            Destroy(GameObject.Find("StoreButton"));
            Destroy(GameObject.Find("StaminaUI_V2"));
            Destroy(GameObject.Find("FriendButton"));
            
            // Relabels the kept lobby button with the shared back-button text.
            CommonMenuUIData.SetupStoreButtonText(GameObject.Find("LobbyToMapButton").transform.Find("BackText"), CommonMenuUIData.BACK_BUTTON_TEXT_ID);
        }
        else
        {
            Destroy(GameObject.Find("LobbyToMapButton"));
            Destroy(GameObject.Find("OnlyFriendButton"));
        }
        
        // Enables all level buttons through a static switch before new ones are built.
        LevelButton_V4.SetAllEnabled(true);
        SwitchStage(MapGeneralLogic_V4.GetInStage());
	}
    
    /// <summary>
    /// Rebuilds the whole map for a stage. It stores the stage, recomputes the bounds, creates a
    /// new scroller, destroys the previous stage's buttons, and creates new level, arrow, lock and
    /// extra buttons. Without the teardown, each switch would stack a new set of objects on top of
    /// the old ones.
    /// </summary>
    override public void SwitchStage(int stage)
    {
        // Reset before the level loop so the loop can record the highest new level ID from
        // scratch.
        _moveID = -1;
        
        MapGeneralLogic_V4.SetInStage(stage);
        
        // The casts apply to the negated halves. For example, a 960 by 640 design screen gives x
        // from -460 to 460 and y from -300 to 300.
        SCROLLER_LEFT_X = (int)(-GlobalVars.GetScreenWidth() / 2) + 20;
        SCROLLER_RIGHT_X = (GlobalVars.GetScreenWidth() / 2) - 20;
        SCROLLER_TOP_Y = (GlobalVars.GetScreenHeight() / 2) - 20;
        SCROLLER_BOTTOM_Y = (int)(-GlobalVars.GetScreenHeight() / 2) + 20;
        
        
        // Scroll limits are 1.5 times the map texture size. A 1024-pixel-wide texture, for
        // example, gives limitX 1536.
        int limitX = (int)(_mapView.renderer.material.mainTexture.width * 1.5f);
        int limitY = (int)(_mapView.renderer.material.mainTexture.height * 1.5f);
        
        // The constructor takes this vector's components in x, y, w, z order, so the w slot comes
        // before the z slot.
        Vector4 showingArea = MapGeneralLogic_V4.GetShowingArea();
        
        _scroller = new MoveScrollerBase_V4(_mapView.transform, limitX, limitY, SCROLLER_LEFT_X, SCROLLER_RIGHT_X, SCROLLER_TOP_Y, SCROLLER_BOTTOM_Y, showingArea.x, showingArea.y, showingArea.w, showingArea.z, MapUIData.MOVE_RATIO);
        _justLevelUp = PlayerGeneralLogic.GetJustLevelUp();
        
        // Clears the dialog reference so Update treats the new stage as having no open dialog.
        _levelDialog = null;
        
        if(_levelButtonList != null)
        {
            for(int i = 0; i < _levelButtonList.Count; i++)
                _levelButtonList[i].Destory();

            _levelButtonList = null;
        }
        
        if(_stageBackwardButton != null)
        {
            _stageBackwardButton.Destory();
            _stageBackwardButton = null;
        }
        
        if(_stageForwardButton != null)
        {
            _stageForwardButton.Destory();
            _stageForwardButton = null;
        }
        
        if(_stageLockButton != null)
        {
            _stageLockButton.Destory();
            _stageLockButton = null;
        }
        
        if(_moreGameButton != null)
        {
            _moreGameButton.Destory();
            _moreGameButton = null;
        }
        
        if(_societyButton != null)
        {
            _societyButton.Destory();
            _societyButton = null;
        }

        // One metadata entry per level in the stored stage. Each entry becomes a button in the
        // same order, so list indices match metadata order.
        List<LevelMetaData_V4> allLevelMeta = MapGeneralLogic_V4.GetLevelListInStage();
        
        _levelButtonList = new List<LevelButton_V4>();
        
        for(int i = 0; i < allLevelMeta.Count; i++)
        {
            GameObject buttonObj = Instantiate(Resources.Load(LevelGeneralLogicData_V4.GetIconOnMapResourcePath(allLevelMeta[i].GetIconType()))) as GameObject;
            
            // A locked level still gets a button but is scaled to zero. Update never activates it,
            // because it checks IsLocked.
            if(allLevelMeta[i].IsLocked())
                buttonObj.transform.localScale = Vector3.zero;
            else
            {
                buttonObj.transform.localScale = LevelButton_V4.LEVEL_BTN_ON_MAP_LOCAL_SCALE;
                // Challenge levels use the normal button scale multiplied by
                // CHALLENGE_LEVEL_BTN_BIG.
                if(allLevelMeta[i].IsChallengeLevel())
                    buttonObj.transform.localScale *= LevelButton_V4.CHALLENGE_LEVEL_BTN_BIG;
            }
            
            // Keeps the largest ID among new levels. If levels 5 and 7 are both new, _moveID ends
            // at 7, and Update scrolls to level 7.
            if(allLevelMeta[i].IsNew() && (allLevelMeta[i].GetLevelID() > _moveID))
                _moveID = allLevelMeta[i].GetLevelID();
            
            buttonObj.transform.parent = _mapView.transform;
            // Each level names a child under "Locations/" in the map, and the button takes that
            // child's world position.
            buttonObj.transform.position = _mapView.transform.Find("Locations/" + allLevelMeta[i].GetLocation()).position;
            
            float tempZ = buttonObj.transform.position.z + 0;
            Vector3 tempVector = buttonObj.transform.position;
            tempVector.z = tempZ;
            buttonObj.transform.position = tempVector;
            
            LevelButton_V4 tempLevelDialog = new LevelButton_V4(buttonObj, allLevelMeta[i]);
            _levelButtonList.Add(tempLevelDialog);
            
            // In PvP mode level 1 is made invisible and inactive. Update also skips it with
            // continue, so it is never reactivated.
            if(_pvpLevelSelect>-1 && allLevelMeta[i].GetLevelID() == 1)
            {
                buttonObj.transform.localScale = Vector3.zero;
                
                tempLevelDialog.UnSetActive();
            }
        }
        
        
        // Arrows to the stages before and after this one. A next stage whose area the player's level
        // has not opened yet shows a lock icon instead, which tells the level that opens it.
        if(stage > 0)
            ShowBackwardButton(stage);
        // STAGE_RANGE sets how many stages exist, so no forward control is made on the last stage.
        // For example, on stage 0 the player's EXP level is compared with STAGE_UNLOCK_LEVEL[1].
        if(stage + 1 < MapGeneralLogic_V4.STAGE_RANGE.Length)
        {
            if(PlayerGeneralLogic.GetEXPLevel() >= LevelGeneralLogicData_V4.STAGE_UNLOCK_LEVEL[stage + 1])
                ShowForwardButton(stage);
            else
            {
                // The lock icon is scaled and parented to the map but not placed at a location
                // child. The unlock level it receives is the one compared above.
                GameObject lockObj = Instantiate(Resources.Load(LevelGeneralLogicData_V4.LOCK_ICON)) as GameObject;
                lockObj.transform.localScale = LevelLockButton.LEVEL_BTN_ON_MAP_LOCAL_SCALE;
                lockObj.transform.parent = _mapView.transform;
                _stageLockButton = new LevelLockButton(lockObj, LevelGeneralLogicData_V4.STAGE_UNLOCK_LEVEL[stage + 1]);
            }
        }
        
        // Created here, not in Start, because Start calls StartBGM on it right after Awake.
        _UIAudioManager = new UIAudioManager(AudioData.BGM_SHOP);
        
        // The two extra icons appear only when restricted content is on and the map is not in PvP
        // mode. They use the fixed location children Location70 and Location71, and their labels
        // are set directly.
        if(SPGeneralLogic.IsRestrictContentOn() && _pvpLevelSelect == -1)
        {
            GameObject moreGameButtonObj = Instantiate(Resources.Load(LevelGeneralLogicData_V4.MORE_GAME_ICON_ON_MAP_RESOURCE_PATH)) as GameObject;
            moreGameButtonObj.transform.parent = _mapView.transform;
            moreGameButtonObj.transform.position = _mapView.transform.Find("Locations/Location70").position;
            moreGameButtonObj.transform.localScale = LevelLockButton.LEVEL_BTN_ON_MAP_LOCAL_SCALE;
            moreGameButtonObj.name = "MoreGameIcon";
            
            (moreGameButtonObj.transform.Find("LvText").GetComponent(typeof(TextMesh)) as TextMesh).text = "更多游戏";
            
            // Update drives this wrapper only while it is non-null, which the else branch below
            // makes sure of when the icons are not created.
            _moreGameButton = new MoreGameButton(moreGameButtonObj);
            
            GameObject societyButtonObj = Instantiate(Resources.Load(LevelGeneralLogicData_V4.SOCIETY_ICON_ON_MAP_RESOURCE_PATH)) as GameObject;
            societyButtonObj.transform.parent = _mapView.transform;
            societyButtonObj.transform.position = _mapView.transform.Find("Locations/Location71").position;
            societyButtonObj.transform.localScale = LevelLockButton.LEVEL_BTN_ON_MAP_LOCAL_SCALE;
            societyButtonObj.name = "SocietyIcon";
            
            (societyButtonObj.transform.Find("LvText").GetComponent(typeof(TextMesh)) as TextMesh).text = "崩坏社区";
            
            _societyButton = new SocietyButton(societyButtonObj);
        }
        else
        {
            _moreGameButton = null;
            _societyButton = null;
        }
        
        if(SPGeneralLogic.IsFreeLimitContentOn())
        {
        }
    }
    
    /// <summary>
    /// Runs as a coroutine because it returns IEnumerator, which lets it wait for the network near
    /// the end. It hides the base Start with new.
    /// </summary>
    new public System.Collections.IEnumerator Start()
    {
        // Depends on SwitchStage having created the audio manager during Awake.
        _UIAudioManager.StartBGM();
        
        // Restores the scroll position last saved by MarkPosition.
        Vector2 lastPos = MapGeneralLogic_V4.GetLastMapPos();
        _scroller.SetToPos(lastPos.x, lastPos.y);
        
        // A pending level-up is logged and then cleared, so it is handled only once. Stamina may
        // be refilled to its maximum, and the level-up dialog is shown only above EXP level 1.
        if(_justLevelUp)
        {    
            DataCollectManager.AddEvent(DCEvent.GenerateLevelUpEvent());
            
            PlayerGeneralLogic.UnSetJustLevelUp();
            if(PlayerGeneralLogicData.CHARGE_STAMINA_WHEN_LEVEL_UP)
                PlayerGeneralLogic.IncreaseStamina(PlayerGeneralLogic.GetStaminaMaxValue());
            
            if(PlayerGeneralLogic.GetEXPLevel() > 1)
                Instantiate(Resources.Load(CommonMenuUIData.LEVEL_UP_DIALOG_RESOURCE_PATH)).name = "LevelUpDialog";
        }
        else if(_pvpLevelSelect == -1)
        {
            // A daily award fetch that has already succeeded is set back to idle before the award
            // is claimed, so the same result is not claimed twice. Update repeats this check every
            // frame in normal mode.
            if(DailyAwardGeneralLogic.GetConnectionStatus() == DailyAwardGeneralLogicData.SUCCESSED)
            {
                DailyAwardGeneralLogic.SetConnectionStatus(DailyAwardGeneralLogicData.IDLE);
                DailyAwardGeneralLogic.TryToGetAward();
            }
            
            // The daily bonus is offered only once all four tutorials are passed or the player is
            // above EXP level 4.
            if((PlayerGeneralLogic.GetPassStoreTutorial() && PlayerGeneralLogic.GetPassPvPTutorial() && PlayerGeneralLogic.GetPassToLevelTutorial() && PlayerGeneralLogic.GetPassToChallengeLevelTutorial()) || (PlayerGeneralLogic.GetEXPLevel() > 4))
            {
                if(FIRST_TIME)
                {
                    FIRST_TIME = false;
                    int dailyBonusWeaponID = WeaponGeneralLogic.GetWeaponDailyBonusStatus(PlayerGeneralLogic.GetEXPLevel(), WeaponGeneralLogic.GetDailyBonusDay());
                    // A weapon ID of 0 means there is no bonus today. The tag check stops a second
                    // bonus dialog from opening.
                    if(dailyBonusWeaponID != 0 && GameObject.FindWithTag("DailyBonusDialog") == null)
                    {
                        Instantiate(Resources.Load(CommonMenuUIData.DAILY_BONUS_DIALOG_RESOURCE_PATH)).name = "DailyBonusDialog";
                        (GameObject.Find("DailyBonusDialog").GetComponent(typeof(MonoDailyBonusDialog)) as MonoDailyBonusDialog).Init(dailyBonusWeaponID);
                    }
                }
            }
        }
        
        // Tutorials and the stamina hint run only on the normal map.
        if(_pvpLevelSelect == -1)
        {
            ShowTutorial();
            _jumpToLevelTimeLeft = -1;
            // The stamina tutorial appears only when that tutorial has not been passed and stamina
            // is below 3.
            if(!PlayerGeneralLogic.GetPassStaminaTutorial() && PlayerGeneralLogic.GetStamina() < 3)
                (GameObject.Find("StaminaUI_V2").GetComponent(typeof(MonoStaminaUI)) as MonoStaminaUI).ShowTutorial();
            
            // A negative value keeps the level-lock countdown inactive until
            // ShowUnlockMapAreaTutorial starts it.
            _levelLockTutorialTimeLeft = -0.1f;
            
            // ShowTutorial leaves the to-level case empty, so it is handled here. The tutorial is
            // marked passed as soon as it is shown.
            if(PlayerGeneralLogic.GetPassStoreTutorial())
            {
                
                if(!PlayerGeneralLogic.GetPassToLevelTutorial())
                {
                    ShowToLevelTutorial();
                    PlayerGeneralLogic.SetPassToLevelTutorial();
                }
            
                _freezeAllButton = false;
            }
        }
        
        // Waits for the network manager for at most 25 polls of 0.2 seconds, which is about 5
        // seconds. It then starts the free-coin query only if the manager is usable and the user
        // ID is not the null ID.
        if(!SPGeneralLogic.IsFreeCoinTaken())
        {
            MonoNetworkManager networkMgr = MonoNetworkManager.GetInstance();
            
            if(PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID)
            {
                
                int waitTimes = 25;
                
                while(!networkMgr.CanUse() && waitTimes > 0)
                {
                    waitTimes--;
                    yield return new WaitForSeconds(0.2f);
                }
                
                if(networkMgr.CanUse())
                    networkMgr.StartSession((BaseSession)(new UserQuerySession((byte)SPGeneralLogic.TAKE_FREE_COIN)));
            }
        }
    }
    
    /// <summary>
    /// Per-frame driver. While any modal dialog tagged in the first check exists, it returns right
    /// after the flasher, so the scroller, buttons, timers and jump countdown all stop until the
    /// dialog closes.
    /// </summary>
    override public void Update () {
        
        if(_storeBGLightFlasher != null)
            _storeBGLightFlasher.Core();
        
        if(GameObject.FindWithTag("ChargeDialog") != null || 
           GameObject.FindWithTag("SetupDialog") != null ||
           GameObject.FindWithTag("LevelUpDialog") != null ||
           GameObject.FindWithTag("ChargeStaminaDialog") != null || 
           GameObject.FindWithTag("DailyAwardDialog") != null || 
           GameObject.FindWithTag("DailyBonusDialog") != null
           )
            return;
        
        // The scroller is paused while a jump to a level is counting down.
        if(!(_jumpToLevelTimeLeft > 0))
            _scroller.Core();
        
        // An active drag freezes the buttons, so a swipe across the map does not also press a
        // level.
        bool freezeButton = _scroller.isActivting();

        if(!freezeButton)
            freezeButton = (GameObject.FindWithTag("ChargeStaminaDialog") != null);
        
        if(!freezeButton)
            freezeButton = (GameObject.FindWithTag("ChargeDialog") != null);
        
        if(!freezeButton)
            freezeButton = (GameObject.FindWithTag("SetupDialog") != null);
        
        if(!freezeButton)
            freezeButton = (GameObject.FindWithTag("LevelUpDialog") != null);
        
        if(!freezeButton)
            freezeButton = (GameObject.FindWithTag("LevelDialogFrame") != null);
        
        if(!freezeButton)
            freezeButton = (GameObject.FindWithTag("DailyAwardDialog") != null);
        
        if(!freezeButton)
            freezeButton = (GameObject.FindWithTag("DailyBonusDialog") != null);
                
        if(!freezeButton)
            freezeButton = IsFreezeAllButtons();
             
        // Each level button is deactivated while frozen. Otherwise it is activated and updated
        // only when no level dialog is open and the level is unlocked. UpdateEffect runs in every
        // case so effects keep animating.
        for(int i = 0; i < _levelButtonList.Count; i++)
        {
            if(freezeButton)
                _levelButtonList[i].UnSetActive();
            else if(_levelDialog == null && !_levelButtonList[i].IsLocked())
            {
                if(_pvpLevelSelect>-1 && _levelButtonList[i].GetLevelID() == 1)
                {
                    continue;
                }
                
                _levelButtonList[i].SetActive();
                _levelButtonList[i].Core();
            }
            
            _levelButtonList[i].UpdateEffect();
        }
        
        
        // Arrows follow the same rule as the level buttons. The field is checked again after Core
        // so UpdateEffect is never called on a field that was cleared during this frame.
        if(_stageBackwardButton != null)
        {
            if(freezeButton)
                _stageBackwardButton.UnSetActive();
            else if(_levelDialog == null)
            {
                _stageBackwardButton.SetActive();
                _stageBackwardButton.Core();
            }
            
            if(_stageBackwardButton != null)
                _stageBackwardButton.UpdateEffect();
        }
        
        if(_stageForwardButton != null)
        {
            if(freezeButton)
                _stageForwardButton.UnSetActive();
            else if(_levelDialog == null)
            {
                _stageForwardButton.SetActive();
                _stageForwardButton.Core();
            }
            
            if(_stageForwardButton != null)
                _stageForwardButton.UpdateEffect();
        }
        
        // The lock and extra buttons use the same activation rule but have no UpdateEffect call.
        if(_stageLockButton != null)
        {
            if(freezeButton)
                _stageLockButton.UnSetActive();
            else if(_levelDialog == null)
            {
                _stageLockButton.SetActive();
                _stageLockButton.Core();
            }
        }
        
        if(_moreGameButton != null)
        {
            if(freezeButton)
                _moreGameButton.UnSetActive();
            else if(_levelDialog == null)
            {
                _moreGameButton.SetActive();
                _moreGameButton.Core();
            }
        }
        
        if(_societyButton != null)
        {
            if(freezeButton)
                _societyButton.UnSetActive();
            else if(_levelDialog == null)
            {
                _societyButton.SetActive();
                _societyButton.Core();
            }
        }
        
        if(_levelDialog != null)
            _levelDialog.Core();
        
        _UIAudioManager.Core();
        
        // Tutorial timers, the jump countdown and the award check only run on the normal map. In
        // PvP mode JumpTolevel still starts its timer, but nothing here counts it down.
        if(_pvpLevelSelect == -1)
        {
            UpdateJumpToLevel();
            UpdateLevelLockTutorial();
            UpdatePvPLockTutorial();
            UpdateToChallengeLevelTutorial();
            UpdateToLevelTutorial();
            UpdateToPvPTutorial();
            
            if(DailyAwardGeneralLogic.GetConnectionStatus() == DailyAwardGeneralLogicData.SUCCESSED)
            {
                DailyAwardGeneralLogic.SetConnectionStatus(DailyAwardGeneralLogicData.IDLE);
                DailyAwardGeneralLogic.TryToGetAward();
            }
        }
            
        // A one-time scroll to the newest level. X is the button's negated local x. Y is -(y - z)
        // times the sine of the map's x tilt, minus an offset. For example, with y 200, z 0 and a
        // 30 degree tilt, the result is -100 - 30 = -130. Level 2 uses an offset of 150 instead of
        // 30.
        if(_moveID > 0)
        {
            for(int i=0;i<_levelButtonList.Count;i++)
            {
                if(_levelButtonList[i].GetLevelID() == _moveID)
                {
                    if(_moveID == 2)
                    {
                        _scroller.MoveToPos(-_levelButtonList[i].GetLocalPositionX(), - (_levelButtonList[i].GetLocalPositionY() - _levelButtonList[i].GetLocalPositionZ()) * Mathf.Sin(_mapView.transform.localEulerAngles.x * Mathf.Deg2Rad)  - 150);
                    }
                    else
                    {
                        _scroller.MoveToPos(-_levelButtonList[i].GetLocalPositionX(), - (_levelButtonList[i].GetLocalPositionY() - _levelButtonList[i].GetLocalPositionZ()) * Mathf.Sin(_mapView.transform.localEulerAngles.x * Mathf.Deg2Rad) - 30);
                    }
                    break;
                }
            }
            // Reset even when no button matched, so the search runs only once.
            _moveID = -1;
        }
    }
    
    /// <summary>
    /// Creates the arrow that switches to stage - 1. SwitchStage calls this only when stage is
    /// above 0.
    /// </summary>
    override public void ShowBackwardButton(int stage)
    {
        GameObject buttonObj = Instantiate(Resources.Load(LevelGeneralLogicData_V4.BACKWARD_ICON)) as GameObject;
        buttonObj.transform.localScale = LevelButton_V4.LEVEL_BTN_ON_MAP_LOCAL_SCALE;
        
        buttonObj.transform.parent = _mapView.transform;
        
        _stageBackwardButton = new SwitchStageButton_V4(buttonObj, stage - 1);
    }
    
    /// <summary>
    /// Creates the arrow that switches to stage + 1, stores it and also returns it.
    /// </summary>
    override public SwitchStageButton_V4 ShowForwardButton(int stage)
    {
        GameObject buttonObj = Instantiate(Resources.Load(LevelGeneralLogicData_V4.FORWARD_ICON)) as GameObject;
        buttonObj.transform.localScale = LevelButton_V4.LEVEL_BTN_ON_MAP_LOCAL_SCALE;
        
        buttonObj.transform.parent = _mapView.transform;
        
        _stageForwardButton = new SwitchStageButton_V4(buttonObj, stage + 1);
        
        return _stageForwardButton;
    }
    
    /// <summary>
    /// Opens at most one level dialog at a time and deactivates every level button first. Calls
    /// made while a dialog is open are ignored.
    /// </summary>
    override public void SelectLevel(LevelMetaData_V4 levelMeta)
    {
        if(_levelDialog == null)
        {
            for(int i = 0; i < _levelButtonList.Count; i++)
            {
                _levelButtonList[i].UnSetActive();
            }
            
            _levelDialog = new LevelDialog_V4((GameObject)(Instantiate(levelDialogView)), levelMeta);
        }
    }
    
    /// <summary>
    /// Needs an open dialog, because it calls Destory on _levelDialog without a null check.
    /// Clearing the field lets Update reactivate the buttons.
    /// </summary>
    override public void HideDialog()
    {
        _levelDialog.Destory();
        _levelDialog = null;
    }
    
    /// <summary>
    /// Returns the manager created by the latest SwitchStage.
    /// </summary>
    override public UIAudioManager GetUIAudioManager()
    {
        return _UIAudioManager;
    }
    
    /// <summary>
    /// Reports whether the last touch is one the map should respond to. It converts the touch from
    /// pixels to screen-centred design units, rejects points outside the inset rectangle, and
    /// rejects points over the overlay buttons. For example, with a 1920-pixel screen, a design
    /// width of 960 and a touch at x 1440, the result is 720 - 480 = 240.
    /// </summary>
    override public bool IsInActiveRange()
    {
        if(Input.touchCount == 0)
            return false;
        
        Touch lastFinger = Input.GetTouch(Input.touchCount - 1);
        
        float x = ((lastFinger.position.x / Screen.width) * GlobalVars.GetScreenWidth()) - GlobalVars.GetScreenWidth() / 2;
        float y = ((lastFinger.position.y / Screen.height) * GlobalVars.GetScreenHeight()) - GlobalVars.GetScreenHeight() / 2;
        
        if(x > SCROLLER_RIGHT_X || x < SCROLLER_LEFT_X || y > SCROLLER_TOP_Y || y < SCROLLER_BOTTOM_Y)
            return false;

        // Only the buttons the current mode keeps are looked up by name, which matches what Awake
        // destroyed. Awake removes the other set, so checking it here would fail.
        if(_pvpLevelSelect == -1 && (((MonoStoreButton)GameObject.Find("StoreButton").GetComponent(typeof(MonoStoreButton))).GetStoreButton().TestInRange() || 
        	((MonoPvPButton)GameObject.Find("PvPButton").GetComponent(typeof(MonoPvPButton))).GetPvPButton().TestInRange() ||
            ((MonoAchieveButton)GameObject.Find("AchieveButton").GetComponent(typeof(MonoAchieveButton))).GetAchieveButton().TestInRange() ||
            ((MonoFriendButton)GameObject.Find("FriendButton").GetComponent(typeof(MonoFriendButton))).GetFriendButton().TestInRange()))
            return false;
        else if(_pvpLevelSelect != -1 && (((MonoLobbyToMapButton)GameObject.Find("LobbyToMapButton").GetComponent(typeof(MonoLobbyToMapButton))).GetLobbyToMapButton().TestInRange() ||
            ((MonoOnlyFriendButton)GameObject.Find("OnlyFriendButton").GetComponent(typeof(MonoOnlyFriendButton))).GetOnlyFriendButton().TestInRange()))
            return false;
        
        return true;
    }
    
    /// <summary>
    /// Saves the scroller position, which Start restores with SetToPos when the map is next opened.
    /// </summary>
    override public void MarkPosition()
    {
        MapGeneralLogic_V4.SetLastMapPos(_scroller.GetPosition());
    }
    
    /// <summary>
    /// Shows at most one tutorial per call. The store tutorial comes first and freezes all buttons.
    /// Otherwise the challenge tutorial and then the PvP tutorial are tried, each once its EXP
    /// level is reached and each marked passed as soon as it is shown.
    /// </summary>
    override public void ShowTutorial()
    {
        if(!PlayerGeneralLogic.GetPassStoreTutorial())
        {
            ShowToStoreTutorial();
            _freezeAllButton = true;
        }
        else
        {
            // The to-level case is shown by Start after this call returns.
            if(!PlayerGeneralLogic.GetPassToLevelTutorial())
            {
            }
            else if(!PlayerGeneralLogic.GetPassToChallengeLevelTutorial() && PlayerGeneralLogic.GetEXPLevel() >= PlayerGeneralLogicData.UNLOCK_CHALLENGE_LEVEL_LEVEL)
            {
                ShowToChallengeLevelTutorial();
                PlayerGeneralLogic.SetPassToChallengeLevelTutorial();
            }
            else if(!PlayerGeneralLogic.GetPassPvPTutorial() && PlayerGeneralLogic.GetEXPLevel() >= PvPGeneralLogic.PVP_UNLOCK_EXP_LEVEL)
            {
                ShowToPvPTutorial();
                PlayerGeneralLogic.SetPassPvPTutorial();
            }
            
            _freezeAllButton = false;
        }
    }
    
    /// <summary>
    /// The clone is named so that Find can return it on the next line and Init can set the coin
    /// type.
    /// </summary>
    override public void PopUpChargeDialog(bool isHardCoin)
    {
        Instantiate(Resources.Load(CommonMenuUIData.CHARGE_POP_UP_RESOURCES_PATH)).name = "ChargeDialog";
        
        (GameObject.Find("ChargeDialog").GetComponent(typeof(MonoChargeDialog)) as MonoChargeDialog).Init(isHardCoin);
    }
    
    /// <summary>
    /// Shows the PvP-locked banner for 2 seconds. It shares the name "UnlockMapTutorial" with the
    /// map-area banner, so either one showing is removed before the new one is built.
    /// </summary>
    override public void ShowUnlockPvPTutorial()
    {
        if(_pvpLockTutorialTimeLeft > 0)
            HideUnlockPvPTutorial();
            
        if(_levelLockTutorialTimeLeft > 0)
            HideUnlockMapAreaTutorial();
        
		Transform tutorialBG = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialBG")) as GameObject).transform;
        tutorialBG.gameObject.name = "UnlockMapTutorial";
		// Copies the prefab's z scale into x and sets y to 1.
		tutorialBG.localScale = new Vector3(tutorialBG.localScale.z, 1, tutorialBG.localScale.z);
		
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			tutorialBG.transform.position = new Vector3(0, 100, 0);
		else
			tutorialBG.transform.position = new Vector3(0, 100, 0);
		
		TextMesh tutorialText = ((GameObject)Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialText"))).GetComponent(typeof(TextMesh)) as TextMesh;
		
		tutorialText.transform.position = tutorialBG.position;
		// Offset 0.01 in z from the background, so the text and the background are not at the same
		// depth.
		tutorialText.transform.position = new Vector3(tutorialText.transform.position.x, tutorialText.transform.position.y, tutorialText.transform.position.z - 0.01f);
		tutorialText.transform.parent = tutorialBG;
        
        string textContent = LocalizationGeneralLogicData.GetTextByID(PVP_LOCK_TEXT_ID);
        Regex regex = null;
        // "#1" marks where the localized text takes the PvP unlock level, inserted as plain
        // digits.
        regex = new Regex("#1");
        if ( regex.IsMatch( textContent ) )
            textContent = regex.Replace( textContent , string.Empty + PvPGeneralLogic.PVP_UNLOCK_EXP_LEVEL );
        
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(tutorialText.transform, textContent);
        
        _pvpLockTutorialTimeLeft = PVP_LOCK_TUTORIAL_SHOW_TIME;
    }
    
    /// <summary>
    /// Finds the banner by name. Because both lock banners use the same name, this also removes a
    /// map-area banner.
    /// </summary>
    private void HideUnlockPvPTutorial()
    {
        if(GameObject.Find("UnlockMapTutorial") != null)
            Destroy(GameObject.Find("UnlockMapTutorial"));
    }
    
    /// <summary>
    /// Counts down by frame time and hides the banner once the timer is no longer positive. With 2
    /// seconds at 60 frames per second, that is about 120 frames.
    /// </summary>
    private void UpdatePvPLockTutorial()
    {
        if(!(_pvpLockTutorialTimeLeft <= 0))
        {
            _pvpLockTutorialTimeLeft -= Time.deltaTime;
            if(!(_pvpLockTutorialTimeLeft > 0))
                HideUnlockPvPTutorial();
        }
    }
    
    /// <summary>
    /// Same banner pattern as the PvP lock banner, but it also hides a To-PvP banner. Here "#1" is
    /// replaced with the stage's unlock level.
    /// </summary>
    override public void ShowUnlockMapAreaTutorial(int stageUnlockLevel)
    {
        if(_levelLockTutorialTimeLeft > 0)
            HideUnlockMapAreaTutorial();
            
        if(_pvpLockTutorialTimeLeft > 0)
            HideUnlockPvPTutorial();
            
        if(_toPvPTutorialTimeLeft > 0)
            HideToPvPTutorial();
        
        Transform tutorialBG = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialBG")) as GameObject).transform;
        tutorialBG.gameObject.name = "UnlockMapTutorial";
        tutorialBG.localScale = new Vector3(tutorialBG.localScale.z, 1, tutorialBG.localScale.z);
        
        if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        else
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        
        TextMesh tutorialText = ((GameObject)Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialText"))).GetComponent(typeof(TextMesh)) as TextMesh;
        
        tutorialText.transform.position = tutorialBG.position;
        tutorialText.transform.position = new Vector3(tutorialText.transform.position.x, tutorialText.transform.position.y, tutorialText.transform.position.z - 0.01f);
        tutorialText.transform.parent = tutorialBG;
        
        string textContent = LocalizationGeneralLogicData.GetTextByID(MAP_LOCK_TUTORIAL_TEXT_ID);
        Regex regex = null;
        regex = new Regex("#1");
        if ( regex.IsMatch( textContent ) )
            textContent = regex.Replace( textContent , string.Empty + stageUnlockLevel );
        
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(tutorialText.transform, textContent);
        
        _levelLockTutorialTimeLeft = LEVEL_LOCK_TUTORIAL_SHOW_TIME;
    }
    
    /// <summary>
    /// Uses the same shared name as HideUnlockPvPTutorial.
    /// </summary>
    private void HideUnlockMapAreaTutorial()
    {
        if(GameObject.Find("UnlockMapTutorial") != null)
            Destroy(GameObject.Find("UnlockMapTutorial"));
    }
    
    /// <summary>
    /// Counts down by frame time and hides the banner at zero. Start sets the timer to -0.1, so
    /// nothing runs until a banner is shown.
    /// </summary>
    private void UpdateLevelLockTutorial()
    {
        if(!(_levelLockTutorialTimeLeft <= 0))
        {
            _levelLockTutorialTimeLeft -= Time.deltaTime;
            if(!(_levelLockTutorialTimeLeft > 0))
                HideUnlockMapAreaTutorial();
        }
    }
    
    /// <summary>
    /// Shows the to-level banner for 2 seconds and highlights _levelButtonList[1], the second
    /// button of the stage. The stage must have at least two level buttons.
    /// </summary>
    private void ShowToLevelTutorial()
    {
        if(_toLevelTutorialTimeLeft > 0)
            HideToLevelTutorial();
        
        Transform tutorialBG = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialBG")) as GameObject).transform;
        tutorialBG.gameObject.name = "ToLevelTutorial";
        tutorialBG.localScale = new Vector3(tutorialBG.localScale.z, 1, tutorialBG.localScale.z);
        
        if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        else
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        
        TextMesh tutorialText = ((GameObject)Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialText"))).GetComponent(typeof(TextMesh)) as TextMesh;
        
        tutorialText.transform.position = tutorialBG.position;
        tutorialText.transform.position = new Vector3(tutorialText.transform.position.x, tutorialText.transform.position.y, tutorialText.transform.position.z - 0.01f);
        tutorialText.transform.parent = tutorialBG;
        
        string textContent = LocalizationGeneralLogicData.GetTextByID(TO_LEVEL_TUTORIAL_TEXT_ID);
        
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(tutorialText.transform, textContent);
        
        _toLevelTutorialTimeLeft = TO_LEVEL_TUTORIAL_SHOW_TIME;
        _levelButtonList[1].SetShowTutorial();
    }
    
    /// <summary>
    /// Removes the banner by the name that ShowToLevelTutorial gave it.
    /// </summary>
    private void HideToLevelTutorial()
    {
        if(GameObject.Find("ToLevelTutorial") != null)
            Destroy(GameObject.Find("ToLevelTutorial"));
    }
    
    /// <summary>
    /// Counts down by frame time and hides the to-level banner once the timer is no longer
    /// positive.
    /// </summary>
    private void UpdateToLevelTutorial()
    {
        if(!(_toLevelTutorialTimeLeft <= 0))
        {
            _toLevelTutorialTimeLeft -= Time.deltaTime;
            if(!(_toLevelTutorialTimeLeft > 0))
                HideToLevelTutorial();
        }
    }
    
    /// <summary>
    /// Shows the challenge banner for 3 seconds and highlights only the first challenge level in
    /// list order.
    /// </summary>
    private void ShowToChallengeLevelTutorial()
    {
        if(_toChallengeLevelTutorialTimeLeft > 0)
            HideToChallengeLevelTutorial();
        
        Transform tutorialBG = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialBG")) as GameObject).transform;
        tutorialBG.gameObject.name = "ToChallengeLevelTutorial";
        tutorialBG.localScale = new Vector3(tutorialBG.localScale.z, 1, tutorialBG.localScale.z);
        
        if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        else
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        
        TextMesh tutorialText = ((GameObject)Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialText"))).GetComponent(typeof(TextMesh)) as TextMesh;
        
        tutorialText.transform.position = tutorialBG.position;
        tutorialText.transform.position = new Vector3(tutorialText.transform.position.x, tutorialText.transform.position.y, tutorialText.transform.position.z - 0.01f);
        tutorialText.transform.parent = tutorialBG;
        
        string textContent = LocalizationGeneralLogicData.GetTextByID(TO_CHALLENGE_LEVEL_TUTORIAL_TEXT_ID);
        
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(tutorialText.transform, textContent);
        
        _toChallengeLevelTutorialTimeLeft = TO_CHALLENGE_LEVEL_TUTORIAL_SHOW_TIME;
        for(int i=0;i<_levelButtonList.Count;i++)
        {
            if(_levelButtonList[i].IsChallengeLevel())
            {
                _levelButtonList[i].SetShowTutorial();
                break;
            }
        }
    }
    
    /// <summary>
    /// Removes the banner by the name that ShowToChallengeLevelTutorial gave it.
    /// </summary>
    private void HideToChallengeLevelTutorial()
    {
        if(GameObject.Find("ToChallengeLevelTutorial") != null)
            Destroy(GameObject.Find("ToChallengeLevelTutorial"));
    }
    
    /// <summary>
    /// Counts down by frame time and hides the challenge banner once the timer is no longer
    /// positive.
    /// </summary>
    private void UpdateToChallengeLevelTutorial()
    {
        if(!(_toChallengeLevelTutorialTimeLeft <= 0))
        {
            _toChallengeLevelTutorialTimeLeft -= Time.deltaTime;
            if(!(_toChallengeLevelTutorialTimeLeft > 0))
                HideToChallengeLevelTutorial();
        }
    }
    
    /// <summary>
    /// Shows the to-PvP banner for 3 seconds with an arrow 72.5 units above the PvP button at z -1.
    /// It swaps the button's shader, then starts an emission flash through the shared flasher
    /// field.
    /// </summary>
    private void ShowToPvPTutorial()
    {
        Transform tutorialBG = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialBG")) as GameObject).transform;
        tutorialBG.gameObject.name = "ToPvPTutorial";
        tutorialBG.localScale = new Vector3(tutorialBG.localScale.z, 1, tutorialBG.localScale.z);
        
        if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        else
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        
        TextMesh tutorialText = ((GameObject)Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialText"))).GetComponent(typeof(TextMesh)) as TextMesh;
        
        tutorialText.transform.position = tutorialBG.position;
        tutorialText.transform.position = new Vector3(tutorialText.transform.position.x, tutorialText.transform.position.y, tutorialText.transform.position.z - 0.01f);
        
        tutorialText.transform.parent = tutorialBG;
        
        CommonMenuUIData.SetupStoreFrameTitleFrontText(tutorialText.transform, PVP_TUTORIAL_TEXT_ID);
        
        Transform tutorialArrow = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject).transform;
        tutorialArrow.position = GameObject.Find("PvPButton").transform.position;
        tutorialArrow.position = new Vector3(tutorialArrow.position.x, tutorialArrow.position.y, -1);
        tutorialArrow.position = new Vector3(tutorialArrow.position.x, tutorialArrow.position.y + 72.5f, tutorialArrow.position.z);
        
        (GameObject.Find("PvPButton").transform.Find("PvPButtonUp")).renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        _storeBGLightFlasher = new Flasher(GameObject.Find("PvPButton").transform.Find("PvPButtonUp").renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
        _storeBGLightFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
        
        _toPvPTutorialTimeLeft = TO_PVP_TUTORIAL_SHOW_TIME;
    }
    
    /// <summary>
    /// Removes the banner by the name that ShowToPvPTutorial gave it.
    /// </summary>
    private void HideToPvPTutorial()
    {
        if(GameObject.Find("ToPvPTutorial") != null)
        {
            Destroy(GameObject.Find("ToPvPTutorial"));
        }
    }
    
    /// <summary>
    /// Counts down by frame time and hides the to-PvP banner once the timer is no longer positive.
    /// </summary>
    private void UpdateToPvPTutorial()
    {
        if(!(_toPvPTutorialTimeLeft <= 0))
        {
            _toPvPTutorialTimeLeft -= Time.deltaTime;
            if(!(_toPvPTutorialTimeLeft > 0))
            {
                HideToPvPTutorial();
            }
        }
    }
    
    /// <summary>
    /// Banner, arrow and flash for the store button. This banner gets no name and no timer, unlike
    /// the others.
    /// </summary>
    private void ShowToStoreTutorial()
    {
        Transform tutorialBG = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialBG")) as GameObject).transform;
        tutorialBG.localScale = new Vector3(tutorialBG.localScale.z, 1, tutorialBG.localScale.z);
        
        if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        else
            tutorialBG.transform.position = new Vector3(0, 100, 0);
        
        TextMesh tutorialText = ((GameObject)Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialText"))).GetComponent(typeof(TextMesh)) as TextMesh;
        
        tutorialText.transform.position = tutorialBG.position;
        tutorialText.transform.position = new Vector3(tutorialText.transform.position.x, tutorialText.transform.position.y, tutorialText.transform.position.z - 0.01f);
        
        tutorialText.transform.parent = tutorialBG;
        
		CommonMenuUIData.SetupStoreFrameTitleFrontText(tutorialText.transform, TUTORIAL_TEXT_ID);
		
        Transform tutorialArrow = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject).transform;
        tutorialArrow.position = GameObject.Find("StoreButton").transform.position;
        tutorialArrow.position = new Vector3(tutorialArrow.position.x, tutorialArrow.position.y, -1);
        tutorialArrow.position = new Vector3(tutorialArrow.position.x, tutorialArrow.position.y + 72.5f, tutorialArrow.position.z);
        
        (GameObject.Find("StoreButton").transform.Find("StoreButtonUp")).renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
        _storeBGLightFlasher = new Flasher(GameObject.Find("StoreButton").transform.Find("StoreButtonUp").renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
        _storeBGLightFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
    }
    
    /// <summary>
    /// Update reads this as the last freeze condition.
    /// </summary>
    override public bool IsFreezeAllButtons()
    {
        return _freezeAllButton;
    }
    
    /// <summary>
    /// Starts the move into a level. It freezes all buttons, starts the 1 second countdown that
    /// UpdateJumpToLevel ends with a scene load, and shows the stamina cost effect. One build
    /// branch also destroys an object found by name.
    /// </summary>
    override public void JumpTolevel(int staminaCost)
    {
        _freezeAllButton = true;
        _jumpToLevelTimeLeft = JUMP_TO_LEVEL_TIME;
        
        (GameObject.Find("StaminaUI_V2").GetComponent(typeof(MonoStaminaUI)) as MonoStaminaUI).ShowUseEffect(staminaCost);
        
        if(GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91)
        {
            if(GameObject.Find("The91Plugin") != null)
                Destroy(GameObject.Find("The91Plugin"));
        }
    }
    
    /// <summary>
    /// When the countdown reaches zero, loads the loading scene that matches the screen mode.
    /// </summary>
    private void UpdateJumpToLevel()
    {
        if(_jumpToLevelTimeLeft > 0)
        {
            _jumpToLevelTimeLeft -= Time.deltaTime;
            if(!(_jumpToLevelTimeLeft > 0))
            {
                if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
                    Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU_IPAD);
                else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
                    Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU_IPHONE_5);
                else
                    Application.LoadLevel(SceneGeneralLogicData.LOADING_MENU);
            }
        }
    }

    /// <summary>
    /// Static, so it can be called before the map scene exists. Awake then reads the field to
    /// choose the mode.
    /// </summary>
    static public void SetPVPLevelSelect(int level)
    {
        _pvpLevelSelect = level;
    }
}
