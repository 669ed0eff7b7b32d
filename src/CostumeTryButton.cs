/*
 * Try-on toggle in the costume dialog. The first activation equips the costume and saves
 * EquipCostume's result in the shared static OLD_COSTUME_ID. The next activation unequips it and
 * re-equips that saved costume. Core restores the try-on label when the costume logic no longer
 * reports a try-on, and OnCloseHandler clears try-on states if one is active when the dialog is
 * destroyed.
 */
using System;
using UnityEngine;
[Serializable]
public class CostumeTryButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 233;
	[NonSerialized]
	private static int _HEIGHT = 100;
	private int _costumeID;
	/// <summary>
	/// True while this button has its costume tried on; Core compares it with
	/// CostumeGeneralLogic.IsTryOnState.
	/// </summary>
	private bool _costumeState;
	private Transform _buttonView;
	public CostumeTryButton(Transform buttonView, int costumeID) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
	{
		_buttonView = buttonView;
		_costumeID = costumeID;
		_costumeState = false;
		CommonMenuUIData.SetupStoreButtonText(_buttonView.Find("DialogButtonText"), CommonMenuUIData.TRY_ON_BUTTON_TEXT_ID);
		_buttonView.Find("EquipIcon").localScale = UnityEngine.Vector3.one;
		_buttonView.Find("UnEquipIcon").localScale = UnityEngine.Vector3.zero;
	}

	public override void Core()
	{
		base.Core();
		// If the try-on ended elsewhere while this flag is still set, only the flag, label and
		// icons are reset; the equipped costumes are left as they are.
		if (!CostumeGeneralLogic.IsTryOnState(_costumeID) && _costumeState)
		{
			_costumeState = false;
			CommonMenuUIData.SetupStoreButtonText(_buttonView.Find("DialogButtonText"), CommonMenuUIData.TRY_ON_BUTTON_TEXT_ID);
			_buttonView.Find("EquipIcon").localScale = UnityEngine.Vector3.one;
			_buttonView.Find("UnEquipIcon").localScale = UnityEngine.Vector3.zero;
		}
	}

	public override void OnActiveHandler()
	{
		if (!_costumeState)
		{
			_costumeState = true;
			// Saves EquipCostume's return value in a single static field shared by all try
			// buttons; the take-off branch re-equips from it.
			CostumeGeneralLogic.OLD_COSTUME_ID = CostumeGeneralLogic.EquipCostume(_costumeID);
			CommonMenuUIData.SetupStoreButtonText(_buttonView.Find("DialogButtonText"), CommonMenuUIData.TAKE_OFF_BUTTON_TEXT_ID);
			_buttonView.Find("EquipIcon").localScale = UnityEngine.Vector3.zero;
			_buttonView.Find("UnEquipIcon").localScale = UnityEngine.Vector3.one;
			int type = CostumeGeneralLogicData.GetCostumeType(_costumeID);
			if (type == CostumeGeneralLogicData.HAIR_TYPE)
			{
				((MonoStoreTab)(UnityEngine.GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CHANGE_DECORATOR_SOUND_ID);
			}
			else
			{
				((MonoStoreTab)(UnityEngine.GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CHANGE_COSTUME_SOUND_ID);
			}
		}
		else
		{
			_costumeState = false;
			CostumeGeneralLogic.UnEquipCostume(_costumeID);
			// COSTUME_NULL means nothing was saved, so nothing is re-equipped.
			if (CostumeGeneralLogic.OLD_COSTUME_ID != CostumeGeneralLogicData.COSTUME_NULL)
			{
				CostumeGeneralLogic.EquipCostume(CostumeGeneralLogic.OLD_COSTUME_ID);
			}
			CommonMenuUIData.SetupStoreButtonText(_buttonView.Find("DialogButtonText"), CommonMenuUIData.TRY_ON_BUTTON_TEXT_ID);
			_buttonView.Find("EquipIcon").localScale = UnityEngine.Vector3.one;
			_buttonView.Find("UnEquipIcon").localScale = UnityEngine.Vector3.zero;
		}
		((MonoStoreTab)(UnityEngine.GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_WEAPON_EQUIP_SOUND_ID);
	}

	public virtual void OnCloseHandler()
	{
		// Acts only while a try-on is active. It calls ClearTryOnStates instead of re-equipping
		// OLD_COSTUME_ID as the take-off branch does.
		bool bothSelect = true;
		if (_costumeState == bothSelect)
		{
			_costumeState = false;
			CostumeGeneralLogic.ClearTryOnStates();
		}
	}

	public override void OnDownHandler()
	{
		((MonoStoreTab)(UnityEngine.GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
