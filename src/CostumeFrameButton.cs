/*
 * Tile for one costume in the store scroller. The constructor uses the frame's BG child as both up
 * and down graphic, places the costume icon at half scale just above it, sets the localized title,
 * and hides the price texts and coin icons. Core handles presses only while the scroller reports
 * it is in its active range. It also refreshes the equipped and owned marks from the shared
 * costume state. Activation asks the scroller to select this costume.
 */
using System;
using UnityEngine;
[Serializable]
public class CostumeFrameButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 278;
	[NonSerialized]
	private static int _HEIGHT = 191;
	private int _costumeID;
	private Transform _costumeIconTransform;
	private GameObject _frameView;
	/// <summary>
	/// BG is passed as both the up and down graphic, and the graphic overrides below are empty, so
	/// a press changes nothing visually.
	/// </summary>
	public CostumeFrameButton(GameObject frameView, int costumeID, Transform costumeIcon) : base(frameView.transform.Find("BG"), frameView.transform.Find("BG"), _WIDTH, _HEIGHT)
	{
		_frameView = frameView;
		_costumeID = costumeID;
		_costumeIconTransform = costumeIcon;
		_costumeIconTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		// Centres the icon 10 units above BG, with a z 0.001 below BG's.
		_costumeIconTransform.position = new Vector3(_buttonUp.position.x, _buttonUp.position.y + 10f, _buttonUp.position.z - 0.001f);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(_frameView.transform.Find("CostumeTitleTextFront"), LocalizationGeneralLogicData.ParseTextID(CostumeGeneralLogicData.DISPLAY_TITLE[_costumeID]));
		CommonMenuUIData.SetupStoreFrameTitleBackText(_frameView.transform.Find("CostumeTitleTextBack"), LocalizationGeneralLogicData.ParseTextID(CostumeGeneralLogicData.DISPLAY_TITLE[_costumeID]));
		int costumeState = CostumeGeneralLogic.GetCostumeStateList()[_costumeID];
		_frameView.transform.Find("HardCoinIcon").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("HardPriceText").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("SoftCoinIcon").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("SoftPriceText").localScale = new Vector3(0f, 0f, 0f);
		// One base Core pass runs during construction, outside the scroller's range check that
		// Core applies later.
		base.Core();
	}

	public virtual int GetCostumeID()
	{
		return _costumeID;
	}

	public override void OnActiveHandler()
	{
		((MonoCostumeScroller)(UnityEngine.GameObject.Find("CostumeScroller").GetComponent(typeof(MonoCostumeScroller)))).SelectCostume(_costumeID);
		UnityEngine.Debug.Log(((object)"on active"));
	}

	public override void OnDownHandler()
	{
		((MonoStoreTab)(UnityEngine.GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}

	protected override void SetGraphicDown()
	{
	}

	protected override void SetGraphicUp()
	{
	}

	public override void Core()
	{
		// Outside the scroller's active range, the base press handling is skipped and the tile
		// ignores input.
		if (((MonoCostumeScroller)(UnityEngine.GameObject.Find("CostumeScroller").GetComponent(typeof(MonoCostumeScroller)))).IsInActiveRange())
		{
			base.Core();
		}
		int costumeState = CostumeGeneralLogic.GetCostumeStateList()[_costumeID];
		// If the down scale is nonzero, sets down to 0 and then up to 1. Because both are the same
		// BG transform, the final result is BG at full scale.
		if (0 != _buttonDown.localScale.x)
		{
			_buttonDown.localScale = new Vector3(0f, 0f, 0f);
			_buttonUp.localScale = new Vector3(1f, 1f, 1f);
		}
		// Assumes the state constants are ordered so that owned states compare at or above
		// NOTEQUIP; for those, the price elements are kept hidden.
		if (costumeState >= CostumeGeneralLogicData.NOTEQUIP)
		{
			_frameView.transform.Find("HardPriceText").localScale = new Vector3(0f, 0f, 0f);
			_frameView.transform.Find("SoftPriceText").localScale = new Vector3(0f, 0f, 0f);
			_frameView.transform.Find("HardCoinIcon").localScale = new Vector3(0f, 0f, 0f);
			_frameView.transform.Find("SoftCoinIcon").localScale = new Vector3(0f, 0f, 0f);
		}
		// Both marks are reset on every call and at most one is shown again: the orange equipped
		// mark or the pink owned mark.
		_frameView.transform.Find("EquipedMark").localScale = new Vector3(0f, 0f, 0f);
		_frameView.transform.Find("OwnedMark").localScale = new Vector3(0f, 0f, 0f);
		if (costumeState == CostumeGeneralLogicData.EQUIPED)
		{
			_frameView.transform.Find("EquipedMark").localScale = new Vector3(1f, 1f, 1f);
			CommonMenuUIData.SetupAmmoTextDirectly(_frameView.transform.Find("EquipedMark/EquipedText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.EQUIPED_BUTTON_TEXT_ID));
			((UnityEngine.Component)_frameView.transform.Find("EquipedMark/EquipedText")).renderer.material.SetColor("_Color", CommonMenuUIData.ORANGE_COLOR_1);
		}
		if (costumeState == CostumeGeneralLogicData.NOTEQUIP)
		{
			_frameView.transform.Find("OwnedMark").localScale = new Vector3(1f, 1f, 1f);
			CommonMenuUIData.SetupDamageTextDirectly(_frameView.transform.Find("OwnedMark/OwnedText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.OWNED_BUTTON_TEXT_ID));
			((UnityEngine.Component)_frameView.transform.Find("OwnedMark/OwnedText")).renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		}
	}
}
