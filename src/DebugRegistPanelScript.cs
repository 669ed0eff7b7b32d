/*
 * A debug registration form drawn with Unity's immediate-mode GUI. OnGUI draws e-mail, name,
 * password and retype fields at screen-fraction rectangles and writes their text back on each
 * pass. Update checks those strings, puts the first failing rule's message or nothing on the
 * Message text mesh, and drives the register button unless _locking is set.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

[Serializable]
public class DebugRegistPanelScript : MonoBehaviour
{
	[NonSerialized]
	public static string MatchEmailPattern =
	@"^(([\w-]+\.)+[\w-]+|([a-zA-Z]{1}|[\w-]{2,}))@"
	+ @"((([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\.([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\."
	+ @"([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\.([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])){1}|"
	+ @"([a-zA-Z0-9]+\.)+[a-zA-Z]{2,5})$";	
	
	/// <summary>
	/// Six to eighteen lowercase letters, digits, underscores or hyphens: "Player1" fails on the
	/// capital P, "player1" passes.
	/// </summary>
	[NonSerialized]
	public static string UserNamePattern = @"^[a-z0-9_-]{6,18}$";

	private DebugRegistButton _registButton;
	
	private TextMesh _messageText;
	
	private string _emailText;
	private string _passwordText;
	private string _retypeText;
	private string _nameText;
	
	private Rect _emailTextNomalizedRect;
	private Rect _nameTextNomalizedRect;
	
	private Rect _passwordTextNomalizedRect;
	private Rect _retypeTextNomalizedRect;
	
	public GUIStyle debugRegistGUIStyle;
	
	private bool _locking;

	public DebugRegistPanelScript ()
	{
		_emailText = string.Empty;
		_passwordText = string.Empty;
		_retypeText = string.Empty;
		_nameText = string.Empty;
		
		// Each rectangle is x, y, width, height as screen fractions, one row every 0.125 of the
		// height; on a 1024x768 screen the e-mail field is 384 by 76.8 at (435.2, 192).
		_emailTextNomalizedRect = new Rect (0.425f, 0.25f, 0.375f, 0.1f);
		_nameTextNomalizedRect = new Rect (0.425f, 0.375f, 0.375f, 0.1f);		
		_passwordTextNomalizedRect = new Rect (0.425f, 0.50f, 0.375f, 0.1f);
		_retypeTextNomalizedRect = new Rect (0.425f, 0.625f, 0.375f, 0.1f);
	}
	
	public virtual void Awake ()
	{
		_registButton = new DebugRegistButton(transform.Find("RegistButton"));
		
		_messageText = transform.Find("Message").GetComponent("TextMesh") as TextMesh;
	}

	public virtual void Start ()
	{
		_locking = false;
	}

	public virtual void Update ()
	{
		if (!_locking)
		{
			_registButton.Core();
		}
		
		// Only the first failing rule shows; each check waits while its own field has focus or is
		// empty, so a half-typed entry is not flagged.
		if (GUI.GetNameOfFocusedControl () != "Email" && _emailText != string.Empty && !Regex.IsMatch (_emailText, MatchEmailPattern))
		{
			_messageText.text = "Invalid E-mail\nAddress!";
		}
		
		else if (GUI.GetNameOfFocusedControl () != "Name" && _nameText != string.Empty && !Regex.IsMatch (_nameText, UserNamePattern))
		{
			_messageText.text = "Name can only contains\n digits chars and _ -\nbetween 6-18!";
		}
		
		else if (GUI.GetNameOfFocusedControl () != "Password" && _passwordText != string.Empty && (_passwordText.Length < 6))
		{
			// Only the six-character minimum is tested here; the password field's 18-character
			// limit caps the other end.
			_messageText.text = "Passwords between 6-18!";
		}
		
		else if (_passwordText != string.Empty && _retypeText != string.Empty && _passwordText != _retypeText
		&& GUI.GetNameOfFocusedControl () != "Password" && GUI.GetNameOfFocusedControl () != "Retype")
		{
			_messageText.text = "password not\nthe same!";
		}
		
		else
		{
			_messageText.text = string.Empty;
		}
	}
	
	public virtual void OnGUI ()
	{
		GUI.SetNextControlName("Email");
		// Each call's return replaces the field text, and SetNextControlName supplies the names
		// Update compares with focus; the e-mail field takes at most 20 characters.
		_emailText = GUI.TextField (new Rect(
		_emailTextNomalizedRect.xMin * Screen.width, _emailTextNomalizedRect.yMin * Screen.height, 
		_emailTextNomalizedRect.width * Screen.width, _emailTextNomalizedRect.height * Screen.height),
		_emailText, 20, debugRegistGUIStyle);
		
		GUI.SetNextControlName("Name");
		_nameText = GUI.TextField (new Rect(
		_nameTextNomalizedRect.xMin * Screen.width, _nameTextNomalizedRect.yMin * Screen.height, 
		_nameTextNomalizedRect.width * Screen.width, _nameTextNomalizedRect.height * Screen.height),
		_nameText, 18, debugRegistGUIStyle);
		
		GUI.SetNextControlName("Password");
		_passwordText = GUI.PasswordField (new Rect(
		_passwordTextNomalizedRect.xMin * Screen.width, _passwordTextNomalizedRect.yMin * Screen.height, 
		_passwordTextNomalizedRect.width * Screen.width, _passwordTextNomalizedRect.height * Screen.height),
		_passwordText, '*', 18, debugRegistGUIStyle);

		GUI.SetNextControlName("Retype");
		_retypeText = GUI.PasswordField (new Rect(
		_retypeTextNomalizedRect.xMin * Screen.width, _retypeTextNomalizedRect.yMin * Screen.height, 
		_retypeTextNomalizedRect.width * Screen.width, _retypeTextNomalizedRect.height * Screen.height),
		_retypeText, '*', 18, debugRegistGUIStyle);
	}
	
	public virtual string GetEMail ()
	{
		return _emailText;
	}
	
	public virtual string GetPassword ()
	{
		return _passwordText;
	}
	
	public virtual string GetName ()
	{
		return _nameText;
	}

}
