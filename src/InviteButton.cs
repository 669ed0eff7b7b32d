/*
 * Invite button of the add-friend view. It uses the AddButtonUp and AddButtonDown children and
 * labels AddButtonText with the get text. A press plays a click; activation starts
 * FriendGeneralLogic.InviteFriend on the FriendTab's MonoFriendTab.
 */
using UnityEngine;

[System.Serializable]
public class InviteButton : SimpleRectButtonBase
{
    # region CONST_DATA
    [System.NonSerialized]
    private static int _WIDTH = 180;
    [System.NonSerialized]
    private static int _HEIGHT = 80;
    
    # endregion
    
    # region INIT
    public InviteButton(Transform buttonView) : base(buttonView.Find("AddButtonUp"), buttonView.Find("AddButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupStoreButtonText(buttonView.Find("AddButtonText"), CommonMenuUIData.GET_TEXT_ID);
    }
    # endregion
    
    # region EVENT_HANDLER
    public override void OnActiveHandler()
    {
        // No loading-level check is made here. The invite text is read from AddFriendTab at the
        // moment of activation, not when the button is built.
        MonoFriendTab tab = (MonoFriendTab)GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab));
        tab.StartCoroutine(FriendGeneralLogic.InviteFriend(AddFriendTab.GetInviteText()));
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
    # endregion
}
