using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// FBオペランドへの強制値入力。Only a D register can be forced; address is its number and
    /// force_value the byte chosen, or -1.
    /// </summary>
    public class frmForce_Value : Form
    {
        public bool force_ok_flag;
        public int address;
        public int force_value = -1;
        private NumericUpDown numericUpDown_Value;
        private Button button_OK;

        public frmForce_Value(string label)
        {
            Match m = Regex.Match(label ?? "", @"^[Dd](\d+)$");
            force_ok_flag = m.Success;
            if (force_ok_flag)
            {
                address = Convert.ToInt32(m.Groups[1].Value);
            }
            InitializeComponent();
            // selected, so a typed number replaces the 0 shown, as on .NET
            numericUpDown_Value.Select(0, numericUpDown_Value.Text.Length);
            this.Text = "Force " + label;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // The typed text is read, since Mono does not take it into Value; text that is not a
            // number within the box's range leaves -1, so nothing is sent.
            int value;
            if (int.TryParse(numericUpDown_Value.Text, out value) && value >= numericUpDown_Value.Minimum && value <= numericUpDown_Value.Maximum)
            {
                force_value = value;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Return takes the text as typed. Mono's AcceptButton first moves the focus, and the
            // box then turns what it refuses into its limit or its last value.
            if (keyData == Keys.Enter)
            {
                button_OK_Click(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void InitializeComponent()
        {
            this.numericUpDown_Value = new System.Windows.Forms.NumericUpDown();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // numericUpDown_Value
            // 
            this.numericUpDown_Value.Location = new System.Drawing.Point(8, 8);
            this.numericUpDown_Value.Maximum = 255;
            this.numericUpDown_Value.Size = new System.Drawing.Size(80, 19);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(94, 6);
            this.button_OK.Size = new System.Drawing.Size(60, 23);
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // frmForce_Value
            // 
            this.AcceptButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(162, 36);
            this.Controls.Add(this.numericUpDown_Value);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmForce_Value";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
