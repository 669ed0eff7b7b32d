/*
 * Accept control of one friend-request row. The base class gets the row's AgreeButtonUp and
 * AgreeButtonDown children with a 180 by 80 hit size, and the constructor labels AgreeButtonText
 * and tints it grey. On activation, the stored ID is passed to FriendGeneralLogic.AnswerAddFriend
 * with true. Each handler looks up the MonoFriendTab on the object named FriendTab, so that object
 * must exist whenever a handler fires.
 */
using UnityEngine;

[System.Serializable]
public class AcceptFriendButton : SimpleRectButtonBase
{
    # region CONST_DATA
    [System.NonSerialized]
    private static int _WIDTH = 180;
    [System.NonSerialized]
    private static int _HEIGHT = 80;
    # endregion
    
    # region INIT
    /// <summary>
    /// The view must contain AgreeButtonUp, AgreeButtonDown and AgreeButtonText children;
    /// InviteAwardButton looks up the same names.
    /// </summary>
    public AcceptFriendButton(Transform buttonView, string notificationID) : base(buttonView.Find("AgreeButtonUp"), buttonView.Find("AgreeButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupStoreButtonText(buttonView.Find("AgreeButtonText"), CommonMenuUIData.ACCEPT_FRIEND_TEXT_ID); 
        buttonView.Find("AgreeButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.GREY_COLOR_1 );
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
        // A press during a scene change sends no answer.
        if (Application.isLoadingLevel) { return; }

        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        // The coroutine runs on the tab component; the answer is only started here and finishes
        // later.
        tab.StartCoroutine(FriendGeneralLogic.AnswerAddFriend(_notificationID, true));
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
    /// Decimal string form of the notification's long ID, as built by NotificationFrameButton.
    /// </summary>
    private string  _notificationID;
    # endregion
}
