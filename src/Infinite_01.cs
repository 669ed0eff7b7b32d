/*
 * Concrete infinite pickup with type id INFINITE_01_TYPE. That id makes BaseGood give it the
 * matching flasher and a lifetime that effectively never runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Infinite_01 : BaseInfinite{

	[NonSerialized] private static int STATIC_OBJECT_TYPE = StaticObjectData.INFINITE_01_TYPE;
	
	public Infinite_01(Transform staticObjTrans, int bornX, int bornZ, List<InfiniteBuffMeta> buffList,int runtimeID):base(staticObjTrans,STATIC_OBJECT_TYPE,bornX,bornZ,buffList,runtimeID){
	}
	
	public override void Active (bool isLocal) {
		base.Active(isLocal);
		
	}
}
