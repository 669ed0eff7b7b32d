/*
 * Receives button presses from an alert dialog and acts on them according to the dialog type last
 * set through SetAlertType. The object names itself AlertDialogPlugin, survives scene loads, and
 * is destroyed after it handles a press. The exception is an answer that opens a follow-up dialog:
 * that branch sets the next type, shows the dialog and returns, so the same instance handles the
 * next press. Most types form a flow that resolves a conflict between local save data and the
 * server data held in GetDataSession.
 */
using System.Text.RegularExpressions;

using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.SerializableAttribute]
public class MonoAlertDialogPlugin : MonoBehaviour {

	/// <summary>
	/// Has no initializer, so its value is 0. Awake also sets this type, and under it a press does
	/// nothing except destroy the object.
	/// </summary>
	[System.NonSerializedAttribute]	
	public static int NO_RESPONSE_TYPE;
	[System.NonSerializedAttribute]
	public static int OVERWRITE_DATA_TYPE = 1;
	[System.NonSerializedAttribute]
	public static int NOT_OVERWRITE_DATA_TYPE = 2;
	[System.NonSerializedAttribute]
	public static int OVERWRITE_DATA_2_TYPE = 3;
	[System.NonSerializedAttribute]
	public static int OVERWRITE_DATA_HISTORY_TYPE = 4;
	[System.NonSerializedAttribute]
	public static int OVERWRITE_DATA_CURRENT_TYPE = 5;
	
	
	[System.NonSerializedAttribute]
	public static int TAKE_OLD_USER_REWARD_TYPE = 6;
	[System.NonSerializedAttribute]
	public static int GAME_VERSION_LOW_TYPE = 7;
	[System.NonSerializedAttribute]
	public static int DELETE_FRIEND_TYPE = 8;
	
	
	
	
	int _alertDialogType;
	
	public virtual void Awake() {
		name = "AlertDialogPlugin";		
		_alertDialogType = NO_RESPONSE_TYPE;
		DontDestroyOnLoad(this);
	}
	
	public virtual void SetAlertType(object alertType) {
		// The type set here decides how the next CallBackNotification is handled.
		_alertDialogType = RuntimeServices.UnboxInt32(alertType);
	}
	
	public virtual void CallBackNotification(string buttonIDStr) {
			int buttonID = UnityBuiltins.parseInt(buttonIDStr);
		Regex rx = null;
		if (_alertDialogType == NO_RESPONSE_TYPE){
			
		} else if (_alertDialogType == OVERWRITE_DATA_TYPE) {
			// Button 1 takes the server data: it is loaded, a save event is logged, and the cached
			// server data and time are cleared. The data is then marked synced and saved, and the
			// entry scene is loaded.
			if (buttonID == 1){ 
				//replace data
				GeneralLogicManager.DeserializationFromData_V2(GetDataSession.ServerData);
				DataCollectManager.AddEvent(DCEvent.GenerateSaveDataEvent(false));
				GetDataSession.ServerData = string.Empty;
				GetDataSession.SavedTime = string.Empty;
				PlayerGeneralLogic.SetDataSynced();
				GeneralLogicManager.SaveAll();
				Application.LoadLevel(SceneGeneralLogicData.GAME_ENTRY_SCENE);
			} else {
				string dialogText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_TEXT_ID);
				rx = new Regex("#1");
				if(rx.IsMatch(dialogText)){
					dialogText = rx.Replace(dialogText, string.Empty + GeneralLogicManager.GetPlayerExpLevelFromData(GetDataSession.ServerData));
				}
				rx = new Regex("#2");
				if(rx.IsMatch(dialogText)){
					dialogText = rx.Replace(dialogText, GetDataSession.SavedTime);
				}
				SetAlertType(NOT_OVERWRITE_DATA_TYPE);
				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_TITLE_TEXT_ID), 
										dialogText,
										LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_CANCEL_TEXT_ID),
										LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_OK_TEXT_ID));
				// Returning skips the Destroy at the end, so this instance receives the answer to
				// the dialog just shown.
				return;
			}
		} else if (_alertDialogType == NOT_OVERWRITE_DATA_TYPE) {
			if (buttonID == 1){
				//keep current data
				PlayerGeneralLogic.SetDataSynced();
				DataCollectManager.AddEvent(DCEvent.GenerateSaveDataEvent(true));
			} else {
				string dialogText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_TEXT_ID);
				rx = new Regex("#1");
				if(rx.IsMatch(dialogText)){
					dialogText = rx.Replace(dialogText, string.Empty + GeneralLogicManager.GetPlayerExpLevelFromData(GetDataSession.ServerData));
				}
				rx = new Regex("#2");
				if(rx.IsMatch(dialogText)){
					dialogText = rx.Replace(dialogText, GetDataSession.SavedTime);
				}
				SetAlertType(OVERWRITE_DATA_TYPE);
				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_TITLE_TEXT_ID), 
										dialogText,
										LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_CANCEL_TEXT_ID),
										LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_OK_TEXT_ID));
				return;
			}
		} else if (_alertDialogType == OVERWRITE_DATA_2_TYPE){
			// In the three-choice dialog, button 1 leads to a confirmation that replaces local
			// data with server data if accepted. Button 2 leads to a confirmation that keeps local
			// data. Any other button reopens the three-choice dialog.
			if (buttonID == 1) {
				string dialogText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_2_CURRENT_TEXT_ID);
				rx = new Regex("#1");
				if(rx.IsMatch(dialogText)){
					dialogText = rx.Replace(dialogText, string.Empty + PlayerGeneralLogic.GetEXPLevel());
				}
				SetAlertType(OVERWRITE_DATA_HISTORY_TYPE);
				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_TITLE_TEXT_ID), 
										dialogText,
										LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_CANCEL_2_TEXT_ID),
										LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_OK_2_TEXT_ID));
				return;
			} else if (buttonID == 2) {
				string dialogText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_2_HISTORY_TEXT_ID);
				rx = new Regex("#1");
				if(rx.IsMatch(dialogText)){
					dialogText = rx.Replace(dialogText, string.Empty + GeneralLogicManager.GetPlayerExpLevelFromData(GetDataSession.ServerData));
				}
				SetAlertType(OVERWRITE_DATA_CURRENT_TYPE);
				AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_TITLE_TEXT_ID), 
										dialogText,
										LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_CANCEL_2_TEXT_ID),
										LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_NOT_OVERWRITE_OK_2_TEXT_ID));
				return;
			} else {
				ShowChooseHistoryOrCurrentDialog();
				return;
			}
		}
		
		else if (_alertDialogType == OVERWRITE_DATA_HISTORY_TYPE){
			// Accepting repeats the server-data takeover of the first branch. Declining returns to
			// the three-choice dialog, as it does in the next branch.
			if (buttonID == 1){ 
				//replace data
				GeneralLogicManager.DeserializationFromData_V2(GetDataSession.ServerData);
				DataCollectManager.AddEvent(DCEvent.GenerateSaveDataEvent(false));
				GetDataSession.ServerData = string.Empty;
				GetDataSession.SavedTime = string.Empty;
				PlayerGeneralLogic.SetDataSynced();
				GeneralLogicManager.SaveAll();
				Application.LoadLevel(SceneGeneralLogicData.GAME_ENTRY_SCENE);
			} else {
				ShowChooseHistoryOrCurrentDialog();
				return;
			}
		} else if (_alertDialogType == OVERWRITE_DATA_CURRENT_TYPE){
			if (buttonID == 1){
				//keep current data
				PlayerGeneralLogic.SetDataSynced();
				DataCollectManager.AddEvent(DCEvent.GenerateSaveDataEvent(true));
			} else {
				ShowChooseHistoryOrCurrentDialog();
				return;
			}
		} else if (_alertDialogType == TAKE_OLD_USER_REWARD_TYPE) {
			// Any button claims the reward: the coins are added, the reward is marked taken, a
			// status session is queued and an event is logged. The purchase sound plays only if a
			// TheMapV4 object exists.
			PlayerGeneralLogic.IncreaseHardCoinNum(SPGeneralLogic.FREE_COIN_NUM);
			SPGeneralLogic.SetFreeCoinTaken();
			MonoNetworkManager.GetInstance().AddNextSession(new UserSetStatusSession((byte)SPGeneralLogic.TAKE_FREE_COIN, 1));
			if (GameObject.Find("TheMapV4")) {
				((MonoTheMapV4)(GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4)))).GetUIAudioManager().PlaySoundByID(AudioData.UI_GENERAL_BUY_SOUND_ID);
			}
			DataCollectManager.AddEvent(DCEvent.GenerateTakeFreeEvent(SPGeneralLogic.FREE_COIN_NUM));
		} else if (_alertDialogType == GAME_VERSION_LOW_TYPE) {
			
			// Only button 1 acts here, opening the store page URL.
			if (buttonID == 1){ 
				Application.OpenURL("https://itunes.apple.com/app/beng-huai-xue-yuan/idAPP_STORE_ID");
			}
		} else if (_alertDialogType == DELETE_FRIEND_TYPE) {
			
			// Unlike the other types, this one acts on button 0.
			if (buttonID == 0) {
				DeleteFriendButton.DeleteFriend();
			}
		} else {
			//unknown dialog
		}
		// Reached by every branch that did not open a follow-up dialog, including unknown types.
		Destroy(gameObject);
	}
	
	
	/// <summary>
	/// Sets the type first so that a press on this dialog goes to the OVERWRITE_DATA_2_TYPE branch.
	/// One label carries the local level; the other carries the server level and saved time.
	/// </summary>
	private void ShowChooseHistoryOrCurrentDialog() {
		SetAlertType(OVERWRITE_DATA_2_TYPE);
		string dialogText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_CANCEL_2_TEXT_ID);
		Regex rx = new Regex("#1");
		if(rx.IsMatch(dialogText)){
			dialogText = rx.Replace(dialogText, string.Empty + PlayerGeneralLogic.GetEXPLevel());
		}
		
		string thirdText = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_OK_2_TEXT_ID);
		rx = new Regex("#1");
		if(rx.IsMatch(thirdText)){
			thirdText = rx.Replace(thirdText, string.Empty + string.Empty + GeneralLogicManager.GetPlayerExpLevelFromData(GetDataSession.ServerData));
		}
		rx = new Regex("#2");
		if(rx.IsMatch(thirdText)){
			thirdText = rx.Replace(thirdText, GetDataSession.SavedTime);
		}
		AlertDialogManager.ShowVerticalNotificationAlertDialog(
			LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_TITLE_TEXT_ID), 
			LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_2_TEXT_ID),
			null,
			thirdText,
			dialogText);
	}
	
}
