/*
 * Builds and drives the in-level overlay: the HP bar, ammo counter, virtual stick and weapon
 * buttons, pause and snapshot buttons, countdown and score text, tutorial and challenge banners,
 * off-screen arrows and buff labels. The constructor creates every prefab and moves the controls
 * under one holder transform, and the holder's scale is animated between 2.25 and 1 to hide or
 * show them all together. Core is meant to run once per frame. It ticks the hint timers and
 * effects, then picks a branch from the level manager's state: started, UI pause, before end, end,
 * or playing. Other game code calls the public Set/Show/Unset methods to create or destroy
 * temporary objects, and Core later animates and clears them.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds references to scene objects it instantiated itself, plus timers and flags that Core reads
/// every frame. A temporary banner, arrow or label exists only while its field is non-null, and the
/// matching Unset or update method destroys it.
/// </summary>
[Serializable]
public class InLevelUIManager
{

	//UI & Resources
        private GameObject _inLevelUIView;
        private GameObject _HPBar;
		/// <summary>
		/// Mesh of the HP fill; UpdatePlayerStates rewrites one vertex pair and one UV pair of it
		/// each time the HP ratio changes.
		/// </summary>
		private Mesh _HPBarInner;
		/// <summary>
		/// UV x values read once from uv[1] and uv[0] at construction. They bound the texture span
		/// the fill maps across as HP runs from 0 to 1.
		/// </summary>
		private float _HPBarInnerUVXMAX;
		private float _HPBarInnerUVXMIN;
		/// <summary>
		/// Full width of the HP fill in world units. The moving edge is placed at HP_BAR_LENGTH/2 -
		/// ratio*HP_BAR_LENGTH, so it runs from +165 at ratio 0 to -165 at ratio 1.
		/// </summary>
		[NonSerialized]
		private static float HP_BAR_LENGTH = 330;
		/// <summary>
		/// Receives the view and holder at construction and is advanced by Core only in the playing
		/// branch.
		/// </summary>
		private SimpleController _controller;
		/// <summary>
		/// Parent of every control that should appear and disappear together. UpdateEffect animates
		/// only this transform's scale, and the show/hide checks in Core compare that scale with
		/// Vector3.one and _hideScale for exact equality.
		/// </summary>
		private Transform _controlUIHolder;

		private GameObject _ammoUI;
		private TextMesh _ammoText;
		/// <summary>
		/// True while the ammo display uses its normal colors. It lets the colour and shader swap
		/// happen once per crossing of the 25% threshold instead of every frame.
		/// </summary>
		private bool _normalAmmoStatus;

		private GameObject _killUI;
		private Combo _combo;

		private GameObject _headText;
		private TextMesh _headTextMesh;
		/// <summary>
		/// Length in seconds of the scale animation run by UpdateEffect.
		/// </summary>
		[NonSerialized]
		private static float SHOW_UP_EFFECT_TIME = 0.25f;

		private GameObject _scoreText;
		/// <summary>
		/// Lifetime of a banner made by SetDisplayCommon. It matches the 0.25 + 2.25 + 0.5 second
		/// up/hold/down time of the default banner flash.
		/// </summary>
		[NonSerialized]
		private static float DISPLAY_ROUND_TIME = 3.0f;
		/// <summary>
		/// Lifetime of the two-line round-and-time banner. It matches the 0.25 + 5.25 + 0.5 second
		/// flash given to that banner's background.
		/// </summary>
		[NonSerialized]
		private static float DISPLAY_ROUND_2_TIME = 6.0f;
		[NonSerialized]
		public static Color DIALOG_BG_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		[NonSerialized]
		public static Color DIALOG_BG_FLASH_ORIGIN_COLOR = new Color(1.0f, 1.0f, 1.0f, 0);
		[NonSerialized]
		public static Color DIALOG_TIME_UP_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		[NonSerialized]
		public static Color DIALOG_TIME_UP_FLASH_ORIGIN_COLOR = new Color(1.0f, 0f, 0f, 0f);
		[NonSerialized]
		public static float DIALOG_BG_FLASH_UP_TIME = 0.25f;
		[NonSerialized]
		public static float DIALOG_BG_FLASH_HOLD_TIME = 2.25f;
		[NonSerialized]
		public static float DIALOG_BG_FLASH_DOWN_TIME = 0.5f;
		[NonSerialized]
		public static int DIALOG_BG_FLASH_TIMES = 1;

		[NonSerialized]
		public static float DIALOG_BG_TIME_ADD_FLASH_UP_TIME = 0.25f;
		[NonSerialized]
		public static float DIALOG_BG_TIME_ADD_FLASH_HOLD_TIME = 5.25f;
		[NonSerialized]
		public static float DIALOG_BG_TIME_ADD_FLASH_DOWN_TIME = 0.5f;

		/// <summary>
		/// Once the two-line banner's remaining time falls to this value, its second line is made
		/// visible and starts flashing. With a 6 second banner, that happens 3 seconds in.
		/// </summary>
		[NonSerialized]
		public static float DIALOG_TEXT_2_START_TIME = 3.0f;

		[NonSerialized]
		public static Color AMMO_BG_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		[NonSerialized]
		public static float AMMO_BG_FLASH_UP_TIME = 0.45f;
		[NonSerialized]
		public static float AMMO_BG_FLASH_HOLD_TIME = 0.1f;
		[NonSerialized]
		public static float AMMO_BG_FLASH_DOWN_TIME = 0.45f;
		/// <summary>
		/// Far more repeats than the 4 second ammo hint can use, since each cycle lasts 0.45 + 0.1
		/// + 0.45 seconds. UnSetHighLightAmmo resets the flasher long before it runs out.
		/// </summary>
		[NonSerialized]
		public static int AMMO_BG_FLASH_TIMES = 99;

		/// <summary>
		/// Seconds the ammo hint stays on screen before UpdateAmmoHint removes it.
		/// </summary>
		[NonSerialized]
		private static float AMMO_HINT_SHOW_TIME = 4.0f;
		/// <summary>
		/// Localisation text id handed to SetTutorialDisplay for the ammo hint. The challenge and
		/// survival ids below are used the same way.
		/// </summary>
		[NonSerialized]
		private static int AMMO_HINT_TEXT_ID = 532;

		[NonSerialized]
		private static float CHALLENGE_HINT_SHOW_TIME = 2.0f;
		[NonSerialized]
		private static int CHALLENGE_HINT_TEXT_ID = 535;

		[NonSerialized]
		private static float SURVIVAL_HINT_SHOW_TIME = 2.0f;
		[NonSerialized]
		private static int SURVIVAL_HINT_TEXT_ID = 536;

		[NonSerialized]
		public static Color COUNT_DOWN_TUTORIAL_FLASH_COLOR = new Color(0.25f, 0.25f, 0.25f, 0.25f);
		[NonSerialized]
		public static float COUNT_DOWN_TUTORIAL_FLASH_UP_TIME = 0.1f;
		[NonSerialized]
		public static float COUNT_DOWN_TUTORIAL_FLASH_HOLD_TIME = 0.05f;
		[NonSerialized]
		public static float COUNT_DOWN_TUTORIAL_FLASH_DOWN_TIME = 0.1f;
		/// <summary>
		/// The countdown text flashes with a 0.1 s rise, 0.05 s hold and 0.1 s fall, repeated this
		/// many times.
		/// </summary>
		[NonSerialized]
		public static int COUNT_DOWN_TUTORIAL_FLASH_TIMES = 10;

		private LevelEndDialog _levelEndDialog;
		private LevelPauseDialog _levelPauseDialog;
		private LevelChargeDialog _levelChargeDialog;

		private LevelPauseButton _levelPauseButton;

		private GameObject _snapShootButton;
		private GameObject _snapShootButtonWithPhoto;
		public Flasher _snapShootLightFlasher;
		/// <summary>
		/// Seconds left before Core stops the snapshot flash. SetHighLightSnapShoot sets it to 1.0,
		/// and Core decrements it while _snapShootLightFlasher is non-null.
		/// </summary>
		public float _snapShootEffectTime;
		/// <summary>
		/// Zero alpha with the MAINCOLOR mode, so the snapshot flash drives the particle's main
		/// colour. Core ends the flash after 1 second, before the 0.7 + 2.0 second up-and-hold span
		/// completes.
		/// </summary>
		private Color SNAPSHOOT_FLASH_COLOR = new Color(1.0f, 1.0f, 1.0f, 0);
		private float SNAPSHOOT_FLASH_UP_TIME = 0.7f;
		private float SNAPSHOOT_FLASH_HOLD_TIME = 2.0f;
		private float SNAPSHOOT_FLASH_DOWN_TIME = 0.0f;

		/// <summary>
		/// Time at which the current show or hide animation began. UpdateEffect measures progress
		/// from it.
		/// </summary>
		private float _effectStartTime;
		/// <summary>
		/// Direction of the current scale animation: true animates toward Vector3.one, false toward
		/// _hideScale.
		/// </summary>
		private bool _isShowUp;
		/// <summary>
		/// Scale the control holder uses while hidden. It is also the starting point of the show-up
		/// animation, so controls shrink into place from 2.25x.
		/// </summary>
		private Vector3 _hideScale = Vector3.one * 2.25f;
		private Color NORMAL_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		private Color BLACK_COLOR = new Color(0f, 0f, 0f, 1.0f);
		private Color RED_COLOR = new Color(1.0f, 0.278f, 0.56f, 1.0f);
		private Color RED_AMMO_COLOR = new Color(1.0f, 0.13f, 0.13f, 1f);

		/// <summary>
		/// One banner slot shared by tutorial hints and challenge banners. _displayTutorialText
		/// non-null marks a tutorial banner, and _isChallengeDisplay marks a challenge banner.
		/// While the UI is paused, Core collapses its x and y scale to zero. In other states it
		/// restores x from the z scale, so the prefab's z scale holds the banner's width.
		/// </summary>
		private Transform _dialogBG;
        /// <summary>
        /// Countdown for the challenge banner. UpdateDisplayChallenge destroys the banner once it
        /// goes negative, and SetTutorialDisplay forces it to -1 to remove the banner at once.
        /// </summary>
        private float _displayRoundTimeLeft;
        private TextMesh _challengeDisplayText1;
        private TextMesh _challengeDisplayText2;
        private Flasher _dialogBGFadeFlasher;
        private Flasher _challengeDisplayText1FadeFlasher;
        private Flasher _challengeDisplayText2FadeFlasher;

        private TextMesh _displayTutorialText;
        /// <summary>
        /// True while _dialogBG holds a challenge banner. Core then routes the banner update to
        /// UpdateDisplayChallenge instead of the ammo flasher.
        /// </summary>
        private bool _isChallengeDisplay;

        private GameObject _moveStickParticle;
        private GameObject _buttonParticle;
        private Transform _tutorialArrow1;
        private Transform _tutorialArrow2;
        /// <summary>
        /// Created by SetHighLightAmmo and advanced by Core only while a banner exists and no
        /// challenge banner is showing.
        /// </summary>
        private Flasher _ammoBGLightFlasher;

        private Transform _destinationArrow;
        private Transform _remotePlayerArrow;
        /// <summary>
        /// Pool of edge arrows rebuilt by UpdateNPCArrow each frame. Entries match off-screen NPCs
        /// by index only, not by identity.
        /// </summary>
        private System.Collections.Generic.List<Transform> _npcArrowList;
        /// <summary>
        /// Last HP ratio drawn into the mesh. It starts at -1 so the first comparison in
        /// UpdatePlayerStates differs from any ratio in 0..1 and the bar is built.
        /// </summary>
        private float _currentHPRatio;

        /// <summary>
        /// Set through PauseForCharge. While the UI is paused, it swaps the pause dialog for the
        /// charge dialog.
        /// </summary>
        private bool _pauseForCharge;
        /// <summary>
        /// Set through PauseForInfinite. While the UI is paused with this set and _pauseForCharge
        /// clear, neither the pause dialog nor the charge dialog is shown.
        /// </summary>
        private bool _pauseForInfinite;

        /// <summary>
        /// Hint timers count down in seconds; a value of zero or less means the hint is inactive,
        /// and -0.1 is the starting value. All three hints share the one tutorial banner.
        /// </summary>
        private float _ammoHintTimeLeft;
        private float _challengeHintTimeLeft;
        private float _survivalHintTimeLeft;

        private Flasher _countDownFlasher;

        /// <summary>
        /// Equipped weapon ids for slots 1, 2 and 3. A value of zero or below counts as an empty
        /// slot when the buttons are laid out.
        /// </summary>
        private int[] _weaponIDList;

        /// <summary>
        /// Buff labels are created on the first non-zero ratio, reused on later calls, and
        /// destroyed when a zero ratio arrives.
        /// </summary>
        private GameObject _HPBuffTextUI;
        private GameObject _LifeBuffTextUI;
        private GameObject _AtkBuffTextUI;
        private GameObject _AmmoBuffTextUI;

		[NonSerialized]
		private static Color HPBUFF_COLOR = new Color(49.0f/255, 109.0f/255, 231.0f/255, 1.0f);
		[NonSerialized]
		private static Vector3 HPBUFF_POS_SHIFT = new Vector3(150, 60, 0);
		[NonSerialized]
		private static Color LIFEBUFF_COLOR = new Color(49.0f/255, 109.0f/255, 231.0f/255, 1.0f);
		[NonSerialized]
		private static Vector3 LIFEBUFF_POS_SHIFT = new Vector3(150, -10, 0);
		[NonSerialized]
		private static Color ATKBUFF_COLOR = new Color(252.0f/255, 30.0f/255, 76.0f/255, 1.0f);
		[NonSerialized]
		private static Vector3 ATKBUFF_POS_SHIFT = new Vector3(440, 60, 0);
		[NonSerialized]
		private static Color AMMOBUFF_COLOR = new Color(252.0f/255, 30.0f/255, 76.0f/255, 1.0f);
		[NonSerialized]
		private static Vector3 AMMOBUFF_POS_SHIFT = new Vector3(440, -10, 0);

    /// <summary>
    /// Places the stick, weapon buttons, HP bar and pause button for one of three screen layouts,
    /// then closes the gap left by an empty weapon slot. It reads _weaponIDList and _HPBar, so the
    /// constructor must set both before calling it.
    /// </summary>
    private void InitializeUIPositions()
    {

		// The iPad layout also scales every control by InLevelUIData.IPAD_UI_SCALE. The other two
		// layouts keep the prefab scale and differ only in x offsets: iPhone 5 controls sit 88
		// units further out than the default layout.
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
		{
			_inLevelUIView.transform.Find("Controller/StickDown").position = new Vector3(-393, -265, 0);
			_inLevelUIView.transform.Find("Controller/StickDown").localScale = new Vector3(InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE);
			_inLevelUIView.transform.Find("Controller/StickUp").position = new Vector3(-393, -265, 0);
			_inLevelUIView.transform.Find("Controller/StickUp").localScale = new Vector3(InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE);
			
			_inLevelUIView.transform.Find("Controller/Button1Up").position = new Vector3(315, -313, 0);
			_inLevelUIView.transform.Find("Controller/Button1Up").localScale = new Vector3(InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE);
			_inLevelUIView.transform.Find("Controller/Button1Down").position = new Vector3(315, -313, 0);
			_inLevelUIView.transform.Find("Controller/Button1Down").localScale = new Vector3(InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE);
			
			_inLevelUIView.transform.Find("Controller/Button2Up").position = new Vector3(445, -313, 0);
			_inLevelUIView.transform.Find("Controller/Button2Up").localScale = new Vector3(InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE);
			_inLevelUIView.transform.Find("Controller/Button2Down").position = new Vector3(445, -313, 0);
			_inLevelUIView.transform.Find("Controller/Button2Down").localScale = new Vector3(InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE);
			
			_inLevelUIView.transform.Find("Controller/Button3Up").position = new Vector3(445, -183, 0);
			_inLevelUIView.transform.Find("Controller/Button3Up").localScale = new Vector3(InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE);
			_inLevelUIView.transform.Find("Controller/Button3Down").position = new Vector3(445, -183, 0);
			_inLevelUIView.transform.Find("Controller/Button3Down").localScale = new Vector3(InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE, InLevelUIData.IPAD_UI_SCALE);
			
			// The HP bar is positioned here even though it is not part of the view prefab, so the
			// constructor instantiates it before this method runs.
			_HPBar.transform.position = new Vector3(-275, 345, 0);
			_inLevelUIView.transform.Find("PauseBtnUp").position = new Vector3(480, 353, 0);
			_inLevelUIView.transform.Find("PauseBtnDown").position = new Vector3(480, 353, 0);
		}
		else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
		{
			_inLevelUIView.transform.Find("Controller/StickDown").position = new Vector3(-419, -174, 0);
			_inLevelUIView.transform.Find("Controller/StickUp").position = new Vector3(-419, -174, 0);
			
			_inLevelUIView.transform.Find("Controller/Button1Up").position = new Vector3(328, -237, 0);
			_inLevelUIView.transform.Find("Controller/Button1Down").position = new Vector3(328, -237, 0);
			
			_inLevelUIView.transform.Find("Controller/Button2Up").position = new Vector3(482, -237, 0);
			_inLevelUIView.transform.Find("Controller/Button2Down").position = new Vector3(482, -237, 0);
			
			_inLevelUIView.transform.Find("Controller/Button3Up").position = new Vector3(482, -83, 0);
			_inLevelUIView.transform.Find("Controller/Button3Down").position = new Vector3(482, -83, 0);
			
			_HPBar.transform.position = new Vector3(-333, 280, 0);
			_inLevelUIView.transform.Find("PauseBtnUp").position = new Vector3(534, 285, 0);
			_inLevelUIView.transform.Find("PauseBtnDown").position = new Vector3(534, 285, 0);
		}
		else
		{
			_inLevelUIView.transform.Find("Controller/StickDown").position = new Vector3(-331, -174, 0);
			_inLevelUIView.transform.Find("Controller/StickUp").position = new Vector3(-331, -174, 0);
			
			_inLevelUIView.transform.Find("Controller/Button1Up").position = new Vector3(240, -237, 0);
			_inLevelUIView.transform.Find("Controller/Button1Down").position = new Vector3(240, -237, 0);
			
			_inLevelUIView.transform.Find("Controller/Button2Up").position = new Vector3(394, -237, 0);
			_inLevelUIView.transform.Find("Controller/Button2Down").position = new Vector3(394, -237, 0);
			
			_inLevelUIView.transform.Find("Controller/Button3Up").position = new Vector3(394, -83, 0);
			_inLevelUIView.transform.Find("Controller/Button3Down").position = new Vector3(394, -83, 0);

			_HPBar.transform.position = new Vector3(-245, 280, 0);
			_inLevelUIView.transform.Find("PauseBtnUp").position = new Vector3(446, 285, 0);
			_inLevelUIView.transform.Find("PauseBtnDown").position = new Vector3(446, 285, 0);
		}

		// Only the first empty slot in the order 1, 2, 3 is handled, because the checks are an
		// else-if chain. A hidden button gets zero scale, and the buttons after it move into the
		// freed spots.
		if (_weaponIDList[0] <= 0)
		{
			_inLevelUIView.transform.Find("Controller/Button1Up").localScale = Vector3.zero;
			_inLevelUIView.transform.Find("Controller/Button1Down").localScale = Vector3.zero;
			// Button 3 must copy button 2's position before button 2 moves onto button 1's spot.
			// Reversing these steps would stack buttons 2 and 3 together.
			_inLevelUIView.transform.Find("Controller/Button3Up").position = _inLevelUIView.transform.Find("Controller/Button2Up").position;
			_inLevelUIView.transform.Find("Controller/Button3Down").position = _inLevelUIView.transform.Find("Controller/Button2Down").position;
			_inLevelUIView.transform.Find("Controller/Button2Up").position = _inLevelUIView.transform.Find("Controller/Button1Up").position;
			_inLevelUIView.transform.Find("Controller/Button2Down").position = _inLevelUIView.transform.Find("Controller/Button1Down").position;
		}
		else if (_weaponIDList[1] <= 0)
		{
			// With slot 2 empty, button 3 takes button 2's place and button 1 stays where it is.
			_inLevelUIView.transform.Find("Controller/Button2Up").localScale = Vector3.zero;
			_inLevelUIView.transform.Find("Controller/Button2Down").localScale = Vector3.zero;
			_inLevelUIView.transform.Find("Controller/Button3Up").position = _inLevelUIView.transform.Find("Controller/Button2Up").position;
			_inLevelUIView.transform.Find("Controller/Button3Down").position = _inLevelUIView.transform.Find("Controller/Button2Down").position;
		}
		else if (_weaponIDList[2] <= 0)
		{
			// Slot 3 is last, so hiding it leaves no gap to close.
			_inLevelUIView.transform.Find("Controller/Button3Up").localScale = Vector3.zero;
			_inLevelUIView.transform.Find("Controller/Button3Down").localScale = Vector3.zero;
		}
    }

    /// <summary>
    /// Builds the whole overlay in a fixed order. It reads the weapon slots, creates the HP bar and
    /// view, lays them out, builds the controller, then creates the ammo, kill and dialog objects,
    /// and finally reparents every control under _controlUIHolder. isPvP is passed only to the
    /// pause dialog.
    /// </summary>
    public InLevelUIManager(bool isPvP)
    {
		// Slots are queried as 1, 2 and 3 and stored at indices 0, 1 and 2. InitializeUIPositions
		// and SimpleController both rely on that order.
		this._weaponIDList = new int[]{WeaponGeneralLogic.GetWeaponEquipAtSlot(1), WeaponGeneralLogic.GetWeaponEquipAtSlot(2), WeaponGeneralLogic.GetWeaponEquipAtSlot(3)};

		// An empty GameObject created only to be the shared parent whose scale shows and hides the
		// controls.
		this._controlUIHolder = new GameObject().transform;
		this._HPBar = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_HP_BAR_RESOURCE_PATH));
		// Reading .mesh gives this HP bar its own mesh instance, so the vertex and UV edits made
		// later affect only this bar.
		this._HPBarInner = ((MeshFilter)(_HPBar.transform.Find("HPBarInner")).GetComponent(typeof(MeshFilter))).mesh;
		// The first two UV x values at construction are stored as the empty and full ends of the
		// fill texture range.
		this._HPBarInnerUVXMIN = this._HPBarInner.uv[0].x;
		this._HPBarInnerUVXMAX = this._HPBarInner.uv[1].x;

		this._inLevelUIView = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_UI_RESOURCE_PATH));
		// Layout runs before SimpleController is built and before the controls are reparented, so
		// both see the final positions.
		InitializeUIPositions();

		this._controller = new SimpleController(_inLevelUIView, _controlUIHolder, _weaponIDList);

		this._ammoUI = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_AMMO_RESOURCE_PATH));
		this._ammoText = (TextMesh)_ammoUI.transform.Find("AmmoText").GetComponent("TextMesh");
		// The ammo text starts black, which UpdatePlayerStates treats as the normal, non-warning
		// colour.
		this._ammoText.renderer.material.SetColor("_Color", BLACK_COLOR);

		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE) 
			this._ammoUI.transform.position = new Vector3(50, 354, 0);
		else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE) 
			this._ammoUI.transform.position = new Vector3(-8, 290, 0);
		else 
			this._ammoUI.transform.position = new Vector3(80, 290, 0);

		this._killUI = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_KILL_RESOURCE_PATH)));
		this._combo = new Combo(this._killUI);

		this._levelEndDialog = new LevelEndDialog();
		this._levelPauseDialog = new LevelPauseDialog(isPvP);
		this._levelChargeDialog = new LevelChargeDialog();

		// The pause button wraps the up and down transforms that were positioned by
		// InitializeUIPositions for the current screen mode.
		this._levelPauseButton = new LevelPauseButton(this._inLevelUIView.transform.Find("PauseBtnUp"), this._inLevelUIView.transform.Find("PauseBtnDown"));

		this._snapShootButton = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_SNAP_SHOOT_RESOURCE_PATH));
		this._snapShootButtonWithPhoto = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_SNAP_SHOOT_WITH_PHOTO_RESOURCE_PATH));
		// The photo variant of the snapshot button starts at zero scale. ChangeSnapShoot later
		// swaps it in for the plain button.
		this._snapShootButtonWithPhoto.transform.localScale = Vector3.zero;
		// Both snapshot buttons sit 100 units left of and 5 units below the pause button, so they
		// follow whichever layout was chosen.
		this._snapShootButton.transform.position = this._inLevelUIView.transform.Find("PauseBtnUp").position + new Vector3(-100, -5, 0);
		this._snapShootButtonWithPhoto.transform.position = this._snapShootButton.transform.position;
		this._snapShootButton.transform.parent = this._controlUIHolder;
		this._snapShootButtonWithPhoto.transform.parent = this._controlUIHolder;

		this._ammoUI.transform.parent = this._controlUIHolder;
		this._HPBar.transform.parent = this._controlUIHolder;

		// The stick, buttons and pause button are moved from the view prefab to the holder, so the
		// show and hide scale animation affects them too.
		this._inLevelUIView.transform.Find("Controller/StickDown").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("Controller/StickUp").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("Controller/Button1Up").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("Controller/Button1Down").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("Controller/Button2Up").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("Controller/Button2Down").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("Controller/Button3Up").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("Controller/Button3Down").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("PauseBtnUp").parent = this._controlUIHolder;
		this._inLevelUIView.transform.Find("PauseBtnDown").parent = this._controlUIHolder;

		// The start time is set 0.35 s in the past, so the first UpdateEffect finds the animation
		// already finished and snaps the holder straight to its hidden scale.
		this._effectStartTime = Time.time - SHOW_UP_EFFECT_TIME - 0.1f;

		this._isChallengeDisplay = false;
		this._normalAmmoStatus = true;
		this._currentHPRatio = -1;
		this._pauseForCharge = false;
		this._pauseForInfinite = false;
		// A negative value marks each hint timer as inactive until its Show method sets a real
		// duration.
		this._ammoHintTimeLeft = -0.1f;
		this._challengeHintTimeLeft = -0.1f;
		this._survivalHintTimeLeft = -0.1f;

		// Moving the holder to the invisible z plane hides every control under it without changing
		// the scale logic.
		if (GlobalVars.HIDE_IN_LEVEL_UI)
		{
			_controlUIHolder.transform.position = new Vector3(_controlUIHolder.transform.position.x, _controlUIHolder.transform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);
		}
    }

    /// <summary>
    /// Hides all three dialogs, resets the combo and sets the holder to the hidden scale. The first
    /// playing frame of Core then sees _hideScale and starts the show-up animation.
    /// </summary>
    public virtual void  Initialize()
    {
		this._levelEndDialog.Hide();
		this._levelPauseDialog.Hide();
		this._levelChargeDialog.Hide();

		GetCombo().Reset();
		this._controlUIHolder.localScale = this._hideScale;
    }

    /// <summary>
    /// Restarts the scale animation toward full size from the current time. UpdateEffect does the
    /// interpolation.
    /// </summary>
    private void  PlayShowUp()
    {
		this._effectStartTime = Time.time;
		this._isShowUp = true;
    }

	/// <summary>
	/// Restarts the scale animation toward _hideScale from the current time.
	/// </summary>
	private void  PlayHide()
	{
		this._effectStartTime = Time.time;
		this._isShowUp = false;
	}

    /// <summary>
    /// Interpolates the holder's scale between _hideScale and Vector3.one. Once SHOW_UP_EFFECT_TIME
    /// has passed, it sets the exact end value, which Core's equality checks need in order to start
    /// the next transition.
    /// </summary>
    private void  UpdateEffect()
    {
		// Past the effect time the scale is written exactly, never interpolated, so Vector3.one
		// and _hideScale are reached precisely.
		if (Time.time - this._effectStartTime >= SHOW_UP_EFFECT_TIME)
		{
			if (this._isShowUp) this._controlUIHolder.localScale = Vector3.one; else this._controlUIHolder.localScale = this._hideScale;
			return;
		}

		float t =  ((Time.time - this._effectStartTime) / SHOW_UP_EFFECT_TIME);
		// A 0.2 power curve front-loads the motion. For example, 0.0625 s into the 0.25 s effect
		// gives t = 0.25^0.2 ≈ 0.76, so most of the scale change happens early.
		t = Mathf.Pow(t, 0.2f);

		if (this._isShowUp) this._controlUIHolder.localScale = Vector3.Lerp(this._hideScale, Vector3.one, t); else this._controlUIHolder.localScale = Vector3.Lerp(Vector3.one, this._hideScale, t);
    }

    /// <summary>
    /// Per-frame entry point. It advances the timers that run in every state, then handles exactly
    /// one level state and finally the snapshot flash. Dialog Show and Hide calls are guarded by
    /// IsShow so each runs only on a state change.
    /// </summary>
    public virtual void  Core()
    {
		// These updates run before the state branch, so hint timers and the countdown flash keep
		// ticking during pause and at level end.
		this.UpdateEffect();
		this.UpdateAmmoHint();
		this.UpdateChallengeHint();
		this.UpdateSurvivalHint();
		UpdateCountDownEffect();

		// Nothing in the overlay is updated while the level reports IsStart.
		if (MonoBasicLevel.levelManager.IsStart()) { }
		else if (MonoBasicLevel.levelManager.IsUIPause())
		{
			// A hide starts only when the holder is exactly at full scale, so a show-up still in
			// progress completes before it reverses.
			if (this._controlUIHolder.localScale == Vector3.one) PlayHide();

			// The ordinary pause dialog appears only when neither special pause flag is set; the
			// charge pause shows the charge dialog instead.
			if (!this._pauseForCharge && !this._pauseForInfinite)
			{
				if (!this._levelPauseDialog.IsShow()) this._levelPauseDialog.Show();
				this._levelPauseDialog.Core();
			}
			else
			{
				if (this._pauseForCharge)
				{
					if (!this._levelChargeDialog.IsShow()) this._levelChargeDialog.Show();
					this._levelChargeDialog.Core();
				}
			}
			
			// While paused, an active banner is collapsed by zeroing its y then x scale. Its z
			// scale is left alone so the width can be restored later.
			if (this._dialogBG != null)
				if (this._dialogBG.localScale.x != 0)
				{
					float tempFloat = 0;
					Vector3 tempVector = this._dialogBG.localScale;
					tempVector.y = tempFloat;
					this._dialogBG.localScale = tempVector;									
					tempFloat = 0;
					tempVector = this._dialogBG.localScale;
					tempVector.x = tempFloat;
					this._dialogBG.localScale = tempVector;													
				}
		}
		else if (MonoBasicLevel.levelManager.IsBeforeEnd())
		{
			if (this._controlUIHolder.localScale == Vector3.one) PlayHide();

			// At this stage the pause and charge dialogs are closed. The end dialog is advanced
			// only if something has already shown it through ShowEndDialog.
			if (this._levelPauseDialog.IsShow()) this._levelPauseDialog.Hide();
			if (this._levelChargeDialog.IsShow()) this._levelChargeDialog.Hide();
			if (this._levelEndDialog.IsShow()) this._levelEndDialog.Core();
			
			if (this._dialogBG != null)
				{
				// An x scale of zero means the banner was collapsed during a pause. Copying z back
				// into x and setting y to 1 restores it to its created size.
				if (this._dialogBG.localScale.x == 0)
				{	
					float tempFloat = this._dialogBG.localScale.z;
					Vector3 tempVector = this._dialogBG.localScale;
					tempVector.x = tempFloat;
					this._dialogBG.localScale = tempVector;									
					tempFloat = 1;
					tempVector = this._dialogBG.localScale;
					tempVector.y = tempFloat;
					this._dialogBG.localScale = tempVector;		
				}
				
				// A challenge banner takes priority. The ammo highlight flash advances only when
				// the shared banner slot holds a tutorial hint.
				if (this._isChallengeDisplay) UpdateDisplayChallenge();
				else if (this._ammoBGLightFlasher != null && this._ammoBGLightFlasher.IsActing()) 
				this._ammoBGLightFlasher.Core();
			}		
		}
		else if (MonoBasicLevel.levelManager.IsEnd())
		{
			if (this._controlUIHolder.localScale == Vector3.one) PlayHide();

			if (this._levelPauseDialog.IsShow()) this._levelPauseDialog.Hide();
			if (this._levelChargeDialog.IsShow()) this._levelChargeDialog.Hide();
			if (this._levelEndDialog.IsShow()) this._levelEndDialog.Core();
			
			if (this._dialogBG != null)
				{
				if (this._dialogBG.localScale.x == 0)
				{	
					float tempFloat = this._dialogBG.localScale.z;
					Vector3 tempVector = this._dialogBG.localScale;
					tempVector.x = tempFloat;
					this._dialogBG.localScale = tempVector;									
					tempFloat = 1;
					tempVector = this._dialogBG.localScale;
					tempVector.y = tempFloat;
					this._dialogBG.localScale = tempVector;					
				}
				
				if (this._isChallengeDisplay) UpdateDisplayChallenge();
				else if (this._ammoBGLightFlasher != null && this._ammoBGLightFlasher.IsActing()) 
				this._ammoBGLightFlasher.Core();
			}
		}
		else
		{
			// The show-up starts only from the exact hidden scale, which Initialize or a finished
			// hide animation leaves on the holder.
			if (this._controlUIHolder.localScale == this._hideScale) PlayShowUp();

			if (this._levelPauseDialog.IsShow()) this._levelPauseDialog.Hide();
			if (this._levelChargeDialog.IsShow()) this._levelChargeDialog.Hide();
			
			// Pause button, controller, combo and player HP/ammo readouts update only in the
			// playing branch, so they freeze during pause and at level end.
			this._levelPauseButton.Core();

			this._controller.Core();
			this._combo.Core();
			
			UpdatePlayerStates();

			if (this._levelEndDialog.IsShow()) this._levelEndDialog.Core();	

			if (this._dialogBG != null)
			{
				if (this._dialogBG.localScale.x == 0)
				{	
					float tempFloat = this._dialogBG.localScale.z;
					Vector3 tempVector = this._dialogBG.localScale;
					tempVector.x = tempFloat;
					this._dialogBG.localScale = tempVector;									
					tempFloat = 1;
					tempVector = this._dialogBG.localScale;
					tempVector.y = tempFloat;
					this._dialogBG.localScale = tempVector;						
				}
			
				if (this._isChallengeDisplay) UpdateDisplayChallenge();
				else if (this._ammoBGLightFlasher != null && this._ammoBGLightFlasher.IsActing()) 
				this._ammoBGLightFlasher.Core();
			}
			

			// Off-screen arrows are refreshed only during play and keep their last pose in other
			// states.
			this.UpdateDestinationArrow();
			this.UpdateRemotePlayerArrow();
			this.UpdateNPCArrow();
		}
				
		// The snapshot flash is timed by _snapShootEffectTime rather than by the flasher. When the
		// time runs out, the flasher is reset and cleared, and both particle objects are scaled to
		// zero.
		if (_snapShootLightFlasher != null)
		{
			if (this._snapShootEffectTime < 0) 
			{
				 this._snapShootLightFlasher.Reset(); 
				 this._snapShootLightFlasher = null;
				 _snapShootButton.transform.Find("FlashEffectParticle").transform.localScale = Vector3.zero;
				 _snapShootButtonWithPhoto.transform.Find("FlashEffectParticle").transform.localScale = Vector3.zero;
				 this._snapShootEffectTime = 0;
			}
			else 
			{ 
				this._snapShootEffectTime -= Time.deltaTime; 
				this._snapShootLightFlasher.Core(); 
			}
		}
    }

    /// <summary>
    /// Refreshes the ammo text and warning colours, then redraws the HP fill when the normalized HP
    /// has changed. Core calls it every playing frame.
    /// </summary>
    private void  UpdatePlayerStates()
    {
		this._ammoText.text = String.Empty + MonoBasicLevel.levelManager.GetPlayer().GetAmmo() + "/" + MonoBasicLevel.levelManager.GetPlayer().GetAmmoMax();

		// The threshold is 25% of max ammo. With a maximum of 40, ammo 9 turns the display red and
		// 10 turns it back. The flag lets each swap happen once per crossing.
		if (MonoBasicLevel.levelManager.GetPlayer().GetAmmo() < MonoBasicLevel.levelManager.GetPlayer().GetAmmoMax() * 0.25f && this._normalAmmoStatus)
		{
			this._ammoText.renderer.material.SetColor("_Color", RED_AMMO_COLOR);
			// The warning state switches AmmoBG to the colour-effect shader and sets its emission
			// to black. SetHighLightAmmo and UnSetHighLightAmmo also change this shader.
			this._ammoUI.transform.Find("AmmoBG").renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			this._ammoUI.transform.Find("AmmoBG").renderer.material.SetColor("_Emission", BLACK_COLOR);
			this._normalAmmoStatus = false;
		}
		else if (MonoBasicLevel.levelManager.GetPlayer().GetAmmo() >= MonoBasicLevel.levelManager.GetPlayer().GetAmmoMax() * 0.25f && !this._normalAmmoStatus)
		{
			this._ammoText.renderer.material.SetColor("_Color", BLACK_COLOR);
			this._ammoUI.transform.Find("AmmoBG").renderer.material.shader = Shader.Find("Unlit/Transparent");
			this._normalAmmoStatus = true;
		}		
		
		// Exact float comparison skips the mesh rewrite on frames where HP is unchanged.
		if (this._currentHPRatio == MonoBasicLevel.levelManager.GetPlayer().GetHPNormalized()) return;

		this._currentHPRatio = MonoBasicLevel.levelManager.GetPlayer().GetHPNormalized();

		Vector3[] vertices = this._HPBarInner.vertices;
		// The moving edge of the fill is -ratio*330 + 165. Ratio 1 puts it at -165, 0.5 at 0, and
		// 0 at 165, so the fill's width follows the HP ratio.
		vertices[1].x = -this._currentHPRatio * HP_BAR_LENGTH + HP_BAR_LENGTH/2;

		// GlobalVars.UV_MOD chooses whether vertex 3 or vertex 2 is the second vertex on the
		// moving edge; the same index choice is used for the UVs below.
		if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
			vertices[3].x = -this._currentHPRatio * HP_BAR_LENGTH + HP_BAR_LENGTH/2;
		else
			vertices[2].x = -this._currentHPRatio * HP_BAR_LENGTH + HP_BAR_LENGTH/2;

		// Mesh.vertices returns a copy, so the edited array has to be assigned back for the change
		// to take effect. The UV array below works the same way.
		this._HPBarInner.vertices = vertices;

		Vector2[] uv = this._HPBarInner.uv;
		// UV x is interpolated from the stored range. For example, with a minimum of 0, a maximum
		// of 1 and a ratio of 0.5, the edge samples u = 0.5, so the texture is cropped rather than
		// stretched.
		uv[1].x = this._HPBarInnerUVXMIN + (this._HPBarInnerUVXMAX-this._HPBarInnerUVXMIN) * this._currentHPRatio;

		if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1)
			uv[3].x = this._HPBarInnerUVXMIN + (this._HPBarInnerUVXMAX-this._HPBarInnerUVXMIN) * this._currentHPRatio;
		else
			uv[2].x = this._HPBarInnerUVXMIN + (this._HPBarInnerUVXMAX-this._HPBarInnerUVXMIN) * this._currentHPRatio;

		this._HPBarInner.uv = uv;
		
		if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
		}
    }

    /// <summary>
    /// The end-dialog methods forward to _levelEndDialog. Core runs that dialog only while it
    /// reports IsShow.
    /// </summary>
    public virtual void  SetEndDialogInfo(int status, int addEXP, int addSoftCoin, int comboEXP)
    {
		this._levelEndDialog.SetInfo(status, addEXP, addSoftCoin, comboEXP);
    }

    public virtual void  ShowEndDialog()
    {
		this._levelEndDialog.Show();
    }

    public virtual bool  IsShowEndDialog()
    {
		return this._levelEndDialog.IsShow();
    }

    /// <summary>
    /// The head text is created on the first visible call and then only moved in z: z = 0 shows it,
    /// and CAMERA_INVISIBLE_Z hides it. Hiding reads _headText, so a visible call has to come
    /// first.
    /// </summary>
    public virtual void  SetCountdownDisplayVisible(bool visible)
    {
		if (visible)
		{
			if (this._headText == null)
			{
				this._headText = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_HEAD_TEXT_RESOURCE_PATH)));
				this._headTextMesh = (TextMesh)_headText.GetComponent(typeof(TextMesh));
				if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE) 
					this._headText.transform.position = new Vector3(0, 240, 0); 
				else 
					this._headText.transform.position = new Vector3(0, 210, 0);
				// It starts with the normal digital-font material; SetCountdownDisplayWarning
				// later swaps between this one and the warning material.
				this._headText.transform.renderer.material = (Material)(Resources.Load("FontsV2/DS-DIGIB_98px_Normal_Material"));
				
				this._headText.transform.parent = this._controlUIHolder;
			}
			else
			{
				this._headText.transform.position = new Vector3(this._headText.transform.position.x, this._headText.transform.position.y, 0);
			}
		}
		else
		{
			this._headText.transform.position = new Vector3(this._headText.transform.position.x, this._headText.transform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);
		}
    }
    
    /// <summary>
    /// Formats the time with one decimal and writes it to the head text. It needs _headTextMesh,
    /// which exists only after SetCountdownDisplayVisible(true), and throws the invalid-state
    /// exception otherwise.
    /// </summary>
    public virtual void  SetCountdownDisplayTime(float time)
    {
		if (this._headTextMesh == null) throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		// One decimal place is kept. For example, 12.46 becomes "12.5", and the replacement below
		// turns it into "A2.5".
		string sTime = string.Format("{0:f1}", time);
		
		// Every '1' character in the formatted text is replaced by 'A' before it is shown.
		System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("1");
		if (r.IsMatch(sTime))
		{
			sTime = r.Replace(sTime, "A");
		}
		
		this._headTextMesh.text = sTime;
    }

	public virtual void  SetCountDownFlash()
	{

	}


	/// <summary>
	/// Swaps the head text between the warning and normal materials. _headText must already exist,
	/// so SetCountdownDisplayVisible(true) has to run first.
	/// </summary>
	public virtual void  SetCountdownDisplayWarning(bool isWarning)
	{
		if (isWarning) this._headText.transform.renderer.material = (Material)(Resources.Load("FontsV2/DS-DIGIB_98px_Warning_Material"));
		else this._headText.transform.renderer.material = (Material)(Resources.Load("FontsV2/DS-DIGIB_98px_Normal_Material"));
	}

    /// <summary>
    /// Mirrors SetCountdownDisplayVisible for the score text: it is created once under the holder
    /// and then shown or hidden by changing its z.
    /// </summary>
    public virtual void  SetChallengeScoreDisplayVisible(bool visible)
    {
		if (visible)
		{
			if (this._scoreText == null)
			{
				this._scoreText = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_SCORE_TEXT_RESOURCE_PATH)));
				if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE) 
					this._scoreText.transform.position = new Vector3(0, 250, 0); 
				else 
					this._scoreText.transform.position = new Vector3(0, 220, 0);
				this._scoreText.transform.parent = this._controlUIHolder;
			}
			else
			{
				this._scoreText.transform.position = new Vector3(this._scoreText.transform.position.x, this._scoreText.transform.position.y, 0);
			}
		}
		else
		{
			this._scoreText.transform.position = new Vector3(this._scoreText.transform.position.x, this._scoreText.transform.position.y, GlobalVars.CAMERA_INVISIBLE_Z);
		}
    }
	
	/// <summary>
	/// Writes a fixed prefix followed by the score. It throws the invalid-state exception until
	/// SetChallengeScoreDisplayVisible(true) has created the text.
	/// </summary>
	public virtual void  SetChallengeScore(int score)
	{
		if (this._scoreText == null) throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		String sScore = "总分:" + score;
		((TextMesh)_scoreText.GetComponent(typeof(TextMesh))).text = sScore;
	}

	/// <summary>
	/// Spawns particles and two arrows over weapon buttons 1 and 2. It finds the buttons by name
	/// under the holder, which works only because the constructor reparented them there.
	/// </summary>
	public virtual void  SetHighLightWeaponButton()
	{
	    this._buttonParticle = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Effect/PureParticle/TutorialButtonParticle"));
		this._buttonParticle.transform.Find("ButtonParticle1").position = this._controlUIHolder.transform.Find("Button1Up").position;
		// Particles are moved to z = -99 and arrows to z = -1, so both draw in front of the
		// buttons.
		this._buttonParticle.transform.Find("ButtonParticle1").position = new Vector3(this._buttonParticle.transform.Find("ButtonParticle1").position.x, this._buttonParticle.transform.Find("ButtonParticle1").position.y, -99);
		this._buttonParticle.transform.Find("ButtonParticle2").position = this._controlUIHolder.transform.Find("Button2Up").position;
		this._buttonParticle.transform.Find("ButtonParticle2").position = new Vector3(this._buttonParticle.transform.Find("ButtonParticle2").position.x, this._buttonParticle.transform.Find("ButtonParticle2").position.y, -99);
		this._buttonParticle.transform.parent = this._controlUIHolder.transform;
		
		this._tutorialArrow1 = ((GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
		this._tutorialArrow1.position = this._controlUIHolder.transform.Find("Button1Up").position;
		this._tutorialArrow1.position = new Vector3(this._tutorialArrow1.position.x, this._tutorialArrow1.position.y, -1);
		this._tutorialArrow2 = ((GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
		this._tutorialArrow2.position = this._controlUIHolder.transform.Find("Button2Up").position;
		this._tutorialArrow2.position = new Vector3(this._tutorialArrow2.position.x, this._tutorialArrow2.position.y, -1);

		// Arrows are raised 37 units above the buttons on iPad and 50 units on other screens.
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
		{
			this._tutorialArrow1.position = new Vector3(this._tutorialArrow1.position.x, this._tutorialArrow1.position.y+37, this._tutorialArrow1.position.z);
			this._tutorialArrow2.position = new Vector3(this._tutorialArrow2.position.x, this._tutorialArrow2.position.y+37, this._tutorialArrow2.position.z);
		}
		else
		{
			this._tutorialArrow1.position = new Vector3(this._tutorialArrow1.position.x, this._tutorialArrow1.position.y+50, this._tutorialArrow1.position.z);
			this._tutorialArrow2.position = new Vector3(this._tutorialArrow2.position.x, this._tutorialArrow2.position.y+50, this._tutorialArrow2.position.z);
		}
		
		this._tutorialArrow1.transform.parent = this._controlUIHolder.transform;			
		this._tutorialArrow2.transform.parent = this._controlUIHolder.transform;			
		
	}

	/// <summary>
	/// Particles are stopped from emitting rather than destroyed. The arrows are destroyed through
	/// the shared _tutorialArrow1 and _tutorialArrow2 fields, which other highlight methods also
	/// assign.
	/// </summary>
	public virtual void  UnSetHighLightWeaponButton()
	{
		(this._buttonParticle.transform.Find("ButtonParticle1").particleEmitter).emit = false;
		(this._buttonParticle.transform.Find("ButtonParticle2").particleEmitter).emit = false;
		UnityEngine.Object.Destroy(this._tutorialArrow1.gameObject);
		UnityEngine.Object.Destroy(this._tutorialArrow2.gameObject);
	}

	/// <summary>
	/// Restarts the ammo hint. An active hint is removed first so its arrow and flasher are not
	/// duplicated. Then the ammo highlight and the tutorial banner are created, and a 4 second
	/// timer starts.
	/// </summary>
	public virtual void  ShowAmmoHint()
	{
		if (this._ammoHintTimeLeft > 0) this.HideAmmoHint();
		this.SetHighLightAmmo();
		this.SetTutorialDisplay(AMMO_HINT_TEXT_ID);
		this._ammoHintTimeLeft = AMMO_HINT_SHOW_TIME;
	}

	private void  HideAmmoHint()
	{
		this.UnSetHighLightAmmo();
		this.UnSetTutorialDisplay();
	}

	/// <summary>
	/// Counts the ammo hint down by frame time and tears it down on the frame it reaches zero or
	/// below. Core calls this in every state.
	/// </summary>
	private void  UpdateAmmoHint()
	{
		if (this._ammoHintTimeLeft > 0)
		{
			this._ammoHintTimeLeft -= Time.deltaTime;
			if (this._ammoHintTimeLeft <= 0) this.HideAmmoHint();
		}
	}

	/// <summary>
	/// Survival and challenge hints show only the banner text, with no highlight, for 2 seconds
	/// each. Because all hints share one banner, the first timer to expire removes whichever banner
	/// is showing then.
	/// </summary>
	public virtual void  ShowSurvivalHint()
	{
		if (this._survivalHintTimeLeft > 0) this.HideSurvivalHint();
		this.SetTutorialDisplay(SURVIVAL_HINT_TEXT_ID);
		this._survivalHintTimeLeft = SURVIVAL_HINT_SHOW_TIME;
	}

	private void  HideSurvivalHint()
	{
		this.UnSetTutorialDisplay();
	}

	private void  UpdateSurvivalHint()
	{
		if (this._survivalHintTimeLeft > 0)
		{
			this._survivalHintTimeLeft -= Time.deltaTime;
			if (this._survivalHintTimeLeft <= 0) this.HideSurvivalHint();
		}
	}

	public virtual void  ShowChallengeHint()
	{
		if (this._challengeHintTimeLeft > 0) this.HideChallengeHint();
		this.SetTutorialDisplay(CHALLENGE_HINT_TEXT_ID);
		this._challengeHintTimeLeft = CHALLENGE_HINT_SHOW_TIME;
	}

	private void  HideChallengeHint()
	{
		this.UnSetTutorialDisplay();
	}

	private void  UpdateChallengeHint()
	{
		if (this._challengeHintTimeLeft > 0)
		{
			this._challengeHintTimeLeft -= Time.deltaTime;
			if (this._challengeHintTimeLeft <= 0) this.HideChallengeHint();
		}
	}

	/// <summary>
	/// Needs the head text to exist. The mesh is switched to the colour-effect shader so the
	/// EMISSION flasher can pulse it 10 times, and UpdateCountDownEffect restores the text shader
	/// when the flashing stops.
	/// </summary>
	public virtual void  ShowCountDownEffect()
	{				
		this._headTextMesh.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		this._countDownFlasher = new Flasher(this._headTextMesh.renderer, COUNT_DOWN_TUTORIAL_FLASH_COLOR, COUNT_DOWN_TUTORIAL_FLASH_UP_TIME, COUNT_DOWN_TUTORIAL_FLASH_HOLD_TIME, COUNT_DOWN_TUTORIAL_FLASH_DOWN_TIME, Flasher.EMISSION);
		this._countDownFlasher.ActFlash(COUNT_DOWN_TUTORIAL_FLASH_TIMES);			
	}

	/// <summary>
	/// Once the countdown flasher stops, the text shader is restored and the check repeats each
	/// frame. Shader.Find runs every frame while the flasher reference is kept.
	/// </summary>
	public virtual void  UpdateCountDownEffect()
	{
		if (this._countDownFlasher != null)
		{
			if (this._countDownFlasher.IsActing()) this._countDownFlasher.Core();
			else if (this._headTextMesh.renderer.material.shader != Shader.Find("lanraRa/Textured Text Shader")) this._headTextMesh.renderer.material.shader = Shader.Find("lanraRa/Textured Text Shader");
		}
	}


	/// <summary>
	/// Centres the photo button's flash particle at the world origin and scales it by 100 to cover
	/// the view, then flashes it once. Core stops the effect after the 1 second timer set here.
	/// </summary>
	public virtual void  SetHighLightSnapShoot()
	{
		this._snapShootEffectTime = 1.0f;
		_snapShootButtonWithPhoto.transform.Find("FlashEffectParticle").transform.position = Vector3.zero;
		_snapShootButtonWithPhoto.transform.Find("FlashEffectParticle").transform.localScale = Vector3.one*100;
		_snapShootButtonWithPhoto.transform.Find("FlashEffectParticle").renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		this._snapShootLightFlasher = new Flasher(_snapShootButtonWithPhoto.transform.Find("FlashEffectParticle").renderer, SNAPSHOOT_FLASH_COLOR, SNAPSHOOT_FLASH_UP_TIME, SNAPSHOOT_FLASH_HOLD_TIME, SNAPSHOOT_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
		this._snapShootLightFlasher.ActFlash(1);
	}

	/// <summary>
	/// Puts a half-size arrow, rotated 180 degrees, 20 units below the ammo UI and flashes AmmoBG
	/// with 99 emission cycles. Core advances that flasher only while the tutorial banner is
	/// present.
	/// </summary>
	public virtual void  SetHighLightAmmo()
	{
		this._tutorialArrow1 = ((GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
		this._tutorialArrow1.position = this._ammoUI.transform.position;
		
		this._tutorialArrow1.position = new Vector3(this._tutorialArrow1.position.x, this._tutorialArrow1.position.y, -1);
		this._tutorialArrow1.position = new Vector3(this._tutorialArrow1.position.x, this._tutorialArrow1.position.y - 20, this._tutorialArrow1.position.z);
		this._tutorialArrow1.localEulerAngles = new Vector3(this._tutorialArrow1.localEulerAngles.x, this._tutorialArrow1.localEulerAngles.y, 180);
		
		this._tutorialArrow1.localScale = Vector3.one * 0.5f;
		this._tutorialArrow1.transform.parent = this._controlUIHolder.transform;
		this._ammoUI.transform.Find("AmmoBG").renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		
		this._ammoBGLightFlasher = new Flasher(_ammoUI.transform.Find("AmmoBG").renderer, AMMO_BG_FLASH_COLOR,  AMMO_BG_FLASH_UP_TIME, AMMO_BG_FLASH_HOLD_TIME, AMMO_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		this._ammoBGLightFlasher.ActFlash(AMMO_BG_FLASH_TIMES);
	}

	/// <summary>
	/// Needs the objects SetHighLightAmmo made. It destroys the arrow, stops and drops the flasher,
	/// and puts AmmoBG on the plain UI shader.
	/// </summary>
	public virtual void  UnSetHighLightAmmo()
	{
		UnityEngine.Object.Destroy(_tutorialArrow1.gameObject);
		this._ammoBGLightFlasher.Reset();
		this._ammoBGLightFlasher = null;
		this._ammoUI.transform.Find("AmmoBG").renderer.material.shader =  Shader.Find("lanraRa/Both Side UI Vertex Lit");
	}
	
	/// <summary>
	/// Places emitter particles over the stick and an arrow above it: 75 units higher on iPad, 100
	/// on other screens. Both are parented to the holder, so they follow the show and hide scale.
	/// </summary>
	public virtual void  SetHighLightMoveStick()
	{
	    this._moveStickParticle = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Effect/PureParticle/TutorialMoveStickParticle"));
		this._moveStickParticle.transform.position = this._controlUIHolder.transform.Find("StickDown").position;
		this._moveStickParticle.transform.position = new Vector3(_moveStickParticle.transform.position.x, _moveStickParticle.transform.position.y, -99);
		
		_moveStickParticle.transform.parent = this._controlUIHolder.transform;
		_tutorialArrow1 = ((GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
		_tutorialArrow1.position = this._controlUIHolder.transform.Find("StickDown").position;
		_tutorialArrow1.position = new Vector3(_tutorialArrow1.position.x, _tutorialArrow1.position.y, -1);
		
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			_tutorialArrow1.position = new Vector3(_tutorialArrow1.position.x, _tutorialArrow1.position.y + 75, _tutorialArrow1.position.z);
		else
			_tutorialArrow1.position = new Vector3(_tutorialArrow1.position.x, _tutorialArrow1.position.y + 100, _tutorialArrow1.position.z);

		_tutorialArrow1.transform.parent = this._controlUIHolder.transform;
	}
	
	public virtual void  UnSetHighLightMoveStick()
	{
		// The particle object remains and only stops emitting; the arrow is destroyed.
		this._moveStickParticle.particleEmitter.emit = false;
		UnityEngine.Object.Destroy(_tutorialArrow1.gameObject);
	}
	
	/// <summary>
	/// Puts an arrow at the right screen edge, half the screen width from the origin, rotated 90
	/// degrees. It is not parented to the holder, so the control show and hide scaling does not
	/// affect it.
	/// </summary>
	public virtual void  SetHighLightMoveOn()
	{
		_tutorialArrow1 = ((GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/TutorialArrow"))).transform;
		_tutorialArrow1.position = Vector3.zero;
		_tutorialArrow1.position = new Vector3(_tutorialArrow1.position.x, _tutorialArrow1.position.y, -1);
		_tutorialArrow1.position = new Vector3(_tutorialArrow1.position.x + GlobalVars.GetScreenWidth()/2, _tutorialArrow1.position.y, _tutorialArrow1.position.z);
		_tutorialArrow1.localEulerAngles = new Vector3(_tutorialArrow1.localEulerAngles.x, _tutorialArrow1.localEulerAngles.y, 90);
	}
	
	public virtual void  UnSetHighLightMoveOn()
	{
		UnityEngine.Object.Destroy(_tutorialArrow1.gameObject);
	}

	/// <summary>
	/// Shows a tutorial banner with localised text, replacing anything already in the shared banner
	/// slot. A challenge banner is ended at once, and an earlier tutorial banner is destroyed
	/// before the new one is created.
	/// </summary>
	public virtual void  SetTutorialDisplay(int textID)
	{
		// Setting the timer to -1 and calling UpdateDisplayChallenge runs its teardown path
		// immediately, destroying the challenge banner and clearing its fields.
		if (this._isChallengeDisplay) { this._displayRoundTimeLeft = -1; this.UpdateDisplayChallenge(); }
		if (this._dialogBG != null) this.UnSetTutorialDisplay();
		 
		this._dialogBG = ((GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/TutorialBG"))).transform;
			
		// The new banner's x scale is taken from its z scale and y is set to 1, the same restore
		// Core applies after a pause, so the z value keeps the width across collapses.
		float tempFloat = (this._dialogBG.localScale.z);
		Vector3 tempVector = this._dialogBG.localScale;
		tempVector.x = tempFloat;
		this._dialogBG.localScale = tempVector;					
		tempFloat = (1);
		tempVector = this._dialogBG.localScale;
		tempVector.y = tempFloat;
		this._dialogBG.localScale = tempVector;				
		
		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
		    this._dialogBG.transform.position = new Vector3(0, 220, 0);
		else
		    this._dialogBG.transform.position = new Vector3(0, 190, 0);
		    
		this._displayTutorialText = ((TextMesh)((GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/TutorialText"))).GetComponent(typeof(TextMesh)));
		this._displayTutorialText.transform.position = this._dialogBG.transform.position;
		// The text sits 0.01 nearer the camera than the background and is parented to it, so it
		// draws on top and moves with it.
		this._displayTutorialText.transform.position = new Vector3(this._displayTutorialText.transform.position.x, this._displayTutorialText.transform.position.y, this._displayTutorialText.transform.position.z - 0.01f);
		this._displayTutorialText.transform.parent = this._dialogBG.transform;	
		
		CommonMenuUIData.SetupStoreFrameTitleFrontText(this._displayTutorialText.transform, textID);
	}

	/// <summary>
	/// Removes the tutorial banner only. When the slot holds a challenge banner,
	/// _displayTutorialText is null and this method returns without touching it.
	/// </summary>
	public virtual void  UnSetTutorialDisplay()
	{
		if (this._displayTutorialText == null) return;
		UnityEngine.Object.Destroy(this._dialogBG.gameObject);
		UnityEngine.Object.Destroy(this._displayTutorialText.gameObject);
		this._displayTutorialText = null;
		this._dialogBG = null;
	}

	//-------------------------------------

	private void  SetDisplayCommon()
	{
		// Setup shared by all challenge banners: it removes any tutorial banner, marks the slot as
		// a challenge banner, creates the background and first text line, and starts the 3 second
		// timer. Callers add the text and the flashers.
		if (this._displayTutorialText != null) this.UnSetTutorialDisplay();
		this._isChallengeDisplay = true;
		this._dialogBG = ((GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/ChallengeLevelUIBG"))).transform;
		
		
		float tempFloat = (this._dialogBG.localScale.z);
		Vector3 tempVector = this._dialogBG.localScale;
		tempVector.x = tempFloat;
		this._dialogBG.localScale = tempVector;					
		tempFloat = (1);
		tempVector = this._dialogBG.localScale;
		tempVector.y = tempFloat;
		this._dialogBG.localScale = tempVector;	

		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE) 
			this._dialogBG.transform.position = new Vector3(0, 80, 0);
		else 
			this._dialogBG.transform.position = new Vector3(0, 50, 0);
		
		// The default 3 second lifetime, which SetDisplayRoundAndTimeAddUp then raises to 6
		// seconds.
		this._displayRoundTimeLeft = DISPLAY_ROUND_TIME;

		// The time particle is placed at the banner and set to the pure-particle render queue, as
		// the text is below. No field keeps it.
		GameObject timeParticle = (GameObject)UnityEngine.Object.Instantiate((GameObject)UnityEngine.Resources.Load("Effect/PureParticle/TimeParticle"));
		timeParticle.transform.position = this._dialogBG.position;
		timeParticle.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		
		this._challengeDisplayText1 = ((TextMesh)((GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/ChallengeText"))).GetComponent(typeof(TextMesh)));
		this._challengeDisplayText1.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
			
		// Only y is copied from the background, so the text keeps the x and z from its prefab.
		tempFloat = (this._dialogBG.transform.position.y);
		tempVector = this._challengeDisplayText1.transform.position;
		tempVector.y = tempFloat;
		this._challengeDisplayText1.transform.position = tempVector;				
		
		this._challengeDisplayText1.transform.parent = this._dialogBG.transform;
	}

	/// <summary>
	/// Two-line banner: the time bonus shows first, and the round line appears once 3 of the 6
	/// seconds remain. English and Chinese texts are set; for Japanese no text is written, and any
	/// other language throws after the objects have been created.
	/// </summary>
	public virtual void  SetDisplayRoundAndTimeAddUp(int round, int maxRound, float time)
	{
		this.SetDisplayCommon();

		this._displayRoundTimeLeft = DISPLAY_ROUND_2_TIME;

		this._challengeDisplayText2 = ((TextMesh)((GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/ChallengeText"))).GetComponent(typeof(TextMesh)));
		this._challengeDisplayText2.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;

		// The second line starts at zero scale. UpdateDisplayChallenge gives it the first line's
		// scale when its turn comes.
		this._challengeDisplayText2.gameObject.transform.localScale = Vector3.zero;
		float tempFloat = (this._dialogBG.transform.position.y);
		Vector3 tempVector = this._challengeDisplayText2.transform.position;
		tempVector.y = tempFloat;
		this._challengeDisplayText2.transform.position = tempVector;				
		this._challengeDisplayText2.transform.parent = this._dialogBG.transform;
		
		// The bonus time is rounded to a whole number. For example, 12.6 shows as "13".
		string sTime = string.Format("{0:f0}", time);
		if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN)
		{
			this._challengeDisplayText1.text = "Time Bonus "+sTime+"s";
			this._challengeDisplayText2.text = "Round " + round + " / " + maxRound;
		}
		else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN)
		{
			this._challengeDisplayText1.text = "奖励时间"+sTime+"s";
			this._challengeDisplayText2.text = "第" + round + "轮" + "，" + "共" + maxRound + "轮";
		}
		else if (GlobalVars.GAME_LANGUAGE != GlobalVars.LANGUAGE_JP)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		// The background flashes with the longer 5.25 s hold so that it stays visible for all 6
		// seconds. Each text line uses the 3 second default flash.
		this._dialogBGFadeFlasher = new Flasher((Renderer)this._dialogBG.GetComponentInChildren(typeof(Renderer)), DIALOG_BG_FLASH_COLOR, DIALOG_BG_TIME_ADD_FLASH_UP_TIME, DIALOG_BG_TIME_ADD_FLASH_HOLD_TIME, DIALOG_BG_TIME_ADD_FLASH_DOWN_TIME, Flasher.MAINCOLOR, DIALOG_BG_FLASH_ORIGIN_COLOR);
		this._dialogBGFadeFlasher.ActFlash(DIALOG_BG_FLASH_TIMES);
		this._challengeDisplayText1FadeFlasher = new Flasher((Renderer)this._challengeDisplayText1.GetComponentInChildren(typeof(Renderer)), DIALOG_BG_FLASH_COLOR, DIALOG_BG_FLASH_UP_TIME, DIALOG_BG_FLASH_HOLD_TIME, DIALOG_BG_FLASH_DOWN_TIME, Flasher.MAINCOLOR, DIALOG_BG_FLASH_ORIGIN_COLOR);
		this._challengeDisplayText1FadeFlasher.ActFlash(DIALOG_BG_FLASH_TIMES);
		// This flasher is built without ActFlash; UpdateDisplayChallenge starts it when the
		// remaining time reaches DIALOG_TEXT_2_START_TIME.
		this._challengeDisplayText2FadeFlasher = new Flasher((Renderer)this._challengeDisplayText2.GetComponentInChildren(typeof(Renderer)), DIALOG_BG_FLASH_COLOR, DIALOG_BG_FLASH_UP_TIME, DIALOG_BG_FLASH_HOLD_TIME, DIALOG_BG_FLASH_DOWN_TIME, Flasher.MAINCOLOR, DIALOG_BG_FLASH_ORIGIN_COLOR);
	}

	public virtual void  SetDisplayTimeUp()
	{
		this.SetDisplayCommon();

		if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN)
		{
			this._challengeDisplayText1.text = "Time's Up!";
		}
		else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN)
		{
			this._challengeDisplayText1.text = "时间到!";
		}
		else if (GlobalVars.GAME_LANGUAGE != GlobalVars.LANGUAGE_JP)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		this._dialogBGFadeFlasher = new Flasher((Renderer)this._dialogBG.GetComponentInChildren(typeof(Renderer)), DIALOG_BG_FLASH_COLOR, DIALOG_BG_FLASH_UP_TIME, DIALOG_BG_FLASH_HOLD_TIME, DIALOG_BG_FLASH_DOWN_TIME, Flasher.MAINCOLOR, DIALOG_BG_FLASH_ORIGIN_COLOR);
		this._dialogBGFadeFlasher.ActFlash(DIALOG_BG_FLASH_TIMES);
		this._challengeDisplayText1FadeFlasher = new Flasher((Renderer)this._challengeDisplayText1.GetComponentInChildren(typeof(Renderer)), DIALOG_TIME_UP_FLASH_COLOR, DIALOG_BG_FLASH_UP_TIME, DIALOG_BG_FLASH_HOLD_TIME, DIALOG_BG_FLASH_DOWN_TIME, Flasher.MAINCOLOR, DIALOG_TIME_UP_FLASH_ORIGIN_COLOR);
		this._challengeDisplayText1FadeFlasher.ActFlash(DIALOG_BG_FLASH_TIMES);
	}

	public virtual void  SetDisplayRound(int round, int maxRound)
	{
		this.SetDisplayCommon();
		
		if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN)
		{
			this._challengeDisplayText1.text = "Round " + round + " / " + maxRound;
		}
		else if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_CN)
		{
			this._challengeDisplayText1.text = "第" + round + "轮" + "，" + "共" + maxRound + "轮";
		}
		else if (GlobalVars.GAME_LANGUAGE != GlobalVars.LANGUAGE_JP)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		this._dialogBGFadeFlasher = new Flasher((Renderer)this._dialogBG.GetComponentInChildren(typeof(Renderer)), DIALOG_BG_FLASH_COLOR, DIALOG_BG_FLASH_UP_TIME, DIALOG_BG_FLASH_HOLD_TIME, DIALOG_BG_FLASH_DOWN_TIME, Flasher.MAINCOLOR, DIALOG_BG_FLASH_ORIGIN_COLOR);
		this._dialogBGFadeFlasher.ActFlash(DIALOG_BG_FLASH_TIMES);
		this._challengeDisplayText1FadeFlasher = new Flasher((Renderer)this._challengeDisplayText1.GetComponentInChildren(typeof(Renderer)), DIALOG_BG_FLASH_COLOR, DIALOG_BG_FLASH_UP_TIME, DIALOG_BG_FLASH_HOLD_TIME, DIALOG_BG_FLASH_DOWN_TIME, Flasher.MAINCOLOR, DIALOG_BG_FLASH_ORIGIN_COLOR);
		this._challengeDisplayText1FadeFlasher.ActFlash(DIALOG_BG_FLASH_TIMES);
	}

	/// <summary>
	/// Runs the banner's flashers each frame and tears the banner down when the timer goes
	/// negative. Core calls it while the slot holds a challenge banner, and SetTutorialDisplay
	/// calls it directly.
	/// </summary>
	public virtual void  UpdateDisplayChallenge()
	{
		// The countdown runs until it goes negative. At that point all banner objects are
		// destroyed and the fields cleared, and Core stops calling this method because _dialogBG
		// becomes null and the banner is no longer marked active.
		if (this._displayRoundTimeLeft >= 0)
		{
			this._displayRoundTimeLeft -= Time.deltaTime;
			
			this._dialogBGFadeFlasher.Core();
			this._challengeDisplayText1FadeFlasher.Core();
			
			if (this._challengeDisplayText2FadeFlasher != null)
			{
				// The second line is started once: after ActFlash the flasher reports IsActing, so
				// this branch does not fire again while it runs.
				if (this._displayRoundTimeLeft <= DIALOG_TEXT_2_START_TIME && !this._challengeDisplayText2FadeFlasher.IsActing())
				{
					this._challengeDisplayText2.gameObject.transform.localScale = this._challengeDisplayText1.gameObject.transform.localScale;
					this._challengeDisplayText2FadeFlasher.ActFlash(DIALOG_BG_FLASH_TIMES);
				}
				this._challengeDisplayText2FadeFlasher.Core();
			}
		}		
		
		if (this._displayRoundTimeLeft < 0)
		{
			this._dialogBGFadeFlasher = null;
			UnityEngine.Object.Destroy(this._dialogBG.gameObject);
			UnityEngine.Object.Destroy(this._challengeDisplayText1.gameObject);
			if(this._challengeDisplayText2)
				UnityEngine.Object.Destroy(this._challengeDisplayText2);
				
			this._dialogBG = null;
			this._dialogBGFadeFlasher = null;
			this._challengeDisplayText1FadeFlasher = null;
			this._challengeDisplayText2FadeFlasher = null;
			this._challengeDisplayText1 = null;
			this._challengeDisplayText2 = null;
			this._isChallengeDisplay = false;
		}
	}

	/// <summary>
	/// Writes arbitrary text to the head display with the same '1'-to-'A' replacement as
	/// SetCountdownDisplayTime. It throws the invalid-state exception until the head text exists.
	/// </summary>
	public virtual void  SetHeadDisplayText(String str)
	{
		if (this._headTextMesh == null) throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("1");
		if (r.IsMatch(str))
		{
			str = r.Replace(str, "A");
		}
		 
		this._headTextMesh.text = str;
	}

	/// <summary>
	/// In PvP levels only, shows an edge arrow pointing toward the remote player while that player
	/// is outside the camera's width. The arrow is created once, hidden by zero scale while the
	/// player is on screen, and destroyed when there is no remote player.
	/// </summary>
	public virtual void  UpdateRemotePlayerArrow()
	{
		if (MonoBasicLevel.levelManager.IsPvPLevel())
		{
			BasicPlayer remotePlayer = MonoBasicLevel.levelManager.GetRemotePlayer();
			if (remotePlayer != null)
			{
				Vector3 remotePlayerPosition = remotePlayer.GetPosition();
				if (!MonoBasicLevel.levelManager.GetMainCamera().IsWithinScreenWidth(remotePlayerPosition))
				{
					if (this._remotePlayerArrow == null) this._remotePlayerArrow = ((GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/RemotePlayerArrow"))).transform;
					this._remotePlayerArrow.localScale = Vector3.one;
					
					// Only the screen-space x picks the side. If the camera reports the position
					// as off screen but x is within 0..Screen.width, neither branch runs and the
					// arrow keeps its last pose.
					Vector3 remotePlayerPositionScreen = MonoBasicLevel.levelManager.GetMainCamera().GetScreenPositionByWorldPosition(remotePlayerPosition);
					
					if (remotePlayerPositionScreen.x < 0) 
					{
						//Left
						this._remotePlayerArrow.localEulerAngles = new Vector3(this._remotePlayerArrow.localEulerAngles.x, this._remotePlayerArrow.localEulerAngles.y, -90);
						// The arrow is pinned to the left edge at -width/2. Its y is the player's
						// world y plus 100, minus half the screen height, and rotation z = -90
						// points it left.
						this._remotePlayerArrow.position = new Vector3(-GlobalVars.GetScreenWidth()/2, remotePlayerPosition.y + 100 - GlobalVars.GetScreenHeight()/2, 0);
					}
					else if (remotePlayerPositionScreen.x > Screen.width) 
					{
						//Right 
						this._remotePlayerArrow.localEulerAngles = new Vector3(this._remotePlayerArrow.localEulerAngles.x, this._remotePlayerArrow.localEulerAngles.y, 90);
						this._remotePlayerArrow.position = new Vector3(GlobalVars.GetScreenWidth()/2, remotePlayerPosition.y + 100 - GlobalVars.GetScreenHeight()/2, 0);
					}
				}
				else 
				{
					if (this._remotePlayerArrow != null) this._remotePlayerArrow.localScale = Vector3.zero;
				}
			} 
			else 
			{
				if (this._remotePlayerArrow != null) UnityEngine.Object.Destroy(this._remotePlayerArrow.gameObject);
			}
		}
	}

	/// <summary>
	/// Same pattern as the remote-player arrow, applied to the destination area. Its y uses the
	/// destination's world y without the 100-unit lift.
	/// </summary>
	public virtual void  UpdateDestinationArrow()
	{
		BaseDestination destinationArea = MonoBasicLevel.levelManager.GetStaticObjectManager().GetDestinationArea();
		if (destinationArea != null)
		{
			Vector3 destinationPosition = destinationArea.GetPosition();
			if (!MonoBasicLevel.levelManager.GetMainCamera().IsWithinScreenWidth(destinationPosition))
			{
				if (this._destinationArrow == null) this._destinationArrow = ((GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/DestinationArrow"))).transform;
				this._destinationArrow.localScale = Vector3.one;
				
				Vector3 remotePlayerPositionScreen = MonoBasicLevel.levelManager.GetMainCamera().GetScreenPositionByWorldPosition(destinationPosition);
				
				if (remotePlayerPositionScreen.x < 0) 
				{
					//Left
					this._destinationArrow.localEulerAngles = new Vector3(this._destinationArrow.localEulerAngles.x, this._destinationArrow.localEulerAngles.y, -90);
					this._destinationArrow.position = new Vector3(-GlobalVars.GetScreenWidth()/2, destinationPosition.y - GlobalVars.GetScreenHeight()/2, 0);
				}
				else if (remotePlayerPositionScreen.x > Screen.width) 
				{
					//Right
					this._destinationArrow.localEulerAngles = new Vector3(this._destinationArrow.localEulerAngles.x, this._destinationArrow.localEulerAngles.y, 90);
					this._destinationArrow.position = new Vector3(GlobalVars.GetScreenWidth()/2, destinationPosition.y - GlobalVars.GetScreenHeight()/2, 0);
				}
			}
			else
			{
				if (this._destinationArrow != null) this._destinationArrow.localScale = Vector3.zero;
			}
		}
		else 
		{
			if (this._destinationArrow != null) UnityEngine.Object.Destroy(this._destinationArrow.gameObject);
		}
	}

	/// <summary>
	/// Keeps one edge arrow per living NPC outside the camera's width. It filters a clone of the
	/// NPC list, grows or shrinks the arrow pool to match, then places each arrow on the left or
	/// right edge for its NPC.
	/// </summary>
	public virtual void  UpdateNPCArrow()
	{
		System.Collections.Generic.List<BaseNPC> allNPCs = MonoBasicLevel.levelManager.GetNPCManager().GetAllNPCsClone();
		if (this._npcArrowList == null) this._npcArrowList = new System.Collections.Generic.List<Transform>();
		// The list is a clone, so removing entries does not affect the manager. i is stepped back
		// after each removal so the element shifted into slot i is still checked.
		for (int i = 0; i < allNPCs.Count; i++)
		{
			if (MonoBasicLevel.levelManager.GetMainCamera().IsWithinScreenWidth(allNPCs[i].GetPosition()) || allNPCs[i].IsDying())
			{
				allNPCs.RemoveAt(i);
				i--;
			}
		}

		// Surplus arrows are destroyed from the front of the pool. For example, 5 arrows and 3
		// off-screen NPCs destroy the first two, and the remaining arrows are reassigned by index.
		for (; this._npcArrowList.Count > allNPCs.Count; this._npcArrowList.RemoveAt(0))UnityEngine.Object.Destroy(this._npcArrowList[0].gameObject);
		while (this._npcArrowList.Count < allNPCs.Count) this._npcArrowList.Add(((GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("InLevelUI/Tutorial/NPCArrow"))).transform);
		// The y placement matches the remote-player arrow: world y plus 100, minus half the screen
		// height.
		for (int i = 0; i < allNPCs.Count; i++)
		{
			Vector3 npcScreenPosition = MonoBasicLevel.levelManager.GetMainCamera().GetScreenPositionByWorldPosition(allNPCs[i].GetPosition());
			
			if (npcScreenPosition.x < 0) 
			{
				//Left
				this._npcArrowList[i].localEulerAngles = new Vector3(this._npcArrowList[i].localEulerAngles.x, this._npcArrowList[i].localEulerAngles.y, -90);
				this._npcArrowList[i].position = new Vector3(-GlobalVars.GetScreenWidth()/2, allNPCs[i].GetPosition().y + 100 - GlobalVars.GetScreenHeight()/2, 0);
			}
			else if (npcScreenPosition.x > Screen.width) 
			{
				//Right
				this._npcArrowList[i].localEulerAngles = new Vector3(this._npcArrowList[i].localEulerAngles.x, this._npcArrowList[i].localEulerAngles.y, 90);
				this._npcArrowList[i].position = new Vector3(GlobalVars.GetScreenWidth()/2, allNPCs[i].GetPosition().y + 100 - GlobalVars.GetScreenHeight()/2, 0);
			}			
		}
	}

	/// <summary>
	/// The pause and resume methods only set the flags; Core applies them the next time the UI is
	/// paused.
	/// </summary>
	public virtual void  PauseForInfinite()
	{
		this._pauseForInfinite = true;
	}

	public virtual void  ResumeFromInfinite()
	{
		this._pauseForInfinite = false;
	}

	public virtual void  PauseForCharge()
	{
		this._pauseForCharge = true;
	}

	public virtual void  ResumeFromCharge()
	{
		this._pauseForCharge = false;
	}

	/// <summary>
	/// Returns the controller built in the constructor. It is the same instance Core advances
	/// during play.
	/// </summary>
	public virtual SimpleController GetController()
	{
		return this._controller;
	}

	public virtual Combo GetCombo()
	{
		return this._combo;
	}
	
	/// <summary>
	/// Shows or updates the HP buff label: a non-zero ratio creates or reuses it, and zero destroys
	/// it. The label is placed at the ammo UI plus its shift, parented to the holder, and filled
	/// from a localised template.
	/// </summary>
	public virtual void SetBuffHPRatio(float hpRatio)
	{
		if (hpRatio != 0)
		{
			if (this._HPBuffTextUI == null) this._HPBuffTextUI = UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteBuffUI")) as GameObject;
			this._HPBuffTextUI.transform.position = this._ammoUI.transform.position;
			this._HPBuffTextUI.transform.position = this._HPBuffTextUI.transform.position + HPBUFF_POS_SHIFT;
			this._HPBuffTextUI.transform.parent = this._controlUIHolder;
			this._HPBuffTextUI.transform.localScale = Vector3.one;
			// The text id is the buff-label base id plus the buff type, so each buff reads its own
			// template.
			String temp = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SELECT_BUFF_UI_TEXT_ID + InfiniteBuffMeta.HP_BUFF_TYPE);
			System.Text.RegularExpressions.Regex r = null;
		    r = new System.Text.RegularExpressions.Regex("#1%");
		    // The "#1%" token becomes the ratio as a percentage. For example, 0.5 yields "50%".
		    if (r.IsMatch(temp)) temp = r.Replace(temp, String.Empty+hpRatio*100+"%");
		    CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(this._HPBuffTextUI.transform.Find("BuffTextFront"), temp);
			this._HPBuffTextUI.transform.Find("BuffTextFront").renderer.material.SetColor("_Color", HPBUFF_COLOR);
		    ((TextMesh)this._HPBuffTextUI.transform.Find("BuffTextBack").GetComponent("TextMesh")).text = temp;
		}
		else 
		{
			if (this._HPBuffTextUI != null)
			{
				 UnityEngine.Object.Destroy(this._HPBuffTextUI);
				 this._HPBuffTextUI = null;
			}
		}
	}

	/// <summary>
	/// Same steps as SetBuffHPRatio, with the ammo buff type, colour and offset.
	/// </summary>
	public virtual void SetBuffAmmoRatio(float ammoRatio)
	{
		if (ammoRatio != 0)
		{
			if (this._AmmoBuffTextUI == null) this._AmmoBuffTextUI = UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteBuffUI")) as GameObject;
			this._AmmoBuffTextUI.transform.position = this._ammoUI.transform.position;
			this._AmmoBuffTextUI.transform.position = this._AmmoBuffTextUI.transform.position + AMMOBUFF_POS_SHIFT;
			this._AmmoBuffTextUI.transform.parent = this._controlUIHolder;
			this._AmmoBuffTextUI.transform.localScale = Vector3.one;
			String temp = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SELECT_BUFF_UI_TEXT_ID + InfiniteBuffMeta.AMMO_BUFF_TYPE);
			System.Text.RegularExpressions.Regex r = null;
		    r = new System.Text.RegularExpressions.Regex("#1%");
		    if (r.IsMatch(temp)) temp = r.Replace(temp, String.Empty+ammoRatio*100+"%");
		    CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(this._AmmoBuffTextUI.transform.Find("BuffTextFront"), temp);
			this._AmmoBuffTextUI.transform.Find("BuffTextFront").renderer.material.SetColor("_Color", AMMOBUFF_COLOR);
		    ((TextMesh)this._AmmoBuffTextUI.transform.Find("BuffTextBack").GetComponent("TextMesh")).text = temp;
		}
		else 
		{
			if (this._AmmoBuffTextUI != null)
			{
				 UnityEngine.Object.Destroy(this._AmmoBuffTextUI);
				 this._AmmoBuffTextUI = null;
			}
		}
	}

	/// <summary>
	/// Same steps as SetBuffHPRatio, with the attack buff type, colour and offset.
	/// </summary>
	public virtual void SetBuffAtkRatio(float atkRatio)
	{
		if (atkRatio != 0)
		{
			if (this._AtkBuffTextUI == null) this._AtkBuffTextUI = UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteBuffUI")) as GameObject;
			this._AtkBuffTextUI.transform.position = this._ammoUI.transform.position;
			this._AtkBuffTextUI.transform.position = this._AtkBuffTextUI.transform.position + ATKBUFF_POS_SHIFT;
			this._AtkBuffTextUI.transform.parent = this._controlUIHolder;
			this._AtkBuffTextUI.transform.localScale = Vector3.one;
			String temp = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SELECT_BUFF_UI_TEXT_ID + InfiniteBuffMeta.ATK_BUFF_TYPE);
			System.Text.RegularExpressions.Regex r = null;
		    r = new System.Text.RegularExpressions.Regex("#1%");
		    if (r.IsMatch(temp)) temp = r.Replace(temp, String.Empty+atkRatio*100+"%");
		    CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(this._AtkBuffTextUI.transform.Find("BuffTextFront"), temp);
			this._AtkBuffTextUI.transform.Find("BuffTextFront").renderer.material.SetColor("_Color", ATKBUFF_COLOR);
		    ((TextMesh)this._AtkBuffTextUI.transform.Find("BuffTextBack").GetComponent("TextMesh")).text = temp;
		}
		else 
		{
			if (this._AtkBuffTextUI != null)
			{
				 UnityEngine.Object.Destroy(this._AtkBuffTextUI);
				 this._AtkBuffTextUI = null;
			}
		}
	}

	/// <summary>
	/// Same steps as the other buff labels, except that the token is "#1" and is replaced by the
	/// value cast to int. For example, 2.9 shows as "2".
	/// </summary>
	public virtual void SetBuffLifeRatio(float lifeRatio)
	{
		if (lifeRatio != 0)
		{
			if (this._LifeBuffTextUI == null) this._LifeBuffTextUI = UnityEngine.Object.Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteBuffUI")) as GameObject;
			this._LifeBuffTextUI.transform.position = this._ammoUI.transform.position;
			this._LifeBuffTextUI.transform.position = this._LifeBuffTextUI.transform.position + LIFEBUFF_POS_SHIFT;
			this._LifeBuffTextUI.transform.parent = this._controlUIHolder;
			this._LifeBuffTextUI.transform.localScale = Vector3.one;
			String temp = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SELECT_BUFF_UI_TEXT_ID + InfiniteBuffMeta.LIFE_BUFF_TYPE);
			System.Text.RegularExpressions.Regex r = null;
		    r = new System.Text.RegularExpressions.Regex("#1");
		    if (r.IsMatch(temp)) temp = r.Replace(temp, String.Empty+((int)(lifeRatio)));
		    CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(this._LifeBuffTextUI.transform.Find("BuffTextFront"), temp);
			this._LifeBuffTextUI.transform.Find("BuffTextFront").renderer.material.SetColor("_Color", LIFEBUFF_COLOR);
		    ((TextMesh)this._LifeBuffTextUI.transform.Find("BuffTextBack").GetComponent("TextMesh")).text = temp;
		}
		else 
		{
			if (this._LifeBuffTextUI != null)
			{
				 UnityEngine.Object.Destroy(this._LifeBuffTextUI);
				 this._LifeBuffTextUI = null;
			}
		}
	}

	/// <summary>
	/// A one-way swap from the plain snapshot button to the photo button. It acts only while the
	/// plain button still has non-zero scale, so repeat calls do nothing.
	/// </summary>
	public virtual void ChangeSnapShoot()
	{
		if (this._snapShootButton.transform.localScale.x != 0)
		{
			this._snapShootButton.transform.localScale = Vector3.zero;
			this._snapShootButtonWithPhoto.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// True only while a snapshot flash exists and its flasher reports it is still acting. Core
	/// clears the flasher after the 1 second effect time.
	/// </summary>
	public virtual bool StillFlash()
	{
		if (this._snapShootLightFlasher != null && this._snapShootLightFlasher.IsActing()) return true;
		else return false;
	}

}
