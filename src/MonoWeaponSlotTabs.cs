/*
 * Creates one WeaponSlotTab per weapon slot, counted by GetWeaponCatchNum(), and registers them
 * with a TabManagerBase that Update ticks. It also places the group for the screen mode. The
 * active tab ID is kept in a static field, so the tab recorded by Destroy is reactivated by the
 * next Awake, and equip requests are passed to every tab.
 */
using UnityEngine;

[System.Serializable]
public class MonoWeaponSlotTabs : MonoBehaviour {
	public GameObject weaponSlotView;
	
	//private variables
	private GameObject[] _weaponIcons;
	private TabManagerBase _tabManager;
	private WeaponSlotTab[] _tabList;
	
	//action related variables
	static private int _lastActiveTabID;

	public virtual void Awake() {
		_tabManager = new TabManagerBase(WeaponGeneralLogicData.GetWeaponCatchNum());
		
		_weaponIcons = new GameObject[WeaponGeneralLogicData.WEAPON_NUM + 1];
		for(int i = 1; i <= WeaponGeneralLogicData.WEAPON_NUM; i++)
			_weaponIcons[i] = Resources.Load(WeaponGeneralLogicData.WEAPON_ICON_RESOURCES_PATH[i]) as GameObject;
		
		_tabList = new WeaponSlotTab[WeaponGeneralLogicData.GetWeaponCatchNum()];
		for(int i = 0; i < WeaponGeneralLogicData.GetWeaponCatchNum(); i++) {
			GameObject Tab = Instantiate(weaponSlotView) as GameObject;
			Tab.transform.parent = transform;
			_tabList[i] = new WeaponSlotTab(Tab, i, _tabManager, _weaponIcons);
		}
		
		_tabManager.SetTabs(_tabList);
		_tabManager.SetActive(_lastActiveTabID);
		// Clears any waiting-to-equip state on the new tabs.
		StopToEquip();
		
		//adjust the position of the slot tabs by different screen mode
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE) {
			transform.position = new Vector3(CommonMenuUIData.SLOT_POSITION_X_4_3, transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, CommonMenuUIData.SLOT_POSITION_Y_4_3, transform.position.z);
		} else {
			transform.position = new Vector3(CommonMenuUIData.SLOT_POSITION_X_3_2, transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, CommonMenuUIData.SLOT_POSITION_Y_3_2, transform.position.z);
		}
		
		// Index 2 is the third tab, so this line and UnlockSlot need GetWeaponCatchNum() to be at
		// least 3.
		if(!WeaponGeneralLogic.Is3rdSlotUnlock())
			_tabList[2].SetLocked();
	}

	public virtual void Start() {
		Update();
	}
	
	public virtual void Destroy() {
		// The active tab is recorded before the tabs are destroyed.
		_lastActiveTabID = GetActiveTabID();
		for(int i = 0; i < WeaponGeneralLogicData.GetWeaponCatchNum(); i++)
			_tabList[i].Destroy();
	}
	
	public virtual void Update() {
		_tabManager.Core();
	}
	
	public virtual void WaitToEquip(int weaponID) {
		for(int i = 0; i < WeaponGeneralLogicData.GetWeaponCatchNum(); i++)
			_tabList[i].WaitToEquip(weaponID);
	}
	
	public virtual bool IsWaiting() {
		// Returns true as soon as any tab is waiting.
		for(int i = 0; i < WeaponGeneralLogicData.GetWeaponCatchNum(); i++)
			if(_tabList[i].IsWaiting())
				return true;
		return false;
	}
	
	public virtual void StopToEquip() {
		for(int i = 0; i < WeaponGeneralLogicData.GetWeaponCatchNum(); i++)
			_tabList[i].StopToEquip();
	}
	
	public virtual int GetActiveTabID() {
		return _tabManager.GetActiveTabID();
	}
	
	public virtual void SetActiveTabID(int id) {
		_tabManager.SetActive(id);
	}
	
	public virtual void UnlockSlot() {
		_tabList[2].Unlock();
	}
}
