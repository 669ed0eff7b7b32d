/*
 * The map's achievement button: Start wraps the object's children in an AchieveButton, and each
 * Update first sets the attention mark from AchivementGeneralLogic.HasNewAchiveUnlocked, then runs
 * the button's Core only when none of the listed dialogs is open and the map is not freezing its
 * buttons. A press plays the click sound and calls the map's MarkPosition; activation keeps the
 * BGM, shows the loading wheel and loads the achievement scene for the screen mode.
 */
using UnityEngine;
using System;

/// <summary>
/// The map's achievement button: opens the achievement screen, and shows its attention mark while
/// an achievement has been unlocked since the screen was last visited (the screen clears it).
/// </summary>
[System.Serializable]
public class MonoAchieveButton : MonoBehaviour
{
	private AchieveButton _achieveButton = null;
	
	public virtual void Start()
	{
		_achieveButton = new AchieveButton(transform);
	}
	
	public virtual void Update()
	{
		// Scale one shows the mark and zero hides it; the child is looked up by name every frame.
		if (AchivementGeneralLogic.HasNewAchiveUnlocked())
			transform.Find("AttentionMark").localScale = Vector3.one;
		else
			transform.Find("AttentionMark").localScale = Vector3.zero;
		
		// The mark above is updated even while one of these dialogs is open; only the button's
		// Core is skipped.
		if (GameObject.FindWithTag("ChargeStaminaDialog") != null || GameObject.FindWithTag("ChargeDialog") != null 
				|| GameObject.FindWithTag("SetupDialog") != null || GameObject.FindWithTag("LevelUpDialog") != null 
					|| GameObject.FindWithTag("LevelDialogFrame") != null || GameObject.FindWithTag("DailyAwardDialog") != null
						|| GameObject.FindWithTag("DailyBonusDialog") != null)
			return;
		
		if (!((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsFreezeAllButtons())
			_achieveButton.Core();
	}
	
	public virtual AchieveButton GetAchieveButton()
	{
		return _achieveButton;
	}
	
	/// <summary>
	/// The button itself, on the AchieveButtonUp and AchieveButtonDown children.
	/// </summary>
	[System.Serializable]
	public class AchieveButton : SimpleRectButtonBase
	{
		[System.NonSerialized]
		private static int _WIDTH = 130;
		[System.NonSerialized]
		private static int _HEIGHT = 90;
		
		public AchieveButton(Transform buttonView) : base(buttonView.Find("AchieveButtonUp"), buttonView.Find("AchieveButtonDown"), _WIDTH, _HEIGHT)
		{
		}
		
		public override void OnActiveHandler()
		{
			// Returning here while a scene loads keeps a second load from being started.
			if (Application.isLoadingLevel)
				return;
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().KeepBGM();
			LoadingWheel.Show();
			// Any screen mode other than iPad or iPhone 5 gets ACHIEVE_MENU.
			if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
				Application.LoadLevelAsync(SceneGeneralLogicData.ACHIEVE_MENU_IPAD);
			else if (GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE)
				Application.LoadLevelAsync(SceneGeneralLogicData.ACHIEVE_MENU_IPHONE_5);
			else
				Application.LoadLevelAsync(SceneGeneralLogicData.ACHIEVE_MENU);
		}
		
		public override void OnDownHandler()
		{
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).MarkPosition();
		}
	}
}
