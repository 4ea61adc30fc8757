namespace LDProgrammer
{
    partial class frmNodeList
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
            this.listView_Node = new System.Windows.Forms.ListView();
            this.columnHeader_IP = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Logic = new System.Windows.Forms.ColumnHeader();
            this.label_IP = new System.Windows.Forms.Label();
            this.textBox_IP = new System.Windows.Forms.TextBox();
            this.label_Logic = new System.Windows.Forms.Label();
            this.comboBox_Logic = new System.Windows.Forms.ComboBox();
            this.button_Add = new System.Windows.Forms.Button();
            this.button_Remove = new System.Windows.Forms.Button();
            this.label_Index = new System.Windows.Forms.Label();
            this.label_Sub = new System.Windows.Forms.Label();
            this.label_Name = new System.Windows.Forms.Label();
            this.label_Value = new System.Windows.Forms.Label();
            this.panel_Param = new System.Windows.Forms.Panel();
            this.button_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView_Node
            // 
            this.listView_Node.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_IP,
            this.columnHeader_Logic});
            this.listView_Node.FullRowSelect = true;
            this.listView_Node.HideSelection = false;
            this.listView_Node.Location = new System.Drawing.Point(12, 30);
            this.listView_Node.MultiSelect = false;
            this.listView_Node.Name = "listView_Node";
            this.listView_Node.Size = new System.Drawing.Size(220, 364);
            this.listView_Node.TabIndex = 0;
            this.listView_Node.UseCompatibleStateImageBehavior = false;
            this.listView_Node.View = System.Windows.Forms.View.Details;
            this.listView_Node.SelectedIndexChanged += new System.EventHandler(this.listView_Node_SelectedIndexChanged);
            // 
            // columnHeader_IP
            // 
            this.columnHeader_IP.Text = "IP Address";
            this.columnHeader_IP.Width = 110;
            // 
            // columnHeader_Logic
            // 
            this.columnHeader_Logic.Text = "Logic";
            this.columnHeader_Logic.Width = 100;
            // 
            // label_IP
            // 
            this.label_IP.AutoSize = true;
            this.label_IP.Location = new System.Drawing.Point(12, 406);
            this.label_IP.Name = "label_IP";
            this.label_IP.Text = "IP Address";
            // 
            // textBox_IP
            // 
            this.textBox_IP.Location = new System.Drawing.Point(80, 403);
            this.textBox_IP.Name = "textBox_IP";
            this.textBox_IP.Size = new System.Drawing.Size(152, 19);
            this.textBox_IP.TabIndex = 1;
            // 
            // label_Logic
            // 
            this.label_Logic.AutoSize = true;
            this.label_Logic.Location = new System.Drawing.Point(12, 431);
            this.label_Logic.Name = "label_Logic";
            this.label_Logic.Text = "Logic";
            // 
            // comboBox_Logic
            // 
            this.comboBox_Logic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Logic.Location = new System.Drawing.Point(80, 428);
            this.comboBox_Logic.Name = "comboBox_Logic";
            this.comboBox_Logic.Size = new System.Drawing.Size(152, 20);
            this.comboBox_Logic.TabIndex = 2;
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point(12, 455);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(75, 23);
            this.button_Add.TabIndex = 3;
            this.button_Add.Text = "Add";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // button_Remove
            // 
            this.button_Remove.Location = new System.Drawing.Point(93, 455);
            this.button_Remove.Name = "button_Remove";
            this.button_Remove.Size = new System.Drawing.Size(75, 23);
            this.button_Remove.TabIndex = 4;
            this.button_Remove.Text = "Remove";
            this.button_Remove.UseVisualStyleBackColor = true;
            this.button_Remove.Click += new System.EventHandler(this.button_Remove_Click);
            // 
            // label_Index
            // 
            this.label_Index.Location = new System.Drawing.Point(244, 12);
            this.label_Index.Name = "label_Index";
            this.label_Index.Size = new System.Drawing.Size(96, 15);
            this.label_Index.Text = "Index";
            this.label_Index.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Sub
            // 
            this.label_Sub.Location = new System.Drawing.Point(340, 12);
            this.label_Sub.Name = "label_Sub";
            this.label_Sub.Size = new System.Drawing.Size(64, 15);
            this.label_Sub.Text = "Sub";
            this.label_Sub.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Name
            // 
            this.label_Name.Location = new System.Drawing.Point(404, 12);
            this.label_Name.Name = "label_Name";
            this.label_Name.Size = new System.Drawing.Size(200, 15);
            this.label_Name.Text = "Name";
            this.label_Name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Value
            // 
            this.label_Value.Location = new System.Drawing.Point(604, 12);
            this.label_Value.Name = "label_Value";
            this.label_Value.Size = new System.Drawing.Size(136, 15);
            this.label_Value.Text = "Value";
            this.label_Value.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_Param
            // 
            this.panel_Param.AutoScroll = true;
            this.panel_Param.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Param.Enabled = false;
            this.panel_Param.Location = new System.Drawing.Point(244, 30);
            this.panel_Param.Name = "panel_Param";
            this.panel_Param.Size = new System.Drawing.Size(520, 420);
            this.panel_Param.TabIndex = 5;
            // 
            // button_Close
            // 
            this.button_Close.Location = new System.Drawing.Point(689, 455);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.TabIndex = 6;
            this.button_Close.Text = "Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // frmNodeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 490);
            this.Controls.Add(this.listView_Node);
            this.Controls.Add(this.label_IP);
            this.Controls.Add(this.textBox_IP);
            this.Controls.Add(this.label_Logic);
            this.Controls.Add(this.comboBox_Logic);
            this.Controls.Add(this.button_Add);
            this.Controls.Add(this.button_Remove);
            this.Controls.Add(this.label_Index);
            this.Controls.Add(this.label_Sub);
            this.Controls.Add(this.label_Name);
            this.Controls.Add(this.label_Value);
            this.Controls.Add(this.panel_Param);
            this.Controls.Add(this.button_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNodeList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Node List";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNodeList_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listView_Node;
        private System.Windows.Forms.ColumnHeader columnHeader_IP;
        private System.Windows.Forms.ColumnHeader columnHeader_Logic;
        private System.Windows.Forms.Label label_IP;
        private System.Windows.Forms.TextBox textBox_IP;
        private System.Windows.Forms.Label label_Logic;
        private System.Windows.Forms.ComboBox comboBox_Logic;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.Button button_Remove;
        private System.Windows.Forms.Label label_Index;
        private System.Windows.Forms.Label label_Sub;
        private System.Windows.Forms.Label label_Name;
        private System.Windows.Forms.Label label_Value;
        private System.Windows.Forms.Panel panel_Param;
        private System.Windows.Forms.Button button_Close;
    }
}
