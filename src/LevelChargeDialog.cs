/*
 * Builds and drives the in-level charge dialog from a loaded prefab. The constructor wires the
 * cancel button and the optional buy button, then adjusts the layout by language and build branch.
 * Core forwards per-frame processing to the buttons, and Show and Hide move the view along z to
 * make it visible or not. Show also picks the first bank entry whose hard-coin gain exceeds the
 * current revive cost, writes its price text and hands that index to the buy button. The buy
 * button stays null until the in-level tutorial is passed, so every use of it is null-checked.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelChargeDialog
{
	private LevelChargeCancelButton _cancelButton;
	
	private LevelChargeBuyButton _buyButton;
	
	private Transform _levelChargeDialogView;
	
	private bool _isShow;
	
	public LevelChargeDialog()
	{
		 _levelChargeDialogView=((GameObject)GameObject.
			Instantiate(Resources.Load(InLevelUIData.IN_LEVEL_CHARGE_DIALOG_RESOURCE_PATH))).transform;
		 
		 _cancelButton=new LevelChargeCancelButton(this._levelChargeDialogView.Find("CancelButton"));
		 
		 // Until the tutorial is passed, no buy button object is created and its view is scaled to
		 // zero instead.
		 if(PlayerGeneralLogic.GetPassInLevelTutorial())
		 {
		 	_buyButton=new LevelChargeBuyButton(this._levelChargeDialogView.Find("BuyButton"));
		 }
		 else
		 {
		 	_buyButton=null;
			 
			this._levelChargeDialogView.Find("BuyButton").transform.localScale=Vector3.zero;
		 }
	 
		CommonMenuUIData.SetupStoreFrameTitleFrontText(this._levelChargeDialogView.Find("TitleText"),CommonMenuUIData.IN_LEVEL_CHARGE_TEXT_ID);
		
		if(GlobalVars.GAME_LANGUAGE==GlobalVars.LANGUAGE_EN)
		{
		}
		else if(GlobalVars.GAME_LANGUAGE==GlobalVars.LANGUAGE_CN)
		{
				float horizontalPos;
				
				horizontalPos=-12;
				
				Vector3 position=_levelChargeDialogView.Find("HardCoinICon1").transform.position;
				
				position.x=horizontalPos;
				
				_levelChargeDialogView.Find("HardCoinICon1").transform.position=position; 
		}
		else if(GlobalVars.GAME_LANGUAGE==GlobalVars.LANGUAGE_JP)
		{
		}
		else
		{
				// Any language other than EN, CN or JP throws during construction.
				throw new global::System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		
		// App-store and free builds hide the buy option and its coin icon, and move the cancel
		// button to x=0 so it stands alone.
		if(GlobalVars.BUILD_BRANCH==GlobalVars.BUILD_APPSTORE || GlobalVars.BUILD_BRANCH==GlobalVars.BUILD_FREE)
		{
			if(_buyButton!=null)
			{
				_buyButton.UnSetActive();
				_buyButton.Hide();
			}
			
			_levelChargeDialogView.Find("BuyButton").transform.localScale=Vector3.zero;
			
			float horizontalPos;
			
			horizontalPos=0;
			
			Vector3 position=_levelChargeDialogView.Find("CancelButton").transform.position;
			
			position.x=horizontalPos;
			
			_levelChargeDialogView.Find("CancelButton").transform.position=position;
			
			_levelChargeDialogView.Find("HardCoinICon2").transform.localScale=Vector3.zero;
		}
		
		_isShow=false;
	}
	
	public virtual void Core()
	{
		_cancelButton.Core();
		
		if(_buyButton!=null)
		{
			_buyButton.Core();
		}
	}
	
	public virtual void Hide()
	{
		_isShow=false;
		
		float positionZ=GlobalVars.CAMERA_INVISIBLE_Z;
		
		Vector3 position=_levelChargeDialogView.position;
		
		position.z=positionZ;
		
		_levelChargeDialogView.position=position;
	}
	
	public virtual void Show()
	{
		_isShow=true;
		
		float positionZ=-0.02f;
		
		Vector3 position=_levelChargeDialogView.position;
		
		position.z=positionZ;
		
		_levelChargeDialogView.position=position;
		
		int index=0;
		
		int reviveCost=PossiveGeneralLogicData.GET_REVIVE_COST_HARDCOIN(MonoBasicLevel.levelManager.GetPlayer().GetReviveTime());
		
		// Scans bank indices from 1 upward and stops at the first match; for example, with a
		// revive cost of 10 and gains of 5 and 20 at indices 1 and 2, index 2 is chosen because 20
		// > 10.
		for(int i=1;i<=BankGeneralLogicData.BANK_NUM;i++)
		{
			if(BankGeneralLogicData.GAIN_HARD_NUM[i]>reviveCost)
			{
				index=i;
				break;
			}
		}
		
		// When no bank gains more than the revive cost, index stays 0 and BANK_005 is used
		// instead.
		if(index==0)
		{
			index=BankGeneralLogicData.BANK_005;	
		}
		
		if(GlobalVars.BUILD_BRANCH==GlobalVars.BUILD_91)
		{
			(this._levelChargeDialogView.Find("ChargeText").GetComponent("TextMesh") as TextMesh).text=
				LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.MONEY_SYMBLE_TEXT_ID)+
				BankGeneralLogicData.PRODUCT_PRICE_91[index]+" = "
				+BankGeneralLogicData.GAIN_HARD_NUM[index];
		}
		else if(GlobalVars.BUILD_BRANCH==GlobalVars.BUILD_APPSTORE || GlobalVars.BUILD_BRANCH==GlobalVars.BUILD_FREE)
		{
			// These builds show no price text at all.
			this._levelChargeDialogView.Find("ChargeText").transform.localScale=Vector3.zero;
		}
		else
		{
			(this._levelChargeDialogView.Find("ChargeText").GetComponent("TextMesh") as TextMesh).text=
				LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.MONEY_SYMBLE_TEXT_ID)+
				BankGeneralLogicData.PRICE_TIER[index]+" = "
				+BankGeneralLogicData.GAIN_HARD_NUM[index];
		}
		
		this._levelChargeDialogView.Find("ChargeText").renderer.material.SetColor("_Color",CommonMenuUIData.BLUE_COLOR_1);
		
		if(_buyButton!=null)
		{
			_buyButton.SetBankID(index);
		}
	}
	
	public virtual bool IsShow()
	{
		return _isShow;
	}
}
