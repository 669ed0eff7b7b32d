/*
 * Runs the add-friend tab of the friend screen. It builds three panels: one to add a friend by ID,
 * one to enter an invite code, and one to share the player's own code. It turns touches inside two
 * screen rectangles into an on-screen keyboard, filters what is typed, and drives the panels'
 * buttons each frame. InitCallBack creates the panels and CallBack shows an invite result; both
 * are static, so the panels, buttons, typed texts and rectangles live in static fields shared with
 * the instance methods. Core waits while the loading wheel shows, and OnUnActiveHandler destroys
 * the panels when the tab is left.
 */
using UnityEngine;

[System.Serializable]
public class AddFriendTab : SingleTabBase
{
	//GameObject
	private static GameObject			_addFriendByID;
	private static AddFriendButton		_addFriendButton;
	private static string				_friendIDText			= string.Empty;
	/// <summary>
	/// Touch rectangles as screen fractions: x and z are the left and right edges measured from the
	/// left, y and w are the top and bottom edges measured from the top. There is one set per
	/// screen mode, and the constructor picks one.
	/// </summary>
	private static Vector4				FRIEND_ID_TEXT_RATIO_IPHONE_5 = new Vector4(0.44f, 0.3f, 0.63f, 0.4f);
	private static Vector4				FRIEND_ID_TEXT_RATIO_IPHONE = new Vector4(0.5f, 0.3f, 0.76f, 0.4f);
	private static Vector4				FRIEND_ID_TEXT_RATIO_IPAD = new Vector4(0.5f, 0.3f, 0.76f, 0.4f);
	/// <summary>
	/// Active rectangle, copied from one of the constants. Vector4 is a struct, so the edits
	/// InitCallBack makes to it never alter the constants, and the next constructor call restores
	/// it.
	/// </summary>
	private static Vector4				_friendIDTextRatio;

	private static GameObject			_inviteFriend;
	private static InviteButton			_inviteFriendButton;
	private static string				_inviteText				= string.Empty;
	private static Vector4				INVITE_TEXT_RATIO_IPHONE_5 = new Vector4(0.03f, 0.3f, 0.23f, 0.4f);
	private static Vector4				INVITE_TEXT_RATIO_IPHONE = new Vector4(0.01f, 0.3f, 0.26f, 0.4f);
	private static Vector4				INVITE_TEXT_RATIO_IPAD = new Vector4(0.03f, 0.3f, 0.25f, 0.4f);
	private static Vector4				_inviteTextRatio;

	private static GameObject			_inviteCode;
	private static ShareTextButton		_sinaWeiboButton;

	//Number And Status Variable
	private TouchScreenKeyboard			_keyboard;
	/// <summary>
	/// Which field the open keyboard edits. INVITEFRIEND has no initializer, so it is 0, which
	/// keeps it distinct from NULL (-1) and ADDFRIEND (1).
	/// </summary>
	private int							_keyboardBelong			= NULL;
	private static int					NULL					= -1;
	private static int					ADDFRIEND				= 1;
	private static int					INVITEFRIEND;

	public AddFriendTab(Transform btnUp, Transform btnDown, int width, int height, int tabID, TabManagerBase tabManager)
		: base(btnUp, btnDown, width, height, tabID, tabManager)
	{
		(_buttonUp.parent.Find("AttentionMark")).transform.localScale = Vector3.zero;
		// Any screen mode other than iPad or iPhone falls through to the iPhone 5 rectangles.
		if( GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE )
		{
			_inviteTextRatio = INVITE_TEXT_RATIO_IPAD;
			_friendIDTextRatio = FRIEND_ID_TEXT_RATIO_IPAD;
		}
		else if( GlobalVars.GetScreenMode() == GlobalVars.IPHONE_SCREEN_MODE )
		{
			_inviteTextRatio = INVITE_TEXT_RATIO_IPHONE;
			_friendIDTextRatio = FRIEND_ID_TEXT_RATIO_IPHONE;
		}
		else
		{
			_inviteTextRatio = INVITE_TEXT_RATIO_IPHONE_5;
			_friendIDTextRatio = FRIEND_ID_TEXT_RATIO_IPHONE_5;
		}
	}

	protected override void OnActiveHandler()
	{
		// Needs a scene object named FriendTab carrying MonoFriendTab, which supplies the audio
		// manager and runs the invite-status coroutine.
		MonoFriendTab monoFriendTab = GameObject.Find("FriendTab").GetComponent(typeof(MonoFriendTab)) as MonoFriendTab;
	//Sound	
		monoFriendTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
		monoFriendTab.StartCoroutine(FriendGeneralLogic.GetHasInvite());
	}

	public override void Core()//AddFriendTab
	{
		// Input and buttons pause while a request is pending; InitCallBack and CallBack hide the
		// wheel when they finish.
		if( LoadingWheel.IsShow() )
			return;

		base.Core();
	//Get SingleTab
		if(GameObject.Find("AddFriendByID") && GameObject.Find("InviteFriend"))
		{

		//输入 判定
			if( Input.touchCount != 0 )
			{
				// Only the most recent touch is checked, normalized to 0..1. Unity's touch Y grows
				// upward, hence the 1 - y and 1 - w bounds below.
				Touch	touch			= Input.GetTouch(Input.touchCount - 1);
				float	touchX			= touch.position.x / Screen.width;
				float	touchY			= touch.position.y / Screen.height;

				// A touch is outside the ID rectangle when any bound fails. With the iPhone
				// rectangle (0.5, 0.3, 0.76, 0.4), a touch at (0.6, 0.65) passes all four checks,
				// because 0.65 lies between 1 - 0.4 = 0.6 and 1 - 0.3 = 0.7, so the number pad
				// opens.
				if( touchX > _friendIDTextRatio.z || touchX < _friendIDTextRatio.x || touchY > 1 - _friendIDTextRatio.y || touchY < 1 - _friendIDTextRatio.w )
				{
					if( touchX > _inviteTextRatio.z || touchX < _inviteTextRatio.x || touchY > 1 - _inviteTextRatio.y || touchY < 1 - _inviteTextRatio.w )
					{
						// A touch outside both rectangles closes the keyboard. The text copy below
						// runs only on done or cancel, so what was typed since opening is not
						// kept.
						if( _keyboard != null )
						{
							_keyboard.active = false;
							_keyboard = null;
							_keyboardBelong = NULL;
						}
					}
					else
					{
						// Skipped while this field's keyboard is already up, so a finger held on
						// the field does not reopen it every frame.
						if( _keyboard == null || _keyboardBelong != INVITEFRIEND )
						{
							// Below the unlock level the invite field gets no keyboard, and any
							// open keyboard is closed.
							if( PlayerGeneralLogic.GetEXPLevel() >= FriendGeneralLogic.INVITE_UNLOCK_LEVEL )
							{
								_keyboardBelong = INVITEFRIEND;
								// If the field still holds the localized prompt, the keyboard
								// starts empty instead of showing the prompt as text.
								if( _inviteText == LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INPUT_INVITE_TEXT_ID) )
									_keyboard = TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.NamePhonePad,false,false,false,false);
								else
									_keyboard = TouchScreenKeyboard.Open(_inviteText,TouchScreenKeyboardType.NamePhonePad,false,false,false,false);
							}
							else if( _keyboard != null )
							{
								_keyboard.active = false;
								_keyboard = null;
								_keyboardBelong = NULL;
							}
						}
					}
				}
				else
				{
					if( _keyboard == null || _keyboardBelong != ADDFRIEND )
					{
						_keyboardBelong = ADDFRIEND;
						// Same prompt check as for the invite field, so the number pad starts
						// empty until an ID has been entered.
						if( _friendIDText == LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INPUT_ID_TEXT_ID) )
							_keyboard = TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.NumberPad,false,false,false,false);
						else
							_keyboard = TouchScreenKeyboard.Open(_friendIDText,TouchScreenKeyboardType.NumberPad,false,false,false,false);
					}
				}
			}
			if( _keyboard != null )
			{
				// Cancel is handled like done: the keyboard text is still filtered and stored.
				if( _keyboard.done || _keyboard.wasCanceled )
				{
					if( _keyboardBelong == ADDFRIEND )
					{
						_friendIDText = string.Empty;
						// Keeps only ASCII digits, then caps the result at 10 characters; "12-34
						// 5678 901" yields 11 digits and becomes "1234567890".
						for(int iii=0;iii < _keyboard.text.Length;iii++ )
						{
							if( _keyboard.text[iii] >= "0"[0] && _keyboard.text[iii] <= "9"[0] )
								_friendIDText += _keyboard.text[iii];
						}
						if( _friendIDText.Length > 10 )
						{
							_friendIDText = _friendIDText.Substring(0,10);
						}
						_keyboard.text = _friendIDText;
					}
					else if( _keyboardBelong == INVITEFRIEND )
					{
						_inviteText = string.Empty;
						// The three checks are disjoint, so each character is added at most once.
						// Digits and ASCII letters are kept, lowercase letters are upper-cased,
						// and the result is capped at 10; "ab-12c" becomes "AB12C".
						for(int iii=0;iii < _keyboard.text.Length;iii++ )
						{
							if( _keyboard.text[iii] >= "0"[0] && _keyboard.text[iii] <= "9"[0] )
								_inviteText += _keyboard.text[iii];
							if( _keyboard.text[iii] >= "a"[0] && _keyboard.text[iii] <= "z"[0] )
								_inviteText += (_keyboard.text[iii].ToString()).ToUpper()[0];
							if( _keyboard.text[iii] >= "A"[0] && _keyboard.text[iii] <= "Z"[0] )
								_inviteText += _keyboard.text[iii];
						}

						if( _inviteText.Length > 10 )
						{
							_inviteText = _inviteText.Substring(0,10);
						}
						_keyboard.text = _inviteText;
					}
					// Dropping the reference lets the next touch inside a rectangle open a fresh
					// keyboard.
					_keyboard = null;
					_keyboardBelong = NULL;
				}
			}

		//刷新
			if( _addFriendByID )
			{
				// Both input texts are redrawn every frame from the static strings so that edits
				// appear. Unity's bool check turns false once a panel object is destroyed.
				CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(_addFriendByID.transform.Find("InputText").transform,_friendIDText);
				(_addFriendByID.transform.Find("InputText")).renderer.material.SetColor("_Color",CommonMenuUIData.GREY_COLOR_1);
			}
			if( _inviteFriend )
			{
				CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(_inviteFriend.transform.Find("InputText").transform,_inviteText);
				(_inviteFriend.transform.Find("InputText")).renderer.material.SetColor("_Color",CommonMenuUIData.GREY_COLOR_1);
			}

		//Button
			if (_addFriendButton != null)
				_addFriendButton.Core();
			// The invite button runs only at or above the unlock level. CallBack sets it to null
			// after a successful invite, which stops it here.
			if (_inviteFriendButton != null)
				if(PlayerGeneralLogic.GetEXPLevel()>=FriendGeneralLogic.INVITE_UNLOCK_LEVEL)
					_inviteFriendButton.Core();

		//ShareButton
			if (_sinaWeiboButton != null)
				_sinaWeiboButton.Core();
		}
	}


	/// <summary>
	/// Draws each rectangle's diagonal from its top-left to its bottom-right corner as pixel
	/// offsets from the screen centre. On a 640-wide screen, x = 0.5 maps to 0 and z = 0.76 maps to
	/// about 166.
	/// </summary>
	public override void GizmosCore()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawLine( new Vector3(_friendIDTextRatio.x * Screen.width - Screen.width / 2,Screen.height / 2 - _friendIDTextRatio.y * Screen.height,0) , new Vector3(_friendIDTextRatio.z * Screen.width - Screen.width / 2,Screen.height / 2 - _friendIDTextRatio.w * Screen.height,0) );

		Gizmos.DrawLine( new Vector3(_inviteTextRatio.x * Screen.width - Screen.width / 2,Screen.height / 2 - _inviteTextRatio.y * Screen.height,0) , new Vector3(_inviteTextRatio.z * Screen.width - Screen.width / 2,Screen.height / 2 - _inviteTextRatio.w * Screen.height,0) );
	}

	/// <summary>
	/// Each panel is destroyed only when a scene object of that name exists, and the buttons are
	/// then dropped. The static panel fields keep destroyed references until InitCallBack replaces
	/// them.
	/// </summary>
	protected override void OnUnActiveHandler()
	{
		if(GameObject.Find("AddFriendByID"))
			Object.Destroy(_addFriendByID);
		if(GameObject.Find("InviteFriend"))
			Object.Destroy(_inviteFriend);
		if(GameObject.Find("InviteCode"))
			Object.Destroy(_inviteCode);

		_addFriendButton = null;
		_inviteFriendButton = null;
		_sinaWeiboButton = null;
	}
	/// <summary>
	/// Ignores the passed tabID and activates this tab's own ID.
	/// </summary>
	protected override void NoticeManagerActive(int tabID)
	{
		_tabManager.SetActive(_tabID);
	}
		
	/// <summary>
	/// Returns the filtered ID, or the localized prompt if nothing has been entered since
	/// InitCallBack.
	/// </summary>
	public static string GetAddFriendID()
	{
		return _friendIDText;
	}

	/// <summary>
	/// Returns the filtered code, which may still be the prompt, the level-low text or empty, as
	/// InitCallBack set it.
	/// </summary>
	public static string GetInviteText()
	{
		return _inviteText;
	}

	/// <summary>
	/// Shows an invite outcome in InfoText, which InitCallBack hid by scaling it to zero; this
	/// needs the invite panel to exist. A code matching none of the three values only hides the
	/// wheel.
	/// </summary>
	public static void CallBack(int retCode)
	{
		if( retCode == FriendGeneralLogic.INVITE_SUCCESS )
		{
			_inviteFriend.transform.Find("InfoText").transform.localScale = Vector3.one * 7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText((_inviteFriend.transform.Find("InfoText")).transform,CommonMenuUIData.SUCCESS_TEXT_ID);
			(_inviteFriend.transform.Find("InfoText")).renderer.material.SetColor("_Color",CommonMenuUIData.BLUE_COLOR_1);
			// After a success the button is dropped and its object hidden, so this panel cannot
			// send a second invite.
			_inviteFriendButton = null;
			(_inviteFriend.transform.Find("AddButton")).transform.localScale = Vector3.zero;
		}
		else if( retCode == FriendGeneralLogic.INVITE_FAIL )
		{
			_inviteFriend.transform.Find("InfoText").transform.localScale = Vector3.one * 7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText((_inviteFriend.transform.Find("InfoText")).transform,CommonMenuUIData.INVITE_ERROR_TEXT_ID);
			(_inviteFriend.transform.Find("InfoText")).renderer.material.SetColor("_Color",CommonMenuUIData.ORANGE_COLOR_1);
		}
		else if( retCode == FriendGeneralLogic.INVITE_DISCONNECT )
		{
			_inviteFriend.transform.Find("InfoText").transform.localScale = Vector3.one * 7.5f;
			CommonMenuUIData.SetupStoreFrameTitleBackText((_inviteFriend.transform.Find("InfoText")).transform,CommonMenuUIData.NETWORK_ERROR_TEXT_ID);
			(_inviteFriend.transform.Find("InfoText")).renderer.material.SetColor("_Color",CommonMenuUIData.ORANGE_COLOR_1);
		}
		// The wheel is hidden for every return code, which lets Core run again.
		LoadingWheel.Hide();
	}

	/// <summary>
	/// Builds the panels once the invite status is known. hasInvite -1 shows a network alert and
	/// creates no invite panel, 1 shows a hint and removes invite input, and any other value allows
	/// entry once the level permits. The ID and invite-code panels are built in every case, and
	/// then positioned per screen mode.
	/// </summary>
	public static void InitCallBack(int hasInvite)
	{
		string str;
		System.Text.RegularExpressions.Regex regex;
		_addFriendByID = Object.Instantiate(Resources.Load("Menus/Friend/AddFriendByID")) as GameObject;
		_addFriendByID.name = "AddFriendByID";
		_addFriendButton = new AddFriendButton(_addFriendByID.transform.Find("AddButton").transform);
		CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(_addFriendByID.transform.Find("IDText").transform,LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.YOUR_ID_TEXT_ID) + FriendGeneralLogic.GetPlayerID());
		CommonMenuUIData.SetupStoreFrameTitleBackText((_addFriendByID.transform.Find("AddText")).transform,CommonMenuUIData.USE_ID_TEXT_ID);
		(_addFriendByID.transform.Find("InfoText")).transform.localScale = Vector3.zero;
		// The prompt doubles as the field's starting value; Core compares against it to decide
		// whether to open the keyboard empty.
		_friendIDText =  LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INPUT_ID_TEXT_ID);
		CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(_addFriendByID.transform.Find("InputText").transform,_friendIDText);
		(_addFriendByID.transform.Find("InputText")).renderer.material.SetColor("_Color",CommonMenuUIData.GREY_COLOR_1);

		if( hasInvite != -1 )
		{
			_inviteFriend = Object.Instantiate(Resources.Load("Menus/Friend/InviteFriend")) as GameObject;
			_inviteFriend.name = "InviteFriend";
			CommonMenuUIData.SetupStoreFrameTitleBackText((_inviteFriend.transform.Find("TitleText")).transform,CommonMenuUIData.GET_INVITE_TEXT_ID);
			_inviteFriend.transform.Find("InfoText").transform.localScale = Vector3.zero;
			if( hasInvite == 1 )
			{
				CommonMenuUIData.SetupStoreFrameTitleBackText((_inviteFriend.transform.Find("DespText")).transform,CommonMenuUIData.HINT_INVITE_TEXT_ID);
				_inviteFriend.transform.Find("AddButton").transform.localScale = Vector3.zero;
				(_inviteFriend.transform.Find("InputBG")).transform.localScale = Vector3.zero;
				(_inviteFriend.transform.Find("InputText")).transform.localScale = Vector3.zero;
				_inviteText = string.Empty;
				// With x = 0 and z = -1, every touchX in 0..1 exceeds z, so Core treats every
				// touch as outside the invite rectangle.
				_inviteTextRatio.x = 0;
				_inviteTextRatio.z = -1;
			}
			else
			{
				str = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.UNLOCK_TEXT_ID);
				// Regex.Replace swaps every "#1". With INVITE_UNLOCK_LEVEL 5, "level #1" becomes
				// "level 5".
				regex = new System.Text.RegularExpressions.Regex("#1");
				if (regex.IsMatch(str))
					str = regex.Replace(str, "" + FriendGeneralLogic.INVITE_UNLOCK_LEVEL);
				CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly((_inviteFriend.transform.Find("DespText")).transform,str);
				
				// Below the unlock level the field shows a level-low text instead of the prompt,
				// and Core opens no keyboard for it.
				if( PlayerGeneralLogic.GetEXPLevel() >= FriendGeneralLogic.INVITE_UNLOCK_LEVEL )
				{
					CommonMenuUIData.SetupStoreFrameTitleBackText((_inviteFriend.transform.Find("InputText")).transform,CommonMenuUIData.INPUT_INVITE_TEXT_ID);
					_inviteText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INPUT_INVITE_TEXT_ID);
				}
				else
				{
					CommonMenuUIData.SetupStoreFrameTitleBackText((_inviteFriend.transform.Find("InputText")).transform,CommonMenuUIData.LEVEL_LOW_TEXT_ID);
					_inviteText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.LEVEL_LOW_TEXT_ID);
				}
				// The button is created even below the unlock level; Core drives it only once that
				// level is reached.
				_inviteFriendButton = new InviteButton(_inviteFriend.transform.Find("AddButton").transform);
			}
		}
		else
			AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_CONNECTION_FAILED_TEXT_ID),LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_SERVER_CONNECTION_FAILED_TEXT_ID),LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID),null);

		_inviteCode = Object.Instantiate(Resources.Load("Menus/Friend/InviteCode")) as GameObject;
		_inviteCode.name = "InviteCode";
		str = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.MY_INVITE_TEXT_ID);
		regex = new System.Text.RegularExpressions.Regex("#1");
		// Fills #1 with the player's own invite code.
		if (regex.IsMatch(str))
			str = regex.Replace(str, string.Empty+FriendGeneralLogic.GetMyInvite());
		CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly((_inviteCode.transform.Find("MyCodeText")).transform,str);
		str = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INVITE_MESSAGE_TEXT_ID);
		regex = new System.Text.RegularExpressions.Regex("#1");
		// Fills #1 with INVITE_LEFT_AWARD.
		if (regex.IsMatch(str))
			str = regex.Replace(str,""+FriendGeneralLogic.INVITE_LEFT_AWARD);
		CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly((_inviteCode.transform.Find("DespText")).transform,str);
		(_inviteCode.transform.Find("DespText")).renderer.material.SetColor("_Color",CommonMenuUIData.ORANGE_COLOR_1);
		CommonMenuUIData.SetupStoreFrameTitleBackText((_inviteCode.transform.Find("ShareText")).transform,CommonMenuUIData.ENTRY_TEXT_ID);
		str = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.WEIBO_CONTEXT_TEXT_ID);
		regex = new System.Text.RegularExpressions.Regex("#1");
		// The share text has two slots: #1 becomes DOWNLOAD_WEBSITE and #2 becomes the player's
		// invite code.
		if (regex.IsMatch(str))
			str = regex.Replace(str,FriendGeneralLogic.DOWNLOAD_WEBSITE);
		regex = new System.Text.RegularExpressions.Regex("#2");
		if (regex.IsMatch(str))
			str = regex.Replace(str,string.Empty+FriendGeneralLogic.GetMyInvite());

		CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly((_inviteCode.transform.Find("WeiboText")).transform,str);
		_sinaWeiboButton = new ShareTextButton(_inviteCode.transform.Find("WeiboButton").transform);

		// Fixed world positions per screen mode. In any other mode only the invite-code panel
		// moves, to y = 0, and the other panels keep their prefab positions.
		if( GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE )
		{
			if(_addFriendByID)
			{
				_addFriendByID.transform.position = new Vector3(18, 230, _addFriendByID.transform.position.z);
			}
			if(_inviteFriend)
			{
				_inviteFriend.transform.position = new Vector3(-480, 230, _inviteFriend.transform.position.z);
			}
			if(_inviteCode)
			{
				_inviteCode.transform.position = new Vector3(-160, 12, _inviteCode.transform.position.z);
			}
		}
		else if( GlobalVars.GetScreenMode() == GlobalVars.IPHONE_SCREEN_MODE )
		{
			if(_addFriendByID)
			{
				_addFriendByID.transform.position = new Vector3(18, 207, _addFriendByID.transform.position.z);
			}
			if(_inviteFriend)
			{
				_inviteFriend.transform.position = new Vector3(-462, 203, _inviteFriend.transform.position.z);
			}
			if(_inviteCode)
			{
				_inviteCode.transform.position = new Vector3(-191, -2, _inviteCode.transform.position.z);
			}
		}
		else
		{
			if(_inviteCode)
			{
				_inviteCode.transform.position = new Vector3(_inviteCode.transform.position.x, 0, _inviteCode.transform.position.z);
			}
		}
		// Hiding the wheel releases Core, which returns early while the wheel shows.
		LoadingWheel.Hide();
	}
}
