namespace LDProgrammer
{
    partial class UCtrGridRow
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
            this.textBox_Value = new System.Windows.Forms.TextBox();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.textBox_Sub = new System.Windows.Forms.TextBox();
            this.textBox_Index = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox_Value
            // 
            this.textBox_Value.Location = new System.Drawing.Point(360, 0);
            this.textBox_Value.Name = "textBox_Value";
            this.textBox_Value.Size = new System.Drawing.Size(136, 19);
            this.textBox_Value.TabIndex = 7;
            this.textBox_Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox_Name
            // 
            this.textBox_Name.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_Name.Location = new System.Drawing.Point(160, 0);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.ReadOnly = true;
            this.textBox_Name.Size = new System.Drawing.Size(200, 19);
            this.textBox_Name.TabIndex = 8;
            this.textBox_Name.TabStop = false;
            this.textBox_Name.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox_Sub
            // 
            this.textBox_Sub.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_Sub.Location = new System.Drawing.Point(96, 0);
            this.textBox_Sub.Name = "textBox_Sub";
            this.textBox_Sub.ReadOnly = true;
            this.textBox_Sub.Size = new System.Drawing.Size(64, 19);
            this.textBox_Sub.TabIndex = 6;
            this.textBox_Sub.TabStop = false;
            this.textBox_Sub.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox_Index
            // 
            this.textBox_Index.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_Index.Location = new System.Drawing.Point(0, 0);
            this.textBox_Index.Name = "textBox_Index";
            this.textBox_Index.ReadOnly = true;
            this.textBox_Index.Size = new System.Drawing.Size(96, 19);
            this.textBox_Index.TabIndex = 4;
            this.textBox_Index.TabStop = false;
            this.textBox_Index.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // UCtrGridRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox_Value);
            this.Controls.Add(this.textBox_Name);
            this.Controls.Add(this.textBox_Sub);
            this.Controls.Add(this.textBox_Index);
            this.Name = "UCtrGridRow";
            this.Size = new System.Drawing.Size(498, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
            type_select = Type.checkbox;
        }

        public System.Windows.Forms.TextBox textBox_Value;
        public System.Windows.Forms.TextBox textBox_Name;
        public System.Windows.Forms.TextBox textBox_Sub;
        public System.Windows.Forms.TextBox textBox_Index;
    }
}
