/*
 * Owns a StoreButton built from this object's transform in Start, and ticks its input every frame
 * unless one of the listed dialogs is present.
 */
using UnityEngine;

[System.Serializable] 

public class MonoStoreButton : MonoBehaviour
{
	private StoreButton _storeButton;
	
	public virtual void Start()
	{		
		_storeButton = new StoreButton(transform);
	}
	
	public virtual void Update()
	{	
		if(GameObject.FindWithTag("ChargeStaminaDialog") != null || GameObject.FindWithTag("ChargeDialog") != null || GameObject.FindWithTag("SetupDialog") != null || GameObject.FindWithTag("LevelUpDialog") != null || GameObject.FindWithTag("LevelDialogFrame") != null 
			|| GameObject.FindWithTag("DailyAwardDialog") != null || GameObject.FindWithTag("DailyBonusDialog") != null)		
		{			
			return;
		}
		
		_storeButton.Core();
	}
	
	/// <summary>
	/// Returns null until Start has created the button.
	/// </summary>
	public virtual StoreButton GetStoreButton()
	{
		return _storeButton;
	}
	
}
