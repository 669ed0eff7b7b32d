/*
 * Map button that takes the player to the multiplayer lobby, with its label text and blue colour
 * set once in the constructor. Activation does nothing while a level is loading. It shows the
 * unlock tutorial when the player's EXP level is below PVP_UNLOCK_EXP_LEVEL. Otherwise it shows
 * the loading wheel, keeps the background music and loads the lobby scene for the current screen
 * mode.
 */
using UnityEngine;
using System;

[Serializable]
public class PvPButton : SimpleRectButtonBase
{
    [NonSerialized] static int _WIDTH = 210;
    [NonSerialized] static int _HEIGHT = 170;

    public PvPButton(Transform buttonView) : base(buttonView.Find("PvPButtonUp"),  buttonView.Find("PvPButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupSpeedTextDirectly(buttonView.transform.Find("PvPText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.PVP_BUTTON_TEXT_ID));
        ((buttonView.transform.Find("PvPText")).transform).renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
    }

    public override void OnActiveHandler()
    {
        // Ignoring activation during loading keeps a second LoadLevel from starting while the
        // first is in progress.
        if(Application.isLoadingLevel)
            return;
        
        if (PlayerGeneralLogic.GetEXPLevel() < PvPGeneralLogic.PVP_UNLOCK_EXP_LEVEL)
            ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).ShowUnlockPvPTutorial();
        else
        {
            LoadingWheel.Show();
            ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().KeepBGM();
            // iPad and iPhone 5 modes get their own lobby scenes; every other mode uses the
            // default lobby.
            if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
                Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPAD);
            else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
                Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY_IPHONE_5);
            else
                Application.LoadLevel(SceneGeneralLogicData.MULTI_PLAYER_GAME_LOBBY);
        }
    }

    public override void OnDownHandler()
    {
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).MarkPosition();
    }
}
