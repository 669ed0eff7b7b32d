/*
 * A normal tap opens the settings dialog. A long press opens the on-screen keyboard for an
 * exchange code, which is then sent in an ExchangeKeySession. _downTime holds the press state: -1
 * means idle, zero or more means a countdown is running, and -2 means a press was held past the
 * countdown.
 */
using UnityEngine;
using System;

[Serializable]
public class SetupButton : SimpleRectButtonBase
{
    [NonSerialized] static int _WIDTH = 100;
    [NonSerialized] static int _HEIGHT = 100;

    [NonSerialized] static float TRIGEER_EXCHANGE_KEY_TIME = 5f;
    float _downTime;

    iPhoneKeyboard _keyboard;
    string _exchangeCode;
    public SetupButton (Transform buttonView) : base(buttonView.Find("SetupButtonUp"),  buttonView.Find("SetupButtonDown"), _WIDTH, _HEIGHT)
    {
        _exchangeCode = string.Empty;
        _downTime = -1f;
    }

    public override void OnActiveHandler()
    {
        // A value of -2 means the last press was held past the countdown, and the dialog is not
        // opened for it.
        if (GameObject.Find("SetupDialog") == null && _downTime != -2f)
            UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.SETUP_DIALOG_RESOURCE_PATH)).name = "SetupDialog";
    }

    public override void OnDownHandler()
    {
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
        // Each press restarts the countdown at TRIGEER_EXCHANGE_KEY_TIME (5 seconds).
        _downTime = TRIGEER_EXCHANGE_KEY_TIME;
    }

    public override void Core()
    {
        // Example: starting from 5, once frame times add up to just over 5 seconds, _downTime
        // drops below 0 and the keyboard opens. It opens only once, because the counter then stays
        // negative.
        if (_downTime >= 0)
        {
            _downTime -= Time.deltaTime;
            if (_downTime < 0)
                PopUpKeyBoard();
        }
        
        if (_keyboard != null && _keyboard.active)
            _exchangeCode = _keyboard.text;

        // If there is no user ID or the network manager cannot be used, nothing is cleared. The
        // submission is then tried again each frame while the keyboard stays done.
        if (_keyboard != null && _keyboard.done && _exchangeCode != null)
        {
            Debug.Log("Input Code:" + new string('*', _exchangeCode.Length));
            MonoNetworkManager networkManager = MonoNetworkManager.GetInstance();
            if (PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID && networkManager.CanUse())
            {
                BaseSession session = new ExchangeKeySession(_exchangeCode);
                networkManager.StartSession(session);
                _exchangeCode = null;
                _keyboard = null;
            }
        }
        base.Core();
    }
    
    /// <summary>
    /// Releasing before the countdown ends returns the button to idle. Releasing after it sets -2,
    /// a value on which OnActiveHandler does not open the dialog.
    /// </summary>
    public override void OnUpHandler()
    {
        if (_downTime >= 0)
            _downTime = -1f;
        else
            _downTime = -2f;
    }

    void PopUpKeyBoard()
    {   
        _keyboard = iPhoneKeyboard.Open(_exchangeCode, iPhoneKeyboardType.Default, false);
    }

}
