/*
 * A progress window without a control box. Increment advances the bar by one step, never past the
 * maximum given at construction, and Bar_Max fills it at once.
 */
using System;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// 読み込み中の進捗表示。max は読み込みの段数 (frmLifeTime: ノード数×8)。
    /// </summary>
    public class frmwait : Form
    {
        private ProgressBar progressBar1;

        public frmwait(int max)
        {
            InitializeComponent();
            progressBar1.Maximum = max;
        }

        /// <summary>
        /// 1段進める
        /// </summary>
        public void Increment()
        {
            // The guard keeps Value within range, because ProgressBar throws when Value goes above
            // Maximum.
            if (progressBar1.Value < progressBar1.Maximum) progressBar1.Value++;
        }

        /// <summary>
        /// 最後まで進める
        /// </summary>
        public void Bar_Max()
        {
            progressBar1.Value = progressBar1.Maximum;
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 12);
            this.progressBar1.Size = new System.Drawing.Size(260, 23);
            // 
            // frmwait
            // 
            this.ClientSize = new System.Drawing.Size(284, 47);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmwait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Please wait...";
            this.ResumeLayout(false);
        }
    }
}
