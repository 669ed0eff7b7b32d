/*
 * Drives the costume tab of the store: activation creates the costume scroller, and deactivation
 * hides and destroys it. An attention mark on the tab button stays hidden until the store tutorial
 * has passed. It is then shown until the player first opens this tab, and that visit is saved so
 * the mark stays hidden afterwards.
 */
using System;
using UnityEngine;


[Serializable]
public class CostumeTab : SingleTabBase {
	public CostumeTab (Transform btnUp, Transform btnDown, int width, int height, int tabID, TabManagerBase tabManager) : base(btnUp, btnDown, width, height, tabID, tabManager) {
		// The mark is shown only when the store tutorial has passed and the costume mark has not
		// been cleared yet.
		if (!PlayerGeneralLogic.GetPassStoreTutorial()) _buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
		else if (PlayerGeneralLogic.GetPassCostumeMark()) _buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
		else _buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.one;
	}
	
	protected override void OnActiveHandler() {
		GameObject.Instantiate(Resources.Load ("Menus/Store/Scrollers/CostumeScroller")).name = "CostumeScroller";
	}

	protected override void OnUnActiveHandler() {
		// Destroy CostumeScroller
		if (GameObject.Find ("CostumeScroller")) {
			((MonoCostumeScroller)GameObject.Find ("CostumeScroller").GetComponent (typeof (MonoCostumeScroller))).HideDialog();
			GameObject.Destroy (GameObject.Find ("CostumeScroller"));
		}
	}

	protected override void NoticeManagerActive(int tabID) {
		// if iap is in purchasing, then return
		if ((GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE) && BankBuyButton.IsIAPPurchasing()) return;
		
		if (MonoStoreTab.TUTORIAL_STATUS == MonoStoreTab.TUTORIAL_PASS) {
			// The first time the tab is opened, the mark is hidden and the cleared state is saved
			// through PlayerGeneralLogic.
			if (!PlayerGeneralLogic.GetPassCostumeMark()){
				_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
				PlayerGeneralLogic.SetPassCostumeMark();
			}
			
			_tabManager.SetActive(_tabID);
		}
	}
}
