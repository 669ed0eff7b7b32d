/*
 * Map button that runs a black-list check before opening the friend menu. TestBlackList runs as a
 * coroutine hosted by the map component. It shares the static status and message fields with
 * SetBlackListStatus. It resets them to WAITING, then polls until SetBlackListStatus moves them to
 * PASS or REJECT or its retries run out. A pass sends level and avatar updates and loads the
 * friend scene. A reject or timeout shows an alert and hides the loading wheel.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Mono Friend button.
/// </summary>
[System.Serializable]
public class FriendButton : SimpleRectButtonBase
{
	[System.NonSerialized]
	private static int _WIDTH = 130;
	
	[System.NonSerialized]
	private static int _HEIGHT = 90;
	
	[System.NonSerialized]
	public static int WAITING = -1;
	[System.NonSerialized]
	public static int PASS = 1;
	[System.NonSerialized]
	public static int REJECT = 2;
	
	[System.NonSerialized]
	private static String _rejectMessage = null;
	
	[System.NonSerialized]
	private static int _blackListStatus;
	
	public FriendButton(Transform buttonView)
		: base(buttonView.Find("FriendButtonUp"), buttonView.Find("FriendButtonDown"), _WIDTH, _HEIGHT)
	{
	}
	
	public override void OnActiveHandler()
	{	
		if (Application.isLoadingLevel)
			return;
		
		// Activation is ignored while a level is loading. Otherwise the friend screen is set to
		// open on its first tab and the check starts.
		FriendGeneralLogic.SetStartTab(0);
		MonoTheMapV4 _mapProgram = (MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4));
		_mapProgram.StartCoroutine(TestBlackList());
	}
	
	public override void OnDownHandler()
	{
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).MarkPosition();
	}
	
	/// <summary>
	/// Each wait loop polls every 0.2 s at most 25 times, since `waitTimes-- &gt; 0` fails once the
	/// count reaches 0, so each stage gives up after about 5 seconds.
	/// </summary>
	public static IEnumerator TestBlackList()
	{
		LoadingWheel.Show();
		
		// The status is reset before the session starts, so a result left from an earlier run
		// cannot count for this one.
		_rejectMessage = null;
		_blackListStatus = WAITING;
		
		MonoNetworkManager networkMgr = MonoNetworkManager.GetInstance();
		
		int waitTimes = 25;
		while (!networkMgr.CanUse() && waitTimes-- > 0)
			yield return new WaitForSeconds(0.2f);
		
		if (networkMgr.CanUse())
		{
			networkMgr.StartSession(new BlackListSession());
			
			waitTimes = 25;
			while (_blackListStatus == WAITING && waitTimes-- > 0)
				yield return new WaitForSeconds(0.2f);
		}
		
		// Still WAITING means the network never became usable, or no status arrived within the
		// timeout.
		if (_blackListStatus == WAITING) // Connect failed
		{
			AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.CONNECTION_ERROR_TEXT_ID), 
					LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID),
					LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
			LoadingWheel.Hide();
		}
		else if (_blackListStatus == PASS)
		{
			// The level and avatar updates are each sent only if the network becomes usable within
			// their own 5-second wait. CallBack changes scene whether or not they were sent.
			waitTimes = 25;
			while (!networkMgr.CanUse() && waitTimes-- > 0)
				yield return new WaitForSeconds(0.2f);
			
			if (networkMgr.CanUse())
				networkMgr.StartSession(new UpdateLevelSession(GlobalVars.GetUUID(), (byte)PlayerGeneralLogic.GetEXPLevel()));
			
			waitTimes = 25;
			while (!networkMgr.CanUse() && waitTimes-- > 0)
				yield return new WaitForSeconds(0.2f);
			
			if (networkMgr.CanUse())
				networkMgr.StartSession(new UpdateAvatarSession(GlobalVars.GetUUID(), GeneralLogicManager.SerializeAvatar()));
			
			CallBack();
		}
		else // Reject
		{
			AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_TITLE_TEXT_ID), 
					_rejectMessage,
					LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
			LoadingWheel.Hide();
		}
	}
	
	/// <summary>
	/// True stores REJECT with the message the alert will show. False stores PASS and leaves the
	/// message as it was.
	/// </summary>
	public static void SetBlackListStatus(bool isReject, string message)
	{
		if (isReject)
		{
			_blackListStatus = REJECT;
			_rejectMessage = message;
		}
		else
		{			
			_blackListStatus = PASS;
		}
	}
	
	public static void CallBack()
	{
		// keep BGM and go to friend menu
		if (GameObject.Find("TheMapV4"))
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().KeepBGM();
		
		FriendGeneralLogic.SetFriendListChanged(FriendGeneralLogic.NEED_QUERY);
		
		// Chooses the friend menu scene for the current screen mode and falls back to the default
		// scene for any other mode.
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			Application.LoadLevel(SceneGeneralLogicData.FRIEND_MENU_IPAD);
		else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
			Application.LoadLevel(SceneGeneralLogicData.FRIEND_MENU_IPHONE_5);
		else
			Application.LoadLevel(SceneGeneralLogicData.FRIEND_MENU);
	}
}
