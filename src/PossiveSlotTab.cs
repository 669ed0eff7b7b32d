/*
 * Runs one possive equip slot in a row of slots. On each Core call the slot shows the icon of
 * whatever possive the equip-state list places in it. While the slot is armed by WaitToEquip, it
 * flashes and shows an arrow. Hitting an armed slot equips the chosen possive in slot _tabID + 1
 * and calls StopToEquip on MonoPossiveSlotTabs, and it also ends the tutorial if the tutorial is
 * at step 11. StopToEquip clears the arrow and the flashers and puts the plain shaders back.
 */
using System;
using UnityEngine;

[Serializable]
public class PossiveSlotTab : SingleTabBase {
	
	private GameObject _tabView;

	/// <summary>
	/// Used both as the tab size given to the base class and as the spacing between slots.
	/// </summary>
	[NonSerialized] private static int TAB_WIDTH = 150;
	[NonSerialized] private static int TAB_HEIGHT = 150;
	
	private GameObject[] _possiveIcons;
	private GameObject _currentIcon;
	
	private int _currentIconID;
	
	private bool _waitingToEquip;
	private int _possiveID;
	
	// define if flash is on
	[NonSerialized] public static Color BUTTON_BG_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	[NonSerialized] public static float BUTTON_BG_FLASH_UP_TIME = 0.45f;
	[NonSerialized] public static float BUTTON_BG_FLASH_HOLD_TIME = 0.1f;
	[NonSerialized] public static float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;
	[NonSerialized] public static int BUTTON_BG_FLASH_TIMES = 9999 ;
	
	// flash
	private Flasher _bgFlasher;
	private Flasher _iconFlasher;
	
	/// <summary>
	/// The slot view holds ButtonUp, ButtonDown and EquipArrow. The slots stand in one row centred
	/// on their parent, one tab width apart.
	/// </summary>
	public PossiveSlotTab(GameObject tabView, int tabID, TabManagerBase tabManager, GameObject[] possiveIcons)
		: base(tabView.transform.Find("ButtonUp"), tabView.transform.Find("ButtonDown"), TAB_WIDTH, TAB_HEIGHT, tabID, tabManager) {
		_tabView = tabView;
		_possiveIcons = possiveIcons;
		_currentIcon = null;
		_currentIconID = 0;
		_waitingToEquip = false;
		// x = (tabID - (POSSIVE_CATCH_NUM - 1) / 2) * TAB_WIDTH, using float division; with three
		// slots this gives -150, 0 and 150, and with two slots it gives -75 and 75.
		_tabView.transform.localPosition = new Vector3((tabID - (PossiveGeneralLogicData.POSSIVE_CATCH_NUM - 1) / 2f) * TAB_WIDTH, 0, 0);
	}
	
	protected override void OnHit() {
		if (_waitingToEquip) {
			// Slots are numbered from 1 in PossiveGeneralLogic, so tab 0 is slot 1.
			PossiveGeneralLogic.EquipPossiveAtSlot(_possiveID, (_tabID + 1));
			((MonoPossiveSlotTabs)GameObject.Find("PossiveSlotTabs").GetComponent(typeof (MonoPossiveSlotTabs))).StopToEquip();
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_WEAPON_EQUIP_SOUND_ID);
			
			// Equipping at tutorial step 11 completes the possive tutorial and saves that it has
			// passed.
			if (MonoStoreTab.TUTORIAL_STATUS == MonoStoreTab.TUTORIAL_STEP_11) {
				MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_PASS;
				PlayerGeneralLogic.SetPassPossiveTutorial();
				
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).HideTutorialText();
			}
		} else {
			// When the slot is not armed, a hit does nothing until the tutorial has passed. After
			// that it selects the equipped possive in the scroller if the slot is not empty (ID 0
			// means empty).
			if (MonoStoreTab.TUTORIAL_STATUS == MonoStoreTab.TUTORIAL_PASS) {
				// If slot is not empty, select the equipped possive in the scroller
				if (PossiveGeneralLogic.GetPossiveEquipAtSlot(_tabID + 1) != 0)
					((MonoPossiveScroller)GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).SelectPossive(PossiveGeneralLogic.GetPossiveEquipAtSlot(_tabID + 1));
				
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
			}
		}
	}

	protected override void OnActiveHandler() {
	}

	protected override void OnUnActiveHandler() {}
	
	public virtual void WaitToEquip (int possiveID) {
		// During the tutorial only the first slot can be armed.
		if ((_tabID != 0) && (MonoStoreTab.TUTORIAL_STATUS != MonoStoreTab.TUTORIAL_PASS)) return;
		
		_possiveID = possiveID;
		_waitingToEquip = true;
		_tabView.transform.Find("EquipArrow").transform.localScale = new Vector3(1,1,1);
		_tabView.transform.Find("EquipArrow").animation.Play();
	}
	
	public virtual bool IsWaiting() {
		return _waitingToEquip;
	}
	
	public virtual void StopToEquip () {
		_waitingToEquip = false;
		_tabView.transform.Find("EquipArrow").transform.localScale = new Vector3(0,0,0);
		_tabView.transform.Find("EquipArrow").animation.Stop();
		
		// Flashers exist only if ShowTutorial ran while the slot was armed; they are nulled so
		// that the next WaitToEquip builds fresh ones.
		if (_bgFlasher != null) {
			_bgFlasher.Reset ();
			if ((_iconFlasher != null) && (_iconFlasher != null)) _iconFlasher.Reset();
			
			_buttonUp.renderer.material.shader = Shader.Find ("Unlit/Transparent");
			if (_currentIcon) _currentIcon.transform.renderer.material.shader = Shader.Find ("Unlit/Transparent");
			_bgFlasher = null;
			_iconFlasher = null;
		}
	}
		
	/// <summary>
	/// The icon is updated before ShowTutorial, so flashers created in this call pick up a newly
	/// made icon.
	/// </summary>
	public override void Core() {
		base.Core();
		UpdateIcon();
		ShowTutorial();
	}
	
	private void UpdateIcon() {
		int possiveID = 0;
		
		int[] equipState = PossiveGeneralLogic.GetPossiveStateList();
		
		int i = 0;
		// Tab 0 looks for EQUIPED_AT_1, tab 1 for EQUIPED_AT_2, and any other tab for
		// EQUIPED_AT_3. IDs 1 to POSSIVE_NUM are scanned and the first match wins; 0 stays if
		// nothing matches.
		if (_tabID == 0) {
			for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++) {
				if (equipState[i] == PossiveGeneralLogicData.EQUIPED_AT_1) {
					possiveID = i;
					break;
				}
			}
		} else if (_tabID == 1) {
			for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++) {
				if (equipState[i] == PossiveGeneralLogicData.EQUIPED_AT_2) {
					possiveID = i;
					break;
				}
			}
		} else {
			for (i = 1; i <= PossiveGeneralLogicData.POSSIVE_NUM; i++) {
				if (equipState[i] == PossiveGeneralLogicData.EQUIPED_AT_3) {
					possiveID = i;
					break;
				}
			}
		}
		
		// The icon is rebuilt only when the equipped ID changes. The new icon is placed on the
		// slot, 0.001 lower on z, and scaled to 0.8.
		if (possiveID != _currentIconID) {
			if (_currentIcon != null) GameObject.Destroy(_currentIcon);
			_currentIconID = possiveID;
			if (possiveID != 0) {
				_currentIcon = (GameObject) GameObject.Instantiate(_possiveIcons[possiveID]);
				_currentIcon.transform.position = _tabView.transform.position;

				float depth = _currentIcon.transform.position.z - 0.001f;
				_currentIcon.transform.position = new Vector3(_currentIcon.transform.position.x, _currentIcon.transform.position.y, depth);
				_currentIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
		}
	}
	
	/// <summary>
	/// Removes only the icon instance; the slot view itself is left in the scene.
	/// </summary>
	public virtual void Destroy() {
		GameObject.Destroy(_currentIcon);
	}

	protected override void NoticeManagerActive(int tabID) {}
	
	/// <summary>
	/// While the slot is armed, the first call switches to the colour-effect shader and starts the
	/// flashers; the icon flasher is created only if an icon exists. Later calls just advance the
	/// flashers.
	/// </summary>
	private void ShowTutorial() {
		if (!_waitingToEquip) return;
		
		if (_bgFlasher != null) {
			_bgFlasher.Core();
			if (_iconFlasher != null)_iconFlasher.Core();
		} else {
			_buttonUp.renderer.material.shader = Shader.Find ("lanraRa/Both Side Vertex Lit UI With Color Effect");
			if (_currentIcon) _currentIcon.transform.renderer.material.shader = Shader.Find ("lanraRa/Both Side Vertex Lit UI With Color Effect");
			
			
			_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
			_bgFlasher.ActFlash (BUTTON_BG_FLASH_TIMES);
			if (_currentIcon) {
				_iconFlasher = new Flasher(_currentIcon.transform.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
				_iconFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
			}
		}
	}
}
