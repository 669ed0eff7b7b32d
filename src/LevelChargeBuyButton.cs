using System;
using UnityEngine;

[Serializable]
public class LevelChargeBuyButton:SimpleRectButtonBase
{
	private int _bankID;
	
	public LevelChargeBuyButton(Transform buttonTrans):base(buttonTrans.Find("DialogButtonUp"),
			buttonTrans.Find("DialogButtonDown"),(int)InLevelUIData.LEVEL_PAUSE_DIALOG_QUIT_BUTTON_SIZE.x,
			(int)InLevelUIData.LEVEL_PAUSE_DIALOG_QUIT_BUTTON_SIZE.y)
	{
		CommonMenuUIData.SetupStoreButtonText(
			buttonTrans.Find("DialogButtonText"),CommonMenuUIData.BUY_BUTTON_TEXT_ID);
		
		_bankID=0;
	}
	
	public virtual void SetBankID(int bankID)
	{
		_bankID=bankID;	
	}
	
	public override void OnActiveHandler()
	{	
		if(GlobalVars.BUILD_BRANCH==GlobalVars.BUILD_91)
		{
			if(GameObject.Find("The91Plugin")==null)
			{
		   		(((GameObject)GameObject.Instantiate(Resources.Load("91Plugins/The91Plugin") as GameObject)) as GameObject).name="The91Plugin";
			}
		   
		   	if(MonoThe91Plugin.LOGINING==false)
			{
				if(!Bonjour.isLogined())
				{
				   MonoThe91Plugin.LOGINING=true;
				   
				   MonoThe91Plugin.AFTER_LOGIN_CALLBACK=new Callable(Inovke91IAP);
					
				   #if UNITY_IPHONE
				   Bonjour.U3dNdSetScreenOrientation();
				   #endif
				   
				   Bonjour.login();
				}
				else
				{
					Inovke91IAP();
				}
			}
		}	
	}
	
	
	public virtual void Inovke91IAP()
	{	
		if(GlobalVars.BUILD_BRANCH==GlobalVars.BUILD_91)
		{
		   if(GameObject.Find("The91Plugin")==null)
		   {
		   		(((GameObject)GameObject.Instantiate(Resources.Load("91Plugins/The91Plugin") as GameObject)) as GameObject).name="The91Plugin";
		   }
		
		   MonoThe91Plugin.AFTER_IAP_CALLBACK=new Callable(IAPCallBack);
		   
		   #if UNITY_IPHONE
		   Bonjour.U3dNdSetScreenOrientation();
		   #endif
		
		   string cooOrderSerial=System.Guid.NewGuid().ToString("N");
		   
		   Bonjour.payUni(cooOrderSerial,BankGeneralLogicData.PRODUCT_ID_91[_bankID]
						,BankGeneralLogicData.PRODUCT_NAME_91[_bankID]
						,(double)BankGeneralLogicData.PRODUCT_PRICE_91[_bankID]
						,(double)BankGeneralLogicData.PRODUCT_PRICE_91[_bankID]
						,1
						,string.Empty+PlayerGeneralLogic.GetUserID());
		   
		   The91IAPGeneralLogic.AddCooOrderSerial(cooOrderSerial);
		}
	}
	
	public virtual void IAPCallBack(string cooOrderSerial)
	{
		if(BankGeneralLogicData.GetBankType(_bankID)==BankGeneralLogicData.HARD_COIN_TYPE)
		{
			if(BankGeneralLogic.TryToBuyHardCoin(_bankID))
			{
				MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
				MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CHARGE_FINISHED_SOUND_ID);
			}
		}
		else if(BankGeneralLogicData.GetBankType(_bankID)==BankGeneralLogicData.CONVERT_TYPE)
		{
			if(BankGeneralLogic.TryToConvertSoftCoin(_bankID))
			{
				MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
				MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CHARGE_FINISHED_SOUND_ID);
			}
		}
		
		The91IAPGeneralLogic.RemoveCooOrderSerial(cooOrderSerial);
		
		MonoBasicLevel.levelManager.GetInLevelUIManager().ResumeFromCharge();
				
		MonoBasicLevel.levelManager.LevelToResume();
		
		if(PossiveGeneralLogic.TryToBuyRevive(
					PossiveGeneralLogicData.GET_REVIVE_COST_HARDCOIN(MonoBasicLevel.levelManager.GetPlayer().GetReviveTime())))
		{	
			MonoBasicLevel.levelManager.GetPlayer().PlayRevive(false);	
		}
	}
	
	public override void OnDownHandler()
	{
		MonoBasicLevel.levelManager.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	public virtual void Show()
	{
		base.SetGraphicUp();
	}
	
	public virtual void Hide()
	{
		base.SetGraphicUp();
	} 
}
