/*
 * Shows an ad wall, addressed by the AdWall name, and turns its points into free hard coins. The
 * requested flag lets only one view request run at a time; it is cleared when an ad arrives, fails
 * or is dismissed. A positive score reply is spent in full, and a subtract reply of 1 credits that
 * amount to the bank.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MonoImmobPlugin : MonoBehaviour 
{
	[NonSerialized]
	public static string AdWall = "AdWall";
	
	private bool requested;
	int _reduceScore;

	public virtual void Awake()
	{
		gameObject.name = "ImmobPlugin";

		_reduceScore = 0;

		requested = false;
		ImmobManager.InitializeImmob(GlobalVars.IMMOB_ADWALL_ID, gameObject.name, null, AdWall);
	}

	public virtual void RequestAdWall()
	{
		if (!requested)
		{
			requested = true;
			ImmobManager.RequestImmobView(AdWall);		
		}
	}

	public virtual void ScoreQuery()
	{
		ImmobManager.ImmobScoreQuery(GlobalVars.IMMOB_ADWALL_ID, null, AdWall);	
	}

	void ReduceScore(int score)
	{
		_reduceScore = score;

		ImmobManager.ImmobScoreSubstract(score, GlobalVars.IMMOB_ADWALL_ID, null, AdWall);
	}

	public virtual void ImmobViewDidReceiveAd(string adunitID)
	{
		requested = false;

		int isAdReady = ImmobManager.ImmobGetIsAdReady(AdWall);
		// The view is placed at 0,0 and shown only when the ready check returns 1, while the
		// loading wheel is removed in either case.
		if (isAdReady == 1)
		{
			ImmobManager.ImmobAddAdViewOntoParentView(AdWall, 0, 0);
			ImmobManager.DisplayImmobView(AdWall);
		}
		
		if (GameObject.Find("LoadingWheel"))
			Destroy(GameObject.Find("LoadingWheel"));
	}

	public virtual void ImmobOnDismissScreen(string adInfo)
	{
		requested = false;

		ImmobManager.RequestImmobView(AdWall);
		ImmobManager.DestroyImmobView(AdWall);

		Destroy(gameObject);
	}

	public virtual void ImmobOnPresentScreen()
	{
	}

	public virtual void ImmobViewDidFailReceiveError(string adInfo)
	{
		requested = false;

		ImmobManager.DestroyImmobView(AdWall);

		Destroy(gameObject);
	}

	public virtual void ImmobViewQueryScore(string adInfo)
	{
		// Only the first comma-separated field is read, so for "25,extra" the score is 25 and then
		// 25 points are subtracted.
		string[] strs = adInfo.Split(","[0]);
		string scoreStr = strs[0];

		int score = int.Parse(scoreStr);
		
		if (score > 0)
		{
			ReduceScore(score);	
		}
	}

	public virtual void ImmobViewReduceScore(string adInfo)
	{
		string[] strs = adInfo.Split(","[0]);
		string successStr = strs[0];

		int success = int.Parse(successStr);
		
		if (success == 1)
		{
			BankGeneralLogic.SetFreeHardCoinNumber(_reduceScore + BankGeneralLogic.GetFreeHardCoinNumber());
		}
		
		_reduceScore = 0;
	}
}
