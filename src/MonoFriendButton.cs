/*
 * Wraps a FriendButton around this transform and starts a notification query on Start. Each frame
 * it shows the AttentionMark when notifications or a new friend exist. Button input runs only when
 * none of the listed dialog tags is present and the map has not frozen its buttons.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Mono friend button.
/// </summary>
[System.Serializable]
public class MonoFriendButton : MonoBehaviour
{
	private FriendButton _friendButton = null;
	
	public IEnumerator Start()
    {
		_friendButton = new FriendButton(transform);
		
		// get notifyList, thus determining whether display the attention mark
		StartCoroutine(FriendGeneralLogic.QueryNotificationList(FriendGeneralLogic.THE_MAP));
		return null;
	}
	
	public void Update()
    {	
		// The mark is hidden by scaling it to zero and shown at unit scale.
		if (FriendGeneralLogic.GetNotificationListLength() == 0 && !FriendGeneralLogic.HasNewFriend())
			transform.Find("AttentionMark").localScale = Vector3.zero;
		else
			transform.Find("AttentionMark").localScale = Vector3.one;
		
		if (GameObject.FindWithTag("ChargeStaminaDialog") != null || GameObject.FindWithTag("ChargeDialog") != null 
				|| GameObject.FindWithTag("SetupDialog") != null || GameObject.FindWithTag("LevelUpDialog") != null 
					|| GameObject.FindWithTag("LevelDialogFrame") != null || GameObject.FindWithTag("DailyAwardDialog") != null
						|| GameObject.FindWithTag("DailyBonusDialog") != null)
			return;
		
		if (!((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsFreezeAllButtons()) _friendButton.Core();
	}
	
	public FriendButton GetFriendButton()
	{
		return _friendButton;
	}
}
