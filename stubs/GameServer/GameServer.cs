// Stands in for the game's server (its dispatcher and its connection/data server in one): a console
// program on 127.0.0.1 that reads each request in the game's own packet format (ProtocolHead header,
// the *WritePacket body layouts, through the game's ReadStream/WriteStream/DATA_STRING/VAR_DATA_STRING)
// and answers with the reply the matching *ReadPacket reads, computed from what it keeps in memory:
// registered users and their ids, cloud saves, nicknames, levels, avatars, friends, friend requests and
// notifications, invitation codes, user status flags, SP flags, the server time, the exchange keys it
// issued and the telemetry it received. A purchase receipt is never valid (billing answers unpaid); an
// exchange key it never issued is refused. Its answer to the connection-server query points at itself.
// Start: GameServer.exe [port] [--key VALUE] [--sp TYPE VALUE] [--time SECONDS] [--ban UID MESSAGE]...
// (port 5001 by default; each option does what the in-process call of the same name does, on the new
// memory: --key issues and prints an exchange key worth VALUE, read by the game as type = VALUE>>30
// (0 soft, 1 hard coins), amount = the rest). It prints one line for each request it reads.
// It also keeps the legacy network's master server list (the game's rooms) on a second loopback port,
// named by its server-list answer (see the master server part below and the engine's MasterServer.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

public static class GameServer
{
	public const int DEFAULT_PORT = 5001;
	const int HEAD_SIZE = 38;          // ProtocolHead on the wire: 4+2+2+8+8+2+2+2+8
	const int FIRST_UID = 10001;
	// copies of FriendGeneralLogic's values: reading its fields runs its static initializer, which
	// needs the game's engine set up (MonoNetworkManager.GetInstance) and throws in a server process
	const int MAX_FRIEND_NUM = 100;    // FriendGeneralLogic.MAX_FRIEND_NUM
	const int INVITE_AWARD = 15;       // FriendGeneralLogic.INVITE_LEFT_AWARD
	const byte USER_USE_INVITE_CODE = 3;  // FriendGeneralLogic.USE_INVITE_CODE

	// the legacy network's servers named by the server list (connection tester, NAT facilitator, master
	// server, proxy): on this machine; the master server is this program's own (0 here: its port)
	static readonly int[] LOBBY_SERVER_PORTS = { 10737, 50005, 0, 9002 };

	class Account
	{
		public int Uid;
		public string Uuid;
		public string Nickname = string.Empty;
		public byte Level = 1;
		public byte[] Avatar = new byte[0];
		public string SaveData;
		public long SaveTime;
		public int InvitedTime;
		public string BanMessage;
		public readonly List<int> Friends = new List<int>();
		public readonly Dictionary<byte, byte> Status = new Dictionary<byte, byte>();
	}

	class Notification
	{
		public long Id;
		public int To, From;
		public byte Type;
		public int Time, Ext1;
		public string Ext2 = string.Empty;
	}

	static readonly object s_lock = new object();
	static readonly Dictionary<int, Account> s_byUid = new Dictionary<int, Account>();
	static readonly Dictionary<string, Account> s_byUuid = new Dictionary<string, Account>();
	static readonly List<Notification> s_notifications = new List<Notification>();
	static readonly Dictionary<string, int> s_exchangeKeys = new Dictionary<string, int>();
	static readonly Dictionary<int, short> s_spFlags = new Dictionary<int, short>();
	static readonly Dictionary<int, string> s_bans = new Dictionary<int, string>();
	static readonly List<TcpClient> s_clients = new List<TcpClient>();
	static readonly System.Random s_random = new System.Random();
	static int s_nextUid = FIRST_UID;
	static long s_nextNotificationId = 1;
	static long s_fixedTime;
	static string s_logNote;
	static TcpListener s_listener;
	static Thread s_acceptThread;
	static int s_port;

	/// <summary>Telemetry events received (CMD_COMMIT_UAE), summed over the packets.</summary>
	public static int EventsReceived { get; private set; }

	public static void Main(string[] args)
	{
		Console.WriteLine("game server stand-in on 127.0.0.1:" + Start(args) + " (Ctrl+C stops)");
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Starts as the command line says: the port first (5001 if none), then the settings, each
	/// applied to the new memory as its in-process call does; prints each key issued. Answers the bound port.</summary>
	public static int Start(string[] args)
	{
		int first = args.Length > 0 && !args[0].StartsWith("--") ? 1 : 0;
		int port = Start(first == 1 ? int.Parse(args[0]) : DEFAULT_PORT);
		for (int i = first; i < args.Length; i++)
		{
			if (args[i] == "--key" && i + 1 < args.Length)
				Console.WriteLine("exchange key " + IssueExchangeKey(int.Parse(args[++i])));
			else if (args[i] == "--sp" && i + 2 < args.Length)
				SetSPFlag(int.Parse(args[++i]), short.Parse(args[++i]));
			else if (args[i] == "--time" && i + 1 < args.Length)
				SetTime(long.Parse(args[++i]));
			else if (args[i] == "--ban" && i + 2 < args.Length)
				Ban(int.Parse(args[++i]), args[++i]);
			else
				throw new ArgumentException("usage: GameServer.exe [port] [--key VALUE] [--sp TYPE VALUE] [--time SECONDS] [--ban UID MESSAGE]...");
		}
		return port;
	}

	/// <summary>Listens on 127.0.0.1 with empty memory; port 0 picks a free one. Answers the bound port.</summary>
	public static int Start(int port)
	{
		Stop();
		lock (s_lock)
		{
			s_byUid.Clear(); s_byUuid.Clear(); s_notifications.Clear(); s_exchangeKeys.Clear(); s_spFlags.Clear(); s_bans.Clear();
			s_nextUid = FIRST_UID; s_nextNotificationId = 1; s_fixedTime = 0; EventsReceived = 0;
		}
		s_listener = new TcpListener(IPAddress.Loopback, port);
		s_listener.Start();
		s_port = ((IPEndPoint)s_listener.LocalEndpoint).Port;
		TcpListener listener = s_listener;
		s_acceptThread = new Thread(() => AcceptLoop(listener, Serve)) { IsBackground = true, Name = "GameServer" };
		s_acceptThread.Start();
		StartMasterServer();
		return s_port;
	}

	public static void Stop()
	{
		if (s_listener == null) return;
		s_listener.Stop();
		s_listener = null;
		lock (s_clients)
		{
			foreach (TcpClient c in s_clients) c.Close();
			s_clients.Clear();
		}
		s_acceptThread.Join(2000);
		StopMasterServer();
	}

	/// <summary>Issues a one-use exchange key worth value (type = value>>30: 0 soft, 1 hard coins).</summary>
	public static string IssueExchangeKey(int value)
	{
		const string digits = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		lock (s_lock)
		{
			StringBuilder key = new StringBuilder();
			for (int i = 0; i < 12; i++) key.Append(digits[s_random.Next(digits.Length)]);
			s_exchangeKeys[key.ToString()] = value;
			return key.ToString();
		}
	}

	/// <summary>Sets a server flag answered to SPSession (SPGeneralLogic.RESTRICT_CONTENT, FREE_LIMIT_CONTENT,
	/// REWARD_LAST_UID, NETWORK_NEED_GAME_VERSION); unset flags answer 0.</summary>
	public static void SetSPFlag(int type, short value)
	{
		lock (s_lock) s_spFlags[type] = value;
	}

	/// <summary>Puts a user on the black list with this message (null takes him off); a user id not
	/// registered yet is on it once it registers.</summary>
	public static void Ban(int uid, string message)
	{
		lock (s_lock)
		{
			s_bans[uid] = message;
			if (ByUid(uid) != null) ByUid(uid).BanMessage = message;
		}
	}

	/// <summary>Fixes the server clock (seconds since 1970, UTC); 0 goes back to the real clock.</summary>
	public static void SetTime(long unixSeconds)
	{
		lock (s_lock) s_fixedTime = unixSeconds;
	}

	static long Now()
	{
		return s_fixedTime != 0 ? s_fixedTime : (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}

	// ---- connections ----

	static void AcceptLoop(TcpListener listener, Action<TcpClient> serve)
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			lock (s_clients) s_clients.Add(client);
			new Thread(() => serve(client)) { IsBackground = true }.Start();
		}
	}

	static void Serve(TcpClient client)
	{
		try
		{
			NetworkStream stream = client.GetStream();
			byte[] buf = new byte[NetworkConstants.MAX_PACKET_SIZE + 1];
			while (ReadFully(stream, buf, 0, 4))
			{
				int len = ProtocolHead.GetLen(buf);
				if (len < HEAD_SIZE || len > NetworkConstants.MAX_PACKET_SIZE || !ReadFully(stream, buf, 4, len - 4))
					break;
				byte[] reply;
				lock (s_lock)
				{
					s_logNote = string.Empty;
					reply = Handle(buf, len);
					Console.WriteLine("[server] " + CommandName(ProtocolHead.GetCmd(buf)) + " uid " + ProtocolHead.GetUID(reply ?? buf) + s_logNote);
				}
				if (reply != null) stream.Write(reply, 0, reply.Length);
			}
		}
		catch (Exception) { }
		finally
		{
			client.Close();
			lock (s_clients) s_clients.Remove(client);
		}
	}

	static bool ReadFully(NetworkStream stream, byte[] buf, int at, int count)
	{
		while (count > 0)
		{
			int n = stream.Read(buf, at, count);
			if (n <= 0) return false;
			at += n;
			count -= n;
		}
		return true;
	}

	static string CommandName(short cmd)
	{
		foreach (FieldInfo f in typeof(CommandType).GetFields())
			if ((short)f.GetValue(null) == cmd) return f.Name;
		return "command " + cmd;
	}

	// ---- packets: the request read with the game's ReadStream, the reply written with its WriteStream ----

	static string ReadString(ReadStream rs, int maxLen)
	{
		return Encoding.UTF8.GetString(rs.Serialize(new DATA_STRING(maxLen)).GetData());
	}

	static byte[] ReadVar(ReadStream rs)
	{
		return rs.Serialize(new VAR_DATA_STRING()).GetData();
	}

	static void WriteString(WriteStream ws, string text, int maxLen)
	{
		byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
		DATA_STRING s = new DATA_STRING(maxLen);
		s.SetData(data, (short)data.Length);
		ws.Serialize(s);
	}

	static void WriteVar(WriteStream ws, byte[] data)
	{
		VAR_DATA_STRING s = new VAR_DATA_STRING();
		s.SetData(data, (short)data.Length);
		ws.Serialize(s);
	}

	static byte[] Reply(short cmd, long uid, Action<WriteStream> body)
	{
		byte[] buf = new byte[NetworkConstants.MAX_PACKET_SIZE + 1];
		WriteStream ws = new WriteStream(buf, (uint)NetworkConstants.MAX_PACKET_SIZE);
		ws.Serialize(0);                                  // length, set below
		ws.Serialize(cmd);
		ws.Serialize(NetworkConstants.PROTOCOL_VERSION);
		ws.Serialize(uid);
		ws.Serialize(0L);                                 // sid
		ws.Serialize((short)0);                           // gateway id
		ws.Serialize((short)0);                           // ns id
		ws.Serialize((short)0);                           // work type
		ws.Serialize(0L);                                 // ref
		if (body != null) body(ws);
		ProtocolHead.SetSendLen(buf, buf.Length, ws.GetLen());
		byte[] result = new byte[ws.GetLen()];
		Array.Copy(buf, result, result.Length);
		return result;
	}

	// the IP as the game reads it: the int's bytes in machine order are the address's parts
	static int LoopbackAsInt()
	{
		return BitConverter.ToInt32(IPAddress.Loopback.GetAddressBytes(), 0);
	}

	static Account ByUid(long uid)
	{
		Account a;
		return s_byUid.TryGetValue((int)uid, out a) ? a : null;
	}

	static Account ByUuid(string uuid)
	{
		Account a;
		return s_byUuid.TryGetValue(uuid, out a) ? a : null;
	}

	static string Md5(string text)
	{
		return EncryptedPlayerPrefs.Md5(text);
	}

	static byte[] Handle(byte[] buf, int len)
	{
		short cmd = ProtocolHead.GetCmd(buf);
		long uid = ProtocolHead.GetUID(buf);
		ReadStream rs = new ReadStream(buf, (uint)len);
		rs.Serialize(0); rs.Serialize((short)0); rs.Serialize((short)0); rs.Serialize(0L);
		rs.Serialize(0L); rs.Serialize((short)0); rs.Serialize((short)0); rs.Serialize((short)0); rs.Serialize(0L);
		Account me = ByUid(uid);

		if (cmd == CommandType.CMD_GET_CONNSVRINFO)
			return Reply(cmd, uid, ws => { ws.Serialize((byte)1); ws.Serialize((byte)1); ws.Serialize(LoopbackAsInt()); ws.Serialize(unchecked((short)s_port)); });
		if (cmd == CommandType.CMD_D_SVRLIST_REQ)
			return Reply(CommandType.CMD_D_SVRLIST_RSP, uid, ws =>
			{
				ws.Serialize((byte)LOBBY_SERVER_PORTS.Length);
				for (int i = 0; i < LOBBY_SERVER_PORTS.Length; i++)
				{
					ws.Serialize((byte)(i + 1)); ws.Serialize(LoopbackAsInt()); ws.Serialize(unchecked((short)(LOBBY_SERVER_PORTS[i] != 0 ? LOBBY_SERVER_PORTS[i] : MasterServerPort)));
				}
			});
		if (cmd == CommandType.CMD_KEEP_LIVE)
		{
			int stamp = rs.Serialize(0);
			return Reply(cmd, uid, ws => ws.Serialize(stamp));
		}
		if (cmd == CommandType.CMD_SYNC_TIME)
			return Reply(cmd, uid, ws => ws.Serialize(Now()));
		if (cmd == CommandType.CMD_REGISTER)
		{
			string uuid = ReadString(rs, 50);
			Account a = ByUuid(uuid);
			if (a == null)
			{
				a = new Account { Uid = s_nextUid++, Uuid = uuid };
				s_byUid[a.Uid] = a;
				s_byUuid[uuid] = a;
				s_bans.TryGetValue(a.Uid, out a.BanMessage);
			}
			return Reply(CommandType.CMD_REGISTER_RSP, a.Uid, null);
		}
		if (cmd == CommandType.CMD_SP_STATUS)
		{
			rs.Serialize((short)0);   // game version
			byte type = rs.Serialize((byte)0);
			short value;
			s_spFlags.TryGetValue(type, out value);
			return Reply(cmd, uid, ws => { ws.Serialize(type); ws.Serialize(value); });
		}
		if (cmd == CommandType.CMD_USER_STATUS_QUERY_REQ)
		{
			byte type = rs.Serialize((byte)0);
			byte value = 0;
			if (me != null && type == USER_USE_INVITE_CODE)
				value = (byte)(me.InvitedTime > 0 ? 1 : 0);
			else if (me != null)
				me.Status.TryGetValue(type, out value);
			return Reply(CommandType.CMD_USER_STATUS_QUERY_RSP, uid, ws => { ws.Serialize(type); ws.Serialize(value); });
		}
		if (cmd == CommandType.CMD_USER_STATUS_SET)
		{
			byte type = rs.Serialize((byte)0);
			byte value = rs.Serialize((byte)0);
			string sign = ReadString(rs, 32);
			if (me != null && sign == Md5("uuid=" + me.Uuid + "&status_value=" + value))
				me.Status[type] = value;
			return null;
		}
		if (cmd == CommandType.CMD_USER_BIN_SAVE_REQ)
		{
			string uuid = ReadString(rs, 50);
			string bin = Encoding.UTF8.GetString(ReadVar(rs));
			string sign = ReadString(rs, 32);
			Account a = ByUuid(uuid);
			byte result = 2;
			if (a != null && a.Uid == uid && sign == Md5("uuid=" + uuid + "&uid=" + uid + "&bin=" + bin))
			{
				a.SaveData = bin;
				a.SaveTime = Now();
				result = 1;
			}
			return Reply(CommandType.CMD_USER_BIN_SAVE_RSP, uid, ws => ws.Serialize(result));
		}
		if (cmd == CommandType.CMD_USER_BIN_GET_REQ)
		{
			string uuid = ReadString(rs, 50);
			string sign = ReadString(rs, 32);
			Account a = ByUuid(uuid);
			byte[] blob = new byte[0];
			string replySign = string.Empty;
			if (a != null && a.Uid == uid && a.SaveData != null && sign == Md5("uuid=" + uuid + "&uid=" + uid))
			{
				byte[] text = Encoding.UTF8.GetBytes(a.SaveData);
				blob = new byte[8 + text.Length];
				BitConverter.GetBytes((ulong)a.SaveTime).CopyTo(blob, 0);
				text.CopyTo(blob, 8);
				replySign = Md5("uuid=" + uuid + "&uid=" + uid + "&bin=" + a.SaveData);
			}
			return Reply(CommandType.CMD_USER_BIN_GET_RSP, uid, ws => { WriteVar(ws, blob); WriteString(ws, replySign, 32); });
		}
		if (cmd == CommandType.CMD_EXCHANGE_KEY_REQ)
		{
			string key = ReadString(rs, 20);
			int value;
			string sign = string.Empty;
			if (s_exchangeKeys.TryGetValue(key, out value))
			{
				s_exchangeKeys.Remove(key);
				sign = Md5("exchangeKey=" + key + "&value=" + value);
			}
			return Reply(CommandType.CMD_EXCHANGE_KEY_RSP, uid, ws => { ws.Serialize(value); WriteString(ws, sign, 32); });
		}
		if (cmd == CommandType.CMD_VERIFY_RECEIPT)
		{
			// billing answers unpaid: the receipt comes back, never marked valid
			byte[] receipt = ReadVar(rs);
			return Reply(cmd, uid, ws => { WriteVar(ws, receipt); WriteString(ws, string.Empty, 32); ws.Serialize((byte)0); });
		}
		if (cmd == CommandType.CMD_BLACKLIST_REQ)
		{
			string message = me != null ? me.BanMessage : null;
			return Reply(CommandType.CMD_BLACKLIST_RSP, uid, ws =>
			{
				ws.Serialize((byte)(message != null ? 1 : 0));
				WriteVar(ws, Encoding.UTF8.GetBytes(message ?? string.Empty));
			});
		}
		if (cmd == CommandType.CMD_COMMIT_UAE)
		{
			short events = rs.Serialize((short)0);
			EventsReceived += events;
			s_logNote = ", " + events + " events";
			return null;
		}
		if (cmd == CommandType.CMD_COMMIT_RANK_WEIGHT)
			return null;
		if (cmd == CommandType.CMD_UPDATE_USER_EXPLEVEL)
		{
			Account a = ByUuid(ReadString(rs, 50));
			byte level = rs.Serialize((byte)0);
			if (a != null) a.Level = level;
			return null;
		}
		if (cmd == CommandType.CMD_USER_AVATAR_SAVE_REQ)
		{
			Account a = ByUuid(ReadString(rs, 50));
			byte[] avatar = ReadVar(rs);
			if (a != null) a.Avatar = avatar;
			return null;
		}
		if (cmd == CommandType.CMD_MODIFY_NICKNAME_REQ)
		{
			Account a = ByUuid(ReadString(rs, 50));
			string nick = ReadString(rs, 50);
			byte ret = 0;                     // MODIFY_NICKNAME_FAIL
			string name = nick;
			if (a != null)
			{
				bool illegal = nick.Trim().Length == 0;
				foreach (char c in nick) if (char.IsControl(c)) illegal = true;
				if (illegal) { ret = 1; name = a.Nickname; }   // MODIFY_NICKNAME_ILLEGAL: the name kept
				else { ret = 2; a.Nickname = nick; }           // MODIFY_NICKNAME_SUCCESS
			}
			return Reply(CommandType.CMD_MODIFY_NICKNAME_RSP, uid, ws => { WriteString(ws, name, 50); ws.Serialize(ret); });
		}
		if (cmd == CommandType.CMD_FETCH_FRIEND_LIST_REQ)
		{
			List<Account> friends = new List<Account>();
			if (me != null) foreach (int f in me.Friends) friends.Add(s_byUid[f]);
			return Reply(CommandType.CMD_FETCH_FRIEND_LIST_RSP, uid, ws =>
			{
				ws.Serialize((byte)friends.Count);
				foreach (Account f in friends) { ws.Serialize(f.Uid); ws.Serialize(f.Level); WriteString(ws, f.Nickname, 50); }
			});
		}
		if (cmd == CommandType.CMD_FETCH_NOTIFI_LIST_REQ)
		{
			List<Notification> mine = s_notifications.FindAll(n => n.To == uid);
			if (mine.Count > 100) mine.RemoveRange(100, mine.Count - 100);
			return Reply(CommandType.CMD_FETCH_NOTIFI_LIST_RSP, uid, ws =>
			{
				ws.Serialize((byte)mine.Count);
				foreach (Notification n in mine)
				{
					ws.Serialize(n.Id); ws.Serialize(n.To); ws.Serialize(n.From); ws.Serialize(n.Type);
					ws.Serialize(n.Time); ws.Serialize(n.Ext1); WriteVar(ws, Encoding.UTF8.GetBytes(n.Ext2));
				}
			});
		}
		if (cmd == CommandType.CMD_ADD_FRIEND_REQ)
		{
			Account a = ByUuid(ReadString(rs, 50));
			Account friend = ByUid(rs.Serialize(0));
			byte ret;
			if (a == null || friend == null) ret = 2;                          // ADD_FRIEND_NOT_EXIST
			else if (a == friend) ret = 8;                                     // ADD_FRIEND_YOURSELF
			else if (a.Friends.Contains(friend.Uid)) ret = 3;                  // ADD_FRIEND_ALREADY_EXIST
			else if (a.Friends.Count >= MAX_FRIEND_NUM) ret = 4;               // ADD_FRIEND_LEFT_FULL
			else if (friend.Friends.Count >= MAX_FRIEND_NUM) ret = 5;          // ADD_FRIEND_RIGHT_FULL
			else if (s_notifications.Exists(n => n.Type == QueryNotificationListReadPacket.FN_ADD_FRIEND_REQ && n.From == a.Uid && n.To == friend.Uid))
				ret = 6;                                                       // ADD_FRIEND_ALREADY_REQ
			else
			{
				Notify(friend.Uid, a.Uid, QueryNotificationListReadPacket.FN_ADD_FRIEND_REQ, 0, a.Nickname);
				ret = 1;                                                       // ADD_FRIEND_SUCCESS
			}
			return Reply(CommandType.CMD_ADD_FRIEND_RSP, uid, ws => ws.Serialize(ret));
		}
		if (cmd == CommandType.CMD_REACT_NOTIFI_REQ)
		{
			Account a = ByUuid(ReadString(rs, 50));
			long id = rs.Serialize(0L);
			byte act = rs.Serialize((byte)0);
			Notification n = s_notifications.Find(x => x.Id == id && a != null && x.To == a.Uid);
			byte ret = 0;                                                      // ANSWER_NOTI_FAIL
			if (n != null && n.Type == QueryNotificationListReadPacket.FN_ADD_FRIEND_REQ && act == QueryNotificationListReadPacket.RF_AGREE_FRIEND)
			{
				Account from = ByUid(n.From);
				if (a.Friends.Count >= MAX_FRIEND_NUM) ret = 2;                // ANSWER_NOTI_LEFT_NULL
				else if (from.Friends.Count >= MAX_FRIEND_NUM) ret = 3;        // ANSWER_NOTI_RIGHT_NULL
				else
				{
					if (!a.Friends.Contains(from.Uid)) { a.Friends.Add(from.Uid); from.Friends.Add(a.Uid); }
					Notify(from.Uid, a.Uid, QueryNotificationListReadPacket.FN_NEW_FRIEND, 0, a.Nickname);
					ret = 1;
				}
			}
			else if (n != null && (act == QueryNotificationListReadPacket.RF_DISAGREE_FRIEND || act == QueryNotificationListReadPacket.RF_CONFIRM))
				ret = 1;                                                       // ANSWER_NOTI_SUCCESS
			if (ret == 1) s_notifications.Remove(n);
			return Reply(CommandType.CMD_REACT_NOTIFI_RSP, uid, ws => { ws.Serialize(id); ws.Serialize(ret); });
		}
		if (cmd == CommandType.CMD_DEL_FRIEND_REQ)
		{
			Account a = ByUuid(ReadString(rs, 50));
			Account friend = ByUid(rs.Serialize(0));
			byte ret = 0;                                                      // DELETE_FRIEND_FAIL
			if (a != null && friend != null && a.Friends.Remove(friend.Uid))
			{
				friend.Friends.Remove(a.Uid);
				ret = 1;                                                       // DELETE_FRIEND_SUCCESS
			}
			return Reply(CommandType.CMD_DEL_FRIEND_RSP, uid, ws => ws.Serialize(ret));
		}
		if (cmd == CommandType.CMD_FETCH_FRIEND_USERBIN_REQ)
		{
			int who = rs.Serialize(0);
			Account a = ByUid(who);
			byte[] bin = a != null ? a.Avatar : new byte[0];
			byte ret = (byte)(a != null && a.BanMessage != null ? 1 : 0);      // PLAYER_META_IN_BLACKLIST / NORMAL
			return Reply(CommandType.CMD_FETCH_FRIEND_USERBIN_RSP, uid, ws => { ws.Serialize(who); WriteVar(ws, bin); ws.Serialize(ret); });
		}
		if (cmd == CommandType.CMD_VERIFY_INVITATION_CODE_REQ)
		{
			Account a = ByUuid(ReadString(rs, 50));
			Account inviter = ByUid(ParseUID2EncodedID.parse_34_10(ReadString(rs, 10), true));
			byte ret = 0;                                                      // INVITE_FAIL
			if (a != null && inviter != null && inviter != a && a.InvitedTime == 0)
			{
				a.InvitedTime = (int)Now();
				Notify(inviter.Uid, a.Uid, QueryNotificationListReadPacket.FN_AWARD_INVITATION_R, INVITE_AWARD, a.Nickname);
				Notify(a.Uid, inviter.Uid, QueryNotificationListReadPacket.FN_AWARD_INVITATION, INVITE_AWARD, inviter.Nickname);
				ret = 1;                                                       // INVITE_SUCCESS
			}
			return Reply(CommandType.CMD_VERIFY_INVITATION_CODE_RSP, uid, ws => ws.Serialize(ret));
		}
		return null;
	}

	// ---- the master server: the legacy network's list of game hosts (requests as MasterServer.cs writes them) ----

	class HostEntry
	{
		public string Type, Name, Comment, Guid, Ip;
		public int Port, Limit, Connected;
		public bool UseNat;
	}

	static readonly List<HostEntry> s_hosts = new List<HostEntry>();
	static TcpListener s_masterListener;

	/// <summary>The master server's port on 127.0.0.1 (a free one, named by the server-list answer).</summary>
	public static int MasterServerPort { get; private set; }

	static void StartMasterServer()
	{
		lock (s_hosts) s_hosts.Clear();
		s_masterListener = new TcpListener(IPAddress.Loopback, 0);
		s_masterListener.Start();
		MasterServerPort = ((IPEndPoint)s_masterListener.LocalEndpoint).Port;
		TcpListener listener = s_masterListener;
		new Thread(() => AcceptLoop(listener, ServeMaster)) { IsBackground = true, Name = "MasterServer" }.Start();
	}

	static void StopMasterServer()
	{
		if (s_masterListener != null) s_masterListener.Stop();
		s_masterListener = null;
	}

	// A host's registration lasts while its connection does: a host that is gone leaves the list.
	static void ServeMaster(TcpClient client)
	{
		HostEntry mine = null;
		try
		{
			BinaryReader r = new BinaryReader(client.GetStream());
			BinaryWriter w = new BinaryWriter(client.GetStream());
			while (true)
			{
				byte request = r.ReadByte();
				if (request == 1)
				{
					HostEntry h = new HostEntry { Type = r.ReadString(), Name = r.ReadString(), Comment = r.ReadString(), Port = r.ReadInt32(), Limit = r.ReadInt32(), Connected = r.ReadInt32(), UseNat = r.ReadBoolean(), Guid = r.ReadString() };
					// the host's address as this server sees it
					h.Ip = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
					UnityEngine.MasterServerEvent result = UnityEngine.MasterServerEvent.RegistrationSucceeded;
					if (h.Type.Length == 0) result = UnityEngine.MasterServerEvent.RegistrationFailedGameType;
					else if (h.Name.Length == 0) result = UnityEngine.MasterServerEvent.RegistrationFailedGameName;
					lock (s_hosts)
					{
						s_hosts.Remove(mine);
						mine = result == UnityEngine.MasterServerEvent.RegistrationSucceeded ? h : null;
						if (mine != null) s_hosts.Add(mine);
					}
					w.Write((byte)1); w.Write((byte)result);
				}
				else if (request == 2)
				{
					int connected = r.ReadInt32();
					lock (s_hosts) if (mine != null) mine.Connected = connected;
				}
				else if (request == 3)
				{
					lock (s_hosts) s_hosts.Remove(mine);
					mine = null;
					w.Write((byte)1);
				}
				else if (request == 4)
				{
					string type = r.ReadString();
					List<HostEntry> list;
					lock (s_hosts) list = s_hosts.FindAll(h => h.Type == type);
					w.Write((byte)1); w.Write(list.Count);
					foreach (HostEntry h in list)
					{
						w.Write(h.Type); w.Write(h.Name); w.Write(h.Comment); w.Write(h.Ip);
						w.Write(h.Port); w.Write(h.Connected); w.Write(h.Limit); w.Write(h.UseNat); w.Write(h.Guid);
					}
				}
				else
					break;
				w.Flush();
			}
		}
		catch (Exception) { }
		finally
		{
			lock (s_hosts) s_hosts.Remove(mine);
			client.Close();
			lock (s_clients) s_clients.Remove(client);
		}
	}

	static void Notify(int to, int from, byte type, int ext1, string ext2)
	{
		s_notifications.Add(new Notification { Id = s_nextNotificationId++, To = to, From = from, Type = type, Time = (int)Now(), Ext1 = ext1, Ext2 = ext2 ?? string.Empty });
	}
}
