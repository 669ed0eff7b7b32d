/*
 * Runs the passive-skill store tab. It owns the attention mark on its button, opens and closes the
 * passive scroller when the tab is activated or deactivated, and during tutorial step 7 guides the
 * player with an arrow and a flashing button. Clicks go through NoticeManagerActive, which may
 * clear the mark permanently and advance the shared tutorial status to step 8 before activating
 * the tab.
 */
using UnityEngine;

[System.Serializable]
public class PossiveTab : SingleTabBase
{
	static public Color BUTTON_BG_FLASH_COLOR = new Color(1,1,1,1.0f);
	
	static public float BUTTON_BG_FLASH_UP_TIME = 0.45f;
	static public float BUTTON_BG_FLASH_HOLD_TIME = 0.10f;
	static public float BUTTON_BG_FLASH_DOWN_TIME = 0.45f;
	
	/// <summary>
	/// Flash count passed to ActFlash. The up, hold and down times above add up to 1.0 second.
	/// </summary>
	static public int BUTTON_BG_FLASH_TIMES = 9999;
	
	private Flasher _bgFlasher = null;
	
	public PossiveTab(Transform btnUp,Transform btnDown,int width,int height,int tabID,TabManagerBase tabManager):base(btnUp,btnDown,width,height,tabID,tabManager)
	{
		// The mark is hidden while the tab is locked and shown until SetPassPossiveMark records a
		// first visit. After that it is shown only when Refresh reports a new unlock.
		if (PlayerGeneralLogic.GetEXPLevel() < PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL)
			_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
		else if (PlayerGeneralLogic.GetPassPossiveMark())
		{
			PossiveGeneralLogic.Refresh();
			
			if(PossiveGeneralLogic.HasJustUnlocked())
				_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.one;
			else
				_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
		}
		else
			_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.one;
	}
	
	protected override void OnActiveHandler()
	{
		// Stops the tutorial flash and restores the shader that ShowTutorial swapped in.
		if(_bgFlasher!=null)
		{
			_bgFlasher.Reset();
			_buttonUp.renderer.material.shader = Shader.Find("Unlit/Transparent");
			
			_bgFlasher = null;
		}
		
		if (GameObject.Find("TutorialArrow"))
			Object.Destroy(GameObject.Find("TutorialArrow"));		
		
		// Named so OnUnActiveHandler can find and destroy it.
		Object.Instantiate(Resources.Load("Menus/Store/Scrollers/PossiveScroller")).name = "PossiveScroller";
	}
	
	protected override void OnUnActiveHandler()
	{
		// The slot tabs are expected to exist whenever the scroller does. They get their own
		// Destroy call before their object is destroyed.
		if (GameObject.Find("PossiveScroller"))
		{
			(GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller)) as MonoPossiveScroller).HideDialog();
			(GameObject.Find("PossiveScroller").GetComponent(typeof(MonoPossiveScroller)) as MonoPossiveScroller).HideUpgradeDialog();
			
			(GameObject.Find("PossiveSlotTabs").GetComponent(typeof(MonoPossiveSlotTabs)) as MonoPossiveSlotTabs).Destroy();
			
			Object.Destroy(GameObject.Find("PossiveSlotTabs"));
			
			Object.Destroy(GameObject.Find("PossiveScroller"));
		}
	}
	
	protected override void NoticeManagerActive(int tabID)
	{
		// Clicks are ignored during an App Store in-app purchase and while the tab is still
		// locked.
		if (GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE && BankBuyButton.IsIAPPurchasing())
			return;
		
		if (PlayerGeneralLogic.GetEXPLevel() < PlayerGeneralLogicData.UNLOCK_POSSIVE_SKILL_LEVEL)
			return;
		
		int status = MonoStoreTab.TUTORIAL_STATUS;
		if (status == MonoStoreTab.TUTORIAL_PASS || status == MonoStoreTab.TUTORIAL_STEP_7)
		{
			if(!PlayerGeneralLogic.GetPassPossiveMark())
			{
				_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
				PlayerGeneralLogic.SetPassPossiveMark();
			}
			
			// Opening the tab ends step 7. From then on, Core no longer calls ShowTutorial.
			if (status == MonoStoreTab.TUTORIAL_STEP_7)
				MonoStoreTab.TUTORIAL_STATUS = MonoStoreTab.TUTORIAL_STEP_8;	
			
			_tabManager.SetActive(_tabID);
		}
	}
	
	/// <summary>
	/// Called every frame during step 7. The arrow is created only once, found by name, and placed
	/// 25 units below the button, rotated 180 degrees at z -1. The flasher is built on the first
	/// call and only advanced after that.
	/// </summary>
	void ShowTutorial()
	{
		if (!GameObject.Find("TutorialArrow"))
		{
			Transform tutorial = (Object.Instantiate(Resources.Load("InLevelUI/Tutorial/TutorialArrow")) as GameObject).transform;
			tutorial.gameObject.name = "TutorialArrow";
			
			tutorial.position = _buttonUp.transform.position;
			tutorial.position = new Vector3(tutorial.position.x,tutorial.position.y,-1);
			tutorial.localScale = Vector3.one*0.7f;
			
			tutorial.localEulerAngles = new Vector3(tutorial.localEulerAngles.x,tutorial.localEulerAngles.y,180);
			
			tutorial.position = new Vector3(tutorial.position.x,tutorial.position.y - 25,tutorial.position.z);
		}
		
		if (_bgFlasher != null)
		{
			_bgFlasher.Core();
		}
		else
		{
			_buttonUp.renderer.material.shader = Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			
			_bgFlasher = new Flasher(_buttonUp.renderer,BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION);
			_bgFlasher.ActFlash(BUTTON_BG_FLASH_TIMES);
		}
	}
	
	public override void Core()
	{
		base.Core();
		
		if (MonoStoreTab.TUTORIAL_STATUS == MonoStoreTab.TUTORIAL_STEP_7)
			ShowTutorial();
	}
	
	public virtual void ShowAttentionMark(bool show)
	{
		if(show)
			_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.one;
		else
			_buttonUp.parent.Find("AttentionMark").transform.localScale = Vector3.zero;
	}
}
