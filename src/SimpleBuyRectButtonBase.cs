/*
 * A buy button built from child transforms named DialogButtonUp, DialogButtonDown and
 * DialogButtonText. It sets the buy label and keeps the coin type. Pressing it plays the click
 * sound through the store tab's audio manager.
 */
using UnityEngine;


public class SimpleBuyRectButtonBase : SimpleRectButtonBase
{   
	protected int _coinType;      
	
	public SimpleBuyRectButtonBase(Transform buttonView, int width, int height, int coinType) 
			: base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), width, height)
	{
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogButtonText"), CommonMenuUIData.BUY_BUTTON_TEXT_ID);
		_coinType = coinType;
    }
	
	public override void OnDownHandler()
	{
		((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}    
} 
