/*
 * Lists every node of every line in the shared network list, then checks each one on a background
 * worker: it pings the node, reads its header, life-time counters, serial, firmware versions and
 * MAC over clstcp_com, and fills one list row per node. Progress goes to a wait window sized at
 * eight steps per row. A context menu, blocked while a scan runs, acts on the selected row:
 * rescan, write or clear the life-time counters, export the rows to CSV, or fetch the logic backup
 * stored on the node. A fetched backup is unzipped, deserialized through a binder that admits a
 * fixed set of types, and added to or replaces an entry in the shared logic list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;
using System.Drawing;
using LDProgrammer;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
namespace LDProgrammer
{
    public partial class frmLifeTime : Form
    {
        /// <summary>
        /// Shared state: network_list supplies the rows on load, and ld_list receives logic fetched
        /// from a node.
        /// </summary>
        private clsshare share;      
        /// <summary>
        /// Wait window, created anew by each Reload; the progress handler steps it and the
        /// completion handler closes it.
        /// </summary>
        private frmwait frm;
        public frmLifeTime(clsshare _share)
        {
            this.InitializeComponent();
            this.share = _share;                      
            CheckForIllegalCrossThreadCalls = false;
        }        
        private void frmLifeTime_Load(object sender, EventArgs e)
        {            
            // Rows follow the outer dictionary's enumeration order, and within each line the
            // ascending keys of its SortedDictionary.
            foreach (KeyValuePair<string,SortedDictionary<int,clsNodeProperty>>line in share.network_list)
            {
                foreach (KeyValuePair<int,clsNodeProperty> new_node in line.Value)
                {
                    // Eleven cells, one per column; column 1 holds the address that every later
                    // handler reads back from the selected row.
                    this.listView1.Items.Add(new ListViewItem(new string[]{"-",new_node.Value.IP_Address,"-","-","-","-","-","-","-","-","-"}));
                }
            }
            // Must be set before the first RunWorkerAsync, because ReportProgress throws when
            // progress reporting is off.
            this.backgroundWorker1.WorkerReportsProgress = true;
                        
            this.Reload();
        }
        private void Reload()
        {
            // While a scan runs, a second request is ignored, so only one wait window and one
            // worker pass exist at a time.
            if (!this.backgroundWorker1.IsBusy)
            {
                // Eight steps per row match the eight ReportProgress calls in each of the
                // reachable and unreachable paths of DoWork; for example, 3 rows give a maximum of
                // 24.
                this.frm = new frmwait(this.listView1.Items.Count * 8) ;
                // Owning the wait window keeps it in front of this form and minimizes it with the
                // form.
                this.AddOwnedForm(this.frm);
                this.frm.Show();
                this.backgroundWorker1.RunWorkerAsync();
                
                this.listView1.Refresh();
            }
        }

        /// <summary>
        /// Runs on the worker thread. Invoke is synchronous, so each lambda finishes before the
        /// loop moves on. That is why capturing the shared loop variable i and the reused dat is
        /// enough to show the value of that moment.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The list belongs to the UI thread: the worker reads and writes it through Invoke.
            Action<Action> ui = a => this.Invoke(a);
            // The row count is taken once; rows added after the scan starts are not visited.
            int count = 0;
            ui(() => count = this.listView1.Items.Count);
            using (Ping pingSender = new Ping())
            {
                for (int i = 0;i < count;i++ )
                {
                    string to_ip = "";
                    // Resets every cell after the address to "-", so a value that can't be read
                    // this time doesn't keep last scan's text.
                    ui(() =>
                    {
                        to_ip = this.listView1.Items[i].SubItems[1].Text;
                        for(int j = 2;j < this.listView1.Items[i].SubItems.Count;j ++)
                        {
                            this.listView1.Items[i].SubItems[j].Text = "-";
                        }
                    });
                    // Waits at most 500 ms for an echo reply; only a successful reply leads to the
                    // TCP reads.
                    PingReply reply = pingSender.Send(to_ip, 500);
                    if (IPStatus.Success == reply.Status)
                    {
                        ui(() => { this.listView1.Items[i].SubItems[0].Text = "Connected";
                        this.listView1.Items[i].SubItems[0].ForeColor = Color.Black; });
                        //通信する
                        clstcp_com tcp = new clstcp_com(to_ip);
                        // When Connect fails, the row stays "Connected" with dashes and no
                        // progress is reported for it; completion then calls Bar_Max before
                        // closing.
                        if (tcp.Connect())
                        {
                            string logic_name;
                            DateTime build_time;
                            // The name and build time are shown only when the read succeeds and
                            // returns a non-empty name.
                            if( tcp.Read_Heder_Information(out logic_name,out build_time)&&logic_name != "")
                            {
                                ui(() => { this.listView1.Items[i].SubItems[2].Text = logic_name;
                                this.listView1.Items[i].SubItems[3].Text = build_time.ToString(); });
                            }
                            ulong dat;
                            // Bank A counter: the raw value is divided by 25*3*2 = 150 with
                            // integer division and padded to three digits; for example, 7500 gives
                            // 50 and shows "050%", and 149 gives "000%".
                            if (tcp.Read_Parameter_Single(20, 2, 2, out dat))
                            {                                
                                ui(() => this.listView1.Items[i].SubItems[4].Text = (dat / (25 * 3 * 2)).ToString("000") + "%");
                            }
                            this.backgroundWorker1.ReportProgress(i);
                            // Bank B counter, read and scaled the same way as bank A.
                            if (tcp.Read_Parameter_Single(20, 22, 2, out dat))
                            {
                                ui(() => this.listView1.Items[i].SubItems[5].Text = (dat / (25 * 3 * 2)).ToString("000") + "%");
                            }
                            this.backgroundWorker1.ReportProgress(i);
                            // A four-byte read shown as eight hex digits, e.g. 0x1A2B gives
                            // "00001A2B".
                            if (tcp.Read_Parameter_Single(23, 8, 4, out dat))
                            {
                                ui(() => this.listView1.Items[i].SubItems[6].Text = dat.ToString("X8"));
                            }
                            this.backgroundWorker1.ReportProgress(i);
                            if (tcp.Read_Parameter_Single(24, 1, 2, out dat))
                            {
                                ui(() => this.listView1.Items[i].SubItems[7].Text = dat.ToString("X4"));
                            }
                            this.backgroundWorker1.ReportProgress(i);
                            if (tcp.Read_Parameter_Single(24, 2, 2, out dat))
                            {
                                ui(() => this.listView1.Items[i].SubItems[8].Text = dat.ToString("X4"));
                            }
                            this.backgroundWorker1.ReportProgress(i);
                            // Firmware version 3 is built from two one-byte reads, each kept to
                            // its low five bits. For example, 0x23 and 0x41 become 0x03 and 0x01
                            // and show "0301".
                            if (tcp.Read_Parameter_Single(24, 3, 1, out dat))
                            {
                                dat = dat & 0x1F;
                                ui(() => this.listView1.Items[i].SubItems[9].Text = dat.ToString("X2"));
                            }
                            this.backgroundWorker1.ReportProgress(i);
                            // Appends to the cell. If the first byte read failed, the text is
                            // added after the reset "-", giving e.g. "-01".
                            if (tcp.Read_Parameter_Single(24, 4, 1, out dat))
                            {
                                dat = dat & 0x1F;
                                ui(() => this.listView1.Items[i].SubItems[9].Text += dat.ToString("X2"));
                            }
                            this.backgroundWorker1.ReportProgress(i);


                            byte[] mac_address;
                            // The cell is rewritten only when the read succeeds. It then ends up
                            // empty unless exactly six bytes came back, which are joined as
                            // "AA-BB-CC-DD-EE-FF".
                            if (tcp.Read_MAC_Address(out mac_address))
                            ui(() =>
                            {
                                this.listView1.Items[i].SubItems[10].Text = "";
                                if (mac_address.Length == 6)
                                {
                                    for (int j = 0; j < 6; j++)
                                    {
                                        this.listView1.Items[i].SubItems[10].Text += mac_address[j].ToString("X2");
                                        if (j < 5)
                                        {
                                            this.listView1.Items[i].SubItems[10].Text += "-";
                                        }
                                    }
                                }
                            });
                            // Eighth step for a reachable node, after the seven reads and the MAC.
                            this.backgroundWorker1.ReportProgress(i);

                            tcp.Closed();
                        }                        
                    }
                    else
                    {
                        ui(() => { this.listView1.Items[i].SubItems[0].Text = "Disconnected";
                        this.listView1.Items[i].SubItems[0].ForeColor = Color.Red; });
                        // An unreachable node still advances the bar by eight, so the total set in
                        // Reload is reached.
                        this.backgroundWorker1.ReportProgress(i); this.backgroundWorker1.ReportProgress(i);
                        this.backgroundWorker1.ReportProgress(i); this.backgroundWorker1.ReportProgress(i);
                        this.backgroundWorker1.ReportProgress(i); this.backgroundWorker1.ReportProgress(i);
                        this.backgroundWorker1.ReportProgress(i); this.backgroundWorker1.ReportProgress(i);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread, one step per ReportProgress call.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.frm.Increment();
        }

        /// <summary>
        /// Fills the bar before closing, which also covers rows that reported fewer than eight
        /// steps.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.frm.Bar_Max();
            this.frm.Close();
        }

        private void reloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            Reload();
        }

        /// <summary>
        /// Serves both the MA and MB items. sender.ToString() gives the item's text, so "MA" clears
        /// bank A and any other text clears bank B.
        /// </summary>
        private void mAToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string bank = sender.ToString();
            try
            {
                // Nothing is written to the node unless the user answers Yes.
                DialogResult dr = MessageBox.Show("The command can not be canceled.\r\nDo you really want to delete it?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (dr == DialogResult.Yes)
                {
                    // Throws when no row is selected; the empty catch below swallows this and any
                    // communication exception, so the handler ends without a message.
                    string to_ip = this.listView1.SelectedItems[0].SubItems[1].Text;
                    if (Monitorclass.ping_once(to_ip))
                    {
                        clstcp_com tcp = new clstcp_com(to_ip);
                        tcp.Connect();
                        if (bank == "MA")
                        {
                            // Bank A is cleared by writing 0, four bytes wide, to parameters 20/2
                            // and 20/3. Bank B uses 20/22 and 20/23, the same offsets the scan
                            // reads for each bank.
                            tcp.Write_Parameter_Single(20, 2, 4, 0);
                            tcp.Write_Parameter_Single(20, 3, 4, 0);
                        }
                        else
                        {
                            tcp.Write_Parameter_Single(20, 22, 4, 0);
                            tcp.Write_Parameter_Single(20, 23, 4, 0);
                        }
                        tcp.Closed();
                    }
                    else
                    {
                        MessageBox.Show("Cannot detect the IB-E.", "Error");
                    }
                }
            }
            catch
            {                
            }
        }
        /// <summary>
        /// Cancelling the menu while the worker runs keeps every menu action from reaching a node
        /// during a scan.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.backgroundWorker1.IsBusy == true)
            {
                e.Cancel = true;
            }
        }

        private void exportToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {

            SaveFileDialog sfd = new SaveFileDialog();

            //はじめに表示されるフォルダを指定する
            sfd.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop); ;
            // The default name is the current local time in yyyyMMdd_HHmmss form, so each export
            // gets a separate name unless two happen in the same second.
            sfd.FileName = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            sfd.Filter = "CSV_File(*.csv)|*.csv";
            sfd.FilterIndex = 1;
            //ダイアログを表示する
            DialogResult result = sfd.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The second argument is false, so an existing file of that name is overwritten.
                using (StreamWriter sw = new StreamWriter(sfd.FileName, false))
                {
                    // Header names follow the eleven list columns in order.
                    sw.WriteLine("Status,IP Address,Logic Name,Build Date,Life Time(MA),Life Time(MB),Serial,Firm_Ver(1),Firm_Ver(2),Firm_Ver(3),MAC Address");
                    foreach(ListViewItem item in this.listView1.Items)
                    {
                        string line = "";
                        // Joins cells 0 to 10 with commas and no trailing comma. Cell text is
                        // written as is, without quoting.
                        for (int i = 0; i <= 10; i++)
                        {
                            line += item.SubItems[i].Text;
                            if (i < 10) { line += ","; }
                        }
                        sw.WriteLine(line);
                    }
                }                
            }
        }
        private void setLifeTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ip_propaty = "";
            try
            {
                // SelectedItems[0] throws when nothing is selected, and the handler then returns
                // silently.
                ip_propaty = this.listView1.SelectedItems[0].SubItems[1].Text;
            }
            catch
            {
                return;
            }
            
            string ma_str = "";
            string mb_str = "";
            if (Monitorclass.ping_once(ip_propaty))
            {
                // en-US fixes the decimal point as "." whatever the machine's culture, so the
                // write form always gets the same format.
                CultureInfo ci = new CultureInfo("en-US");
                // Each attempt opens a new connection and reads both banks. Only when both reads
                // succeed does the write form open; otherwise the user chooses Retry or Cancel.
                while (true)
                {
                    bool res_ma = false;
                    bool res_mb = false;
                    //通信する
                    clstcp_com tcp = new clstcp_com(ip_propaty);
                    tcp.Connect();

                    ulong dat_ma;

                    if(tcp.Read_Parameter_Single(20, 2, 2, out dat_ma))
                    {
                        // Same scaling as the scan, but in floating point with one decimal; for
                        // example, 7500 gives 50.0 and shows "050.0".
                        ma_str = ((double)dat_ma / (25.0 * 3.0 * 2)).ToString("000.0", ci);
                        res_ma = true;
                    }
                    ulong dat_mb;
                    if(tcp.Read_Parameter_Single(20, 22, 2, out dat_mb))
                    {
                        mb_str = ((double)dat_mb / (25.0 * 3.0 * 2)).ToString("000.0", ci);
                        res_mb = true;
                    }
                    tcp.Closed();
                    if (res_ma && res_mb)
                    {
                        // The write form gets the node address and both current values as text;
                        // the loop ends after the dialog closes.
                        frmLifeTimeWrite write_form = new frmLifeTimeWrite(ip_propaty, ma_str, mb_str);
                        write_form.Text = ip_propaty;
                        write_form.ShowDialog();
                        write_form.Close();
                        break;
                    }
                   
                    DialogResult dr = MessageBox.Show("Read Failed", "Error", MessageBoxButtons.RetryCancel);
                    if (dr == DialogResult.Cancel) break;                    
                }
            }
            else
            {
                MessageBox.Show("Cannot detect the IB-E.", "Error");
            }
        }
        /// <summary>
        /// Fetches the node's zipped logic backup in chunks, unpacks and deserializes it, then adds
        /// it to or replaces an entry in the shared logic list. Failures before the confirm dialogs
        /// return, and later ones end in "Faild.".
        /// </summary>
        private void loadLogicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string ip_propaty = "";
            string Logic_name = "";
            bool res = false;


            try
            {
                ip_propaty = this.listView1.SelectedItems[0].SubItems[1].Text;
            }
            catch
            {
                return;
            }
            if (!Monitorclass.ping_once(ip_propaty))
            {
                return;
            }

            string Backup_path = "";
            DateTime Build_time = DateTime.MinValue;
            DateTime Build_time_back = DateTime.Now;
            string file_name = "";
            int File_size = 0;
            clstcp_com tcp = new clstcp_com(ip_propaty);
            tcp.Connect();
            // The header's name and build time describe the logic on the node; the zip information
            // describes the stored backup, so the two can differ.
            tcp.Read_Heder_Information(out Logic_name, out Build_time);
            res = tcp.Read_Zip_Information(out file_name, out Build_time_back, out File_size);
            Console.WriteLine(file_name + ", " + File_size);
            tcp.Closed();
            if (!res)
            {
                tcp.Closed();
                MessageBox.Show("Faild.");
                return;
            }
            // An empty name or "NA" means the node holds no backup to load.
            if (file_name == "" || file_name == "NA")
            {
                MessageBox.Show("There is no logic that can be loaded.", ip_propaty);
                return;
            }
            // Path stem for the temporary zip and the unpacked file, both deleted after use.
            Backup_path = frmMain.FilePass + "\\Logic\\" + Logic_name;
            // A backup whose name or build time differs from the node's logic needs an explicit
            // OK. It is then loaded under the backup's own name.
            if (Logic_name != file_name || Build_time != Build_time_back)
            {
                if (DialogResult.OK == MessageBox.Show("Logic\n" + "  Logic name : " + Logic_name + "\n  Build time : " + Build_time + "\n"
                                        + "Backup\n" + "  Logic name : " + file_name + "\n  Build time : " + Build_time_back
                                        + "\n\nThere is a possibility that the logic and the backup are different."
                                        + "\nDo you want to load \"" + file_name + "\"", "Confirm load "
                                        , MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    Logic_name = file_name;
                    Backup_path = frmMain.FilePass + "\\Logic\\" + Logic_name;
 
                }
                else
                {
                    return;
                }
            }
            else
            {
                if(MessageBox.Show("Logic name : " + Logic_name + "\nBuild time : " + Build_time
                    + "\n\nDo you want to load \"" + Logic_name + "\""
                                     , ip_propaty
                                    , MessageBoxButtons.OKCancel, MessageBoxIcon.Question)!= DialogResult.OK)
                {
                    return;
                }

            }

            // The connection closed after the header reads is reopened for the transfer.
            tcp.Connect();
            List<byte> Zip_dat = new List<byte>();             
            // Chunks are 506 bytes, so the loop runs ceil(size/506) times. For example, 1200 bytes
            // gives 1200/506 = 2.37, so chunks 0, 1 and 2 are requested. A null chunk stops the
            // transfer early.
            for (double sp=0;sp < File_size/506.0;sp++)
            {
                byte[] dat = new byte [0];                
                dat = tcp.Read_Zip((Int16)sp);
                if (dat == null) break;
                Zip_dat.AddRange(dat);                
            }
            if(Zip_dat.Any())
            {
                // Only a byte count equal to the reported size is written out and unpacked; any
                // shortfall counts as failure.
                if(File_size == Zip_dat.Count)
                {
                    using (FileStream rd_file = new FileStream(Backup_path + "_READ.zip", FileMode.Create))
                    {
                        //バッファーから書込み
                        rd_file.Write(Zip_dat.ToArray(), 0, File_size);
                        rd_file.Close();
                        rd_file.Dispose();
                    }
                    // Unzips to the _tmp path with an empty third argument; the zip is deleted
                    // whether or not that succeeds.
                    res = clsZip.Decompression(Backup_path + "_READ.zip", Backup_path + "_tmp", "");
                    File.Delete(Backup_path + "_READ.zip");
                }
                else
                {
                    Console.WriteLine("ダウンロードしたデータ数が一致していない");
                    res = false;
                }
            }
            else
            {
                Console.WriteLine("データがない");                
                res = false;
            }

            tcp.Closed();
            clsLDData ld_dat = null;
            if (res)
            {
                //ファイルストリームを作成
                BinaryFormatter bf = new BinaryFormatter();
                // The backup comes from the node: the binder admits only the types a logic holds,
                // and any other type throws and is reported as "Faild.".
                bf.Binder = new clsLDDataBinder();
                // Any error in opening, deserializing or converting sets res to false.
                try
                {
                    FileStream fs = new FileStream(Backup_path + "_tmp", System.IO.FileMode.Open);
                    ld_dat = (clsLDData)bf.Deserialize(fs);
                    // From here on Logic_name equals ld_dat.Name, and the rename branch keeps both
                    // equal, so either can serve as the list key.
                    Logic_name = ld_dat.Name;
                    // Passes the deserialized logic through the application's handling for older
                    // logic data before it is stored.
                    Program.App.OldLogic_Addtional_Data(ref ld_dat);
                    //ファイルを閉じる。
                    fs.Close();
                    File.Delete(Backup_path + "_tmp");
                }
                catch
                {
                    res = false;
                }
            }

            if (res)
            {
                int proc_num = -1;
                // Repeats while the name is taken. Yes replaces the entry and No asks for a new
                // name and checks again. Cancel, or closing the rename dialog without OK, drops
                // the load.
                while (this.share.ld_list.ContainsKey(Logic_name))
                {
                    DialogResult dr = MessageBox.Show("Logic name : \"" + Logic_name + "\"\nThe logic with the same name already exists.\nDo you want to replace it?", "Confirm File Replace", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (dr == DialogResult.Yes)
                    {
                        proc_num = 1;
                        break;
                    }
                    else if (dr == DialogResult.No)
                    {
                        using (frmInformation frm_mi = new frmInformation(ld_dat.Name, ld_dat.created_date,ld_dat.build_date,ld_dat.logic_size
                            ,ld_dat.writer_name, true))
                        {
                            DialogResult res1 = frm_mi.ShowDialog();
                            if (res1 == DialogResult.OK)
                            {
                                Logic_name = frm_mi.logic_name;
                                ld_dat.Name = Logic_name;
                                
                            }
                            else
                            {
                                proc_num = 0;
                                break;
                            }
                        }

                    }
                    else
                    {
                        proc_num = 0;
                        break;
                    }
                }
                // -1 means the loop never ran, so the name was free and the logic is added as new.
                if (proc_num == -1)
                {
                    proc_num = 2;
                }
                switch (proc_num)
                {
                    case 0:
                        return;

                    case 1:
                        #region
                        // An open editor window titled with this name is closed before its entry
                        // in ld_list is replaced.
                        foreach (Form child in Program.App.MdiChildren)
                        {
                            if (child.Text == Logic_name)
                            {
                                child.Close();
                            }
                        }

                        this.share.ld_list[Logic_name] = ld_dat;

                        #endregion
                        MessageBox.Show("Completed.");
                        break;
                    case 2:
                        #region
                        // Only the add path refreshes the tree, since replacing keeps the same
                        // name.
                        this.share.ld_list.Add(ld_dat.Name, ld_dat);
                        MessageBox.Show("Completed.");

                        Program.App.Tree_Reflesh();
                        #endregion
                        break;

                    default:
                        break;
                }
            }
            else
            {
                MessageBox.Show("Faild.");
            }
        }
    }

    /// <summary>
    /// Restricts deserialization of a node's backup to a fixed set of types; the assembly name is
    /// ignored, and only the type name decides.
    /// </summary>
    class clsLDDataBinder : SerializationBinder
    {
        /// <summary>
        /// The logic class, the parameter types it holds and their arrays, clsItemList.Func, and
        /// strings.
        /// </summary>
        static readonly Type[] types = { typeof(clsLDData), typeof(lien_parmeter), typeof(lien_parmeter[]), typeof(block_parm), typeof(block_parm[]), typeof(clsItemList.Func), typeof(string[]), typeof(string) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type t in types)
            {
                // An exact match against the full type name, namespace included.
                if (typeName == t.FullName)
                    return t;
            }
            // The list's name carries the version of the program that wrote the backup.
            if (typeName.StartsWith("System.Collections.Generic.List`1[[LDProgrammer.lien_parmeter,"))
                return typeof(List<lien_parmeter>);
            // Every other type stops deserialization; the loader catches this and reports failure.
            throw new SerializationException("Unsupported type in logic backup.");
        }
    }
}
