/*
 * Reads a node's error history over TCP when the form loads and lists one row per two-byte record.
 * The first byte of a record picks the motor: 1 means MA and any other value means MB. The second
 * byte is a bit mask whose set bits become error names joined by commas. A failed connection or
 * read shows a message and leaves the list empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// ノードのエラー履歴 (clstcp_com.Read_Error_History), oldest first. The error names are the
    /// bits of frmHostClear's detail panel.
    /// </summary>
    public class frmErrorHistroy : Form
    {
        string ip;
        private ListView listView1;
        private ColumnHeader columnHeader_No;
        private ColumnHeader columnHeader_Motor;
        private ColumnHeader columnHeader_Error;
        private Button button_Close;

        public frmErrorHistroy(string _ip)
        {
            InitializeComponent();
            ip = _ip;
            this.Text = "Error History " + ip;
        }

        private void frmErrorHistroy_Load(object sender, EventArgs e)
        {
            byte[] history = null;
            bool ok;
            using (clstcp_com tcp = new clstcp_com(ip))
            {
                // The history is read only if Connect succeeds, and Closed runs either way.
                ok = tcp.Connect() && tcp.Read_Error_History(out history);
                tcp.Closed();
            }
            if (!ok)
            {
                MessageBox.Show("Read Failed", "Error");
                return;
            }
            // The i + 1 bound drops an odd trailing byte; e.g. {1, 0x05, 2, 0x40} gives row 1 MA
            // "UnderVoltage, MThermal" and row 2 MB "Jam".
            for (int i = 0; i + 1 < history.Length; i += 2)
            {
                bool motorA = history[i] == 1;
                // Only bit 0 depends on the motor.
                string[] names = { motorA ? "UnderVoltage" : "BackEMF", "MPort", "MThermal", "PCB", "Lock", "Disconnected", "Jam", "Stimer" };
                List<string> errors = new List<string>();
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((history[i + 1] & (1 << bit)) != 0) errors.Add(names[bit]);
                }
                listView1.Items.Add(new ListViewItem(new string[] { (i / 2 + 1).ToString(), motorA ? "MA" : "MB", string.Join(", ", errors) }));
            }
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader_No = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Motor = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Error = new System.Windows.Forms.ColumnHeader();
            this.button_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_No,
            this.columnHeader_Motor,
            this.columnHeader_Error});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.Size = new System.Drawing.Size(384, 256);
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_No
            // 
            this.columnHeader_No.Text = "No.";
            this.columnHeader_No.Width = 50;
            // 
            // columnHeader_Motor
            // 
            this.columnHeader_Motor.Text = "Motor";
            this.columnHeader_Motor.Width = 60;
            // 
            // columnHeader_Error
            // 
            this.columnHeader_Error.Text = "Error";
            this.columnHeader_Error.Width = 250;
            // 
            // button_Close
            // 
            this.button_Close.Location = new System.Drawing.Point(317, 272);
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.Text = "Close";
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // frmErrorHistroy
            // 
            this.CancelButton = this.button_Close;
            this.ClientSize = new System.Drawing.Size(400, 303);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmErrorHistroy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmErrorHistroy_Load);
            this.ResumeLayout(false);
        }
    }
}
