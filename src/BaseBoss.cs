using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class BaseBoss
{
	//--------------------------------------------Constants----
	[System.NonSerialized]
	protected static int BORN  = NPCStateData.BORN;
	[System.NonSerialized]
	protected static int RUN = NPCStateData.RUN;
	[System.NonSerialized]
	protected static int ATTACK = NPCStateData.ATTACK;
	[System.NonSerialized]
	protected static int DIE = NPCStateData.DIE;
	[System.NonSerialized]
	private static float HP_BAR_LENGTH = 182.7f;
	
	[System.NonSerialized]
	private static float SWITCH_ATTACK_TARGET_DISTANCE_RATIO = 0.5f;	//即Player在此范围时,有50%的概率攻击其
	
	Animation _npcAnimation;
	
	float NORMAL_MOVE_ANIMATION_SPEED; //time unit:seconds
	float MAX_NORMAL_MOVE_SPEED; //the speed max for the first phase movement
	float MAX_MOVE_INTERACT_RADIUS; //multi NPC move interact radius max
	float MIN_MOVE_INTERACT_RADIUS; //multi NPC move interact radius min
	float MOVE_K_PUSH_FACTOR; //the interact speed that NPC push the other NPC
	/// <summary>
	/// The public ratios can be read and tuned from outside this class.
	/// </summary>
	public float NAGTIVE_EFFECT_RATIO;
	public float HARD_SKIN_RETREAT_RATIO;
	public float ATTACK_RATIO;
	public int RETREAT_DISTANCE;
	public float HP_RATIO;
	public float EXP_RATIO;
	public float SLOW_RATIO;
	public float STRONG_RETREAT_RATIO;
	public float STRONG_SLOW_RATIO;
	
	protected EliteManager _eliteMgr;
	protected List<int> _eliteTypeList;//NPC Type List
	
	protected	float    ATTACK_RANGE_Z_RATIO;
	
	protected bool _freeze;
	
	//用于在列车末端的攻击性的冲锋判断,策划指出的给PVP提供的逻辑.
	protected float RUSH_ATTACK_RADIUS;
	
	protected	float    _attackTimeLeft;
	protected	bool     _isAttacking = false;
	
	// when arrive to the attack distance. It will freeze a moment;
	protected	float    ATTACK_FREEZING_TIME;
	
	/* 当上面第一个条件为真时,该NPC强制进入第二行为模式,近距攻击. */
	protected	float    NEAR_ATTACK_RADIUS;
	
	
	// when away than attack distance. It will attack player;
	protected	float    FAR_ATTACK_RADIUS;
	
	protected	float 	 RUSH_TO_ATTACK_SPEED;
	protected	float 	 ATTACK_VALUE;
	[System.NonSerialized]
	private static float BUBBLE_SCALE = 0.7f;
	[System.NonSerialized]
	private static float BUBBLE_SHOW_UP_TIME = 2.5f;
	[System.NonSerialized]
	private static float BUBBLE_ZOOM_UP_TIME = 2f;

	
	protected	float PLAYER_SPEED_RATIO_UNDER_ATTACK;
	
	[System.NonSerialized]
	protected static float FREEZE_SHAKE_TIME = 1f;
	[System.NonSerialized]
	protected static float FREEZE_SHAKE_RANGE = 10;
	
	//---------------------------------------------Variables----
	protected float[] STATE_TIME_INTERVAL = new float[]{0.6f,0,0,3.4f}; //time unit:seconds
	
	protected    int      _currentState;
	
	//the settings of remain time for state
	protected float _currentStateTimeLeft;
	
	//logic variable
	protected    float    _retreatDistanceX = 0;
	protected    float    _retreatDistanceZ = 0;
	
	//the speed in x axis and z axis
	protected	float    _speedX = 0;
	protected	float    _speedZ = 0;
	
	//NPC will try to attack this player
	protected	INPCAttackable    _attackTarget; //when NPC in the attack state,the injure will take this player
	
	//added for display
	Transform _bubbleFace;
	Flasher   _bubbleFlasher;
	ShadowParticle _shadow;
	
	protected CharacterFaceManager _faceMgr;
	
	
	
	protected List<int> _dropList;//when NPC is dead item maybe drop here
	
	//Logic variable
	BuffManager _buffManager;
	GameObject _slowParticle;
	ParticleEmitter _slowParticleEmitter;//extened res
	
	protected GameObject _HPBar;
	
	
	Mesh _HPBarInner;
	
	/// <summary>
	/// The inner HP bar mesh is filled by moving its UV x between these two limits.
	/// </summary>
	float _HPBarInnerUVXMAX; //the UV x axis max for dealing the uv tiling
	float _HPBarInnerUVXMIN;
	
	//--------------------------------------------Network----
	protected MonoNPCNetworkSync 	_npcSync;
	protected NetworkView 	_npcNetworkView;
	protected bool 					_isLocal;
	
	protected bool					_forceWrap;
	
	/* teleport logic */
	float _inTeleportTime;
	Vector3 _teleportTargetPosition;
	
	/// <summary>
	/// The countdowns start at zero, so no freeze is active when the boss is created.
	/// </summary>
	protected float _attackFreezeTimeLeft = 0;
	
	protected bool _isFreezingByWeapon = false;
	protected float _freezingByWeaponTimeLeft = 0;
	
	//------------------------------------
	protected Transform _freezeShape;
	
	protected bool _notDieDramatically = false;
	
	protected bool _toBeDestroyed;
	
	protected bool _isUnderStab;
	
	//--------------SP
	protected bool _isMirror = false;
	protected float _mirrorTime = 0;
	
}
