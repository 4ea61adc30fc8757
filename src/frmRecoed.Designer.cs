namespace LDProgrammer
{
    partial class frmRecoed
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRecoed));
            this.cbox録画 = new System.Windows.Forms.CheckBox();
            this.cbox再生 = new System.Windows.Forms.CheckBox();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.cbox最後 = new System.Windows.Forms.CheckBox();
            this.cboxコマ送り前 = new System.Windows.Forms.CheckBox();
            this.cbox先頭 = new System.Windows.Forms.CheckBox();
            this.cboxコマ送り後 = new System.Windows.Forms.CheckBox();
            this.cbox保存 = new System.Windows.Forms.CheckBox();
            this.cbox_録画停止 = new System.Windows.Forms.CheckBox();
            this.panel_再生メニュー = new System.Windows.Forms.Panel();
            this.cbox一時停止 = new System.Windows.Forms.CheckBox();
            this.panel録画メニュー = new System.Windows.Forms.Panel();
            this.panel_Open = new System.Windows.Forms.Panel();
            this.cbox開く = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.panel_再生メニュー.SuspendLayout();
            this.panel録画メニュー.SuspendLayout();
            this.panel_Open.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbox録画
            // 
            this.cbox録画.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbox録画.AutoSize = true;
            this.cbox録画.BackColor = System.Drawing.Color.Silver;
            this.cbox録画.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbox録画.Enabled = false;
            this.cbox録画.Image = ((System.Drawing.Image)(resources.GetObject("cbox録画.Image")));
            this.cbox録画.Location = new System.Drawing.Point(8, 8);
            this.cbox録画.Name = "cbox録画";
            this.cbox録画.Size = new System.Drawing.Size(54, 54);
            this.cbox録画.TabIndex = 1;
            this.cbox録画.UseVisualStyleBackColor = false;
            this.cbox録画.CheckedChanged += new System.EventHandler(this.checkBox_Recored_CheckedChanged);
            // 
            // cbox再生
            // 
            this.cbox再生.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbox再生.AutoSize = true;
            this.cbox再生.BackColor = System.Drawing.Color.Silver;
            this.cbox再生.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbox再生.Image = ((System.Drawing.Image)(resources.GetObject("cbox再生.Image")));
            this.cbox再生.Location = new System.Drawing.Point(136, 8);
            this.cbox再生.Name = "cbox再生";
            this.cbox再生.Size = new System.Drawing.Size(54, 54);
            this.cbox再生.TabIndex = 1;
            this.cbox再生.UseVisualStyleBackColor = false;
            this.cbox再生.CheckedChanged += new System.EventHandler(this.checkBox_play_CheckedChanged);
            // 
            // trackBar1
            // 
            this.trackBar1.AutoSize = false;
            this.trackBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Location = new System.Drawing.Point(0, 80);
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(664, 34);
            this.trackBar1.TabIndex = 2;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // cbox最後
            // 
            this.cbox最後.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbox最後.AutoSize = true;
            this.cbox最後.BackColor = System.Drawing.Color.Silver;
            this.cbox最後.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbox最後.Image = ((System.Drawing.Image)(resources.GetObject("cbox最後.Image")));
            this.cbox最後.Location = new System.Drawing.Point(264, 8);
            this.cbox最後.Name = "cbox最後";
            this.cbox最後.Size = new System.Drawing.Size(54, 54);
            this.cbox最後.TabIndex = 1;
            this.cbox最後.UseVisualStyleBackColor = false;
            this.cbox最後.CheckedChanged += new System.EventHandler(this.cbox最後_CheckedChanged);
            // 
            // cboxコマ送り前
            // 
            this.cboxコマ送り前.Appearance = System.Windows.Forms.Appearance.Button;
            this.cboxコマ送り前.AutoSize = true;
            this.cboxコマ送り前.BackColor = System.Drawing.Color.Silver;
            this.cboxコマ送り前.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cboxコマ送り前.Image = ((System.Drawing.Image)(resources.GetObject("cboxコマ送り前.Image")));
            this.cboxコマ送り前.Location = new System.Drawing.Point(72, 8);
            this.cboxコマ送り前.Name = "cboxコマ送り前";
            this.cboxコマ送り前.Size = new System.Drawing.Size(54, 54);
            this.cboxコマ送り前.TabIndex = 1;
            this.cboxコマ送り前.UseVisualStyleBackColor = false;
            this.cboxコマ送り前.CheckedChanged += new System.EventHandler(this.cboxコマ送り前_CheckedChanged);
            // 
            // cbox先頭
            // 
            this.cbox先頭.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbox先頭.AutoSize = true;
            this.cbox先頭.BackColor = System.Drawing.Color.Silver;
            this.cbox先頭.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbox先頭.Image = ((System.Drawing.Image)(resources.GetObject("cbox先頭.Image")));
            this.cbox先頭.Location = new System.Drawing.Point(8, 8);
            this.cbox先頭.Name = "cbox先頭";
            this.cbox先頭.Size = new System.Drawing.Size(54, 54);
            this.cbox先頭.TabIndex = 1;
            this.cbox先頭.UseVisualStyleBackColor = false;
            this.cbox先頭.CheckedChanged += new System.EventHandler(this.cbox先頭_CheckedChanged);
            // 
            // cboxコマ送り後
            // 
            this.cboxコマ送り後.Appearance = System.Windows.Forms.Appearance.Button;
            this.cboxコマ送り後.AutoSize = true;
            this.cboxコマ送り後.BackColor = System.Drawing.Color.Silver;
            this.cboxコマ送り後.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cboxコマ送り後.Image = ((System.Drawing.Image)(resources.GetObject("cboxコマ送り後.Image")));
            this.cboxコマ送り後.Location = new System.Drawing.Point(200, 8);
            this.cboxコマ送り後.Name = "cboxコマ送り後";
            this.cboxコマ送り後.Size = new System.Drawing.Size(54, 54);
            this.cboxコマ送り後.TabIndex = 1;
            this.cboxコマ送り後.UseVisualStyleBackColor = false;
            this.cboxコマ送り後.CheckedChanged += new System.EventHandler(this.cboxコマ送り後_CheckedChanged);
            // 
            // cbox保存
            // 
            this.cbox保存.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbox保存.BackColor = System.Drawing.Color.Silver;
            this.cbox保存.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbox保存.Enabled = false;
            this.cbox保存.Image = ((System.Drawing.Image)(resources.GetObject("cbox保存.Image")));
            this.cbox保存.Location = new System.Drawing.Point(136, 8);
            this.cbox保存.Name = "cbox保存";
            this.cbox保存.Size = new System.Drawing.Size(54, 54);
            this.cbox保存.TabIndex = 1;
            this.cbox保存.UseVisualStyleBackColor = false;
            this.cbox保存.CheckedChanged += new System.EventHandler(this.cbox保存_CheckedChanged);
            // 
            // cbox_録画停止
            // 
            this.cbox_録画停止.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbox_録画停止.AutoSize = true;
            this.cbox_録画停止.BackColor = System.Drawing.Color.Silver;
            this.cbox_録画停止.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbox_録画停止.Enabled = false;
            this.cbox_録画停止.Image = ((System.Drawing.Image)(resources.GetObject("cbox_録画停止.Image")));
            this.cbox_録画停止.Location = new System.Drawing.Point(72, 8);
            this.cbox_録画停止.Name = "cbox_録画停止";
            this.cbox_録画停止.Size = new System.Drawing.Size(54, 54);
            this.cbox_録画停止.TabIndex = 1;
            this.cbox_録画停止.UseVisualStyleBackColor = false;
            this.cbox_録画停止.CheckedChanged += new System.EventHandler(this.cbox_録画停止_CheckedChanged);
            // 
            // panel_再生メニュー
            // 
            this.panel_再生メニュー.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_再生メニュー.Controls.Add(this.cbox先頭);
            this.panel_再生メニュー.Controls.Add(this.cbox一時停止);
            this.panel_再生メニュー.Controls.Add(this.cbox最後);
            this.panel_再生メニュー.Controls.Add(this.cbox再生);
            this.panel_再生メニュー.Controls.Add(this.cboxコマ送り前);
            this.panel_再生メニュー.Controls.Add(this.cboxコマ送り後);
            this.panel_再生メニュー.Enabled = false;
            this.panel_再生メニュー.Location = new System.Drawing.Point(0, 1);
            this.panel_再生メニュー.Name = "panel_再生メニュー";
            this.panel_再生メニュー.Size = new System.Drawing.Size(392, 72);
            this.panel_再生メニュー.TabIndex = 3;
            this.panel_再生メニュー.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmRecoed_MouseMove);
            this.panel_再生メニュー.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmRecoed_MouseDown);
            // 
            // cbox一時停止
            // 
            this.cbox一時停止.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbox一時停止.AutoSize = true;
            this.cbox一時停止.BackColor = System.Drawing.Color.Silver;
            this.cbox一時停止.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbox一時停止.Image = ((System.Drawing.Image)(resources.GetObject("cbox一時停止.Image")));
            this.cbox一時停止.Location = new System.Drawing.Point(328, 8);
            this.cbox一時停止.Name = "cbox一時停止";
            this.cbox一時停止.Size = new System.Drawing.Size(54, 54);
            this.cbox一時停止.TabIndex = 1;
            this.cbox一時停止.UseVisualStyleBackColor = false;
            this.cbox一時停止.CheckedChanged += new System.EventHandler(this.cbox一時停止_CheckedChanged);
            // 
            // panel録画メニュー
            // 
            this.panel録画メニュー.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel録画メニュー.Controls.Add(this.cbox録画);
            this.panel録画メニュー.Controls.Add(this.cbox_録画停止);
            this.panel録画メニュー.Controls.Add(this.cbox保存);
            this.panel録画メニュー.Location = new System.Drawing.Point(392, 1);
            this.panel録画メニュー.Name = "panel録画メニュー";
            this.panel録画メニュー.Size = new System.Drawing.Size(200, 72);
            this.panel録画メニュー.TabIndex = 4;
            this.panel録画メニュー.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmRecoed_MouseMove);
            this.panel録画メニュー.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmRecoed_MouseDown);
            // 
            // panel_Open
            // 
            this.panel_Open.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Open.Controls.Add(this.cbox開く);
            this.panel_Open.Location = new System.Drawing.Point(592, 1);
            this.panel_Open.Name = "panel_Open";
            this.panel_Open.Size = new System.Drawing.Size(72, 72);
            this.panel_Open.TabIndex = 5;
            this.panel_Open.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmRecoed_MouseMove);
            this.panel_Open.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmRecoed_MouseDown);
            // 
            // cbox開く
            // 
            this.cbox開く.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbox開く.BackColor = System.Drawing.Color.Silver;
            this.cbox開く.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbox開く.Image = ((System.Drawing.Image)(resources.GetObject("cbox開く.Image")));
            this.cbox開く.Location = new System.Drawing.Point(8, 8);
            this.cbox開く.Name = "cbox開く";
            this.cbox開く.Size = new System.Drawing.Size(54, 54);
            this.cbox開く.TabIndex = 1;
            this.cbox開く.UseVisualStyleBackColor = false;
            this.cbox開く.CheckedChanged += new System.EventHandler(this.cbox開く_CheckedChanged);
            // 
            // frmRecoed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.ClientSize = new System.Drawing.Size(667, 103);
            this.Controls.Add(this.panel_Open);
            this.Controls.Add(this.panel録画メニュー);
            this.Controls.Add(this.panel_再生メニュー);
            this.Controls.Add(this.trackBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmRecoed";
            this.Opacity = 0.9D;
            this.Text = "Recored Menu";
            this.Load += new System.EventHandler(this.frmRecoed_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmRecoed_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRecoed_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmRecoed_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.panel_再生メニュー.ResumeLayout(false);
            this.panel_再生メニュー.PerformLayout();
            this.panel録画メニュー.ResumeLayout(false);
            this.panel録画メニュー.PerformLayout();
            this.panel_Open.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.CheckBox cbox録画;
        private System.Windows.Forms.CheckBox cbox再生;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.CheckBox cbox最後;
        private System.Windows.Forms.CheckBox cboxコマ送り前;
        private System.Windows.Forms.CheckBox cbox先頭;
        private System.Windows.Forms.CheckBox cboxコマ送り後;
        private System.Windows.Forms.CheckBox cbox保存;
        private System.Windows.Forms.CheckBox cbox_録画停止;
        private System.Windows.Forms.Panel panel_再生メニュー;
        private System.Windows.Forms.Panel panel録画メニュー;
        private System.Windows.Forms.Panel panel_Open;
        private System.Windows.Forms.CheckBox cbox開く;
        private System.Windows.Forms.CheckBox cbox一時停止;
    }
}
