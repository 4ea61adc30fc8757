/*
 * Finds devices on a local network by broadcasting a UDP probe, then pushes a chosen firmware
 * image to the selected nodes over TCP on a background worker. Each discovery reply is recorded in
 * the shared CNetworkState.node_list, keyed by subnet text such as "192.168.1.xx", and those keys
 * fill comboBox_iplist. Choosing a subnet colours the numeric labels, and the labels coloured
 * CornflowerBlue become the update list in firmware_result. An image file is accepted only when a
 * byte-pattern search finds a marker in it. backgroundWorker1 then writes a Result per node;
 * ProgressChanged recolours the labels from those results, and RunWorkerCompleted broadcasts a
 * reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Net;
using System.Text;

namespace LDProgrammer
{
    public partial class frmFirmwareUpdate : Form
    {
        /// <summary>
        /// Created on the first Discovery click and reused by later clicks through Send_Only. An
        /// update closes and nulls it, and RunWorkerCompleted nulls it again, so the next discovery
        /// builds a new instance and attaches udp_OnRcv again.
        /// </summary>
        CUdpComm udp = null;

        /// <summary>
        /// A node's update state; ProgressChanged colours its label from it.
        /// </summary>
        private enum Result { Non, OK, NG, Downloading }

        /// <summary>
        /// Addresses that have replied since the last Discovery click, so that udp_OnRcv handles
        /// each address once. Each Discovery click clears it.
        /// </summary>
        List<IPAddress> discovery_result = new List<IPAddress>();
        /// <summary>
        /// Maps the node number (last address octet) to that node's Result for the current update.
        /// Create_FirmwareUpdate_List fills it, the worker thread writes it and ProgressChanged
        /// reads it on the UI thread. Sorting by key makes the worker visit nodes in ascending
        /// order.
        /// </summary>
        SortedList<int, Result> firmware_result = new SortedList<int, Result>();
        /// <summary>
        /// 1 when the update starts from button_nxp_uppdate and 2 when it starts from
        /// button_r8_update. It is passed to every clstcp_com call and decides whether
        /// Binary_Update runs right after each node's transfer (1) or in a later pass followed by a
        /// timed wait (2).
        /// </summary>
        byte Mode;
        /// <summary>
        /// The selected subnet with "xx" removed, for example "192.168.1.xx" becomes "192.168.1.".
        /// The worker appends a node number to it to form that node's address.
        /// </summary>
        String network_address = "";

        private IContainer components = null;
        private ProgressBar progressBar1;
        private GroupBox groupBox2;
        /// <summary>
        /// Labels are tied to nodes only by parsing their Text as an integer, never by field name.
        /// A label whose Text does not parse, or parses to 0, is skipped by every loop over
        /// groupBox2.Controls.
        /// </summary>
        private Label label225;
        private Label label193;
        private Label label161;
        private Label label129;
        private Label label97;
        private Label label65;
        private Label label33;
        private Label label5;
        private Label label256;
        private Label label224;
        private Label label192;
        private Label label160;
        private Label label128;
        private Label label96;
        private Label label64;
        private Label label32;
        private ComboBox comboBox_iplist;
        private Label label255;
        private Label label223;
        private Label label191;
        private Label label159;
        private Label label127;
        private Label label95;
        private Label label63;
        private Label label17;
        private Label label254;
        private Label label222;
        private Label label190;
        private Label label158;
        private Label label126;
        private Label label94;
        private Label label62;
        private Label label31;
        private Label label253;
        private Label label221;
        private Label label189;
        private Label label157;
        private Label label125;
        private Label label93;
        private Label label61;
        private Label label9;
        private Label label252;
        private Label label220;
        private Label label188;
        private Label label156;
        private Label label124;
        private Label label92;
        private Label label60;
        private Label label30;
        private Label label251;
        private Label label219;
        private Label label187;
        private Label label155;
        private Label label123;
        private Label label91;
        private Label label59;
        private Label label16;
        private Label label250;
        private Label label218;
        private Label label186;
        private Label label154;
        private Label label122;
        private Label label90;
        private Label label58;
        private Label label29;
        private Label label249;
        private Label label217;
        private Label label185;
        private Label label153;
        private Label label121;
        private Label label89;
        private Label label57;
        private Label label8;
        private Label label248;
        private Label label216;
        private Label label184;
        private Label label152;
        private Label label120;
        private Label label88;
        private Label label56;
        private Label label28;
        private Label label247;
        private Label label215;
        private Label label183;
        private Label label151;
        private Label label119;
        private Label label87;
        private Label label55;
        private Label label15;
        private Label label246;
        private Label label214;
        private Label label182;
        private Label label150;
        private Label label118;
        private Label label86;
        private Label label54;
        private Label label27;
        private Label label245;
        private Label label213;
        private Label label181;
        private Label label149;
        private Label label117;
        private Label label85;
        private Label label53;
        private Label label7;
        private Label label244;
        private Label label212;
        private Label label180;
        private Label label148;
        private Label label116;
        private Label label84;
        private Label label52;
        private Label label26;
        private Label label243;
        private Label label211;
        private Label label179;
        private Label label147;
        private Label label115;
        private Label label83;
        private Label label51;
        private Label label14;
        private Label label242;
        private Label label210;
        private Label label178;
        private Label label146;
        private Label label114;
        private Label label82;
        private Label label50;
        private Label label25;
        private Label label241;
        private Label label209;
        private Label label177;
        private Label label145;
        private Label label113;
        private Label label81;
        private Label label49;
        private Label label6;
        private Label label240;
        private Label label208;
        private Label label176;
        private Label label144;
        private Label label112;
        private Label label80;
        private Label label48;
        private Label label24;
        private Label label239;
        private Label label207;
        private Label label175;
        private Label label143;
        private Label label111;
        private Label label79;
        private Label label47;
        private Label label13;
        private Label label238;
        private Label label206;
        private Label label174;
        private Label label142;
        private Label label110;
        private Label label78;
        private Label label46;
        private Label label23;
        private Label label237;
        private Label label205;
        private Label label173;
        private Label label141;
        private Label label109;
        private Label label77;
        private Label label45;
        private Label label4;
        private Label label236;
        private Label label204;
        private Label label172;
        private Label label140;
        private Label label108;
        private Label label76;
        private Label label44;
        private Label label22;
        private Label label235;
        private Label label203;
        private Label label171;
        private Label label139;
        private Label label107;
        private Label label75;
        private Label label43;
        private Label label12;
        private Label label234;
        private Label label202;
        private Label label170;
        private Label label138;
        private Label label106;
        private Label label74;
        private Label label42;
        private Label label21;
        private Label label233;
        private Label label201;
        private Label label169;
        private Label label137;
        private Label label105;
        private Label label73;
        private Label label41;
        private Label label3;
        private Label label232;
        private Label label200;
        private Label label168;
        private Label label136;
        private Label label104;
        private Label label72;
        private Label label40;
        private Label label20;
        private Label label231;
        private Label label199;
        private Label label167;
        private Label label135;
        private Label label103;
        private Label label71;
        private Label label39;
        private Label label11;
        private Label label230;
        private Label label198;
        private Label label166;
        private Label label134;
        private Label label102;
        private Label label70;
        private Label label38;
        private Label label19;
        private Label label229;
        private Label label197;
        private Label label165;
        private Label label133;
        private Label label101;
        private Label label69;
        private Label label37;
        private Label label2;
        private Label label228;
        private Label label196;
        private Label label164;
        private Label label132;
        private Label label100;
        private Label label68;
        private Label label36;
        private Label label18;
        private Label label227;
        private Label label195;
        private Label label163;
        private Label label131;
        private Label label99;
        private Label label67;
        private Label label35;
        private Label label10;
        private Label label226;
        private Label label194;
        private Label label162;
        private Label label130;
        private Label label98;
        private Label label66;
        private Label label34;
        private Label label1;
        private GroupBox groupBox1;
        private ComboBox cmbox_GatewayIpAddress;
        private Button btn_Discovery;
        private Button btn_Close;
        private GroupBox groupBox3;
        private Button button_nxp_uppdate;
        private Button button_nxp_file;
        private TextBox textBox_nxp;
        private GroupBox groupBox4;
        private Button button_r8_file;
        private Button button_r8_update;
        private TextBox textBox_r8;
        private OpenFileDialog openFileDialog1;
        private BackgroundWorker backgroundWorker1;
        private Label label_color1;
        private Label label_color3;
        private Label label_color2;
        private Panel panel1;
        private Label label_color3_comment;
        private Label label_color2_comment;
        private Label label_color1_comment;

        /// <summary>
        /// Encodes strSearch as ASCII and scans bData from offset 0 with ReadMemoryStream,
        /// returning true when that byte sequence occurs anywhere. button_nxp_file_Click uses it to
        /// accept only images that contain its marker text.
        /// </summary>
        public bool SearchStringFromBinary(byte[] bData, string strSearch)
        {
            bool found = false;

            MemoryStream ms = new MemoryStream(bData);

            byte[] bCode = Encoding.ASCII.GetBytes(strSearch);

            int n = ReadMemoryStream(ref ms, bCode, bCode.Length, 0);

            if (n != -1)
            {
                found = true;
            }

            ms.Close();
            ms.Dispose();

            return found;
        }
        /// <summary>
        /// Same search as the string overload, but with raw bytes that need not be text;
        /// button_r8_file_Click uses it with its byte pattern.
        /// </summary>
        public bool SearchStringFromBinary(byte[] bData, byte[] search)
        {
            bool found = false;

            MemoryStream ms = new MemoryStream(bData);

            int n = ReadMemoryStream(ref ms, search, search.Length, 0);

            if (n != -1)
            {
                found = true;
            }

            ms.Close();
            ms.Dispose();

            return found;
        }

        /// <summary>
        /// Scans forward from nOffSet one byte at a time for bCmp[0]. On a hit it reads the next
        /// nCompLength-1 bytes and compares them with the rest of bCmp through CompareArray. It
        /// returns the position just past the match, or -1 once the end is reached. Example,
        /// searching "AB" in "xAB": reading x gives nSeek 1, reading A gives nSeek 2 (a hit),
        /// reading B gives nSeek 3 and a match, so it returns 3. nCompLength must be at least 1,
        /// because 0 gives a negative array size and throws.
        /// </summary>
        public int ReadMemoryStream(ref MemoryStream ms, byte[] bCmp, int nCompLength, int nOffSet)
        {
            int nRet = -1;

            byte[] bRead = new byte[1];
            // Both buffers exclude the first byte, since that byte is matched on its own before
            // the rest is read.
            byte[] srcText = new byte[nCompLength - 1];
            byte[] destText = new byte[nCompLength - 1];

            for (int n = 1; n < nCompLength; n++)
            {
                destText[n - 1] = bCmp[n];
            }

            int nSeek = nOffSet;

            do
            {
                // Read returns the number of bytes it actually read, so nSeek follows the stream
                // position. The Seek that follows keeps the stream and nSeek aligned.
                nSeek += ms.Read(bRead, 0, 1);
                ms.Seek(nSeek, SeekOrigin.Begin);

                if (bRead[0] == bCmp[0])
                {
                    int nHit = nSeek;
                    nSeek += ms.Read(srcText, 0, nCompLength - 1);
                    ms.Seek(nSeek, SeekOrigin.Begin);

                    if (this.CompareArray(srcText, destText))
                    {
                        // exists.
                        nRet = nSeek;
                        break;
                    }
                    else
                    {
                        // On a mismatch, scanning goes back to the byte after the first-byte hit,
                        // not past the whole window, so a match that starts inside the failed
                        // window is still found. Example: "AAB" in "AAAB" fails at offset 0 and
                        // then matches from offset 1.
                        nSeek = nHit;
                        ms.Seek(nSeek, SeekOrigin.Begin);

                        if (nSeek >= ms.Length)
                        {
                            break;
                        }
                    }
                }
            } while (nSeek < ms.Length);

            return nRet;
        }

        /// <summary>
        /// Compares element by element. It returns false if either array is null or the lengths
        /// differ, and two empty arrays compare equal.
        /// </summary>
        public bool CompareArray(byte[] bytSrc, byte[] bytDest)
        {
            if ((bytSrc == null) || (bytDest == null))
            {
                return false;
            }

            if (bytSrc.Length != bytDest.Length)
            {
                return false;
            }

            int Length = bytSrc.Length;
            Boolean equal = true;

            for (int i = 0; i < Length; i++)
            {
                if (bytSrc[i] != bytDest[i])
                {
                    equal = false;
                    break;
                }
            }
            return equal;
        }

        /// <summary>
        /// Reads the whole file into bData with a single Read and returns true on success. Any
        /// exception gives false; if opening the file throws, bData keeps whatever value it was
        /// passed. The update handlers pass null and test the array for null instead of the return
        /// value.
        /// </summary>
        private bool ReadBinFile(string strFileName, ref byte[] bData)
        {
            bool ok = false;

            try
            {
                FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read);

                bData = new byte[fs.Length];

                fs.Read(bData, 0, bData.Length);

                fs.Close();

                ok = true;
            }
            catch (Exception)
            {
            }

            return ok;
        }

        /// <summary>
        /// Saves the current text in Tag so that Leave can restore it.
        /// </summary>
        private void cmbox_GatewayIpAddress_Enter(object sender, EventArgs e)
        {
            ComboBox cbox = (ComboBox)sender;
            cbox.Tag = cbox.Text;
        }

        /// <summary>
        /// If the typed text does not match one of the items, the text saved on Enter is put back.
        /// The box therefore holds only a listed local address once focus leaves.
        /// </summary>
        private void cmbox_GatewayIpAddress_Leave(object sender, EventArgs e)
        {
            ComboBox cbox = (ComboBox)sender;

            if (cbox.Items.IndexOf(cbox.Text) == -1)
            {
                cbox.Text = (String)cbox.Tag;
            }
        }

        public frmFirmwareUpdate()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Lists the local IPv4 addresses from clsNetConfig.LocalIPv4, keeping only InterNetwork
        /// ones, and selects the first. With no such address the list is empty and setting
        /// SelectedIndex to 0 throws.
        /// </summary>
        private void frmFirmwareUpdate_Load(object sender, EventArgs e)
        {
            IPAddress[] adrList = clsNetConfig.LocalIPv4();
            foreach (IPAddress address in adrList)
            {
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    this.cmbox_GatewayIpAddress.Items.Add(address.ToString());
                }
            }

            this.cmbox_GatewayIpAddress.SelectedIndex = 0;
        }

        void udp_OnRcv(IPAddress ipAddress, byte[] bData, CUdpComm.Enum_UdpType enumUdpType)
        {
            if (!discovery_result.Contains(ipAddress))
            {
                discovery_result.Add(ipAddress);

                String str_ipaddress = ipAddress.ToString();
                String[] strs = str_ipaddress.Split('.');
                String net_addr = strs[0] + "." + strs[1] + "." + strs[2] + ".xx";

                if (!CNetworkState.node_list.ContainsKey(net_addr))
                {
                    CNetworkState.node_list.Add(net_addr, new List<int>());
                }

                int node_addr = Convert.ToInt32(strs[3]);
                if (!CNetworkState.node_list[net_addr].Contains(node_addr))
                {
                    CNetworkState.node_list[net_addr].Add(node_addr);
                }

                BeginInvoke(new Action(ComboBox_Item_Update));
            }
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. It adds subnet keys that are not yet listed
        /// and never removes any, then enables groupBox2 so the node labels become usable.
        /// </summary>
        private void ComboBox_Item_Update()
        {
            if (CNetworkState.node_list.Any())
            {
                foreach (var item in CNetworkState.node_list)
                {
                    String net_addr = item.Key;
                    if (!comboBox_iplist.Items.Contains(net_addr))
                    {
                        comboBox_iplist.Items.Add(net_addr);
                    }
                }
            }
            groupBox2.Enabled = true;
        }

        /// <summary>
        /// The first click creates the UDP object on the chosen local address, attaches udp_OnRcv
        /// and broadcasts four 0xFF bytes to port 40002; later clicks reuse it through Send_Only.
        /// Both the shared node_list and the subnet list are rebuilt from scratch, and
        /// discovery_result is cleared so that nodes replying again are counted again.
        /// </summary>
        private void btn_Discovery_Click(object sender, EventArgs e)
        {
            this.btn_Discovery.Enabled = false;

            if (this.cmbox_GatewayIpAddress.Text == "")
            {
                MessageBox.Show("IP Address is not inputted.");
                // A DialogResult of None keeps the form open when it is shown as a dialog.
                this.DialogResult = DialogResult.None;
                this.btn_Discovery.Enabled = true;
                return;
            }

            CNetworkState.node_list = new SortedList<String, List<int>>();
            comboBox_iplist.Items.Clear();

            if (udp == null)
            {
                this.udp = new CUdpComm();
                udp.IPAddr = this.cmbox_GatewayIpAddress.Text;
                udp.Discovery = true;

                discovery_result.Clear();

                byte[] bData = { 0xFF, 0xFF, 0xFF, 0xFF };
                // The handler is attached before the send: a reply that comes before it is dropped.
                udp.OnRcv += new CUdpComm.OnReceiveHandler(udp_OnRcv);

                udp.Send(bData, "255.255.255.255", 40002);
            }
            else
            {
                discovery_result.Clear();

                byte[] bData = { 0xFF, 0xFF, 0xFF, 0xFF };
                udp.Send_Only(bData, "255.255.255.255", 40002);
            }

            this.btn_Discovery.Enabled = true;
        }

        /// <summary>
        /// Colours each numeric label CornflowerBlue when its node replied on the selected subnet
        /// and DarkGray otherwise. The colour is the selection state, because
        /// Create_FirmwareUpdate_List later picks as targets exactly the labels that are
        /// CornflowerBlue. It also enables both file groups and sets the legend.
        /// </summary>
        private void comboBox_iplist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_iplist.Text != "")
            {
                string netaddr = comboBox_iplist.Text;

                foreach (var label in groupBox2.Controls)
                {
                    if (label is Label)
                    {
                        Label lbl = (Label)label;
                        int node_num = 0;
                        try
                        {
                            node_num = Convert.ToInt32(lbl.Text);
                        }
                        catch { }
                        if (node_num != 0)
                        {
                            if (CNetworkState.node_list[netaddr].Contains(node_num))
                            {
                                lbl.BackColor = Color.CornflowerBlue;
                            }
                            else
                            {
                                lbl.BackColor = Color.DarkGray;
                            }
                        }
                    }
                }

                this.groupBox3.Enabled = true;
                this.groupBox4.Enabled = true;

                label_color1.BackColor = Color.CornflowerBlue;
                label_color1_comment.Text = "Connect (Update)";
                label_color2.BackColor = Color.White;
                label_color2_comment.Text = "Connect (No Update)";
                label_color3.BackColor = Color.DarkGray;
                label_color3_comment.Text = "Disconnect";
            }
        }

        /// <summary>
        /// Accepts the chosen file only when its bytes contain the ASCII marker, then enables the
        /// update button. A file that cannot be read leaves the form unchanged and shows no
        /// message.
        /// </summary>
        private void button_nxp_file_Click(object sender, EventArgs e)
        {
            DialogResult res = this.openFileDialog1.ShowDialog();
            if (res == DialogResult.OK)
            {
                byte[] bData = null;
                bool loaded = ReadBinFile(this.openFileDialog1.FileName.Trim(), ref bData);

                if (loaded)
                {
                    if (SearchStringFromBinary(bData, "IB-E01"))
                    {
                        this.textBox_nxp.Text = this.openFileDialog1.FileName;
                        this.button_nxp_uppdate.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("The selected file is not supported.");
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as button_nxp_file_Click, but the file is matched against a fixed byte pattern
        /// instead of text.
        /// </summary>
        private void button_r8_file_Click(object sender, EventArgs e)
        {
            DialogResult res = openFileDialog1.ShowDialog();
            if (res == DialogResult.OK)
            {
                byte[] bData = null;
                bool loaded = ReadBinFile(this.openFileDialog1.FileName.Trim(), ref bData);

                if (loaded)
                {
                    byte[] bin_check = { 0x52, 0xff, 0xc6, 0x38, 0xff, 0xc6, 0x43 };
                    if (SearchStringFromBinary(bData, bin_check))
                    {
                        this.textBox_r8.Text = this.openFileDialog1.FileName;
                        this.button_r8_update.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("The selected file is not supported.");
                    }
                }
            }
        }

        /// <summary>
        /// Sets network_address from the selected subnet, then adds every CornflowerBlue numeric
        /// label to firmware_result as Non; repeated node numbers are skipped. Any exception is
        /// swallowed and the entries added so far are kept. Returns whether at least one node was
        /// added.
        /// </summary>
        private bool Create_FirmwareUpdate_List()
        {
            network_address = comboBox_iplist.Text.Replace("xx", "").Trim();
            firmware_result.Clear();

            try
            {
                foreach (var label in groupBox2.Controls)
                {
                    if (label is Label)
                    {
                        Label lbl = (Label)label;
                        int node_num = 0;
                        try
                        {
                            node_num = Convert.ToInt32(lbl.Text);
                        }
                        catch { }
                        if (node_num != 0)
                        {
                            if (lbl.BackColor == Color.CornflowerBlue)
                            {
                                if (!firmware_result.ContainsKey(node_num))
                                {
                                    firmware_result.Add(node_num, Result.Non);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            if (firmware_result.Any())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The button's text is its state: "Update" starts an update, and "Cancel", which DoWork
        /// sets, asks to cancel. Starting closes the discovery UDP object, builds the node list,
        /// and after confirmation broadcasts NMT.Stop before the image is loaded. Cancelling only
        /// sets CancellationPending; the worker checks it between nodes, so the node in progress
        /// finishes its transfer first.
        /// </summary>
        private void button_nxp_uppdate_Click(object sender, EventArgs e)
        {
            if (button_nxp_uppdate.Text == "Update")
            {
                if (textBox_nxp.Text != "")
                {
                    try
                    {
                        udp.Close();
                        udp = null;
                    }
                    catch { }
                    if (Create_FirmwareUpdate_List())
                    {
                        if (DialogResult.OK == MessageBox.Show("Make sure disconnected I/O Connection.\r\nThe Ladder program will be stopped while updating the firmware.\r\nClick OK to updating the firmware", "Firmware Update", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
                        {
                            CUdpComm.Send_Network_Message(CUdpComm.NMT.Stop, IPAddress.Broadcast);
                            byte[] image = null;
                            ReadBinFile(textBox_nxp.Text, ref image);
                            if (image != null)
                            {
                                Mode = 1;
                                // DoWork reports block numbers 1..n, which ProgressChanged scales by 100.
                                progressBar1.Maximum = (image.Length + 511) / 512 * 100;
                                backgroundWorker1.RunWorkerAsync(image);
                                Change_Update_Mode(true);
                            }
                        }
                    }
                }
            }
            else
            {
                if (DialogResult.Yes == MessageBox.Show("Are you shre to cancel firmware update?", "Fimrware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    backgroundWorker1.CancelAsync();
                    button_nxp_uppdate.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Same flow as button_nxp_uppdate_Click but with Mode 2, whose progress range must also
        /// cover the final wait in DoWork.
        /// </summary>
        private void button_r8_update_Click(object sender, EventArgs e)
        {
            if (button_r8_update.Text == "Update")
            {
                if (textBox_r8.Text != "")
                {
                    try
                    {
                        udp.Close();
                        udp = null;
                    }
                    catch { }
                    if (Create_FirmwareUpdate_List())
                    {
                        if (DialogResult.OK == MessageBox.Show("Make sure disconnected I/O Connection.\r\nThe Ladder program will be stopped while updating the firmware.\r\nClick OK to updating the firmware", "Firmware Update", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
                        {
                            CUdpComm.Send_Network_Message(CUdpComm.NMT.Stop, IPAddress.Broadcast);
                            byte[] image = null;
                            ReadBinFile(textBox_r8.Text, ref image);
                            if (image != null)
                            {
                                Mode = 2;
                                // Mode 2 also reports up to node count + 900 during its final wait.
                                progressBar1.Maximum = Math.Max((image.Length + 511) / 512, firmware_result.Count + 900) * 100;
                                backgroundWorker1.RunWorkerAsync(image);
                                Change_Update_Mode(true);
                            }
                        }
                    }
                }
            }
            else
            {
                if (DialogResult.Yes == MessageBox.Show("Do you really want to cancel firmware update?", "Fimrware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    backgroundWorker1.CancelAsync();
                    button_r8_update.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. The block count is the image length divided by 512, rounded
        /// up, and the last block holds the remainder, or a full 512 bytes when the length divides
        /// exactly. Example: 1300 bytes gives 3 blocks with 276 bytes in the last; 1024 bytes gives
        /// 2 blocks with 512 in the last. Each node is pinged, connected, switched to firmware
        /// mode, erased, sent the image info and then the blocks numbered from 1, and finally told
        /// the transfer is complete. A failure at any step marks the node NG.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            byte[] FwUpdateData = (byte[])e.Argument;
            if (FwUpdateData != null)
            {
                int send_count_max = FwUpdateData.Length / 512;
                int send_count_rem = FwUpdateData.Length % 512;

                if (send_count_rem != 0)
                {
                    send_count_max++;
                }
                if (send_count_rem == 0)
                {
                    send_count_rem = 512;
                }

                // Controls can only be touched on the UI thread. Setting both update buttons to
                // "Cancel" is how their click handlers detect a running update.
                BeginInvoke(new Action(() =>
                {
                    button_nxp_uppdate.Text = "Cancel";
                    button_r8_update.Text = "Cancel";
                    button_nxp_file.Enabled = false;
                    button_r8_file.Enabled = false;
                    comboBox_iplist.Enabled = false;
                    btn_Close.Enabled = false;
                    button_nxp_uppdate.Enabled = true;
                    button_r8_update.Enabled = true;
                }));

                // Iterates over a copy of the keys because the loop assigns new values into
                // firmware_result, and changing a SortedList while enumerating it throws.
                foreach (int node_num in firmware_result.Keys.ToArray())
                {
                    bool ok = false;
                    string ipaddr = network_address + node_num.ToString();
                    // Cancellation is checked once per node, before that node is contacted, so
                    // every node still waiting when cancel is requested ends as NG.
                    if (backgroundWorker1.CancellationPending)
                    {
                        ok = false;
                    }
                    else
                    {
                        // A node that does not answer the ping is never connected and ends as NG.
                        if (Monitorclass.ping_once(ipaddr))
                        {
                            clstcp_com tcp = new clstcp_com(ipaddr);
                            ok = tcp.Connect();
                            if (ok)
                            {
                                // ProgressChanged shows this state in orange on the next report.
                                firmware_result[node_num] = Result.Downloading;
                                ok = tcp.Change_Firmware_Mode(Mode);
                                if (ok)
                                {
                                    ok = tcp.Remove_Firmware_Data(Mode);
                                    if (ok)
                                    {
                                        ok = tcp.Send_Binary_Info(Mode, FwUpdateData);
                                        if (ok)
                                        {
                                            for (int i = 0; i < send_count_max; i++)
                                            {
                                                // ok holds the result of the previous block, so the
                                                // first failed write stops the transfer to that
                                                // node.
                                                if (!ok)
                                                {
                                                    break;
                                                }
                                                byte[] Data = null;
                                                if (i + 1 == send_count_max)
                                                {
                                                    Data = new byte[send_count_rem];
                                                }
                                                else
                                                {
                                                    Data = new byte[512];
                                                }
                                                Array.Copy(FwUpdateData, i * 512, Data, 0, Data.Length);
                                                ok = tcp.Write_Binary_Data(Mode, Data, i + 1);

                                                // Reports the 1-based block number, which
                                                // ProgressChanged multiplies by 100 to set the bar.
                                                backgroundWorker1.ReportProgress((i + 1));
                                            }
                                        }
                                    }
                                    if (ok)
                                    {
                                        ok = tcp.Binary_Send_Complete(Mode);
                                    }
                                    // Mode 1 applies the image right after its transfer. Mode 2
                                    // postpones that step to the second pass below.
                                    if (ok && (Mode == 1))
                                    {
                                        ok = tcp.Binary_Update(Mode);
                                    }
                                }
                                // Reached whenever Connect succeeded, whatever the later steps
                                // returned.
                                tcp.Closed();
                            }
                        }
                    }

                    if (ok)
                    {
                        firmware_result[node_num] = Result.OK;
                    }
                    else
                    {
                        firmware_result[node_num] = Result.NG;
                    }
                    // A value of 0 means one node has finished: ProgressChanged fills the bar and
                    // recolours the labels.
                    backgroundWorker1.ReportProgress(0);
                }
                if (Mode == 2)
                {
                    int wait_count = 900;

                    BeginInvoke(new Action(() =>
                        {
                            MessageBox.Show("Do not turn off IB-E or remove power connector during updating.\r\nThe firmware of IB-E may become damaged.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }));

                    int i = 1;
                    // Reading firmware_result directly is fine here because this loop makes no
                    // writes to it. Each OK node gets Binary_Update, but return values and
                    // exceptions are ignored, so every result stays OK.
                    foreach (var item in firmware_result)
                    {
                        if (item.Value == Result.OK)
                        {
                            string ipaddr = network_address + item.Key.ToString();
                            try
                            {
                                clstcp_com tcp = new clstcp_com(ipaddr);
                                tcp.Connect();
                                tcp.Binary_Update(Mode);
                                tcp.Closed();
                            }
                            catch
                            {
                            }
                        }
                        backgroundWorker1.ReportProgress(i);
                        i++;
                    }
                    // Waits 900 × 100 ms, about 90 seconds. i keeps rising to the node count plus
                    // 900, which the maximum set in button_r8_update_Click allows for.
                    for (int cnt = 0; cnt < wait_count; cnt++)
                    {
                        System.Threading.Thread.Sleep(100);
                        backgroundWorker1.ReportProgress(i);
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. Each numeric label whose node is in
        /// firmware_result turns Lime for OK, Red for NG and Orange for Downloading; Non leaves the
        /// label's colour as it is. A report of 0 fills the bar; any other value n sets it to
        /// n*100, so block 7 shows as 700.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                foreach (var label in groupBox2.Controls)
                {
                    if (label is Label)
                    {
                        Label lbl = (Label)label;
                        int node_num = 0;
                        try
                        {
                            node_num = Convert.ToInt32(lbl.Text);
                        }
                        catch { }
                        if (node_num != 0)
                        {
                            if (firmware_result.ContainsKey(node_num))
                            {
                                Result res = firmware_result[node_num];
                                switch (res)
                                {
                                    case Result.Non: break;
                                    case Result.OK: lbl.BackColor = Color.Lime; break;
                                    case Result.NG: lbl.BackColor = Color.Red; break;
                                    case Result.Downloading: lbl.BackColor = Color.Orange; break;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            if (e.ProgressPercentage == 0)
            {
                progressBar1.Value = progressBar1.Maximum;
            }
            else
            {
                progressBar1.Value = e.ProgressPercentage * 100;
            }
        }

        /// <summary>
        /// Broadcasts NMT.Reset in both modes, restores the controls through
        /// Change_Update_Mode(false), and drops udp so the next discovery builds a new instance. It
        /// also runs after a cancellation and shows the same completion message.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Mode == 2)
            {
                CUdpComm.Send_Network_Message(CUdpComm.NMT.Reset, IPAddress.Broadcast);
            }
            else
            {
                CUdpComm.Send_Network_Message(CUdpComm.NMT.Reset, IPAddress.Broadcast);
            }
            Change_Update_Mode(false);
            udp = null;
            MessageBox.Show("Firmware Update Completed.");
        }

        /// <summary>
        /// Closes the discovery UDP object if one is still open; any exception from Close is
        /// ignored.
        /// </summary>
        private void frmFirmwareUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (udp != null)
                {
                    udp.Close();
                }
            }
            catch { }
        }
    }
}
