/*
 * Builds and refreshes one weapon tile in the store's scrolling weapon list, acting as a rect
 * button over the tile's BG child. The constructor sets the title, the lock level, the power
 * figure and any sale, recommend or new mark once. The weapon-slot tile gets a shorter setup and
 * returns early. Core re-reads the weapon state from WeaponGeneralLogic on each call, shows or
 * hides children by setting localScale to zero or one, and highlights the shotgun C tile during
 * the first store tutorial step. OnActiveHandler undoes that highlight, destroys the tutorial
 * arrow and tells the MonoWeaponScroller which tile was picked.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class WeaponFrameButton : SimpleRectButtonBase
{	
	/// <summary>
	/// The same BG child is passed as both the up and the down graphic; _WIDTH and _HEIGHT are
	/// static so they can be used in the base call.
	/// </summary>
	public WeaponFrameButton(GameObject frameView, int weaponID, Transform weaponIcon) : base(frameView.transform.Find("BG"), frameView.transform.Find("BG"), _WIDTH, _HEIGHT)
	{
		// Starting empty means the first Core call always sees a new figure and positions
		// PowerText, since the figure is never empty.
		_lastPowerFigure = string.Empty;
		
		_frameView = frameView;
		_weaponID = weaponID;
		_weaponIconTransform = weaponIcon;
		
		// The icon is shrunk to 70% and placed 10 units above the BG; its z is reduced by 0.001 so
		// icon and BG do not share a depth.
		_weaponIconTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		_weaponIconTransform.position = new Vector3(_buttonUp.position.x, _buttonUp.position.y + 10, _buttonUp.position.z - 0.001f);
		
		// The slot tile is not a weapon: it uses a fixed title text, drops the icon back by the 10
		// units added above, and shows the recommend mark only while the third slot is locked.
		if (weaponID == WeaponGeneralLogicData.WEAPON_SLOT)
		{
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("WeaponTitleTextFront"), WeaponGeneralLogicData.WEAPON_SLOT_TEXT_ID);
			CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("WeaponTitleTextBack"), WeaponGeneralLogicData.WEAPON_SLOT_TEXT_ID);
			
			_weaponIconTransform.position = new Vector3(_weaponIconTransform.position.x, _weaponIconTransform.position.y - 10, _weaponIconTransform.position.z);
			
			bool is3rdSlotUnlock = WeaponGeneralLogic.Is3rdSlotUnlock();
			if(!is3rdSlotUnlock)
			{
				// The mark is positioned in world space first; assigning transform.parent
				// afterwards keeps that world position and makes the mark move with the tile.
				_frameMark = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.FRAME_MARK_RESOURCES_PATH));
				
				_frameMark.transform.position = _frameView.transform.position + CommonMenuUIData.FRAME_MARK_RECT_VECTOR;
				_frameMark.transform.parent = _frameView.transform;
				
				CommonMenuUIData.SetupSpeedTextDirectly(_frameMark.transform.Find("MarkText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FRAME_REC_TEXT_ID));
			}
			else if(_frameMark != null)
			{
				_frameMark.transform.localScale = new Vector3(0, 0, 0);
			}
			
			// Calling base.Core skips this class's Core override, so setup does not depend on the
			// scroller's active range.
			base.Core();
			
			// A null flasher means no tutorial highlight is running; ShowTutorial and
			// OnActiveHandler both test for this.
			_bgFlasher = null;
			_iconFlasher = null;
			
			return;
		}
		
		// _weaponID indexes DISPLAY_TITLE here and the state, grade, power and unlock-level arrays
		// below, so it must be a valid index into each.
		CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("WeaponTitleTextFront"), LocalizationGeneralLogicData.ParseTextID(WeaponGeneralLogic.DISPLAY_TITLE[_weaponID]));
		CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("WeaponTitleTextBack"), LocalizationGeneralLogicData.ParseTextID(WeaponGeneralLogic.DISPLAY_TITLE[_weaponID]));
		
		int[] weaponStateList = WeaponGeneralLogic.GetWeaponStateList();
		int weaponState = weaponStateList[_weaponID];
		
		// A locked tile shows its unlock level in pink, e.g. "LV." followed by that weapon's
		// UNLOCK_LEVEL entry; otherwise the lock text and icon are hidden.
		if (weaponState == WeaponGeneralLogicData.LOCKED)
		{
			((TextMesh)_frameView.transform.Find("LockLevelText").GetComponent("TextMesh")).text = "LV." + WeaponGeneralLogic.UNLOCK_LEVEL[_weaponID];
			_frameView.transform.Find("LockLevelText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		}
		else
		{
			_frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
			_frameView.transform.Find("LevelLockIcon").localScale = new Vector3(0, 0, 0);
		}
		
		// Prices and coin icons are hidden on every weapon tile at setup.
		_frameView.transform.Find("HardCoinIcon").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("HardPriceText").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("SoftCoinIcon").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("SoftPriceText").localScale = new Vector3(0, 0, 0);
		
		
		CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("PowerText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.POWER_TEXT_ID));
		_frameView.transform.Find("PowerText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		
		
		// DISPLAY_POWER is indexed by weapon and then by the weapon's current grade; -1 is shown
		// as "--". For example, at grade 2 with DISPLAY_POWER[id][2] equal to 35, the tile shows
		// "35".
		if (WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] == -1)
		{
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("PowerFigureText"), "--");
		}
		else
		{
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("PowerFigureText"), string.Empty + WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]);
		}
		_frameView.transform.Find("PowerFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_2);
		
		
		// _discount is later passed to SelectWeapon and becomes true only when the sale mark is
		// shown.
		_discount = false;
		// The status depends on the player's EXP level; NULL_STATUS means no mark, and any status
		// other than SALE_STATUS or REC_STATUS throws.
		int frameMarkStatus = WeaponGeneralLogic.GetWeaponFrameMarkStatus(PlayerGeneralLogic.GetEXPLevel(), _weaponID);
		
		if (frameMarkStatus != WeaponGeneralLogicData.NULL_STATUS)
		{
			_frameMark = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.FRAME_MARK_RESOURCES_PATH));
			
			_frameMark.transform.position = _frameView.transform.position + CommonMenuUIData.FRAME_MARK_RECT_VECTOR;
			_frameMark.transform.parent = _frameView.transform;
			
			if (frameMarkStatus == WeaponGeneralLogicData.SALE_STATUS)
			{
				CommonMenuUIData.SetupSpeedTextDirectly(_frameMark.transform.Find("MarkText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FRAME_SALE_TEXT_ID));
				_discount = true;
			}
			else if (frameMarkStatus == WeaponGeneralLogicData.REC_STATUS)
			{
				CommonMenuUIData.SetupSpeedTextDirectly(_frameMark.transform.Find("MarkText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FRAME_REC_TEXT_ID));
			}
			else
			{
				throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			}
		}
		
		// The new mark is a second instance of the same prefab with its own name, placed 0.01
		// lower in z than the sale or recommend mark so the two do not share a depth.
		bool justUnlock = WeaponGeneralLogic.JustUnlocked(_weaponID);
		
		if (justUnlock)
		{
			_newFrameMark = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.FRAME_MARK_RESOURCES_PATH));
			_newFrameMark.name = "NewFrameMark";
			
			_newFrameMark.transform.position = _frameView.transform.position + CommonMenuUIData.FRAME_MARK_RECT_VECTOR + new Vector3(0, 0, -0.01f);
			_newFrameMark.transform.parent = _frameView.transform;
			
			CommonMenuUIData.SetupSpeedTextDirectly(_newFrameMark.transform.Find("MarkText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FRAME_NEW_TEXT_ID));
		}
		
		base.Core();
		
		_bgFlasher = null;
		_iconFlasher = null;
	}
	
	/// <summary>
	/// Hiding by zero scale keeps the mark under the tile; nothing happens if no mark was created.
	/// </summary>
	public virtual void ClearNewFrameMark()
	{
		if (_newFrameMark != null)
		{			
			_newFrameMark.transform.localScale = new Vector3(0, 0, 0);
		}
	}
	
	public virtual void ClearFrameMark()
	{
		if (_frameMark != null)
		{
			_frameMark.transform.localScale = new Vector3(0, 0, 0);
		}
	}
	
	/// <summary>
	/// Flashers exist only after ShowTutorial, so this resets them and restores the
	/// Unlit/Transparent shader on the BG and icon before clearing them.
	/// </summary>
	public override void OnActiveHandler()
	{
		if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
		{
			_bgFlasher.Reset();
			// _iconFlasher is created and cleared together with _bgFlasher, so checking only
			// _bgFlasher covers both.
			_iconFlasher.Reset();
			_frameView.transform.Find("BG").renderer.material.shader = Shader.Find("Unlit/Transparent");
			_weaponIconTransform.renderer.material.shader = Shader.Find("Unlit/Transparent");
			_bgFlasher = null;
			_iconFlasher = null;
		}
		
		// The arrow is found by name, so this removes any tutorial arrow present, whichever button
		// created it.
		if(GameObject.Find("TutorialArrow"))
		{
			UnityEngine.Object.Destroy(GameObject.Find("TutorialArrow"));
		}
		
		// The slot tile and weapon tiles use different scroller calls; weapon tiles also pass
		// whether the sale mark is shown.
		if (_weaponID == WeaponGeneralLogicData.WEAPON_SLOT)
		{
			((MonoWeaponScroller)GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).SelectWeaponSlot();
		}
		else
		{
			((MonoWeaponScroller)GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).SelectWeapon(_weaponID, _discount);
		}
	}
	
	/// <summary>
	/// Pressing only plays the click sound; selection happens in OnActiveHandler.
	/// </summary>
	public override void OnDownHandler()
	{
		((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}

	/// <summary>
	/// The empty overrides stop press and release from changing graphics; Core sets _buttonUp and
	/// _buttonDown from the lock state instead.
	/// </summary>
	protected override void SetGraphicDown()
	{
		;
	}
	
	protected override void SetGraphicUp()
	{
		;
	}
	
	public override void Core()
	{
		// base.Core runs only while the scroller reports IsInActiveRange; the display refresh
		// below runs on every call regardless.
		if (((MonoWeaponScroller)GameObject.FindWithTag("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).IsInActiveRange())
		{
			base.Core();
		}
		
		if (_weaponID == WeaponGeneralLogicData.WEAPON_SLOT)
		{
			// The slot tile hides every weapon-only child on each call and shows OwnedMark only
			// once the third slot is unlocked.
			_frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
			_frameView.transform.Find("LevelLockIcon").localScale = new Vector3(0, 0, 0);
			_frameView.transform.Find("HardPriceText").localScale = new Vector3(0, 0, 0);
			_frameView.transform.Find("SoftPriceText").localScale = new Vector3(0, 0, 0);
			_frameView.transform.Find("HardCoinIcon").localScale = new Vector3(0, 0, 0);
			_frameView.transform.Find("SoftCoinIcon").localScale = new Vector3(0, 0, 0);
			
			_frameView.transform.Find("PowerFigureText").localScale = new Vector3(0, 0, 0);
			_frameView.transform.Find("PowerText").localScale = new Vector3(0, 0, 0);
			
			bool is3rdSlotUnlock = WeaponGeneralLogic.Is3rdSlotUnlock();
			if (is3rdSlotUnlock)
			{
				_frameView.transform.Find("EquipedMark").localScale = new Vector3(0, 0, 0);
				_frameView.transform.Find("OwnedMark").localScale = new Vector3(1, 1, 1);
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("OwnedMark/OwnedText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.OWNED_BUTTON_TEXT_ID));
				_frameView.transform.Find("OwnedMark/OwnedText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
			}
			else
			{
				_frameView.transform.Find("EquipedMark").localScale = new Vector3(0, 0, 0);
				_frameView.transform.Find("OwnedMark").localScale = new Vector3(0, 0, 0);
			}
			
			return;
		}
		
		int weaponState = WeaponGeneralLogic.GetWeaponStateList()[_weaponID];
		
		if (weaponState == WeaponGeneralLogicData.LOCKED)
		{
			// Checking the current x-scale makes the swap happen only when the state changes, not
			// on every call.
			if (_buttonUp.localScale.x != 0)
			{
				_buttonUp.localScale = new Vector3(0, 0, 0);
				_buttonDown.localScale = new Vector3(1, 1, 1);
			}
		}
		else
		{
			_frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
			_frameView.transform.Find("LevelLockIcon").localScale = new Vector3(0, 0, 0);
			
			if (_buttonDown.localScale.x != 0)
			{
				_buttonDown.localScale = new Vector3(0, 0, 0);
				_buttonUp.localScale = new Vector3(1, 1, 1);
			}
			
			// States at or above NOTEQUIP hide the price texts and coin icons.
			if (weaponState >= WeaponGeneralLogicData.NOTEQUIP)
			{
				_frameView.transform.Find("HardPriceText").localScale = new Vector3(0, 0, 0);
				_frameView.transform.Find("SoftPriceText").localScale = new Vector3(0, 0, 0);
				_frameView.transform.Find("HardCoinIcon").localScale = new Vector3(0, 0, 0);
				_frameView.transform.Find("SoftCoinIcon").localScale = new Vector3(0, 0, 0);
			}
		}
		
		// Both marks are hidden first and at most one is shown again, so a state change between
		// calls leaves no stale mark.
		_frameView.transform.Find("EquipedMark").localScale = new Vector3(0, 0, 0);
		_frameView.transform.Find("OwnedMark").localScale = new Vector3(0, 0, 0);
		
		if (weaponState == WeaponGeneralLogicData.EQUIPED_AT_1 || weaponState == WeaponGeneralLogicData.EQUIPED_AT_2 || weaponState == WeaponGeneralLogicData.EQUIPED_AT_3)
		{
			_frameView.transform.Find("EquipedMark").localScale = new Vector3(1, 1, 1);
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("EquipedMark/EquipedText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.EQUIPED_BUTTON_TEXT_ID));
			_frameView.transform.Find("EquipedMark/EquipedText").renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		
		if (weaponState == WeaponGeneralLogicData.NOTEQUIP)
		{
			_frameView.transform.Find("OwnedMark").localScale = new Vector3(1, 1, 1);
			CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("OwnedMark/OwnedText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.OWNED_BUTTON_TEXT_ID));
			_frameView.transform.Find("OwnedMark/OwnedText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		}
		
		string powerFigure = null;
		if (WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] == -1)
		{
			powerFigure = "--";
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("PowerFigureText"), powerFigure);
		}
		else
		{
			powerFigure = string.Empty + WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]];
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("PowerFigureText"), powerFigure);
		}
		
		// PowerText is moved only when the figure text changes, and is placed 17 units per
		// character left of PowerFigureText: "120" puts it 51 units left, "--" 34 units left.
		if (_lastPowerFigure != powerFigure)
		{
			_lastPowerFigure = powerFigure;
			_frameView.transform.Find("PowerText").position = new Vector3(_frameView.transform.Find("PowerFigureText").position.x - 17 * powerFigure.Length, _frameView.transform.Find("PowerText").position.y, _frameView.transform.Find("PowerText").position.z);
		}
		
		_frameView.transform.Find("PowerFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_2);
		
		
		int tf = MonoStoreTab.TUTORIAL_STATUS;
		// During tutorial step 1 the shotgun C tile calls ShowTutorial on every Core call, which
		// creates the highlight once and then advances it.
		if (tf == MonoStoreTab.TUTORIAL_STEP_1 && _weaponID == WeaponGeneralLogicData.SHOTGUN_C)
		{
			ShowTutorial();
		}
	}
	
	public virtual int GetWeaponID()
	{
		return _weaponID;
	}
	
	/// <summary>
	/// The arrow is created only if none exists by name and is placed 80 units above the tile at z
	/// -1. The first call switches the BG and icon shaders and starts both flashers; later calls
	/// step them through Core.
	/// </summary>
	private void ShowTutorial()
	{
		if (!GameObject.Find("TutorialArrow"))
		{
			Transform arrow = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
			arrow.gameObject.name = "TutorialArrow";
			arrow.position = _frameView.transform.position;
			arrow.position = new Vector3(arrow.position.x, arrow.position.y + 80, -1);
		}
		
		if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
		{
			_bgFlasher.Core();
			_iconFlasher.Core();
		}
		else
		{
			_frameView.transform.Find("BG").renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			_weaponIconTransform.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			_bgFlasher = new Flasher(_frameView.transform.Find("BG").renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
			_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
			_iconFlasher = new Flasher(_weaponIconTransform.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
			_iconFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
		}
	}
	
	/// <summary>
	/// The button size is passed to the base constructor.
	/// </summary>
	[NonSerialized]
	private static int _WIDTH = 278;
	[NonSerialized]
	private static int _HEIGHT = 191;
	
	private int _weaponID;
	
	private Transform _weaponIconTransform;
	
	private GameObject _newFrameMark;
	
	private GameObject _frameMark;
	
	private GameObject _frameView;
	
	private Flasher _bgFlasher;
	private Flasher _iconFlasher;
	
	/// <summary>
	/// The last figure drawn, compared in Core to decide whether PowerText needs moving.
	/// </summary>
	private string _lastPowerFigure;
	private bool _discount;
	
	/// <summary>
	/// One flash cycle is 0.45 up, 0.1 hold and 0.45 down, a total of 1.0, repeated 9999 times.
	/// </summary>
	[NonSerialized]
	public static Color BUTTON_BG_FLASH_COLOR = new Color(1f, 1f, 1f, 1f);
	[NonSerialized]
	public static float BUTTON_BG_FLASH_UP_TIME = 0.45f;
	[NonSerialized]
	public static float BUTTON_BG_FLASH_HOLD_TIME = 0.1f;
	[NonSerialized]
	public static float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;
	[NonSerialized]
	public static int BUTTON_BG_FLASH_TIMES = 9999;
}
