/*
 * Handles the play button in a level dialog on the map. A tap passes the level's stamina cost to
 * PlayerGeneralLogic.UseStamina and branches on its result. On success it hides the dialog, stores
 * the level ID, type and cost in LevelGeneralLogic_V4, calls DestroyBGM and MarkPosition, plays
 * one of three enter sounds, sets the game level scene as next and then asks the map to
 * JumpTolevel. On failure it shows the stamina UI's low effect and closes the dialog.
 */
using UnityEngine;

[System.Serializable]
public class AcceptButton : SimpleRectButtonBase
	{
	private int _levelID;
	
	private int _levelType;
	
	private int _staminaCost;
	
	/// <summary>
	/// The view must hold DialogButtonUp, DialogButtonDown and DialogText children, and the static
	/// 233 by 100 size is passed to the base.
	/// </summary>
	public AcceptButton(Transform buttonView, int levelID, int levelType, int staminaCost) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
	{
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.LEVEL_PLAY_TEXT_ID);
		_levelID = levelID;
		_levelType = levelType;
		_staminaCost = staminaCost;
	}
	
	[System.NonSerialized]
	private static int _WIDTH = 233;
	
	[System.NonSerialized]
	private static int _HEIGHT = 100;
	
	//MAkesure we always set level MetaData, otherwise we might enter the same level multiple times and this will cosume extra stamena
	public override void OnActiveHandler()
	{							
		// Taps are ignored while Unity is still loading a level.
		if(Application.isLoadingLevel)
		{
			return;
		}
		
		if(PlayerGeneralLogic.UseStamina(_staminaCost))
		{
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).HideDialog();
			LevelGeneralLogic_V4.SetLevelIDAndTypeAndStamina(_levelID, _levelType, _staminaCost);
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().DestroyBGM();
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).MarkPosition();
			
			// Random.value lies in 0 to 1 inclusive, so this is 0, 1 or 2, and 3 only when it
			// returns exactly 1, which the else branch also takes. For example, 0.5 gives 1 and
			// the second sound.
			int play_sound = (int) (UnityEngine.Random.value*3);
			if(play_sound == 0)
			{
				((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByIDNotDestroyWhenLoad(AudioData.UI_ENTER_LEVEL_1_SOUND_ID);
			}
			else if(play_sound == 1)
			{
				((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByIDNotDestroyWhenLoad(AudioData.UI_ENTER_LEVEL_2_SOUND_ID);
			}
			else
			{
				((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByIDNotDestroyWhenLoad(AudioData.UI_ENTER_LEVEL_3_SOUND_ID);
			}
			
			SceneGeneralLogic.SetNextScene(SceneGeneralLogicData.GAME_LEVEL_SCENE);
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).JumpTolevel(_staminaCost);
		}
		else
		{
			((MonoStaminaUI)(GameObject.Find("StaminaUI_V2").GetComponent(typeof(MonoStaminaUI)))).ShowLowEffect();
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).HideDialog();
		}
	}
	
	public override void OnDownHandler()
	{
		((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
