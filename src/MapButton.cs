/*
 * A back button that, on activation, clears costume try-on data and removes the tutorial arrow and
 * ad plugin objects. It then shows a loading wheel and either resumes an interrupted level or
 * loads the map scene for the current screen mode. Core skips all processing while an App Store
 * purchase is in progress. After SetShowTutorial has been called, Core also places a tutorial
 * arrow over the button and drives a repeating emission flash on its up sprite. The flasher is
 * created on the first tutorial frame and discarded on activation, which also restores the unlit
 * transparent shader.
 */
using UnityEngine;

//返回按钮
public class MapButton : SimpleRectButtonBase
{
	/// <summary>
	/// Passed to the base constructor together with the up and down sprites found under the button
	/// view.
	/// </summary>
	static int 	_WIDTH 			= 300;
	static int	_HEIGHT 		= 120;
	
	//背景发光色范围
	static public Color BUTTON_BG_FLASH_COLOR	= new Color( 1,1,1, 1 );
	static public float	BUTTON_BG_FLASH_UP_TIME 	= 0.45f;	//淡出用的时间
	static public float	BUTTON_BG_FLASH_HOLD_TIME 	= 0.1f;		//保持不变的时间
	static public float	BUTTON_BG_FLASH_DOWN_TIME	= 0.45f;	//淡入用的时间
	/// <summary>
	/// Repeat count handed to ActFlash when the flasher is created.
	/// </summary>
	static public int	BUTTON_BG_FLASH_TIMES		= 9999;		//发光次
	/// <summary>
	/// Null until the first tutorial frame; OnActiveHandler resets it and sets it back to null.
	/// </summary>
	private	Flasher		_bgFlasher;									//发光的类
	
	/// <summary>
	/// Set by SetShowTutorial and never cleared here, so every later Core call drives the arrow and
	/// flash.
	/// </summary>
	private bool		_showTutorial;
	
	public MapButton( Transform buttonView ) : base( buttonView.Find( "MapButtonUp" ), buttonView.Find( "MapButtonDown" ), _WIDTH, _HEIGHT )
	{
		_bgFlasher		= null;
		_showTutorial	= false;
	}
	
	public virtual void SetShowTutorial()
	{
		_showTutorial	= true;
	}
	
	public override void Core()
	{
		//IAP交易时禁用
		if( GlobalVars.BUILD_BRANCH == GlobalVars.BUILD_APPSTORE
			&& BankBuyButton.IsIAPPurchasing() == true )
		{
			// Returning before base.Core means neither button handling nor the tutorial runs
			// during the purchase.
			return;
		}
	
		//调用父类的函数
		base.Core();
		
		//是否有教学
		if( _showTutorial )
		{
			ShowTutorial();
		}
	}
	
	public override void OnActiveHandler()
	{
		// Ignores activation while a scene is already loading, so a second press cannot repeat the
		// cleanup or start another load.
		if( Application.isLoadingLevel )
		{
			return;
		}
		
		//试穿的临时数据要清掉
		CostumeGeneralLogic.ClearTryOnStates();
		
		//播发光渐隐MC
		if( _bgFlasher != null )
		{
			// Restores the shader that ShowTutorial swapped in, so the button drops the flash
			// effect before leaving.
			_bgFlasher.Reset();
			_buttonUp.renderer.material.shader	= Shader.Find("Unlit/Transparent");
		}
		
		if( GameObject.Find( "TutorialArrow" ) )
		{
			Object.Destroy( GameObject.Find( "TutorialArrow" ) );
		}
		_bgFlasher		= null;
		
		if( !GameObject.Find( "LoadingWheel" ) )
		{
			// Creates a loading wheel only if none exists, so repeated presses do not stack them.
			Object.Instantiate( Resources.Load( CommonMenuUIData.LOADING_WHEEL_RESOURCE_PATH ) as GameObject );
		}
		
		//销毁布局广告脚本
		if(GameObject.Find("ImmobPlugin") != null)
			Object.Destroy(GameObject.Find("ImmobPlugin"));
		if(GameObject.Find("DianruPlugin") != null)
			Object.Destroy(GameObject.Find("DianruPlugin"));
		if(GameObject.Find("DomobPlugin") != null)
			Object.Destroy(GameObject.Find("DomobPlugin"));
		
		//if mid of the store runs
		if( LevelGeneralLogic_V4.IsStoreBuffBreak() )
		{
			// If a store visit interrupted a level run, that level is resumed instead, and the
			// return skips loading the map.
			LevelGeneralLogic_V4.StoreBreakResumeToLevel();
			return;
		}
		
		// Any mode other than iPad or iPhone 5 falls through to the default map scene.
		if( GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE )
		{
			Application.LoadLevelAsync( SceneGeneralLogicData.MAP_MENU_IPAD );
		}
		else if( GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE )
		{
			Application.LoadLevelAsync( SceneGeneralLogicData.MAP_MENU_IPHONE_5 );
		}
		else
		{
			//加载到地图界面
			Application.LoadLevelAsync( SceneGeneralLogicData.MAP_MENU );
		}
	}
	
	public override void OnDownHandler()
	{
		// Expects a StoreTab object carrying MonoStoreTab; its audio manager plays the back sound
		// on press.
		MonoStoreTab	storeTab	= GameObject.Find( "StoreTab" ).GetComponent( typeof(MonoStoreTab) ) as MonoStoreTab;
		storeTab.GetUIAudioManager().PlaySoundByID( AudioData.UI_BACK_SOUND_ID );
	}
	
	private void ShowTutorial()
	{
		//箭头MC
		if( !GameObject.Find( "TutorialArrow" ) )
		{
			// The lookup by name above keeps this to one arrow instead of a new one every frame.
			Transform	trans	= ( Object.Instantiate( (GameObject)Resources.Load( "InLevelUI/Tutorial/TutorialArrow" ) ) as GameObject ).transform;
			trans.gameObject.name	= "TutorialArrow";
			
			trans.position		= _buttonUp.transform.position;
			Vector3	arrowPos	= trans.position;
			arrowPos.z			= -1;
			trans.position		= arrowPos;
			arrowPos.y			= trans.position.y + 34;	//手的内部MC位置不是顶点，需要稍微调下
			trans.position		= arrowPos;
			
			trans.localScale	= Vector3.one * 0.75f;
		}
		
		//背景光效
		if( _bgFlasher != null )
		{
			_bgFlasher.Core();
		}
		else
		{
			// On the first tutorial frame the up sprite switches to an effect-capable shader
			// before the Flasher is built on its emission. Later frames only advance it.
			_buttonUp.renderer.material.shader	= Shader.Find("lanraRa/Both Side Vertex Lit UI With Color Effect");
			_bgFlasher			= new Flasher( _buttonUp.renderer, BUTTON_BG_FLASH_COLOR, BUTTON_BG_FLASH_UP_TIME, BUTTON_BG_FLASH_HOLD_TIME, BUTTON_BG_FLASH_DOWN_TIME, Flasher.EMISSION );
			_bgFlasher.ActFlash( BUTTON_BG_FLASH_TIMES );
		}
	}
}
