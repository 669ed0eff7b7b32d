/*
 * Holds one buff as a type code and a ratio, both fixed at construction; the static constants give
 * five type codes, and Act here only writes the pair to the Unity log.
 */
using UnityEngine;

[System.Serializable]
public class InfiniteBuffMeta {
	
	[System.NonSerialized]
	public static int HP_BUFF_TYPE = 1;
	[System.NonSerialized]
	public static int AMMO_BUFF_TYPE = 2;
	[System.NonSerialized]
	public static int ATK_BUFF_TYPE = 3;
	[System.NonSerialized]
	public static int LIFE_BUFF_TYPE = 4;
	[System.NonSerialized]
	public static int STORE_BUFF_TYPE = 5;
	
	protected float _ratio;
	protected int _type;
	
	public InfiniteBuffMeta(int type, float ratio) {
		_type = type;
		_ratio = ratio;
	}
	
	public virtual int GetBuffType() {
		return _type;
	}
	
	public virtual float GetRatio() {
		return _ratio;
	}
	
	public virtual void Act() {
		Debug.Log("Type: " + _type + " , Ratio: " + _ratio);
	}
}
