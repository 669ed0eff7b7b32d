/*
 * Daily bonus dialog showing one weapon with its power, its hard price, a discounted price and a
 * countdown. A touch inside the frame that misses the buy button closes it. Awake fixes the
 * position and computes the frame bounds. Init must follow with the weapon index, because Update
 * uses the buy button Init creates. Update does nothing while a daily award dialog exists.
 */
using UnityEngine;

/// <summary>
/// Mono daily bonus dialog.
/// </summary>
[System.Serializable]
public class MonoDailyBonusDialog : MonoBehaviour
{
	[System.NonSerialized]
	private static int _WIDTH = 564;
	[System.NonSerialized]
	private static int _HEIGHT = 408;
	
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	
	// buttons function handlers
	private DailyBonusBuyButton _buyButton;
	
	// data
	private int _weaponID;
	
	private GameObject _weaponIcon;
	
	public void Awake()
	{	
		// setup position
		transform.position = new Vector3(0,0,-0.5f);
		// Bounds are fractions of the screen so they compare directly with touch positions divided
		// by Screen.width and Screen.height. For example, a height of 640, y of 0 and _HEIGHT of
		// 408 give _top (320+204)/640 ≈ 0.82 and _bottom (320-204)/640 ≈ 0.18.
		_top    = (GlobalVars.GetScreenHeight()/2 + transform.position.y + _HEIGHT/2) / GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight()/2 + transform.position.y - _HEIGHT/2) / GlobalVars.GetScreenHeight();
		_left   = (GlobalVars.GetScreenWidth()/2  + transform.position.x - _WIDTH/2 ) / GlobalVars.GetScreenWidth();
		_right  = (GlobalVars.GetScreenWidth()/2  + transform.position.x + _WIDTH/2 ) / GlobalVars.GetScreenWidth();
		
		// Setup TitleText
		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("TitleText"), CommonMenuUIData.DAILY_BONUS_TEXT_ID);
	}
	
	public void Init(int weaponID)
	{
		_weaponID = weaponID;
		
		// Setup button
		_buyButton = new DailyBonusBuyButton(transform.Find("OkButton"), _weaponID);
		
		//load by index
		_weaponIcon = Instantiate(Resources.Load(WeaponGeneralLogicData.WEAPON_ICON_RESOURCES_PATH[_weaponID])) as GameObject;
		
		// The icon sits 95 units left of and 35 above the dialog centre, offset slightly in z from
		// the frame.
		_weaponIcon.transform.position = new Vector3(transform.position.x - 95, transform.position.y + 35, transform.position.z-0.001f);
		
		CommonMenuUIData.SetupAmmoTextDirectly(transform.Find("PowerText"), LocalizationGeneralLogicData.GetTextByID(CommonMenuUIData.POWER_TEXT_ID));
		transform.Find("PowerText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
		// Power is looked up by weapon index and then by that weapon's current grade.
		CommonMenuUIData.SetupAmmoTextDirectly(transform.Find("PowerFigureText"),  "" + WeaponGeneralLogic.DISPLAY_POWER[_weaponID][WeaponGeneralLogic.GetWeaponGradeList()[_weaponID]]);
		transform.Find("PowerFigureText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_2);
		
		// With a nonzero hard price the price text is filled in and the soft-coin icon is hidden
		// by scaling it to zero.
		if (WeaponGeneralLogic.PRICE_HARD[_weaponID] != 0)
		{
			(transform.Find("OriginalPriceText").GetComponent("TextMesh") as TextMesh).text = "" + WeaponGeneralLogic.PRICE_HARD[_weaponID];
			transform.Find("OriginalPriceText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
			transform.Find("OriginalSoftCoin").localScale = new Vector3(0,0,0);
		}
		
		if (WeaponGeneralLogic.PRICE_HARD[_weaponID] != 0)
		{
			// The cast truncates. For example, if the ratio were 0.5, a price of 25 would give
			// 12.5 and show 12.
			int discountHard = (int)(WeaponGeneralLogic.PRICE_HARD[_weaponID]*WeaponGeneralLogicData.DAILY_BONUS_DISCOUNT_RATIO);
			(transform.Find("DiscountPriceText").GetComponent("TextMesh") as TextMesh).text = "" + discountHard;
			transform.Find("DiscountPriceText").renderer.material.SetColor("_Color", CommonMenuUIData.BLUE_COLOR_1);
			transform.Find("DiscountSoftCoin").localScale = new Vector3(0,0,0);
		}
		
		transform.Find("OriginalSlash").renderer.material.SetColor("_Color", CommonMenuUIData.RED_COLOR_1);
		
		UpdateTime();
	}
	
	public void Start()
	{
	}
	
	public void UpdateTime()
	{
		string str = WeaponGeneralLogic.GetDailyBonusTimeLeft();
		// The text and colour are written only when the time string has changed, since this runs
		// every frame.
		if ((transform.Find("LeftTimeText").GetComponent("TextMesh") as TextMesh).text != str)
		{
			(transform.Find("LeftTimeText").GetComponent("TextMesh") as TextMesh).text = str;
			transform.Find("LeftTimeText").renderer.material.SetColor("_Color", CommonMenuUIData.PINK_COLOR_1);
		}
	}
	
	public void Update()
	{	
		if (GameObject.FindWithTag("DailyAwardDialog") != null)
			return;
		
		_buyButton.Core();
		
		UpdateTime();
		
		if (Input.touchCount != 0)
		{	
			// Only the most recent touch is tested, in the same screen fractions as the bounds.
			Touch touch = Input.GetTouch(Input.touchCount-1);
			float touchX = touch.position.x/Screen.width;
			float touchY = touch.position.y/Screen.height;
			
			// The dialog closes only on the Began phase of a touch inside the frame that misses
			// the buy button.
			if (!(touchX > _right || touchX < _left || touchY > _top  || touchY < _bottom))
			{
				// inside, close unless the buy button is hit
				if (!_buyButton.TestInRange()) 
				{
					 if (touch.phase == TouchPhase.Began)
					 	Destroy();
				}
			}
			else
			{
				// outside, do nothing
			}
		}
	}
	
	/// <summary>
	/// The weapon icon was instantiated separately, so it is destroyed explicitly along with the
	/// dialog.
	/// </summary>
	public void Destroy()
	{
		Destroy (_weaponIcon);
		Destroy(gameObject);	
	}
}
