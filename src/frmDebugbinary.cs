/*
 * Shows debug text in a rich text box that fills the window. The text is either a given string
 * shown as is, or a byte array turned into hex words grouped into "LD_main( ... );" lines when the
 * form loads. current_value pairs two integer readings with a timestamp.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LDProgrammer
{
    public class current_value
    {
        public int Current_A;
        public int Current_B;
        public DateTime time;

        public current_value(int _currentA,int _currentB,DateTime _time)
        {
            Current_A = _currentA;
            Current_B = _currentB;
            time = _time;
        }
    }

    public class frmDebugbinary : Form
    {

        /// <summary>
        /// Set only by the byte-array constructor and null otherwise.
        /// </summary>
        byte[] data;
        /// <summary>
        /// An empty string makes the Load handler build the hex dump. The string constructor's text
        /// is shown unchanged.
        /// </summary>
        string str = "";
        /// <summary>
        /// デザイナー変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox richTextBox1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDebugbinary(string _str)
        {
            InitializeComponent();
            str = _str;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmDebugbinary(byte[] _data)
        {
            InitializeComponent();
            data = _data;

        }

        private void frmDebugbinary_Load(object sender, EventArgs e)
        {
            // The choice rests on str alone, not on whether data was given.
            if (str == "")
            {

                int count = 0;
                string line = "";
                // Bytes are taken in pairs, so an odd final byte is skipped. With 7 bytes, i runs
                // 0, 2, 4, so indices 0 to 5 are printed and index 6 is not.
                for (int i = 0; i < data.Length - 1; i += 2)
                {
                    if (count == 0)
                    {
                        line = "    LD_main( 0x";
                    }
                    else
                    {
                        line += ", 0x";    
                    }

                    string letter = "";

                    // Each word is written first byte first, and X2 pads each byte to two digits.
                    // Bytes 0x12 then 0x05 give "0x1205".
                    for (int j = 0; j < 2; j++)
                    {
                        letter += (data[i + j].ToString("X2"));
                    }

                    line += letter;
                    count++;

                    // Text reaches the box when a line has three words. For example, 6 bytes
                    // give "    LD_main( 0x0102, 0x0304, 0x0506 );".
                    if (count == 3)
                    {
                        line += " );\r\n";
                        richTextBox1.AppendText(line);
                        count = 0;
                    }
                }
                // The last line may hold one or two words.
                if (count != 0)
                {
                    richTextBox1.AppendText(line + " );\r\n");
                }
            }
            else
            {
                richTextBox1.Text = str;
            }
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(400, 292);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // frmDebugbinary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 292);
            this.Controls.Add(this.richTextBox1);
            this.Name = "frmDebugbinary";
            this.Text = "frmDebugbinary";
            this.Load += new System.EventHandler(this.frmDebugbinary_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
