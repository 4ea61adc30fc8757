/*
 * Static helpers and shared state for device monitoring. Public static fields hold data that other
 * code reads and writes, and data_clear returns them to their start values. used_node_check lets
 * the user pick one of the IP addresses registered for a logic name. ping and ping_once check
 * whether a node answers ICMP echo, with and without a retry prompt. Monitor_Stop connects over
 * TCP, releases the forced devices among the logic's enabled blocks, ends monitoring and closes
 * the link.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.NetworkInformation;


namespace LDProgrammer
{
    static class Monitorclass
    {
        /// <summary>
        /// The two dictionaries are shared by all callers through static fields and keep their
        /// entries sorted by string key.
        /// </summary>
        public static SortedDictionary<string, byte[]> data3 = new SortedDictionary<string, byte[]>();
        public static SortedDictionary<string, byte[]> data4 = new SortedDictionary<string, byte[]>();
        /// <summary>
        /// data_clear replaces this array rather than zeroing it, so references taken before a
        /// clear still point at the old contents.
        /// </summary>
        public static byte[] current_data = new byte[23];
        public static bool current_update_flag = false;
        public static string current_ip = "";
        /// <summary>
        /// Empties both dictionaries in place, swaps current_data for a fresh zeroed 23-byte array,
        /// and resets the flag and the IP string.
        /// </summary>
        static public void data_clear()
        {
            data4.Clear();
            data3.Clear();
            lock (current_data)
            {
                current_data = new byte[23];
            }
            current_update_flag = false;
            current_ip = "";
        }

        /// <summary>
        /// Returns true only when the user picks a non-empty address in the dialog. monitor_ip is
        /// always assigned, and is "" when nothing is chosen. Nodes come from share and are
        /// filtered on LogicName equal to logic_name.
        /// </summary>
        static public bool used_node_check(clsshare share, string logic_name, out string monitor_ip)
        {
            bool result = false;
            monitor_ip = "";
            var node_list = clsshare_method.Get_Node_List(share);

            // With no node for this logic name, no dialog opens, a message is shown and the method
            // returns false.
            if (node_list.Values.Where(node => node.LogicName == logic_name).Select(node => node.IP_Address).Count() != 0)
            {
                // The dialog gets only the addresses of matching nodes, and the same filter runs a
                // second time to build the array.
                using (frmSelectIP f = new frmSelectIP(node_list.Values.Where(node => node.LogicName == logic_name).Select(node => node.IP_Address).ToArray()))
                {


                    f.ShowDialog();
                    monitor_ip = f.IP_address;
                    Console.WriteLine(f.IP_address);
                    // An empty IP_address after the dialog closes counts as no choice.
                    if (monitor_ip != "")
                    {
                        result = true;
                    }
                }
            }
            else
            {
                MessageBox.Show("The Logic has been registered in IB-E.");
            }
            return result;
        }


        /// <summary>
        /// Sends echo requests with a 100 ms timeout until one succeeds or the user presses Cancel
        /// in the warning box, so it can block on the UI for as long as the user retries. Returns
        /// true only on a successful reply.
        /// </summary>
        static public bool ping(string ip_address)
        {
            bool result = false;

            using (Ping send_ping = new Ping())
            {
                while (true)
                {
                    PingReply reply = send_ping.Send(ip_address, 100);

                    if (reply.Status == IPStatus.Success)
                    {
                        result = true;
                        break;
                    }

                    DialogResult retry = MessageBox.Show("Cannot detect the node.", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                    if (retry == DialogResult.Cancel) break;
                }

            }
            return result;
        }
        /// <summary>
        /// Sends a single echo request with a 100 ms timeout and never prompts the user.
        /// </summary>
        static public bool ping_once(string ip_address)
        {
            bool result = false;

            using (Ping send_ping = new Ping())
            {
                PingReply reply = send_ping.Send(ip_address, 100);


                if (reply.Status == IPStatus.Success)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false if Connect fails or anything throws. Otherwise each forced enabled block
        /// of logic_name is unforced on the device, and then monitoring is stopped and the link
        /// closed.
        /// </summary>
        static public bool Monitor_Stop(clsshare share, string logic_name, clstcp_com tcp)
        {
            bool result = true;

            try
            {

                // Where is lazy, so this filter is re-evaluated as the loop runs, and blocks
                // unflagged below drop out of later iterations.
                var forceItems = share.ld_list[logic_name].frmld.Get_Enable_Block().Where(item => item.force_flag == true);

                result = tcp.Connect();
                if (result == true)
                {

                    foreach (var block in forceItems)
                    {
                        if (block.force_flag)
                        {
                            // The device code comes from the first letter found in the label,
                            // tested in the order X, Y, M, D, C, T. A label with none of these
                            // sends nothing but still has its flags cleared. Only the D case
                            // passes block.source as the fourth argument.
                            if (block.label.Contains("X"))
                            {
                                tcp.Force_Monitor_Setting(false, clstcp_com.DeviceCode.X, block.address[0], 0, false);
                            }
                            else if (block.label.Contains("Y"))
                            {
                                tcp.Force_Monitor_Setting(false, clstcp_com.DeviceCode.Y, block.address[0], 0, false);
                            }
                            else if (block.label.Contains("M"))
                            {
                                tcp.Force_Monitor_Setting(false, clstcp_com.DeviceCode.M, block.address[0], 0, false);
                            }
                            else if (block.label.Contains("D"))
                            {
                                tcp.Force_Monitor_Setting(false, clstcp_com.DeviceCode.D, block.address[0], block.source, false);
                            }
                            else if (block.label.Contains("C"))
                            {
                                tcp.Force_Monitor_Setting(false, clstcp_com.DeviceCode.C, block.address[0], 0, false);
                            }
                            else if (block.label.Contains("T"))
                            {
                                tcp.Force_Monitor_Setting(false, clstcp_com.DeviceCode.T, block.address[0], 0, false);
                            }

                            // Clears the force state on every forced block with the same label and
                            // source, so a device shown by several blocks is released once.
                            foreach (var same_device_block in forceItems.Where(item => item.label == block.label && item.source == block.source))
                            {
                                same_device_block.force_flag = false;
                                same_device_block.forece_value = false;
                            }

                        }
                    }
                    tcp.Monitor_Stop();
                    tcp.Closed();
                }

            }
            catch
            {
                // Any exception from the lookup, the TCP calls or the flag updates is swallowed
                // and reported as false.
                result = false;
            }
            return result;
        }
    }
}
