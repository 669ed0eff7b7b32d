/*
 * Builds a random plan of NPC waves from a hard level, then hands it out one wave at a time. The
 * constructor sets the wave count from a table and spreads static and dynamic NPC budgets over the
 * waves. It then trims leading empty waves and turns each wave's count into NpcCreateInfo lists,
 * drawing types, elite flags and drops from card stacks. Callers pull static and dynamic lists
 * through two independent cursors, and can ask for expected coins and experience or a summary of
 * cost and strong elites. Counts and the final wave count must be settled before the sequences are
 * built.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class LDNpcWaves {
    /// <summary>
    /// Per-hard-level tables indexed by _hardLvl with no range check here, so a hard level past the
    /// end throws; index 0 holds zeros. This one gives the playable wave count, to which the empty
    /// tail is added.
    /// </summary>
    [NonSerialized]
    static readonly int[] NPC_WAVE_COUNT_LIST = new int[] {0, 15, 18, 21, 23, 25,25, 26,26,26,27,27,27, 28,28,28, 29,29,29, 30,30,30, 31,31,31, 32,32,32,32, 32,33,34,35,36,37,38,39,40,41,42,43,44,45,46,47,48,49,50,51,52,53,54,55,56,57,58,59,60,61,62,63,64,65,66,67,68,69,70,71,72,73,74,75,76,77,78,79,80,81,82,83,84,85,86,87,88,89,90,91,92,93,94,95,96,97,98,99,100,101,102};
    /// <summary>
    /// Total static NPC budget for the whole level at each hard level; it is spread over the waves
    /// and also feeds the coin and experience estimates.
    /// </summary>
    [NonSerialized]
    static readonly int[] STATIC_NPC_COUNT_LIST = new int[] {0, 10, 14, 19, 22, 25,25,25,26,26,27, 28,28,28,28, 29,30,31, 30,31,31,31, 33,33,34, 36, 35,35,35,35, 36,37,38,39,40,41,42,43,44,45,46,47,48,49,50,51,52,53,54,55,56,57,58,59,60,61,62,63,64,65,66,67,68,69,70,71,72,73,74,75,76,77,78,79,80,81,82,83,84,85,86,87,88,89,90,91,92,93,94,95,96,97,98,99,100,101,102,103,104,105};
    /// <summary>
    /// Same as the static table but for dynamic NPCs, whose range starts two waves later.
    /// </summary>
    [NonSerialized]
    static readonly int[] DYNAMIC_NPC_COUNT_LIST = new int[] {0, 5,  7,  9,  11, 13,13, 12,13,13,14,14,14,14,14,15, 15,15,15,16, 16,16,16,17, 17,18, 18,18,18,18,18, 19,19, 20,20, 21,21, 22,22, 23,23, 24,24, 25,25, 26,26, 27,27, 28,28, 29,29, 30,30, 31,31, 32,32, 33,33, 34,34, 35,35, 36,36, 37,37, 38,38, 39,39, 40,40, 41,41, 42,42, 43,43, 44,44, 45,45, 46,46, 47,47, 48,48, 49,49, 50,50, 51,51, 52,52, 53};
    /// <summary>
    /// Trailing waves outside the static range; the dynamic range reaches two waves into this tail,
    /// so only the last two waves lie outside both ranges given to the filler.
    /// </summary>
    [NonSerialized]
    private const int NUM_EMPTY_WAVES_AT_END = 4;
    [NonSerialized]
    private const int NUM_DELAY_DYAMIC_NPC_WAVE = 2;
    int _numWaves;
    int _hardLvl;
    /// <summary>
    /// One list per wave, appended in step in InitNpcSeq so both sequences always have equal
    /// length, which GetGatheredData relies on.
    /// </summary>
    List<List<NpcCreateInfo>> _staticNpcSeq;
    List<List<NpcCreateInfo>> _dynamicNpcSeq;
    /// <summary>
    /// Read cursors for the GetNext methods, each advancing on its own.
    /// </summary>
    int _staticNpcIterator;
    int _dynamicNpcIterator;
    List<int> _npcTypeList;

    /// <summary>
    /// Per-wave count stacks built in InitNpcCountSeq and drawn from once per wave in InitNpcSeq.
    /// </summary>
    IntCardStack _cardsStaticNpcs;
    IntCardStack _cardsDynamicNpcs;
    IntCardStack _npcTypeCards;
    IntCardStack _npcEliteCards;
    IntCardStack _npcDropCards;

    /// <summary>
    /// Elites owed but not yet placed; it grows when a wave's elite card is 1 and shrinks only when
    /// a drawn type may be elite, so an elite can slip into a later wave.
    /// </summary>
    int _numElitesToMake;

    public LDNpcWaves(int hardLevel) {
        _hardLvl = hardLevel;
		_staticNpcSeq = new List<List<NpcCreateInfo>>();
		_dynamicNpcSeq = new List<List<NpcCreateInfo>>();
        // Example: hard level 1 gives 15 + 4 = 19 waves, which InitNpcCountSeq may still reduce.
        _numWaves = NPC_WAVE_COUNT_LIST[_hardLvl] + NUM_EMPTY_WAVES_AT_END;
        // Must run before InitNpcSeq, which reads the count stacks and the trimmed _numWaves.
        InitNpcCountSeq();
        InitNpcSeq();
        _staticNpcIterator = 0;
        _dynamicNpcIterator = 0;
    }

    public virtual List<NpcCreateInfo> GetNextStaticNpcCreateInfoList() {
        // Past the end a new empty list is returned and a warning logged, so extra calls yield no
        // NPCs instead of throwing; otherwise the stored list itself is returned.
        if (_staticNpcIterator >= _staticNpcSeq.Count) {
            LDDebug.Log("Warning, staticNpcList out of range");
            return new List<NpcCreateInfo>();
        } else {
            return _staticNpcSeq[_staticNpcIterator++];
        }
    }

    public virtual List<NpcCreateInfo> GetNextDynamicNpcCreateInfoList() {
        if (_dynamicNpcIterator >= _dynamicNpcSeq.Count) {
            LDDebug.Log("Warning, dynamicNpcList out of range");
            return new List<NpcCreateInfo>();
        } else {
            return _dynamicNpcSeq[_dynamicNpcIterator++];
        }
    }

    public virtual int GetNumWaves() {
        return _numWaves;
    }

    public virtual float GetExpectedAllNpcCoins() {
        // Uses the table budgets, not the NPCs actually generated, which can exceed the budget by
        // the overshoot kept as debt. Example: hard level 1 gives 10 + 5 = 15, times that level's
        // money ratio, times 1.5.
        int allCountInt = STATIC_NPC_COUNT_LIST[_hardLvl] + DYNAMIC_NPC_COUNT_LIST[_hardLvl];
        return allCountInt * NPCData.HARD_LEVEL_MONEY_RATIO_LIST[_hardLvl] * 1.5f;
    }

    public virtual float GetExpectedAllNpcExp() {
        int allCountInt = STATIC_NPC_COUNT_LIST[_hardLvl] + DYNAMIC_NPC_COUNT_LIST[_hardLvl];
        // Same 15-NPC base at hard level 1, times the experience ratio and 3.5.
        return allCountInt * NPCData.HARD_LEVEL_EXP_RATIO_LIST[_hardLvl] * 3.5f;
    }

    public virtual List<int> GetNpcTypeList() {
        // Returns the field itself, so caller changes alter it; GetGatheredData copies it instead.
        return _npcTypeList;
    }

    public virtual LevelDesignGatheredData GetGatheredData() {
        int cost = 0;
        var npcTypeList = new List<int>(_npcTypeList);
        var npcList = new List<NpcCreateInfo>();
        // Indexes the dynamic sequence with the static count, relying on the two having equal
        // length.
        for (int i = 0; i < _staticNpcSeq.Count; ++i) {
            var staticList = _staticNpcSeq[i];
            var dynamicList = _dynamicNpcSeq[i];
            var questionList = new List<NpcCreateInfo>(dynamicList);
            questionList.AddRange(staticList);
            for (int j = 0; j < questionList.Count; ++j) {
                var npcInfo = questionList[j];
                // Strong elites are kept individually; every other NPC adds exactly 1 to cost,
                // whatever its count cost.
                if (npcInfo.IsStrongElite()) {
                    npcList.Add(npcInfo);
                } else {
                    cost += 1;
                }
            }
        }
        return new LevelDesignGatheredData(cost, npcTypeList, npcList);
    }

    private void InitNpcCountSeq() {
        var staticNpcCards = GenerateStaticNPCCountArray();
        var dynamicNpcCards = GenerateDynamicNPCCountArray();
        
        LDDebug.Log("cards0:" + LDUtils.IntArrayToString(staticNpcCards));
        LDDebug.Log("cards1:" + LDUtils.IntArrayToString(dynamicNpcCards));
        
        // Finds the first wave with anything in either array; if both are empty throughout, the
        // index reaches the array length and _numWaves drops to zero.
        int firstNonZeroIdx;
        for (firstNonZeroIdx = 0; firstNonZeroIdx < staticNpcCards.Length; ++firstNonZeroIdx)
            if (staticNpcCards[firstNonZeroIdx] > 0 || dynamicNpcCards[firstNonZeroIdx] > 0)
                break;

        // Cuts leading empty waves so play starts with a populated wave. Example: 19 waves with
        // waves 0 and 1 empty in both arrays leave 17, copied from index 2.
        if (firstNonZeroIdx > 0) {
            _numWaves -= firstNonZeroIdx;
            int[] newStaticNpcCards = new int[_numWaves];
            int[] newDynamicNpcCards = new int[_numWaves];
            Array.Copy(staticNpcCards, firstNonZeroIdx, newStaticNpcCards, 0, _numWaves);
            Array.Copy(dynamicNpcCards, firstNonZeroIdx, newDynamicNpcCards, 0, _numWaves);
            staticNpcCards = newStaticNpcCards;
            dynamicNpcCards = newDynamicNpcCards;
            LDDebug.Log(firstNonZeroIdx + "waves cutted.");
            LDDebug.Log("cards0:" + LDUtils.IntArrayToString(staticNpcCards));
            LDDebug.Log("cards1:" + LDUtils.IntArrayToString(dynamicNpcCards));
        }

        _cardsStaticNpcs = new IntCardStack(staticNpcCards);
        _cardsDynamicNpcs = new IntCardStack(dynamicNpcCards);
    }

    private void InitNpcSeq() {
        int i;
        var npcTypeCards = LDNpcData.GetNpcTypeCardsForHardLevel(_hardLvl);
        _npcTypeCards = new IntCardStack(npcTypeCards);
        // The type list keeps each distinct type once, in order of first appearance.
        InitNpcTypeList(npcTypeCards);
        var eliteCount = LDNpcData.GetEliteCountForHardLevel(_hardLvl);
        var cards = new int[_numWaves];
        // Elite waves are marked from the last wave before the empty tail, stepping back 10 and
        // wrapping when negative. Example, 19 waves and 3 elites: 14, 4, then -6 + 19 - 4 + 1 =
        // 10. A wave hit twice is set, not added, so it still holds one elite.
        var gap = _numWaves - NUM_EMPTY_WAVES_AT_END - 1;
        for (i = 0; i < eliteCount; ++i) {
            cards[gap] = 1;
            gap -= 10;
            if (gap < 0) gap = gap + _numWaves - NUM_EMPTY_WAVES_AT_END + 1;
        }
        _npcEliteCards = new IntCardStack(cards);
        LDDebug.Log("_npcEliteCards:" + _npcEliteCards.GetContentString());
        _npcDropCards = new IntCardStack(LDNpcData.GetNpcDropTypeCards(_hardLvl));
        // Only the drop stack is shuffled in this class.
        _npcDropCards.Shuffle();
        LDDebug.Log("_npcDropCards:" + _npcDropCards.GetContentString());

        int staticNpcCountDebt = 0;
        int dynamicNpcCountDebt = 0;
        List<NpcCreateInfo> npcs = null;

        _numElitesToMake = 0;
        
        // Each wave takes one card from each of the three stacks, all built with _numWaves cards;
        // the two debts carry from wave to wave.
        for (i = 0; i < _numWaves; ++i) {
            var staticNpcCount = _cardsStaticNpcs.GetACard();
            var dynamicNpcCount = _cardsDynamicNpcs.GetACard();
            _numElitesToMake += _npcEliteCards.GetACard();

            npcs = new List<NpcCreateInfo>();
            // The returned debt is this wave's overshoot, subtracted from the next wave's count.
            staticNpcCountDebt = GenNpcCreateListWithDebt(staticNpcCount, staticNpcCountDebt, npcs);
            _staticNpcSeq.Add(npcs);

            npcs = new List<NpcCreateInfo>();
            dynamicNpcCountDebt = GenNpcCreateListWithDebt(dynamicNpcCount, dynamicNpcCountDebt, npcs);
            _dynamicNpcSeq.Add(npcs);
        }

        LDDebug.Log("InitNpcSeq: Done. _numElitesToMake="
                    + _numElitesToMake
                    + ", _staticNpcCountDebt=" + staticNpcCountDebt
                    + ", _dynamicNpcCountDebt=" + dynamicNpcCountDebt
                    );
        LDDebug.Log("staticSeq: " + LDUtils.NpcSeqToString(_staticNpcSeq));
        LDDebug.Log("dynamicSeq: " + LDUtils.NpcSeqToString(_dynamicNpcSeq));
    }

    private void InitNpcTypeList(int[] cards) {
        _npcTypeList = new List<int>();
        for (var i = 0; i < cards.Length; ++i) {
            var npcType = cards[i];
            if (!_npcTypeList.Contains(npcType)) {
                _npcTypeList.Add(npcType);
            }
        }
    }

    /// <summary>
    /// Spreads the static budget with the LDUtils filler over a range starting at wave 0 and ending
    /// where the empty tail begins; the array starts as all zeros.
    /// </summary>
    private int[] GenerateStaticNPCCountArray() {
        int[] cards = new int[_numWaves];
        int beginRange = 0;
        int endRange = _numWaves - NUM_EMPTY_WAVES_AT_END;
        int total = STATIC_NPC_COUNT_LIST[_hardLvl];
        LDUtils.FillIntArrayRandomly3Accent(cards, beginRange, endRange, total);
        return cards;
    }

    private int[] GenerateDynamicNPCCountArray() {
        int[] cards = new int[_numWaves];
        int beginRange = NUM_DELAY_DYAMIC_NPC_WAVE;
        // Same spread shifted two waves later. Example: 19 waves give a range from 2 to 17.
        int endRange = (_numWaves - NUM_EMPTY_WAVES_AT_END) + NUM_DELAY_DYAMIC_NPC_WAVE;
        int total = DYNAMIC_NPC_COUNT_LIST[_hardLvl];
        LDUtils.FillIntArrayRandomly3Accent(cards, beginRange, endRange, total);
        return cards;
    }

    private NpcCreateInfo GenNextNpcCreateInfo() {
        int npcType = _npcTypeCards.GetACard();
        List<int> eliteList = null;
        // An elite is made only while some are owed and the drawn type is allowed at this hard
        // level; otherwise the NPC gets an empty elite list and the owed elite waits.
        if (_numElitesToMake > 0 && CanMakeElite(npcType)) {
            _numElitesToMake--;
            eliteList = GenEliteList(npcType);
        } else {
            eliteList = new List<int>();
        }
        List<int> dropList = null;
        dropList = GenDropList(npcType, eliteList);
        return new NpcCreateInfo(npcType, eliteList, dropList);
    }

    // 计算数量信息包含欠的账:
    // 如果所有怪物产生是超过了规定的需求（即欠账为负值），则下回合补偿（减少发送量）
    private int GenNpcCreateListWithDebt(int count, int debt, List<NpcCreateInfo> retNpcTypeList) {
        // Example: count 5 with debt -1 becomes 4; NPCs costing 2, 1 and 2 leave -1, returned as
        // the next debt. A debt larger than the count leaves count at or below zero, makes no NPC
        // and carries the rest on. The result is never positive.
        int totalCount = count;
        if (debt < 0) {
            count += debt;
            debt = 0;
        }
        NpcCreateInfo npcTypeInfo = null;
        int info = 0;
        for (; count > 0; ) {
            npcTypeInfo = GenNextNpcCreateInfo();
            info = LDNpcData.GetNpcCountCost(npcTypeInfo);
            retNpcTypeList.Add(npcTypeInfo);
            count -= info;
        }
        debt = count;
        return debt;
    }

    private bool CanMakeElite(int npcTypeID) {
        return LDNpcData.CanMakeElite(npcTypeID, _hardLvl);
    }

    private List<int> GenEliteList(int npcTypeID) {
        int numEliteAttributes = LDNpcData.GetNumEliteAttributes(_hardLvl);
        var availEliteAttributes = LDNpcData.GetAvailableEliteAttributes(npcTypeID, _hardLvl);
        var retList = LDUtils.RandomlyPickUniqueItemsFromIntList(availEliteAttributes, numEliteAttributes);
        // STRONG_ELITE is appended after the random attributes; GenDropList checks for it.
        retList.Add(NPCData.STRONG_ELITE);
        return retList;
    }

    private List<int> GenDropList(int npcTypeID, List<int> eliteList) {
        var dropList = new List<int>();
        dropList.Add(_npcDropCards.GetACard());
        // A strong elite gets five more drop cards plus one medic and one ammo drop, eight in all;
        // others get one.
        if (eliteList.Contains(NPCData.STRONG_ELITE)) {
            dropList.Add(_npcDropCards.GetACard());
            dropList.Add(_npcDropCards.GetACard());
            dropList.Add(_npcDropCards.GetACard());
            dropList.Add(_npcDropCards.GetACard());
            dropList.Add(_npcDropCards.GetACard());
            dropList.Add(StaticObjectData.MEDIC_01_TYPE);
            dropList.Add(StaticObjectData.AMMO_01_TYPE);
        }
        return dropList;
    }
}
