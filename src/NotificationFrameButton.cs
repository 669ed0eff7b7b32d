/*
 * Builds one list row from a NotificationItem: a prefab instance whose BG child serves as both up
 * and down graphic, labels for sender, description and time, child buttons chosen by notification
 * type, and an icon object parented to the row. Through IVerticalScrollerFrame the row gives the
 * scroller its transform, a 150-unit height interval and the notification ID as its key. Core
 * drives the row, then whichever child buttons exist; Destroy removes the row and the icon.
 */
using UnityEngine;

[System.Serializable]
public partial class NotificationFrameButton : SimpleRectButtonBase, IVerticalScrollerFrame
{
    # region CONST_DATA
    /// <summary>
    /// Width and height set the row's hit area and also position the icon; _HEIGHT_INTERVAL is what
    /// GetHeightInterval reports to the scroller.
    /// </summary>
    [System.NonSerialized]
    private static int _WIDTH = 861;
    [System.NonSerialized]
    private static int _HEIGHT = 112;
    [System.NonSerialized]
    private static int _HEIGHT_INTERVAL = 150;
    # endregion
    
    # region INIT
    [System.NonSerialized]
    private static string _FRAME_RESOURCES_PATH = "Menus/Friend/NotificationFrame";
    [System.NonSerialized]
    private static string _ICON_RESOURCES_PATH = "Menus/Friend/NotificationIcon";

    /// <summary>
    /// One row of the notification list: sender, text and time, with accept and ignore buttons for
    /// a friend request or a claim button for an invitation reward. The frame's other buttons are
    /// hidden by zero scale.
    /// </summary>
    public NotificationFrameButton(NotificationItem notification) : this(notification, (GameObject)GameObject.Instantiate(Resources.Load(_FRAME_RESOURCES_PATH)))
    {
    }

    /// <summary>
    /// Chaining lets the public constructor instantiate the prefab once and hand it to both the
    /// base call and the body.
    /// </summary>
    private NotificationFrameButton(NotificationItem notification, GameObject frameView) : base(frameView.transform.Find("BG"), frameView.transform.Find("BG"), _WIDTH, _HEIGHT)
    {
        _notification = notification;
        _frameView = frameView;
        // Gives each row a distinct object name; ID 42 gives NotificationFrame42.
        _frameView.name = "NotificationFrame" + notification.GetID();

        Transform view = _frameView.transform;
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(view.Find("SenderText"), _notification.GetSender());
        // A null description or time is shown as an empty label.
        CommonMenuUIData.SetupSpeedTextDirectly(view.Find("DespText"), _notification.GetDesp() != null ? _notification.GetDesp() : string.Empty);
        CommonMenuUIData.SetupSpeedTextDirectly(view.Find("TimeText"), _notification.GetTimeStamp() != null ? _notification.GetTimeStamp() : string.Empty);

        // The same decimal string that GetScrollerFrameID returns, so the buttons and the scroller
        // key agree.
        string notificationID = _notification.GetID() + string.Empty;
        int type = _notification.GetNotificationType();
        // Friend requests get accept and ignore buttons. Both invitation-award types get one claim
        // button on the Agree children, with the Ignore children hidden. Any other type hides both
        // sets and gets no child buttons.
        if (type == QueryNotificationListReadPacket.FN_ADD_FRIEND_REQ)
        {
            _acceptButton = new AcceptFriendButton(view, notificationID);
            _ignoreButton = new IgnoreFriendButton(view, notificationID);
        }
        else if (type == QueryNotificationListReadPacket.FN_AWARD_INVITATION || type == QueryNotificationListReadPacket.FN_AWARD_INVITATION_R)
        {
            _inviteAwardButton = new InviteAwardButton(view, notificationID);
            HideChildren(view, "IgnoreButtonUp", "IgnoreButtonDown", "IgnoreButtonText");
        }
        else
        {
            HideChildren(view, "AgreeButtonUp", "AgreeButtonDown", "AgreeButtonText");
            HideChildren(view, "IgnoreButtonUp", "IgnoreButtonDown", "IgnoreButtonText");
        }

        // The icon sits at the row's left end, in front of it, and moves with it.
        _iconTransform = ((GameObject)GameObject.Instantiate(Resources.Load(_ICON_RESOURCES_PATH))).transform;
        // Integer division puts the icon centre half a row height in from the left edge: x - 861/2
        // + 112/2 = x - 430 + 56 = x - 374, one unit nearer on z.
        _iconTransform.position = new Vector3(view.position.x - _WIDTH / 2 + _HEIGHT / 2, view.position.y, view.position.z - 1);
        _iconTransform.parent = view;
    }

    private static void HideChildren(Transform view, string up, string down, string text)
    {
        // Zero scale hides the pieces while keeping them in the hierarchy.
        view.Find(up).localScale = Vector3.zero;
        view.Find(down).localScale = Vector3.zero;
        view.Find(text).localScale = Vector3.zero;
    }
    # endregion
    
    # region EVENT_HANDLER
    /// <summary>
    /// A tap on the row itself does nothing beyond the click sound played by OnDownHandler.
    /// </summary>
    public override void OnActiveHandler()
    {
    }

    public override void OnDownHandler()
    {
        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        tab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
    # endregion

    # region EFFECT
    public override void Core()
    {
        base.Core();
        // Buttons that this row's type did not create stay null and are skipped.
        if (_acceptButton != null) _acceptButton.Core();
        if (_ignoreButton != null) _ignoreButton.Core();
        if (_inviteAwardButton != null) _inviteAwardButton.Core();
    }
    #endregion

    # region UTILITY
    public virtual void Destroy()
    {
        GameObject.Destroy(_frameView);
        GameObject.Destroy(_iconTransform.gameObject);
    }

    public virtual Transform GetTransform()
    {
        return _frameView.transform;
    }

    public virtual int GetHeightInterval()
    {
        return _HEIGHT_INTERVAL;
    }

    /// <summary>
    /// These empty overrides keep the BG graphic unchanged on press and release.
    /// </summary>
    protected override void SetGraphicDown()
    {
    }

    protected override void SetGraphicUp()
    {
    }

    public virtual string GetScrollerFrameID()
    {
        // Matches the ID the child buttons received; RemoveNotification in
        // MonoNotificationScroller compares against it.
        return _notification.GetID() + string.Empty;
    }
    # endregion

    # region CALLBACK
    # endregion

    # region MEMBER
    private NotificationItem    _notification;
    private Transform           _iconTransform;
    private GameObject          _frameView;

    private AcceptFriendButton  _acceptButton;
    private IgnoreFriendButton  _ignoreButton;
    private InviteAwardButton   _inviteAwardButton;
    # endregion
}
