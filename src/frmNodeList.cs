using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// ノードリスト。Adds and removes the nodes of share.network_list (keyed by the address
    /// without its last octet, then by the last octet, the node number) and edits the selected
    /// node's param with one row per line of Parameter.csv.
    /// </summary>
    public partial class frmNodeList : Form
    {
        clsshare share;
        clsNodeProperty node;
        // Parameter.csv beside the program: Index,SubIndex,LSB,Length(bit),Type,Name,Default.
        List<string[]> definition = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Parameter.csv")).Skip(1).Select(l => l.Split(',')).ToList();

        public frmNodeList(clsshare _share)
        {
            InitializeComponent();
            share = _share;
            comboBox_Logic.Items.Add("NA");
            comboBox_Logic.Items.AddRange(share.ld_list.Keys.ToArray());
            comboBox_Logic.SelectedIndex = 0;
            foreach (clsNodeProperty n in share.network_list.Values.SelectMany(net => net.Values))
            {
                listView_Node.Items.Add(new ListViewItem(new string[] { n.IP_Address, n.LogicName }) { Tag = n });
            }
            // Numbers get a UCtrGridRow, bit fields (under 8 bits) a UCtrGridRowcombo, whole
            // numbers with a choice list an excombobox over a UCtrGridRow.
            foreach (string[] d in definition)
            {
                int index = int.Parse(d[0]), sub = int.Parse(d[1]), lsb = int.Parse(d[2]), len = int.Parse(d[3]);
                clsItemList.Type type = (clsItemList.Type)Enum.Parse(typeof(clsItemList.Type), d[4]);
                Control row;
                if (type == clsItemList.Type.textbox)
                    row = new UCtrGridRow(index, sub, lsb, len, d[5], 0);
                else if (len < 8)
                    row = new UCtrGridRowcombo(index, sub, lsb, len, d[5], 0, clsItemList.Get_Parameter_List(type).Keys.ToList());
                else
                    row = Choice_Row(new UCtrGridRow(index, sub, lsb, len, d[5], 0), new excombobox(index, sub, len, type));
                row.Top = panel_Param.Controls.Count * row.Height;
                panel_Param.Controls.Add(row);
            }
        }

        /// <summary>
        /// The row's hidden text box keeps the number it reads and writes; the list over it shows
        /// that number's text and puts the chosen one's number back.
        /// </summary>
        private static UCtrGridRow Choice_Row(UCtrGridRow row, excombobox box)
        {
            box.Bounds = row.textBox_Value.Bounds;
            row.textBox_Value.Visible = false;
            row.textBox_Value.Text = "";
            row.Controls.Add(box);
            box.SelectedIndexChanged += (s, e) => row.textBox_Value.Text = box.Get_Value().ToString();
            row.textBox_Value.TextChanged += (s, e) => box.Set_item(Convert.ToInt32(row.textBox_Value.Text));
            return row;
        }

        private void button_Add_Click(object sender, EventArgs e)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(textBox_IP.Text, out ip) || ip.AddressFamily != AddressFamily.InterNetwork || textBox_IP.Text.Split('.').Length != 4)
            {
                MessageBox.Show("Invalid IP address.", "Error");
                return;
            }
            string address = ip.ToString();
            if (share.Get_Node_List().ContainsKey(address))
            {
                MessageBox.Show("The node is already in the list.", "Error");
                return;
            }
            // One clsItem per Index-SubIndex; its bit fields' defaults are put together.
            clsNodeProperty n = new clsNodeProperty { IP_Address = address, LogicName = comboBox_Logic.Text };
            foreach (string[] d in definition)
            {
                string key = int.Parse(d[0]).ToString("00") + "-" + int.Parse(d[1]).ToString("00");
                int lsb = int.Parse(d[2]);
                if (!n.param.ContainsKey(key)) n.param.Add(key, new clsItem { OD = int.Parse(d[0]), SubIndex = int.Parse(d[1]) });
                n.param[key].Length = Math.Max(n.param[key].Length, (lsb + int.Parse(d[3]) + 7) / 8);
                n.param[key].value |= ulong.Parse(d[6]) << lsb;
            }
            string segment = address.Substring(0, address.LastIndexOf('.'));
            if (!share.network_list.ContainsKey(segment)) share.network_list.Add(segment, new SortedDictionary<int, clsNodeProperty>());
            share.network_list[segment].Add(ip.GetAddressBytes()[3], n);
            listView_Node.Items.Add(new ListViewItem(new string[] { address, n.LogicName }) { Tag = n }).Selected = true;
        }

        private void button_Remove_Click(object sender, EventArgs e)
        {
            if (node == null) return;
            string segment = node.IP_Address.Substring(0, node.IP_Address.LastIndexOf('.'));
            share.network_list[segment].Remove(IPAddress.Parse(node.IP_Address).GetAddressBytes()[3]);
            if (share.network_list[segment].Count == 0) share.network_list.Remove(segment);
            listView_Node.SelectedItems[0].Remove();
        }

        /// <summary>
        /// The rows' edits go into the node left, then the selected node's values come in.
        /// </summary>
        private void listView_Node_SelectedIndexChanged(object sender, EventArgs e)
        {
            Write_Node();
            node = listView_Node.SelectedItems.Count == 0 ? null : (clsNodeProperty)listView_Node.SelectedItems[0].Tag;
            panel_Param.Enabled = node != null;
            if (node == null) return;
            foreach (Control row in panel_Param.Controls)
            {
                ((IAccessParameter)row).Read_value(node.param[row.Name].value);
            }
        }

        private void Write_Node()
        {
            if (node == null) return;
            foreach (Control row in panel_Param.Controls)
            {
                ((IAccessParameter)row).Set_value(node.param);
            }
        }

        private void frmNodeList_FormClosing(object sender, FormClosingEventArgs e)
        {
            Write_Node();
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
