/*
 * Runs an endless arena level in repeating rounds that grow harder. The constructor fixes a
 * bounded arena: the right edge is at X 1600, the player spawns at X -200 and the left side is
 * locked. Initialize records the gathered stats and starts machine 0 on SCRIPT_START. Each time a
 * script run finishes, OnScriptFinished raises _hardLvl by one, leaves a random three-buff pickup
 * and restarts the same script. The Spawn helpers share one pattern: a random Z between the
 * level's lower and upper Z, an X from GetRandomXByPositionType, then a base-class create call.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[System.Serializable]
public class LevelDesignEndless : BaseLevelDesignExt {
    /// <summary>
    /// Level value passed to the constructor; it feeds the gathered hardLevel and the soft-coin
    /// reward and is not changed afterwards.
    /// </summary>
    private int _levelRaw = 0;
    private int _level = 0;
    /// <summary>
    /// Difficulty reported by GetNPCHardLevel. It starts at 10 and rises by one per finished round,
    /// so after three rounds it is 13; SpawnStaticGas also uses it as an index into
    /// HARD_LEVEL_ATTACK_RATIO_LIST.
    /// </summary>
    private int _hardLvl;

    /// <summary>
    /// The player spawn X sits 200 units left of zero, outside every spawn band used by
    /// GetRandomXByPositionType.
    /// </summary>
    private int _ldBornX = -200;
    private int _ldRightBoundX = 1600;
    private int[] _ldDestinationX = { 580, 880, 1180 };

    /// <summary>
    /// Band codes for GetRandomXByPositionType; any value outside 1 to 4 falls back to the fixed X
    /// 750.
    /// </summary>
    const int POS_X_TYPE_LEFT = 1;
    const int POS_X_TYPE_RIGHT = 2;
    const int POS_X_TYPE_MIDDLE = 3;
    const int POS_X_TYPE_ALL = 4;

    public LevelDesignEndless(int levelID, int level) {
        this._levelRaw = level;
        this._hardLvl = 10;

        this._sceneSuiteID = SceneData.SCENE_SUITE_6;
        // The level and the camera share the 1600 right edge, and the destination is set one unit
        // beyond it, at 1601.
        this._levelRightX = this._cameraRightX = this._ldRightBoundX;
        this._destinationX = this._ldRightBoundX + 1;
        this._levelLeftLock = true;
        this._localPlayerBornX = this._ldBornX;
        // The player starts midway in depth: for example, a lower Z of 100 and an upper Z of 300
        // give 200.
        this._localPlayerBornZ = (GetLevelLowerZ() + GetLevelUpperZ()) / 2;
    }

    /// <summary>
    /// The same step list runs at Initialize and again after every round; the string array is
    /// converted implicitly to a UnityScript Array.
    /// </summary>
    private static readonly UnityScript.Lang.Array SCRIPT_START = new string[] {
        "wt1",
        "sna1",
        "wnl0"
    };

    /// <summary>
    /// Called when a script run ends; raising _hardLvl before spawning anything means every later
    /// spawn this round reads the higher difficulty.
    /// </summary>
    protected override void OnScriptFinished() {
        this._hardLvl += 1;
        // Each cleared round leaves one pickup that offers three of the five buffs, drawn at random.
        List<int> types = new List<int> { InfiniteBuffMeta.HP_BUFF_TYPE, InfiniteBuffMeta.AMMO_BUFF_TYPE,
            InfiniteBuffMeta.ATK_BUFF_TYPE, InfiniteBuffMeta.LIFE_BUFF_TYPE, InfiniteBuffMeta.STORE_BUFF_TYPE };
        List<InfiniteBuffMeta> buffList = new List<InfiniteBuffMeta>();
        // Draws without replacement: each pick is removed from types, so the pool shrinks from 5
        // to 4 to 3 and the three buffs are always distinct.
        while (buffList.Count < 3) {
            int type = types[UnityEngine.Random.Range(0, types.Count)];
            types.Remove(type);
            // The life buff carries the value 1 and every other buff carries 0.2f.
            buffList.Add(new InfiniteBuffMeta(type, type == InfiniteBuffMeta.LIFE_BUFF_TYPE ? 1 : 0.2f));
        }
        // The pickup lands in the middle band (X 400 to 999) at the midpoint Z.
        CreateInfinite(StaticObjectData.INFINITE_01_TYPE, GetRandomXByPositionType(POS_X_TYPE_MIDDLE),
            (GetLevelLowerZ() + GetLevelUpperZ()) / 2, buffList);
        // Restarting the same script is what makes the rounds loop indefinitely.
        StartMachine0WithScript(SCRIPT_START);
    }

    /// <summary>
    /// Spawns three NPC_20 elites, one each in the left, right and middle bands; each gets
    /// RETREAT_ELITE followed by STRONG_ELITE.
    /// </summary>
    protected override void SpawnNpcA(int param) {
        SpawnEliteNpc(NPCData.NPC_20_TYPE, POS_X_TYPE_LEFT, NPCData.RETREAT_ELITE);
        SpawnEliteNpc(NPCData.NPC_20_TYPE, POS_X_TYPE_RIGHT, NPCData.RETREAT_ELITE);
        SpawnEliteNpc(NPCData.NPC_20_TYPE, POS_X_TYPE_MIDDLE, NPCData.RETREAT_ELITE);
    }

    /// <summary>
    /// The integer Random.Range excludes its maximum, so the bands are left 200–399, middle
    /// 400–999, right 1000–1199 and all 200–1199, all within the 1600 bound.
    /// </summary>
    protected virtual int GetRandomXByPositionType(int positionXType) {
        int x = default(int);
        switch (positionXType) {
            case POS_X_TYPE_LEFT:
                x = UnityEngine.Random.Range(200, 400);
                break;
            case POS_X_TYPE_RIGHT:
                x = UnityEngine.Random.Range(1000, 1200);
                break;
            case POS_X_TYPE_MIDDLE:
                x = UnityEngine.Random.Range(400, 1000);
                break;
            case POS_X_TYPE_ALL:
                x = UnityEngine.Random.Range(200, 1200);
                break;
            default:
                x = 750;
                break;
        }
        return x;
    }

    /// <summary>
    /// The float Random.Range includes both ends for Z. When hasAmmo is false, an empty list is
    /// still passed, not null.
    /// </summary>
    protected virtual void SpawnAmmoContainer(bool hasAmmo, int positionXType) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> dropList = new List<int>();
        if (hasAmmo) {
            dropList.Add(StaticObjectData.AMMO_01_TYPE);
        }

        // The int casts truncate toward zero; for example, a Z of 212.7 becomes 212.
        ExtCreateContainer((int)bornX, (int)bornZ, dropList, true);
    }

    /// <summary>
    /// Same flow as SpawnAmmoContainer, except that the optional item is MEDIC_01_TYPE.
    /// </summary>
    protected virtual void SpawnMedicContainer(bool hasMedic, int positionXType) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> dropList = new List<int>();
        if (hasMedic) {
            dropList.Add(StaticObjectData.MEDIC_01_TYPE);
        }

        ExtCreateContainer((int)bornX, (int)bornZ, dropList, true);
    }

    /// <summary>
    /// Creates a thief NPC with a fixed six-entry list: three NULL_TYPE, two AMMO_01_TYPE and one
    /// MEDIC_01_TYPE, in that order.
    /// </summary>
    protected virtual void SpawnThiefNpc(int positionXType) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> dropList = new List<int>();
        dropList.Add(StaticObjectData.NULL_TYPE);
        dropList.Add(StaticObjectData.NULL_TYPE);
        dropList.Add(StaticObjectData.AMMO_01_TYPE);
        dropList.Add(StaticObjectData.NULL_TYPE);
        dropList.Add(StaticObjectData.AMMO_01_TYPE);
        dropList.Add(StaticObjectData.MEDIC_01_TYPE);

        ExtCreateThiefNPC((int)bornX, (int)bornZ, dropList);
    }

    /// <summary>
    /// A plain NPC is created with a null attribute list and a null final argument.
    /// </summary>
    protected virtual void SpawnNormalNpc(int npcTypeID, int positionXType) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);
        ExtCreateNPCWithAni(npcTypeID, (int)bornX, (int)bornZ, null, null);
    }

    /// <summary>
    /// Each spawn rolls its own position inside the band; a count of zero or less spawns nothing.
    /// </summary>
    protected virtual void SpawnNormalNpc(int npcTypeID, int positionXType, int count) {
        for (int i = 0; i < count; i++) {
            SpawnNormalNpc(npcTypeID, positionXType);
        }
    }

    /// <summary>
    /// Adds the single given attribute without STRONG_ELITE; that omission is what separates these
    /// NPCs from the SpawnEliteNpc ones.
    /// </summary>
    protected virtual void SpawnNormalAttrNpc(int npcTypeID, int positionXType, int eliteAttr1) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> eliteTypeList = new List<int>();
        eliteTypeList.Add(eliteAttr1);

        ExtCreateNPCWithAni(npcTypeID, (int)bornX, (int)bornZ, eliteTypeList, null);
    }

    protected virtual void SpawnNormalAttrNpc(int npcTypeID, int positionXType, int eliteAttr1, int count) {
        for (int i = 0; i < count; i++) {
            SpawnNormalAttrNpc(npcTypeID, positionXType, eliteAttr1);
        }
    }

    /// <summary>
    /// The SpawnEliteNpc overloads add the given attributes in argument order and then append
    /// STRONG_ELITE last; this overload adds only STRONG_ELITE.
    /// </summary>
    protected virtual void SpawnEliteNpc(int npcTypeID, int positionXType) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> eliteTypeList = new List<int>();
        eliteTypeList.Add(NPCData.STRONG_ELITE);

        ExtCreateNPCWithAni(npcTypeID, (int)bornX, (int)bornZ, eliteTypeList, null);
    }

    /// <summary>
    /// With one attribute the list becomes [eliteAttr1, STRONG_ELITE]; the overloads below extend
    /// this up to four attributes.
    /// </summary>
    protected virtual void SpawnEliteNpc(int npcTypeID, int positionXType, int eliteAttr1) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> eliteTypeList = new List<int>();
        eliteTypeList.Add(eliteAttr1);
        eliteTypeList.Add(NPCData.STRONG_ELITE);

        ExtCreateNPCWithAni(npcTypeID, (int)bornX, (int)bornZ, eliteTypeList, null);
    }

    protected virtual void SpawnEliteNpc(int npcTypeID, int positionXType, int eliteAttr1, int eliteAttr2) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> eliteTypeList = new List<int>();
        eliteTypeList.Add(eliteAttr1);
        eliteTypeList.Add(eliteAttr2);
        eliteTypeList.Add(NPCData.STRONG_ELITE);

        ExtCreateNPCWithAni(npcTypeID, (int)bornX, (int)bornZ, eliteTypeList, null);
    }

    protected virtual void SpawnEliteNpc(int npcTypeID, int positionXType, int eliteAttr1, int eliteAttr2, int eliteAttr3) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> eliteTypeList = new List<int>();
        eliteTypeList.Add(eliteAttr1);
        eliteTypeList.Add(eliteAttr2);
        eliteTypeList.Add(eliteAttr3);
        eliteTypeList.Add(NPCData.STRONG_ELITE);

        ExtCreateNPCWithAni(npcTypeID, (int)bornX, (int)bornZ, eliteTypeList, null);
    }

    protected virtual void SpawnEliteNpc(int npcTypeID, int positionXType, int eliteAttr1, int eliteAttr2, int eliteAttr3, int eliteAttr4) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);

        List<int> eliteTypeList = new List<int>();
        eliteTypeList.Add(eliteAttr1);
        eliteTypeList.Add(eliteAttr2);
        eliteTypeList.Add(eliteAttr3);
        eliteTypeList.Add(eliteAttr4);
        eliteTypeList.Add(NPCData.STRONG_ELITE);

        ExtCreateNPCWithAni(npcTypeID, (int)bornX, (int)bornZ, eliteTypeList, null);
    }

    /// <summary>
    /// Passes a null drop list, whereas the ammo and medic helpers pass a list that may be empty.
    /// </summary>
    protected override void SpawnContainer(int positionXType) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);
        ExtCreateContainer((int)bornX, (int)bornZ, null, true);
    }

    protected override void SpawnContainer(int positionXType, int count) {
        for (int i = 0; i < count; i++) {
            SpawnContainer(positionXType);
        }
    }

    /// <summary>
    /// Gas damage is ENV_GAS_ATTACK_VALUE times the ratio at the current _hardLvl, so gas spawned
    /// in later rounds hits harder.
    /// </summary>
    protected virtual void SpawnStaticGas(int positionXType) {
        float lowerZ = GetLevelLowerZ();
        float upperZ = GetLevelUpperZ();
        float bornZ = UnityEngine.Random.Range(lowerZ, upperZ);
        float bornX = GetRandomXByPositionType(positionXType);
        CreateEnvGas((int)bornX, (int)bornZ,
          DynamicObjectData.ENV_GAS_ATTACK_VALUE * NPCData.HARD_LEVEL_ATTACK_RATIO_LIST[GetNPCHardLevel()]);
    }

    /// <summary>
    /// The order matters: the base set-up runs first, then the gathered data is created, and only
    /// then does the first round's script start.
    /// </summary>
    public override void Initialize() {
        base.Initialize();
        this.InitGatheredData();
        StartMachine0WithScript(SCRIPT_START);
    }

    public override void Core() {
        base.Core();
    }

    private void InitGatheredData() {
        // The gathered data records the raw level as hardLevel, not the rising _hardLvl, and tags
        // the level as LEVEL_TYPE_INFINITE.
        this._gatheredData = new LevelDesignGatheredData();
        this._gatheredData.levelTime = 0;
        this._gatheredData.hardLevel = this._levelRaw;
        this._gatheredData.levelType = LevelGeneralLogicData_V4.LEVEL_TYPE_INFINITE;
    }

    public override int GetNPCHardLevel() {
        return this._hardLvl;
    }

    /// <summary>
    /// The reward depends only on the raw level, so the number of rounds survived does not change
    /// it.
    /// </summary>
    public override int GetPassLevelRewardSoftCoin() {
        return LevelGeneralLogicData_V4.GetChallengeLevelReward(this._levelRaw);
    }

    /// <summary>
    /// Fixed amounts: 40 soft coins here and 48 experience below.
    /// </summary>
    public override int GetCheatPassSoftCoin() {
        return 40;
    }

    public override int GetCheatPassExp() {
        return 48;
    }
}
