using UnityEngine;

/// <summary>
/// Empty weapon slot: it reports zero ammo and ignores refills and endless-mode buffs.
/// </summary>
[System.Serializable]
public class PlayerWithNull : BasePlayerState
{
	public PlayerWithNull (Animation playerAnimation,Transform playerTransform,BasicPlayer basicPlayer,int weaponControlID,int weaponID) : base(playerAnimation,playerTransform,basicPlayer,weaponControlID,weaponID)
	{
	}	
	
	public override int GetAmmoMax ()
	{
		return 0;
	}
	
	public override int GetAmmo ()
	{
		return 0;
	}

	public override void IncreaseAmmo (int value)
	{
		;
	}

	public override void IncreaseAmmoByRatio (float ratio)
	{
		;
	}

	public override void SetInfiniteBuff (float ammoBuff, float atkBuff)
	{
		;
	}
}
