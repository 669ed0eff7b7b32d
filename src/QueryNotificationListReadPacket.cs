/*
 * Decodes the notification-list reply into parallel arrays, one slot per entry, and
 * GetNotificationList turns them into NotificationItem objects. Entries of type FN_NEW_FRIEND are
 * not listed. Instead, each one flags the friend list as changed and queues an
 * AnswerNotificationSession that confirms it.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;

[Serializable]
public class QueryNotificationListReadPacket : BaseNormalPacket {
	[NonSerialized]
	static byte MAX_LIST_COUNT = 100;
	[NonSerialized]
	static byte LIMIT_MAX_NICKNAME_LENGTH = 50;
	[NonSerialized]
	static public byte FN_NULL = 0;
	[NonSerialized]
	static public byte FN_ADD_FRIEND_REQ = 1;
	[NonSerialized]
	static public byte FN_NEW_FRIEND = 2;
	[NonSerialized]
	static public byte FN_AWARD_INVITATION = 3;
	[NonSerialized]
	static public byte FN_AWARD_INVITATION_R = 4;
	[NonSerialized]
	static public byte RF_AGREE_FRIEND = 1;
	[NonSerialized]
	static public byte RF_DISAGREE_FRIEND = 2;
	[NonSerialized]
	static public byte RF_CONFIRM = 3;
	
	public long[] _id;
	public int[]	_leftid;
	public int[]	_rightid;
	public byte[]	_type;
	public int[]	_timestamp;
	public int[]	_ext1;
	public VAR_DATA_STRING[] _ext2;
	public string[] _ext2Str;
	byte _count; 

    public QueryNotificationListReadPacket()
        : base(CommandType.CMD_FETCH_NOTIFI_LIST_RSP) {
		_count = 0;
	}

	public override void Serialize(WriteStream writeStream) {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	public override void Serialize(ReadStream readStream) {
		// Each entry is read as ID, left ID, right ID, type, timestamp, ext1 and a variable-length
		// ext2 decoded as UTF-8. The count read first sizes every array.
		_count = readStream.Serialize(_count, MAX_LIST_COUNT);
		
		_id = new long[_count];
		_leftid = new int[_count];
		_rightid = new int[_count];
		_type = new byte[_count];
		_timestamp = new int[_count];
		_ext1 = new int[_count];
		_ext2 = new VAR_DATA_STRING[_count];
		_ext2Str = new string[_count];
		
		UTF8Encoding enc = null;
		for( int ii = 0 ; ii < _count ; ++ii )
		{
			_id[ii] = readStream.Serialize(_id[ii]);
			_leftid[ii] = readStream.Serialize(_leftid[ii]);
			_rightid[ii] = readStream.Serialize(_rightid[ii]);
			_type[ii] = readStream.Serialize(_type[ii]);
			_timestamp[ii] = readStream.Serialize(_timestamp[ii]);
			_ext1[ii] = readStream.Serialize(_ext1[ii]);

		        _ext2[ii] = new VAR_DATA_STRING();
				_ext2[ii] = readStream.Serialize(_ext2[ii]);
				enc = new UTF8Encoding();
				_ext2Str[ii] = enc.GetString(_ext2[ii].GetData());
				if(_ext2Str[ii].Length == 0)
					_ext2Str[ii] = string.Empty;
		}
	}

	public virtual List<NotificationItem> GetNotificationList()
	{
		List<NotificationItem> notilist = new List<NotificationItem>();
		DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0);
		DateTime recvTime;
		for(int ii=0; ii<_count; ii++)
		{				
			// Timestamps count seconds from the Unix epoch in UTC and are shown in local time; a
			// value of 86400 lands exactly one day after the epoch.
			recvTime = DateTime.SpecifyKind(dt1970.AddSeconds(_timestamp[ii]), DateTimeKind.Utc);
			recvTime = recvTime.ToLocalTime();
			// Each call queues one more confirmation session for every new-friend entry, so
			// calling this twice confirms each of them twice.
			if(_type[ii] == FN_NEW_FRIEND)
			{
					FriendGeneralLogic.SetFriendListChanged(FriendGeneralLogic.HAS_NEW);
					MonoNetworkManager.GetInstance().AddNextSession(new AnswerNotificationSession(GlobalVars.GetUUID(), _id[ii], RF_CONFIRM));
			}
			else
			{
					// The item carries the right-side ID as a string and the timestamp as local
					// time text.
					notilist.Add(new NotificationItem(_id[ii], _rightid[ii].ToString(),  _ext2Str[ii], recvTime.ToString(), _type[ii], _ext1[ii]));
			}
		}
		return notilist;
	}
}
