/*
 * Builds the weapon store's scrollable grid. Awake loads the icon prefabs and lays out one frame
 * button per weapon in store order, plus a weapon-slot button, in two rows. It wraps them in an
 * AlignScrollerBase and picks the window to show. Each Update drives the scroller and turns
 * buttons on or off according to scrolling, open dialogs and MonoStoreTab.TUTORIAL_STATUS, then
 * ticks any open dialog. Selecting a weapon or the slot opens a WeaponDialog and pushes the grid
 * to GlobalVars.CAMERA_INVISIBLE_Z; the matching Hide methods destroy the dialog and bring z back
 * to 0.
 */
using UnityEngine;

[System.Serializable]
public class MonoWeaponScroller : MonoBehaviour {
	//public variables

	public GameObject weaponButtonView = null;
	public GameObject weaponDialogView = null;
	public GameObject weaponUpgradeDialogView = null;
	public GameObject weaponSlotTabs = null;
	//private variables
	private GameObject[] _weaponIcons;
 	private GameObject _weaponSlotIcon;
	private WeaponFrameButton[] _weaponButtonList;
	private WeaponFrameButton _weaponSlotButton;
	private AlignScrollerBase _scroller;
	private WeaponDialog _weaponDialog;
	private WeaponUpgradeDialog _weaponUpgradeDialog;
	
	//utilities
	//screen mode constant definition
	static private int ELEMENT_WIDTH = 289;
	static private int ELEMENT_HEIGHT = 204;
	static private int SCROLLER_LEFT_X = -100;
	static private int SCROLLER_RIGHT_X = 480;
	static private int SCROLLER_TOP_Y = 203;
	static private int SCROLLER_BOTTOM_Y = -174;
	
	public virtual void Awake() {
		//initializations

		WeaponGeneralLogic.Init();
		WeaponGeneralLogic.Refresh();
		
		//screen mode control
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE) {
			ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_4_3;
			ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_4_3;
			SCROLLER_LEFT_X = CommonMenuUIData.SCROLLER_LEFT_X_4_3;
			SCROLLER_RIGHT_X = CommonMenuUIData.SCROLLER_RIGHT_X_4_3;
			SCROLLER_TOP_Y = CommonMenuUIData.SCROLLER_TOP_Y_4_3;
			SCROLLER_BOTTOM_Y = CommonMenuUIData.SCROLLER_BOTTOM_Y_4_3;
		} else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE) {
			ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_3_2;
			ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_3_2;
			SCROLLER_LEFT_X = CommonMenuUIData.SCROLLER_LEFT_X_16_9;
			SCROLLER_RIGHT_X = CommonMenuUIData.SCROLLER_RIGHT_X_16_9;
			SCROLLER_TOP_Y = CommonMenuUIData.SCROLLER_TOP_Y_16_9;
			SCROLLER_BOTTOM_Y = CommonMenuUIData.SCROLLER_BOTTOM_Y_16_9;
		} else {
			ELEMENT_WIDTH = CommonMenuUIData.ELEMENT_WIDTH_3_2;
			ELEMENT_HEIGHT = CommonMenuUIData.ELEMENT_HEIGHT_3_2;
			SCROLLER_LEFT_X = CommonMenuUIData.SCROLLER_LEFT_X_3_2;
			SCROLLER_RIGHT_X = CommonMenuUIData.SCROLLER_RIGHT_X_3_2;
			SCROLLER_TOP_Y = CommonMenuUIData.SCROLLER_TOP_Y_3_2;
			SCROLLER_BOTTOM_Y = CommonMenuUIData.SCROLLER_BOTTOM_Y_3_2;
		}
		
		// The array is sized WEAPON_NUM + 1 and filled from 1, so a weapon ID indexes it directly
		// and slot 0 stays null.
		_weaponIcons = new GameObject[WeaponGeneralLogicData.WEAPON_NUM + 1];
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++)
			_weaponIcons[i] = Resources.Load(WeaponGeneralLogicData.WEAPON_ICON_RESOURCES_PATH[i]) as GameObject;
		
		_weaponSlotIcon = (GameObject)Resources.Load(WeaponGeneralLogicData.WEAPON_SLOT_RESOURCES_PATH);
		
		int WEAPON_SLOT_INDEX = WeaponGeneralLogicData.WEAPON_SLOT_INDEX;
		_weaponButtonList = new WeaponFrameButton[WeaponGeneralLogicData.WEAPON_NUM];
		
		for(int i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i++) {
			int weaponID = WeaponGeneralLogicData.WEAPON_ORDER_IN_STORE[i];
			GameObject weaponButton = Instantiate(weaponButtonView) as GameObject;
			// Buttons before WEAPON_SLOT_INDEX take grid cell i and later ones take cell i + 1,
			// which leaves cell WEAPON_SLOT_INDEX free for the slot button. Cell p goes to column
			// p / 2, in the top row (y = ELEMENT_HEIGHT) when p is even and the bottom row (y = 0)
			// when odd. With WEAPON_SLOT_INDEX 3, i = 2 lands in column 1 top, the slot in column
			// 1 bottom, and i = 3 in column 2 top.
			if(i < WEAPON_SLOT_INDEX)
				weaponButton.transform.position = new Vector3(ELEMENT_WIDTH * (i / 2) + ELEMENT_WIDTH / 2, ELEMENT_HEIGHT * ((i + 1) % 2), 0);
			else
				weaponButton.transform.position = new Vector3(ELEMENT_WIDTH * ((i + 1) / 2) + ELEMENT_WIDTH / 2, ELEMENT_HEIGHT * ((i + 2) % 2), 0);
			weaponButton.transform.parent = transform;
			// The icon is a separate child of the grid, not of the button; WeaponFrameButton is
			// handed its transform.
			GameObject iconObject = Instantiate(_weaponIcons[weaponID]) as GameObject;
			iconObject.transform.parent = transform;
			// The list is in store order, so index i matches WEAPON_ORDER_IN_STORE[i], not the
			// weapon ID; lookups by ID go through GetWeaponID.
			_weaponButtonList[i] = new WeaponFrameButton(weaponButton, weaponID, iconObject.transform);
		}
		
		GameObject map = Instantiate(weaponButtonView) as GameObject;
		map.transform.position = new Vector3(ELEMENT_WIDTH * (WEAPON_SLOT_INDEX / 2) + ELEMENT_WIDTH / 2, ELEMENT_HEIGHT * ((WEAPON_SLOT_INDEX + 1) % 2), 0);
		map.transform.parent = transform;
		GameObject weaponSlotIconObject = Instantiate(_weaponSlotIcon) as GameObject;
		weaponSlotIconObject.transform.parent = transform;
		_weaponSlotButton = new WeaponFrameButton(map, WeaponGeneralLogicData.WEAPON_SLOT, weaponSlotIconObject.transform);
		
		// The root gets its position before the scroller is built from this transform.
		transform.position = new Vector3(0, -93, 0);
		// The content width covers WEAPON_NUM + 1 cells split over two rows, multiplying before
		// the integer division; for example, width 289 with 11 weapons gives 289 * 12 / 2 = 1734.
		_scroller = new AlignScrollerBase(transform, ELEMENT_WIDTH * (WeaponGeneralLogicData.WEAPON_NUM + 1) / 2, ELEMENT_WIDTH, SCROLLER_LEFT_X, SCROLLER_RIGHT_X, SCROLLER_TOP_Y, SCROLLER_BOTTOM_Y);
		
		_weaponDialog = null;
		_weaponUpgradeDialog = null;
		
		// The tabs are given the name WeaponSlotTabs and are not kept in a field.
		GameObject storeTabs = Instantiate(weaponSlotTabs) as GameObject;
		storeTabs.name = "WeaponSlotTabs";
		
		//tutorial part for the setting of arsenal tab
		if(PlayerGeneralLogic.GetPassStoreTutorial()) {
			bool tutorialFound = false;
			for(int i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i++) {
				int id = WeaponGeneralLogicData.WEAPON_ORDER_IN_STORE[i];
				int markStatus = WeaponGeneralLogic.GetWeaponFrameMarkStatus(PlayerGeneralLogic.GetEXPLevel(), id);
				if(markStatus == WeaponGeneralLogicData.REC_STATUS) {
					_scroller.SetCurrentWindow(i / 4 + 1);
					tutorialFound = true;
					break;
				}
			}
			if(!tutorialFound)
				_scroller.SetCurrentWindow(WeaponGeneralLogic.GetLastStoreWeaponWindow());
		}
	}

	public virtual void Start() {
		int _unlockType = PlayerGeneralLogic.GetUnlockTypeID();
		
		// A pending unlock of the weapon type opens that weapon's dialog with the discount flag
		// set. Both unlock IDs are then cleared so it opens only once; a type or ID of 0 means
		// nothing is pending.
		if(_unlockType != 0 && _unlockType == CommonMenuUIData.WEAPON_ICON_TYPE) {
			int _unlockID = PlayerGeneralLogic.GetUnlockObjectID();
			
			if(_unlockID != 0) {
				SelectWeapon(_unlockID, true);
				PlayerGeneralLogic.UnSetUnlockTypeID();
				PlayerGeneralLogic.UnSetUnlockObjectID();
			}
		}
		
		// Running Update once here applies the button states and ticks any dialog opened above
		// before the first regular Update.
		Update();
	}
	
	public virtual void Update() {
		int s = MonoStoreTab.TUTORIAL_STATUS;
		// The scroller only moves once the tutorial is passed; during the tutorial steps the grid
		// stays where Awake put it.
		if(s == MonoStoreTab.TUTORIAL_PASS)
			_scroller.Core();
		
		int i;
		// Scrolling disables every button without calling Core, and with a dialog open the buttons
		// are left as they are. Otherwise all buttons are active after the tutorial, only the one
		// at store index 1 is active in TUTORIAL_STEP_1, and all are inactive in other steps; Core
		// still runs for each of them.
		for(i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i++)
			if(_scroller.isActivting())
				_weaponButtonList[i].UnSetActive();
			else if(_weaponDialog == null && _weaponUpgradeDialog == null)
				if(s == MonoStoreTab.TUTORIAL_PASS) {
					_weaponButtonList[i].SetActive();
					_weaponButtonList[i].Core();
				} else if(s == MonoStoreTab.TUTORIAL_STEP_1 && i == 1) {
					_weaponButtonList[i].SetActive();
					_weaponButtonList[i].Core();
				} else {
					_weaponButtonList[i].UnSetActive();
					_weaponButtonList[i].Core();
				}
		
		if(_scroller.isActivting())
			_weaponSlotButton.UnSetActive();
		else if(_weaponDialog == null && _weaponUpgradeDialog == null)
			if(s == MonoStoreTab.TUTORIAL_PASS) {
				_weaponSlotButton.SetActive();
				_weaponSlotButton.Core();
			} else if(s == MonoStoreTab.TUTORIAL_STEP_1 && i == 1) {
				_weaponSlotButton.SetActive();
				_weaponSlotButton.Core();
			} else {
				_weaponSlotButton.UnSetActive();
				_weaponSlotButton.Core();
			}
		
		// Open dialogs are ticked every frame, whatever the tutorial state.
		if(_weaponDialog != null)
			_weaponDialog.Core();
		if(_weaponUpgradeDialog != null)
			_weaponUpgradeDialog.Core();
	}
	
	public virtual void ShowDialogFlashEffect() {
		if(_weaponDialog != null)
			_weaponDialog.ShowFlashEffect();
	}
	
	public virtual void SelectWeapon(int weaponID, bool discount) {
		// Moving the whole grid to the invisible z hides it behind the dialog, and HideDialog puts
		// z back to 0. This happens even when a dialog is already open and no new one is made.
		int invisibleZ = GlobalVars.CAMERA_INVISIBLE_Z;
		Vector3 tmp = transform.position;
		tmp.z = invisibleZ;
		transform.position = tmp;
		// Only one dialog at a time: the buttons are disabled and the dialog gets its own icon
		// instance, since the grid's icons stay with their buttons.
		if(_weaponDialog == null && _weaponUpgradeDialog == null) {
			for(int i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i++)
				_weaponButtonList[i].UnSetActive();
			_weaponSlotButton.UnSetActive();
			GameObject newIcon = Instantiate(_weaponIcons[weaponID]) as GameObject;
			_weaponDialog = new WeaponDialog(Instantiate(weaponDialogView) as GameObject, weaponID, newIcon, discount);
		}
		
		//tutorial part
		int s = MonoStoreTab.TUTORIAL_STATUS;
		// Choosing SHOTGUN_C during TUTORIAL_STEP_1 moves the tutorial to TUTORIAL_STEP_2, which
		// WeaponBuyButton.Core checks for.
		if(s != MonoStoreTab.TUTORIAL_PASS)
			if(s == MonoStoreTab.TUTORIAL_STEP_1 && weaponID == WeaponGeneralLogicData.SHOTGUN_C)
				MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_STEP_2;
	}
	
	public virtual void SelectWeaponSlot() {
		int invisibleZ = GlobalVars.CAMERA_INVISIBLE_Z;
		Vector3 tmp = transform.position;
		tmp.z = invisibleZ;
		transform.position = tmp;
		if(_weaponDialog == null && _weaponUpgradeDialog == null) {
			for(int i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i++)
				_weaponButtonList[i].UnSetActive();
			_weaponSlotButton.UnSetActive();
			GameObject newIcon = Instantiate(_weaponSlotIcon) as GameObject;
			// The slot dialog uses the WEAPON_SLOT ID, the slot icon and no discount.
			_weaponDialog = new WeaponDialog(Instantiate(weaponDialogView) as GameObject, WeaponGeneralLogicData.WEAPON_SLOT, newIcon, false);
		}
	}
	
	public virtual void HideDialog() {
		// Clearing the field is what lets Update re-enable the buttons; z is reset even when no
		// dialog was open.
		if(_weaponDialog != null) {
			_weaponDialog.Destory();
			_weaponDialog = null;
		}
		int visibleZ = 0;
		Vector3 tmp = transform.position;
		tmp.z = visibleZ;
		transform.position = tmp;
	}
	
	public virtual void ShowUpgradeDialog(int weaponID) {
		int invisibleZ = GlobalVars.CAMERA_INVISIBLE_Z;
		Vector3 tmp = transform.position;
		tmp.z = invisibleZ;
		transform.position = tmp;
		// This does not check for an open dialog and replaces whatever _weaponUpgradeDialog held.
		GameObject icon = Instantiate(_weaponIcons[weaponID]) as GameObject;
		_weaponUpgradeDialog = new WeaponUpgradeDialog(Instantiate(weaponUpgradeDialogView) as GameObject, weaponID, icon);
	}
	
	public virtual void HideUpgradeDialog() {
		if(_weaponUpgradeDialog != null) {
			_weaponUpgradeDialog.Destory();
			_weaponUpgradeDialog = null;
		}
		// As in HideDialog, restoring z to 0 shows the grid again.
		int visibleZ = 0;
		Vector3 tmp = transform.position;
		tmp.z = visibleZ;
		transform.position = tmp;
	}
	
	public virtual bool IsInActiveRange() {
		return _scroller.IsInActiveRange();
	}
	
	public virtual void OnDestroy() {
		// Saving the current window lets the next Awake reopen it when no recommended weapon is
		// found.
		WeaponGeneralLogic.SetLastStoreWeaponWindow(_scroller.GetCurrentWindow());
	}
	
	//public clear frame functions
	
	public virtual void ClearNewFrameMark(int weaponID) {
		// The search goes by weapon ID because the list is in store order; only the first match is
		// cleared, and the slot button is not checked.
		for(int i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i++)
			if(_weaponButtonList[i].GetWeaponID() == weaponID) {
				_weaponButtonList[i].ClearNewFrameMark();
				break;
			}
	}
	
	public virtual void ClearFrameMark(int weaponID) {
		// The slot button is not in _weaponButtonList, so its ID is handled separately.
		if(weaponID == WeaponGeneralLogicData.WEAPON_SLOT) {
			_weaponSlotButton.ClearFrameMark();
		} else {
			for(int i = 0; i < WeaponGeneralLogicData.WEAPON_NUM; i++)
				if(_weaponButtonList[i].GetWeaponID() == weaponID) {
					_weaponButtonList[i].ClearFrameMark();
					break;
				}
		}
	}
}
