/*
 * Cycles through four paired child objects, switching every SWITCH_TIME seconds. After each
 * switch, one of P001 to P004 is shown at full scale and its partner four numbers higher is
 * hidden, while the remaining objects from P005 to P008 are shown.
 */
using UnityEngine;
using Boo.Lang;
[System.SerializableAttribute]
public class MonoSurvivalEffect : MonoBehaviour {
	private int _currentItem;
	private float _currentTimeLeft;
	[System.NonSerializedAttribute]
	private static float SWITCH_TIME = 1f;	
	[System.NonSerializedAttribute]
	private static int ITEM_NUM = 4;
	
	public virtual void Awake() {
		for(int i=1; i <= ITEM_NUM; i += 1) {
			transform.Find("P00" + i).localScale = Vector3.zero;
		}
		_currentItem = 1;
		transform.Find("P00" + (_currentItem + ITEM_NUM)).localScale = Vector3.zero;
		transform.Find("P00" + _currentItem).localScale = Vector3.one;
		_currentTimeLeft = SWITCH_TIME;
	}
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		_currentTimeLeft -= Time.deltaTime;
		if (_currentTimeLeft < 0){
			// Wraps the index within 1 to 4: from item 3, (3 + 1) % 4 = 0 is mapped to 4, and from
			// item 4 the result is 1.
			_currentItem = (_currentItem + 1) % ITEM_NUM;
			if (_currentItem == 0){
				_currentItem = ITEM_NUM;
			}
			for(int i = 5; i <= ITEM_NUM * 2; i += 1) {
				transform.Find("P00" + i).localScale = Vector3.one;
			}
			for(int i=1; i <= ITEM_NUM; i += 1) {
				transform.Find("P00" + i).localScale = Vector3.zero;
			}
			transform.Find("P00" + _currentItem).localScale = Vector3.one;
			transform.Find("P00" + (_currentItem + ITEM_NUM)).localScale = Vector3.zero;
			_currentTimeLeft = SWITCH_TIME;
		}
	}
	
}
