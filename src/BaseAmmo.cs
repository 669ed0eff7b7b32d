/*
 * Base for ammo pickups. It only hands BaseGood the good-item particle resource path and adds no
 * behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseAmmo : BaseGood{
	public BaseAmmo(Transform staticObjTrans, int typeID, int bornX, int bornZ, int runtimeID):
			base(staticObjTrans, typeID, bornX, bornZ, runtimeID, "Effect/PureParticle/GoodItemParticle"){
	}
	public override void Active (bool isLocal)
	{
		base.Active (isLocal);
	}
}
