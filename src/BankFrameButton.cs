/*
 * Shows one bank offer as a tappable frame in the bank scroller and selects that bank when it is
 * activated. The constructor positions the icon, writes the title and price according to the bank
 * type, and adds a bonus mark for paid offers. Core passes input to the base button only while the
 * scroller reports it is in active range, then keeps the frame's background visible. The handlers
 * reach the scroller and the store tab by looking them up by name.
 */
using UnityEngine;

[System.Serializable]
public class BankFrameButton : SimpleRectButtonBase {
	[System.NonSerialized]
	private static int _WIDTH = 225;
	[System.NonSerialized]
	private static int _HEIGHT = 154;
	
	private int	_bankID;
	
	private Transform _bankIconTransform;
	
	private GameObject _frameView;
	
	/// <summary>
	/// The same BG child is passed as both the up and the down graphic, so the frame uses one
	/// visual for both states.
	/// </summary>
	public BankFrameButton( GameObject frameView , int bankID , Transform bankIcon ) : base( frameView.transform.Find("BG") , frameView.transform.Find("BG") , _WIDTH , _HEIGHT ){
		
		_frameView = frameView;
		_bankID = bankID;
		_bankIconTransform = bankIcon;
		
		// The icon goes to BG's position, with z offset by -0.001 so it does not share BG's depth,
		// and is shrunk to 0.85.
		_bankIconTransform.position = new Vector3( _buttonUp.position.x , _buttonUp.position.y , _buttonUp.position.z - 0.001f );
		_bankIconTransform.localScale = Vector3.one * 0.85f;
		
		// Each bank type selects a title and price. Hard-coin and convert banks show their amount
		// and a build-specific price. FREE_TYPE_0 shows the free text joined to the hard-coin
		// name. FREE_TYPE_1 uses the invite award text ID. Any other type throws.
		int bankType = BankGeneralLogicData.GetBankType( _bankID );
		
		if( bankType == BankGeneralLogicData.HARD_COIN_TYPE ){
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly( _frameView.transform.Find("BankTitleTextFront"), string.Empty + BankGeneralLogicData.GAIN_HARD_NUM[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.HARD_COIN_TEXT_ID ) );
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly( _frameView.transform.Find("BankTitleTextBack"), string.Empty + BankGeneralLogicData.GAIN_HARD_NUM[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.HARD_COIN_TEXT_ID ) );
			
			// The price format depends on the build: a 91 price with a suffix, the App Store
			// currency string, or a money symbol followed by the price tier.
			if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 ){
				( frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = BankGeneralLogicData.PRODUCT_PRICE_91[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.PRICE_TEXT_FOR_91_TEXT_ID );
			}else if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE ){		
				( frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = BankGeneralLogicData.PRODUCT_CURRENCY_APPSTORE[_bankID];
			}else{
				( frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.MONEY_SYMBLE_TEXT_ID ) + BankGeneralLogicData.PRICE_TIER[_bankID];
			}
			
			
		}else if( bankType == BankGeneralLogicData.CONVERT_TYPE ){
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly( _frameView.transform.Find("BankTitleTextFront"), string.Empty + BankGeneralLogicData.GAIN_SOFT_NUM[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.SOFT_COIN_TEXT_ID ) );
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly( _frameView.transform.Find("BankTitleTextBack"), string.Empty + BankGeneralLogicData.GAIN_SOFT_NUM[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.SOFT_COIN_TEXT_ID ) );
		
			if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_91 ){
				( frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = BankGeneralLogicData.PRODUCT_PRICE_91[_bankID] + " " + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.PRICE_TEXT_FOR_91_TEXT_ID );
			}else if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE ){		
				( frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = BankGeneralLogicData.PRODUCT_CURRENCY_APPSTORE[_bankID];
			}else{
				( frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.MONEY_SYMBLE_TEXT_ID ) + BankGeneralLogicData.PRICE_TIER[_bankID];
			}
		
		}else if( bankType == BankGeneralLogicData.FREE_TYPE_0 ){
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly( _frameView.transform.Find("BankTitleTextFront"), string.Empty + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.FREE_TEXT_ID ) + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.HARD_COIN_TEXT_ID ) );
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly( _frameView.transform.Find("BankTitleTextBack"), string.Empty + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.FREE_TEXT_ID ) + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.HARD_COIN_TEXT_ID ) );
		
			( frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = string.Empty + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.FREE_TEXT_ID );
		}else if( bankType == BankGeneralLogicData.FREE_TYPE_1 ){
			CommonMenuUIData.SetupStoreFrameTitleFrontText( _frameView.transform.Find("BankTitleTextFront"), CommonMenuUIData.INVITE_AWARD_TEXT_ID );
			CommonMenuUIData.SetupStoreFrameTitleBackText( _frameView.transform.Find("BankTitleTextBack"), CommonMenuUIData.INVITE_AWARD_TEXT_ID );
		
			( frameView.transform.Find("PriceText").GetComponent("TextMesh") as TextMesh ).text = string.Empty + LocalizationGeneralLogicData.GetTextByID( CommonMenuUIData.FREE_TEXT_ID );
		}else{
			throw new System.Exception( MoleExceptions.INVALID_STATE_EXCEPTION );
		}
		
		// The colour is set after the branches, so every bank type that does not throw gets the
		// same price colour.
		frameView.transform.Find("PriceText").renderer.material.SetColor( "_Color", CommonMenuUIData.BLUE_COLOR_1 );	
		
		// Only paid offers can get a bonus mark; the two free types are skipped.
		if( bankType != BankGeneralLogicData.FREE_TYPE_0 && bankType != BankGeneralLogicData.FREE_TYPE_1 ){
			int markStatus = WeaponGeneralLogicData.NULL_STATUS;
			// A nonzero OVER_PERCENT is the only thing that marks an offer. For example, 20 gives
			// a mark reading "+20%".
			if( BankGeneralLogicData.OVER_PERCENT[_bankID] != 0 ){
				markStatus = WeaponGeneralLogicData.REC_STATUS;
			}
			if( markStatus != WeaponGeneralLogicData.NULL_STATUS ){
				// The mark is made from a resource, placed at a fixed offset from the frame and
				// parented to it, so it moves with the frame and is destroyed along with it.
				GameObject sign = GameObject.Instantiate ( Resources.Load( CommonMenuUIData.FRAME_MARK_RESOURCES_PATH ) ) as GameObject;
				sign.transform.position = _frameView.transform.position + CommonMenuUIData.FRAME_MARK_RECT_VECTOR;
				sign.transform.parent = _frameView.transform;
				CommonMenuUIData.SetupSpeedTextDirectly( sign.transform.Find("MarkText"), "+" + BankGeneralLogicData.OVER_PERCENT[_bankID] + "%" );
				
				// Narrows only the x scale of the mark text to 80%, for example from 1.0 to 0.8,
				// while y and z stay the same.
				float tScale = sign.transform.Find("MarkText").localScale.x * 0.8f;
				Vector3 myScale = sign.transform.Find("MarkText").localScale;
				myScale.x = tScale;
				sign.transform.Find("MarkText").localScale = myScale;
			}
		}
		
		// Runs one base update before the constructor returns.
		base.Core();
	}
	
	/// <summary>
	/// Every bank type, free or paid, ends up asking the scroller to select this bank.
	/// </summary>
	public override void OnActiveHandler(){
		int bankType = BankGeneralLogicData.GetBankType( _bankID );
		if( bankType == BankGeneralLogicData.FREE_TYPE_0 ){
			(  (MonoBankScroller)GameObject.Find("BankScroller").GetComponent(typeof(MonoBankScroller)) ).SelectBank( _bankID ); 
		}else if( bankType == BankGeneralLogicData.FREE_TYPE_1 ){
			(  (MonoBankScroller)GameObject.Find("BankScroller").GetComponent(typeof(MonoBankScroller)) ).SelectBank( _bankID ); 
		}else{
			(  (MonoBankScroller)GameObject.Find("BankScroller").GetComponent(typeof(MonoBankScroller)) ).SelectBank( _bankID ); 
		}
	}
	
	/// <summary>
	/// Plays the click sound as soon as the frame is pressed.
	/// </summary>
	public override void OnDownHandler(){
		( (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)) ).GetUIAudioManager().PlaySoundByID( AudioData.UI_CLICK_SOUND_ID );
	}
	
	/// <summary>
	/// Left empty, so pressing and releasing change no graphics here.
	/// </summary>
	protected override void SetGraphicDown(){}
	
	protected override void SetGraphicUp(){}
	
	public override void Core(){
		// Input is handled only while the scroller reports the frame is in active range.
		if( ((MonoBankScroller)GameObject.Find("BankScroller").GetComponent(typeof(MonoBankScroller)) ).IsInActiveRange() )
			base.Core();
		
		// If the down handle has been scaled to zero, the up handle is set back to 1. Because BG
		// is passed as both handles, this keeps the frame visible.
		if( _buttonDown.localScale.x != 0 ){
			_buttonDown.localScale = new Vector3( 0 , 0 , 0 );
			_buttonUp.localScale = new Vector3( 1 , 1 , 1 );
		}
	}
	
	public virtual int GetBankID(){
		return _bankID;	
	}
}
