/*
 * Shows the detail dialog for one bank offer and hides it when a touch lands in the right place.
 * The constructor places the icon, works out the dialog's screen bounds, wraps the buy button and
 * sets the title from the bank type. Core runs once per frame: it stands aside while a purchase or
 * an overlay dialog is active, drives the buy button, tests touches against the bounds, then calls
 * ShowType. ShowType and its two helpers reapply the price text, the scales and the button state
 * on every call.
 */
using UnityEngine;

[System.Serializable]
public class BankDialog : IBankDialog {
	//------------------------
	// Local values : 
	//------------------------
	
	[System.NonSerialized]
	private static int _WIDTH = 564;
	[System.NonSerialized]
	private static int _HEIGHT = 408;
	
	/// <summary>
	/// Dialog bounds as fractions of the screen (0 at the bottom or left, 1 at the top or right),
	/// so they can be compared with normalized touch positions.
	/// </summary>
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	
	private int 					_bankID;
	private GameObject 				_bankIcon;
	
	private GameObject				_frameView;
	private BankBuyButton			_buyButton;	
	
	//------------------------
	// functions
	//------------------------
	
	public BankDialog(GameObject frameView, int bankID, GameObject bankIcon ){
		_frameView = frameView;
		_bankID = bankID;
		_bankIcon = bankIcon;
		
		// The icon sits 130 units left of and 10 above the frame's centre, with z offset by -0.001
		// so it does not share the frame's depth.
		_bankIcon.transform.position = new Vector3(_frameView.transform.position.x - 130, _frameView.transform.position.y + 10, _frameView.transform.position.z - 0.001f);
		_bankIcon.transform.localScale = Vector3.one * 1.25f;
		
		// Half of the frame size is 282 by 204. With a screen height of 640 and a frame at y = 0:
		// top = (320 + 204) / 640 = 0.81875 and bottom = (320 - 204) / 640 = 0.18125.
		_top = ( GlobalVars.GetScreenHeight()/2 + ( _frameView.transform.position.y + _HEIGHT/2 ))/ GlobalVars.GetScreenHeight();
		_bottom = ( GlobalVars.GetScreenHeight()/2 + ( _frameView.transform.position.y - _HEIGHT/2 ))/ GlobalVars.GetScreenHeight();
		_left = ( GlobalVars.GetScreenWidth()/2 + ( _frameView.transform.position.x - _WIDTH/2 )) / GlobalVars.GetScreenWidth();
		_right = ( GlobalVars.GetScreenWidth()/2 + ( _frameView.transform.position.x + _WIDTH/2 )) / GlobalVars.GetScreenWidth();
		
		// The buy button is looked up by child name, so the frame prefab must contain a child
		// called BuyButton.
		_buyButton = new BankBuyButton( _frameView.transform.Find("BuyButton"), _bankID );
		
		int bankType = BankGeneralLogicData.GetBankType( _bankID );
		
		// Only hard-coin and convert banks get a title here; any other type leaves the title
		// untouched, and the ShowType call below throws for it.
		if( bankType == BankGeneralLogicData.HARD_COIN_TYPE ){
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly( _frameView.transform.Find("TitleTextFront"), string.Empty + BankGeneralLogicData.GAIN_HARD_NUM[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.HARD_COIN_TEXT_ID ) );
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly( _frameView.transform.Find("TitleTextBack"), string.Empty + BankGeneralLogicData.GAIN_HARD_NUM[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.HARD_COIN_TEXT_ID ) );
			
		}else if( bankType == BankGeneralLogicData.CONVERT_TYPE ){
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly( _frameView.transform.Find("TitleTextFront"), string.Empty + BankGeneralLogicData.GAIN_SOFT_NUM[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.SOFT_COIN_TEXT_ID ) );
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly( _frameView.transform.Find("TitleTextBack"), string.Empty + BankGeneralLogicData.GAIN_SOFT_NUM[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.SOFT_COIN_TEXT_ID ) );
		
		}
		_frameView.transform.Find("PriceText").renderer.material.SetColor( "_Color", CommonMenuUIData.BLUE_COLOR_1 );	
		
		// Sets the price text and the buy button right away, so the first frame already shows
		// them.
		ShowType();
		
	}
	
	public virtual int GetBankID(){
		return _bankID;	
	}
	
	/// <summary>
	/// Destroys both the frame and the icon, since the icon is a separate object that the frame
	/// does not own.
	/// </summary>
	public virtual void Destory(){
		GameObject.Destroy( _frameView );	
		GameObject.Destroy(_bankIcon);
	}
	
	public virtual void Core(){
		/**
		 * app store version : if still in purchasing, stop active anything else
		 */
		if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE && BankBuyButton.IsIAPPurchasing() == true ){
			return;
		}	
		//v1.4 : set free coin dialog and charge dialog lay on front
		if( GameObject.FindWithTag("ChargeDialog") != null || GameObject.FindWithTag("ChargeIAPDialog") != null || GameObject.FindWithTag("FreeCoinDialog") != null  ){	
			// While any of these tagged dialogs exists, this dialog ignores input, so the dialog
			// on top gets the touches.
			return;	
		}
		
		_buyButton.Core();
		
		if( Input.touchCount != 0 ){
			// Only the most recent touch, at index touchCount - 1, is tested.
			Touch myTouch = Input.GetTouch( Input.touchCount - 1);
			float x = ( (float)myTouch.position.x / (float)Screen.width );
			float y = ( (float)myTouch.position.y / (float)Screen.height );
			// The touch is normalized by the real screen size, so it is compared in the same 0 to
			// 1 space as the bounds.
			if( x <= _right && x >= _left &&
				y <= _top && y >= _bottom ){
										
					// A touch that begins inside the dialog but off the buy button closes the
					// dialog; touches on the buy button are left to the button.
					if( _buyButton.TestInRange() == false ){
						if( myTouch.phase == TouchPhase.Began ){		
							NoticeHide();
						}
					}
			}
		}
		
		// Runs every frame, so the price text, scales and button activation are rewritten even
		// when nothing has changed.
		ShowType();
	}
	
	/// <summary>
	/// Plays the back sound, then asks the scroller to hide this dialog; both objects are found by
	/// name each time.
	/// </summary>
	private void NoticeHide(){
		( (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) ).GetUIAudioManager().PlaySoundByID( AudioData.UI_BACK_SOUND_ID );
		( (MonoBankScroller)GameObject.Find("BankScroller").GetComponent(typeof(MonoBankScroller)) ).HideDialog();
	}
	
	public virtual void ShowType(){
		int bankType = BankGeneralLogicData.GetBankType( _bankID );
		if( bankType == BankGeneralLogicData.HARD_COIN_TYPE ){
			ShowHardCoinType();
		}else if( bankType == BankGeneralLogicData.CONVERT_TYPE ){
			ShowConvertType();
		}else{
			// Any bank type other than hard coin or convert stops with an exception, from the
			// constructor as well as from Core.
			throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );	
		}
	}
	
	private void ShowHardCoinType(){
		// The price text is scaled to 10 and the buy button to 1 on every call, so any other scale
		// set elsewhere is overwritten.
		_frameView.transform.Find("PriceText").localScale = Vector3.one * 10;
		_frameView.transform.Find("BuyButton").localScale = new Vector3( 1 , 1 , 1);
		
		CommonMenuUIData.SetupStoreButtonText( _frameView.transform.Find("BuyButton/DialogButtonText"), CommonMenuUIData.BUY_BUTTON_TEXT_ID );
		
		_buyButton.SetActive();
		
		// The price format depends on the build: a 91 price with a localized suffix, the App Store
		// currency string, or a localized money symbol followed by the price tier.
		if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 ){
			( _frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = BankGeneralLogicData.PRODUCT_PRICE_91[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.PRICE_TEXT_FOR_91_TEXT_ID );
		}else if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE ){		
			( _frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = BankGeneralLogicData.PRODUCT_CURRENCY_APPSTORE[_bankID];
		}else{
			( _frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.MONEY_SYMBLE_TEXT_ID ) + BankGeneralLogicData.PRICE_TIER[_bankID];
		}
	}
	
	/// <summary>
	/// Does exactly the same steps as ShowHardCoinType; only the caller's branch differs.
	/// </summary>
	private void ShowConvertType(){
		_frameView.transform.Find("PriceText").localScale = Vector3.one * 10;
		_frameView.transform.Find("BuyButton").localScale = new Vector3( 1 , 1 , 1);
		
		CommonMenuUIData.SetupStoreButtonText( _frameView.transform.Find("BuyButton/DialogButtonText"), CommonMenuUIData.BUY_BUTTON_TEXT_ID );
		
		_buyButton.SetActive();
		
		if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 ){
			( _frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = BankGeneralLogicData.PRODUCT_PRICE_91[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.PRICE_TEXT_FOR_91_TEXT_ID );
		}else if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE ){		
			( _frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = BankGeneralLogicData.PRODUCT_CURRENCY_APPSTORE[_bankID];
		}else{
			( _frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.MONEY_SYMBLE_TEXT_ID ) + BankGeneralLogicData.PRICE_TIER[_bankID];
		}
	}
}
