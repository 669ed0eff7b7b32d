/*
 * Passive obstacle with no per-frame state or animation. It stays until SetDestroy is called,
 * after which IsToBeDestory reports true.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseBarrier :BaseStaticObject{
	bool		_isToBeDestroyed		= false;

	public BaseBarrier(Transform staticObjTrans, int typeID, int bornX, int bornZ, int runtimeID):base(staticObjTrans, typeID, bornX, bornZ, runtimeID){
		_isToBeDestroyed			= false;
	}
	/// <summary>
	/// These empty overrides keep the base class from throwing when Core runs each frame.
	/// </summary>
	protected override void UpdateAnimation(){
	}
	protected override void UpdateState(){
	}
	public virtual void SetDestroy(){
		_isToBeDestroyed			= true;
	}
	public override bool IsToBeDestory(){
		return _isToBeDestroyed;
	}
	public override void Core ()
	{
		base.Core ();
	}
}
