/*
 * Dialog for a bit number from 0 to 7, where InputNo stays -1 unless OK is pressed.
 */
using System;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// ビット番号入力 (D10.n)。InputNo is 0..7, or -1 when cancelled or invalid.
    /// </summary>
    public class frmInputNo : Form
    {
        public int InputNo = -1;
        private NumericUpDown numericUpDown_No;
        private Button button_OK;

        public frmInputNo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初期値の設定
        /// </summary>
        public void No_Setting(int no)
        {
            // NumericUpDown throws if no lies outside 0..7.
            numericUpDown_No.Value = no;
            // Reset, so an OK from an earlier showing of the dialog does not carry over.
            InputNo = -1;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            InputNo = (int)numericUpDown_No.Value;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.numericUpDown_No = new System.Windows.Forms.NumericUpDown();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // numericUpDown_No
            // 
            this.numericUpDown_No.Location = new System.Drawing.Point(8, 8);
            this.numericUpDown_No.Maximum = 7;
            this.numericUpDown_No.Size = new System.Drawing.Size(50, 19);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(64, 6);
            this.button_OK.Size = new System.Drawing.Size(50, 23);
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // frmInputNo
            // 
            this.AcceptButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(122, 36);
            this.Controls.Add(this.numericUpDown_No);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmInputNo";
            this.Text = "Bit";
            this.ResumeLayout(false);
        }
    }
}
