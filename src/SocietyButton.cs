/*
 * Map button that, when activated, opens the society web view with the player's ID, the game
 * version, the build branch and an encrypted token. The token joins the UUID, user ID, experience
 * level and a level index with "|". The Base64 SHA-1 of that text is appended, and the result is
 * AES-encrypted in CBC mode with zero padding and Base64-encoded. Presses register only while the
 * map reports it is in its active range, and CalibrateRange recomputes the hit rectangle from the
 * camera.
 */
using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable] 

public class SocietyButton : SimpleRectButtonBase
{
	private GameObject _buttonView;
	
	[System.NonSerialized] 
	public static Vector3 LEVEL_BTN_ON_MAP_LOCAL_SCALE = new Vector3(1.15f, 1.15f, 1.15f);
	[System.NonSerialized] 
	private static int _WIDTH = 120;
	[System.NonSerialized] 
	private static int _HEIGHT = 120;
	[System.NonSerialized] 
	public static string OLD_PLAYER_BONUS_AES_KEY = "AES_KEY_16_CHARS";
	[System.NonSerialized] 
	public static string OLD_PLAYER_BONUS_AES_LV = "8765432112345678";
	
	/// <summary>
	/// A map icon with BtnUp and BtnDown.
	/// </summary>
	public SocietyButton(GameObject buttonView) : base(buttonView.transform.Find("BtnUp"), buttonView.transform.Find("BtnDown"), _WIDTH, _HEIGHT)
	{
		_buttonView = buttonView;
	}
	
	public override void OnActiveHandler()
	{		
		SocietyButton me = this;
		
		var oldPlayerBonusEncodedStr = me.GetOldPlayerBonusEncodedStr();
		CommonMenuUIData.ShowWebview(MapGeneralLogic_V4.SOCIETY_VIEW, PlayerGeneralLogic.GetUserID().ToString(), GlobalVars.GetGameVersionString(), GlobalVars.BUILD_BRANCH, oldPlayerBonusEncodedStr);
	}
	public override void OnDownHandler()
	{		
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	public override void Core()
	{		
		// Skips all button handling while the map is outside its active range.
		if(((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsInActiveRange())
		{
			base.Core();
		}
	}
	protected override void CalibrateRange()
	{
		// Converts the BtnUp world position to screen pixels and divides by Screen size to get
		// 0..1 coordinates. It then adds or subtracts half the button size over GlobalVars' screen
		// size; for example, a centre at y 384 on a 768-pixel screen gives 0.5 plus or minus the
		// half height.
		Camera cam = (Camera)GameObject.Find("BasicCamera").GetComponent(typeof(Camera));		
		Vector3 pos = cam.WorldToScreenPoint(_buttonUp.position);
		_top = pos.y/Screen.height + _height/2/GlobalVars.GetScreenHeight();
		_bottom = pos.y/Screen.height - _height/2/GlobalVars.GetScreenHeight();
		_left = pos.x/Screen.width - _width/2/GlobalVars.GetScreenWidth();
		_right = pos.x/Screen.width + _width/2/GlobalVars.GetScreenWidth();
	}
	public virtual void Destory()
	{		
		UnityEngine.Object.Destroy(_buttonView);
	}
	private string GetOldPlayerBonusEncodedStr()
	{
		SocietyButton me = this;
		var uuid = GlobalVars.GetUUID();
		var userID = PlayerGeneralLogic.GetUserID().ToString();
		var expLevel = PlayerGeneralLogic.GetEXPLevel().ToString();
		var latestFinishedNormalLevel = me.GetLatestFinishedNormalLevel().ToString();
		
		var info = uuid + "|" + userID + "|" + expLevel + "|" + latestFinishedNormalLevel;
		var sha = me.SHA1Sum(info);
		
		Debug.Log("info=" + info);
		Debug.Log("sha=" + sha);
		
		// The hash covers only the joined info and is appended as the last "|"-separated field;
		// Base64 output never contains "|".
		var finalInfo = info + "|" + sha;
		var encryptData = me.AESEncrypt(finalInfo, SocietyButton.OLD_PLAYER_BONUS_AES_KEY, SocietyButton.OLD_PLAYER_BONUS_AES_LV);
		Debug.Log("encryptData=" + encryptData);
		return encryptData;
	}	
	private string SHA1Sum(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
	    byte[] bytes = ue.GetBytes(strToEncrypt);
	
	    SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
	    byte[] hashBytes = sha1.ComputeHash(bytes);
	
	    // Base64 of the 20-byte SHA-1 digest is always 28 characters.
	    string hashString = System.Convert.ToBase64String(hashBytes);
		return hashString;
	}
	private string AESEncrypt(string strToEncrypt, string key, string iv)
	{
		// Key and IV are the UTF-8 bytes of the given strings. The IV must therefore encode to 16
		// bytes, and the key to 16, 24 or 32.
		var keyBytes = Encoding.UTF8.GetBytes(key);
		var ivBytes = Encoding.UTF8.GetBytes(iv);
		var inputBytes = Encoding.UTF8.GetBytes(strToEncrypt);

		// Zero padding fills the last block with zero bytes, so the output length is the input
		// rounded up to a multiple of 16. For example, 40 input bytes become 48, which Base64
		// turns into 64 characters.
		var rijndaelManaged = new RijndaelManaged { Key = keyBytes, IV = ivBytes, Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
		var transform = rijndaelManaged.CreateEncryptor();
		var result = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
		
		return System.Convert.ToBase64String(result, 0, result.Length);
	}
	private int GetLatestFinishedNormalLevel()
	{
		LevelMetaData_V4[] normalLevelList = MapGeneralLogic_V4.GetNormalLevelList();
		// The loop scans indices 1 to NORMAL_LEVEL_NUM-1 (index 0 is skipped) and returns the
		// first unfinished one. For example, if 1 to 4 are finished and 5 is not, the result is 5.
		int levelID = LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM;//all normal levels are finished unless the loop finds one that is not
		for(int i = 1; i <= LevelGeneralLogicData_V4.NORMAL_LEVEL_NUM - 1; i += 1)
		{			
			if(!normalLevelList[i].IsFinished())
			{
				levelID = i;
				break;
			}
		}
		return levelID;
	}
}
