/*
 * A container with its own fixed static-object type id. Drop list, runtime id and drop flag go
 * straight to BaseContainer unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Container_02 : BaseContainer {
	// Static object type id.
	[NonSerialized]
	static int 					STATIC_OBJECT_TYPE		= StaticObjectData.CONTAINER_02_TYPE;
	
	public Container_02(Transform staticObjTrans, int bornX, int bornZ, List<int> dropList, int runtimeID, bool drop):base(staticObjTrans, 
		STATIC_OBJECT_TYPE, bornX, bornZ, dropList, runtimeID, drop){
	}	
}
