  /*
   * Shows network lobby rooms as buttons in a vertical scroller and offers a quick join. The lobby
   * network code delivers host lists to RefreshServerListCallback, which splits them into joinable
   * and unjoinable rooms and caps the total. UpdateHostData then compares each group with its
   * previous list and adds or removes buttons through the AddARoom and RemoveARoom methods.
   * Joinable rooms stay above unjoinable ones, and friend-only joinable rooms go to the very top.
   * QuickJoin runs a coroutine that pauses lobby updates, fetches a fresh list, and tries each
   * eligible room in turn, using the shared _quickJoinSuccess flag that the connect callback sets.
   */
  using System;
  using System.Collections.Generic;
  using UnityEngine;

  [Serializable]
  public class MonoLobbyRoomScroller : MonoBehaviour
  {
    /// <summary>
    /// Created in Awake with screen-mode-specific bounds; Update drives it every frame and the add
    /// and remove methods keep its frames in step with _roomButtonList.
    /// </summary>
    private VerticalScrollerBase _scroller;

    /// <summary>
    /// Mirrors the scroller's frame order: index 0 is the top frame, so list inserts and scroller
    /// inserts must use the same index.
    /// </summary>
    private List<RoomFrameButton> _roomButtonList;

    /// <summary>
    /// Host lists from the previous refresh, compared by gameName to find rooms that appeared or
    /// disappeared.
    /// </summary>
    private List<HostData> _lastJoinables;
    private List<HostData> _lastUnjoinables;

    [NonSerialized]
    static int TOP_RESTRICT = 160;
    [NonSerialized]
    static int TOP_RESTRICT_IPAD = 190;
    [NonSerialized]
    static int TOP_RESTRICT_IPHONE_5 = 160;

    [NonSerialized]
    public static float MOVE_RATIO = 0.7f;

    [NonSerialized]
    static int TOP_BORDER = 90;
    [NonSerialized]
    static int TOP_BORDER_IPAD = 100;
    [NonSerialized]
    static int TOP_BORDER_IPHONE_5 = 90;

    [NonSerialized]
    static int BOTTOM_BORDER = 80;
    [NonSerialized]
    static int BOTTOM_BORDER_IPAD = 110;
    [NonSerialized]
    static int BOTTOM_BORDER_IPHONE_5 = 80;

    /// <summary>
    /// Set by QuickJoinConnectCallback while ConnectToServer runs; DoQuickJoin reads it and clears
    /// it after each success.
    /// </summary>
    private bool _quickJoinSuccess;

    #region MonoBehavior's API
    public virtual void Awake()
    {
      // The restrict and border constants are measured from the screen edges. For example, on a
      // 640-high default screen the top border sits at 320 - 90 = 230 and the bottom border at
      // -320 + 80 = -240.
      if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
        _scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeight() / 2 - TOP_RESTRICT_IPAD, -GlobalVars.GetScreenWidth() / 2, GlobalVars.GetScreenWidth() / 2, GlobalVars.GetScreenHeight() / 2 - TOP_BORDER_IPAD, -GlobalVars.GetScreenHeight() / 2 + BOTTOM_BORDER_IPAD, MOVE_RATIO);
      else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
        _scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeight() / 2 - TOP_RESTRICT_IPHONE_5, -GlobalVars.GetScreenWidth() / 2, GlobalVars.GetScreenWidth() / 2, GlobalVars.GetScreenHeight() / 2 - TOP_BORDER_IPHONE_5, -GlobalVars.GetScreenHeight() / 2 + BOTTOM_BORDER_IPHONE_5, MOVE_RATIO);
      else
        _scroller = new VerticalScrollerBase(this.transform, GlobalVars.GetScreenHeight() / 2 - TOP_RESTRICT, -GlobalVars.GetScreenWidth() / 2, GlobalVars.GetScreenWidth() / 2, GlobalVars.GetScreenHeight() / 2 - TOP_BORDER, -GlobalVars.GetScreenHeight() / 2 + BOTTOM_BORDER, MOVE_RATIO);

      _roomButtonList = new List<RoomFrameButton>();
      _lastJoinables = new List<HostData>();
      _lastUnjoinables = new List<HostData>();

      _quickJoinSuccess = false;

      // Buttons may have been left disabled by an earlier quick join, so each new lobby starts
      // with them enabled.
      RoomFrameButton.SetAllEnabled(true);
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
      // The buttons' Core runs only while the scroller reports it is in range.
      if (_scroller != null) _scroller.Core();

      // if in range, do core
      if (_scroller.InRange())
      {
        for (int i = 0; i < _roomButtonList.Count; i++)
          _roomButtonList[i].Core();
      }
    }

    public virtual void OnDrawGizmos()
    {
      if (_scroller != null)
        _scroller.GizmosCore();
    }
    #endregion

    public virtual void AddARoom(HostData hostData)
    {
      // The button is built before the duplicate check because the room ID is read from it; a
      // duplicate must therefore be destroyed rather than just dropped.
      RoomFrameButton roomFrameButton = new RoomFrameButton(hostData);

      // if existed, do not add to lobby
      for (int i = 0; i < _roomButtonList.Count; i++)
        if (roomFrameButton.GetRoomID() == _roomButtonList[i].GetRoomID())
        {
          roomFrameButton.Destroy();
          return;
        }

      // The list and the scroller are updated together so list indices match frame positions.
      _roomButtonList.Add(roomFrameButton);
      _scroller.AddFrame(roomFrameButton);
    }

    public virtual void AddARoomAtTop(HostData hostData)
    {
      RoomFrameButton roomFrameButton = new RoomFrameButton(hostData);

      // if existed, do not add to lobby
      for (int i = 0; i < _roomButtonList.Count; i++)
        if (roomFrameButton.GetRoomID() == _roomButtonList[i].GetRoomID())
          {
            roomFrameButton.Destroy();
            return;
          }

      // Index 0 in both the list and the scroller, so friend-only rooms end up above all others.
      _roomButtonList.Insert(0, roomFrameButton);
      _scroller.AddFrameAtTop(roomFrameButton);
    }

    public virtual void AddARoomAtIndex(int index, HostData hostData)
    {
      RoomFrameButton roomFrameButton = new RoomFrameButton(hostData);

      // if existed, do not add to lobby
      for (int i = 0; i < _roomButtonList.Count; i++)
        if (roomFrameButton.GetRoomID() == _roomButtonList[i].GetRoomID())
          {
            roomFrameButton.Destroy();
            return;
          }

      // index must be between 0 and the list count, or Insert throws.
      _roomButtonList.Insert(index, roomFrameButton);
      _scroller.AddFrameAtIndex(index, roomFrameButton);
    }
    
    public virtual void RemoveARoom(string roomID)
    {
      for (int i = 0; i < _roomButtonList.Count; i++)
        if (roomID == _roomButtonList[i].GetRoomID())
        {
          // Only the first match is removed; the frame is removed by its scroller ID before the
          // button is destroyed.
          _scroller.RemoveFramebyID(_roomButtonList[i].GetScrollerFrameID());
          _roomButtonList[i].Destroy();
          _roomButtonList.RemoveAt(i);
          break;
        }
    }

    private static bool IsUnjoinableHostData(HostData hostData)
    {
      // A room is unjoinable when it is friend-only and its host name is not a friend, or when its
      // stage level is not an unlocked level in the normal level list. A stage ID that is not in
      // the list counts as unjoinable.
      MultiplayerStageData stageData = MultiplayerStageData.FromString(hostData.comment);

      LevelMetaData_V4[] levelList = MapGeneralLogic_V4.GetNormalLevelList();

      if (stageData.onlyFriend && !FriendGeneralLogic.IsFriend(hostData.gameName))
      {
        return true;
      }

      for (int i = 0; i < levelList.Length; i++)
        if (levelList[i].GetLevelID() == stageData.stageLevelID && !levelList[i].IsLocked())
          return false;

      return true;
    }

    private void UpdateHostData(List<HostData> hostDataList, bool updatingJoinable)
    {
      // Selects which remembered list to compare against, so joinable and unjoinable rooms are
      // tracked separately.
      List<HostData> lastHostDataList = null;
      if (updatingJoinable)
        lastHostDataList = _lastJoinables;
      else
        lastHostDataList = _lastUnjoinables;

      int i;
      int j;
      bool skip;

      // delete non-existed
      for (j = 0; j < lastHostDataList.Count; j++)
      {
        // Any room from the last list whose gameName is missing from the new list is removed. The
        // gameName is passed as the room ID.
        skip = false;

        for (i = 0; i < hostDataList.Count; i++)
          if (hostDataList[i].gameName == lastHostDataList[j].gameName)
          {
            skip = true;
            break;
          }

        if (!skip)
          RemoveARoom(lastHostDataList[j].gameName);
      }

      // For joinables, new non-friend rooms go just below the existing run of joinable buttons.
      // The loop counts buttons from the top until the first unjoinable one. For example, with
      // buttons [J, J, U], insertIndex becomes 2.
      int insertIndex = 0;
      if (updatingJoinable)
      {
        insertIndex = 0;
        
        // find last position of joinable rooms
        for (i = 0; i < _roomButtonList.Count; i++)
        {
          if (IsUnjoinableHostData(_roomButtonList[i].GetHostData()))
            break;

          insertIndex++;
        }
      }

      MultiplayerStageData stageData = null;

      // insert new
      for (i = 0; i < hostDataList.Count; i++)
      {
        skip = false;

        for (j = 0; j < lastHostDataList.Count; j++)
          if (hostDataList[i].gameName == lastHostDataList[j].gameName)
          {
            skip = true;
            break;
          }

        if (!skip)
          if (updatingJoinable)
          {
            // Rooms already in the last list are skipped, so only new gameNames are added.
            stageData = MultiplayerStageData.FromString(hostDataList[i].comment);

            if (stageData.onlyFriend)
              AddARoomAtTop(hostDataList[i]);
            else
              AddARoomAtIndex(insertIndex, hostDataList[i]);

            // Incremented for friend-only rooms as well: adding one at the top pushes the joinable
            // run down by one, so the next insert still lands directly after it.
            insertIndex++;
          }
          else
            AddARoom(hostDataList[i]);
      }

      // The list itself is stored, so the next refresh compares against this exact list.
      if (updatingJoinable)
        _lastJoinables = hostDataList;
      else
        _lastUnjoinables = hostDataList;
      
    }

    public virtual void RefreshServerListCallback(List<HostData> hostDataList)
    {
      // During a quick join the buttons are disabled, so the loading wheel stays visible through
      // the fetch.
      if (RoomFrameButton.GetAllEnabled())
        LoadingWheel.Hide();

      // The caller's list is changed in place: unjoinables are moved out of it.
      List<HostData> unjoinableHostDataList = hostDataList.FindAll(IsUnjoinableHostData);

      foreach (HostData hostData in unjoinableHostDataList)
        hostDataList.Remove(hostData);

      // Joinable rooms fill MAX_ROOM_COUNT first. For example, with a cap of 10, 12 joinables are
      // cut to 10 and all unjoinables are dropped. With 7 joinables and 5 unjoinables,
      // removalIndex is 3, so only the first 3 unjoinables are kept.
      if (hostDataList.Count > MultiplayerData.MAX_ROOM_COUNT)
      {
        hostDataList.RemoveRange(MultiplayerData.MAX_ROOM_COUNT, hostDataList.Count - MultiplayerData.MAX_ROOM_COUNT);
        unjoinableHostDataList.Clear(); 
      }
      else if (hostDataList.Count + unjoinableHostDataList.Count > MultiplayerData.MAX_ROOM_COUNT)
      {
        int removalIndex = MultiplayerData.MAX_ROOM_COUNT - hostDataList.Count;
        unjoinableHostDataList.RemoveRange(removalIndex, unjoinableHostDataList.Count - removalIndex); 
      }

      // Joinables go first, so the insertIndex scan sees the current joinable/unjoinable boundary
      // before new unjoinables are appended.
      UpdateHostData(hostDataList, true);
      UpdateHostData(unjoinableHostDataList, false);
    }

    #region QuickJoin
    public virtual void QuickJoin()
    {
      StartCoroutine(DoQuickJoin());
    }

    public virtual System.Collections.IEnumerator DoQuickJoin()
    {
      // Does nothing while any connection is in progress or already made.
      if (MonoLobbyNetworkManager.GetLobbyNetworkManager().GetConnectStatus() != MonoLobbyNetworkManager.CONNECT_NONE)
        yield break;

      LoadingWheel.Show();

      // Disabling the buttons blocks manual joins and, through RefreshServerListCallback, keeps
      // the loading wheel shown.
      RoomFrameButton.SetAllEnabled(false);

      MonoLobbyNetworkManager lobbyNetwork = MonoLobbyNetworkManager.GetLobbyNetworkManager();

      // before refresh, stop updating
      lobbyNetwork.SetPauseUpdating(true);
      // Stopping and pausing first means only the fetch below changes the room list.
      lobbyNetwork.StopCoroutine("FetchHostList");

      // Waits until the fresh list has been fetched, so the loop below walks the refreshed
      // buttons.
      yield return StartCoroutine(lobbyNetwork.FetchHostList());

      // The foreach spans yields, so any change to _roomButtonList while a connect attempt runs
      // would invalidate the enumerator.
      foreach (RoomFrameButton roomButton in _roomButtonList)
      {
        HostData hostData = roomButton.GetHostData();

        if (roomButton.CheckLevel())
        {
          // Connect attempts run one after another; the coroutine waits for each before checking
          // the callback flag.
          yield return StartCoroutine(lobbyNetwork.ConnectToServer(hostData, new Callable(QuickJoinConnectCallback)));

          if (_quickJoinSuccess)
          {
            // Clears the flag so a later quick join does not start with a stale success.
            _quickJoinSuccess = false;

            MultiplayerStageData stageData = MultiplayerStageData.FromString(hostData.comment);
            MapGeneralLogic_V4.SetPVPLevelSelect(stageData.stageLevelID);
            MonoTheMapV4.SetPVPLevelSelect(stageData.stageLevelID);
            lobbyNetwork.SetupRoomClient(hostData);

            if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
              Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM_IPAD);
            else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
              Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM_IPHONE_5);
            else
              Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM);

            lobbyNetwork.SetPauseUpdating(false);

            yield break;
          }
        }
      }

      // Every button was tried or skipped without success, so the lobby is restored to its normal
      // interactive state.
      Debug.Log("No Room Available");
      RoomFrameButton.SetAllEnabled(true);
      lobbyNetwork.SetPauseUpdating(false);
      LoadingWheel.Hide();
    }

    private void QuickJoinConnectCallback(HostData hostData, bool success)
    {
      // Only records the outcome; DoQuickJoin checks it after ConnectToServer finishes.
      _quickJoinSuccess = success;
    }
    #endregion

    public virtual void OnDestroy()
    {
      StopAllCoroutines();
    }
  }
