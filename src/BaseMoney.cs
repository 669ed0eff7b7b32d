/*
 * Base for coin pickups. It fixes the particle effect path and adds nothing to the base pickup
 * behaviour.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BaseMoney : BaseGood{
	
	
	public BaseMoney(Transform staticObjTrans, int typeID, int bornX, int bornZ, int runtimeID):base(staticObjTrans,typeID,bornX,bornZ,runtimeID, "Effect/PureParticle/GoodItemParticle"){
	}
	
	public override void Active (bool isLocal) {
		base.Active (isLocal);
	}
}
