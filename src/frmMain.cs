/*
 * An MDI main window that holds one project: a folder path plus a clsshare whose ld_list maps
 * logic names to logics, each opened in its own frmLD editor and listed by name in the tree view.
 * New projects get a Logic subfolder. Opening deserializes project.ldp with BinaryFormatter and
 * patches every logic through OldLogic_Addtional_Data. Saving first copies the open editors' row
 * numbers and comments back. Monitoring starts a UDP receiver whose frames are kept per sender
 * address in Monitorclass.data3 or data4, and recorded frames can be replayed into the same
 * dictionaries under the PC's own address. The static fields are settings shared with other forms,
 * and a message filter hands wheel and arrow keys to the active editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// メイン画面。An MDI container holding the logic tree and the editors of the open project.
    /// </summary>
    public partial class frmMain : Form, IMessageFilter
    {
        #region 共有設定
        /// <summary>
        /// 表示倍率 (0.5 - 1.25)
        /// </summary>
        public static double 倍率 = 1.0;
        public static int FontSize_Main = 9;
        public static int FontSize_Comment = 8;
        /// <summary>
        /// Always comment_flag ? 30 : 0.
        /// </summary>
        public static int comment_Hight = 0;
        /// <summary>
        /// Toggled by the comment menu, together with comment_Hight.
        /// </summary>
        public static bool comment_flag;
        /// <summary>
        /// Set directly only while no editor is active; the check marks in the hex/dec menu follow
        /// it.
        /// </summary>
        public static bool hex_flag;
        /// <summary>
        /// True while any editor monitors or replays; cleared for all editors by the monitor stop
        /// handler.
        /// </summary>
        public static bool online_flag;
        public static bool advanced_mode;
        public static bool Control_flag;
        public static bool Shift_flag;
        /// <summary>
        /// プロジェクトフォルダ
        /// </summary>
        public static string FilePass = "";
        /// <summary>
        /// The single monitor receiver; Udp_Start replaces it only when the PC address changes, and
        /// the error information tool is given it.
        /// </summary>
        public static CUdpComm udp;
        /// <summary>
        /// When set, PC_Address returns it instead of looking up the first local IPv4 address.
        /// </summary>
        public static string Default_PC_Address;
        /// <summary>
        /// The play timer replays only while both play_auto and play_mode are true; play_auto is
        /// cleared once the log runs out.
        /// </summary>
        public static bool play_auto;
        public static bool play_mode;
        /// <summary>
        /// While true, every received frame is also appended to frmrecored.
        /// </summary>
        public static bool recored_mode;
        /// <summary>
        /// The open recorder window, or null; it is reset to null when that window closes.
        /// </summary>
        public static frmRecoed frmrecored;
        #endregion

        /// <summary>
        /// プロジェクトファイル名 (in FilePass)
        /// </summary>
        public const string ProjectFile = "project.ldp";

        /// <summary>
        /// Replaced as a whole by New_Project and Open_Project; each editor is built over the
        /// instance current when it was opened.
        /// </summary>
        public clsshare share = new clsshare();
        public frmsearch frm_serach;

        public frmMain()
        {
            InitializeComponent();
            // The filter sees messages for the whole application until frmMain_FormClosed removes
            // it.
            Application.AddMessageFilter(this);
        }

        #region 外部から呼ばれるメソッド
        /// <summary>
        /// アクティブなエディタにフォーカス
        /// </summary>
        public void Panel_Foucse()
        {
            // Only an editor whose panel exists is activated and focused.
            frmLD f = this.ActiveMdiChild as frmLD;
            if (f != null && f.panel != null)
            {
                f.Activate();
                f.panel.Focus();
            }
        }

        /// <summary>
        /// デバイスリストを表示
        /// </summary>
        public void TreeViewClick(string name)
        {
            // The monitor window gets the logic object from ld_list, not its name.
            frmIOMonitor f = new frmIOMonitor(share.ld_list[name]);
            f.MdiParent = this;
            f.Show();
        }

        /// <summary>
        /// ロジックツリーの再表示
        /// </summary>
        public void Tree_Reflesh()
        {
            // BeginUpdate/EndUpdate keep the tree from repainting once for every added node.
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();
            TreeNode root = treeView1.Nodes.Add("Logic");
            foreach (string name in share.ld_list.Keys)
            {
                // Key and text are both the logic name; Selected_Logic and the double-click
                // handler look the text up in ld_list, so it must equal the dictionary key.
                root.Nodes.Add(name, name);
            }
            root.Expand();
            treeView1.EndUpdate();
            this.Text = "LDProgrammer - " + FilePass;
        }

        /// <summary>
        /// Brings a deserialized logic up to date: fields that an older stream lacks, and the
        /// NonSerialized row list, get their current defaults.
        /// </summary>
        public void OldLogic_Addtional_Data(ref clsLDData ld)
        {
            // A freshly built logic of the same name supplies the current array lengths and
            // default values.
            clsLDData now = new clsLDData(ld.Name);
            // The deserialized logic has no editor, so its row list is emptied and its editor link
            // cleared.
            ld.Logic = new List<clsLine>();
            ld.frmld = null;
            // Array.Resize keeps the existing entries: a shorter stored array gains entries
            // holding the element type's default, a longer one is cut to the current length, and a
            // null one becomes a new array of that length.
            Array.Resize(ref ld.Comment_X, now.Comment_X.Length);
            Array.Resize(ref ld.Comment_Y, now.Comment_Y.Length);
            Array.Resize(ref ld.Comment_D, now.Comment_D.Length);
            Array.Resize(ref ld.Comment_M, now.Comment_M.Length);
            Array.Resize(ref ld.Comment_T, now.Comment_T.Length);
            Array.Resize(ref ld.Comment_C, now.Comment_C.Length);
            Array.Resize(ref ld.Comment_PC, now.Comment_PC.Length);
            Array.Resize(ref ld.Comment_S, now.Comment_S.Length);
            Array.Resize(ref ld.Comment_SD, now.Comment_SD.Length);
            // Only a field that is null, as when the stream lacked it, takes the new logic's
            // value.
            ld.PG_Comment = ld.PG_Comment ?? now.PG_Comment;
            ld.Logic_param = ld.Logic_param ?? now.Logic_param;
            foreach (lien_parmeter line in ld.Logic_param)
            {
                for (int i = 0; i < line.lien_parm.Length; i++)
                {
                    // Every null block in a stored row becomes a fresh block_parm, and a null
                    // label3 becomes an empty string.
                    line.lien_parm[i] = line.lien_parm[i] ?? new block_parm();
                    line.lien_parm[i].label3 = line.lien_parm[i].label3 ?? "";
                }
            }
        }

        /// <summary>
        /// モニタ停止。Also called by an editor that lost its connection.
        /// </summary>
        public void stopToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Only editors that are currently online are stopped.
            foreach (frmLD f in this.MdiChildren.OfType<frmLD>())
            {
                if (f.Get_Online_Mode())
                {
                    f.Monitor_Update_Stop();
                }
            }
            // The flag and the monitor data are cleared for all nodes, whichever editor asked for
            // the stop.
            online_flag = false;
            Monitorclass.data_clear();
        }

        /// <summary>
        /// 基本入力/拡張入力の切替 (F12)
        /// </summary>
        public void toolStripButton_basic_Click(object sender, EventArgs e)
        {
            // The button's text shows the mode now in force.
            advanced_mode = !advanced_mode;
            toolStripButton_basic.Text = advanced_mode ? "Advanced" : "Basic";
        }
        #endregion

        #region プロジェクト
        /// <summary>
        /// 新規プロジェクト。Closes the open logics and makes folder the project folder.
        /// </summary>
        public void New_Project(string folder)
        {
            // Editors are closed before share is replaced, because each was built over the old
            // share.
            Close_Editors();
            share = new clsshare();
            FilePass = folder;
            // CreateDirectory does nothing if the folder exists; Download and the binary viewer
            // look for the built .bin files here.
            Directory.CreateDirectory(Path.Combine(folder, "Logic"));
            Tree_Reflesh();
        }

        /// <summary>
        /// プロジェクトを開く。Reads the logics and the node list saved in folder.
        /// </summary>
        public void Open_Project(string folder)
        {
            // Starting from New_Project means a folder without a project file opens as an empty
            // project.
            New_Project(folder);
            string file = Path.Combine(folder, ProjectFile);
            if (File.Exists(file))
            {
                using (FileStream fs = new FileStream(file, FileMode.Open))
                {
                    // The stored share replaces the empty one in full.
                    share = (clsshare)new BinaryFormatter().Deserialize(fs);
                }
                // A copy of the keys is walked, because each entry is written back inside the
                // loop.
                foreach (string name in share.ld_list.Keys.ToList())
                {
                    clsLDData ld = share.ld_list[name];
                    OldLogic_Addtional_Data(ref ld);
                    share.ld_list[name] = ld;
                }
            }
            Tree_Reflesh();
        }

        /// <summary>
        /// プロジェクトの保存。The open editors' row numbers and comments are copied into the
        /// logic first, as the editor does when it closes.
        /// </summary>
        public void Save_Project()
        {
            // Row i of each editor goes into Logic_param[i], so Logic_param must have at least as
            // many entries as the editor has rows, in the same order.
            foreach (frmLD f in this.MdiChildren.OfType<frmLD>())
            {
                for (int i = 0; i < f.project.Count; i++)
                {
                    f.Logic_param[i].No = f.project[i].textbox_line.Text;
                    f.Logic_param[i].comment = f.project[i].lbl_Line_Comment.Text;
                }
            }
            // FileMode.Create overwrites any earlier project file. FilePass must already be set;
            // the save menu checks this with Project_Check.
            using (FileStream fs = new FileStream(Path.Combine(FilePass, ProjectFile), FileMode.Create))
            {
                new BinaryFormatter().Serialize(fs, share);
            }
        }

        private void Close_Editors()
        {
            // MdiChildren returns an array, so closing children inside the loop does not disturb
            // it; monitor windows and other children close too.
            foreach (Form f in this.MdiChildren)
            {
                f.Close();
            }
        }

        /// <summary>
        /// プロジェクトフォルダの選択
        /// </summary>
        private string Select_Folder()
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // Null on cancel, and callers then do nothing.
                return dlg.ShowDialog(this) == DialogResult.OK ? dlg.SelectedPath : null;
            }
        }

        private bool Project_Check()
        {
            // An empty FilePass, its starting value, means no project has been created or opened.
            if (FilePass == "")
            {
                MessageBox.Show("Create or open a project first.", "Error");
                return false;
            }
            return true;
        }
        #endregion

        #region ロジック
        /// <summary>
        /// 新規ロジック。frmInformation refuses a wrong or existing name.
        /// </summary>
        public void New_Logic()
        {
            clsLDData ld;
            using (frmInformation f = new frmInformation())
            {
                if (f.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                ld = new clsLDData(f.logic_name);
                ld.writer_name = f.writer_name;
                // The logic is added to ld_list, the tree is refreshed, and the logic is then
                // opened in an editor.
                ld.created_date = DateTime.Now;
                share.ld_list.Add(ld.Name, ld);
            }
            Tree_Reflesh();
            Open_Logic(ld.Name);
        }

        /// <summary>
        /// ロジックをエディタで開く
        /// </summary>
        public frmLD Open_Logic(string name)
        {
            // A set frmld marks an open editor, which is brought forward instead of a second one
            // being built.
            clsLDData ld = share.ld_list[name];
            if (ld.frmld != null)
            {
                ld.frmld.Activate();
                return ld.frmld;
            }
            frmLD f = new frmLD(name, share);
            // Name is what the monitor start and download handlers pass on as the logic name; Text
            // is what Selected_Logic reads.
            f.Name = name;
            f.Text = name;
            f.MdiParent = this;
            // Ctrl's own key press is not handed on: it would clear the marks before Ctrl+C or Ctrl+X.
            f.KeyDown += (s, e) => { if (e.KeyCode != Keys.ControlKey) f.frmLD_KeyDown(s, e); };
            // Saved rows are rebuilt one by one, walking a copy of the list.
            if (ld.Logic_param.Count > 0)
            {
                foreach (lien_parmeter p in ld.Logic_param.ToList())
                {
                    f.Add_Line(p);
                }
            }
            else
            {
                // A logic with no rows gets ten empty rows and the end row.
                for (int i = 0; i < 10; i++)
                {
                    f.Add_Line();
                }
                f.Add_End_Line();
            }
            f.Copy_Parameter(null);
            // Closing the editor clears the link and the row list, so the next Open_Logic builds a
            // new editor from Logic_param.
            f.FormClosed += (s, e) =>
            {
                ld.frmld = null;
                ld.Logic = new List<clsLine>();
            };
            f.Show();
            f.FB_Reflesh();
            return f;
        }

        /// <summary>
        /// ビルド済みバイナリの取込み。A name that is already used is renamed through
        /// frmInformation.
        /// </summary>
        public void Import_Binary(string path)
        {
            clsLDData ld = null;
            using (clsNemonictoLD conv = new clsNemonictoLD())
            {
                // The converter fills ld by ref and is disposed afterwards.
                conv.read(path, ref ld);
            }
            // The creation date becomes the import time, whatever the binary held.
            ld.created_date = DateTime.Now;
            // On a name clash frmInformation is opened in rename mode; cancelling it drops the
            // import.
            if (share.ld_list.ContainsKey(ld.Name))
            {
                using (frmInformation f = new frmInformation(ld.Name, ld.created_date, ld.build_date, ld.logic_size, ld.writer_name, true))
                {
                    if (f.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    ld.Name = f.logic_name;
                }
            }
            share.ld_list.Add(ld.Name, ld);
            Tree_Reflesh();
        }

        private string Selected_Logic()
        {
            // Only a child node is a logic; the root "Logic" node is skipped, and the active
            // editor's title is used instead, or null when there is none.
            TreeNode node = treeView1.SelectedNode;
            if (node != null && node.Parent != null)
            {
                return node.Text;
            }
            frmLD f = this.ActiveMdiChild as frmLD;
            return f == null ? null : f.Text;
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Double-clicking the root node does nothing.
            if (e.Node.Parent != null)
            {
                Open_Logic(e.Node.Text);
            }
        }
        #endregion

        #region オンライン
        /// <summary>
        /// モニタデータの受信開始。The node sends its monitor frames to this PC address.
        /// </summary>
        private void Udp_Start(string pc_address)
        {
            // Asking for the same PC address again keeps the running receiver.
            if (udp != null && udp.IPAddr == pc_address)
            {
                return;
            }
            if (udp != null)
            {
                // The old receiver is closed first, because the new one listens on the same
                // monitor port.
                udp.Close();
            }
            udp = new CUdpComm();
            udp.OnRcv += udp_OnRcv;
            udp.Start(pc_address, clsNetConfig.MonitorUdpPort);
        }

        /// <summary>
        /// モニタデータ受信。Each frame is kept whole, under the sending node's address: type 4
        /// holds the D values, the others the bit image.
        /// </summary>
        private void udp_OnRcv(IPAddress ip, byte[] data, CUdpComm.Enum_UdpType type)
        {
            // The frame's first byte, checked in Store_Frame, chooses the dictionary.
            Store_Frame(ip.ToString(), data);
            if (recored_mode)
            {
                frmrecored.Add(data);
            }
        }

        private static void Store_Frame(string ip, byte[] data)
        {
            // A frame whose first byte is 4 goes to data4, any other to data3.
            SortedDictionary<string, byte[]> dic = data[0] == 4 ? Monitorclass.data4 : Monitorclass.data3;
            lock (dic)
            {
                // Only the latest frame per address is kept; the lock serializes this write with
                // any other code that locks the same dictionary.
                dic[ip] = data;
            }
        }

        /// <summary>
        /// モニタ開始。frmMonitorStart gives the PC address and the node.
        /// </summary>
        private void monitorStartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLD f = this.ActiveMdiChild as frmLD;
            // Needs an active editor that is not already online.
            if (f == null || f.Get_Online_Mode())
            {
                return;
            }
            using (frmMonitorStart start = new frmMonitorStart(share, f.Name))
            {
                if (start.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                Udp_Start(start.PC_Address);
                online_flag = true;
                // On failure the flag is recomputed, so it stays true if another editor is still
                // monitoring.
                if (!f.Monitor_Update_Start(start.IB_E_Address))
                {
                    online_flag = this.MdiChildren.OfType<frmLD>().Any(ld => ld.Get_Online_Mode());
                    MessageBox.Show("Monitor start failed.", "Error");
                }
                else if (frmrecored != null)
                {
                    // The recorder's record button is enabled only once monitoring has started.
                    frmrecored.Recored_Button_Enable();
                }
            }
        }

        /// <summary>
        /// ロジックのダウンロード。The built binary goes to the node as "logic", the backup zip
        /// beside it under the logic's name.
        /// </summary>
        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLD f = this.ActiveMdiChild as frmLD;
            string ip;
            // used_node_check supplies the node address through out; when it returns false nothing
            // is sent.
            if (f == null || !Monitorclass.used_node_check(share, f.Name, out ip))
            {
                return;
            }
            MessageBox.Show(Download(f.Name, ip) ? "Download Completed." : "Download Failed.");
        }

        private static bool Download(string name, string ip)
        {
            string bin = FilePass + "\\Logic\\" + name + ".bin";
            string zip = FilePass + "\\Logic\\backup\\" + name;
            // Both the built binary and the backup file must exist; the backup name has no
            // extension.
            if (!File.Exists(bin) || !File.Exists(zip))
            {
                return false;
            }
            clsftp ftp = new clsftp();
            if (!ftp.login(ip, "user", ""))
            {
                return false;
            }
            // The && means the backup is sent only after the binary upload succeeded; the session
            // is closed either way.
            bool result = ftp.UploadFile(bin, "logic") && ftp.UploadFile(zip, name);
            ftp.Disconnect();
            return result;
        }

        private void deviceListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string name = Selected_Logic();
            if (name != null)
            {
                TreeViewClick(name);
            }
        }

        /// <summary>
        /// 記録・再生画面
        /// </summary>
        private void recordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (frmrecored != null)
            {
                frmrecored.Activate();
                return;
            }
            frmrecored = new frmRecoed();
            frmrecored.OnCommand += frmrecored_OnCommand;
            // Closing the recorder stops the play timer. If an editor is online against the PC's
            // own address, that is, replaying, all monitoring is stopped, not only the replay.
            frmrecored.FormClosed += (s, ev) =>
            {
                timer_play.Stop();
                if (this.MdiChildren.OfType<frmLD>().Any(ld => ld.Get_Online_Mode() && ld.Call_Node == PC_Address()))
                {
                    stopToolStripMenuItem1_Click(null, null);
                }
                frmrecored = null;
            };
            frmrecored.Show(this);
            // The timer runs while the recorder is open, but its ticks do nothing unless play_mode
            // and play_auto are set.
            timer_play.Start();
        }

        /// <summary>
        /// PC自身のアドレス。Replay is shown under it, so the editor's link check always finds it.
        /// </summary>
        private static string PC_Address()
        {
            // Without Default_PC_Address, the first IPv4 address from LocalIPv4 is used, and First
            // throws InvalidOperationException if there is none.
            return Default_PC_Address ?? clsNetConfig.LocalIPv4().First(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).ToString();
        }

        /// <summary>
        /// 記録データを1コマ表示。A sample is the two frames the node sends each time, the bit
        /// image and the D values. The active editor is put into replay on the first sample.
        /// </summary>
        private bool Replay_Frame()
        {
            frmLD f = this.ActiveMdiChild as frmLD;
            // Each call takes two frames; a null from Get_Next ends the log. With no active
            // editor, one frame is still taken before false is returned.
            for (int i = 0; i < 2; i++)
            {
                byte[] frame = frmrecored.Get_Next();
                if (frame == null || f == null)
                {
                    return false;
                }
                // Frames are stored under the PC's own address, the address the replaying editor
                // is linked to.
                Store_Frame(PC_Address(), frame);
            }
            if (!f.Get_Online_Mode())
            {
                online_flag = true;
                f.Start_Replay(PC_Address());
            }
            return true;
        }

        private void timer_play_Tick(object sender, EventArgs e)
        {
            // Auto play turns itself off when the log runs out.
            if (play_mode && play_auto && !Replay_Frame())
            {
                play_auto = false;
            }
        }

        private void frmrecored_OnCommand(frmRecoed.Command command)
        {
            switch (command)
            {
                case frmRecoed.Command.先頭:
                    // After Now_Count is set, Replay_Frame below shows the sample that starts
                    // there; any other command leaves the count as it is.
                    frmrecored.Now_Count = 0;
                    break;
                case frmRecoed.Command.前:
                    // Four frames are two samples: a count of 6 becomes 2, and a count of 2 is
                    // clamped to 0.
                    frmrecored.Now_Count = Math.Max(0, frmrecored.Now_Count - 4);
                    break;
                case frmRecoed.Command.最後:
                    // The last two frames form the final sample; a 10-frame log starts at 8, and
                    // Math.Max covers logs with fewer than two frames.
                    frmrecored.Now_Count = Math.Max(0, frmrecored.Get_Log_Count() - 2);
                    break;
            }
            Replay_Frame();
        }
        #endregion

        #region メニュー
        private void newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string folder = Select_Folder();
            if (folder != null)
            {
                New_Project(folder);
            }
        }

        private void openProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string folder = Select_Folder();
            if (folder != null)
            {
                Open_Project(folder);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Project_Check())
            {
                Save_Project();
            }
        }

        private void newLogicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Project_Check())
            {
                New_Logic();
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string name = Selected_Logic();
            if (name == null)
            {
                return;
            }
            clsLDData ld = share.ld_list[name];
            // The properties dialog shows the selected logic's stored information.
            Show_Tool(new frmInformation(ld.Name, ld.created_date, ld.build_date, ld.logic_size, ld.writer_name));
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Project_Check())
            {
                return;
            }
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Logic binary|*.bin";
                // The file dialog opens in the project's Logic folder.
                dlg.InitialDirectory = Path.Combine(FilePass, "Logic");
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    Import_Binary(dlg.FileName);
                }
            }
        }

        private void binaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string name = Selected_Logic();
            // The path is built before name is checked, but it is used only when name is not null
            // and the file exists.
            string file = FilePass + "\\Logic\\" + name + ".bin";
            if (name != null && File.Exists(file))
            {
                new frmDebugbinary(File.ReadAllBytes(file)).Show(this);
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            (this.ActiveMdiChild as frmLD)?.Print();
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            (this.ActiveMdiChild as frmLD)?.PrintPreview();
        }

        private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            (this.ActiveMdiChild as frmLD)?.PrintSetup();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// ツールを開く。Disposed once closed: a closed dialog is not, and its timers would tick on.
        /// </summary>
        private void Show_Tool(Form f)
        {
            // The tool is disposed as soon as its modal dialog closes.
            using (f)
            {
                f.ShowDialog(this);
            }
        }

        private void nodeListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show_Tool(new frmNodeList(share));
        }

        private void discoveryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show_Tool(new frmDiscovery());
        }

        private void firmwareUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show_Tool(new frmFirmwareUpdate());
        }

        private void informationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show_Tool(new frmLifeTime(share));
        }

        /// <summary>
        /// エラー情報。The form searches the nodes from the PC's own address.
        /// </summary>
        private void errorInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show_Tool(new frmHostClear(share, udp, PC_Address()));
        }

        private void mechanicalTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show_Tool(new frmMechanicalTest(share));
        }

        private void jogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The jog tool opens only when the node list has at least one address.
            string[] ips = share.Get_Node_List().Keys.ToArray();
            if (ips.Length > 0)
            {
                Show_Tool(new frmJog_Control(ips));
            }
        }

        private void autoDownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show_Tool(new frmAutoDownload(share));
        }

        private void UndotoolStripButton_Click(object sender, EventArgs e)
        {
            (this.ActiveMdiChild as frmLD)?.Undo();
        }

        /// <summary>
        /// デバイスコメント表示の切替
        /// </summary>
        private void commentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            comment_flag = !comment_flag;
            // Comments add 30 to the row height; every editor is redrawn with the new height.
            comment_Hight = comment_flag ? 30 : 0;
            commentToolStripMenuItem.Checked = comment_flag;
            foreach (frmLD f in this.MdiChildren.OfType<frmLD>())
            {
                f.FB_Reflesh();
            }
        }

        /// <summary>
        /// 16進/10進表示の切替 (the editor's own dec/hex handlers)
        /// </summary>
        private void hexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmLD f = this.ActiveMdiChild as frmLD;
            if (f == null)
            {
                // With no editor, only the shared flag changes; otherwise the first row's own
                // handler does the change, so that editor needs at least one row.
                hex_flag = sender == hexToolStripMenuItem;
            }
            else if (sender == hexToolStripMenuItem)
            {
                f.project[0].hex_menu_Click(sender, e);
            }
            else
            {
                f.project[0].dec_menu_Click(sender, e);
            }
            // The check marks show hex_flag after whichever branch ran.
            hexToolStripMenuItem.Checked = hex_flag;
            decToolStripMenuItem.Checked = !hex_flag;
        }

        private void frmMain_MdiChildActivate(object sender, EventArgs e)
        {
            // Undo is enabled only while an editor is the active child.
            UndotoolStripButton.Enabled = this.ActiveMdiChild is frmLD;
        }

        /// <summary>
        /// マウスホイールはアクティブなエディタへ (Ctrl+wheel zooms). The arrow keys too, while its
        /// ladder has the focus: focus navigation takes them before KeyDown.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_MOUSEWHEEL = 0x020A;
            const int WM_KEYDOWN = 0x0100;
            frmLD f = this.ActiveMdiChild as frmLD;
            if (m.Msg == WM_MOUSEWHEEL && f != null && f.panel != null)
            {
                // The high 16 bits of WParam are the wheel delta as a signed short, so one notch
                // down gives -120.
                f.FormScroll((short)((long)m.WParam >> 16));
                // Returning true swallows the message, which happens only with Ctrl held; a plain
                // wheel still reaches the control under the pointer as well.
                return Control.ModifierKeys == Keys.Control;
            }
            // For WM_KEYDOWN, WParam is the virtual-key code; Keys.Left to Keys.Down covers the
            // four arrow keys.
            Keys key = (Keys)(int)(long)m.WParam;
            // An open menu, the main menu's, a cell's or the row numbers', keeps its arrows.
            if (m.Msg == WM_KEYDOWN && f != null && f.ContainsFocus && key >= Keys.Left && key <= Keys.Down
                && !menuStrip1.Items.OfType<ToolStripDropDownItem>().Any(i => i.DropDown.Visible)
                && !f.project.Any(l => l.block_list[0].ContextMenuStrip.Visible || l.textbox_line.ContextMenuStrip?.Visible == true))
            {
                // The modifier keys are added, so Shift or Ctrl with an arrow reach the editor;
                // returning true keeps focus navigation from taking the key.
                f.frmLD_KeyDown(f, new KeyEventArgs(key | Control.ModifierKeys));
                return true;
            }
            return false;
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The filter is application-wide, so it is removed once this window has closed.
            Application.RemoveMessageFilter(this);
        }
        #endregion
    }
}
