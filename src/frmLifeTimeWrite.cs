/*
 * Dialog that writes the lifetime percentages of motors A and B to a node over TCP. Both boxes are
 * parsed with en-US rules, so a dot is the decimal separator on any machine. Negative or
 * unparsable input shows an error and sends nothing. Each percentage is multiplied by 150, rounded
 * and written as a 4-byte parameter. The dialog closes with OK only when both writes succeed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// 寿命カウンタの書き込み。The values are percentages (raw / 150, as frmLifeTime shows them):
    /// motor A is written to (20, 2), motor B to (20, 22).
    /// </summary>
    public class frmLifeTimeWrite : Form
    {
        string ip;
        private Label label_A;
        private Label label_B;
        private TextBox textBox_A;
        private TextBox textBox_B;
        private Button button_Write;
        private Button button_Cancel;

        /// <param name="_ip">ノードのIPアドレス</param>
        /// <param name="lifeA">Life Time(A) [%]</param>
        /// <param name="lifeB">Life Time(B) [%]</param>
        public frmLifeTimeWrite(string _ip, string lifeA, string lifeB)
        {
            InitializeComponent();
            ip = _ip;
            textBox_A.Text = lifeA;
            textBox_B.Text = lifeB;
        }

        private void button_Write_Click(object sender, EventArgs e)
        {
            CultureInfo ci = new CultureInfo("en-US");
            double a, b;
            if (!double.TryParse(textBox_A.Text, NumberStyles.Float, ci, out a) || a < 0
                || !double.TryParse(textBox_B.Text, NumberStyles.Float, ci, out b) || b < 0)
            {
                MessageBox.Show("Invalid value.", "Error");
                return;
            }
            bool ok;
            using (clstcp_com tcp = new clstcp_com(ip))
            {
                // The chain stops at the first failure, so if the connection or motor A's write
                // fails, motor B is not written; e.g. 12.5 is sent as 1875.
                ok = tcp.Connect()
                    && tcp.Write_Parameter_Single(20, 2, 4, (ulong)Math.Round(a * 150))
                    && tcp.Write_Parameter_Single(20, 22, 4, (ulong)Math.Round(b * 150));
                tcp.Closed();
            }
            if (!ok)
            {
                MessageBox.Show("Write Failed", "Error");
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closing without setting DialogResult leaves the modal result as Cancel.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_A = new System.Windows.Forms.Label();
            this.label_B = new System.Windows.Forms.Label();
            this.textBox_A = new System.Windows.Forms.TextBox();
            this.textBox_B = new System.Windows.Forms.TextBox();
            this.button_Write = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_A
            // 
            this.label_A.Location = new System.Drawing.Point(12, 15);
            this.label_A.Size = new System.Drawing.Size(110, 20);
            this.label_A.Text = "Life Time(A) [%]";
            // 
            // label_B
            // 
            this.label_B.Location = new System.Drawing.Point(12, 43);
            this.label_B.Size = new System.Drawing.Size(110, 20);
            this.label_B.Text = "Life Time(B) [%]";
            // 
            // textBox_A
            // 
            this.textBox_A.Location = new System.Drawing.Point(128, 12);
            this.textBox_A.Size = new System.Drawing.Size(80, 19);
            // 
            // textBox_B
            // 
            this.textBox_B.Location = new System.Drawing.Point(128, 40);
            this.textBox_B.Size = new System.Drawing.Size(80, 19);
            // 
            // button_Write
            // 
            this.button_Write.Location = new System.Drawing.Point(52, 72);
            this.button_Write.Size = new System.Drawing.Size(75, 23);
            this.button_Write.Text = "Write";
            this.button_Write.Click += new System.EventHandler(this.button_Write_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(133, 72);
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // frmLifeTimeWrite
            // 
            this.AcceptButton = this.button_Write;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(222, 107);
            this.Controls.Add(this.label_A);
            this.Controls.Add(this.label_B);
            this.Controls.Add(this.textBox_A);
            this.Controls.Add(this.textBox_B);
            this.Controls.Add(this.button_Write);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLifeTimeWrite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Write Life Time";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
