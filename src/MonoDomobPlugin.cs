/*
 * Turns ad-wall points into free hard coins. Awake sets up the wall, and FinishedLoading starts a
 * remaining-point query. A positive score is spent in full and held in _reduceScore, and a spend
 * result of 1 adds that amount to the bank. Dismissing the screen also destroys any object named
 * LoadingWheel.
 */
using UnityEngine;

using System;

[System.Serializable]
public class MonoDomobPlugin : MonoBehaviour 
{
	int _reduceScore;

	public virtual void Awake()
	{
		gameObject.name = "DomobPlugin";

		_reduceScore = 0;

		DomobManager.InitAdWallDomob();
	}

	public virtual void RequestAdWallDomob()
	{
		DomobManager.ShowAdWallDomob();	
	}

	public virtual void ScoreQuery()
	{
		DomobManager.GetRemainPointDomob();
	}
	
	public virtual void FinishedLoading(string nonSense)
	{
		ScoreQuery();
	}

	void ReduceScore(int score)
	{
		_reduceScore = score;
		
		DomobManager.SpendScoreDomob(score);
	}
	
	public virtual void DomobOnDismissScreen(string adInfo)
	{
		if (GameObject.Find("LoadingWheel") != null)
			Destroy(GameObject.Find("LoadingWheel"));
		
		Destroy(gameObject);
	}
	
	public virtual void DidReceiveGetScoreResult(string scoreStr)
	{
		int score = int.Parse(scoreStr);
		
		if (score > 0)
		{
			ReduceScore(score);	
		}
	}

	public virtual void DidReceiveSpendScoreResult(string successStr)
	{
		int success = int.Parse(successStr);
		
		if (success == 1)
		{
			BankGeneralLogic.SetFreeHardCoinNumber(_reduceScore + BankGeneralLogic.GetFreeHardCoinNumber());
		}
		
		_reduceScore = 0;
	}
}
