/*
 * A buy button for one passive that pays with the coin type given to the base class. A press tries
 * the purchase through PossiveGeneralLogic. Success plays the buy sound and flashes the passive
 * dialog, reached through objects looked up by name, while failure opens the charge dialog. During
 * tutorial step 9, for POSSIVE_UTC only, Core shows a pointing arrow and a flashing background. A
 * successful purchase of that passive moves the tutorial to step 10 and removes both.
 */
using System;
using UnityEngine;

[Serializable]
public class PossiveBuyButton : SimpleBuyRectButtonBase
{
    [NonSerialized]
    private static int _WIDTH = 233;
    [NonSerialized]
    private static int _HEIGHT = 100;
    private int _possiveID;

    private Flasher _bgFlasher;
    [NonSerialized]
    public static Color BUTTON_BG_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    [NonSerialized]
    public static float BUTTON_BG_FLASH_UP_TIME = 0.45f;
    [NonSerialized]
    public static float BUTTON_BG_FLASH_HOLD_TIME = 0.10f;
    [NonSerialized]
    public static float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;
    [NonSerialized]
    public static int BUTTON_BG_FLASH_TIMES = 9999;
        
    public PossiveBuyButton(Transform buttonView, int possiveID, int coinType)
        : base(buttonView, _WIDTH, _HEIGHT, coinType)
    {
        _possiveID = possiveID;
    }

    public override void Core()
    {
        base.Core();
        //TUTORIAL
        int tutorial_status = MonoStoreTab.TUTORIAL_STATUS;
        // Core calls this every frame during step 9, so ShowTutorial must tolerate repeated calls.
        if (tutorial_status == MonoStoreTab.TUTORIAL_STEP_9 &&
            _possiveID == PossiveGeneralLogicData.POSSIVE_UTC)
        {
            ShowTutorial();
        }
    }

    public override void OnActiveHandler()
    {
        if (PossiveGeneralLogic.TryToBuyPossive(_possiveID, _coinType))
        {
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).GetUIAudioManager().PlaySoundByID(
                AudioData.UI_GENERAL_BUY_SOUND_ID);
            (GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller)) as MonoPossiveScroller).ShowDialogFlashEffect();
            //TUTORIAL
            int tutorial_status = MonoStoreTab.TUTORIAL_STATUS;
            if (tutorial_status != MonoStoreTab.TUTORIAL_PASS &&
                tutorial_status == MonoStoreTab.TUTORIAL_STEP_9 &&
                _possiveID == PossiveGeneralLogicData.POSSIVE_UTC)
            {
                MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_STEP_10;
                if (_bgFlasher != null)
                {
                    _bgFlasher.Reset();
                    // The flash needs a swapped shader, so after the reset the button goes back to
                    // the plain transparent shader.
                    _buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
                }
                if (GameObject.Find("TutorialArrow"))
                {
                    UnityEngine.Object.Destroy(GameObject.Find("TutorialArrow"));
                }
                // Clearing the flasher means a later ShowTutorial would build a fresh one,
                // including a new shader swap.
                _bgFlasher = null;
                (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).ShowTutorialText(541, 3.0f);
            }
        }
        else
        {
            (GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) as MonoStoreTab).PopUpChargeDialog(_coinType == GlobalVars.HARD_COIN);
        } 
    }

    //TUTORIAL
    private void ShowTutorial()
    {
        // The arrow is looked up by name, so it is created only once even though this runs every
        // frame.
        if (!GameObject.Find("TutorialArrow"))
        {
            Transform tutorial_arraw;
            tutorial_arraw = (UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject).transform;
            tutorial_arraw.gameObject.name = "TutorialArrow";
            tutorial_arraw.position = _buttonUp.transform.position;
            // The arrow sits 34 units above the button, at z fixed to -1 and at three-quarter
            // scale.
            tutorial_arraw.position = new Vector3(
                tutorial_arraw.position.x, tutorial_arraw.position.y + 34, -1);
            tutorial_arraw.localScale = Vector3.one * .75f;
        }
        if (_bgFlasher != null)
        {
            // Once the flasher exists, each frame only advances it.
            _bgFlasher.Core();
        }
        else
        {
            // On the first call, the shader is swapped before the Flasher is built on this
            // renderer. The purchase handler swaps it back.
            _buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");

            _bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR,
                BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
            _bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
        }
    }
}
