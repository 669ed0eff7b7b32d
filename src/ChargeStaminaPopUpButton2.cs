/*
 * A pop-up button for the second stamina charge option, which is always paid in hard coins. The
 * constructor writes the coin price into the DialogText mesh and colors it black. OnActiveHandler
 * buys STAMINIA_CHARGE_NUM_2 stamina when the player has enough coins, or opens the charge dialog
 * when they don't, and then destroys the ChargeStaminaDialog object. Unlike the first option,
 * there is no free-charge branch.
 */
using UnityEngine;
using System;

[Serializable]public class ChargeStaminaPopUpButton2 : SimpleRectButtonBase {
	[NonSerialized]static int _WIDTH = 233;
	[NonSerialized]static int _HEIGHT = 100;

	public ChargeStaminaPopUpButton2(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), ChargeStaminaPopUpButton2._WIDTH, ChargeStaminaPopUpButton2._HEIGHT){
		((TextMesh)buttonView.Find("DialogText").GetComponent(typeof(TextMesh)) as TextMesh).text=""+PlayerGeneralLogicData.STAMINIA_COST_NUM_2;
		((TextMesh)buttonView.Find("DialogText").GetComponent(typeof(TextMesh)) as TextMesh).renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
	}

	public override void OnActiveHandler(){
		// Full stamina returns before the Destroy call, so nothing is spent and the dialog stays
		// open.
		if(PlayerGeneralLogic.GetStamina() == PlayerGeneralLogic.GetStaminaMaxValue())
			return;
		// A coin count equal to the cost is enough, leaving zero coins after the purchase.
		if(PlayerGeneralLogic.GetHardCoinNum() >= PlayerGeneralLogicData.STAMINIA_COST_NUM_2){
			PlayerGeneralLogic.DecreaseHardCoinNum(PlayerGeneralLogicData.STAMINIA_COST_NUM_2);
			PlayerGeneralLogic.IncreaseStamina(PlayerGeneralLogicData.STAMINIA_CHARGE_NUM_2);
			// The second argument 2 marks this option in the consume event, where the first button
			// passes 1.
			DataCollectManager.AddEvent(DCEvent.GenerateConsumeEvent(ConsumeGeneralLogicData.STAMINA_CONSUME_TYPE, 2, 0, PlayerGeneralLogicData.STAMINIA_COST_NUM_2));
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
			((MonoStaminaUI)GameObject.Find("StaminaUI_V2").GetComponent(typeof(MonoStaminaUI))).ShowChargeEffect(PlayerGeneralLogicData.STAMINIA_CHARGE_NUM_2);
		}
		else
		{
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).PopUpChargeDialog(true);
			((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		}
		((MonoChargeStaminaDialog)GameObject.Find("ChargeStaminaDialog").GetComponent(typeof(MonoChargeStaminaDialog))).Destroy();
	}

	public override void OnDownHandler(){
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
