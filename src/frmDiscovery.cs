/*
 * Finds devices on the local IPv4 networks by UDP broadcast, shows which node numbers answered on
 * each network, and rewrites the address, mask and gateway of the selected devices one at a time.
 * A search broadcasts four 0xFF bytes to port 40002 from the chosen local address. udp_OnRcv
 * records each replying address once in discovery_result, mask_list and the shared
 * CNetworkState.node_list, keyed by network "a.b.c.xx" and node number. Picking a network paints
 * the matching labels in the groupBox2 grid blue, and label225_Click toggles a label between blue
 * and white; only blue labels are written. Writing closes the UDP link and runs backgroundWorker1,
 * which updates each device through clstcp_com and marks it green or red. On completion it
 * broadcasts a reset and clears the discovery state, so the next search starts with a new
 * CUdpComm.
 */
using System;
using System.Linq  ;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net   ;
using System.Net.Sockets;
using System.Windows.Forms;

namespace LDProgrammer
{
	public partial class frmDiscovery : Form
	{
        #region メンバ変数
        /// <summary>
        /// Link used for discovery broadcasts and replies. It is created on the first search and
        /// rebuilt when the local address changes. It is closed before a write and set to null when
        /// the write finishes.
        /// </summary>
        private CUdpComm udp;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbox_GatewayIpAddress;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button btn_Discovery;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private uctlIPaddress uctIP_After;
        private uctlIPaddress uctMask_After;
        private uctlIPaddress uctGateway_After;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label1;
        private uctlIPaddress uctr_IPaddress;
        private uctlIPaddress uctr_submask;
        private uctlIPaddress uctlr_gateway;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button_Write;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox_Network;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem informationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label_color3_comment;
        private System.Windows.Forms.Label label_color1;
        private System.Windows.Forms.Label label_color2_comment;
        private System.Windows.Forms.Label label_color3;
        private System.Windows.Forms.Label label_color1_comment;
        private System.Windows.Forms.Label label_color2;
        /// <summary>
        /// Labels in groupBox2 whose Text is a node number make up the node grid. The code finds
        /// them by comparing Text with the node number, never by field name, so the number shown on
        /// a label is what ties it to a device.
        /// </summary>
        private System.Windows.Forms.Label label254;
        private System.Windows.Forms.Label label256;
        private System.Windows.Forms.Label label224;
        private System.Windows.Forms.Label label192;
        private System.Windows.Forms.Label label160;
        private System.Windows.Forms.Label label128;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label255;
        private System.Windows.Forms.Label label223;
        private System.Windows.Forms.Label label191;
        private System.Windows.Forms.Label label159;
        private System.Windows.Forms.Label label127;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label222;
        private System.Windows.Forms.Label label190;
        private System.Windows.Forms.Label label158;
        private System.Windows.Forms.Label label126;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label253;
        private System.Windows.Forms.Label label221;
        private System.Windows.Forms.Label label189;
        private System.Windows.Forms.Label label157;
        private System.Windows.Forms.Label label125;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label252;
        private System.Windows.Forms.Label label220;
        private System.Windows.Forms.Label label188;
        private System.Windows.Forms.Label label156;
        private System.Windows.Forms.Label label124;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label251;
        private System.Windows.Forms.Label label219;
        private System.Windows.Forms.Label label187;
        private System.Windows.Forms.Label label155;
        private System.Windows.Forms.Label label123;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label250;
        private System.Windows.Forms.Label label218;
        private System.Windows.Forms.Label label186;
        private System.Windows.Forms.Label label154;
        private System.Windows.Forms.Label label122;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label249;
        private System.Windows.Forms.Label label217;
        private System.Windows.Forms.Label label185;
        private System.Windows.Forms.Label label153;
        private System.Windows.Forms.Label label121;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label248;
        private System.Windows.Forms.Label label216;
        private System.Windows.Forms.Label label184;
        private System.Windows.Forms.Label label152;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label247;
        private System.Windows.Forms.Label label215;
        private System.Windows.Forms.Label label183;
        private System.Windows.Forms.Label label151;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label246;
        private System.Windows.Forms.Label label214;
        private System.Windows.Forms.Label label182;
        private System.Windows.Forms.Label label150;
        private System.Windows.Forms.Label label118;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label245;
        private System.Windows.Forms.Label label213;
        private System.Windows.Forms.Label label181;
        private System.Windows.Forms.Label label149;
        private System.Windows.Forms.Label label117;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label244;
        private System.Windows.Forms.Label label212;
        private System.Windows.Forms.Label label180;
        private System.Windows.Forms.Label label148;
        private System.Windows.Forms.Label label116;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label243;
        private System.Windows.Forms.Label label211;
        private System.Windows.Forms.Label label179;
        private System.Windows.Forms.Label label147;
        private System.Windows.Forms.Label label115;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label242;
        private System.Windows.Forms.Label label210;
        private System.Windows.Forms.Label label178;
        private System.Windows.Forms.Label label146;
        private System.Windows.Forms.Label label114;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label241;
        private System.Windows.Forms.Label label209;
        private System.Windows.Forms.Label label177;
        private System.Windows.Forms.Label label145;
        private System.Windows.Forms.Label label113;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label240;
        private System.Windows.Forms.Label label208;
        private System.Windows.Forms.Label label176;
        private System.Windows.Forms.Label label144;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label239;
        private System.Windows.Forms.Label label207;
        private System.Windows.Forms.Label label175;
        private System.Windows.Forms.Label label143;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label238;
        private System.Windows.Forms.Label label206;
        private System.Windows.Forms.Label label174;
        private System.Windows.Forms.Label label142;
        private System.Windows.Forms.Label label110;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label237;
        private System.Windows.Forms.Label label205;
        private System.Windows.Forms.Label label173;
        private System.Windows.Forms.Label label141;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label236;
        private System.Windows.Forms.Label label204;
        private System.Windows.Forms.Label label172;
        private System.Windows.Forms.Label label140;
        private System.Windows.Forms.Label label108;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label235;
        private System.Windows.Forms.Label label203;
        private System.Windows.Forms.Label label171;
        private System.Windows.Forms.Label label139;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label234;
        private System.Windows.Forms.Label label202;
        private System.Windows.Forms.Label label170;
        private System.Windows.Forms.Label label138;
        private System.Windows.Forms.Label label106;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label233;
        private System.Windows.Forms.Label label201;
        private System.Windows.Forms.Label label169;
        private System.Windows.Forms.Label label137;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label232;
        private System.Windows.Forms.Label label200;
        private System.Windows.Forms.Label label168;
        private System.Windows.Forms.Label label136;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label231;
        private System.Windows.Forms.Label label199;
        private System.Windows.Forms.Label label167;
        private System.Windows.Forms.Label label135;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label230;
        private System.Windows.Forms.Label label198;
        private System.Windows.Forms.Label label166;
        private System.Windows.Forms.Label label134;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label229;
        private System.Windows.Forms.Label label197;
        private System.Windows.Forms.Label label165;
        private System.Windows.Forms.Label label133;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label228;
        private System.Windows.Forms.Label label196;
        private System.Windows.Forms.Label label164;
        private System.Windows.Forms.Label label132;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label227;
        private System.Windows.Forms.Label label195;
        private System.Windows.Forms.Label label163;
        private System.Windows.Forms.Label label131;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.Label label226;
        private System.Windows.Forms.Label label194;
        private System.Windows.Forms.Label label162;
        private System.Windows.Forms.Label label130;
        private System.Windows.Forms.Label label129;
        private System.Windows.Forms.Label label161;
        private System.Windows.Forms.Label label193;
        private System.Windows.Forms.Label label225;
        private System.Windows.Forms.Label label257;
        private System.Windows.Forms.Label label258;
        private System.Windows.Forms.Label label259;
        private System.Windows.Forms.Label label260;
        private System.Windows.Forms.Label label261;
        private System.Windows.Forms.Label label262;
        private System.Windows.Forms.Label label263;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Addresses that have already answered the current search; a second reply from the same
        /// address is ignored. Cleared at the start of each search and after a write.
        /// </summary>
        private List<IPAddress> discovery_result = new List<IPAddress>();
        /// <summary>
        /// Maps a host address string to the mask and gateway read from that host's reply; only the
        /// first reply per host is stored.
        /// </summary>
        private SortedDictionary<string, Cmask_gateway> mask_list = new SortedDictionary<string, Cmask_gateway>();
        /// <summary>
        /// Local address used by the last search. If the selected address differs, the next search
        /// closes and rebuilds udp instead of reusing it.
        /// </summary>
        private string gatewayIPAddress_old = "";

        /// <summary>
        /// Node numbers, as label text, selected for writing. Filled on the UI thread before the
        /// worker starts and read by backgroundWorker1_DoWork while it runs.
        /// </summary>
        private List<string> change_list = new List<string>();

        #endregion メンバ変数

        public frmDiscovery()
		{
            InitializeComponent();
		}

        #region イベント (frmDiscovery_Load)

        // フォームロード
        private void frmDiscovery_Load(object sender, EventArgs e) {
            this.Text = this.Text + " " + Application.ProductVersion;

			IPAddress[] hosts = clsNetConfig.LocalIPv4();

            foreach (IPAddress addr in hosts) {
                // Only IPv4 entries are offered as local addresses to search from.
                if (addr.AddressFamily == AddressFamily.InterNetwork) {
                    cmbox_GatewayIpAddress.Items.Add(addr.ToString());
                }
            }

            // If no IPv4 address was found the list is empty, and setting SelectedIndex to 0
            // throws ArgumentOutOfRangeException.
            cmbox_GatewayIpAddress.SelectedIndex = 0;

            // The three "before" fields only display what a device reported, so all four fields of
            // each are locked.
            for (int i=1; i<=4; i++) {
                uctr_IPaddress.Set_Read_Only(i, true);
                uctr_submask.Set_Read_Only(i, true);
                uctlr_gateway.Set_Read_Only(i, true);
            }

            // The fourth field of the new address is fixed ("xx"), because each device keeps its own
            // node number. The first field of the new mask is also fixed (255).
            uctIP_After.Set_IP_Address("...xx");
            uctMask_After.Set_IP_Address("255...");
            uctIP_After.Set_Read_Only(4, true);
            uctMask_After.Set_Read_Only(1, true);
        }

        // ネットワークサーチボタン
        private void btn_Discovery_Click(object sender, EventArgs e) {

            // The button stays disabled for the whole handler, including the wait and DoEvents
            // below, so a queued click cannot start a second search.
            btn_Discovery.Enabled = false;

            if (cmbox_GatewayIpAddress.Text == "") {
                MessageBox.Show("GatewayTest IP Address is not inputted.");
                // DialogResult None keeps the form open if it was shown as a dialog.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                btn_Discovery.Enabled = true;
                return;
            }

            // node_list is shared through CNetworkState, so a new empty list is made here and the
            // replies to this search rebuild it.
            CNetworkState.node_list = new SortedList<string, List<int>>();

            comboBox_Network.Items.Clear();

            comboBox_Network.Text = "";
            comboBox_Network.Tag = "";

            comboBox_Network.Enabled = false;

            NetworkList_Clear();

            button1.Enabled = false;

            progressBar1.Value = 0;

            // There are three paths. The first search creates udp, and a changed local address
            // rebuilds it. The same address reuses it with Send_Only, keeping the handler attached
            // earlier without adding it again.
            if (udp == null) {
                udp = new CUdpComm();
                udp.IPAddr = cmbox_GatewayIpAddress.Text;

                udp.Discovery = true;

                discovery_result.Clear();
                mask_list.Clear();

                // The request is four 0xFF bytes broadcast to port 40002; device replies reach
                // udp_OnRcv.
                byte[] data = new byte[4] { 0xff, 0xff, 0xff, 0xff };
                // The handler is attached before the send: a reply that comes before it is dropped.
                udp.OnRcv += new CUdpComm.OnReceiveHandler(udp_OnRcv);
                udp.Send(data, "255.255.255.255", 40002);
                // The 200 ms pause blocks the UI thread. Replies arriving meanwhile queue their
                // combo updates through BeginInvoke, and DoEvents below runs them before the
                // button is enabled again. Later replies still update the combo when they arrive.
                System.Threading.Thread.Sleep(200);
            }
            else {
                discovery_result.Clear();
                mask_list.Clear();

                byte[] data = new byte[4] { 0xff, 0xff, 0xff, 0xff };

                if ( cmbox_GatewayIpAddress.Text != this.gatewayIPAddress_old) {

                    // The old link is closed before a new one is built for the new local address.
                    udp.Close();
                    udp = null;

                    udp = new CUdpComm();
                    udp.IPAddr = cmbox_GatewayIpAddress.Text;

                    udp.Discovery = true;
                    udp.OnRcv += new CUdpComm.OnReceiveHandler(udp_OnRcv);
                    udp.Send(data, "255.255.255.255", 40002);
                    System.Threading.Thread.Sleep(200);
                } else {
                    udp.Send_Only(data, "255.255.255.255", 40002);
                    System.Threading.Thread.Sleep(200);
                }
            }
            // Stored after the send so the next search can tell whether the local address changed.
            gatewayIPAddress_old = cmbox_GatewayIpAddress.Text;

            Application.DoEvents();
            this.Refresh();

            btn_Discovery.Enabled = true;
        }

        // ネットワークサーチレスポンス受信
        private void udp_OnRcv(IPAddress ipAddress, byte[] bData, CUdpComm.Enum_UdpType enumUdpType) {
            if (!discovery_result.Contains(ipAddress)) {
                discovery_result.Add(ipAddress);
                string host = ipAddress.ToString();

                string[] octets = host.Split('.');
                string network = ( octets[0] + "." + octets[1] + "." + octets[2] + ".xx" );

                if (!mask_list.ContainsKey(host)) {
                    string mask = bData[5].ToString() + "." + bData[6].ToString() +"." + bData[7].ToString() + "." + bData[8].ToString();
                    string gateway = bData[9].ToString() + "." + bData[10].ToString() +"." + bData[11].ToString() + "." + bData[12].ToString();
                    
                    mask_list.Add(host, new Cmask_gateway(mask, gateway));
                }

                // Creates the network entry when the first node from that network is seen.
                if (!CNetworkState.node_list.ContainsKey(network)) {
                    CNetworkState.node_list.Add(network, new List<int>() );
                }

                // The fourth octet becomes the node number that grid labels are matched against.
                int no = Convert.ToInt32(octets[3]);

                // Keeps each node number once per network, in the order the replies arrived.
                if ( !CNetworkState.node_list[network].Contains(no) ) {
                    CNetworkState.node_list[network].Add(no);
                }

                // The combo belongs to the UI thread, so the update is queued with BeginInvoke and
                // runs there later rather than inside this callback.
                this.BeginInvoke( new Action(ComboBox_Item_Update) );
            }
        }

        // コンボボックスアイテム追加
        private void ComboBox_Item_Update() {
            // Adds only network keys not already in the combo, so many replies still leave one
            // entry per network. The combo is enabled once it holds at least one entry.
            if ( CNetworkState.node_list.Any() ) {
                foreach (var set in CNetworkState.node_list) {
                    string key = set.Key;

                    if ( !comboBox_Network.Items.Contains(key) ) {
                        comboBox_Network.Items.Add(key);
                    }
                }

                if (comboBox_Network.Items.Count > 0) {
                    comboBox_Network.Enabled = true;
                }
            }
        }

        // 閉じるボタンクリック
        private void btn_Close_Click(object sender, EventArgs e) {
            this.Close();
        }

        // ネットワークコンボボックスアイテム選択
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            // Each selection first resets the grid to gray and disables button1, so nothing stays
            // marked from a previously chosen network.
            NetworkList_Clear();
            button1.Enabled = false;

            if (comboBox_Network.Text != "") {
                bool is_exist_mask_gateway = false;
                string network = comboBox_Network.Text;

                if (CNetworkState.node_list.ContainsKey(network)) {

                    // Shows the network key, including its "xx" fourth field, in the read-only
                    // address field.
                    uctr_IPaddress.Set_IP_Address(network);

                    // Each node number is painted blue on the label whose Text equals it. A node
                    // with no such label stays unpainted but remains in node_list.
                    foreach (int key in CNetworkState.node_list[network].ToArray()) {
                        foreach (object control in groupBox2.Controls) {
                            if (control is Label) {
                                if (((Label)control).Text == key.ToString()) {
                                    Label lbl = (Label)control;
                                    lbl.BackColor = Color.CornflowerBlue;

                                    // Mask and gateway come from the first node, in reply order,
                                    // that has an entry in mask_list; later nodes are not checked.
                                    if (!is_exist_mask_gateway) {
                                        string[] octets = network.Split('.');
                                        string host = octets[0] + "." + octets[1] + "." + octets[2] + "." + key.ToString();

                                        // The host key is rebuilt from the network's first three
                                        // octets plus the node, matching the key used in
                                        // udp_OnRcv.
                                        if (mask_list.ContainsKey(host)) {
                                            Cmask_gateway mg = mask_list[host];

                                            uctr_submask.Set_IP_Address(mg._subnet);
                                            uctlr_gateway.Set_IP_Address(mg._gateway);

                                            is_exist_mask_gateway = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // button1 opens frmLifeTimeLite and is enabled only for a network with at
                    // least one answering node.
                    if (CNetworkState.node_list[network].Any()) {
                        button1.Enabled = true;
                    }
                }
            }
        }

        // ネットワークリスト初期化
        private void NetworkList_Clear() {
            // Resets every label in groupBox2 except label5 to gray, which also removes the blue,
            // white, green and red marks left by selection and writing.
            foreach ( object control in groupBox2.Controls) {
                if (control is Label && control != label5) {
                    Label lbl = (Label)control;
                    lbl.BackColor = Color.DarkGray;
                }
            }
        }

        // 変更ボタンクリック
        private void button_Write_Click(object sender, EventArgs e) {
            // A fresh list each time, so nodes from an earlier write are not carried over.
            change_list = new List<string>();

            if (comboBox_Network.SelectedIndex >= 0) {

                // The mask check runs before the confirmation, so an invalid mask never reaches
                // the devices.
                if (ChkSubnetMask() == false) {
                    MessageBox.Show("You entered an invalid subnet mask.Please enter a valid mask.", "TCP/IP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (DialogResult.Yes == MessageBox.Show("Do you really want to write network settings?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Information)) {
                    // Removing "xx" leaves the prefix that node numbers are appended to:
                    // "192.168.1.xx" becomes "192.168.1.".
                    string nwork = comboBox_Network.Text.Replace("xx", "");

                    // Collects every blue label in groupBox2, while white labels that were clicked
                    // off are left out. The scan repeats once per node, and the Contains check
                    // keeps each label text only once.
                    foreach (int key in CNetworkState.node_list[comboBox_Network.Text]) {
                        foreach (object control in groupBox2.Controls) {
                            if (control is Label) {
                                Label lbl = (Label)control;

                                if (lbl.BackColor == Color.CornflowerBlue && !change_list.Contains(lbl.Text)) {
                                    change_list.Add(lbl.Text);
                                }
                            }
                        }
                    }

                    // If no label is blue, no write starts and the UDP link stays open.
                    if (change_list.Any()) {

                        try {
                            // The discovery link is closed before writing, and any error is
                            // ignored. RunWorkerCompleted later sets udp to null, so the next
                            // search opens a new link.
                            udp.Close();
                        }
                        catch {
                        }

                        // This is a string sort, so "10" comes before "2" and "9", and devices are
                        // written in that order.
                        change_list.Sort();

                        string[] param = new string[4];

                        param[0] = nwork;
                        param[1] = uctIP_After.Get_IP_Address().Replace("xx","");
                        param[2] = uctMask_After.Get_IP_Address();
                        param[3] = uctGateway_After.Get_IP_Address();

                        progressBar1.Value = 0;
                        // Each result adds 100 in ProgressChanged, so three devices give a maximum
                        // of 300 and the bar fills when the last result arrives.
                        progressBar1.Maximum =change_list.Count() * 100;

                        // The four strings reach DoWork as e.Argument in this order: current
                        // prefix, new prefix, mask, gateway.
                        backgroundWorker1.RunWorkerAsync(param);

                        // The group boxes and the Close button stay disabled until
                        // RunWorkerCompleted enables them again.
                        btn_Close.Enabled      = false;
                        groupBox1.Enabled      = false;
                        groupBox2.Enabled      = false;
                        groupBox3.Enabled      = false;
                        groupBox4.Enabled      = false;
                    }
                }
            }
        }

        /// <summary>
        /// Scans bits 0 to 31 from the lowest; once a 1 is seen, every higher bit must also be 1.
        /// 0xFFFFFF00 passes (bits 8 to 31 set), 0xFF00FF00 fails at bit 16, and bits above 31 of
        /// the ulong are not examined.
        /// </summary>
        private bool ChkSubnetMask() {
            ulong mask = uctMask_After.Get_IP_Value();
            bool maskStart = false;

            for (int i = 0; i < 32; i++) {
                if (maskStart) {
                    if (((mask >> i) & 0x1) == 0x0) {
                        return false;
                    }
                } else {
                    if (((mask >> i) & 0x1) == 0x1) {
                        maskStart = true;
                    }
                }
            }

            // Reaching here means no 0 followed a 1. A value of 0 never sets maskStart and is
            // rejected.
            if (maskStart) {
                return true;
            }

            return false;
        }

        // フォームクローズ前処理 - ネットワーク変更実行中はクローズ出来ない
        private void frmDiscovery_FormClosing(object sender, FormClosingEventArgs e) {
            // Refuses to close while the worker runs, so the form's controls stay alive for
            // ProgressChanged and RunWorkerCompleted.
            if ( backgroundWorker1.IsBusy ) {
                e.Cancel = true;
            }
        }

        // フォームクローズ - UDPポートクローズ
        private void frmDiscovery_FormClosed(object sender, FormClosedEventArgs e) {
            try {
                // The empty catch also covers udp being null, which happens before any search and
                // after a write.
                udp.Close();
            }
            catch {
            }
        }

        #region バックグランド処理
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
            string[] param = (string[])e.Argument;

            string key     = param[0];
            string new_ip  = param[1];
            string new_ms  = param[2];
            string new_gw  = param[3];

            bool function_ok;

            foreach (var set in change_list) {
                function_ok = false;

                // An exception from connecting or writing counts as a failure for that node only,
                // and the loop goes on with the next node.
                try {
                    // A new clstcp_com is made for each device, connected and closed within one
                    // pass of the loop.
                    clstcp_com tp = new clstcp_com(key + set);
                    tp.Connect();
                    function_ok = tp.Write_Network_Parameter(new_ip + set, new_ms, new_gw);
                    // If Write_Network_Parameter throws, Closed is skipped and the catch records a
                    // failure.
                    tp.Closed();
                }
                catch {
                    function_ok = false;
                }
                // The percentage argument carries the node number, not a percent; ProgressChanged
                // uses it to find the label, and the bool result travels as UserState.
                backgroundWorker1.ReportProgress(Convert.ToInt32(set), function_ok);
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            progressBar1.Value += 100;

            Label lbl = null;

            // Finds the first label in groupBox2 whose Text equals the reported node number.
            foreach (object control in groupBox2.Controls) {
                if (control is Label) {
                    if (((Label)control).Text == e.ProgressPercentage.ToString()) {
                        lbl = (Label)control;
                        break;
                    }
                }
            }

            // Green marks a successful write and red a failure. A node without a label only
            // advances the bar.
            if ((bool)e.UserState) {
                if (lbl != null) {
                    lbl.BackColor = Color.LimeGreen;
                }
            }
            else {
                if (lbl != null) {
                    lbl.BackColor = Color.Red;
                }
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

            // After every selected node has been tried, a reset message is broadcast to all
            // devices before the result is shown.
            CUdpComm.Send_Network_Message(CUdpComm.NMT.Reset, IPAddress.Broadcast);

            MessageBox.Show("Write Completed");

            // udp was closed before the worker started; null makes the next search create a new
            // CUdpComm.
            udp = null;

            groupBox1.Enabled = true;
            groupBox2.Enabled = true;
            groupBox3.Enabled = true;
            groupBox4.Enabled = true;
            btn_Close.Enabled = true;

            // node_list, mask_list and the grid colors are left as they are; the next search, a
            // selection or a refresh resets them.
            discovery_result.Clear();

            comboBox_Network.Items.Clear();

            comboBox_Network.Text = "";
            comboBox_Network.Tag = "";

            comboBox_Network.Enabled = false;
        }
        #endregion バックグランド処理
        #endregion イベント (frmDiscovery_Load)

        #region ゲートウェイコンボボックス メソッド

        // 変更前ゲートウェイコンボボックス - フォーカス受信
        private void cmbox_GatewayIpAddress_Enter(object sender, EventArgs e) {
            ComboBox comboBox = (ComboBox)sender;

            // Remembers the text at focus so that Leave can restore it.
            comboBox.Tag = comboBox.Text;
        }

        // 変更前ゲートウェイコンボボックスフォーカス消失
        private void cmbox_GatewayIpAddress_Leave(object sender, EventArgs e) {
            // 入力値チェック
            ComboBox comboBox = (ComboBox)sender;
            // Typed text that is not one of the listed local addresses is replaced by the text
            // held at focus.
            if (comboBox.Items.IndexOf(comboBox.Text) == -1 ) {
                comboBox.Text = (string)comboBox.Tag;
            }
        }
        #endregion ゲートウェイコンボボックス メソッド

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e) {
            string str = "";
            
            str = "IP Network Address Changer\r\n\r\n";

            str += "Ver " + Application.ProductVersion.ToString() + "\r\n";

            str += "Created by Example Devices Co., Ltd.";

            MessageBox.Show(str, "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void informationToolStripMenuItem_Click(object sender, EventArgs e) {
            // Opens frmLifeTimeLite modally; button1_Click does the same.
            frmLifeTimeLite frmLifetime = new frmLifeTimeLite();
            frmLifetime.ShowDialog();
        }

        private void button1_Click(object sender, EventArgs e) {
            frmLifeTimeLite frmLifetime = new frmLifeTimeLite();
            frmLifetime.ShowDialog();
        }

        private void frmDiscovery_KeyDown(object sender, KeyEventArgs e) {
            // F5 re-reads the local IPv4 addresses and resets the network combo, grid, button1 and
            // node_list, as button2_Click does.
            if ( e.KeyCode == Keys.F5) {
                IPAddress[] hosts = clsNetConfig.LocalIPv4();

                CNetworkState.node_list = new SortedList<string, List<int>>();

                cmbox_GatewayIpAddress.Items.Clear();

                comboBox_Network.Items.Clear();

                comboBox_Network.Text = "";
                comboBox_Network.Tag ="";

                comboBox_Network.Enabled = false;

                NetworkList_Clear();

                button1.Enabled = false;

                foreach (IPAddress addr in hosts) {
                    if (addr.AddressFamily == AddressFamily.InterNetwork) {
                        cmbox_GatewayIpAddress.Items.Add(addr.ToString());
                    }
                }

                // As at form load, this throws if no IPv4 address was found.
                cmbox_GatewayIpAddress.SelectedIndex = 0;
            }
        }

        private void button2_Click(object sender, EventArgs e) {
            // Performs the same reset as F5 in frmDiscovery_KeyDown.
            IPAddress[] hosts = clsNetConfig.LocalIPv4();

            CNetworkState.node_list = new SortedList<string, List<int>>();

            cmbox_GatewayIpAddress.Items.Clear();

            comboBox_Network.Items.Clear();

            comboBox_Network.Enabled = false;
            comboBox_Network.Text = "";
            comboBox_Network.Tag = "";

            NetworkList_Clear();

            button1.Enabled = false;

            foreach (IPAddress addr in hosts) {
                if (addr.AddressFamily == AddressFamily.InterNetwork) {
                    cmbox_GatewayIpAddress.Items.Add(addr.ToString());
                }
            }

            cmbox_GatewayIpAddress.SelectedIndex = 0;
        }

        private void label225_Click(object sender, EventArgs e) {
            Label lbl = (Label)sender;

            // Toggles only between blue (selected for writing) and white (deselected). Gray, green
            // and red labels ignore clicks, so a node that did not answer cannot be selected.
            if (lbl.BackColor == Color.CornflowerBlue || lbl.BackColor == Color.White) {
                if (lbl.BackColor == Color.CornflowerBlue) {
                    lbl.BackColor = Color.White;
                }
                else {
                    lbl.BackColor = Color.CornflowerBlue;
                }
            }
        }

        protected override void Dispose(bool disposing) {
            // components is released only on an explicit Dispose, not from the finalizer path.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
