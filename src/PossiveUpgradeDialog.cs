/*
 * Shows and runs the upgrade dialog for one passive. The constructor places a small icon, works
 * out the dialog's screen rectangle as fractions of the screen, and creates soft-coin and
 * hard-coin OK buttons. It then fills the title and the description with next-grade values, builds
 * a row of grade stars with a flashing star on the next grade, and writes the prices. Core does
 * nothing while a "ChargeDialog"-tagged object exists. Otherwise it updates both buttons and the
 * star flasher in the passed tutorial state and in tutorial step 13. Only in the passed state, a
 * touch that begins inside the dialog but outside both buttons closes it through NoticeHide.
 * Destory removes the frame view and the icon.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;

[Serializable]
public class PossiveUpgradeDialog
{
	[NonSerialized]
	private static int _WIDTH = 564;

	[NonSerialized]
	private static int _HEIGHT = 408;

	[NonSerialized]
	private static int _X_SHIFT = -15;

	[NonSerialized]
	private static int _Y_SHIFT = -15;

	protected float _top;

	protected float _bottom;

	protected float _left;

	protected float _right;

	private int _possiveID;

	private GameObject _possiveIcon;

	private GameObject _frameView;

	private PossiveUpgradeOkButton _softOkButton;

	private PossiveUpgradeOkButton _hardOkButton;

	protected Flasher _starFlasher;

	public PossiveUpgradeDialog(GameObject frameView, int possiveID, GameObject possiveIcon)
	{
		_frameView = frameView;
		_possiveID = possiveID;
		_possiveIcon = possiveIcon;
		// The icon is placed at (-45, 157), 0.001 in front of the frame, then moved by the same
		// -15/-15 shift applied to every star.
		_possiveIcon.transform.position = new Vector3(-45, 157, _frameView.transform.position.z - 0.001f);
		Vector3 iconPosition = _possiveIcon.transform.position;
		iconPosition.x += _X_SHIFT;
		iconPosition.y += _Y_SHIFT;
		_possiveIcon.transform.position = iconPosition;
		_possiveIcon.transform.localScale = Vector3.one * 0.4f;
		// The math treats world units as screen pixels with the origin at the screen centre. For a
		// 640-high screen with the frame at y = 0: top = (320 + 0 + 204) / 640 = 0.81875. For a
		// 960-wide screen: left = (480 - 282) / 960 = 0.20625 and right = 0.79375.
		_top = (GlobalVars.GetScreenHeight() / 2 + (_frameView.transform.position.y + _HEIGHT / 2)) / GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight() / 2 + (_frameView.transform.position.y - _HEIGHT / 2)) / GlobalVars.GetScreenHeight();
		_left = (GlobalVars.GetScreenWidth() / 2 + (_frameView.transform.position.x - _WIDTH / 2)) / GlobalVars.GetScreenWidth();
		_right = (GlobalVars.GetScreenWidth() / 2 + (_frameView.transform.position.x + _WIDTH / 2)) / GlobalVars.GetScreenWidth();
		// Both buttons are created before the price code below, which overwrites their
		// "DialogButtonText" with numbers.
		_softOkButton = new PossiveUpgradeOkButton(_frameView.transform.Find("SoftOkButton"), _possiveID, GlobalVars.SOFT_COIN);
		_hardOkButton = new PossiveUpgradeOkButton(_frameView.transform.Find("HardOkButton"), _possiveID, GlobalVars.HARD_COIN);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("TitleTextFront"), LocalizationGeneralLogicData.ParseTextID(PossiveGeneralLogicData.DISPLAY_TITLE[_possiveID]));
		CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("TitleTextBack"), LocalizationGeneralLogicData.ParseTextID(PossiveGeneralLogicData.DISPLAY_TITLE[_possiveID]));
		string description = LocalizationGeneralLogicData.GetTextByID(LocalizationGeneralLogicData.ParseTextID(PossiveGeneralLogicData.DISPLAY_DESCRIPTION[_possiveID]));
		// Values come from index grade + 1, the grade the upgrade would reach, so the value tables
		// need an entry at that index.
		float valueA = PossiveGeneralLogicData.EACH_GRADE_VALUE_A[_possiveID][PossiveGeneralLogic.GetPossiveGradeList()[_possiveID] + 1];
		float valueB = PossiveGeneralLogicData.EACH_GRADE_VALUE_B[_possiveID][PossiveGeneralLogic.GetPossiveGradeList()[_possiveID] + 1];
		Regex regex = null;
		// "#1%" is replaced before "#1". Otherwise "#1" would also match inside "#1%" and leave a
		// stray "%". For example, valueA 0.25 turns "#1%" into "25%". The same order holds for
		// "#2%" and "#2".
		regex = new Regex("#1%");
		if (regex.IsMatch(description))
		{
			description = regex.Replace(description, RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, valueA * 100f), "%"));
		}
		regex = new Regex("#1");
		if (regex.IsMatch(description))
		{
			description = regex.Replace(description, RuntimeServices.op_Addition(string.Empty, valueA));
		}
		regex = new Regex("#2%");
		if (regex.IsMatch(description))
		{
			description = regex.Replace(description, RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, valueB * 100f), "%"));
		}
		regex = new Regex("#2");
		if (regex.IsMatch(description))
		{
			description = regex.Replace(description, RuntimeServices.op_Addition(string.Empty, valueB));
		}
		CommonMenuUIData.SetupSkillDescriptionTextDirectly(_frameView.transform.Find("DescriptionText"), description);
		// Stars run from 1 to the total grade count. With a total of 5 and a current grade of 2,
		// stars 1 and 2 use the "up" prefab, stars 3 to 5 use the "down" prefab, and a flashing
		// star is laid over star 3.
		for (int i = 1; i <= PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]; i++)
		{
			Transform star = null;
			if (i <= PossiveGeneralLogic.GetPossiveGradeList()[_possiveID])
			{
				star = (UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.UPGRADE_STAR_UP_RESOURCE_PATH)) as GameObject).transform;
			}
			else
			{
				star = (UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.UPGRADE_STAR_DOWN_RESOURCE_PATH)) as GameObject).transform;
			}
			star.parent = _frameView.transform;
			// The start position and interval are both looked up by the total grade count. Star i
			// is placed at start + interval × (i - 1) along x, then shifted by -15 on x and y.
			star.position = CommonMenuUIData.UPGRADE_STAR_START_POS[PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]] + new Vector3(CommonMenuUIData.UPGRADE_STAR_INTERVAL[PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]] * (i - 1), 0f, 0f);
			Vector3 starPosition = star.position;
			starPosition.x += _X_SHIFT;
			starPosition.y += _Y_SHIFT;
			star.position = starPosition;
			if (i == PossiveGeneralLogic.GetPossiveGradeList()[_possiveID] + 1)
			{
				Transform flashStar = null;
				flashStar = (UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.UPGRADE_STAR_UP_RESOURCE_PATH)) as GameObject).transform;
				flashStar.parent = _frameView.transform;
				// The flashing star uses the same x and y as star i, but z = -0.01, so it draws in
				// front of the regular star.
				flashStar.position = CommonMenuUIData.UPGRADE_STAR_START_POS[PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]] + new Vector3(CommonMenuUIData.UPGRADE_STAR_INTERVAL[PossiveGeneralLogicData.TOTAL_GRADE_NUM[_possiveID]] * (i - 1), 0f, -0.01f);
				Vector3 flashStarPosition = flashStar.position;
				flashStarPosition.x += _X_SHIFT;
				flashStarPosition.y += _Y_SHIFT;
				flashStar.position = flashStarPosition;
				// Assigning a shader resets the material's render queue to the shader's default.
				// The queue is saved and restored so the star keeps its draw order.
				int renderQueue = flashStar.renderer.material.renderQueue;
				flashStar.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect");
				flashStar.renderer.material.SetColor("_Emission", new Color(1f, 1f, 1f, 1f));
				flashStar.renderer.material.renderQueue = renderQueue;
				_starFlasher = new Flasher(flashStar.GetComponentInChildren(typeof(Renderer)) as Renderer, CommonMenuUIData.STAR_FLASH_COLOR, CommonMenuUIData.STAR_FLASH_UP_TIME, CommonMenuUIData.STAR_FLASH_HOLD_TIME, CommonMenuUIData.STAR_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
				_starFlasher.ActFlash(CommonMenuUIData.STAR_FLASH_TIMES);
			}
		}
		// A soft price of 0 for the next grade hides and deactivates the soft-coin button. The
		// hard-coin price is written in every case.
		if (PossiveGeneralLogicData.UPGRADE_PRICE_SOFT[_possiveID][PossiveGeneralLogic.GetPossiveGradeList()[_possiveID] + 1] != 0)
		{
			(_frameView.transform.Find("SoftOkButton/DialogButtonText").GetComponent("TextMesh") as TextMesh).text = RuntimeServices.op_Addition(string.Empty, PossiveGeneralLogicData.UPGRADE_PRICE_SOFT[_possiveID][PossiveGeneralLogic.GetPossiveGradeList()[_possiveID] + 1]);
			_frameView.transform.Find("SoftOkButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
		}
		else
		{
			_frameView.transform.Find("SoftOkButton").localScale = new Vector3(0f, 0f, 0f);
			_softOkButton.UnSetActive();
		}
		(_frameView.transform.Find("HardOkButton/DialogButtonText").GetComponent("TextMesh") as TextMesh).text = RuntimeServices.op_Addition(string.Empty, PossiveGeneralLogicData.UPGRADE_PRICE_HARD[_possiveID][PossiveGeneralLogic.GetPossiveGradeList()[_possiveID] + 1]);
		_frameView.transform.Find("HardOkButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
	}

	public virtual int GetPossiveID()
	{
		return _possiveID;
	}

	public virtual void Destory()
	{
		UnityEngine.Object.Destroy(_frameView);
		UnityEngine.Object.Destroy(_possiveIcon);
	}

	public virtual void Core()
	{
		// No button, flasher or touch handling runs while the charge dialog is open.
		if (GameObject.FindWithTag("ChargeDialog") != null) { return; }
		int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
		if (tutorialStatus == MonoStoreTab.TUTORIAL_PASS)
		{
			_softOkButton.Core();
			_hardOkButton.Core();
			_starFlasher.Core();
			if (Input.touchCount != 0)
			{
				// Only the most recent touch is read. Its pixel position is divided by the screen
				// size so it can be compared with the fractional rectangle.
				Touch touch = Input.GetTouch(Input.touchCount - 1);
				float touchX = touch.position.x / Screen.width;
				float touchY = touch.position.y / Screen.height;
				// The dialog closes only when a touch begins inside the dialog rectangle and
				// outside both OK buttons.
				if (!(touchX > _right) && !(touchX < _left) && !(touchY > _top) && !(touchY < _bottom) && !_softOkButton.TestInRange() && !_hardOkButton.TestInRange() && touch.phase == TouchPhase.Began)
				{
					NoticeHide();
				}
			}
		}
		else if (tutorialStatus == MonoStoreTab.TUTORIAL_STEP_13)
		{
			_softOkButton.Core();
			_hardOkButton.Core();
			_starFlasher.Core();
		}
	}

	/// <summary>
	/// Plays the back sound, asks the scroller to hide this dialog, then reselects the same passive
	/// in the scroller.
	/// </summary>
	private void NoticeHide()
	{
		((MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		((MonoPossiveScroller)GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).HideUpgradeDialog();
		((MonoPossiveScroller)GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller))).SelectPossive(_possiveID);
	}
}
