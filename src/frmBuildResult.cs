/*
 * Shows build errors as a list and lets a click send the chosen block back to the editor. Each
 * CBlock becomes a row of row, column, command number and label, with the block itself kept in the
 * item's Tag. Clicking a row passes that block to the owning frmLD's block_Focuse. Show_flag is
 * true from construction until the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// ビルド結果。Lists the cells the build marked with an error; a click selects the cell in the
    /// editor.
    /// </summary>
    public class frmBuildResult : Form
    {
        public bool Show_flag;
        private frmLD owner_ld;
        private ListView listView1;

        public frmBuildResult(List<CBlock> errors, frmLD owner)
        {
            owner_ld = owner;
            // This must run before Create_List, because listView1 is created here.
            InitializeComponent();
            Show_flag = true;
            Create_List(errors);
        }

        /// <summary>
        /// エラー一覧を作り直す
        /// </summary>
        public void Create_List(List<CBlock> errors)
        {
            listView1.Items.Clear();
            foreach (CBlock block in errors)
            {
                ListViewItem item = new ListViewItem(new string[] { block.Row.ToString(), block.Colum.ToString(), block.command_No, block.label });
                // The click handler reads the block back from Tag, so no lookup is needed.
                item.Tag = block;
                listView1.Items.Add(item);
            }
            // Three errors give "Build Result : 3 Error", and an empty list gives "No Error".
            this.Text = "Build Result : " + (errors.Count == 0 ? "No Error" : errors.Count.ToString() + " Error");
        }

        private void listView1_Click(object sender, EventArgs e)
        {
            // A click can fire with nothing selected. MultiSelect is off, so at most one item is
            // selected.
            if (listView1.SelectedItems.Count != 0)
            {
                owner_ld.block_Focuse((CBlock)listView1.SelectedItems[0].Tag);
            }
        }

        private void frmBuildResult_FormClosed(object sender, FormClosedEventArgs e)
        {
            Show_flag = false;
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.MultiSelect = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Columns.Add("Row", 60);
            this.listView1.Columns.Add("Colum", 60);
            this.listView1.Columns.Add("Command", 100);
            this.listView1.Columns.Add("Label", 100);
            this.listView1.Click += new System.EventHandler(this.listView1_Click);
            // 
            // frmBuildResult
            // 
            this.ClientSize = new System.Drawing.Size(360, 200);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmBuildResult";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmBuildResult_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
