/*
 * Drives the stamina widget every frame. It shows current/max stamina as text, sets a bar material
 * cutoff from the time left in the current charge, turns the text red below a quarter of the
 * maximum, and ticks the wrapped StaminaButton's input and flash effects. Awake caches child
 * objects by name. Start then adds back any stamina cost recorded by the level logic and forces
 * one full refresh. ShowUseEffect and ShowChargeEffect start a floating "-n" or "+n" mark, which
 * UpdateAniMark slides during later UpdateAll calls.
 */
using UnityEngine;

[System.Serializable] 

public class MonoStaminaUI : MonoBehaviour
{
	private TextMesh _staminaTextMesh;
	private MeshRenderer _staminaTextMeshRenerder;
	
	private StaminaButton _staminaButton;
	
	private MeshRenderer _barRenerder;
	[System.NonSerialized] 
	private static float START_ANGLE;
	[System.NonSerialized] 
	private static float CUTOFF_MIN = 0.1f;
	[System.NonSerialized] 
	private static float CUTOFF_MAX = 0.9f;
	[System.NonSerialized] 
	private static float END_ANGLE = 270;
	[System.NonSerialized] 
	private static float POINTER_RADIUS = 47;
	/// <summary>
	/// Last stamina value used for the text colour. The colour is reset only when the fresh value
	/// differs from this, and Awake's -1 makes the first comparison differ.
	/// </summary>
	private int _currentStamina;
	[System.NonSerialized] 
	private static float COLOR_THRESHOLD = 0.25f;
	[System.NonSerialized] 
	private static Color RED_COLOR = new Color(1f, 0.066f, 0.196f, 1f);
	[System.NonSerialized] 
	private static Color BLUE_COLOR = new Color(0.066f, 0.349f, 1f, 1f);
	
	private Transform _aniMark;
	[System.NonSerialized] 
	private static int ANI_START_Y = 0;
	[System.NonSerialized] 
	private static int ANI_END_Y = -80;
	[System.NonSerialized] 
	private static float ANI_TIME= 0.9f;
	/// <summary>
	/// Seconds left in the mark animation. Zero or below means idle, so Awake's -0.1 starts with no
	/// animation running.
	/// </summary>
	private float _aniLeftTime;
	/// <summary>
	/// Target local y of the running mark animation: ANI_END_Y (-80) after a use, ANI_START_Y-30
	/// (-30) after a charge.
	/// </summary>
	private int _aniEndY;
	
	public virtual void Awake()
	{		
		_staminaButton = new StaminaButton(transform.Find("BG"));
		
		_barRenerder = this.transform.Find("StaminaBar").renderer as MeshRenderer;
		
		_staminaTextMesh = this.transform.Find("StaminaText").GetComponent("TextMesh") as TextMesh;
		_staminaTextMeshRenerder = this.transform.Find("StaminaText").renderer as MeshRenderer;
		
		_currentStamina = -1;
		
		_barRenerder.material.SetColor("_Color", BLUE_COLOR); 
		_barRenerder.material.SetColor("_Emission", BLUE_COLOR); 	
		
		_aniMark = this.transform.Find("AniMark");
		// The mark stays hidden at zero scale until a Show...Effect call sets it to one.
		_aniMark.localScale = Vector3.zero;
		_aniLeftTime = -0.1f;
	}
	public virtual void Start()
	{			
		// Adds any stamina cost still recorded by the level logic back to the player, then clears
		// it so a later Start does not add it again.
		if(LevelGeneralLogic_V4.GetStaminaCost() > 0)
		{
			PlayerGeneralLogic.IncreaseStamina(LevelGeneralLogic_V4.GetStaminaCost());
			LevelGeneralLogic_V4.ClearStaminaCost(); 
		}
		
		// Passing true bypasses the dialog check, so the bar and colour are set once even when a
		// dialog is already open.
		UpdateAll(true);
	}
	public virtual void Update()
	{
		UpdateAll(false);
	}
	public virtual void UpdateAll(bool nonSkip)
	{
		int currentStamina = PlayerGeneralLogic.GetStamina();//現在のスタミナ
		
		int currentStaminaMaxLimit = PlayerGeneralLogic.GetStaminaMaxValue();//現レベルでスタミナ最大上限
		
		_staminaTextMesh.text = currentStamina + "/" + currentStaminaMaxLimit;
		
		int leftTime = PlayerGeneralLogic.UpdateStamina();
		int leftTimeFromLastTime = PlayerGeneralLogicData.STAMINA_CHARGE_TIME - leftTime;
	
		// This works out to leftTime/STAMINA_CHARGE_TIME; for example, half the charge time left
		// gives 0.5.
		float staminaRate = 1-(float)leftTimeFromLastTime/PlayerGeneralLogicData.STAMINA_CHARGE_TIME;	
		// At full stamina no charge is running, so the bar is drawn with rate 0.
		if(currentStaminaMaxLimit == currentStamina)
		{
			staminaRate = 0;
		}
		
		// While any of these dialogs exists, per-frame updates stop after the text and the
		// UpdateStamina call. The button, flashes, mark animation, bar and colour stay frozen
		// until the dialog closes.
		if(!nonSkip)
		{			
			if(GameObject.FindWithTag("ChargeStaminaDialog") != null || GameObject.FindWithTag("ChargeDialog") != null || GameObject.FindWithTag("SetupDialog") != null || GameObject.FindWithTag("LevelUpDialog") != null || GameObject.FindWithTag("LevelDialogFrame") != null 
				|| GameObject.FindWithTag("DailyAwardDialog") != null || GameObject.FindWithTag("DailyBonusDialog") != null)		
			{				
				return;
			}
		}
		// Input is ignored while the map freezes its buttons, but flash effects keep running
		// below.
		if(!((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).IsFreezeAllButtons())
		{			
			_staminaButton.Core();
		}
		_staminaButton.EffectCore();
		
		UpdateAniMark();
		
		// Maps rate 0..1 onto cutoff 0.9..0.1. Rate 0 gives 0.9, rate 0.5 gives -0.1+1-0.8*0.5 =
		// 0.5, and rate 1 gives 0.1.
		_barRenerder.material.SetFloat("_Cutoff", -CUTOFF_MIN + 1 - (CUTOFF_MAX - CUTOFF_MIN)*staminaRate);//h:-CUTOFF_MIN, s:1-(CUTOFF_MAX - CUTOFF_MIN)
		
		// Returns early when stamina is unchanged, so the text material colour is set only on a
		// change.
		if(_currentStamina != currentStamina)
		{
			_currentStamina = currentStamina;			
		}
		else
		{			
			return;
		}
		
		// The float factor avoids integer division. For example, 5/20 = 0.25 stays blue
		// (brightened 1.5x), while 4/20 = 0.2 turns red.
		if(1f*currentStamina/currentStaminaMaxLimit >= COLOR_THRESHOLD)
		{
			_staminaTextMeshRenerder.material.SetColor("_Color", BLUE_COLOR*1.5f); 
		}
		else
		{
			_staminaTextMeshRenerder.material.SetColor("_Color", RED_COLOR); 
		}
	}
	
	/// <summary>
	/// Eases the mark toward _aniEndY. Each frame it lerps from the current y with t = 1 -
	/// left/ANI_TIME, so t grows toward 1 as time runs out; on expiry the mark snaps to the target
	/// and hides.
	/// </summary>
	private void UpdateAniMark()
	{		
		if(_aniLeftTime > 0){
			_aniLeftTime -= Time.deltaTime;
			
			if(_aniLeftTime <= 0)
			{
				var position = _aniMark.localPosition;
				position.y = _aniEndY;
				_aniMark.localPosition = position;
				_aniMark.localScale = Vector3.zero;
			}
			else
			{
				var tmpY = Mathf.Lerp(_aniMark.localPosition.y, _aniEndY, 1 - _aniLeftTime/ANI_TIME);
				var position = _aniMark.localPosition;
				position.y = tmpY;
				_aniMark.localPosition = position;
			}		
		}
	}
		  	
  	/// <summary>
  	/// Flashes the button, then shows the mark at y 0 labelled "-cost" and starts a 0.9 second
  	/// slide down to -80.
  	/// </summary>
  	public virtual void ShowUseEffect(int staminaCost)
	{
		_staminaButton.ShowFlashEffect();		
		var position = _aniMark.localPosition;
		position.y = ANI_START_Y;
		_aniMark.localPosition = position;
		_aniLeftTime = ANI_TIME;
		
		_aniMark.localScale = Vector3.one;
		(_aniMark.Find("StaminaText").GetComponent("TextMesh") as TextMesh).text = "-" + staminaCost;
		_aniMark.Find("StaminaText").renderer.material.SetColor("_Color", BLUE_COLOR*1.5f); 
		_aniEndY = ANI_END_Y;
	}
	public virtual void ShowLowEffect()
	{
		_staminaButton.ShowLowEffect();
	}
	/// <summary>
	/// The use effect in reverse: the mark starts at -80 and rises to -30, labelled "+add",
	/// alongside the charge-colour flash.
	/// </summary>
	public virtual void ShowChargeEffect(int staminaAdd)
	{
		_staminaButton.ShowChargeEffect();
		var position = _aniMark.localPosition;
		position.y = ANI_END_Y;
		_aniMark.localPosition = position;
		_aniLeftTime = ANI_TIME;
		
		_aniMark.localScale = Vector3.one;
		(_aniMark.Find("StaminaText").GetComponent("TextMesh") as TextMesh).text = "+" + staminaAdd;
		_aniMark.Find("StaminaText").renderer.material.SetColor("_Color", BLUE_COLOR*1.5f); 
		_aniEndY = ANI_START_Y-30;
	}
	public virtual void ShowTutorial()
	{
		_staminaButton.ShowTutorial();
	}
}
