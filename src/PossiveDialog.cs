/*
 * Builds and runs the store dialog for one possive, identified by _possiveID. The constructor
 * places the icon and works out the frame's bounds as screen fractions. It then wires the four
 * child buttons, fills in the title and the graded description, and spawns the grade stars. Core
 * runs once per frame: it pauses while a ChargeDialog-tagged object exists, advances any running
 * flash, and lets only the buttons allowed by the tutorial step react. It closes the dialog on a
 * tap inside the frame that misses every button, then reapplies ShowState. ShowState reads the
 * stored state and shows or hides buttons by zeroing their scale and deactivating the wrappers.
 */
using UnityEngine;
using System;

[Serializable]
public class PossiveDialog {
	
	/// <summary>
	/// Frame size in the same units as the frame's position. It is halved below with integer
	/// division (564/2 = 282, 408/2 = 204) to get the distance from the centre to each edge.
	/// </summary>
	[NonSerialized]private static int _WIDTH = 564;
	[NonSerialized]private static int _HEIGHT = 408;
	
	/// <summary>
	/// Frame edges as screen fractions, where 0 is the left or bottom and 1 is the right or top.
	/// Core compares them with touch positions divided by Screen.width and Screen.height.
	/// </summary>
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	
	private int _possiveID;
	private GameObject _possiveIcon;
	private GameObject _frameView;
	private PossiveBuyButton _softBuyButton;
	private PossiveBuyButton _hardBuyButton;
	private PossiveEquipButton _equipButton;
	private PossiveUpgradeButton _upgradeButton;
	
	/// <summary>
	/// Both flashers are non-null only from ShowFlashEffect until the background flash ends. Core
	/// checks _bgFlasher for null to decide whether to run its flash handling.
	/// </summary>
	private Flasher _bgFlasher;
	private Flasher _iconFlasher;
	
	/// <summary>
	/// Settings for ShowFlashEffect: three flashes, each taking 0.03 s to rise, 0.03 s to hold and
	/// 0.03 s to fall.
	/// </summary>
	[NonSerialized]public static Color BUTTON_BG_FLASH_COLOR = new Color(1.0f, 0.941f, 0.427f, 1.0f);
	[NonSerialized]public static float BUTTON_BG_FLASH_UP_TIME = 0.03f;
	[NonSerialized]public static float BUTTON_BG_FLASH_HOLD_TIME = 0.03f;
	[NonSerialized]public static float BUTTON_BG_FLASH_DOWN_TIME = 0.03f;
	[NonSerialized]public static int BUTTON_BG_FLASH_TIMES = 3;
	
	public PossiveDialog( GameObject frameView, int possiveID, GameObject possiveIcon ) {
		_frameView = frameView;
		_possiveID = possiveID;
		_possiveIcon = possiveIcon;
		
		// The icon gets a z 0.001 lower than the frame so the two do not share a depth. The x and
		// y are fixed world values.
		_possiveIcon.transform.position = new Vector3(-45, 157, _frameView.transform.position.z-0.001f);
		_possiveIcon.transform.localScale = Vector3.one*0.4f;
		
		// Treats the frame's world position as a pixel offset from the screen centre. With a
		// screen height of 960 and frame y of 0: top = (480 + 204) / 960 = 0.7125, and bottom =
		// (480 - 204) / 960 = 0.2875.
		_top = (GlobalVars.GetScreenHeight()/2 + (_frameView.transform.position.y + _HEIGHT/2))/GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight()/2 + (_frameView.transform.position.y - _HEIGHT/2))/GlobalVars.GetScreenHeight();
		_left = (GlobalVars.GetScreenWidth()/2 + (_frameView.transform.position.x - _WIDTH/2))/GlobalVars.GetScreenWidth();
		_right = (GlobalVars.GetScreenWidth()/2 + (_frameView.transform.position.x + _WIDTH/2))/GlobalVars.GetScreenWidth();
		
		// Each wrapper receives its child transform of the frame. ShowState later shows or hides
		// these same children by scale.
		_softBuyButton = new PossiveBuyButton(_frameView.transform.Find("SoftBuyButton"), _possiveID, GlobalVars.SOFT_COIN);
		_hardBuyButton = new PossiveBuyButton(_frameView.transform.Find("HardBuyButton"), _possiveID, GlobalVars.HARD_COIN);
		_equipButton = new PossiveEquipButton(_frameView.transform.Find("EquipButton"), _possiveID);
		_upgradeButton = new PossiveUpgradeButton(_frameView.transform.Find("UpgradeButton"), _possiveID);
		
		CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("TitleTextFront"),
			LocalizationGeneralLogicData.ParseTextID(PossiveGeneralLogicData.DISPLAY_TITLE[_possiveID]));
		CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("TitleTextBack"),
			LocalizationGeneralLogicData.ParseTextID(PossiveGeneralLogicData.DISPLAY_TITLE[_possiveID]));

		string description = LocalizationGeneralLogicData.GetTextByID(LocalizationGeneralLogicData.ParseTextID(PossiveGeneralLogicData.DISPLAY_DESCRIPTION[_possiveID]));
		// a and b are this possive's values at its current grade. The stored grade is used
		// directly as the index into the per-grade arrays.
		float a = PossiveGeneralLogicData.EACH_GRADE_VALUE_A[_possiveID][PossiveGeneralLogic.GetPossiveGradeList()[_possiveID]];
		float b = PossiveGeneralLogicData.EACH_GRADE_VALUE_B[_possiveID][PossiveGeneralLogic.GetPossiveGradeList()[_possiveID]];
		System.Text.RegularExpressions.Regex replaceRegex = default(System.Text.RegularExpressions.Regex);
		// The percent forms are replaced first. If #1 ran first, #1% would become a with a literal
		// percent sign after it, not a*100. For a = 0.5, #1% becomes 50% and a bare #1 becomes
		// 0.5; #2 and b follow the same order.
		replaceRegex = new System.Text.RegularExpressions.Regex("#1%");
		if (replaceRegex.IsMatch(description))
			description = replaceRegex.Replace(description, string.Empty + a*100 + '%');
		replaceRegex = new System.Text.RegularExpressions.Regex("#1");
		if (replaceRegex.IsMatch(description))
			description = replaceRegex.Replace(description, string.Empty + a);
		replaceRegex = new System.Text.RegularExpressions.Regex("#2%");
		if (replaceRegex.IsMatch(description))
			description = replaceRegex.Replace(description, string.Empty + b*100 + '%');				
		replaceRegex = new System.Text.RegularExpressions.Regex("#2");
		if (replaceRegex.IsMatch(description))
			description = replaceRegex.Replace(description, string.Empty + b);
		CommonMenuUIData.SetupSkillDescriptionTextDirectly(_frameView.transform.Find("DescriptionText"), description);
		
		// Creates one star per grade, from 1 to TOTAL_GRADE_NUM. Grades up to the current one use
		// the up prefab and the rest use the down prefab. With 5 grades at grade 2, stars 1 and 2
		// are up and stars 3 to 5 are down.
		for (int i = 1; i <= PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]; i++) {
			Transform upgradeStar = null;
			if (i <= PossiveGeneralLogic.GetPossiveGradeList()[_possiveID])
				upgradeStar = ((GameObject)GameObject.Instantiate(
					Resources.Load(CommonMenuUIData.UPGRADE_STAR_UP_RESOURCE_PATH))).transform;
			else
				upgradeStar = ((GameObject)GameObject.Instantiate(
					Resources.Load(CommonMenuUIData.UPGRADE_STAR_DOWN_RESOURCE_PATH))).transform;
			
			// Parenting to the frame means Destory removes the stars along with it. The start
			// position and the spacing are both looked up by the total grade count, so star i sits
			// at start + interval*(i-1) along x.
			upgradeStar.parent = _frameView.transform;
			upgradeStar.position =
				CommonMenuUIData.UPGRADE_STAR_START_POS[PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]]
				+ (new Vector3(CommonMenuUIData.UPGRADE_STAR_INTERVAL[PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]]*(i-1), 0, 0));
		}
		
		// Applies the initial visibility so the layout is right before the first Core call.
		ShowState();
		
		_bgFlasher = null;
		_iconFlasher = null;
	}
	
	public virtual int GetPossiveID() {
		return _possiveID;
	}
	
	/// <summary>
	/// Destroys the frame, with its buttons and stars as children, and the icon, which is held
	/// separately.
	/// </summary>
	public virtual void Destory() {
		UnityEngine.Object.Destroy(_frameView);
		UnityEngine.Object.Destroy(_possiveIcon);
	}
	
	public virtual void Core() {
		// While a ChargeDialog-tagged object exists, the whole update is skipped, including
		// flashing, button input, tap-to-close and ShowState.
		if(GameObject.FindWithTag("ChargeDialog") != null)	return;
		
		// Only _bgFlasher is checked. ShowFlashEffect creates both flashers together with the same
		// timing and count, so the icon flash is advanced and released on the same frames.
		if (!System.Object.ReferenceEquals(_bgFlasher, null)) {
			if (_bgFlasher.IsActing()) {
				_bgFlasher.Core();
				_iconFlasher.Core();
			} else {
				// Once the flash has ended, the shaders are assigned and both references are
				// dropped. This block then stays idle until ShowFlashEffect runs again.
				_frameView.transform.Find("P010").renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
				
				_possiveIcon.transform.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
					
				_bgFlasher = null;
				_iconFlasher = null;
			}
		}
		
		int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
		// Outside the tutorial every button updates. In tutorial steps 9, 10 and 12 only that
		// step's buttons update, and tapping the frame does not close the dialog.
		if (tutorialStatus == MonoStoreTab.TUTORIAL_PASS) {
			_softBuyButton.Core();
			_hardBuyButton.Core();
			_equipButton.Core();
			// The upgrade button is left idle while the slot tabs report IsWaiting.
			if(!((MonoPossiveSlotTabs)GameObject.FindWithTag("PossiveSlotTabs").GetComponent(typeof(MonoPossiveSlotTabs))).IsWaiting())
				_upgradeButton.Core();
	
			if (Input.touchCount != 0) {
				// Only the last touch index is tested; any other fingers are ignored.
				Touch touch = Input.GetTouch(Input.touchCount-1);
				
				float touchInputX=touch.position.x/Screen.width;
				float touchInputY=touch.position.y/Screen.height;
			
				// The bounds are inclusive, so a touch exactly on an edge counts as inside the
				// frame.
				bool inFrameView = !(touchInputX > _right || touchInputX < _left || touchInputY > _top || touchInputY < _bottom);
				// Only a touch that begins inside the frame and outside every button's range
				// closes the dialog. Touches outside the frame are not handled here.
				if (inFrameView && !_softBuyButton.TestInRange() && !_hardBuyButton.TestInRange() && !_equipButton.TestInRange() && !_upgradeButton.TestInRange()
					&& touch.phase == TouchPhase.Began)
					NoticeHide();
			}
		} else if (tutorialStatus == MonoStoreTab.TUTORIAL_STEP_9) {
			_softBuyButton.Core();
			_hardBuyButton.Core();
		} else if (tutorialStatus == MonoStoreTab.TUTORIAL_STEP_10) {
			_equipButton.Core();
		} else if (tutorialStatus == MonoStoreTab.TUTORIAL_STEP_12) {
			_upgradeButton.Core();
		}
		
		// Runs every frame, so any change to the stored state appears on the next frame without
		// rebuilding the dialog.
		ShowState();
	}

	/// <summary>
	/// Plays the back sound, asks the scroller to hide the dialog and calls StopToEquip on the slot
	/// tabs.
	/// </summary>
	private void NoticeHide() {
		((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))
			.GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		((MonoPossiveScroller)GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).HideDialog();
		((MonoPossiveSlotTabs)GameObject.Find("PossiveSlotTabs").GetComponent(typeof(MonoPossiveSlotTabs))).StopToEquip();
	}
	
	/// <summary>
	/// Dispatches on the stored state. Any value other than the six handled states throws, so a new
	/// state value needs its own branch here.
	/// </summary>
	public virtual void ShowState() {
		int possiveState = PossiveGeneralLogic.GetPossiveStateList()[_possiveID];
		if (possiveState == PossiveGeneralLogicData.LOCKED)
			ShowLockedState();
		else if (possiveState == PossiveGeneralLogicData.NOTBUY)
			ShowNotBuyState();
		else if (possiveState == PossiveGeneralLogicData.NOTEQUIP)
			ShowNotEquipState();
		else if (possiveState == PossiveGeneralLogicData.EQUIPED_AT_1
			|| possiveState == PossiveGeneralLogicData.EQUIPED_AT_2
			|| possiveState == PossiveGeneralLogicData.EQUIPED_AT_3)
			ShowEquipedState();
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	/// <summary>
	/// Locked: only the hard-coin button is shown and active, with its price, next to the required
	/// unlock level in pink.
	/// </summary>
	private void ShowLockedState() {
		// Child labels and icons are shown or hidden by scale. Text uses 10 when visible, icons
		// use 1.5, and 0 hides either.
		_frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = Vector3.one * 10;
		_frameView.transform.Find("HardBuyButton/DialogHardCoinIcon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
		_frameView.transform.Find("LockLevelText").localScale = Vector3.one * 10;
		(_frameView.transform.Find("LockLevelText").GetComponent("TextMesh") as TextMesh).text = "LV." + PossiveGeneralLogicData.UNLOCK_LEVEL[_possiveID];
		_frameView.transform.Find("LockLevelText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		_frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
		
		// Show State
		_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("HardBuyButton").localScale = new Vector3(1, 1, 1);
		_softBuyButton.UnSetActive();
		_hardBuyButton.SetActive();
		
		_frameView.transform.Find("EquipButton").localScale = new Vector3(0, 0, 0);
		_equipButton.UnSetActive();
		
		_frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
		_upgradeButton.UnSetActive();
		
		// Other
		(_frameView.transform.Find("HardBuyButton/DialogButtonText").GetComponent("TextMesh") as TextMesh).text = string.Empty + PossiveGeneralLogicData.PRICE_HARD[_possiveID];
		_frameView.transform.Find("HardBuyButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
	}
	
	/// <summary>
	/// Not bought: both buy buttons show with their prices, and the lock text and lock icon are
	/// hidden.
	/// </summary>
	private void ShowNotBuyState() {
		_frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = Vector3.one * 10;
		_frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = Vector3.one * 10;
		_frameView.transform.Find("HardBuyButton/DialogHardCoinIcon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
		_frameView.transform.Find("SoftBuyButton/DialogSoftCoinIcon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
		_frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(0, 0, 0);
		
		// Show State
		_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(1, 1, 1);
		_frameView.transform.Find("HardBuyButton").localScale = new Vector3(1, 1, 1);
		_softBuyButton.SetActive();
		_hardBuyButton.SetActive();
		
		_frameView.transform.Find("EquipButton").localScale = new Vector3(0, 0, 0);
		_equipButton.UnSetActive();
		
		_frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
		_upgradeButton.UnSetActive();
		
		// Other
		if (PossiveGeneralLogicData.PRICE_SOFT[_possiveID] != 0) {
			(_frameView.transform.Find("SoftBuyButton/DialogButtonText").GetComponent("TextMesh") as TextMesh).text = string.Empty + PossiveGeneralLogicData.PRICE_SOFT[_possiveID];
			_frameView.transform.Find("SoftBuyButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
		} else {
			_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
			_softBuyButton.UnSetActive();
		}
		
		(_frameView.transform.Find("HardBuyButton/DialogButtonText").GetComponent("TextMesh") as TextMesh).text = string.Empty + PossiveGeneralLogicData.PRICE_HARD[_possiveID];
		_frameView.transform.Find("HardBuyButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
	}
	
	/// <summary>
	/// Owned but not equipped: all buy elements are hidden and the equip button is shown.
	/// </summary>
	private void ShowNotEquipState() {
		_frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("HardBuyButton/DialogHardCoinIcon").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("SoftBuyButton/DialogSoftCoinIcon").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(0, 0, 0);
		
		// Show State
		_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("HardBuyButton").localScale = new Vector3(0, 0, 0);
		_softBuyButton.UnSetActive();
		_hardBuyButton.UnSetActive();
		
		_frameView.transform.Find("EquipButton").localScale = new Vector3(1, 1, 1);
		_equipButton.SetActive();
		
		// At the top grade the upgrade button is hidden and inactive; below it, the button is
		// shown and active.
		if (PossiveGeneralLogic.GetPossiveGradeList()[_possiveID] == PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]) {
			_frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
			_upgradeButton.UnSetActive();
		} else {
			_frameView.transform.Find("UpgradeButton").localScale = new Vector3(1, 1, 1);
			_upgradeButton.SetActive();
		}
	}
	
	/// <summary>
	/// Equipped in any of the three slots: the same layout as ShowNotEquipState, including the
	/// top-grade rule for the upgrade button.
	/// </summary>
	private void ShowEquipedState() {
		_frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("HardBuyButton/DialogHardCoinIcon").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("SoftBuyButton/DialogSoftCoinIcon").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(0, 0, 0);
		
		// Show State
		_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("HardBuyButton").localScale = new Vector3(0, 0, 0);
		_softBuyButton.UnSetActive();
		_hardBuyButton.UnSetActive();
		
		_frameView.transform.Find("EquipButton").localScale = new Vector3(1, 1, 1);
		_equipButton.SetActive();
		if (PossiveGeneralLogic.GetPossiveGradeList()[_possiveID] == PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]) {
			_frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
			_upgradeButton.UnSetActive();
		} else {
			_frameView.transform.Find("UpgradeButton").localScale = new Vector3(1, 1, 1);
			_upgradeButton.SetActive();
		}
	}
	
	/// <summary>
	/// Switches both renderers to the effect shader before the flashers start. Core then advances
	/// them each frame and releases them when the background flash ends.
	/// </summary>
	public virtual void ShowFlashEffect() {
		_frameView.transform.Find("P010").renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		
		_possiveIcon.transform.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			
		_bgFlasher = new Flasher(_frameView.transform.Find("P010").renderer, BUTTON_BG_FLASH_COLOR,
			BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
		_iconFlasher = new Flasher(_possiveIcon.transform.renderer, BUTTON_BG_FLASH_COLOR,
			BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		_iconFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
	}
	
}
