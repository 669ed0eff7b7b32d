/*
 * A pop-up that announces a finished achievement. SetupAchieveAndAct fills in the title and
 * accomplished text, attaches the icon, puts the pop-up at START_Y_POS and starts a three-phase
 * run in Update: it slides to the end height over ANI_TIME, waits HOLD_TIME, slides back to
 * START_Y_POS over ANI_TIME, then destroys itself. The static _alreadyShow lets one pop-up act at
 * a time: setup sets it, OnDestroy clears it, and a setup while it is set throws.
 */
using UnityEngine;

[System.Serializable]
public class MonoAchievePop : MonoBehaviour {

	[System.NonSerialized]
	static int START_Y_POS = 430;
	
	[System.NonSerialized]
	static int END_Y_POS_IPHONE = 266;
	
	[System.NonSerialized]
	static int END_Y_POS_IPAD = 330;
	
	[System.NonSerialized]
	static float ANI_TIME = 1.5f;
	
	[System.NonSerialized]
	static float HOLD_TIME = 3.0f;
	
	/// <summary>
	/// Set by SetupAchieveAndAct from the screen mode: 330 on iPad, 266 otherwise.
	/// </summary>
	private int _endYPos;
	
	private float _timeLeft;
	
	/// <summary>
	/// Starts at 0, which matches no phase, so before setup Update only counts the timer down.
	/// </summary>
	private int _status;
	
	[System.NonSerialized]
	static int UP_STATUS = 1;
	
	[System.NonSerialized]
	static int HOLD_STATUS = 2;
	
	[System.NonSerialized]
	static int DOWN_STATUS = 3;
	
	[System.NonSerialized]
	public static bool _alreadyShow;
	
	public MonoAchievePop(){
	}
		
	public virtual void Awake(){

	}
		
	public virtual void Start(){

	}
	
	public virtual void Update(){
		_timeLeft -= Time.deltaTime;
		if(_status == UP_STATUS){
			if(_timeLeft <= 0){
				// On timeout the pop-up snaps to the exact end height, because the lerp below does
				// not land on it.
				transform.position = new Vector3(transform.position.x , _endYPos , transform.position.z);
				_status = HOLD_STATUS;
				_timeLeft = HOLD_TIME;
			}
			else{
				
				// Each frame lerps from the current height with t equal to the fraction of
				// ANI_TIME used. For example, at 0.75 of 1.5 seconds, t = 0.5 and the pop-up moves
				// half of the remaining distance, so it eases out instead of moving at a steady
				// speed.
				float yPos = Mathf.Lerp(transform.position.y , _endYPos , (1 - _timeLeft / ANI_TIME));
				transform.position = new Vector3(transform.position.x , yPos , transform.position.z);
			}

		}
		else if(_status == HOLD_STATUS){
			if(_timeLeft <= 0){
				_timeLeft = ANI_TIME;
				_status = DOWN_STATUS;
				
			}
		}
		else if(_status == DOWN_STATUS){
			if(_timeLeft <= 0){
				// Destroying the object runs OnDestroy, which lets the next pop-up be set up.
				Destroy(gameObject);
			}
			else{
				
				float yPos = Mathf.Lerp(transform.position.y , START_Y_POS , (1 - _timeLeft / ANI_TIME));
				transform.position = new Vector3(transform.position.x , yPos , transform.position.z);
			}
		}
	}
	
	public virtual void OnDestroy(){
		_alreadyShow = false;
	}
	
	public virtual void SetupAchieveAndAct(int id){
		if(_alreadyShow)
			throw new System.Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		_alreadyShow = true;
		
		CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(transform.Find("TitleText") , AchivementGeneralLogicData.NAME_LIST[id]);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("FinishedText") , CommonMenuUIData.ACHIEVEMENT_ACOMPLISHED_TEXT_ID);
		transform.Find("FinishedText").renderer.material.SetColor("_Color" , CommonMenuUIData.WHITE_COLOR_2);
		
		Transform achieveIcon = ((GameObject)Instantiate(Resources.Load(AchivementGeneralLogicData.ACHIEVE_ICON_RESOURCES_PATH[id]) as GameObject)).transform;
		
		achieveIcon.localScale = Vector3.one * 0.76f;
		
		// The icon goes 145 units left and 2 up of the pop-up centre, one unit nearer in z, and
		// then moves with it as a child.
		achieveIcon.position = new Vector3(transform.position.x - 145 , transform.position.y + 2, transform.position.z - 1);
		
		achieveIcon.parent = transform;
		// Both branches use the same start height; only the end height differs by mode.
		if(GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE){
			transform.position = new Vector3(transform.position.x , START_Y_POS,  transform.position.z);
			_endYPos = END_Y_POS_IPAD;
		}
		else{
			transform.position = new Vector3(transform.position.x , START_Y_POS,  transform.position.z);
			_endYPos = END_Y_POS_IPHONE;
		}
		_status = UP_STATUS;
		
		_timeLeft = ANI_TIME;
	}
	
	public static bool IsAlreadyShow(){
		return _alreadyShow;
	}
}
