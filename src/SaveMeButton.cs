/*
 * Revive button inside the save-me prompt. The constructor decides whether the revive is free,
 * from a buff life or remaining free revives, and labels the price. Activation then revives, pays
 * or opens the charge dialog, and always sends the prompt sliding down.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveMeButton : SimpleRectButtonBase
{
	
	[NonSerialized]
	private static int _WIDTH = 350;
	
	[NonSerialized]
	private static int _HEIGHT = 250;

	[NonSerialized]
	private bool _buffLifeUsed = false;

	public SaveMeButton(Transform buttonView) : 
			base(buttonView.Find("ButtonUp"), buttonView.Find("ButtonDown"), _WIDTH, _HEIGHT)
	{
		CommonMenuUIData.SetupSpeedTextDirectly(buttonView.Find("SaveMeText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.SAVEME_TEXT_ID));
		buttonView.Find("SaveMeText").renderer.material.SetColor("_Color", CommonMenuUIData.BLACK_COLOR_1);
		// Called once at construction, so the buff-life decision is made when the prompt appears,
		// not when it is pressed.
		_buffLifeUsed = MonoBasicLevel.levelManager.GetPlayer().TryUseBuffLife();
		if (_buffLifeUsed || PossiveGeneralLogic.GetReviveFreeTimeLeft() > 0)
		{
			CommonMenuUIData.SetupSpeedTextDirectly(buttonView.Find("PriceText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.FREE_TEXT_ID));
			// A free revive hides the coin icon and sets the price text's world x to 34.
			int tmpxPos = 34;
			Vector3 tmpPos3;
			tmpPos3 = buttonView.Find("PriceText").transform.position;
			tmpPos3.x = tmpxPos;
			buttonView.Find("PriceText").transform.position = tmpPos3;
			buttonView.Find("HardCoinICon").localScale = Vector3.zero;
		}
		else
		{
			// The cost comes from GET_REVIVE_COST_HARDCOIN using the player's revive count.
			CommonMenuUIData.SetupSpeedTextDirectly(buttonView.Find("PriceText"), string.Empty
				 + PossiveGeneralLogicData.GET_REVIVE_COST_HARDCOIN(MonoBasicLevel.levelManager.GetPlayer().GetReviveTime()));
		}
		buttonView.Find("PriceText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
	}

	public override void Core( )
	{
		base.Core();
	}
	
	public override void OnActiveHandler()
	{
		if (_buffLifeUsed)
		{
			// Cleared so a later activation cannot reuse the same buff life.
			_buffLifeUsed = false;
			MonoBasicLevel.levelManager.GetPlayer().PlayRevive(true);
		}
		else if (PossiveGeneralLogic.GetReviveFreeTimeLeft() > 0)
		{
			// A free revive decrements the counter before buying at cost 0; the revive plays only
			// if that purchase succeeds.
			PossiveGeneralLogic.DecreaseReviveFreeTimeLeft();
			if (PossiveGeneralLogic.TryToBuyRevive(0))
			{
				MonoBasicLevel.levelManager.GetPlayer().PlayRevive(true);
			}
		}
		else
		{
			if (PossiveGeneralLogic.TryToBuyRevive(PossiveGeneralLogicData.GET_REVIVE_COST_HARDCOIN(MonoBasicLevel.levelManager.GetPlayer().GetReviveTime())))
			{
				MonoBasicLevel.levelManager.GetPlayer().PlayRevive(false);
			}
			else
			{
				// When the paid purchase fails, the charge dialog is opened and the level is
				// paused instead.
				MonoBasicLevel.levelManager.GetInLevelUIManager().PauseForCharge();
				MonoBasicLevel.levelManager.LevelToPause();
			}
		}
		((MonoSaveMeButton)GameObject.Find("SaveMeButton").GetComponent(typeof(MonoSaveMeButton))).ToDownStatus();
	}
	
	public override void OnDownHandler()
	{
		MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
