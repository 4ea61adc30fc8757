/*
 * Runs a mechanical test on the motors of network nodes listed in a grid, one row per node with
 * Motor A and Motor B checkboxes, a progress bar and per-motor results. Start calls msm_inital,
 * which rebuilds msm_list keyed by row index and marks each selected motor Standby or
 * Not_Supported from the node's parameters. The background worker then writes six parameters to
 * each node, sends one command per Standby motor and polls until tcp_OnRecv, finding the entry
 * through the shared now_msm_index, turns Monitoring into a verdict or the wait times out.
 * ProgressChanged copies states into the grid, and RunWorkerCompleted writes the parameters back
 * and unlocks the checkboxes.
 */
namespace LDProgrammer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Configuration;

    /// <summary>
    /// メカニカルテスト実施画面
    /// </summary>
    public partial class frmMechanicalTest : Form
    {
        /// <summary>
        /// アプリケーション共有クラス
        /// </summary>
        private clsshare share;

        /// <summary>
        /// 診断中の行番号
        /// </summary>
        private int now_msm_index;

        /// <summary>
        /// MOD低閾値
        /// </summary>
        private int msm_low_value = 40;

        /// <summary>
        /// Public property MSM low value
        /// </summary>
        public int MSM_Low_Value
        {
            get { return this.msm_low_value; }
            // Out-of-range values (zero or below, 255 or above) fall back to 40 rather than being
            // clamped, so an accepted threshold is 1 to 254; for example 300 becomes 40, not 254.
            set
            {
                if (value <= 0)
                {
                    msm_low_value = 40;
                }
                else if (value >= 255)
                {
                    msm_low_value = 40;
                }
                else
                {
                    msm_low_value = value;
                }
            }
        }

        /// <summary>
        /// MOD高閾値
        /// </summary>
        private int msm_high_value = 150;

        /// <summary>
        /// Public property MSM high value
        /// </summary>
        public int MSM_High_Value
        {
            get { return this.msm_high_value; }
            // Same fallback rule as the low threshold with 150 as the default; 0 and 255 both
            // yield 150.
            set
            {
                if (value <= 0)
                {
                    msm_high_value = 150;
                }
                else if (value >= 255)
                {
                    msm_high_value = 150;
                }
                else
                {
                    msm_high_value = value;
                }
            }
        }

        /// <summary>
        /// MOD閾値以外のカウント数
        /// </summary>
        private int msm_check_count = 2;

        /// <summary>
        /// Public property MSM check count
        /// </summary>
        public int MSM_Check_Count
        {
            get { return this.msm_check_count; }
            // The accepted range is 1 to 5; anything else, such as 0 or 6, becomes 2. tcp_OnRecv
            // compares this count against five sample bytes.
            set
            {
                if (value <= 0)
                {
                    msm_check_count = 2;
                }
                else if (value > 5)
                {
                    msm_check_count = 2;
                }
                else
                {
                    msm_check_count = value;
                }
            }
        }

        /// <summary>
        /// メカニカルテスト結果リスト (Index:No.)
        /// </summary>
        private Dictionary<int, clsmsminfomation> msm_list = new Dictionary<int, clsmsminfomation>();

        /// <summary>
        /// Initializes a new instance of the <see cref="frmMechanicalTest"/> class.
        /// Constructor
        /// </summary>
        /// <param name="_share">The share<see cref="clsshare"/></param>
        public frmMechanicalTest(clsshare _share)
        {
            this.InitializeComponent();
            this.share = _share;

            // Get MSM Detection Threshold from App.config
            try
            {
                // A missing key gives null, which Convert.ToInt32 turns into 0, so the setter
                // falls back to its default; a non-numeric value throws, and because the three
                // reads stop at the first failure, that setting and every later one keep their
                // defaults.
                MSM_Low_Value = Convert.ToInt32(ConfigurationManager.AppSettings["MSM_Low_Value"]);
                MSM_High_Value = Convert.ToInt32(ConfigurationManager.AppSettings["MSM_High_Value"]);
                MSM_Check_Count = Convert.ToInt32(ConfigurationManager.AppSettings["MSM_Check_Count"]);
            }
            catch
            {
                // nop
            }
        }

        /// <summary>
        /// フォーム起動時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMSMInformation_Load(object sender, EventArgs e)
        {
            // One grid row is added per node across every network set, so the row index, not the
            // IP, is the key used by msm_list and by every later grid access.
            foreach (var netset in share.network_list)
            {
                foreach (var node in netset.Value)
                {
                    // Both motors start selected; the five "-" fill the progress, result and value
                    // columns until a run writes them.
                    this.dataGridView1.Rows.Add(new object[]
                     {
                        true,
                        true,
                        node.Value.IP_Address,
                        "-","-", "-", "-", "-"
                     });
                }
            }

            // Only the two checkbox columns are made editable; msm_finish restores the same two
            // after a run.
            this.dataGridView1.Columns[0].ReadOnly = false;
            this.dataGridView1.Columns[1].ReadOnly = false;
        }

        /// <summary>
        /// メカトロ前診断を実施する。
        /// </summary>
        private void msm_inital()
        {
            // Locking every column keeps the user from toggling checkboxes while the worker runs
            // on the list built below.
            for (int i = 0; i < this.dataGridView1.Columns.Count; i++)
            {
                this.dataGridView1.Columns[i].ReadOnly = true;
            }

            // msm_list is rebuilt each run and every row gets an entry, null for rows with neither
            // motor selected, so keys run from 0 to Rows.Count - 1 without gaps.
            this.msm_list.Clear();
            for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
            {
                string IP = this.dataGridView1[2, i].Value.ToString();
                // node[IP] below looks the node up by the IP address shown in column 2.
                Dictionary<string, clsNodeProperty> node = this.share.Get_Node_List();
                DataGridViewCheckBoxCell cellA = (DataGridViewCheckBoxCell)this.dataGridView1[0, i];
                DataGridViewCheckBoxCell cellB = (DataGridViewCheckBoxCell)this.dataGridView1[1, i];

                // The checkbox values are cast straight to bool; Load seeds them with true and the
                // All Check handlers assign bools.
                if ((bool)cellA.Value || (bool)cellB.Value)
                {
                    // Clears progress, results and values from an earlier run, but only for rows
                    // that take part in this one.
                    for (int j = 3; j <= 7; j++)
                    {
                        this.dataGridView1[j, i].Value = "-";
                    }

                    clsmsminfomation M_Info = new clsmsminfomation(i, this.dataGridView1[2, i].Value.ToString());

                    if ((bool)cellA.Value)
                    {// Motor A
                        // A motor is marked Standby only when parameter 03-01 holds 1 or 2 and
                        // 03-04 holds 2; any other combination marks it Not_Supported, and the
                        // worker then does not test it.
                        if ((node[IP].param["03-01"].value == 2 || node[IP].param["03-01"].value == 1)
                           && node[IP].param["03-04"].value == 2)
                        {
                            M_Info.Result_A = clsmsminfomation.Result.Standby;
                        }
                        else
                        {
                            M_Info.Result_A = clsmsminfomation.Result.Not_Supported;
                        }

                        // White marks a result cell that takes part in the run, Silver one that is
                        // left out.
                        this.dataGridView1[4, i].Style.BackColor = Color.White;
                    }
                    else
                    {
                        M_Info.Result_A = clsmsminfomation.Result.N_A;
                        this.dataGridView1[4, i].Style.BackColor = Color.Silver;
                    }

                    // The enum member's name is shown unchanged here; ProgressChanged later
                    // rewrites it with "NA" replaced.
                    this.dataGridView1[4, i].Value = Enum.GetName(typeof(clsmsminfomation.Result), M_Info.Result_A);

                    if ((bool)cellB.Value)
                    {// Motor B
                        // Same test as Motor A, using parameters 03-21 and 03-24.
                        if ((node[IP].param["03-21"].value == 2 || node[IP].param["03-21"].value == 1)
                           && node[IP].param["03-24"].value == 2)
                        {
                            M_Info.Result_B = clsmsminfomation.Result.Standby;
                        }
                        else
                        {
                            M_Info.Result_B = clsmsminfomation.Result.Not_Supported;
                        }
                        this.dataGridView1[5, i].Style.BackColor = Color.White;
                    }
                    else
                    {
                        M_Info.Result_B = clsmsminfomation.Result.N_A;
                        this.dataGridView1[5, i].Style.BackColor = Color.Silver;
                    }

                    this.dataGridView1[5, i].Value = Enum.GetName(typeof(clsmsminfomation.Result), M_Info.Result_B);



                    // Keyed by row index i, the same value passed to the constructor above.
                    this.msm_list.Add(i, M_Info);
                }
                else
                {
                    // A null entry keeps the row in the list so the worker can still report N_A
                    // for both of its motors.
                    this.msm_list.Add(i, null);
                    this.dataGridView1[4, i].Style.BackColor = Color.Silver;
                    this.dataGridView1[5, i].Style.BackColor = Color.Silver;
                }
            }
        }

        /// <summary>
        /// 診断終了
        /// </summary>
        private void msm_finish()
        {
            // Re-enables only the checkbox columns; the others stay read-only as msm_inital left
            // them.
            this.dataGridView1.Columns[0].ReadOnly = false;
            this.dataGridView1.Columns[1].ReadOnly = false;
        }

        /// <summary>
        /// 診断開始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // IsBusy guards against a second start during a run, since RunWorkerAsync throws when
            // the worker is already busy.
            if (!this.backgroundWorker1.IsBusy)
            {
                Console.WriteLine("MSMモード実行開始。");

                if (DialogResult.Yes == MessageBox.Show("When you start monitoring, motor may start unexpectedly.", "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    // msm_inital must run on the UI thread before RunWorkerAsync, because the
                    // worker reads only msm_list and never the grid.
                    this.msm_inital();
                    this.backgroundWorker1.RunWorkerAsync();
                }
            }
            else
            {
                Console.WriteLine("既に実行中です。");
            }
        }

        /// <summary>
        /// 非同期処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

            // 開始文字列を送信（Coordinator Sleepを解除する）
            foreach (var msminfo in this.msm_list)
            {
                // Rows with neither motor selected have null entries and are skipped here and in
                // RunWorkerCompleted.
                if (msminfo.Value != null)
                {
                    string IPAddress = msminfo.Value.IPAddress;

                    // A node that fails this ping or connection is skipped without touching its
                    // results; the protocol loop below pings again and records Disconnected there.
                    if (Monitorclass.ping_once(IPAddress))
                    {
                        clstcp_com tcp = new clstcp_com(IPAddress);
                        if (tcp.Connect())
                        {
                            // These six writes reach every reachable selected node before any test
                            // starts; RunWorkerCompleted later writes the same six parameters with
                            // 0 as the last argument of each.
                            tcp.Write_Parameter_Single(21, 3, 1, 0);
                            tcp.Write_Parameter_Single(21, 1, 1, 1);
                            tcp.Write_Parameter_Single(21, 4, 1, 0);
                            tcp.Write_Parameter_Single(21, 2, 1, 1);
                            tcp.Write_Parameter_Single(21, 5, 1, 0);
                            tcp.Write_Parameter_Single(21, 6, 1, 1);
                            tcp.Closed();
                        }
                    }
                }
            }

            // プロトコル実施
            foreach (var msminfo in this.msm_list)
            {
                if (msminfo.Value != null)
                {
                    // Cancellation is checked only before each node and before Motor B, so a Motor
                    // A wait already running finishes or times out before the cancel takes effect.
                    if (!this.backgroundWorker1.CancellationPending)
                    {
                        // Rows whose selected motors are all N_A or Not_Supported get no progress
                        // report, so the grid keeps what msm_inital wrote.
                        if (msminfo.Value.Result_A == clsmsminfomation.Result.Standby ||
                            msminfo.Value.Result_B == clsmsminfomation.Result.Standby)
                        {
                            // now_msm_index is the shared link to tcp_OnRecv, which uses it to
                            // find the entry to update, so it must be set before any command is
                            // sent.
                            this.now_msm_index = msminfo.Key;

                            string IPAddress = msminfo.Value.IPAddress;

                            if (Monitorclass.ping_once(IPAddress))
                            {
                                // Progress 0 resets the row's bar and shows the current states
                                // before connecting.
                                this.backgroundWorker1.ReportProgress(0, msminfo.Value);
                                clstcp_com tcp = new clstcp_com(IPAddress);
                                if (tcp.Connect())
                                {
                                    // The handler is attached only for this node's connection and
                                    // detached before Closed, so replies update the entry named by
                                    // now_msm_index.
                                    tcp.OnRecv += this.tcp_OnRecv;

                                    if (msminfo.Value.Result_A == clsmsminfomation.Result.Standby)
                                    {
                                        // Monitoring is set before Send so that a reply arriving
                                        // at once finds the state tcp_OnRecv looks for.
                                        msminfo.Value.Result_A = clsmsminfomation.Result.Monitoring;
                                        tcp.Send(new byte[] { 0x0b, 0x01, 0x00, 0x00 });
                                        int count = 0;
                                        // The loop ends when tcp_OnRecv replaces Monitoring with a
                                        // verdict, or on timeout; count doubles as progress, 0 to
                                        // 49 for Motor A. With 350 ms sleeps and the extra pass
                                        // that sets Failed, the wait lasts at most 51 sleeps,
                                        // about 17.9 seconds.
                                        while (msminfo.Value.Result_A == clsmsminfomation.Result.Monitoring)
                                        {
                                            if (count < 50)
                                            {
                                                this.backgroundWorker1.ReportProgress(count, msminfo.Value);
                                                count++;
                                            }
                                            else
                                            {
                                                msminfo.Value.Result_A = clsmsminfomation.Result.Failed;
                                            }

                                            Console.WriteLine("応答待ち中:" + count);
                                            Thread.Sleep(350);
                                        }

                                        // 50 marks Motor A done, the halfway point of the 0 to 100
                                        // bar.
                                        this.backgroundWorker1.ReportProgress(50, msminfo.Value);
                                    }else
                                    {
                                        // Motor A was not tested, so the bar stays at 0 until
                                        // Motor B reports from 50.
                                        this.backgroundWorker1.ReportProgress(0, msminfo.Value);
                                    }

                                    if (msminfo.Value.Result_B == clsmsminfomation.Result.Standby)
                                    {
                                        // A cancel requested during Motor A skips Motor B and
                                        // marks it Canceled.
                                        if (!this.backgroundWorker1.CancellationPending)
                                        {
                                            msminfo.Value.Result_B = clsmsminfomation.Result.Monitoring;
                                            tcp.Send(new byte[] { 0x0b, 0x02, 0x00, 0x00 });
                                            // Motor B uses the upper half of the bar, 50 to 99,
                                            // with the same 50-step, 350 ms timeout as Motor A.
                                            int count = 50;
                                            while (msminfo.Value.Result_B == clsmsminfomation.Result.Monitoring)
                                            {
                                                if (count < 100)
                                                {
                                                    this.backgroundWorker1.ReportProgress(count, msminfo.Value);
                                                    count++;
                                                }
                                                else
                                                {// time out
                                                    msminfo.Value.Result_B = clsmsminfomation.Result.Failed;
                                                }

                                                Console.WriteLine("応答待ち中:" + count);
                                                Thread.Sleep(350);
                                            }

                                            // 100 marks the node finished whatever Motor B's
                                            // outcome.
                                            this.backgroundWorker1.ReportProgress(100, msminfo.Value);
                                        }
                                        else
                                        {
                                            msminfo.Value.Result_B = clsmsminfomation.Result.Canceled;
                                            this.backgroundWorker1.ReportProgress(100, msminfo.Value);
                                        }
                                    }else
                                    {
                                        this.backgroundWorker1.ReportProgress(100, msminfo.Value);
                                    }

                                    tcp.OnRecv -= this.tcp_OnRecv;
                                    tcp.Closed();
                                }
                                else
                                {
                                    // A failed connection sets both motors to Disconnected,
                                    // whatever state each was in.
                                    msminfo.Value.Result_A = clsmsminfomation.Result.Disconnected;
                                    msminfo.Value.Result_B = clsmsminfomation.Result.Disconnected;
                                    this.backgroundWorker1.ReportProgress(0, msminfo.Value);
                                }
                            }
                            else
                            {
                                // A failed ping changes only motors still in Standby, so N_A and
                                // Not_Supported stay visible.
                                if (msminfo.Value.Result_A == clsmsminfomation.Result.Standby) msminfo.Value.Result_A = clsmsminfomation.Result.Disconnected;
                                if (msminfo.Value.Result_B == clsmsminfomation.Result.Standby) msminfo.Value.Result_B = clsmsminfomation.Result.Disconnected;
                                this.backgroundWorker1.ReportProgress(0, msminfo.Value);
                            }
                        }
                    }
                    else
                    {
                        // After a cancel, untested motors become Canceled while N_A and
                        // Not_Supported ones keep their state.
                        if (msminfo.Value.Result_A == clsmsminfomation.Result.Standby) msminfo.Value.Result_A = clsmsminfomation.Result.Canceled;
                        if (msminfo.Value.Result_B == clsmsminfomation.Result.Standby) msminfo.Value.Result_B = clsmsminfomation.Result.Canceled;

                        this.backgroundWorker1.ReportProgress(0, msminfo.Value);
                    }
                }
                else
                {
                    // A throwaway entry carries the row index and N_A for both motors so the
                    // unselected row is redrawn; msm_list itself keeps null.
                    clsmsminfomation temp = new clsmsminfomation(msminfo.Key, "");
                    temp.Result_A = clsmsminfomation.Result.N_A;
                    temp.Result_B = clsmsminfomation.Result.N_A;

                    this.backgroundWorker1.ReportProgress(0, temp);
                }
            }
        }

        /// <summary>
        /// 非同期処理進捗状況の更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so this is where worker results reach the grid; every
            // ReportProgress call in DoWork passes a clsmsminfomation as UserState.
            clsmsminfomation msm = (clsmsminfomation)e.UserState;
            // Replace changes only names containing upper-case "NA": NA_with_Error shows as
            // "N/A_with_Error", while N_A stays "N_A".
            this.dataGridView1[4, msm.Index].Value = Enum.GetName(typeof(clsmsminfomation.Result), msm.Result_A).Replace("NA", "N/A");
            this.dataGridView1[5, msm.Index].Value = Enum.GetName(typeof(clsmsminfomation.Result), msm.Result_B).Replace("NA", "N/A");
            ((DataGridViewProgressBarCell)this.dataGridView1[3, msm.Index]).Value = e.ProgressPercentage;

            // The value columns are filled only when sample bytes are present, which tcp_OnRecv
            // stores on a reply whose first byte is not 0x01.
            if (msm.Result_Data_MA != null)
            {
                string MA_Data = "";
                foreach (byte b in msm.Result_Data_MA)
                {
                    Console.WriteLine(b);
                    // Each byte maps linearly: 30 gives 0.0%, 90 gives (90-30)/120 = 50.0%, 150
                    // gives 100.0% and 255 gives 187.5%; bytes below 30 show as 0.0%. The "0.0%"
                    // format multiplies by 100.
                    if (30 <= b)
                    {
                        MA_Data += ((double)(b - 30) / 120.0).ToString("0.0%") + " ";
                    }else
                    {
                        MA_Data += "0.0% ";
                    }
                }

                // Values are separated by spaces, not commas, so they stay in one field when the
                // grid is saved as CSV.
                this.dataGridView1[6, msm.Index].Value = MA_Data;
            }

            if (msm.Result_Data_MB != null)
            {
                string MB_Data = "";
                foreach (byte b in msm.Result_Data_MB)
                {
                    Console.WriteLine("[B]" + b);

                    // Same mapping as Motor A.
                    if (30 <= b)
                    {
                        MB_Data += ((double)(b - 30) / 120.0).ToString("0.0%") + " ";
                    }else
                    {
                        MB_Data += "0.0% ";
                    }
                }

                this.dataGridView1[7, msm.Index].Value = MB_Data;
            }

        }

        /// <summary>
        /// 非同期処理終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 結果文字列を送信（Coordinator Sleepを戻す）
            foreach (var msminfo in this.msm_list)
            {
                // Runs after DoWork ends, whether it finished or was canceled, so nodes that
                // answer the ping and connect get their parameters written back even after a
                // cancel.
                if (msminfo.Value != null)
                {
                    string IPAddress = msminfo.Value.IPAddress;

                    if (Monitorclass.ping_once(IPAddress))
                    {
                        clstcp_com tcp = new clstcp_com(IPAddress);
                        if (tcp.Connect())
                        {
                            // Same six parameters as at the start of DoWork, now all with 0 as the
                            // last argument.
                            tcp.Write_Parameter_Single(21, 3, 1, 0);
                            tcp.Write_Parameter_Single(21, 1, 1, 0);
                            tcp.Write_Parameter_Single(21, 4, 1, 0);
                            tcp.Write_Parameter_Single(21, 2, 1, 0);
                            tcp.Write_Parameter_Single(21, 5, 1, 0);
                            tcp.Write_Parameter_Single(21, 6, 1, 0);
                            tcp.Closed();
                        }
                    }
                }
            }

            // The checkboxes are unlocked and the user told only after the nodes have been written
            // back.
            msm_finish();
            MessageBox.Show("Mechanical Test Completed.");
        }

        /// <summary>
        /// 受信データ処理
        /// </summary>
        /// <param name="r_data"></param>
        private void tcp_OnRecv(byte[] r_data)
        {
            // A first byte of 0x01 is treated as NG: it gives NA_with_Error to whichever motor is
            // Monitoring, checking Motor A first.
            if (r_data[0] == 0x01)
            {
                // NG
                if (this.msm_list[now_msm_index].Result_A == clsmsminfomation.Result.Monitoring)
                {
                    this.msm_list[now_msm_index].Result_A = clsmsminfomation.Result.NA_with_Error;
                }
                else if (this.msm_list[now_msm_index].Result_B == clsmsminfomation.Result.Monitoring)
                {
                    this.msm_list[now_msm_index].Result_B = clsmsminfomation.Result.NA_with_Error;
                }
            }
            else
            {
                // OK
                byte[] temp_Result = { r_data[4], r_data[5], r_data[6], r_data[7], r_data[8] };

                // The five samples are bytes 4 to 8 of the reply, so the reply must hold at least
                // nine bytes.
                Console.Write("MSMモード診断結果：");

                // Value_Low_Count counts samples at or above the low threshold, Value_High_Count
                // those strictly above the high threshold.
                int Value_Low_Count = temp_Result.Count(b => b >= this.MSM_Low_Value);
                int Value_Another_Count = temp_Result.Count(b => (b >= this.MSM_Low_Value) && (b <= this.MSM_High_Value));
                int Value_High_Count = temp_Result.Count(b => (b > this.MSM_High_Value));

                clsmsminfomation.Result result = clsmsminfomation.Result.Normal; // 0：診断結果正常

                // Order of decision: any zero sample gives NA_with_Error; fewer than
                // MSM_Check_Count samples at or above the low threshold gives Normal; more than
                // MSM_Check_Count above the high threshold gives Failed; anything else is Warning.
                // With defaults 40, 150 and 2: [10,20,45,30,25] has one sample at or above 40, so
                // Normal; [160,170,155,50,60] has three above 150, so Failed; [160,170,50,60,20]
                // has two above 150, not more than 2, so Warning.
                if (temp_Result.Min() == 0)
                {
                    result = clsmsminfomation.Result.NA_with_Error; // 3：診断結果不明
                }
                else if (Value_Low_Count < this.MSM_Check_Count)
                {
                    result = clsmsminfomation.Result.Normal; // 0：診断結果正常
                }
                else if (Value_High_Count > this.MSM_Check_Count)
                {
                    result = clsmsminfomation.Result.Failed; // 1：軸の固着やエコノマイザ故障
                }
                else
                {
                    result = clsmsminfomation.Result.Warning; // 2：負荷装置の摺動面への異物混入やエコノマイザ劣化
                }

                // Motor A is checked first; DoWork has at most one motor in Monitoring at a time,
                // so this picks the motor whose command was sent, and a reply finding none in
                // Monitoring is dropped.
                if (this.msm_list[now_msm_index].Result_A == clsmsminfomation.Result.Monitoring)
                {
                    // Result A
                    this.msm_list[now_msm_index].Result_Data_MA = temp_Result;
                    this.msm_list[now_msm_index].Result_A = result;
                }
                else if (this.msm_list[now_msm_index].Result_B == clsmsminfomation.Result.Monitoring)
                {
                    // Result B
                    this.msm_list[now_msm_index].Result_Data_MB = temp_Result;
                    this.msm_list[now_msm_index].Result_B = result;
                }
            }
        }

        /// <summary>
        /// 保存アイコンで保存する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saving is refused while a run is active; both Save items then share one handler.
            if (!this.backgroundWorker1.IsBusy)
            {
                // Passing nulls works because the handler never reads its arguments.
                this.saveToolStripMenuItem1_Click(null, null);
            }
        }

        /// <summary>
        /// 施策対象モータAで一括チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void motorAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
            {
                DataGridViewCheckBoxCell box = (DataGridViewCheckBoxCell)this.dataGridView1[0, i];
                // CheckOnClick has already toggled the item when Click fires, so this copies the
                // new state into every row's Motor A box.
                box.Value = this.motorAToolStripMenuItem.Checked;
            }
        }

        /// <summary>
        /// 施策対象モータBで一括チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void motorBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
            {
                DataGridViewCheckBoxCell box = (DataGridViewCheckBoxCell)this.dataGridView1[1, i];
                // Same as the Motor A handler, for the Motor B column.
                box.Value = this.motorBToolStripMenuItem.Checked;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = ".csv";
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                sfd.Filter = "CSV_File(*.csv)|*.csv";
                // The default name is the current date as yyyyMMdd followed by
                // MechanicalTest_Result; DefaultExt adds .csv.
                sfd.FileName = DateTime.Now.ToString("yyyyMMdd") + "MechanicalTest_Result";
                if (DialogResult.OK == sfd.ShowDialog())
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.AppendLine("MA,MB,IP Address,Status, Result(MA), Result(MB),Resul Value(MA),Result Value(MB)");
                    for (int j = 0; j < this.dataGridView1.Rows.Count; j++)
                    {
                        string temp = "";
                        // A selected motor is written as "*", an unselected one as a space.
                        if ((bool)this.dataGridView1[0, j].Value)
                        {
                            temp = "*,";
                        }
                        else
                        {
                            temp = " ,";
                        }

                        if ((bool)this.dataGridView1[1, j].Value)
                        {
                            temp += "*,";
                        }
                        else
                        {
                            temp += " ,";
                        }

                        stringBuilder.Append(temp);

                        // Columns 2 to 7 are written from the cell values as shown, so untouched
                        // cells give "-" and the progress column gives its number; each value is
                        // followed by a comma, so every data line ends with one.
                        for (int i = 2; i <= 7; i++)
                        {
                            stringBuilder.Append(this.dataGridView1[i, j].Value.ToString() + ",");
                        }

                        stringBuilder.AppendLine();
                    }

                    // Passing false overwrites an existing file rather than appending to it.
                    using (var sw = new StreamWriter(sfd.FileName, false))
                    {
                        sw.Write(stringBuilder.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 実施中は右クリック禁止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Blocks the context menu during a run, so the All Check items cannot change
            // selections and Save cannot start from here.
            if (this.backgroundWorker1.IsBusy)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 診断キャンセルする。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.backgroundWorker1.IsBusy)
            {
                // CancelAsync only sets CancellationPending; DoWork polls it between nodes and
                // before Motor B, and RunWorkerCompleted still runs and writes the nodes back.
                if (DialogResult.Yes == MessageBox.Show("Do you really want to cancel Mechanical Test?", "Mechanical Test", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    this.backgroundWorker1.CancelAsync();
                }
            }
        }

        /// <summary>
        /// メカトロ前診断実行中は終了できない。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMSMInformation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the worker runs, so the form stays open until
            // RunWorkerCompleted has written back the nodes; cancelling first shortens the wait.
            if (this.backgroundWorker1.IsBusy)
            {
                e.Cancel = true;
            }
        }
    }
}
