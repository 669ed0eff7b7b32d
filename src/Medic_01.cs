/*
 * Healing pickup with type id MEDIC_01_TYPE, so it gets the medic flasher.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Medic_01 : BaseMedic{

	[NonSerialized] private static int STATIC_OBJECT_TYPE = StaticObjectData.MEDIC_01_TYPE;
	
	public Medic_01(Transform staticObjTrans, int bornX, int bornZ,int runtimeID):base(staticObjTrans,STATIC_OBJECT_TYPE,bornX,bornZ,runtimeID){
		
	}
	
	public override void Active (bool isLocal) {
		base.Active(isLocal);
		// isLocal chooses who is healed by MEDIC_INCREASE_RATIO: the local player when true,
		// otherwise the remote player.
		if(isLocal)
			MonoBasicLevel.levelManager.GetPlayer().IncreaseHPByRatio(StaticObjectData.MEDIC_INCREASE_RATIO);
		else
			MonoBasicLevel.levelManager.GetRemotePlayer().IncreaseHPByRatio(StaticObjectData.MEDIC_INCREASE_RATIO);
	}
}
