/*
 * Runs a scripted demo level in four stages, each a list of command codes given to the base
 * class's machine 0 once the player reaches that stage's X position. Initialize arms a position
 * trigger for the first stage. When it fires, the stage's script starts, and when a script
 * finishes, OnScriptFinished advances the index and arms the next trigger, stopping after the last
 * stage. Spawn overrides place objects at random offsets from the current stage position, so the
 * index must move only through ScriptNext.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Level1cDemoDesign : BaseLevelDesignExt {
    string[] _script0 = { 
		"sb", "sna1", "sna1", "wnl1", "wt1", "snb1", "snb1",
		"snc1", "snc1", "wnl1", "wt1", "snb1", "snb1",
		"wnl0", "wt1", "cba", "sc1", "sc1", "sc1",
	};

    string[] _script1 = {
        "sb", "sna1", "sna1", "sna1", "wnl2", "wt1", "snb1", 
		"snc1", "snc1", "wnl3", "wt1", "snb1", "snb1",
		"snc1", "wnl1", "wt1", "snb1", "snb1", "snb1",
		"wnl0", "wt1", "cba", "sc1", "sc1", "sc1",
	};

    string[] _script2 = {
        "sb", "sna1", "sna1", "sna1", "wt1", "snc1", "snc1", "snc1",
		"wnl1", "wt1", "snb2", "wt2", "snb1", "snc1", "snb1",
		"wnl3", "wt1", "snb1", "snc1", "wnl0", "wt1", "cba",
		"sc1", "sc1", "sc1",
	};

    string[] _script3 = {
        "sb", "sna1", "sna1", "sna1", "sna2", "wnl3", "wt1", "snb1", "snc1",
		"wt2", "snb1", "snc1", "snb1", "wnl3", "wt1", "snb1", "snc1",
		"wt1", "snb1", "snc1", "wnl1", "wt1", "snd0",
		"wnl0", "wt1", "cba", "sd",
	};

    /// <summary>
    /// _scripts and _scriptPositions are parallel by index; ScriptNext bounds _idx by the positions
    /// array, so both must keep the same length.
    /// </summary>
    string[][] _scripts;
    int[] _scriptPositions;
    int _idx = 0;

    /// <summary>
    /// Public pattern passed unchanged to the batch creator by SpawnNpcD.
    /// </summary>
    public int[] ptn0 = new int[] {
        4, 0, 0, 0, 0, 0, 1, 0, 0, 1, 2, 1, 0, 0, 1, 0, 0, 0, 0, 0, 0,
    };

    public Level1cDemoDesign() {
        _scripts = new string[][] { _script0, _script1, _script2, _script3 };
        // Trigger X positions, ascending across the level width of 6700.
        _scriptPositions = new int[] { 500, 2000, 3500, 5000 };

        _sceneSuiteID = SceneData.SCENE_SUITE_6;
        if (_sceneSuiteID == SceneData.SCENE_SUITE_7)
            _levelLowerZ = 440;
        _levelRightX = _cameraRightX = 6700;
        _destinationX = 6700 + 1;
        _levelLeftLock = true;
        _localPlayerBornX = 300;
        _localPlayerBornZ = 360;
    }

    protected override void SpawnDestination(int param) {
        var lowerZPos = GetLevelLowerZ();
        var upperZPos = GetLevelUpperZ();
        var playerPos = GetPlayerPosition();
        // Placed 500 ahead of the player rather than at a stage position, halfway between the Z
        // bounds.
        CreateArea(StaticObjectData.DESTINATION_01_TYPE, (int)(playerPos.x + 500), (int)((lowerZPos + upperZPos) / 2));
    }

    protected override void SpawnNpcA(int param) {
        // Param 2 selects NPC_02, any other value NPC_01. Unity's integer Random.Range excludes
        // its maximum, so X falls 750 to 799 past the stage position.
        var npcType = param != 2 ? NPCData.NPC_01_TYPE : NPCData.NPC_02_TYPE;
        ExtCreateNPC(npcType, GetCurrentScriptPosition() + Random.Range(750, 800), Random.Range(GetLevelLowerZ(), GetLevelUpperZ()));
    }

    protected override void SpawnNpcB(int param) {
        var npcType = param != 2 ? NPCData.NPC_01_TYPE : NPCData.NPC_02_TYPE;
        // X falls 300 to 699 past the stage position, created with its spawn animation.
        ExtCreateNPCWithAni(npcType, GetCurrentScriptPosition() + Random.Range(300, 700), Random.Range(GetLevelLowerZ(), GetLevelUpperZ()));
    }

    protected override void SpawnNpcC(int param) {
        var npcType = param != 2 ? NPCData.NPC_01_TYPE : NPCData.NPC_02_TYPE;
        // X falls 100 to 249 past the stage position, closer in than B.
        ExtCreateNPCWithAni(npcType, GetCurrentScriptPosition() + Random.Range(100, 250), Random.Range(GetLevelLowerZ(), GetLevelUpperZ()));
    }

    protected override void SpawnNpcD(int param) {
        var npcType = param != 2 ? NPCData.NPC_01_TYPE : NPCData.NPC_02_TYPE;
        ExtBatchCreateNPCWithPatternArray(ptn0, GetCurrentScriptPosition() + 460);
    }

    protected override void SpawnContainer(int param) {
        // Money when Random.value is at least 0.6, about four times in ten, otherwise ammo.
        var t = (Random.value >= 0.6f) ? StaticObjectData.MONEY_01_TYPE : StaticObjectData.AMMO_01_TYPE;
        var typeList = new List<int>();
        typeList.Add(t);
        // X falls 800 to 1399 past the stage position.
        ExtCreateContainer(GetCurrentScriptPosition() + 1 * Random.Range(800, 1400), Random.Range(GetLevelLowerZ(), GetLevelUpperZ()), typeList, false);
    }

    protected override void SpawnBarrier(int param) {
        ExtCreateVerticalBarriers(5, GetCurrentScriptPosition() + 900);
    }

    protected override void ClearBarriersAll() {
        ExtDestroyBarriers();
    }

    protected virtual int GetCurrentScriptPosition() {
        return (int)_scriptPositions[_idx];
    }

    protected virtual void ScriptPrepare() {
        AddPositionXTrigger(GetCurrentScriptPosition(), ScriptStart);
    }

    protected virtual void ScriptStart() {
        StartMachine0WithScript(_scripts[_idx]);
    }

    protected virtual bool ScriptNext() {
        // Advances only while a later stage exists; at the last stage it returns false and _idx
        // stays, so no further trigger is armed.
        if (_idx < (_scriptPositions.Length - 1)) {
            ++_idx;
            return true;
        }
        return false;
    }

    protected override void OnScriptFinished() {
        if (ScriptNext())
            ScriptPrepare();
    }

    public override void Initialize() {
        base.Initialize();
        // Base initialization runs first, then the first stage is armed at X 500.
        ScriptPrepare();
    }
}
