/*
 * Tallies a level's NPC kills, EXP and soft coin for the local and remote players. Totals add up
 * as floats and are truncated to int when read; SetScore overwrites both totals outright, and the
 * two IsJustKillNPC methods report a kill once and then clear their flag.
 */
using UnityEngine;

[System.Serializable]
public class LevelScorer {

	private int _localKilledNum;
	private int _remoteKilledNum;
	private float _gainedEXP;
	private float _gainedSoftCoinNum;
	private bool _localJustKillNPC;
	private bool _remoteJustKillNPC;
	
	public LevelScorer() {
		Init();
	}

	private void Init() {
		_localKilledNum = 0;
		_remoteKilledNum = 0;
		_gainedEXP = 0;
		_gainedSoftCoinNum = 0;
		_localJustKillNPC = false;
		_remoteJustKillNPC = false;
	}

	public virtual void SetScore(int exp, int softCoin) {
		_gainedEXP = exp;
		_gainedSoftCoinNum = softCoin;
	}

	public virtual void KillOneNPC(int exp, bool local) {
		// In PvP the boosted EXP is credited in halves: one while the local player is alive, the
		// other only while the remote player is dead. With a ratio of 0.5, exp 100 becomes 150 and
		// each credited half adds 75.
		if (MonoBasicLevel.levelManager.IsPvPLevel()) {
			exp = (int) (exp * (1.0f + PvPGeneralLogic.NPC_EXP_ADD_ON_RATIO));
			if (!MonoBasicLevel.levelManager.GetPlayer().IsDied()) {
				_gainedEXP += exp*0.5f;
			} 
			if (MonoBasicLevel.levelManager.GetRemotePlayer().IsDied()) {
				_gainedEXP += exp*0.5f;
			}
		} else {
			_gainedEXP += exp;
		}

		if (local) {
			_localKilledNum++;
			_localJustKillNPC = true;
		} else {
			_remoteKilledNum++;
			_remoteJustKillNPC = true;
		}
	}

	public virtual void IncreaseSoftCoin(float value, bool isLocal) {
		if (MonoBasicLevel.levelManager.IsPvPLevel()) {
			value *= (1.0f + PvPGeneralLogic.MONEY_ADD_ON_RATIO);
		}

		// Only the local player's coin is kept; a remote value is scaled and then discarded.
		if (isLocal) {
			_gainedSoftCoinNum += value;
		}
	}

	public virtual int GetLocalNPCKilled() {
		return _localKilledNum;
	}

	public virtual int GetRemoteNPCKilled() {
		return _remoteKilledNum;
	}

	public virtual int GetGainedEXP() {
		return (int) _gainedEXP;
	}

	public virtual int GetGainedSoftCoin() {
		return (int) _gainedSoftCoinNum;
	}

	public virtual bool IsJustKillNPCLocal() {
		if (_localJustKillNPC) {
			_localJustKillNPC = false;
			return true;
		}
		return false;
	}

	public virtual bool IsJustKillNPCRemote() {
		if (_remoteJustKillNPC) {
			_remoteJustKillNPC = false;
			return true;
		}
		return false;
	}
}
