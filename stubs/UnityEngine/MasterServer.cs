// Stand-in for Unity's legacy MasterServer and HostData: the list of registered game hosts is kept in
// memory in this process (no master server is contacted; ipAddress/port/updateRate are plain
// settings). A registered host is a server peer of this process (see NetworkPeer.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class HostData
	{
		public string gameType;
		public string gameName;
		public string comment;
		public string[] ip;
		public int port;
		public int connectedPlayers;
		public int playerLimit;
		public bool useNat;
		public string guid;
	}

	public static class MasterServer
	{
		private static string _ipAddress = "127.0.0.1";
		private static int _port = 23466;
		private static int _updateRate = 60;

		public static string ipAddress { get { return _ipAddress; } set { _ipAddress = value; } }
		public static int port { get { return _port; } set { _port = value; } }
		public static int updateRate { get { return _updateRate; } set { _updateRate = value; } }

		private sealed class Registration
		{
			public NetworkPeer peer;
			public string gameType;
			public string gameName;
			public string comment;
		}

		private static readonly List<Registration> registrations = new List<Registration>();

		public static void RegisterHost(string gameTypeName, string gameName)
		{
			RegisterHost(gameTypeName, gameName, string.Empty);
		}

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			NetworkPeer me = NetworkPeer.Current;
			MasterServerEvent result;
			if (me.type != NetworkPeerType.Server)
			{
				result = MasterServerEvent.RegistrationFailedNoServer;
			}
			else if (string.IsNullOrEmpty(gameTypeName))
			{
				result = MasterServerEvent.RegistrationFailedGameType;
			}
			else if (string.IsNullOrEmpty(gameName))
			{
				result = MasterServerEvent.RegistrationFailedGameName;
			}
			else
			{
				RemoveRegistration(me);
				registrations.Add(new Registration { peer = me, gameType = gameTypeName, gameName = gameName, comment = comment ?? string.Empty });
				result = MasterServerEvent.RegistrationSucceeded;
			}
			me.PostMessage("OnMasterServerEvent", result);
		}

		public static void UnregisterHost()
		{
			RemoveRegistration(NetworkPeer.Current);
		}

		public static void RequestHostList(string gameTypeName)
		{
			NetworkPeer me = NetworkPeer.Current;
			List<HostData> list = new List<HostData>();
			foreach (Registration r in registrations)
			{
				if (r.gameType != gameTypeName || r.peer.type != NetworkPeerType.Server)
					continue;
				list.Add(new HostData
				{
					gameType = r.gameType,
					gameName = r.gameName,
					comment = r.comment,
					ip = new string[] { r.peer.ipAddress },
					port = r.peer.port,
					// The server counts itself, as the master server reports it.
					connectedPlayers = 1 + r.peer.clients.Count,
					playerLimit = r.peer.maxConnections + 1,
					useNat = r.peer.useNat,
					guid = r.peer.guid
				});
			}
			me.hostList = list.ToArray();
			me.PostMessage("OnMasterServerEvent", MasterServerEvent.HostListReceived);
		}

		public static HostData[] PollHostList()
		{
			return (HostData[])NetworkPeer.Current.hostList.Clone();
		}

		public static void ClearHostList()
		{
			NetworkPeer.Current.hostList = new HostData[0];
		}

		internal static void RemoveRegistration(NetworkPeer peer)
		{
			registrations.RemoveAll(r => r.peer == peer);
		}

		internal static void ResetRegistrations()
		{
			registrations.Clear();
		}
	}
}
