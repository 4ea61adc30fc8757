/*
 * Provides a small floating tool window that records incoming frames into a bounded buffer, saves
 * and loads them as binary log files, and steps through them for playback. Live frames arrive
 * through Add and are kept in the log's linked list; before saving or playing, that list is copied
 * into the log's array, which is the only part written to disk. Playback reads frames one at a
 * time through Get_Next, which advances the shared Now_Count cursor and nudges the track bar.
 * Buttons and the track bar set static flags on frmMain and raise OnCommand so subscribers can
 * react to seeks and frame steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace LDProgrammer
{
    public partial class frmRecoed : Form
    {
        /// <summary>
        /// Kinds of navigation raised through OnCommand: jump to first, one back, one forward, jump
        /// to last, a track bar seek, and end.
        /// </summary>
        public enum Command
        {
            先頭,
            前,
            後,
            最後,
            スクロール,
            終了
        }

        public event Action<Command> OnCommand;

        /// <summary>
        /// The single log this form records into and plays from; opening a file replaces the
        /// instance held by frmMain.frmrecored.
        /// </summary>
        clsLogData log = new clsLogData("testlogic", "192.168.0.1", 500);
        public frmRecoed()
        {
            InitializeComponent();
        }

        private void frmRecoed_Load(object sender, EventArgs e)
        {
            // Recording can only be started when frmMain reports it is online; otherwise the
            // record button stays disabled as set in the designer.
            if (frmMain.online_flag)
            {
                cbox録画.Enabled = true;
            }

        }
        /// <summary>
        /// Cursor position at the last mouse press, relative to the control that received it;
        /// MouseMove uses it as the drag anchor.
        /// </summary>
        Point start_point;
        private void frmRecoed_MouseDown(object sender, MouseEventArgs e)
        {
            start_point = e.Location;
        }

        private void frmRecoed_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
              // Moves the window by the cursor's offset from the press point, so dragging any of
              // the panels or the form itself drags the whole window.
              Location = new Point(Location.X + e.Location.X - start_point.X, Location.Y + e.Location.Y - start_point.Y);
            }
        }

        private void cbox先頭_CheckedChanged(object sender, EventArgs e)
        {
            frmMain.play_auto = false;
            //コマ送り動作＿先頭
            if (OnCommand != null)
                OnCommand(Command.先頭);
            // The track bar is reset to the start after subscribers have handled the jump.
            trackBar1.Value = 0;
          
        }

        private void cboxコマ送り前_CheckedChanged(object sender, EventArgs e)
        {
            frmMain.play_auto = false;
            //コマ送り動作＿1コマ前
            if (OnCommand != null)
                OnCommand(Command.前);
        }

        private void checkBox_play_CheckedChanged(object sender, EventArgs e)
        {
            // Starting playback blocks recording, and both flags on frmMain switch to automatic
            // play.
            cbox録画.Enabled = false;
            cbox_録画停止.Enabled = false;
            frmMain.play_mode = true;
            frmMain.play_auto = true;
        }

        private void cboxコマ送り後_CheckedChanged(object sender, EventArgs e)
        {
            frmMain.play_auto = false;
            //コマ送り動作＿1コマ後
            if (OnCommand != null)
                OnCommand(Command.後);
        }

        private void cbox最後_CheckedChanged(object sender, EventArgs e)
        {
            frmMain.play_auto = false;
            //コマ動作＿最後
            if (OnCommand != null)
                OnCommand(Command.最後);
            // Moves the track bar to its end to match the jump to the last frame.
            trackBar1.Value = trackBar1.Maximum;
        }

        private void cbox一時停止_CheckedChanged(object sender, EventArgs e)
        {
            // Stops automatic play and moves the read cursor forward by two frames through
            // Get_Next, raising no command.
            frmMain.play_auto = false;
            Get_Next();
            Get_Next();
        }

        private void checkBox_Recored_CheckedChanged(object sender, EventArgs e)
        {
            // Enters recording mode and locks out playback, file opening and saving until the stop
            // button is pressed.
            frmMain.recored_mode = true;
            MessageBox.Show("Recored Start.");
            panel_再生メニュー.Enabled = false;
            panel_Open.Enabled = false;
            cbox保存.Enabled    = false;
            cbox録画.Enabled = false;
            cbox_録画停止.Enabled = true;
        }

        private void cbox_録画停止_CheckedChanged(object sender, EventArgs e)
        {
            // Restores the playback, open and record controls and makes the recorded buffer
            // available for saving.
            panel_再生メニュー.Enabled = true;
            panel_Open.Enabled = true;
            cbox録画.Enabled = true;
            cbox_録画停止.Enabled = false;
            cbox保存.Enabled = true;
            frmMain.recored_mode = false;
        }

        private void cbox保存_CheckedChanged(object sender, EventArgs e)
        {
            if (frmMain.frmrecored.log != null)
            {
                // The linked list is not serialized, so its frames are copied into the array field
                // first; only that array reaches the file.
                frmMain.frmrecored.log.log = frmMain.frmrecored.log.logdate.ToArray();
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    // Suggests a name stamped with the current date and time, for example
                    // 20240105_143000log.ldlg.
                    dialog.FileName = DateTime.Now.ToString("yyyyMMdd_HHmmss") + "log.ldlg";
                    dialog.Filter = "Log_File(*.ldlg)|*.ldlg";
                    dialog.FilterIndex = 1;

                    if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
                    {
                        using (FileStream fs = new FileStream(dialog.FileName, FileMode.Create))
                        {
                            var formatter = new BinaryFormatter();
                            formatter.Serialize(fs, frmMain.frmrecored.log);
                            fs.Close();
                        }
                    }
                }
            }
        }

        private void cbox開く_CheckedChanged(object sender, EventArgs e)
        {
            bool error_flag = false;
            clsLogData read_log = null;
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                fileDialog.Filter = "Log_File(*.ldlg)|*.ldlg";
                fileDialog.FilterIndex = 1;

                if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
                {
                    using (FileStream fs = new FileStream(fileDialog.FileName, FileMode.Open))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            // The binder limits which types the file may contain; any other type
                            // throws, which the catch below turns into the error message.
                            bf.Binder = new clsLogDataBinder();
                            read_log = (clsLogData)bf.Deserialize(fs);
                        }
                        catch
                        {
                            error_flag = true;
                            read_log = null;
                        }
                    }
                }
            }

            // A cancelled dialog leaves read_log null and no error, so nothing changes.
            if (error_flag)
            {
                MessageBox.Show("The selected file is not supported.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if(read_log != null)
            {
                // A loaded log replaces the current one, recording is disabled, and playback is
                // enabled.
                frmMain.frmrecored.log = read_log;
                panel録画メニュー.Enabled = false;
                panel_再生メニュー.Enabled = true;
                frmMain.play_mode = true;
            }
        }

        private void frmRecoed_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the window closes mid-recording, recording ends and the user may save through the
            // same path as the save button.
            if (frmMain.recored_mode)
            {
                frmMain.recored_mode = false;
                DialogResult result = MessageBox.Show("Do you save the data which you recorded?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    cbox保存_CheckedChanged(null, null);
                }
            }
            if(frmMain.play_auto)
            {
                frmMain.play_auto = false;
            }

            if(frmMain.play_mode)
            {
                frmMain.play_mode = false;
            }
        }

        /// <summary>
        /// Appends a live frame and keeps at most 3000; when the 3001st arrives, the oldest is
        /// dropped.
        /// </summary>
        public void Add(byte[] frame)
        {
            log.logdate.AddLast(frame);
            if(log.logdate.Count > 3000)
            {
                log.logdate.RemoveFirst();
            }
        }

        /// <summary>
        /// Returns the number of frames in the playback array, or 0 when that array has not been
        /// built yet and reading its length throws.
        /// </summary>
        public int Get_Log_Count()
        {
            try
            {
                return log.log.Length;
            }
            catch
            {
               return 0;
            }
        }

        public int Now_Count;
        /// <summary>
        /// Returns the frame at Now_Count and advances the cursor, or null once the cursor is past
        /// the last frame.
        /// </summary>
        public byte[] Get_Next()
        {
            // The frame array is built from the live buffer on first use or when it is empty. A
            // loaded file already supplies it, and has no live buffer.
            if (log.log == null)
            {
                log.log = log.logdate.ToArray();
            }
            else
            {
                if(log.log.Count() == 0 && log.logdate != null)
                {
                    log.log = log.logdate.ToArray();
                }
            }

            try
            {
                byte[] val = log.log[Now_Count];
                Now_Count++;

                // The track bar moves one step every tenth of the log: with 50 frames it steps
                // when Now_Count reaches 5, 10, 15 and so on, stopping at Maximum; logs under 10
                // frames never move it.
                if (log.log.Length >= 10 && Now_Count % (log.log.Length / 10) == 0 && trackBar1.Value < trackBar1.Maximum)
                {
                    // The handler is taken off around the update so trackBar1_Scroll, which
                    // repositions Now_Count, stays out of this change.
                    trackBar1.Scroll   -= new EventHandler(trackBar1_Scroll);
                    trackBar1.Value += 1;
                    trackBar1.Scroll   += new EventHandler(trackBar1_Scroll);
                }
                return val;
            }
            catch
            {
                return null;
            }

 
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            if (log.log != null)
            {
                // Seeking only works when the log has more frames than the track bar has steps.
                if (log.log.Length > trackBar1.Maximum)
                {
                    if (trackBar1.Value == 0)
                    {
                        Now_Count = 0;
                    }
                    else if (trackBar1.Value == trackBar1.Maximum)
                    {
                        // The end position lands on the second-to-last frame, leaving one frame
                        // for Get_Next to return.
                        Now_Count = log.log.Length - 2;
                    }
                    else
                    {
                        // Maps the bar position proportionally onto the frames: 200 frames at
                        // value 3 of maximum 10 sets Now_Count to 60.
                        Now_Count = log.log.Length * trackBar1.Value / trackBar1.Maximum;
                    }
                    // Subscribers hear about a seek only during manual playback, not while
                    // automatic play is running.
                    if (!frmMain.play_auto && frmMain.play_mode)
                    {
                        if (OnCommand != null)
                            OnCommand(Command.スクロール);
                    }
                }
            }
        }

        public void Recored_Button_Enable()
        {
            cbox録画.Enabled = true;
        }
    }

    /// <summary>
    /// Serializable container for a recording; the three private settings come from the
    /// constructor.
    /// </summary>
    [Serializable]
    class clsLogData
    {
        string logic_name = "";
        string ip_address = "";
        int interval = 0;
        
        public byte[][] log;
        /// <summary>
        /// Live recording buffer; it is not serialized, so a log loaded from a file has this field
        /// null.
        /// </summary>
        [NonSerialized]
        public LinkedList<byte[]> logdate;
        public clsLogData(string _logic, string _ip, int _interval)
        {
            logic_name = _logic;
            ip_address = _ip;
            interval = _interval;
            logdate = new LinkedList<byte[]>();
            log = null;
        }
    }

    /// <summary>
    /// Deserialization binder that resolves only the log class, byte arrays, jagged byte arrays and
    /// strings, matched by full type name regardless of assembly.
    /// </summary>
    class clsLogDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(clsLogData).FullName)
                return typeof(clsLogData);
            if (typeName == typeof(byte[][]).FullName)
                return typeof(byte[][]);
            if (typeName == typeof(byte[]).FullName)
                return typeof(byte[]);
            if (typeName == typeof(string).FullName)
                return typeof(string);
            throw new SerializationException("Unsupported type in log file.");
        }
    }
}
