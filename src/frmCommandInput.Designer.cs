namespace LDProgrammer
{
	partial class frmCommandInput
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
			this.comboBox_Func = new System.Windows.Forms.ComboBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.textBox_Arg1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox_Arg2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton_Compare = new System.Windows.Forms.RadioButton();
			this.radioButton_Action = new System.Windows.Forms.RadioButton();
			this.radioButton_Bit = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Add = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.textBox_temp = new System.Windows.Forms.TextBox();
			this.comboBox_Format = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.sub_cmd_combo = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.textBox_Arg3 = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// comboBox_Func
			// 
			this.comboBox_Func.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.comboBox_Func.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBox_Func.FormattingEnabled = true;
			this.comboBox_Func.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.comboBox_Func.Location = new System.Drawing.Point(16, 24);
			this.comboBox_Func.Name = "comboBox_Func";
			this.comboBox_Func.Size = new System.Drawing.Size(92, 20);
			this.comboBox_Func.TabIndex = 0;
			this.comboBox_Func.TextChanged += new System.EventHandler(this.comboBox_Func_TextChanged);
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(232, 16);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 6;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button1_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(232, 48);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 7;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button2_Click);
			// 
			// textBox_Arg1
			// 
			this.textBox_Arg1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBox_Arg1.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBox_Arg1.Location = new System.Drawing.Point(16, 66);
			this.textBox_Arg1.Name = "textBox_Arg1";
			this.textBox_Arg1.Size = new System.Drawing.Size(120, 19);
			this.textBox_Arg1.TabIndex = 2;
			this.textBox_Arg1.Click += new System.EventHandler(this.textBox_Arg_Click);
			this.textBox_Arg1.Enter += new System.EventHandler(this.textBox_Arg_Enter);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = "Function";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = "Argument1";
			// 
			// textBox_Arg2
			// 
			this.textBox_Arg2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBox_Arg2.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBox_Arg2.Location = new System.Drawing.Point(16, 104);
			this.textBox_Arg2.Name = "textBox_Arg2";
			this.textBox_Arg2.Size = new System.Drawing.Size(120, 19);
			this.textBox_Arg2.TabIndex = 3;
			this.textBox_Arg2.Click += new System.EventHandler(this.textBox_Arg_Click);
			this.textBox_Arg2.Enter += new System.EventHandler(this.textBox_Arg_Enter);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 12);
			this.label3.TabIndex = 5;
			this.label3.Text = "Argument2";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton_Compare);
			this.groupBox1.Controls.Add(this.radioButton_Action);
			this.groupBox1.Controls.Add(this.radioButton_Bit);
			this.groupBox1.Location = new System.Drawing.Point(160, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(152, 88);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Function Select";
			// 
			// radioButton_Compare
			// 
			this.radioButton_Compare.AutoSize = true;
			this.radioButton_Compare.Location = new System.Drawing.Point(16, 64);
			this.radioButton_Compare.Name = "radioButton_Compare";
			this.radioButton_Compare.Size = new System.Drawing.Size(103, 16);
			this.radioButton_Compare.TabIndex = 2;
			this.radioButton_Compare.Text = "FB ( Compare )";
			this.radioButton_Compare.UseVisualStyleBackColor = true;
			this.radioButton_Compare.CheckedChanged += new System.EventHandler(this.radioButton_Compare_Mov_CheckedChanged);
			// 
			// radioButton_Action
			// 
			this.radioButton_Action.AutoSize = true;
			this.radioButton_Action.Location = new System.Drawing.Point(16, 40);
			this.radioButton_Action.Name = "radioButton_Action";
			this.radioButton_Action.Size = new System.Drawing.Size(91, 16);
			this.radioButton_Action.TabIndex = 1;
			this.radioButton_Action.Text = "FB ( Action )";
			this.radioButton_Action.UseVisualStyleBackColor = true;
			this.radioButton_Action.CheckedChanged += new System.EventHandler(this.radioButton_Compare_Mov_CheckedChanged);
			// 
			// radioButton_Bit
			// 
			this.radioButton_Bit.AutoSize = true;
			this.radioButton_Bit.Location = new System.Drawing.Point(16, 16);
			this.radioButton_Bit.Name = "radioButton_Bit";
			this.radioButton_Bit.Size = new System.Drawing.Size(111, 16);
			this.radioButton_Bit.TabIndex = 0;
			this.radioButton_Bit.Text = "Bit / JMP / RST";
			this.radioButton_Bit.UseVisualStyleBackColor = true;
			this.radioButton_Bit.CheckedChanged += new System.EventHandler(this.radioButton_Compare_Mov_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.dataGridView1);
			this.panel1.Controls.Add(this.textBox_temp);
			this.panel1.Location = new System.Drawing.Point(8, 216);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(320, 160);
			this.panel1.TabIndex = 7;
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column1,
			this.Column_Add,
			this.Column_Comment});
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowTemplate.Height = 21;
			this.dataGridView1.Size = new System.Drawing.Size(320, 160);
			this.dataGridView1.TabIndex = 1;
			this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
			this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
			// 
			// Column1
			// 
			this.Column1.Frozen = true;
			this.Column1.HeaderText = " ";
			this.Column1.MaxInputLength = 2;
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.Width = 15;
			// 
			// Column_Add
			// 
			this.Column_Add.Frozen = true;
			this.Column_Add.HeaderText = "Address";
			this.Column_Add.Name = "Column_Add";
			// 
			// Column_Comment
			// 
			this.Column_Comment.Frozen = true;
			this.Column_Comment.HeaderText = "Comment";
			this.Column_Comment.MaxInputLength = 20;
			this.Column_Comment.Name = "Column_Comment";
			this.Column_Comment.Width = 180;
			// 
			// textBox_temp
			// 
			this.textBox_temp.Location = new System.Drawing.Point(128, 64);
			this.textBox_temp.Name = "textBox_temp";
			this.textBox_temp.Size = new System.Drawing.Size(100, 19);
			this.textBox_temp.TabIndex = 9;
			// 
			// comboBox_Format
			// 
			this.comboBox_Format.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.comboBox_Format.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBox_Format.FormattingEnabled = true;
			this.comboBox_Format.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.comboBox_Format.Items.AddRange(new object[] {
			"X",
			"Y",
			"M",
			"D",
			"T",
			"C",
			"PC",
			"S",
			"SD"});
			this.comboBox_Format.Location = new System.Drawing.Point(16, 184);
			this.comboBox_Format.Name = "comboBox_Format";
			this.comboBox_Format.Size = new System.Drawing.Size(92, 20);
			this.comboBox_Format.TabIndex = 5;
			this.comboBox_Format.SelectedIndexChanged += new System.EventHandler(this.comboBox_Format_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 168);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 12);
			this.label4.TabIndex = 5;
			this.label4.Text = "Comment";
			// 
			// sub_cmd_combo
			// 
			this.sub_cmd_combo.Enabled = false;
			this.sub_cmd_combo.FormattingEnabled = true;
			this.sub_cmd_combo.Items.AddRange(new object[] {
			"MA",
			"MB",
			"1",
			"2",
			"3",
			"4"});
			this.sub_cmd_combo.Location = new System.Drawing.Point(120, 24);
			this.sub_cmd_combo.Name = "sub_cmd_combo";
			this.sub_cmd_combo.Size = new System.Drawing.Size(56, 20);
			this.sub_cmd_combo.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(120, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 12);
			this.label5.TabIndex = 5;
			this.label5.Text = "Sub";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(16, 126);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 12);
			this.label7.TabIndex = 11;
			this.label7.Text = "Argument3";
			// 
			// textBox_Arg3
			// 
			this.textBox_Arg3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBox_Arg3.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textBox_Arg3.Location = new System.Drawing.Point(16, 142);
			this.textBox_Arg3.Name = "textBox_Arg3";
			this.textBox_Arg3.Size = new System.Drawing.Size(120, 19);
			this.textBox_Arg3.TabIndex = 4;
			// 
			// frmCommandInput
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(332, 389);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.textBox_Arg3);
			this.Controls.Add(this.sub_cmd_combo);
			this.Controls.Add(this.comboBox_Format);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox_Arg2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox_Arg1);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.comboBox_Func);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "frmCommandInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Command Input";
			this.Load += new System.EventHandler(this.frmCommandInput_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCommandInput_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton_Action;
		private System.Windows.Forms.RadioButton radioButton_Bit;
		public System.Windows.Forms.ComboBox comboBox_Func;
		public System.Windows.Forms.TextBox textBox_Arg2;
		private System.Windows.Forms.TextBox textBox_Arg1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGridView dataGridView1;
		public System.Windows.Forms.ComboBox comboBox_Format;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton radioButton_Compare;
		private System.Windows.Forms.ComboBox sub_cmd_combo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBox_temp;
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.TextBox textBox_Arg3;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Add;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Comment;
	}
}
