/*
 * Shows motor error state for every node in share.network_list and lets the user clear motor
 * errors or error history on a node. Load adds one list row per node, then broadcasts a discovery
 * packet over UDP, and the one-second timer repeats that broadcast. Each 20-byte reply is passed
 * to the form's thread, and its bytes 13 and 14 are stored in Error_Info as the motor A and motor
 * B flags for the sender's IP. Clicking a row puts its IP in label_ip, and the detail labels are
 * repainted from Error_Info then and again on every tick. Clear and history actions ping the node
 * and then talk to it over TCP through clstcp_com.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LDProgrammer {
	public partial class frmHostClear : Form {
		/// <summary>
		/// Supplies network_list, which Load reads once to build the rows.
		/// </summary>
		clsshare share;
		/// <summary>
		/// Created in Load, not in the constructor, and closed and unsubscribed in FormClosing.
		/// </summary>
		CUdpComm udp;
		/// <summary>
		/// Given to the UDP object as its IPAddr before the first broadcast.
		/// </summary>
		string IP;
		/// <summary>
		/// Kept as a typed delegate so BeginInvoke can pass the three values from a UDP reply to
		/// Error_Update.
		/// </summary>
		Action<string, byte, byte> error_update;

		/// <summary>
		/// Maps the sender IP text to a two-byte array of motor A and motor B flags. Only
		/// Error_Update writes it and Error_Detail_Update reads it, so an IP that has not replied
		/// has no entry.
		/// </summary>
		Dictionary<string, byte[]> Error_Info = new Dictionary<string, byte[]>();

		public frmHostClear(clsshare _share, CUdpComm _udp,string _ip) {
			// Runs first so that listView1, label_ip and the timer exist before anything uses
			// them.
			InitializeComponent();
			share = _share;
			IP = _ip;
		}

		private void frmHostClear_Load(object sender, EventArgs e) {
			// Adds one row per node across all networks, with both error columns set to "-". If an
			// IP appears in two networks it gets two rows, and Error_Update sets both because it
			// checks every row.
			foreach (KeyValuePair<string, SortedDictionary<int, clsNodeProperty>> network in share.network_list) {
				foreach(KeyValuePair<int,clsNodeProperty> node in network.Value)
				listView1.Items.Add(new ListViewItem(new string[] { node.Value.IP_Address, "-","-" }));
			}
			error_update = (string ip, byte ma, byte mb) =>
			{
				Error_Update(ip, ma, mb);

			};
        	// Replies arrive through OnRcv, which is attached two lines below.
        	udp = new CUdpComm();
			udp.IPAddr = IP;
			udp.Discovery = true;
			// Sends four 0xFF bytes to the broadcast address on port 40002. A reply that comes
			// before OnRcv is attached is not seen, but the timer broadcasts again every 1000 ms.
			udp.Send(new byte[] { 255, 255, 255, 255 }, "255.255.255.255", 40002);
			udp.OnRcv += udp_OnRcv;
            timer1.Start();
		}

		/// <summary>
		/// Replies that are not exactly 20 bytes long are ignored. BeginInvoke queues Error_Update
		/// on the thread that owns the form, so the ListView is only changed there and this handler
		/// does not wait for it.
		/// </summary>
		void udp_OnRcv(System.Net.IPAddress ipAddress, byte[] bData, CUdpComm.Enum_UdpType enumUdpType) {
            if (bData.Length == 20) { 
            this.BeginInvoke(error_update,new object[]{ ipAddress.ToString(),bData[13],bData[14]});
            }
			
		}

        /// <summary>
        /// Update error Motor
        /// </summary>
        /// <param name="ip">IP Address</param>
        /// <param name="ma">Error Motor A</param>
        /// <param name="mb">Erro Motor B</param>
        void Error_Update(string ip,byte ma,byte mb)
        {
            // Identical repeat packets leave the rows untouched. The first packet for an IP
            // always counts as a change because it has no stored entry yet. It is judged once
            // per packet, so every row of the IP gets the same answer.
            bool change = true;
            if (Error_Info.ContainsKey(ip))
            {
                if (!Error_Info[ip].SequenceEqual(new byte[] { ma, mb }))
                {
                    Error_Info[ip] = new byte[] { ma, mb };
                }
                else
                {
                    change = false;
                }
            }
            else
            {
               Error_Info.Add(ip,new byte[]{ma,mb});
            }
            // Rows are matched by exact text comparison with ipAddress.ToString(). An IP with no
            // row is still stored in Error_Info but appears in no row.
            for (int i = 0; i < listView1.Items.Count;i++ )
            {
                string ip_l = listView1.Items[i].SubItems[0].Text;
                if (ip == ip_l)
                {
                    if (change)
                    {
                        // Without this, the ListView would use the item's style for every cell and
                        // ignore the ForeColor set on each cell.
                        listView1.Items[i].UseItemStyleForSubItems = false;
                        // Any nonzero byte means "Error". For example, ma = 0x04 shows "Error" in
                        // red, and the detail labels show which bit is set. The inner text checks
                        // skip cells that already show the right text.
                        if (ma == 0)
                        {
                            if (listView1.Items[i].SubItems[1].Text != "No Error") { 
                            listView1.Items[i].SubItems[1].Text = "No Error";
                            listView1.Items[i].SubItems[1].ForeColor = Color.Black; }
                        }
                        else
                        {
                            if (listView1.Items[i].SubItems[1].Text != "Error")
                            {
                            listView1.Items[i].SubItems[1].Text = "Error";
                            listView1.Items[i].SubItems[1].ForeColor = Color.Red;
                            }
                        }

                        if (mb == 0)
                        {
                            if (listView1.Items[i].SubItems[2].Text != "No Error")
                            {
                                listView1.Items[i].SubItems[2].Text = "No Error";
                                listView1.Items[i].SubItems[2].ForeColor = Color.Black;
                            }
                        }
                        else
                        {
                            if (listView1.Items[i].SubItems[2].Text != "Error") { 
                            listView1.Items[i].SubItems[2].Text = "Error";
                            listView1.Items[i].SubItems[2].ForeColor = Color.Red; }
                        }
                    }
                }
            }
        }

		private void button_host_clear_Click(object sender, EventArgs e) {
			// Stays "-" until a row has been clicked.
			string ip = label_ip.Text;
			if (ip != "-")
            {
                // If the ping fails, no message is shown, and the controls below are still
                // enabled.
                if (Monitorclass.ping(ip))
                {
                    // Starts as true, so any path that does not reach the assignment after the
                    // writes ends in "Error".
                    bool error = true;
                    clstcp_com client = new clstcp_com(ip);
                    try
                    {
                        bool ok = client.Connect();
                        if (radioButton_All.Checked)
                        {
                            // The second argument picks the motor: 1 for MA and 2 for MB. ALL
                            // writes both. With &= the second write still runs after a failed
                            // first write, and ok ends false.
                            ok &= client.Write_Parameter_Single(25, 1, 1, 1);
                            ok &= client.Write_Parameter_Single(25, 2, 1, 1);
                        }
                        else if (radioButton_MA.Checked)
                        {
                            ok &= client.Write_Parameter_Single(25, 1, 1, 1);
                        }
                        else
                        {
                            ok &= client.Write_Parameter_Single(25, 2, 1, 1);
                        }
                        // A failed connect or write (they return false) leaves error true, so the
                        // finally block shows "Error".
                        error = !ok;
                    }
                    finally
                    {
                        // Always runs. If Connect or a write throws, error stays true, "Error" is
                        // shown, and the exception then continues to the caller.
                        client.Closed();
                        if (error) {MessageBox.Show("Error");}
                        else {MessageBox.Show("Completed");}
                    }
                }
                // Enables every top-level control on the form, whether or not the ping succeeded.
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.Enabled = true;
                }
            }
            else
            {
                MessageBox.Show("IP Address is invalid value.");
            }
        }

		/// <summary>
		/// flags[0] drives the motor A labels and flags[1] the motor B labels. Each bit value 1, 2,
		/// 4, 8, 16, 32, 64, 128 paints one row red if set and white if not, so every label shows
		/// the latest flags. For example, flags[0] = 18 (16 + 2) turns lbl_Lock_A and lbl_MPort_A
		/// red and the other A labels white.
		/// </summary>
		void Error_Detail_Update(string ip) {
            try
            {
                if (Error_Info.ContainsKey(ip))
                {
                    byte[] flags = Error_Info[ip];
                    for (int j = 0; j < 2; j++)
                    {
                        // Bit 1 paints lbl_UnderVoltage_A for motor A and lbl_BackEMF_B for motor
                        // B. Both labels sit in the same row.
                        if ((flags[j] & 1) == 1)
                        {
                            if (j == 0)
                            {
                                lbl_UnderVoltage_A.BackColor = Color.Red;
                            }
                            else
                            {
                                lbl_BackEMF_B.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                lbl_UnderVoltage_A.BackColor = Color.White;
                            }
                            else
                            {
                                lbl_BackEMF_B.BackColor = Color.White;
                            }
                        }

                        if ((flags[j] & 2) == 2)
                        {
                            if (j == 0)
                            {
                                lbl_MPort_A.BackColor = Color.Red;
                            }
                            else
                            {
                                lbl_MPort_B.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                lbl_MPort_A.BackColor = Color.White;
                            }
                            else
                            {
                                lbl_MPort_B.BackColor = Color.White;
                            }
                        }

                        if ((flags[j] & 4) == 4)
                        {
                            if (j == 0)
                            {
                                lbl_MThermal_A.BackColor = Color.Red;
                            }
                            else
                            {
                                lbl_MThermal_B.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                lbl_MThermal_A.BackColor = Color.White;
                            }
                            else
                            {
                                lbl_MThermal_B.BackColor = Color.White;
                            }
                        }

                        if ((flags[j] & 8) == 8)
                        {
                            if (j == 0)
                            {
                                lbl_PCB_A.BackColor = Color.Red;
                            }
                            else
                            {
                                lbl_PCB_B.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                lbl_PCB_A.BackColor = Color.White;
                            }
                            else
                            {
                                lbl_PCB_B.BackColor = Color.White;
                            }
                        }
                        if ((flags[j] & 16) == 16)
                        {
                            if (j == 0)
                            {
                                lbl_Lock_A.BackColor = Color.Red;
                            }
                            else
                            {
                                lbl_Lock_B.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                lbl_Lock_A.BackColor = Color.White;
                            }
                            else
                            {
                                lbl_Lock_B.BackColor = Color.White;
                            }

                        }

                        if ((flags[j] & 32) == 32)
                        {
                            if (j == 0)
                            {
                                lbl_Disconnected_A.BackColor = Color.Red;
                            }
                            else
                            {
                                lbl_Disconnected_B.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                lbl_Disconnected_A.BackColor = Color.White;
                            }
                            else
                            {
                                lbl_Disconnected_B.BackColor = Color.White;
                            }
                        }

                        if ((flags[j] & 64) == 64)
                        {
                            if (j == 0)
                            {
                                lbl_Jam_A.BackColor = Color.Red;
                            }
                            else
                            {
                                lbl_Jam_B.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                lbl_Jam_A.BackColor = Color.White;
                            }
                            else
                            {
                                lbl_Jam_B.BackColor = Color.White;
                            }
                        }

                        if ((flags[j] & 128) == 128)
                        {
                            if (j == 0)
                            {
                                lbl_Stimer_A.BackColor = Color.Red;
                            }
                            else
                            {
                                lbl_Stimer_B.BackColor = Color.Red;
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                lbl_Stimer_A.BackColor = Color.White;
                            }
                            else
                            {
                                lbl_Stimer_B.BackColor = Color.White;
                            }
                        }
                    }
                }
                else
                {
                    // The IP has not replied yet, so every label is set to white, which clears any
                    // colours left from the previous selection.
                    lbl_UnderVoltage_A.BackColor = Color.White;
                    lbl_BackEMF_B.BackColor = Color.White;

                    lbl_Disconnected_A.BackColor = Color.White;
                    lbl_Disconnected_B.BackColor = Color.White;

                    lbl_Jam_A.BackColor = Color.White;
                    lbl_Jam_B.BackColor = Color.White;

                    lbl_Lock_A.BackColor = Color.White;
                    lbl_Lock_B.BackColor = Color.White;

                    lbl_MPort_A.BackColor = Color.White;
                    lbl_MPort_B.BackColor = Color.White;

                    lbl_MThermal_A.BackColor = Color.White;
                    lbl_MThermal_B.BackColor = Color.White;

                    lbl_PCB_A.BackColor = Color.White;
                    lbl_PCB_B.BackColor = Color.White;

                    lbl_Stimer_A.BackColor = Color.White;
                    lbl_Stimer_B.BackColor = Color.White;
                }
            }
            catch
            {
            }
        }

		private void button_Close_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void frmHostClear_FormClosing(object sender, FormClosingEventArgs e) {
            // The handler is detached after Close, so the form stops receiving UDP replies once it
            // closes.
            udp.Close();
			udp.OnRcv -= udp_OnRcv;
		}

		private void timer1_Tick(object sender, EventArgs e) {
			// Rebroadcasts every 1000 ms with Send_Only, so error state keeps arriving while the
			// form is open.
			udp.Discovery = true;
			udp.Send_Only(new byte[] { 255, 255, 255, 255 }, "255.255.255.255", 40002);
            if (label_ip.Text != "-")
            {
                // Repaints the selected IP's labels so that they follow new packets without
                // another click.
                Error_Detail_Update(label_ip.Text);
            }
		}

		private void listView1_Click(object sender, EventArgs e) {
			try {
				// SelectedItems[0] throws when no row is selected, for example during a deselect.
				// The empty catch then leaves label_ip and the labels unchanged.
				string ip = listView1.SelectedItems[0].SubItems[0].Text;
				label_ip.Text = ip;
				Error_Detail_Update(ip);
			} catch { }
		}

		private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
			// Fires for both select and deselect, and both are sent through the click path.
			listView1_Click(null, null);
		}

		private void errorHistoryToolStripMenuItem_Click(object sender, EventArgs e) {
			// Relies on a selected row. contextMenuStrip1_Opening cancels the menu when there is
			// none.
			frmErrorHistroy fe = new frmErrorHistroy(listView1.SelectedItems[0].SubItems[0].Text);
			fe.ShowDialog();
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e) {
			try {
				// An exception from an empty selection cancels the menu, and so does an empty IP.
				string ip = listView1.SelectedItems[0].SubItems[0].Text;
				if (ip != "") {
					e.Cancel = false;
				} else {
					e.Cancel = true;
				}
			} catch { e.Cancel = true; }
		}

		private void clearHistoryAllNodeToolStripMenuItem_Click(object sender, EventArgs e) {
			if (DialogResult.Yes == MessageBox.Show("Do you really want to clear all error history?", " Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)) {
				bool ok = true;
				// Only rows whose MA column is no longer "-" are visited, that is, nodes that have
				// replied to discovery. Other rows are skipped and do not change ok.
				for (int i = 0; i < listView1.Items.Count; i++) {
					if (listView1.Items[i].SubItems[1].Text != "-") {
						string ip = listView1.Items[i].SubItems[0].Text;
						// A failed ping or a failed clear sets ok to false, but the loop still
						// goes on to the remaining nodes. A single message reports the combined
						// result.
						if (Monitorclass.ping_once(ip)) {
							using (clstcp_com client = new clstcp_com(ip)) {
								try {
									client.Connect();
									if (!client.Clear_Error_History()) {
										ok = false;
									}
								} catch {
									ok = false;
								} finally {
									client.Closed();
								}
							}
						} else {
							ok = false;
						}
					}
				}
				if (ok) {
					MessageBox.Show("Completed.");
				} else {
					MessageBox.Show("Failed.");
				}
			}
		}

		private void clearHistory1NodeToolStripMenuItem_Click(object sender, EventArgs e) {
			// Relies on a selected row, which the Opening handler makes sure of.
			string ip = listView1.SelectedItems[0].SubItems[0].Text;
			if (DialogResult.Yes == MessageBox.Show("Do you really want to clear error history?", ip + " Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)) {
				// If the ping fails, nothing is shown and nothing is cleared.
				if (Monitorclass.ping(ip)) {
				bool ok = false;
                   using (clstcp_com client = new clstcp_com(ip)) {
                   try {
                   client.Connect();
                   ok = client.Clear_Error_History();
                   } finally {
                   // Always runs. If Connect throws, the exception continues to the caller after
                   // Closed, and no message is shown.
                   client.Closed();
                   }
                   }
                   if (ok) {
                   MessageBox.Show("Completed.");
                   }
                   else {
				  // A false result from Clear_Error_History is reported as firmware without
				  // support for clearing history.
				  MessageBox.Show("This firmware is not supported.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                   }
}
			}
        }
	}
}
