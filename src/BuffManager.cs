/*
 * Runs timed effects each frame. BaseBuff counts its time down and calls Active while time
 * remains. BuffManager first removes expired buffs, calling Destroy so they can undo their effect,
 * and then ticks the rest. NPC slow buffs override an NPC's slow ratio until they expire, and the
 * medic buff heals its player for an effectively unlimited time.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class BaseBuff
{
    private float _timeLeft;

    public BaseBuff(float timeLeft)
    {
        _timeLeft = timeLeft;
    }

    public virtual void Core()
    {
        // A buff created with no time left never calls Active and is dropped on the next manager
        // Core.
        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;
            Active();
        }
    }

    protected virtual void Active()
    {
        throw new System.Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual bool IsToBeDestory()
    {
        return _timeLeft <= 0;
    }

    public virtual void Destroy()
    {
    }
}

[System.Serializable]
public class BuffManager
{
    private List<BaseBuff> _buffList;

    public BuffManager()
    {
        _buffList = new List<BaseBuff>();
    }

    public virtual void Core()
    {
        for (int i = 0; i < _buffList.Count; ++i)
        {
            if (_buffList[i].IsToBeDestory())
            {
                _buffList[i].Destroy();
                _buffList.RemoveAt(i);
                // Stepping back after RemoveAt keeps the next buff, which shifted into index i,
                // from being skipped.
                --i;
            }
        }

        for (int i = 0; i < _buffList.Count; ++i)
            _buffList[i].Core();
    }

    public virtual void AddBuff(BaseBuff aBuff)
    {
        _buffList.Add(aBuff);
    }
}

//buffs to NPCs

[System.Serializable]
public class BaseNPCBuff : BaseBuff
{
    protected BaseNPC _npc;

    public BaseNPCBuff(float timeLeft, BaseNPC npc)
        : base(timeLeft)
    {
        _npc = npc;
    }
}

[System.Serializable]
public class NPCSlowBuff : BaseNPCBuff
{
    private float _slowValue;

    public NPCSlowBuff(BaseNPC npc, float slowValue, float slowTimeRatio)
        : base(PossiveGeneralLogicData.NPC_SLOW_DOWN_TIME * slowTimeRatio, npc)
    {
        _slowValue = slowValue;
    }

    protected override void Active()
    {
        // Reapplied every frame; Destroy restores the neutral ratio of 1.
        _npc.SLOW_RATIO = _slowValue;
    }

    public override void Destroy()
    {
        _npc.SLOW_RATIO = 1.0f;
    }
}

//buffs to players
[System.Serializable]
public class BasePlayerBuff : BaseBuff
{
    protected BasicPlayer _player;

    public BasePlayerBuff(float timeLeft, BasicPlayer player)
        : base(timeLeft)
    {
        _player = player;
    }
}

[System.Serializable]
public class MedicBuff : BasePlayerBuff
{
    public MedicBuff(BasicPlayer player)
        : base(10000000f, player)
    {

    }

    protected override void Active()
    {
        // HPR_RATIO is a per-second rate, scaled here by frame time.
        _player.IncreaseHPByRatio(_player.HPR_RATIO * Time.deltaTime);
    }
}
