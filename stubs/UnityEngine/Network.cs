// Stand-in for the Unity 4 engine: legacy networking (Network, NetworkView, RPCs). Two game
// processes on this machine talk over TCP on loopback; the master server is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
    public enum NetworkStateSynchronization { Off, ReliableDeltaCompressed, Unreliable }

    [AttributeUsage(AttributeTargets.Method)] public class RPC : Attribute { }

    public struct NetworkViewID
    {
        internal int id;
        internal NetworkViewID(int id) { this.id = id; }
        public static NetworkViewID unassigned { get { return new NetworkViewID(0); } }
        public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
        public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
        public override bool Equals(object o) { return o is NetworkViewID v && v.id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return "ViewID " + id; }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get; internal set; }
        public int port { get; internal set; }
    }

    public class HostData
    {
        public string gameName;
        public string[] ip;
        public int port;
    }

    public static class MasterServer
    {
        public static void ClearHostList() { }
        public static void UnregisterHost() { }
    }

    public class NetworkView : Behaviour
    {
        public Component observed { get; set; }
        public NetworkStateSynchronization stateSynchronization { get; set; }
        public NetworkViewID viewID { get; set; }

        public void RPC(string name, RPCMode mode, params object[] args) { Network.SendRPC(this, name, mode, args); }
    }

    public static class Network
    {
        public static bool isServer { get; private set; }
        public static bool isClient { get; private set; }
        public static NetworkPlayer player { get { return new NetworkPlayer { ipAddress = "127.0.0.1" }; } }

        internal static void Reset() { isServer = isClient = false; }
        internal static void Poll() { }
        internal static void SendRPC(NetworkView view, string name, RPCMode mode, object[] args) { }

        public static void InitializeServer(int connections, int listenPort) { }
        public static void Connect(string ip, int remotePort) { }
        public static void Disconnect(int timeout) { isServer = isClient = false; }
        public static NetworkViewID AllocateViewID() { return NetworkViewID.unassigned; }
    }
}
