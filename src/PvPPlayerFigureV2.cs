using UnityEngine;

/// <summary>
/// A player's model in the PvP room, on the host's side or the joiner's side: it stands where that
/// side's waiting text was (MonoMultiPlayerRoomManager hides the text when it adds the figure).
/// The model wears the player's costume and weapons from the metadata; a tap on it switches to the
/// next equipped weapon. The texture is built into the local or remote cache, so the level that
/// follows the room reuses it (the loading scene keeps the remote cache only for the level).
/// </summary>
[System.Serializable]
public class PvPPlayerFigureV2
{
	[System.NonSerialized]
	public static int ELEMENT_WIDTH = 300;
	[System.NonSerialized]
	public static int ELEMENT_HEIGHT = 420;

	private GameObject _playerView;
	private RemotePlayerMetaData _remotePlayerMetaData;
	private bool _isServer;
	private bool _isLocal;

	private float _top;
	private float _bottom;
	private float _left;
	private float _right;
	private bool _isDown;

	private CharacterFaceManager _faceMgr;
	private int _currentWeaponID;
	private RoleTexture _roleTexture;

	public PvPPlayerFigureV2(bool isServer, RemotePlayerMetaData metaData, bool isLocal)
	{
		_isServer = isServer;
		_remotePlayerMetaData = metaData;
		_isLocal = isLocal;

		_playerView = Object.Instantiate(Resources.Load(PlayerGeneralLogicData.PLAYER_RESOURCE_PATH, typeof(GameObject))) as GameObject;
		_playerView.name = isServer ? "ServerPlayerFigure" : "ClientPlayerFigure";

		// The side's waiting text marks where the figure stands.
		GameObject sideText = GameObject.Find(isServer ? "ServerWaitingText" : "ClientWaitingText");
		Vector3 pos = sideText != null ? sideText.transform.position : Vector3.zero;
		pos.z = 0;
		_playerView.transform.position = pos;

		Vector3 angles = _playerView.transform.localEulerAngles;
		angles.y = 180;
		_playerView.transform.localEulerAngles = angles;
		// Hidden at zero scale until ImplementPlayerFigure sets the per-mode scale.
		_playerView.transform.localScale = Vector3.zero;

		// The tap rectangle, centred on the figure, as fractions of the screen like the buttons'.
		_top = (GlobalVars.GetScreenHeight() / 2 + (pos.y + ELEMENT_HEIGHT / 2)) / GlobalVars.GetScreenHeight();
		_bottom = (GlobalVars.GetScreenHeight() / 2 + (pos.y - ELEMENT_HEIGHT / 2)) / GlobalVars.GetScreenHeight();
		_left = (GlobalVars.GetScreenWidth() / 2 + (pos.x - ELEMENT_WIDTH / 2)) / GlobalVars.GetScreenWidth();
		_right = (GlobalVars.GetScreenWidth() / 2 + (pos.x + ELEMENT_WIDTH / 2)) / GlobalVars.GetScreenWidth();
		_isDown = false;

		// The first slot holding a weapon; a player always has one equipped.
		_currentWeaponID = 0;
		while (_remotePlayerMetaData.GetWeaponEquipedList()[_currentWeaponID] <= 0)
			_currentWeaponID = (_currentWeaponID + 1) % WeaponGeneralLogicData.GetWeaponCatchNum();

		ImplementPlayerFigure();
	}

	private void ImplementPlayerFigure()
	{
		// Make the mesh unique for the UV changes below.
		Mesh originalMesh = (_playerView.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh;
		(_playerView.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh = (Mesh)Object.Instantiate(originalMesh);

		int[] weapons = _remotePlayerMetaData.GetWeaponEquipedList();
		int[] costumes = _remotePlayerMetaData.GetCostumeEqupied();
		_roleTexture = RoleUVGeneralLogic.GenerateTextureForPlayer(weapons[0], weapons[1], weapons[2],
			costumes[CostumeGeneralLogicData.CLOTH_TYPE],
			costumes[CostumeGeneralLogicData.HAIR_TYPE] != 0 ? costumes[CostumeGeneralLogicData.HAIR_TYPE] : RoleUVGeneralLogic.NULL_ID,
			costumes[CostumeGeneralLogicData.SHOE_TYPE],
			costumes[CostumeGeneralLogicData.STOCK_TYPE] != 0 ? costumes[CostumeGeneralLogicData.STOCK_TYPE] : RoleUVGeneralLogic.NULL_ID,
			_isLocal);
		_roleTexture.GetTexture().Apply(false, true);
		RoleUVGeneralLogic.UpdatePlayerFigure(_roleTexture, _playerView);

		WeaponGeneralLogic.UpdateWeaponUV(weapons[_currentWeaponID], _playerView, _roleTexture);
		_playerView.animation.Play(WeaponGeneralLogicData.STANDBY_ANI[weapons[_currentWeaponID]]);

		BaseCharacterFace[] faceArray = new BaseCharacterFace[]{ new PlayerNormalFace() };
		_faceMgr = new CharacterFaceManager(faceArray, CharacterFaceData.PLAYER_NORMAL_FACE_ID, (_playerView.transform.Find("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh);
		_faceMgr.PlayFace(CharacterFaceData.PLAYER_NORMAL_FACE_ID);

		if (GlobalVars.GetScreenMode() == GlobalVars.IPAD_SCREEN_MODE)
			_playerView.transform.localScale = Vector3.one * 2.4f;
		else
			_playerView.transform.localScale = Vector3.one * 2;
	}

	public virtual void Core()
	{
		CheckHit();
		_faceMgr.Core();
	}

	public virtual void Destroy()
	{
		Object.Destroy(_playerView);
	}

	public virtual bool IsServer()
	{
		return _isServer;
	}

	public virtual bool IsLocal()
	{
		return _isLocal;
	}

	public virtual void OnActiveHandler()
	{
		int[] weapons = _remotePlayerMetaData.GetWeaponEquipedList();
		_currentWeaponID = (_currentWeaponID + 1) % WeaponGeneralLogicData.GetWeaponCatchNum();
		while (weapons[_currentWeaponID] <= 0)
			_currentWeaponID = (_currentWeaponID + 1) % WeaponGeneralLogicData.GetWeaponCatchNum();

		WeaponGeneralLogic.UpdateWeaponUV(weapons[_currentWeaponID], _playerView, _roleTexture);
		_playerView.animation.Play(WeaponGeneralLogicData.STANDBY_READY_ANI[weapons[_currentWeaponID]]);
		_playerView.animation.PlayQueued(WeaponGeneralLogicData.STANDBY_ANI[weapons[_currentWeaponID]]);

		GameObject roomManager = GameObject.Find("MultiPlayerRoomManager");
		if (roomManager != null)
			(roomManager.GetComponent(typeof(MonoMultiPlayerRoomManager)) as MonoMultiPlayerRoomManager).GetUIAudioManager().PlaySoundByID(AudioData.UI_WEAPON_SWITCH_SOUND_ID);
	}

	public virtual void OnDrawGizmos()
	{
		if (GlobalVars.DEBUG_BUILD)
		{
			Gizmos.color = Color.red;
			float w = GlobalVars.GetScreenWidth();
			float h = GlobalVars.GetScreenHeight();
			Gizmos.DrawLine(new Vector3(_left * w - w / 2, _top * h - h / 2, 0), new Vector3(_right * w - w / 2, _top * h - h / 2, 0));
			Gizmos.DrawLine(new Vector3(_left * w - w / 2, _bottom * h - h / 2, 0), new Vector3(_right * w - w / 2, _bottom * h - h / 2, 0));
			Gizmos.DrawLine(new Vector3(_left * w - w / 2, _top * h - h / 2, 0), new Vector3(_left * w - w / 2, _bottom * h - h / 2, 0));
			Gizmos.DrawLine(new Vector3(_right * w - w / 2, _top * h - h / 2, 0), new Vector3(_right * w - w / 2, _bottom * h - h / 2, 0));
		}
	}

	// One press switches the weapon once; the press ends when the touch ends or leaves the figure.
	private void CheckHit()
	{
		if (Input.touchCount == 0) return;

		Touch touch = Input.GetTouch(Input.touchCount - 1);
		float checkX = touch.position.x / Screen.width;
		float checkY = touch.position.y / Screen.height;

		if (checkX <= _right && checkX >= _left && checkY <= _top && checkY >= _bottom)
		{
			if (touch.phase == TouchPhase.Began)
			{
				if (!_isDown)
				{
					_isDown = true;
					OnActiveHandler();
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				_isDown = false;
			}
		}
		else
		{
			_isDown = false;
		}
	}
}
