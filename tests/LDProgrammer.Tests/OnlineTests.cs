using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using NodeStub;
using Xunit;

namespace LDProgrammer.Tests
{
    /// <summary>
    /// The online jobs against the node stand-in at 127.0.0.2: download, monitor, force, the
    /// device list, record and replay, stop.
    /// </summary>
    public class OnlineTests : IClassFixture<NodeStubFixture>
    {
        const string Node = "127.0.0.2";

        /// <summary>
        /// LD X0, AND LDI X1 -> OUT Y0; GT D10 K5 -> OUT M0; built, and run by node 127.0.0.2.
        /// </summary>
        static frmLD Built_Logic()
        {
            frmLD f = EditorTests.New_Logic("MAIN");
            Ui.Key(f, Keys.F5); EditorTests.Input(f, null, "X0");
            Ui.Key(f, Keys.F6); EditorTests.Input(f, null, "X1");
            EditorTests.Line_To_Out(f);
            Ui.Key(f, Keys.F9); EditorTests.Input(f, null, "Y0");
            EditorTests.Click_Cell(f, 1, 0);
            Ui.Key(f, Keys.F10); EditorTests.Input(f, "GT (>)", "D10", "K5");
            EditorTests.Line_To_Out(f);
            Ui.Key(f, Keys.F9); EditorTests.Input(f, null, "M0");
            Ui.Key(f, Keys.F4);
            // closed, as it covers the cells the tests click
            Ui.Run(() => Application.OpenForms.OfType<frmBuildResult>().Single().Close());
            Ui.Run(() => Ui.App.share.network_list["127.0.0"] = new SortedDictionary<int, clsNodeProperty>
            {
                { 2, new clsNodeProperty { IP_Address = Node, LogicName = "MAIN" } },
                { 3, new clsNodeProperty { IP_Address = "127.0.0.3", LogicName = "MAIN" } }
            });
            return f;
        }

        static void Start_Monitor(frmLD f)
        {
            Ui.Answer<frmMonitorStart>(m =>
            {
                Ui.Get<ComboBox>(m, "comboBox_ip").SelectedIndex = 0;
                Ui.Get<ComboBox>(m, "comboBox_ibeip").SelectedIndex = 0;
                Ui.Click(m, "button_OK_Click");
            });
            Ui.Run(() => Ui.Click(Ui.App, "monitorStartToolStripMenuItem_Click"));
            Assert.True(Ui.Run(() => f.Get_Online_Mode()) && frmMain.online_flag);
        }

        static CBlock Cell(frmLD f, int row, int col)
        {
            return Ui.Run(() => f.project[row].block_list[col]);
        }

        /// <summary>
        /// A right click on the cell, then a click on the item of its menu.
        /// </summary>
        static void Menu(CBlock block, string item)
        {
            Ui.Run(() =>
            {
                ContextMenuStrip menu = block.ContextMenuStrip;
                Ui.Call(menu, "SetSourceControl", block);
                menu.Show(block, new System.Drawing.Point(5, 5));
                ToolStripItem shown = menu.Items.Cast<ToolStripItem>().First(i => i.Text == item);
                Assert.True(shown.Visible && shown.Enabled, item + " is not offered");
                shown.PerformClick();
            });
        }

        /// <summary>
        /// A double click on the middle of the FB, the text typed into the box of the dialog it
        /// opens, then a click on OK or the key given, all through the X server.
        /// </summary>
        static void Force(CBlock fb, string text, string ok)
        {
            frmForce_Value v = null;
            Ui.Answer<frmForce_Value>(d => v = d);
            Thread.Sleep(600);
            Ui.Click_Middle(fb, "click --repeat 2 --delay 100 1");
            Assert.True(Ui.Wait(() => v != null && v.ContainsFocus), "Force dialog");
            Ui.X("type " + text);
            if (ok == "OK")
            {
                Ui.Click_Middle(Ui.Get<Button>(v, "button_OK"));
            }
            else
            {
                Ui.X("key " + ok);
            }
            Assert.True(Ui.Wait(() => !v.Visible), "Force dialog closed");
        }

        [Fact]
        public void Download_Monitor_Force_Device_List()
        {
            frmLD f = Built_Logic();
            Ui.Messages.Clear();
            Ui.Answer<frmSelectIP>(s => Ui.Click(s, "button_OK_Click"));
            Ui.Run(() => Ui.Click(Ui.App, "downloadToolStripMenuItem_Click"));
            Assert.Contains(Ui.Messages, m => m.Contains("Download Completed."));
            string logic = Path.Combine(frmMain.FilePass, "Logic");
            Assert.Equal(File.ReadAllBytes(Path.Combine(logic, "MAIN.bin")), NodeStubHost.Node(Node).File("user", "logic"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(logic, "backup", "MAIN")), NodeStubHost.Node(Node).File("user", "MAIN"));

            Start_Monitor(f);
            Assert.True(NodeStubHost.Node(Node).Monitoring);
            CBlock x0 = Cell(f, 0, 0), x1 = Cell(f, 0, 1), gt = Cell(f, 1, 0);
            Assert.True(Ui.Wait(() => Monitorclass.data3.ContainsKey(Node) && Monitorclass.data4.ContainsKey(Node)));
            Assert.False(Ui.Run(() => x0.now_status || gt.now_status));
            // LDI X1 conducts; whether its last painting showed it online and on.
            bool x1_drawn_on = false;
            Ui.Run(() => x1.Paint += (s, e) => x1_drawn_on = x1.online_flag && x1.now_status);
            Assert.True(Ui.Wait(() => x1.now_status));

            // A frame shorter than its length field is dropped; whole frames are kept under the
            // sender's address.
            using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.4"), 0)))
            {
                IPEndPoint pc = new IPEndPoint(IPAddress.Parse(frmMain.udp.IPAddr), clsNetConfig.MonitorUdpPort);
                u.Send(new byte[] { 4, 0, 3, 7, 8 }, 5, pc);
                u.Send(new byte[] { 4, 0, 9, 1, 2 }, 5, pc);
                u.Send(new byte[] { 3, 0, 1, 5 }, 4, pc);
            }
            Assert.True(Ui.Wait(() => Monitorclass.data3.ContainsKey("127.0.0.4")));
            Assert.Equal(new byte[] { 4, 0, 3, 7, 8 }, Monitorclass.data4["127.0.0.4"]);

            // Force X0 ON: the node's frames and the contact show it.
            Menu(x0, "Force ON");
            Assert.True(Ui.Run(() => x0.force_flag && x0.forece_value));
            Assert.True(Ui.Wait(() => x0.now_status));
            Menu(x0, "Force Remove");
            Assert.False(Ui.Run(() => x0.force_flag));
            Assert.True(Ui.Wait(() => !x0.now_status));

            // D10 written from the device list reaches the node and the compare shows it, also
            // after two clicks on the Address header.
            Menu(gt, "Device List");
            frmIOMonitor io = Ui.Run(() => Ui.App.MdiChildren.OfType<frmIOMonitor>().Single());
            DataGridView grid = Ui.Get<DataGridView>(io, "dataGridView1");
            Ui.Run(() => Ui.Get<ToolStripComboBox>(io, "toolStripComboBox1").Text = "D");
            for (int i = 0; i < 2; i++)
            {
                System.Drawing.Rectangle h = Ui.Run(() => grid.RectangleToScreen(grid.GetCellDisplayRectangle(0, -1, false)));
                Ui.X("mousemove " + (h.X + h.Width / 2) + " " + (h.Y + h.Height / 2) + " click 1");
                Thread.Sleep(600);
            }
            Ui.Run(() =>
            {
                int row = grid.Rows.Cast<DataGridViewRow>().First(r => (int)r.Cells[0].Value == 10).Index;
                grid[2, row].Value = "7";
                Ui.Call(io, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(2, row));
            });
            Assert.Equal(7, NodeStubHost.Node(Node).D(10));
            Assert.True(Ui.Wait(() => gt.now_status && gt.now_data[0] == 7));
            Ui.Run(() => io.Close());

            // A double click on the middle of the compare opens "Force D10"; the number typed into
            // its box is forced on the node, by OK or by Return. A number the box refuses is not sent.
            Force(gt, "9", "OK");
            Assert.Equal(9, NodeStubHost.Node(Node).D(10));
            Assert.True(Ui.Wait(() => gt.now_status && gt.now_data[0] == 9));
            Force(gt, "42", "Return");
            Assert.Equal(42, NodeStubHost.Node(Node).D(10));
            Force(gt, "300", "Return");
            Force(gt, "-", "OK");
            Thread.Sleep(500);
            Assert.Equal(42, NodeStubHost.Node(Node).D(10));

            // Change Monitor Node: the editor follows the other node of the logic, and draws X1 on
            // again; X0, forced on at this node only, is drawn off there from the first tick.
            bool x0_drawn_on = false;
            Ui.Run(() => x0.Paint += (s, e) => x0_drawn_on = x0.online_flag && x0.now_status);
            Menu(x0, "Force ON");
            Assert.True(Ui.Wait(() => x0_drawn_on));
            Ui.Answer<frmSelectIP>(s =>
            {
                Ui.Get<ListBox>(s, "listBox_IP").SelectedItem = "127.0.0.3";
                Ui.Click(s, "button_OK_Click");
            });
            Menu(x0, "Change Monitor Node");
            Assert.Equal("127.0.0.3", Ui.Run(() => f.Call_Node));
            Assert.True(NodeStubHost.Node("127.0.0.3").Monitoring);
            Assert.True(Ui.Wait(() => Monitorclass.data3.ContainsKey("127.0.0.3")));
            Assert.True(Ui.Wait(() => x1_drawn_on));
            Assert.False(x0_drawn_on);

            // Stop, then a second session draws X1 on as the first did.
            Ui.Run(() => Ui.App.stopToolStripMenuItem1_Click(null, null));
            Assert.True(Ui.Wait(() => !x1_drawn_on));
            Start_Monitor(f);
            Assert.True(Ui.Wait(() => x1_drawn_on));

            Ui.Run(() => Ui.App.stopToolStripMenuItem1_Click(null, null));
            Assert.False(frmMain.online_flag);
            Assert.False(Ui.Run(() => f.Get_Online_Mode()));
            Assert.True(Ui.Wait(() => !NodeStubHost.Node(Node).Monitoring));
        }

        [Fact]
        public void Record_Save_Open_Replay()
        {
            frmLD f = Built_Logic();
            Start_Monitor(f);
            CBlock gt = Cell(f, 1, 0);
            Ui.Run(() => Ui.Click(Ui.App, "recordToolStripMenuItem_Click"));
            frmRecoed rec = Ui.Run(() => frmMain.frmrecored);
            Assert.True(Ui.Run(() => Ui.Get<CheckBox>(rec, "cbox録画").Enabled));

            // Record D10 = 0, then D10 = 7.
            Ui.Run(() => Ui.Click(rec, "checkBox_Recored_CheckedChanged"));
            Assert.True(frmMain.recored_mode);
            Thread.Sleep(600);
            using (clstcp_com tcp = new clstcp_com(Node))
            {
                tcp.Connect();
                tcp.Force_Write_Value(10, 7);
                tcp.Closed();
            }
            Assert.True(Ui.Wait(() => gt.now_status));
            Thread.Sleep(600);
            Ui.Run(() => Ui.Click(rec, "cbox_録画停止_CheckedChanged"));
            Assert.False(frmMain.recored_mode);
            Ui.Run(() => Ui.App.stopToolStripMenuItem1_Click(null, null));

            string log = Path.Combine(Ui.NewFolder(), "test.ldlg");
            Ui.File(log);
            Ui.Run(() => Ui.Click(rec, "cbox保存_CheckedChanged"));
            Assert.True(File.Exists(log));
            Ui.Run(() => rec.Close());
            Assert.Null(frmMain.frmrecored);

            // Open the saved log in a new record window and replay it.
            Ui.Run(() => Ui.Click(Ui.App, "recordToolStripMenuItem_Click"));
            rec = Ui.Run(() => frmMain.frmrecored);
            Ui.File(log);
            Ui.Run(() => Ui.Click(rec, "cbox開く_CheckedChanged"));
            Assert.True(frmMain.play_mode);
            Ui.Run(() => Ui.Click(rec, "cbox先頭_CheckedChanged"));
            Assert.True(Ui.Run(() => f.Get_Online_Mode()));
            Assert.True(Ui.Wait(() => !gt.now_status));
            Ui.Run(() => Ui.Click(rec, "checkBox_play_CheckedChanged"));
            Assert.True(Ui.Wait(() => gt.now_status && !frmMain.play_auto, 10000));
            Ui.Run(() => Ui.Click(rec, "cbox先頭_CheckedChanged"));
            Assert.True(Ui.Wait(() => !gt.now_status));
            Ui.Run(() => Ui.Click(rec, "cbox最後_CheckedChanged"));
            Assert.True(Ui.Wait(() => gt.now_status));
            Ui.Run(() => rec.Close());
            Assert.False(Ui.Run(() => f.Get_Online_Mode()) || frmMain.online_flag);

            // A log of no frames, recorded after the monitor stopped: its replay ends at once.
            log = Path.Combine(Ui.NewFolder(), "empty.ldlg");
            Start_Monitor(f);
            Ui.Run(() => Ui.Click(Ui.App, "recordToolStripMenuItem_Click"));
            rec = Ui.Run(() => frmMain.frmrecored);
            Ui.Run(() => Ui.App.stopToolStripMenuItem1_Click(null, null));
            Thread.Sleep(300);
            Ui.Run(() => Ui.Click(rec, "checkBox_Recored_CheckedChanged"));
            Ui.Run(() => Ui.Click(rec, "cbox_録画停止_CheckedChanged"));
            Ui.File(log);
            Ui.Run(() => Ui.Click(rec, "cbox保存_CheckedChanged"));
            Ui.Run(() => rec.Close());
            Ui.Run(() => Ui.Click(Ui.App, "recordToolStripMenuItem_Click"));
            rec = Ui.Run(() => frmMain.frmrecored);
            Ui.File(log);
            Ui.Run(() => Ui.Click(rec, "cbox開く_CheckedChanged"));
            Ui.Run(() => Ui.Click(rec, "checkBox_play_CheckedChanged"));
            Assert.True(Ui.Wait(() => !frmMain.play_auto));
            Ui.Run(() => rec.Close());
        }

        [Fact]
        public void No_Node_For_The_Logic()
        {
            frmLD f = EditorTests.New_Logic("OTHER");
            EditorTests.Simple_Rung(f);
            Ui.Messages.Clear();
            Ui.Run(() => Ui.Click(Ui.App, "monitorStartToolStripMenuItem_Click"));
            Assert.Contains(Ui.Messages, m => m.Contains("There is not node that used select logic."));
            Assert.False(Ui.Run(() => f.Get_Online_Mode()) || frmMain.online_flag);
        }

        /// <summary>
        /// The node goes away while monitored: the stand-in stops and no longer answers a ping
        /// (the tests run in a network namespace of their own, where that is switched off).
        /// </summary>
        [Fact]
        public void Lost_Connection_Goes_Offline()
        {
            Assert.True(File.ReadAllLines("/proc/net/dev").Skip(2).All(l => l.Trim().StartsWith("lo:")), "run the tests in a network namespace of their own, as the README does");
            frmLD f = Built_Logic();
            Start_Monitor(f);
            CBlock x0 = Cell(f, 0, 0), x1 = Cell(f, 0, 1);
            Menu(x0, "Force ON");
            Ui.Messages.Clear();
            NodeStubHost.Stop();
            try
            {
                // Forcing a node that is gone fails: each try is reported and changes no contact.
                Menu(x1, "Force ON");
                Menu(x0, "Force OFF");
                Menu(x0, "Force Remove");
                Assert.Equal(3, Ui.Messages.Count(m => m.Contains("Force Failed.")));
                Assert.False(Ui.Run(() => x1.force_flag));
                Assert.True(Ui.Run(() => x0.force_flag && x0.forece_value));

                File.WriteAllText("/proc/sys/net/ipv4/icmp_echo_ignore_all", "1");
                Assert.True(Ui.Wait(() => Ui.Messages.Any(m => m.Contains("Connection Error")), 10000));
                Assert.False(Ui.Run(() => f.Get_Online_Mode()) || frmMain.online_flag);
            }
            finally
            {
                File.WriteAllText("/proc/sys/net/ipv4/icmp_echo_ignore_all", "0");
                NodeStubHost.Start(new[] { "127.0.0.2", "127.0.0.3" }, "127.0.0.1");
            }
        }
    }
}
