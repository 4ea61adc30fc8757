/*
 * Shows one row per node found by discovery and fills it with what each node reports. Load adds
 * placeholder rows from CNetworkState.node_list and passes their addresses to a BackgroundWorker.
 * DoWork visits each address in turn over clstcp_com and builds string rows, and
 * RunWorkerCompleted copies them onto the items by index on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// frmLifeTime's node columns for the nodes frmDiscovery's search found (CNetworkState.node_list).
    /// It has no project, so Load Logic and Write Life Time are not offered.
    /// </summary>
    public partial class frmLifeTimeLite : Form
    {
        public frmLifeTimeLite()
        {
            this.InitializeComponent();
        }

        private void frmLifeTimeLite_Load(object sender, EventArgs e)
        {
            // node_list: "a.b.c.xx" -> node numbers
            foreach (KeyValuePair<string, List<int>> network in CNetworkState.node_list)
            {
                foreach (int node in network.Value)
                {
                    // Key "a.b.c.xx" with node 12 gives "a.b.c.12"; the eleven cells match the
                    // eleven designer columns.
                    this.listView1.Items.Add(new ListViewItem(new string[] { "-", network.Key.Replace("xx", "") + node, "-", "-", "-", "-", "-", "-", "-", "-", "-" }));
                }
            }
            // A plain list of strings is passed so the worker thread never touches the ListView;
            // its order is the item order used when the results come back.
            this.backgroundWorker1.RunWorkerAsync(this.listView1.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToList());
        }

        // Reads what frmLifeTime reads per node; the rows are shown when all are read.
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string[]> rows = new List<string[]>();
            foreach (string ip in (List<string>)e.Argument)
            {
                // A node that does not connect keeps this row, with only its status changed from
                // the placeholder.
                string[] row = { "Disconnected", ip, "-", "-", "-", "-", "-", "-", "-", "-", "-" };
                clstcp_com tcp = new clstcp_com(ip);
                if (tcp.Connect())
                {
                    row[0] = "Connected";
                    string logic_name;
                    DateTime build_time;
                    // An empty name means the node holds no logic, so its columns stay "-".
                    if (tcp.Read_Heder_Information(out logic_name, out build_time) && logic_name != "")
                    {
                        row[2] = logic_name;
                        row[3] = build_time.ToString();
                    }
                    ulong dat;
                    // Each read is independent: a failed one leaves its cell as "-". Example: 7500
                    // / 150 = 50, shown as "050%".
                    if (tcp.Read_Parameter_Single(20, 2, 2, out dat)) row[4] = (dat / (25 * 3 * 2)).ToString("000") + "%";
                    if (tcp.Read_Parameter_Single(20, 22, 2, out dat)) row[5] = (dat / (25 * 3 * 2)).ToString("000") + "%";
                    if (tcp.Read_Parameter_Single(23, 8, 4, out dat)) row[6] = dat.ToString("X8");
                    if (tcp.Read_Parameter_Single(24, 1, 2, out dat)) row[7] = dat.ToString("X4");
                    if (tcp.Read_Parameter_Single(24, 2, 2, out dat)) row[8] = dat.ToString("X4");
                    // Two 5-bit values are joined: 0x23 and 0x45 give "03" + "05" = "0305".
                    if (tcp.Read_Parameter_Single(24, 3, 1, out dat)) row[9] = (dat & 0x1F).ToString("X2");
                    if (tcp.Read_Parameter_Single(24, 4, 1, out dat)) row[9] += (dat & 0x1F).ToString("X2");
                    byte[] mac_address;
                    if (tcp.Read_MAC_Address(out mac_address))
                    {
                        // A reply of any other length leaves the MAC cell empty rather than "-".
                        row[10] = mac_address.Length == 6 ? BitConverter.ToString(mac_address) : "";
                    }
                    tcp.Closed();
                }
                rows.Add(row);
            }
            e.Result = rows;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<string[]> rows = (List<string[]>)e.Result;
            for (int i = 0; i < rows.Count; i++)
            {
                for (int j = 0; j < rows[i].Length; j++)
                {
                    // Row i belongs to item i because the worker's argument list was built from
                    // the items in order.
                    this.listView1.Items[i].SubItems[j].Text = rows[i][j];
                }
                this.listView1.Items[i].ForeColor = rows[i][0] == "Connected" ? Color.Black : Color.Red;
            }
        }
    }
}
