/*
 * Reads communication settings from appSettings on every access. A key that is missing, blank or
 * unreadable falls back to a built-in value. The PC's local addresses and the broadcast target are
 * derived from these settings.
 */
using System;
using System.Configuration;
using System.Net;

namespace LDProgrammer
{
    /// <summary>
    /// App.config の appSettings から通信設定を読む。空または無いキーはコードの既定値になる。
    /// </summary>
    public static class clsNetConfig
    {
        /// <summary>
        /// ノードのTCPポート (clstcp_com)
        /// </summary>
        public static int DeviceTcpPort
        {
            get { return ReadInt("DeviceTcpPort", 40000); }
        }

        /// <summary>
        /// PC側でモニタデータを受けるUDPポート
        /// </summary>
        public static int MonitorUdpPort
        {
            get { return ReadInt("MonitorUdpPort", 40003); }
        }

        /// <summary>
        /// discovery と NMT の送り先。空なら 255.255.255.255。
        /// </summary>
        public static string BroadcastAddress
        {
            get { return Read("BroadcastAddress", "255.255.255.255"); }
        }

        /// <summary>
        /// PC自身のアドレス。空ならホスト名の検索結果を使う。
        /// </summary>
        public static string LocalAddress
        {
            get { return Read("LocalAddress", ""); }
        }

        /// <summary>
        /// "255.255.255.255" を BroadcastAddress に置き換える。他のアドレスはそのまま。
        /// </summary>
        public static string Broadcast(string ip)
        {
            return ip == "255.255.255.255" ? BroadcastAddress : ip;
        }

        /// <summary>
        /// PCのアドレス一覧: LocalAddress があればそれだけ、無ければ Dns.GetHostAddresses(Dns.GetHostName())。
        /// </summary>
        public static IPAddress[] LocalIPv4()
        {
            IPAddress local;
            // The default "" fails to parse, so an unset LocalAddress goes to the DNS lookup; an
            // invalid one does too.
            if (IPAddress.TryParse(LocalAddress, out local))
            {
                return new IPAddress[] { local };
            }
            return Dns.GetHostAddresses(Dns.GetHostName());
        }

        static string Read(string key, string def)
        {
            try
            {
                string v = ConfigurationManager.AppSettings[key];
                // Values are trimmed and a blank value counts as missing; any exception while
                // reading the configuration is swallowed and yields the default.
                if (v != null && v.Trim() != "") return v.Trim();
            }
            catch
            {
                // nop
            }
            return def;
        }

        static int ReadInt(string key, int def)
        {
            int v;
            // Passing "" as the default makes a missing key fail to parse. A non-number such as
            // "abc" also gives def, for example 40000 for DeviceTcpPort.
            if (int.TryParse(Read(key, ""), out v)) return v;
            return def;
        }
    }
}
