/*
 * Builds and runs the scrollable grid of bank (coin pack) buttons in the store, and opens the
 * purchase dialog for a chosen bank. Awake picks layout constants for the screen mode. Init must
 * then run before the first Update: it loads icons, creates one button per shown bank, and builds
 * the scroller. Each frame Update drives the scroller, then the buttons, then any open dialog.
 * SelectBank and HideDialog open and close the dialog, and move the scroller's z out of view and
 * back.
 */
using UnityEngine;

[System.Serializable] public class MonoBankScroller : MonoBehaviour
{
    /***PUBLIC***/
    public GameObject bankButtonView;
    public GameObject bankDialogView;
    public GameObject freeBankDialogView;
    /***PRIVATE***/
    [System.NonSerialized] private static int ELEMENT_WIDTH = 289;
    [System.NonSerialized] private static int ELEMENT_HEIGHT = 204;
    [System.NonSerialized] private static int SCROLLER_LEFT_X = -100;
    [System.NonSerialized] private static int SCROLLER_RIGHT_X = 480;
    [System.NonSerialized] private static int SCROLLER_TOP_Y = 203;
    [System.NonSerialized] private static int SCROLLER_BOTTOM_Y = -174;
    /// <summary>
    /// Indexed by bank ID, which starts at 1, so slot 0 stays empty.
    /// </summary>
    [System.NonSerialized] private GameObject[] _bankIcons;
    /// <summary>
    /// Filled from index 0 in display order; slots after the last shown bank stay null.
    /// </summary>
    [System.NonSerialized] private BankFrameButton[] _bankButtonList;
    [System.NonSerialized] private AlignScrollerBase _scroller;
    /// <summary>
    /// Null while no dialog is open; while it is non-null the buttons stop running.
    /// </summary>
    [System.NonSerialized] private IBankDialog _bankDialog;

    /// <summary>
    /// The layout fields are static and shared by every instance. Every branch below overwrites
    /// them, so the initializer values do not survive Awake.
    /// </summary>
    public virtual void Awake()
    {
        BankGeneralLogic.Init();
        if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
        {
            ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_4_3;
            ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_4_3;

            SCROLLER_LEFT_X = CommonMenuUIData.SCROLLER_LEFT_X_4_3;
            SCROLLER_RIGHT_X = CommonMenuUIData.SCROLLER_RIGHT_X_4_3;
            SCROLLER_TOP_Y = CommonMenuUIData.SCROLLER_TOP_Y_4_3;
            SCROLLER_BOTTOM_Y = CommonMenuUIData.SCROLLER_BOTTOM_Y_4_3;
        }
        else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
        {
            ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_3_2;
            ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_3_2;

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
        _bankDialog = null;
    }

    /// <summary>
    /// appStoreConnected decides whether store-bought bank types are shown.
    /// </summary>
    public virtual void Init(bool appStoreConnected)
    {
        // Pre-Load Bank Icons
        _bankIcons = new GameObject[BankGeneralLogicData.BANK_NUM + 1];

        // Loads icons for IDs 1..BANK_NUM; this is why the array has BANK_NUM+1 slots.
        for(int i = 1; i <= BankGeneralLogicData.BANK_NUM; ++i)
            _bankIcons[i] = Resources.Load(BankGeneralLogicData.BANK_ICON_RESOURCES_PATH[i]) as GameObject;

        _bankButtonList = new BankFrameButton[BankGeneralLogicData.BANK_NUM];

        // Counts the shown banks; it is both the button slot and the grid position.
        int shownBankIndex = 0;
        for(int i = 0; i < BankGeneralLogicData.BANK_NUM; ++i)
        {
            int bankID = BankGeneralLogicData.BANK_ORDER_IN_STORE[i];

            // Free banks are shown only when restricted content is on.
            if(SPGeneralLogic.IsRestrictContentOn() == false &&
               (BankGeneralLogicData.GetBankType(bankID) == BankGeneralLogicData.FREE_TYPE_0 ||
                BankGeneralLogicData.GetBankType(bankID) == BankGeneralLogicData.FREE_TYPE_1)
              )
            {
                continue;
            }

            // Hard-coin and convert banks need the app store connection, so they are skipped when
            // it is absent.
            if(appStoreConnected == false &&
               (BankGeneralLogicData.GetBankType(bankID) == BankGeneralLogicData.HARD_COIN_TYPE ||
                BankGeneralLogicData.GetBankType(bankID) == BankGeneralLogicData.CONVERT_TYPE)
              )
            {
                continue;
            }

            GameObject bankButton = (GameObject)GameObject.Instantiate(bankButtonView);
            // Fills two rows column by column, with W=ELEMENT_WIDTH and H=ELEMENT_HEIGHT. Index 0
            // goes to (W/2, H), 1 to (W/2, 0), 2 to (3W/2, H), and 3 to (3W/2, 0).
            bankButton.transform.position = new Vector3(
                    ELEMENT_WIDTH* (shownBankIndex/2) + ELEMENT_WIDTH/2
                    ,ELEMENT_HEIGHT* ((shownBankIndex+1)%2)
                    ,0
                );
            bankButton.transform.parent = this.transform;

            GameObject bankIcon = (GameObject)GameObject.Instantiate(_bankIcons[bankID]);
            bankIcon.transform.parent = this.transform;

            _bankButtonList[shownBankIndex] = new BankFrameButton(bankButton, bankID, bankIcon.transform);

            ++shownBankIndex;
        }

        this.transform.position = new Vector3(0f,-93f,0f);
        // The content width is W*(n+1)/2, so 5 items give 3W (three columns). With restricted
        // content off, n is BANK_NUM even though free banks were skipped. With it on, n is the
        // shown count.
        if(SPGeneralLogic.IsRestrictContentOn() == false)
            _scroller = new AlignScrollerBase(
                    this.transform,
                    ELEMENT_WIDTH*(BankGeneralLogicData.BANK_NUM+1)/2,
                    ELEMENT_WIDTH,
                    SCROLLER_LEFT_X,
                    SCROLLER_RIGHT_X,
                    SCROLLER_TOP_Y,
                    SCROLLER_BOTTOM_Y);
        else
            _scroller = new AlignScrollerBase(
                    this.transform,
                    ELEMENT_WIDTH*(shownBankIndex+1)/2,
                    ELEMENT_WIDTH,
                    SCROLLER_LEFT_X,
                    SCROLLER_RIGHT_X,
                    SCROLLER_TOP_Y,
                    SCROLLER_BOTTOM_Y);
    }

    /// <summary>
    /// Runs one frame of logic at once, but only if Init has already built the scroller.
    /// </summary>
    public virtual void Start()
    {
        if(_scroller != null) Update();
    }

    public virtual void Update()
    {
        // While the loading wheel shows, the scroller, buttons and dialog all freeze.
        if(LoadingWheel.IsShow() == true) return;

        _scroller.Core();

        for(int i = 0; i < BankGeneralLogicData.BANK_NUM; ++i)
        {
            if(_bankButtonList[i] == null)
            {
                continue;
            }
            // While the scroller is moving, every button is disabled, so a drag cannot trigger a
            // purchase. Buttons run only when the scroller is still and no dialog is open.
            if(_scroller.isActivting() == true)
            {
                _bankButtonList[i].UnSetActive();
            }
            else if(_bankDialog == null)
            {
                _bankButtonList[i].SetActive();
                _bankButtonList[i].Core();
            }
        }

        if(_bankDialog != null) _bankDialog.Core();
    }

    public virtual void SelectBank(int bankID)
    {
        // The grid's z moves out of view before the dialog check, so this happens even when a
        // dialog is already open. HideDialog restores z to 0.
        int z = GlobalVars.CAMERA_INVISIBLE_Z;
        Vector3 pos = this.transform.position;
        pos.z = z;
        this.transform.position = pos;

        if(_bankDialog != null) return;

        // Buttons are disabled before the dialog is created, so nothing else reacts to the same
        // touch.
        for(int i = 0; i < BankGeneralLogicData.BANK_NUM; ++i)
        {
            if(_bankButtonList[i] == null) continue;
            _bankButtonList[i].UnSetActive();
        }

        int bankType = BankGeneralLogicData.GetBankType(bankID);

        if(bankType == BankGeneralLogicData.FREE_TYPE_0)
        {
            _bankDialog = new FreeBankDialog((GameObject)GameObject.Instantiate(freeBankDialogView));
        }
        else if(bankType == BankGeneralLogicData.FREE_TYPE_1)
        {
            // This type opens no dialog here: it sets tab 2 as the friend screen's start tab and
            // starts the coroutine. _bankDialog stays null.
            FriendGeneralLogic.SetStartTab(2);
            StartCoroutine(FriendButton.TestBlackList());
        }
        else
        {
            // Each dialog gets its own icon instance, separate from the one in the grid.
            GameObject dialogIcon = (GameObject)GameObject.Instantiate(_bankIcons[bankID]);
            _bankDialog = new BankDialog((GameObject)GameObject.Instantiate(bankDialogView),bankID, dialogIcon);
        }
    }

    /// <summary>
    /// Safe to call with no dialog open; z is reset to 0 in either case.
    /// </summary>
    public virtual void HideDialog()
    {
        if(_bankDialog != null)
        {
            _bankDialog.Destory();
            _bankDialog = null;
        }

        int z = 0;
        Vector3 pos = this.transform.position;
        pos.z = z;
        this.transform.position = pos;
    }

    public virtual bool IsInActiveRange()
    {
        return _scroller.IsInActiveRange();
    }
}
