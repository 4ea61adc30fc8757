namespace LDProgrammer
{
    partial class UCtrGridRowcombo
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
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.textBox_SubIndex = new System.Windows.Forms.TextBox();
            this.textBox_Index = new System.Windows.Forms.TextBox();
            this.comboBox_Value = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // textBox_Name
            // 
            this.textBox_Name.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_Name.Location = new System.Drawing.Point(160, 0);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.ReadOnly = true;
            this.textBox_Name.Size = new System.Drawing.Size(200, 19);
            this.textBox_Name.TabIndex = 13;
            this.textBox_Name.TabStop = false;
            this.textBox_Name.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox_SubIndex
            // 
            this.textBox_SubIndex.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_SubIndex.Location = new System.Drawing.Point(96, 0);
            this.textBox_SubIndex.Name = "textBox_SubIndex";
            this.textBox_SubIndex.ReadOnly = true;
            this.textBox_SubIndex.Size = new System.Drawing.Size(64, 19);
            this.textBox_SubIndex.TabIndex = 11;
            this.textBox_SubIndex.TabStop = false;
            this.textBox_SubIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox_Index
            // 
            this.textBox_Index.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_Index.Location = new System.Drawing.Point(0, 0);
            this.textBox_Index.Name = "textBox_Index";
            this.textBox_Index.ReadOnly = true;
            this.textBox_Index.Size = new System.Drawing.Size(96, 19);
            this.textBox_Index.TabIndex = 9;
            this.textBox_Index.TabStop = false;
            this.textBox_Index.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // comboBox_Value
            // 
            this.comboBox_Value.FormattingEnabled = true;
            this.comboBox_Value.Location = new System.Drawing.Point(360, 0);
            this.comboBox_Value.Name = "comboBox_Value";
            this.comboBox_Value.Size = new System.Drawing.Size(136, 20);
            this.comboBox_Value.TabIndex = 14;
            // 
            // UCtrGridRowcombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox_Value);
            this.Controls.Add(this.textBox_Name);
            this.Controls.Add(this.textBox_SubIndex);
            this.Controls.Add(this.textBox_Index);
            this.Name = "UCtrGridRowcombo";
            this.Size = new System.Drawing.Size(498, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBox_Name;
        private System.Windows.Forms.TextBox textBox_SubIndex;
        private System.Windows.Forms.TextBox textBox_Index;
        public System.Windows.Forms.ComboBox comboBox_Value;
    }
}
