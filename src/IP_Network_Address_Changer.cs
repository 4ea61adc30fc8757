/*
 * Static helpers and a UDP transport for exchanging byte frames with devices on the local network.
 * clsTool packs integers into big-endian bytes on a MemoryStream, splits received buffers, checks
 * discovery replies against fixed ASCII prefixes, and lists the command codes sent as a frame's
 * first byte. CNetworkState keeps process-wide sorted lists keyed by string. CUdpComm binds a
 * UdpClient and runs a receive chain: each completed receive is ended, filtered by the Discovery
 * flag and a length read from bytes 1 and 2, passed to OnRcv, and a new receive is begun. Send or
 * a Start overload must run first so that Send_Only and the multicast methods have a client.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using LDProgrammer;

namespace LDProgrammer
{
    internal class clsTool
    {
        /// <summary>
        /// Each prefix is 14 ASCII bytes; the GWM value ends in two spaces to keep that length. The
        /// AnalyzeDiscovery methods compare the first 14 bytes of a reply against these.
        /// </summary>
        public const string DISCOVERYACK1 = "VELMELOR GD-01";
		public const string DISCOVERYACK2 = "VELMELOR GD-02";
        public const string DISCOVERYACK3 = "VELMELOR GD-03";
        public const string DISCOVERYACKGWM = "VELMELOR GWM  ";
        
        /// <summary>
        /// Both bounds are inclusive: with MaxValue 10 and MinValue 0, a CheckValue of 10 gives
        /// true and 11 gives false. If MinValue exceeds MaxValue, no value passes.
        /// </summary>
        public static Boolean CheckThresholdValue(int MaxValue, int MinValue, int CheckValue)
        {
            if (CheckValue > MaxValue || CheckValue < MinValue)
            {
                return false;
            }
            return true;
        }
        /* ｗｓｅｅｄのRPM計算方法 */
        /* return RPM(RPM)        */
        /* param fSpeed(m/s)      */
        /* param SlowDown(ratio)  */
        /* param nPype(mm)        */
        public static int CalucurateRPM(float fSpeed, float SlowDown,int nPype)
        {
            // Convert.ToInt32 rounds to the nearest integer, and halves go to the even neighbour.
            // Example: fSpeed 1, SlowDown 10, nPype 100 gives 10 / 3.14 / 100 * 1000 = 31.85,
            // which becomes 32. An nPype of 0 makes the double infinite, and the conversion throws
            // OverflowException.
            return Convert.ToInt32((fSpeed * SlowDown / 3.14 / nPype) * 1000);
        }

        /* ｍｄｅｃのRPM計算方法 */
        /* return RPM(RPM)        */
        /* param fSpeed(m/s)      */
        /* param SlowDown(ratio)  */
        public static int CalcurateRPM(float fSpeed, float SlowDown)
        {
            // Same formula without the pipe divisor or the factor 1000. Example: fSpeed 2,
            // SlowDown 5 gives 10 / 3.14 = 3.18, which becomes 3.
            return Convert.ToInt32(fSpeed * SlowDown / 3.14);
        }
        /* convert from meter to inch */
        public static double ConvertInchFromMeter(int nMeter)
        {
            // 25.4 is the number of millimetres in an inch, so an argument of 254 returns 10.0.
            return nMeter / 25.4;
        }
        /* convert from meter to feet */
        public static double ConvertFeetFromMeter(int nMeter)
        {
            // 304.8 is the number of millimetres in a foot, so 3048 returns 10.0.
            return nMeter/304.8;
        }
        /* convert LitleEndian to BigEndian */
        public static byte[] ReturnBigEndian(byte[] bData, int nOffset, int nLength)
        {
            // The slice bData[nOffset, nOffset+nLength) is copied out through the stream,
            // reversed, and written back into the caller's array, which is also returned. Bytes
            // outside the slice stay as they were. Example: {1,2,3,4} with offset 1 and length 2
            // becomes {1,3,2,4}.
            MemoryStream ms = new MemoryStream();
            ms.Write(bData, nOffset, nLength);
            byte[] buf = ms.ToArray();
            Array.Reverse(buf);
            for (int i = nOffset; i < nLength + nOffset; i++)
            {
                bData[i] = buf[i - nOffset];
            }
            return(bData);
        }
        /* Combソートアルゴリズム */
        /* 機能：データを配列の先頭から（昇順に）並び替えを行う */
        /* 引数：nSortData(ソート対象配列)　nMaxEntry（ソート配列の要素数） */
        public static void CombSort(ref int[] nSortData, int nMaxEntry)
        {
            long gap;
            bool swapped;
            bool End_Switch = true;
            long itr_num_max;
            long itr_num; // ループカウンタ
            long i, comp, sort, nTmp;

            // The first nMaxEntry elements are sorted. The largest index compared is
            // itr_num_max-2, which equals nMaxEntry-1, so the array needs at least nMaxEntry
            // elements. With nMaxEntry 0 the loop makes no comparison and ends after one pass.
            long MAX_Entry = nMaxEntry;
            long MIN_Entry = 0;

            itr_num_max = MAX_Entry - MIN_Entry + 1;
            gap = itr_num_max;

            do
            {
                // 1.3の割合で間隔を変える
                gap = Convert.ToInt32((gap * 10 + 3) / 13);

                // A gap of 9 or 10 is raised to 11, so the sequence continues 8, 6, 4, 3, 2, 1.
                // For example, nMaxEntry 12 starts at 13, which gives 10, which becomes 11.
                if ((gap == 9) || (gap == 10))
                {
                    gap = 11;
                }

                // 初期化
                swapped = false;

                // The pass compares indexes up to itr_num_max-gap-2, each with the element gap places
                // later.
                for (i = itr_num_max - gap - 1, itr_num = MIN_Entry; itr_num < i; ++itr_num)
                {
                    // When the first element is 0, the pass stops with swapped false and gap 1, so
                    // the do loop ends after this pass.
                    if(nSortData[MIN_Entry] == 0)
                    {
                        swapped = false;
                        gap = 1;
                        break;
                    }
                    comp = itr_num + gap;
                    // 比較して小さい方を 配列の先頭に移動する
                    if (nSortData[itr_num] > nSortData[comp])
                    {
                        nTmp = nSortData[comp];
                        nSortData[comp] = nSortData[itr_num];
                        // nTmp is a long, but it only ever holds a value read from the int array,
                        // so the conversion back cannot overflow.
                        nSortData[itr_num] = Convert.ToInt32(nTmp);
                        swapped = true;
                    }
                }

                // The sort ends only after a pass at gap 1 that made no swap. Passes at larger
                // gaps keep going even when nothing moved.
                if (swapped == false)
                {
                    if (gap == 1)
                    {
                        End_Switch = false;
                    }
                }

            } while (End_Switch == true);
        }

        /* MemoryStreamにINT32でデータを追加する */
        /* return ms */
        public static byte[] AddMemoryStream(ref MemoryStream ms, int nData, int offset, int length)
        {
            // BitConverter gives the bytes in host order. The code takes length bytes from offset,
            // reverses them when there is more than one, and appends them to ms. On a
            // little-endian host, 0x12345678 with offset 0 and length 4 appends 12 34 56 78, and
            // length 2 appends 56 78. The return value is the whole stream content, not only the
            // bytes appended here. An offset+length above 4 makes Write throw.
            byte[] nData_buf = BitConverter.GetBytes(nData);
            MemoryStream ms_temp = new MemoryStream();
            ms_temp.Write(nData_buf, offset, length);
            nData_buf = ms_temp.ToArray();
            if (length > 1)
            {
                nData_buf = ReturnBigEndian(nData_buf, 0, length);
            }
            ms.Write(nData_buf, 0, length);
            nData_buf = ms.ToArray();
            return (nData_buf);
        }
        /* MemoryStreamにint64でデータを追加する */
        /* return ms */
        public static byte[] AddMemoryStream(ref MemoryStream ms, Int64 nData, int offset, int length)
        {
            // Same packing for an 8-byte value. For example, length 6 with offset 0 on a
            // little-endian host appends the low six bytes, most significant first.
            byte[] nData_buf = BitConverter.GetBytes(nData);
            MemoryStream ms_temp = new MemoryStream();
            ms_temp.Write(nData_buf, offset, length);
            nData_buf = ms_temp.ToArray();
            if (length > 1)
            {
                nData_buf = ReturnBigEndian(nData_buf, 0, length);
            }
            ms.Write(nData_buf, 0, length);
            nData_buf = ms.ToArray();
            return (nData_buf);
        }
        /* MemoryStreamにUINT32でデータを追加する */
        /* return ms */
        public static byte[] AddMemoryStream(ref MemoryStream ms, UInt32 nData, int offset, int length)
        {
            // Same packing for an unsigned 4-byte value. This overload also disposes its temporary
            // stream.
            byte[] nData_buf = BitConverter.GetBytes(nData);
            MemoryStream ms_temp = new MemoryStream();
            ms_temp.Write(nData_buf, offset, length);
            nData_buf = ms_temp.ToArray();
            if (length > 1)
            {
                nData_buf = ReturnBigEndian(nData_buf, 0, length);
            }
            ms.Write(nData_buf, 0, length);
            nData_buf = ms.ToArray();
            ms_temp.Close();
            ms_temp.Dispose();
            return (nData_buf);
        }
        /* MemoryStreamにホストIDを追加する */
        /* return ms */
        public static byte[] AddMemoryStream(ref MemoryStream ms, byte[] bData, int offset, int length)
        {
            // Appends the bytes unchanged, without reordering, and returns everything written to
            // ms so far.
            ms.Write(bData,offset,length);
            return ms.ToArray();
        }
        /* MemoryStreamにホストIDを追加する */
        /* Dataの長さtLengthになるようにpadを継ぎ足す */
        /* return ms */
        public static byte[] AddMemoryStream(ref MemoryStream ms, byte[] bData, int offset, int dLength,int tLength, byte pad)
        {
            // Writes dLength data bytes, then tLength-dLength copies of pad. With dLength 3 and
            // tLength 8, five pad bytes follow. When tLength is not larger than dLength, no pad is
            // written and nothing is cut.
            ms.Write(bData, offset, dLength);
            for (int i = 0; i < tLength - dLength; i++)
            {
                ms.WriteByte(pad);
            }
            return ms.ToArray();
        }
        /* move data to MemoeryStream from bytes,and create bytes again */
        public static MemoryStream GetSocketData(ref byte[] readBuff, int nLength, int nTotalLen)
        {
            // The caller's readBuff becomes a new array holding its first nLength bytes. Bytes
            // nLength to nTotalLen-1 of the old buffer go into the returned stream. Example:
            // nLength 3 and nTotalLen 10 leave 3 bytes in readBuff and 7 in the stream. The
            // stream's Position is at its end, so a reader must seek to 0 first.
            MemoryStream ms = new MemoryStream();
            byte[] readBuf = readBuff;

            readBuff = GetReadBuff(readBuf, nLength);
            ms = RemoveMemoryStream(readBuf, nLength, nTotalLen);
            return (ms);
        }
        public static byte[] GetReadBuff(byte[] bData, int nLength)
        {
            // bData must hold at least nLength bytes, or the loop throws IndexOutOfRangeException.
            byte[] _readBuff = new byte[nLength];

            for (int i = 0; i < nLength; i++)
            {
                _readBuff[i] = bData[i];
            }
            return _readBuff;
        }
        public static MemoryStream RemoveMemoryStream(byte[] bData, int nLength, int nTotalLen)
        {
            // A nTotalLen smaller than nLength gives a negative array size, and the allocation
            // throws. Equal values give an empty stream.
            int nCommandLength = nTotalLen - nLength;
            byte[] readBuffTemp0 = new byte[nCommandLength];
            int j = 0;
            for (int i = nLength; i < nTotalLen; i++)
            {
                readBuffTemp0[j] = bData[i];
                j++;
            }
            MemoryStream ms = new MemoryStream();
            ms.Write(readBuffTemp0, 0, nCommandLength);
            return (ms);
        }
        /* use rounded Decimal to Configdialog/number setting */
        public static double ToHalfAdjust(double dValue, int iDigits)
        {
            // Rounds half away from zero to iDigits decimals: 1.25 with 1 digit gives
            // Floor(12.5+0.5)/10 = 1.3, and -1.25 gives Ceiling(-12.5-0.5)/10 = -1.3.
            double dCoef = Math.Pow(10, iDigits);
            return dValue > 0 ?
                        Math.Floor(dValue * dCoef + 0.5) / dCoef :
                        Math.Ceiling(dValue * dCoef - 0.5) / dCoef;
        }

        /* analysis discovery 1 */
        public static Boolean AnalyzeDiscovery1(Byte[] bData)
        {
            // Returns true when the first 14 bytes equal the prefix; any later bytes are ignored.
            // An array shorter than 14 bytes throws IndexOutOfRangeException.
            Boolean blRet = true;
            Byte[] bytCompanyname = Encoding.ASCII.GetBytes(clsTool.DISCOVERYACK1);
            for (int i = 0; i < bytCompanyname.Length; i++)
            {
                if (bData[i] != bytCompanyname[i])
                {
                    blRet = false;
                    break;
                }
            }
            return (blRet);
        }
        /* analysis discovery 2 */
        public static Boolean AnalyzeDiscovery2(Byte[] bData)
        {
            // Same 14-byte prefix check against the second constant.
            Boolean blRet = true;
            Byte[] bytCompanyname = Encoding.ASCII.GetBytes(clsTool.DISCOVERYACK2);
            for (int i = 0; i < bytCompanyname.Length; i++)
            {
                if (bData[i] != bytCompanyname[i])
                {
                    blRet = false;
                    break;
                }
            }
            return (blRet);
        }
        /* analysis discovery 3 */
        public static Boolean AnalyzeDiscovery3(Byte[] bData)
        {
            // The result is true when the reply starts with either DISCOVERYACK3 or
            // DISCOVERYACKGWM. At each position that differs from the first prefix, the whole
            // second prefix is checked, and a difference there sets false. The outer loop does not
            // break, so that check can repeat, but false is never reset to true.
            Boolean blRet = true;
            Byte[] bytCompanyname = Encoding.ASCII.GetBytes(clsTool.DISCOVERYACK3);
            for (int i = 0; i < bytCompanyname.Length; i++)
            {
                if (bData[i] != bytCompanyname[i])
                {
                    
                    Byte[] bytCompanyname2 = Encoding.ASCII.GetBytes(clsTool.DISCOVERYACKGWM);
                    for (int j = 0; j < bytCompanyname2.Length; j++)
                    {
                        if (bData[j] != bytCompanyname2[j])
                        {
                            blRet = false;
                            break;
                        }
                    }
                }
            }
            return (blRet);
        }
        /* convert Rondo HexValue */
        public static byte ByteToBCD(byte bSrc)
        {
            // Packs a decimal value into one nibble per digit. The loop adds the hundreds, tens
            // and ones digits, shifting left 4 after each, and the final right shift undoes the
            // extra shift. For 45 the steps give 0x045, so 0x45 is returned. Values from 100 to
            // 255 give three nibbles, such as 0x123, which exceed 0xFF, so the input byte is
            // returned unchanged.
            int bcd = 0;
            int tmpSrc = bSrc;
            byte ret = 0;
            for (int i = 100; i > 0; i /= 10)
            {
                bcd += tmpSrc / i;
                tmpSrc %= i;
                bcd <<= 4;
            }
            bcd >>= 4;
            if (bcd > 0xFF)
            {
                ret = bSrc;
            }
            else
            {
                ret = Convert.ToByte(bcd);
            }
            return ret;
        }

        /// <summary>
        /// Each value fits in a byte and is sent as byte 0 of a frame; for example,
        /// Send_Network_Message sends NMTCOMMAND_P (3). No two members share a value.
        /// </summary>
        public enum CommandHeader : int
        {
            IPSET_P = 0x00,
            CANBAUDRATE_P = 0x01,
            INTERLINK_P = 0x02,
            NMTCOMMAND_P = 0x03,
            WRITEOD_P = 0x04,
            READOD_P = 0x05,
            BLOCKDOWNLOAD_P = 0x06,
            BLOCKUPLOAD_P = 0x07,
            SAVEPARAM_P = 0x08,
            PDOBRODCAST_SETUP_P = 0x09,
            PDOBRODCAST_CONTROL_P = 0x0A,
            PDOIP_SETUP_P = 0x0B,
            PDOIP_CONTROL_P = 0x0C,
            SENDCANMESSAGE_P = 0x0D,
            STORE_PARAM_P = 0x0E,
            RESTOR_PARAM_P = 0x0F,
            MODEOPERATIONS_P = 0x80,
            FILEOPERATIONS_P = 0x81,
            FIRMWAREOPE_P = 0x82,
            CONFIGOPE_P = 0x83,
            PASSWORD_P = 0x90,
            RESETGATEWAY_P = 0x99,
            DISCOVERY_P = 0xFF,
            CIPPARAM_P = 0xE0,
            CIPOPER_P = 0xE8,
            ESMCTRL_P = 0xE9,
            ACKNOWLEDGE_G = 0x10,
            IPSET_G = 0x11,
            CANBAUDRATE_G = 0x12,
            INTERLINK_G = 0x13,
            NODESTATE_G = 0x14,
            SINGLEOB_G = 0x15,
            BLOCKUPLOAD_G = 0x16,
            PDOBRODCAST_SETUP_G = 0x17,
            PDOIP_SETUP_G = 0x18,
            E2PROM_G = 0x19,
            BASIC_INFO_G = 0x1A,
            READPDO_G = 0x1B,
            SETUPPDO_G = 0x1C,
            FLASHMEMORY_G = 0x1D,
            MODEOPERATIONS_G = 0x30,
            FILEOPERATIONS_G = 0x31,
            FIRMWAREOPE_G = 0x32,
            CONFIGOPE_G = 0x33,
            DISCOVERY_G = 0x49,
            ESMBASICPARAM_G = 0xF0,
            ESMCIPPARAM_G = 0xF1,
            ESMCIPOPEL_G = 0xF2,
            ESMCONTROL_G = 0xF3,
            PDOMONITOR = 0x20,
            PDOINTERLINK = 0x21,
            KEEPALIVE = 0xAA,
        }
    }

    internal class CNetworkState
    {
        /// <summary>
        /// These static lists are shared by the whole process. SortedList throws on a duplicate key
        /// in Add and is not safe for concurrent writes, so callers on different threads must
        /// coordinate.
        /// </summary>
        public static SortedList<string, List<int>> node_list = new SortedList<string, List<int>>();
        public static SortedList<string, Cmask_gateway> ipsetteing_list = new SortedList<string, Cmask_gateway>();
        public static SortedList<string, byte[]> udp_data = new SortedList<string, byte[]>();
    }
    /// <summary>
    /// An immutable pair of strings set only by the constructor, stored as the value type of
    /// ipsetteing_list.
    /// </summary>
    internal class Cmask_gateway
    {
        private string subnet_mask = "";
        private string gateway = "";
        public string _subnet
        {
            get { return subnet_mask; }
        }
        public string _gateway
        {
            get { return gateway; }
        }
        public Cmask_gateway(string _subnet, string _gateway)
        {
            subnet_mask = _subnet;
            gateway = _gateway;
        }
    }
    public class CUdpComm
    {
        /// <summary>
        /// Receives the sender's address, the whole datagram, and the category ReadCallBack
        /// assigned to it.
        /// </summary>
        public delegate void OnReceiveHandler(System.Net.IPAddress ipAddress, byte[] bData, Enum_UdpType enumUdpType);
        public delegate void OnSendHandler(System.Net.IPAddress ipAddress, Boolean blRet);
        
		public enum Enum_UdpType
        {
            Discovery_1,
            Discovery_2,
            Discovery_3,
            PDO,
        }

        public enum NMT : int {
            Reset = 1,
            Start = 2,
            Stop = 3,
        }

        /// <summary>
        /// Both events are raised on the thread that completes the socket operation, not on the
        /// caller's thread.
        /// </summary>
        public event OnReceiveHandler OnRcv = null;
        public event OnSendHandler OnSend = null;

        /// <summary>
        /// Replaced by Start and Send, and set to null by Close. ReadCallBack treats null as the
        /// signal to stop the receive chain.
        /// </summary>
        UdpClient udpclient;
        IPAddress mobjIP;
        /// <summary>
        /// In discovery mode, datagrams from this address clear m_receivedData instead of raising
        /// OnRcv.
        /// </summary>
        IPAddress m_objDestinationIP;
        private int mnPort;

        /// <summary>
        /// Chooses which branch of ReadCallBack runs: the length-checked PDO branch or the
        /// discovery branch.
        /// </summary>
        Boolean m_blDiscovery;
        private readonly object syncSocket = new object();
        
        Action<IPAddress, byte[], Enum_UdpType> udp_rcive_run;

        MemoryStream m_receivedData;

        public CUdpComm()
        {

            udp_rcive_run = (arg1, arg2, arg3) => { OnRcv(arg1, arg2, arg3); };
        }

        /// <summary>
        /// The parameter is typed object, so this fits callbacks that take a single state argument.
        /// A state of any other type than clsudp_recive throws InvalidCastException.
        /// </summary>
        public void UDP_On_Rcive(object state)
        {
            clsudp_recive obj = (clsudp_recive)state;
            OnRcv(obj.ip, obj.data, Enum_UdpType.PDO);
        }

        public string IPAddr
        {
            get
            {
                // Throws NullReferenceException until the setter, the string or IPAddress Start
                // overload, or the constructor path has assigned an address.
                return m_objDestinationIP.ToString();
            }
            set
            {
                // IPAddress.Parse throws FormatException on text that is not an address.
                m_objDestinationIP = IPAddress.Parse(value);
            }
        }
        public bool Discovery
        {
            get
            {
                return m_blDiscovery;
            }
            set
            {
                m_blDiscovery = value;
            }
        }
        /// <summary>
        /// Adopts a client the caller has already bound, and does not set IPAddr. The broadcast
        /// endpoint is only the starting value that EndReceive overwrites. Failures are written to
        /// the console and reported as false.
        /// </summary>
        public bool Start(string IpAddr, int nPort, UdpClient client)
        {
            Boolean blRet = true;
            IPEndPoint ep = new IPEndPoint(IPAddress.Broadcast, nPort);
            mnPort = nPort;

            mobjIP = IPAddress.Parse(IpAddr);
            StateObject so = null;
            try
            {
                udpclient = client;
                so = new StateObject(udpclient, ep);
                m_receivedData = new MemoryStream();
            }
            catch (Exception ex)
            {
                blRet = false;
                System.Console.WriteLine(ex.Message.ToString() + ex.Source.ToString());
                return blRet;
            }
            try
            {
                // 非同期受信開始
                udpclient.BeginReceive(new AsyncCallback(ReadCallBack), so);
                System.Console.WriteLine("ReceiveStart");
            }
            catch (Exception ex)
            {
                blRet = false;
                System.Console.WriteLine(ex.Message.ToString() + " " + ex.Source.ToString());
            }

            return blRet;
        }
        /// <summary>
        /// Binds a new client to nPort on all local addresses. The UdpClient constructor is outside
        /// the try, so a port already in use throws to the caller instead of returning false.
        /// </summary>
        public bool Start(string sIpAddr, int nPort)
        {
            Boolean blRet = true;
            
            IPEndPoint ep = new IPEndPoint(IPAddress.Broadcast, nPort);
            mnPort = nPort;
             
            mobjIP = IPAddress.Parse(sIpAddr);
            IPAddr = sIpAddr;
            udpclient = new UdpClient(nPort);
            StateObject so = new StateObject(udpclient, ep);
            m_receivedData = new MemoryStream();
            try
            {
                //UDP受信の非同期受信開始
                udpclient.BeginReceive(new AsyncCallback(ReadCallBack), so);
            }
            catch (Exception ex)
            {
                blRet = false;
                System.Console.WriteLine(ex.Message.ToString() + " " + ex.Source.ToString());
            }

            return blRet;
        }
        /// <summary>
        /// Same as the string overload, taking an already parsed address.
        /// </summary>
        public bool Start(IPAddress IpAddr, int nPort)
        {
            Boolean blRet = true;

            IPEndPoint ep = new IPEndPoint(IPAddress.Broadcast, nPort);
            mnPort = nPort;

            mobjIP = IpAddr;
            IPAddr = IpAddr.ToString();
            udpclient = new UdpClient(nPort);
            StateObject so = new StateObject(udpclient, ep);
            m_receivedData = new MemoryStream();
            try
            {
                //UDP受信の非同期受信開始
                udpclient.BeginReceive(new AsyncCallback(ReadCallBack), so);
            }
            catch (Exception ex)
            {
                blRet = false;
                System.Console.WriteLine(ex.Message.ToString() + " " + ex.Source.ToString());
            }

            return blRet;
        }
        /// <summary>
        /// Each group is joined on its own, and a bad address or a failed join is ignored, so the
        /// remaining groups are still joined. Nothing happens before a Start or after Close.
        /// </summary>
        public void Join_multicast(string[] ip_list, int ttl)
        {
            if(udpclient!=null && ip_list != null)
            {
                foreach(var item in ip_list)
                {
                    try {
                        udpclient.JoinMulticastGroup(IPAddress.Parse(item), ttl);
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Join_multicast: each failure is ignored, and the loop goes on.
        /// </summary>
        public void Drop_multicast(string[] ip_list)
        {
            if (udpclient != null && ip_list != null)
            {
                foreach (var item in ip_list)
                {
                    try
                    {
                        udpclient.DropMulticastGroup(IPAddress.Parse(item));
                    }
                    catch
                    {

                    }
                }
            }
        }
        protected MemoryStream ReceivedData
        {
            get
            {
                return m_receivedData;
            }
        }
        /// <summary>
        /// Setting the field to null makes any pending ReadCallBack skip its work and not re-arm. A
        /// second call does nothing.
        /// </summary>
        public void Close()
        {
            if (udpclient != null)
            {
                udpclient.Close();
                udpclient = null;
            }
        }
        public void Send(Byte[] bSend, String IpAddr, int nPort)
        {
            // The destination is the broadcast address that clsNetConfig.Broadcast returns for
            // IpAddr, on the same port the new client binds.
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(clsNetConfig.Broadcast(IpAddr)), nPort);
            try
            {
                IPEndPoint ep = new IPEndPoint(IPAddress.Parse(IPAddr), nPort);
                Close();
                // This local shadows the field; Start stores it in the field, so Send_Only, Close
                // and ReadCallBack then use it. A null IPAddr or a bind failure lands in the catch
                // and nothing is sent.
                UdpClient udpclient = new UdpClient(ep);
                // The new client is bound to the configured destination address and port, and
                // receiving starts on it before the send. It replaces the udpclient held before,
                // which is closed first so that its port is free.
                Boolean blRet = Start(IPAddr, nPort,udpclient);
                if(blRet) udpclient.Send(bSend, bSend.Length, remoteEP);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message.ToString() + " " + ex.Source.ToString());
            }
        }
        /// <summary>
        /// Reuses the current client without restarting receive. Before any Start, the null client
        /// throws inside the try, and the error is only logged.
        /// </summary>
        public void Send_Only(Byte[] bSend, String IpAddr, int nPort)
        {
            try
            {
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(clsNetConfig.Broadcast(IpAddr)), nPort);
                udpclient.Send(bSend, bSend.Length, remoteEP);
            }

            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message.ToString() + " " + ex.Source.ToString());
            }
        }
        /// <summary>
        /// Reports success when EndSend returns at least one byte. On a SocketException, OnSend
        /// still fires with false, so a subscriber hears about every completed send.
        /// </summary>
        private void SendCallBack(IAsyncResult ar)
        {
            // コールバック内で使用するオブジェクトを取得する
            StateObject state = (StateObject)ar.AsyncState;
            int ret = -1;
            Boolean blRet = false;

            try
            {
                    // BeginSent にシーケンスを戻す必要があります。
                    //状態オブジェクトからソケットを取得すると、送信を完了できます
                    ret = state.socket.EndSend(ar);
                    if (ret > 0)
                    {
                        blRet = true;
                    }
                    if (OnSend != null)
                    {
                        System.Net.IPEndPoint ep = state.ep;
                        OnSend(ep.Address, blRet);
                    }
            }
            catch (SocketException ex)
            {
                blRet = false;
                if (OnSend != null)
                {
                    System.Net.IPEndPoint ep = state.ep;
                    OnSend(ep.Address, blRet);
                }
                System.Console.WriteLine(ex.ErrorCode.ToString() + " " + ex.Message.ToString());
            }
        }
        
        private void ReadCallBack(IAsyncResult ar)
        {
            // Used only for the processing-time line written to the console after the datagram is
            // handled.
            DateTime dtStart = DateTime.Now;
            StateObject so = (StateObject)ar.AsyncState;

            try
            {
                // The null test uses the field, while EndReceive uses the client stored in the
                // state. After Close, the chain ends here without re-arming.
                if (udpclient != null) //socketが生きてるかチェックする
                {
                    // EndReceive writes the sender into so.ep, replacing the broadcast endpoint
                    // set in Start. It ends on the client that began the receive.
                    byte[] data = so.socket.EndReceive(ar, ref so.ep);


                    if (!m_blDiscovery)
                    {
                        if (data.Length >= 3)
                        {
                            //デコード
                            int len = (data[1] << 8) + data[2] + 2;

                            if (data.Length == len)
                            {
                                if (OnRcv != null)
                                {
                                    System.Console.WriteLine(data[0].ToString());
                                    OnRcv(so.ep.Address, data, Enum_UdpType.PDO);
                                }
                            }
                            else if (data.Length > len)
                            {
                                if (OnRcv != null)
                                {
                                    OnRcv(so.ep.Address, data, Enum_UdpType.PDO);
                                }
                            }
                        }
                    }
                    else
                    {
                        // From the destination address, the buffer stream is only replaced. From
                        // any other sender, a datagram of exactly 20 bytes is raised as
                        // Discovery_3, and other lengths are ignored.
                        if (m_blDiscovery == true)
                        {
                            if (so.ep.Address.ToString() == m_objDestinationIP.ToString())
                            {
                                m_receivedData.Close();
                                m_receivedData = new MemoryStream();
                            }
                            else
                            {
                                if (data.Length == 20)
                                {
                                    if (OnRcv != null)
                                    {
                                        OnRcv(so.ep.Address, data, Enum_UdpType.Discovery_3);
                                    }
                                }
                                m_receivedData = new MemoryStream();
                            }
                        }
                    }
                    System.Console.WriteLine("【UDP受信処理時間】" + (DateTime.Now - dtStart).ToString());
                    // リモートからのデータ受信を持つ為、再度ReceiveData()を呼び出す
                    so.socket.BeginReceive(new AsyncCallback(ReadCallBack), so);
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // The receive is not re-armed after a socket error, so nothing more is received
                // until a Start overload or Send runs again.
                System.Console.WriteLine(ex.ErrorCode.ToString() + " " + ex.SocketErrorCode.ToString() + " " + ex.Message.ToString());
            }
            catch (ObjectDisposedException)
            {
                    
            }
        }

        public void CommunicationEnd()
        {
            // Requires an existing client. Unlike Close, it leaves the field set, so a pending
            // ReadCallBack passes the null test and ends in the ObjectDisposedException catch.
            udpclient.Close();
        }

        /// <summary>
        /// Uses a short-lived client bound to the first local IPv4 address on port 40001 and
        /// broadcasts one frame to port 40001. Any failure returns false, including no IPv4 address
        /// (First throws) or port 40001 already bound on that address, for example by a Start on
        /// that port.
        /// </summary>
        public static Boolean Send_Network_Message(CUdpComm.NMT nmt, System.Net.IPAddress send_ip)
        {
            Boolean blRet = false;

            try {

                IPAddress[] ips = clsNetConfig.LocalIPv4();
                IEnumerable<IPAddress> ip4_ips = ips.Where(_ip => _ip.AddressFamily == AddressFamily.InterNetwork);
                using (System.Net.Sockets.UdpClient client = new System.Net.Sockets.UdpClient(new IPEndPoint(ip4_ips.First(), 40001)))
                {
                    // A 4-byte NMT frame: byte 0 is the NMT command header (3), then the NMT code
                    // (1 reset, 2 start, 3 stop), then two zero bytes.
                    client.Send(new byte[] { (byte)clsTool.CommandHeader.NMTCOMMAND_P, (byte)nmt, 0, 0 }, 4, new IPEndPoint(IPAddress.Parse(clsNetConfig.Broadcast(send_ip.ToString())), 40001));
                } 

                blRet = true;
            }
            catch
            {
                blRet = false;
            }
            return blRet;
        }

        /// <summary>
        /// ep is a field, not a property, so ReadCallBack can pass it by ref to EndReceive, which
        /// writes each sender into it.
        /// </summary>
        public class StateObject
        {
            public UdpClient socket;
            public byte[] recvBuffer;
            public IPEndPoint ep;

            public MemoryStream ReceiveData;
            public StateObject(UdpClient socket, IPEndPoint ep)
            {
                this.socket = socket;
                this.ep = ep;
                recvBuffer = new byte[1024];
                ReceiveData = new MemoryStream();
            }
        }
    }
    /// <summary>
    /// Pairs a sender address with its datagram so UDP_On_Rcive can take both as one state object.
    /// </summary>
    public class clsudp_recive
    {
        public System.Net.IPAddress ip;
        public byte[] data;
        public clsudp_recive(System.Net.IPAddress _ip,byte[] _data)
        {
            ip = _ip;
            data = _data;
        }
    }
}
