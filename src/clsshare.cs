using System;
using System.Collections.Generic;

namespace LDProgrammer
{
    /// <summary>
    /// プロジェクトの共有データ。ld_list holds the logics by name; network_list holds the nodes,
    /// by network name and then by node number.
    /// </summary>
    [Serializable]
    public class clsshare
    {
        public SortedDictionary<string, clsLDData> ld_list = new SortedDictionary<string, clsLDData>();
        public SortedDictionary<string, SortedDictionary<int, clsNodeProperty>> network_list = new SortedDictionary<string, SortedDictionary<int, clsNodeProperty>>();
    }

    public static class clsshare_method
    {
        /// <summary>
        /// Every node of network_list, keyed by its IP address.
        /// </summary>
        public static Dictionary<string, clsNodeProperty> Get_Node_List(this clsshare share)
        {
            Dictionary<string, clsNodeProperty> d = new Dictionary<string, clsNodeProperty>();
            foreach (SortedDictionary<int, clsNodeProperty> network in share.network_list.Values)
            {
                foreach (clsNodeProperty n in network.Values)
                {
                    d[n.IP_Address] = n;
                }
            }
            return d;
        }
    }

    /// <summary>
    /// ノード1台の設定。param is keyed "II-SS" (zero-padded index and sub-index).
    /// </summary>
    [Serializable]
    public class clsNodeProperty
    {
        public string IP_Address = "";
        public string LogicName = "";
        public SortedDictionary<string, clsItem> param = new SortedDictionary<string, clsItem>();
    }

    /// <summary>
    /// オブジェクトディクショナリのパラメータ1つ。Length is a byte count (1, 2 or 4).
    /// </summary>
    [Serializable]
    public class clsItem
    {
        public int OD;
        public int SubIndex;
        public int Length;
        public ulong value;
    }
}
