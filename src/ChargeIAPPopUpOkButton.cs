/*
 * A 233 by 100 OK button on the charge IAP dialog. When pressed, it plays the click sound. When
 * activated, it plays the back sound and destroys the dialog. Both actions run only if a StoreTab
 * object exists.
 */
using UnityEngine;

[System.Serializable]
public class ChargeIAPPopUpOkButton : SimpleRectButtonBase{
	[System.NonSerialized]
	private static int _WIDTH = 233;
	[System.NonSerialized]
	private static int _HEIGHT = 100;
	
	public ChargeIAPPopUpOkButton( Transform buttonView ) : base( buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT){
		
	}
	
	public override void OnActiveHandler(){
		// Without a StoreTab object, activating the button does nothing, and the dialog is not
		// destroyed.
		if( GameObject.Find("StoreTab") ){
			( (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) ).GetUIAudioManager().PlaySoundByID( AudioData.UI_BACK_SOUND_ID );
		
			( (MonoChargeIAPDialog)GameObject.Find("ChargeIAPDialog").GetComponent(typeof(MonoChargeIAPDialog)) ).Destroy();
		}
		
	}
	
	public override void OnDownHandler(){
		if( GameObject.Find("StoreTab") )
			( (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) ).GetUIAudioManager().PlaySoundByID( AudioData.UI_CLICK_SOUND_ID );
	}
}
