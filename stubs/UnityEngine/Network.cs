// Stand-in for Unity 3.x legacy networking (RakNet, master server, NAT facilitator): local state only, no game server is run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct NetworkPlayer
    {
        public int m_id;
    }

    public static class Network
    {
        static List<NetworkPlayer> s_connections = new List<NetworkPlayer>();
        public static bool isServer;
        public static int maxConnections;
        public static string natFacilitatorIP;
        public static int natFacilitatorPort;

        public static NetworkPlayer[] connections { get { return s_connections.ToArray(); } }

        /// <summary>
        /// Opens no socket and ignores useNat, unlike Unity, which starts a listening server on the
        /// port.
        /// </summary>
        public static void InitializeServer(int connections, int listenPort, bool useNat)
        {
            isServer = true;
            maxConnections = connections;
            Console.WriteLine("Network server on port " + listenPort);
        }

        public static void Disconnect()
        {
            isServer = false;
            s_connections.Clear();
        }

        public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification) { s_connections.Remove(target); }
        /// <summary>
        /// Only prints the address, whereas Unity tries the connection and then raises
        /// OnConnectedToServer or OnFailedToConnect.
        /// </summary>
        public static void Connect(string ip, int port) { Console.WriteLine("Network connect " + ip + ":" + port); }

        // A stand-in peer joins the server (the host's `connect` command, or a test); the scene hears OnPlayerConnected.
        public static void AddPeer()
        {
            if (!isServer || s_connections.Count >= maxConnections)
                return;
            NetworkPlayer player = new NetworkPlayer { m_id = s_connections.Count + 1 };
            s_connections.Add(player);
            foreach (GameObject go in Scene.Objects)
                go.SendMessage("OnPlayerConnected", player);
        }
    }

    public static class MasterServer
    {
        public static string ipAddress;
        public static int port;
        public static string m_registeredGame;

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            m_registeredGame = gameName;
            Console.WriteLine("MasterServer " + ipAddress + ":" + port + " registers " + gameTypeName + " " + gameName);
        }

        public static void UnregisterHost() { m_registeredGame = null; }
    }
}
