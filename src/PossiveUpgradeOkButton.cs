/*
 * Runs one buy button inside the upgrade dialog, tied to a passive and to a coin type. Core runs
 * the base button, then highlights the button during tutorial step 13 when the passive is
 * POSSIVE_UTC. Activation tries the upgrade with the button's coin type. On success it plays the
 * buy sound, hides the dialog, reselects the passive and shows the flash effect. If that happens
 * in tutorial step 13, it also ends the highlight and the tutorial. On failure it opens the charge
 * dialog, flagged for hard coins when the button uses them.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class PossiveUpgradeOkButton : SimpleBuyRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 233;

	[NonSerialized]
	private static int _HEIGHT = 100;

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

	private int _possiveID;

	private Flasher _bgFlasher;

	public PossiveUpgradeOkButton(Transform buttonView, int possiveID, int coinType)
		: base(buttonView, _WIDTH, _HEIGHT, coinType)
	{
		// The buy text set here is overwritten by PossiveUpgradeDialog with the price right after
		// construction.
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogButtonText"), CommonMenuUIData.BUY_BUTTON_TEXT_ID);
		_possiveID = possiveID;
		_bgFlasher = null;
	}

	public override void Core()
	{
		base.Core();
		int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
		if (tutorialStatus == MonoStoreTab.TUTORIAL_STEP_13 && _possiveID == PossiveGeneralLogicData.POSSIVE_UTC)
		{
			ShowTutorial();
		}
	}

	public override void OnActiveHandler()
	{
		if (PossiveGeneralLogic.TryToUpgradePossive(_possiveID, _coinType))
		{
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
			((MonoPossiveScroller)GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).HideUpgradeDialog();
			((MonoPossiveScroller)GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).SelectPossive(_possiveID);
			((MonoPossiveScroller)GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).ShowDialogFlashEffect();
			int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
			// The first test is implied by the second, so this block runs exactly in tutorial step
			// 13.
			if (tutorialStatus != MonoStoreTab.TUTORIAL_PASS && tutorialStatus == MonoStoreTab.TUTORIAL_STEP_13)
			{
				// Only the POSSIVE_UTC upgrade marks the tutorial as passed. The flasher, arrow,
				// tutorial text and map-button cleanup below run for whichever passive was
				// upgraded.
				if (_possiveID == PossiveGeneralLogicData.POSSIVE_UTC)
				{
					MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_PASS;
					PlayerGeneralLogic.SetPassPossiveTutorial();
				}
				if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
				{
					_bgFlasher.Reset();
					_buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
				}
				if ((bool)GameObject.Find("TutorialArrow"))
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
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).PopUpChargeDialog(_coinType == GlobalVars.HARD_COIN);
		}
	}

	public override void OnDownHandler()
	{
		((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}

	/// <summary>
	/// The arrow is made once, found by the shared "TutorialArrow" name, and placed 34 units above
	/// the button at 0.75 scale. The flasher is built on the first call and advanced through its
	/// Core on later calls, and it lasts until OnActiveHandler resets it.
	/// </summary>
	private void ShowTutorial()
	{
		if (!(bool)GameObject.Find("TutorialArrow"))
		{
			Transform arrow = (UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject).transform;
			arrow.gameObject.name = "TutorialArrow";
			arrow.position = _buttonUp.transform.position;
			Vector3 position = arrow.position;
			position.z = -1;
			arrow.position = position;
			position.y += 34f;
			arrow.position = position;
			arrow.localScale = Vector3.one * 0.75f;
		}
		if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
		{
			_bgFlasher.Core();
			return;
		}
		_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
	}
}
