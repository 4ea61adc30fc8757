using System.Drawing;
using System.Windows.Forms;

namespace LDProgrammer
{
    partial class frmFirmwareUpdate
    {
        private void label254_Click(object sender, System.EventArgs e)
        {
            if (backgroundWorker1.IsBusy == true)
                return;

            Label lbl = (Label)sender;
            if (lbl.BackColor == Color.DarkGray)
                return;

            if (lbl.BackColor == Color.CornflowerBlue)
                lbl.BackColor = Color.White;
            else
                lbl.BackColor = Color.CornflowerBlue;
        }

        private void Change_Update_Mode(bool updating)
        {
            if (updating == true)
            {
                groupBox1.Enabled = false;
                comboBox_iplist.Enabled = false;
                btn_Close.Enabled = false;

                if (Mode == 1)
                {
                    textBox_nxp.Enabled = false;
                    button_nxp_file.Enabled = false;
                    button_nxp_uppdate.Text = "Cancel";
                    groupBox4.Enabled = false;
                }
                else
                {
                    textBox_r8.Enabled = false;
                    button_r8_file.Enabled = false;
                    button_r8_update.Text = "Cancel";
                    groupBox3.Enabled = false;
                }

                label_color1.BackColor = Color.Lime;
                label_color1_comment.Text = "Success";
                label_color2.BackColor = Color.Red;
                label_color2_comment.Text = "Failed";
                label_color3.BackColor = Color.Orange;
                label_color3_comment.Text = "Now Downloading";
            }
            else
            {
                groupBox1.Enabled = true;
                comboBox_iplist.Enabled = true;
                btn_Close.Enabled = true;

                textBox_nxp.Enabled = true;
                button_nxp_file.Enabled = true;
                button_nxp_uppdate.Text = "Update";
                groupBox4.Enabled = true;

                textBox_r8.Enabled = true;
                button_r8_file.Enabled = true;
                button_r8_update.Text = "Update";
                groupBox3.Enabled = true;

                button_nxp_uppdate.Enabled = true;
                button_r8_update.Enabled = true;
            }
        }

        private void btn_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void frmFirmwareUpdate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (backgroundWorker1.IsBusy == true)
                e.Cancel = true;
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
