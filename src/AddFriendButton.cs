/*
 * A friend-request button: its activation reads the ID typed in the add-friend tab and, if that ID
 * parses as an integer, starts the add-friend coroutine on the FriendTab object's MonoFriendTab.
 * Pressing down plays the click sound.
 */
using System;
using UnityEngine;

[Serializable]
public class AddFriendButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 180;
	[NonSerialized]
	private static int _HEIGHT = 80;
	
	public AddFriendButton (Transform buttonView) : base (buttonView.Find("AddButtonUp"), buttonView.Find("AddButtonDown"), _WIDTH, _HEIGHT)
	{	
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("AddButtonText"), CommonMenuUIData.ADD_FRIEND_TEXT_ID);
	}
	
	public override void OnActiveHandler ()
	{	
		int selfID;
		// The parse only decides whether a request goes out, and the raw string is what gets sent,
		// so an ID of "12a" or an empty ID sends nothing.
		bool result = int.TryParse(AddFriendTab.GetAddFriendID(), out selfID);

		if (result)
		{
			MonoFriendTab script = (MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab));
			script.StartCoroutine(FriendGeneralLogic.AddFriend(AddFriendTab.GetAddFriendID()));
		}
	}
	
	public override void OnDownHandler ()
	{		
    	((MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
