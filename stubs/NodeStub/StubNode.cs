// Stand-in for one node (a networked motor controller). A node is a device and is not rebuilt:
// this class keeps the node's state in memory and computes every answer from what was written
// to it. There is no logic scan and there are no canned replies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NodeStub
{
    /// <summary>
    /// One node: TCP (DeviceTcpPort), UDP 40002 discovery, UDP 40001 NMT, monitor frames and FTP,
    /// all bound to the node's own address.
    /// </summary>
    public class StubNode
    {
        public const int DiscoveryPort = 40002;
        public const int NmtPort = 40001;
        public const int FtpPort = 21;

        readonly object sync = new object();
        readonly NodeStubSettings settings;

        /// <summary>Current address (changes on an NMT reset after Write_Network_Parameter).</summary>
        public IPAddress Address { get; private set; }
        public IPAddress Mask { get; private set; }
        public IPAddress Gateway { get; private set; }
        IPAddress[] pending_network = null;

        // パラメータ (index << 8 | sub) → value
        readonly Dictionary<int, ulong> parameters = new Dictionary<int, ulong>();

        // デバイスメモリ (as the monitor frames lay it out, see Data3 and Data4)
        readonly byte[] mem_x = new byte[62];      // 496 bits
        readonly byte[] mem_y = new byte[62];
        readonly byte[] mem_m = new byte[76];      // 608 bits
        readonly byte[] mem_t = new byte[64];      // timer enable
        readonly byte[] mem_c = new byte[128];     // 64 counters, u16 little-endian
        readonly byte[] mem_pc = new byte[32];     // 16 PC values, u16 little-endian
        readonly byte[] mem_ce = new byte[64];     // counter enable
        readonly byte[] mem_pce = new byte[16];    // PC enable
        readonly byte[] mem_sd = new byte[100];
        readonly byte[] mem_s = new byte[4];       // 32 bits
        readonly byte[] mem_d = new byte[1000];
        // 強制テーブル (kind, address, bit) → ON/OFF
        readonly Dictionary<Tuple<int, int, int>, bool> forces = new Dictionary<Tuple<int, int, int>, bool>();

        // 隣接ノードのパラメータブロック (3,4,8 = 下流, 5,6,9 = 上流)
        readonly Dictionary<int, byte[]> blocks = new Dictionary<int, byte[]>();
        // FTPで置かれたファイル: "down/logic", "up/logic", "own/logic", "own/<backup name>"
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        string backup_name = null;
        DateTime backup_time;

        readonly byte[] mac;
        byte error_a;
        byte error_b;
        readonly List<byte[]> error_history = new List<byte[]>();
        byte[] msm_a;
        byte[] msm_b;

        // ファームウェア更新
        enum FwStage { None, Mode, Removed, Info, Complete }
        FwStage fw_stage = FwStage.None;
        int fw_mode = 0;
        int fw_size = 0;
        uint fw_sum = 0;
        int fw_next_block = 1;
        List<byte> fw_buffer = new List<byte>();
        readonly Dictionary<int, byte[]> firmware = new Dictionary<int, byte[]>();

        /// <summary>NMT state: 0 pre-operational (after reset), 1 started, 2 stopped.</summary>
        public int NmtState { get; private set; }

        // モニタ
        IPEndPoint monitor_target = null;
        DateTime monitor_alive;
        Timer monitor_timer = null;
        UdpClient monitor_socket = null;

        // ソケット
        TcpListener tcp_listener = null;
        TcpListener ftp_listener = null;
        UdpClient discovery_socket = null;
        UdpClient nmt_socket = null;
        readonly List<TcpClient> sessions = new List<TcpClient>();

        internal StubNode(IPAddress address, NodeStubSettings settings)
        {
            this.settings = settings;
            Address = address;
            Mask = IPAddress.Parse("255.255.255.0");
            Gateway = settings.Pc;

            byte[] a = address.GetAddressBytes();
            // 寿命カウンタ (v/150 %), シリアル, バージョン, モータモード
            parameters[Key(20, 2)] = 1500;
            parameters[Key(20, 3)] = 0;
            parameters[Key(20, 22)] = 3000;
            parameters[Key(20, 23)] = 0;
            parameters[Key(23, 8)] = 0x10000000UL + ((ulong)a[2] << 8) + a[3];
            parameters[Key(24, 1)] = 0x0102;
            parameters[Key(24, 2)] = 0x0201;
            parameters[Key(24, 3)] = 0x01;
            parameters[Key(24, 4)] = 0x05;
            parameters[Key(3, 7)] = 0;
            parameters[Key(3, 27)] = 0;

            mac = new byte[] { 0x02, 0x00, a[0], a[1], a[2], a[3] };
            msm_a = (byte[])settings.MsmReadingsA.Clone();
            msm_b = (byte[])settings.MsmReadingsB.Clone();
            ErrorA = settings.MotorErrorA;
            ErrorB = settings.MotorErrorB;
        }

        static int Key(int index, int sub)
        {
            return ((index & 0xFF) << 8) | (sub & 0xFF);
        }

        void Log(string text)
        {
            NodeStubHost.WriteLog("[" + Address + "] " + text);
        }

        //-------------------------------------------
        // 状態 (tests and other tools read it)
        //-------------------------------------------

        /// <summary>Value of parameter (index, sub), or null if it was never written or seeded.</summary>
        public ulong? Parameter(int index, int sub)
        {
            lock (sync)
            {
                ulong v;
                if (parameters.TryGetValue(Key(index, sub), out v)) return v;
                return null;
            }
        }

        /// <summary>File stored through FTP; user "user1", "user2" or any other for the node's own files.</summary>
        public byte[] File(string user, string name)
        {
            lock (sync)
            {
                byte[] f;
                if (files.TryGetValue(Slot(user) + "/" + name, out f)) return f;
                return null;
            }
        }

        /// <summary>Parameter block written by Write_Parameter_All, or null.</summary>
        public byte[] Block(int block)
        {
            lock (sync)
            {
                byte[] b;
                if (blocks.TryGetValue(block, out b)) return b;
                return null;
            }
        }

        /// <summary>Firmware image installed by Binary_Update for the mode, or null.</summary>
        public byte[] Firmware(int mode)
        {
            lock (sync)
            {
                byte[] f;
                if (firmware.TryGetValue(mode, out f)) return f;
                return null;
            }
        }

        /// <summary>D memory byte.</summary>
        public byte D(int address)
        {
            lock (sync) { return mem_d[address]; }
        }

        /// <summary>True while monitor frames are sent.</summary>
        public bool Monitoring
        {
            get { lock (sync) { return monitor_target != null; } }
        }

        /// <summary>Motor A error bits. Setting a non-zero value adds it to the error history.</summary>
        public byte ErrorA
        {
            get { lock (sync) { return error_a; } }
            set { lock (sync) { error_a = value; if (value != 0) AddHistory(1, value); } }
        }

        /// <summary>Motor B error bits. Setting a non-zero value adds it to the error history.</summary>
        public byte ErrorB
        {
            get { lock (sync) { return error_b; } }
            set { lock (sync) { error_b = value; if (value != 0) AddHistory(2, value); } }
        }

        /// <summary>The five MSM readings of motor 1 (A) or 2 (B).</summary>
        public void SetMsmReadings(int motor, byte[] readings)
        {
            lock (sync)
            {
                if (motor == 1) msm_a = (byte[])readings.Clone();
                else msm_b = (byte[])readings.Clone();
            }
        }

        void AddHistory(int motor, byte bits)
        {
            error_history.Add(new byte[] { (byte)motor, bits });
            if (error_history.Count > 100) error_history.RemoveAt(0);
        }

        static string Slot(string user)
        {
            if (user == "user1") return "down";
            if (user == "user2") return "up";
            return "own";
        }

        //-------------------------------------------
        // 起動・停止
        //-------------------------------------------

        internal void Start()
        {
            tcp_listener = new TcpListener(Address, settings.TcpPort);
            tcp_listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            tcp_listener.Start();
            ftp_listener = new TcpListener(Address, FtpPort);
            ftp_listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            ftp_listener.Start();
            discovery_socket = new UdpClient(new IPEndPoint(Address, DiscoveryPort));
            nmt_socket = new UdpClient(new IPEndPoint(Address, NmtPort));

            TcpListener t = tcp_listener, f = ftp_listener;
            UdpClient ds = discovery_socket, ns = nmt_socket;
            NodeStubHost.Run(() => AcceptLoop(t, false));
            NodeStubHost.Run(() => AcceptLoop(f, true));
            NodeStubHost.Run(() => UdpLoop(ds, false));
            NodeStubHost.Run(() => UdpLoop(ns, true));
            Log("listening: tcp " + settings.TcpPort + ", ftp 21, udp 40001/40002");
        }

        internal void Stop()
        {
            MonitorStop();
            try { tcp_listener.Stop(); } catch { }
            try { ftp_listener.Stop(); } catch { }
            try { discovery_socket.Close(); } catch { }
            try { nmt_socket.Close(); } catch { }
            lock (sessions)
            {
                foreach (TcpClient c in sessions)
                {
                    try { c.Close(); } catch { }
                }
                sessions.Clear();
            }
        }

        void AcceptLoop(TcpListener listener, bool ftp)
        {
            while (true)
            {
                TcpClient c;
                try
                {
                    c = listener.AcceptTcpClient();
                }
                catch
                {
                    return;
                }
                lock (sessions) sessions.Add(c);
                NodeStubHost.Run(() =>
                {
                    try
                    {
                        if (ftp) new StubFtpSession(this, c).Run();
                        else TcpSession(c);
                    }
                    catch
                    {
                        // 切断
                    }
                    finally
                    {
                        try { c.Close(); } catch { }
                        lock (sessions) sessions.Remove(c);
                    }
                });
            }
        }

        void UdpLoop(UdpClient socket, bool nmt)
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
                // このノードのアドレスが broadcast アドレスなら全ノードへ
                if (Address.Equals(settings.Broadcast)) NodeStubHost.Broadcast(data, from, nmt);
                else if (nmt) OnNmt(data);
                else OnDiscovery(data, from);
            }
        }

        //-------------------------------------------
        // UDP: discovery, NMT
        //-------------------------------------------

        /// <summary>
        /// FF FF FF FF に20バイトで答える: [0x49][ip(4)][mask(4)][gw(4)][errA][errB][0 x5]
        /// </summary>
        internal void OnDiscovery(byte[] data, IPEndPoint from)
        {
            if (data.Length != 4 || data.Any(b => b != 0xFF)) return;
            if (!IPAddress.IsLoopback(from.Address)) return;
            byte[] reply = new byte[20];
            lock (sync)
            {
                reply[0] = 0x49;
                Array.Copy(Address.GetAddressBytes(), 0, reply, 1, 4);
                Array.Copy(Mask.GetAddressBytes(), 0, reply, 5, 4);
                Array.Copy(Gateway.GetAddressBytes(), 0, reply, 9, 4);
                reply[13] = error_a;
                reply[14] = error_b;
            }
            try
            {
                discovery_socket.Send(reply, reply.Length, from);
            }
            catch (Exception ex)
            {
                Log("discovery reply failed: " + ex.Message);
            }
        }

        /// <summary>
        /// {3, nmt, 0, 0}: 1 Reset (applies pending network parameters, stops monitoring, drops
        /// forces), 2 Start, 3 Stop.
        /// </summary>
        internal void OnNmt(byte[] data)
        {
            if (data.Length < 2 || data[0] != 3) return;
            Log("NMT " + data[1]);
            switch (data[1])
            {
                case 1:
                    MonitorStop();
                    IPAddress[] net;
                    lock (sync)
                    {
                        forces.Clear();
                        NmtState = 0;
                        net = pending_network;
                        pending_network = null;
                    }
                    if (net != null) ApplyNetwork(net);
                    break;
                case 2:
                    lock (sync) NmtState = 1;
                    break;
                case 3:
                    lock (sync) NmtState = 2;
                    break;
            }
        }

        void ApplyNetwork(IPAddress[] net)
        {
            if (net[0].Equals(Address))
            {
                lock (sync) { Mask = net[1]; Gateway = net[2]; }
                return;
            }
            IPAddress old = Address;
            Stop();
            lock (sync)
            {
                Address = net[0];
                Mask = net[1];
                Gateway = net[2];
            }
            try
            {
                Start();
            }
            catch (Exception ex)
            {
                Log("cannot bind the new address (" + ex.Message + "), back to " + old);
                Stop();
                lock (sync) Address = old;
                Start();
            }
        }

        //-------------------------------------------
        // モニタ
        //-------------------------------------------

        void MonitorStart(IPEndPoint target)
        {
            MonitorStop();
            lock (sync)
            {
                monitor_target = target;
                monitor_alive = DateTime.Now;
                monitor_socket = new UdpClient(new IPEndPoint(Address, 0));
                monitor_timer = new Timer(MonitorTick, null, 0, 100);
            }
            Log("monitor to " + target);
        }

        void MonitorStop()
        {
            Timer t;
            UdpClient s;
            lock (sync)
            {
                t = monitor_timer;
                s = monitor_socket;
                monitor_timer = null;
                monitor_socket = null;
                monitor_target = null;
            }
            if (t != null) t.Dispose();
            if (s != null) s.Close();
        }

        void MonitorTick(object state)
        {
            byte[] f3, f4;
            UdpClient s;
            IPEndPoint target;
            lock (sync)
            {
                if (monitor_target == null) return;
                // Start/Check が10秒無ければ止める
                if ((DateTime.Now - monitor_alive).TotalSeconds > 10)
                {
                    NodeStubHost.Run(MonitorStop);
                    return;
                }
                f3 = Data3();
                f4 = Data4();
                s = monitor_socket;
                target = monitor_target;
            }
            try
            {
                s.Send(f3, f3.Length, target);
                s.Send(f4, f4.Length, target);
            }
            catch
            {
                // 次の周期で再送
            }
        }

        static void SetBit(byte[] area, int offset, int bit, bool on)
        {
            if (on) area[offset + bit / 8] |= (byte)(1 << (bit % 8));
            else area[offset + bit / 8] &= (byte)~(1 << (bit % 8));
        }

        /// <summary>
        /// type 3, 734 bytes: X 3-64, Y 100-161, M 200-275, timer enable 300-363, counters
        /// 370-497, PC 500-531, counter enable 540-603, PC enable 610-625, SD 630-729, S 730-733.
        /// </summary>
        byte[] Data3()
        {
            byte[] f = new byte[734];
            f[0] = 3;
            f[1] = (byte)((f.Length - 2) >> 8);
            f[2] = (byte)((f.Length - 2) & 0xFF);
            Array.Copy(mem_x, 0, f, 3, mem_x.Length);
            Array.Copy(mem_y, 0, f, 100, mem_y.Length);
            Array.Copy(mem_m, 0, f, 200, mem_m.Length);
            Array.Copy(mem_t, 0, f, 300, mem_t.Length);
            Array.Copy(mem_c, 0, f, 370, mem_c.Length);
            Array.Copy(mem_pc, 0, f, 500, mem_pc.Length);
            Array.Copy(mem_ce, 0, f, 540, mem_ce.Length);
            Array.Copy(mem_pce, 0, f, 610, mem_pce.Length);
            Array.Copy(mem_sd, 0, f, 630, mem_sd.Length);
            Array.Copy(mem_s, 0, f, 730, mem_s.Length);
            foreach (var force in forces)
            {
                int addr = force.Key.Item2;
                switch (force.Key.Item1)
                {
                    case 0: SetBit(f, 3, addr, force.Value); break;
                    case 1: SetBit(f, 100, addr, force.Value); break;
                    case 2: SetBit(f, 200, addr, force.Value); break;
                    case 4: f[540 + addr] = (byte)(force.Value ? 1 : 0); break;
                    case 5: f[300 + addr] = (byte)(force.Value ? 1 : 0); break;
                }
            }
            return f;
        }

        /// <summary>
        /// type 4, 1003 bytes: D0-D999 from byte 3.
        /// </summary>
        byte[] Data4()
        {
            byte[] f = new byte[3 + mem_d.Length];
            f[0] = 4;
            f[1] = (byte)((f.Length - 2) >> 8);
            f[2] = (byte)((f.Length - 2) & 0xFF);
            Array.Copy(mem_d, 0, f, 3, mem_d.Length);
            foreach (var force in forces.Where(x => x.Key.Item1 == 3))
            {
                SetBit(f, 3 + force.Key.Item2, force.Key.Item3, force.Value);
            }
            return f;
        }

        //-------------------------------------------
        // TCP
        //-------------------------------------------

        static byte[] ReadFull(NetworkStream s, int len)
        {
            byte[] buf = new byte[len];
            int pos = 0;
            while (pos < len)
            {
                int n = s.Read(buf, pos, len - pos);
                if (n <= 0) return null;
                pos += n;
            }
            return buf;
        }

        void TcpSession(TcpClient c)
        {
            c.NoDelay = true;
            NetworkStream s = c.GetStream();
            while (true)
            {
                byte[] head = ReadFull(s, 4);
                if (head == null) return;
                byte[] payload = ReadFull(s, (head[2] << 8) + head[3]);
                if (payload == null) return;
                byte[] reply;
                int status = Handle(head[0], head[1], payload, out reply);
                if (reply == null) reply = new byte[0];
                Log(string.Format("tcp 0x{0:X2} sub {1} len {2} -> status {3}, {4} bytes", head[0], head[1], payload.Length, status, reply.Length));
                byte[] frame = new byte[4 + reply.Length];
                frame[0] = (byte)status;
                frame[1] = head[1];
                frame[2] = (byte)(reply.Length >> 8);
                frame[3] = (byte)(reply.Length & 0xFF);
                Array.Copy(reply, 0, frame, 4, reply.Length);
                s.Write(frame, 0, frame.Length);
            }
        }

        const int OK = 0;
        const int NG = 1;
        const int Unknown = 2;

        static ulong ReadBE(byte[] b, int offset, int len)
        {
            ulong v = 0;
            for (int i = 0; i < len; i++) v = (v << 8) | b[offset + i];
            return v;
        }

        static byte[] BE(ulong v, int len)
        {
            byte[] b = new byte[len];
            for (int i = 0; i < len; i++) b[i] = (byte)(v >> (8 * (len - 1 - i)));
            return b;
        }

        /// <summary>
        /// 1要求を処理し status を返す (0 OK, 1 NG, 2 unknown command)。
        /// </summary>
        int Handle(int code, int sub, byte[] p, out byte[] reply)
        {
            reply = null;
            if (code == 0x0B) return Msm(sub, out reply);
            lock (sync)
            {
                switch (code)
                {
                    case 0x10: // Read_Parameter_Single [idx, sub, len]
                        {
                            if (p.Length != 3 || p[2] < 1 || p[2] > 8) return NG;
                            ulong v;
                            if (!parameters.TryGetValue(Key(p[0], p[1]), out v)) return NG;
                            reply = BE(v, p[2]);
                            return OK;
                        }
                    case 0x11: // Write_Parameter_Single [idx, sub, len, value]
                        {
                            if (p.Length < 4 || p[2] < 1 || p[2] > 8 || p.Length != 3 + p[2]) return NG;
                            ulong v = ReadBE(p, 3, p[2]);
                            parameters[Key(p[0], p[1])] = v;
                            // モータエラーのクリア
                            if (p[0] == 25 && p[1] == 1 && v == 1) error_a = 0;
                            if (p[0] == 25 && p[1] == 2 && v == 1) error_b = 0;
                            return OK;
                        }
                    case 0x12: // Write_Parameter_All (sub = block)
                        if (!new[] { 3, 4, 5, 6, 8, 9 }.Contains(sub)) return NG;
                        blocks[sub] = p;
                        return OK;
                    case 0x13: // Property_Remove (0 down, 1 up)
                        if (sub > 1) return NG;
                        foreach (int b in sub == 0 ? new[] { 3, 4, 8 } : new[] { 5, 6, 9 }) blocks.Remove(b);
                        return OK;
                    case 0x20: // Monitor_Start [ip(4), port(2)]
                        {
                            if (p.Length != 4 && p.Length != 6) return NG;
                            IPAddress pc = new IPAddress(new byte[] { p[0], p[1], p[2], p[3] });
                            // ループバック以外には送らない
                            if (!IPAddress.IsLoopback(pc)) return NG;
                            int port = p.Length == 6 ? (p[4] << 8) + p[5] : settings.MonitorPort;
                            MonitorStart(new IPEndPoint(pc, port));
                            return OK;
                        }
                    case 0x21: // Monitor_Stop
                        MonitorStop();
                        return OK;
                    case 0x22: // Monitor_Connect_Check
                        if (monitor_target == null) return NG;
                        monitor_alive = DateTime.Now;
                        return OK;
                    case 0x23: // Force_Monitor_Setting (sub 1 set, 0 release) [kind, addr(2), bit, on]
                        {
                            if (p.Length != 5 || sub > 1) return NG;
                            int kind = p[0], addr = (p[1] << 8) + p[2], bit = p[3];
                            if (!ForceRange(kind, addr, bit)) return NG;
                            if (kind != 3) bit = 0;
                            var key = Tuple.Create(kind, addr, bit);
                            if (sub == 1) forces[key] = p[4] != 0;
                            else forces.Remove(key);
                            return OK;
                        }
                    case 0x24: // Force_Write_Value [addr(2), value]
                        {
                            if (p.Length != 3) return NG;
                            int addr = (p[0] << 8) + p[1];
                            if (addr >= mem_d.Length) return NG;
                            mem_d[addr] = p[2];
                            return OK;
                        }
                    case 0x30: // Logic_SumCheck (0 down, 1 up)
                        {
                            if (sub > 1) return NG;
                            byte[] f;
                            if (!files.TryGetValue((sub == 0 ? "down" : "up") + "/logic", out f)) return NG;
                            return SumCheck(f) ? OK : NG;
                        }
                    case 0x31: // Logic_Remove (0 down, 1 up)
                        if (sub > 1) return NG;
                        files.Remove((sub == 0 ? "down" : "up") + "/logic");
                        return OK;
                    case 0x40: // Read_Heder_Information
                        {
                            byte[] f;
                            if (files.TryGetValue("own/logic", out f) && f.Length >= 32) reply = f.Take(32).ToArray();
                            return OK;
                        }
                    case 0x41: // Read_MAC_Address
                        reply = (byte[])mac.Clone();
                        return OK;
                    case 0x42: // Read_Zip_Information → size(4) + header(32)
                        {
                            if (backup_name == null) return OK;
                            byte[] zip = files["own/" + backup_name];
                            List<byte> r = new List<byte>(BE((ulong)zip.Length, 4));
                            r.AddRange(BackupHeader());
                            reply = r.ToArray();
                            return OK;
                        }
                    case 0x43: // Read_Zip [block(2)] → 506 bytes
                        {
                            if (p.Length != 2 || backup_name == null) return NG;
                            byte[] zip = files["own/" + backup_name];
                            int start = ((p[0] << 8) + p[1]) * 506;
                            if (start >= zip.Length) return NG;
                            reply = zip.Skip(start).Take(506).ToArray();
                            return OK;
                        }
                    case 0x44: // Clear_Error_History
                        error_history.Clear();
                        return OK;
                    case 0x45: // Write_Network_Parameter [ip(4), mask(4), gw(4)]
                        {
                            if (p.Length != 12) return NG;
                            IPAddress ip = new IPAddress(p.Take(4).ToArray());
                            // ループバック以外のアドレスにはならない
                            if (!IPAddress.IsLoopback(ip)) return NG;
                            pending_network = new IPAddress[] { ip, new IPAddress(p.Skip(4).Take(4).ToArray()), new IPAddress(p.Skip(8).Take(4).ToArray()) };
                            return OK;
                        }
                    case 0x46: // Read_Error_History → [motor][bits] per entry, oldest first
                        reply = error_history.SelectMany(e => e).ToArray();
                        return OK;
                    case 0x50:
                    case 0x51:
                    case 0x52:
                    case 0x53:
                    case 0x54:
                    case 0x55:
                        return FirmwareStep(code, sub, p);
                    default:
                        return Unknown;
                }
            }
        }

        bool ForceRange(int kind, int addr, int bit)
        {
            switch (kind)
            {
                case 0: return addr < mem_x.Length * 8;
                case 1: return addr < mem_y.Length * 8;
                case 2: return addr < mem_m.Length * 8;
                case 3: return addr < mem_d.Length && bit < 8;
                case 4: return addr < mem_ce.Length;
                case 5: return addr < mem_t.Length;
            }
            return false;
        }

        /// <summary>
        /// .bin = 32-byte header + body: header[5] == Σbody & 0xFF, header[6..7] == body/6 steps.
        /// </summary>
        static bool SumCheck(byte[] bin)
        {
            if (bin.Length < 32) return false;
            int body = bin.Length - 32;
            if (body % 6 != 0) return false;
            ulong sum = 0;
            for (int i = 32; i < bin.Length; i++) sum += bin[i];
            return bin[5] == (byte)(sum & 0xFF) && ((bin[6] << 8) + bin[7]) == ((body / 6) & 0xFFFF);
        }

        /// <summary>
        /// Header of the backup: its stored name, and the build time of the node's logic when
        /// that logic has the same name, otherwise the time the backup was stored.
        /// </summary>
        byte[] BackupHeader()
        {
            byte[] h = new byte[32];
            for (int i = 8; i < 32; i++) h[i] = 0x20;
            string name = backup_name.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) ? backup_name.Substring(0, backup_name.Length - 4) : backup_name;
            byte[] n = Encoding.ASCII.GetBytes(name);
            Array.Copy(n, 0, h, 8, Math.Min(24, n.Length));
            byte[] logic;
            if (files.TryGetValue("own/logic", out logic) && logic.Length >= 32
                && Encoding.ASCII.GetString(logic, 8, 24).Trim() == name)
            {
                Array.Copy(logic, 0, h, 0, 4);
            }
            else
            {
                DateTime d = backup_time;
                int date = ((d.Year - 2000) << 9) + (d.Month << 5) + d.Day;
                int time = (d.Hour << 11) + (d.Minute << 5) + d.Second / 2;
                h[0] = (byte)(date >> 8);
                h[1] = (byte)date;
                h[2] = (byte)(time >> 8);
                h[3] = (byte)time;
            }
            return h;
        }

        /// <summary>
        /// mode (0x50) → remove (0x51) → info size+sum (0x52) → blocks 1..n of 512 bytes, the last
        /// shorter (0x53) → complete checks size and sum (0x54) → update installs the image (0x55).
        /// </summary>
        int FirmwareStep(int code, int mode, byte[] p)
        {
            if (mode != 1 && mode != 2) return NG;
            if (code != 0x50 && mode != fw_mode) return NG;
            switch (code)
            {
                case 0x50:
                    fw_mode = mode;
                    fw_stage = FwStage.Mode;
                    return OK;
                case 0x51:
                    if (fw_stage == FwStage.None) return NG;
                    fw_buffer = new List<byte>();
                    fw_stage = FwStage.Removed;
                    return OK;
                case 0x52:
                    if (fw_stage != FwStage.Removed || p.Length != 8) return NG;
                    fw_size = (int)ReadBE(p, 0, 4);
                    fw_sum = (uint)ReadBE(p, 4, 4);
                    fw_next_block = 1;
                    fw_buffer = new List<byte>();
                    fw_stage = FwStage.Info;
                    return OK;
                case 0x53:
                    {
                        if (fw_stage != FwStage.Info || p.Length < 3) return NG;
                        int block = (p[0] << 8) + p[1];
                        int len = p.Length - 2;
                        if (block != fw_next_block || len > 512) return NG;
                        // 最後のブロックだけ短くてよい
                        if (fw_buffer.Count + len > fw_size) return NG;
                        if (len < 512 && fw_buffer.Count + len != fw_size) return NG;
                        fw_buffer.AddRange(p.Skip(2));
                        fw_next_block++;
                        return OK;
                    }
                case 0x54:
                    {
                        if (fw_stage != FwStage.Info || fw_buffer.Count != fw_size) return NG;
                        uint sum = 0;
                        foreach (byte b in fw_buffer) sum += b;
                        if (sum != fw_sum) return NG;
                        fw_stage = FwStage.Complete;
                        return OK;
                    }
                case 0x55:
                    if (fw_stage != FwStage.Complete) return NG;
                    firmware[mode] = fw_buffer.ToArray();
                    fw_stage = FwStage.None;
                    fw_mode = 0;
                    return OK;
            }
            return NG;
        }

        /// <summary>
        /// MSM test of motor 1 (A) or 2 (B): NG [1,motor,0,0] unless (21,motor) was written 1,
        /// otherwise after a second [0,motor,0,5,r1..r5].
        /// </summary>
        int Msm(int motor, out byte[] reply)
        {
            reply = null;
            if (motor != 1 && motor != 2) return NG;
            ulong enable;
            lock (sync)
            {
                if (!parameters.TryGetValue(Key(21, motor), out enable) || enable != 1) return NG;
            }
            Thread.Sleep(1000);
            lock (sync)
            {
                reply = (byte[])(motor == 1 ? msm_a : msm_b).Clone();
            }
            return OK;
        }

        //-------------------------------------------
        // FTP から
        //-------------------------------------------

        internal void StoreFile(string user, string name, byte[] data)
        {
            lock (sync)
            {
                string slot = Slot(user);
                files[slot + "/" + name] = data;
                if (slot == "own" && name != "logic")
                {
                    backup_name = name;
                    backup_time = DateTime.Now;
                }
            }
            Log("stored " + Slot(user) + "/" + name + " (" + data.Length + " bytes)");
        }

        internal byte[] LoadFile(string user, string name)
        {
            return File(user, name);
        }
    }
}
