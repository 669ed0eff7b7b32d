/*
 * Pairs a create distance with a pattern callback; Compare sorts entries by distance ascending, so
 * List.Sort puts the nearest pattern first.
 */
using UnityEngine;

[System.Serializable]
public class ToCreatePatternMeta {
	private float _createDistance;
	private PatternCallBack _patternCallBack;
	
	public ToCreatePatternMeta(float createDistance, PatternCallBack patternCallBack) {
		_createDistance = createDistance;
		_patternCallBack = patternCallBack;
	}
	
	public static int Compare(ToCreatePatternMeta metaA, ToCreatePatternMeta metaB) {
		return metaA.GetCreateDistance().CompareTo(metaB.GetCreateDistance());
	}
	
	public  virtual float GetCreateDistance() {
		return _createDistance;
	}
	
	public  virtual PatternCallBack GetPatternCallBack() {
		return _patternCallBack;
	}

}
