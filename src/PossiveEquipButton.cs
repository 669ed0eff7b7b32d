/*
 * Wraps the dialog's equip button as a 233 by 100 rectangle whose press calls WaitToEquip on the
 * slot tabs for this possive. During tutorial step 10, and only for POSSIVE_UTC, Core keeps a
 * tutorial arrow above the button and flashes its up image. Pressing the button in that state
 * moves the tutorial to step 11 and removes both the arrow and the flash.
 */
using UnityEngine;
using System;

[Serializable]
public class PossiveEquipButton : SimpleRectButtonBase {
	
	[NonSerialized]private static int _WIDTH = 233;
	[NonSerialized]private static int _HEIGHT = 100;
	
	private int _possiveID;
	
	[NonSerialized]public static Color BUTTON_BG_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	[NonSerialized]public static float BUTTON_BG_FLASH_UP_TIME = 0.45f;
	[NonSerialized]public static float BUTTON_BG_FLASH_HOLD_TIME = 0.1f;
	[NonSerialized]public static float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;
	/// <summary>
	/// 9999 cycles of 0.45 + 0.1 + 0.45 s keep the tutorial flash running until OnActiveHandler
	/// resets it.
	/// </summary>
	[NonSerialized]public static int BUTTON_BG_FLASH_TIMES = 9999;
	
	private Flasher _bgFlasher;
	
	public PossiveEquipButton(Transform buttonView, int possiveID)
		: base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT) {
		
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogButtonText"), CommonMenuUIData.EQUIP_BUTTON_TEXT_ID);
		
		_possiveID = possiveID;
		
		_bgFlasher = null;
	}
	
	public override void Core() {
		base.Core();
		int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
		if (tutorialStatus == MonoStoreTab.TUTORIAL_STEP_10
			&& _possiveID == PossiveGeneralLogicData.POSSIVE_UTC)
			ShowTutorial();
	}
	
   	public override void OnActiveHandler() {
		((MonoPossiveSlotTabs)GameObject.Find("PossiveSlotTabs")
			.GetComponent(typeof(MonoPossiveSlotTabs))).WaitToEquip(_possiveID);
		
		int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
		if (tutorialStatus != MonoStoreTab.TUTORIAL_PASS
			&& tutorialStatus == MonoStoreTab.TUTORIAL_STEP_10
			&& _possiveID == PossiveGeneralLogicData.POSSIVE_UTC) {
			MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_STEP_11;	
			// Hide Tutorial
			if (!System.Object.ReferenceEquals(_bgFlasher, null)) {
				_bgFlasher.Reset();
				_buttonUp.renderer.material.shader = 
					Shader.Find("Unlit/Transparent");
			}
			if (GameObject.Find("TutorialArrow"))
				UnityEngine.Object.Destroy(GameObject.Find("TutorialArrow"));
			_bgFlasher = null;
		}
   	}
	
	public override void OnDownHandler() {
		((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))
			.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	private void ShowTutorial() {
		// The arrow is looked up by name, so at most one is created at a time. It sits 34 units
		// above the button's up image at z -1.
		if (!GameObject.Find("TutorialArrow")) {
			Transform tutorialArrow = ((GameObject)GameObject.Instantiate(
				Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
			tutorialArrow.gameObject.name = "TutorialArrow";
			tutorialArrow.position = _buttonUp.transform.position;
			tutorialArrow.position = new Vector3(tutorialArrow.position.x, tutorialArrow.position.y + 34, -1);
			tutorialArrow.localScale = Vector3.one*0.75f;
		}
		
		// The first call swaps the shader and starts the flasher; later calls only advance it.
		if (!System.Object.ReferenceEquals(_bgFlasher, null)) {
			_bgFlasher.Core();
		} else {
			_buttonUp.renderer.material.shader = 
				Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			
			_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR,
				BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
			
			_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
		}
	}
}
