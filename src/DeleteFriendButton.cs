/*
 * A delete-friend button: activation, skipped while a level is loading, instantiates the alert
 * dialog plugin, sets its delete-friend type and shows a notification dialog with four localized
 * strings. The static DeleteFriend starts the delete coroutine on FriendTab's MonoFriendTab for
 * the stored friend ID.
 */
using System;
using UnityEngine;

[Serializable]
public class DeleteFriendButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 180;
	[NonSerialized]
	private static int _HEIGHT = 80;

	/// <summary>
	/// Static, so every instance shares one ID and the most recently constructed button decides
	/// which friend DeleteFriend removes.
	/// </summary>
	[NonSerialized]
	private static string _friendID;

	public DeleteFriendButton (Transform buttonView, string friendID) : base (buttonView.Find("DeleteFriendButtonUp"), buttonView.Find("DeleteFriendButtonDown"), _WIDTH, _HEIGHT)
	{	
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DeleteFriendButtonText"), CommonMenuUIData.DELETE_FRIEND_TEXT_ID);
		buttonView.Find("DeleteFriendButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.GREY_COLOR_1);
		
		_friendID = friendID;
	}
	
		
	public override void Core ()
	{
		base.Core();
	}
	
	public override void OnActiveHandler ()
	{	
		if (Application.isLoadingLevel) return;
		
		GameObject alertPlugin = UnityEngine.Object.Instantiate(Resources.Load("AlertPlugins/AlertDialogPlugin")) as GameObject;
		
		((MonoAlertDialogPlugin)alertPlugin.GetComponent(typeof(MonoAlertDialogPlugin))).SetAlertType(MonoAlertDialogPlugin.DELETE_FRIEND_TYPE);

		AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DELETE_FRIEND_TEXT_ID),
		LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.COMFIRM_DELETE_TEXT_ID),
		LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_OK_TEXT_ID),
		LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_CANCEL_2_TEXT_ID));

	}
	
	/// <summary>
	/// Needs no instance; it uses whatever ID the last constructor stored.
	/// </summary>
	public static void DeleteFriend ()
	{
        MonoFriendTab script = (MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab));
		
		script.StartCoroutine(FriendGeneralLogic.DeleteFriend(_friendID));
	}
	
	public override void OnDownHandler ()
	{		
    	((MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	public virtual string GetFriendID ()
	{
		return _friendID;
	}
}
