// Stand-in for the network layer under Unity's legacy networking, kept in this one process: each
// NetworkPeer holds what Unity keeps per running player (server or client state, connections,
// buffered RPCs, the message queue), and the static Network/MasterServer/NetworkView API acts on
// NetworkPeer.Current. Nothing here opens a socket. A game run has one peer; a test may create more
// (NetworkPeer.Create), switch NetworkPeer.Current between them and connect them to each other.
// Incoming messages wait in the receiving peer's queue until the next frame (a hidden pump object
// delivers them) or until a test calls NetworkPeer.ProcessMessages().
using System;
using System.Collections;
using System.Collections.Generic;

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
		/// <summary>The address this peer reports for itself and answers to (loopback by default).</summary>
		public string ipAddress = "127.0.0.1";
		/// <summary>
		/// When set, every message, RPC and network instantiation delivered to this peer goes here
		/// instead of to the scripts (a test's stand-in for a remote player).
		/// </summary>
		public Action<NetworkPeerEvent> Receiver;

		public NetworkPeerType peerType { get { return type; } }
		public NetworkPlayer player { get { return new NetworkPlayer(playerIndex, this); } }
		public bool isServer { get { return type == NetworkPeerType.Server; } }
		public bool isClient { get { return type == NetworkPeerType.Client; } }

		private static readonly List<NetworkPeer> all = new List<NetworkPeer>();
		private static NetworkPeer current;
		private static int peerCounter;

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
			peerCounter++;
			p.localPort = 50000 + peerCounter;
			p.port = p.localPort;
			p.guid = (0x5EED0000 + peerCounter).ToString("x16");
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
		/// Delivers every message that waits in a running queue (one pass: what the deliveries send
		/// waits for the next pass). Returns whether anything was delivered. The pump calls this
		/// every frame.
		/// </summary>
		public static bool ProcessMessages()
		{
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

		/// <summary>Forgets every peer, session, registered host and view id (for tests).</summary>
		public static void ResetAll()
		{
			all.Clear();
			current = null;
			peerCounter = 0;
			MasterServer.ResetRegistrations();
			NetworkView.ResetRegistry();
		}

		public override string ToString()
		{
			return "NetworkPeer(" + name + ", " + type + ", player " + playerIndex + ")";
		}

		// ---- per-peer state ----

		internal NetworkPeerType type = NetworkPeerType.Disconnected;
		internal int playerIndex;
		internal int port;
		internal int localPort;
		internal string guid;
		internal NetworkPeer server;
		internal readonly List<NetworkPeer> clients = new List<NetworkPeer>();
		internal int maxConnections;
		internal string incomingPassword = string.Empty;
		internal bool useNat;
		internal int nextClientIndex = 1;
		internal bool queueRunning = true;
		internal readonly HashSet<int> disabledGroups = new HashSet<int>();
		internal HostData[] hostList = new HostData[0];
		internal readonly List<BufferedCall> buffer = new List<BufferedCall>();
		private readonly List<Action> inbox = new List<Action>();

		internal sealed class BufferedCall
		{
			public NetworkPeer senderPeer;
			public NetworkViewID viewID;
			public int group;
			public Action<NetworkPeer> deliver;
		}

		internal static IEnumerable<NetworkPeer> AllPeers { get { return all; } }

		/// <summary>The server of this peer's session (itself when it is the server), or null.</summary>
		internal NetworkPeer SessionServer
		{
			get
			{
				if (type == NetworkPeerType.Server) return this;
				if (type == NetworkPeerType.Client) return server;
				return null;
			}
		}

		internal List<NetworkPeer> SessionMembers()
		{
			List<NetworkPeer> list = new List<NetworkPeer>();
			NetworkPeer s = SessionServer;
			if (s == null) return list;
			list.Add(s);
			list.AddRange(s.clients);
			return list;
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
			held.Clear();
			type = NetworkPeerType.Disconnected;
			playerIndex = 0;
			port = localPort;
			server = null;
			clients.Clear();
			buffer.Clear();
			nextClientIndex = 1;
			incomingPassword = string.Empty;
		}

		// ---- connection handling (called by Network) ----

		internal NetworkConnectionError InitializeServer(int connections, int listenPort, bool nat)
		{
			if (type != NetworkPeerType.Disconnected)
				return NetworkConnectionError.AlreadyConnectedToServer;
			if (connections < 0 || listenPort < 0 || listenPort > 65535)
				return NetworkConnectionError.IncorrectParameters;
			foreach (NetworkPeer p in all)
			{
				if (p != this && p.type == NetworkPeerType.Server && p.port == listenPort && p.ipAddress == ipAddress)
					return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			ResetConnectionState();
			type = NetworkPeerType.Server;
			port = listenPort;
			maxConnections = connections;
			useNat = nat;
			PostMessage("OnServerInitialized", player);
			return NetworkConnectionError.NoError;
		}

		internal NetworkConnectionError Connect(string ip, int remotePort, string password)
		{
			if (type == NetworkPeerType.Server || type == NetworkPeerType.Client || type == NetworkPeerType.Connecting)
				return NetworkConnectionError.AlreadyConnectedToServer;
			if (string.IsNullOrEmpty(ip))
				return NetworkConnectionError.EmptyConnectTarget;
			type = NetworkPeerType.Connecting;
			int attempt = ++connectAttempt;
			Enqueue(delegate { CompleteConnect(attempt, ip, remotePort, password ?? string.Empty); });
			return NetworkConnectionError.NoError;
		}

		private int connectAttempt;

		private void CompleteConnect(int attempt, string ip, int remotePort, string password)
		{
			if (type != NetworkPeerType.Connecting || attempt != connectAttempt)
				return;
			NetworkPeer target = null;
			foreach (NetworkPeer p in all)
			{
				if (p != this && p.type == NetworkPeerType.Server && p.port == remotePort && AnswersTo(p, ip))
				{
					target = p;
					break;
				}
			}
			NetworkConnectionError error = NetworkConnectionError.NoError;
			if (target == null)
				error = NetworkConnectionError.ConnectionFailed;
			else if (target.clients.Count >= target.maxConnections)
				error = NetworkConnectionError.TooManyConnectedPlayers;
			else if (target.incomingPassword.Length > 0 && target.incomingPassword != password)
				error = NetworkConnectionError.InvalidPassword;
			if (error != NetworkConnectionError.NoError)
			{
				type = NetworkPeerType.Disconnected;
				DeliverMessage("OnFailedToConnect", new object[] { error });
				return;
			}
			type = NetworkPeerType.Client;
			server = target;
			playerIndex = target.nextClientIndex++;
			target.clients.Add(this);
			DeliverMessage("OnConnectedToServer", new object[0]);
			target.PostMessage("OnPlayerConnected", player);
			foreach (BufferedCall call in target.buffer.ToArray())
			{
				if (call.senderPeer != this)
					call.deliver(this);
			}
		}

		private static bool AnswersTo(NetworkPeer p, string ip)
		{
			return ip == p.ipAddress || ip == "127.0.0.1" || ip == "localhost";
		}

		internal void Disconnect()
		{
			if (type == NetworkPeerType.Server)
			{
				foreach (NetworkPeer c in clients.ToArray())
				{
					c.ResetConnectionState();
					c.PostMessage("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
				}
				MasterServer.RemoveRegistration(this);
				ResetConnectionState();
				PostMessage("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
			}
			else if (type == NetworkPeerType.Client)
			{
				NetworkPeer s = server;
				NetworkPlayer me = player;
				s.clients.Remove(this);
				ResetConnectionState();
				s.PostMessage("OnPlayerDisconnected", me);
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
			NetworkPeer c = clients.Find(x => x.playerIndex == target.index);
			if (c == null)
				return;
			clients.Remove(c);
			c.ResetConnectionState();
			c.PostMessage("OnDisconnectedFromServer", sendDisconnectionNotification ? NetworkDisconnection.Disconnected : NetworkDisconnection.LostConnection);
			PostMessage("OnPlayerDisconnected", target);
		}

		internal void RemoveBuffered(Predicate<BufferedCall> match)
		{
			NetworkPeer s = SessionServer;
			if (s != null)
				s.buffer.RemoveAll(match);
		}

		// ---- RPC and instantiation ----

		internal static void SendRpc(NetworkView view, string name, RPCMode mode, object[] args)
		{
			NetworkPeer me = Current;
			args = args ?? new object[0];
			NetworkViewID id = view.viewID;
			int group = view.group;
			bool connected = me.type == NetworkPeerType.Server || me.type == NetworkPeerType.Client;
			bool toSelf = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && me.type == NetworkPeerType.Server);
			bool buffered = mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered;
			List<NetworkPeer> targets = new List<NetworkPeer>();
			if (mode == RPCMode.Server)
			{
				if (me.type == NetworkPeerType.Client)
					targets.Add(me.server);
			}
			else if (connected)
			{
				foreach (NetworkPeer p in me.SessionMembers())
					if (p != me)
						targets.Add(p);
			}
			if (!connected && !toSelf)
				Debug.LogError("Can't send RPC function since no connection was started");
			NetworkMessageInfo info = MakeInfo(me, view);
			if (connected)
			me.SendOrHold(group, delegate
			{
				foreach (NetworkPeer t in targets)
					DeliverRpc(t, id, view, name, args, info);
				if (buffered)
				{
					NetworkPeer s = me.SessionServer;
					s.buffer.Add(new BufferedCall
					{
						senderPeer = me,
						viewID = id,
						group = group,
						deliver = t => DeliverRpc(t, id, view, name, args, info)
					});
				}
			});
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
			NetworkMessageInfo info = MakeInfo(me, view);
			if (target.index == me.playerIndex)
			{
				view.InvokeRpc(name, args, info);
				return;
			}
			NetworkPeer t = me.SessionMembers().Find(p => p.playerIndex == target.index);
			if (t == null)
			{
				Debug.LogError("RPC call failed because the target player " + target + " is not connected");
				return;
			}
			me.SendOrHold(view.group, delegate { DeliverRpc(t, view.viewID, view, name, args, info); });
		}

		private static NetworkMessageInfo MakeInfo(NetworkPeer sender, NetworkView view)
		{
			return new NetworkMessageInfo { senderPlayer = sender.player, time = Time.realtimeSinceStartup, view = view };
		}

		private static void DeliverRpc(NetworkPeer target, NetworkViewID id, NetworkView senderView, string name, object[] args, NetworkMessageInfo info)
		{
			target.Enqueue(delegate
			{
				if (target.Receiver != null)
				{
					target.Receiver(new NetworkPeerEvent { kind = NetworkPeerEventKind.Rpc, name = name, args = args, viewID = id, sender = info.senderPlayer });
					return;
				}
				NetworkView v = NetworkView.Find(id, target);
				if (v == null)
				{
					Debug.Log("Could't invoke RPC function '" + name + "' because the networkView '" + id + "' doesn't exist");
					return;
				}
				info.view = v;
				v.InvokeRpc(name, args, info);
			});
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
			GameObject prefabObject = prefab as GameObject;
			if (prefabObject == null && prefab is Component)
				prefabObject = ((Component)prefab).gameObject;
			// Network.Instantiate needs a NetworkView on the prefab; a prefab that stands in blank is given one.
			if (prefabObject != null && prefabObject.GetComponent(typeof(NetworkView)) == null)
				prefabObject.AddComponent(typeof(NetworkView));

			List<NetworkViewID> ids = new List<NetworkViewID>();
			Object clone = CloneWithIds(prefab, position, rotation, me, null, ids);
			GameObject go = GameObjectOf(clone);
			NetworkMessageInfo info = new NetworkMessageInfo { senderPlayer = me.player, time = Time.realtimeSinceStartup, view = go != null ? go.GetComponent(typeof(NetworkView)) as NetworkView : null };
			if (go != null)
				EngineHost.SendMessageTo(go, "OnNetworkInstantiate", info);

			NetworkViewID firstId = ids.Count > 0 ? ids[0] : NetworkViewID.unassigned;
			Action<NetworkPeer> deliver = t => t.Enqueue(delegate
			{
				if (t.Receiver != null)
				{
					t.Receiver(new NetworkPeerEvent { kind = NetworkPeerEventKind.Instantiate, name = prefab != null ? prefab.name : null, args = new object[] { position, rotation, group }, viewID = firstId, sender = info.senderPlayer });
					return;
				}
				// The remote copy comes from the same prefab; the local copy stands for it while it lives
				// (it carries the scripts the prefab holds).
				Object source = (clone != null) ? clone : prefab;
				Object remote = CloneWithIds(source, position, rotation, t, new Queue<NetworkViewID>(ids), null);
				GameObject rgo = GameObjectOf(remote);
				if (rgo != null)
				{
					NetworkMessageInfo rinfo = info;
					rinfo.view = rgo.GetComponent(typeof(NetworkView)) as NetworkView;
					EngineHost.SendMessageTo(rgo, "OnNetworkInstantiate", rinfo);
				}
			});
			me.SendOrHold(group, delegate
			{
				foreach (NetworkPeer p in me.SessionMembers())
					if (p != me)
						deliver(p);
				me.SessionServer.buffer.Add(new BufferedCall { senderPeer = me, viewID = firstId, group = group, deliver = deliver });
			});
			return clone;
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

		// ---- state synchronisation (OnSerializeNetworkView) ----

		/// <summary>
		/// For a peer with a Receiver (a test's remote player, which runs no scripts): sends the values its
		/// observed script would write for its view id, read by that view's copy on each other member.
		/// </summary>
		public void SendState(NetworkViewID id, params object[] values)
		{
			foreach (NetworkPeer reader in SessionMembers())
			{
				NetworkView rv = reader == this || reader.Receiver != null ? null : NetworkView.Find(id, reader);
				if (rv != null && rv.peer == reader)
					CallSerialize(reader, rv, new BitStream(false, new List<object>(values)), MakeInfo(this, rv));
			}
		}

		internal static void SynchronizeState()
		{
			foreach (NetworkPeer s in all.ToArray())
			{
				if (s.type != NetworkPeerType.Server || s.clients.Count == 0)
					continue;
				List<NetworkPeer> members = s.SessionMembers();
				foreach (NetworkView view in NetworkView.LiveViews())
				{
					NetworkPeer writer = view.peer;
					if (writer == null || !members.Contains(writer))
						continue;
					if (view.viewID.ownerPlayer.index != writer.playerIndex || writer.disabledGroups.Contains(view.group))
						continue;
					List<object> values = new List<object>();
					NetworkMessageInfo info = MakeInfo(writer, view);
					if (!CallSerialize(writer, view, new BitStream(true, values), info))
						continue;
					foreach (NetworkPeer reader in members)
					{
						if (reader == writer || !reader.queueRunning || reader.Receiver != null)
							continue;
						NetworkView rv = NetworkView.Find(view.viewID, reader);
						if (rv == null)
							continue;
						NetworkMessageInfo rinfo = info;
						rinfo.view = rv;
						CallSerialize(reader, rv, new BitStream(false, values), rinfo);
					}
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
