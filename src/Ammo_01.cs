/*
 * An ammo pickup with a fixed static-object type id. When activated, it raises a player's ammo by
 * a ratio taken from StaticObjectData.
 */
using System;
using UnityEngine;

[Serializable]
public class Ammo_01 : BaseAmmo {	
	// Static object type id.
	[NonSerialized]	
	static int STATIC_OBJECT_TYPE		= StaticObjectData.AMMO_01_TYPE;
		
	public Ammo_01(Transform staticObjTrans, int bornX, int bornZ, int runtimeID):base(staticObjTrans, 
		STATIC_OBJECT_TYPE, bornX, bornZ, runtimeID){
	}
	
	public override void Active(bool isLocal)
	{
		base.Active (isLocal);
		
		// In PvP, isLocal picks which side's player gets the ammo, at the PvP ratio. In other
		// levels, the local player always receives it at the normal ratio.
		if(MonoBasicLevel.levelManager.IsPvPLevel()){
			if(isLocal)	MonoBasicLevel.levelManager.GetPlayer().IncreaseAmmoByRatio(StaticObjectData.PVP_AMMO_INCREASE_RATIO);
			else MonoBasicLevel.levelManager.GetRemotePlayer().IncreaseAmmoByRatio(StaticObjectData.PVP_AMMO_INCREASE_RATIO);
		}
		else{
			MonoBasicLevel.levelManager.GetPlayer().IncreaseAmmoByRatio(StaticObjectData.AMMO_INCREASE_RATIO);
		}
	}
}
