/*
 * Drives the store menu scene. Awake picks the tutorial step and the music, Start builds the four
 * tabs and chooses which one opens, and Update feeds the tab manager and the tutorial text timer
 * each frame. The static TUTORIAL_STATUS is shared with PossiveTab and WeaponTab, which read it to
 * decide whether a tab click counts and may advance it. The tutorial dialog is created lazily by
 * ShowTutorialText and hidden by scaling it to zero, either when its countdown runs out in
 * UpdateTutorial or through HideTutorialText.
 */
using UnityEngine;

[System.Serializable]
public class MonoStoreTab : MonoBaseState
{
	/// <summary>
	/// Read once in Start to open the bank tab, then cleared so the next store visit opens
	/// normally.
	/// </summary>
	static public bool CHANGE_TO_BANK = false;
	static int TAB_WIDTH = 120;
	static int TAB_HEIGHT = 100;
	static int TAB_NUM = 4;
	
	static public int TUTORIAL_STATUS = 0;
	static public int TUTORIAL_PASS = 0;
	static public int TUTORIAL_STEP_1 = 1;
	static public int TUTORIAL_STEP_2 = 2;
	static public int TUTORIAL_STEP_3 = 3;
	static public int TUTORIAL_STEP_4 = 4;
	static public int TUTORIAL_STEP_5 = 5;
	static public int TUTORIAL_STEP_6 = 6;
	static public int TUTORIAL_STEP_7 = 7;
	static public int TUTORIAL_STEP_8 = 8;
	static public int TUTORIAL_STEP_9 = 9;
	static public int TUTORIAL_STEP_10 = 10;
	static public int TUTORIAL_STEP_11 = 11;
	static public int TUTORIAL_STEP_12 = 12;
	static public int TUTORIAL_STEP_13 = 13;
	
	private TabManagerBase _tabManager;
	private UIAudioManager _UIAudioManager;
	
	private PossiveTab _posiveTab;
	
	private BankTab _bankTab;
	
	private Transform _dialogBG;
	private TextMesh _dialogText;
	float _dialogShowTimeLeft = 0;
	
	public override void Awake()
	{
		if(GlobalVars.DEBUG_BUILD){GeneralLogicManager.InitAll();}
		
		_UIAudioManager = new UIAudioManager(AudioData.BGM_SHOP);
		
		// The passive-skill check below runs second, so when both tutorials are pending, step 7
		// wins over step 1.
		if (!PlayerGeneralLogic.GetPassStoreTutorial())
		{
			TUTORIAL_STATUS = TUTORIAL_STEP_1;
			WeaponGeneralLogic.UnSetBuyedWeapon(WeaponGeneralLogicData.SHOTGUN_C);
		}
		else
		{
			TUTORIAL_STATUS = TUTORIAL_PASS;
		}
		
		if (PlayerGeneralLogic.GetEXPLevel()>=PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL && !PlayerGeneralLogic.GetPassPossiveTutorial())
		{
			TUTORIAL_STATUS = TUTORIAL_STEP_7;
			PossiveGeneralLogic.UnSetBuyedPossive(PossiveGeneralLogicData.POSSIVE_UTC);
			
			// Shown from Awake, so _dialogShowTimeLeft is already 3 when Start runs, and the
			// dialog objects are kept.
			ShowTutorialText(540,3);
		}
	}
	
	public override void Start()
	{
		_UIAudioManager.StartBGM();
		
		GameObject hudcam = GameObject.Find("HUDCamera");
		Camera c = hudcam.GetComponent(typeof(Camera)) as Camera;
		c.orthographicSize = GlobalVars.GetScreenHeight()/2;
		
		CommonMenuUIData.SetupStoreButtonText(GameObject.Find("MapButton").transform.Find("BackText"),CommonMenuUIData.BACK_BUTTON_TEXT_ID);
		
		_tabManager = new TabManagerBase(TAB_NUM);
		SingleTabBase[] allTabs = new SingleTabBase[TAB_NUM];
		
		allTabs[0] = new WeaponTab(transform.Find("WeaponTab/WeaponTabUp"),transform.Find("WeaponTab/WeaponTabDown"),TAB_WIDTH,TAB_HEIGHT,0,_tabManager);
		
		// Below the unlock level, the locked graphic serves as the tab's up state and the normal
		// up graphic is hidden by zero scale. Otherwise it is the reverse.
		if (PlayerGeneralLogic.GetEXPLevel() < PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL)
		{
			allTabs[1] = new PossiveTab(transform.Find("PossiveTab/PossiveTabLock"),transform.Find("PossiveTab/PossiveTabDown"),TAB_WIDTH,TAB_HEIGHT,1,_tabManager);
			transform.Find("PossiveTab/PossiveTabUp").transform.localScale = Vector3.zero;
		}
		else
		{
			allTabs[1] = new PossiveTab(transform.Find("PossiveTab/PossiveTabUp"),transform.Find("PossiveTab/PossiveTabDown"),TAB_WIDTH,TAB_HEIGHT,1,_tabManager);
			transform.Find("PossiveTab/PossiveTabLock").transform.localScale = Vector3.zero;
		}
		
		_posiveTab = allTabs[1] as PossiveTab;
		
		allTabs[2] = new CostumeTab(transform.Find("CostumeTab/CostumeTabUp"),transform.Find("CostumeTab/CostumeTabDown"),TAB_WIDTH,TAB_HEIGHT,2,_tabManager);
		
		allTabs[3] = new BankTab(transform.Find("BankTab/BankTabUp"),transform.Find("BankTab/BankTabDown"),TAB_WIDTH,TAB_HEIGHT,3,_tabManager);
		
		_bankTab = allTabs[3] as BankTab;
		
		_tabManager.SetTabs(allTabs);
		
		int unlockTypeID = PlayerGeneralLogic.GetUnlockTypeID();
		// An unlock type of 0 or the weapon icon type opens the weapon tab. Any other value leaves
		// no tab activated here unless CHANGE_TO_BANK is set.
		if (unlockTypeID == 0)
			_tabManager.SetActive(0);
		else if (unlockTypeID == CommonMenuUIData.WEAPON_ICON_TYPE)
			_tabManager.SetActive(0);
		
		if (CHANGE_TO_BANK)
			ChangeToBank();
		
		CHANGE_TO_BANK = false;
		
		// Zero here means Awake showed no tutorial text, so the timer is parked at -1, where
		// UpdateTutorial ignores it.
		if (_dialogShowTimeLeft == 0)
		{
			_dialogBG = null;
			_dialogText = null;
			_dialogShowTimeLeft = -1;
		}
	}
	
	public override void Update()
	{
		_UIAudioManager.Core();
		
		// While a charge, IAP or free-coin dialog is open, tab input and the tutorial timer pause,
		// but the music keeps running.
		if(GameObject.FindWithTag("ChargeDialog")!=null || GameObject.FindWithTag("ChargeIAPDialog")!=null || GameObject.FindWithTag("FreeCoinDialog")!=null){return;}
		
		// Tab input is processed only with no tutorial or at step 7. At other steps, including
		// step 8 after the passive tab opens, the tabs get no Core call here.
		if (TUTORIAL_STATUS == TUTORIAL_PASS || TUTORIAL_STATUS == TUTORIAL_STEP_7)
			_tabManager.Core();
		
		if (TUTORIAL_STATUS != TUTORIAL_PASS)
			UpdateTutorial();
	}
	
	public override UIAudioManager GetUIAudioManager()
	{
		return _UIAudioManager;
	}
	
	public override PossiveTab GetPossiveTab()
	{
		return _posiveTab;
	}
	
	public override BankTab GetBankTab()
	{
		return _bankTab;
	}
	
	public override void PopUpChargeDialog(bool isHardCoin)
	{
		Instantiate(Resources.Load(CommonMenuUIData.CHARGE_POP_UP_RESOURCES_PATH)).name = "ChargeDialog";
		(GameObject.Find("ChargeDialog").GetComponent(typeof(MonoChargeDialog)) as MonoChargeDialog).Init(isHardCoin);
	}
	
	public override void ChangeToBank()
	{
		_tabManager.SetActive(3);	
	}
	
	/// <summary>
	/// Hides the dialog once the countdown crosses zero. For example, a time of 3 at 60 frames per
	/// second hides it after about 180 frames. This only runs while a tutorial step is active.
	/// </summary>
	void UpdateTutorial()
	{
		if (_dialogShowTimeLeft > 0)
		{
			_dialogShowTimeLeft -= Time.deltaTime;
			if (_dialogShowTimeLeft <=0)
			{
				if (_dialogBG != null)
				{
					_dialogBG.localScale = new Vector3(0,0,_dialogBG.localScale.z);
					_dialogBG.localScale = new Vector3(_dialogBG.localScale.x,0,_dialogBG.localScale.z);
				}
			}
		}
	}
	
	public override void ShowTutorialText(int textID, float time)
	{
		if (_dialogBG == null)
			_dialogBG = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialBG")) as GameObject).transform;
		
		// A hidden dialog has x and y scale 0, so x is restored from the z scale and y is set to 1
		// to show it again.
		float size = _dialogBG.localScale.z;
		_dialogBG.localScale = new Vector3(size, _dialogBG.localScale.y,_dialogBG.localScale.z);
		_dialogBG.localScale = new Vector3(_dialogBG.localScale.x, 1,_dialogBG.localScale.z);
		
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			_dialogBG.transform.position = new Vector3(0,100,-1.5f);
		else 
			_dialogBG.transform.position = new Vector3(0,100,-1.5f);
		
		if (_dialogText == null)
			_dialogText = (Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialText")) as GameObject).GetComponent(typeof(TextMesh)) as TextMesh;
		
		// The text sits 0.01 lower in z than the background and is parented to it, so zeroing the
		// background's scale also hides the text.
		_dialogText.transform.position = _dialogBG.position;
		_dialogText.transform.position = new Vector3(_dialogText.transform.position.x,_dialogText.transform.position.y,_dialogText.transform.position.z-0.01f);
		_dialogText.transform.parent = _dialogBG;
		
		CommonMenuUIData.SetupStoreFrameTitleFrontText(_dialogText.transform,textID);
		
		// A positive time starts the countdown. A time of 0 or less leaves the dialog shown until
		// HideTutorialText is called.
		_dialogShowTimeLeft = time;
	}
	
	public override void HideTutorialText()
	{
		if (_dialogBG != null)
		{
			_dialogShowTimeLeft = 0;
			
			_dialogBG.localScale = new Vector3(0,0,_dialogBG.localScale.z);
			_dialogBG.localScale = new Vector3(_dialogBG.localScale.x,0,_dialogBG.localScale.z);
		}
	}
}
