/*
 * A debug login screen. It draws email and password fields with immediate-mode GUI and runs the
 * login and register buttons each frame. The buttons are built in Awake from the children
 * "LoginButton" and "RegistButton". The field rectangles are kept as fractions of the screen and
 * scaled to pixels on every OnGUI call, so they follow resolution changes.
 */
using UnityEngine;

[System.Serializable]
public class DebugLoginPanelScript : MonoBehaviour {
	public GUIStyle debugLoginGUIStyle;

	DebugLoginButton _loginButton;
	
	DebugRegistButtonInLogin _registButton;
	
	string _emailText;
	
	string _passwordText;
	
	Rect _emailTextNomalizedRect;
	
	Rect _passwordTextNomalizedRect;
	
	/// <summary>
	/// While true, Update skips both buttons; in this class only Start sets it, to false.
	/// </summary>
	bool _locking;
	
	public DebugLoginPanelScript (){
		_emailText = string.Empty;
		_passwordText = string.Empty;
		
		// Fractions of screen width and height; on a 1024x768 screen the email field is at x
		// 435.2, y 192, size 384 by 76.8.
		_emailTextNomalizedRect = new Rect(0.425f , 0.25f , 0.375f , 0.1f);
		_passwordTextNomalizedRect = new Rect(0.425f , 0.375f , 0.375f , 0.1f);
	}

	public virtual void Awake(){
		_loginButton = new DebugLoginButton(transform.Find("LoginButton"));
		_registButton = new DebugRegistButtonInLogin(transform.Find("RegistButton"));
	}
	
	public virtual void Start(){
		_locking = false;
	}
	
	public virtual void Update(){
		if(!_locking)
		{
			_loginButton.Core();
			_registButton.Core();
		}
	}
	
	public virtual void OnGUI(){
		// The email is limited to 20 characters and the password to 18; "*"[0] is the mask
		// character '*'.
		_emailText = GUI.TextField(new Rect(_emailTextNomalizedRect.xMin * Screen.width , _emailTextNomalizedRect.yMin * Screen.height , _emailTextNomalizedRect.width * Screen.width , _emailTextNomalizedRect.height * Screen.height) , _emailText , 20 , debugLoginGUIStyle);
		_passwordText = GUI.PasswordField(new Rect(_passwordTextNomalizedRect.xMin * Screen.width , _passwordTextNomalizedRect.yMin * Screen.height , _passwordTextNomalizedRect.width * Screen.width , _passwordTextNomalizedRect.height * Screen.height) , _passwordText , "*"[0] , 18 , debugLoginGUIStyle);
	}
	
	public virtual string GetEMail(){
		return _emailText;
	}
	
	public virtual string GetPassword(){
		return _passwordText;
	}
	
}
