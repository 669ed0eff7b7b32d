/*
 * A code-entry dialog that runs an IAP callback only if the player types the code it displays.
 * Awake places the dialog and works out its bounds, Start opens the on-screen keyboard, and Init
 * stores the callback and makes a code whose length grows with the bank tier. Update drives the OK
 * button, closes the dialog on a touch inside it but off the button, and compares the typed text
 * when the keyboard finishes.
 */
using UnityEngine;

[System.Serializable]
public class MonoChargeIAPDialog : MonoBehaviour {
	//------------------------
	// Local values : 
	//------------------------
	
	[System.NonSerialized]
	private static int _WIDTH = 564;
	[System.NonSerialized]
	private static int _HEIGHT = 408;
	
	/// <summary>
	/// Dialog bounds as fractions of the screen, in the same 0 to 1 space as the normalized touches
	/// in Update.
	/// </summary>
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	
	private ChargeIAPPopUpOkButton _okButton;
	
	//------------------------
	// Derive values : 
	//------------------------
	
	private iPhoneKeyboard 	_keyboard;
	/// <summary>
	/// Text typed so far. It starts empty, so the keyboard opens with no text.
	/// </summary>
	private string			_cheatCode;
	/// <summary>
	/// The code made by Init and shown in CodeText; Init must run before the keyboard is done for
	/// the comparison to make sense.
	/// </summary>
	private string			_targetCheatCode;
	
	private Boo.Lang.ICallable		_IAPCallBackFunction;
	
	//------------------------
	// Derive functions : 
	//------------------------
	
	public MonoChargeIAPDialog(){
		_cheatCode = string.Empty;
	}
	
	public virtual void Awake(){
		// With a screen height of 640 and y = 120: top = (320 + 120 + 204) / 640 = 1.00625 and
		// bottom = (320 + 120 - 204) / 640 = 0.36875.
		transform.position = new Vector3( 0 , 120 , -0.5f  ); 
		
		_top = ( GlobalVars.GetScreenHeight()/2 + ( transform.position.y + _HEIGHT/2 ))/ GlobalVars.GetScreenHeight();
		_bottom = ( GlobalVars.GetScreenHeight()/2 + ( transform.position.y - _HEIGHT/2 ))/ GlobalVars.GetScreenHeight();
		_left = ( GlobalVars.GetScreenWidth()/2 + ( transform.position.x - _WIDTH/2 )) / GlobalVars.GetScreenWidth();
		_right = ( GlobalVars.GetScreenWidth()/2 + ( transform.position.x + _WIDTH/2 )) / GlobalVars.GetScreenWidth();
		
		_okButton = new ChargeIAPPopUpOkButton( transform.Find("OkButton") );
		
		CommonMenuUIData.SetupStoreButtonText( ((transform.Find("OkButton"))).Find("DialogText"), CommonMenuUIData.OK_BUTTON_TEXT_ID );
		
	}
	
	public virtual void Start(){
		// The keyboard opens once, and nothing here opens it again after it is done.
		_keyboard = iPhoneKeyboard.Open( _cheatCode , iPhoneKeyboardType.Default , false );
	}
	
	public virtual void Init( int bankID , Boo.Lang.ICallable IAPCallBack ){		
		_IAPCallBackFunction = IAPCallBack;
		
		Debug.Log( bankID );
		
		// The code is a prefix of an Md5 of a random value. Its length is 2, 4, 8 or 16 characters
		// for tiers 001 to 004, and the whole hash for 005 and any other ID.
		if( bankID == BankGeneralLogicData.BANK_001 || bankID == BankGeneralLogicData.CONVERT_001 ){
			_targetCheatCode = EncryptedPlayerPrefs.Md5( "_" + Random.value ).Substring( 0 , 2 );		
		}else if( bankID == BankGeneralLogicData.BANK_002 || bankID == BankGeneralLogicData.CONVERT_002 ){
			_targetCheatCode = EncryptedPlayerPrefs.Md5( "_" + Random.value ).Substring( 0 , 4 );		
		}else if( bankID == BankGeneralLogicData.BANK_003 || bankID == BankGeneralLogicData.CONVERT_003 ){
			_targetCheatCode = EncryptedPlayerPrefs.Md5( "_" + Random.value ).Substring( 0 , 8 );		
		}else if( bankID == BankGeneralLogicData.BANK_004 || bankID == BankGeneralLogicData.CONVERT_004 ){
			_targetCheatCode = EncryptedPlayerPrefs.Md5( "_" + Random.value ).Substring( 0 , 16 );		
		}else if( bankID == BankGeneralLogicData.BANK_005 || bankID == BankGeneralLogicData.CONVERT_005 ){
			_targetCheatCode = EncryptedPlayerPrefs.Md5( "_" + Random.value );		
		}else{
			_targetCheatCode = EncryptedPlayerPrefs.Md5( "_" + Random.value );		
		}
		
		( ( (TextMesh)(transform.Find("CodeText")).GetComponent( typeof( TextMesh ) )) as TextMesh ).text = _targetCheatCode;	
	}
	
	public virtual void Update(){
		_okButton.Core();
		
		if( Input.touchCount != 0 ){
			// Only the most recent touch is tested.
			Touch myTouch = Input.GetTouch( Input.touchCount - 1);
			float x = ( (float)myTouch.position.x / (float)Screen.width );
			float y = ( (float)myTouch.position.y / (float)Screen.height );
			if( x <= _right && x >= _left &&
				y <= _top && y >= _bottom ){
										
					// A touch that begins inside the dialog but off the OK button cancels and
					// destroys the dialog.
					if( _okButton.TestInRange() == false ){
						if( myTouch.phase == TouchPhase.Began ){		
							OnCancelHandler();
						}
					}
			}
		}
		
		// The typed text is copied every frame while the keyboard is active, so it holds the last
		// value before the keyboard reports done.
		if( _keyboard != null && _keyboard.active ){
			_cheatCode = _keyboard.text;
		}
		if( _keyboard != null && _keyboard.done ){
			// The keyboard is dropped right away, so there is one try only: a wrong code leaves
			// the dialog open, with no keyboard and no callback.
			_keyboard = null;
			
			// The match is exact and case-sensitive; the callback is called with no arguments.
			if( _cheatCode == _targetCheatCode )
				_IAPCallBackFunction.Call( new object[0] );
		}
	}
	
	public virtual void Destroy(){
		Destroy( gameObject );	
	}
	
	/// <summary>
	/// Plays the back sound only if a StoreTab exists, but destroys the dialog in every case.
	/// </summary>
	public virtual void OnCancelHandler(){
		if( GameObject.Find("StoreTab") )
			( (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) ).GetUIAudioManager().PlaySoundByID( AudioData.UI_BACK_SOUND_ID );
		
		Destroy();
	}
}
