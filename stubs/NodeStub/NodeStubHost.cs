// Stand-in for the nodes (networked motor controllers). A node is a device and is not rebuilt:
// this host runs one StubNode per loopback address, plus the broadcast address that reaches
// every node (discovery on UDP 40002 and NMT on UDP 40001). Only 127.x.x.x addresses are used.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NodeStub
{
    /// <summary>
    /// Settings of the stand-in: App.config appSettings of NodeStub.exe, overridden by arguments.
    /// </summary>
    public class NodeStubSettings
    {
        public int TcpPort = 40000;
        public int MonitorPort = 40003;
        public IPAddress Broadcast = IPAddress.Parse("127.0.0.255");
        public IPAddress Pc = IPAddress.Parse("127.0.0.1");
        public byte MotorErrorA = 0;
        public byte MotorErrorB = 0;
        public byte[] MsmReadingsA = { 20, 30, 35, 45, 38 };
        public byte[] MsmReadingsB = { 20, 30, 35, 45, 38 };

        /// <summary>
        /// Code defaults overridden by the appSettings of the running program's config, if any.
        /// </summary>
        public static NodeStubSettings FromConfig()
        {
            NodeStubSettings s = new NodeStubSettings();
            int i;
            byte b;
            if (int.TryParse(Setting("DeviceTcpPort"), out i)) s.TcpPort = i;
            if (int.TryParse(Setting("MonitorUdpPort"), out i)) s.MonitorPort = i;
            IPAddress a;
            if (IPAddress.TryParse(Setting("BroadcastAddress"), out a)) s.Broadcast = a;
            if (byte.TryParse(Setting("MotorErrorA"), out b)) s.MotorErrorA = b;
            if (byte.TryParse(Setting("MotorErrorB"), out b)) s.MotorErrorB = b;
            s.MsmReadingsA = Readings(Setting("MsmReadingsA")) ?? s.MsmReadingsA;
            s.MsmReadingsB = Readings(Setting("MsmReadingsB")) ?? s.MsmReadingsB;
            return s;
        }

        static string Setting(string key)
        {
            try
            {
                return ConfigurationManager.AppSettings[key] ?? "";
            }
            catch
            {
                return "";
            }
        }

        static byte[] Readings(string text)
        {
            try
            {
                byte[] r = text.Split(',').Select(x => byte.Parse(x.Trim())).ToArray();
                return r.Length == 5 ? r : null;
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Starts and stops the nodes in this process (Main uses it, and so do the tests).
    /// </summary>
    public static class NodeStubHost
    {
        static readonly object sync = new object();
        static List<StubNode> nodes = new List<StubNode>();
        static UdpClient broadcast_discovery = null;
        static UdpClient broadcast_nmt = null;

        /// <summary>Where the nodes log their traffic; null = silent.</summary>
        public static TextWriter Log = null;

        /// <summary>The settings of the running nodes.</summary>
        public static NodeStubSettings Settings { get; private set; }

        /// <summary>
        /// Starts one node per address, e.g. Start(new[] { "127.0.0.2", "127.0.0.3" }, "127.0.0.1"),
        /// with the settings of the config file.
        /// </summary>
        public static void Start(string[] addresses, string pc)
        {
            NodeStubSettings s = NodeStubSettings.FromConfig();
            s.Pc = IPAddress.Parse(pc);
            Start(addresses, s);
        }

        /// <summary>
        /// Starts one node per address. Every address must be a loopback address (127.x.x.x)
        /// other than the PC's. Discovery and NMT sent to the broadcast address reach every node;
        /// best it is no node's address (default 127.0.0.255), so that it stays when a node is
        /// renumbered. A running set is stopped first.
        /// </summary>
        public static void Start(string[] addresses, NodeStubSettings settings)
        {
            Stop();
            List<IPAddress> list = addresses.Select(x => IPAddress.Parse(x.Trim())).ToList();
            foreach (IPAddress a in list.Concat(new[] { settings.Pc, settings.Broadcast }))
            {
                if (!IPAddress.IsLoopback(a) || a.AddressFamily != AddressFamily.InterNetwork)
                    throw new ArgumentException("only 127.x.x.x addresses are allowed: " + a);
            }
            if (list.Contains(settings.Pc) || settings.Pc.Equals(settings.Broadcast) || list.Distinct().Count() != list.Count)
                throw new ArgumentException("node addresses must differ from each other and from the PC's, and so must the broadcast address");

            lock (sync)
            {
                Settings = settings;
                try
                {
                    foreach (IPAddress a in list)
                    {
                        StubNode n = new StubNode(a, settings);
                        nodes.Add(n);
                        n.Start();
                    }
                    // broadcast アドレスがノードのアドレスなら、そのノードのソケットが全ノードへ配る
                    if (!list.Contains(settings.Broadcast))
                    {
                        broadcast_discovery = new UdpClient(new IPEndPoint(settings.Broadcast, StubNode.DiscoveryPort));
                        broadcast_nmt = new UdpClient(new IPEndPoint(settings.Broadcast, StubNode.NmtPort));
                        UdpClient d = broadcast_discovery, m = broadcast_nmt;
                        Run(() => BroadcastLoop(d, false));
                        Run(() => BroadcastLoop(m, true));
                    }
                }
                catch
                {
                    StopLocked();
                    throw;
                }
            }
            WriteLog("broadcast " + settings.Broadcast + ", pc " + settings.Pc);
        }

        /// <summary>
        /// Stops every node and closes every socket. Safe to call when nothing runs.
        /// </summary>
        public static void Stop()
        {
            lock (sync)
            {
                StopLocked();
            }
        }

        static void StopLocked()
        {
            foreach (StubNode n in nodes) n.Stop();
            nodes = new List<StubNode>();
            if (broadcast_discovery != null) broadcast_discovery.Close();
            if (broadcast_nmt != null) broadcast_nmt.Close();
            broadcast_discovery = null;
            broadcast_nmt = null;
        }

        /// <summary>The running nodes.</summary>
        public static StubNode[] Nodes
        {
            get { lock (sync) { return nodes.ToArray(); } }
        }

        /// <summary>The node now at this address, or null.</summary>
        public static StubNode Node(string address)
        {
            IPAddress a = IPAddress.Parse(address);
            return Nodes.FirstOrDefault(n => n.Address.Equals(a));
        }

        /// <summary>
        /// Datagrams to the broadcast address reach every node; each answers from its own address.
        /// </summary>
        static void BroadcastLoop(UdpClient socket, bool nmt)
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = socket.Receive(ref from);
                }
                catch (SocketException)
                {
                    if (socket.Client == null) return;
                    continue;
                }
                catch
                {
                    return;
                }
                Broadcast(data, from, nmt);
            }
        }

        internal static void Broadcast(byte[] data, IPEndPoint from, bool nmt)
        {
            foreach (StubNode n in Nodes)
            {
                if (nmt) n.OnNmt(data);
                else n.OnDiscovery(data, from);
            }
        }

        internal static void Run(Action action)
        {
            Thread t = new Thread(() => action());
            t.IsBackground = true;
            t.Start();
        }

        internal static void WriteLog(string text)
        {
            TextWriter w = Log;
            if (w == null) return;
            lock (w)
            {
                w.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
            }
        }
    }
}
