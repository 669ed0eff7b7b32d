/*
 * Create-room button of the network lobby. Activating it leaves the lobby for the map-menu scene
 * that matches the device screen mode, and pressing it plays a click sound.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class CreateRoomButton_V4 : SimpleRectButtonBase
{
    [NonSerialized]
    private static int _WIDTH = 233;
    [NonSerialized]
    private static int _HEIGHT = 100;
    public CreateRoomButton_V4(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogButtonText"), CommonMenuUIData.IN_NETWORK_LEVEL_CREATE_ROOM_TEXT_ID);
    }
    public override void Core()
    {
        base.Core();
    }
    public override void OnActiveHandler()
    {
        // Does nothing while RoomFrameButton reports that its buttons are not all enabled.
        if (!RoomFrameButton.GetAllEnabled())
            return;
        // The wheel is shown before LoadLevel switches scene. iPad and iPhone 5 screen modes each
        // get their own map-menu scene, and any other mode gets the default one.
        LoadingWheel.Show();
        if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
            Application.LoadLevel(SceneGeneralLogicData.MAP_MENU_IPAD);
        else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
            Application.LoadLevel(SceneGeneralLogicData.MAP_MENU_IPHONE_5);
        else Application.LoadLevel(SceneGeneralLogicData.MAP_MENU);
    }
    public override void OnDownHandler()
    {
        ((MonoMultiPlayerGameLobbyManager)((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
}
