/*
 * Toggles the blood setting held in AudioGeneralLogic and shows the result with a text label and a
 * StatusOn/StatusOff marker pair. The constructor draws the current setting once. OnActiveHandler
 * flips the flag, reads it back and redraws with the same two branches, so a change to one branch
 * needs the same change in the other. Pressing down plays the shared click sound.
 */
using UnityEngine;
using System;

[Serializable]
public class GFXSetupButton : SimpleRectButtonBase
{
    Transform _buttonTransform;
    [NonSerialized] static int _WIDTH = 233;
    [NonSerialized] static int _HEIGHT = 70;

    public GFXSetupButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"),  buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
    {
        _buttonTransform = buttonView;

        // While blood is off, the label uses BLOOD_ON_TEXT_ID and StatusOff is shown. Otherwise
        // the label uses BLOOD_OFF_TEXT_ID and StatusOn is shown, with the other marker scaled to
        // zero.
        if (AudioGeneralLogic.IsBloodOff())
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.BLOOD_ON_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.one;
            _buttonTransform.Find("StatusOn").localScale = Vector3.zero;
        }
        else
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.BLOOD_OFF_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.zero;
            _buttonTransform.Find("StatusOn").localScale = Vector3.one;
        }
    }

    public override void OnActiveHandler()
    {
        // The flag is read again after it is set, so the display follows the stored value.
        AudioGeneralLogic.SetBloodOff(!AudioGeneralLogic.IsBloodOff());
        if (AudioGeneralLogic.IsBloodOff())
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.BLOOD_ON_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.one;
            _buttonTransform.Find("StatusOn").localScale = Vector3.zero;
        }
        else
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.BLOOD_OFF_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.zero;
            _buttonTransform.Find("StatusOn").localScale = Vector3.one;
        }    
    }

    public override void OnDownHandler()
    {
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
}
