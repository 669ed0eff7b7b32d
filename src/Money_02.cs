/*
 * Coin pickup with type id MONEY_02_TYPE, so it gets its own flasher.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Money_02 : BaseMoney{
	
	[NonSerialized] private static int STATIC_OBJECT_TYPE = StaticObjectData.MONEY_02_TYPE;
	
	public Money_02(Transform staticObjTrans, int bornX, int bornZ, int runtimeID):base(staticObjTrans,STATIC_OBJECT_TYPE,bornX,bornZ,runtimeID){
	}
	
	public override void Active (bool isLocal) {
		base.Active (isLocal);
		// The soft-coin amount comes from GET_MONEY_02_INCREASE_VALUE for the level's difficulty.
		// It is credited through the level scorer to the local or remote side, according to
		// isLocal.
		int levelHardLevel = MonoBasicLevel.levelManager.GetLevelHardLevel();
		MonoBasicLevel.levelManager.GetLevelScorer().IncreaseSoftCoin(StaticObjectData.GET_MONEY_02_INCREASE_VALUE(levelHardLevel),isLocal);
	}
}
