/*
 * Keeps the local player's friend list, nickname, notification list and invite code in static
 * fields, and saves the nickname and friend list through the game data store. The friend and
 * notification features run their network round trips as Unity coroutines that all follow one
 * pattern. Each one waits up to 5 seconds for the network manager, sets an operation status to
 * WAITING and starts a session. It then polls for up to 2 seconds until the status is set to
 * RECEIVED through its public setter, and treats a status still at WAITING as a disconnect.
 * Results reach tabs, scrollers and alert dialogs, and Save writes changes back. Init must run
 * first, because the list methods keep index 0 of the friend list as the player's own entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All members are static, so each status and return-code field is shared by every caller of the
/// matching coroutine.
/// </summary>
[Serializable]
public class FriendGeneralLogic : System.Object
{
	/// <summary>
	/// Set by Init from the user ID and compared with friend IDs as strings.
	/// </summary>
	private static string _playerID;
	
	private static string _nickname;	
	
	/// <summary>
	/// Index 0 holds the local player's own entry: Init, SetFriendList and the query fallbacks each
	/// put it there, and GetFriendList refreshes it.
	/// </summary>
	private static List<FriendItem> _friendList;
	
	/// <summary>
	/// Holds IDLE, WAITING or RECEIVED for the friend-list query inside QueryNotificationList.
	/// </summary>
	private static int _friendListStatus = IDLE;	
	
	/// <summary>
	/// QueryNotificationList refetches the friend list when this is above NO_CHANGE (HAS_NEW or
	/// NEED_QUERY), then sets it back to NO_CHANGE whatever the outcome.
	/// </summary>
	private static int _friendListChangedStatus = NO_CHANGE;		
	
	public static int NO_CHANGE = 0;
	
	public static int HAS_NEW = 1;
	
	public static int NEED_QUERY = 2;			
	
	private static List<NotificationItem> _notificationList;
	
	private static int _notificationListStatus = IDLE;		
	
	private static int _addFriendStatus = IDLE;		
	
	/// <summary>
	/// Time of the last add-friend request that got past the network wait; MinValue lets the first
	/// call pass the 10-second check.
	/// </summary>
	private static DateTime _addFriend_lasttime = DateTime.MinValue;
	
	/// <summary>
	/// Filled through SetAddFriendRetCode, or locally by AddFriend for NULL, DISCONNECT, TOO_MUCH
	/// and YOURSELF; AddFriend picks its message from it.
	/// </summary>
	private static int _addFriendRetCode;		
	
	public static int ADD_FRIEND_NULL = 0;	
	
	public static int ADD_FRIEND_DISCONNECT = -1;
	
	public static int ADD_FRIEND_SUCCESS = 1;
	
	public static int ADD_FRIEND_NOT_EXIST = 2;
	
	public static int ADD_FRIEND_ALREADY_EXIST = 3;
	
	public static int ADD_FRIEND_LEFT_FULL = 4;
	
	public static int ADD_FRIEND_RIGHT_FULL = 5;
	
	public static int ADD_FRIEND_ALREADY_REQ = 6;
	
	public static int ADD_FRIEND_TOO_MUCH = 7;
	
	public static int ADD_FRIEND_YOURSELF = 8;		
	
	private static int _answerNotificationStatus = IDLE;		
	
	private static int _answerNotificationRetCode;	
	
	/// <summary>
	/// Answer kinds sent in AnswerNotificationSession: AGREE and DISAGREE answer a friend request,
	/// and CONFIRM claims an invite award.
	/// </summary>
	private static byte ANSWER_NOTI_NULL = 0;	
	
	public static byte ANSWER_NOTI_AGREE_FRIEND = 1;
	
	public static byte ANSWER_NOTI_DISAGREE_FRIEND = 2;
	
	public static byte ANSWER_NOTI_CONFIRM = 3;
	
	/// <summary>
	/// Return codes read by AnswerAddFriend and AnswerInviteAward; DISCONNECT is set locally when
	/// the reply times out.
	/// </summary>
	public static int ANSWER_NOTI_DISCONNECT = -1;
	
	public static int ANSWER_NOTI_SUCCESS = 1;	
	
	public static int ANSWER_NOTI_FAIL = 0;
	
	public static int ANSWER_NOTI_LEFT_NULL = 2;
	
	public static int ANSWER_NOTI_RIGHT_NULL = 3;			
	
	private static int _deleteFriendStatus = IDLE;		
	
	private static int _deleteFriendRetCode;		
	
	public static int DELETE_FRIEND_DISCONNECT = -1;	
	
	public static int DELETE_FRIEND_SUCCESS = 1;
	
	public static int DELETE_FRIEND_FAIL = 0;			
	
	private static int _modifyNicknameStatus = IDLE;		
	
	private static int _modifyNicknameRetCode;	
	
	/// <summary>
	/// Set through SetModifyNicknameName and passed back to the change-name button when the server
	/// reports an illegal nickname.
	/// </summary>
	private static string _modifyNicknameName;		
	
	public static int MODIFY_NICKNAME_DISCONNECT = -1;
	
	public static int MODIFY_NICKNAME_ILLEGAL = 1;	
	
	public static int MODIFY_NICKNAME_SUCCESS = 2;
	
	public static int MODIFY_NICKNAME_FAIL = 0;		
	
	private static int _getPlayerMetaStatus = IDLE;	
	
	/// <summary>
	/// QueryPlayerMetaData accepts a reply only when this UID equals the requested ID and
	/// _playerMetaUserBin is non-empty.
	/// </summary>
	private static int _playerMetaUID;	
	
	private static byte[] _playerMetaUserBin;	
	
	private static RemotePlayerMetaData _playerMetaData;	
	
	private static byte _playerMetaRetCode;	
	
	/// <summary>
	/// The unchecked cast of -1 to byte gives 255, so the disconnect code fits the byte return code
	/// next to 0 and 1.
	/// </summary>
	public static byte PLAYER_META_DISCONNECT = unchecked((byte)(-1));
	
	public static byte PLAYER_META_NORMAL = (byte)0;
	
	public static byte PLAYER_META_IN_BLACKLIST = (byte)1;		
	
	public static int _inviteStatus = IDLE;		
	
	public static byte _inviteRetCode;	
	
	public static int _hasInviteStatus = IDLE;		
	
	/// <summary>
	/// GetHasInvite reports 0 when this is zero or below and 1 otherwise.
	/// </summary>
	public static int _hasInviteTime;
	
	/// <summary>
	/// As with the meta codes, -1 cast unchecked becomes 255.
	/// </summary>
	public static byte INVITE_DISCONNECT = unchecked((byte)(-1));
	
	public static byte INVITE_SUCCESS = (byte)1;	
	
	public static byte INVITE_FAIL = (byte)0;		
	
	/// <summary>
	/// Query kind sent to UserQuerySession by GetHasInvite, cast to byte.
	/// </summary>
	public static int USE_INVITE_CODE = 3;
	
	/// <summary>
	/// Shared status values for every operation: IDLE before and after, WAITING while a session is
	/// pending, and RECEIVED once a setter marks the reply.
	/// </summary>
	public static int IDLE = 0;
	
	public static int WAITING = -1;
	
	public static int RECEIVED = 1;		
	
	/// <summary>
	/// Set back to false when SetNickName closes the change-name dialog.
	/// </summary>
	public static bool _freazeButton = false;		
	
	public static int _startTab;
	
	/// <summary>
	/// These values double as the from argument of QueryNotificationList; THE_MAP (0) runs without
	/// the loading wheel and without any tab callback or error message.
	/// </summary>
	public static int NOTI_LIST = 1;
	
	public static int FRIEND_LIST = 2;
	
	public static int THE_MAP = 0;		
	
	public static int INVITE_UNLOCK_LEVEL = 5;
	
	public static int INVITE_LEFT_AWARD = 15;
	
	/// <summary>
	/// Put in place of #1 in the friend-limit messages of AddFriend and AnswerAddFriend.
	/// </summary>
	public static int MAX_FRIEND_NUM = 100;		
	
	public static bool has_photo = false;
	
	public static string MAIN_PHOTO_WEBSITE = "http://photos.example/large/main-photo.jpg";
	
	public static string DOWNLOAD_WEBSITE = "http://download.example/game/";
	
	/// <summary>
	/// ShareText fills #1 with DOWNLOAD_WEBSITE and #2 with the player's invite code.
	/// </summary>
	public static string SHARE_TEXT = "尼玛#崩坏学园#这游戏萌的一口血，全妹纸动作玩法，苹果商店免费下载#1安装游戏，验证我的邀请码#2，立刻就能领礼包啦，一般人我还不告诉他呢~";
	
	/// <summary>
	/// SharePhoto fills #1 with the current local time and #2 with the user ID.
	/// </summary>
	public static string SHARE_PHOTO_TEXT = "西元#1主人又在#崩坏学园#偷拍伦家了，ID是#2，官博姐姐@崩坏学园 快来为伦家主持公道嘛~~";
	
	public static int PHOTO_HEIGHT = 550;
	
	public static string PIC_NAME = "lanraraPic.png";
	
	/// <summary>
	/// Drops the last six characters of Application.dataPath, so an editor path ending in /Assets
	/// becomes its parent folder with a trailing slash, and PIC_NAME is appended.
	/// </summary>
	public static string PIC_PATH_WIN = @Application.dataPath.Substring(0, Application.dataPath.Length - 6) + PIC_NAME;
	
	/// <summary>
	/// Image path that SharePhoto passes to the share call.
	/// </summary>
	public static string PIC_PATH_IOS = @Application.persistentDataPath + "/" + PIC_NAME;
	
	/// <summary>
	/// Must equal the length of _keyList, because DeleteAll loops up to _keyNum.
	/// </summary>
	private static int _keyNum = 3;
	
	private static string[] _keyList = new string[]{"Nickname", "FriendList", "MyInvite"};		
	
	/// <summary>
	/// Fetched once at class initialization; every coroutine polls its CanUse and starts its
	/// sessions on it.
	/// </summary>
	private static MonoNetworkManager networkMgr = MonoNetworkManager.GetInstance();
	
	/// <summary>
	/// Rebuilds friend entries from a flat array in which each entry takes FriendItem.LEN
	/// consecutive strings: ID, nickname, level, then the new flag. The level and flag are parsed
	/// with Convert, so malformed text throws.
	/// </summary>
	private static List<FriendItem> StringArrayToFriendList(string[] strings)
	{
		List<FriendItem> retList = new List<FriendItem>();
		// Integer division drops a trailing partial group; if LEN were 4, ten strings would give
		// two entries and the last two strings would be ignored.
		int length = strings.Length/FriendItem.LEN;
		FriendItem eachItem = null;
		for(int i = 0;(i < length);i += 1)
		{
			eachItem = new FriendItem(strings[i*FriendItem.LEN+0], strings[i*FriendItem.LEN+1], Convert.ToInt32(strings[i*FriendItem.LEN+2]), Convert.ToBoolean(strings[i*FriendItem.LEN+3]));
			retList.Add(eachItem);
		}
		return retList;
	}
	
	/// <summary>
	/// Flattens the list into the layout that StringArrayToFriendList reads, LEN slots per entry in
	/// list order.
	/// </summary>
	public static string[] FriendListToStringArray(List<FriendItem> friendList)
	{
		string[] retStrings = new string[friendList.Count*FriendItem.LEN];
		for(int i = 0;(i < friendList.Count);i += 1)
		{
			retStrings[i*FriendItem.LEN+0] = friendList[i].GetPlayerID();
			// A null nickname is stored as an empty string, so an entry saved without a nickname
			// reloads with an empty one.
			retStrings[i*FriendItem.LEN+1] = String.IsNullOrEmpty(friendList[i].GetPlayerNickName())?(string.Empty):(friendList[i].GetPlayerNickName());
			retStrings[i*FriendItem.LEN+2] = Convert.ToString(friendList[i].GetPlayerLv());
			// Convert.ToString on a bool gives "True" or "False", which Convert.ToBoolean parses
			// back when the list is loaded.
			retStrings[i*FriendItem.LEN+3] = Convert.ToString(friendList[i].GetNew());
		}
		return retStrings;
	}
	
	/// <summary>
	/// Loads the player's ID, nickname and friend list from storage. When no list is stored it
	/// starts one holding only the player's own entry, and it stores an invite code when the user
	/// ID is valid. It then saves straight away.
	/// </summary>
	public static void Init()
	{
		_playerID = PlayerGeneralLogic.GetUserID().ToString();
		if(!LanraRaGameData.GetInstance().HasKey("Nickname"))
		{
			_nickname = null;
		}
		else
		{
			_nickname = LanraRaGameData.GetInstance().GetString("Nickname");
		}
		// A fresh list still gets the self entry at index 0, which GetFriendList, SetFriendList
		// and SetNickName rely on.
		if(!LanraRaGameData.GetInstance().HasKey("FriendList"))
		{
			_friendList = new List<FriendItem>();
			_friendList.Add(new FriendItem(_playerID, _nickname, PlayerGeneralLogic.GetEXPLevel(), false));
		}
		else
		{
			_friendList = StringArrayToFriendList(PlayerPrefsX.GetStringArray("FriendList"));
		}
		// The invite code is derived from the user ID, so it is only computed and stored once a
		// real user ID exists.
		if(!LanraRaGameData.GetInstance().HasKey("MyInvite") && PlayerGeneralLogic.GetUserID() != PlayerGeneralLogicData.NULL_USER_ID)
		{
			LanraRaGameData.GetInstance().SetString("MyInvite", @ParseUID2EncodedID.parse_10_34(PlayerGeneralLogic.GetUserID(), true));
		}
		Save();
	}
	
	/// <summary>
	/// Writes the nickname and friend list to the data store and then serializes the store, so the
	/// set calls must come before Serialize.
	/// </summary>
	public static void Save()
	{
		// An empty or null nickname is skipped, which leaves any earlier stored value in place.
		if(!string.IsNullOrEmpty(_nickname))
		{
			LanraRaGameData.GetInstance().SetString("Nickname", _nickname);
		}
		if(_friendList != null)
		{
			PlayerPrefsX.SetStringArray("FriendList", FriendListToStringArray(_friendList));
		}
		LanraRaGameData.GetInstance().Serialize();
	}
	
	/// <summary>
	/// Removes the three stored keys and then calls Save. The static fields are not cleared, so
	/// Save writes the in-memory nickname and friend list again.
	/// </summary>
	public static void DeleteAll()
	{
		for(int i = 0;i < _keyNum;i += 1)
		{
			LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
		}
		Save();
	}

	/// <summary>
	/// Fetches the notification list and, when the friend list is marked changed, the friend list
	/// too. from decides the feedback: THE_MAP runs silently, NOTI_LIST reports to NotificationTab,
	/// and FRIEND_LIST reports to FriendListTab.
	/// </summary>
	public static IEnumerator QueryNotificationList(int from)
	{
		if(from > THE_MAP)
		{
			LoadingWheel.Show();
		}
		

		// 25 waits of 0.2 seconds give the network up to 5 seconds to become usable.
		int waitTimes = 25;
		while((!networkMgr.CanUse()) && (waitTimes > 0))
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2f);
		}
		if(networkMgr.CanUse())
		{
			// The status is set before the session starts, so the poll below ends only when a
			// reply marks it RECEIVED; the reply poll allows 10 × 0.2 = 2 seconds.
			_notificationListStatus = WAITING;
			networkMgr.StartSession(new QueryNotificationListSession());
			waitTimes = 10;
			while((_notificationListStatus != RECEIVED) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}
			// Still WAITING means no reply in time; the list is replaced with an empty one so
			// readers never see stale entries.
			if(_notificationListStatus == WAITING)
			{
				_notificationList = new List<NotificationItem>();
				if(from == NOTI_LIST)
				{
					NotificationTab.ShowMessage(CommonMenuUIData.CONNECTION_ERROR_TEXT_ID, CommonMenuUIData.WHITE_COLOR_1);
				}
				
			}
			else
			{
				if(from == NOTI_LIST)
				{
					NotificationTab.CallBack();
				}
				
			}
			// Set back to IDLE on both paths so the next query starts clean.
			_notificationListStatus = IDLE;
		}
		else
		{
			_notificationList = new List<NotificationItem>();
			if(from == NOTI_LIST)
			{
				NotificationTab.ShowMessage(CommonMenuUIData.CONNECTION_ERROR_TEXT_ID, CommonMenuUIData.WHITE_COLOR_1);
			}
			
		}
		// Runs only after the notification phase, using the same 5-second and 2-second limits.
		if(_friendListChangedStatus > NO_CHANGE)
		{
			if(from > THE_MAP)
			{
				LoadingWheel.Show();
			}
			

			waitTimes = 25;
			while((!networkMgr.CanUse()) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}
			if(networkMgr.CanUse())
			{
				_friendListStatus = WAITING;
				networkMgr.StartSession(new QueryFriendListSession());
				waitTimes = 10;
				while((_friendListStatus != RECEIVED) && (waitTimes > 0))
				{
					waitTimes--;
					yield return new WaitForSeconds(0.2f);
				}
				// On timeout the list shrinks to just the self entry. On success the list is
				// expected to have been set already through SetFriendList, and either way Save
				// persists the result.
				if(_friendListStatus == WAITING)
				{
					if(from == FRIEND_LIST)
					{
						AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
					}
					_friendList = new List<FriendItem>();
					_friendList.Add(new FriendItem(_playerID, _nickname, PlayerGeneralLogic.GetEXPLevel(), false));
				}
				_friendListStatus = IDLE;
				Save();
				
			}
			else
			{
				if(from == FRIEND_LIST)
				{
					AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
				}
				_friendList = new List<FriendItem>();
				_friendList.Add(new FriendItem(_playerID, _nickname, PlayerGeneralLogic.GetEXPLevel(), false));
			}
			// Cleared on every path, including failure, so a failed refetch is not retried until
			// something marks the list changed again.
			_friendListChangedStatus = NO_CHANGE;
		}
		if(from == FRIEND_LIST)
		{
			FriendListTab.CallBack();
		}
		
		if(from > THE_MAP)
		{
			LoadingWheel.Hide();
		}
	}
	
	/// <summary>
	/// Sends a friend request for a numeric ID and shows the outcome in the AddFriendByID info
	/// text. Requests less than 10 seconds after the last one are refused with TOO_MUCH, and the
	/// player's own ID is refused with YOURSELF, both without network use.
	/// </summary>
	public static IEnumerator AddFriend(string id)
	{
		DateTime tenSecondAgo = DateTime.Now.AddSeconds(-10);
		// Example: a last attempt at t=100 s and a call at t=107 s give a cutoff of 97 s; 100 is
		// not earlier than 97, so the call gets TOO_MUCH.
		if(DateTime.Compare(_addFriend_lasttime, tenSecondAgo) < 0)
		{
			if(id == _playerID)
			{
				_addFriendStatus = IDLE;
				_addFriendRetCode = ADD_FRIEND_YOURSELF;
			}
			else
			{
				LoadingWheel.Show();
				// Reset so a stale code from an earlier request cannot be shown if no reply
				// arrives.
				_addFriendRetCode = ADD_FRIEND_NULL;
				

				int waitTimes = 25;
				while((!networkMgr.CanUse()) && (waitTimes > 0))
				{
					waitTimes--;
					yield return new WaitForSeconds(0.2f);
				}
				if(networkMgr.CanUse())
				{
					_addFriendStatus = WAITING;
					// id must parse as an int, or int.Parse throws.
					networkMgr.StartSession(new AddFriendSession(GlobalVars.GetUUID(), int.Parse(id)));
					waitTimes = 10;
					while((_addFriendStatus != RECEIVED) && (waitTimes > 0))
					{
						waitTimes--;
						yield return new WaitForSeconds(0.2f);
					}
					if(_addFriendStatus == WAITING)
					{
						_addFriendRetCode = ADD_FRIEND_DISCONNECT;
					}
					_addFriendStatus = IDLE;
					// The rate-limit clock starts only when a session was actually attempted.
					_addFriend_lasttime = DateTime.Now;
				}
				
				
			}
		}
		else
		{
			_addFriendStatus = IDLE;
			_addFriendRetCode = ADD_FRIEND_TOO_MUCH;
		}
		// Each known code sets the same scale and text, orange for errors and blue for success; a
		// code matching no branch leaves the text unchanged.
		GameObject text = GameObject.Find("AddFriendByID/InfoText");
		int retCode = _addFriendRetCode;
		if(retCode == ADD_FRIEND_SUCCESS)
		{
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.SEND_SUCCESS_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		}
		else if(retCode == ADD_FRIEND_DISCONNECT)
		{
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.CONNECTION_ERROR_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		else if(retCode == ADD_FRIEND_NOT_EXIST)
		{
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.INEXIST_ID_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		else if(retCode == ADD_FRIEND_ALREADY_EXIST)
		{
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.ALREADY_FRIEND_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		else if(retCode == ADD_FRIEND_LEFT_FULL)
		{
			text.transform.localScale = Vector3.one*7.5f;
			// Puts MAX_FRIEND_NUM in place of #1, so with 100 the message states the limit of 100.
			string leftFullFullMsg = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.YOU_CANT_ADD_TEXT_ID);
			System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"#1");
			if(regex1.IsMatch(leftFullFullMsg))
			{
					leftFullFullMsg = regex1.Replace(leftFullFullMsg, string.Empty+MAX_FRIEND_NUM);
			}
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(text.transform, leftFullFullMsg);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		else if(retCode == ADD_FRIEND_RIGHT_FULL)
		{
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.HE_CANT_ADD_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		else if(retCode == ADD_FRIEND_TOO_MUCH)
		{
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.PLEASE_RELAX_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		else if(retCode == ADD_FRIEND_ALREADY_REQ)
		{
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.ALREADY_REQ_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		else if(retCode == ADD_FRIEND_YOURSELF)
		{
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.YOURSELF_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		LoadingWheel.Hide();
	}
	
	/// <summary>
	/// Accepts or declines the friend request in notification id. On success it removes the
	/// notification, and on acceptance it also marks the friend list HAS_NEW so the next
	/// QueryNotificationList refetches it. Failures show an alert chosen by return code.
	/// </summary>
	public static IEnumerator AnswerAddFriend(string id, bool answer)
	{
		bool bAgree = false;
		if(answer)
		{
			bAgree = true;
		}
		LoadingWheel.Show();
		

		int waitTimes = 25;
		while((!networkMgr.CanUse()) && (waitTimes > 0))
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2f);
		}
		if(networkMgr.CanUse())
		{
			_answerNotificationStatus = WAITING;
			// id must parse as a long; the answer byte is AGREE when answer is true and DISAGREE
			// otherwise.
			networkMgr.StartSession(new AnswerNotificationSession(GlobalVars.GetUUID(), long.Parse(id), (bAgree)?(ANSWER_NOTI_AGREE_FRIEND):(ANSWER_NOTI_DISAGREE_FRIEND)));
			waitTimes = 10;
			while((_answerNotificationStatus != RECEIVED) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}
			if(_answerNotificationStatus == WAITING)
			{
				_answerNotificationRetCode = ANSWER_NOTI_DISCONNECT;
			}
			_answerNotificationStatus = IDLE;
			if(_answerNotificationRetCode == ANSWER_NOTI_SUCCESS)
			{
				RemoveNotification(id);
				if(answer == true)
				{
					_friendListChangedStatus = HAS_NEW;
				}
				
			}
			else
			{
				// DISCONNECT comes from the local timeout; LEFT_NULL uses the "you can't add" text
				// with the friend limit in place of #1, and RIGHT_NULL uses the text about the
				// other player.
				string msgTitleText = null;
				string msgText = null;
				int retCode = _answerNotificationRetCode;
				if(retCode == ANSWER_NOTI_DISCONNECT)
				{
					msgTitleText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.CONNECTION_ERROR_TEXT_ID);
					msgText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID);
				}
				else if(retCode == ANSWER_NOTI_FAIL)
				{
					msgTitleText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ANSWER_ADD_ERROR_TEXT_ID);
					msgText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ANSWER_FAIL_TEXT_ID);
				}
				else if(retCode == ANSWER_NOTI_LEFT_NULL)
				{
					msgTitleText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ANSWER_ADD_ERROR_TEXT_ID);
					msgText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.YOU_CANT_ADD_TEXT_ID);
					System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"#1");
					if(regex1.IsMatch(msgText))
					{
							msgText = regex1.Replace(msgText, string.Empty+MAX_FRIEND_NUM);
					}
				}
				else if(retCode == ANSWER_NOTI_RIGHT_NULL)
				{
					msgTitleText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.ANSWER_ADD_ERROR_TEXT_ID);
					msgText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.HE_CANT_ADD_TEXT_ID);
				}
				AlertDialogManager.ShowNotificationAlertDialog(msgTitleText, msgText, LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
			}
		}
		else
		{
			AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.CONNECTION_ERROR_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
		}
		LoadingWheel.Hide();
	}
	
	/// <summary>
	/// Deletes a friend on the server. On success it removes the first entry with the matching ID
	/// from the list and from the scroller, then saves.
	/// </summary>
	public static IEnumerator DeleteFriend(string id)
	{
		LoadingWheel.Show();
		

		int waitTimes = 25;
		while((!networkMgr.CanUse()) && (waitTimes > 0))
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2f);
		}
		if(networkMgr.CanUse())
		{
			_deleteFriendStatus = WAITING;
			networkMgr.StartSession(new DeleteFriendSession(GlobalVars.GetUUID(), int.Parse(id)));
			waitTimes = 10;
			while((_deleteFriendStatus != RECEIVED) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}
			if(_deleteFriendStatus == WAITING)
			{
				_deleteFriendRetCode = DELETE_FRIEND_DISCONNECT;
			}
			_deleteFriendStatus = IDLE;
			if(_deleteFriendRetCode == DELETE_FRIEND_SUCCESS)
			{
				// Only the first match is removed, which is enough when IDs are unique in the
				// list.
				for(int i = 0;(i < _friendList.Count);i += 1)
				{
					if(_friendList[i].GetPlayerID() == id)
					{
						_friendList.RemoveAt(i);
						break;
					}
				}
				MonoFriendScroller.RemoveFriend(id);
				Save();
			}
			else
			{
				// Both failure codes map to the same connection-failure texts.
				int msgTitleID = 0;
				int msgID = 0;
				int retCode = _deleteFriendRetCode;
				if(retCode == DELETE_FRIEND_DISCONNECT)
				{
					msgTitleID = CommonMenuUIData.CONNECTION_ERROR_TEXT_ID;
					msgID = CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID;
				}
				else if(retCode == DELETE_FRIEND_FAIL)
				{
					msgTitleID = CommonMenuUIData.CONNECTION_ERROR_TEXT_ID;
					msgID = CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID;
				}
				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(msgTitleID), LocalizationGeneralLogicData.GetTextByID(msgID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
			}
		}
		else
		{
			AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.CONNECTION_ERROR_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
		}
		LoadingWheel.Hide();
	}
	
	/// <summary>
	/// Sends a new nickname. On success it updates the stored nickname and the self entry, closes
	/// the ChangeNameDialog and saves; on failure it writes a red message into the dialog's info
	/// text.
	/// </summary>
	public static IEnumerator SetNickName(string nickname)
	{
		LoadingWheel.Show();
		GameObject text = null;
		

		int waitTimes = 25;
		while((!networkMgr.CanUse()) && (waitTimes > 0))
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2f);
		}
		if(networkMgr.CanUse())
		{
			// An empty name closes the dialog without a request. This check runs only after the
			// network wait, so an empty name still waits up to 5 seconds.
			if(nickname == string.Empty)
			{
				LoadingWheel.Hide();
				_freazeButton = false;
				UnityEngine.Object.Destroy(GameObject.Find("ChangeNameDialog"));
				yield break;
			}
			_modifyNicknameStatus = WAITING;
			networkMgr.StartSession(new ModifyNicknameSession(GlobalVars.GetUUID(), nickname));
			waitTimes = 10;
			while((_modifyNicknameStatus != RECEIVED) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}
			if(_modifyNicknameStatus == WAITING)
			{
				_modifyNicknameRetCode = MODIFY_NICKNAME_DISCONNECT;
			}
			_modifyNicknameStatus = IDLE;
			if(_modifyNicknameRetCode == MODIFY_NICKNAME_SUCCESS)
			{
				// The self entry at index 0 is updated together with _nickname so the list shows
				// the new name before the next refresh.
				_nickname = nickname;
				_friendList[0].SetPlayerNickName(_nickname);
				_freazeButton = false;
				UnityEngine.Object.Destroy(GameObject.Find("ChangeNameDialog"));
				Save();
			}
			else
			{
				text = GameObject.Find("ChangeNameDialog/InfoText");
				int retCode = _modifyNicknameRetCode;
				if(retCode == MODIFY_NICKNAME_DISCONNECT)
				{
					text.transform.localScale = Vector3.one*7.5f;
					CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID);
					text.renderer.material.SetColor("_Color", CommonMenuUIData.RED_COLOR_1);
				}
				else if(retCode == MODIFY_NICKNAME_FAIL)
				{
					text.transform.localScale = Vector3.one*7.5f;
					CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.ILLEGAL_CHAR_TEXT_ID);
					text.renderer.material.SetColor("_Color", CommonMenuUIData.RED_COLOR_1);
				}
				else if(retCode == MODIFY_NICKNAME_ILLEGAL)
				{
					text.transform.localScale = Vector3.one*7.5f;
					CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.ILLEGAL_CHAR_TEXT_ID);
					text.renderer.material.SetColor("_Color", CommonMenuUIData.RED_COLOR_1);
					// For an illegal name the button gets back the name set through
					// SetModifyNicknameName.
					ChangeNameButton.SetReturnName(_modifyNicknameName);
				}
			}
		}
		else
		{
			text = GameObject.Find("ChangeNameDialog/InfoText");
			text.transform.localScale = Vector3.one*7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText(text.transform, CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID);
			text.renderer.material.SetColor("_Color", CommonMenuUIData.RED_COLOR_1);
		}
		LoadingWheel.Hide();
	}
	
	/// <summary>
	/// Fetches another player's metadata for the scroller. A reply counts only when its UID matches
	/// id and its payload is non-empty; otherwise it is treated as a disconnect. NORMAL builds
	/// RemotePlayerMetaData from the payload, and a blacklisted player or a failure leaves it null.
	/// </summary>
	public static IEnumerator QueryPlayerMetaData(string id)
	{
		LoadingWheel.Show();
		

		int waitTimes = 25;
		while((!networkMgr.CanUse()) && (waitTimes > 0))
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2f);
		}
		if(networkMgr.CanUse())
		{
			_getPlayerMetaStatus = WAITING;
			networkMgr.StartSession(new GetPlayerMetaSession(int.Parse(id)));
			waitTimes = 10;
			while((_getPlayerMetaStatus != RECEIVED) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}

			if(_getPlayerMetaStatus == WAITING)
			{
				_playerMetaRetCode = PLAYER_META_DISCONNECT;
				
			}
			else if(_playerMetaRetCode != PLAYER_META_IN_BLACKLIST)
			{
				// The blacklist reply skips this check, so it is accepted without a payload.
				if((_playerMetaUID != int.Parse(id)) || _playerMetaUserBin.Length <= 0)
				{
					_playerMetaRetCode = PLAYER_META_DISCONNECT;
				}
				
			}
			
			_getPlayerMetaStatus = IDLE;
			byte retCode = _playerMetaRetCode;
			if(retCode == PLAYER_META_DISCONNECT)
			{
				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.CONNECTION_ERROR_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
				_playerMetaData = null;
			}
			else if(retCode == PLAYER_META_NORMAL)
			{
				_playerMetaData = new RemotePlayerMetaData(_playerMetaUserBin);
			}
			else if(retCode == PLAYER_META_IN_BLACKLIST)
			{
				_playerMetaData = null;
			}
			// The scroller is called back after _playerMetaData is set, whatever the code, so it
			// can read the result or the null.
			MonoFriendScroller.CallBack();
		}
		else
		{
			AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.CONNECTION_ERROR_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
			_playerMetaData = null;
		}
		LoadingWheel.Hide();
	}
	
	/// <summary>
	/// Submits another player's invite code and reports INVITE_FAIL, INVITE_DISCONNECT or the
	/// server's code to AddFriendTab.
	/// </summary>
	public static IEnumerator InviteFriend(string code)
	{
		LoadingWheel.Show();
		// Rejected locally: codes shorter than 10 characters, the player's own code, codes that
		// parse_34_10 turns into 0, and the untouched input placeholder text.
		if((code.Length < 10) || (code == GetMyInvite()) || (ParseUID2EncodedID.parse_34_10(code, true) == 0) || (code == LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INPUT_INVITE_TEXT_ID)))
		{
			AddFriendTab.CallBack(INVITE_FAIL);
			yield break;
		}
		int waitTimes = 25;
		while((!networkMgr.CanUse()) && (waitTimes > 0))
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2f);
		}
		if(networkMgr.CanUse())
		{
			_inviteStatus = WAITING;
			networkMgr.StartSession(new InviteSession(GlobalVars.GetUUID(), code));
			waitTimes = 10;
			while((_inviteStatus != RECEIVED) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}
			if(_inviteStatus == WAITING)
			{
				_inviteRetCode = INVITE_DISCONNECT;
			}
			_inviteStatus = IDLE;
			AddFriendTab.CallBack(_inviteRetCode);
		}
		else
		{
			AddFriendTab.CallBack(INVITE_DISCONNECT);
		}
		LoadingWheel.Hide();
	}
	
	/// <summary>
	/// Claims the invite award in a notification by sending CONFIRM. Success adds the award to hard
	/// coins, plays the buy sound and removes the notification, while FAIL shows an error and also
	/// removes it.
	/// </summary>
	public static IEnumerator AnswerInviteAward(string notificationID)
	{
		LoadingWheel.Show();
		int waitTimes = 25;
		while((!networkMgr.CanUse()) && (waitTimes > 0))
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2f);
		}
		if(networkMgr.CanUse())
		{
			_answerNotificationStatus = WAITING;
			networkMgr.StartSession(new AnswerNotificationSession(GlobalVars.GetUUID(), long.Parse(notificationID), ANSWER_NOTI_CONFIRM));
			waitTimes = 10;
			while((_answerNotificationStatus != RECEIVED) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}
			if(_answerNotificationStatus == WAITING)
			{
				_answerNotificationRetCode = ANSWER_NOTI_DISCONNECT;
			}
			_answerNotificationStatus = IDLE;			
			int retCode = _answerNotificationRetCode;
			if(retCode == ANSWER_NOTI_DISCONNECT)
			{
				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
			}
			else if(retCode == ANSWER_NOTI_FAIL)
			{

				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INVITE_AWARD_ERROR_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
				// The notification is dropped even on FAIL, so a refused award is not offered
				// again.
				RemoveNotification(notificationID);
			}
			else if(retCode == ANSWER_NOTI_SUCCESS)
			{
				// The award is looked up before RemoveNotification, because GetInviteAward
				// searches the notification list and returns 0 once the entry is gone.
				PlayerGeneralLogic.IncreaseHardCoinNum(GetInviteAward(notificationID));
				(((GameObject.Find("FriendTab")).GetComponent(typeof(MonoFriendTab))) as MonoFriendTab).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
				RemoveNotification(notificationID);
			}
		}
		else
		{
			AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
		}
		LoadingWheel.Hide();
	}
	
	/// <summary>
	/// Asks the server whether an invite code has been used and calls AddFriendTab.InitCallBack
	/// with -1 for no answer, 0 when the reported count is zero or below, and 1 otherwise.
	/// </summary>
	public static IEnumerator GetHasInvite()
	{
		LoadingWheel.Show();
		

		int waitTimes = 25;
		while((!networkMgr.CanUse()) && (waitTimes > 0))
		{
			waitTimes--;
			yield return new WaitForSeconds(0.2f);
		}
		if(networkMgr.CanUse())
		{
			_hasInviteStatus = WAITING;
			networkMgr.StartSession(new UserQuerySession((byte)USE_INVITE_CODE));
			waitTimes = 10;
			while((_hasInviteStatus != RECEIVED) && (waitTimes > 0))
			{
				waitTimes--;
				yield return new WaitForSeconds(0.2f);
			}
			if(_hasInviteStatus == WAITING)
			{
				AddFriendTab.InitCallBack(-1);
			}
			else
			{
				AddFriendTab.InitCallBack((_hasInviteTime <= 0)?0:1);
			}
			_hasInviteStatus = IDLE;			
		}
		else
		{
			AddFriendTab.InitCallBack(-1);
		}
		LoadingWheel.Hide();
	}
	
	public static void TouchFriend(string id)
	{
		LoadingWheel.Hide();
	}		
	
	/// <summary>
	/// Status and return-code accessors from here on are how a pending operation moves from WAITING
	/// to RECEIVED and gets its result; the coroutines above only read the fields.
	/// </summary>
	public static void SetAddFriendRetCode(int retCode)
	{
		_addFriendRetCode = retCode;
	}
	
	public static int GetAddFriendStatus()
	{
		return _addFriendStatus;
	}
	
	public static void SetAddFriendStatus(int status)
	{
		_addFriendStatus = status;
	}
	
	/// <summary>
	/// Refreshes the self entry at index 0 from current state, with the player's level and new flag
	/// false, and then returns the live list, not a copy.
	/// </summary>
	public static List<FriendItem> GetFriendList()
	{
		if(_friendList != null)
		{
			_friendList[0].SetPlayerID(_playerID);
			_friendList[0].SetPlayerNickName(_nickname);
			_friendList[0].SetPlayerLv(PlayerGeneralLogic.GetEXPLevel());
			_friendList[0].SetNew(false);
		}
		return _friendList;
	}
	
	/// <summary>
	/// Replaces the list with the self entry followed by each entry of friendList. An ID not found
	/// among the current entries from index 1 on is flagged new, and a known ID keeps its flag.
	/// Requires _friendList to be set, as Init does.
	/// </summary>
	public static void SetFriendList(List<FriendItem> friendList)
	{
		int i;
		int j;
		List<FriendItem> newFriendList = new List<FriendItem>();
		newFriendList.Add(new FriendItem(_playerID, _nickname, PlayerGeneralLogic.GetEXPLevel(), false));
		if(friendList != null)
		{
			for(i = 0;(i < friendList.Count);i += 1)
			{
				for(j = 1;(j < _friendList.Count);j += 1)
				{
					if(friendList[i].GetPlayerID() == _friendList[j].GetPlayerID())
					{
						break;
					}
				}
				// j reaching Count means the inner loop found no match; for example, current
				// entries [self, A] and incoming [A, B] give [self, A with its old flag, B new].
				if(j >= _friendList.Count)
				{
					newFriendList.Add(new FriendItem(friendList[i].GetPlayerID().ToString(), friendList[i].GetPlayerNickName(), friendList[i].GetPlayerLv(), true));
				}
				else
				{
					newFriendList.Add(new FriendItem(friendList[i].GetPlayerID().ToString(), friendList[i].GetPlayerNickName(), friendList[i].GetPlayerLv(), _friendList[j].GetNew()));
				}
			}
		}
		_friendList = newFriendList;
	}
	
	public static int GetFriendListStatus()
	{
		return _friendListStatus;
	}
	
	public static void SetFriendListStatus(int status)
	{
		_friendListStatus = status;
	}
	
	/// <summary>
	/// True when any entry, the self entry included, has its new flag set; false for a null list.
	/// </summary>
	public static bool HasNewFriend()
	{
		if(_friendList != null)
		{
			for(int i = 0;(i < _friendList.Count);i += 1)
			{
				if(_friendList[i].GetNew())
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Clears the new flag on the first entry with this ID and saves even when none matched.
	/// </summary>
	public static void CheckedFriend(string id)
	{
		if(_friendList != null)
		{
			for(int i = 0;(i < _friendList.Count);i += 1)
			{
				if(_friendList[i].GetPlayerID() == id)
				{
					_friendList[i].SetNew(false);
					break;
				}
			}
		}
		Save();
	}
	
	public static void SetFriendListChanged(int changed)
	{
		_friendListChangedStatus = changed;
	}
	
	public static int GetFriendListChanged()
	{
		return _friendListChangedStatus;
	}
	
	public static int GetNotificationListStatus()
	{
		return _notificationListStatus;
	}
	
	public static void SetNotificationListStatus(int status)
	{
		_notificationListStatus = status;
	}
	
	/// <summary>
	/// Zero when no list has been set yet.
	/// </summary>
	public static int GetNotificationListLength()
	{
		if(_notificationList != null)
		{
			return _notificationList.Count;
		}
		return 0;
	}
	
	public static List<NotificationItem> GetNotificationList()
	{
		return _notificationList;
	}
	
	public static void SetNotificationList(List<NotificationItem> list)
	{
		_notificationList = list;
	}
	
	/// <summary>
	/// Compares each notification's ID as a string, removes the first match, then removes the same
	/// ID from the NotificationScroller scene object. That object must exist, because its lookup
	/// result is dereferenced directly.
	/// </summary>
	public static void RemoveNotification(string notificationID)
	{
		for(int i = 0;(i < _notificationList.Count);i += 1)
		{
			if((string.Empty+_notificationList[i].GetID()) == notificationID)
			{
				_notificationList.RemoveAt(i);
				break;
			}
		}
		(GameObject.Find("NotificationScroller").GetComponent(typeof(MonoNotificationScroller)) as MonoNotificationScroller).RemoveNotification(notificationID);
	}
	
	public static void SetAnswerNotificationRetCode(int retCode)
	{
		_answerNotificationRetCode = retCode;
	}
	
	public static int GetAnswerNotificationStatus()
	{
		return _answerNotificationStatus;
	}	

	public static void SetAnswerNotificationStatus(int status)
	{
		_answerNotificationStatus = status;
	}
	
	public static void SetDeleteFriendRetCode(int retCode)
	{
		_deleteFriendRetCode = retCode;
	}
	
	public static int GetDeleteFriendStatus()
	{
		return _deleteFriendStatus;
	}
	
	public static void SetDeleteFriendStatus(int status)
	{
		_deleteFriendStatus = status;
	}
	
	public static void SetModifyNicknameRetCode(int retCode)
	{
		_modifyNicknameRetCode = retCode;
	}
	
	public static void SetModifyNicknameName(string name)
	{
		_modifyNicknameName = name;
	}
	
	public static int GetModifyNicknameStatus()
	{
		return _modifyNicknameStatus;
	}
	
	public static void SetModifyNicknameStatus(int status)
	{
		_modifyNicknameStatus = status;
	}
	
	/// <summary>
	/// Never returns null; a missing nickname becomes an empty string.
	/// </summary>
	public static string GetNickName()
	{
		if(_nickname != null)
		{
			return _nickname;
		}
		return string.Empty;
	}
	
	public static void SetPlayerMetaUID(int uid)
	{
		_playerMetaUID = uid;
	}
	
	public static void SetPlayerMetaUserBin(byte[] userBin)
	{
		_playerMetaUserBin = userBin;
	}
	
	public static int GetPlayerMetaStatus()
	{
		return _getPlayerMetaStatus;
	}
	
	public static void SetPlayerMetaStatus(int status)
	{
		_getPlayerMetaStatus = status;
	}
	
	public static RemotePlayerMetaData GetPlayerMetaData()
	{
		return _playerMetaData;
	}
	
	public static void SetPlayerMetaData(RemotePlayerMetaData meta)
	{
		_playerMetaData = meta;
	}
	
	public static void SetPlayerMetaRetCode(byte retcode)
	{
		_playerMetaRetCode = retcode;
	}
	
	public static byte GetPlayerMetaRetCode()
	{
		return _playerMetaRetCode;
	}
	
	public static int GetInviteStatus()
	{
		return _inviteStatus;
	}
	
	public static void SetInviteStatus(int status)
	{
		_inviteStatus = status;
	}
	
	public static void SetInviteRetCode(byte retcode)
	{
		_inviteRetCode = retcode;
	}
	
	public static byte GetInviteRetCode()
	{
		return _inviteRetCode;
	}
	
	/// <summary>
	/// Returns the stored invite code, or derives it from the user ID and stores it without calling
	/// Save.
	/// </summary>
	public static string GetMyInvite()
	{
		if(LanraRaGameData.GetInstance().HasKey("MyInvite"))
		{
			return LanraRaGameData.GetInstance().GetString("MyInvite");
		}
		else
		{
			string myInvite = @ParseUID2EncodedID.parse_10_34(PlayerGeneralLogic.GetUserID(), true);
			LanraRaGameData.GetInstance().SetString("MyInvite", myInvite);
			return myInvite;
		}
	}
	
	public static int GetHasInviteStatus()
	{
		return _hasInviteStatus;
	}
	
	public static void SetHasInviteStatus(int status)
	{
		_hasInviteStatus = status;
	}
	
	public static void SetHasInviteTime(int time)
	{
		_hasInviteTime = time;
	}
	
	/// <summary>
	/// Returns the award of the notification whose ID matches as a string, or 0 when none matches.
	/// </summary>
	public static int GetInviteAward(string id)
	{
		for(int i = 0;i < _notificationList.Count; i++)
		{
			if((""+_notificationList[i].GetID()) == id)
			{
				return _notificationList[i].GetInviteAward();
			}
		}
		return 0;
	
	}
	
	/// <summary>
	/// Shares the invite text through SinaWeibo with the loading wheel shown; SinaWeiboCallBack
	/// hides it when the share reports back.
	/// </summary>
	public static void ShareText() 
	{			
		LoadingWheel.Show();
		
		// App setup and callback registration happen only when no scene object named SinaWeibo is
		// found.
		if(!GameObject.Find("SinaWeibo"))
		{
			SinaWeibo.instance.SetApp(GlobalVars.SINAAPPKEY,GlobalVars.SINAAPPSECRET,GlobalVars.SINACALLBACKURL);
			SinaWeibo.instance.OnCallBack+=SinaWeiboCallBack;
			SinaWeibo.instance.OnOauthCallBack+=SinaWeiboAuthorizeCallBack;
		}
		string text = SHARE_TEXT;
		System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"#1");
		if(regex1.IsMatch(text))
		{
				// #1 is replaced before #2, and each Regex.Replace swaps every occurrence.
				text = regex1.Replace(text, DOWNLOAD_WEBSITE);
		}
		
		regex1 = new System.Text.RegularExpressions.Regex(@"#2");
		if(regex1.IsMatch(text))
		{
				text = regex1.Replace(text, string.Empty+GetMyInvite());
		}
		SinaWeibo.instance.Share(text);
	}
	
	/// <summary>
	/// Shares SHARE_PHOTO_TEXT with the image at PIC_PATH_IOS, using the same one-time setup as
	/// ShareText.
	/// </summary>
	public static void SharePhoto() 
	{			
		LoadingWheel.Show();
		
		if(!GameObject.Find("SinaWeibo"))
		{
			SinaWeibo.instance.SetApp(GlobalVars.SINAAPPKEY,GlobalVars.SINAAPPSECRET,GlobalVars.SINACALLBACKURL);
			SinaWeibo.instance.OnCallBack+=SinaWeiboCallBack;
			SinaWeibo.instance.OnOauthCallBack+=SinaWeiboAuthorizeCallBack;
		}
		string text = SHARE_PHOTO_TEXT;
		System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"#1");
		if(regex1.IsMatch(text))
		{
				text = regex1.Replace(text, string.Empty+DateTime.Now.ToString());
		}
		
		regex1 = new System.Text.RegularExpressions.Regex(@"#2");
		if(regex1.IsMatch(text))
		{
				text = regex1.Replace(text, string.Empty+PlayerGeneralLogic.GetUserID());
		}
		SinaWeibo.instance.ShareWithImage(text,PIC_PATH_IOS);
	}
	
	/// <summary>
	/// Hides the wheel first, then handles the share result: failed or cancelled authorization
	/// starts authorization again and shows the wheel, success closes WeiboDialog or shows a
	/// success alert when none is open, and every other result just closes WeiboDialog.
	/// </summary>
	public static void SinaWeiboCallBack(UniShare.ResponseResult res)
	{
		LoadingWheel.Hide();
		switch(res.returnType)
		{
		case UniShare.ReturnType.AUTHORIZE_FAILTURE:
		{
			SinaWeibo.instance.Authorize();
			LoadingWheel.Show();
			break;
		}
		case UniShare.ReturnType.AUTHORIZE_CANCEL:
		{
			SinaWeibo.instance.Authorize();
			LoadingWheel.Show();
			break;
		}
		case UniShare.ReturnType.SUCCESS:
		{
			if(GameObject.Find("WeiboDialog"))
			{
				UnityEngine.Object.Destroy(GameObject.Find("WeiboDialog"));
			}
			else
			{
				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.WEIBO_SUCCESS_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.TO_SHOW_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID), null);
			}
			break;
		}
		case UniShare.ReturnType.OTHER:
		{
			if(GameObject.Find("WeiboDialog"))
			{
				UnityEngine.Object.Destroy(GameObject.Find("WeiboDialog"));
			}
			break;
		}
		case UniShare.ReturnType.FAILTURE:
		{
			if(GameObject.Find("WeiboDialog"))
			{
				UnityEngine.Object.Destroy(GameObject.Find("WeiboDialog"));
			}
			break;
		}
		case UniShare.ReturnType.REPEAT:
		{
			if(GameObject.Find("WeiboDialog"))
			{
				UnityEngine.Object.Destroy(GameObject.Find("WeiboDialog"));
			}
			break;
		}
		default:
		{
			if(GameObject.Find("WeiboDialog"))
			{
				UnityEngine.Object.Destroy(GameObject.Find("WeiboDialog"));
			}
			break;
		}
		}
	}
	
	/// <summary>
	/// After authorization, repeats the share that matches the open dialog: a photo share for
	/// WeiboDialog, otherwise a text share for InviteCode.
	/// </summary>
	public static void SinaWeiboAuthorizeCallBack()
	{
		LoadingWheel.Hide();
		if(GameObject.Find("WeiboDialog"))
		{
			SharePhoto();
		}
		else if(GameObject.Find("InviteCode"))
		{
			ShareText();
		}
	}

	/// <summary>
	/// Never returns null; before Init it returns an empty string.
	/// </summary>
	public static string GetPlayerID()
	{
		if(_playerID != null)
		{
			return _playerID;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The self entry at index 0 is included, so the player's own ID also returns true.
	/// </summary>
	public static bool IsFriend(string playerID)
	{
		foreach(FriendItem each in _friendList)
		{
			if(each.GetPlayerID() == playerID)
			{
				return true;
			}
		
		}
		return false;
	}
	
	public static void SetStartTab(int tab)
	{
		_startTab = tab;
	}
	
	public static int GetStartTab()
	{
		return _startTab;
	}
		
	/// <summary>
	/// Serializes only the nickname, with an empty string when it is unset.
	/// </summary>
	public static string Serialize()
	{
		return GetNickName();
	}
}
