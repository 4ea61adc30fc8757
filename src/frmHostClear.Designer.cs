namespace LDProgrammer
{
    partial class frmHostClear
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_host_clear = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton_MB = new System.Windows.Forms.RadioButton();
            this.radioButton_MA = new System.Windows.Forms.RadioButton();
            this.radioButton_All = new System.Windows.Forms.RadioButton();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.errorHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbl_Disconnected_A = new System.Windows.Forms.Label();
            this.lbl_Lock_A = new System.Windows.Forms.Label();
            this.lbl_PCB_A = new System.Windows.Forms.Label();
            this.lbl_MThermal_A = new System.Windows.Forms.Label();
            this.lbl_MPort_A = new System.Windows.Forms.Label();
            this.lbl_UnderVoltage_A = new System.Windows.Forms.Label();
            this.lbl_Jam_A = new System.Windows.Forms.Label();
            this.lbl_Stimer_A = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lbl_Disconnected_B = new System.Windows.Forms.Label();
            this.lbl_Lock_B = new System.Windows.Forms.Label();
            this.lbl_PCB_B = new System.Windows.Forms.Label();
            this.lbl_MThermal_B = new System.Windows.Forms.Label();
            this.lbl_MPort_B = new System.Windows.Forms.Label();
            this.lbl_BackEMF_B = new System.Windows.Forms.Label();
            this.lbl_Jam_B = new System.Windows.Forms.Label();
            this.lbl_Stimer_B = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label_ip = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.clearHistoryAllNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearHistory1NodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_host_clear
            // 
            this.button_host_clear.Location = new System.Drawing.Point(144, 32);
            this.button_host_clear.Name = "button_host_clear";
            this.button_host_clear.Size = new System.Drawing.Size(88, 32);
            this.button_host_clear.TabIndex = 0;
            this.button_host_clear.Text = "Clear";
            this.button_host_clear.UseVisualStyleBackColor = true;
            this.button_host_clear.Click += new System.EventHandler(this.button_host_clear_Click);
            // 
            // button_Close
            // 
            this.button_Close.Location = new System.Drawing.Point(536, 400);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(91, 31);
            this.button_Close.TabIndex = 2;
            this.button_Close.Text = "Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton_MB);
            this.groupBox1.Controls.Add(this.radioButton_MA);
            this.groupBox1.Controls.Add(this.button_host_clear);
            this.groupBox1.Controls.Add(this.radioButton_All);
            this.groupBox1.Location = new System.Drawing.Point(376, 304);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(248, 80);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Error Clear Setting";
            // 
            // radioButton_MB
            // 
            this.radioButton_MB.AutoSize = true;
            this.radioButton_MB.Location = new System.Drawing.Point(64, 56);
            this.radioButton_MB.Name = "radioButton_MB";
            this.radioButton_MB.Size = new System.Drawing.Size(40, 16);
            this.radioButton_MB.TabIndex = 0;
            this.radioButton_MB.Text = "MB";
            this.radioButton_MB.UseVisualStyleBackColor = true;
            // 
            // radioButton_MA
            // 
            this.radioButton_MA.AutoSize = true;
            this.radioButton_MA.Location = new System.Drawing.Point(16, 56);
            this.radioButton_MA.Name = "radioButton_MA";
            this.radioButton_MA.Size = new System.Drawing.Size(40, 16);
            this.radioButton_MA.TabIndex = 0;
            this.radioButton_MA.Text = "MA";
            this.radioButton_MA.UseVisualStyleBackColor = true;
            // 
            // radioButton_All
            // 
            this.radioButton_All.AutoSize = true;
            this.radioButton_All.Checked = true;
            this.radioButton_All.Location = new System.Drawing.Point(16, 32);
            this.radioButton_All.Name = "radioButton_All";
            this.radioButton_All.Size = new System.Drawing.Size(43, 16);
            this.radioButton_All.TabIndex = 0;
            this.radioButton_All.TabStop = true;
            this.radioButton_All.Text = "ALL";
            this.radioButton_All.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 16);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(336, 408);
            this.listView1.TabIndex = 4;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
            this.listView1.Click += new System.EventHandler(this.listView1_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "IP Address";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Error MA";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Error MB";
            this.columnHeader3.Width = 100;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.errorHistoryToolStripMenuItem,
            this.clearHistory1NodeToolStripMenuItem,
            this.clearHistoryAllNodeToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(195, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // errorHistoryToolStripMenuItem
            // 
            this.errorHistoryToolStripMenuItem.Name = "errorHistoryToolStripMenuItem";
            this.errorHistoryToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.errorHistoryToolStripMenuItem.Text = "Error History";
            this.errorHistoryToolStripMenuItem.Click += new System.EventHandler(this.errorHistoryToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Window;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(368, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 23);
            this.label1.TabIndex = 11;
            this.label1.Text = "Motor Disconnected";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Window;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(368, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 23);
            this.label2.TabIndex = 11;
            this.label2.Text = "Motor Lock";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.Window;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Location = new System.Drawing.Point(368, 168);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 23);
            this.label3.TabIndex = 11;
            this.label3.Text = "PCB Thermal";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.Window;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label4.Location = new System.Drawing.Point(368, 192);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(136, 23);
            this.label4.TabIndex = 11;
            this.label4.Text = "Motor Thermal";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.Window;
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(368, 216);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(136, 23);
            this.label5.TabIndex = 11;
            this.label5.Text = "Back EMF Error\r\nMotor port current limit";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.Window;
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label6.Location = new System.Drawing.Point(368, 96);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(136, 23);
            this.label6.TabIndex = 11;
            this.label6.Text = "Low Voltage Error";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.Window;
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label7.Location = new System.Drawing.Point(368, 240);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(136, 23);
            this.label7.TabIndex = 11;
            this.label7.Text = "JAM Error";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.SystemColors.Window;
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Location = new System.Drawing.Point(368, 264);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(136, 23);
            this.label8.TabIndex = 11;
            this.label8.Text = "Sensor Timer Error";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.PaleTurquoise;
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label9.Location = new System.Drawing.Point(368, 72);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(136, 23);
            this.label9.TabIndex = 11;
            this.label9.Text = "Motor Error List";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Disconnected_A
            // 
            this.lbl_Disconnected_A.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Disconnected_A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Disconnected_A.ForeColor = System.Drawing.Color.Red;
            this.lbl_Disconnected_A.Location = new System.Drawing.Point(504, 120);
            this.lbl_Disconnected_A.Name = "lbl_Disconnected_A";
            this.lbl_Disconnected_A.Size = new System.Drawing.Size(64, 23);
            this.lbl_Disconnected_A.TabIndex = 11;
            this.lbl_Disconnected_A.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Lock_A
            // 
            this.lbl_Lock_A.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Lock_A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Lock_A.ForeColor = System.Drawing.Color.Red;
            this.lbl_Lock_A.Location = new System.Drawing.Point(504, 144);
            this.lbl_Lock_A.Name = "lbl_Lock_A";
            this.lbl_Lock_A.Size = new System.Drawing.Size(64, 23);
            this.lbl_Lock_A.TabIndex = 11;
            this.lbl_Lock_A.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_PCB_A
            // 
            this.lbl_PCB_A.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_PCB_A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_PCB_A.ForeColor = System.Drawing.Color.Red;
            this.lbl_PCB_A.Location = new System.Drawing.Point(504, 168);
            this.lbl_PCB_A.Name = "lbl_PCB_A";
            this.lbl_PCB_A.Size = new System.Drawing.Size(64, 23);
            this.lbl_PCB_A.TabIndex = 11;
            this.lbl_PCB_A.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_MThermal_A
            // 
            this.lbl_MThermal_A.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_MThermal_A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_MThermal_A.ForeColor = System.Drawing.Color.Red;
            this.lbl_MThermal_A.Location = new System.Drawing.Point(504, 192);
            this.lbl_MThermal_A.Name = "lbl_MThermal_A";
            this.lbl_MThermal_A.Size = new System.Drawing.Size(64, 23);
            this.lbl_MThermal_A.TabIndex = 11;
            this.lbl_MThermal_A.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_MPort_A
            // 
            this.lbl_MPort_A.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_MPort_A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_MPort_A.ForeColor = System.Drawing.Color.Red;
            this.lbl_MPort_A.Location = new System.Drawing.Point(504, 216);
            this.lbl_MPort_A.Name = "lbl_MPort_A";
            this.lbl_MPort_A.Size = new System.Drawing.Size(64, 23);
            this.lbl_MPort_A.TabIndex = 11;
            this.lbl_MPort_A.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_UnderVoltage_A
            // 
            this.lbl_UnderVoltage_A.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_UnderVoltage_A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_UnderVoltage_A.ForeColor = System.Drawing.Color.Red;
            this.lbl_UnderVoltage_A.Location = new System.Drawing.Point(504, 96);
            this.lbl_UnderVoltage_A.Name = "lbl_UnderVoltage_A";
            this.lbl_UnderVoltage_A.Size = new System.Drawing.Size(64, 23);
            this.lbl_UnderVoltage_A.TabIndex = 11;
            this.lbl_UnderVoltage_A.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Jam_A
            // 
            this.lbl_Jam_A.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Jam_A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Jam_A.ForeColor = System.Drawing.Color.Red;
            this.lbl_Jam_A.Location = new System.Drawing.Point(504, 240);
            this.lbl_Jam_A.Name = "lbl_Jam_A";
            this.lbl_Jam_A.Size = new System.Drawing.Size(64, 23);
            this.lbl_Jam_A.TabIndex = 11;
            this.lbl_Jam_A.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Stimer_A
            // 
            this.lbl_Stimer_A.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Stimer_A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Stimer_A.ForeColor = System.Drawing.Color.Red;
            this.lbl_Stimer_A.Location = new System.Drawing.Point(504, 264);
            this.lbl_Stimer_A.Name = "lbl_Stimer_A";
            this.lbl_Stimer_A.Size = new System.Drawing.Size(64, 23);
            this.lbl_Stimer_A.TabIndex = 11;
            this.lbl_Stimer_A.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.PaleTurquoise;
            this.label18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label18.Location = new System.Drawing.Point(504, 72);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(64, 23);
            this.label18.TabIndex = 11;
            this.label18.Text = "Motor A";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Disconnected_B
            // 
            this.lbl_Disconnected_B.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Disconnected_B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Disconnected_B.ForeColor = System.Drawing.Color.Red;
            this.lbl_Disconnected_B.Location = new System.Drawing.Point(568, 120);
            this.lbl_Disconnected_B.Name = "lbl_Disconnected_B";
            this.lbl_Disconnected_B.Size = new System.Drawing.Size(64, 23);
            this.lbl_Disconnected_B.TabIndex = 11;
            this.lbl_Disconnected_B.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Lock_B
            // 
            this.lbl_Lock_B.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Lock_B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Lock_B.ForeColor = System.Drawing.Color.Red;
            this.lbl_Lock_B.Location = new System.Drawing.Point(568, 144);
            this.lbl_Lock_B.Name = "lbl_Lock_B";
            this.lbl_Lock_B.Size = new System.Drawing.Size(64, 23);
            this.lbl_Lock_B.TabIndex = 11;
            this.lbl_Lock_B.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_PCB_B
            // 
            this.lbl_PCB_B.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_PCB_B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_PCB_B.ForeColor = System.Drawing.Color.Red;
            this.lbl_PCB_B.Location = new System.Drawing.Point(568, 168);
            this.lbl_PCB_B.Name = "lbl_PCB_B";
            this.lbl_PCB_B.Size = new System.Drawing.Size(64, 23);
            this.lbl_PCB_B.TabIndex = 11;
            this.lbl_PCB_B.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_MThermal_B
            // 
            this.lbl_MThermal_B.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_MThermal_B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_MThermal_B.ForeColor = System.Drawing.Color.Red;
            this.lbl_MThermal_B.Location = new System.Drawing.Point(568, 192);
            this.lbl_MThermal_B.Name = "lbl_MThermal_B";
            this.lbl_MThermal_B.Size = new System.Drawing.Size(64, 23);
            this.lbl_MThermal_B.TabIndex = 11;
            this.lbl_MThermal_B.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_MPort_B
            // 
            this.lbl_MPort_B.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_MPort_B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_MPort_B.ForeColor = System.Drawing.Color.Red;
            this.lbl_MPort_B.Location = new System.Drawing.Point(568, 216);
            this.lbl_MPort_B.Name = "lbl_MPort_B";
            this.lbl_MPort_B.Size = new System.Drawing.Size(64, 23);
            this.lbl_MPort_B.TabIndex = 11;
            this.lbl_MPort_B.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_BackEMF_B
            // 
            this.lbl_BackEMF_B.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_BackEMF_B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_BackEMF_B.ForeColor = System.Drawing.Color.Red;
            this.lbl_BackEMF_B.Location = new System.Drawing.Point(568, 96);
            this.lbl_BackEMF_B.Name = "lbl_BackEMF_B";
            this.lbl_BackEMF_B.Size = new System.Drawing.Size(64, 23);
            this.lbl_BackEMF_B.TabIndex = 11;
            this.lbl_BackEMF_B.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Jam_B
            // 
            this.lbl_Jam_B.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Jam_B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Jam_B.ForeColor = System.Drawing.Color.Red;
            this.lbl_Jam_B.Location = new System.Drawing.Point(568, 240);
            this.lbl_Jam_B.Name = "lbl_Jam_B";
            this.lbl_Jam_B.Size = new System.Drawing.Size(64, 23);
            this.lbl_Jam_B.TabIndex = 11;
            this.lbl_Jam_B.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_Stimer_B
            // 
            this.lbl_Stimer_B.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Stimer_B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_Stimer_B.ForeColor = System.Drawing.Color.Red;
            this.lbl_Stimer_B.Location = new System.Drawing.Point(568, 264);
            this.lbl_Stimer_B.Name = "lbl_Stimer_B";
            this.lbl_Stimer_B.Size = new System.Drawing.Size(64, 23);
            this.lbl_Stimer_B.TabIndex = 11;
            this.lbl_Stimer_B.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.PaleTurquoise;
            this.label27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label27.Location = new System.Drawing.Point(568, 72);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(64, 23);
            this.label27.TabIndex = 11;
            this.label27.Text = "Motor B";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.PaleTurquoise;
            this.label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label10.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label10.Location = new System.Drawing.Point(368, 32);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 24);
            this.label10.TabIndex = 11;
            this.label10.Text = "Select IP";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_ip
            // 
            this.label_ip.BackColor = System.Drawing.SystemColors.Window;
            this.label_ip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_ip.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_ip.Location = new System.Drawing.Point(456, 32);
            this.label_ip.Name = "label_ip";
            this.label_ip.Size = new System.Drawing.Size(176, 24);
            this.label_ip.TabIndex = 11;
            this.label_ip.Text = "-";
            this.label_ip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // clearHistoryAllNodeToolStripMenuItem
            // 
            this.clearHistoryAllNodeToolStripMenuItem.Name = "clearHistoryAllNodeToolStripMenuItem";
            this.clearHistoryAllNodeToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.clearHistoryAllNodeToolStripMenuItem.Text = "Clear History (All Node)";
            this.clearHistoryAllNodeToolStripMenuItem.Click += new System.EventHandler(this.clearHistoryAllNodeToolStripMenuItem_Click);
            // 
            // clearHistory1NodeToolStripMenuItem
            // 
            this.clearHistory1NodeToolStripMenuItem.Name = "clearHistory1NodeToolStripMenuItem";
            this.clearHistory1NodeToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.clearHistory1NodeToolStripMenuItem.Text = "Clear History (1 Node)";
            this.clearHistory1NodeToolStripMenuItem.Click += new System.EventHandler(this.clearHistory1NodeToolStripMenuItem_Click);
            // 
            // frmHostClear
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 440);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.lbl_Stimer_B);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.lbl_Stimer_A);
            this.Controls.Add(this.lbl_Jam_B);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lbl_Jam_A);
            this.Controls.Add(this.lbl_BackEMF_B);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lbl_UnderVoltage_A);
            this.Controls.Add(this.lbl_MPort_B);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lbl_MPort_A);
            this.Controls.Add(this.lbl_MThermal_B);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbl_MThermal_A);
            this.Controls.Add(this.lbl_PCB_B);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbl_PCB_A);
            this.Controls.Add(this.lbl_Lock_B);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbl_Lock_A);
            this.Controls.Add(this.lbl_Disconnected_B);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbl_Disconnected_A);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label_ip);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmHostClear";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error Information";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHostClear_FormClosing);
            this.Load += new System.EventHandler(this.frmHostClear_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_host_clear;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_MB;
        private System.Windows.Forms.RadioButton radioButton_MA;
        private System.Windows.Forms.RadioButton radioButton_All;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbl_Disconnected_A;
        private System.Windows.Forms.Label lbl_Lock_A;
        private System.Windows.Forms.Label lbl_PCB_A;
        private System.Windows.Forms.Label lbl_MThermal_A;
        private System.Windows.Forms.Label lbl_MPort_A;
        private System.Windows.Forms.Label lbl_UnderVoltage_A;
        private System.Windows.Forms.Label lbl_Jam_A;
        private System.Windows.Forms.Label lbl_Stimer_A;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label lbl_Disconnected_B;
        private System.Windows.Forms.Label lbl_Lock_B;
        private System.Windows.Forms.Label lbl_PCB_B;
        private System.Windows.Forms.Label lbl_MThermal_B;
        private System.Windows.Forms.Label lbl_MPort_B;
        private System.Windows.Forms.Label lbl_BackEMF_B;
        private System.Windows.Forms.Label lbl_Jam_B;
        private System.Windows.Forms.Label lbl_Stimer_B;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label_ip;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem errorHistoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearHistoryAllNodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearHistory1NodeToolStripMenuItem;
    }
}
