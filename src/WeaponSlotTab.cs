/*
 * Weapon Slot buttonUp
 * 
 * */
using UnityEngine;

public class WeaponSlotTab : SingleTabBase
{
	GameObject _tabView;
	
	/// <summary>
	/// Icon prefabs indexed directly by weapon ID. UpdateIcon reads _weaponIcons[id], so every
	/// weapon ID that can be equipped needs an entry here.
	/// </summary>
	GameObject[] _weaponIcons;
	GameObject _currentIcon;
	/// <summary>
	/// 0 means the slot shows no icon.
	/// </summary>
	int _currentIconID;
	
	/// <summary>
	/// Set by WaitToEquip and cleared by StopToEquip. While true, a hit equips _weaponID into this
	/// slot, and ShowTutorial makes the slot flash.
	/// </summary>
	bool _waitingToEquip;
	int _weaponID;
	
	static int TAB_WIDTH = 150;
	static int TAB_HEIGHT = 150;
	
	Flasher _bgFlasher;
	Flasher _iconFlasher;
	
	GameObject _lockedSlot;
	
	public static Color BUTTON_BG_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public static float BUTTON_BG_FLASH_UP_TIME = 0.45f;
	public static float BUTTON_BG_FLASH_HOLD_TIME = 0.1f;
	public static float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;
	/// <summary>
	/// One flash takes 0.45 + 0.1 + 0.45 = 1 second, so 9999 flashes last about 2.8 hours. In
	/// practice the slot keeps flashing until StopToEquip resets it.
	/// </summary>
	public static int BUTTON_BG_FLASH_TIMES = 9999;
	
	/// <summary>
	/// The slot view holds ButtonUp, ButtonDown and EquipArrow. The slots stand in one row centred
	/// on their parent, one tab width apart.
	/// </summary>
	public WeaponSlotTab(GameObject tabView, int tabID, TabManagerBase tabManager, GameObject[] weaponIcons)
		: base(tabView.transform.Find("ButtonUp"), tabView.transform.Find("ButtonDown"), TAB_WIDTH, TAB_HEIGHT, tabID, tabManager)
	{
		_tabView = tabView;
		_weaponIcons = weaponIcons;
		_currentIcon = null;
		_currentIconID = 0;
		_waitingToEquip = false;
		// Centres the row of slots on the parent. The x position is (tabID - (n - 1) / 2) times
		// the width. For example, with 3 slots the tabs sit at -150, 0 and 150.
		_tabView.transform.localPosition = new Vector3((tabID - (WeaponGeneralLogicData.GetWeaponCatchNum() - 1) / 2f) * TAB_WIDTH, 0, 0);
	}
	
	#region Interface
	public virtual void SetLocked() {
		// The lock overlay takes the slot's place, and the real slot is moved 2000 units to the
		// right, out of view.
		_lockedSlot = Object.Instantiate(Resources.Load("Menus/Store/UnlockSlot/SlotLocked") as GameObject) as GameObject;
		_lockedSlot.transform.position = _tabView.transform.position;
		_tabView.transform.position = new Vector3(_tabView.transform.position.x + 2000, _tabView.transform.position.y, _tabView.transform.position.z);
	}
	
	public virtual void Unlock() {
		// Unlock moves the slot back and removes the overlay only when an overlay exists.
		if (_lockedSlot != null) {
			_tabView.transform.position = new Vector3(_tabView.transform.position.x - 2000, _tabView.transform.position.y, _tabView.transform.position.z);
			Object.Destroy(_lockedSlot);
			_lockedSlot = null;
		}
	}
	
	protected override void OnHit()
	{
		if (_waitingToEquip) {
			// Tab IDs start at 0, while the equip slots in WeaponGeneralLogic start at 1.
			WeaponGeneralLogic.EquipWeaponAtSlot(_weaponID, _tabID + 1);
			((MonoWeaponSlotTabs)GameObject.Find("WeaponSlotTabs").GetComponent(typeof(MonoWeaponSlotTabs))).StopToEquip();
			((MonoWeaponSlotTabs)GameObject.Find("WeaponSlotTabs").GetComponent(typeof(MonoWeaponSlotTabs))).SetActiveTabID(_tabID);
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_WEAPON_EQUIP_SOUND_ID);
			
			// The first equip during tutorial step 4 moves the tutorial to step 5 and shows text
			// 424 for 3 seconds.
			if (MonoStoreTab.TUTORIAL_STATUS == MonoStoreTab.TUTORIAL_STEP_4) {
				MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_STEP_5;
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).ShowTutorialText(424, 3.0f);
			}
		} else {
			// A tap that is not equipping does something only after the tutorial has passed. A
			// slot holding a weapon selects it in the scroller; an empty slot (0) just plays the
			// click.
			if (MonoStoreTab.TUTORIAL_STATUS == MonoStoreTab.TUTORIAL_PASS) {
				if (WeaponGeneralLogic.GetWeaponEquipAtSlot(_tabID + 1) != 0)
					((MonoWeaponScroller)GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).SelectWeapon(WeaponGeneralLogic.GetWeaponEquipAtSlot(_tabID + 1), false);
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
			}
		}
	}
	
	protected override void OnActiveHandler()
	{
		
	}
		
	protected override void OnUnActiveHandler()
	{
		
	}
	
	public virtual void WaitToEquip(int weaponID)
	{
		
	// During the tutorial, slots 0 and 2 ignore this request, so only slot 1 can enter the waiting
	// state.
	if (_tabID == 0 || _tabID == 2)
		if (MonoStoreTab.TUTORIAL_STATUS != MonoStoreTab.TUTORIAL_PASS)
			return;
		
		
		
		_weaponID = weaponID;
		_waitingToEquip = true;
		
		// The arrow is shown by restoring its scale to 1. StopToEquip hides it by scaling it to 0.
		_tabView.transform.Find("EquipArrow").transform.localScale = new Vector3(1f, 1f, 1f);
		_tabView.transform.Find("EquipArrow").animation.Play();
	}
	
	public virtual bool IsWaiting()
	{
		return _waitingToEquip;
	}
	
	public virtual void StopToEquip()
	{
		_waitingToEquip = false;
		
		_tabView.transform.Find("EquipArrow").transform.localScale = new Vector3(0f, 0f, 0f);
		_tabView.transform.Find("EquipArrow").animation.Stop();
		
		// Flashers exist only after ShowTutorial has run while waiting. Resetting them and going
		// back to the Unlit/Transparent shader undoes the shader swap made there.
		if (_bgFlasher != null) {
			_bgFlasher.Reset();
			if (_iconFlasher != null && _iconFlasher != null) _iconFlasher.Reset();
			
			_buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
			if (_currentIcon)
				_currentIcon.transform.renderer.material.shader = Shader.Find("Unlit/Transparent");
			
			_bgFlasher = null;
			_iconFlasher = null;
		}
	}
	#endregion
	
	
	public override void Core()
	{
		// The icon is updated before ShowTutorial, so the icon flasher is created for the icon
		// that is current at that moment.
		base.Core();
		
		// update icon if necessary
		UpdateIcon();
		ShowTutorial();
	}
	
	// Update weapon icon
	private void UpdateIcon()
	{
		// newID stays 0 when no weapon holds this slot's equip state.
		int newID = 0;
		
		// get current equipped weapon
		int[] states = WeaponGeneralLogic.GetWeaponStateList();
		
		// Tab 0 looks for EQUIPED_AT_1, tab 1 for EQUIPED_AT_2, and any other tab for
		// EQUIPED_AT_3. The scan starts at index 1 and stops at the first match.
		if (_tabID == 0) {
			for (int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++) {
				if (states[i] == WeaponGeneralLogicData.EQUIPED_AT_1) {
					newID = i;
					break;
				}
			}
		} else if (_tabID == 1) {
			for (int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++) {
				if (states[i] == WeaponGeneralLogicData.EQUIPED_AT_2) {
					newID = i;
					break;
				}
			}
		} else {
			for (int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++) {
				if (states[i] == WeaponGeneralLogicData.EQUIPED_AT_3) {
					newID = i;
					break;
				}
			}
		}
		
		// if changed, update icon
		if (newID != _currentIconID) {
			// The icon is rebuilt only when the equipped ID changes. The old instance is destroyed
			// first.
			if (_currentIcon != null)
				Object.Destroy(_currentIcon);
				
			_currentIconID = newID;
			// IDs from PISTOL_C through SHOTGUN_E are tilted -25 degrees about z. Other IDs stay
			// upright, and a few get fixed position offsets.
			if (newID >= WeaponGeneralLogicData.PISTOL_C && newID <= WeaponGeneralLogicData.SHOTGUN_E) {
				_currentIcon = Object.Instantiate(_weaponIcons[newID]) as GameObject;
				// Setting z 0.001 nearer than the slot puts the icon just in front of the button.
				_currentIcon.transform.position = new Vector3(_tabView.transform.position.x, _tabView.transform.position.y, _tabView.transform.position.z - 0.001f);
				_currentIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				_currentIcon.transform.localEulerAngles = new Vector3(_currentIcon.transform.localEulerAngles.x, _currentIcon.transform.localEulerAngles.y, -25);
			}
			else if (newID > 0) {
				_currentIcon = Object.Instantiate(_weaponIcons[newID]) as GameObject;
				_currentIcon.transform.position = new Vector3(_tabView.transform.position.x, _tabView.transform.position.y, _tabView.transform.position.z - 0.001f);
				_currentIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				
				if (newID == WeaponGeneralLogicData.SPRAY_A) {
					_currentIcon.transform.position = _currentIcon.transform.position + new Vector3(5, 10, 0);
				} else if (newID == WeaponGeneralLogicData.THROW_A) {
					_currentIcon.transform.position = _currentIcon.transform.position + new Vector3(4, 11, 0);
				} else if (newID == WeaponGeneralLogicData.THROW_B) {
					_currentIcon.transform.position = _currentIcon.transform.position + new Vector3(6, 10, 0);
				} else if (newID == WeaponGeneralLogicData.THROW_C) {
					_currentIcon.transform.position = _currentIcon.transform.position + new Vector3(5, 10, 0);
				} else if (newID == WeaponGeneralLogicData.THROW_D) {
					_currentIcon.transform.position = _currentIcon.transform.position + new Vector3(2, 3, 0);
				}
			}
		}
	}
	
	public virtual void Destroy()
	{
		Object.Destroy(_currentIcon);
		// If the slot is still locked, Unlock destroys the overlay and moves the slot back.
		if (_lockedSlot != null) Unlock();
	}
	
	protected override void NoticeManagerActive(int tabID)
	{
		
	}
	
	private void ShowTutorial()
	{
		// Flashing runs only while the slot is waiting to equip.
		if (!_waitingToEquip) return;
		
		if (_bgFlasher != null) {
			_bgFlasher.Core();
			if (_iconFlasher != null) _iconFlasher.Core();
		} else {
			// On the first call, the shaders are swapped to one that supports the colour effect
			// and the flashers are created. Later calls just advance the flashers each frame.
			_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			if (_currentIcon)
				_currentIcon.transform.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			
			_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME,
				BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
			_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
			
			// The icon flasher is created only if an icon exists when flashing starts. An icon
			// that appears later does not flash until the flashers are rebuilt.
			if (_currentIcon) {
				_iconFlasher = new Flasher(_currentIcon.transform.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME,
					BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
				_iconFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
			}
		}
	}
}
