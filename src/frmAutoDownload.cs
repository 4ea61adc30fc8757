/*
 * Lets the user pick network nodes and writes each one's neighbour data to it in the background.
 * On load, every node in share.network_list becomes a checkable row and a result entry. The Write
 * button copies the checked IPs into auto_download_setting and starts backgroundWorker1. For each
 * chosen IP that answers a ping, the worker treats the addresses one below and one above in the
 * last octet as neighbours, sends their parameters over TCP and uploads their logic files by FTP,
 * recording two status strings per IP in result. Progress events refresh the list from result on
 * the UI thread, and completion broadcasts a reset and re-enables the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Net;

namespace LDProgrammer
{
    public class frmAutoDownload : Form
    {
        /// <summary>
        /// Supplies network_list, a map from a key to a collection of node properties. The form
        /// reads it on load and again when the worker starts, so the worker sees the nodes as they
        /// are at that moment.
        /// </summary>
        clsshare share;
        /// <summary>
        /// Maps each node IP to its two status strings: index 0 feeds the "Result (IP-1)" column
        /// and index 1 the "Result (IP+1)" column. The worker writes it and ProgressChanged reads
        /// it, so every IP shown in the list must have an entry or the refresh throws
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<string, string[]> result = new Dictionary<string, string[]>();
        /// <summary>
        /// IPs that were checked when Write was pressed, in list order. It is filled on the UI
        /// thread while the worker is idle, and the worker reads it as its work queue.
        /// </summary>
        List<string> auto_download_setting = new List<string>();

        private IContainer components = null;
        private ProgressBar progressBar1;
        private Button button_Close;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button button1;
        private BackgroundWorker backgroundWorker1;
        private CheckBox checkBox1;
        private ColumnHeader columnHeader3;

        /// <summary>
        /// Controls are created here, but the list is filled only in the Load handler, after share
        /// has been stored.
        /// </summary>
        public frmAutoDownload(clsshare _share)
        {
            InitializeComponent();

            this.share = _share;
        }

        /// <summary>
        /// Each IP becomes one row and one result entry. Dictionary.Add throws ArgumentException if
        /// two nodes share an IP, which would stop the load.
        /// </summary>
        private void frmAutoDonload_Load(object sender, EventArgs e)
        {
            foreach (string key in share.network_list.Keys)
            {
                foreach (clsNodeProperty item in share.network_list[key].Values)
                {
                    listView1.Items.Add(new ListViewItem(new string[] { item.IP_Address, "-", "-" }));
                    result.Add(item.IP_Address, new string[] { "-", "-" });
                }
            }
            listView1.CheckBoxes = true;
            // Ticking Select All and then calling its handler directly marks every row checked,
            // even when the assignment raises no CheckedChanged event because the box was already
            // ticked.
            checkBox1.Checked = true;
            checkBox1_CheckedChanged(checkBox1, null);
        }

        /// <summary>
        /// Takes a snapshot of the checked rows and clears their status cells before starting the
        /// worker. Every control that could change the selection, start a second run or close the
        /// form is disabled, because RunWorkerAsync throws while the worker is busy and the worker
        /// reads auto_download_setting. All of this runs on the UI thread, so disabling the
        /// controls after RunWorkerAsync still happens before any progress event is handled.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            auto_download_setting.Clear();
            foreach (ListViewItem item in listView1.Items)
            {
                string ipadd = item.SubItems[0].Text;
                if (item.Checked)
                {
                    auto_download_setting.Add(ipadd);
                }
                item.SubItems[1].Text = "-";
                item.SubItems[2].Text = "-";
            }
            checkBox1.Enabled = false;
            listView1.Enabled = false;
            this.backgroundWorker1.RunWorkerAsync();
            this.button_Close.Enabled = false;
            this.button1.Enabled = false;
        }

        /// <summary>
        /// Processes the selected IPs one by one on a worker thread. For each reachable node it
        /// writes property blocks for the lower neighbour and then the upper one over a single TCP
        /// session, closes it, and then handles the lower and upper logic files, reconnecting for
        /// each logic command. A failure at any step sets ok to false, which skips every later step
        /// for that node but not for the next IP. Progress is reported at 0, 25, 50, 75 and 100 per
        /// node, so the bar restarts for each IP.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Indexes all nodes by IP so neighbours can be looked up. SortedDictionary.Add throws
            // on a duplicate IP, which ends the whole run and reaches RunWorkerCompleted as
            // e.Error. Every entry in result, including unselected ones, is reset to "-".
            SortedDictionary<string, clsNodeProperty> networkLib = new SortedDictionary<string, clsNodeProperty>();
            foreach (string key in share.network_list.Keys)
            {
                foreach (clsNodeProperty item in share.network_list[key].Values)
                {
                    networkLib.Add(item.IP_Address, item);
                    result[item.IP_Address] = new string[] { "-", "-" };
                }
            }

            foreach (string ipadd in auto_download_setting)
            {
                bool ok = true;
                result[ipadd] = new string[] { "-", "-" };
                // Passing the IP as user state makes ProgressChanged redraw all rows, showing the
                // cleared status for this node.
                backgroundWorker1.ReportProgress(0,ipadd);
                // An unreachable node goes straight to the else branch below, without any TCP or
                // FTP contact.
                ok = Monitorclass.ping_once(ipadd);
                if (ok)
                {

                    string[] sp = ipadd.Split('.');
                    int last_octet = Convert.ToInt32(sp[3]);

                    int down_octet = last_octet - 1;
                    if (down_octet == 0)
                    {
                        down_octet = 254;
                    }
                    int up_octet = last_octet + 1;
                    if (up_octet >= 255)
                    {
                        up_octet = 1;
                    }
                    string downipadd = sp[0] + "." + sp[1] + "." + sp[2] + "." + down_octet.ToString();
                    string upipadd = sp[0] + "." + sp[1] + "." + sp[2] + "." + up_octet.ToString();

                    // One TCP session carries both property writes. It is closed after the
                    // upper-neighbour step and reopened separately for each logic command.
                    clstcp_com tcp_com = new clstcp_com(ipadd);
                    tcp_com.Connect();

                    // There are three byte buffers per neighbour: b_list for entries with OD up to
                    // 11, pa_list for OD 0x1E, and pb_list for OD 0x10 to 0x13. Each value is
                    // appended big-endian in Length bytes; for example, value 0x1234 with Length 2
                    // gives 0x12, 0x34. Entries with any other OD or Length are left out.
                    List<byte> b_list = new List<byte>();
                    List<byte> pa_list = new List<byte>();
                    List<byte> pb_list = new List<byte>();
                    if (networkLib.ContainsKey(downipadd))
                    {
                        // Items are taken in the order param.Values enumerates them, and that
                        // order becomes the byte order sent.
                        foreach (clsItem item in networkLib[downipadd].param.Values)
                        {
                            Console.Write((item.OD.ToString()) + "-" + (item.SubIndex.ToString()) + ":" + (item.value.ToString()));
                            if (item.OD <= 11)
                            {
                                switch (item.Length)
                                {
                                    case 1:
                                        b_list.Add((byte)item.value);
                                        break;

                                    case 2:
                                        // The (byte) cast keeps the low 8 bits, so each shift
                                        // selects one byte of value, most significant first.
                                        b_list.Add((byte)((item.value >> 8) & 0xFF));
                                        b_list.Add((byte)(item.value & 0xFF));
                                        break;

                                    case 4:
                                        b_list.Add((byte)((item.value >> 24) & 0xFF));
                                        b_list.Add((byte)((item.value >> 16) & 0xFF));
                                        b_list.Add((byte)((item.value >> 8) & 0xFF));
                                        b_list.Add((byte)(item.value & 0xFF));
                                        break;

                                    default:
                                        break;
                                }
                            }
                            else if (item.OD == 0x1E)
                            {
                                switch (item.Length)
                                {
                                    case 1:
                                        pa_list.Add((byte)item.value);
                                        break;

                                    case 2:
                                        pa_list.Add((byte)((item.value >> 8) & 0xFF));
                                        pa_list.Add((byte)(item.value & 0xFF));
                                        break;

                                    case 4:
                                        pa_list.Add((byte)((item.value >> 24) & 0xFF));
                                        pa_list.Add((byte)((item.value >> 16) & 0xFF));
                                        pa_list.Add((byte)((item.value >> 8) & 0xFF));
                                        pa_list.Add((byte)(item.value & 0xFF));
                                        break;

                                    default:
                                        break;
                                }
                            }
                            else if (item.OD >= 0x10 && item.OD <= 0x13)
                            {
                                switch (item.Length)
                                {
                                    case 1:
                                        pb_list.Add((byte)item.value);
                                        break;

                                    case 2:
                                        pb_list.Add((byte)((item.value >> 8) & 0xFF));
                                        pb_list.Add((byte)(item.value & 0xFF));
                                        break;

                                    case 4:
                                        pb_list.Add((byte)((item.value >> 24) & 0xFF));
                                        pb_list.Add((byte)((item.value >> 16) & 0xFF));
                                        pb_list.Add((byte)((item.value >> 8) & 0xFF));
                                        pb_list.Add((byte)(item.value & 0xFF));
                                        break;

                                    default:
                                        break;
                                }
                            }

                        }

                        // Only the return of block 3 decides the status. Blocks 4 and 8 are sent
                        // only after it succeeds, and their results do not change ok.
                        if (tcp_com.Write_Parameter_All(3, b_list.ToArray()))
                        {
                            tcp_com.Write_Parameter_All(4, pa_list.ToArray());
                            tcp_com.Write_Parameter_All(8, pb_list.ToArray());
                            Console.WriteLine("下流OK");
                            result[ipadd][0] = "Property Completed.";
                        }
                        else
                        {
                            ok = false;
                            result[ipadd][0] = "Failed.";
                        }
                    }
                    else
                    {
                        // With no lower neighbour, the node's lower-side properties are removed
                        // instead. ok stays true, so the upper step still runs, and this column
                        // stays "NA" unless a later logic upload overwrites it.
                        tcp_com.Property_Remove_down();
                        Console.WriteLine("下流いない");
                        result[ipadd][0] = "NA";
                    }
                    // No user state is passed, so only the bar moves; the table is redrawn only on
                    // the 0 and 100 reports, which carry the IP.
                    backgroundWorker1.ReportProgress(25);

                    // Fresh buffers keep the lower neighbour's bytes from being sent ahead of the
                    // upper neighbour's.
                    b_list = new List<byte>();
                    pa_list = new List<byte>();
                    pb_list = new List<byte>();
                    // Skipped when the lower property write failed, which leaves this column at
                    // "-".
                    if (ok)
                    {
                        if (networkLib.ContainsKey(upipadd))
                        {
                            foreach (clsItem item in networkLib[upipadd].param.Values)
                            {
                                Console.Write((item.OD.ToString()) + "-" + (item.SubIndex.ToString()) + ":" + (item.value.ToString()));
                                if (item.OD <= 11)
                                {
                                    switch (item.Length)
                                    {
                                        case 1:
                                            b_list.Add((byte)item.value);
                                            break;

                                        case 2:
                                            b_list.Add((byte)((item.value >> 8) & 0xFF));
                                            b_list.Add((byte)(item.value & 0xFF));
                                            break;

                                        case 4:
                                            b_list.Add((byte)((item.value >> 24) & 0xFF));
                                            b_list.Add((byte)((item.value >> 16) & 0xFF));
                                            b_list.Add((byte)((item.value >> 8) & 0xFF));
                                            b_list.Add((byte)(item.value & 0xFF));
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                else if (item.OD == 0x1E)
                                {
                                    switch (item.Length)
                                    {
                                        case 1:
                                            pa_list.Add((byte)item.value);
                                            break;

                                        case 2:
                                            pa_list.Add((byte)((item.value >> 8) & 0xFF));
                                            pa_list.Add((byte)(item.value & 0xFF));
                                            break;

                                        case 4:
                                            pa_list.Add((byte)((item.value >> 24) & 0xFF));
                                            pa_list.Add((byte)((item.value >> 16) & 0xFF));
                                            pa_list.Add((byte)((item.value >> 8) & 0xFF));
                                            pa_list.Add((byte)(item.value & 0xFF));
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                else if (item.OD >= 0x10 && item.OD <= 0x13)
                                {
                                    switch (item.Length)
                                    {
                                        case 1:
                                            pb_list.Add((byte)item.value);
                                            break;

                                        case 2:
                                            pb_list.Add((byte)((item.value >> 8) & 0xFF));
                                            pb_list.Add((byte)(item.value & 0xFF));
                                            break;

                                        case 4:
                                            pb_list.Add((byte)((item.value >> 24) & 0xFF));
                                            pb_list.Add((byte)((item.value >> 16) & 0xFF));
                                            pb_list.Add((byte)((item.value >> 8) & 0xFF));
                                            pb_list.Add((byte)(item.value & 0xFF));
                                            break;

                                        default:
                                            break;
                                    }
                                }

                            }

                            // Blocks 5, 6 and 9 carry the upper neighbour's data the same way
                            // blocks 3, 4 and 8 carry the lower one's; only block 5's return
                            // decides the status.
                            if (tcp_com.Write_Parameter_All(5, b_list.ToArray()))
                            {
                                tcp_com.Write_Parameter_All(6, pa_list.ToArray());
                                tcp_com.Write_Parameter_All(9, pb_list.ToArray());
                                Console.WriteLine("上流OK");
                                result[ipadd][1] = "Property Completed.";
                            }
                            else
                            {
                                ok = false;
                                result[ipadd][1] = "Failed.";
                            }
                        }
                        else
                        {
                            // As on the lower side, the properties are removed, ok stays true, and
                            // the column is marked "NA.".
                            tcp_com.Property_Remove_up();
                            Console.WriteLine("上流いない");
                            result[ipadd][1] = "NA.";
                        }
                    }
                    // The session is closed even when ok is false; the later logic steps open
                    // their own connections on the same object.
                    tcp_com.Closed();
                    backgroundWorker1.ReportProgress(50);

                    // The lower neighbour's logic is uploaded as "user1" and the upper neighbour's
                    // as "user2", from FilePass\Logic\<LogicName>.bin. A LogicName of "" or "NA"
                    // means no file, so the node's logic for that side is removed instead.
                    clsftp ftp = new clsftp();
                    // Logic work starts only if both property steps succeeded or were not needed.
                    // For example, if block 3 was written but block 5 failed, ok is false, both
                    // logic steps are skipped, and the columns stay "Property Completed." and
                    // "Failed.".
                    if (ok)
                    {
                        if (networkLib.ContainsKey(downipadd))
                        {
                            string file_path = networkLib[downipadd].LogicName;
                            if (file_path != "" && file_path != "NA")
                            {
                                // A successful upload is followed by a separate connection that
                                // sends the sum-check command. A failed upload sets ok to false,
                                // which also skips the upper logic step.
                                ok = ftp.Uploade(ipadd, "user1", frmMain.FilePass + @"\Logic\" + file_path + ".bin");
                                if (ok)
                                {
                                    tcp_com.Connect();
                                    tcp_com.Logic_SumCheck_down();
                                    tcp_com.Closed();
                                    result[ipadd][0] = "Completed.";
                                }
                                else
                                {
                                    result[ipadd][0] = "Failed.";
                                }
                            }
                            else
                            {
                                tcp_com.Connect();
                                tcp_com.Logic_Remove_down();
                                tcp_com.Closed();
                                result[ipadd][0] = "Completed.";
                            }
                        }
                        else
                        {
                            // With no lower neighbour, the lower logic is removed but the column
                            // keeps the "NA" set earlier.
                            tcp_com.Connect();
                            tcp_com.Logic_Remove_down();
                            tcp_com.Closed();
                        }
                    }
                    backgroundWorker1.ReportProgress(75);
                    
                    // Runs only if every earlier step for this node succeeded.
                    if (ok)
                    {
                        if (networkLib.ContainsKey(upipadd))
                        {
                            string file_path = networkLib[upipadd].LogicName;
                            if (file_path != "" && file_path != "NA")
                            {
                                Thread.Sleep(1000);
                                ok = ftp.Uploade(ipadd, "user2", frmMain.FilePass + @"\Logic\" + file_path + ".bin");
                                if (ok)
                                {
                                    tcp_com.Connect();
                                    tcp_com.Logic_SumCheck_up();
                                    tcp_com.Closed();
                                    result[ipadd][1] = "Completed.";
                                }
                                else
                                {
                                    result[ipadd][1] = "Failed.";
                                }
                            }
                            else
                            {
                                tcp_com.Connect();
                                tcp_com.Logic_Remove_up();
                                tcp_com.Closed();
                                result[ipadd][1] = "Completed.";
                            }
                        }
                        else
                        {
                            tcp_com.Connect();
                            tcp_com.Logic_Remove_up();
                            tcp_com.Closed();
                        }
                    }
                    // Passing the IP again makes ProgressChanged redraw the table with this node's
                    // final status.
                    backgroundWorker1.ReportProgress(100,ipadd);
                }
                else
                {
                    // Reached only when the ping failed, so ok is false here and both columns
                    // end as "Failed.". The steps are reported without contacting the node.
                    clstcp_com tcp_com = new clstcp_com(ipadd);
                    try
                    {
                        backgroundWorker1.ReportProgress(0, ipadd);
                        backgroundWorker1.ReportProgress(25);
                        backgroundWorker1.ReportProgress(50);
                        backgroundWorker1.ReportProgress(75);
                    }
                    catch
                    {
                        ok = false;
                    }
                    if (result.ContainsKey(ipadd))
                    {
                        if (ok)
                        {
                            result[ipadd] = new string[] { "Completed.", "Completed." };
                        }
                        else
                        {
                            result[ipadd] = new string[] { "Failed.", "Failed." };
                        }
                    }
                    backgroundWorker1.ReportProgress(100, ipadd);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. progressBar1.Maximum is 10000, so the scale factor is 10000 / 100
        /// = 100 and a report of 25 sets the bar to 2500. Reports that carry an IP redraw every row
        /// from result, not just that IP's row.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = (progressBar1.Maximum / 100) * e.ProgressPercentage;
            if (e.UserState is string)
            {
                string ipadd = (string)e.UserState;
                foreach (var item in listView1.Items)
                {
                    if (item is ListViewItem)
                    {
                        (item as ListViewItem).SubItems[1].Text = result[(item as ListViewItem).SubItems[0].Text][0];
                        (item as ListViewItem).SubItems[2].Text = result[(item as ListViewItem).SubItems[0].Text][1];
                    }
                }
            }
        }

        /// <summary>
        /// Runs once after all selected nodes are processed. The reset is broadcast whenever the
        /// host has an IPv4 address, whatever the per-node results were, and also when no row was
        /// checked. Work that threw part-way broadcasts no reset and is reported as failed.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // ホストコンピュータのIPリスト取得
            IPAddress[] ip_list = clsNetConfig.LocalIPv4();
            // IPv4のみ抽出
            IEnumerable<IPAddress> ipV4_list = ip_list.Where(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
            if (e.Error == null && ipV4_list.Any())
            {
                CUdpComm.Send_Network_Message(CUdpComm.NMT.Reset, IPAddress.Broadcast);
            }

            if (e.Error != null)
            {
                MessageBox.Show("Download Failed.\n" + e.Error.Message, "Error");
            }
            else
            {
                MessageBox.Show("Download Completed");
            }
            // Re-enables the same controls that button1_Click disabled, so the form can be closed
            // or another run started.
            this.button_Close.Enabled = true;
            this.button1.Enabled = true;
            this.checkBox1.Enabled = true;
            listView1.Enabled = true;

        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
            return;
        }

        /// <summary>
        /// Cancels any close request while the worker runs, including one from the window's close
        /// box, because only the Close button is disabled at that time.
        /// </summary>
        private void frmAutoDonload_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker1.IsBusy)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sets every row's check to match Select All. Unticking it clears all rows, so individual
        /// choices are lost each time it is toggled.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView1.Items)
            {
                if (checkBox1.Checked)
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, then lets the
        /// base form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires every event handler. WorkerReportsProgress
        /// must stay true, because ReportProgress throws InvalidOperationException otherwise. The
        /// bar's Maximum of 10000 sets the scale used in ProgressChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.button_Close = new Button();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.button1 = new Button();
            this.backgroundWorker1 = new BackgroundWorker();
            this.checkBox1 = new CheckBox();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(16, 352);
            this.progressBar1.Maximum = 10000;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(344, 23);
            this.progressBar1.TabIndex = 5;
            // 
            // button_Close
            // 
            this.button_Close.Location = new Point(288, 384);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new Size(75, 23);
            this.button_Close.TabIndex = 4;
            this.button_Close.Text = "Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new EventHandler(this.button_Close_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3});
            this.listView1.Location = new Point(16, 32);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(344, 312);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "IP Address";
            this.columnHeader1.Width = 125;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Result (IP-1)";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Result (IP+1)";
            this.columnHeader3.Width = 100;
            // 
            // button1
            // 
            this.button1.Location = new Point(208, 384);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Write";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(288, 8);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(74, 16);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "Select All";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            // 
            // frmAutoDownload
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(379, 419);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button_Close);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAutoDownload";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Download";
            this.Load += new EventHandler(this.frmAutoDonload_Load);
            this.FormClosing += new FormClosingEventHandler(this.frmAutoDonload_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
