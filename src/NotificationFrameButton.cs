using UnityEngine;

[System.Serializable]
public partial class NotificationFrameButton : SimpleRectButtonBase, IVerticalScrollerFrame
{
    # region CONST_DATA
    /// <summary>
    /// The hit area is 861 by 112, and frames are spaced 150 apart in the scroller, which leaves a
    /// gap between rows.
    /// </summary>
    [System.NonSerialized]
    private static int _WIDTH = 861;
    [System.NonSerialized]
    private static int _HEIGHT = 112;
    [System.NonSerialized]
    private static int _HEIGHT_INTERVAL = 150;
    # endregion
    
    # region INIT
    # endregion
    
    # region EVENT_HANDLER
    /// <summary>
    /// The frame does nothing on release. Only its inner buttons act.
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
    /// <summary>
    /// Any inner button may be null, so each one is checked before it is updated.
    /// </summary>
    public override void Core()
    {
        base.Core();
        if (_acceptButton != null) _acceptButton.Core();
        if (_ignoreButton != null) _ignoreButton.Core();
        if (_inviteAwardButton != null) _inviteAwardButton.Core();
    }
    #endregion

    # region UTILITY
    /// <summary>
    /// The icon is destroyed separately from the frame view.
    /// </summary>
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

    protected override void SetGraphicDown()
    {
    }

    protected override void SetGraphicUp()
    {
    }

    /// <summary>
    /// Turns the long ID into a string so it matches the IDs given to RemoveNotification; 42 gives
    /// "42".
    /// </summary>
    public virtual string GetScrollerFrameID()
    {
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
