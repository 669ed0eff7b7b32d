/*
 * Holds one PK history record of two user ids, a time and a result byte. It writes and reads them
 * in one fixed order: from, to, time, result.
 */
using UnityEngine;
using System;
[ System.Serializable]
public class PKHistoryEventItem  {

	private long					_ufromUID 					;
	private long					_utoUID 					;
	private int						_utime 						;
	private byte					_ures 						;
	
	public PKHistoryEventItem  (){
		_ufromUID = 0;
		_utoUID = 0;
		_utime = 0;
		_ures = 0;
	}
	
	public virtual void Serialize ( WriteStream writeStream  ){
		writeStream.Serialize(_ufromUID);
		writeStream.Serialize(_utoUID);
		writeStream.Serialize(_utime);
		writeStream.Serialize(_ures);
	}
	
	/// <summary>
	/// The reads must keep the write order above, or each field takes another field's bytes.
	/// </summary>
	public virtual void Serialize ( ReadStream readStream  ){
        _ufromUID = readStream.Serialize(_ufromUID);
        _utoUID = readStream.Serialize(_utoUID);
        _utime = readStream.Serialize(_utime);
        _ures = readStream.Serialize(_ures);
	}
}
