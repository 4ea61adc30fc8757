/*
 * Drives a jog test panel for a networked controller: two motor channels and a five-bit remote
 * output, each switched by writing parameters in group 21 over a clstcp_com connection. Each
 * handler that talks to the device opens its own connection to the address in ip, writes, and
 * closes it, so no connection is held between clicks. The master enable reads the motor modes
 * through jog_mode_chk, then calls each channel's own enable handler so all channels follow it,
 * and locks the address list while on. The mode flags set by that read decide whether the motor
 * buttons send a direction jog or a U/V/W phase mask. Closing the form while the master is on
 * writes zeros to the registers of each channel whose group is enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace LDProgrammer
{
    public partial class frmJog_Control : Form
    {
        /// <summary>
        /// Device address used by every connection this form opens; set by the first constructor,
        /// or copied from the combo box by the master enable.
        /// </summary>
        string ip;
        /// <summary>
        /// True when the mode read found motor A in motor-port mode; picks phase-mask writes over
        /// direction jog in button_MA_Click and sets the run button's idle text.
        /// </summary>
        bool MA_MotorPort_Flag;
        bool MB_MotorPort_Flag;
        /// <summary>
        /// Stores the address directly; comboBox_ip gets no items here.
        /// </summary>
        public frmJog_Control(string _ip)
        {
            InitializeComponent();
            this.ip = _ip;
        }
        /// <summary>
        /// ip_list needs at least one entry, since selecting index 0 in an empty list throws; ip
        /// stays unset until the master enable copies the selection.
        /// </summary>
        public frmJog_Control(string[] ip_list)
        {
            InitializeComponent();
            comboBox_ip.Items.AddRange(ip_list);
            comboBox_ip.SelectedIndex = 0;
        }

        private void frmJog_Control_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads (3, 7) for motor A and (3, 27) for motor B. Zero selects normal CW/CCW jog and
        /// nonzero selects motor-port phase control. The matching controls are shown and the mode
        /// flags are set. A failed connect or any communication exception returns false before the
        /// UI changes.
        /// </summary>
        private bool jog_mode_chk()
        {

            UInt64 MA_Mode = 0;
            UInt64 MB_Mode = 0;
            try
            {
                clstcp_com ts = new clstcp_com(ip);

                if (!ts.Connect()) return false;

                ts.Read_Parameter_Single(3, 7, 1, out MA_Mode);

                ts.Read_Parameter_Single(3, 27, 1, out MB_Mode);

                ts.Closed();
            }

            catch { return false; }

            // The flag set in each branch chooses the write in button_MA_Click, while the disable
            // path in button_MAJog_Click tests checkBox_AU.Visible instead; both are set together
            // here, so they agree.
            if (MA_Mode == 0)
            {
                //Normal Mode
                radioButton_CCW_MA.Visible = true;
                radioButton_CW_MA.Visible = true;
                checkBox_AU.Visible = false;
                checkBox_AV.Visible = false;
                checkBox_AW.Visible = false;
                button_MA.Text = "RUN";
                MA_MotorPort_Flag = false;
            }
            else
            {
                //Motor Port Mode
                radioButton_CCW_MA.Visible = false;
                radioButton_CW_MA.Visible = false;
                checkBox_AU.Visible = true;
                checkBox_AV.Visible = true;
                checkBox_AW.Visible = true;
                button_MA.Text = "ON";
                MA_MotorPort_Flag = true;
            }


            if (MB_Mode == 0)
            {
                //Normal Mode
                radioButton_CCW_MB.Visible = true;
                radioButton_CW_MB.Visible = true;
                checkBox_BU.Visible = false;
                checkBox_BV.Visible = false;
                checkBox_BW.Visible = false;
                button_MB.Text = "RUN";
                MB_MotorPort_Flag = false;
            }
            else
            {
                //Motor Port Mode
                radioButton_CCW_MB.Visible = false;
                radioButton_CW_MB.Visible = false;
                checkBox_BU.Visible = true;
                checkBox_BV.Visible = true;
                checkBox_BW.Visible = true;
                button_MB.Text = "ON";
                MB_MotorPort_Flag = true;
            }

            return true;
        }

        private void bt_close_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which zeroes the enabled channels when the master is on.
            Close();
        }

        private void frmJog_Control_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Text "Disable" means the master enable is on; only then are channels shut down.
            if(button_enable.Text == "Disable")
            {            
                clstcp_com ts = new clstcp_com(ip);             
                ts.Connect();

                // For each enabled motor the run register (21, 3 or 4) is zeroed before its enable
                // register (21, 1 or 2), the same order as the channel's own disable path.
                if (groupBox_MA.Enabled)
                {
                    ts.Write_Parameter_Single(21, 3, 1, 0);//MA
                    ts.Write_Parameter_Single(21, 1, 1, 0);//MA                                             
                }

                if (groupBox_MB.Enabled)
                {
                    ts.Write_Parameter_Single(21, 4, 1, 0);//MB
                    ts.Write_Parameter_Single(21, 2, 1, 0);//MB                    
                }            
            
                // Remote outputs are cleared at (21, 5) before their enable at (21, 6) is dropped.
                if (groupBox_Rout.Enabled)
                {                    
                    ts.Write_Parameter_Single(21, 5, 1, 0);//ROut
                    ts.Write_Parameter_Single(21, 6, 1, 0);//ROut
                }

                ts.Closed();
            }             
        }

        private void button_MAJog_Click(object sender, EventArgs e)
        {
            clstcp_com ts = new clstcp_com(ip);

            ts.Connect();

            // The button's own text holds the channel state, so each call toggles it;
            // button_enable_Click relies on this when it calls the handler directly.
            if (button_MA_Enable.Text == "Enable")
            {                
                ts.Write_Parameter_Single(21, 1, 1, 1);//MA
                
                groupBox_MA.Enabled = true;
                button_MA_Enable.Text = "Disable";
            }
            else 
            {
                // In motor-port mode the run register gets 128, the port-mode base from
                // button_MA_Click with no phase bits, instead of 0.
                if (checkBox_AU.Visible)
                {                    
                    ts.Write_Parameter_Single(21, 3, 1, 128);//MA
                }
                else
                {
                    ts.Write_Parameter_Single(21, 3, 1, 0);//MA
                }
                ts.Write_Parameter_Single(21, 1, 1, 0);//MA                              
                
                groupBox_MA.Enabled = false;
                button_MA_Enable.Text = "Enable";
                // A running jog leaves the run button reading STOP; this restores its idle text
                // for the current mode.
                if(MA_MotorPort_Flag == true)
                    button_MA.Text = "ON";
                else
                    button_MA.Text = "RUN";
            }

            ts.Closed();
        }

        private void button_MBJog_Click(object sender, EventArgs e)
        {
            clstcp_com ts = new clstcp_com(ip);

            ts.Connect();

            // Mirrors motor A, using registers (21, 4) for run and (21, 2) for enable.
            if (button_MB_Enable.Text == "Enable")
            {               
                ts.Write_Parameter_Single(21, 2, 1, 1);//MB   
                
                groupBox_MB.Enabled = true;
                button_MB_Enable.Text = "Disable";
            }
            else
            {
                if (checkBox_BU.Visible)
                {                    
                    ts.Write_Parameter_Single(21, 4, 1, 128);//MB
                }
                else
                {                    
                    ts.Write_Parameter_Single(21, 4, 1, 0);//MB
                }
                ts.Write_Parameter_Single(21, 2, 1, 0);//MB
               

                groupBox_MB.Enabled = false;
                button_MB_Enable.Text = "Enable";

                if (MB_MotorPort_Flag == true)
                    button_MB.Text = "ON";
                else
                    button_MB.Text = "RUN";
            }

            ts.Closed();
        }

        private void button_RoutJog_Click(object sender, EventArgs e)
        {
            clstcp_com ts = new clstcp_com(ip);

            ts.Connect();

            if (button_Rout_Enable.Text == "Enable")
            {
                // Only the enable register (21, 6) is written; the output bits stay as last sent
                // until button_ROut_Click or the disable path clears them.
                ts.Write_Parameter_Single(21, 6, 1, 1);//ROut

                groupBox_Rout.Enabled = true;
                button_Rout_Enable.Text = "Disable";
            }
            else
            {
                ts.Write_Parameter_Single(21, 5, 1, 0);//ROut
                ts.Write_Parameter_Single(21, 6, 1, 0);//ROut
              

                groupBox_Rout.Enabled = false;
                button_Rout_Enable.Text = "Enable";
                button_ROut.Text = "ON";
            }

            ts.Closed();
        }

        private void button_MA_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            // The button is greyed for the length of the exchange and enabled again after the
            // connection closes.
            b.Enabled = false;

            clstcp_com ts = new clstcp_com(ip);

            ts.Connect();

            if (MA_MotorPort_Flag == false)
            {
                // Text toggles RUN/STOP: RUN writes 1 for CW or 17 for CCW (the CW value plus 16),
                // and STOP writes 0.
                if (b.Text == "RUN")
                {
                    if (radioButton_CW_MA.Checked)
                        ts.Write_Parameter_Single(21, 3, 1, 1);
                    else
                        ts.Write_Parameter_Single(21, 3, 1, 17);

                    b.Text = "STOP";
                }
                else
                {
                    ts.Write_Parameter_Single(21, 3, 1, 0);
                    b.Text = "RUN";
                }
            }
            else
            { 
                // Port mode writes the base 128 ORed with U=1, V=2, W=4; for example U and W
                // checked give 128|1|4 = 133, and none checked gives 128. The text stays ON, so
                // each press resends the current mask.
                UInt32 R_Para = 128;
                if (checkBox_AU.Checked) R_Para |= 1;
                if (checkBox_AV.Checked) R_Para |= 2;
                if (checkBox_AW.Checked) R_Para |= 4;
                ts.Write_Parameter_Single(21, 3, 1, R_Para);
            }

            ts.Closed();

            b.Enabled = true;
        }

        private void button_MB_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            b.Enabled = false;
            clstcp_com ts = new clstcp_com(ip);

            ts.Connect();

            // Same encoding as motor A, written to (21, 4).
            if (MB_MotorPort_Flag == false)
            {
                if (b.Text == "RUN")
                {
                    if (radioButton_CW_MB.Checked)
                        ts.Write_Parameter_Single(21, 4, 1, 1);
                    else
                        ts.Write_Parameter_Single(21, 4, 1, 17);

                    b.Text = "STOP";
                }
                else
                {
                    ts.Write_Parameter_Single(21, 4, 1, 0);

                    b.Text = "RUN";
                }
            }
            else
            {
                UInt32 R_Para = 128;             
                if (checkBox_BU.Checked)
                    R_Para |= 1;
                if (checkBox_BV.Checked)                
                    R_Para |= 2;                 
                if (checkBox_BW.Checked)
                    R_Para |= 4;                
                ts.Write_Parameter_Single(21, 4, 1, R_Para);
            }

            ts.Closed();

            b.Enabled = true;
        }

        private void button_ROut_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            b.Enabled = false;

            clstcp_com ts = new clstcp_com(ip);

            ts.Connect();

            // checkBox1 is the highest bit (0x10) down to checkBox5 at 0x01; for example boxes 1
            // and 5 checked give 0x11 = 17, and none checked writes 0.
            UInt32 R_Para = 0;

            if (checkBox1.Checked)
                R_Para |= 0x10;

            if (checkBox2.Checked)
                R_Para |= 0x08;

            if (checkBox3.Checked)
                R_Para |= 0x04;

            if (checkBox4.Checked)
                R_Para |= 0x02;

            if (checkBox5.Checked)
                R_Para |= 0x01;

            ts.Write_Parameter_Single(21, 5, 1, R_Para);

            ts.Closed();

            b.Enabled = true;
        }

        private void button_enable_Click(object sender, EventArgs e)
        {
            this.SuspendLayout();
            this.Enabled = false;

            // Only turning on needs a device check; turning off goes straight to the channel flips
            // with the current ip.
            if (button_enable.Text == "Enable")
            {
                // -1 means no address is selected, so nothing changes.
                if(comboBox_ip.SelectedIndex != -1)
                {
                    // ip changes before the ping, so the mode read and every later write go to the
                    // chosen address.
                    ip = comboBox_ip.Text;

                    if ( Monitorclass.ping(ip) == true)
                    {
                        // A failed mode read leaves the form disabled for the device. This early
                        // return, like the others, re-enables the form, which was greyed at the
                        // top, and resumes its layout.
                        if (jog_mode_chk() == false)
                        {
                            this.Enabled = true;
                            this.ResumeLayout();
                            return;
                        }                            
                    }
                    else 
                    {
                        this.Enabled = true;
                        this.ResumeLayout();
                        return;
                    }
                }
                else
                {
                    this.Enabled = true;
                    this.ResumeLayout();
                    return;
                }
            }

            // The phase boxes are cleared on both turning on and off, so a new motor-port session
            // starts with no phases selected.
            checkBox_AU.Checked = false;
            checkBox_AV.Checked = false;
            checkBox_AW.Checked = false;
            checkBox_BU.Checked = false;
            checkBox_BV.Checked = false;
            checkBox_BW.Checked = false;

            // Each jog handler flips on its own button text, so only the channels whose text is
            // still the same as button_enable.Text are flipped, and every channel ends in the new
            // state. button_enable.Text is not changed until afterwards.
            if (button_MA_Enable.Text == button_enable.Text) button_MAJog_Click(button_MA_Enable, null);
            if (button_MB_Enable.Text == button_enable.Text) button_MBJog_Click(button_MB_Enable, null);
            if (button_Rout_Enable.Text == button_enable.Text) button_RoutJog_Click(button_Rout_Enable, null);

            // The address list stays locked while enabled, which keeps ip fixed until the master
            // is turned off; FormClosing reads this text to decide whether to shut the channels
            // down.
            if (button_enable.Text == "Enable")
            {
                button_enable.Text = "Disable";
                comboBox_ip.Enabled = false;
            }
            else {
                button_enable.Text = "Enable";
                comboBox_ip.Enabled = true;
            }

            this.Enabled = true;
            this.ResumeLayout();
        }
    }
}
