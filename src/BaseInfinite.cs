/*
 * A pickup that keeps the base pickup handling and also opens an infinite-mode dialog set up with
 * the buffs it carries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BaseInfinite : BaseGood{
	
	/// <summary>
	/// Stored as passed in; the dialog's SetBuff receives this same list on pickup.
	/// </summary>
	protected List<InfiniteBuffMeta> _buffList;
	
	public BaseInfinite(Transform staticObjTrans, int typeID, int bornX, int bornZ, List<InfiniteBuffMeta> buffList,int runtimeID):base(staticObjTrans,typeID,bornX,bornZ,runtimeID, "Effect/PureParticle/GoodItemParticle"){
		_buffList = buffList;
	}
	
	public override void Active (bool isLocal) {
		base.Active (isLocal);
		GameObject infiniteDialog = GameObject.Instantiate(Resources.Load("InLevelUI/Infinite/InfiniteDialog")) as GameObject;
		((MonoInfiniteDialog)(infiniteDialog.GetComponent(typeof(MonoInfiniteDialog)))).SetBuff(_buffList);
	}
}
