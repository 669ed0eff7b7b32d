/*
 * Cycles the character-voice setting through its options each time the button is activated. The
 * new value is stored in AudioGeneralLogic, and the label and on/off marker are redrawn to match.
 * The constructor and OnActiveHandler both draw through SetupCVState, so each state's look is
 * defined in one place. After storing the value, activation either mutes voice through the map's
 * UI audio manager or asks that manager to set up its sound list again. Pressing down plays the
 * shared click sound.
 */
using UnityEngine;
using System;

[Serializable]
public class CVSetupButton : SimpleRectButtonBase
{
    Transform _buttonTransform;
    int _cvState;
    [NonSerialized] static int _WIDTH = 233;
    [NonSerialized] static int _HEIGHT = 70;

    public CVSetupButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"),  buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
    {
        _buttonTransform = buttonView;
        SetupCVState(AudioGeneralLogic.GetCVState());
    }

    public override void OnActiveHandler()
    {
        // Values run from 1 to CV_OPTIONS_COUNT. A state below the count moves up by one, and the
        // state equal to the count wraps to 1, because count % count is 0 and then 1 is added.
        int cvState = AudioGeneralLogic.GetCVState() % AudioGeneralLogic.CV_OPTIONS_COUNT + 1;
        // The value is stored before SetupCVState runs, so if that method throws on an
        // unrecognised value, the stored setting has still changed.
        AudioGeneralLogic.SetCVState(cvState);
        SetupCVState(cvState);
        if (cvState == AudioGeneralLogic.CV_MUTE)
        {
            ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().SetCVMute(true);
        }
        else
        {
            ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().SetupSoundList();
        }
    }

    private void SetupCVState(int cvState)
    {
        // The hidden marker is collapsed by scaling it to zero. Only the mute state shows
        // StatusOff; the three voice-language states all show StatusOn.
        if (cvState == AudioGeneralLogic.CV_MUTE)
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.CV_OFF_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.one;
            _buttonTransform.Find("StatusOn").localScale = Vector3.zero;
        }
        else if (cvState == AudioGeneralLogic.CV_CHINESE)
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.CV_CN_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.zero;
            _buttonTransform.Find("StatusOn").localScale = Vector3.one;
        }
        else if (cvState == AudioGeneralLogic.CV_JAPANESE)
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.CV_JP_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.zero;
            _buttonTransform.Find("StatusOn").localScale = Vector3.one;
        }
        else if (cvState == AudioGeneralLogic.CV_ORGINAL_JAPANESE)
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.CV_ORG_JP_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.zero;
            _buttonTransform.Find("StatusOn").localScale = Vector3.one;
        }
        else
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    public override void OnDownHandler()
    {
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
}
