/*
 * Turns ad-wall points into free hard coins. Awake sets up the ad wall. A score result above zero
 * is spent in full and held in _reduceScore, and a spend result of 1 adds that held amount to the
 * bank before it is reset to 0. Dismissing the screen destroys this object.
 */
using UnityEngine;

[System.Serializable]
public class MonoDianruPlugin : MonoBehaviour 
{
	int _reduceScore;

	public virtual void Awake()
	{
		gameObject.name = "DianruPlugin";

		_reduceScore = 0;

		DianruManager.InitAdWall();
	}

	public virtual void RequestAdWall()
	{
		DianruManager.ShowAdWall();	
	}

	public virtual void ScoreQuery()
	{
		DianruManager.GetRemainPoint();
	}

	void ReduceScore(int score)
	{
		_reduceScore = score;

		DianruManager.SpendScore(score);
	}

	public virtual void DianruOnDismissScreen(string adInfo)
	{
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
