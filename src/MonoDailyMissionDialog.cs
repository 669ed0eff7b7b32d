/*
 * Daily-mission dialog. Awake centres the dialog, precomputes its screen rectangle as fractions of
 * the screen, and fills its texts through InitStatus, which also creates the OK button. Update
 * drives that button every frame and closes the dialog when a new touch lands inside the rectangle
 * but off the button. Close and the button share the same claim-award steps, but Close destroys
 * the dialog even when missions remain.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MonoDailyMissionDialog : MonoBehaviour
{
    [NonSerialized]
    private static int _WIDTH = 564;
    [NonSerialized]
    private static int _HEIGHT = 408;
    /// <summary>
    /// Dialog edges as fractions of screen height (top/bottom) and width (left/right). Update
    /// compares them with touch positions divided by Screen size.
    /// </summary>
    protected float _top;
    protected float _bottom;
    protected float _left;
    protected float _right;
    private DailyMissionOkButton _okButton;
    public virtual void Awake()
    {
        // Position is a struct copy, so each axis is read, changed and written back. The end
        // result is (0, 0, -1.9).
        Vector3 position = transform.position;
        position.x = 0;
        transform.position = position;
        position = transform.position;
        position.y = 0;
        transform.position = position;
        position = transform.position;
        position.z = -1.9f;
        transform.position = position;
        // Treats world units as pixels, with the origin at screen centre. For a 768-high screen at
        // y = 0: top = (384 + 0 + 204) / 768 ≈ 0.766 and bottom = 180 / 768 ≈ 0.234. For width
        // 1024: left = 230 / 1024 ≈ 0.225 and right ≈ 0.775.
        _top = ((GlobalVars.GetScreenHeight() / 2) + ((((Vector3)transform.position).y + (_HEIGHT / 2)))) / GlobalVars.GetScreenHeight();
        _bottom = ((GlobalVars.GetScreenHeight() / 2) + ((((Vector3)transform.position).y - (_HEIGHT / 2)))) / GlobalVars.GetScreenHeight();
        _left = ((GlobalVars.GetScreenWidth() / 2) + ((((Vector3)transform.position).x - (_WIDTH / 2)))) / GlobalVars.GetScreenWidth();
        _right = ((GlobalVars.GetScreenWidth() / 2) + ((((Vector3)transform.position).x + (_WIDTH / 2)))) / GlobalVars.GetScreenWidth();
        InitStatus();
        PvPGeneralLogic.SetWin(false);
    }
    public virtual void InitStatus()
    {
        CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("TitleText"), CommonMenuUIData.NETWORK_DAILY_MISSION_TITLE_TEXT_ID);
        Regex pattern = null;
        // Every occurrence of a '#n' placeholder is replaced by the string form of a value. The
        // arrays are indexed by the overall daily-mission progress, so a table entry of 3 turns
        // '#1' into '3'.
        string tempString = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_DAILY_MISSION_TEXT_ID);
        pattern = new Regex("#1");
        if (pattern.IsMatch(tempString))
            tempString = pattern.Replace(tempString, RuntimeServices.op_Addition(string.Empty, PvPGeneralLogicData.DAILY_MISSION_GAME_TIME_NUM[PvPGeneralLogic.GetDailyMissionOverallProgress()]));
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(transform.Find("MissionText"), tempString);
        string tempString2 = null;
        // In both templates, #1 is the award amount, #2 the progress on the current mission, and
        // #3 the number of games required.
        if (PvPGeneralLogic.IsCurrentDailyMissionFinished())
            tempString2 = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_DAILY_BONUS_FINISHED_TEXT_ID);
        else tempString2 = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.NETWORK_DAILY_BONUS_NOT_FINISHED_TEXT_ID);
        pattern = new Regex("#1");
        if (pattern.IsMatch(tempString2))
            tempString2 = pattern.Replace(tempString2, RuntimeServices.op_Addition(string.Empty, PvPGeneralLogicData.DAILY_MISSION_AWARD_NUM[PvPGeneralLogic.GetDailyMissionOverallProgress()]));
        pattern = new Regex("#2");
        if (pattern.IsMatch(tempString2))
            tempString2 = pattern.Replace(tempString2, RuntimeServices.op_Addition(string.Empty, PvPGeneralLogic.GetDailyMissionSingleProgress()));
        pattern = new Regex("#3");
        if (pattern.IsMatch(tempString2))
            tempString2 = pattern.Replace(tempString2, RuntimeServices.op_Addition(string.Empty, PvPGeneralLogicData.DAILY_MISSION_GAME_TIME_NUM[PvPGeneralLogic.GetDailyMissionOverallProgress()]));
        CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(transform.Find("BonusText"), tempString2);
        // Recreated on every call so its label matches the current mission state.
        _okButton = new DailyMissionOkButton(transform.Find("OKButton"));
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        (_okButton).Core();
        if (Input.touchCount != 0)
        {
            // Only the most recent touch is tested.
            Touch touch = Input.GetTouch(Input.touchCount - 1);
            float normX = touch.position.x / Screen.width;
            float normY = touch.position.y / Screen.height;
            // Touches outside the dialog are ignored. A touch that begins inside it but off the OK
            // button closes it.
            if ((((((normX <= _right && normX >= _left) && normY <= _top) && normY >= _bottom) && !((_okButton).TestInRange())) && touch.phase == TouchPhase.Began))
                Close();
        }
    }
    private void Close()
    {
        if (PvPGeneralLogic.IsCurrentDailyMissionFinished())
        {
            PvPGeneralLogic.TakeCurrentDailyMissionAward();
            PvPGeneralLogic.SetWin(false);
            if (GameObject.Find("MultiPlayerGameLobbyManager") != null)
                ((MonoMultiPlayerGameLobbyManager)GameObject.Find("MultiPlayerGameLobbyManager").GetComponent(typeof(MonoMultiPlayerGameLobbyManager))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
        }
        Destroy();
    }
    public virtual void Destroy()
    {
        Destroy(gameObject);
    }
}
