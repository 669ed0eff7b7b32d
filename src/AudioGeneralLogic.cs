/*
 * Keeps music mute, sound mute, blood-off and voice state as integers in LanraRaGameData, and
 * pushes the voice state to AudioData. Init supplies defaults for missing keys and should run
 * before the getters. Every setter except SetCVState saves immediately.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class AudioGeneralLogic {
	[NonSerialized] private static string CV_STATE_KEY = "IS_CV_MUTE";
	
	/// <summary>
	/// DeleteAll removes exactly these keys, and _keyNum must equal the array length.
	/// </summary>
	[NonSerialized] private static string[] _keyList = {"IS_MUSIC_MUTE","IS_SOUND_MUTE","IS_BLOOD_OFF", CV_STATE_KEY};
	[NonSerialized] private static int _keyNum = 4;
	
	/// <summary>
	/// Voice states run from 1 to 4. CV_OPTIONS_COUNT is the upper bound that SetCVState enforces,
	/// throwing outside the range.
	/// </summary>
	[NonSerialized] public static int CV_MUTE = 1;
	[NonSerialized] public static int CV_CHINESE = 2;
	[NonSerialized] public static int CV_JAPANESE = 3;
	[NonSerialized] public static int CV_ORGINAL_JAPANESE = 4;
	[NonSerialized] public static int CV_OPTIONS_COUNT = 4;
	
	/// <summary>
	/// Missing flags default to 0, meaning not muted and blood not off. The voice state defaults
	/// from the game language and is then handed to AudioData.
	/// </summary>
	public static void Init(){
		if(!LanraRaGameData.GetInstance().HasKey("IS_MUSIC_MUTE"))
			LanraRaGameData.GetInstance().SetInt("IS_MUSIC_MUTE",0);
		
		if(!LanraRaGameData.GetInstance().HasKey("IS_SOUND_MUTE"))
			LanraRaGameData.GetInstance().SetInt("IS_SOUND_MUTE",0);
		
		if(!LanraRaGameData.GetInstance().HasKey("IS_BLOOD_OFF"))
			LanraRaGameData.GetInstance().SetInt("IS_BLOOD_OFF",0);
		
		if(!LanraRaGameData.GetInstance().HasKey(CV_STATE_KEY))
			LanraRaGameData.GetInstance().SetInt(CV_STATE_KEY,GetDefaultCVState());
		
		AudioData.SetCVState(GetCVState());
		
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
	
	public static bool IsMusicMute(){
		return LanraRaGameData.GetInstance().GetInt("IS_MUSIC_MUTE")==1;
	}
	
	public static void SetMusicMute(bool isMute){
		if(isMute)
			LanraRaGameData.GetInstance().SetInt("IS_MUSIC_MUTE",1);
		else
			LanraRaGameData.GetInstance().SetInt("IS_MUSIC_MUTE",0);
		Save();
	}
	
	public static bool IsSoundMute(){
		return LanraRaGameData.GetInstance().GetInt("IS_SOUND_MUTE")==1;
	}
	
	public static void SetSoundMute(bool isMute){
		if(isMute)
			LanraRaGameData.GetInstance().SetInt("IS_SOUND_MUTE",1);
		else
			LanraRaGameData.GetInstance().SetInt("IS_SOUND_MUTE",0);
		Save();
	}
	
	public static bool IsBloodOff(){
		return LanraRaGameData.GetInstance().GetInt("IS_BLOOD_OFF")==1;
	}
	
	/// <summary>
	/// Passing true stores 1, which IsBloodOff reads as blood off.
	/// </summary>
	public static void SetBloodOff(bool isHigh){
		if(isHigh)
			LanraRaGameData.GetInstance().SetInt("IS_BLOOD_OFF",1);
		else
			LanraRaGameData.GetInstance().SetInt("IS_BLOOD_OFF",0);
		Save();
	}
	
	/// <summary>
	/// The Chinese language gives CV_CHINESE; every other language, Japanese included, gives
	/// CV_JAPANESE.
	/// </summary>
	public static int GetDefaultCVState(){
		int language = GlobalVars.GAME_LANGUAGE;
		if(language == GlobalVars.LANGUAGE_CN)
			return CV_CHINESE;
		else if(language == GlobalVars.LANGUAGE_JP)
			return CV_JAPANESE;
		else
			return CV_JAPANESE;
	}
	
	
	public static bool IsCVMute(){
		return LanraRaGameData.GetInstance().GetInt(CV_STATE_KEY) == CV_MUTE;
	}
	
	public static void SetCVState(int state){
		if(state <= 0|| state > CV_OPTIONS_COUNT)
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		LanraRaGameData.GetInstance().SetInt(CV_STATE_KEY,state);
		AudioData.SetCVState(state);
	}
	
	/// <summary>
	/// A stored 0 lies outside the valid range, so it is replaced by the language default, which is
	/// written back through SetCVState.
	/// </summary>
	public static int GetCVState(){
		int reading = LanraRaGameData.GetInstance().GetInt(CV_STATE_KEY);
		if(reading == 0){
			reading = GetDefaultCVState();
			SetCVState(reading);
		}
		return reading;
	}
}
