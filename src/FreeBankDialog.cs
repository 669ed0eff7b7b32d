/*
 * Builds the free hard coin page of the bank: a take button that converts the stored free hard
 * coin count, three box buttons that open an ad wall chosen by box number, and a frame that closes
 * itself when tapped away from its buttons. FreeBankDialog gets every view from named children of
 * the frame it is given, sets the localized texts, and queries each plugin's score once during
 * construction. Its Core must be called every frame; it ticks both button kinds, refreshes the
 * price text and checks touches. While a charge or free coin dialog is open, Core returns early
 * and nothing updates.
 */
using UnityEngine;
using System;

[Serializable]
public class BoxButton : SimpleRectButtonBase
{
	static private int _WIDTH = 150;
	static private int _HEIGHT = 115;

	static public Color BUTTON_BG_FLASH_COLOR = new Color(1.0f,1.0f,1.0f,1.0f);
	static public float BUTTON_BG_FLASH_UP_TIME = 0.7f;
	static public float BUTTON_BG_FLASH_HOLD_TIME = 0.1f;
	static public float BUTTON_BG_FLASH_DOWN_TIME = 0.7f;
	/// <summary>
	/// Passed to ActFlash as the repeat count, so the background keeps pulsing for as long as the
	/// dialog stays open.
	/// </summary>
	static public int BUTTON_BG_FLASH_TIMES = 9999;
	
	private int _boxID;
	
	private Flasher _bgFlasher = null;
	
	/// <summary>
	/// Countdown in seconds before this box starts flashing. Core reduces it by Time.deltaTime
	/// until it reaches zero or less.
	/// </summary>
	private float _flashDealyTime;
	static private float FLASH_DELAY_TIME = 0.25f;
	
	public BoxButton(Transform buttonView, int boxID) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
	{
		_boxID = boxID;
		// Staggers the three boxes: box 1 starts at once, box 2 after 0.25 s and box 3 after 0.5
		// s, so the pulses ripple across the row.
		_flashDealyTime = (boxID - 1) * FLASH_DELAY_TIME;
	}
	
	public override void Core()
	{
		// While any object tagged FreeCoinDialog exists, the button neither reacts to input nor
		// advances its flash countdown.
		if (GameObject.FindWithTag("FreeCoinDialog") != null)
		{
			return;
		}
		
		base.Core();
		
		// flash
		if (_bgFlasher != null && _flashDealyTime <= 0)
		{
			_bgFlasher.Core();
		}
		else
		{
			_flashDealyTime -= Time.deltaTime;
			
			if (_flashDealyTime <= 0)
			{
				_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
				_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
				_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
			}
		}
	}
	
	public override void OnActiveHandler()
	{
		// With the ad wall turned off, a press only resets the flash. With it on, the box number
		// must equal one of the three plugin IDs, or an exception is thrown.
		if (GlobalVars.USE_ADWALL == true)
		{
			if(_boxID == GlobalVars.IMMOB_ID)
			{
				// Creates the loading wheel only if none exists and names it, so that later Find
				// calls for "LoadingWheel" can locate and remove it. The Dianru branch shows no
				// wheel.
				if (!GameObject.Find("LoadingWheel"))
				{
					GameObject loadingWheel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH) as GameObject);
					loadingWheel.name = "LoadingWheel";
				}

				InvokeImmob();
			}
			else if(_boxID == GlobalVars.DIANRU_ID)
			{
				InvokeDianru();
			}
			else if(_boxID == GlobalVars.DOMOB_ID)
			{
				if (!GameObject.Find("LoadingWheel"))
				{
					GameObject loadingWheel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH) as GameObject);
					loadingWheel.name = "LoadingWheel";
				}

				InvokeDomob();
			}
			else
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}
		
		// Stops the pulse and puts back the plain unlit shader before the flasher is dropped.
		if (_bgFlasher != null)
		{
			_bgFlasher.Reset();
			_buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
		}
		_bgFlasher = null;
	}
	
	public override void OnDownHandler()
	{
		MonoStoreTab storeTab = (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab));
		storeTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	private void InvokeImmob()
	{
		// Instantiates the plugin prefab only when no object with this name exists. The second
		// lookup makes sure RequestAdWall is called only if an object with that exact name is
		// found.
		if (GameObject.Find("ImmobPlugin") == null)
		{
			UnityEngine.Object.Instantiate(Resources.Load("AdPlugins/ImmobPlugin") as GameObject);
		}
		if (GameObject.Find("ImmobPlugin") != null)
		{
			((MonoImmobPlugin)GameObject.Find("ImmobPlugin").GetComponent(typeof(MonoImmobPlugin))).RequestAdWall();
		}
	}

	private void InvokeFreeCoin()
	{
		if (GameObject.Find("FreeCoinDialog") == null)
		{
			// Renames the instance so the duplicate check here matches, as does
			// MonoFreeCoinDialog's own lookup by name.
			UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.FREE_COIN_DIALOG_RESOURCES_PATH)).name = "FreeCoinDialog";
		}
	}

	private void InvokeDianru()
	{
		if (GameObject.Find("DianruPlugin") == null)
		{
			UnityEngine.Object.Instantiate(Resources.Load("AdPlugins/DianruPlugin") as GameObject);
		}
		if (GameObject.Find("DianruPlugin") != null)
		{
			((MonoDianruPlugin)GameObject.Find("DianruPlugin").GetComponent(typeof(MonoDianruPlugin))).RequestAdWall();
		}
	}
	private void InvokeDomob()
	{
		if (GameObject.Find("DomobPlugin") == null)
		{
			UnityEngine.Object.Instantiate(Resources.Load("AdPlugins/DomobPlugin") as GameObject);
		}
		if (GameObject.Find("DomobPlugin") != null)
		{
			((MonoDomobPlugin)GameObject.Find("DomobPlugin").GetComponent(typeof(MonoDomobPlugin))).RequestAdWallDomob();
		}
	}
}

[Serializable]
public class FreeBankButton : SimpleRectButtonBase
{
	static private int _WIDTH = 233;
	static private int _HEIGHT = 65;
	
	public FreeBankButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
	{
		// The label joins two localized strings, the take text followed by the hard coin text,
		// with no separator.
		CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(buttonView.Find("DialogButtonText"), "" + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.TAKE_BUTTON_TEXT_ID) + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.HARD_COIN_TEXT_ID));
	}
	
	public override void OnActiveHandler()
	{
		// Plays the purchase sound and converts coins only when the free count is positive.
		// Pressing with a zero count does nothing beyond the click sound from OnDownHandler.
		if (BankGeneralLogic.GetFreeHardCoinNumber() > 0)
		{
			BankGeneralLogic.ConvertFreeHardCoin();
			MonoStoreTab storeTab = (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab));
			storeTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
		}
	}

	public override void OnDownHandler()
	{
		MonoStoreTab storeTab = (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab));
		storeTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}

[Serializable]
public class FreeBankDialog : IBankDialog 
{
	/// <summary>
	/// Frame bounds stored as fractions of the screen (0 to 1), so they can be compared with touch
	/// positions scaled by Screen.width and Screen.height.
	/// </summary>
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	
	static private int _WIDTH = 564;
	static private int _HEIGHT = 408;
	
	private GameObject _frameView;
	
	private FreeBankButton _buyButton;
	
	private BoxButton[] _boxButtons;
	
	public FreeBankDialog(GameObject frameView)
	{
		_frameView = frameView;
		
		//Setup range
		_top = ((float)(GlobalVars.GetScreenHeight() / 2 + _frameView.transform.position.y + (_HEIGHT / 2))) / GlobalVars.GetScreenHeight();
		_bottom = ((float)(GlobalVars.GetScreenHeight() / 2 + _frameView.transform.position.y - (_HEIGHT / 2))) / GlobalVars.GetScreenHeight();
		_left = ((float)(GlobalVars.GetScreenWidth() / 2 + _frameView.transform.position.x - (_WIDTH / 2))) / GlobalVars.GetScreenWidth();
		_right = ((float)(GlobalVars.GetScreenWidth() / 2 + _frameView.transform.position.x + (_WIDTH / 2))) / GlobalVars.GetScreenWidth();
		
		_buyButton = new FreeBankButton(_frameView.transform.Find("BuyButton"));

		//Setup texts
		CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("TitleTextFront"), "" + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FREE_TEXT_ID) + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.HARD_COIN_TEXT_ID));
		CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(_frameView.transform.Find("TitleTextBack"), "" + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FREE_TEXT_ID) + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.HARD_COIN_TEXT_ID));
		
		CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("InstructionText"), "" + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FREE_HARDCOIN_INSTRUCTION_TEXT_ID));
		_frameView.transform.Find("InstructionText").renderer.material.SetColor("_Color", CommonMenuUIData.WHITE_COLOR_1);
		CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("TakeText"), "" + LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.MEDLE_TAKE_TEXT_ID));
		_frameView.transform.Find("TakeText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("PriceText"), "" + BankGeneralLogic.GetFreeHardCoinNumber());
		_frameView.transform.Find("PriceText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		
		// Children named BoxButton1 to BoxButton3 get IDs 1 to 3. These are the values
		// OnActiveHandler compares with the plugin IDs in GlobalVars.
		_boxButtons = new BoxButton[3];
		for (int i=0; i<3; i++)
		{
			_boxButtons[i] = new BoxButton(_frameView.transform.Find("BoxButton" + (i+1)), i+1);
		}
		
		InitScore();
	}
	
	public virtual void Destory()
	{
		UnityEngine.Object.Destroy(_frameView);
	}
	
	public virtual void Core()
	{
		if (GameObject.Find("ChargeDialog") != null ||
		    GameObject.Find("ChargeIAPDialog") != null ||
		    GameObject.Find("FreeCoinDialog") != null)
		{
			return;
		}

		_buyButton.Core();
		
		for (int i=0; i<3; i++) _boxButtons[i].Core();
		
		// Rewritten every frame so the shown count follows any change, for example after the take
		// button converts the coins.
		CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("PriceText"), "" + BankGeneralLogic.GetFreeHardCoinNumber());
		_frameView.transform.Find("PriceText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		
		if (Input.touchCount != 0)
		{
			// Only the most recent touch is checked. A touch that begins inside the frame but
			// outside every button closes the dialog. Touches outside the frame are ignored.
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			float outputX = (float)touch.position.x / (float)Screen.width;
			float outputY = (float)touch.position.y / (float)Screen.height;
			
			//hide itself
			if (outputX <= _right && outputX >= _left && outputY <= _top && outputY >= _bottom)
			{
				if (!_buyButton.TestInRange() && !BoxButtonsTestInRange())
				{
					if (touch.phase == TouchPhase.Began)
					{
						NoticeHide();
					}
				}
			}
		}
	}
	
	private bool BoxButtonsTestInRange()
	{
		for (int i=0; i<3; i++) if (_boxButtons[i].TestInRange()) return true;
		return false;
	}
	
	private void InitScore()
	{
		// Scores are queried from all three plugins only when the ad wall and restricted content
		// are both on. Each plugin is instantiated first if no object of that name exists.
		if (GlobalVars.USE_ADWALL == true)
		{
			if (SPGeneralLogic.IsRestrictContentOn() == true)
			{
				//Immob
				if (GameObject.Find("ImmobPlugin") == null)
				{
					UnityEngine.Object.Instantiate(Resources.Load("AdPlugins/ImmobPlugin") as GameObject);
				}
				if (GameObject.Find("ImmobPlugin") != null)
				{
					((MonoImmobPlugin)GameObject.Find("ImmobPlugin").GetComponent(typeof(MonoImmobPlugin))).ScoreQuery();
				}
				
				if (GameObject.Find("DianruPlugin") == null)
				{
					UnityEngine.Object.Instantiate(Resources.Load("AdPlugins/DianruPlugin") as GameObject);
				}
				if (GameObject.Find("DianruPlugin") != null)
				{
					((MonoDianruPlugin)GameObject.Find("DianruPlugin").GetComponent(typeof(MonoDianruPlugin))).ScoreQuery();
				}
				
				if (GameObject.Find("DomobPlugin") == null)
				{
					UnityEngine.Object.Instantiate(Resources.Load("AdPlugins/DomobPlugin") as GameObject);
				}
				if (GameObject.Find("DomobPlugin") != null)
				{
					((MonoDomobPlugin)GameObject.Find("DomobPlugin").GetComponent(typeof(MonoDomobPlugin))).ScoreQuery();
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the back sound and leaves the actual hiding to the bank scroller.
	/// </summary>
	private void NoticeHide()
	{
		MonoStoreTab storeTab = (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab));
		storeTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		
		MonoBankScroller bankScroller = (MonoBankScroller)GameObject.Find("BankScroller").GetComponent(typeof(MonoBankScroller));
		bankScroller.HideDialog();
	}
}
