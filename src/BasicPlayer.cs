/*
 * Runs one player character in a level, either the one played on this machine or a remote PvP
 * opponent. The constructor builds the view, gives it its own copy of the skin mesh and a role
 * texture, turns equipped passive-skill grades into ratio fields, picks a controller and builds
 * one weapon state per slot plus a separate fist state. Each frame, Core runs the revive timing,
 * chaos and halt timers, weapon switching, knockback, pickups, buffs, passive skills and effects,
 * then clamps the position to the level. Damage comes in through the BeAttack family, which splits
 * the work between offline play, the PvP server and the PvP client and sends RPCs so that peers
 * see the same hits, deaths and knockback. The instance passes itself to its weapon states,
 * passive skills and buffs, so its public ratio fields are shared state.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BasicPlayer : INPCAttackable
{
	/* Player Production Line */
	
	private int _runtimeID;
	
	/// <summary>
	/// Created from a resource in the constructor; its Player_Skin child then gets a private clone
	/// of the skin mesh, so UV and face changes affect only this player.
	/// </summary>
	private GameObject _playerView; // the view instance
	private Animation _playerAnimation; // animation manager
	private Transform _playerTransform; // transform for motion logic
	
	/// <summary>
	/// Loaded once and handed to every weapon state and to the fist state, so all weapons share one
	/// muzzle-fire view.
	/// </summary>
	private GameObject _gunFireView;
	
	/// <summary>
	/// AddAttackNPC appends without checking for duplicates, and RemoveAttackNPC removes only the
	/// first entry with a matching runtime ID. The list size chooses between the first-hit and the
	/// repeat-hit sound, and SpeedRatioUnderAttack takes the smallest slow-down ratio of the NPCs
	/// in it.
	/// </summary>
	private List<BaseNPC> _attackNPCList; // attack me
	/// <summary>
	/// Set by BeAttackEffects only when action effects are shown, and cleared near the end of every
	/// Core, so JustOnHit reports a hit only until the current frame's Core reaches that reset.
	/// </summary>
	private bool _onHit;
	
	private float _moveSpeed; // move speed for joystick
	private Flasher _goodFlasher; // flasher when player takes goods
	private Flasher _medicFlasher; // flasher when player takes health goods
	private Flasher _hitFlasher; // flasher when player is being hit
	/// <summary>
	/// Built in Init with its maximum scaled by HP_RATIO; IsEmpty on it is the single test for
	/// death across the class.
	/// </summary>
	private XPer _HP; // HP indicator
	
	/// <summary>
	/// CycledSetInfo puts this back to 1 at the end of every Core, so a value from SetSpeedRatio
	/// lasts only until that point and must be set again each frame.
	/// </summary>
	private float _speedRatio;  // the speed is under spears
	/// <summary>
	/// Counts down every frame; a corrosion hit only lands while it is below zero, and landing one
	/// restarts it at NPCData.CORROSION_ATTACK_CD.
	/// </summary>
	private float _corrosionAttackedCDTimeLeft;
	
	/// <summary>
	/// Points either at one entry of _weaponStateList or at _fistState, and never at anything else.
	/// </summary>
	private BasePlayerState _currentWeaponState; // current Weapon state
	/// <summary>
	/// Holds one state per weapon slot, GetWeaponCatchNum long; an empty slot holds a
	/// PlayerWithNull state, not null.
	/// </summary>
	private BasePlayerState[] _weaponStateList; // store weapon states
	/// <summary>
	/// Kept outside the slot list. When the player switches to the fist, it records the control ID
	/// of the weapon it replaces, so ChangeFistToCurrentWeaponState can return to that slot.
	/// </summary>
	private BasePlayerState _fistState; // fist state
	
	/// <summary>
	/// Ticked every unpaused Core; on the first update it receives a MedicBuff when HPR_RATIO is
	/// positive.
	/// </summary>
	private BuffManager _buffManager;
	
	// CostumeID
	
	private int _costumeID;
	
	// BV
	
	private CVManager _CVManager;
	
	// NPC attack retreat
	
	private float _beforeRetreatX;
	/// <summary>
	/// Position captured on the first frame of a knockback; UpdateRetreat applies the retreat as an
	/// offset from this point, not from the current position.
	/// </summary>
	private float _beforeRetreatZ;

	/// <summary>
	/// A knockback is in progress while either distance is non-zero; SetRetreat refuses to start a
	/// new one until UpdateRetreat clears both.
	/// </summary>
	private float _retreatDistanceX;
	private float _retreatDistanceZ;
	/// <summary>
	/// Set to NPCData.RETREAT_FREEZE_TIME when a knockback starts and reduced every frame without
	/// limit, so it sits below zero when idle and IsFreeze reads false.
	/// </summary>
	private float _retreatFreezeTimeLeft;
	
	/* Possive Skill Production Line */
	
	#region  possive
	
	// raw possive ratio 

	public float HP_RATIO = 1;
	/// <summary>
	/// Multiplicative ratios default to 1, meaning no change; additive or chance fields such as
	/// HPR_RATIO, GUN_PRE_RATIO or LEECH_RATIO default to 0. InitPossive overwrites them only for
	/// passives equipped in one of the three slots.
	/// </summary>
	public float SPD_RATIO = 1;
	public float AMO_RATIO = 1;
	public float MNY_RATIO = 1;
	/// <summary>
	/// Nothing in this class assigns it, but Core's first update adds a MedicBuff only when it is
	/// positive.
	/// </summary>
	public float HPR_RATIO;
	public float EXP_RATIO = 1;
	public float GUN_PRE_RATIO;
	public float GUN_CRI_RATIO;
	/// <summary>
	/// NEAR_ATK_RATIO is 1 + A of the near passive, while NEAR_CD_RATIO is 1 / (1 + B); for example
	/// B = 0.25 gives a cooldown factor of 0.8.
	/// </summary>
	public float NEAR_ATK_RATIO = 1;
	public float NEAR_CD_RATIO = 1;
	public float EPL_ATK_RATIO = 1;
	public float EPL_RANGE_INC = 1;
	/// <summary>
	/// TakeDamage multiplies incoming damage by this. BeAttackEffects and IsUnderAttacking treat a
	/// value of 0 or below as no hurt at all.
	/// </summary>
	public float HURT_RATIO = 1;
	public float ATTACK_RATIO = 1;
	/// <summary>
	/// Fraction of the dealt damage that ActLeech returns as HP; for example 40 damage at 0.1 heals
	/// 4.
	/// </summary>
	public float LEECH_RATIO;
	/// <summary>
	/// Created only together with a non-zero LEECH_RATIO, and its emission rises by one with each
	/// leech and falls back over time in UpdateEffect.
	/// </summary>
	private GameObject _leechParticle;
	private ParticleEmitter _leechParticleEmitter;
	private float _leechEffectReduceTimeLeft;
	/// <summary>
	/// Scales chaos and halt durations; the SLD passive sets it to 1 - A, so for example A = 0.2
	/// shortens them to 80%.
	/// </summary>
	public float SLOW_DOWN_RATIO = 1;
	public float SLOW_NPC_DOWN_SPEED_RATIO = 1;
	public float SLOW_NPC_DOWN_RATIO;
	public float SLOW_NPC_DOWN_TIME_RATIO = 1;
	public float UNTOUCH_RATIO;
	public float UNTOUCH_HURT;
	public float EHT_ATTACK_RATIO = 1;
	public float BIG_SUPPLY_RATIO = 1;
	/// <summary>
	/// Added to each good's pickup radius in UpdateTakeGoods, except on PvP levels where it is
	/// subtracted again.
	/// </summary>
	public int RAG_PICKER_ADD_RADIUS;
	public float CNT_RATIO = 1;
	
	/// <summary>
	/// Set only when the IMT passive is equipped in a PvP game, together with _MTPossiveSkill.
	/// </summary>
	public float IMT_RATIO;
	
	/// <summary>
	/// Lets the first Core do setup that waits until construction is over: the medic buff and
	/// parenting the leech particle.
	/// </summary>
	private bool _firstUpdate;
	
	#endregion 
	
	// performance judgement

	private bool _isPvP;
	/// <summary>
	/// False for a remote PvP opponent; TakeDamage ignores damage when false, and the remote
	/// instance gets an on-head HP bar.
	/// </summary>
	private bool _isLocal;

	private IController _controller;
	
	/* Face Production Line */
	
	private ShadowParticle _shadow;
	/// <summary>
	/// Holds the six faces built in Init, indexed by CharacterFaceData IDs, and draws them on the
	/// cloned skin mesh.
	/// </summary>
	protected CharacterFaceManager _faceMgr;
	
	/* Possive Skill Production Line */
	protected FuryPossiveSkill _furyPossiveSkill;
	/// <summary>
	/// Stays null unless its passive is equipped. Core checks each one before ticking it, but
	/// ActUntouchEffect and ActMTEffect call theirs directly.
	/// </summary>
	protected UnTouchPossiveSkill _unTouchPossiveSkill;
	protected RevivePossiveSkill _revivePossiveSkill;
	protected MTPossiveSkill _MTPossiveSkill;
	
	/// <summary>
	/// _reviveSkipped hides the revive popup for good, _revivePlay and _reviveActLeftTime run the
	/// timed revive in Core, and _reviveTime counts paid revives.
	/// </summary>
	private bool _reviveSkipped;
	private bool _revivePlay;
	private float _reviveActLeftTime;
	private int _reviveTime;
	
	/// <summary>
	/// Expects costumeState indexed by CostumeGeneralLogicData constants, weaponIDList with at
	/// least GetWeaponCatchNum entries and at least three, and possiveStateList indexed from 1 to
	/// POSSIVE_NUM. Order matters: the transform must exist before InitPossive, passives before
	/// Init because Init reads HP_RATIO, and the weapon states before the born position is applied.
	/// </summary>
	public BasicPlayer (int[] costumeState, int[] weaponIDList, int[] possiveStateList, int bornX, int bornZ, bool isPvP, bool isLocal, int runtimeID )
	{
		/* Basic */
	
		_runtimeID = runtimeID;
		
		_firstUpdate = true;
		
		_isPvP = isPvP;
		_isLocal = isLocal;

		// A local player always reads its own EXP level. Only the remote side of a PvP match uses
		// the opponent's level sent over the network.
		if (_isPvP) { // pvp level
		
			if (_isLocal) {
			
				_EXPLevel = PlayerGeneralLogic.GetEXPLevel ();
		
			} else {
			
				_EXPLevel = PvPGeneralLogic.GetRemotePlayerExpLevel ();
			
			}
		
		} else {
		
			_EXPLevel = PlayerGeneralLogic.GetEXPLevel ();
		
		}	
			
		_moveSpeed = PlayerData.MOVE_SPEED;	
		
		_costumeID = costumeState[CostumeGeneralLogicData.CLOTH_TYPE];
		
		// The gun-fire view is instantiated here rather than by each weapon, and every weapon
		// state receives the same instance.
		GameObject gunFireViewResource = Resources.Load (PlayerData.GUN_FIRE_VIEW_PATH, typeof(GameObject)) as GameObject;	
		_gunFireView = (GameObject)GameObject.Instantiate (gunFireViewResource); // view assign manually in that we need to bind parent Figure
	
		_playerView = GameObject.Instantiate (Resources.Load (PlayerGeneralLogicData.PLAYER_RESOURCE_PATH, typeof (GameObject))) as GameObject;
		
		/* Processing Memory */
		
		// change player figure mesh mannually in that we need to re-contruct uv
	
		Mesh roleMesh = (_playerView.transform.Find ("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh;
		// Assigning to sharedMesh on the original would change the asset for every renderer using
		// it. Cloning first keeps UV rewrites and face changes private to this player.
		Mesh cloneRoleMesh = ((Mesh)Object.Instantiate (roleMesh));
		
		(_playerView.transform.Find ("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh = cloneRoleMesh;	
				
		// UV Change for CODE

		if (_isLocal) {
			
			// A cached texture is reused as is. Otherwise a new one is built from weapon slots 0
			// to 2 and the costume, with hair and stock IDs of 0 replaced by
			// RoleUVGeneralLogic.NULL_ID.
			if (RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE == null) {
			
				_roleTexture = RoleUVGeneralLogic.GenerateTextureForPlayer (
				
					weaponIDList[0], weaponIDList[1], weaponIDList[2], 
					costumeState[CostumeGeneralLogicData.CLOTH_TYPE], costumeState[CostumeGeneralLogicData.HAIR_TYPE] != 0 ? costumeState[CostumeGeneralLogicData.HAIR_TYPE] : RoleUVGeneralLogic.NULL_ID, 
					costumeState[CostumeGeneralLogicData.SHOE_TYPE], costumeState[CostumeGeneralLogicData.STOCK_TYPE] != 0 ? costumeState[CostumeGeneralLogicData.STOCK_TYPE] : RoleUVGeneralLogic.NULL_ID,
					true); // without uculi
					
				// Compress then Apply(false, true) uploads the texture without rebuilding mipmaps
				// and drops its CPU-side copy, so its pixels can't be read back afterwards.
				_roleTexture.GetTexture ().Compress (true);
				_roleTexture.GetTexture ().Apply (false, true);	
				
				RoleUVGeneralLogic.UpdatePlayerFigure (_roleTexture, _playerView);
			
			} else {
				
				_roleTexture = RoleUVGeneralLogic.CACHE_LOCAL_PLAYER_TEXTURE;
				
				RoleUVGeneralLogic.UpdatePlayerFigure (_roleTexture, _playerView);
				
			}
		
		} else {
		
			// The remote figure is built in the same way, but the last argument is false,
			// following the branch comments.
			if (RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE == null) {
			
				_roleTexture = RoleUVGeneralLogic.GenerateTextureForPlayer (
				
					weaponIDList[0], weaponIDList[1], weaponIDList[2], 
					costumeState[CostumeGeneralLogicData.CLOTH_TYPE], costumeState[CostumeGeneralLogicData.HAIR_TYPE] != 0 ? costumeState[CostumeGeneralLogicData.HAIR_TYPE] : RoleUVGeneralLogic.NULL_ID, 
					costumeState[CostumeGeneralLogicData.SHOE_TYPE], costumeState[CostumeGeneralLogicData.STOCK_TYPE] != 0 ? costumeState[CostumeGeneralLogicData.STOCK_TYPE] : RoleUVGeneralLogic.NULL_ID,
					false); // with uculi
					
				_roleTexture.GetTexture ().Compress (true);
				_roleTexture.GetTexture ().Apply (false, true);	
					
				RoleUVGeneralLogic.UpdatePlayerFigure (_roleTexture, _playerView);
				
			} else {
				
				_roleTexture = RoleUVGeneralLogic.CACHE_REMOTE_PLAYER_TEXTURE;
				
				RoleUVGeneralLogic.UpdatePlayerFigure (_roleTexture, _playerView);
			
			}
				
		}
		
		// The transform must be captured here, before InitPossive, which passes it to the untouch,
		// MT and revive passive skills.
		_playerAnimation = _playerView.animation;
		_playerTransform = _playerView.transform;
		
		// Frees the loaded resources now that the view, mesh clone and texture no longer need
		// their sources.
		Resources.UnloadUnusedAssets ();
	
		/* Init Possive */
		
		InitPossive (possiveStateList);
		
		/* Init Controller */
		
		if (_isPvP) {
			
			// The local player in PvP and every offline player use the level's controller; the
			// remote opponent is driven by the network controller.
			if (_isLocal) {

				_controller = MonoBasicLevel.levelManager.GetController ();
			
			} else {
				
				_controller = MonoNetworkGameManager.GetNetworkPlayerController ();
	
				// HP For Remote
	
				_HPBar = Object.Instantiate (Resources.Load (InLevelUIData.IN_LEVEL_REMOTE_PLAYER_HP_BAR_RESOURCE_PATH)) as GameObject;			
				// MeshFilter.mesh returns a per-object copy, so rewriting its vertices and UVs in
				// UpdateOnHeadUI moves only this bar.
				_HPBarInner = ((MeshFilter)_HPBar.transform.Find ("RemotePlayerHPBarInner").GetComponent (typeof (MeshFilter))).mesh;
					
				// The UV x values of vertices 0 and 1 are stored as the empty and full ends of the
				// fill; UpdateOnHeadUI interpolates between them by normalized HP.
				_HPBarInnerUVXMIN = _HPBarInner.uv[0].x;
				_HPBarInnerUVXMAX = _HPBarInner.uv[1].x;
	
				// Parenting makes the bar follow the player, placed 240 units above the player's
				// position and 0.01 toward negative z.
				_HPBar.transform.parent = _playerTransform;
				_HPBar.transform.position = _playerTransform.position + new Vector3 (0, 240, -0.01f);
					
				// The label falls back to "ID." plus the remote numeric ID when the nickname is
				// empty.
				if (PvPGeneralLogic.GetRemotePlayerNickName ().Length > 0) {
						
					CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly (_HPBar.transform.Find ("IDText"), PvPGeneralLogic.GetRemotePlayerNickName ());
							
				} else {
			
					CommonMenuUIData.SetupStoreFrameTitleFrontTextDirectly (_HPBar.transform.Find ("IDText"), "ID."+PvPGeneralLogic.GetRemotePlayerID ().ToString ());
				
				}
						
				((TextMesh)_HPBar.transform.Find ("IDText").GetComponent (typeof (TextMesh))).renderer.material.SetColor ("_Color", CommonMenuUIData.RED_COLOR_2);
				((TextMesh)_HPBar.transform.Find ("IDText").GetComponent (typeof (TextMesh))).renderer.material.renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
				
			}
		
		} else {
		
			_controller = MonoBasicLevel.levelManager.GetController ();
			
		}
		
		/* Init Weapon State */
		
		_weaponStateList = new BasePlayerState [WeaponGeneralLogicData.GetWeaponCatchNum ()];
		
		// Every slot state is stopped right after it is created, so none runs until one is chosen
		// and Reset below.
		for (int i=0;i<WeaponGeneralLogicData.GetWeaponCatchNum ();i++) {
			
			_weaponStateList[i] = InitWeaponState (weaponIDList[i], i);
			_weaponStateList[i].Stop ();
			
		}
		
		// Slot 0 is the default. A weapon ID of 0 or below there means an empty slot, so slot 1 is
		// used instead, and slot 1 may itself be a PlayerWithNull state.
		_currentWeaponState = _weaponStateList[0]; // default Pistol_C
		
		if (weaponIDList[0] <= 0) // the 1st is fist, so goto the second
			_currentWeaponState = _weaponStateList[1];
		
		// Built with control ID -1 and grade 0; ChangeCurentWeaponStateToFist overwrites the
		// control ID every time the fist is taken up.
		_fistState = new PlayerWithFist_C (_playerAnimation, _playerTransform, this, _gunFireView, -1, 0);
		_fistState.Stop ();
	
		Vector3 curPos = _playerTransform.position;
		bool isFaceLeft = IsFaceLeft ();
		
		// Reset receives the position of the freshly instantiated view; the born position is
		// applied only after this.
		_currentWeaponState.Reset (curPos, isFaceLeft);
	
		UpdateWeaponUV (_currentWeaponState.GetWeaponID ()); // update weapon in the figure
		
		/* Reset Begin Position */
		
		_playerTransform.position = new Vector3 (bornX, bornZ * LevelConstants.Z_Y_RATIO, bornZ);
		
		/* Buff Manager */
	
		_buffManager = new BuffManager ();
		
		/* CV */
		
		_CVManager = new CVManager ();
		
		/* Others */
		
		_showAmmoHint = false;
		
		// A value of -1 means inactive, because IsUnderChaos and IsUnderHalt test for a value of 0
		// or more.
		_chaosLeftTime = -1;
		_haltLeftTime = -1;
		
		_isReviving = false;
		
		// Others
		
		Init ();
			
	}
	
	/* Property */
	
	// basic
	
	static private float REVIVE_ACT_TIME_LEFT = 0.5f;
	/// <summary>
	/// Used only by ActReviveEffect; hit shakes in BeAttackEffects use PlayerData's values instead.
	/// </summary>
	private static float CAMERA_SHAKE_TIME = 0.4f;
	private static float CAMERA_SHAKE_RANGE = 8;
	
	// on head HP
	
	private GameObject _HPBar;
	private Mesh _HPBarInner;
	private float _HPBarInnerUVXMAX;
	private float _HPBarInnerUVXMIN;
	
	/// <summary>
	/// Full fill width in mesh units. The moving edge sits at x = -h * L + L / 2, so h = 1 puts it
	/// at -91.35 and h = 0 at 91.35.
	/// </summary>
	private static float HP_BAR_LENGTH = 182.7f;
	
	// UV Set
	
	private RoleTexture _roleTexture;
	
	// ESP
	
	private float _chaosLeftTime;
	private float _haltLeftTime;
	
	/// <summary>
	/// Both particles are created the first time the effect is set and then reused for later
	/// applications.
	/// </summary>
	private ChaosParticle _chaosParticle;
	private HaltParticle _haltParticle;
	
	// REV
	private bool _isReviving;
	/// <summary>
	/// CheckAmmoCore shows the low-ammo hint only outside PvP and for EXP levels 2 to 4.
	/// </summary>
	private int _EXPLevel;
	/// <summary>
	/// Once true, Core stops calling CheckAmmoCore; only the constructor sets it back to false.
	/// </summary>
	private bool _showAmmoHint;
	
	/* Init */
	
	private void Init ()
	{
		
		// An x scale of 1 means facing left for IsFaceLeft, so every player starts facing left.
		_playerTransform.localScale = new Vector3 (1, _playerTransform.localScale.y, _playerTransform.localScale.z);
		
		_attackNPCList = new List<BaseNPC> ();
		
		// flashers
		
		_goodFlasher = new Flasher ((Renderer)_playerView.GetComponentInChildren (typeof (Renderer)), PlayerData.GOOD_FLASH_COLOR, PlayerData.GOOD_FLASH_UP_TIME, PlayerData.GOOD_FLASH_HOLD_TIME, PlayerData.GOOD_FLASH_DOWN_TIME, Flasher.EMISSION);
		_medicFlasher = new Flasher ((Renderer)_playerView.GetComponentInChildren (typeof (Renderer)), PlayerData.MEDIC_FLASH_COLOR, PlayerData.MEDIC_FLASH_UP_TIME, PlayerData.MEDIC_FLASH_HOLD_TIME, PlayerData.MEDIC_FLASH_DOWN_TIME, Flasher.EMISSION);
		_hitFlasher = new Flasher ((Renderer)_playerView.GetComponentInChildren (typeof (Renderer)), PlayerData.HIT_FLASH_COLOR, PlayerData.HIT_FLASH_UP_TIME, PlayerData.HIT_FLASH_HOLD_TIME, PlayerData.HIT_FLASH_DOWN_TIME, Flasher.EMISSION);
		
		_onHit = false;
		
		_speedRatio = 1;
		// Starting the cooldown full means the first corrosion hit can land only after it has
		// counted below zero.
		_corrosionAttackedCDTimeLeft = NPCData.CORROSION_ATTACK_CD;
		
		// HP
		
		if (_isLocal) {
			
			_HP = new XPer (PlayerGeneralLogic.GetHPMaxValue () * HP_RATIO);
			
		} else {
			
			// The remote player's maximum comes from the opponent's EXP level but still uses this
			// instance's HP_RATIO, which InitPossive took from the remote grade list.
			_HP = new XPer (PlayerGeneralLogic.GetHPMaxValue (PvPGeneralLogic.GetRemotePlayerExpLevel ()) * HP_RATIO);
			
		}
		
		// retreat
		
		_retreatDistanceX = 0;
		_retreatDistanceZ = 0;
		_retreatFreezeTimeLeft = 0;
		
		// The shadow is recycled in OnHitToDie and requested again in Revive.
		_shadow = MonoBasicLevel.levelManager.GetParticleManager ().ActShadow (_playerTransform);
		
		// faces
		
		BaseCharacterFace[] faces = new BaseCharacterFace[6];
		
		faces[0] = new PlayerNormalFace ();
		faces[1] = new PlayerFlap1Face ();
		faces[2] = new PlayerFlap2Face ();
		faces[3] = new PlayerSniperFace (_roleTexture);
		faces[4] = new PlayerHitFace ();
		faces[5] = new PlayerDieFace ();
		
		// The face manager gets the sharedMesh, which by now is this player's cloned mesh, so its
		// face UV changes stay local.
		_faceMgr = new CharacterFaceManager (faces, CharacterFaceData.PLAYER_NORMAL_FACE_ID, (_playerView.transform.Find ("Player_Skin").renderer as SkinnedMeshRenderer).sharedMesh);
		_faceMgr.PlayFace (CharacterFaceData.PLAYER_NORMAL_FACE_ID);
		
		// revive
		
		_reviveSkipped = false;
		_revivePlay = false;
		_reviveTime = 0;
		
		// The health gizmo is attached again after every revive.
		if (GlobalVars.SHOW_DAMAGE_TEXT) {
			MonoGizmoManager.GetInstance ().StickPlayerHealth (this);
		}
		
	}
	
	/// <summary>
	/// For each passive ID from 1 to POSSIVE_NUM that is equipped in one of the three slots, reads
	/// the value for its grade from tables A and B and stores it in a ratio field or passive-skill
	/// object. For example, an HP value of 0.2 gives HP_RATIO = 1.2. An equipped ID with no branch
	/// throws. The revive skill is created last whether or not anything is equipped.
	/// </summary>
	private void InitPossive (int[] possiveStateList)
	{
		
		int[] gradeList = null;
		
		// Grades come from the local store for this machine's player and from the PvP data for the
		// opponent.
		if (IsLocal ()) {
			
			gradeList = PossiveGeneralLogic.GetPossiveGradeList ();
			
		} else {
			
			gradeList = PvPGeneralLogic.GetPossiveGradeList ();
			
		}
		
		for (int i=1;i<=PossiveGeneralLogicData.POSSIVE_NUM;i++) {
			
			// A passive that is owned but not equipped in slot 1, 2 or 3 is skipped and keeps its
			// default ratio.
			if (possiveStateList[i] != PossiveGeneralLogicData.EQUIPED_AT_1 && possiveStateList[i] != PossiveGeneralLogicData.EQUIPED_AT_2 && possiveStateList[i] != PossiveGeneralLogicData.EQUIPED_AT_3)
				continue;
			
			if (i == PossiveGeneralLogicData.POSSIVE_HP) {
				
				HP_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_SPD) {
				
				SPD_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_AMO) {
				
				AMO_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_SLD) {
				
				// Slow-down passives subtract: an A value of 0.3 gives SLOW_DOWN_RATIO 0.7.
				SLOW_DOWN_RATIO = 1 - PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_DE) {
				
				ATTACK_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				// The DE passive raises both dealt and taken damage: A feeds ATTACK_RATIO and B
				// feeds HURT_RATIO.
				HURT_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_B[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_LCH) {
				
				LEECH_RATIO = PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
				_leechParticle = (GameObject)GameObject.Instantiate (Resources.Load ("Effect/PureParticle/LeechPlayerParticle") as GameObject);
				_leechParticleEmitter = _leechParticle.particleEmitter;
				// Emission starts at zero; ActLeech adds one per leech and UpdateEffect takes it
				// back down over time.
				_leechParticleEmitter.minEmission = _leechParticleEmitter.maxEmission = 0;
				_leechEffectReduceTimeLeft = PossiveGeneralLogicData.LEECH_EFFECT_REDUCE_TIME_CYCLE;
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_SNR) {
				
				SLOW_NPC_DOWN_RATIO = PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				// SLOW_NPC_DOWN_RATIO takes A directly, while the speed ratio is 1 - B, so B = 0.4
				// leaves slowed NPCs at 60% speed.
				SLOW_NPC_DOWN_SPEED_RATIO = 1 - PossiveGeneralLogicData.EACH_GRADE_VALUE_B[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_FUR) {
				
				_furyPossiveSkill = new FuryPossiveSkill (PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]], PossiveGeneralLogicData.EACH_GRADE_VALUE_B[i][gradeList[i]], this);
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_UTC) {
				
				_unTouchPossiveSkill = new UnTouchPossiveSkill (_playerTransform);
				UNTOUCH_RATIO = PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				UNTOUCH_HURT = PossiveGeneralLogicData.EACH_GRADE_VALUE_B[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_GUN) {
				
				GUN_PRE_RATIO = PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				GUN_CRI_RATIO = PossiveGeneralLogicData.EACH_GRADE_VALUE_B[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_NEAR) {
				
				NEAR_ATK_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				NEAR_CD_RATIO = 1 / (1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_B[i][gradeList[i]]);
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_EPL) {
				
				EPL_ATK_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				EPL_RANGE_INC = PossiveGeneralLogicData.EACH_GRADE_VALUE_B[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_EHT) {
				
				EHT_ATTACK_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_BSP) {
				
				BIG_SUPPLY_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_PIK) {
				
				// The radius value is truncated to whole units, so 12.9 becomes 12.
				RAG_PICKER_ADD_RADIUS = (int)PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_CNT) {
				
				CNT_RATIO = 1 + PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
				
			} else if (i == PossiveGeneralLogicData.POSSIVE_IMT) {
				
				// Outside PvP an equipped IMT passive is accepted but does nothing, leaving
				// _MTPossiveSkill null.
				if (_isPvP) {
					
					_MTPossiveSkill = new MTPossiveSkill (_playerTransform, gradeList[i]);
					IMT_RATIO = PossiveGeneralLogicData.EACH_GRADE_VALUE_A[i][gradeList[i]];
					
				}
				
			} else {
				
				throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
				
			}
			
		}
		
		// Created for every player, so _revivePossiveSkill is never null after construction.
		_revivePossiveSkill = new RevivePossiveSkill (_playerTransform);
		
	}
	
	/// <summary>
	/// Maps a weapon ID to its state class and passes the grade found at gradeList[weaponID], so
	/// the grade list is indexed by weapon ID, not by slot. AUTOGUN_D and ZIGZAW_A also receive the
	/// role texture. Any ID with no match, including 0 or negative empty-slot IDs, gives a
	/// PlayerWithNull state using FIST_C.
	/// </summary>
	private BasePlayerState InitWeaponState (int weaponID, int weaponStateID)
	{
		
		BasePlayerState weaponState = null;
		int[] gradeList = null;
		
		// A remote player's weapon grades come from the PvP data, just as its passive grades do.
		if (IsLocal ()) {
			
			gradeList = WeaponGeneralLogic.GetWeaponGradeList ();
			
		} else {
			
			gradeList = PvPGeneralLogic.GetWeaponGradeList ();
			
		}
		
		if (weaponID == WeaponGeneralLogicData.PISTOL_C) {
			weaponState = new PlayerWithPistol_C (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.PISTOL_B) {
			weaponState = new PlayerWithPistol_B (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.PISTOL_A) {
			weaponState = new PlayerWithPistol_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SHOTGUN_C) {
			weaponState = new PlayerWithShotgun_C (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SHOTGUN_B) {
			weaponState = new PlayerWithShotgun_B (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SHOTGUN_A) {
			weaponState = new PlayerWithShotgun_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.AUTOGUN_C) {
			weaponState = new PlayerWithAutogun_C (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.AUTOGUN_B) {
			weaponState = new PlayerWithAutogun_B (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.AUTOGUN_A) {
			weaponState = new PlayerWithAutogun_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SNIPER_C) {
			weaponState = new PlayerWithSniper_C (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SNIPER_B) {
			weaponState = new PlayerWithSniper_B (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SNIPER_A) {
			weaponState = new PlayerWithSniper_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.PISTOL_D) {
			weaponState = new PlayerWithPistol_D (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.AUTOGUN_D) {
			weaponState = new PlayerWithAutogun_D (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID], _roleTexture);
		} else if (weaponID == WeaponGeneralLogicData.RPG_B) {
			weaponState = new PlayerWithRPG_B (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.RPG_A) {
			weaponState = new PlayerWithRPG_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.ZIGZAW_A) {
			weaponState = new PlayerWithZigZaw_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID], _roleTexture);
		} else if (weaponID == WeaponGeneralLogicData.NEAR_A) {
			weaponState = new PlayerWithNear_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.NEAR_B) {
			weaponState = new PlayerWithNear_B (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.NEAR_C) {
			weaponState = new PlayerWithNear_C (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SHOTGUN_D) {
			weaponState = new PlayerWithShotgun_D (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SHOTGUN_E) {
			weaponState = new PlayerWithShotgun_E (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.SPRAY_A) {
			weaponState = new PlayerWithSpray_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.THROW_A) {
			weaponState = new PlayerWithThrow_A (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.THROW_B) {
			weaponState = new PlayerWithThrow_B (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.THROW_C) {
			weaponState = new PlayerWithThrow_C (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.THROW_D) {
			weaponState = new PlayerWithThrow_D (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else if (weaponID == WeaponGeneralLogicData.THROW_E) {
			weaponState = new PlayerWithThrow_E (_playerAnimation, _playerTransform, this, _gunFireView, weaponStateID, gradeList[weaponID]);
		} else { // empty slot
			weaponState = new PlayerWithNull (_playerAnimation, _playerTransform, this, weaponStateID, WeaponGeneralLogicData.FIST_C);
		}
		
		// Never returns null, which lets callers Stop, Reset and read ammo from any slot without
		// checking.
		return weaponState;
		
	}
	
	/* Standards */
	
	public virtual void Revive ()
	{
		// True only while this method runs, so IsReviving reads true only for code called from
		// inside it, such as the revive push hitting NPCs.
		_isReviving = true;
		
		// IncreaseHPByRatio multiplies by BIG_SUPPLY_RATIO, so the refill is 1 times that ratio of
		// the maximum.
		IncreaseHPByRatio (1);
		
		Vector3 curPos = _playerTransform.position;
		bool isFaceLeft = IsFaceLeft ();
		
		// The current weapon, possibly the fist, is stopped, reset at the spot of death and put on
		// stand-by so it leaves its died state.
		_currentWeaponState.Stop ();
		_currentWeaponState.Reset (curPos, isFaceLeft);
		_currentWeaponState.SetStandBy ();
		
		IncreaseAmmoByRatio (1);
		
		_faceMgr.Reset ();
		ResetFlashers ();
		
		// The push runs before the effect particle and before the shadow is recreated; it hurts
		// and knocks back nearby NPCs.
		ActRevivePush ();
		ActReviveEffect ();
		
		// OnHitToDie recycled the old shadow and set it to null, so a new one is requested.
		_shadow = MonoBasicLevel.levelManager.GetParticleManager ().ActShadow (_playerTransform);
		
		// send
		
		if (_isPvP && _isLocal) {
		
			// Only the local PvP player announces its revive; the remote copy receives it.
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("NotifyRevive", RPCMode.Others);
			
		}
		
		_isReviving = false;
		
	    // Achivement
		
		if (_isLocal) {
			// All three revive-count achievements are advanced by 1 on each revive of the local
			// player.
			AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.REVIVE_COUNT_A, false);
			AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.REVIVE_COUNT_B, false);
			AchivementGeneralLogic.TriggerAchivement(1, AchivementGeneralLogicData.REVIVE_COUNT_C, false);
		}
		// for valid damage number
		if(GlobalVars.SHOW_DAMAGE_TEXT) {
			MonoGizmoManager.GetInstance().StickPlayerHealth(this);
		}
	}
	
	/// <summary>
	/// Hits every active NPC within REVIVE_ACTIVE_RADIUS. With disRatio = 1 - dis / R, damage and
	/// knockback move from their minimum at the edge to their maximum at the centre. For example R
	/// = 300 and dis = 75 give disRatio 0.75, so damage is min + 0.75 * (max - min). The knockback
	/// is truncated to an int.
	/// </summary>
	private void ActRevivePush ()
	{

		Vector3 curPos = _playerTransform.position;
		
		List<BaseNPC> allNPCList = MonoBasicLevel.levelManager.GetNPCManager ().GetAllNPCs ();
		for (int i=0;i<allNPCList.Count;i++) {
			
			// Inactive NPCs in the manager's list are skipped.
			if(!allNPCList[i].IsActive()) {
			    continue;	
			}

			Vector3 anpcPosition = allNPCList[i].GetPosition ();
			
			float dx = anpcPosition.x - curPos.x;
			float dz = anpcPosition.z - curPos.z;
			
			float dis = Mathf.Sqrt (dx*dx + dz*dz);
			
			if (dis < PossiveGeneralLogicData.REVIVE_ACTIVE_RADIUS) {
		
				float disRatio = 1 - dis / PossiveGeneralLogicData.REVIVE_ACTIVE_RADIUS;
		
				// The knockback angle points from the player to the NPC, so NPCs are pushed
				// straight away.
				float npcBeAttackDeltaAngle = Mathf.Atan2 (allNPCList[i].GetPosition ().z - curPos.z, allNPCList[i].GetPosition ().x - curPos.x);
				
				// The first argument is true when the NPC is left of the player.
				allNPCList[i].BeHit (dx < 0, 
					(PossiveGeneralLogicData.GET_REVIVE_ATTACK_MAX () - PossiveGeneralLogicData.GET_REVIVE_ATTACK_MIN ()) * disRatio + PossiveGeneralLogicData.GET_REVIVE_ATTACK_MIN (),
					(int)(PossiveGeneralLogicData.REVIVE_RETREAT_MIN + (PossiveGeneralLogicData.REVIVE_RETREAT_MAX - PossiveGeneralLogicData.REVIVE_RETREAT_MIN) * disRatio),
					npcBeAttackDeltaAngle,
					this);
				
			}				
		
		}
		
	}
	
	/// <summary>
	/// Per-frame update. While the level is paused, only the current weapon's Core runs and the
	/// voice manager is paused. Otherwise the order is: revive handling, chaos and halt timers,
	/// weapon switching, faces and sound, knockback, the current and inactive weapons, pickups,
	/// buffs, passive skills, effects, then clamping and UI. Border clamping comes after every step
	/// that moves the player.
	/// </summary>
	public virtual void Core ()
	{
		if (_firstUpdate) {
		
			// Runs once on the first Core, after construction has finished, so the buff sees a
			// fully built player.
			if (HPR_RATIO > 0) {
			
				_buffManager.AddBuff (new MedicBuff (this));
			
			}
			// The leech particle is placed at the particle offset and parented so that it follows
			// the player.
			if (_leechParticle) {
				
				_leechParticle.transform.position = _playerTransform.position + PlayerData.PLAYER_PARTICLE_SHIFT;
				
				_leechParticle.renderer.materials[0].renderQueue  = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
				_leechParticle.transform.parent = _playerTransform;
				
			}
		
			_firstUpdate = false;
		
		}
		
		if (MonoBasicLevel.levelManager.IsPause ()) {
			
			// The weapon still gets its Core while paused so its reload effect keeps running.
			_currentWeaponState.Core (); // for ammo reload effect
			
			if (!_CVManager.IsPause ())
				_CVManager.Pause ();
			
			return;
			
		}
		
		if (_CVManager.IsPause ())
			_CVManager.Resume ();
		
		// Revive PopUp
		
		if ((IsDied () && !_isPvP) || (IsDied () && _isPvP && _isLocal)) { // dead and not inutralized, and moreover, played for itself
			// The popup appears only for a dead player played on this machine, and only once: its
			// name is looked up, and nothing is spawned while a revive is playing or after it was
			// skipped.
			if (GameObject.Find ("SaveMeButton") == null && !_revivePlay && !IsReviveSkipped ()) {
		
			 	Object.Instantiate (Resources.Load ("InLevelUI/SaveMeButton")).name = "SaveMeButton";
			}
		
			// PlayRevive sets the timer to REVIVE_ACT_TIME_LEFT (0.5). Since the timer starts at
			// that value, the first decrement already takes it below, so the passive revive
			// animation starts on the next frame. When the timer reaches 0 about half a second
			// later, the skill is reset and Revive runs.
			if (_revivePlay) {
				
				if (_reviveActLeftTime > 0) {
				
					_reviveActLeftTime -= Time.deltaTime;
				
					if (_reviveActLeftTime <= REVIVE_ACT_TIME_LEFT) {
					
						if (_revivePossiveSkill != null && !_revivePossiveSkill.IsActing ()) {
						
							_revivePossiveSkill.Act ();
						
						}
					
					}
					
					// Revive is called only when the revive skill exists, which InitPossive
					// ensures.
					if (_reviveActLeftTime <= 0) {
				
						if (_revivePossiveSkill != null) {
							
							_revivePossiveSkill.Reset ();
							
							_revivePlay = false;
				
							Revive ();
							
						}
				
					}
				
				}
			
			}
		
		}
		
		// for buffs
		
		UpdateChaos ();
		UpdateHalt ();
		
		// Switching happens before the current weapon's Core below, so a new weapon gets its first
		// update in the same frame.
		UpdateWeaponState (); // update weapon state
		
		// Once the level has ended, the normal face is forced every frame.
		if (MonoBasicLevel.levelManager.IsEnd ()) {
		
			_faceMgr.PlayFace (CharacterFaceData.PLAYER_NORMAL_FACE_ID);

		}
		
		_faceMgr.Core ();
		
		_CVManager.Core ();
		
		UpdateRetreat ();
		
		// When the fist is active, this updates the fist, and every slot goes through
		// UpdateInactiveWeaponStates instead.
		_currentWeaponState.Core (); // handle with ammo reload, bullets trace, etc., and finally will update the state

		UpdateInactiveWeaponStates ();
		
		UpdateTakeGoods (); // update take gods
		
		_buffManager.Core ();
		
		if (_furyPossiveSkill != null) {
		
			_furyPossiveSkill.Core ();
			
		}
		
		if (_unTouchPossiveSkill != null) {
		
			_unTouchPossiveSkill.Core ();
		
		}
		
		if (_MTPossiveSkill != null) {
		
			_MTPossiveSkill.Core ();
		
		}
		
		// The MT passive is started again on any frame where the level has begun, no remote wait
		// is pending and it isn't already acting.
		if (_MTPossiveSkill != null && !MonoBasicLevel.levelManager.IsStart () && !MonoBasicLevel.levelManager.IsWaitRemote () && !_MTPossiveSkill.IsAct ()) {
			ActMTEffect ();
		}
		
		if (_revivePossiveSkill != null) {
			
			_revivePossiveSkill.Core ();
			
		}
		
		UpdateEffect ();
		
		// Y is always recomputed from z through Z_Y_RATIO, so any step that moves z keeps the
		// depth projection consistent.
		float z = _playerTransform.position.z * LevelConstants.Z_Y_RATIO;
		_playerTransform.position = new Vector3 (_playerTransform.position.x, z, _playerTransform.position.z);
		
		// Cleared after effects and weapons have had a chance to read it this frame.
		_onHit = false;
	
		// show ammo hint
		
		if (!_showAmmoHint)
			CheckAmmoCore ();
	
		UpdateBorderTest ();
		UpdateOnHeadUI ();
	
		// Must be the last call: it puts _speedRatio back to 1 and advances the corrosion
		// cooldown.
		CycledSetInfo ();
		
	}
	
	/// <summary>
	/// Expects the fist to be current, whose control ID names the slot it replaced. Called from
	/// anywhere else, it resets the current weapon in place, because a slot state's control ID
	/// points at its own slot.
	/// </summary>
	public virtual void ChangeFistToCurrentWeaponState ()
	{
	
		Vector3 curPos = _playerTransform.position;
		bool isFaceLeft = IsFaceLeft ();
		
		_currentWeaponState.Stop (); // stop the fist state motion
		
		// The slot is found by the fist's control ID, which ChangeCurentWeaponStateToFist
		// recorded.
		_currentWeaponState = _weaponStateList[_currentWeaponState.GetWeaponControlID ()];
		_currentWeaponState.Reset (curPos, isFaceLeft); // the reset will bring about the motion bind
	
		// The figure's weapon UV is updated only when a slot weapon becomes current; switching to
		// the fist leaves the old UV on the figure.
		UpdateWeaponUV (_currentWeaponState.GetWeaponID ()); // update weapon in the figure
		_CVManager.PlaySwitchWeaponSound ();
		
	}
	
	/// <summary>
	/// Moves from the current slot weapon to the shared fist state and copies that weapon's control
	/// ID and ammo numbers into it, so the fist can show the ammo and return to the right slot.
	/// </summary>
	public virtual void ChangeCurentWeaponStateToFist ()
	{
		
		Vector3 curPos = _playerTransform.position;
		bool isFaceLeft = IsFaceLeft ();
		
		_currentWeaponState.Stop ();
		
		(_fistState as PlayerWithFist).ResetWeaponControllerID (_currentWeaponState.GetWeaponControlID ());
		(_fistState as PlayerWithFist).SetDisplayAmmoAndAmmoMax (_currentWeaponState.GetAmmo (), _currentWeaponState.GetAmmoMax ());
	
		_currentWeaponState = _fistState;
		
		_currentWeaponState.Reset (curPos, isFaceLeft);
		_CVManager.PlaySwitchWeaponSound ();

	}
	
	// for updating player HP UI
	
	private void UpdateOnHeadUI ()
	{
	
		// Only the remote PvP player has an HP bar; for everyone else _HPBar is never created.
		if (_isPvP && !_isLocal) {
		
			// The fill is shortened by moving the right-edge vertices. Which vertex indices form
			// that edge depends on GlobalVars.UV_MOD, so vertex 1 moves together with vertex 3 or
			// vertex 2. For example h = 0.5 puts the edge at -91.35 + 91.35 = 0.
			Vector3[] vertices = _HPBarInner.vertices;
				
			vertices[1].x = - GetHPNormalized () * HP_BAR_LENGTH + HP_BAR_LENGTH / 2;
				
			if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1) { 
					
				vertices[3].x = -GetHPNormalized () * HP_BAR_LENGTH + HP_BAR_LENGTH / 2;
				
			} else {
				
				vertices[2].x = -GetHPNormalized () * HP_BAR_LENGTH + HP_BAR_LENGTH / 2;
				
			}
				
			_HPBarInner.vertices = vertices;
		
			Vector2[] UV = _HPBarInner.uv;
				
			// The UVs move with the vertices so the texture is cut rather than stretched; h = 0.5
			// puts them midway between the stored minimum and maximum.
			UV[1].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetHPNormalized ();
			
			if (GlobalVars.UV_MOD == GlobalVars.UV_MOD_1) { 
				
				UV[3].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetHPNormalized ();
					
			} else {
				
				UV[2].x = _HPBarInnerUVXMIN + (_HPBarInnerUVXMAX - _HPBarInnerUVXMIN) * GetHPNormalized ();
				
			}
				
			_HPBarInner.uv = UV;

			// The bar is a child of the player, so it inherits the player's flipped x scale.
			// Matching that sign on the bar's own scale cancels the flip, so the bar and its text
			// never show mirrored.
			if (_playerTransform.localScale.x < 0) {
				
				_HPBar.transform.localScale = new Vector3 (-1, _HPBar.transform.localScale.y, _HPBar.transform.localScale.z);
				
			} else {
				
				_HPBar.transform.localScale = new Vector3 (1, _HPBar.transform.localScale.y, _HPBar.transform.localScale.z);
				
			}
		
		}
		
	}
	
	// check and remind ammo condition
	
	private void CheckAmmoCore ()
	{
		
		// The hint is shown only when every slot is below 25% of its maximum. For example, a
		// weapon with 10 of 40 rounds counts as enough ammo, because 10 >= 40 * 0.25.
		if (!_isPvP && _EXPLevel <= 4 && _EXPLevel >= 2) {
			
			bool isLower = true;
			for (int i=0;i<WeaponGeneralLogicData.GetWeaponCatchNum ();i++) {
				
				if (_weaponStateList[i].GetAmmo () >= _weaponStateList[i].GetAmmoMax () * 0.25f) {
					
					isLower = false;
					break;
					
				}
				
			}
		
			if (isLower) { // all less than 25%
			
				// The number of remaining hints is kept in PlayerGeneralLogic, so the hint count
				// is limited across levels, not per player.
				if (PlayerGeneralLogic.GetAmmoLowHintLeft () > 0) {
			
					// popup ammo hint
					
					MonoBasicLevel.levelManager.GetInLevelUIManager ().ShowAmmoHint ();
					
					PlayerGeneralLogic.DecreaseAmmoLowHintLeft ();
			
				}
				
				// The flag is set even when no hints remain, so the check stops for the rest of
				// this player's life in the level.
				_showAmmoHint = true;
				
			}
		
		}
	
	}
	
	// AI Logic Here
	
	public virtual void AICore ()
	{
		
		if (_isPvP) {
				
		}
		
	}
	
	/// <summary>
	/// Runs at the end of every unpaused Core, making SetSpeedRatio effective for at most one
	/// frame.
	/// </summary>
	private void CycledSetInfo ()
	{
		
		_speedRatio = 1;
		_corrosionAttackedCDTimeLeft -= Time.deltaTime;
		
	}
	
	// judge whether or not beyond the border
	
	protected virtual void UpdateBorderTest ()
	{
		
		// Clamping is skipped during the level's start phase and while waiting for the remote
		// player, so scripted entry movement isn't cut off.
		if (!MonoBasicLevel.levelManager.IsStart () && !MonoBasicLevel.levelManager.IsWaitRemote ()) {
			
			// Prior to Pespective if restricted area is on
	
			if (IsLocal ()) {
			
				// A restricted strip is active only when both restrict edges are 0 or more; a
				// negative value turns it off and the perspective edges are used.
				if (MonoBasicLevel.levelManager.GetLevelDesign().GetRestrictLeftX() >= 0 && MonoBasicLevel.levelManager.GetLevelDesign().GetRestrictRightX() >= 0 && !MonoBasicLevel.levelManager.IsStart()) {

					if (_playerTransform.position.x < MonoBasicLevel.levelManager.GetLevelDesign().GetRestrictLeftX()) {
						
						_playerTransform.position = new Vector3 (MonoBasicLevel.levelManager.GetLevelDesign().GetRestrictLeftX (), _playerTransform.position.y, _playerTransform.position.z);
			
					} else if (_playerTransform.position.x > MonoBasicLevel.levelManager.GetLevelDesign().GetRestrictRightX ()) {
						
						_playerTransform.position = new Vector3 (MonoBasicLevel.levelManager.GetLevelDesign().GetRestrictRightX (), _playerTransform.position.y, _playerTransform.position.z);
						
					}
						
				} else if (!IsDied ()) {
					
					// Perspective edges depend on the world point, so the allowed x range changes
					// with depth; a dead local player isn't clamped on x.
					Vector2 leftXrightX = MonoBasicLevel.levelManager.GetLevelPerspectiveLeftXRightXByWorldPoint (_playerTransform.position);
					
					if (_playerTransform.position.x < leftXrightX.x) {
						
						_playerTransform.position = new Vector3 (leftXrightX.x, _playerTransform.position.y, _playerTransform.position.z);
			
					} else if (_playerTransform.position.x > leftXrightX.y) {
						
						_playerTransform.position = new Vector3 (leftXrightX.y, _playerTransform.position.y, _playerTransform.position.z);
						
					}
						
				}
		
			} else { // remote player, be not be controlled locally
			 	
				// The remote player is held only to the flat level edges, without the perspective
				// or restricted strip.
				if (_playerTransform.position.x < MonoBasicLevel.levelManager.GetLevelLeftX ()) {
						
					_playerTransform.position = new Vector3 (MonoBasicLevel.levelManager.GetLevelLeftX (), _playerTransform.position.y, _playerTransform.position.z);
			
				} else if (_playerTransform.position.x > MonoBasicLevel.levelManager.GetLevelRightX ()) {
						
					_playerTransform.position = new Vector3 (MonoBasicLevel.levelManager.GetLevelRightX (), _playerTransform.position.y, _playerTransform.position.z);
						
				}
			
			}
			
			// The z range is enforced for local and remote players alike.
			if (_playerTransform.position.z < MonoBasicLevel.levelManager.GetLevelLowerZ ()) {
				
				_playerTransform.position = new Vector3 (_playerTransform.position.x, _playerTransform.position.y, MonoBasicLevel.levelManager.GetLevelLowerZ ());
			
			} else if (_playerTransform.position.z > MonoBasicLevel.levelManager.GetLevelUpperZ ()) {
			
				_playerTransform.position = new Vector3 (_playerTransform.position.x, _playerTransform.position.y, MonoBasicLevel.levelManager.GetLevelUpperZ ());
				
			}
		
		}
		
		float newY = _playerTransform.position.z * LevelConstants.Z_Y_RATIO;

		_playerTransform.position = new Vector3 (_playerTransform.position.x, newY, _playerTransform.position.z);
		
	}
	
	// controll weapon state change

	private void UpdateWeaponState ()
	{
		
		// Dead players can't switch weapons.
		if (IsDied ())
			return;
		
		IController controller = GetController ();
		
		for (int i=0;i<WeaponGeneralLogicData.GetWeaponCatchNum ();i++) {

			// Slot i is bound to button ID i + 1. A switch happens only when slot i isn't the slot
			// named by the current state's control ID, so while the fist stands in for slot 2,
			// pressing slot 2 does nothing. If several buttons are down in one frame, the last
			// slot in order wins.
			if (controller.GetButtonStateByID (i + 1) == GlobalVars.BUTTON_DOWN && _weaponStateList[_currentWeaponState.GetWeaponControlID ()] != _weaponStateList[i]) {
				
				Vector3 curPos = _playerTransform.position;
				bool isFaceLeft = IsFaceLeft ();
				
				_currentWeaponState.Stop (); // stop the prior weapon motion
				
				_currentWeaponState = _weaponStateList[i];
				
				
				_currentWeaponState.Reset (curPos, isFaceLeft);
	
				UpdateWeaponUV (_currentWeaponState.GetWeaponID ());
				_CVManager.PlaySwitchWeaponSound ();
				
			}
			
		}
		
	}

	/// <summary>
	/// Every slot except the current state gets InactiveUpdate. When the fist is current, all slots
	/// count as inactive, including the one the fist replaced.
	/// </summary>
	public virtual void UpdateInactiveWeaponStates ()
	{
		
		for (int i=0;i<WeaponGeneralLogicData.GetWeaponCatchNum ();i++) {
			
			if (_currentWeaponState != _weaponStateList[i]) {
				
				_weaponStateList[i].InactiveUpdate ();
				
			}
			
		}
	
	}
	
	private void UpdateWeaponUV (int weaponID)
	{
	
		WeaponGeneralLogic.UpdateWeaponUV (weaponID, _playerView, _roleTexture);
		
	}
	
	// take goods
	
	private void UpdateTakeGoods ()
	{
		
		// Dead players can't pick anything up.
		if (IsDied ())
			return;
		
		if (Network.isClient) // runtime take goods indepedently, result dis-sync between server adn client 
			return;

		List<BaseGood> allGoodList = MonoBasicLevel.levelManager.GetStaticObjectManager ().GetAllGoods ();
		
		for (int i=0;i<allGoodList.Count;i++) {
			
			Vector3 goodPosition = allGoodList[i].GetPosition ();		
			int goodTypeID = allGoodList[i].GetTypeID ();
			
			// The pickup radius is the good's collision radius plus the rag-picker bonus. For
			// example 30 + 20 = 50, while on a PvP level the bonus is taken off again, leaving 30.
			int isTaken = StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[goodTypeID] + RAG_PICKER_ADD_RADIUS;
		
			if (MonoBasicLevel.levelManager.IsPvPLevel ()) // pvp, won't take in very close distance
				
				isTaken -= RAG_PICKER_ADD_RADIUS;
			
			float dx = goodPosition.x - _playerTransform.position.x;
			float dz = goodPosition.z - _playerTransform.position.z;
			
			float dis = Mathf.Sqrt (dx*dx + dz*dz);

			// Strict less-than: a good exactly on the radius isn't taken.
			if (dis < isTaken) {

				// Active receives whether this player is local; the flashes, sounds and particles
				// below play for both kinds.
				allGoodList[i].Active (_isLocal);
			
				if (goodTypeID == StaticObjectData.AMMO_01_TYPE) {
						
					_goodFlasher.ActFlash (PlayerData.GOOD_FLASH_TIMES);
					
					// show effects
					
					ShowAmmoParticle ();

				} else if (goodTypeID == StaticObjectData.MONEY_01_TYPE || goodTypeID == StaticObjectData.MONEY_02_TYPE) {
						
					_goodFlasher.ActFlash (PlayerData.GOOD_FLASH_TIMES);
					
					// Play Money SFX
					
					_CVManager.PlayPickMoneySound ();
					
					// show effects
					
					ShowMoneyParticle ();

				} else if (goodTypeID == StaticObjectData.MEDIC_01_TYPE) {
						
					_medicFlasher.ActFlash (PlayerData.MEDIC_FLASH_TIMES);
					
					// show effects
					
					ShowMedicParticle ();

				} else if (goodTypeID == StaticObjectData.INFINITE_01_TYPE) {
						
					_goodFlasher.ActFlash (PlayerData.GOOD_FLASH_TIMES);
					
				} else {
					
					// Good types other than ammo, money, medic and infinite throw.
					throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
						
				}
				
				// remote apply
				
				if (MonoBasicLevel.levelManager.IsPvPLevel () && Network.isServer) {
				
					// The PvP server tells other peers which player took which good, and they
					// replay it through TakeGoodRemote.
					MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("TakeGoodRemote", RPCMode.Others, _runtimeID, allGoodList[i].GetRuntimeID (), allGoodList[i].GetTypeID ());
					
				}
				
			}		
			
		}
	
	}

	// funcs for settings
	
	public virtual void SetAmmo (int weaponID, int value)
	{
		
		// weaponID is used as a slot index into _weaponStateList, not as a weapon type ID. The
		// ammo is changed by the difference: ammo 12 with value 30 calls IncreaseAmmo(18), and a
		// lower value passes a negative amount.
		BasePlayerState curState = _weaponStateList[weaponID];
		curState.IncreaseAmmo (value - curState.GetAmmo ());
	
	}
	
	public virtual void IncreaseAmmoByRatio (float ratio)
	{
	
		// The big-supply passive scales every refill, so 0.5 with BIG_SUPPLY_RATIO 1.2 becomes
		// 0.6.
		ratio *= BIG_SUPPLY_RATIO;
		
		// Despite the name, this becomes true if any slot is at zero ammo before the refill, and
		// that alone triggers the charge sound.
		bool isAllEmpty = false;
		for (int i=0;i<WeaponGeneralLogicData.GetWeaponCatchNum ();i++) {
			
			if (_weaponStateList[i].GetAmmo () == 0) {
				
				isAllEmpty = true;
			
			}
			
			_weaponStateList[i].IncreaseAmmoByRatio (ratio);
		
		}
	
		// change fist to this state when pick one ammo
		
		if (isAllEmpty)
			
			_CVManager.PlayAmmoChargeSound ();
		
		// Picking up ammo while using the fist returns to the weapon the fist replaced.
		if (_currentWeaponState == _fistState)
			
			ChangeFistToCurrentWeaponState ();
		
		
	}
	
	public virtual void IncreaseHPByRatio (float ratio)
	{
		
		ratio *= BIG_SUPPLY_RATIO;

		// The sound variant is chosen from HP before the heal: above half gives false, half or
		// below gives true.
		if (_HP.GetNormalizedValue () > 0.5f) {
			
			_CVManager.PlayHPChargeSound (false);

		} else {

			_CVManager.PlayHPChargeSound (true);

		}
	
		_HP.IncreaseRatioSafe (ratio);
	
	}

	public virtual void IncreaseHPByValue (float value)
	{
		// Flat heals are also scaled by the big-supply ratio, so 50 HP at 1.2 heals 60.
		value *= BIG_SUPPLY_RATIO;

		if (_HP.GetNormalizedValue () > 0.5f) {
			
			_CVManager.PlayHPChargeSound (false);
		
		} else {
			
			_CVManager.PlayHPChargeSound (true);
			
		}
		
		_HP.IncreaseValueSafe (value);

	}
	
	// roll effect
	
	private void UpdateEffect ()
	{
		
		// flasher
		
		_hitFlasher.Core ();
		// Flashers tick every unpaused frame, whether or not one is active.
		_goodFlasher.Core ();
		_medicFlasher.Core ();
		
		// particle script
		
		if (_leechParticle && _leechEffectReduceTimeLeft > 0) { 
				
			// Each time the timer runs out, emission drops by one and the next wait is CYCLE
			// divided by the new emission. For example CYCLE 2 and emission 4 give 3 and a 2/3
			// second wait, so heavy leech glow fades faster than light glow.
			_leechEffectReduceTimeLeft -= Time.deltaTime;

			if (_leechEffectReduceTimeLeft <= 0) {
				
				_leechEffectReduceTimeLeft = PossiveGeneralLogicData.LEECH_EFFECT_REDUCE_TIME_CYCLE;
				
				if (_leechParticleEmitter.minEmission > 0) {
					
					_leechParticleEmitter.minEmission --;
					_leechParticleEmitter.maxEmission = _leechParticleEmitter.minEmission;
						
					_leechEffectReduceTimeLeft /= _leechParticleEmitter.minEmission;
					
				}
				
			}			
			
		}

	}

	/* Interface IAttackable */

	public virtual void BeAttackWithRetreat (float attackValue, int retreatDistance, float retreatRadian)
	{
		
		// Damage is applied before knockback, but SetRetreat refuses dead players, so a killing
		// blow from here causes no knockback.
		BeAttack (attackValue, true);
		SetRetreat (retreatDistance, retreatRadian);
	
	// notify client retreat
		
		if (IsPvP ()) {
		
			if (Network.isServer) {
			
				// Only the server sends the knockback; a PvP client's own call still applies it
				// locally through SetRetreat above.
				MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("NotifyClientRetreat", RPCMode.Others, GetRuntimeID (), retreatDistance, retreatRadian);
	
			} else {
			
			}
		
		}
		
	}
	
	public virtual void BeAttack (float attackValue)
	{
		
		// The one-argument overload always shows the hit effects.
		BeAttack (attackValue, true);
		
	}
	
	public virtual void BeAttackByCorrosion (float attackValue)
	{
		
		// Corrosion is throttled to one hit per CORROSION_ATTACK_CD and never shows blood or
		// camera shake.
		if (_corrosionAttackedCDTimeLeft < 0) {
			
			BeAttack (attackValue, false);
			
			_corrosionAttackedCDTimeLeft = NPCData.CORROSION_ATTACK_CD;
			
		}
		
	}

	public virtual void ActLeech (float finalAttackValue)
	{
		
		// LEECH_RATIO is positive only when the leech passive set up _leechParticleEmitter, so the
		// emitter exists whenever this branch runs.
		if (LEECH_RATIO > 0 && finalAttackValue > 0 && !IsDied ()) {
			
			_leechParticleEmitter.minEmission ++;
			_leechParticleEmitter.maxEmission = _leechParticleEmitter.minEmission;
			// Each new leech shortens the decay interval by the new emission count, keeping the
			// glow up while leeching continues.
			_leechEffectReduceTimeLeft = PossiveGeneralLogicData.LEECH_EFFECT_REDUCE_TIME_CYCLE / _leechParticleEmitter.minEmission;
			
			_HP.IncreaseValueSafe (finalAttackValue * LEECH_RATIO);
			
		}
		
	}
	
	/// <summary>
	/// Shared by BeAttackClient and BeAttackLocal. TakeDamage does nothing for a non-local player,
	/// so on such a player this only plays effects and checks for death.
	/// </summary>
	private void DoBeAttack (float attackValue, bool showActionEffect)
	{
		
		TakeDamage (attackValue);
	
		BeAttackEffects (showActionEffect);
		
		if (_HP.IsEmpty ()) {

			OnHitToDie();

		}
		
	}
	
	// for show purpose
	
	public virtual void BeAttackEffects (bool showActionEffect)
	{
	
		// A HURT_RATIO of 0 or below turns off all hit feedback, including the _onHit flag.
		if (HURT_RATIO > 0) {
		
			_hitFlasher.ActFlash (PlayerData.HIT_FLASH_TIMES);
			
			if (showActionEffect) {

				// Blood spawns at a random offset inside the PlayerData hit box around the player.
				Vector2 randomPos = new Vector2 (Random.Range (PlayerData.HIT_POSITION_LEFT_RIGHT.x, PlayerData.HIT_POSITION_LEFT_RIGHT.y), Random.Range (PlayerData.HIT_POSITION_TOP_BOTTOM.x, PlayerData.HIT_POSITION_TOP_BOTTOM.y));
			
				Vector3 randomPosVector = new Vector3 (_playerTransform.position.x + randomPos.x, _playerTransform.position.y + randomPos.y, _playerTransform.position.z);
			
				MonoBasicLevel.levelManager.GetParticleManager ().ActPlayerBiteBlood (randomPosVector);
			
				MonoBasicLevel.levelManager.GetMainCamera ().ActShakeEffect (PlayerData.CAMERA_SHAKE_TIME, PlayerData.CAMERA_SHAKE_RANGE);
		
				_onHit = true;
				
			}
			
		}

	}
	
	// remote net call

	public virtual void BeAttackClient (float attackValue, bool showActionEffect)
	{
		
		// Valid only on a PvP client; anywhere else it throws. After the local damage it reports
		// death to the other peers.
		if (!IsPvP () || Network.isServer)
			
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
		
		DoBeAttack (attackValue, showActionEffect);
		
		if (_HP.IsEmpty ()) {
			
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("PlayerDie", RPCMode.Others);
				
			
		}

	}

	// server or client
	
	public virtual void BeAttackLocal (float attackValue, bool showActionEffect)
	{
		
		// Returns at once for remote players. In PvP it mirrors the hit effects and any death to
		// the other peers.
		if (!_isLocal)
			
			return;

		DoBeAttack (attackValue, showActionEffect);

		if (IsPvP ()) {
			
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("NotifyAttackEffects", RPCMode.Others, showActionEffect);
			
			if (_HP.IsEmpty ()) {
				
				MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("PlayerDie", RPCMode.Others);
				
			}
			
		}
		
		
	}
	
	public virtual void BeAttackRetreatLocal (float attackValue, int retreatDistance, int retreatRadian)
	{
		
		if (!_isLocal)
			
			return;
		
		// Knockback is set before the damage, so it still starts when this hit kills the player.
		SetRetreat (retreatDistance, retreatRadian);
		BeAttackLocal (attackValue, true);
		
	}
	
	// server invoked, Only Network Game, Cannot be computed by Remote Caller

	public virtual void BeAttack (float attackValue, bool showActionEffect)
	{

		// Three paths. On the PvP server, the damage is applied, which only works for the local
		// player; a remote player's hit is forwarded to its client. On a PvP client, only effects
		// play and the method returns without a death check. Offline, the damage is applied and HP
		// is lifted back to the level's minimum ratio.
		if (IsPvP ()) {
			
			// PvP 
						
			if (Network.isServer) {
				
				// Server or Local
				
				TakeDamage (attackValue);

				if (_isLocal) {
				
					MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("NotifyAttackEffects", RPCMode.Others, showActionEffect);
					
					if (_HP.IsEmpty ()) {
							
						MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("PlayerDie", RPCMode.Others);
				
					} 
					
				} else {
					
					// For the remote player the server changes no HP here; the client applies it
					// when it receives the call.
					MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("NotifyClientBeAttack", RPCMode.Others, attackValue, showActionEffect);

				}

			} else {
				
				// Client, Predict event, Remote call new onHit func
			
				BeAttackEffects (showActionEffect);
				return;
				
			}
			
		} else {
			
			// Local
			
			TakeDamage (attackValue);
			
			// The lift is the gap to the minimum: with a minimum of 0.1 and HP at 0.04, HP is
			// raised by 0.06 of the maximum.
			if (_HP.GetNormalizedValue () < MonoBasicLevel.levelManager.GetLevelDesign ().GetMinPlayerHPRatio ()) {
			
				_HP.IncreaseRatioSafe (MonoBasicLevel.levelManager.GetLevelDesign ().GetMinPlayerHPRatio () - _HP.GetNormalizedValue ());
			
			}
			
		}
		
		if (_HP.IsEmpty ()) {
			
			OnHitToDie();

		}

		BeAttackEffects (showActionEffect);
		
	}
	
	/// <summary>
	/// Only a local player loses HP. The raw value is multiplied by HURT_RATIO and, in PvP, by
	/// PVP_HURT_RATIO, so for example 50 * 1.2 * 0.5 = 30.
	/// </summary>
	private void TakeDamage (float rawAttackValue)
	{
		
		if (!_isLocal)
			return;
		
		float attackValue = rawAttackValue * HURT_RATIO;
		
		if (IsPvP ())
			
			attackValue *= PvPData.PVP_HURT_RATIO;
		
		_HP.DecreaseValueSafe (attackValue);
		
		if(GlobalVars.SHOW_DAMAGE_TEXT) {
			
			MonoGizmoManager.GetInstance().PopupTextAtWorld(_playerTransform.position,"-"+attackValue.ToString("F2"));
		
		}
	}
	
	/// <summary>
	/// Puts the weapon into its died state, clears chaos and halt so their timers and particles
	/// stop, and recycles the shadow; Revive undoes each of these.
	/// </summary>
	private void OnHitToDie ()
	{

		_currentWeaponState.SetDied();
		
		if (IsUnderChaos ())
			
			UnsetChaos ();
		
		if (IsUnderHalt ())
			
			UnsetHalt ();
		
		if (_shadow != null) {
			
			_shadow.SetRecycle ();
			
			_shadow = null;
			
		}
	
	}
	
	// NPC retreat effects
	
	protected virtual void UpdateRetreat ()
	{

		// On the first frame of a knockback, the freeze timer still equals RETREAT_FREEZE_TIME,
		// because SetRetreat sets it exactly and the decrement comes at the end of this method.
		// That frame shortens the path at the nearest container on the line and records the start
		// point.
		if (_retreatDistanceX != 0 || _retreatDistanceZ != 0) {
		
	  		if (_retreatFreezeTimeLeft == NPCData.RETREAT_FREEZE_TIME) {
	  		
	   			// if obstacle containter blocking, judge actual retreat distance
	   			BaseContainer barrier = MonoBasicLevel.levelManager.GetStaticObjectManager ().NearestContainerOnRetreatLine (_playerTransform, _retreatDistanceZ / _retreatDistanceX, _retreatDistanceX < 0);
	   
		   		if (barrier != null) {
		   		
		   			// The usable distance stops at the container's collision edge. For example a
		   			// planned 100 units with a container edge 60 away scales both parts by 0.6.
		   			float actualDistance = Vector2.Distance (new Vector2 (barrier.GetPosition ().x, barrier.GetPosition ().z), new Vector2 (_playerTransform.position.x, _playerTransform.position.z)) - StaticObjectData.STATIC_OBEJCT_COLLISION_RADIUS[barrier.GetTypeID ()];
		    
		   			float legacyDistance = new Vector2 (_retreatDistanceX, _retreatDistanceZ).magnitude;
		    
					if (actualDistance <= legacyDistance) {
		    		
		    			_retreatDistanceX *= actualDistance / legacyDistance;
		    			_retreatDistanceZ *= actualDistance / legacyDistance;
		   
		   			}
	   
		   		}
		  
		  		_beforeRetreatX = _playerTransform.position.x;
		  		_beforeRetreatZ = _playerTransform.position.z;
		  
		  	}
	  
	  		if (_retreatFreezeTimeLeft > 0) {
		  
		  		// ratio = (time left / total) ^ power runs from 1 to 0, and Lerp(d, 0, ratio) = d
		  		// * (1 - ratio). With power 2 and half the time left, ratio is 0.25, so the player
		  		// has covered 75% of the distance.
		  		float ratio = Mathf.Pow (_retreatFreezeTimeLeft / NPCData.RETREAT_FREEZE_TIME, NPCData.RETREAT_POWER);
		  
				float curDistanceX = Mathf.Lerp (_retreatDistanceX, 0, ratio);
				float curDistanceZ = Mathf.Lerp (_retreatDistanceZ, 0, ratio);
		  
				_playerTransform.position = new Vector3 (_beforeRetreatX + curDistanceX, (_beforeRetreatZ + curDistanceZ) * LevelConstants.Z_Y_RATIO, (_beforeRetreatZ + curDistanceZ));
	  
		  	} else {
		  
				// Clearing both distances ends the knockback and lets SetRetreat accept the next
				// one.
				_retreatDistanceX = 0;
				_retreatDistanceZ = 0;
		  
		  	}
	 	 
		}
	
		// Runs every frame even when idle, so the timer drifts further below zero.
		_retreatFreezeTimeLeft -= Time.deltaTime;

	}
	
	public virtual int GetAmmoMax ()
	{
		
		return _currentWeaponState.GetAmmoMax ();
		
	}
	
	public virtual int GetAmmo ()
	{
		
		return _currentWeaponState.GetAmmo ();
		
	}
	
	public virtual Vector3 GetPosition ()
	{
		
		return _playerTransform.position;
		
	}
	
	public virtual Transform GetTransform ()
	{
		
		return _playerTransform;
	
	}
	
	public virtual bool IsFaceLeft ()
	{
		
		// The scale is truncated to an int before comparing, so only an x scale from 1 up to but
		// not including 2 counts as facing left.
		return (int)_playerTransform.localScale.x == 1;
		
	}
	
	// track npc
	
	public virtual void AddAttackNPC (BaseNPC aNPC)
	{
		
		// The NPC is recorded even when the player is dead, but no sound plays then. A list size
		// of 1 after adding means this is the first attacker.
		_attackNPCList.Add (aNPC);
		
		if (_HP.IsEmpty ())
			return;
		
		if (_attackNPCList.Count == 1) {
			
			_CVManager.PlayFirstHitSound ();
		
		} else {
			
			_CVManager.PlayHitSound ();
			
		}
		
	}

	/// <summary>
	/// The dynamic object isn't recorded; the first-hit sound plays only when no NPC is attacking.
	/// </summary>
	public virtual void AttackByDynamicObject ()
	{
		
		if (_HP.IsEmpty ())
			return;
		
		if (_attackNPCList.Count == 0) {
			
			_CVManager.PlayFirstHitSound ();
		
		} else {
			
			_CVManager.PlayHitSound ();
			
		}
		
	}
	
	public virtual void RemoveAttackNPC (BaseNPC aNPC)
	{
		
		for (int i=0;i<_attackNPCList.Count;i++) {
			
			if (_attackNPCList[i].GetRuntimeID () == aNPC.GetRuntimeID ()) {
				
				_attackNPCList.RemoveAt (i);
				break;
				
			}
			
		}
		
	}
	
	/// <summary>
	/// A HURT_RATIO of 0 or below counts as never under attack, whatever the list holds.
	/// </summary>
	public virtual bool IsUnderAttacking ()
	{
		
		return HURT_RATIO > 0 && _attackNPCList.Count > 0;
		
	}
	
	// HP get and set
	
	public virtual float GetHP ()
	{
		
		return _HP.GetValue ();
		
	}
	
	public virtual void SetHP (float value)
	{
		
		_HP.SetValue (value);
		
	}
	
	public virtual float GetHPNormalized ()
	{
		
		return _HP.GetNormalizedValue ();
		
	}
	
	public virtual bool IsDied ()
	{
		
		return _HP.IsEmpty ();
		
	}
	
	public virtual bool JustOnHit ()
	{
		return _onHit;
		
	}
	
	public virtual CVManager GetCVManager ()
	{
		
		return _CVManager;
		
	}
	
	public virtual void ResetFlashers ()
	{
		
		_goodFlasher.Reset ();
		_medicFlasher.Reset ();
		
		_hitFlasher.Reset ();
		
	}
	
	public virtual void SetSpeedRatio (float value)
	{
		_speedRatio = value;	
	}
	
	public virtual float GetSpeedRatio ()
	{
		
		return _speedRatio;	
		
	}
	
	public virtual bool IsFreeze ()
	{
		
		return _retreatFreezeTimeLeft > 0;
		
	}
	
	public virtual bool IsPvP ()
	{
		
		return _isPvP;
		
	}
	
	public virtual bool IsLocal ()
	{
		
		return _isLocal;
		
	}
	
	public virtual IController GetController ()
	{
		
		return _controller;
		
	}

	public virtual int GetShootingCollisionRadius ()
	{
		
		return PlayerData.SHOOTING_COLLISION_RADIUS;
		
	}
	
	public virtual int GetRuntimeID ()
	{
		
		return _runtimeID;
		
	}
	
	/// <summary>
	/// Returns the live array, so callers change the player's own slot states.
	/// </summary>
	public virtual BasePlayerState[] GetAllWeaponStates ()
	{
		
		return _weaponStateList;
		
	}
	
	public virtual int GetAttackCollisionRadius ()
	{
		
		return 0;
		
	}
	
	public virtual CharacterFaceManager GetFaceManager ()
	{
	
		return _faceMgr;
		
	}
	
	/* Particle For Excute Buff */
	
	public virtual void ShowMedicParticle ()
	{
		
		// A new particle object is spawned on every call and parented to the player so it follows
		// the player; this method does not remove it.
		GameObject medicParticle = (GameObject)GameObject.Instantiate (Resources.Load ("Effect/PureParticle/MedicPlayerParticle") as GameObject);
		
		medicParticle.transform.position = _playerTransform.position + PlayerData.PLAYER_PARTICLE_SHIFT;
		medicParticle.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		medicParticle.transform.parent = _playerTransform;
	
	}

	public virtual void ShowMoneyParticle ()
	{
		
		GameObject moneyParticle = (GameObject)GameObject.Instantiate (Resources.Load ("Effect/PureParticle/MoneyPlayerParticle") as GameObject);
		
		moneyParticle.transform.position = _playerTransform.position + PlayerData.PLAYER_PARTICLE_SHIFT;
		moneyParticle.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		moneyParticle.transform.parent = _playerTransform;
		
	}
	
	public virtual void ShowAmmoParticle ()
	{
		
		GameObject ammoParticle = (GameObject)GameObject.Instantiate (Resources.Load ("Effect/PureParticle/AmmoPlayerParticle") as GameObject);
		
		ammoParticle.transform.position = _playerTransform.position + PlayerData.PLAYER_PARTICLE_SHIFT;
		ammoParticle.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		ammoParticle.transform.parent = _playerTransform;
		
	}
	
	public virtual void ShowInfiniteParticle ()
	{
		
		GameObject infiniteParticle = (GameObject)GameObject.Instantiate (Resources.Load ("Effect/PureParticle/InfinitePlayerParticle") as GameObject);
		
		infiniteParticle.transform.position = _playerTransform.position + PlayerData.PLAYER_PARTICLE_SHIFT;
		infiniteParticle.renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		infiniteParticle.transform.parent = _playerTransform;
		
	}
	
	/* Revive */
	
	public virtual bool IsReviveSkipped ()
	{
		
		return _reviveSkipped;
		
	}
	
	/// <summary>
	/// Besides hiding the popup, a local PvP player tells the other peer it gave up reviving.
	/// </summary>
	public virtual void SkipRevive ()
	{
		
		_reviveSkipped = true;
		
		if (_isPvP && _isLocal) {
		
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("NotifySkipRevive", RPCMode.Others);
		
		}
		
	}
	
	/// <summary>
	/// Only starts the timed revive; Core finishes it about 0.5 seconds later. Free revives are not
	/// added to the count GetReviveTime reports.
	/// </summary>
	public virtual void PlayRevive (bool free)
	{
		
		_revivePlay = true;
		_reviveActLeftTime = REVIVE_ACT_TIME_LEFT;
		
		if (!free) {
		
			_reviveTime ++;
		
		}
		
	}
	
	public virtual int GetReviveTime ()
	{
		
		return _reviveTime;
		
	}
	
	/// <summary>
	/// _unTouchPossiveSkill is non-null only when the untouch passive is equipped, so callers must
	/// check that first.
	/// </summary>
	public virtual void ActUntouchEffect ()
	{
		
		_unTouchPossiveSkill.Act ();
		
	}
	
	/// <summary>
	/// Core calls this only when _MTPossiveSkill exists, which happens only with the IMT passive in
	/// PvP.
	/// </summary>
	public virtual void ActMTEffect ()
	{
		
		_MTPossiveSkill.Act ();
			
	}
	
	public virtual void ActReviveEffect ()
	{
		
		GameObject particleObj = (GameObject)GameObject.Instantiate (Resources.Load ("Effect/PureParticle/RevivePlayerParticle") as GameObject); 
		
		particleObj.transform.position = _playerTransform.position;
		
		float z = particleObj.transform.position.z - 10; // let it in back 
		particleObj.transform.position = new Vector3 (particleObj.transform.position.x, particleObj.transform.position.y, z);
		
		
		(particleObj.transform.Find ("ReviveExplodeParticle")).renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		(particleObj.transform.Find ("ReviveLightParticle")).renderer.materials[0].renderQueue = ParticleData.PURE_PARTICLE_RENERDER_QUEUE;
		
		// Uses this class's own shake values, unlike hit shakes.
		MonoBasicLevel.levelManager.GetMainCamera ().ActShakeEffect (CAMERA_SHAKE_TIME, CAMERA_SHAKE_RANGE);
		
	}
	
	/// <summary>
	/// Returns the strongest slow-down among the attackers: ratios of 0.8 and 0.5 give 0.5, and an
	/// empty list gives 1.
	/// </summary>
	public virtual float SpeedRatioUnderAttack ()
	{
		
		float ratio = 1;
		
		for (int i=0;i<_attackNPCList.Count;i++) {
			
			if (ratio > _attackNPCList[i].GetPlayerSpeedRatioUnderAttack ())
				
				ratio = _attackNPCList[i].GetPlayerSpeedRatioUnderAttack ();
			
		}
		
		return ratio;
		
	}
	
	public virtual float GetMoveSpeed ()
	{
		
		return _moveSpeed;
		
	}
	
	/// <summary>
	/// Always returns 0; the new speed lasts until ResetMoveSpeed restores PlayerData.MOVE_SPEED.
	/// </summary>
	public virtual float SetMoveSpeed (float newSpeed)
	{
		
		_moveSpeed = newSpeed;
		
		return 0;
	
	}
	
	public virtual void ResetMoveSpeed ()
	{
	
		_moveSpeed = PlayerData.MOVE_SPEED;
	
	}
	
	/// <summary>
	/// An x scale of 1 faces left and -1 faces right, matching IsFaceLeft.
	/// </summary>
	public virtual void ForceFaceLeft (bool isLeft)
	{
		
		if (isLeft) {
			
			if (_playerTransform.localScale.x != 1) {
				
				_playerTransform.localScale = new Vector3 (1, _playerTransform.localScale.y, _playerTransform.localScale.z);
			
			} 
			
			
		} else { // face right
			
			if (_playerTransform.localScale.x != -1) {
				
				_playerTransform.localScale = new Vector3 (-1, _playerTransform.localScale.y, _playerTransform.localScale.z);
				
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Y is derived from z through Z_Y_RATIO, just as in the constructor and Core.
	/// </summary>
	public virtual void ForcePlayerPosition (float posX, float posZ)
	{
		
		_playerTransform.position = new Vector3 (posX, posZ * LevelConstants.Z_Y_RATIO, posZ);
		
	}
	
	/* Net */

	public virtual void TakeGoodRemote (int typeID, int goodID)
	{
		
		// The peer-side copy of a pickup the server made. Types other than ammo, money and medic
		// throw, and the good is activated only if it can still be found by runtime ID.
		if (typeID == StaticObjectData.AMMO_01_TYPE) {
				
			_goodFlasher.ActFlash (PlayerData.GOOD_FLASH_TIMES);
			
			// show effects
			
			ShowAmmoParticle ();
				
		} else if (typeID == StaticObjectData.MONEY_01_TYPE || typeID == StaticObjectData.MONEY_02_TYPE) {
				
			_goodFlasher.ActFlash (PlayerData.GOOD_FLASH_TIMES);
		
			// Play Money SFX
			
			_CVManager.PlayPickMoneySound ();
			
			// show effects
			
			ShowMoneyParticle ();
				
		} else if (typeID == StaticObjectData.MEDIC_01_TYPE) {
				
			_medicFlasher.ActFlash (PlayerData.MEDIC_FLASH_TIMES);
			
			// show effects
			
			ShowMedicParticle ();
				
		} else {
			
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
				
		}
		
		BaseGood theGood = MonoBasicLevel.levelManager.GetStaticObjectManager ().GetStaticObjectByRuntimeID (goodID) as BaseGood;
		
		if (theGood != null)
			theGood.Active (_isLocal);
		
	}
	
	/// <summary>
	/// Ignored while dead or while a knockback is still running. The polar input becomes x and z:
	/// 100 at 0 radians gives X = 100 and Z = 0, and 100 at pi / 2 gives Z = 100.
	/// </summary>
	public virtual void SetRetreat (int retreatDistance, float retreatRadian)
	{
		
		if (!_HP.IsEmpty () && _retreatDistanceX == 0 && _retreatDistanceZ == 0) {
			
			_retreatDistanceX = retreatDistance * Mathf.Cos (retreatRadian);
			_retreatDistanceZ = retreatDistance * Mathf.Sin (retreatRadian);
			
			_retreatFreezeTimeLeft = NPCData.RETREAT_FREEZE_TIME;
			
			// stop attack
			
			_currentWeaponState.SetStandBy ();
			
			/* Flip By Retreat */
			
			if (_retreatDistanceX > 0) {
				
				// Being pushed toward positive x turns the player to face left, back toward where
				// the hit came from, and stops its attack through SetStandBy.
				if (_playerTransform.localScale.x != 1) {
					
					_playerTransform.localScale = new Vector3 (1, _playerTransform.localScale.y, _playerTransform.localScale.z);
				
				} 
				
				
			} else { // face right
				
				if (_playerTransform.localScale.x != -1) {
					
					_playerTransform.localScale = new Vector3 (-1, _playerTransform.localScale.y, _playerTransform.localScale.z);
					
				}
			
			}
		
		}
	}
	
	/// <summary>
	/// Does nothing for a dead player, so OnHitToDie never runs twice.
	/// </summary>
	public virtual void SetDie ()
	{
		
		if (_HP.IsEmpty ())
			
			return;
		
		_HP.SetValue (0);

		OnHitToDie();
	}
	
	// PvP promote
	
	public virtual void SetIsPvP (bool isPvP)
	{
		
		_isPvP = isPvP;
		
	}
	
	/* AI Usage */
	
	public virtual bool IsAvaiable ()
	{
		
		return !IsDied ();
		
	}
	
	/// <summary>
	/// &amp;&amp; binds tighter than ||, so this is true offline or on the PvP server, the places
	/// that own the elite-effect timers.
	/// </summary>
	public virtual bool NeedCalculate ()
	{
		
		return _isPvP && Network.isServer || !_isPvP;
		
	}
	
	/* Elite Skills */
	
	// Chaos
	
	public virtual void SetChaos ()
	{
		
		// Dead players can't be affected. Reapplying restarts the timer, for example 3 s * 0.8 =
		// 2.4 s, and reuses the same particle; the server also tells the other peers.
		if (IsDied ())
			
			return;
		
		_chaosLeftTime = NPCData.CHAOS_FREEZE_TIME * SLOW_DOWN_RATIO;
	
		if (_chaosParticle == null) {
			
			_chaosParticle = new ChaosParticle (_playerTransform);
		
		}
		
		_chaosParticle.Act ();
		
		if (_isPvP && Network.isServer) {
			
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("EliteChaosRemote", RPCMode.Others, GetRuntimeID ());
		
		}
		
	}
	
	/// <summary>
	/// Expects the particle that SetChaos creates; OnHitToDie calls this only while chaos is
	/// running.
	/// </summary>
	public virtual void UnsetChaos ()
	{
		
		_chaosLeftTime = -1;
		
		_chaosParticle.Stop ();
		
		if (_isPvP && Network.isServer) {
			
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("EliteUnsetChaosRemote", RPCMode.Others, GetRuntimeID ());
			
		}
	
	}
	
	public virtual bool IsUnderChaos ()
	{
		
		return _chaosLeftTime >= 0;
		
	}
	
	/// <summary>
	/// Only offline play or the PvP server counts the timer down; other peers keep the effect until
	/// UnsetChaos is called. The particle is ticked only while chaos is running.
	/// </summary>
	private void UpdateChaos ()
	{
		
		if (NeedCalculate ()) {
			
			if (_chaosLeftTime >= 0) {
				
				_chaosLeftTime -= Time.deltaTime;
				
				if (_chaosLeftTime < 0)
					
					UnsetChaos ();
				
			}
			
		}
		
		if (_chaosLeftTime >= 0 && _chaosParticle != null) {
		
			_chaosParticle.Core ();
		
		}
		
	}
	
	// Halt
	
	public virtual void SetHalt ()
	{
		
		// Works like SetChaos, using HALT_FREEZE_TIME scaled by SLOW_DOWN_RATIO.
		if (IsDied ())
			
			return;
		
		_haltLeftTime = NPCData.HALT_FREEZE_TIME * SLOW_DOWN_RATIO;
		
		if (_haltParticle == null) {
			
			_haltParticle = new HaltParticle (_playerTransform);
		
		}
		
		_haltParticle.Act ();
		
		if (_isPvP && Network.isServer) {
			
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("EliteHaltRemote", RPCMode.Others, GetRuntimeID ());
		
		}
		
	}
	
	public virtual void UnsetHalt ()
	{
		
		_haltLeftTime = -1;
		
		_haltParticle.Stop ();
		
		if (_isPvP && Network.isServer) {
			
			MonoBasicLevel.levelManager.GetLocalNetworkView ().RPC ("EliteUnsetHaltRemote", RPCMode.Others, GetRuntimeID ());
			
		}
		
	}
	
	public virtual bool IsUnderHalt ()
	{
		
		return _haltLeftTime >= 0;
		
	}
	
	/// <summary>
	/// Unlike UpdateChaos, the halt particle is ticked every frame once it exists, running or not.
	/// </summary>
	private void UpdateHalt ()
	{
	
		if (NeedCalculate ()) {
			
			if (_haltLeftTime >= 0) {
				
				_haltLeftTime -= Time.deltaTime;
				
				if (_haltLeftTime < 0)
					
					UnsetHalt ();
				
			}
			
		}
		
		if (_haltParticle != null) {
		
			_haltParticle.Core ();
		
		}
		
	}
	
	// revive eff
	
	public virtual bool IsReviving ()
	{
		
		return _isReviving;
		
	}
	
	// infinite function
	
	public virtual void BuffTakeEffects (bool isResuming)
	{
		
		// Offline only. The HP maximum becomes (HP_RATIO + BUFF_HP_RATIO) times the base maximum,
		// for example (1.2 + 0.3) * 500 = 750. When resuming, HP and every slot's ammo are
		// refilled to full without the big-supply scaling, and the UI shows the stored buff
		// values.
		if (_isPvP)
			
			return;

		if (BUFF_HP_RATIO > 0) {
			
			float HPMaxValue = PlayerGeneralLogic.GetHPMaxValue ();
			
			_HP.ResetMaxValue ((HP_RATIO + BUFF_HP_RATIO) * HPMaxValue);
						
		}
		
		if (BUFF_AMMO_RATIO > 0 || BUFF_ATK_RATIO > 0) {
			
			// adjust ammo
			
			for (int i=0;i<WeaponGeneralLogicData.GetWeaponCatchNum ();i++) {
				
				BasePlayerState state = _weaponStateList[i];
				
				state.SetInfiniteBuff (BUFF_AMMO_RATIO, BUFF_ATK_RATIO);
				
			}
			
		}
		
		if (isResuming) {
		
			_HP.IncreaseRatioSafe (1);
			
			for (int i=0;i<WeaponGeneralLogicData.GetWeaponCatchNum ();i++) {
				
				_weaponStateList[i].IncreaseAmmoByRatio (1);
				
			}
			
			// set ui
			
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffHPRatio (BUFF_HP_RATIO);
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffAmmoRatio (BUFF_AMMO_RATIO);
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffAtkRatio (BUFF_ATK_RATIO);
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffLifeRatio (BUFF_LIFE_COUNT);
			
		}
		
	}
	
	/// <summary>
	/// Adds to the buff totals and updates the UI, but doesn't apply them; BuffTakeEffects does.
	/// Life values are floored, so 1.9 adds 1, and an unknown type throws.
	/// </summary>
	public virtual void AddInfiniteBuff (int type, float addValue)
	{
	
		if (_isPvP)
			
			return;

		if (type == InfiniteBuffMeta.HP_BUFF_TYPE) {
				
			BUFF_HP_RATIO += addValue;
			
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffHPRatio (BUFF_HP_RATIO);
			
			ShowInfiniteParticle ();
				
		} else if (type == InfiniteBuffMeta.AMMO_BUFF_TYPE) {
				
			BUFF_AMMO_RATIO += addValue;

			
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffAmmoRatio (BUFF_AMMO_RATIO);
			
			ShowInfiniteParticle ();
				
		} else if (type == InfiniteBuffMeta.ATK_BUFF_TYPE) {
				
			BUFF_ATK_RATIO += addValue;
			
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffAtkRatio (BUFF_ATK_RATIO);
			
			ShowInfiniteParticle ();
			
		} else if (type == InfiniteBuffMeta.LIFE_BUFF_TYPE) {
				
			BUFF_LIFE_COUNT += Mathf.FloorToInt (addValue);
			
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffLifeRatio (BUFF_LIFE_COUNT);
			
			ShowInfiniteParticle ();
				
		} else {
			
			throw new System.Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
				
		}
	
	}
	
	/// <summary>
	/// Pre-decrement, so the UI shows the count left after use.
	/// </summary>
	public virtual bool TryUseBuffLife ()
	{
		
		if (BUFF_LIFE_COUNT > 0) {
		
			MonoBasicLevel.levelManager.GetInLevelUIManager ().SetBuffLifeRatio (-- BUFF_LIFE_COUNT);
		
			return true;
		
		}
		
		return false;
		
	}
	
	/* Buffs */
	
	public float BUFF_HP_RATIO;
	/// <summary>
	/// These totals grow through AddInfiniteBuff and take effect through BuffTakeEffects;
	/// BUFF_LIFE_COUNT is used up by TryUseBuffLife.
	/// </summary>
	public float BUFF_AMMO_RATIO;
	public float BUFF_ATK_RATIO;

	public int BUFF_LIFE_COUNT;

}
