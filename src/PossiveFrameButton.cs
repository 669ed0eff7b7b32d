/*
 * Runs one store-list frame for a single passive, acting as a rectangular button over the frame's
 * "BG" child. The constructor places the icon, sets the title, shows either the unlock level or
 * nothing, hides every price element, and adds a "new" mark when the passive's mark status is
 * just-unlocked. Core runs each frame: it forwards input to the base button only while the
 * scroller is in its active range, then redraws the lock, owned and equipped visuals from the
 * passive state list, and starts the tutorial highlight at tutorial step 8. Activation stops that
 * highlight, removes the shared "TutorialArrow" object, selects the passive in the scroller and
 * records the mark as checked.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class PossiveFrameButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 278;

	[NonSerialized]
	private static int _HEIGHT = 191;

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

	private Transform _possiveIconTransform;

	private GameObject _frameMark;

	private GameObject _frameView;

	private Flasher _bgFlasher;

	private Flasher _iconFlasher;

	/// <summary>
	/// The possiveID indexes DISPLAY_TITLE, UNLOCK_LEVEL and the state list, so it must be a valid
	/// index into each of them. The same "BG" transform is passed as both the up and the down
	/// graphic.
	/// </summary>
	public PossiveFrameButton(GameObject frameView, int possiveID, Transform possiveIcon)
		: base(frameView.transform.Find("BG"), frameView.transform.Find("BG"), _WIDTH, _HEIGHT)
	{
		_frameView = frameView;
		_possiveID = possiveID;
		_possiveIconTransform = possiveIcon;
		// The icon is scaled to 0.75 and placed 4 units above the BG centre, 0.001 nearer in z so
		// that it draws in front of the BG.
		_possiveIconTransform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		_possiveIconTransform.position = new Vector3(_buttonUp.position.x, _buttonUp.position.y + 4, _buttonUp.position.z - 0.001f);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("PossiveTitleTextFront"), LocalizationGeneralLogicData.ParseTextID(PossiveGeneralLogicData.DISPLAY_TITLE[_possiveID]));
		CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("PossiveTitleTextBack"), LocalizationGeneralLogicData.ParseTextID(PossiveGeneralLogicData.DISPLAY_TITLE[_possiveID]));
		int state = PossiveGeneralLogic.GetPossiveStateList()[_possiveID];
		// A locked passive shows "LV." plus its unlock level in pink. Otherwise the lock text and
		// icon are hidden by zero scale, which leaves them findable by name later.
		if (state == PossiveGeneralLogicData.LOCKED)
		{
			(_frameView.transform.Find("LockLevelText").GetComponent("TextMesh") as TextMesh).text = RuntimeServices.op_Addition("LV.", PossiveGeneralLogicData.UNLOCK_LEVEL[_possiveID]);
			_frameView.transform.Find("LockLevelText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		}
		else
		{
			_frameView.transform.Find("LockLevelText").localScale = new Vector3(0f, 0f, 0f);
			_frameView.transform.Find("LevelLockIcon").localScale = new Vector3(0f, 0f, 0f);
		}
		// Price elements are hidden at construction whatever the state. Core only re-hides them.
		_frameView.transform.Find("HardCoinIcon").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("HardPriceText").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("SoftCoinIcon").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("SoftPriceText").localScale = new Vector3(0f, 0f, 0f);
		// The "new" mark is instantiated only in this case, so _frameMark is otherwise null. It is
		// parented to the frame so that it moves and is destroyed with it.
		if (PossiveGeneralLogic.GetPossiveFrameMarkStatus(_possiveID) == PossiveGeneralLogicData.JUST_UNLOCKED)
		{
			_frameMark = (UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.FRAME_MARK_RESOURCES_PATH)) as GameObject);
			_frameMark.transform.position = _frameView.transform.position + CommonMenuUIData.FRAME_MARK_RECT_VECTOR;
			_frameMark.transform.parent = _frameView.transform;
			CommonMenuUIData.SetupSpeedTextDirectly(_frameMark.transform.Find("MarkText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FRAME_NEW_TEXT_ID));
		}
		base.Core();
	}

	public override void OnActiveHandler()
	{
		// A non-null flasher means ShowTutorial has started the highlight. Both flashers are
		// reset, both renderers return to the unlit shader, and the fields are nulled so that a
		// later ShowTutorial builds them again.
		if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
		{
			_bgFlasher.Reset();
			_iconFlasher.Reset();
			_frameView.transform.Find("BG").renderer.material.shader = Shader.Find("Unlit/Transparent");
			_possiveIconTransform.renderer.material.shader = Shader.Find("Unlit/Transparent");
			_bgFlasher = null;
			_iconFlasher = null;
		}
		if ((bool)GameObject.Find("TutorialArrow"))
		{
			UnityEngine.Object.Destroy(GameObject.Find("TutorialArrow"));
		}
		((MonoPossiveScroller)GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).SelectPossive(_possiveID);
		// The stored int array is read, indexed by possive ID and written back, even when no entry
		// changed.
		int[] markStatusList = PlayerPrefsX.GetIntArray("PossiveIcon");
		if (markStatusList[_possiveID] == PossiveGeneralLogicData.JUST_UNLOCKED)
		{
			markStatusList[_possiveID] = PossiveGeneralLogicData.HAS_CHECKED;
			_frameMark.transform.localScale = Vector3.zero;
		}
		PlayerPrefsX.SetIntArray("PossiveIcon", markStatusList);
		// The store tab's attention mark is cleared only once no passive remains just-unlocked.
		if (!PossiveGeneralLogic.HasJustUnlocked())
		{
			((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetPossiveTab().ShowAttentionMark(false);
		}
	}

	public override void OnDownHandler()
	{
		((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}

	/// <summary>
	/// Empty, so the base class never swaps the up and down graphics on press. Core sets their
	/// scales from the passive state.
	/// </summary>
	protected override void SetGraphicDown()
	{
	}

	protected override void SetGraphicUp()
	{
	}

	public override void Core()
	{
		// Only the base input handling is gated by the scroller range. The state visuals below
		// still update every frame.
		if (((MonoPossiveScroller)GameObject.FindWithTag("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).IsInActiveRange())
		{
			base.Core();
		}
		int state = PossiveGeneralLogic.GetPossiveStateList()[_possiveID];
		if (state == PossiveGeneralLogicData.LOCKED)
		{
			// Checking the current x scale avoids reassigning the scales on every frame once they
			// are set.
			if (_buttonUp.localScale.x != 0f)
			{
				_buttonUp.localScale = new Vector3(0f, 0f, 0f);
				_buttonDown.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		else
		{
			_frameView.transform.Find("LockLevelText").localScale = new Vector3(0f, 0f, 0f);
			_frameView.transform.Find("LevelLockIcon").localScale = new Vector3(0f, 0f, 0f);
			if (_buttonDown.localScale.x != 0f)
			{
				_buttonDown.localScale = new Vector3(0f, 0f, 0f);
				_buttonUp.localScale = new Vector3(1f, 1f, 1f);
			}
			// States at or above NOTEQUIP hide all four price elements again.
			if (state >= PossiveGeneralLogicData.NOTEQUIP)
			{
				_frameView.transform.Find("HardPriceText").localScale = new Vector3(0f, 0f, 0f);
				_frameView.transform.Find("SoftPriceText").localScale = new Vector3(0f, 0f, 0f);
				_frameView.transform.Find("HardCoinIcon").localScale = new Vector3(0f, 0f, 0f);
				_frameView.transform.Find("SoftCoinIcon").localScale = new Vector3(0f, 0f, 0f);
			}
		}
		// Both marks are hidden first, so at most the one matching the current state is shown
		// afterwards.
		_frameView.transform.Find("EquipedMark").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("OwnedMark").localScale = new Vector3(0f, 0f, 0f);
		// Any of the three equip slots counts as equipped and shows the orange "equipped" label.
		if (state == PossiveGeneralLogicData.EQUIPED_AT_1 || state == PossiveGeneralLogicData.EQUIPED_AT_2 || state == PossiveGeneralLogicData.EQUIPED_AT_3)
		{
			_frameView.transform.Find("EquipedMark").localScale = new Vector3(1f, 1f, 1f);
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("EquipedMark/EquipedText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.EQUIPED_BUTTON_TEXT_ID));
			_frameView.transform.Find("EquipedMark/EquipedText").renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		if (state == PossiveGeneralLogicData.NOTEQUIP)
		{
			_frameView.transform.Find("OwnedMark").localScale = new Vector3(1f, 1f, 1f);
			CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("OwnedMark/OwnedText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.OWNED_BUTTON_TEXT_ID));
			_frameView.transform.Find("OwnedMark/OwnedText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		}
		int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
		// Only the POSSIVE_UTC frame reacts to tutorial step 8, and it calls ShowTutorial on every
		// frame while that step lasts.
		if (tutorialStatus == MonoStoreTab.TUTORIAL_STEP_8 && _possiveID == PossiveGeneralLogicData.POSSIVE_UTC)
		{
			ShowTutorial();
		}
	}

	public virtual int GetPossiveID()
	{
		return _possiveID;
	}

	/// <summary>
	/// The first call creates the arrow and both flashers. Later calls only advance the flashers
	/// through Core. The arrow is found by name, so only one exists even when several buttons call
	/// this.
	/// </summary>
	private void ShowTutorial()
	{
		if (!(bool)GameObject.Find("TutorialArrow"))
		{
			Transform arrow = (UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject).transform;
			arrow.gameObject.name = "TutorialArrow";
			arrow.position = _frameView.transform.position;
			Vector3 position = arrow.position;
			// The arrow is set to z = -1 to sit in front of the frame, then raised 80 units above
			// the frame's centre.
			position.z = -1;
			arrow.position = position;
			position.y += 80f;
			arrow.position = position;
		}
		if (!RuntimeServices.EqualityOperator(_bgFlasher, null))
		{
			_bgFlasher.Core();
			_iconFlasher.Core();
			return;
		}
		// The shaders are swapped before each Flasher is built on its renderer. OnActiveHandler
		// restores "Unlit/Transparent". The flash count of 9999 keeps it running until that reset.
		_frameView.transform.Find("BG").renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		_possiveIconTransform.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		_bgFlasher = new Flasher(_frameView.transform.Find("BG").renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
		_iconFlasher = new Flasher(_possiveIconTransform.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		_iconFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
	}
}
