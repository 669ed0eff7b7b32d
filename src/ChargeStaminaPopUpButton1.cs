/*
 * A pop-up button that buys the first stamina charge option. A free charge is used if any remain;
 * otherwise the player pays hard coins, and if they can't pay, the charge dialog opens instead.
 * The constructor labels the button with either the localized free text or the coin price.
 * OnActiveHandler spends the charge or coins, grants stamina, logs a consume event and plays
 * feedback. It then destroys the ChargeStaminaDialog object in every branch except full stamina.
 * OnDownHandler only plays a click sound.
 */
using UnityEngine;
using System;

[Serializable]public class ChargeStaminaPopUpButton1 : SimpleRectButtonBase {
	[NonSerialized]static int _WIDTH = 233;
	[NonSerialized]static int _HEIGHT = 100;

	public ChargeStaminaPopUpButton1(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), ChargeStaminaPopUpButton1._WIDTH, ChargeStaminaPopUpButton1._HEIGHT){
		// The free-charge check runs only here in the constructor, so the label does not change if
		// the free count runs out while the dialog stays open.
		if(PlayerGeneralLogic.GetStaminaFreeTimeLeft() > 0){
			CommonMenuUIData.SetupStoreFrameTitleBackTextDirectly(buttonView.Find("DialogText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FREE_TEXT_ID));
			// Hides the P007 child by scaling it to zero rather than deactivating it.
			buttonView.Find("P007").localScale=Vector3.zero;
		}	
		else
			((TextMesh)buttonView.Find("DialogText").GetComponent(typeof(TextMesh)) as TextMesh).text=""+PlayerGeneralLogicData.STAMINIA_COST_NUM_1;
		((TextMesh)buttonView.Find("DialogText").GetComponent(typeof(TextMesh)) as TextMesh).renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
	}

	public override void OnActiveHandler(){
		// At full stamina the press does nothing and the dialog stays open, because this early
		// return also skips the Destroy call at the end.
		if(PlayerGeneralLogic.GetStamina() == PlayerGeneralLogic.GetStaminaMaxValue())
			return;
		else if(PlayerGeneralLogic.GetStaminaFreeTimeLeft() > 0){
			// Free charges are checked before coins, so a player who has both pays nothing.
			PlayerGeneralLogic.DecreaseStaminaFreeTimeLeft();
			PlayerGeneralLogic.IncreaseStamina(PlayerGeneralLogicData.STAMINIA_CHARGE_NUM_1);
			// The free path passes 0 as the last argument, where the paid path below passes the
			// coin cost.
			DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.STAMINA_CONSUME_TYPE, 1, 0, 0));
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
			((MonoStaminaUI)GameObject.Find("StaminaUI_V2").GetComponent(typeof(MonoStaminaUI))).ShowChargeEffect(PlayerGeneralLogicData.STAMINIA_CHARGE_NUM_1);
		}
		else if(PlayerGeneralLogic.GetHardCoinNum() >= PlayerGeneralLogicData.STAMINIA_COST_NUM_1){
			// Coins are taken before stamina is added. When coins fall short, the final branch
			// opens the charge dialog with the back sound instead of buying.
			PlayerGeneralLogic.DecreaseHardCoinNum(PlayerGeneralLogicData.STAMINIA_COST_NUM_1);
			PlayerGeneralLogic.IncreaseStamina(PlayerGeneralLogicData.STAMINIA_CHARGE_NUM_1);
			DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.STAMINA_CONSUME_TYPE, 1, 0, PlayerGeneralLogicData.STAMINIA_COST_NUM_1));
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
			((MonoStaminaUI)GameObject.Find("StaminaUI_V2").GetComponent(typeof(MonoStaminaUI))).ShowChargeEffect(PlayerGeneralLogicData.STAMINIA_CHARGE_NUM_1);
		}
		else
		{
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).PopUpChargeDialog(true);
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		}
		((MonoChargeStaminaDialog)GameObject.Find("ChargeStaminaDialog").GetComponent(typeof(MonoChargeStaminaDialog))).Destroy();
	}

	/// <summary>
	/// Press-down plays the click sound, separate from the buy sound played on activation.
	/// </summary>
	public override void OnDownHandler(){
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
