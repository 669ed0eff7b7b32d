/*
 * A stamina-charge dialog that centers itself, builds its two purchase buttons and stamina labels,
 * and closes when the player touches outside it. Awake computes the dialog's bounds as fractions
 * of the screen. Each frame, Update runs both buttons' Core and then tests the newest touch
 * against those bounds. Destroy removes the whole game object; the charge buttons also call it
 * through a scene lookup after a press.
 */
using UnityEngine;
using System;

[Serializable]public class MonoChargeStaminaDialog : MonoBehaviour {
	[NonSerialized]static int _WIDTH = 564;
	[NonSerialized]static int _HEIGHT = 408;

	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	
	private ChargeStaminaPopUpButton1 _chargeButton1;
	private ChargeStaminaPopUpButton2 _chargeButton2;
	
	public virtual void Awake(){
		Vector3 position = transform.position;
		position.x = 0;
		position.y = 0;
		position.z = -0.5f;
		transform.position = position;

		// Bounds are normalized to 0..1 by adding half the screen size to the dialog's offset. For
		// example, with a 960-tall screen and y at 0, _top = (480 + 204) / 960 = 0.7125. The 204
		// comes from the integer division 408 / 2.
		_top = (GlobalVars.GetScreenHeight()/2 + (transform.position.y + _HEIGHT/2))/GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight()/2 + (transform.position.y - _HEIGHT/2))/GlobalVars.GetScreenHeight();
		_left = (GlobalVars.GetScreenWidth()/2 + (transform.position.x - _WIDTH/2))/GlobalVars.GetScreenWidth();
		_right = (GlobalVars.GetScreenWidth()/2 + (transform.position.x + _WIDTH/2))/GlobalVars.GetScreenWidth();

		_chargeButton1 = new ChargeStaminaPopUpButton1(this.transform.Find("ChargeButton1"));
		_chargeButton2 = new ChargeStaminaPopUpButton2(this.transform.Find("ChargeButton2"));
		
		CommonMenuUIData.SetupStoreFrameTitleFrontText(this.transform.Find("TitleText"), CommonMenuUIData.CHARGE_STAMINA_TEXT_ID);
		((TextMesh)this.transform.Find("StaminaNum1").GetComponent(typeof(TextMesh)) as TextMesh).text="+" + PlayerGeneralLogicData.STAMINIA_CHARGE_NUM_1;
		this.transform.Find("StaminaNum1").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		((TextMesh)this.transform.Find("StaminaNum2").GetComponent(typeof(TextMesh)) as TextMesh).text="+" + PlayerGeneralLogicData.STAMINIA_CHARGE_NUM_2;
		this.transform.Find("StaminaNum2").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
	}

	public virtual void Start(){
	}
	
	public virtual void Update(){
		_chargeButton1.Core();
		_chargeButton2.Core();
		if(Input.touchCount != 0){
			// Only the last touch in the list is examined.
			Touch newestTouch = Input.GetTouch(Input.touchCount-1);
			float touchX = newestTouch.position.x/Screen.width;
			float touchY = newestTouch.position.y/Screen.height;
			// && binds tighter than ||, so a touch outside the bounds closes the dialog in any
			// phase. A touch inside closes it only when it begins and misses both buttons.
			if(touchX > _right || touchX < _left || touchY < _bottom || touchY > _top || !_chargeButton1.TestInRange() && !_chargeButton2.TestInRange() && newestTouch.phase==TouchPhase.Began)
				Destroy();
		}
	}
	
	public virtual void Destroy(){
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
