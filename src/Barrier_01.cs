/*
 * A barrier with one fixed static-object type id. All of its behaviour comes from BaseBarrier.
 */
using System;
using UnityEngine;

[Serializable]
public class Barrier_01 : BaseBarrier {
	// Static object type id.
	[NonSerialized]	
	static int STATIC_OBJECT_TYPE		= StaticObjectData.BARRIER_01_TYPE;

	public Barrier_01(Transform staticObjTrans, int bornX, int bornZ, int runtimeID):base(staticObjTrans, 
		STATIC_OBJECT_TYPE, bornX, bornZ, runtimeID){
	}
}
