/*
 * Builds and runs the store's detail dialog for a single weapon, or for the extra weapon slot, on
 * top of an existing frame object. It fills in, moves and shows or hides that frame's named
 * children (title texts, stat rows, buttons, lock icon), hiding them by scaling them to zero. The
 * constructor lays the frame out once: it places the icon, computes the dialog's bounds as screen
 * fractions, wraps the four child buttons, draws grade stars and stat rows, makes an optional hint
 * bubble and calls ShowState. After that Core is meant to be called every frame. Core advances any
 * flash started by ShowFlashEffect, passes input only to the buttons the tutorial status allows,
 * hides the dialog on a tap inside it that misses every button, and reapplies ShowState. Destory
 * removes the frame, the icon and the hint bubble.
 */
using UnityEngine;

/// <summary>
/// 枪械对话框,类的定义
/// </summary>

[System.Serializable]
public class WeaponDialog {
		
	/// <summary>
	/// _WIDTH and _HEIGHT are halved around the frame's position in the constructor to get _left,
	/// _right, _top and _bottom; with integer division 564/2 gives 282 units either side and 408/2
	/// gives 204 above and below.
	/// </summary>
	[System.NonSerialized]
	private static int _WIDTH = 564;//对话框宽(1px = 0.5pt)
	
	[System.NonSerialized]
	private static int _HEIGHT = 408;//对话框高(1px = 0.5pt)
	
	/// <summary>
	/// This colour and the three timings are passed to both Flasher instances built in
	/// ShowFlashEffect, and BUTTON_BG_FLASH_TIMES is the count handed to ActFlash.
	/// </summary>
	[System.NonSerialized]
	public static Color BUTTON_BG_FLASH_COLOR = new Color(1.0f, 0.941f, 0.427f, 1.0f);//按钮点击时的背景灯光颜色
	
	[System.NonSerialized]
	public static float BUTTON_BG_FLASH_UP_TIME = 0.03f;//闪光持续UP时间
	
	[System.NonSerialized]
	public static float BUTTON_BG_FLASH_HOLD_TIME = 0.03f;//闪光持续HOLD时间
	
	[System.NonSerialized]
	public static float BUTTON_BG_FLASH_DOWN_TIME = 0.03f;//闪光持续DOWN时间
	
	[System.NonSerialized]
	public static int BUTTON_BG_FLASH_TIMES = 3;//闪光执行次数

///
///	下面是显示时要修改的量
///
	
	protected float _top;
	
	/// <summary>
	/// _top, _bottom, _left and _right hold the dialog's edges as fractions of screen height or
	/// width, so Core can compare them directly with touch positions divided by Screen.height and
	/// Screen.width.
	/// </summary>
	protected float _bottom;
	
	protected float _left;
	
	protected float _right;
		
	/// <summary>
	/// _weaponID indexes every per-weapon table used here (titles, grades, damage, fire rate, ammo,
	/// power, prices, states), so it has to be a valid index for all of them unless it equals
	/// WEAPON_SLOT.
	/// </summary>
	private int _weaponID;
	
	/// <summary>
	/// The icon comes from the caller, but from construction on this dialog moves it, switches its
	/// shader, flashes it and destroys it in Destory.
	/// </summary>
	private GameObject _weaponIcon;

	private GameObject _frameView;
	
	/// <summary>
	/// The four button wrappers sit over the frame children of the same name; ShowState decides
	/// which are scaled visible and set active, and Core forwards per-frame input to them.
	/// </summary>
	private WeaponBuyButton _softBuyButton;
	
	private WeaponBuyButton _hardBuyButton;
	
	private WeaponEquipButton _equipButton;
	
	private WeaponUpgradeButton _upgradeButton;
	
	/// <summary>
	/// _bgFlasher and _iconFlasher are set together in ShowFlashEffect and cleared together in the
	/// constructor and in Core, which is why Core checks only _bgFlasher before driving both.
	/// </summary>
	private Flasher _bgFlasher;//与点击时产生整个对话框背景闪光对应的闪光实例
	
	private Flasher _iconFlasher;//对话框中图标重的按钮点击验证的闪光实例
	
	/// <summary>
	/// _discount only changes hard-coin buying: it goes to the hard buy button and makes
	/// ShowLockedState and ShowNotBuyState display the reduced price.
	/// </summary>
	private bool _discount;//每日礼包打折
	
	/// <summary>
	/// _hintBubble stays null unless the weapon has a description or is locked; the weapon-slot
	/// path returns before it is ever assigned, so Destory's null check matters there.
	/// </summary>
	private GameObject _hintBubble;


///
///	构造函数
///
	
	public WeaponDialog(GameObject frameView, int weaponID, GameObject weaponIcon, bool discount) {
		// The fields are stored first because every later step reads them. The icon is then placed
		// 95 units left of and 50 units above the frame centre, offset 0.001 on z from the frame.
		this._frameView = frameView;
		this._weaponID = weaponID;
		this._weaponIcon = weaponIcon;
		this._discount = discount;
		
		this._weaponIcon.transform.position = new Vector3(
			this._frameView.transform.position.x - 95,
			this._frameView.transform.position.y + 50,
			this._frameView.transform.position.z - 0.001f);

		// The frame position is treated as measured from screen centre, so adding half the screen
		// size and dividing by the screen size gives a 0 to 1 fraction. With a screen height of
		// 768 and the frame at y 0, _top = (384 + 204)/768 ≈ 0.766 and _bottom = (384 - 204)/768 ≈
		// 0.234.
		this._top = (GlobalVars.GetScreenHeight()/2 + (this._frameView.transform.position.y + _HEIGHT/2))/GlobalVars.GetScreenHeight();
		this._bottom = (GlobalVars.GetScreenHeight()/2 + (this._frameView.transform.position.y - _HEIGHT/2))/GlobalVars.GetScreenHeight();
		this._left = (GlobalVars.GetScreenWidth()/2 + (this._frameView.transform.position.x - _WIDTH/2))/GlobalVars.GetScreenWidth();
		this._right = (GlobalVars.GetScreenWidth()/2 + (this._frameView.transform.position.x + _WIDTH/2))/GlobalVars.GetScreenWidth();

		// The soft-coin button is always built without the discount flag; only the hard-coin
		// button below receives _discount.
		this._softBuyButton = new WeaponBuyButton(this._frameView.transform.Find("SoftBuyButton"), this._weaponID, false, GlobalVars.SOFT_COIN);
		
		this._hardBuyButton = new WeaponBuyButton(this._frameView.transform.Find("HardBuyButton"), this._weaponID, this._discount, GlobalVars.HARD_COIN);
		//装备按钮
		this._equipButton = new WeaponEquipButton(this._frameView.transform.Find("EquipButton"), this._weaponID);
		//升级按钮
		this._upgradeButton = new WeaponUpgradeButton(this._frameView.transform.Find("UpgradeButton"), this._weaponID);

		// If clicked the special slot, display it special.
		if (_weaponID == WeaponGeneralLogicData.WEAPON_SLOT) {

			((TextMesh)_frameView.transform.Find("HardBuyButton/DialogButtonText").GetComponent("TextMesh")).text =
				string.Empty + WeaponGeneralLogicData.WEAPON_SLOT_PRICE;

			// Setup title text.
			CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("TitleTextFront"),
				WeaponGeneralLogicData.WEAPON_SLOT_TEXT_ID);
			CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("TitleTextBack"),
				WeaponGeneralLogicData.WEAPON_SLOT_TEXT_ID);

			// Tran1sfer weapon icon.
			_weaponIcon.transform.position = new Vector3(_frameView.transform.position.x, _frameView.transform.position.y + 20, _frameView.transform.position.z - 0.001f);
			// The slot entry shows no stat rows, so its icon is centred 20 units above the frame
			// centre and enlarged by 1.3 instead of using the offset set above.
			_weaponIcon.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

			// Put null to flash variables.
			this._bgFlasher = null;
			this._iconFlasher = null;
			
			// ShowState's slot branch hides every stat row and every button except possibly hard
			// buy. Returning here skips the stars, stats and hint bubble, so none of the
			// per-weapon tables are read for the slot ID.
			ShowState();
			return;
		}

		
///
///	创建内容
///
		
		
		//创建标题
		
		CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("TitleTextFront"),
			LocalizationGeneralLogicData.ParseTextID(WeaponGeneralLogic.DISPLAY_TITLE[this._weaponID]));
		CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("TitleTextBack"),
			LocalizationGeneralLogicData.ParseTextID(WeaponGeneralLogic.DISPLAY_TITLE[this._weaponID]));

		//创建升级星构建升级状态
		
		for (int i = 1; i <= WeaponGeneralLogic.TOTAL_GRADE_NUM[this._weaponID]; ++i) {
			
			// There is one star per grade up to TOTAL_GRADE_NUM, and stars at or below the current
			// grade use the "up" resource. Start position and spacing are both picked by the total
			// grade count. For example, a weapon with 3 grades at grade 2 gets two up stars and
			// one down star at x offsets of 0, 1 and 2 intervals, all 15 units lower than the
			// start.
			Transform star = null;
			if (i <= WeaponGeneralLogic.GetWeaponGradeList()[this._weaponID])
				star = ((GameObject)GameObject.Instantiate(Resources.Load(CommonMenuUIData.UPGRADE_STAR_UP_RESOURCE_PATH))).transform;
			else
				star = ((GameObject)GameObject.Instantiate(Resources.Load(CommonMenuUIData.UPGRADE_STAR_DOWN_RESOURCE_PATH))).transform;
			// Each star is parented to the frame, so destroying the frame in Destory removes the
			// stars with it.
			star.parent = _frameView.transform;
			star.position = CommonMenuUIData.UPGRADE_STAR_START_POS
				[WeaponGeneralLogic.TOTAL_GRADE_NUM[this._weaponID]] + new Vector3(
					CommonMenuUIData.UPGRADE_STAR_INTERVAL
						[WeaponGeneralLogic.TOTAL_GRADE_NUM[this._weaponID]]*(i - 1), -15, 0);
		}

		//shotgun_a,b,c单独处理
		if (_weaponID == WeaponGeneralLogicData.SHOTGUN_C || _weaponID == WeaponGeneralLogicData.SHOTGUN_B || _weaponID == WeaponGeneralLogicData.SHOTGUN_A) {

			// Shotgun damage is shown as the per-shot value at the current grade times that
			// shotgun's SHOOT_LINE_NUM; a display damage of 10 with 6 lines would read 60.
			string tmp = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DMG_TEXT_ID);

			// line_num is only left at 0 if none of the three shotgun checks match, which the
			// enclosing condition rules out.
			int line_num = 0;
			if (_weaponID == WeaponGeneralLogicData.SHOTGUN_C)
				line_num = Shotgun_C_Data.SHOOT_LINE_NUM;
			else if (_weaponID == WeaponGeneralLogicData.SHOTGUN_B)
				line_num = Shotgun_B_Data.SHOOT_LINE_NUM;
			else if (_weaponID == WeaponGeneralLogicData.SHOTGUN_A)
				line_num = Shotgun_A_Data.SHOOT_LINE_NUM;

			tmp += string.Empty;
			CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"), tmp);
			// Through every stat row, labels get PINK_COLOR_1 and figures get PINK_COLOR_2; the
			// power row later uses the blue pair instead.
			_frameView.transform.Find("DamageText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);

			CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageFigureText"),
			                                         string.Empty + WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]*line_num);
			_frameView.transform.Find("DamageFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);

		}

		//其他武器
		//喷雾器
		else {

			//添加dmg text前部分的差异:
			//喷雾器和扔锅是恢复生命和生命数量
			if (_weaponID == WeaponGeneralLogicData.SPRAY_A)
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"),
				                                         LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.HEAL_TEXT_ID) + string.Empty);
			else if (_weaponID == WeaponGeneralLogicData.THROW_A)
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"),
				                                         LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.THROW_A_HP_TEXT_ID) + string.Empty);
			//buff 
			else if (_weaponID == WeaponGeneralLogicData.THROW_D)
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"),
				                                         LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.THROW_D_PERCENT_TEXT_ID) + string.Empty);
			else
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"),
				                                         LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DMG_TEXT_ID) + string.Empty);
			// The label set just above depends on the weapon: a heal text for SPRAY_A, an HP text
			// for THROW_A, a percent text for THROW_D, and the damage text otherwise. The figure
			// below only adds "%" for THROW_D.
			_frameView.transform.Find("DamageText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
			
			//添加dmg text后部分的差异:
			if (_weaponID == WeaponGeneralLogicData.THROW_D)
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageFigureText"),
				                                         string.Empty + WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] + "%");
			else
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageFigureText"),
				                                         string.Empty + WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]);
			_frameView.transform.Find("DamageFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);

			// Add AddDamage.
			if (_weaponID == WeaponGeneralLogicData.THROW_B) {
				
				// For THROW_B the fire-rate unit text is cloned and renamed AddDamageSText. The
				// clone is then located by that name through a scene-wide GameObject.Find, placed
				// at the fire-rate unit's position and reparented to the frame. Its y is realigned
				// to the damage row once the rows have been shifted further down.
				Transform AddDamageSText =
					(Transform)GameObject.Instantiate(_frameView.transform.Find("FireRateSText"));
				AddDamageSText.name = "AddDamageSText";
				GameObject.Find("AddDamageSText").transform.position =
					_frameView.transform.Find("FireRateSText").position;
				GameObject.Find("AddDamageSText").transform.parent = _frameView.transform;
				CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("AddDamageSText"),
				                                        " / s");
				_frameView.transform.Find("AddDamageSText").renderer.material.SetColor("_Color",
				                                        CommonMenuUIData.PINK_COLOR_1);

			}

		}
		
		//射速处理
		
		if (_weaponID == WeaponGeneralLogicData.THROW_A) {

			// THROW_A reuses the fire-rate row to show a duration with "s" as its unit; every
			// other weapon shows a speed with " / s".
			CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("FireRateText"),
			                                         LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.THROW_A_LAST_TEXT_ID) + string.Empty);
			CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("FireRateSText"), "s");

		} else {
			
			CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("FireRateText"),
			                                        LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SPD_TEXT_ID) + string.Empty);
			CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("FireRateSText"), " / s");

		}
		_frameView.transform.Find("FireRateText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);

		// The fire rate at the current grade is always printed with one decimal place, so a value
		// of 2 appears as "2.0".
		CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("FireRateFigureText"),
		                                        string.Format("{0:f1}", WeaponGeneralLogic.DISPLAY_FIRE_RATE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]));
		_frameView.transform.Find("FireRateFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);

		_frameView.transform.Find("FireRateSText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		
		//弹药量处理

		if (WeaponGeneralLogic.DISPLAY_AMMO[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] != 0) {
				
			// Both branches print the same ammo label, but an ammo value of 0 at the current grade
			// prints "--" as the figure instead of the number.
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("AmmoText"),
			                                       LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.AMMO_TEXT_ID) + string.Empty);
			_frameView.transform.Find("AmmoText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);

			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("AmmoFigureText"),
			                                       string.Empty + WeaponGeneralLogic.DISPLAY_AMMO[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]);
			_frameView.transform.Find("AmmoFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);

		} else {
			
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("AmmoText"),
			                                       LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.AMMO_TEXT_ID) + string.Empty);
			_frameView.transform.Find("AmmoText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
			
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("AmmoFigureText"),
			                                       "--");
			_frameView.transform.Find("AmmoFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);
			
		}
		
		//增益处理
		// 枪械变冻，还有烧
		if ( _weaponID == WeaponGeneralLogicData.SHOTGUN_E || _weaponID == WeaponGeneralLogicData.THROW_B) {

			// 下面的基本上是复制过来的
			
			Transform AddDespText =
				(Transform)GameObject.Instantiate(_frameView.transform.Find("FireRateText"));
			// SHOTGUN_E and THROW_B get an extra fourth row. Its label, figure and unit are clones
			// of the fire-rate texts, each renamed, moved to the ammo row's current height while
			// keeping the cloned x, and reparented to the frame. This has to happen before the
			// rows below are moved, since AmmoText's old y is the slot the new row takes.
			AddDespText.name = "AddDespText";
			GameObject.Find("AddDespText").transform.position =
				_frameView.transform.Find("AmmoText").position;
			GameObject.Find("AddDespText").transform.parent = _frameView.transform;
			
			Transform AddDespFigureText =
				(Transform)GameObject.Instantiate(_frameView.transform.Find("FireRateFigureText"));
			AddDespFigureText.name = "AddDespFigureText";
			GameObject.Find("AddDespFigureText").transform.position =
				_frameView.transform.Find("FireRateFigureText").position;
			
			GameObject.Find("AddDespFigureText").transform.position =
				new Vector3(GameObject.Find("AddDespFigureText").transform.position.x,
				            _frameView.transform.Find("AmmoText").position.y,
				            GameObject.Find("AddDespFigureText").transform.position.z);
			GameObject.Find("AddDespFigureText").transform.parent = _frameView.transform;

			Transform AddDespSText =
				(Transform)GameObject.Instantiate(_frameView.transform.Find("FireRateSText"));
			AddDespSText.name = "AddDespSText";
			GameObject.Find("AddDespSText").transform.position =
				_frameView.transform.Find("FireRateSText").position;

			GameObject.Find("AddDespSText").transform.position =
				new Vector3(GameObject.Find("AddDespSText").transform.position.x,
				            _frameView.transform.Find("AmmoText").position.y,
				            GameObject.Find("AddDespSText").transform.position.z);
			GameObject.Find("AddDespSText").transform.parent = _frameView.transform;

			//调整fire
			float size;
			
			// Each existing row then moves up one slot, in an order where every y is read before
			// it is changed: ammo takes fire rate's height, fire rate takes damage's, and damage
			// moves one spacing above its old height. With damage at 60, fire rate at 30 and ammo
			// at 0, the new row ends at 0, ammo at 30, fire rate at 60 and damage at 60 + (60 -
			// 30) = 90.
			size = _frameView.transform.Find("FireRateText").position.y;
			_frameView.transform.Find("AmmoFigureText").position = new Vector3(
				_frameView.transform.Find("AmmoFigureText").position.x,
				size,
				_frameView.transform.Find("AmmoFigureText").position.z);
			size = _frameView.transform.Find("FireRateText").position.y;
			_frameView.transform.Find("AmmoText").position = new Vector3(
				_frameView.transform.Find("AmmoText").position.x,
				size,
				_frameView.transform.Find("AmmoText").position.z);
			size = _frameView.transform.Find("DamageText").position.y;
			_frameView.transform.Find("FireRateSText").position = new Vector3(
				_frameView.transform.Find("FireRateSText").position.x,
				size,
				_frameView.transform.Find("FireRateSText").position.z);
			size = _frameView.transform.Find("DamageText").position.y;
			_frameView.transform.Find("FireRateFigureText").position = new Vector3(
				_frameView.transform.Find("FireRateFigureText").position.x,
				size,
				_frameView.transform.Find("FireRateFigureText").position.z);
			size = _frameView.transform.Find("DamageText").position.y;
			_frameView.transform.Find("FireRateText").position = new Vector3(
				_frameView.transform.Find("FireRateText").position.x,
				size,
				_frameView.transform.Find("FireRateText").position.z);
			// The spacing is measured against AmmoFigureText after it has taken fire rate's old
			// height. DamageText is moved last because its old y feeds both this calculation and
			// the figure's.
			size = _frameView.transform.Find("DamageText").position.y +
				(_frameView.transform.Find("DamageText").position.y -
				 _frameView.transform.Find("AmmoFigureText").position.y);
			_frameView.transform.Find("DamageFigureText").position = new Vector3(
				_frameView.transform.Find("DamageFigureText").position.x,
				size,
				_frameView.transform.Find("DamageFigureText").position.z);
			size = _frameView.transform.Find("DamageText").position.y +
				(_frameView.transform.Find("DamageText").position.y -
				 _frameView.transform.Find("AmmoFigureText").position.y);
			_frameView.transform.Find("DamageText").position = new Vector3(
				_frameView.transform.Find("DamageText").position.x,
				size,
				_frameView.transform.Find("DamageText").position.z);
			
			//区分显示内容
			//冻结
			if ( _weaponID == WeaponGeneralLogicData.SHOTGUN_E ) {

				// Add the freeze AddDesp.
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("AddDespText"),
				                                         LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FREEZE_TEXT_ID) + string.Empty);
				// For SHOTGUN_E the new row shows the freeze time at the current grade, with one
				// decimal place and "s" as the unit.
				_frameView.transform.Find("AddDespText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);

				// Add the freeze time.
				CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("AddDespFigureText"),
				                                        string.Format("{0:f1}", Shotgun_E_Data.NPC_FREEZE_TIME[WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]));
				_frameView.transform.Find("AddDespFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);

				// Add the freeze AddDespS text.
				CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("AddDespSText"), "s");
				_frameView.transform.Find("AddDespSText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);

			} else if ( _weaponID == WeaponGeneralLogicData.THROW_B) {

				// For THROW_B the new row shows the burn duration at the current grade, formatted
				// the same way as the freeze row.
				CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("AddDespText"),
				                                         LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BURN_TEXT_ID) + string.Empty);
				_frameView.transform.Find("AddDespText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);

				CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("AddDespFigureText"),
				                                        string.Format("{0:f1}", Throw_B_Data.FIRE_EXITS_TIME[WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]));
				_frameView.transform.Find("AddDespFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);

				CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("AddDespSText"), "s");
				_frameView.transform.Find("AddDespSText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);

				// AddDamageSText, created earlier at the fire-rate unit's height, is moved to
				// DamageText's new height so it stays beside the shifted damage figure.
				_frameView.transform.Find("AddDamageSText").position =  new Vector3(
					GameObject.Find("AddDamageSText").transform.position.x,
					_frameView.transform.Find("DamageText").position.y,
					GameObject.Find("AddDamageSText").transform.position.z);

			}
			
		}

		//Power
		
		CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("PowerText"),
		                                       LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.POWER_TEXT_ID) + string.Empty);
		_frameView.transform.Find("PowerText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);

		// A power value of -1 at the current grade prints "--" instead of a number.
		if (WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] == -1)
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("PowerFigureText"), "--");
		
		else
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("PowerFigureText"),
			                                                       string.Empty + WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]);
		
		_frameView.transform.Find("PowerFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_2);

///
///	创建按钮内容
///
		
		//下方按钮显示状态
		
		this.ShowState();

		
///
///	产生点击时的闪烁效果的内容
///
		
		//初始化产生背景闪光效果的内容
		
		this._bgFlasher = null;

		//初始化图标重点验证按钮区域的内容
		
		this._iconFlasher = null;

///
///	添加微光说明(有微光说明的都是英文)
///
		
		string description = LocalizationGeneralLogicData.GetTextByID(WeaponGeneralLogicData.WEAPON_DESCRIPTION_TEXT_ID[this._weaponID]);;
		// The hint bubble shows the weapon's own description if its text does not resolve to
		// NULL_TEXT_TOKEN. Otherwise it shows the hard-coin unlock text if the weapon is LOCKED,
		// and otherwise no bubble is made.
		bool lock_lvl = WeaponGeneralLogic.GetWeaponStateList()[this._weaponID] == WeaponGeneralLogicData.LOCKED;
		
		if (description != LocalizationGeneralLogicData.NULL_TEXT_TOKEN) {
			
			// The bubble is instantiated with no parent, which is why Destory destroys it
			// separately from the frame.
			this._hintBubble = (GameObject) GameObject.Instantiate(Resources.Load(CommonMenuUIData.HINT_BUBBLE_RESOURCE_PATH));
			this._hintBubble.name = "HintBubble";
			CommonMenuUIData.SetupSkillDescriptionTextDirectly(this._hintBubble.transform.Find("DescriptionText"),
			                                                   LocalizationGeneralLogicData.GetTextByID(WeaponGeneralLogicData.WEAPON_DESCRIPTION_TEXT_ID[this._weaponID]));
			
			// The bubble is placed in world units chosen by screen mode: one spot for iPad mode,
			// one for iPhone 5 mode and a fallback for any other mode. Both bubble branches use
			// the same three positions.
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
				this._hintBubble.transform.position = new Vector3(-280, -124, -1.5f);
			else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				this._hintBubble.transform.position = new Vector3(-365, -108, -1.5f);
			else
				this._hintBubble.transform.position = new Vector3(-278, -108, -1.5f);
		
		} else if (lock_lvl){

			this._hintBubble = (GameObject) GameObject.Instantiate(Resources.Load(CommonMenuUIData.HINT_BUBBLE_RESOURCE_PATH));
			this._hintBubble.name = "HintBubble";
			CommonMenuUIData.SetupSkillDescriptionTextDirectly(this._hintBubble.transform.Find("DescriptionText"),
			                                                   LocalizationGeneralLogicData.GetTextByID(WeaponGeneralLogicData.WEAPON_HARDCOIN_UNLOCK_TEXT_ID));
			
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
				this._hintBubble.transform.position = new Vector3(-280, -124, -1.5f);
			else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				this._hintBubble.transform.position = new Vector3(-365, -108, -1.5f);
			else
				this._hintBubble.transform.position = new Vector3(-278, -108, -1.5f);
			
		} else {

			this._hintBubble = null;

		}
		
		// For English only, the description inside the bubble is shifted 7 left and 15 up, scaled
		// to 7 and given a line spacing of 0.8.
		if (this._hintBubble != null) {
			//英文显示优化处理
			if (GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN) {
				this._hintBubble.transform.Find("DescriptionText").localPosition = new Vector3(this._hintBubble.transform.Find("DescriptionText").localPosition.x - 7, this._hintBubble.transform.Find("DescriptionText").localPosition.y + 15, this._hintBubble.transform.Find("DescriptionText").localPosition.z);
				this._hintBubble.transform.Find("DescriptionText").localScale = Vector3.one*7;
				((TextMesh)this._hintBubble.transform.Find("DescriptionText").GetComponent("TextMesh")).lineSpacing = 0.8f; 
			}

		}
	}
	
	
	
///
///	帮助函数
///
	
	
	public virtual int GetWeaponID() { return this._weaponID; }
	
	//析构函数
	public virtual void Destory() {
		// The frame's children, including the stars and the cloned row texts, go with the frame;
		// the bubble and the icon need their own Destroy calls.
		if (_hintBubble != null)
			UnityEngine.Object.Destroy(this._hintBubble);
		UnityEngine.Object.Destroy(this._frameView);
		UnityEngine.Object.Destroy(this._weaponIcon);
	}
	
	//核心功能,对话框显示后的逻辑
	public virtual void Core() {
		
		// While any object tagged ChargeDialog exists, the whole update is skipped, including
		// flash progress, input and ShowState.
		if (GameObject.FindWithTag("ChargeDialog") != null)
			return ;
		
		//产生闪光效果
		
		if (this._bgFlasher != null)
			if (this._bgFlasher.IsActing()) {
				
				// The else below belongs to the inner IsActing test. Once the flash stops acting,
				// both renderers get the colour-effect shader again and both flashers are dropped,
				// so this block is skipped until ShowFlashEffect builds new ones.
				this._bgFlasher.Core();
				this._iconFlasher.Core();
				
			} else {

				this._frameView.transform.Find("P010").renderer.material.shader = 
					Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
				this._weaponIcon.transform.renderer.material.shader =
					Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
				
				this._bgFlasher = null;
				this._iconFlasher = null;
				
			}
		
		//处理点击内容
		int status = MonoStoreTab.TUTORIAL_STATUS;
		// The tutorial status decides which buttons receive input. After TUTORIAL_PASS all four
		// do, with upgrade only while the slot tabs are not waiting. Step 2 feeds only the buy
		// buttons, step 3 only equip, step 5 only upgrade, and any other status feeds none.
		if (status == MonoStoreTab.TUTORIAL_PASS) {
			
			// Once the tutorial is passed, the dialog is hidden through NoticeHide only when the
			// latest touch has just begun, lies inside the _left to _right and _bottom to _top
			// fractions, and is outside every button's TestInRange. NoticeHide plays the back
			// sound, asks the weapon scroller to hide the dialog and stops slot-tab equipping.
			this._hardBuyButton.Core();
			this._softBuyButton.Core();
			this._equipButton.Core();
			//条件限制在铺满动画后才能点击升级
			if (!((MonoWeaponSlotTabs)((GameObject) GameObject.FindWithTag("WeaponSlotTabs")).GetComponent(typeof(MonoWeaponSlotTabs))).IsWaiting())
				this._upgradeButton.Core();
			
			//在非任何按钮的区域点击,可以隐藏对话框
			if (Input.touchCount != 0)
				if (Input.GetTouch(Input.touchCount - 1).position.x/Screen.width <= this._right && Input.GetTouch(Input.touchCount - 1).position.x/Screen.width >= this._left && Input.GetTouch(Input.touchCount - 1).position.y/Screen.height <= this._top && Input.GetTouch(Input.touchCount - 1).position.y/Screen.height >= this._bottom)
					if (!this._softBuyButton.TestInRange() && !this._hardBuyButton.TestInRange() && !this._equipButton.TestInRange() && !this._upgradeButton.TestInRange())
						if (Input.GetTouch(Input.touchCount - 1).phase == TouchPhase.Began)
							this.NoticeHide();//点击非按钮区域隐藏对话框
			
		} else if (status == MonoStoreTab.TUTORIAL_STEP_2) {

			//软币购买按钮
			this._softBuyButton.Core();
			// The hide-on-tap check runs only after TUTORIAL_PASS, never in the numbered tutorial
			// steps.
			this._hardBuyButton.Core();

		} else if (status == MonoStoreTab.TUTORIAL_STEP_3) {

			//装备武器
			this._equipButton.Core();
			
		} else if (status == MonoStoreTab.TUTORIAL_STEP_5) {
			
			//升级武器
			this._upgradeButton.Core();
			
		}
		
		//刷新显示状态
		
		this.ShowState();
		// ShowState runs every frame, so changes to the weapon's state or grade appear without
		// rebuilding the dialog.
		return ;
		
	}

	
	//隐藏对话框
	private void NoticeHide() {
		
		((MonoStoreTab)((GameObject) GameObject.Find("StoreTab")).GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		((MonoWeaponScroller)((GameObject) GameObject.Find("WeaponScroller")).GetComponent(typeof(MonoWeaponScroller))).HideDialog();
		((MonoWeaponSlotTabs)((GameObject) GameObject.Find("WeaponSlotTabs")).GetComponent(typeof(MonoWeaponSlotTabs))).StopToEquip();
		
	}
	
	//显示对应状态
	public virtual void ShowState() {

		// Especially for Weapon_Slot.
		if (this._weaponID == WeaponGeneralLogicData.WEAPON_SLOT) {

			// For the slot entry every stat row, the lock decorations and every non-hard button
			// are scaled to zero and deactivated.
			this._frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("EquipButton").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("AmmoFigureText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("AmmoText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("DamageFigureText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("DamageText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("EquipButton").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("FireRateFigureText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("FireRateSText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("FireRateText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("PowerFigureText").localScale = new Vector3(0, 0, 0);
			this._frameView.transform.Find("PowerText").localScale = new Vector3(0, 0, 0);


			this._softBuyButton.UnSetActive();
			this._equipButton.UnSetActive();
			this._upgradeButton.UnSetActive();

			// The hard buy button stays visible and active only while Is3rdSlotUnlock reports
			// false; once it is true, nothing in the slot dialog takes input.
			if (WeaponGeneralLogic.Is3rdSlotUnlock()) {

				this._hardBuyButton.UnSetActive();
				this._frameView.transform.Find("HardBuyButton").localScale = new Vector3(0, 0, 0);

			}
			else {

				this._hardBuyButton.SetActive();

			}

			return ;

		}

		//处理当前状态
		
		int state = WeaponGeneralLogic.GetWeaponStateList()[this._weaponID];
		// The weapon's entry in the state list picks one of four layouts. JUST_UNLOCKED first
		// calls CheckNewWeapon and then shows the not-bought layout, and any value outside the
		// listed states throws.
		if (state == WeaponGeneralLogicData.LOCKED) {
			
			ShowLockedState();
			
		} else if (state == WeaponGeneralLogicData.JUST_UNLOCKED) {
			
			WeaponGeneralLogic.CheckNewWeapon(this._weaponID);
			ShowNotBuyState();
			
		} else if (state == WeaponGeneralLogicData.NOTBUY) {
			
			ShowNotBuyState();
			
		} else if (state == WeaponGeneralLogicData.NOTEQUIP) {
			
			ShowNotEquipState();
			
		} else if (state == WeaponGeneralLogicData.EQUIPED_AT_1 ||
		           state == WeaponGeneralLogicData.EQUIPED_AT_2 ||
		           state == WeaponGeneralLogicData.EQUIPED_AT_3) {
			
			ShowEquipedState();
			
		} else {
			
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
			
		}
		
	}
	
	//显示锁住状态
	private void ShowLockedState() {
		
		//显示按钮的数字区域
		
		this._frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = Vector3.one*10;
		// In the locked layout only the hard buy button is shown and active, with its price and
		// coin icon visible, along with the required level shown as "LV." followed by
		// UNLOCK_LEVEL.
		this._frameView.transform.Find("HardBuyButton/DialogHardCoinIcon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
		
	
		//显示冻结状态的相关修饰UI
		
		this._frameView.transform.Find("LockLevelText").localScale = Vector3.one*10;
		
		((TextMesh)this._frameView.transform.Find("LockLevelText").GetComponent("TextMesh")).text = 
			"LV." + WeaponGeneralLogic.UNLOCK_LEVEL[_weaponID];
		this._frameView.transform.Find("LockLevelText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		
		this._frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
		
		//显示正确的购买按钮
		
		this._frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("HardBuyButton").localScale = new Vector3(1, 1, 1);
		
		this._softBuyButton.UnSetActive();
		this._hardBuyButton.SetActive();

		
		//隐藏其他按钮
		
		this._frameView.transform.Find("EquipButton").localScale = new Vector3(0, 0, 0);
		this._equipButton.UnSetActive();
		this._frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
		this._upgradeButton.UnSetActive();
		
		//刷新购买按钮显示内容
		
		if (this._discount)
		{
			// The int cast truncates the discounted price toward zero; if the ratio were 0.8, a
			// price of 99 would give 79.2 and show 79.
			int discount_price = (int) ((float) WeaponGeneralLogic.PRICE_HARD[_weaponID]*WeaponGeneralLogicData.DAILY_BONUS_DISCOUNT_RATIO);
			((TextMesh)this._frameView.transform.Find("HardBuyButton/DialogButtonText").GetComponent("TextMesh")).text =
				string.Empty + discount_price;

		}
		else
			((TextMesh)this._frameView.transform.Find("HardBuyButton/DialogButtonText").GetComponent("TextMesh")).text =
				string.Empty + WeaponGeneralLogic.PRICE_HARD[_weaponID];

		this._frameView.transform.Find("HardBuyButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);

	}
	
	//显示未购买状态
	private void ShowNotBuyState() {

		//显示按钮的数字区域
		
		this._frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = Vector3.one*10;
		// Both buy buttons are shown with their prices and coin icons while the lock decorations
		// are hidden. A soft price of 0 then hides and deactivates the soft button again, leaving
		// only hard-coin buying.
		this._frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = Vector3.one*10;
		this._frameView.transform.Find("SoftBuyButton/DialogSoftCoinIcon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
		this._frameView.transform.Find("HardBuyButton/DialogHardCoinIcon").localScale = new Vector3(1.5f, 1.5f, 1.5f);
		
		//隐藏解锁状态的相关修饰UI
		
		this._frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(0, 0, 0);
		
		//显示正确的购买按钮
		
		this._frameView.transform.Find("SoftBuyButton").localScale = new Vector3(1, 1, 1);
		this._frameView.transform.Find("HardBuyButton").localScale = new Vector3(1, 1, 1);
		
		this._softBuyButton.SetActive();
		this._hardBuyButton.SetActive();

		
		//隐藏其他按钮
		
		this._frameView.transform.Find("EquipButton").localScale = new Vector3(0, 0, 0);
		this._equipButton.UnSetActive();
		this._frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
		this._upgradeButton.UnSetActive();
		
		//刷新购买按钮显示内容
		
		if (WeaponGeneralLogic.PRICE_SOFT[_weaponID] != 0)
		{
			((TextMesh)this._frameView.transform.Find("SoftBuyButton/DialogButtonText").GetComponent("TextMesh")).text =
				string.Empty + WeaponGeneralLogic.PRICE_SOFT[_weaponID];
			this._frameView.transform.Find("SoftBuyButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);

		}
		else
		{
			this._frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
			this._softBuyButton.UnSetActive();
		}
		
		if (this._discount)
		{
			// The discount is applied the same way as in ShowLockedState, so both layouts show the
			// same hard price for the same weapon.
			int discount_price = (int) ((float) WeaponGeneralLogic.PRICE_HARD[_weaponID]*WeaponGeneralLogicData.DAILY_BONUS_DISCOUNT_RATIO);
			((TextMesh)this._frameView.transform.Find("HardBuyButton/DialogButtonText").GetComponent("TextMesh")).text =
				string.Empty + discount_price;
		}
		else
			((TextMesh)this._frameView.transform.Find("HardBuyButton/DialogButtonText").GetComponent("TextMesh")).text =
				string.Empty + WeaponGeneralLogic.PRICE_HARD[_weaponID];
		this._frameView.transform.Find("HardBuyButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);

	}
	
	//显示已解锁未装备状态
	private void ShowNotEquipState() {
		
		//隐藏购买按钮的数字区域
		
		this._frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = new Vector3(0, 0, 0);
		// In the owned but not equipped layout, prices and buy buttons are hidden, equip is shown
		// and active, and upgrade appears only while the current grade is below TOTAL_GRADE_NUM.
		this._frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("SoftBuyButton/DialogSoftCoinIcon").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("HardBuyButton/DialogHardCoinIcon").localScale = new Vector3(0, 0, 0);
		
		//隐藏解锁状态的相关修饰UI
		
		this._frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(0, 0, 0);

		//隐藏购买按钮
		
		this._frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("HardBuyButton").localScale = new Vector3(0, 0, 0);
		
		this._softBuyButton.UnSetActive();
		this._hardBuyButton.UnSetActive();

		//显示装备武器的按钮
		
		this._frameView.transform.Find("EquipButton").localScale = new Vector3(1, 1, 1);
		this._equipButton.SetActive();

		//显示升级的按钮
		
		if (WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] == WeaponGeneralLogic.TOTAL_GRADE_NUM[_weaponID])
		{
			// At the top grade, for example grade 3 of 3, the upgrade button is scaled to zero and
			// deactivated.
			this._frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
			this._upgradeButton.UnSetActive();
		}
		else
		{
			this._frameView.transform.Find("UpgradeButton").localScale = new Vector3(1, 1, 1);
			this._upgradeButton.SetActive();
		}
		
	}
	
	//显示已装备备状态
	private void ShowEquipedState() {
		
		
		//隐藏购买按钮的数字区域
		
		this._frameView.transform.Find("SoftBuyButton/DialogButtonText").localScale = new Vector3(0, 0, 0);
		// A weapon equipped in any of the three slots gets exactly the same layout as
		// ShowNotEquipState, with the equip button still shown and active.
		this._frameView.transform.Find("HardBuyButton/DialogButtonText").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("SoftBuyButton/DialogSoftCoinIcon").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("HardBuyButton/DialogHardCoinIcon").localScale = new Vector3(0, 0, 0);

		//隐藏解锁状态的相关修饰UI
		
		this._frameView.transform.Find("LockLevelText").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("DialogLevelLockIcon").localScale = new Vector3(0, 0, 0);
		
		//隐藏购买按钮
		
		this._frameView.transform.Find("SoftBuyButton").localScale = new Vector3(0, 0, 0);
		this._frameView.transform.Find("HardBuyButton").localScale = new Vector3(0, 0, 0);
		
		this._softBuyButton.UnSetActive();
		this._hardBuyButton.UnSetActive();

		//显示装备武器的按钮
		
		this._frameView.transform.Find("EquipButton").localScale = new Vector3(1, 1, 1);
		this._equipButton.SetActive();
		
		//显示升级的按钮
		
		if (WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] == WeaponGeneralLogic.TOTAL_GRADE_NUM[_weaponID])
		{
			this._frameView.transform.Find("UpgradeButton").localScale = new Vector3(0, 0, 0);
			this._upgradeButton.UnSetActive();
		}
		else
		{
			this._frameView.transform.Find("UpgradeButton").localScale = new Vector3(1, 1, 1);
			this._upgradeButton.SetActive();
		}
		
	}
	
	//显示闪烁效果
	public virtual void ShowFlashEffect() {

		// The frame background P010 and the icon are switched to the colour-effect shader before
		// the flashers are built. Both flashers then start with BUTTON_BG_FLASH_TIMES flashes, and
		// Core drives them each frame until the background flasher stops acting.
		this._frameView.transform.Find("P010").renderer.material.shader = 
			Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		this._weaponIcon.transform.renderer.material.shader =
			Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");

		this._bgFlasher = new Flasher(this._frameView.transform.Find("P010").renderer, WeaponDialog.BUTTON_BG_FLASH_COLOR, WeaponDialog.BUTTON_BG_FLASH_UP_TIME, WeaponDialog.BUTTON_BG_FLASH_HOLD_TIME, WeaponDialog.BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		this._bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
		
		this._iconFlasher = new Flasher(this._weaponIcon.transform.renderer, ((Color)(WeaponDialog.BUTTON_BG_FLASH_COLOR)), WeaponDialog.BUTTON_BG_FLASH_UP_TIME, WeaponDialog.BUTTON_BG_FLASH_HOLD_TIME, WeaponDialog.BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
		this._iconFlasher.ActFlash(WeaponDialog.BUTTON_BG_FLASH_TIMES);
	}

}
