/*
 * A 120 by 120 map button that opens a web view listing more games, passing the user ID, game
 * version string and build branch. Its Core runs the base button logic only while the map reports
 * it is in active range. Its hit area is recomputed from where the camera projects the button onto
 * the screen.
 */
using UnityEngine;
using System;

[Serializable]
public class MoreGameButton : SimpleRectButtonBase
{
    protected GameObject _buttonView;

    [NonSerialized] public static Vector3 LEVEL_BTN_ON_MAP_LOCAL_SCALE = new Vector3(1.15f,1.15f,1.15f);
 
    [NonSerialized] static int _WIDTH = 120;
    [NonSerialized] static int _HEIGHT = 120;

    /// <summary>
    /// A map icon with BtnUp and BtnDown.
    /// </summary>
    public MoreGameButton(GameObject buttonView) : base(buttonView.transform.Find("BtnUp"), buttonView.transform.Find("BtnDown"), _WIDTH, _HEIGHT)
    {
        _buttonView = buttonView;
    }

    public override void OnActiveHandler()
    {
        CommonMenuUIData.ShowWebview(MapGeneralLogic_V4.MOREGAMES_VIEW, PlayerGeneralLogic.GetUserID()+"", GlobalVars.GetGameVersionString(), GlobalVars.BUILD_BRANCH);
    }

    public override void OnDownHandler()
    {
        ((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
    }

    public override void Core()
    {
        if (((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsInActiveRange())
            base.Core();
    }

    /// <summary>
    /// The centre comes from projecting _buttonUp through BasicCamera and dividing by the screen's
    /// pixel size. Half the button size, divided by the GlobalVars screen size, is then added or
    /// subtracted to give bounds as screen fractions.
    /// </summary>
    protected override void CalibrateRange()
    {
        Camera _camera = (Camera)GameObject.Find("BasicCamera").GetComponent(typeof(Camera));

        Vector3 screenPoint = _camera.WorldToScreenPoint(_buttonUp.position);

        _top = screenPoint.y / Screen.height + _height/2 / GlobalVars.GetScreenHeight();
        _bottom = screenPoint.y / Screen.height - _height/2 / GlobalVars.GetScreenHeight();
        _left = screenPoint.x / Screen.width - _width / 2 / GlobalVars.GetScreenWidth();
        _right = screenPoint.x / Screen.width + _width / 2 / GlobalVars.GetScreenWidth();
    }

    public virtual void Destory()
    {
        GameObject.Destroy(_buttonView);
    }
}
