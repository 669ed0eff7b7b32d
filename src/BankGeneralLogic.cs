/*
 * Credits purchased, converted, free and exchanged coins to the player through PlayerGeneralLogic,
 * records a DataCollectManager event for each, and saves. Pending free hard coins live under one
 * key that Init creates, and the free-coin methods throw until that key exists.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BankGeneralLogic {
	
	[NonSerialized] private static string[] _keyList = {"FreeHardCoinNum"};
	[NonSerialized] private static int _keyNum = 1;
	
	public static void Init(){
		if(!LanraRaGameData.GetInstance().HasKey("FreeHardCoinNum"))
			LanraRaGameData.GetInstance().SetInt("FreeHardCoinNum",0);
		Save();
	}
	
	public static void Save(){
		LanraRaGameData.GetInstance().Serialize();
	}
	
	public static void DeleteAll(){
		for(int i = 0 ; i < _keyNum ; i ++)
			LanraRaGameData.GetInstance().RemoveKey(_keyList[i]);
		Save();
	}
	
	/// <summary>
	/// Credits GAIN_HARD_NUM[bankID], logs the IAP event with PRICE_TIER[bankID], and always
	/// returns true.
	/// </summary>
	public static bool TryToBuyHardCoin(int bankID){
		PlayerGeneralLogic.IncreaseHardCoinNum(BankGeneralLogicData.GAIN_HARD_NUM[bankID]);
		DataCollectManager.AddEvent(DCEvent.GenerateIAPEvent(bankID,BankGeneralLogicData.PRICE_TIER[bankID]));
		Save();
		return true;
	}
	
	public static bool TryToConvertSoftCoin(int bankID){
		PlayerGeneralLogic.IncreaseSoftCoinNum(BankGeneralLogicData.GAIN_SOFT_NUM[bankID]);
		DataCollectManager.AddEvent(DCEvent.GenerateIAPEvent(bankID,BankGeneralLogicData.PRICE_TIER[bankID]));
		Save();
		return true;
	}
	
	/// <summary>
	/// The pending amount is zeroed before it is credited, so an immediate second call credits 0.
	/// </summary>
	public static void ConvertFreeHardCoin(){
		if(!LanraRaGameData.GetInstance().HasKey("FreeHardCoinNum"))
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		int res = LanraRaGameData.GetInstance().GetInt("FreeHardCoinNum");
		LanraRaGameData.GetInstance().SetInt("FreeHardCoinNum",0);
		PlayerGeneralLogic.IncreaseHardCoinNum(res);
		DataCollectManager.AddEvent(DCEvent.GenerateTakeFreeEvent(res));
		Save();
	}
	
	public static void SetFreeHardCoinNumber(int hardCoinNum){
		if(!LanraRaGameData.GetInstance().HasKey("FreeHardCoinNum"))
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		LanraRaGameData.GetInstance().SetInt("FreeHardCoinNum",hardCoinNum);
		Save();
	}
	
	public static int GetFreeHardCoinNumber(){
		if(!LanraRaGameData.GetInstance().HasKey("FreeHardCoinNum"))
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		return LanraRaGameData.GetInstance().GetInt("FreeHardCoinNum");
	}
	
	/// <summary>
	/// Unpacks kind and amount from one int: the bits from 30 up give the kind, and the low 30 bits
	/// give the amount. For example, 1073742324 is 2^30 plus 500, so kind 1 credits 500 hard coins.
	/// Kind 0 credits soft coins, and a negative value shifts to a negative kind and throws.
	/// </summary>
	public static void GetExchangeCoin(int value){
		int type = value >> 30;
		int num = value & 1073741823;
		switch(type){
		case 0:
			PlayerGeneralLogic.IncreaseSoftCoinNum(num);
			DataCollectManager.AddEvent(DCEvent.GenerateTakeFreeEvent(num));
			Save();
			return;
		case 1:
			PlayerGeneralLogic.IncreaseHardCoinNum(num);
			DataCollectManager.AddEvent(DCEvent.GenerateTakeFreeEvent(num));
			Save();
			return;
		default:
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
}
