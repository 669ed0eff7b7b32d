/*
 * Drives a scripted level on top of BaseLevelDesign. Each frame Core advances a clock and polls
 * the registered triggers for static object deaths, NPC deaths and due times, and it fires and
 * drops each callback whose condition holds. It then updates the active kill-all countdowns unless
 * the player is dying. NPCs and containers made through the Ext create methods are counted, and
 * their death triggers feed the left-count and death-count triggers. MachineCore0 walks a command
 * script, calling overridable spawn hooks and pausing on wait commands by registering itself as
 * the trigger callback, while time-challenge rounds chain kill-all countdowns that carry unused
 * seconds forward.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public partial class BaseLevelDesignExt : BaseLevelDesign
{
	protected LevelDesignGatheredData _gatheredData;

	/* const default int variants */
	public int NULL_ID;
	
	/* event trigger manager for real time event */
	private Array _staticObjectDieTriggers;
	private Array _staticObjectLeftCountTriggers;
	private Array _npcDieTriggers;
	private Array _npcDieCountTriggers;
	private Array _npcLeftCountTriggers;
	private Array _timeTriggers;

	/// <summary>
	/// Seconds accumulated by Core from Time.deltaTime; time triggers store absolute due times on
	/// this clock.
	/// </summary>
	private float _time;
	/// <summary>
	/// Counted NPCs still alive: raised by AddNpcToCounter, lowered by OnNpcDieCount, and compared
	/// by the NPC left-count triggers.
	/// </summary>
	private int _npcCount;
	private int _soCount;
	private int _npcDieCountTotal;
	private bool _isMultiplayer = false;

	
	/* Variables for barriers */
	private List<int> _barrierIDs;

	/* Metronomes */
	private List<BaseMetronome> _metronomes;

	/* Countdowns */
	private float _countdownTimeLeft;
	/// <summary>
	/// Countdowns between their Start and End; Core calls Update on each of them every frame.
	/// </summary>
	private List<KillAllCountDown> _countdowns;

	/* Variables for level design flow control  */
	protected MachineState _mState0;

	/* Variables for time challange mode */
	private bool _isCountdownDisplayWarning;
	private int _tcMaxRounds;
	/// <summary>
	/// Starts at 0 and is raised by each tcp command, so the first tcp shows round 1.
	/// </summary>
	private float _tcCurrentRound;
	/// <summary>
	/// Length of the current round's countdown, used by the tcw command.
	/// </summary>
	private float _tcCurrentRoundTime;
	
	public BaseLevelDesignExt()
	{
		_metronomes = new List<BaseMetronome>();
		_countdowns = new List<KillAllCountDown>();

		/* event trigger manager for real time event */
		_timeTriggers = new Array();
		_staticObjectDieTriggers = new Array();
		_staticObjectLeftCountTriggers = new Array();
		_npcDieTriggers = new Array();
		_npcDieCountTriggers = new Array();
		_npcLeftCountTriggers = new Array();


		_barrierIDs = new List<int>();
	}
	
	public virtual void AddPositionXTrigger(float posX, Action callback)
	{
		// Position triggers are handed to the base RegistAPattern wrapped in a Callback; Core does
		// not poll them here.
		RegistAPattern(posX, new Callback(callback));
	}

	public virtual void AddPositionXForwardTrigger(float posXForward, Action callback)
	{
		// The target is fixed at call time: with the leader at x 300, a forward of 200 waits for x
		// 500 even if the leader later moves.
		RegistAPattern(GetMultiPlayerLeaderPosition().x + posXForward, new Callback(callback));
	}

	public virtual TimeTrigger AddTimeTrigger(float time, Action callback)
	{
		// Stores an absolute due time, e.g. registered at 10.0 with 1.5 it fires once the clock
		// exceeds 11.5. The returned object is the handle for RemoveTimeTrigger.
		TimeTrigger timeTrigger = new TimeTrigger(_time + time, callback);
		_timeTriggers.Push(timeTrigger);

		return timeTrigger;
	}

	public virtual void RemoveTimeTrigger(TimeTrigger trigger)
	{
		_timeTriggers.Remove(trigger);
	}

	public virtual void AddStaticObjectDieTrigger(int staticObjectID, Action callback)
	{
		StaticObjectDieTrigger staticObjectDieTrigger = new StaticObjectDieTrigger(staticObjectID, callback);
		
		_staticObjectDieTriggers.Push(staticObjectDieTrigger);
	}

	public virtual StaticObjectLeftCountTrigger AddStaticObjectLeftCountTrigger(int count, Action callback)
	{
		// Already at or below the target: the callback runs at once, inside this call, and null is
		// returned, so callers must allow a null handle.
		if(_soCount <= count)
		{
			callback();
			return null;
		}
		
		StaticObjectLeftCountTrigger npcLeftCountTrigger = new StaticObjectLeftCountTrigger(count, callback);
		
		_staticObjectLeftCountTriggers.Push(npcLeftCountTrigger);

		return npcLeftCountTrigger;
	}

	public virtual void RemoveStaticObjectLeftCountTrigger(StaticObjectLeftCountTrigger trigger)
	{
		_staticObjectLeftCountTriggers.Remove(trigger);
	}

	public virtual void AddNpcDieTrigger(int npcID, Action callback)
	{
		NpcDieTrigger npcDieTrigger = new NpcDieTrigger(npcID, callback);
		
		_npcDieTriggers.Push(npcDieTrigger);
	}

	public virtual void AddNpcDieCountTrigger(int count, Action callback)
	{
		// A count below one is already met, so the callback runs at once and nothing is stored.
		if(count < 1)
		{
			callback();
			return;
		}
		
		// OnNpcDieCount calls DecreaseCount on it for each counted death after this point, and it
		// fires once IsTriggered reports true.
		NpcDieCountTrigger npcDieCountTrigger = new NpcDieCountTrigger(count, callback);

		_npcDieCountTriggers.Push(npcDieCountTrigger);
	}

	public virtual NpcLeftCountTrigger AddNpcLeftCountTrigger(int count, Action callback)
	{
		// Same rule as the static-object version: with 3 counted NPCs alive and a count of 5, the
		// callback runs here and null is returned.
		if(_npcCount <= count)
		{
			callback();
			return null;
		}

		NpcLeftCountTrigger npcLeftCountTrigger = new NpcLeftCountTrigger(count, callback);
		
		_npcLeftCountTriggers.Push(npcLeftCountTrigger);

		return npcLeftCountTrigger;
	}

	public virtual void RemoveNpcLeftCountTrigger(NpcLeftCountTrigger trigger)
	{
		_npcLeftCountTriggers.Remove(trigger);
	}

	protected virtual void AddNpcToCounter(int npcID)
	{
		// A runtime ID of 0 is taken as no NPC created, so it is neither counted nor watched.
		if(npcID == 0)
		{
			return;
		}

		_npcCount++;

		// Core polls this die trigger each frame; once the NPC is no longer alive it calls
		// OnNpcDieCount, which lowers the counter.
		AddNpcDieTrigger(npcID, OnNpcDieCount);
	}

	/* count-able static objects: containers, ... */
	protected virtual void AddStaticObjectToCounter(int staticObjectID)
	{
		if(staticObjectID == 0)
		{
			return;
		}

		_soCount++;
		
		AddStaticObjectDieTrigger(staticObjectID, OnStaticObjectDieCount);
	}
	
	/* count-able static objects: containers, ... */
	protected virtual void OnStaticObjectDieCount()
	{
		int i;
		
		_soCount--;
		
		// A negative count is reset to 0 and an exception is thrown, so no left-count trigger runs
		// for that call.
		if(_soCount < 0)
		{
			_soCount = 0;

			throw new Exception("NPC count error !");
		}
		
		/* very very very boring loop ! */
		for(i = 0; i < _staticObjectLeftCountTriggers.length; i++)
		{
			StaticObjectLeftCountTrigger t = _staticObjectLeftCountTriggers[i] as StaticObjectLeftCountTrigger;
			
			if(_soCount <= t.GetCount())
			{
				t.GetCallback()();
				_staticObjectLeftCountTriggers.RemoveAt(i);
				// Step back so that the trigger shifted into slot i by RemoveAt is checked too;
				// the other trigger loops here and in Core do the same.
				i--;
			}
		}
	}

	protected virtual void OnNpcDieCount()
	{
		int i;
		
		_npcDieCountTotal++;
		
		_npcCount--;
		
		if(_npcCount < 0)
		{
			_npcCount = 0;

			throw new Exception("NPC count error !");
		}
		
		/* very very very boring loop ! */
		for(i = 0; i < _npcDieCountTriggers.length; i++)
		{
			NpcDieCountTrigger t = _npcDieCountTriggers[i] as NpcDieCountTrigger;
			
			// Death-count triggers count deaths since their registration, unlike left-count
			// triggers, which compare the live total.
			t.DecreaseCount();
			
			if(t.IsTriggered())
			{
				t.GetCallback()();
				_npcDieCountTriggers.RemoveAt(i);
				i--;
			}
		}
		
		/* very very very boring loop ! */
		for(i = 0; i < _npcLeftCountTriggers.length; i++)
		{
			NpcLeftCountTrigger t = _npcLeftCountTriggers[i] as NpcLeftCountTrigger;

			// With 4 alive and a trigger at 0, as kill-all countdowns use, it fires on the death
			// that brings the count to 0.
			if(_npcCount <= t.GetCount())
			{
				t.GetCallback()();
				_npcLeftCountTriggers.RemoveAt(i);
				i--;
			}
		}
	}
	
	protected virtual int GetCountedStaticObjectCount()
	{
		return _soCount;
	}

	protected virtual int GetNpcCount()
	{
		return _npcCount;
	}

	public virtual void AddMetronome(BaseMetronome metronome)
	{
		_metronomes.Add(metronome);
	}

	public virtual void RemoveMetronome(BaseMetronome metronome)
	{
		_metronomes.Remove(metronome);
	}

	protected virtual void AddRegularDistanceMetronome(float startPosX, float intervalX, int count, Action callback)
	{
		RegularDistanceMetronome metronome = new RegularDistanceMetronome(this, callback, startPosX, intervalX, count);

		metronome.Start();
	}

	protected virtual void AddRegularTimeMetronome(float startTime, float interval, int count, int maxNpcCount, Action callback)
	{
		RegularTimeMetronome metronome = new RegularTimeMetronome(this, callback, startTime, interval, count, maxNpcCount);

		metronome.Start();
	}


	/* Countdown will works after 4 steps.
	 * New : There is a countdown display in the left side of the coin bar.
	 * 1. Countdown is added to countdowns
	 * 2. Left Npc Count is added to count triggers
	 * 3. All npc left count reaches zero or the time is out
	 * 4. Countdown and Npc Left Count is removed
	 */
	public virtual void SetCountdownTimeLeft(float timeLeft)
	{
		// End stores the unused seconds of a countdown here, and the next AddKillAllCountdown adds
		// them to its length.
		_countdownTimeLeft = timeLeft;
	}

	public virtual void AddCountdown(KillAllCountDown countdown)
	{
		_countdowns.Add(countdown);
	}

	public virtual void RemoveCountdown(KillAllCountDown countdown)
	{
		_countdowns.Remove(countdown);
	}

	public virtual void AddKillAllCountdown(float time, Action<bool> callback)
	{
		// Leftover seconds carry over: with 12.3 left from the previous countdown, a 60-second
		// countdown runs for 72.3.
		time += _countdownTimeLeft;
		
		KillAllCountDown countdown = new KillAllCountDown(this, time, callback);

		countdown.Start();
	}

	public virtual void AddKillAllCountdownStaticObject(float time, Action<bool> callback)
	{
		time += _countdownTimeLeft;
		
		// Same carry-over, but this countdown watches the counted static objects instead of NPCs.
		KillAllCountDown countdown = new KillAllCountDown(this, time, callback, KillAllCountDown.TYPE_STATIC_OBJECT);
		
		countdown.Start();
	}


	/* Variations of CreateNPC or CreateContainer */
	protected virtual int ExtCreateNPC(int typeID, int bornX, int bornZ)
	{
		return ExtCreateNPC(typeID, bornX, bornZ, true, null, null);
	}

	protected virtual int ExtCreateNPCWithAni(int typeID, int bornX, int bornZ)
	{
		return ExtCreateNPC(typeID, bornX, bornZ, false, null, null);
	}

	protected virtual int ExtCreateNPC(int typeID, int bornX, int bornZ, List<int> eliteTypeList, List<int> dropList)
	{
		return ExtCreateNPC(typeID, bornX, bornZ, true, eliteTypeList, dropList);
	}

	protected virtual int ExtCreateNPCWithAni(int typeID, int bornX, int bornZ, List<int> eliteTypeList, List<int> dropList)
	{
		return ExtCreateNPC(typeID, bornX, bornZ, false, eliteTypeList, dropList);
	}
	
	protected virtual int ExtCreateNPC(int typeID, int bornX, int bornZ, bool skipBorn, List<int> eliteTypeList, List<int> dropList)
	{
		int runtimeID;
		
		// Empty elite and drop lists are passed to CreateNPC as null.
		if(eliteTypeList != null && eliteTypeList.Count == 0)
		{
			eliteTypeList = null;
		}
		
		if(dropList != null && dropList.Count == 0)
		{
			dropList = null;
		}
		
		// Plain ExtCreateNPC passes skipBorn true and the WithAni variants pass false.
		runtimeID = CreateNPC(typeID, bornX, bornZ, skipBorn, eliteTypeList, dropList);

		// Only NPCs made through this method join the count that wnl, wnd and wka wait on.
		AddNpcToCounter(runtimeID);

		return runtimeID;
	}
	
	protected virtual int ExtCreateThiefNPC(int bornX, int bornZ, List<int> dropList)
	{
		// Created directly with CreateNPC, so this NPC is not counted and does not hold up
		// left-count, death-count or kill-all waits.
		return CreateNPC(NPCData.NPC_60_TYPE, bornX, bornZ, false, null, dropList);
	}

	protected virtual int ExtCreateContainer(int bornX, int bornZ, List<int> dropList, bool drop)
	{
		int containerID;
		
		containerID = CreateRandomContainerWithSpecificGood(bornX, bornZ, dropList, drop);

		// Containers join the static object count used by wsl and wks; an ID of 0 is skipped.
		AddStaticObjectToCounter(containerID);

		return containerID;
	}

	/* Barrier */
	protected virtual void ExtCreateVerticalBarriers(int count, int offsetX)
	{
		int i;
		int runtimeID;
		float lowerZ, dz;

		// Fewer than two barriers go at the middle of the z range; otherwise they spread evenly
		// from the lower to the upper bound, both ends included. Example: lower 0, upper 200 and
		// count 3 give dz 100 and barriers at z 0, 100 and 200. A count of 0 creates none.
		if(count < 2)
		{
			lowerZ = (GetLevelLowerZ() + GetLevelUpperZ()) / 2;
			dz = 0;
		}
		else
		{
			lowerZ = GetLevelLowerZ();
			dz = (GetLevelUpperZ() - lowerZ) / (count - 1);
		}

		for (i = 0; i < count; i++)
		{
			runtimeID = CreateBarrier(StaticObjectData.BARRIER_01_TYPE, offsetX, (int)(lowerZ + i * dz));
			// IDs are kept so that ExtDestroyBarriers can remove them later.
			_barrierIDs.Add(runtimeID);
		}
	}

	protected virtual void ExtDestroyBarriers()
	{
		int i;
		
		for(i = 0; i < _barrierIDs.Count; i++) 
		{
			// Each barrier is told to destroy itself and its ID is removed; the i-- after RemoveAt
			// keeps the index at 0, so the loop empties the whole list.
			BaseBarrier t = GetStaticObjectByRuntimeID(_barrierIDs[i]) as BaseBarrier;
			t.SetDestroy();
			_barrierIDs.RemoveAt(i);
			i--;
		}
	}

	/* Batch Create Type3 NPC */
	/* Since v3, pattern is used to build batch created npc */
	protected virtual void ExtBatchCreateNPCWithPatternArray(int[] ptn, int x0)
	{
		// ptn[0] is the column count and the remaining entries are the cells row by row; rows =
		// (length - 1) / columns, so trailing entries that do not fill a row are ignored.
		int col = ptn[0];
		int row = (col == 0) ? 0 : (ptn.Length - 1) / col;
		int i;
		int j;
		int npcType;
		float lowerZ, dz;
		float dx;

		// With no columns or no full row, nothing is spawned.
		if(col == 0 || row == 0)
		{
			return;
		}

		if(row < 2)
		{
			lowerZ = (GetLevelLowerZ() + GetLevelUpperZ()) / 2;
			dz = 0;
		}
		else
		{
			lowerZ = GetLevelLowerZ();
			dz = (GetLevelUpperZ() - lowerZ) / (row - 1);
		}
		
		// Columns are spaced half the row spacing apart in x. With a single row dz is 0, so dx is
		// 0 too and every column spawns at x0.
		dx = dz / 2;

		for(i = 0; i < row; i++)
		{
			for(j = 0; j < col; j++)
			{
				// Cell (i, j) sits at ptn[i * col + j + 1]. Example: ptn {2, 1, 0, 2, 1} with z
				// from 0 to 200 gives dz 200 and dx 100, then type 1 at (x0, 0), nothing for the 0
				// cell, type 2 at (x0, 200) and type 1 at (x0 + 100, 200).
				npcType = ptn[i * col + j + 1];

				switch(npcType)
				{
				// Values 1 and 2 spawn with the born animation; any other value leaves the cell
				// empty.
				case 1:
					ExtCreateNPCWithAni(NPCData.NPC_01_TYPE, (int)(x0 + j * dx), (int)(lowerZ + i * dz));
					break;
				case 2:
					ExtCreateNPCWithAni(NPCData.NPC_02_TYPE, (int)(x0 + j * dx), (int)(lowerZ + i * dz));
					break;
				case 3:
				case 0:
				default:
					break;
				}
			}
		}
	}


	/* Overridable Event handler */
	protected virtual void SpawnNpcDefault(int param)
	{
		// Each spawn hook and ClearBarriersAll throws unless a subclass overrides it, so a script
		// command whose hook is not overridden stops the level with an exception.
		throw new Exception("npc not spawned !");
	}
	
	protected virtual void SpawnNpcA(int param)
	{
		throw new Exception("npc not spawned !");
	}
	
	protected virtual void SpawnNpcB(int param)
	{
		throw new Exception("npc not spawned !");
	}
	
	protected virtual void SpawnNpcC(int param)
	{
		throw new Exception("npc not spawned !");
	}

	protected virtual void SpawnNpcD(int param)
	{
		throw new Exception("npc not spawned !");
	}
	
	protected virtual void SpawnNpcE(int param)
	{
		throw new Exception("npc not spawned !");
	}
	
	protected virtual void SpawnNpcF(int param)
	{
		throw new Exception("npc not spawned !");
	}

	protected virtual void SpawnNpcG(int param)
	{
		throw new Exception("npc not spawned !");
	}
	
	protected virtual void SpawnContainer(int param)
	{
		throw new Exception("SpawnContainer not spawned !");
	}
	
	protected virtual void SpawnBarrier(int param)
	{
		throw new Exception("SpawnBarrier not spawned !");
	}

	protected virtual void SpawnDestination(int param)
	{
		throw new Exception("SpawnDestination not spawned !");
	}

	protected virtual void ClearBarriersAll()
	{
		throw new Exception("ClearBarriersAll not cleared !");
	}
	
	/// <summary>
	/// Runs when the script runs out and also when a kill-all countdown fails; it does nothing
	/// here.
	/// </summary>
	protected virtual void OnScriptFinished()
	{
	}
	
	/*
	 * Machine utiles
	 */
	protected virtual void StartMachine0WithScript(Array script)
	{
		// Replacing _mState0 makes any MachineCore0 loop still running on the old state stop at
		// its next check.
		_mState0 = new MachineState(script);
		MachineCore0();
	}
	
	/// <summary>
	/// Runs script commands until one of them waits or the script ends; a waiting command
	/// registers MachineCore0 as its callback, so the machine resumes where it stopped. A command
	/// is letters followed by an optional number, e.g. "sna1": spawn (sn*, sc, sb, sd), clear
	/// barriers (cba), wait seconds (wt), wait NPCs left (wnl), NPC deaths (wnd), counted static
	/// objects left (wsl), x ahead of the leader (wx), kill-all countdowns (wka NPCs, wks static
	/// objects, tcw the current round's time) and the time challenge steps (tci, tcm, tct, tcr, tcp).
	/// At the end of the script OnScriptFinished runs.
	/// </summary>
	protected virtual void MachineCore0()
	{
		MachineState state = _mState0;
		
		// The state check ends this loop if a hook started another script while it ran.
		while(state == _mState0 && !state.IsFinished())
		{
			string command = state.NextCommand();
			int i = 0;
			
			while(i < command.Length && IsCharAlphaBeta(command[i]))
			{
				i++;
			}
			
			string op = command.Substring(0, i);
			// The text after the letters is parsed with the invariant culture, so the dot is the
			// decimal mark. For example, "wt1.5" gives op "wt", fparam 1.5 and param 1, while
			// "cba" gives param 0. A malformed number makes float.Parse throw.
			float fparam = (i < command.Length) ? float.Parse(command.Substring(i), System.Globalization.CultureInfo.InvariantCulture) : 0;
			int param = (int)fparam;
			
			// An empty op, from an empty command or one starting with a digit, falls to the
			// default case and throws.
			switch(op)
			{
			case "sn": SpawnNpcDefault(param); break;
			case "sna": SpawnNpcA(param); break;
			case "snb": SpawnNpcB(param); break;
			case "snc": SpawnNpcC(param); break;
			case "snd": SpawnNpcD(param); break;
			case "sne": SpawnNpcE(param); break;
			case "snf": SpawnNpcF(param); break;
			case "sng": SpawnNpcG(param); break;
			case "sc": SpawnContainer(param); break;
			case "sb": SpawnBarrier(param); break;
			case "sd": SpawnDestination(param); break;
			case "cba": ClearBarriersAll(); break;
			case "tci": TimeChallengeInit(); break;
			case "tcm": TimeChallengeSetMaxRounds(param); break;
			case "tct": TimeChallengeTutorialStep(param); break;
			case "tcr": TimeChallengeSetRoundTime(param); break;
			case "tcp": TimeChallengeRoundPrintInfo(); break;
			// If the condition already holds, the Add method runs MachineCore0 at once, so the
			// script goes on by re-entering this method before the return.
			case "wt": AddTimeTrigger(fparam, MachineCore0); return;
			case "wnl": AddNpcLeftCountTrigger(param, MachineCore0); return;
			case "wnd": AddNpcDieCountTrigger(param, MachineCore0); return;
			case "wsl": AddStaticObjectLeftCountTrigger(param, MachineCore0); return;
			case "wx": AddPositionXForwardTrigger(fparam, MachineCore0); return;
			case "wka": AddKillAllCountdown(fparam, OnKillAllCountdownEnd); return;
			case "wks": AddKillAllCountdownStaticObject(fparam, OnKillAllCountdownEnd); return;
			// Uses the round length set by tci, tcp or tcr, plus the carried-over seconds.
			case "tcw": AddKillAllCountdown(_tcCurrentRoundTime, OnKillAllCountdownEnd); return;
			default:
				throw new Exception("Unknown level script command \"" + command + "\" at " + (state.GetProgramCounter() - 1));
			}
		}
		
		// A spawn hook may have started another script; only the machine that ran out finishes.
		if(state == _mState0)
		{
			OnScriptFinished();
		}
	}
	
	protected virtual bool IsCharAlphaBeta(char c)
	{
		// Bounds of the two ASCII letter ranges, a to z and A to Z, so digits, dots and signs end
		// the op.
		string r = "azAZ";
		return c >= r[0] && c <= r[1]
			|| c >= r[2] && c <= r[3];
	}

	/* this is a C# version extension of base function*/
	public virtual void ExtSetCountdownDisplayTime(float time)
	{
		SetCountdownDisplayTime(time);

		// The warning flips only when the time crosses 3: going from 3.1 to 2.9 turns it on, 2.8
		// then makes no call, and a later time of 3 or more turns it off.
		if(_isCountdownDisplayWarning != ((time < 3) ? true : false))
		{
			_isCountdownDisplayWarning = !_isCountdownDisplayWarning;
			SetCountdownDisplayWarning(_isCountdownDisplayWarning);
		}
	}

	
	protected virtual void TimeChallengeInit()
	{
		SetCountdownDisplayVisible(true);
		// Sets the round-1 length, 60 unless overridden, and shows it.
		_tcCurrentRoundTime = GetChallengeTimeForRound(1);
		ExtSetCountdownDisplayTime(_tcCurrentRoundTime);
	}
	
	protected virtual void TimeChallengeSetMaxRounds(int param)
	{
		_tcMaxRounds = param;
	}
	
	protected virtual void TimeChallengeTutorialStep(int step)
	{
		
		
		if(step == 2)
		{
			SetChallengeCountDownEffect();
		}
		else if(step == 1)
		{
			SetChallengeHint();
		}
	}
	
	protected virtual void TimeChallengeSetRoundTime(int param)
	{
		// A later tcp replaces this value with GetChallengeTimeForRound, so tcr takes effect only
		// after the round's tcp.
		_tcCurrentRoundTime = param;
	}
	
	protected virtual void TimeChallengeRoundPrintInfo()
	{
		_tcCurrentRound++;
		_tcCurrentRoundTime = GetChallengeTimeForRound((int)_tcCurrentRound);
		
		// The first round shows only its number; later rounds also show the added time.
		if(_tcCurrentRound > 1)
		{
			SetDisplayRoundAndTimeAddUp((int)_tcCurrentRound, _tcMaxRounds, _tcCurrentRoundTime);
		}
		else
		{
			SetDisplayRound((int)_tcCurrentRound, _tcMaxRounds);
		}
		
		// Shows the same total that tcw will run for, since AddKillAllCountdown adds the
		// carried-over seconds to the round time.
		ExtSetCountdownDisplayTime(_countdownTimeLeft + _tcCurrentRoundTime);
	}
	
	protected virtual int GetChallengeTimeForRound(int round)
	{
		// Every round gets the same length; a subclass overrides this for rounds that differ.
		return 60;
	}

	protected virtual void TimeChallengeEndFail()
	{
		SetDisplayTimeUp();
		// The level ends as failed two seconds after the time-up display.
		AddTimeTrigger(2.0f, EndLevelAfterTimeUp);
	}
	
	protected virtual void EndLevelAfterTimeUp()
	{
		SetLevelEnd(false);
	}
	
	protected virtual void OnKillAllCountdownEnd(bool result)
	{
		// On failure the script is not resumed: OnScriptFinished runs and the level moves to its
		// end.
		if(result == false)
		{
			OnScriptFinished();
			TimeChallengeEndFail();
			return;
		}
		
		// On success the script resumes from a later frame's time-trigger loop, not inside the
		// death handling that ended the countdown.
		AddTimeTrigger(0.1f, MachineCore0);
	}
	
	protected virtual bool IsMultiplayer()
	{
		return _isMultiplayer;
	}

	protected virtual void SetBornCenterPosition(int x, int z)
	{
		/* player & remote player postion must be in map for all level */
		float tmpLocalPlayerPosZ = z + 50;
		// The local player goes 50 above the center z and the remote player 50 below, each clamped
		// into the level; with z 20 and a lower bound of 0, the remote player lands at z 0.
		float tmpRemotePlayerPosZ = z - 50;
		
		tmpLocalPlayerPosZ =  Mathf.Min(GetLevelUpperZ(), (int)tmpLocalPlayerPosZ);
		tmpRemotePlayerPosZ = Mathf.Max(GetLevelLowerZ(), (int)tmpRemotePlayerPosZ);
		
		_localPlayerBornX = x;	
		_localPlayerBornZ = (int)tmpLocalPlayerPosZ;
		_remotePlayerBornX = x;	
		_remotePlayerBornZ = (int)tmpRemotePlayerPosZ;
	}
	
	protected virtual Vector3 GetMultiPlayerLeaderPosition()
	{
		Vector3 pos, posR;
		
		if(_isMultiplayer)
		{
			pos = GetPlayerPosition();
			posR = GetRemotePlayerPosition();
			
			// The leader is the player with the larger x; on a tie, or outside multiplayer, the
			// local player is returned.
			if(pos.x < posR.x)
			{
				return posR;
			}
		}
		
		return GetPlayerPosition();
	}
	
	
	protected virtual bool IsPositionRightOnAnyPlayer(Vector3 pos)
	{
		float reqDist = 108f;
		Vector3 pp = GetPlayerPosition();
		
		// Distance is measured in the x-z plane only; y is ignored.
		float dist = Mathf.Sqrt((pos.x - pp.x) * (pos.x - pp.x) + (pos.z - pp.z) * (pos.z - pp.z));
		if(_isMultiplayer)
		{
			Vector3 pr = GetRemotePlayerPosition();
			
			float dist1 = Mathf.Sqrt((pos.x - pr.x) * (pos.x - pr.x) + (pos.z - pr.z) * (pos.z - pr.z));

			// True if either player is closer than reqDist; the remote player is checked only in
			// multiplayer.
			return (dist<reqDist || dist1<reqDist) ? true : false;
		}
		else
		{
			return (dist<reqDist) ? true : false;
		}
	}
	
	
	
	
	/***********************************
	 * interface for internal using 
	 ***********************************
	 */
	protected override Vector3 GetPlayerPosition()
	{
		return base.GetPlayerPosition();
	}
	
	public override bool IsPlayerDying()
	{
		return base.IsPlayerDying();
	}
	
	/*
	 * Overriding default design interfaces
	 */
	public override void Initialize()
	{
		/* Init module variables */
		_time = 0;
		_npcCount = 0;
		_soCount = 0;

		// Multiplayer is taken from IsPvPLevel here, and SetIsMultiplayer can change it later.
		_isMultiplayer = IsPvPLevel();
	}
	
	public override void Core()
	{
		int i;

		float dt = Time.deltaTime;

		_time += dt;

		/* triggers check singal process */
		for(i = 0; i < _staticObjectDieTriggers.length; i++)
		{
			StaticObjectDieTrigger t = _staticObjectDieTriggers[i] as StaticObjectDieTrigger;
			
			if(!IsContainerAlive(t.GetStaticObjectID()))
			{
				t.GetCallback()();
				_staticObjectDieTriggers.RemoveAt(i);
				i--;
			}
		}

		// For counted NPCs this loop runs OnNpcDieCount, which fires the left-count and
		// death-count triggers, including kill-all wins.
		for(i = 0; i < _npcDieTriggers.length; i++)
		{
			NpcDieTrigger t = _npcDieTriggers[i] as NpcDieTrigger;
			
			if(!IsNPCAlive(t.GetNpcID()))
			{
				t.GetCallback()();
				_npcDieTriggers.RemoveAt(i);
				i--;
			}
		}

		/* Time trigger */
		for(i = 0; i < _timeTriggers.length; i++)
		{
			TimeTrigger tt = _timeTriggers[i] as TimeTrigger;
			
			// Strict comparison: a trigger added with a delay of 0 during Core fires on the next
			// frame, not the current one.
			if(tt.GetTime() < _time)
			{
				tt.GetCallback()();
				_timeTriggers.RemoveAt(i);
				i--;
			}
		}
		
		// While the player is dying the triggers above still run, but countdowns are not updated,
		// so their time stands still.
		if(IsPlayerDying())
		{
			return;
		}

		/* for countdown */
		for(i = 0; i < _countdowns.Count; i++)
		{
			_countdowns[i].Update(dt);
		}
	}
	
	public override void LevelEnd()
	{
		if(_gatheredData == null)
		{
			// Created on the first LevelEnd; GetGatheredData returns null before then unless a
			// subclass sets it.
			_gatheredData = new LevelDesignGatheredData();
		}
		
		/* level time */
		_gatheredData.levelTime = (int)GetTime();
		LDDebug.Log("_gatheredData = " + _gatheredData);
	}
	
	public override LevelDesignGatheredData GetGatheredData()
	{
		return _gatheredData;
	}
	
	public virtual float GetTime()
	{
		return _time;
	}
	
	public override int GetPassLevelRewardSoftCoin()
	{
		return 0;
	}
	
	public override float GetLevelExpRatio(int playerLevel)
	{
		return 1;
	}


	public override int GetCheatPassSoftCoin()
	{
		return 1;
	}
	
	public override int GetCheatPassExp()
	{
		return 1;
	}

	public virtual void SetIsMultiplayer(bool isMultiplayer)
	{
		_isMultiplayer = isMultiplayer;
	}
}
