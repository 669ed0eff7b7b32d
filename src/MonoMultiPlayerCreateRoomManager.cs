  /*
   * Builds the create-room screen: a horizontally scrolling grid of level buttons in two rows, one
   * per level type. The number of columns is the player's EXP level, capped at LIMITED_ROOM_LEVEL.
   * Awake sets the scroller bounds for the screen mode, creates the buttons as children of this
   * transform, and restores the last scroll window saved in PvPGeneralLogic. Each Update advances
   * the audio and the scroller, activates the buttons only while the scroller is not moving, and
   * saves the current window whenever it changes.
   */
  using System;
  using UnityEngine;

  [Serializable]
  public class MonoMultiPlayerCreateRoomManager : MonoBehaviour
  {
    private UIAudioManager _UIAudioManager;

    private MultiLevelButton[] _levelButtonList;

    [NonSerialized]
    static int ELEMENT_WIDTH = 210;
    [NonSerialized]
    static int ELEMENT_HEIGHT = 230;
    [NonSerialized]
    static int LIMITED_ROOM_LEVEL = 30;
    /// <summary>
    /// Recomputed in every Awake from the current screen mode; only the left edge differs between
    /// modes.
    /// </summary>
    [NonSerialized]
    static int SCROLLER_LEFT_X;
    [NonSerialized]
    static int SCROLLER_RIGHT_X;
    [NonSerialized]
    static int SCROLLER_TOP_Y;
    [NonSerialized]
    static int SCROLLER_BOTTOM_Y;

    private AlignScrollerBase _scroller;

    private int _lastWindow;

    #region MonoBehavior's API
    public virtual void Awake()
    {
      if (GlobalVars.DEBUG_BUILD)
      {
        GeneralLogicManager.InitAll();
        UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.FPS_INDICATOR_RESOURCE_PATH));
      }


      if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
      {
        SCROLLER_LEFT_X = -GlobalVars.GetScreenWidth() / 2 + 200;
        SCROLLER_RIGHT_X = GlobalVars.GetScreenWidth() / 2;
        SCROLLER_TOP_Y = GlobalVars.GetScreenHeight() / 2 - 100;
        SCROLLER_BOTTOM_Y = -GlobalVars.GetScreenHeight() / 2 + 100;
      }
      else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
      {
        SCROLLER_LEFT_X = -GlobalVars.GetScreenWidth() / 2 + 300;
        SCROLLER_RIGHT_X = GlobalVars.GetScreenWidth() / 2;
        SCROLLER_TOP_Y = GlobalVars.GetScreenHeight() / 2 - 100;
        SCROLLER_BOTTOM_Y = -GlobalVars.GetScreenHeight() / 2 + 100;
      }
      else
      {
        SCROLLER_LEFT_X = -GlobalVars.GetScreenWidth() / 2 + 150;
        SCROLLER_RIGHT_X = GlobalVars.GetScreenWidth() / 2;
        SCROLLER_TOP_Y = GlobalVars.GetScreenHeight() / 2 - 100;
        SCROLLER_BOTTOM_Y = -GlobalVars.GetScreenHeight() / 2 + 100;
      }
      
      _UIAudioManager = new UIAudioManager(AudioData.BGM_SHOP);

      // Two buttons per level. For example, EXP level 12 gives 24 buttons and level 40 gives 60.
      if (PlayerGeneralLogic.GetEXPLevel() > LIMITED_ROOM_LEVEL)
        _levelButtonList = new MultiLevelButton[LIMITED_ROOM_LEVEL * 2];
      else
        _levelButtonList = new MultiLevelButton[PlayerGeneralLogic.GetEXPLevel() * 2];

      // Even indices make the type-A top row and odd indices the type-B bottom row; i / 2 is the
      // column and i / 2 + 1 the level. For example, i = 5 is column 2, level 3, type B, at x =
      // 210 * 2 + 105 = 525 and y = -230 + 30 = -200.
      for (int i = 0; i < _levelButtonList.Length; i++)
        if (i % 2 == 0)
        {
          GameObject ball = Instantiate(Resources.Load(LevelGeneralLogicData_V4.ESCAPE_ICON_ON_MAP_3_RESOURCE_PATH)) as GameObject;

          ball.transform.position = new Vector3(ELEMENT_WIDTH * (i / 2) + ELEMENT_WIDTH / 2, 30, 0);

          // Parenting keeps the world position set above, so the buttons move with this transform
          // when it scrolls.
          ball.transform.parent = transform;

          _levelButtonList[i] = new MultiLevelButton(ball, LevelGeneralLogicData_V4.LEVEL_TYPE_A, i / 2 + 1);
        }
        else
        {
          GameObject ballB = Instantiate(Resources.Load(LevelGeneralLogicData_V4.SURVIVAL_ICON_ON_MAP_3_RESOURCE_PATH)) as GameObject;

          ballB.transform.position = new Vector3(ELEMENT_WIDTH * (i / 2) + ELEMENT_WIDTH / 2, -ELEMENT_HEIGHT + 30, 0);

          ballB.transform.parent = transform;


          _levelButtonList[i] = new MultiLevelButton(ballB, LevelGeneralLogicData_V4.LEVEL_TYPE_B, i / 2 + 1);
        }

      // Moves this container, and the buttons now parented to it, to the origin.
      transform.position = new Vector3(0, 0, 0);

      // The content width is one ELEMENT_WIDTH per column, and the same width is passed as the
      // step between windows.
      _scroller = new AlignScrollerBase(transform, ELEMENT_WIDTH * (_levelButtonList.Length / 2), ELEMENT_WIDTH, SCROLLER_LEFT_X, SCROLLER_RIGHT_X, SCROLLER_TOP_Y, SCROLLER_BOTTOM_Y);


      CommonMenuUIData.SetupStoreFrameTitleFrontText(GameObject.Find("EscapeText").transform, CommonMenuUIData.IN_NETWORK_ESCAPE_TEXT_ID);
      GameObject.Find("EscapeText").transform.renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);

      CommonMenuUIData.SetupStoreFrameTitleFrontText(GameObject.Find("SurvivalText").transform, CommonMenuUIData.IN_NETWORK_SURVIVAL_TEXT_ID);
      GameObject.Find("SurvivalText").transform.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);

      // Restores the window saved in Update, so the screen reopens at the same scroll position.
      _lastWindow = PvPGeneralLogic.GetLastCreateRoomWindow();
      _scroller.SetCurrentWindow(_lastWindow);

      MultiLevelButton.SetAllEnabled(true);

    }

    public virtual void Start()
    {
      _UIAudioManager.StartBGM();

      CommonMenuUIData.SetupStoreButtonText(GameObject.Find("LobbyToMapButton").transform.Find("BackText"), CommonMenuUIData.BACK_BUTTON_TEXT_ID);
      
      (GameObject.Find("HUDCamera").GetComponent(typeof(Camera)) as Camera).orthographicSize = GlobalVars.GetScreenHeight() / 2;

      // Runs one update pass right away, so the button states are applied before the first regular
      // frame.
      this.Update();
    }

    public virtual void Update()
    {
      _UIAudioManager.Core();

      _scroller.Core();

      for (int i = 0; i < _levelButtonList.Length; i++)
      {
        if (_levelButtonList[i] == null)
        {
          continue;
        }

        // While the scroller is moving, the buttons are deactivated and their Core is skipped, so
        // a drag cannot also press a button.
        if (_scroller.isActivting())
          _levelButtonList[i].UnSetActive();
        else
        {
          _levelButtonList[i].SetActive();
          _levelButtonList[i].Core();
        }
      }

      // Saves only on change, so PvPGeneralLogic is not written every frame.
      if (_lastWindow != _scroller.GetCurrentWindow())
      {
        _lastWindow = _scroller.GetCurrentWindow();
        PvPGeneralLogic.SetLastCreateRoomWindow(_lastWindow);
      }
    }

    public virtual UIAudioManager GetUIAudioManager()
    {
      return _UIAudioManager;
    }

    public virtual void OnDrawGizmos()
    {
      if (GlobalVars.DEBUG_BUILD)
        if (_scroller != null)
          _scroller.GizmoCore();
    }

    public virtual bool IsInActiveRange()
    {
      return _scroller.IsInActiveRange();
    }
    #endregion
  }
