/*
 * Confirm button of the weapon upgrade dialog. OnActiveHandler asks WeaponGeneralLogic to upgrade
 * the weapon with this button's coin type. On success it plays the buy sound, closes the dialog,
 * reselects the weapon without a discount and flashes the dialog; on failure it opens the charge
 * dialog. During tutorial step 6, Core highlights the button for shotgun C, and a successful
 * upgrade in that step clears the highlight and hands the tutorial to the map button.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class WeaponUpgradeOkButton : SimpleBuyRectButtonBase
{

	/// <summary>
	/// The coinType given to the base is read back as _coinType when upgrading and when choosing
	/// the charge dialog.
	/// </summary>
	public WeaponUpgradeOkButton(Transform buttonView, int weaponID, int coinType) : base(buttonView, _WIDTH, _HEIGHT, coinType)
	{
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogButtonText"), CommonMenuUIData.BUY_BUTTON_TEXT_ID);
		_weaponID = weaponID;
		_bgFlasher = null;
	}
	
	public override void Core()
	{
		base.Core();
		
		int tf = MonoStoreTab.TUTORIAL_STATUS;
		
		if (tf == MonoStoreTab.TUTORIAL_STEP_6 && _weaponID == WeaponGeneralLogicData.SHOTGUN_C)
		{
			ShowTutorial();
		}
	}

	public override void OnActiveHandler()
	{
		// A false result sends the player to the charge dialog, asking for hard coins when
		// _coinType equals HARD_COIN.
		if (WeaponGeneralLogic.TryToUpgradeWeapon(_weaponID, _coinType))
		{
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
			((MonoWeaponScroller)GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).HideUpgradeDialog();
			((MonoWeaponScroller)GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).SelectWeapon(_weaponID, false);
			((MonoWeaponScroller)GameObject.Find("WeaponScroller").GetComponent(typeof(MonoWeaponScroller))).ShowDialogFlashEffect();
			
			
			int tf = MonoStoreTab.TUTORIAL_STATUS;
			
			if (tf == MonoStoreTab.TUTORIAL_PASS)
			{
				;
			}
			else if (tf == MonoStoreTab.TUTORIAL_STEP_6)
			{
				// Only shotgun C ends the tutorial, setting TUTORIAL_STATUS to TUTORIAL_PASS and
				// recording it through PlayerGeneralLogic.
				if (_weaponID == WeaponGeneralLogicData.SHOTGUN_C)
				{
					//tutorial pass
					MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_PASS;
					PlayerGeneralLogic.SetPassStoreTutorial();
				}
				
				// The highlight, arrow and tutorial text are cleared in step 6 whichever weapon
				// was upgraded.
				if(!RuntimeServices.EqualityOperator(_bgFlasher, null))
				{
					_bgFlasher.Reset();
					_buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
				}					
					
				if (GameObject.Find("TutorialArrow"))
				{
					UnityEngine.Object.Destroy(GameObject.Find("TutorialArrow"));
				}
				_bgFlasher = null;
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).HideTutorialText();
				((MonoMapButton)GameObject.Find("MapButton").GetComponent(typeof(MonoMapButton))).GetMapButton().SetShowTutorial();
			}
			
		}
		else
		{
			int[] weaponGradeList = WeaponGeneralLogic.GetWeaponGradeList();
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).PopUpChargeDialog(_coinType == GlobalVars.HARD_COIN);
		}
	}
	public override void OnDownHandler()
	{
		((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	/// <summary>
	/// The arrow is created once, 34 units above the button at 75% scale; the first call swaps the
	/// button's shader and starts the flasher, and later calls step it.
	/// </summary>
	private void ShowTutorial()
	{
		if (!GameObject.Find("TutorialArrow"))
		{
			Transform arrow = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
			arrow.gameObject.name = "TutorialArrow";
			arrow.position = _buttonUp.transform.position;
			arrow.position = new Vector3(arrow.position.x, arrow.position.y + 34, -1);
			arrow.localScale = Vector3.one * 0.75f;
		}
		
		if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
		{
			_bgFlasher.Core();
		}
		else
		{
			_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
			_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
			
		}
	}
	
	/// <summary>
	/// The button size is passed to the base constructor.
	/// </summary>
	[NonSerialized]
	private static int _WIDTH = 233;
	[NonSerialized]
	private static int _HEIGHT = 100;
	
	private int _weaponID;
	
	private Flasher _bgFlasher;
	
	/// <summary>
	/// Same flash timing as the weapon tile: a cycle of 0.45, 0.1 and 0.45, repeated 9999 times.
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
