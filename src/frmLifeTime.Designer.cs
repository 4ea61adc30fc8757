namespace LDProgrammer {
    public partial class frmLifeTime {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader_Sts = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_ip = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_logic = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_buildtime = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_ma = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_mb = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Seri = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_nxp = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_fpga = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_r8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_mac = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.reloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setLifeTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mBToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadLogicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBox1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1133, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Items.AddRange(new object[] {
            "Time(hours)",
            "Percent(%)"});
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(121, 25);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Sts,
            this.columnHeader_ip,
            this.columnHeader_logic,
            this.columnHeader_buildtime,
            this.columnHeader_ma,
            this.columnHeader_mb,
            this.columnHeader_Seri,
            this.columnHeader_nxp,
            this.columnHeader_fpga,
            this.columnHeader_r8,
            this.columnHeader_mac});
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1133, 373);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_Sts
            // 
            this.columnHeader_Sts.Text = "Status";
            this.columnHeader_Sts.Width = 100;
            // 
            // columnHeader_ip
            // 
            this.columnHeader_ip.Text = "Node Address";
            this.columnHeader_ip.Width = 110;
            // 
            // columnHeader_logic
            // 
            this.columnHeader_logic.Text = "Logic Name";
            this.columnHeader_logic.Width = 100;
            // 
            // columnHeader_buildtime
            // 
            this.columnHeader_buildtime.Text = "Build Date";
            this.columnHeader_buildtime.Width = 100;
            // 
            // columnHeader_ma
            // 
            this.columnHeader_ma.Text = "Life Time(A)";
            this.columnHeader_ma.Width = 95;
            // 
            // columnHeader_mb
            // 
            this.columnHeader_mb.Text = "Life Time(B)";
            this.columnHeader_mb.Width = 95;
            // 
            // columnHeader_Seri
            // 
            this.columnHeader_Seri.Text = "Serial No";
            this.columnHeader_Seri.Width = 85;
            // 
            // columnHeader_nxp
            // 
            this.columnHeader_nxp.Text = "Firm Ver(1)";
            this.columnHeader_nxp.Width = 85;
            // 
            // columnHeader_fpga
            // 
            this.columnHeader_fpga.Text = "Firm Ver(2)";
            this.columnHeader_fpga.Width = 85;
            // 
            // columnHeader_r8
            // 
            this.columnHeader_r8.Text = "Firm Ver(3)";
            this.columnHeader_r8.Width = 85;
            // 
            // columnHeader_mac
            // 
            this.columnHeader_mac.Text = "MAC";
            this.columnHeader_mac.Width = 150;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reloadToolStripMenuItem,
            this.setLifeTimeToolStripMenuItem,
            this.writeToolStripMenuItem,
            this.exportToCSVToolStripMenuItem,
            this.loadLogicToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(150, 114);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // reloadToolStripMenuItem
            // 
            this.reloadToolStripMenuItem.Name = "reloadToolStripMenuItem";
            this.reloadToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.reloadToolStripMenuItem.Text = "Reload";
            this.reloadToolStripMenuItem.Click += new System.EventHandler(this.reloadToolStripMenuItem_Click);
            // 
            // setLifeTimeToolStripMenuItem
            // 
            this.setLifeTimeToolStripMenuItem.Name = "setLifeTimeToolStripMenuItem";
            this.setLifeTimeToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.setLifeTimeToolStripMenuItem.Text = "Write Life Time";
            this.setLifeTimeToolStripMenuItem.Click += new System.EventHandler(this.setLifeTimeToolStripMenuItem_Click);
            // 
            // writeToolStripMenuItem
            // 
            this.writeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mAToolStripMenuItem1,
            this.mBToolStripMenuItem1});
            this.writeToolStripMenuItem.Name = "writeToolStripMenuItem";
            this.writeToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.writeToolStripMenuItem.Text = "Clear Life Time";
            // 
            // mAToolStripMenuItem1
            // 
            this.mAToolStripMenuItem1.Name = "mAToolStripMenuItem1";
            this.mAToolStripMenuItem1.Size = new System.Drawing.Size(87, 22);
            this.mAToolStripMenuItem1.Text = "MA";
            this.mAToolStripMenuItem1.Click += new System.EventHandler(this.mAToolStripMenuItem1_Click);
            // 
            // mBToolStripMenuItem1
            // 
            this.mBToolStripMenuItem1.Name = "mBToolStripMenuItem1";
            this.mBToolStripMenuItem1.Size = new System.Drawing.Size(87, 22);
            this.mBToolStripMenuItem1.Text = "MB";
            this.mBToolStripMenuItem1.Click += new System.EventHandler(this.mAToolStripMenuItem1_Click);
            // 
            // exportToCSVToolStripMenuItem
            // 
            this.exportToCSVToolStripMenuItem.Name = "exportToCSVToolStripMenuItem";
            this.exportToCSVToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.exportToCSVToolStripMenuItem.Text = "Export to CSV";
            this.exportToCSVToolStripMenuItem.Click += new System.EventHandler(this.exportToCSVToolStripMenuItem_Click);
            // 
            // loadLogicToolStripMenuItem
            // 
            this.loadLogicToolStripMenuItem.Name = "loadLogicToolStripMenuItem";
            this.loadLogicToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.loadLogicToolStripMenuItem.Text = "Load Logic";
            this.loadLogicToolStripMenuItem.Click += new System.EventHandler(this.loadLogicToolStripMenuItem_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "\"ラダーファイル|*.lpg|すべてのファイル|*.*\"";
            // 
            // frmLifeTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1133, 373);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmLifeTime";
            this.Text = "Information";
            this.Load += new System.EventHandler(this.frmLifeTime_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader_ip;
        private System.Windows.Forms.ColumnHeader columnHeader_ma;
        private System.Windows.Forms.ColumnHeader columnHeader_mb;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem reloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ColumnHeader columnHeader_Sts;
        private System.Windows.Forms.ColumnHeader columnHeader_Seri;
        private System.Windows.Forms.ColumnHeader columnHeader_nxp;
        private System.Windows.Forms.ColumnHeader columnHeader_fpga;
        private System.Windows.Forms.ColumnHeader columnHeader_r8;
        private System.Windows.Forms.ToolStripMenuItem exportToCSVToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader_mac;
        private System.Windows.Forms.ColumnHeader columnHeader_buildtime;
        private System.Windows.Forms.ColumnHeader columnHeader_logic;
        private System.Windows.Forms.ToolStripMenuItem mAToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mBToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem setLifeTimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadLogicToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
