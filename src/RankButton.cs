/*
 * Opens the leaderboard web view on a tap, passing the player's user ID as a string, the game
 * version string and the build branch. A press plays the map's click sound.
 */
using UnityEngine;

[System.Serializable]
public class RankButton : SimpleRectButtonBase {
	public RankButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
	{
		// Labels the button with the infinite-mode rank text, using the shared 233 by 100 dialog
		// button size.
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.INFINITE_RANK_TEXT_ID);
	}
	
	[System.NonSerialized]
	private static int _WIDTH = 233;
	
	[System.NonSerialized]
	private static int _HEIGHT = 100;
	
	public override void OnActiveHandler()
	{
		CommonMenuUIData.ShowWebview(MapGeneralLogic_V4.LEADERBOARD_VIEW, PlayerGeneralLogic.GetUserID().ToString(), GlobalVars.GetGameVersionString(), GlobalVars.BUILD_BRANCH);
	}
	
	public override void OnDownHandler()
	{
		((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
