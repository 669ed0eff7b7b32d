using System;
using UnityEngine;

/// <summary>
/// Lobby button that joins the first room the player can enter (the room scroller tries them in
/// list order). Like the create button, it does nothing while the room buttons are disabled.
/// </summary>
[System.Serializable]
public class QuickJoinButton : SimpleRectButtonBase
{
    [NonSerialized]
    private static int _WIDTH = 233;
    [NonSerialized]
    private static int _HEIGHT = 100;

    public QuickJoinButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogButtonText"), CommonMenuUIData.IN_NETWORK_LEVEL_QUICK_JOIN_TEXT_ID);
    }

    public override void Core()
    {
        base.Core();
    }

    public override void OnActiveHandler()
    {
        if (!RoomFrameButton.GetAllEnabled())
            return;
        ((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager))).GetScroller().QuickJoin();
    }

    public override void OnDownHandler()
    {
        ((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
}
