/*
 * Shows a dialog asking whether to add the last PvP opponent as a friend. Awake reads the
 * opponent's ID, nickname and level from PvPGeneralLogic, then builds the texts and an
 * AddFriendOkButton for that ID. Each frame, Update drives the OK button and destroys the dialog
 * when a new touch lands inside its bounds but outside the button.
 */
using UnityEngine;

[System.Serializable]
public class MonoFriendRequireDialog : MonoBehaviour
{
	protected float _top;
	protected float _bottom;
	protected float _left;
	protected float _right;
	
	
	static int _WIDTH = 564;
	static int _HEIGHT = 408;
	private AddFriendOkButton _okButton;
	
	private int _playerID;
	private string _playerNickname;
	private int _playerLvl;
	
	public virtual void Awake()
	{
		// The dialog is pinned at x 0, y 0, z -1.9 before its bounds are computed, so the bounds
		// below assume that position.
		Vector3 position = transform.position;
		position.x = 0;
		transform.position = position;
		position = transform.position;
		position.y = 0;
		transform.position = position;
		position = transform.position;
		position.z = -1.9f;
		transform.position = position;
		
		// The bounds are the _WIDTH by _HEIGHT rectangle centred on the position, offset by half
		// the screen and divided by the screen size, so they compare directly with touch
		// coordinates divided by Screen.width and Screen.height.
		_top =
			(GlobalVars.GetScreenHeight() / 2 + (transform.position.y +
				_HEIGHT / 2)) / GlobalVars.GetScreenHeight();
		_bottom =
			(GlobalVars.GetScreenHeight() / 2 + (transform.position.y - 
				_HEIGHT / 2)) / GlobalVars.GetScreenHeight();
		_left =
			(GlobalVars.GetScreenWidth() / 2 + (transform.position.x -
				_WIDTH / 2)) / GlobalVars.GetScreenWidth();
		_right =
			(GlobalVars.GetScreenWidth() / 2 + (transform.position.x + 
				_WIDTH / 2)) / GlobalVars.GetScreenWidth();
	
		_playerID = PvPGeneralLogic.GetRemotePlayerID();
		_playerNickname = PvPGeneralLogic.GetRemotePlayerNickName();
		_playerLvl = PvPGeneralLogic.GetRemotePlayerExpLevel();
		
		InitStatus();
	}
	
	public virtual void InitStatus()
	{
		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("TitleText"), CommonMenuUIData.FIGHTED_TEXT_ID);
		CommonMenuUIData.SetupStoreFrameTitleFrontText(transform.Find("RequireText"), CommonMenuUIData.IF_ADD_TEXT_ID);
		
		// A null or empty nickname falls back to the ID, so ID 42 at level 7 shows as "ID.42
		// LV.7".
		if (_playerNickname != null)
			if (_playerNickname.Length > 0)
				CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(transform.Find("FriendText"), _playerNickname + " LV." + _playerLvl);
			else
				CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(transform.Find("FriendText"), "ID." + _playerID + " LV." + _playerLvl);
		else 
			CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly(transform.Find("FriendText"), "ID." + _playerID + " LV." + _playerLvl);
		
		_okButton = new AddFriendOkButton(transform.Find("OKButton"), _playerID);
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		this._okButton.Core();
		
		if (Input.touchCount != 0)	
        {
			// Only the most recently added touch is checked.
			var touch = Input.GetTouch(Input.touchCount - 1);
			float touchX = touch.position.x / Screen.width;
			float touchY = touch.position.y / Screen.height;
				
			if (!(touchX > _right || touchX < _left || touchY > _top || touchY < _bottom))
			{
				if (!_okButton.TestInRange() && touch.phase == TouchPhase.Began)
					Close();
			}
				
		}
	}
	
	void Close()
	{
		Destroy();
	}
	
	public virtual void Destroy()
	{
		Destroy(gameObject);
	}
}
