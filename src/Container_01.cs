/*
 * A container with one fixed static-object type id. It passes the drop list, runtime id and drop
 * flag unchanged to BaseContainer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Container_01 : BaseContainer{	
	// Static object type id.
	[NonSerialized]
	static int 					STATIC_OBJECT_TYPE		= StaticObjectData.CONTAINER_01_TYPE;
	
	public Container_01(Transform staticObjTrans, int bornX, int bornZ, List<int> dropList, int runtimeID, bool drop):base(staticObjTrans, 
		STATIC_OBJECT_TYPE, bornX, bornZ, dropList, runtimeID, drop){
	}	
}
