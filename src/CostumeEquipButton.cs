/*
 * Equip toggle inside the costume dialog, a 233 by 100 rectangle built from the view's
 * DialogButtonUp and DialogButtonDown children. On activation it reads the costume's shared state.
 * It equips a costume that is not equipped and unequips an equipped one unless it is cloth or
 * shoe, then plays sounds chosen by costume type.
 */
using System;
using UnityEngine;
[Serializable]
public class CostumeEquipButton : SimpleRectButtonBase
{
	[NonSerialized]
	private static int _WIDTH = 233;
	[NonSerialized]
	private static int _HEIGHT = 100;
	private int _costumeID;
	public CostumeEquipButton(Transform buttonView, int costumeID) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
	{
		_costumeID = costumeID;
	}

	public override void OnActiveHandler()
	{
		int costumeState = CostumeGeneralLogic.GetCostumeStateList()[_costumeID];
		int type = default(int);
		// An equipped cloth or shoe costume cannot be taken off here; only other types are
		// unequipped.
		if (costumeState == CostumeGeneralLogicData.EQUIPED)
		{
			type = CostumeGeneralLogicData.GetCostumeType(_costumeID);
			if (type == CostumeGeneralLogicData.CLOTH_TYPE || type == CostumeGeneralLogicData.SHOE_TYPE)
			{
			}
			else
			{
				CostumeGeneralLogic.UnEquipCostume(_costumeID);
			}
		}
		else if (costumeState == CostumeGeneralLogicData.NOTEQUIP)
		{
			CostumeGeneralLogic.EquipCostume(_costumeID);
			type = CostumeGeneralLogicData.GetCostumeType(_costumeID);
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
			// Any state other than equipped or not-equipped throws, so this handler must not fire
			// for unbought or tried costumes.
			throw (new Exception(MoleExceptions.INVALID_STATE_EXCEPTION));
		}
		((MonoStoreTab)(UnityEngine.GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_WEAPON_EQUIP_SOUND_ID);
	}

	public override void OnDownHandler()
	{
		((MonoStoreTab)(UnityEngine.GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
}
