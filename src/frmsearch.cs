/*
 * Searches every block of every line in the active frmLD for a device name and focuses the next
 * match, cycling through the matches on repeated searches. Find rebuilds the match list on each
 * call, and last_found carries the position from one call to the next. The static show_flag is set
 * to true by the constructor and back to false when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// デバイス検索 (Ctrl+F)。Finds the next cell of the active editor whose operand is the device
    /// typed, and selects it.
    /// </summary>
    public class frmsearch : Form
    {
        public static bool show_flag;
        private CBlock last_found;
        private TextBox textBox_Device;
        private Button button_Find;
        private Label label_Result;

        public frmsearch()
        {
            InitializeComponent();
            show_flag = true;
        }

        /// <summary>
        /// 現在位置の次から検索し、見つかったブロックを選択する
        /// </summary>
        public bool Find(string device)
        {
            frmLD ld = Program.App.ActiveMdiChild as frmLD;
            if (ld == null || device.Trim() == "")
            {
                return false;
            }
            // Trimming and upper-casing both sides makes the match exact but case-insensitive,
            // against either of the block's two labels.
            device = device.Trim().ToUpper();
            List<CBlock> blocks = ld.project.SelectMany(line => line.block_list)
                .Where(b => b.label.ToUpper() == device || b.label2.ToUpper() == device).ToList();
            if (blocks.Count == 0)
            {
                label_Result.Text = "Not found.";
                return false;
            }
            // IndexOf gives -1 when last_found is null or no longer matches, so the search
            // restarts at the first match. For example, with 3 matches and last_found at index 2,
            // next is (2+1)%3 = 0.
            int next = (blocks.IndexOf(last_found) + 1) % blocks.Count;
            last_found = blocks[next];
            ld.block_Focuse(last_found);
            label_Result.Text = (next + 1).ToString() + " / " + blocks.Count.ToString();
            return true;
        }

        private void button_Find_Click(object sender, EventArgs e)
        {
            Find(textBox_Device.Text);
        }

        private void textBox_Device_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Stops the Enter key press from going on to the text box once it has started a
                // search.
                e.SuppressKeyPress = true;
                Find(textBox_Device.Text);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void frmsearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            show_flag = false;
        }

        private void InitializeComponent()
        {
            this.textBox_Device = new System.Windows.Forms.TextBox();
            this.button_Find = new System.Windows.Forms.Button();
            this.label_Result = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox_Device
            // 
            this.textBox_Device.Location = new System.Drawing.Point(12, 12);
            this.textBox_Device.Size = new System.Drawing.Size(150, 19);
            this.textBox_Device.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_Device_KeyDown);
            // 
            // button_Find
            // 
            this.button_Find.Location = new System.Drawing.Point(170, 10);
            this.button_Find.Size = new System.Drawing.Size(80, 23);
            this.button_Find.Text = "Find Next";
            this.button_Find.Click += new System.EventHandler(this.button_Find_Click);
            // 
            // label_Result
            // 
            this.label_Result.Location = new System.Drawing.Point(12, 40);
            this.label_Result.Size = new System.Drawing.Size(238, 19);
            // 
            // frmsearch
            // 
            this.ClientSize = new System.Drawing.Size(262, 66);
            this.Controls.Add(this.textBox_Device);
            this.Controls.Add(this.button_Find);
            this.Controls.Add(this.label_Result);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmsearch";
            this.Text = "Search";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmsearch_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
