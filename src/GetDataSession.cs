/*
 * Downloads the saved data for a UUID and checks it against a signature. When it checks out, the
 * data is stored in static fields and a dialog asks whether to overwrite local data. Empty or
 * unverified data instead marks the data as synced. The dialog's type and text depend on whether
 * the local experience level is at most 1.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

[System.Serializable]
public class GetDataSession : BaseSession
{
	/// <summary>
	/// Static, so the verified download and its save time stay readable by other code after this
	/// session is destroyed.
	/// </summary>
	[System.NonSerialized]
	public static  string	 ServerData;
	[System.NonSerialized]
	public static  string	 SavedTime;
	
	private string 			 _UUID;
	private GetDataReadPacket _recvPack;
	
	public GetDataSession(string UUID)
	: base(CommandType.GET_SAVE_DATA_SESSION)
	{
		_sessionTimeOutLimit = 20.0f;
		_UUID 				 = UUID;
		// Clearing this on every new session hides an earlier download until a newly verified one
		// arrives. SavedTime is not cleared here.
		ServerData			 = string.Empty;
		_recvPack			 = null;
	}
	
	protected override bool RunToDo ()
	{
		var writePack = new GetDataWritePacket(_UUID);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		Debug.Log("Send Get Data Query Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack   	  = NetworkOperation.UnPack(recvBuffer) as GetDataReadPacket;
		
		if (_recvPack == null) {
			return false;
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		if (_recvPack != null) {
			// An empty download leaves nothing to offer, so the data is marked synced and no
			// dialog is shown.
			if (_recvPack.GetUserData().Length <= 0) {
				PlayerGeneralLogic.SetDataSynced();
			} else {
				// The expected sign is the MD5 of "uuid=<uuid>&uid=<user ID>&bin=<data>". It is
				// built from GlobalVars.GetUUID() and the local user ID, not from the _UUID field.
				string checksumStr = EncryptedPlayerPrefs.Md5("uuid="+GlobalVars.GetUUID()+"&uid="
					+ PlayerGeneralLogic.GetUserID() + "&bin="+_recvPack.GetUserData());
				if (checksumStr.Equals(_recvPack.GetSign())) {
					ServerData = _recvPack.GetUserData();
					SavedTime  = _recvPack.GetSavedTime();
					
					// The alert prefab is instantiated first, then configured through its
					// MonoAlertDialogPlugin component with one of two alert types.
					GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("AlertPlugins/AlertDialogPlugin"))
						as GameObject;
					
					Regex r;
					
					// At level 1 or below, one notification with title, message, cancel and OK
					// text is shown. Higher levels get a vertical dialog with two option texts.
					if (PlayerGeneralLogic.GetEXPLevel() <= 1) {
						((MonoAlertDialogPlugin)obj.GetComponent(typeof(MonoAlertDialogPlugin))).
							SetAlertType(MonoAlertDialogPlugin.OVERWRITE_DATA_TYPE);
						string message = LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_OVERWRITE_TEXT_ID);
						// "#1" and "#2" are placeholders in the localized text. For example,
						// "Level #1, saved #2" becomes "Level 12, saved <SavedTime>" when the
						// downloaded data yields level 12.
						r = new Regex("#1");
						if (r.IsMatch(message)) {
							message = r.Replace(message, ""+GeneralLogicManager.GetPlayerExpLevelFromData(_recvPack.GetUserData()));
						}
						r = new Regex("#2");
						if (r.IsMatch(message)) {
							message = r.Replace(message, SavedTime);
						}
						AlertDialogManager.ShowNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID
							(CommonMenuUIData.DATA_OVERWRITE_TITLE_TEXT_ID), message,
							LocalizationGeneralLogicData.GetTextByID(
								CommonMenuUIData.DATA_OVERWRITE_CANCEL_TEXT_ID), LocalizationGeneralLogicData.GetTextByID
								(CommonMenuUIData.DATA_OVERWRITE_OK_TEXT_ID));
					} else {
						((MonoAlertDialogPlugin)obj.GetComponent(typeof(MonoAlertDialogPlugin))).
							SetAlertType(MonoAlertDialogPlugin.OVERWRITE_DATA_2_TYPE);
						// Here message carries the local level in "#1", while message2 carries the
						// downloaded level and save time. They are passed last, message2 before
						// message.
						string message = LocalizationGeneralLogicData.GetTextByID(
							CommonMenuUIData.DATA_OVERWRITE_CANCEL_2_TEXT_ID);
						r = new Regex("#1");
						if (r.IsMatch(message)) {
							message = r.Replace(message, ""+PlayerGeneralLogic.GetEXPLevel());
						}
						string message2 = LocalizationGeneralLogicData.GetTextByID
							(CommonMenuUIData.DATA_OVERWRITE_OK_2_TEXT_ID);
						r = new Regex("#1");
						if (r.IsMatch(message2)) {
							message2 = r.Replace(message2, ""+GeneralLogicManager.GetPlayerExpLevelFromData(_recvPack.GetUserData()));
						}
						r = new Regex("#2");
						if (r.IsMatch(message2)) {
							message2 = r.Replace(message2, SavedTime);
						}
						AlertDialogManager.ShowVerticalNotificationAlertDialog(LocalizationGeneralLogicData.GetTextByID(
							CommonMenuUIData.DATA_OVERWRITE_TITLE_TEXT_ID), LocalizationGeneralLogicData.GetTextByID(
							CommonMenuUIData.DATA_OVERWRITE_2_TEXT_ID),
							null, message2, message);
					}
				} else {
					// A sign mismatch is treated like an empty download: the data is marked
					// synced, no dialog is shown, and ServerData stays empty.
					PlayerGeneralLogic.SetDataSynced();
					Debug.Log("FAKE DATA");
				}
			}
		}
		
		base.Destroy();
	}
}
