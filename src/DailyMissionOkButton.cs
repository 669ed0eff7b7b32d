/*
 * OK/Take button of the daily-mission dialog. Both its label and its action depend on whether the
 * current daily mission is finished. MonoDailyMissionDialog.InitStatus builds a new one each time
 * it runs.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DailyMissionOkButton : SimpleRectButtonBase
{
    [NonSerialized]
    private static int _WIDTH = 233;
    [NonSerialized]
    private static int _HEIGHT = 100;
    public DailyMissionOkButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
    {
        // The label is fixed at construction, so it stays current only because InitStatus builds a
        // fresh button after every state change.
        if (PvPGeneralLogic.IsCurrentDailyMissionFinished())
            CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.TAKE_BUTTON_TEXT_ID);
        else CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.OK_BUTTON_TEXT_ID);
    }
    public override void OnActiveHandler()
    {
        if (PvPGeneralLogic.IsCurrentDailyMissionFinished())
        {
            // The award is taken before SetWin(false), the same order MonoDailyMissionDialog.Close
            // uses.
            PvPGeneralLogic.TakeCurrentDailyMissionAward();
            PvPGeneralLogic.SetWin(false);
            if (GameObject.Find("MultiPlayerGameLobbyManager") != null)
                ((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
            // If missions remain after claiming, the dialog is refreshed in place and stays open.
            // If all missions are done, or nothing was claimable, control falls through to
            // destroying the dialog.
            if (!PvPGeneralLogic.IsDailyMissionFinishedAll())
            {
                ((MonoDailyMissionDialog)GameObject.Find("DailyMissionDialog").GetComponent(typeof(MonoDailyMissionDialog))).InitStatus();
                return;
            }
        }
        ((MonoDailyMissionDialog)GameObject.Find("DailyMissionDialog").GetComponent(typeof(MonoDailyMissionDialog))).Destroy();
    }
    public override void OnDownHandler()
    {
        if (GameObject.Find("MultiPlayerGameLobbyManager") != null)
            ((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
}
