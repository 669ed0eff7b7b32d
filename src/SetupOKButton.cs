/*
 * OK button of the settings dialog: pressing down plays the click sound. Activation closes the
 * dialog by finding the object named SetupDialog, the name SetupButton gives the instance it
 * creates, and calling its MonoSetupDialog.Destroy.
 */
using UnityEngine;
using System;

[Serializable]
public class SetupOKButton : SimpleRectButtonBase
{
    [NonSerialized] static int _WIDTH = 233;
    [NonSerialized] static int _HEIGHT = 100;

    public SetupOKButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"),  buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
    {
        CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.OK_BUTTON_TEXT_ID);
    }
        
    public override void OnActiveHandler()
    {
        ((MonoSetupDialog)GameObject.Find("SetupDialog").GetComponent(typeof(MonoSetupDialog))).Destroy();
    }

    public override void OnDownHandler()
    {
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
}
