/*
 * Decodes the friend-list reply: a count, then that many entries of user ID, level byte and a
 * nickname of up to 50 bytes decoded as UTF-8. GetFriendList turns the parallel arrays into
 * FriendItem objects.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;

[Serializable]
public class QueryFriendListReadPacket : BaseNormalPacket {
	[NonSerialized]
	static byte MAX_LIST_COUNT = 255;
	[NonSerialized]
	static byte LIMIT_MAX_NICKNAME_LENGTH = 50;
	
	int[]	_uid;
	byte[]	_level;
	DATA_STRING[] _strNickName;
	string[] _strNickNameStr;
	byte _count; 

    public QueryFriendListReadPacket():base(CommandType.CMD_FETCH_FRIEND_LIST_RSP)
	{
        _count = 0;
	}

	public override void Serialize(WriteStream writeStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Serialize(ReadStream readStream) {
		// The count sizes all four parallel arrays, so a count of 0 leaves them empty and the loop
		// does nothing.
		_count = readStream.Serialize(_count, MAX_LIST_COUNT);
		_uid = new int[_count];
		_level = new byte[_count];
		_strNickName = new DATA_STRING[_count];
		_strNickNameStr = new string[_count];
		System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
		for( int ii = 0 ; ii < _count ; ++ii )
		{
			_uid[ii] = readStream.Serialize(_uid[ii]);
			_level[ii] = readStream.Serialize(_level[ii]);
			_strNickName[ii] = readStream.Serialize(new DATA_STRING(LIMIT_MAX_NICKNAME_LENGTH));
			_strNickNameStr[ii] = enc.GetString(_strNickName[ii].GetData());
		}
	}

	public virtual List<FriendItem> GetFriendList()
	{
		List<FriendItem> friendlist = new List<FriendItem>();
		int leveltmp;
		// Before Serialize runs, _count is 0, so the list comes back empty and the arrays are
		// never touched. User IDs become strings and levels widen to int.
		for(int ii=0; ii<_count; ii++)
		{
			leveltmp = _level[ii];
			friendlist.Add(new FriendItem(_uid[ii].ToString(), _strNickNameStr[ii], leveltmp, true));
		}
		return friendlist;
	}
}
