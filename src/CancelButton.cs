/*
 * The cancel button of the change-name dialog, built from the CancelButtonUp and CancelButtonDown
 * children with a grey label; activation clears FriendGeneralLogic._freazeButton, which
 * ChangeNameButton sets, and destroys the scene object named ChangeNameDialog.
 */
using System;
using UnityEngine;

[Serializable]
public class CancelButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 180;
	[NonSerialized]
	private static int _HEIGHT = 80;

	public CancelButton (Transform buttonView) : base (buttonView.Find("CancelButtonUp"), buttonView.Find("CancelButtonDown"), _WIDTH, _HEIGHT)
	{	
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("CancelButtonText"), CommonMenuUIData.IN_LEVEL_CANCEL_TEXT_ID);
		buttonView.Find("CancelButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.GREY_COLOR_1);
	}
	
		
	public override void Core ()
	{
		base.Core();
	}
	
	public override void OnActiveHandler ()
	{	
		if (Application.isLoadingLevel) return;
		
		FriendGeneralLogic._freazeButton = false;
		
		// Once destroyed, ChangeNameButton's static dialog reference compares equal to null under
		// Unity's object equality, so its next activation builds a fresh dialog.
		UnityEngine.Object.Destroy(GameObject.Find("ChangeNameDialog"));
	}
	
	public override void OnDownHandler ()
	{
    	((MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
