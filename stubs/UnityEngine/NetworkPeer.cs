// Stand-in for the network layer under Unity's legacy networking: each NetworkPeer holds what Unity
// keeps per running player (server or client state, connections, buffered RPCs, the message queue),
// and the static Network/MasterServer/NetworkView API acts on NetworkPeer.Current. Peers meet over
// TCP on 127.0.0.1 only, whether they run in one process or in two: a server peer listens on the port
// given to Network.InitializeServer, Network.Connect opens a connection to it, and connections,
// RPCs, network instantiations (by the prefab's Resources path), state (OnSerializeNetworkView) and
// disconnections travel as frames on it; clients reach each other through the server, which relays
// and keeps the buffered calls, as Unity's does. A game run has one peer; a test may create more
// (NetworkPeer.Create) and switch NetworkPeer.Current between them. What arrives waits in the
// receiving peer's queue until the next frame (a hidden pump object reads and delivers it) or until
// a test calls NetworkPeer.ProcessMessages().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace UnityEngine
{
	public enum NetworkPeerEventKind
	{
		Message,
		Rpc,
		Instantiate
	}

	/// <summary>What a peer with a Receiver gets instead of having its delivery run on the scripts.</summary>
	public sealed class NetworkPeerEvent
	{
		public NetworkPeerEventKind kind;
		/// <summary>Message or RPC name (the prefab name for Instantiate).</summary>
		public string name;
		public object[] args;
		public NetworkViewID viewID;
		public NetworkPlayer sender;

		public override string ToString()
		{
			return kind + " " + name + "(" + (args == null ? string.Empty : string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()))) + ")";
		}
	}

	public sealed class NetworkPeer
	{
		// ---- host/test API ----

		/// <summary>A label for logs and tests.</summary>
		public string name;
		/// <summary>
		/// When set, every message, RPC and network instantiation delivered to this peer goes here
		/// instead of to the scripts (a test's stand-in for a remote player).
		/// </summary>
		public Action<NetworkPeerEvent> Receiver;

		public NetworkPeerType peerType { get { return type; } }
		public NetworkPlayer player { get { return PlayerAt(playerIndex); } }
		public bool isServer { get { return type == NetworkPeerType.Server; } }
		public bool isClient { get { return type == NetworkPeerType.Client; } }
		/// <summary>The port this peer listens on (server) or connects from (client).</summary>
		public int port { get { return localPort; } }

		private static readonly List<NetworkPeer> all = new List<NetworkPeer>();
		private static NetworkPeer current;

		/// <summary>The peer the static Network API acts for. Created on first use.</summary>
		public static NetworkPeer Current
		{
			get
			{
				if (current == null)
					current = Create("local");
				return current;
			}
			set { current = value; }
		}

		public static NetworkPeer Create(string name)
		{
			NetworkPeer p = new NetworkPeer();
			p.name = name;
			p.guid = Guid.NewGuid().ToString("N").Substring(0, 16);
			all.Add(p);
			return p;
		}

		/// <summary>Makes peer Current until the result is disposed.</summary>
		public static IDisposable Use(NetworkPeer peer)
		{
			NetworkPeer previous = current;
			current = peer;
			return new Restore(previous);
		}

		private sealed class Restore : IDisposable
		{
			private readonly NetworkPeer previous;
			public Restore(NetworkPeer previous) { this.previous = previous; }
			public void Dispose() { current = previous; }
		}

		/// <summary>
		/// Reads what reached each peer of this process, then delivers what waits in a running queue
		/// (one pass: what the deliveries send waits for the next pass). Returns whether anything was
		/// delivered. The pump calls this every frame.
		/// </summary>
		public static bool ProcessMessages()
		{
			foreach (NetworkPeer p in all.ToArray())
				p.Poll();
			bool any = false;
			foreach (NetworkPeer p in all.ToArray())
			{
				if (p.inbox.Count == 0 || !p.queueRunning)
					continue;
				List<Action> items = new List<Action>(p.inbox);
				p.inbox.Clear();
				for (int i = 0; i < items.Count; i++)
				{
					if (!p.queueRunning)
					{
						// The queue was paused by a delivery: the rest waits.
						p.inbox.InsertRange(0, items.GetRange(i, items.Count - i));
						break;
					}
					any = true;
					p.RunNow(items[i]);
				}
			}
			return any;
		}

		/// <summary>Closes every peer's sockets and forgets the peers, host lists and view ids (for tests).</summary>
		public static void ResetAll()
		{
			foreach (NetworkPeer p in all)
			{
				p.CloseAll();
				MasterServer.CloseLink(p);
			}
			all.Clear();
			current = null;
			NetworkView.ResetRegistry();
		}

		public override string ToString()
		{
			return "NetworkPeer(" + name + ", " + type + ", player " + playerIndex + ")";
		}

		// ---- per-peer state ----

		internal NetworkPeerType type = NetworkPeerType.Disconnected;
		internal int playerIndex;
		internal int localPort;
		internal string guid;
		internal int maxConnections;
		internal string incomingPassword = string.Empty;
		internal bool useNat;
		internal int nextClientIndex = 1;
		internal bool queueRunning = true;
		internal readonly HashSet<int> disabledGroups = new HashSet<int>();
		internal HostData[] hostList = new HostData[0];
		internal readonly List<BufferedCall> buffer = new List<BufferedCall>();
		private readonly List<Action> inbox = new List<Action>();
		private TcpListener listener;
		// the server's connections to its clients, or a client's one connection to its server
		private readonly List<Link> links = new List<Link>();
		// set while this peer is registered with the master server (see MasterServer.cs)
		internal TcpClient masterLink;
		internal BinaryReader masterIn;
		internal BinaryWriter masterOut;
		internal bool registered;
		private int connectAttempt;

		internal sealed class BufferedCall
		{
			public int senderIndex;
			public NetworkViewID viewID;
			public int group;
			public byte[] frame;
		}

		/// <summary>One TCP connection: to a client (its player index once welcomed) or to the server (index 0).</summary>
		private sealed class Link
		{
			public TcpClient tcp;
			public MemoryStream received = new MemoryStream();
			public int index = -1;
			public string guid;
			public int port;
			public bool welcomed;
			public bool closed;
		}

		private static readonly byte[] chunk = new byte[65536];

		// frame kinds
		private const byte HELLO = 1, WELCOME = 2, REFUSE = 3, RPC = 4, INSTANTIATE = 5, STATE = 6, BYE = 7;

		internal int ConnectedClients { get { return links.FindAll(l => l.welcomed).Count; } }

		/// <summary>The player with this index as this peer knows it (itself, its server or one of its clients).</summary>
		internal NetworkPlayer PlayerAt(int index)
		{
			if (index == playerIndex)
				return new NetworkPlayer(index, guid, localPort);
			Link l = links.Find(x => x.welcomed && x.index == index);
			return l != null ? new NetworkPlayer(index, l.guid, l.port) : new NetworkPlayer(index, null, 0);
		}

		internal void Enqueue(Action action)
		{
			inbox.Add(action);
			NetworkPump.Ensure();
		}

		internal void RunNow(Action action)
		{
			NetworkPeer previous = current;
			current = this;
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				current = previous;
			}
		}

		/// <summary>Runs each step of an RPC's coroutine as the peer that received the RPC.</summary>
		internal static IEnumerator Bind(IEnumerator routine, NetworkPeer peer)
		{
			while (true)
			{
				NetworkPeer previous = current;
				current = peer;
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				finally
				{
					current = previous;
				}
				if (!more)
					yield break;
				yield return routine.Current;
			}
		}

		/// <summary>Queues an engine message (OnConnectedToServer...) to this peer's scripts.</summary>
		internal void PostMessage(string method, params object[] args)
		{
			Enqueue(delegate { DeliverMessage(method, args); });
		}

		internal void DeliverMessage(string method, object[] args)
		{
			if (Receiver != null)
			{
				Receiver(new NetworkPeerEvent { kind = NetworkPeerEventKind.Message, name = method, args = args });
				return;
			}
			EngineHost.SendMessageToAll(method, args);
		}

		// What was sent in a group whose sending is off goes out when the group is enabled again.
		private readonly List<KeyValuePair<int, Action>> held = new List<KeyValuePair<int, Action>>();

		internal void SendOrHold(int group, Action send)
		{
			if (disabledGroups.Contains(group))
				held.Add(new KeyValuePair<int, Action>(group, send));
			else
				send();
		}

		internal void EnableGroup(int group)
		{
			disabledGroups.Remove(group);
			List<KeyValuePair<int, Action>> go = held.FindAll(h => h.Key == group);
			held.RemoveAll(h => h.Key == group);
			foreach (KeyValuePair<int, Action> h in go)
				if (type == NetworkPeerType.Server || type == NetworkPeerType.Client)
					h.Value();
		}

		internal void ResetConnectionState()
		{
			CloseAll();
			held.Clear();
			type = NetworkPeerType.Disconnected;
			playerIndex = 0;
			localPort = 0;
			buffer.Clear();
			nextClientIndex = 1;
			incomingPassword = string.Empty;
		}

		private void CloseAll()
		{
			foreach (Link l in links)
				Close(l);
			links.Clear();
			if (listener != null)
				listener.Stop();
			listener = null;
		}

		// ---- the wire: frames of [length][kind][body] ----

		private static byte[] Frame(byte kind, Action<BinaryWriter> body)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(0);
			w.Write(kind);
			body(w);
			w.Flush();
			byte[] frame = ms.ToArray();
			BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
			return frame;
		}

		private void Send(Link l, byte[] frame)
		{
			try
			{
				l.tcp.GetStream().Write(frame, 0, frame.Length);
			}
			catch (Exception)
			{
				// a broken connection is found and reported by the next Poll
			}
		}

		private static void Close(Link l)
		{
			try
			{
				// unread data is dropped first, so the socket ends with a FIN, not a reset, and the other
				// side still reads the last frames sent
				Socket s = l.tcp.Client;
				byte[] scrap = new byte[4096];
				while (s.Available > 0)
					s.Receive(scrap);
				s.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
			}
			l.tcp.Close();
			l.closed = true;
		}

		/// <summary>Accepts waiting connections and reads what arrived on each; every whole frame is queued.</summary>
		private void Poll()
		{
			if (listener != null)
			{
				while (listener.Pending())
				{
					TcpClient tcp = listener.AcceptTcpClient();
					tcp.NoDelay = true;
					links.Add(new Link { tcp = tcp, port = ((IPEndPoint)tcp.Client.RemoteEndPoint).Port });
				}
			}
			foreach (Link l in links.ToArray())
			{
				if (l.closed)
					continue;
				bool closed = false;
				try
				{
					Socket s = l.tcp.Client;
					while (s.Available > 0)
						l.received.Write(chunk, 0, s.Receive(chunk));
					closed = s.Poll(0, SelectMode.SelectRead) && s.Available == 0;
				}
				catch (Exception)
				{
					closed = true;
				}
				byte[] data = l.received.Length >= 4 ? l.received.ToArray() : new byte[0];
				int at = 0;
				while (data.Length - at >= 4)
				{
					int length = BitConverter.ToInt32(data, at);
					if (data.Length - at - 4 < length)
						break;
					byte[] body = new byte[length];
					Array.Copy(data, at + 4, body, 0, length);
					at += 4 + length;
					Link from = l;
					Enqueue(delegate { Handle(from, body); });
				}
				if (at > 0)
				{
					l.received = new MemoryStream();
					l.received.Write(data, at, data.Length - at);
				}
				if (closed)
				{
					Link gone = l;
					Close(l);
					Enqueue(delegate { Lost(gone); });
				}
			}
		}

		private void Handle(Link l, byte[] body)
		{
			if (!links.Contains(l))
				return;
			BinaryReader r = new BinaryReader(new MemoryStream(body));
			byte kind = r.ReadByte();
			if (kind == HELLO)
				Welcome(l, r.ReadString(), r.ReadString(), r.ReadString());
			else if (kind == WELCOME)
			{
				type = NetworkPeerType.Client;
				playerIndex = r.ReadInt32();
				l.index = 0;
				l.guid = r.ReadString();
				l.welcomed = true;
				DeliverMessage("OnConnectedToServer", new object[0]);
			}
			else if (kind == REFUSE)
			{
				NetworkConnectionError error = (NetworkConnectionError)r.ReadInt32();
				ResetConnectionState();
				DeliverMessage("OnFailedToConnect", new object[] { error });
			}
			else if (kind == BYE)
				Lost(l, (NetworkDisconnection)r.ReadInt32());
			else if (l.welcomed)
				Receive(l, kind, body, r);
		}

		/// <summary>The server's answer to a client's HELLO: refused as Unity refuses, or welcomed with the buffered calls.</summary>
		private void Welcome(Link l, string password, string clientGuid, string wantedGuid)
		{
			NetworkConnectionError error = NetworkConnectionError.NoError;
			if (type != NetworkPeerType.Server || (wantedGuid.Length > 0 && wantedGuid != guid))
				error = NetworkConnectionError.ConnectionFailed;
			else if (ConnectedClients >= maxConnections)
				error = NetworkConnectionError.TooManyConnectedPlayers;
			else if (incomingPassword.Length > 0 && incomingPassword != password)
				error = NetworkConnectionError.InvalidPassword;
			if (error != NetworkConnectionError.NoError)
			{
				Send(l, Frame(REFUSE, w => w.Write((int)error)));
				Close(l);
				links.Remove(l);
				return;
			}
			l.index = nextClientIndex++;
			l.guid = clientGuid;
			l.welcomed = true;
			Send(l, Frame(WELCOME, w => { w.Write(l.index); w.Write(guid); }));
			foreach (BufferedCall call in buffer)
				Send(l, call.frame);
			MasterServer.ReportPlayers(this);
			DeliverMessage("OnPlayerConnected", new object[] { PlayerAt(l.index) });
		}

		/// <summary>A connection ended: by a BYE frame (mode as sent) or by the socket closing.</summary>
		private void Lost(Link l, NetworkDisconnection mode = NetworkDisconnection.LostConnection)
		{
			if (!links.Contains(l))
				return;
			if (type == NetworkPeerType.Server)
			{
				NetworkPlayer gone = PlayerAt(l.index);
				Close(l);
				links.Remove(l);
				if (!l.welcomed)
					return;
				MasterServer.ReportPlayers(this);
				DeliverMessage("OnPlayerDisconnected", new object[] { gone });
			}
			else if (type == NetworkPeerType.Connecting)
			{
				ResetConnectionState();
				DeliverMessage("OnFailedToConnect", new object[] { NetworkConnectionError.ConnectionFailed });
			}
			else if (type == NetworkPeerType.Client)
			{
				ResetConnectionState();
				DeliverMessage("OnDisconnectedFromServer", new object[] { mode });
			}
		}

		// ---- connection handling (called by Network) ----

		internal NetworkConnectionError InitializeServer(int connections, int listenPort, bool nat)
		{
			if (type != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToServer;
			if (connections < 0 || listenPort < 0 || listenPort > 65535)
				return NetworkConnectionError.IncorrectParameters;
			ResetConnectionState();
			TcpListener l = new TcpListener(IPAddress.Loopback, listenPort);
			try
			{
				l.Start();
			}
			catch (SocketException)
			{
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			listener = l;
			type = NetworkPeerType.Server;
			localPort = ((IPEndPoint)l.LocalEndpoint).Port;
			maxConnections = connections;
			useNat = nat;
			PostMessage("OnServerInitialized", player);
			return NetworkConnectionError.NoError;
		}

		/// <summary>Connects to the server peer listening at ip:remotePort (a loopback address); wantedGuid, when given, must be that server's.</summary>
		internal NetworkConnectionError Connect(string ip, int remotePort, string password, string wantedGuid)
		{
			if (type == NetworkPeerType.Server || type == NetworkPeerType.Client || type == NetworkPeerType.Connecting)
				return NetworkConnectionError.AlreadyConnectedToServer;
			if (string.IsNullOrEmpty(ip))
				return NetworkConnectionError.EmptyConnectTarget;
			ResetConnectionState();
			type = NetworkPeerType.Connecting;
			NetworkPump.Ensure();
			TcpClient tcp = ConnectLoopback(ip, remotePort);
			if (tcp == null)
			{
				// nothing listens there: the attempt fails on the next frame, as Unity's does
				int attempt = ++connectAttempt;
				Enqueue(delegate
				{
					if (type != NetworkPeerType.Connecting || attempt != connectAttempt)
						return;
					ResetConnectionState();
					DeliverMessage("OnFailedToConnect", new object[] { NetworkConnectionError.ConnectionFailed });
				});
				return NetworkConnectionError.NoError;
			}
			Link l = new Link { tcp = tcp, port = remotePort };
			links.Add(l);
			localPort = ((IPEndPoint)tcp.Client.LocalEndPoint).Port;
			Send(l, Frame(HELLO, w => { w.Write(password ?? string.Empty); w.Write(guid); w.Write(wantedGuid ?? string.Empty); }));
			return NetworkConnectionError.NoError;
		}

		/// <summary>A TCP connection to ip:port when ip is this machine's loopback and something listens there; else null.</summary>
		internal static TcpClient ConnectLoopback(string ip, int port)
		{
			IPAddress address;
			if (ip == "localhost")
				address = IPAddress.Loopback;
			else if (!IPAddress.TryParse(ip, out address) || !IPAddress.IsLoopback(address))
				return null;
			if (port <= 0 || port > 65535)
				return null;
			TcpClient tcp = new TcpClient(AddressFamily.InterNetwork);
			try
			{
				tcp.NoDelay = true;
				tcp.Connect(address, port);
				return tcp;
			}
			catch (SocketException)
			{
				tcp.Close();
				return null;
			}
		}

		internal void Disconnect()
		{
			if (type == NetworkPeerType.Server)
			{
				byte[] bye = Frame(BYE, w => w.Write((int)NetworkDisconnection.Disconnected));
				foreach (Link l in links)
					if (l.welcomed)
						Send(l, bye);
				MasterServer.Unregister(this);
				ResetConnectionState();
				PostMessage("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
			}
			else if (type == NetworkPeerType.Client)
			{
				foreach (Link l in links)
					Send(l, Frame(BYE, w => w.Write((int)NetworkDisconnection.Disconnected)));
				ResetConnectionState();
				PostMessage("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
			}
			else if (type == NetworkPeerType.Connecting)
			{
				ResetConnectionState();
			}
		}

		internal void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
		{
			if (type != NetworkPeerType.Server)
				return;
			Link l = links.Find(x => x.welcomed && x.index == target.index);
			if (l == null)
				return;
			NetworkPlayer gone = PlayerAt(l.index);
			NetworkDisconnection mode = sendDisconnectionNotification ? NetworkDisconnection.Disconnected : NetworkDisconnection.LostConnection;
			Send(l, Frame(BYE, w => w.Write((int)mode)));
			Close(l);
			links.Remove(l);
			MasterServer.ReportPlayers(this);
			PostMessage("OnPlayerDisconnected", gone);
		}

		internal void RemoveBuffered(Predicate<BufferedCall> match)
		{
			// only the server keeps buffered calls
			buffer.RemoveAll(match);
		}

		internal List<NetworkPlayer> Connections()
		{
			List<NetworkPlayer> list = new List<NetworkPlayer>();
			foreach (Link l in links)
				if (l.welcomed)
					list.Add(PlayerAt(l.index));
			return list;
		}

		// ---- RPC, instantiation and state: sending ----

		/// <summary>Sends a frame this peer made to its session: a client to its server, the server to every client but except.</summary>
		private void Broadcast(byte[] frame, Link except)
		{
			foreach (Link l in links)
				if (l.welcomed && l != except)
					Send(l, frame);
		}

		private static byte[] RpcFrame(int sender, int mode, int target, NetworkViewID id, int group, string name, object[] args)
		{
			foreach (object a in args)
			{
				if (!CanWrite(a))
				{
					Debug.LogError("RPC call failed because the argument " + a + " of '" + name + "' is of a type the network can't send");
					return null;
				}
			}
			return Frame(RPC, w =>
			{
				w.Write(sender);
				w.Write(mode);
				w.Write(target);
				w.Write(id.id);
				w.Write(id.ownerPlayer.index);
				w.Write(group);
				w.Write(name);
				w.Write(args.Length);
				foreach (object a in args)
					WriteValue(w, a);
			});
		}

		internal static void SendRpc(NetworkView view, string name, RPCMode mode, object[] args)
		{
			NetworkPeer me = Current;
			args = args ?? new object[0];
			NetworkViewID id = view.viewID;
			int group = view.group;
			bool connected = me.type == NetworkPeerType.Server || me.type == NetworkPeerType.Client;
			bool toSelf = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && me.type == NetworkPeerType.Server);
			bool buffered = mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered;
			if (!connected && !toSelf)
				Debug.LogError("Can't send RPC function since no connection was started");
			NetworkMessageInfo info = MakeInfo(me, view);
			if (connected && !(mode == RPCMode.Server && me.type == NetworkPeerType.Server))
			{
				byte[] frame = RpcFrame(me.playerIndex, (int)mode, -1, id, group, name, args);
				if (frame != null)
				{
					me.SendOrHold(group, delegate
					{
						me.Broadcast(frame, null);
						if (buffered && me.type == NetworkPeerType.Server)
							me.buffer.Add(new BufferedCall { senderIndex = me.playerIndex, viewID = id, group = group, frame = frame });
					});
				}
			}
			if (toSelf)
				view.InvokeRpc(name, args, info);
		}

		internal static void SendRpc(NetworkView view, string name, NetworkPlayer target, object[] args)
		{
			NetworkPeer me = Current;
			args = args ?? new object[0];
			if (me.type != NetworkPeerType.Server && me.type != NetworkPeerType.Client)
			{
				Debug.LogError("Can't send RPC function since no connection was started");
				return;
			}
			if (target.index == me.playerIndex)
			{
				view.InvokeRpc(name, args, MakeInfo(me, view));
				return;
			}
			Link l = me.type == NetworkPeerType.Client ? me.links.Find(x => x.welcomed) : me.links.Find(x => x.welcomed && x.index == target.index);
			if (l == null)
			{
				Debug.LogError("RPC call failed because the target player " + target + " is not connected");
				return;
			}
			byte[] frame = RpcFrame(me.playerIndex, -1, target.index, view.viewID, view.group, name, args);
			if (frame != null)
				me.SendOrHold(view.group, delegate { me.Send(l, frame); });
		}

		private static NetworkMessageInfo MakeInfo(NetworkPeer sender, NetworkView view)
		{
			return new NetworkMessageInfo { senderPlayer = sender.player, time = Time.realtimeSinceStartup, view = view };
		}

		internal static Object NetworkInstantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			NetworkPeer me = Current;
			if (me.type != NetworkPeerType.Server && me.type != NetworkPeerType.Client)
			{
				Debug.LogError("Failed Network.Instantiate because we are not connected.");
				return null;
			}
			if (prefab == null)
			{
				Debug.LogError("The prefab you want to instantiate is null.");
				return null;
			}
			string path = Resources.PathOf(prefab);
			if (path == null)
			{
				Debug.LogError("Network.Instantiate needs a prefab loaded from Resources: " + prefab.name);
				return null;
			}
			WithNetworkView(prefab);
			List<NetworkViewID> ids = new List<NetworkViewID>();
			Object clone;
			if (me.Receiver != null)
			{
				// a test's remote player runs no scripts: its own copy is a blank object with the prefab's view
				GameObject blank = new GameObject(prefab.name);
				NetworkView.BeginAssign(me, null, ids);
				try
				{
					NetworkViewID touch = ((NetworkView)blank.AddComponent(typeof(NetworkView))).viewID;
				}
				finally
				{
					NetworkView.EndAssign();
				}
				clone = blank;
			}
			else
				clone = CloneWithIds(prefab, position, rotation, me, null, ids);
			GameObject go = GameObjectOf(clone);
			NetworkMessageInfo info = MakeInfo(me, go != null ? go.GetComponent(typeof(NetworkView)) as NetworkView : null);
			if (go != null)
				EngineHost.SendMessageTo(go, "OnNetworkInstantiate", info);

			NetworkViewID firstId = ids.Count > 0 ? ids[0] : NetworkViewID.unassigned;
			byte[] frame = Frame(INSTANTIATE, w =>
			{
				w.Write(me.playerIndex);
				w.Write(group);
				w.Write(path);
				WriteValue(w, position);
				WriteValue(w, rotation);
				w.Write(ids.Count);
				foreach (NetworkViewID id in ids)
					WriteValue(w, id);
			});
			me.SendOrHold(group, delegate
			{
				me.Broadcast(frame, null);
				if (me.type == NetworkPeerType.Server)
					me.buffer.Add(new BufferedCall { senderIndex = me.playerIndex, viewID = firstId, group = group, frame = frame });
			});
			return clone;
		}

		// Network.Instantiate needs a NetworkView on the prefab; a prefab that stands in blank is given one.
		private static void WithNetworkView(Object prefab)
		{
			GameObject prefabObject = GameObjectOf(prefab);
			if (prefabObject != null && prefabObject.GetComponent(typeof(NetworkView)) == null)
				prefabObject.AddComponent(typeof(NetworkView));
		}

		private static GameObject GameObjectOf(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null && o is Component)
				go = ((Component)o).gameObject;
			return go;
		}

		private static Object CloneWithIds(Object source, Vector3 position, Quaternion rotation, NetworkPeer owner, Queue<NetworkViewID> assign, List<NetworkViewID> record)
		{
			NetworkView.BeginAssign(owner, assign, record);
			try
			{
				Object clone = Object.Instantiate(source, position, rotation);
				GameObject go = GameObjectOf(clone);
				if (go != null)
				{
					foreach (NetworkView v in go.GetComponents<NetworkView>())
					{
						NetworkViewID touch = v.viewID;
					}
				}
				return clone;
			}
			finally
			{
				NetworkView.EndAssign();
			}
		}

		// ---- RPC, instantiation and state: receiving (as this peer, from its queue) ----

		private void Receive(Link from, byte kind, byte[] body, BinaryReader r)
		{
			// what a client sent the server reaches the other clients as the client's own frame
			int sender = r.ReadInt32();
			if (type == NetworkPeerType.Server)
				sender = from.index;
			if (kind == RPC)
			{
				int mode = r.ReadInt32();
				int target = r.ReadInt32();
				NetworkViewID id = new NetworkViewID(r.ReadInt32(), PlayerAt(r.ReadInt32()));
				int group = r.ReadInt32();
				string method = r.ReadString();
				object[] args = new object[r.ReadInt32()];
				for (int i = 0; i < args.Length; i++)
					args[i] = ReadValue(r);
				bool toMe = true;
				if (type == NetworkPeerType.Server)
				{
					if (target > 0)
					{
						Link to = links.Find(x => x.welcomed && x.index == target);
						if (to != null)
							Send(to, WithLength(body));
						toMe = false;
					}
					else if (target < 0 && mode != (int)RPCMode.Server)
					{
						Broadcast(WithLength(body), from);
						if (mode == (int)RPCMode.AllBuffered || mode == (int)RPCMode.OthersBuffered)
							buffer.Add(new BufferedCall { senderIndex = sender, viewID = id, group = group, frame = WithLength(body) });
					}
				}
				if (toMe)
					DeliverRpc(id, method, args, PlayerAt(sender));
			}
			else if (kind == INSTANTIATE)
			{
				int group = r.ReadInt32();
				string path = r.ReadString();
				Vector3 position = (Vector3)ReadValue(r);
				Quaternion rotation = (Quaternion)ReadValue(r);
				Queue<NetworkViewID> ids = new Queue<NetworkViewID>();
				for (int n = r.ReadInt32(); n > 0; n--)
					ids.Enqueue((NetworkViewID)ReadValue(r));
				NetworkViewID firstId = ids.Count > 0 ? ids.Peek() : NetworkViewID.unassigned;
				if (type == NetworkPeerType.Server)
				{
					Broadcast(WithLength(body), from);
					buffer.Add(new BufferedCall { senderIndex = sender, viewID = firstId, group = group, frame = WithLength(body) });
				}
				DeliverInstantiate(path, position, rotation, group, ids, firstId, PlayerAt(sender));
			}
			else if (kind == STATE)
			{
				NetworkViewID id = new NetworkViewID(r.ReadInt32(), PlayerAt(r.ReadInt32()));
				List<object> values = new List<object>();
				for (int n = r.ReadInt32(); n > 0; n--)
					values.Add(ReadValue(r));
				if (type == NetworkPeerType.Server)
					Broadcast(WithLength(body), from);
				NetworkView rv = Receiver != null ? null : NetworkView.Find(id, this);
				if (rv != null)
				{
					NetworkMessageInfo info = new NetworkMessageInfo { senderPlayer = PlayerAt(sender), time = Time.realtimeSinceStartup, view = rv };
					CallSerialize(this, rv, new BitStream(false, values), info);
				}
			}
		}

		private static byte[] WithLength(byte[] body)
		{
			byte[] frame = new byte[body.Length + 4];
			BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
			body.CopyTo(frame, 4);
			return frame;
		}

		private void DeliverRpc(NetworkViewID id, string method, object[] args, NetworkPlayer sender)
		{
			if (Receiver != null)
			{
				Receiver(new NetworkPeerEvent { kind = NetworkPeerEventKind.Rpc, name = method, args = args, viewID = id, sender = sender });
				return;
			}
			NetworkView v = NetworkView.Find(id, this);
			if (v == null)
			{
				Debug.Log("Could't invoke RPC function '" + method + "' because the networkView '" + id + "' doesn't exist");
				return;
			}
			v.InvokeRpc(method, args, new NetworkMessageInfo { senderPlayer = sender, time = Time.realtimeSinceStartup, view = v });
		}

		private void DeliverInstantiate(string path, Vector3 position, Quaternion rotation, int group, Queue<NetworkViewID> ids, NetworkViewID firstId, NetworkPlayer sender)
		{
			Object prefab = Resources.Load(path);
			if (Receiver != null)
			{
				Receiver(new NetworkPeerEvent { kind = NetworkPeerEventKind.Instantiate, name = prefab != null ? prefab.name : path, args = new object[] { position, rotation, group }, viewID = firstId, sender = sender });
				return;
			}
			WithNetworkView(prefab);
			GameObject go = GameObjectOf(CloneWithIds(prefab, position, rotation, this, ids, null));
			if (go != null)
				EngineHost.SendMessageTo(go, "OnNetworkInstantiate", new NetworkMessageInfo { senderPlayer = sender, time = Time.realtimeSinceStartup, view = go.GetComponent(typeof(NetworkView)) as NetworkView });
		}

		// RPC arguments and state values: the types Unity's legacy network sends
		private static bool CanWrite(object a)
		{
			return a is int || a is float || a is bool || a is string || a is Vector3 || a is Quaternion || a is NetworkViewID || a is NetworkPlayer;
		}

		private static void WriteValue(BinaryWriter w, object a)
		{
			if (a is int) { w.Write('i'); w.Write((int)a); }
			else if (a is float) { w.Write('f'); w.Write((float)a); }
			else if (a is bool) { w.Write('b'); w.Write((bool)a); }
			else if (a is string) { w.Write('s'); w.Write((string)a); }
			else if (a is Vector3) { Vector3 v = (Vector3)a; w.Write('v'); w.Write(v.x); w.Write(v.y); w.Write(v.z); }
			else if (a is Quaternion) { Quaternion q = (Quaternion)a; w.Write('q'); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
			else if (a is NetworkViewID) { NetworkViewID id = (NetworkViewID)a; w.Write('n'); w.Write(id.id); w.Write(id.ownerPlayer.index); }
			else if (a is NetworkPlayer) { w.Write('p'); w.Write(((NetworkPlayer)a).index); }
			else throw new ArgumentException("The network can't send " + a);
		}

		private object ReadValue(BinaryReader r)
		{
			switch (r.ReadChar())
			{
				case 'i': return r.ReadInt32();
				case 'f': return r.ReadSingle();
				case 'b': return r.ReadBoolean();
				case 's': return r.ReadString();
				case 'v': return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				case 'q': return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				case 'n': return new NetworkViewID(r.ReadInt32(), PlayerAt(r.ReadInt32()));
				default: return PlayerAt(r.ReadInt32());
			}
		}

		// ---- state synchronisation (OnSerializeNetworkView) ----

		private void SendStateFrame(NetworkViewID id, List<object> values)
		{
			foreach (object v in values)
				if (!CanWrite(v))
					return;
			Broadcast(Frame(STATE, w =>
			{
				w.Write(playerIndex);
				w.Write(id.id);
				w.Write(id.ownerPlayer.index);
				w.Write(values.Count);
				foreach (object v in values)
					WriteValue(w, v);
			}), null);
		}

		/// <summary>
		/// For a peer with a Receiver (a test's remote player, which runs no scripts): sends the values its
		/// observed script would write for its view id, read by that view's copy on each other member.
		/// </summary>
		public void SendState(NetworkViewID id, params object[] values)
		{
			SendStateFrame(id, new List<object>(values));
		}

		/// <summary>Each connected peer of this process writes the state of the views it owns and sends it to its session.</summary>
		internal static void SynchronizeState()
		{
			foreach (NetworkPeer writer in all.ToArray())
			{
				if (writer.Receiver != null || writer.ConnectedClients == 0 || (writer.type != NetworkPeerType.Server && writer.type != NetworkPeerType.Client))
					continue;
				foreach (NetworkView view in NetworkView.LiveViews())
				{
					if (view.peer != writer || view.viewID.ownerPlayer.index != writer.playerIndex || writer.disabledGroups.Contains(view.group))
						continue;
					List<object> values = new List<object>();
					if (CallSerialize(writer, view, new BitStream(true, values), MakeInfo(writer, view)))
						writer.SendStateFrame(view.viewID, values);
				}
			}
		}

		private static bool CallSerialize(NetworkPeer asPeer, NetworkView view, BitStream stream, NetworkMessageInfo info)
		{
			System.Reflection.MethodInfo m;
			Component target = ObservedScript(view, out m);
			if (target == null)
				return false;
			bool ok = true;
			asPeer.RunNow(delegate
			{
				try
				{
					m.Invoke(target, new object[] { stream, info });
				}
				catch (System.Reflection.TargetInvocationException e)
				{
					ok = false;
					Debug.LogException(e.InnerException ?? e);
				}
			});
			return ok;
		}

		/// <summary>
		/// The observed script and its OnSerializeNetworkView. A view whose observed was never set (a
		/// prefab would have named it) observes the first script on its object that has the method.
		/// </summary>
		private static Component ObservedScript(NetworkView view, out System.Reflection.MethodInfo method)
		{
			method = null;
			if (view.observed != null)
			{
				method = SerializeMethod(view.observed.GetType());
				return method != null ? view.observed : null;
			}
			GameObject go = view.gameObject;
			if (go == null)
				return null;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (mb == null)
					continue;
				method = SerializeMethod(mb.GetType());
				if (method != null)
					return mb;
			}
			return null;
		}

		private static System.Reflection.MethodInfo SerializeMethod(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				System.Reflection.MethodInfo m = t.GetMethod("OnSerializeNetworkView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, new Type[] { typeof(BitStream), typeof(NetworkMessageInfo) }, null);
				if (m != null)
					return m;
			}
			return null;
		}
	}

	/// <summary>Hidden object that delivers the peers' queued messages and state once a frame.</summary>
	internal sealed class NetworkPump : MonoBehaviour
	{
		private static NetworkPump instance;

		internal static void Ensure()
		{
			if (instance != null)
				return;
			GameObject go = new GameObject("~NetworkPump");
			Object.DontDestroyOnLoad(go);
			instance = go.AddComponent(typeof(NetworkPump)) as NetworkPump;
		}

		private void Update()
		{
			NetworkPeer.ProcessMessages();
			NetworkPeer.SynchronizeState();
		}
	}
}
