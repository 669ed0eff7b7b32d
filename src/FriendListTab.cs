/*
 * Runs the friend-list tab. On activation it plays a click sound and either queries the friend
 * list through a coroutine or, when nothing changed, builds the friend scroller at once through
 * the static CallBack. Core lights the attention mark when there is news, and leaving the tab
 * destroys the scroller and any rename dialog.
 */
using UnityEngine;

[System.Serializable]
public class FriendListTab : SingleTabBase
{
	private static GameObject			_friendScroller;

	public FriendListTab(Transform btnUp, Transform btnDown, int width, int height, int tabID, TabManagerBase tabManager)
		: base(btnUp, btnDown, width, height, tabID, tabManager)
	{
	}

	protected override void OnActiveHandler()
	{
		MonoFriendTab monoFriendTab = GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab)) as MonoFriendTab;
	//Sound	
		monoFriendTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
		// A change status above NO_CHANGE triggers a query; otherwise CallBack builds the scroller
		// immediately.
		if( FriendGeneralLogic.GetFriendListChanged() > FriendGeneralLogic.NO_CHANGE )
			monoFriendTab.StartCoroutine(FriendGeneralLogic.QueryNotificationList(FriendGeneralLogic.FRIEND_LIST));
		else
			CallBack();
	}

	protected override void OnUnActiveHandler()
	{
		if(GameObject.Find("FriendScroller") )
			Object.Destroy(GameObject.Find("FriendScroller"));
		if(GameObject.Find("ChangeNameDialog") )
		{
			// MonoFriendTab.Update skips all tab handling while this flag is set, so it must be
			// cleared when the dialog is destroyed here.
			FriendGeneralLogic._freazeButton = false;
			Object.Destroy(GameObject.Find("ChangeNameDialog"));
		}
	}

	public static void CallBack()
	{
		_friendScroller = (GameObject)Object.Instantiate(Resources.Load("Menus/Friend/FriendScroller"));
		_friendScroller.name = "FriendScroller";
		// Modes other than iPad and iPhone keep the prefab's position.
		if( GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE )
		{
			_friendScroller.transform.position = new Vector3(-325, 194, _friendScroller.transform.position.z);
		}
		else if( GlobalVars.GetScreenMode() == GlobalVars.IPHONE_SCREEN_MODE )
		{
			_friendScroller.transform.position = new Vector3(-293, 170, _friendScroller.transform.position.z);
		}
		LoadingWheel.Hide();
	}
	public override void Core()
	{
		if( LoadingWheel.IsShow() )
			return;

		base.Core();
		// The mark shows while there is a new friend or the list status is HAS_NEW, and is hidden
		// by scaling to zero otherwise.
		if( FriendGeneralLogic.HasNewFriend() || FriendGeneralLogic.GetFriendListChanged() == FriendGeneralLogic.HAS_NEW )
			(_buttonUp.parent.Find("AttentionMark")).transform.localScale = Vector3.one;
		else
			(_buttonUp.parent.Find("AttentionMark")).transform.localScale = Vector3.zero;
	}
	protected override void NoticeManagerActive(int tabID)
	{
		_tabManager.SetActive(_tabID);
	}
	
}
