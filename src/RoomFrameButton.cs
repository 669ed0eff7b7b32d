using System;
using UnityEngine;

/// <summary>
/// One room of the lobby list, built from the host's MasterServer entry: the host's name (its
/// gameName is the host player's ID, and the room's ID), the level and its type icon, and a
/// friend-only mark. A tap joins the room when the player can enter it (CheckLevel); rooms the
/// player cannot enter are drawn grey.
/// </summary>
[Serializable]
public class RoomFrameButton : SimpleRectButtonBase, IVerticalScrollerFrame
{
    [NonSerialized]
    private static int _WIDTH = 861;
    [NonSerialized]
    private static int _HEIGHT = 112;
    [NonSerialized]
    private static int _HEIGHT_INTERVAL = 150;
    [NonSerialized]
    private static string _FRAME_RESOURCES_PATH = "Menus/Lobby/RoomFrame";

    /// <summary>
    /// Shared by every room button and by the create and quick join buttons: off while a join is
    /// under way.
    /// </summary>
    [NonSerialized]
    private static bool _allEnabled = true;

    private HostData _hostData;
    private MultiplayerStageData _stageData;
    private GameObject _frameView;
    private Transform _levelIconTransform;

    public RoomFrameButton(HostData hostData) : this(hostData, UnityEngine.Object.Instantiate(Resources.Load(_FRAME_RESOURCES_PATH)) as GameObject)
    {
    }

    private RoomFrameButton(HostData hostData, GameObject frameView) : base(frameView.transform.Find("BG"), frameView.transform.Find("BG"), _WIDTH, _HEIGHT)
    {
        _hostData = hostData;
        _stageData = MultiplayerStageData.FromString(hostData.comment);
        _frameView = frameView;
        _frameView.name = "RoomFrame" + hostData.gameName;

        Transform view = _frameView.transform;
        Color textColor = CheckLevel() ? CommonMenuUIData.BLACK_COLOR_1 : CommonMenuUIData.GREY_COLOR_1;

        string hostName = (_stageData.stageNickname != null && _stageData.stageNickname.Length > 0) ? _stageData.stageNickname : "ID." + hostData.gameName;
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(view.Find("PlayerNameText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IN_NETWORK_LEVEL_PLAYER_NAME_TEXT_ID) + hostName);
        view.Find("PlayerNameText").renderer.material.SetColor("_Color", textColor);

        string levelTitle = string.Empty;
        if (_stageData.stageLevelID >= 1 && _stageData.stageLevelID <= LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST.Length)
            levelTitle = LevelGeneralLogicData_V4.NORMAL_LEVEL_LIST[_stageData.stageLevelID - 1].GetTitleOnMap();
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(view.Find("RoomNameText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.IN_NETWORK_LEVEL_ROOM_NAME_TEXT_ID) + levelTitle);
        view.Find("RoomNameText").renderer.material.SetColor("_Color", textColor);

        if (_stageData.onlyFriend)
            CommonMenuUIData.SetupStoreFrameTitleFrontText(view.Find("OnlyFriendText"), CommonMenuUIData.ONLY_FRIEND_TEXT_ID);
        else
            view.Find("OnlyFriendText").localScale = Vector3.zero;

        // The level type icon, as in the room scene, at the row's left end; it moves with the row.
        string iconPath = _stageData.stageType == LevelGeneralLogicData_V4.LEVEL_TYPE_B ? "Menus/Lobby/LevelICons/SurvivalLevelICon" : "Menus/Lobby/LevelICons/EscapeLevelICon";
        _levelIconTransform = (UnityEngine.Object.Instantiate(Resources.Load(iconPath, typeof(GameObject))) as GameObject).transform;
        _levelIconTransform.position = new Vector3(view.position.x - _WIDTH / 2 + _HEIGHT / 2, view.position.y, view.position.z - 1);
        _levelIconTransform.parent = view;
    }

    public static void SetAllEnabled(bool enabled)
    {
        _allEnabled = enabled;
    }

    public static bool GetAllEnabled()
    {
        return _allEnabled;
    }

    /// <summary>
    /// True when the player may enter: a friend-only room must be a friend's, and the room's level
    /// must be an unlocked normal level of the player whose hard level is within
    /// ALLOWED_LEVEL_DIFFERENCE of the room's.
    /// </summary>
    public virtual bool CheckLevel()
    {
        if (_stageData.onlyFriend && !FriendGeneralLogic.IsFriend(_hostData.gameName))
            return false;

        LevelMetaData_V4[] levelList = MapGeneralLogic_V4.GetNormalLevelList();
        for (int i = 0; i < levelList.Length; i++)
            if (levelList[i].GetLevelID() == _stageData.stageLevelID)
                return !levelList[i].IsLocked() && Mathf.Abs(levelList[i].GetHardLevel() - _stageData.stageLevel) <= MultiplayerData.ALLOWED_LEVEL_DIFFERENCE;

        return false;
    }

    public override void Core()
    {
        base.Core();
    }

    public override void OnActiveHandler()
    {
        if (!_allEnabled || !CheckLevel())
            return;
        MonoLobbyNetworkManager lobbyNetwork = MonoLobbyNetworkManager.GetLobbyNetworkManager();
        if (lobbyNetwork.GetConnectStatus() != MonoLobbyNetworkManager.CONNECT_NONE)
            return;

        // As in a quick join: every room button waits and the list stops refreshing while
        // connecting.
        SetAllEnabled(false);
        lobbyNetwork.SetPauseUpdating(true);
        lobbyNetwork.StartCoroutine(lobbyNetwork.ConnectToServer(_hostData, new Callable(ConnectCallback)));
    }

    public override void OnDownHandler()
    {
        ((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }

    private void ConnectCallback(HostData hostData, bool success)
    {
        MonoLobbyNetworkManager lobbyNetwork = MonoLobbyNetworkManager.GetLobbyNetworkManager();
        if (success)
        {
            MapGeneralLogic_V4.SetPVPLevelSelect(_stageData.stageLevelID);
            MonoTheMapV4.SetPVPLevelSelect(_stageData.stageLevelID);
            lobbyNetwork.SetupRoomClient(hostData);

            if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
                Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM_IPAD);
            else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
                Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM_IPHONE_5);
            else
                Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_ROOM);
        }
        else
        {
            Debug.Log("Join failed: " + hostData.gameName);
            SetAllEnabled(true);
            LoadingWheel.Hide();
        }
        lobbyNetwork.SetPauseUpdating(false);
    }

    /// <summary>
    /// The level icon is destroyed with the frame view.
    /// </summary>
    public virtual void Destroy()
    {
        UnityEngine.Object.Destroy(_frameView);
        UnityEngine.Object.Destroy(_levelIconTransform.gameObject);
    }

    public virtual HostData GetHostData()
    {
        return _hostData;
    }

    public virtual string GetRoomID()
    {
        return _hostData.gameName;
    }

    public virtual string GetScrollerFrameID()
    {
        return _hostData.gameName;
    }

    public virtual Transform GetTransform()
    {
        return _frameView.transform;
    }

    public virtual int GetHeightInterval()
    {
        return _HEIGHT_INTERVAL;
    }

    protected override void SetGraphicDown()
    {
    }

    protected override void SetGraphicUp()
    {
    }
}
