/*
 * Ignore control of one friend-request row. It uses the row's IgnoreButtonUp, IgnoreButtonDown and
 * IgnoreButtonText children, labelled and tinted grey. On activation it answers the same request
 * as AcceptFriendButton through FriendGeneralLogic.AnswerAddFriend, but with false.
 */
using UnityEngine;

[System.Serializable]
public class IgnoreFriendButton : SimpleRectButtonBase
{
    # region CONST_DATA
    [System.NonSerialized]
    private static int _WIDTH = 180;
    [System.NonSerialized]
    private static int _HEIGHT = 80;
    # endregion
    
    # region INIT
    /// <summary>
    /// The view must hold the three Ignore children; NotificationFrameButton builds this only for
    /// friend-request rows.
    /// </summary>
    public IgnoreFriendButton(Transform buttonView, string notificationID) : base(buttonView.Find("IgnoreButtonUp"), buttonView.Find("IgnoreButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupStoreButtonText(buttonView.Find("IgnoreButtonText"), CommonMenuUIData.IGNORE_FRIEND_TEXT_ID); 
        buttonView.Find("IgnoreButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.GREY_COLOR_1 );
       _notificationID = notificationID;
    }
    # endregion
    
    # region EVENT_HANDLER
    public override void Core()
    {
        base.Core();
    }

    public override void OnActiveHandler()
    {
        // Activation is dropped while a level is loading.
        if (Application.isLoadingLevel) { return; }

        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        // Passing false declines the request whose ID this button was built with.
        tab.StartCoroutine(FriendGeneralLogic.AnswerAddFriend(_notificationID, false));
    }

    public override void OnDownHandler()
    {
        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        tab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
    # endregion
    
    # region EFFECT_PUBLIC
    # endregion
    
    # region EFFECT_PRIVATE
    # endregion

    # region UTILITY
    # endregion
    
    # region CALLBACK
    # endregion
    
    # region MEMBER
    /// <summary>
    /// Notification ID as a decimal string, shared with the accept button of the same row.
    /// </summary>
    private string  _notificationID;
    # endregion
}
