// Stand-in for Unity's legacy static Network class. Every member acts on NetworkPeer.Current (the one
// peer of a game run, or the peer a test selected), see NetworkPeer.cs: peers listen and connect over
// TCP on 127.0.0.1. Proxy, connection-tester and NAT facilitator addresses are plain settings here:
// nothing ever contacts them.

namespace UnityEngine
{
	public static class Network
	{
		private static string _connectionTesterIP = "127.0.0.1";
		private static int _connectionTesterPort = 10737;
		private static string _natFacilitatorIP = "127.0.0.1";
		private static int _natFacilitatorPort = 50005;
		private static string _proxyIP = "127.0.0.1";
		private static int _proxyPort = 10746;
		private static bool _useProxy;

		private static NetworkPeer Peer { get { return NetworkPeer.Current; } }

		public static bool isServer { get { return Peer.type == NetworkPeerType.Server; } }
		public static bool isClient { get { return Peer.type == NetworkPeerType.Client; } }
		public static NetworkPeerType peerType { get { return Peer.type; } }
		public static NetworkPlayer player { get { return Peer.player; } }

		public static NetworkPlayer[] connections
		{
			get
			{
				return Peer.Connections().ToArray();
			}
		}

		public static int maxConnections
		{
			get { return Peer.type == NetworkPeerType.Server ? Peer.maxConnections : -1; }
			set { Peer.maxConnections = value; }
		}

		public static bool isMessageQueueRunning
		{
			get { return Peer.queueRunning; }
			set { Peer.queueRunning = value; }
		}

		public static void SetSendingEnabled(int group, bool enabled)
		{
			if (enabled)
				Peer.EnableGroup(group);
			else
				Peer.disabledGroups.Add(group);
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort)
		{
			return InitializeServer(connections, listenPort, false);
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			return Peer.InitializeServer(connections, listenPort, useNat);
		}

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			// Only "localhost" or a loopback address reaches a server here. Any other address
			// returns NoError, then fails on the next frame with OnFailedToConnect, while Unity's
			// connects across the network.
			return Peer.Connect(IP, remotePort, string.Empty, null);
		}

		public static NetworkConnectionError Connect(string IP, int remotePort, string password)
		{
			return Peer.Connect(IP, remotePort, password, null);
		}

		public static NetworkConnectionError Connect(HostData hostData)
		{
			return Connect(hostData, string.Empty);
		}

		public static NetworkConnectionError Connect(HostData hostData, string password)
		{
			if (hostData == null || hostData.ip == null || hostData.ip.Length == 0)
				return NetworkConnectionError.EmptyConnectTarget;
			return Peer.Connect(hostData.ip[0], hostData.port, password, hostData.guid);
		}

		public static void Disconnect()
		{
			Peer.Disconnect();
		}

		public static void Disconnect(int timeout)
		{
			// The timeout is ignored: BYE frames go out and the sockets close at once, while
			// Unity's waits up to timeout milliseconds for the notifications to be sent.
			Peer.Disconnect();
		}

		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
		{
			Peer.CloseConnection(target, sendDisconnectionNotification);
		}

		public static void RemoveRPCs(NetworkPlayer playerToRemove)
		{
			Peer.RemoveBuffered(c => c.senderIndex == playerToRemove.index);
		}

		public static void RemoveRPCs(NetworkViewID viewID)
		{
			Peer.RemoveBuffered(c => c.viewID == viewID);
		}

		public static void RemoveRPCsInGroup(int group)
		{
			Peer.RemoveBuffered(c => c.group == group);
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			return NetworkPeer.NetworkInstantiate(prefab, position, rotation, group);
		}

		public static NetworkViewID AllocateViewID()
		{
			return NetworkView.Allocate(Peer);
		}

		/// <summary>No tester is contacted: the answer is at once that this machine is directly connectable.</summary>
		public static ConnectionTesterStatus TestConnection()
		{
			return ConnectionTesterStatus.PublicIPIsConnectable;
		}

		public static ConnectionTesterStatus TestConnection(bool forceTest)
		{
			return ConnectionTesterStatus.PublicIPIsConnectable;
		}

		public static ConnectionTesterStatus TestConnectionNAT()
		{
			return ConnectionTesterStatus.PublicIPIsConnectable;
		}

		public static ConnectionTesterStatus TestConnectionNAT(bool forceTest)
		{
			return ConnectionTesterStatus.PublicIPIsConnectable;
		}

		/// <summary>
		/// Nothing reads useProxy here, unlike Unity, which then routes connections through
		/// proxyIP:proxyPort.
		/// </summary>
		public static bool useProxy { get { return _useProxy; } set { _useProxy = value; } }
		public static string proxyIP { get { return _proxyIP; } set { _proxyIP = value; } }
		public static int proxyPort { get { return _proxyPort; } set { _proxyPort = value; } }
		public static string connectionTesterIP { get { return _connectionTesterIP; } set { _connectionTesterIP = value; } }
		public static int connectionTesterPort { get { return _connectionTesterPort; } set { _connectionTesterPort = value; } }
		public static string natFacilitatorIP { get { return _natFacilitatorIP; } set { _natFacilitatorIP = value; } }
		public static int natFacilitatorPort { get { return _natFacilitatorPort; } set { _natFacilitatorPort = value; } }
	}
}
