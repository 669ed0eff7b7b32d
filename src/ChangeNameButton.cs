/*
 * Opens a change-name dialog and collects a new nickname through the on-screen keyboard.
 * Activation sets FriendGeneralLogic._freazeButton, loads the dialog prefab if none exists and
 * wraps its SubmitButton and CancelButton. Core then opens or drops the keyboard by where the last
 * touch falls, echoes the stored name into the dialog and drives both child buttons. The name
 * lives in the static _newName, shared by every instance, which ComfirmButton reads through
 * GetNewName, while CancelButton destroys the dialog.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeNameButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 180;
	[NonSerialized]
	private static int _HEIGHT = 80;
	
	/// <summary>
	/// Text-area corners as screen fractions: x and y are the left and top edges, z and w the right
	/// and bottom, with y measured from the top.
	/// </summary>
	[NonSerialized]
	private static Vector4 TEXT_RATIO_IPHONE_5 = new Vector4(0.33f, 0.4f, 0.67f, 0.5f);
	[NonSerialized]
	private static Vector4 TEXT_RATIO_IPHONE = new Vector4(0.28f, 0.4f, 0.72f, 0.5f);
	[NonSerialized]
	private static Vector4 TEXT_RATIO_IPAD = new Vector4(0.3f, 0.4f, 0.7f, 0.5f);

	/// <summary>
	/// Static, so a keyboard result stored by one instance is what every instance and ComfirmButton
	/// sees.
	/// </summary>
	[NonSerialized]
	private static string _newName = string.Empty;
	
	[NonSerialized]
	private static GameObject _changeNameDialog = null;
	
	private string _friendID;

	private ComfirmButton _comfirmButton;
	private CancelButton _cancelButton;

	private Vector4 _textRatio;
	
	private TouchScreenKeyboard _keyboard;
	
	
	public ChangeNameButton (Transform buttonView, string friendID) : base (buttonView.Find("ChangeNameButtonUp"), buttonView.Find("ChangeNameButtonDown"), _WIDTH, _HEIGHT)
	{	
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("ChangeNameButtonText"), CommonMenuUIData.CHANGE_NICKNAME_TEXT_ID);
		buttonView.Find("ChangeNameButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.GREY_COLOR_1);
		
		_friendID = friendID;
		
		_newName = string.Empty;
								
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
		{
			_textRatio = TEXT_RATIO_IPAD;
		}

		else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_SCREEN_MODE)
		{
			_textRatio = TEXT_RATIO_IPHONE;
		}
		
		else
		{
			// Any screen mode other than iPad or iPhone falls through to the iPhone 5 ratio.
			_textRatio = TEXT_RATIO_IPHONE_5;
		}
		
								
	}
	
	/// <summary>
	/// Draws the text area's diagonal in screen-centred units with y up; on a 1024x768 screen the
	/// iPad ratio starts at (0.3*1024-512, 384-0.4*768) = (-204.8, 76.8).
	/// </summary>
	public virtual void GizmosCore ()
	{
		Gizmos.color = Color.green;
		
		Gizmos.DrawLine(
		new Vector3(
			(_textRatio.x * Screen.width) - Screen.width / 2,
			Screen.height / 2 - (_textRatio.y * Screen.height),
			0
		),
		new Vector3(
			(_textRatio.z * Screen.width) - Screen.width / 2,
			Screen.height / 2 - (_textRatio.w * Screen.height),
			0
		)	
		);
		
	}
	
	public override void Core ()
	{
		base.Core();
		
		// While the dialog is open: its text area, the keyboard and its buttons.
		if (_changeNameDialog != null)
		{
			if (Input.touchCount != 0)
			{
				// Touch y is measured from the bottom, the ratio's y from the top.
				Touch touch = Input.GetTouch(Input.touchCount - 1);
				float touchX = touch.position.x / Screen.width;
				float touchY = touch.position.y / Screen.height;
				
				// With the iPad ratio the inside band is touchX 0.3 to 0.7 and touchY 0.5 to 0.6,
				// so a touch at (0.5, 0.55) opens the keyboard and one at (0.5, 0.45) closes it.
				if (touchX > _textRatio.z || touchX < _textRatio.x || touchY > 1 - _textRatio.y || touchY < 1 - _textRatio.w)
				{
					// A touch outside the text area drops the keyboard and what was typed in it.
					if (_keyboard != null)
					{
						_keyboard.active = false;
						_keyboard = null;
					}
				}
				else if (_keyboard == null)
				{
					// The keyboard starts from the current name, and no second one is opened while
					// _keyboard is held.
					_keyboard = TouchScreenKeyboard.Open(_newName, TouchScreenKeyboardType.Default, false, false, false, false);
				}
			}
			
			// The name changes only when the keyboard reports done; text still being typed never
			// reaches _newName.
			if (_keyboard != null && _keyboard.done)
			{
				SetReturnName(_keyboard.text);
				_keyboard = null;
			}
			
			// Rewritten every frame so the dialog shows the latest stored name.
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(_changeNameDialog.transform.Find("InputText"), _newName);
			
			_comfirmButton.Core();
			_cancelButton.Core();
		}
	}

	public override void OnActiveHandler ()
	{	
		if (Application.isLoadingLevel) return;
		
		FriendGeneralLogic._freazeButton = true;
		
		_newName = string.Empty;
		
		// The dialog is built only if none exists; pressing again while it is open just clears the
		// name.
		if (_changeNameDialog == null)
		{
			_changeNameDialog = UnityEngine.Object.Instantiate(Resources.Load("Menus/Friend/ChangeNameDialog")) as GameObject;
			
			_changeNameDialog.name = "ChangeNameDialog";
			
			CommonMenuUIData.SetupStoreFrameTitleBackText(_changeNameDialog.transform.Find("DescriptionText"), CommonMenuUIData.INPUT_NAME_TEXT_ID);
			_changeNameDialog.transform.Find("DescriptionText").renderer.material.SetColor("_Color", CommonMenuUIData.WHITE_COLOR_1);
			
			_changeNameDialog.transform.Find("InfoText").localScale = Vector3.zero;
			
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(_changeNameDialog.transform.Find("InputText"), _newName);
			_changeNameDialog.transform.Find("InputText").renderer.material.SetColor("_Color", CommonMenuUIData.GREY_COLOR_1);

			_comfirmButton = new ComfirmButton(_changeNameDialog.transform.Find("SubmitButton").transform);
			_cancelButton = new CancelButton(_changeNameDialog.transform.Find("CancelButton").transform);
		}

		
	}
	
	public override void OnDownHandler ()
	{		
    	((MonoFriendTab)GameObject.Find ("FriendTab").GetComponent (typeof(MonoFriendTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	public virtual string GetFriendID ()
	{
		return _friendID;
	}
	
	public static string GetNewName ()
	{
		return _newName;
	}
	
	public static void SetReturnName (string name)
	{
		_newName = name;
	}
}
