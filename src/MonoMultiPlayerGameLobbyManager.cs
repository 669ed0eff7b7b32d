/*
 * Runs the multiplayer lobby screen. Awake places the title text and the create and quick-join
 * buttons, then finds or creates the lobby network manager and closes any open network connection.
 * Start runs as a coroutine. It waits for network setup if needed, then uses the blacklist and
 * connection statuses to enable or disable the buttons and show the matching dialogs. Update
 * drives audio and the buttons each frame, and OnDestroy detaches the room list callback from the
 * network manager.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using Boo.Lang;

[System.Serializable]
public class MonoMultiPlayerGameLobbyManager : MonoBehaviour
{
  
  private UIAudioManager _UIAudioManager;
  
  private CreateRoomButton_V4 _createRoomButton;
  
  private QuickJoinButton _quickJoinButton;
  
  private MonoLobbyRoomScroller _scroller;
  
  /// <summary>
  /// Either the manager returned by GetLobbyNetworkManager or one built from a prefab in Awake;
  /// Start and OnDestroy attach and detach the room list callback on it.
  /// </summary>
  private MonoLobbyNetworkManager _lobbyNetwork;
  
  public virtual void Awake()
  {
    if(GlobalVars.DEBUG_BUILD) 
    {
      GeneralLogicManager.InitAll();
      UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.FPS_INDICATOR_RESOURCE_PATH));
    }

    MapGeneralLogic_V4.SetPVPLevelSelect(0);
    MonoTheMapV4.SetPVPLevelSelect(0);
    
    _UIAudioManager = new UIAudioManager(AudioData.BGM_SHOP);
    
    // The UID text is first lifted to the height of the player props UI.
    float y = GameObject.Find("PlayerBasicPropsUI").transform.position.y;
    UnityEngine.Vector3 uidTextPosition = transform.Find("UIDText").position;
    uidTextPosition.y = y;
    transform.Find("UIDText").position = uidTextPosition;
      // It is then centred horizontally, 20 left of half the screen width; on an 800-wide screen x
      // becomes 380.
      int x = GlobalVars.GetScreenWidth() / 2 - 20;
    Vector3 centredUidTextPosition = transform.Find("UIDText").position;
    centredUidTextPosition.x = x;
    transform.Find("UIDText").position = centredUidTextPosition;

    string str = null;
    // With a nickname, the title is the nickname followed by the localized fight text. Without
    // one, the localized UID text is used, and every "#1" in it is replaced by the user ID.
    if (FriendGeneralLogic.GetNickName().Length > 0)
    {
      str = FriendGeneralLogic.GetNickName() + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FIGHT_TEXT_ID);
    }
    else
    {
      str = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_LOBBY_PLAYER_UID_TEXT_ID);
      Regex regex = new Regex("#1");
      if (regex.IsMatch(str))
        str = regex.Replace(str, (string.Empty) + PlayerGeneralLogic.GetUserID());
    }
      
    CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(transform.Find("UIDText"), str);
    
    
    // Both buttons are aligned to the height of LobbyToMapButton before their wrappers are built
    // around them.
    float createButtonY = GameObject.Find("LobbyToMapButton").transform.position.y;
    UnityEngine.Vector3 createButtonPosition = transform.Find("CreateButton").position;
    createButtonPosition.y = createButtonY;
    transform.Find("CreateButton").position = createButtonPosition;
      this._createRoomButton = new CreateRoomButton_V4(transform.Find("CreateButton"));
    
    float quickJoinButtonY = GameObject.Find("LobbyToMapButton").transform.position.y;
    UnityEngine.Vector3 quickJoinButtonPosition = transform.Find("QuickJoinButton").position;
    quickJoinButtonPosition.y = quickJoinButtonY;
    transform.Find("QuickJoinButton").position = quickJoinButtonPosition;
      this._quickJoinButton = new QuickJoinButton(transform.Find("QuickJoinButton"));
      
      _lobbyNetwork = MonoLobbyNetworkManager.GetLobbyNetworkManager();
    if (_lobbyNetwork == null)
    {
      GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("Menus/Lobby/LobbyNetworkManager")) as GameObject;
      _lobbyNetwork = (MonoLobbyNetworkManager) obj.GetComponent(typeof (MonoLobbyNetworkManager));
    }

    // Closes any Unity network session still open from earlier, so the lobby starts disconnected.
    if (Network.peerType != NetworkPeerType.Disconnected)
      Network.Disconnect();

    _scroller = (MonoLobbyRoomScroller) GameObject.Find("LobbyRoomScroller").GetComponent(typeof (MonoLobbyRoomScroller));
  }

  public virtual IEnumerator Start()
  {
    _UIAudioManager.StartBGM();
    
    // Right after a PvP match against someone not yet a friend, a friend request dialog is
    // spawned; its fixed name lets Update and OnDestroy find it.
    if (PvPGeneralLogic.GetJustComplete() && !FriendGeneralLogic.IsFriend(string.Empty + PvPGeneralLogic.GetRemotePlayerID()))
    {
      GameObject friendRequireDialog = UnityEngine.Object.Instantiate(Resources.Load("Menus/Lobby/FriendRequireDialog")) as GameObject;
      friendRequireDialog.name = "FriendRequireDialog";
    }

    // Clearing the flag stops later lobby entries from offering the dialog again for the same
    // match.
    PvPGeneralLogic.SetJustComplete(false);
      ((Camera) GameObject.Find("HUDCamera").GetComponent(typeof(Camera))).orthographicSize = (GlobalVars.GetScreenHeight() / 2);
      CommonMenuUIData.SetupStoreButtonText(GameObject.Find("LobbyToMapButton").transform.Find("BackText"),  CommonMenuUIData.BACK_BUTTON_TEXT_ID);

    if (!_lobbyNetwork.DoneSetup())
    {
      _createRoomButton.UnSetActive();
      _quickJoinButton.UnSetActive();
      LoadingWheel.Show();
      // Start waits here until the setup coroutine finishes, so the status checks below read its
      // results; meanwhile the buttons stay disabled and the wheel stays shown.
      yield return StartCoroutine(_lobbyNetwork.SetupNetwork());
      LoadingWheel.Hide();
    }
    
    MonoNetworkManager.GetInstance().AddNextSession(new SyncTimeSession());

    // Statuses are checked in order, so a blacklist rejection wins over any connection status; if
    // none of the listed statuses match, no branch changes the buttons.
    if (_lobbyNetwork.GetBlackListStatus() == MonoLobbyNetworkManager.REJECT)
    {
      _createRoomButton.UnSetActive();
      _quickJoinButton.UnSetActive();
      Debug.Log("Banned");
      AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_TITLE_TEXT_ID), this._lobbyNetwork.GetBlackListRejectMessage(), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
    }
    else if (_lobbyNetwork.GetNetworkConnectionAvailibilityStatus() == MonoLobbyNetworkManager.NOT)
    {
      _createRoomButton.UnSetActive();
      _quickJoinButton.UnSetActive();
      AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_STATUS_TITLE_OK_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_STATUS_NOT_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
    }
    else if (_lobbyNetwork.GetNetworkConnectionAvailibilityStatus() == MonoLobbyNetworkManager.FULL)
    {
      _createRoomButton.SetActive();
      _quickJoinButton.SetActive();

      // Registering the scroller's RefreshServerListCallback lets room lists reported by the
      // network manager reach the scroller; the wheel shown next is not hidden in this method.
      this._lobbyNetwork.SetServerListCallback(new CompilerGenerated.el(((MonoLobbyRoomScroller) this._scroller).RefreshServerListCallback));
      LoadingWheel.Show();

      // The daily mission dialog appears only while some daily missions remain and either the
      // current one is finished or the last match was won.
      if (!PvPGeneralLogic.IsDailyMissionFinishedAll())
        if (PvPGeneralLogic.IsCurrentDailyMissionFinished() || PvPGeneralLogic.GetWin())
          UnityEngine.Object.Instantiate(Resources.Load("Menus/Lobby/DailyMissionDialog")).name = "DailyMissionDialog";
    }
    else if (_lobbyNetwork.GetNetworkConnectionAvailibilityStatus() == MonoLobbyNetworkManager.LIMITED)
    {
      _createRoomButton.SetActive();
      _quickJoinButton.SetActive();

      this._lobbyNetwork.SetServerListCallback(new CompilerGenerated.el(((MonoLobbyRoomScroller) this._scroller).RefreshServerListCallback));
      LoadingWheel.Show();

      if (!PvPGeneralLogic.IsDailyMissionFinishedAll())
        if (PvPGeneralLogic.IsCurrentDailyMissionFinished() || PvPGeneralLogic.GetWin())
          UnityEngine.Object.Instantiate(Resources.Load("Menus/Lobby/DailyMissionDialog")).name = "DailyMissionDialog";
    }
    else if (_lobbyNetwork.GetNetworkConnectionAvailibilityStatus() == MonoLobbyNetworkManager.GAME_VER_LOW)
    {
      _createRoomButton.UnSetActive();
      _quickJoinButton.UnSetActive();
      // For an outdated game version, an alert plugin set to the low-version type is created
      // alongside a two-button dialog.
      GameObject alertListener = UnityEngine.Object.Instantiate(Resources.Load("AlertPlugins/AlertDialogPlugin")) as GameObject;
      ((MonoAlertDialogPlugin) alertListener.GetComponent(typeof (MonoAlertDialogPlugin))).SetAlertType((object) MonoAlertDialogPlugin.GAME_VERSION_LOW_TYPE);
      AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.LOW_GAME_VERSION_TITLE_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.LOW_GAME_VERSION_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_CANCEL_2_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.LOW_GAME_VERSION_OK_TEXT_ID));
    }
    yield break;
  }

  public virtual void OnDestroy()
  {
    if (_lobbyNetwork != null)
    {
      _lobbyNetwork.SetServerListCallback((ICallable)null);
      // StopCoroutine by name only stops coroutines that were started on the network manager under
      // that same name.
      _lobbyNetwork.StopCoroutine("FetchHostList");
    }

    // The friend request dialog is found by the name Start gave it and destroyed with the screen,
    // so it does not outlive the lobby.
    if (!GameObject.Find("FriendRequireDialog"))
      return;
    UnityEngine.Object.Destroy((UnityEngine.Object) GameObject.Find("FriendRequireDialog"));
  }

  public virtual void Update()
  {
    _UIAudioManager.Core();
    
    // While the friend request dialog exists the buttons get no Core call, so they cannot be used
    // until it closes; audio keeps running.
    if (GameObject.Find("FriendRequireDialog"))
      return;
    
    _createRoomButton.Core();
    _quickJoinButton.Core();
  }

  public virtual UIAudioManager GetUIAudioManager()
  {
    return _UIAudioManager;
  }

  public virtual MonoLobbyRoomScroller GetScroller()
  {
    return _scroller;
  }
  
}
