/*
 * Handles a locked map area icon. While the player's EXP level is below the stage unlock level, a
 * press plays the click sound and a tap asks the map to show the unlock tutorial for that level.
 * Once that level is reached, both do nothing. Core passes input to the base button only while the
 * map is in active range, and CalibrateRange places the hit box around BtnUp's projected screen
 * position.
 */
using UnityEngine;

[System.Serializable]
public class LevelLockButton : SimpleRectButtonBase
{
	[System.NonSerialized]
	public static Vector3 LEVEL_BTN_ON_MAP_LOCAL_SCALE = new Vector3(1.3f, 1.3f, 1.3f);

	[System.NonSerialized]
	private static int _WIDTH = 120;
	
	[System.NonSerialized]
	private static int _HEIGHT = 120;
	
	private GameObject _buttonView;
	
	private int _stageUnlockLevel;
	
	/// <summary>
	/// A map icon that stays locked until the player reaches stageUnlockLevel.
	/// </summary>
	public LevelLockButton(GameObject buttonView, int stageUnlockLevel) : base(buttonView.transform.Find("BtnUp"), buttonView.transform.Find("BtnDown"), _WIDTH, _HEIGHT)
	{
		_buttonView = buttonView;
		_stageUnlockLevel = stageUnlockLevel;
	}
	
	public override void OnActiveHandler()
	{		
		// The comparison is strict, so at exactly the unlock level the tap is ignored.
		if(PlayerGeneralLogic.GetEXPLevel() < _stageUnlockLevel)
		{
			((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).ShowUnlockMapAreaTutorial(_stageUnlockLevel);
		}
	}
	
	public override void OnDownHandler()
	{
		if(PlayerGeneralLogic.GetEXPLevel() < _stageUnlockLevel)
		{
			((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
		}
	}
	
	public override void Core()
	{
		if(((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).IsInActiveRange())
		{
			base.Core();
		}
	}
	
	public virtual void Destory()
	{
		Object.Destroy(_buttonView);
	}
	
	protected override void CalibrateRange()
	{
		// Same projection as the level icon: the BasicCamera screen position over the Screen size,
		// widened by half the 120 size over GlobalVars' screen size.
		Camera basic_camera = (Camera)(GameObject.Find("BasicCamera").GetComponent(typeof(Camera)));
		Vector3 buttonTrueScreenPos = basic_camera.WorldToScreenPoint(_buttonUp.position);
        
        _top = buttonTrueScreenPos.y / Screen.height + _height/2/GlobalVars.GetScreenHeight();
        _bottom = buttonTrueScreenPos.y / Screen.height - _height/2/GlobalVars.GetScreenHeight();
        _left = buttonTrueScreenPos.x / Screen.width - _width/2/GlobalVars.GetScreenWidth();
        _right = buttonTrueScreenPos.x / Screen.width + _width/2/GlobalVars.GetScreenWidth();
	}
}
