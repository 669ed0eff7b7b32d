/*
 * Stamina background used as its own hit area and as the target of timed colour flashes. Both
 * graphic hooks are empty, so pressing changes nothing visually. Each Show... method swaps in the
 * effect shader and starts a new Flasher, which EffectCore advances each time the owner calls it.
 * When the flasher stops, the shader is set again, the flasher is dropped and any pending callback
 * runs once. Activation opens the stamina charge dialog, removes the tutorial arrow and marks the
 * stamina tutorial as passed.
 */
using UnityEngine;

[System.Serializable] 

public class StaminaButton : SimpleRectButtonBase
{
	private Transform _buttonView;
	
	[System.NonSerialized] 
	private static int _WIDTH = 150;
	[System.NonSerialized] 
	private static int _HEIGHT = 150;
	[System.NonSerialized] 
	public static Color BUTTON_BG_FLASH_COLOR = new Color(1f, 0.941f, 0.427f, 1f);
	[System.NonSerialized] 
	public static Color BUTTON_BG_LOW_COLOR = new Color(1f, 0.078f, 0.165f, 1f);
	[System.NonSerialized] 
	public static Color BUTTON_BG_CHARGE_COLOR = new Color(0.324f, 0.804f, 1f, 1f);						
	[System.NonSerialized] 
	public static float BUTTON_BG_FLASH_UP_TIME = 0.03f;
	[System.NonSerialized] 
	public static float BUTTON_BG_FLASH_HOLD_TIME = 0.03f;
	[System.NonSerialized] 
	public static float BUTTON_BG_FLASH_DOWN_TIME = 0.03f;
	[System.NonSerialized] 
	public static int BUTTON_BG_FLASH_TIMES = 3;
	[System.NonSerialized] 
	public static Color BUTTON_BG_TUTORIAL_FLASH_COLOR = new Color(1f, 1f, 1f, 1f);
	[System.NonSerialized] 
	public static float BUTTON_BG_TUTORIAL_FLASH_UP_TIME = 0.45f;
	[System.NonSerialized] 
	public static float BUTTON_BG_TUTORIAL_FLASH_HOLD_TIME = 0.1f;
	[System.NonSerialized] 
	public static float BUTTON_BG_TUTORIAL_FLASH_DOWN_TIME = 0.45f;
	[System.NonSerialized] 
	public static int BUTTON_BG_TUTORIAL_FLASH_TIMES = 9999;
	
	/// <summary>
	/// Current flash; null means no effect is running, so EffectCore does nothing.
	/// </summary>
	private Flasher _bgFlasher;
	/// <summary>
	/// Runs once when the current flash ends; only ShowLowEffect sets it.
	/// </summary>
	private System.Action _flashFinishedCallBack;
	
	/// <summary>
	/// The stamina UI's BG is both the hit area and the flashing graphic; it keeps one look.
	/// </summary>
	public StaminaButton(Transform buttonView) : base(buttonView, buttonView, _WIDTH, _HEIGHT)
	{
		_buttonView = buttonView;
	}
	
	public override void Core()
	{		
		base.Core();	
	}
	
public virtual void EffectCore()
	{				
		if(_bgFlasher != null)
		{
			// Once the flasher stops, the callback is run and then cleared so it cannot fire
			// twice.
			if(_bgFlasher.IsActing())
			{
				_bgFlasher.Core();
			}
			else
			{		
				_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
				_bgFlasher = null;
				
				if(_flashFinishedCallBack != null)
				{					
					_flashFinishedCallBack();
					_flashFinishedCallBack = null;
				}
			}
		}		
	}
	
	public override void OnActiveHandler()
	{		
		// The dialog is found by name, which is why the new instance is renamed; a press while it
		// is open does nothing.
		if(GameObject.Find("ChargeStaminaDialog") == null)
		{
				
			var obj = Object.Instantiate(Resources.Load(CommonMenuUIData.CHARGE_STAMINA_POP_UP_RESOURCE_PATH));
			
			obj.name = "ChargeStaminaDialog";
			
			// Stops a running flash, such as the tutorial one, and puts a transparent shader on
			// the background. Nulling the flasher below keeps EffectCore from reapplying the
			// effect shader.
			if(_bgFlasher != null)
			{
				_bgFlasher.Reset();
				_buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
			}
			
			// Finds the arrow by the name ShowTutorial gives it.
			if(GameObject.Find("TutorialArrow"))
			{
				UnityEngine.Object.Destroy(GameObject.Find("TutorialArrow"));
			}
			
			
			if(!PlayerGeneralLogic.GetPassStaminaTutorial())
			{			
				PlayerGeneralLogic.SetPassStaminaTutorial();
			}
			
			///手动set _bgFlasher = null
			_bgFlasher = null;		
			
		}
	}
	
	public override void OnDownHandler()
	{	
		((MonoTheMapV4)GameObject.Find("TheMapV4").GetComponent(typeof(MonoTheMapV4))).GetUIAudioManager().PlaySoundByID(AudioData.UI_CLICK_SOUND_ID);
	}
	
	protected override void SetGraphicDown()
	{
	}
	
	protected override void SetGraphicUp()
	{
	}
	
	/// <summary>
	/// Short flash in the flash colour, with 0.03 s up, hold and down times and a count of 3.
	/// </summary>
	public virtual void ShowFlashEffect()
	{				
		_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_FLASH_COLOR, 
								StaminaButton.BUTTON_BG_FLASH_UP_TIME, 
								StaminaButton.BUTTON_BG_FLASH_HOLD_TIME, 
								StaminaButton.BUTTON_BG_FLASH_DOWN_TIME,
								Flasher.EMISSION);
		_bgFlasher.ActFlash(StaminaButton.BUTTON_BG_FLASH_TIMES);
	}
	public virtual void ShowLowEffect()
	{				
		_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_LOW_COLOR, 
								StaminaButton.BUTTON_BG_FLASH_UP_TIME, 
								StaminaButton.BUTTON_BG_FLASH_HOLD_TIME, 
								StaminaButton.BUTTON_BG_FLASH_DOWN_TIME,
								Flasher.EMISSION);
		_bgFlasher.ActFlash(StaminaButton.BUTTON_BG_FLASH_TIMES);
		
		// Set after the flasher starts, so the charge dialog opens when EffectCore sees this flash
		// end.
		_flashFinishedCallBack = new System.Action(ShowChargeDialog);
	}	
	
	public virtual void ShowChargeEffect()
	{				
		_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_CHARGE_COLOR, 
								StaminaButton.BUTTON_BG_FLASH_UP_TIME, 
								StaminaButton.BUTTON_BG_FLASH_HOLD_TIME, 
								StaminaButton.BUTTON_BG_FLASH_DOWN_TIME,
								Flasher.EMISSION);
		_bgFlasher.ActFlash(StaminaButton.BUTTON_BG_FLASH_TIMES);
	}
	public virtual void ShowTutorial()
	{	
		// Places the arrow at the button at z -1, turned 180 degrees about z, scaled to 0.75 and
		// moved 65 world units lower. The fixed name lets OnActiveHandler find and destroy it.
		Transform tutorialArrow = (Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject).transform;
		tutorialArrow.gameObject.name = "TutorialArrow";
		tutorialArrow.position = _buttonUp.transform.position;
		int z = -1;
		var position = tutorialArrow.position;
		position.z = z;
		tutorialArrow.position = position;	
		
		int angle = 180;
		var degree = tutorialArrow.localEulerAngles;
		degree.z = angle;
		tutorialArrow.localEulerAngles = degree;
		
		tutorialArrow.localScale = Vector3.one*0.75f;
		float yOffset = tutorialArrow.position.y - 65;
		var v3 = tutorialArrow.position;
		v3.y = yOffset;
		tutorialArrow.position = v3;
		
		_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
		_bgFlasher = new Flasher(_buttonUp.renderer, BUTTON_BG_TUTORIAL_FLASH_COLOR, 
								BUTTON_BG_TUTORIAL_FLASH_UP_TIME, 
								BUTTON_BG_TUTORIAL_FLASH_HOLD_TIME, 
								BUTTON_BG_TUTORIAL_FLASH_DOWN_TIME,
								Flasher.EMISSION);
		// Up to 9999 repeats of a 0.45 + 0.1 + 0.45 = 1 s cycle; in this code only OnActiveHandler
		// cuts it short.
		_bgFlasher.ActFlash(StaminaButton.BUTTON_BG_TUTORIAL_FLASH_TIMES);
	}	
	
	private void ShowChargeDialog()
	{
		// Opens the dialog only if none with that name exists, the same check OnActiveHandler
		// uses.
		if(GameObject.Find("ChargeStaminaDialog") == null)
		{
			var obj = Object.Instantiate(Resources.Load(CommonMenuUIData.CHARGE_STAMINA_POP_UP_RESOURCE_PATH));
			obj.name = "ChargeStaminaDialog";
		}
	}
}
