/*
 * A destination area with one fixed static-object type id. All of its behaviour is inherited from
 * BaseDestination.
 */
using System;
using UnityEngine;

[Serializable]
public class Destination_01 : BaseDestination {	
	// Static object type id.
	[NonSerialized]	
	static int STATIC_OBJECT_TYPE		= StaticObjectData.DESTINATION_01_TYPE;
		
	public Destination_01(Transform staticObjTrans, int bornX, int bornZ, int runtimeID):base(staticObjTrans, 
		STATIC_OBJECT_TYPE, bornX, bornZ, runtimeID){		
	}
}
