using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LDProgrammer
{
    /// <summary>
    /// ノードとのTCP通信。フレームは要求・応答とも [code][sub][len_hi][len_lo][payload]。
    /// The constructor does not connect, no method throws, and every method returns false (or
    /// null) when not connected. In a response, code is the status (0 OK, 1 NG, 2 unknown
    /// command) and sub echoes the request's sub.
    /// </summary>
    /// <remarks>
    /// Commands (request payload → response payload):
    /// 0x0B MSM test, raw through Send (sub motor) → 5 readings;
    /// 0x10 read parameter [idx, sub, len] → value, len bytes big-endian;
    /// 0x11 write parameter [idx, sub, len, value big-endian];
    /// 0x12 write parameter block (sub block) [data]; 0x13 remove neighbour parameters (sub 0 down, 1 up);
    /// 0x20 monitor start [PC IPv4(4), port(2)]; 0x21 monitor stop; 0x22 monitor check [timeout(2)];
    /// 0x23 force (sub 1 set, 0 release) [kind, addr(2), bit, on]; 0x24 write D [addr(2), value];
    /// 0x30 logic sum check, 0x31 logic remove (sub 0 down, 1 up);
    /// 0x40 logic header → 32 bytes (empty = no logic); 0x41 MAC → 6 bytes;
    /// 0x42 backup zip information → size(4) + 32-byte header; 0x43 backup zip block [block(2)] → ≤506 bytes;
    /// 0x44 clear error history; 0x45 network parameters [ip(4), mask(4), gw(4)];
    /// 0x46 error history → entries (see Read_Error_History);
    /// 0x50..0x55 firmware mode / remove / info [size(4), sum(4)] / block [no(2), data] / complete / update (sub mode).
    /// </remarks>
    public class clstcp_com : IDisposable
    {
        /// <summary>
        /// 強制設定のデバイス種別 (clsLine の label_kind と同じ番号)
        /// </summary>
        public static class DeviceCode
        {
            public const int X = 0;
            public const int Y = 1;
            public const int M = 2;
            public const int D = 3;
            public const int C = 4;
            public const int T = 5;
        }

        /// <summary>
        /// Send の応答フレーム全体 (ヘッダ込み) を通知する
        /// </summary>
        public event Action<byte[]> OnRecv;

        //接続先
        string ip_address;
        TcpClient client = null;
        NetworkStream stream = null;
        readonly object sync = new object();

        //応答待ち時間(ms)
        const int ConnectTimeout = 2000;
        const int ReplyTimeout = 3000;
        const int RawReplyTimeout = 20000;

        public clstcp_com(string ip)
        {
            ip_address = ip;
        }

        /// <summary>
        /// 接続する。毎回新しいソケットを作る。接続できなければ false。
        /// </summary>
        public bool Connect()
        {
            Closed();
            TcpClient c = null;
            try
            {
                c = new TcpClient(AddressFamily.InterNetwork);
                IAsyncResult ar = c.BeginConnect(IPAddress.Parse(ip_address), clsNetConfig.DeviceTcpPort, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(ConnectTimeout))
                {
                    c.Close();
                    return false;
                }
                c.EndConnect(ar);
                c.NoDelay = true;
                c.SendTimeout = ReplyTimeout;
                lock (sync)
                {
                    client = c;
                    stream = c.GetStream();
                }
                return true;
            }
            catch
            {
                if (c != null) c.Close();
                return false;
            }
        }

        /// <summary>
        /// 切断する。何度呼んでもよい。
        /// </summary>
        public void Closed()
        {
            TcpClient c = client;
            client = null;
            stream = null;
            if (c != null)
            {
                try { c.Close(); } catch { }
            }
        }

        public void Dispose()
        {
            Closed();
        }

        //-------------------------------------------
        // 送受信
        //-------------------------------------------

        /// <summary>
        /// 1フレーム書き込む。失敗したら切断して false。
        /// </summary>
        bool WriteFrame(NetworkStream s, int code, int sub, byte[] payload)
        {
            if (payload == null) payload = new byte[0];
            byte[] frame = new byte[4 + payload.Length];
            frame[0] = (byte)code;
            frame[1] = (byte)sub;
            frame[2] = (byte)((payload.Length >> 8) & 0xFF);
            frame[3] = (byte)(payload.Length & 0xFF);
            Array.Copy(payload, 0, frame, 4, payload.Length);
            s.Write(frame, 0, frame.Length);
            return true;
        }

        /// <summary>
        /// 1フレーム読む (ヘッダ込み)。
        /// </summary>
        byte[] ReadFrame(TcpClient c, NetworkStream s, int timeout)
        {
            c.ReceiveTimeout = timeout;
            byte[] head = ReadFull(s, 4);
            int len = (head[2] << 8) + head[3];
            byte[] frame = new byte[4 + len];
            Array.Copy(head, frame, 4);
            Array.Copy(ReadFull(s, len), 0, frame, 4, len);
            return frame;
        }

        static byte[] ReadFull(NetworkStream s, int len)
        {
            byte[] buf = new byte[len];
            int pos = 0;
            while (pos < len)
            {
                int n = s.Read(buf, pos, len - pos);
                if (n <= 0) throw new System.IO.IOException("closed");
                pos += n;
            }
            return buf;
        }

        /// <summary>
        /// 要求を送り応答を待つ。status が 0 なら true、reply に応答ペイロード。
        /// </summary>
        bool Transact(int code, int sub, byte[] payload, out byte[] reply)
        {
            reply = null;
            lock (sync)
            {
                TcpClient c = client;
                NetworkStream s = stream;
                if (c == null || s == null) return false;
                try
                {
                    WriteFrame(s, code, sub, payload);
                    byte[] frame = ReadFrame(c, s, ReplyTimeout);
                    reply = new byte[frame.Length - 4];
                    Array.Copy(frame, 4, reply, 0, reply.Length);
                    return frame[0] == 0;
                }
                catch
                {
                    Closed();
                    return false;
                }
            }
        }

        bool Transact(int code, int sub, byte[] payload)
        {
            byte[] reply;
            return Transact(code, sub, payload, out reply);
        }

        /// <summary>
        /// 生フレームを送る。応答は別スレッドで1フレーム読み OnRecv で通知する。
        /// </summary>
        public void Send(byte[] frame)
        {
            lock (sync)
            {
                TcpClient c = client;
                NetworkStream s = stream;
                if (c == null || s == null || frame == null) return;
                try
                {
                    s.Write(frame, 0, frame.Length);
                }
                catch
                {
                    Closed();
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate
                {
                    byte[] r = null;
                    lock (sync)
                    {
                        try
                        {
                            r = ReadFrame(c, s, RawReplyTimeout);
                        }
                        catch
                        {
                            r = null;
                        }
                    }
                    Action<byte[]> h = OnRecv;
                    if (r != null && h != null) h(r);
                });
            }
        }

        static byte[] BigEndian(ulong v, int len)
        {
            byte[] b = new byte[len];
            for (int i = 0; i < len; i++)
            {
                b[i] = (byte)((v >> (8 * (len - 1 - i))) & 0xFF);
            }
            return b;
        }

        static byte[] IPv4(string ip)
        {
            IPAddress a = IPAddress.Parse(ip);
            if (a.AddressFamily != AddressFamily.InterNetwork) throw new FormatException(ip);
            return a.GetAddressBytes();
        }

        //-------------------------------------------
        // パラメータ
        //-------------------------------------------

        /// <summary>
        /// パラメータ (index, sub) を len バイト読む
        /// </summary>
        public bool Read_Parameter_Single(int index, int sub, int len, out ulong v)
        {
            v = 0;
            byte[] reply;
            if (!Transact(0x10, 0, new byte[] { (byte)index, (byte)sub, (byte)len }, out reply)) return false;
            foreach (byte b in reply)
            {
                v = (v << 8) | b;
            }
            return true;
        }

        /// <summary>
        /// パラメータ (index, sub) に len バイト書く
        /// </summary>
        public bool Write_Parameter_Single(int index, int sub, int len, ulong v)
        {
            byte[] payload = new byte[3 + len];
            payload[0] = (byte)index;
            payload[1] = (byte)sub;
            payload[2] = (byte)len;
            Array.Copy(BigEndian(v, len), 0, payload, 3, len);
            return Transact(0x11, 0, payload);
        }

        /// <summary>
        /// 隣接ノードのパラメータブロック (3,4,8 = 下流, 5,6,9 = 上流) を書く
        /// </summary>
        public bool Write_Parameter_All(int block, byte[] data)
        {
            return Transact(0x12, block, data);
        }

        public bool Property_Remove_down()
        {
            return Transact(0x13, 0, null);
        }

        public bool Property_Remove_up()
        {
            return Transact(0x13, 1, null);
        }

        //-------------------------------------------
        // モニタ
        //-------------------------------------------

        /// <summary>
        /// pcIp:MonitorUdpPort へのモニタデータ送信を開始させる
        /// </summary>
        public bool Monitor_Start(string pcIp)
        {
            byte[] payload = new byte[6];
            try
            {
                Array.Copy(IPv4(pcIp), payload, 4);
            }
            catch
            {
                return false;
            }
            int port = clsNetConfig.MonitorUdpPort;
            payload[4] = (byte)((port >> 8) & 0xFF);
            payload[5] = (byte)(port & 0xFF);
            return Transact(0x20, 0, payload);
        }

        public bool Monitor_Stop()
        {
            return Transact(0x21, 0, null);
        }

        public bool Monitor_Connect_Check(int timeout)
        {
            return Transact(0x22, 0, BigEndian((ulong)timeout, 2));
        }

        /// <summary>
        /// 強制ON/OFF (force=true) または強制解除 (force=false)。bit は D のビット位置 (-1 は 0 と同じ)。
        /// </summary>
        public bool Force_Monitor_Setting(bool force, int device, int address, int bit, bool on)
        {
            return Transact(0x23, force ? 1 : 0, new byte[] { (byte)device, (byte)((address >> 8) & 0xFF), (byte)(address & 0xFF), (byte)(bit > 0 ? bit : 0), (byte)(on ? 1 : 0) });
        }

        /// <summary>
        /// D[address] に値を書く
        /// </summary>
        public bool Force_Write_Value(int address, byte value)
        {
            return Transact(0x24, 0, new byte[] { (byte)((address >> 8) & 0xFF), (byte)(address & 0xFF), value });
        }

        //-------------------------------------------
        // 隣接ノードのロジック
        //-------------------------------------------

        public bool Logic_SumCheck_down()
        {
            return Transact(0x30, 0, null);
        }

        public bool Logic_SumCheck_up()
        {
            return Transact(0x30, 1, null);
        }

        public bool Logic_Remove_down()
        {
            return Transact(0x31, 0, null);
        }

        public bool Logic_Remove_up()
        {
            return Transact(0x31, 1, null);
        }

        //-------------------------------------------
        // 情報
        //-------------------------------------------

        /// <summary>
        /// ノードのロジック (.bin) のヘッダからロジック名とビルド時刻を読む。ロジックが無ければ name は ""。
        /// </summary>
        public bool Read_Heder_Information(out string name, out DateTime built)
        {
            name = "";
            built = DateTime.MinValue;
            byte[] reply;
            if (!Transact(0x40, 0, null, out reply)) return false;
            if (reply.Length < 32) return true;
            try
            {
                name = CConvertBinary.BinaryHeaderToNemonics(reply, out built);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Read_MAC_Address(out byte[] mac)
        {
            mac = new byte[0];
            byte[] reply;
            if (!Transact(0x41, 0, null, out reply)) return false;
            mac = reply;
            return true;
        }

        /// <summary>
        /// バックアップzipの名前・ビルド時刻・サイズを読む。バックアップが無ければ file は ""。
        /// </summary>
        public bool Read_Zip_Information(out string file, out DateTime built, out int size)
        {
            file = "";
            built = DateTime.MinValue;
            size = 0;
            byte[] reply;
            if (!Transact(0x42, 0, null, out reply)) return false;
            if (reply.Length < 4 + 32) return true;
            try
            {
                byte[] header = new byte[32];
                Array.Copy(reply, 4, header, 0, 32);
                file = CConvertBinary.BinaryHeaderToNemonics(header, out built);
                size = (reply[0] << 24) + (reply[1] << 16) + (reply[2] << 8) + reply[3];
                return true;
            }
            catch
            {
                file = "";
                return false;
            }
        }

        /// <summary>
        /// バックアップzipの block 番目 (506バイト単位) を読む。失敗は null。
        /// </summary>
        public byte[] Read_Zip(short block)
        {
            byte[] reply;
            if (!Transact(0x43, 0, BigEndian((ulong)(ushort)block, 2), out reply)) return null;
            return reply;
        }

        public bool Clear_Error_History()
        {
            return Transact(0x44, 0, null);
        }

        /// <summary>
        /// エラー履歴を読む。history は2バイトずつ古い順: [motor (1 = A, 2 = B)][error bits]。
        /// error bits は discovery 応答の 13/14 バイト目と同じ
        /// (1 UnderVoltage/BackEMF, 2 MPort, 4 MThermal, 8 PCB, 16 Lock, 32 Disconnected, 64 Jam, 128 Stimer)。
        /// </summary>
        public bool Read_Error_History(out byte[] history)
        {
            history = new byte[0];
            byte[] reply;
            if (!Transact(0x46, 0, null, out reply)) return false;
            history = reply;
            return true;
        }

        /// <summary>
        /// IPアドレス・サブネットマスク・ゲートウェイを書く。ノードは次の NMT Reset で適用する。
        /// </summary>
        public bool Write_Network_Parameter(string ip, string mask, string gw)
        {
            byte[] payload = new byte[12];
            try
            {
                Array.Copy(IPv4(ip), 0, payload, 0, 4);
                Array.Copy(IPv4(mask), 0, payload, 4, 4);
                Array.Copy(IPv4(gw), 0, payload, 8, 4);
            }
            catch
            {
                return false;
            }
            return Transact(0x45, 0, payload);
        }

        //-------------------------------------------
        // ファームウェア更新
        //-------------------------------------------

        public bool Change_Firmware_Mode(byte mode)
        {
            return Transact(0x50, mode, null);
        }

        public bool Remove_Firmware_Data(byte mode)
        {
            return Transact(0x51, mode, null);
        }

        /// <summary>
        /// イメージのサイズと32bitの単純和を送る
        /// </summary>
        public bool Send_Binary_Info(byte mode, byte[] image)
        {
            if (image == null) return false;
            uint sum = 0;
            foreach (byte b in image)
            {
                sum += b;
            }
            byte[] payload = new byte[8];
            Array.Copy(BigEndian((ulong)image.Length, 4), 0, payload, 0, 4);
            Array.Copy(BigEndian(sum, 4), 0, payload, 4, 4);
            return Transact(0x52, mode, payload);
        }

        /// <summary>
        /// block 番目 (1から) のデータを送る
        /// </summary>
        public bool Write_Binary_Data(byte mode, byte[] data, int block)
        {
            if (data == null) return false;
            byte[] payload = new byte[2 + data.Length];
            payload[0] = (byte)((block >> 8) & 0xFF);
            payload[1] = (byte)(block & 0xFF);
            Array.Copy(data, 0, payload, 2, data.Length);
            return Transact(0x53, mode, payload);
        }

        public bool Binary_Send_Complete(byte mode)
        {
            return Transact(0x54, mode, null);
        }

        public bool Binary_Update(byte mode)
        {
            return Transact(0x55, mode, null);
        }
    }
}
