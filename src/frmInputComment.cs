/*
 * Dialog that edits one comment of up to 100 characters, starting from the text passed in.
 */
using System;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// 行コメント入力。comment is null when the dialog is cancelled.
    /// </summary>
    public class frmInputComment : Form
    {
        public string comment;
        private TextBox textBox_Comment;
        private Button button_OK;
        private Button button_Cancel;

        public frmInputComment(string text)
        {
            InitializeComponent();
            textBox_Comment.Text = text;
        }

        /// <summary>
        /// Only OK fills comment, while Cancel closes through its DialogResult and leaves it null,
        /// so a cancel differs from an empty comment.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            comment = textBox_Comment.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.textBox_Comment = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox_Comment
            // 
            this.textBox_Comment.Location = new System.Drawing.Point(12, 12);
            this.textBox_Comment.MaxLength = 100;
            this.textBox_Comment.Size = new System.Drawing.Size(460, 19);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(316, 40);
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(397, 40);
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.Text = "Cancel";
            // 
            // frmInputComment
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(484, 72);
            this.Controls.Add(this.textBox_Comment);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputComment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Comment";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
