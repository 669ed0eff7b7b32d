/*
 * Builds and drives the end-of-level result dialog. The constructor instantiates the dialog prefab
 * and caches its continue button and the experience bar mesh. SetInfo fills in the texts for a
 * win, a loss or any other outcome and primes an experience-gain animation, and Core, called each
 * frame, steps that animation and the button. Show and Hide move the view along z, and
 * MonoSnapShootButton tests dialog visibility by comparing z with GlobalVars.CAMERA_INVISIBLE_Z.
 * The bar is drawn by rewriting one edge of a quad's vertices and UVs, so the UV range captured at
 * construction has to stay unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelEndDialog 
{
	/// <summary>
	/// Number of Core calls a large gain is spread over; SetInfo divides the gain by it to get the
	/// per-call step.
	/// </summary>
	[NonSerialized]
	private static int ADD_EXP_FRAMES = 60;
	
		
	/// <summary>
	/// Full width of the bar in the mesh's local x units; the moving edge runs from +131.5 (empty)
	/// to -131.5 (full) around the centre.
	/// </summary>
	[NonSerialized]
	private static float EXP_BAR_LENGTH = 263;
	
	private LevelEndContinueButton _continueButton;
	
	private Transform _levelEndDialogView;
	
	private bool _isShow;
	
	/// <summary>
	/// Experience already shown inside _currentExpLevel; it counts up as the animation runs.
	/// </summary>
	private int _currentExp;
	
	/// <summary>
	/// Experience still waiting to be added to the bar; zero means the animation is done or SetInfo
	/// has not run, and Core then leaves the bar untouched.
	/// </summary>
	private int _expToAdd;
	
	private int _currentExpLevel;
	
	/// <summary>
	/// Amount moved from _expToAdd to _currentExp on each Core call, never below 1.
	/// </summary>
	private int _addExpStep;
	
	private Mesh _EXPBarInner;
	
	/// <summary>
	/// UV x of the full end of the bar, read from UV 1 before anything rewrites it.
	/// </summary>
	private float _EXPBarInnerUVXMAX;
	
	/// <summary>
	/// UV x of the empty end, read from UV 0, which the graphic update never changes.
	/// </summary>
	private float _EXPBarInnerUVXMIN;
	
	public LevelEndDialog()
	{
		_levelEndDialogView = GameObject.Instantiate((Resources.Load(InLevelUIData.IN_LEVEL_END_DIALOG_RESOURCE_PATH) as GameObject)).transform;
		_continueButton = new LevelEndContinueButton(_levelEndDialogView.Find("ContinueButton"));
		// MeshFilter.mesh gives this object its own mesh instance, so editing its vertices affects
		// only this bar.
		_EXPBarInner = (_levelEndDialogView.Find("EXPInner").GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		// Captured here because UpdateExpBarGraphic overwrites UV 1 (and 2 or 3) on every call;
		// reading them later would give the current fill, not the full range.
		_EXPBarInnerUVXMIN = _EXPBarInner.uv[0].x;
		_EXPBarInnerUVXMAX = _EXPBarInner.uv[1].x;
		_isShow = false;
	}
	
	/// <summary>
	/// Before SetInfo runs, _expToAdd is 0, so this only updates the button.
	/// </summary>
	public virtual  void Core()
	{
		_continueButton.Core();
		UpdateExpBar();
	}
	
	/// <summary>
	/// The view is only moved to GlobalVars.CAMERA_INVISIBLE_Z, not disabled, and code that checks
	/// visibility by z depends on this.
	/// </summary>
	public virtual  void Hide()
	{
		_isShow = false;
		Vector3 tmpPos3;
		tmpPos3 = _levelEndDialogView.position;
		tmpPos3.z = GlobalVars.CAMERA_INVISIBLE_Z;
		_levelEndDialogView.position = tmpPos3;
	}
	
	public virtual  void Show()
	{
		_isShow = true;
		Vector3 tmpPos4;
		tmpPos4 = _levelEndDialogView.position;
		tmpPos4.z = 0;
		_levelEndDialogView.position = tmpPos4;
	}
	
	/// <summary>
	/// Status is compared with win and lose, and any other value gets the offline title. Elements
	/// are hidden by zero scale rather than deactivated, so Find still locates them later in this
	/// method.
	/// </summary>
	public virtual  void SetInfo(int status, int addEXP, int addSoftCoin, int comboEXP)
	{
		if (status == LevelManager.LEVEL_END_WIN)
		{
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_levelEndDialogView.Find("TitleText"), CommonMenuUIData.LEVEL_WIN_TEXT_ID);
			_levelEndDialogView.Find("LoseFigure").localScale = Vector3.zero;
			(_levelEndDialogView.Find("MonsterText").GetComponent(typeof(TextMesh)) as TextMesh).text = "+" + addEXP;
			(_levelEndDialogView.Find("ComboText").GetComponent(typeof(TextMesh)) as TextMesh).text = "+" + comboEXP;
			(_levelEndDialogView.Find("MoneyText").GetComponent(typeof(TextMesh)) as TextMesh).text = "+" + addSoftCoin;
			// Infinite levels replace the title, show the challenge score and drop the monster and
			// combo rows; the high score is stored, and the record text kept, only when the score
			// is strictly higher.
			if (MonoBasicLevel.levelManager.GetLevelType() == LevelGeneralLogicData_V4.LEVEL_TYPE_INFINITE)
			{
				CommonMenuUIData.SetupStoreFrameTitleFrontText(_levelEndDialogView.Find("TitleText"), CommonMenuUIData.LEVEL_INFINITE_END_TEXT_ID);
				CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_levelEndDialogView.Find("ScoreText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.INFINITE_SCORE_END_TEXT_ID) + MonoBasicLevel.levelManager.GetLevelDesign().GetChallengeScore());
				if (MonoBasicLevel.levelManager.GetLevelDesign().GetChallengeScore() > LevelGeneralLogic_V4.GetInfiniteChallengeLevelHighScore())
				{
					LevelGeneralLogic_V4.SetInfiniteChallengeLevelHighScore(MonoBasicLevel.levelManager.GetLevelDesign().GetChallengeScore());
					CommonMenuUIData.SetupStoreFrameTitleFrontText(_levelEndDialogView.Find("RecordText"), CommonMenuUIData.INFINITE_RECORD_END_TEXT_ID);
				}
				else
				{
					_levelEndDialogView.Find("RecordText").localScale = Vector3.zero;
				}
				_levelEndDialogView.Find("Monster").localScale = Vector3.zero;
				_levelEndDialogView.Find("MonsterXP").localScale = Vector3.zero;
				_levelEndDialogView.Find("MonsterText").localScale = Vector3.zero;
				_levelEndDialogView.Find("ComboText").localScale = Vector3.zero;
				_levelEndDialogView.Find("Combo").localScale = Vector3.zero;
				_levelEndDialogView.Find("ComboXP").localScale = Vector3.zero;
			}
			else
			{
				// Normal wins keep the monster, combo and money rows but show no score or record.
				_levelEndDialogView.Find("ScoreText").localScale = Vector3.zero;
				_levelEndDialogView.Find("RecordText").localScale = Vector3.zero;
			}
		}
		else
		{
			if (status == LevelManager.LEVEL_END_LOSE)
			{
				CommonMenuUIData.SetupStoreFrameTitleFrontText(_levelEndDialogView.Find("TitleText"), CommonMenuUIData.LEVEL_LOSE_TEXT_ID);
				_levelEndDialogView.Find("WinFigure").localScale = Vector3.zero;
				_levelEndDialogView.Find("ScoreText").localScale = Vector3.zero;
				_levelEndDialogView.Find("RecordText").localScale = Vector3.zero;
				(_levelEndDialogView.Find("MonsterText").GetComponent(typeof(TextMesh)) as TextMesh).text = "+" + addEXP;
				_levelEndDialogView.Find("ComboText").localScale = Vector3.zero;
				_levelEndDialogView.Find("Combo").localScale = Vector3.zero;
				_levelEndDialogView.Find("ComboXP").localScale = Vector3.zero;
				(_levelEndDialogView.Find("MoneyText").GetComponent(typeof(TextMesh)) as TextMesh).text = "+" + addSoftCoin;
				// The combo row is hidden in this branch, so the money row is moved into its slot
				// by copying the combo elements' local positions, which are still valid at zero
				// scale.
				_levelEndDialogView.Find("MoneyText").localPosition = _levelEndDialogView.Find("ComboText").localPosition;
				_levelEndDialogView.Find("Money").localPosition = _levelEndDialogView.Find("Combo").localPosition;
				_levelEndDialogView.Find("SoftCoin").localPosition = _levelEndDialogView.Find("ComboXP").localPosition;
			}
			else
			{
				// Any status other than win or lose takes the offline title with the same layout
				// as a loss.
				CommonMenuUIData.SetupStoreFrameTitleFrontText(_levelEndDialogView.Find("TitleText"), CommonMenuUIData.OFF_LINE_TEXT_ID);
				_levelEndDialogView.Find("WinFigure").localScale = Vector3.zero;
				_levelEndDialogView.Find("ScoreText").localScale = Vector3.zero;
				_levelEndDialogView.Find("RecordText").localScale = Vector3.zero;
				(_levelEndDialogView.Find("MonsterText").GetComponent(typeof(TextMesh)) as TextMesh).text = "+" + addEXP;
				_levelEndDialogView.Find("ComboText").localScale = Vector3.zero;
				_levelEndDialogView.Find("Combo").localScale = Vector3.zero;
				_levelEndDialogView.Find("ComboXP").localScale = Vector3.zero;
				(_levelEndDialogView.Find("MoneyText").GetComponent(typeof(TextMesh)) as TextMesh).text = "+" + addSoftCoin;
				_levelEndDialogView.Find("MoneyText").localPosition = _levelEndDialogView.Find("ComboText").localPosition;
				_levelEndDialogView.Find("Money").localPosition = _levelEndDialogView.Find("Combo").localPosition;
				_levelEndDialogView.Find("SoftCoin").localPosition = _levelEndDialogView.Find("ComboXP").localPosition;
			}
		}
		// Colours are applied to every text in all branches, including texts scaled to zero.
		_levelEndDialogView.Find("ScoreText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		_levelEndDialogView.Find("RecordText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		_levelEndDialogView.Find("MonsterText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		_levelEndDialogView.Find("ComboText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		_levelEndDialogView.Find("MoneyText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		(_levelEndDialogView.Find("LVText").renderer as MeshRenderer).material.SetColor("_Color", Color.white);
		(_levelEndDialogView.Find("EXPText").renderer as MeshRenderer).material.SetColor("_Color", Color.white);
		_currentExpLevel = PlayerGeneralLogic.GetEXPLevel();
		// The bar animates monster and combo experience together; soft coins appear only as text.
		_expToAdd = addEXP + comboEXP;
		_currentExp = PlayerGeneralLogic.GetEXPForNextLevel();
		// Room before the bar stops: the rest of the current level, plus the whole next level when
		// the level is below EXP_LEVEL_MAX - 1. Example: level 3 needs 100, 40 shown, level 4
		// needs 150; the cap is 60 + 150 = 210, so a gain of 300 animates only 210.
		int needExpForLevelUp = PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel] - _currentExp;
		if (_currentExpLevel < PlayerGeneralLogicData.EXP_LEVEL_MAX - 1)
		{
			needExpForLevelUp = needExpForLevelUp + PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel + 1];
		}
		_expToAdd = _expToAdd <= needExpForLevelUp ? _expToAdd : needExpForLevelUp;
		// Integer division: 210 / 60 gives a step of 3, finishing in 70 calls; a gain of 30 gives
		// 0, raised to 1 below, so it takes 30 calls.
		_addExpStep = _expToAdd / ADD_EXP_FRAMES;
		if (_addExpStep < 1)
		{
			_addExpStep = 1;
		}
		// Draws the starting state at once so the bar is right before the first Core call.
		UpdateExpBarGraphic();
	}
	
	/// <summary>
	/// Moves one step onto the bar and handles at most one level-up per call. The test is strict:
	/// with a requirement of 100, 95 + 5 shows 100/100 at the same level, and only a step that
	/// passes 100 carries the overflow into the next level.
	/// </summary>
	private  void UpdateExpBar()
	{
		if (_expToAdd > 0)
		{
			if (_expToAdd > _addExpStep)
			{
				_expToAdd -= _addExpStep;
				_currentExp += _addExpStep;
			}
			else
			{
				_currentExp += _expToAdd;
				_expToAdd = 0;
			}
			if (_currentExpLevel < PlayerGeneralLogicData.EXP_LEVEL_MAX && _currentExp > PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel])
			{
				_currentExp -= PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel];
				_currentExpLevel++;
			}
			// Clamps when the carried overflow exceeds the new level's full requirement, so the
			// fill ratio never goes above 1.
			if (_currentExpLevel < PlayerGeneralLogicData.EXP_LEVEL_MAX && _currentExp > PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel])
			{
				_currentExp = PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel];
			}
			// At the top level the value is pinned to that level's table entry, which makes the
			// ratio exactly 1 and the bar full.
			if (_currentExpLevel == PlayerGeneralLogicData.EXP_LEVEL_MAX)
			{
				_currentExp = PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel];
			}
			UpdateExpBarGraphic();
		}
	}
	
	/// <summary>
	/// Ratio r = _currentExp / requirement places the moving edge at x = 131.5 - 263 r: r = 0 gives
	/// 131.5, r = 0.5 gives 0 and r = 1 gives -131.5.
	/// </summary>
	private  void UpdateExpBarGraphic()
	{
		(_levelEndDialogView.Find("LVText").GetComponent(typeof(TextMesh)) as TextMesh).text = "LV." + _currentExpLevel;
		if (_currentExpLevel == PlayerGeneralLogicData.EXP_LEVEL_MAX)
		{
			(_levelEndDialogView.Find("EXPText").GetComponent(typeof(TextMesh)) as TextMesh).text = "--/--xp";
		}
		else
		{
			(_levelEndDialogView.Find("EXPText").GetComponent(typeof(TextMesh)) as TextMesh).text = _currentExp + "/" + PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel] + "xp";
		}
		// Mesh.vertices and Mesh.uv return copies, so each array is edited and then assigned back
		// for the change to take effect.
		Vector3[] tmpVertices = _EXPBarInner.vertices;
		tmpVertices[1].x = -(1f * _currentExp / PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel]) * EXP_BAR_LENGTH + EXP_BAR_LENGTH / 2;
		// Which vertex shares the moving edge with vertex 1 depends on the vertex layout selected
		// by GlobalVars.UV_MOD.
		if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
		{
			tmpVertices[3].x = -(1f * _currentExp / PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel]) * EXP_BAR_LENGTH + EXP_BAR_LENGTH / 2;
		}
		else
		{
			tmpVertices[2].x = -(1f * _currentExp / PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel]) * EXP_BAR_LENGTH + EXP_BAR_LENGTH / 2;
		}
		_EXPBarInner.vertices = tmpVertices;
		Vector2[] tmpUVS = _EXPBarInner.uv;
		// The texture is cropped by the same ratio instead of stretched: r = 0.5 puts the UV
		// halfway between the stored minimum and maximum, so the texture keeps its scale as the
		// bar grows.
		tmpUVS[1].x = _EXPBarInnerUVXMIN + (_EXPBarInnerUVXMAX - _EXPBarInnerUVXMIN) * (1f * _currentExp / PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel]);
		if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
		{
			tmpUVS[3].x = _EXPBarInnerUVXMIN + (_EXPBarInnerUVXMAX - _EXPBarInnerUVXMIN) * (1f * _currentExp / PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel]);
		}
		else
		{
			tmpUVS[2].x = _EXPBarInnerUVXMIN + (_EXPBarInnerUVXMAX - _EXPBarInnerUVXMIN) * (1f * _currentExp / PlayerGeneralLogicData.EXP_FOR_EACH_LEVEL[_currentExpLevel]);
		}
		_EXPBarInner.uv = tmpUVS;
	}
	
	public virtual  bool IsShow()
	{
		return _isShow;
	}
}
