/*
 * A modal "not enough coins" popup. On creation it places itself at the screen centre and works
 * out its own rectangle as screen fractions. It then wraps its OK child in a ChargePopUpOkButton.
 * Init sets the hard- or soft-coin message, and Start plays one of two reminder voices at random.
 * Each frame it runs the OK button and cancels when the dialog is touched outside that button.
 * Cancelling plays two sounds and destroys the popup.
 */
using UnityEngine;

[System.Serializable] public class MonoChargeDialog : MonoBehaviour
{
    [System.NonSerialized] private static int _WIDTH = 564;
    [System.NonSerialized] private static int _HEIGHT = 408;

    /// <summary>
    /// Fractions of the screen, from 0 (left/bottom) to 1 (right/top), in the same space as the
    /// normalized touch in Update.
    /// </summary>
    protected float _top, _bottom, _left, _right;

    private ChargePopUpOkButton _okButton;

    public virtual void Awake()
    {
        transform.position = new Vector3(
                0,
                0,
                -0.5f
            );
        // Turns the centred 564×408 box into screen fractions. For a 960×640 screen,
        // top=(320+204)/640≈0.819, bottom≈0.181, left=(480-282)/960≈0.206 and right≈0.794.
        _top    = (GlobalVars.GetScreenHeight() / 2 + (transform.position.y + _HEIGHT / 2)) / GlobalVars.GetScreenHeight();
        _bottom = (GlobalVars.GetScreenHeight() / 2 + (transform.position.y - _HEIGHT / 2)) / GlobalVars.GetScreenHeight();
        _left   = (GlobalVars.GetScreenWidth() / 2 + (transform.position.x - _WIDTH / 2)) / GlobalVars.GetScreenWidth();
        _right  = (GlobalVars.GetScreenWidth() / 2 + (transform.position.x + _WIDTH / 2)) / GlobalVars.GetScreenWidth();

        _okButton = new ChargePopUpOkButton(transform.Find("OkButton"));
        
        CommonMenuUIData.SetupStoreButtonText(transform.Find("OkButton").Find("DialogText"), CommonMenuUIData.OK_BUTTON_TEXT_ID);
    }

    /// <summary>
    /// The flag selects the hard-coin or soft-coin message text.
    /// </summary>
    public virtual void Init(bool isHardCoin)
    {
        if(isHardCoin)
            CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("DescriptionText"), CommonMenuUIData.CHARGE_HARD_COIN_TO_STORE_TEXT_ID);
        else
            CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("DescriptionText"), CommonMenuUIData.CHARGE_SOFT_COIN_TO_STORE_TEXT_ID);
    }

    public virtual void Start()
    {
        // Play Voice
        if(Random.value < 0.5f)
        {
            if(GameObject.Find("StoreTab"))
                (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_REMIND_CHARGE_SOUND_ID);
            else if(GameObject.Find("TheMapV4"))
                (GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)) as MonoTheMapV4).GetUIAudioManager().PlaySoundByID(AudioData.UI_REMIND_CHARGE_SOUND_ID);
        }
        else
        {
            if(GameObject.Find("StoreTab"))
                (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_PLEASE_CHARGE_SOUND_ID);
            else if(GameObject.Find("TheMapV4"))
                (GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)) as MonoTheMapV4).GetUIAudioManager().PlaySoundByID(AudioData.UI_PLEASE_CHARGE_SOUND_ID);
        }
    }

    public virtual void Update()
    {
        _okButton.Core();

        // Cancel when the dialog is touched anywhere but the OK button
        if(Input.touchCount > 0)
        {
            // Only the most recent touch is tested, and only when it starts (Began), so holding a
            // finger down cancels once.
            Touch individualTouch = Input.GetTouch(Input.touchCount - 1);
            float x, y;
            x = individualTouch.position.x / Screen.width;
            y = individualTouch.position.y / Screen.height;
            
            if(x <= _right && x >= _left && y <= _top && y >= _bottom && !_okButton.TestInRange() && individualTouch.phase == TouchPhase.Began)
            {
                OnCancelHandler();
            }
        }
    }

    /// <summary>
    /// Removes the whole popup object; the OK button's handler also calls this.
    /// </summary>
    public virtual void Destroy()
    {
        Object.Destroy(gameObject);
    }

    public virtual void OnCancelHandler()
    {
        if(GameObject.Find("StoreTab"))
        {
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_NOT_CHARGE_SOUND_ID);
        }
        else if(GameObject.Find("TheMapV4"))
        {
            (GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)) as MonoTheMapV4).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
            (GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)) as MonoTheMapV4).GetUIAudioManager().PlaySoundByID(AudioData.UI_NOT_CHARGE_SOUND_ID);
        }

        // The popup is destroyed even when neither scene object exists and no sound plays.
        Destroy();
    }
}
