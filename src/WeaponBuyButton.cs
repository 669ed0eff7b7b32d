/*
 * A buy button that spends the chosen coin type on a weapon or, for the WEAPON_SLOT ID, on the
 * weapon slot. On success it plays a sound through the StoreTab object and tells the
 * MonoWeaponScroller found by tag to flash its dialog and clear the frame mark; on failure it
 * opens the charge dialog. During TUTORIAL_STEP_2 for SHOTGUN_C, Core also shows an arrow and
 * flashes the button, and a successful purchase moves the tutorial to TUTORIAL_STEP_3 and removes
 * both.
 */
using UnityEngine;

[System.Serializable]
public class WeaponBuyButton : SimpleBuyRectButtonBase {
	static private int _WIDTH = 233; 	//width of the button in pixel
	static private int _HEIGHT = 100;	//height of the button in pixel
	
	static public Color BUTTON_BG_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	/// <summary>
	/// One flash cycle takes 0.45 + 0.1 + 0.45 = 1.0 s; BUTTON_BG_FLASH_TIMES is passed to ActFlash
	/// as the repeat count.
	/// </summary>
	static public float BUTTON_BG_FLASH_UP_TIME = 0.45f;	//up time of the effect is 0.45 sec
	static public float BUTTON_BG_FLASH_HOLD_TIME = 0.1f;	//hold time of the effect is 0.1 sec
	static public float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;	//down time of the effect is 0.45 sec
	static public int BUTTON_BG_FLASH_TIMES = 9999;
	
	//private variables
	private int _weaponID;
	private Flasher _bgFlasher;
	/// <summary>
	/// This flag is passed to TryToBuyWeapon; the slot purchase does not use it.
	/// </summary>
	private bool _discount;
	
	public WeaponBuyButton(Transform buttonView, int weaponID, bool discount, int coinType) : base(buttonView, _WIDTH, _HEIGHT, coinType) {
		_weaponID = weaponID;
		_discount = discount;
		_bgFlasher = null;
	}
	
	public override void Core() {
		base.Core();
		int s = MonoStoreTab.TUTORIAL_STATUS;
		if(s == MonoStoreTab.TUTORIAL_STEP_2 && _weaponID == WeaponGeneralLogicData.SHOTGUN_C)
			ShowTutorial();
	}
	
	public override void OnActiveHandler() {
		MonoWeaponScroller _weaponScroller = null;
		if(_weaponID == WeaponGeneralLogicData.WEAPON_SLOT) {
			// When a slot purchase fails, the charge dialog always receives true, while the weapon
			// branch passes whether the coin type is HARD_COIN.
			if(WeaponGeneralLogic.TryToBuyWeaponSlot(_coinType)) {
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
				_weaponScroller = (MonoWeaponScroller)GameObject.FindWithTag("WeaponScroller").GetComponent(typeof(MonoWeaponScroller));
				_weaponScroller.ShowDialogFlashEffect();
				_weaponScroller.ClearFrameMark(_weaponID);
			} else {
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).PopUpChargeDialog(true);
			}
		} else {
			if(WeaponGeneralLogic.TryToBuyWeapon(_weaponID, _discount, _coinType)) {
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
				_weaponScroller = (MonoWeaponScroller)GameObject.FindWithTag("WeaponScroller").GetComponent(typeof(MonoWeaponScroller));
				_weaponScroller.ShowDialogFlashEffect();
				_weaponScroller.ClearFrameMark(_weaponID);
				
				//tutorial part
				int s = MonoStoreTab.TUTORIAL_STATUS;
				// Leaving TUTORIAL_STEP_2 restores the Unlit/Transparent shader that the flash
				// replaced, removes the arrow and drops the flasher, so Core stops showing them.
				if(s != MonoStoreTab.TUTORIAL_PASS)
					if(s == MonoStoreTab.TUTORIAL_STEP_2 && _weaponID == WeaponGeneralLogicData.SHOTGUN_C) {
						MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_STEP_3;
						if(_bgFlasher != null) {
							_bgFlasher.Reset();
							_buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
						}
						if(GameObject.Find("TutorialArrow"))
							Object.Destroy(GameObject.Find("TutorialArrow"));
						_bgFlasher = null;
						((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).ShowTutorialText(423, 3.0f);
					}
			} else {
				((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).PopUpChargeDialog(_coinType == GlobalVars.HARD_COIN);
			}
		}
	}
	
	//tutorial function
	private void ShowTutorial() {
		// The arrow is looked up by name so that calls on later frames create only one. It sits 34
		// units above the button at z -1, at three-quarter scale.
		if(!GameObject.Find("TutorialArrow")) {
			Transform tmpArrow = (Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject).transform;
			tmpArrow.gameObject.name = "TutorialArrow";
			tmpArrow.position = _buttonUp.transform.position;
			float arrowZ = -1;
			tmpArrow.position = new Vector3(tmpArrow.position.x, tmpArrow.position.y + 34, arrowZ);
			tmpArrow.localScale = Vector3.one * 0.75f;
		}

		// The first call swaps in the shader named here and starts the flash; later calls only
		// advance it.
		if(_bgFlasher != null)
			_bgFlasher.Core();
		else {
			_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
			_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
		}
	}
}
