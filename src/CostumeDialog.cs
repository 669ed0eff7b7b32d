/*
 * Builds and drives a store detail dialog for one costume. The constructor places the costume icon
 * inside the given frame object, computes the frame's screen bounds, wraps four children of the
 * frame in soft-buy, hard-buy, equip and try buttons, and sets the localized title. Core is meant
 * to run once per frame: it advances an optional flash effect, updates every button, closes the
 * dialog on a tap inside the frame that misses all buttons, and re-applies the layout for the
 * costume's current state. ShowState reads the shared costume state list and shows or hides
 * buttons by setting their scale to zero or one. Destory ends any try-on and then destroys the
 * frame and icon.
 */
using System;
using UnityEngine;
[Serializable]
public class CostumeDialog
{
	/// <summary>
	/// Width and height of the dialog frame, in the same units as the frame's position; they are
	/// used only to derive the fractional tap bounds below.
	/// </summary>
	[NonSerialized]
	private static int _WIDTH = 564;
	[NonSerialized]
	private static int _HEIGHT = 408;
	/// <summary>
	/// _top, _bottom, _left and _right hold the frame's edges as fractions of screen height or
	/// width, in the same 0..1 range as the normalized touch position tested in Core.
	/// </summary>
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	private int _costumeID;
	private GameObject _costumeIcon;
	private GameObject _frameView;
	private CostumeBuyButton _softBuyButton;
	private CostumeBuyButton _hardBuyButton;
	private CostumeEquipButton _equipButton;
	private CostumeTryButton _tryButton;
	/// <summary>
	/// Both flashers are null except while a flash started by ShowFlashEffect is running. They are
	/// created and cleared together, which Core relies on when it checks only _bgFlasher before
	/// calling Core on both.
	/// </summary>
	private Flasher _bgFlasher;
	private Flasher _iconFlasher;
	public CostumeDialog(GameObject frameView, int costumeID, GameObject costumeIcon)
	{
		_frameView = frameView;
		_costumeID = costumeID;
		_costumeIcon = costumeIcon;
		// Places the icon 130 units left of and 20 units above the frame centre, with a z 0.001
		// below the frame's, at 0.9 scale.
		_costumeIcon.transform.position = new Vector3(_frameView.transform.position.x - 130f, _frameView.transform.position.y + 20f, _frameView.transform.position.z - 0.001f);
		_costumeIcon.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		// Treats the frame position as an offset from screen centre and converts each edge to a
		// fraction. Example: screen 960 by 640 with the frame at 0,0 gives _top = (320 + 0 + 204)
		// / 640 = 0.81875, _bottom = (320 - 204) / 640 = 0.18125, _left = (480 - 282) / 960 =
		// 0.20625 and _right = 762 / 960 = 0.79375.
		_top = ((float)GlobalVars.GetScreenHeight() / 2f + (float)_frameView.transform.position.y + (float)_HEIGHT / 2f) / (float)GlobalVars.GetScreenHeight();
		_bottom = ((float)GlobalVars.GetScreenHeight() / 2f + (float)_frameView.transform.position.y - (float)_HEIGHT / 2f) / (float)GlobalVars.GetScreenHeight();
		_left = ((float)GlobalVars.GetScreenWidth() / 2f + (float)_frameView.transform.position.x - (float)_WIDTH / 2f) / (float)GlobalVars.GetScreenWidth();
		_right = ((float)GlobalVars.GetScreenWidth() / 2f + (float)_frameView.transform.position.x + (float)_WIDTH / 2f) / (float)GlobalVars.GetScreenWidth();
		// Each button is built from a named child of the frame, and the button constructors look
		// up further children under it. The frame is therefore expected to contain SoftBuyButton,
		// HardBuyButton, EquipButton and TryButton.
		_softBuyButton = new CostumeBuyButton(_frameView.transform.Find("SoftBuyButton"), _costumeID, GlobalVars.SOFT_COIN);
		_hardBuyButton = new CostumeBuyButton(_frameView.transform.Find("HardBuyButton"), _costumeID, GlobalVars.HARD_COIN);
		_equipButton = new CostumeEquipButton(_frameView.transform.Find("EquipButton"), _costumeID);
		_tryButton = new CostumeTryButton(_frameView.transform.Find("TryButton"), _costumeID);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("TitleTextFront"), LocalizationGeneralLogicData.ParseTextID(CostumeGeneralLogicData.DISPLAY_TITLE[_costumeID]));
		CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("TitleTextBack"), LocalizationGeneralLogicData.ParseTextID(CostumeGeneralLogicData.DISPLAY_TITLE[_costumeID]));
		// Applies the layout once before the first Core call, so the buttons match the stored
		// state immediately.
		ShowState();
		_bgFlasher = null;
		_iconFlasher = null;
	}

	public virtual int GetCostumeID()
	{
		return _costumeID;
	}

	/// <summary>
	/// Calls the try button's close handler before destroying anything, so an active try-on is
	/// cleared while the button still exists.
	/// </summary>
	public virtual void Destory()
	{
		_tryButton.OnCloseHandler();
		UnityEngine.Object.Destroy(_frameView);
		UnityEngine.Object.Destroy(_costumeIcon);
	}

	public virtual void Core()
	{
		// While an object named ChargeDialog exists, the whole update is skipped: no flash
		// progress, no button input, no tap-to-close and no state refresh.
		if (((UnityEngine.Object)UnityEngine.GameObject.Find("ChargeDialog")) != null)
		{
			return;
		}
		if (null != _bgFlasher)
		{
			// When the flash has finished, both shaders are assigned again and both flashers are
			// dropped, so later Core calls take the no-flash path.
			if (!_bgFlasher.IsActing())
			{
				((UnityEngine.Component)_frameView.transform.Find("P010")).renderer.material.shader = (UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect"));
				((UnityEngine.Component)_costumeIcon.transform).renderer.material.shader = (UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect"));
				_bgFlasher = null;
				_iconFlasher = null;
			}
			else
			{
				_bgFlasher.Core();
				_iconFlasher.Core();
			}
		}
		_softBuyButton.Core();
		_hardBuyButton.Core();
		_equipButton.Core();
		_tryButton.Core();
		if (UnityEngine.Input.touchCount != 0)
		{
			// Only the most recent touch is examined. Its pixel position is divided by the screen
			// size so it can be compared with the fractional bounds.
			UnityEngine.Touch t = UnityEngine.Input.GetTouch(UnityEngine.Input.touchCount - 1);
			float touchX = t.position.x / UnityEngine.Screen.width;
			float touchY = t.position.y / UnityEngine.Screen.height;
			// Closes only on a touch that has just begun inside the frame and outside every
			// button's range, so pressing a button never also closes the dialog.
			if (touchX <= _right && touchX >= _left && touchY <= _top && touchY >= _bottom && !_softBuyButton.TestInRange() && !_hardBuyButton.TestInRange() && !_equipButton.TestInRange() && !_tryButton.TestInRange() && t.phase == UnityEngine.TouchPhase.Began)
			{
				NoticeHide();
			}
		}
		// Re-applies the layout after the buttons have run, so a purchase or equip made during
		// this call shows before the frame is drawn.
		ShowState();
	}

	/// <summary>
	/// Plays the back sound and asks the scroller to hide the dialog. Both objects are looked up by
	/// name on every call.
	/// </summary>
	private void NoticeHide()
	{
		((MonoStoreTab)(UnityEngine.GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		((MonoCostumeScroller)(UnityEngine.GameObject.Find("CostumeScroller").GetComponent(typeof(MonoCostumeScroller)))).HideDialog();
	}

	/// <summary>
	/// Maps the costume's entry in the shared state list to a layout. A tried-on costume gets the
	/// same layout as an unbought one, so its buy buttons stay available. Any value not listed here
	/// throws.
	/// </summary>
	public virtual void ShowState()
	{
		int costumeState = CostumeGeneralLogic.GetCostumeStateList()[_costumeID];
		if (costumeState == CostumeGeneralLogicData.NOTBUY)
		{
			ShowNotBuyState();
		}
		else if (costumeState == CostumeGeneralLogicData.NOTEQUIP)
		{
			ShowNotEquipState();
		}
		else if (costumeState == CostumeGeneralLogicData.EQUIPED)
		{
			ShowEquipedState();
		}
		else if (costumeState == CostumeGeneralLogicData.TRYED)
		{
			ShowNotBuyState();
		}
		else
		{
			throw (new Exception(MoleExceptions.INVALID_STATE_EXCEPTION));
		}
	}

	private void ShowNotBuyState()
	{
		// The buy texts are scaled to 10 here and to 0 in the owned layouts, so every layout must
		// set both of them.
		_frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = UnityEngine.Vector3.one * 10f;
		_frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = UnityEngine.Vector3.one * 10f;
		_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(1f, 1f, 1f);
		_softBuyButton.SetActive();
		_frameView.transform.Find("HardBuyButton").localScale = new Vector3(1f, 1f, 1f);
		_hardBuyButton.SetActive();
		_frameView.transform.Find("EquipButton").localScale = new Vector3(0f, 0f, 0f);
		_equipButton.UnSetActive();
		// A soft price of 0 hides and deactivates the soft button. The hard button is always shown
		// with its price text.
		if (0 != CostumeGeneralLogicData.PRICE_SOFT[_costumeID])
		{
			((TextMesh)((UnityEngine.Component)_frameView.transform.Find("SoftBuyButton/DialogButtonText")).GetComponent("TextMesh")).text = Convert.ToString(string.Empty) + CostumeGeneralLogicData.PRICE_SOFT[_costumeID];
			((UnityEngine.Component)_frameView.transform.Find("SoftBuyButton/DialogButtonText")).renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
		}
		else
		{
			_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0f, 0f, 0f);
			_softBuyButton.UnSetActive();
		}
		((TextMesh)((UnityEngine.Component)_frameView.transform.Find("HardBuyButton/DialogButtonText")).GetComponent("TextMesh")).text = Convert.ToString(string.Empty) + CostumeGeneralLogicData.PRICE_HARD[_costumeID];
		((UnityEngine.Component)_frameView.transform.Find("HardBuyButton/DialogButtonText")).renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
	}

	private void ShowNotEquipState()
	{
		// In the owned-but-not-equipped layout, both buy buttons and their texts are hidden. The
		// equip button shows the get-on label with the equip icon.
		_frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0f, 0f, 0f);
		_softBuyButton.UnSetActive();
		_frameView.transform.Find("HardBuyButton").localScale = new Vector3(0f, 0f, 0f);
		_hardBuyButton.UnSetActive();
		_frameView.transform.Find("EquipButton").localScale = new Vector3(1f, 1f, 1f);
		_equipButton.SetActive();
		CommonMenuUIData.SetupStoreButtonText(_frameView.transform.Find("EquipButton/DialogButtonText"), CommonMenuUIData.GET_ON_BUTTON_TEXT_ID);
		_frameView.transform.Find("EquipButton/EquipIcon").localScale = UnityEngine.Vector3.one;
		_frameView.transform.Find("EquipButton/UnEquipIcon").localScale = UnityEngine.Vector3.zero;
	}

	private void ShowEquipedState()
	{
		_frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0f, 0f, 0f);
		_softBuyButton.UnSetActive();
		_frameView.transform.Find("HardBuyButton").localScale = new Vector3(0f, 0f, 0f);
		_hardBuyButton.UnSetActive();
		_frameView.transform.Find("EquipButton").localScale = new Vector3(1f, 1f, 1f);
		_equipButton.SetActive();
		// Cloth and shoe costumes keep the get-on label and equip icon even when equipped. This
		// matches CostumeEquipButton, which does nothing for those types once they are equipped;
		// other types are offered take-off.
		int type = CostumeGeneralLogicData.GetCostumeType(_costumeID);
		if (type == CostumeGeneralLogicData.CLOTH_TYPE || type == CostumeGeneralLogicData.SHOE_TYPE)
		{
			CommonMenuUIData.SetupStoreButtonText(_frameView.transform.Find("EquipButton/DialogButtonText"), CommonMenuUIData.GET_ON_BUTTON_TEXT_ID);
			_frameView.transform.Find("EquipButton/EquipIcon").localScale = new Vector3(1f, 1f, 1f);
			_frameView.transform.Find("EquipButton/UnEquipIcon").localScale = new Vector3(0f, 0f, 0f);
		}
		else
		{
			CommonMenuUIData.SetupStoreButtonText(_frameView.transform.Find("EquipButton/DialogButtonText"), CommonMenuUIData.TAKE_OFF_BUTTON_TEXT_ID);
			_frameView.transform.Find("EquipButton/EquipIcon").localScale = UnityEngine.Vector3.zero;
			_frameView.transform.Find("EquipButton/UnEquipIcon").localScale = UnityEngine.Vector3.one;
		}
	}

	/// <summary>
	/// Assigns the shader to the frame's P010 child and to the icon, then starts a flasher on each
	/// with BUTTON_BG_FLASH_TIMES. Core advances the flash and ends it.
	/// </summary>
	public virtual void ShowFlashEffect()
	{
		((UnityEngine.Component)_frameView.transform.Find("P010")).renderer.material.shader = (UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect"));
		((UnityEngine.Component)_costumeIcon.transform).renderer.material.shader = (UnityEngine.Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect"));
		_bgFlasher = new Flasher(((UnityEngine.Component)_frameView.transform.Find("P010")).renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
		_iconFlasher = new Flasher(((UnityEngine.Component)_costumeIcon.transform).renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		_iconFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
	}
	/// <summary>
	/// Flash settings shared by both flashers: the colour, then the rise, hold and fall times
	/// passed to Flasher, and the count passed to ActFlash.
	/// </summary>
	[NonSerialized]
	public static Color BUTTON_BG_FLASH_COLOR = new Color(1f, 0.941f, 0.427f, 1f);
	[NonSerialized]
	public static float BUTTON_BG_FLASH_UP_TIME = 0.03f;
	[NonSerialized]
	public static float BUTTON_BG_FLASH_HOLD_TIME = 0.03f;
	[NonSerialized]
	public static float BUTTON_BG_FLASH_DOWN_TIME = 0.03f;
	[NonSerialized]
	public static int BUTTON_BG_FLASH_TIMES = 3;
}
