/*
 * Dialog for choosing a local IPv4 address and an IB-E node address before monitoring starts. Load
 * fills the PC list from clsNetConfig.LocalIPv4 and the IB-E list from every node in
 * share.network_list whose LogicName matches the logic name passed in; it closes at once if no
 * node matches. A one-shot Application.Idle handler then picks the initial selections, preferring
 * frmMain.Default_PC_Address. OK copies both choices into the public fields, remembers the PC
 * address in frmMain.Default_PC_Address, and ends with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Linq;

namespace LDProgrammer
{
    /// <summary>
    /// デバイスモニタースタートフォーム
    /// </summary>
    public partial class frmMonitorStart : Form
    {
        /// <summary>
        /// 共通メモリクラス
        /// </summary>
        clsshare share;
        /// <summary>
        /// 論理名
        /// </summary>
        string logic_name;

        /// <summary>
        /// PCのアドレス
        /// </summary>
        public string PC_Address = "";
        /// <summary>
        /// IB-Eのアドレス
        /// </summary>
        public string IB_E_Address = "";
        /// <summary>
        /// デバイスモニタースタートフォーム
        /// </summary>
        /// <param name="_share">共通メモリクラス</param>
        /// <param name="_logicname">論理名</param>
        public frmMonitorStart(clsshare _share, string _logicname)
        {
            InitializeComponent();
            share = _share;
            logic_name = _logicname;
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 起動時イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生先</param>
        /// <param name="e">起動イベント情報</param>
        private void frmMonitorStart_Load(object sender, EventArgs e)
        {
            //> PCのIPアドレスをプルダウンリストに追加
            IPAddress[] host_addresses = clsNetConfig.LocalIPv4(); //ホスト名

            // v4だけダウンリストに代入
            IEnumerable<IPAddress> pcip = from ip in host_addresses
                where ip.AddressFamily == AddressFamily.InterNetwork
                select ip;
            // Items are IPAddress objects, not strings, which is why the Idle handler compares
            // against IPAddress.Parse.
            comboBox_ip.Items.AddRange(pcip.ToArray());
            //< PCのIPアドレスをプルダウンリストに追加

            //> IB-E IPアドレスをプルダウンリストに追加
            List<string> iplist = new List<string>();
            // Collects the IP_Address of every node with a matching LogicName across all networks;
            // duplicate addresses are kept.
            foreach (var net in share.network_list)
            {
                SortedDictionary<int, clsNodeProperty> slist = net.Value;
                IEnumerable<string> strIP = from node in slist
                    where node.Value.LogicName == logic_name
                    select node.Value.IP_Address;
                if (strIP.Any()) iplist.AddRange(strIP);
            }

            // Returning before the Idle subscription means the selection handler never runs for a
            // dialog with no nodes.
            if (!iplist.Any()) //IPが見つからなかったら
            {
                MessageBox.Show("There is not node that used select logic.");
                this.Close();
                return;
            }

            comboBox_ibeip.Items.AddRange(iplist.ToArray());
            // Selection is deferred until the application is idle after loading; the handler then
            // unsubscribes itself, so it runs once.
            Application.Idle += new EventHandler(Application_Idle);
            //< IB-E IPアドレスをプルダウンリストに追加
        }

        /// <summary>
        /// Application Idle イベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生先</param>
        /// <param name="e">起動イベント情報</param>
        void Application_Idle(object sender, EventArgs e)
        {
            // OpenしているプロジェクトフォルダにPCのアドレスがあればそれを使用
            if (comboBox_ip.Items.Count > 0)
            {
                // Only an address that parses and matches an IPv4 item is selected; a null,
                // unparsable or absent address falls back to the first item.
                if (frmMain.Default_PC_Address != null)
                {
                    try
                    {
                        if (comboBox_ip.Items.Contains(IPAddress.Parse(frmMain.Default_PC_Address)))
                        {
                            comboBox_ip.Text = frmMain.Default_PC_Address;
                        }
                        else
                        {
                            comboBox_ip.SelectedIndex = 0;
                        }
                    }
                    catch
                    {
                        comboBox_ip.SelectedIndex = 0;
                    }
                }
                else
                {
                    comboBox_ip.SelectedIndex = 0;
                }
            }
            // The IB-E list cannot be empty here, because Load returns before subscribing when no
            // node matched.
            comboBox_ibeip.SelectedIndex = 0;
            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            Application.Idle -= new EventHandler(Application_Idle);
        }

        /// <summary>
        /// OKボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生先</param>
        /// <param name="e">起動イベント情報</param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // Both lists must have a selected item before any result is stored.
            if (comboBox_ip.SelectedIndex < 0)
            {
                MessageBox.Show("PC Address is invalid value.");
                return;
            }

            if (comboBox_ibeip.SelectedIndex < 0)
            {
                MessageBox.Show("IB-E Address is invalid value.");
                return;
            }

            // Saved here so the next time the dialog opens it preselects the same PC address.
            frmMain.Default_PC_Address = comboBox_ip.Text;
            PC_Address = comboBox_ip.Text;  //PCのIPアドレス代入
            IB_E_Address = comboBox_ibeip.Text;  //IB_EのIPアドレス代入
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// CANCELボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生先</param>
        /// <param name="e">起動イベント情報</param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 更新ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生先</param>
        /// <param name="e">起動イベント情報</param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Rebuilds the PC list from Ethernet interfaces that are up, using their IPv4 unicast
            // addresses. Unlike Load, it adds strings rather than IPAddress objects.
            comboBox_ip.Items.Clear();
            //> PCのIPアドレスをプルダウンリストに追加
            NetworkInterface[] AllNetworks = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface Network in AllNetworks)
            {
                if (Network.OperationalStatus == OperationalStatus.Up &&
                    Network.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    IPInterfaceProperties Properties = Network.GetIPProperties();

                    IEnumerable<UnicastIPAddressInformation> Unicast =
                        from _ip in Properties.UnicastAddresses
                        where _ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
                        select _ip;

                    foreach (var ip in Unicast)
                    {
                        comboBox_ip.Items.Add(ip.Address.ToString());
                        System.Console.WriteLine(ip.Address.ToString());
                    }
                }
            }
            //< PCのIPアドレスをプルダウンリストに追加
        }
    }
}
