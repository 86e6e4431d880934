// Stand-in for the Unity 4 engine: legacy networking (Network, NetworkView, RPCs). Two game
// processes on this machine talk over TCP on loopback: a server takes its connections, RPCs go to
// the [RPC] method of the view with the same id on the other game, and OnPlayerConnected /
// OnConnectedToServer reach every script. The master server is not rebuilt: its calls do nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace UnityEngine
{
    public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
    public enum NetworkStateSynchronization { Off, ReliableDeltaCompressed, Unreliable }

    [AttributeUsage(AttributeTargets.Method)] public class RPC : Attribute { }

    public struct NetworkViewID
    {
        internal int id;
        internal NetworkViewID(int id) { this.id = id; }
        public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
        public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
        public override bool Equals(object o) { return o is NetworkViewID v && v.id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return "ViewID " + id; }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get; internal set; }
    }

    public class HostData
    {
        public string gameName;
        public string[] ip;
        public int port;
    }

    public static class MasterServer
    {
        /// <summary>
        /// Both calls do nothing here, whereas Unity clears the host list it received from the
        /// master server and removes this game's registration there.
        /// </summary>
        public static void ClearHostList() { }
        public static void UnregisterHost() { }
    }

    public class NetworkView : Behaviour
    {
        /// <summary>Views get their ids in the order they are made, so the scene view the start
        /// builds has the same id in both games.</summary>
        NetworkViewID id = new NetworkViewID(Network.NextSceneViewID());
        public Component observed { get; set; }
        public NetworkStateSynchronization stateSynchronization { get; set; }
        public NetworkViewID viewID { get { return id; } set { id = value; } }

        public void RPC(string name, RPCMode mode, params object[] args) { Network.SendRPC(this, name, mode, args); }
    }

    public static class Network
    {
        sealed class Peer
        {
            public TcpClient tcp;
            public NetworkStream stream;
            public readonly List<byte> received = new List<byte>();
            public NetworkPlayer player;
        }

        static TcpListener listener;
        static int maxConnections;
        static readonly List<Peer> peers = new List<Peer>();
        static bool connectedPending;
        static int sceneViews, allocatedViews;

        public static bool isServer { get; private set; }
        public static bool isClient { get; private set; }
        /// <summary>
        /// Always reports the loopback address, where Unity reports this machine's own address.
        /// </summary>
        public static NetworkPlayer player { get { return new NetworkPlayer { ipAddress = "127.0.0.1" }; } }

        internal static int NextSceneViewID() { return ++sceneViews; }

        internal static void Reset()
        {
            Close();
            sceneViews = 0;
            allocatedViews = 0;
        }

        public static void InitializeServer(int connections, int listenPort)
        {
            // Listens on loopback only and returns nothing; Unity's server also takes connections
            // from other machines and returns a NetworkConnectionError.
            listener = new TcpListener(IPAddress.Loopback, listenPort);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            maxConnections = connections;
            isServer = true;
            Debug.Log("Server initialized on port " + listenPort);
        }

        public static void Connect(string ip, int remotePort)
        {
            var tcp = new TcpClient { NoDelay = true };
            // Connects at once and blocks. A failure only logs an error and returns, where Unity
            // connects in the background and sends OnFailedToConnect to scripts.
            try { tcp.Connect(IPAddress.Parse(ip), remotePort); }
            catch (SocketException e) { Debug.LogError("Failed to connect to " + ip + ":" + remotePort + ": " + e.Message); return; }
            peers.Add(new Peer { tcp = tcp, stream = tcp.GetStream(), player = new NetworkPlayer { ipAddress = ip } });
            isClient = true;
            connectedPending = true;
        }

        /// <summary>
        /// The timeout is ignored, and no OnDisconnectedFromServer or OnPlayerDisconnected message
        /// is sent, unlike in Unity.
        /// </summary>
        public static void Disconnect(int timeout) { Close(); }

        static void Close()
        {
            foreach (var p in peers) p.tcp.Close();
            peers.Clear();
            listener?.Stop();
            listener = null;
            isServer = isClient = false;
            connectedPending = false;
        }

        public static NetworkViewID AllocateViewID() { return new NetworkViewID(100000 + ++allocatedViews); }

        /// <summary>At the start of each frame: takes new connections and runs the RPCs that came in.</summary>
        internal static void Poll()
        {
            while (listener != null && listener.Pending() && peers.Count < maxConnections)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                tcp.NoDelay = true;
                var ep = (IPEndPoint)tcp.Client.RemoteEndPoint;
                var peer = new Peer { tcp = tcp, stream = tcp.GetStream(), player = new NetworkPlayer { ipAddress = ep.Address.ToString() } };
                peers.Add(peer);
                ToEveryScript("OnPlayerConnected", peer.player);
            }
            if (connectedPending)
            {
                connectedPending = false;
                ToEveryScript("OnConnectedToServer", Messages.NoArg);
            }
            foreach (var peer in peers.ToList())
            {
                try
                {
                    var buffer = new byte[8192];
                    while (peer.stream.DataAvailable)
                    {
                        int n = peer.stream.Read(buffer, 0, buffer.Length);
                        if (n <= 0) break;
                        peer.received.AddRange(buffer.Take(n));
                    }
                }
                catch (IOException) { Drop(peer); continue; }
                catch (ObjectDisposedException) { Drop(peer); continue; }
                if (peer.tcp.Client.Poll(0, SelectMode.SelectRead) && peer.tcp.Available == 0 && peer.received.Count == 0) { Drop(peer); continue; }
                while (peer.received.Count >= 4)
                {
                    int length = BitConverter.ToInt32(peer.received.Take(4).ToArray(), 0);
                    if (peer.received.Count < 4 + length) break;
                    byte[] frame = peer.received.Skip(4).Take(length).ToArray();
                    peer.received.RemoveRange(0, 4 + length);
                    Dispatch(frame);
                }
            }
        }

        static void Drop(Peer peer)
        {
            peer.tcp.Close();
            peers.Remove(peer);
            if (!isServer) isClient = false;
        }

        static void ToEveryScript(string message, object value)
        {
            foreach (var go in World.objects.ToList())
                if (!go.destroyed && go.activeInHierarchy) Messages.Send(go, message, value);
        }

        internal static void SendRPC(NetworkView view, string name, RPCMode mode, object[] args)
        {
            // The buffered modes send like their plain ones, and nothing is kept for players who
            // connect later; Unity replays buffered RPCs to late joiners.
            if (mode == RPCMode.All || mode == RPCMode.AllBuffered) Dispatch(Encode(view.viewID, name, args));
            if (mode == RPCMode.Server && isServer) return;
            if (peers.Count == 0)
            {
                if (mode != RPCMode.All && mode != RPCMode.AllBuffered) Debug.LogError("Can't send RPC function since no connection was started.");
                return;
            }
            byte[] frame = Encode(view.viewID, name, args);
            byte[] packet = BitConverter.GetBytes(frame.Length).Concat(frame).ToArray();
            foreach (var peer in peers.ToList())
            {
                try { peer.stream.Write(packet, 0, packet.Length); }
                catch (IOException) { Drop(peer); }
            }
        }

        static byte[] Encode(NetworkViewID id, string name, object[] args)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(id.id);
            w.Write(name);
            w.Write((byte)args.Length);
            foreach (var a in args)
            {
                switch (a)
                {
                    case int i: w.Write('i'); w.Write(i); break;
                    case float f: w.Write('f'); w.Write(f); break;
                    case string s: w.Write('s'); w.Write(s); break;
                    case Vector3 v: w.Write('v'); w.Write(v.x); w.Write(v.y); w.Write(v.z); break;
                    case NetworkViewID n: w.Write('n'); w.Write(n.id); break;
                    // Quaternion and NetworkPlayer arguments, which Unity can send, throw here.
                    default: throw new ArgumentException("RPC argument of type " + a?.GetType().Name + " can't be sent");
                }
            }
            return ms.ToArray();
        }

        static MethodInfo RpcMethod(Type type, string name, int count)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == count && m.GetCustomAttribute<RPC>() != null) return m;
            return null;
        }

        static void Dispatch(byte[] frame)
        {
            var r = new BinaryReader(new MemoryStream(frame));
            int id = r.ReadInt32();
            string name = r.ReadString();
            var args = new object[r.ReadByte()];
            for (int i = 0; i < args.Length; i++)
            {
                switch (r.ReadChar())
                {
                    case 'i': args[i] = r.ReadInt32(); break;
                    case 'f': args[i] = r.ReadSingle(); break;
                    case 's': args[i] = r.ReadString(); break;
                    case 'v': args[i] = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); break;
                    default: args[i] = new NetworkViewID(r.ReadInt32()); break;
                }
            }
            NetworkView view = World.objects.Where(g => !g.destroyed).SelectMany(g => g.components)
                .OfType<NetworkView>().FirstOrDefault(v => !v.destroyed && v.viewID.id == id);
            if (view == null) { Debug.LogWarning("View ID " + id + " not found during lookup of RPC " + name); return; }
            bool called = false;
            foreach (var c in view.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = RpcMethod(c.GetType(), name, args.Length);
                if (m == null) continue;
                called = true;
                Messages.Invoke(c, m, args);
            }
            if (!called) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + view.gameObject.name + "'");
        }
    }
}
