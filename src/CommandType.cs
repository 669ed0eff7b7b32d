/*
 * Holds the 16-bit command codes used in packet heads, plus ids for session types. Codes 3 to 52
 * are mostly request/response pairs where the response is the request code plus one, as with
 * CMD_BLACKLIST_REQ 27 and CMD_BLACKLIST_RSP 28. Some codes, such as CMD_KEEP_LIVE 5, have no
 * reply code. The PK room codes sit in a separate range written in hex.
 */
using UnityEngine;

[System.Serializable] 
public class CommandType {
	[System.NonSerialized]
	/* 用户注册流水*/
	/* 用户注册包*/
	public static short CMD_REGISTER = 3;
	public static short CMD_REGISTER_RSP = 4;
	public static short CMD_KEEP_LIVE = 5;
	public static short CMD_GET_CONNSVRINFO = 6;
	public static short CMD_COMMIT_UAE = 7;
	public static short CMD_VERIFY_RECEIPT = 8;
	//查询用户IP及状态
	public static short CMD_SP_STATUS = 17;
	public static short CMD_USER_STATUS_QUERY_REQ = 18;
	public static short CMD_USER_STATUS_QUERY_RSP = 19;
	public static short CMD_USER_STATUS_SET = 20;
	public static short CMD_USER_BIN_SAVE_REQ = 21;
	public static short CMD_USER_BIN_SAVE_RSP = 22;
	public static short CMD_USER_BIN_GET_REQ = 23;
	public static short CMD_USER_BIN_GET_RSP = 24;
	public static short CMD_EXCHANGE_KEY_REQ = 25;
	public static short CMD_EXCHANGE_KEY_RSP = 26;
	public static short CMD_BLACKLIST_REQ = 27;
	public static short CMD_BLACKLIST_RSP = 28;
	public static short CMD_SYNC_TIME = 29;
	public static short CMD_D_SVRLIST_REQ = 30;
	public static short CMD_D_SVRLIST_RSP = 31;
	public static short CMD_COMMIT_RANK_WEIGHT = 32;
	public static short CMD_ADD_FRIEND_REQ = 33;
	public static short CMD_ADD_FRIEND_RSP = 34;
	public static short CMD_FETCH_NOTIFI_LIST_REQ = 35;
	public static short CMD_FETCH_NOTIFI_LIST_RSP = 36;
	public static short CMD_REACT_NOTIFI_REQ = 37;
	public static short CMD_REACT_NOTIFI_RSP = 38;
	public static short CMD_FETCH_FRIEND_LIST_REQ =39;
	public static short CMD_FETCH_FRIEND_LIST_RSP = 40;
	public static short CMD_FETCH_FRIEND_USERBIN_REQ = 41;
	public static short CMD_FETCH_FRIEND_USERBIN_RSP =42;
	public static short CMD_MODIFY_NICKNAME_REQ=43;
	public static short CMD_MODIFY_NICKNAME_RSP =44;
	public static short CMD_DEL_FRIEND_REQ=45;
	public static short CMD_DEL_FRIEND_RSP =46;
	public static short CMD_QUERY_USER_NICKNAME_REQ=47;
	public static short CMD_QUERY_USER_NICKNAME_RSP=48;
	public static short CMD_UPDATE_USER_EXPLEVEL=49;
	public static short CMD_USER_AVATAR_SAVE_REQ=50;
	public static short CMD_VERIFY_INVITATION_CODE_REQ=51;
	public static short CMD_VERIFY_INVITATION_CODE_RSP =52;

	/// <summary>
	/// Each value below also appears as a command code above; for example, USER_QUERY_SESSION 18
	/// equals CMD_USER_STATUS_QUERY_REQ. Most of them reuse the request code of their exchange.
	/// </summary>
	public static short REGISTER_SESSION = 3;
	public static short KEEP_LIVE_SESSION = 5;
	public static short GET_CONNSVRINFO_SESSION = 6;
	public static short COMMIT_UAE_SESSION = 7;
	public static short CMD_VERIFY_SESSION = 8;
	public static short CMD_SP_SESSION = 17;
	public static short USER_QUERY_SESSION = 18;
	public static short USER_STATUS_SET_SESSION = 20;
	public static short SAVE_DATA_SESSION=21;
	public static short GET_SAVE_DATA_SESSION = 23;
	public static short TRY_EXCHANGE_KEY_SESSION = 25;
	public static short TRY_BLACKLIST_SESSION=27;
	public static short SYNC_TIME_SESSION = 29;
	/// <summary>
	/// Matches CMD_D_SVRLIST_RSP 31, not the request code 30.
	/// </summary>
	public static short D_SVRLIST_SESSION=31;
	public static short COMMIT_RANK_SESSION=32;
	public static short ADD_FRIEND_SESSION=33;
	public static short FETCH_NOTIFI_LIST_SESSION =35;
	public static short REACT_NOTIFI_SESSION=37;
	public static short FETCH_FRIEND_LIST_SESSION=39;
	public static short FETCH_FRIEND_USERBIN_SESSION=41;
	public static short MODIFY_NICKNAME_SESSION=43;
	public static short DEL_FRIEND_SESSION=45;
	public static short QUERY_USER_NICKNAME_SESSION=47;
	public static short UPDATE_USER_EXPLEVEL_SESSION = 49;
	public static short USER_AVATAR_SAVE_SESSION=50;
	public static short VERIFY_INVITATION_SESSION=51;
	/*pk房间命令*/
	public static short CMD_PK_COMMIT_USERINFO = 0x1009;  //pk提交个人数据
	public static short CMD_PK_COMMIT_RESULT = 0x1010; //pk提交成绩
	public static short CMD_PK_COMMIT_ACTION = 0x1011;  //pk提交操作到服务器
	public static short CMD_PK_QUERY_HISTORY = 0x1012;  //查询pk历史记录	
}
