/*
 * The submit button of the change-name dialog, built from the SubmitButtonUp and SubmitButtonDown
 * children with a grey label; activation, skipped while a level is loading, starts the nickname
 * coroutine on FriendTab's MonoFriendTab.
 */
using System;
using UnityEngine;

[Serializable]
public class ComfirmButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 180;
	[NonSerialized]
	private static int _HEIGHT = 80;
	
	public ComfirmButton (Transform buttonView) : base (buttonView.Find("SubmitButtonUp"), buttonView.Find("SubmitButtonDown"), _WIDTH, _HEIGHT)
	{	
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("SubmitButtonText"), CommonMenuUIData.COMFIRM_TEXT_ID);
		buttonView.Find("SubmitButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.GREY_COLOR_1);
	}
	
		
	public override void Core ()
	{
		base.Core();
	}
	
	public override void OnActiveHandler ()
	{	
		if (Application.isLoadingLevel) return;
 
		MonoFriendTab script = (MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab));
		
		// The name is read at activation, so it stays empty unless the keyboard has finished with
		// some text since the dialog was opened.
		script.StartCoroutine(FriendGeneralLogic.SetNickName(ChangeNameButton.GetNewName()));
	}
	
	public override void OnDownHandler ()
	{		
    	((MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
