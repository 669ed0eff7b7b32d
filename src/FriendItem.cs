/*
 * Plain data for one friend: ID, nickname, level and a new flag, each with a setter and getter.
 * The parameterless constructor leaves the strings null, the level 0 and the flag false.
 */
using System;

[Serializable]
public class FriendItem
{
	[NonSerialized]
	public static int LEN = 4;
	
	private string _playerID;
	private string _playerNickName;
	private int _Lv;
	private bool _new;

	public FriendItem ()
	{
	}
	
	public FriendItem (string playerID, string playerNickName, int Lv, bool isNew)
	{
		this._playerID = playerID;
		this._playerNickName = playerNickName;
		this._Lv = Lv;
		this._new = isNew;
	
	}
	
	public virtual void SetPlayerID (string playerID)
	{
		this._playerID = playerID;
	}
	
	public virtual void SetPlayerNickName (string playerNickName)
	{
		this._playerNickName = playerNickName;
	}
	
	public virtual void SetPlayerLv (int Lv)
	{
		this._Lv = Lv;
	}
	
	public virtual void SetNew (bool isNew)
	{
		this._new = isNew;
	}
	
	public virtual string GetPlayerName ()
	{
		// Falls back to the ID when the nickname is null or empty: nickname "" with ID "57" gives
		// "ID.57".
		return (!string.IsNullOrEmpty(_playerNickName) && _playerNickName.Length > 0) ? _playerNickName : "ID." + _playerID;
	}
	
	public virtual string GetPlayerID ()
	{
		return _playerID;
	}
	
	public virtual string GetPlayerNickName ()
	{
		return _playerNickName;
	}
	
	public virtual int GetPlayerLv ()
	{
		return _Lv;
	}
	
	public virtual bool GetNew ()
	{
		return _new;
	}
}
