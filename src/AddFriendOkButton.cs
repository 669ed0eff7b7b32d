/*
 * Confirm button of the friend-request dialog. Pressing it plays a click sound, but only if the
 * lobby manager exists. Activating it queues an add-friend network session for the stored player
 * ID and then destroys the dialog.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AddFriendOkButton : SimpleRectButtonBase
{
    [NonSerialized]
    private static int _WIDTH = 233;
    [NonSerialized]
    private static int _HEIGHT = 100;
    /// <summary>
    /// Static, so every instance shares this field, and the ID given to the most recently
    /// constructed button is the one sent.
    /// </summary>
    [NonSerialized]
    private static int _playerID;
    public AddFriendOkButton(Transform buttonView, int playerID) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.COMFIRM_TEXT_ID);
        _playerID = playerID;
    }
    public override void OnActiveHandler()
    {
        // Requires an object named FriendRequireDialog in the scene.
        MonoNetworkManager.GetInstance().AddNextSession(new AddFriendSession(GlobalVars.GetUUID(), _playerID));
        ((MonoFriendRequireDialog)GameObject.Find("FriendRequireDialog").GetComponent(typeof(MonoFriendRequireDialog))).Destroy();
    }
    public override void OnDownHandler()
    {
        if (GameObject.Find("MultiPlayerGameLobbyManager") != null)
            ((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
}
