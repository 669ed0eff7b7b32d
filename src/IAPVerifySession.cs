/*
 * Sends a purchase receipt for verification and passes the server's receipt, sign and result on
 * within RunToDo. If no reply was decoded by the time the session is destroyed, HandleTimeOut
 * clears the pending purchase state and shows a time-out alert.
 */
using UnityEngine;
using System;

[System.Serializable]
public class IAPVerifySession : BaseSession
{
	private string 					_receipt;
	private IAPReceiptReadPacket 	_recvPack;
	
	public IAPVerifySession(string receipt)
	: base(CommandType.CMD_VERIFY_SESSION)
	{
		_sessionTimeOutLimit = 20.0f;
		_receipt 			 = receipt;
		_recvPack 			 = null;
	}
	
	protected override bool RunToDo ()
	{
		var writePack = new IAPReceiptWritePacket(_receipt);
		
		if (!NetworkOperation.SendPack(_stream, writePack)) {
			return false;	
		}
		
		Debug.Log("Send IAP Receipt Successfully!");
		
		byte[] recvBuffer = RecvBuffer();
		_recvPack   	  = NetworkOperation.UnPack(recvBuffer) as IAPReceiptReadPacket;
		
		if (_recvPack == null) {
			return false;
		} else {
				
			// Verification is forwarded here rather than in Destroy, so Destroy only has to handle
			// the no-reply case.
			StoreKitGeneralLogic.VerifyReceipt(
				_recvPack.GetReceipt()
				, _recvPack.GetSign()
				, _recvPack.GetResult());
		}
		
		return true;
	}
	
	public override void Destroy ()
	{
		// A null reply covers a failed send, an unreadable reply, or a run that ended before
		// decoding.
		if (_recvPack == null) {
			HandleTimeOut();
		}
		
		base.Destroy();
	}
	
	/// <summary>
	/// Virtual, so a subclass can replace the time-out handling.
	/// </summary>
	protected virtual void HandleTimeOut()
	{
		// Removes the loading wheel if present, then clears both purchase callbacks and the
		// purchasing flag before showing the alert.
		if (GameObject.Find("LoadingWheel") != null) {
			GameObject.Destroy(GameObject.Find("LoadingWheel"));
		}
		
		MonoStoreKitEventListener.IAP_PURCHASE_CALLBACK = null;
		StoreKitGeneralLogic.IAP_PURCHASE_VERIFY_CALLBACK = null;
		
		BankBuyButton.UnSetIAPPurchasing();
		
		AlertDialogManager.ShowNotificationAlertDialog(
			LocalizationGeneralLogicData.GetTextByID(
				CommonMenuUIData.IAP_VERIFY_TIME_OUT_TITLE_TEXT_ID
			),
			LocalizationGeneralLogicData.GetTextByID(
				CommonMenuUIData.IAP_VERIFY_TIME_OUT_TEXT_ID
			),
			LocalizationGeneralLogicData.GetTextByID(
				CommonMenuUIData.BLACK_LIST_ALERT_OK_TEXT_ID
			), null);
	}
}
