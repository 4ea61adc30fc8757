/*
 * Lists the addresses it is given with the first one preselected. OK, Enter (through AcceptButton)
 * or a double-click copies the selected entry into IP_address, sets DialogResult to OK and closes
 * the dialog.
 */
using System;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// ノード選択。IP_address is "" when the dialog is cancelled.
    /// </summary>
    public class frmSelectIP : Form
    {
        public string IP_address = "";
        private ListBox listBox_IP;
        private Button button_OK;

        public frmSelectIP(string[] ips)
        {
            InitializeComponent();
            listBox_IP.Items.AddRange(ips);
            listBox_IP.SelectedIndex = 0;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // A double-click on the list is routed here too, so whatever entry is selected at that
            // moment is returned.
            IP_address = listBox_IP.SelectedItem.ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.listBox_IP = new System.Windows.Forms.ListBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBox_IP
            // 
            this.listBox_IP.Location = new System.Drawing.Point(12, 12);
            this.listBox_IP.Size = new System.Drawing.Size(180, 100);
            this.listBox_IP.DoubleClick += new System.EventHandler(this.button_OK_Click);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(117, 118);
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // frmSelectIP
            // 
            this.AcceptButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(204, 150);
            this.Controls.Add(this.listBox_IP);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectIP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Node";
            this.ResumeLayout(false);
        }
    }
}
