/*
 * A short-lived label that reports how save data syncing turned out. Awake moves it to the
 * bottom-right corner, 20 units in from each edge, hides it by scaling it to zero and calls
 * DontDestroyOnLoad on it. Init picks the text, Start starts one colour flash and a 4.5-second
 * lifetime, and Update runs the flash, shows the label on its first frame and destroys it when the
 * time runs out.
 */
using UnityEngine;

[System.Serializable]
public class MonoSaveDataStatus : MonoBehaviour {
	//*************************显示时间数据***************************//
	[System.NonSerialized]
	static float DISPLAY_TIME = 4.5f;

	//*************************显示文字闪烁数据***********************//
	[System.NonSerialized]
	public static Color STATUS_FLASH_COLOR = new Color(0.988f , 0.671f, 0.012f, 1.0f);

	/// <summary>
	/// The same colour as STATUS_FLASH_COLOR with alpha 0, so the flash fades the text in from
	/// invisible.
	/// </summary>
	[System.NonSerialized]
	public static Color STATUS_FLASH_ORIGIN_COLOR = new Color(0.988f , 0.671f, 0.012f, 0);

	[System.NonSerialized]
	public static float STATUS_FLASH_UP_TIME = 0.5f;

	[System.NonSerialized]
	public static float STATUS_FLASH_HOLD_TIME = 3.5f;
		
	/// <summary>
	/// Up, hold and down times add up to 0.5 + 3.5 + 0.5 = 4.5 seconds, equal to DISPLAY_TIME.
	/// </summary>
	[System.NonSerialized]
	public static float STATUS_FLASH_DOWN_TIME = 0.5f;
	
	[System.NonSerialized]
	public static int STATUS_FLASH_TIMES = 1;
	
	private TextMesh _hintText;
	
	private float _displayTimeLeft;
	
	private Flasher _displayTextFadeFlasher;
	
	public MonoSaveDataStatus(){

	}
	
	public virtual void Awake(){
		_hintText = transform.Find("StatusText").GetComponent(typeof(TextMesh)) as TextMesh;
		int tempPosition = GlobalVars.GetScreenWidth() /2  - 20;
		Vector3 tempVector = transform.position;
		tempVector.x = tempPosition;
		transform.position = tempVector;
		tempPosition = -GlobalVars.GetScreenHeight() /2  + 20;
		tempVector = transform.position;
		tempVector.y = tempPosition;
		transform.position = tempVector;
		transform.localScale = Vector3.zero;
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Status 1 shows the synced text. Any other value shows the failure text with the number
	/// appended, for example status -3 adds "-3".
	/// </summary>
	public virtual void Init(int status){
		if(status == 1)
			CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("StatusText") , CommonMenuUIData.DATA_SYNCED_TEXT_ID);
		else
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(transform.Find("StatusText") , LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.DATA_SYNCED_FAILED_TEXT_ID) + status);
	}
	
	public virtual void Start(){
		_displayTextFadeFlasher = new Flasher((Renderer)_hintText.GetComponentInChildren(typeof(Renderer)) , STATUS_FLASH_COLOR , STATUS_FLASH_UP_TIME , STATUS_FLASH_HOLD_TIME , STATUS_FLASH_DOWN_TIME , Flasher.MAINCOLOR , STATUS_FLASH_ORIGIN_COLOR);
		_displayTextFadeFlasher.ActFlash(STATUS_FLASH_TIMES);
		
		_displayTimeLeft = DISPLAY_TIME;

	}
	
	public virtual void Update(){
		if(_displayTimeLeft >= 0){
			_displayTimeLeft -= Time.deltaTime;
			_displayTextFadeFlasher.Core();
			// The label stays at zero scale until the first Update after Start, when the flasher
			// already exists.
			if(transform.localScale == Vector3.zero)
				transform.localScale = Vector3.one;
		}
		
		// The flasher reference is cleared and the object destroyed on the first frame after the
		// lifetime drops below zero.
		if(_displayTimeLeft < 0){
			_displayTextFadeFlasher = null;
			Destroy(gameObject);
		}
	}
}
