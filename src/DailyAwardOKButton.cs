/*
 * The daily award dialog's take button, which grants the reward for the current streak day and
 * closes the dialog. OnActiveHandler counts the award days and stores them with the server time
 * read from LanraRaGameData. It then logs the award event and uses days as a 1-based index into
 * the award type and amount tables. The type decides whether hard coins, soft coins or free
 * revives are added, and any other type throws.
 */
using UnityEngine;
using System;

[Serializable]public class DailyAwardOKButton : SimpleRectButtonBase {
	[NonSerialized]static int _WIDTH = 233;
	[NonSerialized]static int _HEIGHT = 100;

	public DailyAwardOKButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), DailyAwardOKButton._WIDTH, DailyAwardOKButton._HEIGHT){
		CommonMenuUIData.SetupStoreButtonText(buttonView.Find("DialogText"), CommonMenuUIData.TAKE_BUTTON_TEXT_ID);
	}

	public override void OnActiveHandler(){
		int days = DailyAwardGeneralLogic.CountAwardDays();
		// DateTime.Parse throws if the stored ServerTime string is null or malformed. Because the
		// parse comes before the two setters, a failure leaves the saved award state unchanged.
		DateTime serverTime = DateTime.Parse(LanraRaGameData.GetInstance().GetString("ServerTime"));
		DailyAwardGeneralLogic.SetGetAwardDays(days);
		DailyAwardGeneralLogic.SetLastGetAwardTime(serverTime);
		
		DataCollectManager.AddEvent(DCEvent.GenerateDailyAwardEvent(days));
		
		// days is 1-based, so day 1 reads index 0. CountAwardDays must return at least 1 and no
		// more than the table length.
		int type = DailyAwardGeneralLogicData.DAILY_AWARD_TYPE[days - 1];
		if(type == DailyAwardGeneralLogicData.HARD_COIN_AWARD)
			PlayerGeneralLogic.IncreaseHardCoinNum(DailyAwardGeneralLogicData.DAILY_AWARD_CONTENT[days - 1]);
		else if(type == DailyAwardGeneralLogicData.SOFT_COIN_AWARD)
			PlayerGeneralLogic.IncreaseSoftCoinNum(DailyAwardGeneralLogicData.DAILY_AWARD_CONTENT[days - 1]);
		else if(type == DailyAwardGeneralLogicData.REVIVE_AWARD)
			PossiveGeneralLogic.IncreaseReviveFreeTimeLeft(DailyAwardGeneralLogicData.DAILY_AWARD_CONTENT[days - 1]);
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		((MonoDailyAwardDialog)GameObject.FindWithTag("DailyAwardDialog").GetComponent(typeof(MonoDailyAwardDialog))).Destroy();
	}

	/// <summary>
	/// On this button the buy sound plays on press-down, not on activation.
	/// </summary>
	public override void OnDownHandler(){
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
	}
}
