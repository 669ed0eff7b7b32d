/*
 * Runs the weapon store tab. Activation spawns the weapon scroller by name, and deactivation tears
 * down its dialogs, slot tabs and the scroller itself.
 */
using UnityEngine;

[System.Serializable]
public class WeaponTab:SingleTabBase
{
	public WeaponTab(Transform btnUp,Transform btnDown,int width,int height,int tabID,TabManagerBase tabManager):base(btnUp,btnDown,width,height,tabID,tabManager)
	{}
	
	protected override void OnActiveHandler()
	{
		Object.Instantiate(Resources.Load("Menus/Store/Scrollers/WeaponScroller")).name = "WeaponScroller";
	}
	
	protected override void OnUnActiveHandler()
	{
		// Both dialogs are hidden and the slot tabs destroyed before the scroller object goes.
		if (GameObject.Find("WeaponScroller"))
		{
			(GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller)) as MonoWeaponScroller).HideDialog();
			(GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller)) as MonoWeaponScroller).HideUpgradeDialog();
		
			(GameObject.Find("WeaponSlotTabs").GetComponent(typeof(MonoWeaponSlotTabs)) as MonoWeaponSlotTabs).Destroy();
			
			Object.Destroy(GameObject.Find("WeaponSlotTabs"));
			
			Object.Destroy(GameObject.Find("WeaponScroller"));
		}
	}
	
	protected override void NoticeManagerActive(int tabID)
	{
		if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE && BankBuyButton.IsIAPPurchasing())
			return;
		
		// Honoured only when no tutorial is running. At any tutorial step, including step 7,
		// clicks on this tab are ignored.
		if (MonoStoreTab.TUTORIAL_STATUS == MonoStoreTab.TUTORIAL_PASS)
			_tabManager.SetActive(_tabID);
	}
}
