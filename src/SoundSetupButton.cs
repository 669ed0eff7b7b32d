/*
 * Toggles sound-effect mute through the map's UI audio manager and shows the state with a label
 * and a StatusOn/StatusOff marker. The constructor draws the stored setting. OnActiveHandler asks
 * the manager to flip it, then reads AudioGeneralLogic again and redraws using the same branches.
 * Pressing down plays the shared click sound.
 */
using UnityEngine;
using System; 

[Serializable]
public class SoundSetupButton : SimpleRectButtonBase
{
    Transform _buttonTransform;
    [NonSerialized] static int _WIDTH = 233;
    [NonSerialized] static int _HEIGHT = 70;

    public SoundSetupButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"),  buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
    {
        _buttonTransform = buttonView;

        // Muted shows SOUND_OFF_TEXT_ID and StatusOff; unmuted shows SOUND_ON_TEXT_ID and
        // StatusOn. The other marker is scaled to zero.
        if (AudioGeneralLogic.IsSoundMute())
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.SOUND_OFF_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.one;
            _buttonTransform.Find("StatusOn").localScale = Vector3.zero;
        }
        else
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.SOUND_ON_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.zero;
            _buttonTransform.Find("StatusOn").localScale = Vector3.one;
        }
    }

    public override void OnActiveHandler()
    {
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().SetSoundMute(!AudioGeneralLogic.IsSoundMute());
        // The display follows whatever value the manager call stored, not the value that was
        // requested.
        if (AudioGeneralLogic.IsSoundMute())
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.SOUND_OFF_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.one;
            _buttonTransform.Find("StatusOn").localScale = Vector3.zero;
        }
        else
        {
            CommonMenuUIData.SetupStoreFrameTitleFrontText(_buttonTransform.Find("DialogButtonText"), CommonMenuUIData.SOUND_ON_TEXT_ID);
            _buttonTransform.Find("StatusOff").localScale = Vector3.zero;
            _buttonTransform.Find("StatusOn").localScale = Vector3.one;
        }
    }

    public override void OnDownHandler()
    {
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }
}
