/*
 * Builds the passive store grid: Awake picks layout sizes for the screen mode, loads one icon
 * prefab per passive, clones a frame button and an icon for each store position under this object,
 * and wraps them in an AlignScrollerBase. Update drives the scroller and the buttons each frame,
 * and the tutorial state in MonoStoreTab.TUTORIAL_STATUS limits which buttons may act.
 * SelectPossive and ShowUpgradeDialog open a dialog and push this object to the camera-invisible
 * depth. The matching Hide methods destroy the dialog and bring the depth back to 0. While either
 * dialog field is non-null, Update neither activates nor runs the buttons.
 */
using System;
using UnityEngine;

[Serializable]
public class MonoPossiveScroller : MonoBehaviour
{
    //----------------------------
    //  CONSTATNT PARAMENTERS
    //----------------------------
    //You can modify these paramenters to edit whole move mode pattern of the module.
    [NonSerialized]
    private static int ELEMENT_WIDTH = 289;
    [NonSerialized]
    private static int ELEMENT_HEIGHT = 204;
    [NonSerialized]
    private static int SCROLLER_LEFT_X = -100;
    [NonSerialized]
    private static int SCROLLER_RIGHT_X = 480;
    [NonSerialized]
    private static int SCROLLER_TOP_Y = 203;
    [NonSerialized]
    private static int SCROLLER_BOTTOM_Y = -174;

    //----------------------------
    //  INPUT OBJECTS
    //----------------------------
    public GameObject possiveButtonView;
    public GameObject possiveDialogView;
    public GameObject possiveUpgradeDialogView;
    public GameObject possiveSlotTabs;

    //----------------------------
    //  INTERNAL OBJECTS
    //----------------------------
    private GameObject[] _possiveIcons;
    /// <summary>
    /// Indexed by store position, not by passive ID; POSSIVE_ORDER_IN_STORE maps a position to its
    /// ID.
    /// </summary>
    private PossiveFrameButton[] _possiveButtonList;
    private AlignScrollerBase _scroller;
    /// <summary>
    /// Non-null only while its dialog is open. Update and SelectPossive test both dialog fields to
    /// decide whether the grid may take input.
    /// </summary>
    private PossiveDialog _possiveDialog;
    private PossiveUpgradeDialog _possiveUpgradeDialog;

    public virtual void Awake()
    {
        // Passive data is prepared before anything below reads it, including the icon list used by
        // the tutorial check at the end of Awake.
        PossiveGeneralLogic.Init();
        PossiveGeneralLogic.Refresh();

        //SCREEN MODE ADAPTING

        if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
        {
            ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_4_3;
            ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_4_3;
            SCROLLER_LEFT_X = CommonMenuUIData.SCROLLER_LEFT_X_4_3;
            SCROLLER_RIGHT_X = CommonMenuUIData.SCROLLER_RIGHT_X_4_3;
            SCROLLER_TOP_Y = CommonMenuUIData.SCROLLER_TOP_Y_4_3;
            SCROLLER_BOTTOM_Y = CommonMenuUIData.SCROLLER_BOTTOM_Y_4_3;
        }
        else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
        {
            ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_3_2;
            ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_3_2;
            // The iPhone 5 mode keeps the 3:2 element size but uses the 16:9 scroller bounds.
            SCROLLER_LEFT_X = CommonMenuUIData.SCROLLER_LEFT_X_16_9;
            SCROLLER_RIGHT_X = CommonMenuUIData.SCROLLER_RIGHT_X_16_9;
            SCROLLER_TOP_Y = CommonMenuUIData.SCROLLER_TOP_Y_16_9;
            SCROLLER_BOTTOM_Y = CommonMenuUIData.SCROLLER_BOTTOM_Y_16_9;
        }
        else
        {
            ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_3_2;
            ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_3_2;
            SCROLLER_LEFT_X = CommonMenuUIData.SCROLLER_LEFT_X_3_2;
            SCROLLER_RIGHT_X = CommonMenuUIData.SCROLLER_RIGHT_X_3_2;
            SCROLLER_TOP_Y = CommonMenuUIData.SCROLLER_TOP_Y_3_2;
            SCROLLER_BOTTOM_Y = CommonMenuUIData.SCROLLER_BOTTOM_Y_3_2;
        }

        _possiveIcons = new GameObject[PossiveGeneralLogicData.POSSIVE_NUM + 1];
        for (int i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; ++i)
        {
            _possiveIcons[i] = Resources.Load(PossiveGeneralLogicData.POSSIVE_ICON_RESOURCES_PATH[i]) as GameObject;
        }
        _possiveButtonList = new PossiveFrameButton[PossiveGeneralLogicData.POSSIVE_NUM];
        for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_NUM; ++i)
        {
            int possive_id = PossiveGeneralLogicData.POSSIVE_ORDER_IN_STORE[i];
            GameObject possive_frame_button;
            possive_frame_button = UnityEngine.Object.Instantiate(possiveButtonView) as GameObject;
            // Buttons fill columns of two, top first. With width W and height H, position 0 goes
            // to (W/2, H), position 1 to (W/2, 0), and position 2 to (W + W/2, H).
            possive_frame_button.transform.position = new Vector3(
                ELEMENT_WIDTH * (i / 2) + ELEMENT_WIDTH / 2, ELEMENT_HEIGHT * ((i + 1) % 2), 0);
            possive_frame_button.transform.parent = transform;

            GameObject icon;
            icon = UnityEngine.Object.Instantiate(_possiveIcons[possive_id]) as GameObject;
            icon.transform.parent = transform;
            
            _possiveButtonList[i] = new PossiveFrameButton(possive_frame_button, possive_id, icon.transform);
        }
        // The children keep their world positions when they are parented, so moving the parent
        // here shifts the whole grid by the same offset.
        transform.position = new Vector3(0, -93, 0);
        
        // The content length covers half of POSSIVE_NUM + 1 elements. For example, 7 passives at
        // width 289 gives 289 * 8 / 2 = 1156, which is four columns.
        _scroller = new AlignScrollerBase(transform,
                                          ELEMENT_WIDTH * (PossiveGeneralLogicData.POSSIVE_NUM + 1) / 2,
                                          ELEMENT_WIDTH,
                                          SCROLLER_LEFT_X,
                                          SCROLLER_RIGHT_X,
                                          SCROLLER_TOP_Y,
                                          SCROLLER_BOTTOM_Y);
        _possiveDialog = null;
        _possiveUpgradeDialog = null;

        (UnityEngine.Object.Instantiate(possiveSlotTabs) as GameObject).name = "PossiveSlotTabs";

        //TUTORIAL
        if (PlayerGeneralLogic.GetPassPossiveTutorial())
        {
            int[] possive_icon_list = PossiveGeneralLogic.GetPossiveIconList();
            for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_NUM; ++i)
            {
                int possive_id = PossiveGeneralLogicData.POSSIVE_ORDER_IN_STORE[i];
                // The first store position whose passive is JUST_UNLOCKED sets the window.
                if (possive_icon_list[possive_id] == PossiveGeneralLogicData.JUST_UNLOCKED)
                {
                    // Every four store positions (two columns) map to one window, counted from 1.
                    // For example, position 5 gives 5 / 4 + 1 = 2.
                    _scroller.SetCurrentWindow(i / 4 + 1);
                    break;
                }
            }
        }
    }

    public virtual void Start()
    {
        // Start runs one Update so the buttons get their active state before the first frame.
        Update();
    }

    public virtual void Update()
    {
        int tutorial_status = MonoStoreTab.TUTORIAL_STATUS;
        //SCROLLER
        if (tutorial_status == MonoStoreTab.TUTORIAL_PASS)
        {
            // The scroller only advances once the tutorial is passed, so the grid cannot scroll
            // during the tutorial.
            _scroller.Core();
        }

        for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_NUM; ++i)
        {
            // While the scroller is moving, every button is deactivated and not run, so no button
            // can act mid-scroll.
            if (_scroller.isActivting())
            {
                _possiveButtonList[i].UnSetActive();
            }
            else
            {
                // While a dialog is open, the buttons keep whatever state they last had.
                // SelectPossive has already deactivated them.
                if (_possiveDialog == null && _possiveUpgradeDialog == null)
                {
                    if (tutorial_status == MonoStoreTab.TUTORIAL_PASS)
                    {
                        _possiveButtonList[i].SetActive();
                        _possiveButtonList[i].Core();
                    }
                    else if (tutorial_status == MonoStoreTab.TUTORIAL_STEP_8 &&
                             i == 1)
                    {
                        // In tutorial step 8 only store position 1 is active, which is the lower
                        // button of the first column. This index is a position, not a passive ID.
                        _possiveButtonList[i].SetActive();
                        _possiveButtonList[i].Core();
                    }
                    else
                    {
                        _possiveButtonList[i].UnSetActive();
                        // Inactive buttons still run Core so they keep updating while unable to
                        // act.
                        _possiveButtonList[i].Core();
                    }
                }
            }
        }

        // Open dialogs run after the buttons in each frame.
        if (_possiveDialog != null)
        {
            _possiveDialog.Core();
        }

        if (_possiveUpgradeDialog != null)
        {
            _possiveUpgradeDialog.Core();
        }
    }

    //Interface
    public virtual void SelectPossive(int possiveID)
    {
        // Hides the grid by moving it to the camera-invisible depth. HideDialog restores z to 0.
        transform.position = new Vector3(transform.position.x, transform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);

        // A call made while a dialog is already open creates no new one, but the tutorial check
        // below still runs.
        if (_possiveDialog == null && _possiveUpgradeDialog == null)
        {
            for (int i = 0; i < PossiveGeneralLogicData.POSSIVE_NUM; ++i)
            {
                _possiveButtonList[i].UnSetActive();
            }
            GameObject possive;
            possive = UnityEngine.Object.Instantiate(_possiveIcons[possiveID]) as GameObject;
            _possiveDialog = new PossiveDialog(UnityEngine.Object.Instantiate(possiveDialogView) as GameObject,
                                           possiveID,
                                           possive);
        }

        int tutorial_status = MonoStoreTab.TUTORIAL_STATUS;
        if (tutorial_status != MonoStoreTab.TUTORIAL_PASS &&
            tutorial_status == MonoStoreTab.TUTORIAL_STEP_8 &&
            possiveID == PossiveGeneralLogicData.POSSIVE_UTC)
        {
            // Selecting POSSIVE_UTC in step 8 advances to step 9, which makes that passive's
            // PossiveBuyButton show its tutorial arrow and flash.
            MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_STEP_9;
        }
    }

    public virtual void ShowDialogFlashEffect()
    {
        // This does nothing when no passive dialog is open. PossiveBuyButton calls it after a
        // successful purchase.
        if (_possiveDialog != null)
        {
            _possiveDialog.ShowFlashEffect();
        }
    }

    public virtual void HideDialog()
    {
        if (_possiveDialog != null)
        {
            _possiveDialog.Destory();
            // Clearing the field lets Update and SelectPossive treat the grid as usable again.
            _possiveDialog = null;
        }
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }

    public virtual void ShowUpgradeDialog(int possiveID)
    {
        // Hides the grid like SelectPossive and builds the upgrade dialog with its own icon clone,
        // without checking the dialog fields or deactivating the buttons first.
        transform.position = new Vector3(transform.position.x, transform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);

        GameObject possive;
        possive = UnityEngine.Object.Instantiate(_possiveIcons[possiveID]) as GameObject;
        _possiveUpgradeDialog = new PossiveUpgradeDialog(UnityEngine.Object.Instantiate(possiveUpgradeDialogView) as GameObject,
                                              possiveID,
                                              possive);
    }

    public virtual void HideUpgradeDialog()
    {
        if (_possiveUpgradeDialog != null)
        {
            _possiveUpgradeDialog.Destory();
            // Clearing the field lets the grid take input again in Update.
            _possiveUpgradeDialog = null;
        }
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }
    public virtual bool IsInActiveRange()
    {
        // Delegates to the scroller's own range check.
        return _scroller.IsInActiveRange();
    }
}
