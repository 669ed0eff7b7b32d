/*
 * Shows a popup that grants a one-time free coin bonus. Awake places the popup and shows a
 * connecting message. The Start coroutine then uses the local taken flag, or waits for the
 * network, sends a query and polls until SetFreeCoinStatus supplies the answer. Update keeps the
 * OK button inert until that answer is known. Pressing OK or tapping the frame away from it may
 * add SPGeneralLogic.FREE_COIN_NUM to the free hard coin count, and both paths then close the
 * popup.
 */
using UnityEngine;
using Boo.Lang;
using System;
using System.Collections;

[Serializable]
public class FreeCoinButton : SimpleRectButtonBase
{
	static private int _WIDTH = 233;
	static private int _HEIGHT = 100;
	
	public FreeCoinButton(Transform buttonView) : base(buttonView.Find("DialogButtonUp"), buttonView.Find("DialogButtonDown"), _WIDTH, _HEIGHT)
	{
	}
	
	public override void OnActiveHandler()
	{
		// Both branches play the back sound. Only when the local flag is unset are the coins added
		// and the flag set. The server is told only if the network manager can be used right then.
		if (SPGeneralLogic.IsFreeCoinTaken() == true)
		{
			if (GameObject.Find("StoreTab"))
			{
				MonoStoreTab storeTab = (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab));
				storeTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
			}
		}
		else
		{
			if (GameObject.Find("StoreTab"))
			{
				MonoStoreTab storeTab = (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab));
				storeTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
			}
			
			BankGeneralLogic.SetFreeHardCoinNumber(SPGeneralLogic.FREE_COIN_NUM + BankGeneralLogic.GetFreeHardCoinNumber());
			SPGeneralLogic.SetFreeCoinTaken();
			
			MonoNetworkManager mgr = MonoNetworkManager.GetInstance();
			if (mgr.CanUse() == true)
			{
				mgr.StartSession(new UserSetStatusSession((byte)SPGeneralLogic.TAKE_FREE_COIN, 1));
			}
		}
		
		// Finds the popup by the name given to it when it was created and closes it. This Destroy
		// also removes any loading wheel.
		MonoFreeCoinDialog freeCoinDialog = (MonoFreeCoinDialog)GameObject.Find("FreeCoinDialog").GetComponent(typeof(MonoFreeCoinDialog));
		freeCoinDialog.Destroy();
	}
	
	public override void OnDownHandler()
	{
		if (GameObject.Find("StoreTab"))
		{
			MonoStoreTab storeTab = (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab));
			storeTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
		}
	}
}

[Serializable]
public class MonoFreeCoinDialog : MonoBehaviour
{
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	
	static private int _WIDTH = 564;
	static private int _HEIGHT = 408;
	
	private FreeCoinButton _okButton;
	
	private int _freeCoinTaken;
	
	public virtual void Awake()
	{
		//First set z axis to -0.5f
		Vector3 tempVec = transform.position;
		tempVec.z = -0.5f;
		transform.position = tempVec;
		
		//Setup range
		_top = ((float)(GlobalVars.GetScreenHeight() / 2 + transform.position.y + (_HEIGHT / 2))) / GlobalVars.GetScreenHeight();
		_bottom = ((float)(GlobalVars.GetScreenHeight() / 2 + transform.position.y - (_HEIGHT / 2))) / GlobalVars.GetScreenHeight();
		_left = ((float)(GlobalVars.GetScreenWidth() / 2 + transform.position.x - (_WIDTH / 2))) / GlobalVars.GetScreenWidth();
		_right = ((float)(GlobalVars.GetScreenWidth() / 2 + transform.position.x + (_WIDTH / 2))) / GlobalVars.GetScreenWidth();
		
		_okButton = new FreeCoinButton(transform.Find("OkButton"));
		
		//Setup texts
		CommonMenuUIData.SetupStoreButtonText(transform.Find("OkButton").Find("DialogText"), CommonMenuUIData.OK_BUTTON_TEXT_ID);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("DescriptionText"), CommonMenuUIData.IAP_CONNECT_TEXT_ID);
		
		// The -1 sentinel keeps the OK button inactive in Update and keeps the Start coroutine
		// polling.
		_freeCoinTaken = -1; //wait for call back
	}
	
	public virtual void SetFreeCoinStatus(int res)
	{
		// Called from outside when the query reply arrives. Start reads the value at its next
		// one-second poll.
		_freeCoinTaken = res; // 1 or 0
	}
	
	public IEnumerator Start()
	{
		if (SPGeneralLogic.IsFreeCoinTaken() == true)
		{
			CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("DescriptionText"), CommonMenuUIData.FREE_COIN_TAKEN_TEXT_ID);
			_freeCoinTaken = 1;
		}
		else
		{
			MonoNetworkManager networkMgr = MonoNetworkManager.GetInstance();
			// Polls once per second and has no timeout, so the popup keeps waiting as long as the
			// network stays unusable.
			while(!networkMgr.CanUse())
			{
				yield return new WaitForSeconds(1);
			}
			
			networkMgr.StartSession(new UserQuerySession((byte)SPGeneralLogic.TAKE_FREE_COIN));
			
			while (_freeCoinTaken == -1)
			{
				yield return new WaitForSeconds(1);
			}
			// 0 means not yet taken: the button text changes to "take". Any other reply is saved
			// locally, so later popups skip the network query.
			if (_freeCoinTaken == 0)
			{
				CommonMenuUIData.SetupStoreButtonText(transform.Find("OkButton").Find("DialogText"), CommonMenuUIData.TAKE_BUTTON_TEXT_ID);
				CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("DescriptionText"), CommonMenuUIData.FREE_COIN_NOT_TAKEN_TEXT_ID);
			}
			else
			{
				CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("DescriptionText"), CommonMenuUIData.FREE_COIN_TAKEN_TEXT_ID);
				SPGeneralLogic.SetFreeCoinTaken();
			}
		}
		
		// Reached once the status is settled, whichever way it was found, so the spinner created
		// by the box button goes away here.
		if (GameObject.Find("LoadingWheel"))
		{
			Destroy(GameObject.Find("LoadingWheel"));
		}
	}
	
	public virtual void Update()
	{
		//wait for call back in Update
		if (_freeCoinTaken != -1)
		{
			_okButton.Core();
		}
		
		if (Input.touchCount != 0)
		{
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			float outputX = (float)touch.position.x / (float)Screen.width;
			float outputY = (float)touch.position.y / (float)Screen.height;
			
			//hide itself
			if (outputX <= _right && outputX >= _left && outputY <= _top && outputY >= _bottom)
			{
				if (!_okButton.TestInRange())
				{
					if (touch.phase == TouchPhase.Began)
					{
						OnCancelHandler();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Removes the loading wheel as well, so closing before the query finishes leaves no spinner
	/// behind.
	/// </summary>
	public virtual void Destroy()
	{
		if (GameObject.Find("LoadingWheel"))
		{
			Destroy(GameObject.Find("LoadingWheel"));
		}
		
		Destroy(gameObject);
	}
	
	public virtual void OnCancelHandler()
	{
		// Unlike the OK button, cancelling grants coins only when the server has answered 0. If
		// the reply is still pending (-1), the popup closes without granting.
		if (!SPGeneralLogic.IsFreeCoinTaken() && _freeCoinTaken == 0)
		{
			BankGeneralLogic.SetFreeHardCoinNumber(SPGeneralLogic.FREE_COIN_NUM + BankGeneralLogic.GetFreeHardCoinNumber());
			SPGeneralLogic.SetFreeCoinTaken();
			
			MonoNetworkManager mgr = MonoNetworkManager.GetInstance();
			if (mgr.CanUse() == true)
			{
				mgr.StartSession(new UserSetStatusSession((byte)SPGeneralLogic.TAKE_FREE_COIN, 1));
			}
		}
		
		if (GameObject.Find("StoreTab"))
		{
			MonoStoreTab storeTab = (MonoStoreTab)GameObject.Find("StoreTab").GetComponent(typeof(MonoStoreTab));
			storeTab.GetUIAudioManager().PlaySoundByID(AudioData.UI_BACK_SOUND_ID);
		}
			
		Destroy();
	}
}
