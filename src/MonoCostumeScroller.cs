/*
 * Builds the costume store's scrolling grid of costume buttons and switches between it and a
 * single costume dialog. Awake loads costume data, picks the element size and scroll bounds for
 * the screen mode, and loads one icon prefab per costume. It then places the buttons two per
 * column and wraps the parent transform in an AlignScrollerBase. Update advances the scroller and
 * lets buttons respond only when scrolling has stopped and no dialog exists. SelectCostume pushes
 * the grid to an invisible depth and opens the dialog, and HideDialog destroys the dialog and
 * brings the grid back, so the two calls are used as a pair.
 */
using UnityEngine;

public class MonoCostumeScroller : MonoBehaviour {

	public GameObject		costumeButtonView;	//头部服装按钮的物体
	public GameObject		costumeDialogView;	//服装对话框的物体
	private GameObject[]	_costumeIcons;		//服装图标
	
	/// <summary>
	/// Defaults are overwritten in Awake by the screen-mode values; being static, they are shared
	/// by every instance.
	/// </summary>
	static int				ELEMENT_WIDTH		= 289;		//按钮尺寸
	static int				ELEMENT_HEIGHT		= 204;		//按钮尺寸

	static int				SCROLLER_LEFT_X		= -100;		//滚轴边界
	static int				SCROLLER_RIGHT_X	=  480;
	
	
	static int				SCROLLER_TOP_Y		=  203;
	static int				SCROLLER_BOTTOM_Y	= -174;		//滚轴边界
	
	
	private CostumeFrameButton[]	_costumeButtonList;			//服装按钮
	private AlignScrollerBase		_scroller;					//滚动条
	private CostumeDialog			_costumeDialog	= null;		//服装对话框

	public virtual void Awake()
	{
		//初始化服装类
		CostumeGeneralLogic.Init();
		
		//初始化屏幕分辨率
		if( GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE )
		{
			ELEMENT_WIDTH 		= CommonMenuUIData.ELEMENT_WIDTH_4_3;
			ELEMENT_HEIGHT 		= CommonMenuUIData.ELEMENT_HEIGHT_4_3;
			
			SCROLLER_LEFT_X 	= CommonMenuUIData.SCROLLER_LEFT_X_4_3;
			SCROLLER_RIGHT_X 	= CommonMenuUIData.SCROLLER_RIGHT_X_4_3;
			
			SCROLLER_TOP_Y		= CommonMenuUIData.SCROLLER_TOP_Y_4_3;
			SCROLLER_BOTTOM_Y	= CommonMenuUIData.SCROLLER_BOTTOM_Y_4_3;
		}
		else if( GlobalVars.GetScreenMode() == GlobalVars.IPHONE_5_SCREEN_MODE )
		{
			ELEMENT_WIDTH 		= CommonMenuUIData.ELEMENT_WIDTH_3_2;
			ELEMENT_HEIGHT 		= CommonMenuUIData.ELEMENT_HEIGHT_3_2;
			
			// iPhone 5 mode keeps the 3:2 element size but uses the 16:9 scroll bounds.
			SCROLLER_LEFT_X 	= CommonMenuUIData.SCROLLER_LEFT_X_16_9;
			SCROLLER_RIGHT_X 	= CommonMenuUIData.SCROLLER_RIGHT_X_16_9;
			
			SCROLLER_TOP_Y		= CommonMenuUIData.SCROLLER_TOP_Y_16_9;
			SCROLLER_BOTTOM_Y	= CommonMenuUIData.SCROLLER_BOTTOM_Y_16_9;
		}
		else
		{
			ELEMENT_WIDTH 		= CommonMenuUIData.ELEMENT_WIDTH_3_2;
			ELEMENT_HEIGHT 		= CommonMenuUIData.ELEMENT_HEIGHT_3_2;
			
			SCROLLER_LEFT_X 	= CommonMenuUIData.SCROLLER_LEFT_X_3_2;
			SCROLLER_RIGHT_X 	= CommonMenuUIData.SCROLLER_RIGHT_X_3_2;
			
			SCROLLER_TOP_Y		= CommonMenuUIData.SCROLLER_TOP_Y_3_2;
			SCROLLER_BOTTOM_Y	= CommonMenuUIData.SCROLLER_BOTTOM_Y_3_2;
		}
		
		
		//加载按钮图标
		_costumeIcons	= new GameObject[CostumeGeneralLogicData.COSTUME_NUM + 1];
		// Icons are indexed by costume ID from 1, so slot 0 stays null and the array is one longer
		// than COSTUME_NUM.
		for( int i = 1; i <= CostumeGeneralLogicData.COSTUME_NUM; i ++ )
		{
			_costumeIcons[i]	= Resources.Load( CostumeGeneralLogicData.COSTUME_ICON_RESOURCES_PATH[i] ) as GameObject;
		}
		
		//建立所有的按钮
		_costumeButtonList	= new CostumeFrameButton[CostumeGeneralLogicData.COSTUME_NUM];
		for( int i = 0; i < CostumeGeneralLogicData.COSTUME_NUM; i ++ )
		{
			// Button i shows the costume at store position i, which need not be costume ID i+1.
			int		costumeID		= CostumeGeneralLogicData.COSTUME_ORDER_IN_STORE[i];
			
			//创建背板
			GameObject	buttonBG	= (GameObject)Object.Instantiate( costumeButtonView );
			// Two rows, with each pair sharing column i/2: even i goes to the upper row at y =
			// ELEMENT_HEIGHT and odd i goes to y = 0. For example, with width W, i=0 gives x =
			// W/2, y = H; i=1 gives x = W/2, y = 0; i=2 gives x = 1.5W, y = H.
			buttonBG.transform.position	= new Vector3( ELEMENT_WIDTH * (i/2) + ELEMENT_WIDTH/2, ELEMENT_HEIGHT * ( (i+1) % 2 ), 0 );
			buttonBG.transform.parent	= transform;
			
			//创建图标
			GameObject	icon		= (GameObject)Object.Instantiate( _costumeIcons[costumeID] );
			icon.transform.parent	= transform;
			
			_costumeButtonList[i]	= new CostumeFrameButton( buttonBG, costumeID, icon.transform );
		}
		
		//设置背景滚动条初始位置
		transform.position	= new Vector3( 0, -93, 0 );	//此位置可以让滚动条的显示区域与标题的按钮区域完全重合
		
		//创建滚动条
		_scroller	= new AlignScrollerBase( 
			transform,
			ELEMENT_WIDTH * (CostumeGeneralLogicData.COSTUME_NUM+1)/2,
			ELEMENT_WIDTH,
			SCROLLER_LEFT_X,
			SCROLLER_RIGHT_X,
			SCROLLER_TOP_Y,
			SCROLLER_BOTTOM_Y
		);
		
		//对话框始终关闭
		_costumeDialog	= null;
	}

	// Use this for initialization
	public virtual void Start () 
	{
		// Runs one scroll step and button pass at start; Unity still calls Update itself later in
		// the same frame.
		Update();
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		//滚动
		_scroller.Core();
		
		//按钮响应
		for( int i = 0; i < CostumeGeneralLogicData.COSTUME_NUM; i ++ )
		{
			// While the scroller is moving, every button is deactivated so a drag cannot select a
			// costume.
			if( _scroller.isActivting() )
			{
				_costumeButtonList[i].UnSetActive();
			}else{
				//如果服装对话框未出生
				if( _costumeDialog == null )
				{
					// Buttons are reactivated and processed only while no dialog is open;
					// otherwise they keep the inactive state set by SelectCostume.
					_costumeButtonList[i].SetActive();
					_costumeButtonList[i].Core();
				
				}
				
			}

		}
		
		//更新服装对话框
		if( _costumeDialog != null )
		{
			_costumeDialog.Core();
		}
	}
	
	public virtual void SelectCostume( int costumeID )
	{
		//隐藏本滚动条体
		Vector3	hiddenPos	= transform.position;
		// The grid is moved to the invisible depth instead of being disabled, so its x and y
		// scroll position survive until HideDialog.
		hiddenPos.z			= GlobalVars.CAMERA_INVISIBLE_Z;
		transform.position	= hiddenPos;
		
		//创建对话框
		if( _costumeDialog == null )
		{
			//隐藏所有服装按钮
			for( int i = 0; i < CostumeGeneralLogicData.COSTUME_NUM; i ++ )
			{
				_costumeButtonList[i].UnSetActive();
			}
			
			//对话框图片
			GameObject	dialogIcon	= (GameObject)Object.Instantiate( _costumeIcons[costumeID] );
			
			// Only created when no dialog exists; a second call while one is open just re-hides
			// the grid. The dialog gets its own icon instance, separate from the button icons.
			_costumeDialog	= new CostumeDialog( 
				(GameObject)Object.Instantiate( costumeDialogView ),
				costumeID,
				dialogIcon
			);
		}
	}
	
	//仿照武器对话框的处理方式
	public virtual void ShowDialogFlashEffect()
	{
		if( _costumeDialog != null )
		{
			// Does nothing when no dialog is open.
			_costumeDialog.ShowFlashEffect();
		}
	}
	
	public virtual void HideDialog()
	{
		//销毁对话框
		if( _costumeDialog != null )
		{
			// Clearing the reference lets Update drive the buttons again on the next frame without
			// scrolling.
			_costumeDialog.Destory();
			_costumeDialog	= null;
		}
		
		//本滚动条体回到屏幕中
		Vector3	shownPos	= transform.position;
		// z returns to 0, the depth Awake gave the grid, whatever it was before SelectCostume.
		shownPos.z			= 0;
		transform.position	= shownPos;
	}
	
	
	public virtual bool IsInActiveRange()
	{
		return _scroller.IsInActiveRange();
	}
}
