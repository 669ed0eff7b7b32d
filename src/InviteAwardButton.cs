/*
 * Claim control for an invitation-award row. It reuses the row's Agree children, labels them with
 * the get text and tints the label grey. On activation it starts
 * FriendGeneralLogic.AnswerInviteAward on the FriendTab's MonoFriendTab with the stored
 * notification ID.
 */
using UnityEngine;

[System.Serializable]
public class InviteAwardButton : SimpleRectButtonBase
{
    # region CONST_DATA
    [System.NonSerialized]
    private static int _WIDTH = 180;
    [System.NonSerialized]
    private static int _HEIGHT = 80;
    # endregion
    
    # region INIT
    /// <summary>
    /// It shares the Agree child names with AcceptFriendButton; a row builds only one of the two,
    /// depending on its type.
    /// </summary>
    public InviteAwardButton(Transform buttonView, string notificationID) : base(buttonView.Find("AgreeButtonUp"), buttonView.Find("AgreeButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupStoreButtonText(buttonView.Find("AgreeButtonText"), CommonMenuUIData.GET_TEXT_ID); 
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
        // Claims are skipped while a level is loading.
        if (Application.isLoadingLevel) { return; }

        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        // No yes or no flag is sent here, unlike AnswerAddFriend; only the notification ID is
        // sent.
        tab.StartCoroutine(FriendGeneralLogic.AnswerInviteAward(_notificationID));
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
    private string  _notificationID;
    # endregion
}
