/*
 * Builds a weapon-upgrade popup inside an existing frame object, then runs it each frame until it
 * is dismissed. The constructor does all the setup in one pass. It places the weapon icon and
 * works out the frame's rectangle as fractions of the screen. It wraps the soft- and hard-currency
 * buttons and spawns one star per grade, with the next grade's star flashing. It fills every stat
 * row as "current+gain", where the current grade is
 * `WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]` and the gain comes from the entry at
 * grade+1, and it may add a description bubble. `Core` forwards per-frame updates to the buttons
 * and the star flasher and hides the dialog on a qualifying tap. `Destory` removes the objects it
 * created.
 */
using UnityEngine;using System;using Boo.Lang;

[Serializable]
public class WeaponUpgradeDialog
{
    /// <summary>
    /// Frame edges as fractions of screen height and width, in the range Screen-pixel touches use
    /// after dividing by `Screen.height`/`Screen.width`, so `Core` can hit-test without converting
    /// back to world units.
    /// </summary>
    protected float _top, _bottom, _left, _right;
    /// <summary>
    /// Frame size used for the edge fractions, plus a shift added to every star after it is placed.
    /// Both halves divide evenly (282, 204), so the integer division loses nothing.
    /// </summary>
    [NonSerialized] static int _WIDTH = 564, _HEIGHT = 408, _X_SHIFT = -15, _Y_SHIFT = -15;
    int _weaponID; GameObject _weaponIcon; GameObject _frameView; WeaponUpgradeOkButton _softOkButton, _hardOkButton;
    /// <summary>
    /// `_starFlasher` is assigned only when the star loop reaches index grade+1. `_hintBubble`
    /// stays null when the weapon has no description text.
    /// </summary>
    protected Flasher _starFlasher; GameObject _hintBubble;

    /// <summary>
    /// The frame must already contain the named children looked up below (buttons, title texts, the
    /// Damage/FireRate/Ammo/Power label and figure texts). Each `Find` result is used without a
    /// null check.
    /// </summary>
    public WeaponUpgradeDialog(GameObject frameView ,int weaponID, GameObject weaponIcon){
        _frameView = frameView; _weaponID = weaponID; _weaponIcon = weaponIcon;
        // Offsets the icon 95 left and 50 up from the frame centre, and 0.001 nearer on z so it
        // draws in front of the frame.
        _weaponIcon.transform.position = new Vector3(_frameView.transform.position.x - 95, _frameView.transform.position.y + 50, _frameView.transform.position.z - 0.001f);
        // Adding half the screen height moves the frame's centre-origin y to a bottom-origin value
        // before normalising. With height 768 and frame y 0: top = (384+204)/768 = 0.765625,
        // bottom = (384−204)/768 = 0.234375.
        _top = (GlobalVars.GetScreenHeight() / 2 + (_frameView.transform.position.y + WeaponUpgradeDialog._HEIGHT / 2)) / GlobalVars.GetScreenHeight();
        _bottom = (GlobalVars.GetScreenHeight() / 2 + (_frameView.transform.position.y - WeaponUpgradeDialog._HEIGHT / 2)) / GlobalVars.GetScreenHeight();
        // Same conversion on x. With width 1024 and frame x 0: left = (512−282)/1024 ≈ 0.2246,
        // right = (512+282)/1024 ≈ 0.7754.
        _left = (GlobalVars.GetScreenWidth() / 2 + (_frameView.transform.position.x - WeaponUpgradeDialog._WIDTH / 2)) / GlobalVars.GetScreenWidth();
        _right = (GlobalVars.GetScreenWidth() / 2 + (_frameView.transform.position.x + WeaponUpgradeDialog._WIDTH / 2)) / GlobalVars.GetScreenWidth();
        // Both buttons get the same weapon id and differ only in the currency constant they are
        // given.
        _softOkButton = new WeaponUpgradeOkButton(_frameView.transform.Find("SoftOkButton"), _weaponID, GlobalVars.SOFT_COIN);
        _hardOkButton = new WeaponUpgradeOkButton(_frameView.transform.Find("HardOkButton"), _weaponID, GlobalVars.HARD_COIN);
        // Front and back title texts receive the same localised weapon title, so both layers show
        // matching text.
        CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("TitleTextFront"), LocalizationGeneralLogicData.ParseTextID(WeaponGeneralLogic.DISPLAY_TITLE[_weaponID])); 
        CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("TitleTextBack"), LocalizationGeneralLogicData.ParseTextID(WeaponGeneralLogic.DISPLAY_TITLE[_weaponID]));
        // Stars run from 1 to the weapon's total grade count. Indices up to the current grade get
        // the "up" star, the rest the "down" star. With 5 grades at grade 2, stars 1–2 are up and
        // 3–5 are down.
        for(int i = 1; i <= WeaponGeneralLogic.TOTAL_GRADE_NUM[_weaponID]; ++i){
            Transform star = null;
            if(i <= WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]) star = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.UPGRADE_STAR_UP_RESOURCE_PATH))).transform;
            else star = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.UPGRADE_STAR_DOWN_RESOURCE_PATH))).transform;
            // Parenting the stars to the frame means destroying the frame in `Destory` removes
            // them too.
            star.parent = _frameView.transform;
            // The start position and spacing are both looked up by the total star count, so rows
            // of different lengths get their own layout. The star lands at start + interval·(i−1),
            // 15 lower.
            star.position = CommonMenuUIData.UPGRADE_STAR_START_POS[WeaponGeneralLogic.TOTAL_GRADE_NUM[_weaponID]] + new Vector3(CommonMenuUIData.UPGRADE_STAR_INTERVAL[WeaponGeneralLogic.TOTAL_GRADE_NUM[_weaponID]] * (i - 1), -15, 0);
            Vector3 starPosition = star.position; starPosition.x = starPosition.x + _X_SHIFT; starPosition.y = starPosition.y + _Y_SHIFT; star.position = starPosition;
            // At the first unowned star (i = grade+1, e.g. star 3 at grade 2), an extra "up" star
            // is laid over it and flashed to preview the upgrade. No star matches when grade
            // already equals the total, and then no flasher is made.
            if(i == WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1){
                Transform star1 = null;
                star1 = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.UPGRADE_STAR_UP_RESOURCE_PATH))).transform;
                star1.parent = _frameView.transform;
                // The z of −0.01 puts the overlay in front of the "down" star at the same x/y.
                star1.position = CommonMenuUIData.UPGRADE_STAR_START_POS[WeaponGeneralLogic.TOTAL_GRADE_NUM[_weaponID]] + new Vector3(CommonMenuUIData.UPGRADE_STAR_INTERVAL[WeaponGeneralLogic.TOTAL_GRADE_NUM[_weaponID]] * (i - 1), -15, -0.01f);
                Vector3 star1Position = star1.position; star1Position.x = star1Position.x + _X_SHIFT; star1Position.y = star1Position.y + _Y_SHIFT; star1.position = star1Position;
                // The render queue is saved before the shader swap and written back after it, so
                // the new shader does not change the star's draw order relative to the frame.
                int queue = star1.renderer.material.renderQueue;
                star1.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit With Color Effect");
                star1.renderer.material.SetColor("_Emission", new Color(1f, 1f, 1f, 1f));
                star1.renderer.material.renderQueue = queue;
                // The flasher drives the first `Renderer` found on the overlay or its children and
                // runs for `STAR_FLASH_TIMES` cycles. `Core` advances it each frame.
                _starFlasher = new Flasher((Renderer)star1.GetComponentInChildren(typeof(Renderer)), CommonMenuUIData.STAR_FLASH_COLOR, CommonMenuUIData.STAR_FLASH_UP_TIME, CommonMenuUIData.STAR_FLASH_HOLD_TIME, CommonMenuUIData.STAR_FLASH_DOWN_TIME, Flasher.MAINCOLOR);
                _starFlasher.ActFlash(CommonMenuUIData.STAR_FLASH_TIMES);
            }
        }
        // Prices are indexed by the next grade (grade+1). A zero soft price means the upgrade has
        // no soft-currency option, so that button is shrunk to zero scale and deactivated.
        if(WeaponGeneralLogic.UPGRADE_PRICE_SOFT[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] != 0){
            (_frameView.transform.Find("SoftOkButton/DialogButtonText").GetComponent("TextMesh") as TextMesh).text = string.Empty + WeaponGeneralLogic.UPGRADE_PRICE_SOFT[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1];
            _frameView.transform.Find("SoftOkButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
        }
        else{
            _frameView.transform.Find("SoftOkButton").localScale = new Vector3(0, 0, 0);
            _softOkButton.UnSetActive();
        }
        (_frameView.transform.Find("HardOkButton/DialogButtonText").GetComponent("TextMesh") as TextMesh).text = string.Empty + WeaponGeneralLogic.UPGRADE_PRICE_HARD[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1];
        // The hard-currency price is always written, with no zero check unlike the soft one.
        _frameView.transform.Find("HardOkButton/DialogButtonText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
        // For shotguns A–C the shown damage is per-line damage times the weapon's shoot-line
        // count. Example: damage 10 now and 12 next with 5 lines shows "50+10".
        if(_weaponID == WeaponGeneralLogicData.SHOTGUN_C || _weaponID == WeaponGeneralLogicData.SHOTGUN_B ||
           _weaponID == WeaponGeneralLogicData.SHOTGUN_A
            ){
            // The label text is the plain damage text. The `string.Empty` concatenations leave it
            // unchanged.
            string damageToString = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DMG_TEXT_ID);
            int shootLine = 0;
            if(_weaponID == WeaponGeneralLogicData.SHOTGUN_C) shootLine = Shotgun_C_Data.SHOOT_LINE_NUM;
            else if(_weaponID == WeaponGeneralLogicData.SHOTGUN_B) shootLine = Shotgun_B_Data.SHOOT_LINE_NUM;
            else if(_weaponID == WeaponGeneralLogicData.SHOTGUN_A) shootLine = Shotgun_A_Data.SHOOT_LINE_NUM;
            damageToString = damageToString + string.Empty;
            CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"), damageToString + "");
            _frameView.transform.Find("DamageText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
            CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageFigureText"), string.Empty + WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] * shootLine + "+" + (WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] - WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]) * shootLine);
            _frameView.transform.Find("DamageFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);
        }
        else{
            // Only the label wording changes per weapon (heal, HP, percent or damage). The figure
            // row below uses the same `DISPLAY_DAMAGE` table for all of them.
            if(_weaponID == WeaponGeneralLogicData.SPRAY_A) CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.HEAL_TEXT_ID) + string.Empty);
            else if(_weaponID == WeaponGeneralLogicData.THROW_A) CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.THROW_A_HP_TEXT_ID) + string.Empty);
            else if(_weaponID == WeaponGeneralLogicData.THROW_D) CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.THROW_D_PERCENT_TEXT_ID) + string.Empty);
            else CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DMG_TEXT_ID) + string.Empty);
            _frameView.transform.Find("DamageText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
            // `THROW_D` shows both numbers as percentages. Values 20 and 25 give "20%+5%". Every
            // other weapon shows "20+5".
            if(_weaponID == WeaponGeneralLogicData.THROW_D) CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageFigureText"), string.Empty + WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] + "%+" + (WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] - WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]) + "%");
            else CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("DamageFigureText"), string.Empty + WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] + "+" + (WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] - WeaponGeneralLogic.DISPLAY_DAMAGE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]));
            _frameView.transform.Find("DamageFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);
        }
        // `THROW_A` reuses the fire-rate row for its own label, set through the damage text style.
        // The figure row stays fire rate for all weapons.
        if(_weaponID == WeaponGeneralLogicData.THROW_A) CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("FireRateText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.THROW_A_LAST_TEXT_ID) + string.Empty);
        else CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("FireRateText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SPD_TEXT_ID) + string.Empty);
        _frameView.transform.Find("FireRateText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
        // Both numbers use one decimal place. Rates 1.5 and 2.0 give "1.5+0.5".
        CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("FireRateFigureText"), string.Format("{0:f1}", WeaponGeneralLogic.DISPLAY_FIRE_RATE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]) + "+" + string.Format("{0:f1}", WeaponGeneralLogic.DISPLAY_FIRE_RATE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] - WeaponGeneralLogic.DISPLAY_FIRE_RATE[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]));
        _frameView.transform.Find("FireRateFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);
        // A current ammo value of 0 shows "--" in place of numbers. The label is written the same
        // way in both branches.
        if(WeaponGeneralLogic.DISPLAY_AMMO[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] != 0){
            CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("AmmoText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.AMMO_TEXT_ID) + string.Empty);
            _frameView.transform.Find("AmmoText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
            CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("AmmoFigureText"), string.Empty + WeaponGeneralLogic.DISPLAY_AMMO[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] + "+" + (WeaponGeneralLogic.DISPLAY_AMMO[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] - WeaponGeneralLogic.DISPLAY_AMMO[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]));
            _frameView.transform.Find("AmmoFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);
        }
        else{
            CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("AmmoText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.AMMO_TEXT_ID) + string.Empty);
            _frameView.transform.Find("AmmoText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
            CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("AmmoFigureText"), "--");
            _frameView.transform.Find("AmmoFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);
        }
        // `SHOTGUN_E` and `THROW_B` get one extra stat row. The fire-rate label and figure are
        // cloned into the ammo row's position, and every existing row moves up one slot.
        if(_weaponID == WeaponGeneralLogicData.SHOTGUN_E || _weaponID == WeaponGeneralLogicData.THROW_B){
            ((Transform)UnityEngine.Object.Instantiate(_frameView.transform.Find("FireRateText"))).name = "AddDespUpgradeText";
            // The clones are found again by their new names through a scene-wide search. They must
            // be reparented to the frame before the `_frameView.transform.Find` calls further down
            // can reach them.
            GameObject.Find("AddDespUpgradeText").transform.position = _frameView.transform.Find("AmmoText").position;
            GameObject.Find("AddDespUpgradeText").transform.parent = _frameView.transform;
            ((Transform)UnityEngine.Object.Instantiate(_frameView.transform.Find("FireRateFigureText"))).name = "AddDespFigureUpgradeText";
            GameObject.Find("AddDespFigureUpgradeText").transform.position = _frameView.transform.Find("AmmoFigureText").position;
            GameObject.Find("AddDespFigureUpgradeText").transform.parent = _frameView.transform;
            // The steps run in order. Ammo moves to fire-rate height first, then fire rate moves
            // to damage height. Damage then goes one row spacing above its old height, measured as
            // damage y minus the new ammo y, which is the old fire-rate y.
            Vector3 ammoFigurePosition = _frameView.transform.Find("AmmoFigureText").position; ammoFigurePosition.y = _frameView.transform.Find("FireRateText").position.y; _frameView.transform.Find("AmmoFigureText").position = ammoFigurePosition;
            Vector3 ammoPosition = _frameView.transform.Find("AmmoText").position; ammoPosition.y = _frameView.transform.Find("FireRateText").position.y; _frameView.transform.Find("AmmoText").position = ammoPosition;
            Vector3 fireRateFigurePosition = _frameView.transform.Find("FireRateFigureText").position; fireRateFigurePosition.y = _frameView.transform.Find("DamageText").position.y; _frameView.transform.Find("FireRateFigureText").position = fireRateFigurePosition;
            Vector3 fireRatePosition = _frameView.transform.Find("FireRateText").position; fireRatePosition.y = _frameView.transform.Find("DamageText").position.y; _frameView.transform.Find("FireRateText").position = fireRatePosition;
            // The damage figure is moved before the damage label because both use the label's
            // unmoved y. Reversing the two would push the figure up a second spacing.
            Vector3 damageFigurePosition = _frameView.transform.Find("DamageFigureText").position; damageFigurePosition.y = _frameView.transform.Find("DamageText").position.y + (_frameView.transform.Find("DamageText").position.y - _frameView.transform.Find("AmmoFigureText").position.y); _frameView.transform.Find("DamageFigureText").position = damageFigurePosition;
            Vector3 damagePosition = _frameView.transform.Find("DamageText").position; damagePosition.y = _frameView.transform.Find("DamageText").position.y + (_frameView.transform.Find("DamageText").position.y - _frameView.transform.Find("AmmoFigureText").position.y); _frameView.transform.Find("DamageText").position = damagePosition;
            if(_weaponID == WeaponGeneralLogicData.SHOTGUN_E){
                CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("AddDespUpgradeText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FREEZE_TEXT_ID) + string.Empty);
                _frameView.transform.Find("AddDespUpgradeText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
                // The extra row shows freeze time at the current and next grade, using one decimal
                // place like fire rate.
                CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("AddDespFigureUpgradeText"), string.Format("{0:f1}", Shotgun_E_Data.NPC_FREEZE_TIME[WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]) + "+" + string.Format("{0:f1}", Shotgun_E_Data.NPC_FREEZE_TIME[WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] - Shotgun_E_Data.NPC_FREEZE_TIME[WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]));
                _frameView.transform.Find("AddDespFigureUpgradeText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);
            }
            else if(_weaponID == WeaponGeneralLogicData.THROW_B){
                CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("AddDespUpgradeText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.BURN_TEXT_ID) + string.Empty);
                _frameView.transform.Find("AddDespUpgradeText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
                // The extra row shows the fire duration from `Throw_B_Data` in the same
                // one-decimal "current+gain" form.
                CommonMenuUIData.SetupSpeedTextDirectly(_frameView.transform.Find("AddDespFigureUpgradeText"), string.Format("{0:f1}", Throw_B_Data.FIRE_EXITS_TIME[WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]) + "+" + string.Format("{0:f1}", Throw_B_Data.FIRE_EXITS_TIME[WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] - Throw_B_Data.FIRE_EXITS_TIME[WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]));
                _frameView.transform.Find("AddDespFigureUpgradeText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_2);
            }
        }
        // The power label uses the ammo text style with blue colours, not the pink used by the
        // stat rows.
        CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("PowerText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.POWER_TEXT_ID) + string.Empty);
        _frameView.transform.Find("PowerText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
        string powerToString = null;
        // A current power of −1 shows "--". Otherwise it shows "current+gain" like the other rows.
        if(WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] == -1) powerToString = "--";
        else powerToString = string.Empty + WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]] + "+" + (WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID] + 1] - WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]);
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(_frameView.transform.Find("PowerFigureText"), powerToString);
        // Long power strings are shrunk to fit. Lengths 6–7 scale to 0.75 and 8 or more to 0.7.
        // "1200+300" is 8 characters, so it becomes 0.7. The scale multiplies the existing one.
        if(powerToString.Length > 5 && powerToString.Length < 8) _frameView.transform.Find("PowerFigureText").localScale = _frameView.transform.Find("PowerFigureText").localScale * 0.75f;
        else if(powerToString.Length > 7) _frameView.transform.Find("PowerFigureText").localScale = _frameView.transform.Find("PowerFigureText").localScale * 0.7f;
        _frameView.transform.Find("PowerFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_2);
        // A bubble is created only when the description lookup returns something other than the
        // null-text token. Its world position depends on the screen mode.
        string hintToString = LocalizationGeneralLogicData.GetTextByID(WeaponGeneralLogicData.WEAPON_DESCRIPTION_TEXT_ID[_weaponID]);
        if(hintToString != LocalizationGeneralLogicData.NULL_TEXT_TOKEN){
            _hintBubble = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(CommonMenuUIData.HINT_BUBBLE_RESOURCE_PATH)));
            // The bubble is not parented to the frame, which is why `Destory` destroys it
            // separately.
            _hintBubble.name = "HintBubble"; CommonMenuUIData.SetupSkillDescriptionTextDirectly(_hintBubble.transform.Find("DescriptionText"), LocalizationGeneralLogicData.GetTextByID(WeaponGeneralLogicData.WEAPON_DESCRIPTION_TEXT_ID[_weaponID]));
            if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)_hintBubble.transform.position = new Vector3(-280, -124, -1.5f);
            else if(GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE) _hintBubble.transform.position = new Vector3(-365, -108, -1.5f);
            else _hintBubble.transform.position = new Vector3(-278, -108, -1.5f);
        }
        else _hintBubble = null;
        if(_hintBubble != null){
            // English text gets its own layout inside the bubble. It moves 7 left and 15 up, uses
            // a fixed scale of 7 and tighter line spacing.
            if(GlobalVars.GAME_LANGUAGE == GlobalVars.LANGUAGE_EN){
                Vector3 descriptionPosition = _hintBubble.transform.Find("DescriptionText").localPosition; descriptionPosition.x = (descriptionPosition.x - 7); _hintBubble.transform.Find("DescriptionText").localPosition = descriptionPosition;
                descriptionPosition = _hintBubble.transform.Find("DescriptionText").localPosition; descriptionPosition.y = (descriptionPosition.y + 15); _hintBubble.transform.Find("DescriptionText").localPosition = descriptionPosition;
                _hintBubble.transform.Find("DescriptionText").localScale = Vector3.one * 7f;
                (_hintBubble.transform.Find("DescriptionText").GetComponent("TextMesh") as TextMesh).lineSpacing = 0.8f;
            }
        }
    }

    /// <summary>
    /// Returns the weapon id given to the constructor.
    /// </summary>
    public virtual int GetWeaponID(){ return _weaponID; }

    /// <summary>
    /// Destroys the bubble (when present), the frame and the icon. Stars and cloned rows are
    /// children of the frame and go with it.
    /// </summary>
    public virtual void Destory()
    {
        if(_hintBubble != null) UnityEngine.Object.Destroy(_hintBubble);
        UnityEngine.Object.Destroy(_frameView);
        UnityEngine.Object.Destroy(_weaponIcon);
    }

    /// <summary>
    /// Meant to run once per frame. Nothing happens while an object named "ChargeDialog" exists.
    /// Each run reads the shared tutorial status to decide what runs.
    /// </summary>
    public virtual void Core()
    {
        if(GameObject.Find("ChargeDialog") != null) return;
        int tutorialStatus = MonoStoreTab.TUTORIAL_STATUS;
        // After the tutorial, the buttons and flasher update and taps are checked. At tutorial
        // step 6 only the updates run, and any other status does nothing.
        if(tutorialStatus == MonoStoreTab.TUTORIAL_PASS){
            _softOkButton.Core(); _hardOkButton.Core(); _starFlasher.Core();
            if(Input.touchCount != 0){
                // Only the most recent touch is checked.
                Touch ouch = Input.GetTouch(Input.touchCount - 1);
                // Pixel coordinates are divided by screen size so they compare directly with the
                // edge fractions from the constructor.
                float x = ouch.position.x / Screen.width, y = ouch.position.y / Screen.height;
                if(x <= _right && x >= _left && y <= _top && y >= _bottom){
                    // A touch that begins inside the frame rectangle but on neither button hides
                    // the dialog. Touches outside the rectangle are ignored.
                    if(!_softOkButton.TestInRange() && !_hardOkButton.TestInRange() && ouch.phase == TouchPhase.Began) NoticeHide();
                }
            }
        }
        else if(tutorialStatus == MonoStoreTab.TUTORIAL_STEP_6){
            _softOkButton.Core(); _hardOkButton.Core(); _starFlasher.Core();
        }
    }

    /// <summary>
    /// Plays the UI back sound, asks the weapon scroller to hide the upgrade dialog, then reselects
    /// this weapon in the scroller with `false` as its second argument.
    /// </summary>
    void NoticeHide()
    {
        ((MonoStoreTab)((GameObject)GameObject.Find("StoreTab")).GetComponent(typeof(MonoStoreTab))).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
        ((MonoWeaponScroller)((GameObject)GameObject.Find("WeaponScroller")).GetComponent(typeof(MonoWeaponScroller))).HideUpgradeDialog();
        ((MonoWeaponScroller)((GameObject)GameObject.Find("WeaponScroller")).GetComponent(typeof(MonoWeaponScroller))).SelectWeapon(_weaponID, false);
    }
}
