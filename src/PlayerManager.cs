/*
 * Owns the players in a level, with at most one local and one remote player, and drives their
 * per-frame update. In PvP, each update first pulls remote player data, runs the network player
 * controller, updates every player, and only then sends local player data, so each player's step
 * sees the freshest remote state. Runtime IDs come from a counter combined with the player prefix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerManager
{
	[NonSerialized]
	public static int PLAYER_ROUND = 1;
	
	[NonSerialized]
	public static int HALT_ROUND = 2;
	
	[NonSerialized]
	public static float HALT_TIME = 0.5f;
	
	private int _sequenceID;
	
	private List<BasicPlayer> _playerList;
	
	private BasicPlayer _localPlayer;
	
	private BasicPlayer _remotePlayer;
	
	private BasicPlayer _currentRoundPlayer;
	
	private MonoNetworkGameManager _remotePlayerNetworkManager;
	
	public PlayerManager ()
	{
		this._playerList = new List<BasicPlayer> ();
		Init ();
	}
	
	public virtual void Destroy ()
	{
	}
	
	private float _haltTimeLeft;
	
	private int _currentState;
	
	/// <summary>
	/// Starts in the halt round with HALT_TIME seconds left.
	/// </summary>
	private void Init ()
	{
		this._sequenceID = 0;
		
		this._currentState = HALT_ROUND;
		this._haltTimeLeft = HALT_TIME;
	}
	
	public virtual void Core ()
	{
		if (MonoBasicLevel.levelManager.IsPvPLevel ()) {	
			this.PvPUpdate ();
		} else {
			this.PvEUpdate ();
		}
	}
	
	public virtual void PvPUpdate ()
	{
		// Unity's object test is false both when no manager was set and when it has been
		// destroyed, so offline PvP updates skip the data exchange.
		if(this._remotePlayerNetworkManager)
			this._remotePlayerNetworkManager.UpdateRemotePlayerData();
		
		MonoNetworkGameManager.GetNetworkPlayerController().Core();
		
		for (int i = 0; i < this._playerList.Count; i++) {
			this._playerList [i].Core ();
		}
		
		if(this._remotePlayerNetworkManager)
			this._remotePlayerNetworkManager.SendLocalPlayerData();
	}
	
	public virtual void PvEUpdate ()
	{
		for (int i = 0; i < this._playerList.Count; i++) {
			this._playerList [i].Core ();
		}
	}
	
	
	/// <summary>
	/// A second local or second remote player throws an exception. Returns the new player's runtime
	/// ID.
	/// </summary>
	public virtual int CreatePlayer (int[] costumeState, int[] weaponState, int[] possiveStateList, int bornX, int bornZ, bool isPvP, bool isLocal)
	{
		BasicPlayer newPlayer = null;
		newPlayer = new BasicPlayer (costumeState, weaponState, possiveStateList, bornX, bornZ, isPvP, isLocal, this.GenerateNextPlayerRuntimeID());
		if (newPlayer != null) {
			this._playerList.Add (newPlayer);
			
			if (isLocal) {
				if (this._localPlayer == null) {
					this._localPlayer = newPlayer;
				} else {
					throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			} else {
				if(this._remotePlayer == null) {
					this._remotePlayer = newPlayer;
				} else {
					throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
				}
			}
			return newPlayer.GetRuntimeID();
		}
		return -1;
	}
	
	/// <summary>
	/// Returns the first player whose ID differs from the given one. With two players, that is the
	/// other player. Returns null if every player has that ID or the list is empty.
	/// </summary>
	public virtual BasicPlayer GetOpponent (int runtimeID)
	{
		for (int i = 0; i < this._playerList.Count; i++) {
			if (this._playerList [i].GetRuntimeID () != runtimeID) {
				return this._playerList [i];
			}
		}
		return null;
	}
	
	public virtual List<BasicPlayer> GetAllPlayers ()
	{
		return this._playerList;
	}
	
	public virtual BasicPlayer GetPlayerByRuntimeID (int runtimeID)
	{
		for (int i = 0; i < this._playerList.Count; i++) {
			if (this._playerList [i].GetRuntimeID () == runtimeID) {
				return this._playerList [i];
			}
		}
		return null;
	}
	
	private int GenerateNextPlayerRuntimeID()
	{
		_sequenceID++;
		return _sequenceID | LevelConstants.PLAYER_RUNTIME_ID_PREFIX;
	}
	
	public virtual BasicPlayer GetLocalPlayer ()
	{
		return this._localPlayer;
	}
	
	public virtual BasicPlayer GetRemotePlayer ()
	{
		return this._remotePlayer;
	}
	
	public virtual void SetRemotePlayerNetworkManager (MonoNetworkGameManager remoteManager)
	{
		this._remotePlayerNetworkManager = remoteManager;
	}
	
	public virtual MonoNetworkGameManager GetRemotePlayerNetworkManager()
	{
		return this._remotePlayerNetworkManager;
	}
	
	/// <summary>
	/// Removes the remote player from the update list and destroys its scene GameObject.
	/// </summary>
	public virtual void RemoveRemotePlayer ()
	{
		var player = this.GetRemotePlayer ();
		this._playerList.Remove(player);
		var go = player.GetTransform().gameObject;
		GameObject.Destroy(go);
	}
}
