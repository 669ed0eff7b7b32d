/*
 * Holds the parameters of one pending NPC creation, all fixed at construction and read back
 * through getters. Compare orders two entries by create time ascending, so it can be passed to
 * List.Sort to put earlier spawns first, with equal times comparing as 0. The elite-type and drop
 * lists are kept as the same references the caller passed, so later changes to those lists show
 * through.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ToCreateNPCMeta {

	private float _createTime;
	private int _typeID;
	private float _bornX;
	private float _bornZ;
	private bool _skipBorn;
	private List<int> _eliteTypeList;
	private List<int> _dropList;
	private bool _isMirror;
	private int _runtimeID;

	public ToCreateNPCMeta(float createTime, int typeID, float bornX, float bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList, bool isMirror) {
		_createTime = createTime;
		_typeID = typeID;
		_bornX = bornX;
		_bornZ = bornZ;
		_skipBorn = skipBorn;
		_runtimeID = runtimeID;
		_eliteTypeList = eliteTypeList;
		_dropList = dropList;
		_isMirror = isMirror;
	}

	public static int Compare(ToCreateNPCMeta metaA, ToCreateNPCMeta metaB) {
		return metaA.GetCreateTime().CompareTo(metaB.GetCreateTime());
	}

	public  virtual float GetCreateTime() {
		return _createTime;
	}

	public  virtual int GetTypeID() {
		return _typeID;
	}

	public  virtual float GetBornX() {
		return _bornX;
	}

	public  virtual float GetBornZ() {
		return _bornZ;
	}

	public  virtual bool IsSkipBorn() {
		return _skipBorn;
	}

	public  virtual int GetRuntimeID() {
		return _runtimeID;
	}

	public  virtual List<int> GetEliteTypeList() {
		return _eliteTypeList;
	}

	public  virtual List<int> GetDropList() {
		return _dropList;
	}

	public  virtual bool GetIsMirror() {
		return _isMirror;
	}
}
