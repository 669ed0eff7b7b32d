/*
 * A daily bonus button that sends the player to one weapon in the store. On activation it records
 * the weapon icon type and the stored weapon ID as the unlock target in PlayerGeneralLogic. It
 * then runs the store button's own activation handler as if that button had been pressed.
 */
using UnityEngine;
using System;

[Serializable]public class DailyBonusBuyButton : SimpleRectButtonBase {
	[NonSerialized]static int _WIDTH = 233;
	[NonSerialized]static int _HEIGHT = 100;
	private int _weaponID;
	
	public DailyBonusBuyButton(Transform buttonView, int weaponID) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), DailyBonusBuyButton._WIDTH, DailyBonusBuyButton._HEIGHT){
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.DAILY_BONUS_CHECK_IT_TEXT_ID);
		_weaponID = weaponID;
	}

	public override void OnActiveHandler(){
		// The unlock type and ID are set before the store handler is triggered in the same call.
		PlayerGeneralLogic.SetUnlockTypeID(CommonMenuUIData.WEAPON_ICON_TYPE);
		PlayerGeneralLogic.SetUnlockObjectID(_weaponID);
		
		((MonoStoreButton)GameObject.Find("StoreButton").GetComponent(typeof(MonoStoreButton))).GetStoreButton().OnActiveHandler();
	}

	public override void OnDownHandler(){
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
