/*
 * Drives the node tools of the main form end to end: each test starts stub nodes through
 * NodeStubHost, builds a project whose network list names those nodes, opens a tool from its menu
 * handler and clicks handlers by name through the Ui helper. Dialogs are answered in advance with
 * Ui.Reply, Ui.Answer and Ui.File, so the clicks that open them must come after those calls.
 * Results are read back from the tool's controls, from the stub's parameters, blocks and files,
 * and from exported CSV files. The small static builders (Project, Node, Item, Bin, Backup) shape
 * that data before a tool is opened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using NodeStub;
using Xunit;

namespace LDProgrammer.Tests
{
    /// <summary>
    /// The node tools (Information, Error Information, Mechanical Test, Jog, Auto Download) through
    /// their own handlers, against the node stand-in started in each test.
    /// </summary>
    public class ToolsTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes the test class after each test, so stopping the host here lets the next
        /// test's Start begin without nodes left over from this one.
        /// </summary>
        public void Dispose()
        {
            NodeStubHost.Stop();
        }

        /// <summary>
        /// A new project whose node list holds these nodes, as the node list form would fill it.
        /// </summary>
        static void Project(params clsNodeProperty[] nodes)
        {
            string dir = Ui.NewFolder();
            Ui.Run(() =>
            {
                Ui.App.New_Project(dir);
                foreach (clsNodeProperty n in nodes)
                {
                    string net = n.IP_Address.Substring(0, n.IP_Address.LastIndexOf('.')) + ".xx";
                    if (!Ui.App.share.network_list.ContainsKey(net))
                    {
                        Ui.App.share.network_list[net] = new SortedDictionary<int, clsNodeProperty>();
                    }
                    // The fourth octet is the key in a SortedDictionary, so nodes of one network
                    // are listed in ascending host order (.1 before .254). A repeated address
                    // replaces the earlier node.
                    Ui.App.share.network_list[net][int.Parse(n.IP_Address.Split('.')[3])] = n;
                }
            });
        }

        /// <summary>
        /// Builds a node whose param table holds the given items. Items with the same OD and
        /// sub-index overwrite one another.
        /// </summary>
        static clsNodeProperty Node(string ip, string logic = "", params clsItem[] items)
        {
            clsNodeProperty n = new clsNodeProperty { IP_Address = ip, LogicName = logic };
            foreach (clsItem i in items)
            {
                // Keys are OD and sub-index padded to two digits, so OD 3 with sub 21 becomes
                // "03-21" and OD 0x1E with sub 1 becomes "30-01".
                n.param[i.OD.ToString("00") + "-" + i.SubIndex.ToString("00")] = i;
            }
            return n;
        }

        /// <summary>
        /// In the Auto Download tests, Length is the number of bytes a value takes once it is sent
        /// to a neighbour, so 0x3456 with length 2 arrives as 0x34, 0x56.
        /// </summary>
        static clsItem Item(int od, int sub, int len, ulong value)
        {
            return new clsItem { OD = od, SubIndex = sub, Length = len, value = value };
        }

        static StubNode Stub(string ip)
        {
            return NodeStubHost.Node(ip);
        }

        /// <summary>
        /// Puts a file on a node as an FTP upload by that user would.
        /// </summary>
        static void Store(string ip, string user, string name, byte[] data)
        {
            // StoreFile is reached by reflection through Ui.Call, so a renamed stub method shows
            // up only when this runs.
            Ui.Call(Stub(ip), "StoreFile", user, name, data);
        }

        /// <summary>
        /// A built logic: the header the build writes, then the body.
        /// </summary>
        static byte[] Bin(string name)
        {
            byte[] body = { 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFE, 0, 0, 0, 0, 0, 0xFF, 0, 0, 0, 0, 0 };
            // The header is built from the same body that follows it, and the Information test
            // reads the build time back from this header, so its expected row does not depend on
            // the clock.
            return CConvertBinary.CreateHeaderBlock(50, name, body).Concat(body).ToArray();
        }

        static string[] Row(ListView list, int i)
        {
            // SubItems includes the item's own text as its first entry, so the returned row starts
            // with the first column.
            return Ui.Run(() => list.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
        }

        //-------------------------------------------
        // Information (frmLifeTime)
        //-------------------------------------------

        [Fact]
        public void Information_Lists_Clears_Writes_Exports()
        {
            // Only .2 gets a logic file, so the two rows differ in the logic name column.
            NodeStubHost.Start(new[] { "127.0.0.2", "127.0.0.3" }, new NodeStubSettings());
            byte[] bin = Bin("MAIN");
            Store("127.0.0.2", "user", "logic", bin);
            Project(Node("127.0.0.2", "MAIN"), Node("127.0.0.3"));
            frmLifeTime f = Ui.Menu<frmLifeTime>("informationToolStripMenuItem_Click");
            System.ComponentModel.BackgroundWorker bw = Ui.Get<System.ComponentModel.BackgroundWorker>(f, "backgroundWorker1");
            // The worker finishing is not enough: the progress form "frm" must also be hidden
            // before the list is read.
            Assert.True(Ui.Wait(() => !bw.IsBusy && !Ui.Get<Form>(f, "frm").Visible));
            ListView list = Ui.Get<ListView>(f, "listView1");

            DateTime built;
            // The date is parsed back out of the same bytes that were stored, so the expected date
            // text matches whatever the form shows.
            CConvertBinary.BinaryHeaderToNemonics(bin, out built);
            Assert.Equal(new[] { "Connected", "127.0.0.2", "MAIN", built.ToString(), "010%", "020%", "10000002", "0102", "0201", "0105", "02-00-7F-00-00-02" }, Row(list, 0));
            // Row 1 is compared only in its first three columns, which is where .3 shows "-"
            // because it has no logic.
            Assert.Equal(new[] { "Connected", "127.0.0.3", "-" }, Row(list, 1).Take(3));

            // Clear Life Time > MA
            Ui.Run(() => list.Items[0].Selected = true);
            // The answer is queued before the click that raises the confirmation, and Yes lets the
            // clear go ahead.
            Ui.Reply(DialogResult.Yes);
            Ui.Run(() => Ui.Call(f, "mAToolStripMenuItem1_Click", Ui.Get(f, "mAToolStripMenuItem1"), EventArgs.Empty));
            Assert.Equal(0UL, Stub("127.0.0.2").Parameter(20, 2));
            Assert.Equal(0UL, Stub("127.0.0.2").Parameter(20, 3));
            // Subs 2 and 3 are cleared while sub 22 keeps 3000, so the MA clear touches only those
            // two values.
            Assert.Equal(3000UL, Stub("127.0.0.2").Parameter(20, 22));

            // Write Life Time: the dialog shows A and B as read, and writes what is typed
            string[] shown = null;
            // The handler runs when the write dialog opens: it records what the dialog read from
            // the node, types a new A and presses Write.
            Ui.Answer<frmLifeTimeWrite>(w =>
            {
                shown = new[] { Ui.Get<TextBox>(w, "textBox_A").Text, Ui.Get<TextBox>(w, "textBox_B").Text };
                Ui.Get<TextBox>(w, "textBox_A").Text = "012.5";
                Ui.Click(w, "button_Write_Click");
            });
            Ui.Run(() => Ui.Click(f, "setLifeTimeToolStripMenuItem_Click"));
            Assert.Equal(new[] { "000.0", "020.0" }, shown);
            // 12.5 typed in A is stored as 1875, which is 150 times 12.5. Sub 22 staying at 3000
            // shows that the write changes A only.
            Assert.Equal(1875UL, Stub("127.0.0.2").Parameter(20, 2));
            Assert.Equal(3000UL, Stub("127.0.0.2").Parameter(20, 22));

            // Export to CSV
            string csv = Path.Combine(Ui.NewFolder(), "info.csv");
            // The save dialog is answered with this path before the export click opens it.
            Ui.File(csv);
            Ui.Run(() => Ui.Click(f, "exportToCSVToolStripMenuItem_Click"));
            string[] lines = File.ReadAllLines(csv);
            // One header line plus one line for each of the two nodes.
            Assert.Equal(3, lines.Length);
            Assert.Equal(string.Join(",", Row(list, 0)), lines[1]);
            Ui.Run(() => f.Close());
        }

        /// <summary>
        /// The node's backup of logic MAIN, as the build writes it: the serialized logic in a zip.
        /// </summary>
        static byte[] Backup(clsLDData ld)
        {
            // Each call gets its own folder, so the temp and zip names cannot collide between
            // calls.
            string dir = Ui.NewFolder();
            string tmp = Path.Combine(dir, "temp");
            using (FileStream fs = new FileStream(tmp, FileMode.Create))
            {
                // The logic is serialized with BinaryFormatter and then zipped, and the load is
                // expected to unzip and deserialize it back into a clsLDData.
                new BinaryFormatter().Serialize(fs, ld);
            }
            string zip = Path.Combine(dir, "MAIN.zip");
            // A failed compression stops the test here, before a missing zip could be stored on
            // the node.
            Assert.True(clsZip.ZipCompression(tmp, zip));
            return File.ReadAllBytes(zip);
        }

        /// <summary>
        /// Starts one node holding logic MAIN and MAIN.zip, opens Information and selects its row,
        /// leaving the Load Logic click to the caller. Unlike the first Information test, it waits
        /// only for the worker, not for the progress form.
        /// </summary>
        static frmLifeTime Information_Of_Node_With_Backup(byte[] zip)
        {
            NodeStubHost.Start(new[] { "127.0.0.2" }, new NodeStubSettings());
            Store("127.0.0.2", "user", "logic", Bin("MAIN"));
            Store("127.0.0.2", "user", "MAIN.zip", zip);
            Project(Node("127.0.0.2", "MAIN"));
            frmLifeTime f = Ui.Menu<frmLifeTime>("informationToolStripMenuItem_Click");
            System.ComponentModel.BackgroundWorker bw = Ui.Get<System.ComponentModel.BackgroundWorker>(f, "backgroundWorker1");
            // The row can be selected only after the worker has filled the list.
            Assert.True(Ui.Wait(() => !bw.IsBusy));
            Ui.Run(() => Ui.Get<ListView>(f, "listView1").Items[0].Selected = true);
            return f;
        }

        [Fact]
        public void Information_Load_Logic_With_A_Name_Clash_Renames()
        {
            // The node's copy carries a comment and a rung comment that the project's own MAIN
            // lacks, so the checks below can tell the two copies apart.
            clsLDData node_ld = new clsLDData("MAIN") { writer_name = "node" };
            node_ld.Comment_X[0] = "from the node";
            node_ld.Logic_param.Add(new lien_parmeter { comment = "rung" });
            frmLifeTime f = Information_Of_Node_With_Backup(Backup(node_ld));
            // A MAIN already in the project is what makes the load hit a name clash.
            Ui.Run(() => Ui.App.share.ld_list.Add("MAIN", new clsLDData("MAIN")));

            Ui.Reply(DialogResult.OK);   // load "MAIN"?
            Ui.Reply(DialogResult.No);   // the name exists: replace? No = rename
            // The rename dialog is answered with MAIN2, so the loaded copy goes into ld_list under
            // that key.
            Ui.Answer<frmInformation>(i => EditorTests.Rename(i, "MAIN2"));
            Ui.Messages.Clear();
            Ui.Run(() => Ui.Click(f, "loadLogicToolStripMenuItem_Click"));

            Assert.Contains(Ui.Messages, m => m.Contains("Completed."));
            clsLDData ld = Ui.Run(() => Ui.App.share.ld_list["MAIN2"]);
            Assert.Equal("MAIN2", ld.Name);
            Assert.Equal("from the node", ld.Comment_X[0]);
            Assert.Equal("rung", ld.Logic_param[0].comment);
            // The project's own MAIN still has no comment, which shows that the rename left it
            // untouched.
            Assert.Null(Ui.App.share.ld_list["MAIN"].Comment_X[0]);
            Assert.Contains("MAIN2", Ui.Run(() => Ui.Get<TreeView>(Ui.App, "treeView1").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToList()));
            Ui.Run(() => f.Close());
        }

        [Fact]
        public void Load_Logic_Refuses_A_Backup_Shorter_Than_Its_Size()
        {
            // 1000 bytes counting up and wrapping at 256. They are not a real zip, and the test
            // never gets as far as unzipping them.
            byte[] zip = Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray();
            frmLifeTime f = Information_Of_Node_With_Backup(zip);
            // While the load is being confirmed, the node's backup shrinks to one 506-byte block.
            Ui.Reply(DialogResult.OK, () => Store("127.0.0.2", "user", "MAIN.zip", zip.Take(506).ToArray()));
            Ui.Messages.Clear();
            Ui.Run(() => Ui.Click(f, "loadLogicToolStripMenuItem_Click"));

            // The failure message is matched with the application's own spelling.
            Assert.Contains(Ui.Messages, m => m.Contains("Faild."));
            // Nothing was added to the logic list, so the short backup left the project unchanged.
            Assert.Empty(Ui.Run(() => Ui.App.share.ld_list.Keys.ToList()));
            Ui.Run(() => f.Close());
        }

        //-------------------------------------------
        // Error Information (frmHostClear)
        //-------------------------------------------

        [Fact]
        public void Error_Information_Shows_Clears_And_Reads_History()
        {
            // Node .2 has a motor A thermal error (4) and is listed in a second network too; node
            // .3 answers a ping but not the discovery nor TCP.
            NodeStubHost.Start(new[] { "127.0.0.2" }, new NodeStubSettings { MotorErrorA = 4 });
            // .3 is in the project but not in Start, so only the ping reaches it.
            Project(Node("127.0.0.2"), Node("127.0.0.3"));
            // A second network named "second" lists the same .2 again, so it shows in two rows (0
            // and 2) backed by one stub.
            Ui.Run(() => Ui.App.share.network_list["second"] = new SortedDictionary<int, clsNodeProperty> { { 2, Node("127.0.0.2") } });
            frmHostClear f = Ui.Menu<frmHostClear>("errorInformationToolStripMenuItem_Click");
            ListView list = Ui.Get<ListView>(f, "listView1");
            // The list is filled in the background, so the test waits for .2's status before it
            // reads any row.
            Assert.True(Ui.Wait(() => list.Items[0].SubItems[1].Text == "Error"));
            Assert.Equal(new[] { "127.0.0.2", "Error", "No Error" }, Row(list, 0));
            Assert.Equal(new[] { "127.0.0.3", "-", "-" }, Row(list, 1));
            Assert.Equal(new[] { "127.0.0.2", "Error", "No Error" }, Row(list, 2));
            Ui.Run(() => list.Items[0].Selected = true);
            // Selecting the row shows the node's error flags, and motor A's thermal label turns
            // red for error 4.
            Assert.Equal(Color.Red, Ui.Run(() => Ui.Get<Label>(f, "lbl_MThermal_A").BackColor));

            // Clear MA
            Ui.Run(() => Ui.Get<RadioButton>(f, "radioButton_MA").Checked = true);
            Ui.Messages.Clear();
            Ui.Run(() => Ui.Click(f, "button_host_clear_Click"));
            Assert.Contains(Ui.Messages, m => m.Contains("Completed"));
            // Both .2 rows must turn to "No Error", since they point at the same stub. The longer
            // wait covers the refresh that follows the clear.
            Assert.True(Ui.Wait(() => list.Items[0].SubItems[1].Text == "No Error" && list.Items[2].SubItems[1].Text == "No Error", 4000));

            // Clearing .3, which answers the ping only, is an error.
            Ui.Run(() => { list.Items[0].Selected = false; list.Items[1].Selected = true; });
            Ui.Messages.Clear();
            Ui.Run(() => Ui.Click(f, "button_host_clear_Click"));
            Assert.Contains(Ui.Messages, m => m.TrimEnd().EndsWith(" Error"));
            Assert.DoesNotContain(Ui.Messages, m => m.Contains("Completed"));
            Ui.Run(() => { list.Items[1].Selected = false; list.Items[0].Selected = true; });

            // Error history, then Clear History (1 Node)
            List<string[]> history = null;
            Ui.Answer<frmErrorHistroy>(h =>
            {
                // Captures every column of each history row, then closes the dialog so the click
                // that opened it can return.
                history = Ui.Get<ListView>(h, "listView1").Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
                h.Close();
            });
            Ui.Run(() => Ui.Click(f, "errorHistoryToolStripMenuItem_Click"));
            // One history entry: number 1, motor MA, MThermal.
            Assert.Equal(new[] { new[] { "1", "MA", "MThermal" } }, history);

            Ui.Reply(DialogResult.Yes);
            Ui.Messages.Clear();
            Ui.Run(() => Ui.Click(f, "clearHistory1NodeToolStripMenuItem_Click"));
            Assert.Contains(Ui.Messages, m => m.Contains("Completed."));
            Ui.Answer<frmErrorHistroy>(h =>
            {
                // This time only the first column is kept, since the history is expected to be
                // empty.
                history = Ui.Get<ListView>(h, "listView1").Items.Cast<ListViewItem>().Select(i => new[] { i.Text }).ToList();
                h.Close();
            });
            Ui.Run(() => Ui.Click(f, "errorHistoryToolStripMenuItem_Click"));
            Assert.Empty(history);
            Ui.Run(() => f.Close());

            // Closed, it ticks no more.
            int ticks = 0;
            // The handler is attached after Close, so any tick counted during the 2.5-second sleep
            // would mean the timer was still running.
            Ui.Run(() => Ui.Get<System.Windows.Forms.Timer>(f, "timer1").Tick += (s, e) => ticks++);
            System.Threading.Thread.Sleep(2500);
            Assert.Equal(0, ticks);
        }

        //-------------------------------------------
        // Mechanical Test (frmMechanicalTest)
        //-------------------------------------------

        static clsItem[] Motors(ulong a, ulong b)
        {
            // Sets sub-indices 1 and 21 of OD 3 to the given values for motors A and B.
            // Sub-indices 4 and 24 are both set to 2. A value of 0 at 03-21 marks motor B as not
            // enabled.
            return new[] { Item(3, 1, 1, a), Item(3, 4, 1, 2), Item(3, 21, 1, b), Item(3, 24, 1, 2) };
        }

        [Fact]
        public void Mechanical_Test_Grades_The_Motors_And_Saves()
        {
            NodeStubHost.Start(new[] { "127.0.0.2", "127.0.0.3" }, new NodeStubSettings
            {
                MsmReadingsA = new byte[] { 20, 30, 35, 45, 38 },
                MsmReadingsB = new byte[] { 20, 35, 45, 60, 100 },
            });
            // Every node gets the readings from the settings. Channel 1 of .3 is then replaced,
            // which shows up as .3's motor A readings.
            Stub("127.0.0.3").SetMsmReadings(1, new byte[] { 160, 170, 180, 50, 60 });
            // Node .3's motor B is not enabled in its settings (03-21 = 0).
            Project(Node("127.0.0.2", "", Motors(1, 2)), Node("127.0.0.3", "", Motors(2, 0)));
            frmMechanicalTest f = Ui.Menu<frmMechanicalTest>("mechanicalTestToolStripMenuItem_Click");
            Ui.Reply(DialogResult.Yes);
            Ui.Messages.Clear();
            Ui.Run(() => Ui.Click(f, "runToolStripMenuItem_Click"));
            // Up to 15 seconds for both nodes to finish.
            Assert.True(Ui.Wait(() => Ui.Messages.Any(m => m.Contains("Mechanical Test Completed.")), 15000));

            DataGridView grid = Ui.Get<DataGridView>(f, "dataGridView1");
            // Reads six cells starting at grid column 2, so the first two columns are left out
            // here. The CSV shows them as "*".
            Func<int, string[]> row = i => Ui.Run(() => Enumerable.Range(2, 6).Select(c => grid[c, i].Value.ToString()).ToArray());
            // A: one reading (45) reaches 40, which is Normal. B: three readings (45, 60 and 100)
            // reach 40, which is Warning.
            Assert.Equal(new[] { "127.0.0.2", "100", "Normal", "Warning", "0.0% 0.0% 4.2% 12.5% 6.7% ", "0.0% 4.2% 12.5% 25.0% 58.3% " }, row(0));
            // Three readings above 150 make motor A Failed. Motor B, not enabled, is Not_Supported
            // and has no readings ("-").
            Assert.Equal(new[] { "127.0.0.3", "100", "Failed", "Not_Supported", "108.3% 116.7% 125.0% 16.7% 25.0% ", "-" }, row(1));
            foreach (int sub in new[] { 1, 2, 3, 4, 5, 6 })
            {
                // After the run, output subs 1 through 6 of OD 21 on .2 are back at 0.
                Assert.Equal(0UL, Stub("127.0.0.2").Parameter(21, sub));
            }

            string csv = Path.Combine(Ui.NewFolder(), "msm.csv");
            Ui.File(csv);
            Ui.Run(() => Ui.Click(f, "saveToolStripMenuItem_Click"));
            string[] lines = File.ReadAllLines(csv);
            // The line ends with a comma, which is why the count below trims trailing commas
            // before splitting.
            Assert.Equal("*,*,127.0.0.2,100,Normal,Warning,0.0% 0.0% 4.2% 12.5% 6.7% ,0.0% 4.2% 12.5% 25.0% 58.3% ,", lines[1]);
            // each value under its column's name
            string[] header = lines[0].Split(',').Select(h => h.Trim()).ToArray();
            // The header has exactly as many names as the first data line has values.
            Assert.Equal(lines[1].TrimEnd(',').Split(',').Length, header.Length);
            Assert.Equal("100", lines[1].Split(',')[Array.IndexOf(header, "Status")]);
            Ui.Run(() => f.Close());
        }

        [Fact]
        public void Mechanical_Test_Grading_Against_The_Thresholds()
        {
            // App.config: MSM_Low_Value 40, MSM_High_Value 150, MSM_Check_Count 2.
            frmMechanicalTest f = Ui.Run(() => new frmMechanicalTest(Ui.App.share));
            // Grades one reply without any network: a single entry in the form's private msm_list
            // is set to Monitoring, tcp_OnRecv is called directly, and the grade it leaves on
            // motor A is returned.
            Func<byte[], clsmsminfomation.Result> grade = reply =>
            {
                clsmsminfomation m = new clsmsminfomation(0, "") { Result_A = clsmsminfomation.Result.Monitoring };
                // The list is cleared on every call, so each reply grades only entry 0.
                Dictionary<int, clsmsminfomation> list = Ui.Get<Dictionary<int, clsmsminfomation>>(f, "msm_list");
                list.Clear();
                list[0] = m;
                Ui.Call(f, "tcp_OnRecv", new object[] { reply });
                return m.Result_A;
            };
            // Wraps five readings behind the four-byte prefix used for every good reply here.
            Func<byte[], byte[]> ok = r => new byte[] { 0, 1, 0, 5 }.Concat(r).ToArray();
            // One reading at 40 is below the count of 2, so it stays Normal.
            Assert.Equal(clsmsminfomation.Result.Normal, grade(ok(new byte[] { 40, 39, 1, 1, 1 })));
            // Two readings at exactly 40 reach the count, so 40 itself counts as high.
            Assert.Equal(clsmsminfomation.Result.Warning, grade(ok(new byte[] { 40, 40, 1, 1, 1 })));
            // Two readings above 150 are only a Warning, and readings of exactly 150 do not count
            // above the high value.
            Assert.Equal(clsmsminfomation.Result.Warning, grade(ok(new byte[] { 151, 151, 150, 150, 150 })));
            // Three readings above 150 give Failed.
            Assert.Equal(clsmsminfomation.Result.Failed, grade(ok(new byte[] { 151, 151, 151, 1, 1 })));
            Assert.Equal(clsmsminfomation.Result.NA_with_Error, grade(ok(new byte[] { 200, 200, 200, 200, 0 })));
            // A four-byte reply without that prefix and without readings is graded as an error.
            Assert.Equal(clsmsminfomation.Result.NA_with_Error, grade(new byte[] { 1, 1, 0, 0 }));
            Ui.Run(() => f.Dispose());
        }

        //-------------------------------------------
        // Jog (frmJog_Control)
        //-------------------------------------------

        [Fact]
        public void Jog_Enables_Runs_CW_And_Stops()
        {
            NodeStubHost.Start(new[] { "127.0.0.2", "127.0.0.3" }, new NodeStubSettings());
            Project(Node("127.0.0.2"), Node("127.0.0.3"), Node("127.0.0.4"));
            frmJog_Control f = Ui.Menu<frmJog_Control>("jogToolStripMenuItem_Click");
            StubNode node = Stub("127.0.0.2");

            // 127.0.0.4 answers the ping but has no node behind it: it is not shown as enabled.
            ComboBox ip = Ui.Get<ComboBox>(f, "comboBox_ip");
            // Index 2 is .4, which the ComboBox lists third, following the project order.
            Ui.Run(() => ip.SelectedIndex = 2);
            Ui.Run(() => Ui.Click(f, "button_enable_Click"));
            // The button keeps the text "Enable" because no node answered.
            Assert.Equal("Enable", Ui.Run(() => Ui.Get<Button>(f, "button_enable").Text));
            Ui.Run(() => ip.SelectedIndex = 0);

            Ui.Run(() => Ui.Click(f, "button_enable_Click"));
            // Enabling .2 sets subs 1, 2 and 6 of OD 21 to 1. Parameter returns null for a value
            // that was never written.
            Assert.Equal(new ulong?[] { 1, 1, 1 }, new[] { node.Parameter(21, 1), node.Parameter(21, 2), node.Parameter(21, 6) });
            // Nothing was written to .3, which shows that Enable acts only on the selected node.
            Assert.Null(Stub("127.0.0.3").Parameter(21, 1));

            Button run = Ui.Get<Button>(f, "button_MA");
            // The first click starts MA (sub 3 = 1) and turns the button into STOP. The second
            // click sends 0.
            Ui.Run(() => Ui.Call(f, "button_MA_Click", run, EventArgs.Empty));
            Assert.Equal(1UL, node.Parameter(21, 3));
            Assert.Equal("STOP", Ui.Run(() => run.Text));
            Ui.Run(() => Ui.Call(f, "button_MA_Click", run, EventArgs.Empty));
            Assert.Equal(0UL, node.Parameter(21, 3));

            // MA disabled by its own button, then Disable for all: every channel ends disabled,
            // and Enable for all enables every one again.
            Ui.Run(() => Ui.Call(f, "button_MAJog_Click", Ui.Get(f, "button_MA_Enable"), EventArgs.Empty));
            Assert.Equal(0UL, node.Parameter(21, 1));
            // The form still counts as enabled after MA's own disable, so this click disables all
            // channels. The next click enables them again.
            Ui.Run(() => Ui.Click(f, "button_enable_Click"));
            Assert.Equal(new ulong?[] { 0, 0, 0 }, new[] { node.Parameter(21, 1), node.Parameter(21, 2), node.Parameter(21, 6) });
            Ui.Run(() => Ui.Click(f, "button_enable_Click"));
            Assert.Equal(new ulong?[] { 1, 1, 1 }, new[] { node.Parameter(21, 1), node.Parameter(21, 2), node.Parameter(21, 6) });

            // Closing while enabled disables the outputs again.
            Ui.Run(() => f.Close());
            Assert.Equal(new ulong?[] { 0, 0, 0 }, new[] { node.Parameter(21, 1), node.Parameter(21, 2), node.Parameter(21, 6) });
        }

        //-------------------------------------------
        // Auto Download (frmAutoDownload)
        //-------------------------------------------

        static string[][] Auto_Download()
        {
            // Opens Auto Download, starts it, waits up to 30 seconds for the completion message,
            // and returns every row's columns before closing the form.
            frmAutoDownload f = Ui.Menu<frmAutoDownload>("autoDownloadToolStripMenuItem_Click");
            Ui.Messages.Clear();
            Ui.Run(() => Ui.Click(f, "button1_Click"));
            Assert.True(Ui.Wait(() => Ui.Messages.Any(m => m.Contains("Download Completed")), 30000));
            ListView list = Ui.Get<ListView>(f, "listView1");
            string[][] rows = Ui.Run(() => Enumerable.Range(0, list.Items.Count).Select(i => Row(list, i)).ToArray());
            Ui.Run(() => f.Close());
            return rows;
        }

        [Fact]
        public void Auto_Download_Gives_Each_Node_Its_Neighbours()
        {
            NodeStubHost.Start(new[] { "127.0.0.2", "127.0.0.3" }, new NodeStubSettings());
            Project(Node("127.0.0.2", "", Item(1, 1, 1, 0x21)), Node("127.0.0.3", "UP", Item(1, 1, 1, 0x31)));
            byte[] bin = Bin("UP");
            // UP.bin is placed in the application's Logic folder, where the download looks for the
            // built file of logic UP.
            File.WriteAllBytes(Path.Combine(frmMain.FilePass, "Logic", "UP.bin"), bin);
            // .3 starts with a logic file stored under user1, so the check below can show whether
            // it is still there after the download.
            Store("127.0.0.3", "user1", "logic", new byte[] { 1, 2, 3 });

            string[][] rows = Auto_Download();

            // .2: no node below (.1), .3 above with logic UP; .3: .2 below without a logic, none above.
            Assert.Equal(new[] { "127.0.0.2", "NA", "Completed." }, rows[0]);
            Assert.Equal(new[] { "127.0.0.3", "Completed.", "NA." }, rows[1]);
            // .2 receives its upper neighbour .3's OD 1 value in block 5.
            Assert.Equal(new byte[] { 0x31 }, Stub("127.0.0.2").Block(5));
            // .2 also receives the neighbour's logic UP as user2's logic file.
            Assert.Equal(bin, Stub("127.0.0.2").File("user2", "logic"));
            Assert.Equal(new byte[] { 0x21 }, Stub("127.0.0.3").Block(3));
            // .3's lower neighbour .2 has no logic, and .3's user1 logic is gone after the
            // download.
            Assert.Null(Stub("127.0.0.3").File("user1", "logic"));
        }

        [Fact]
        public void Auto_Download_Wraps_1_And_254_And_Packs_Big_Endian()
        {
            // The nodes are .1 and .254 of one network, each the other's neighbour across the
            // wrap. The stand-in is told of another PC address, since .1 is a node here.
            NodeStubHost.Start(new[] { "127.0.0.1", "127.0.0.254" }, new NodeStubSettings { Pc = IPAddress.Parse("127.0.0.9") });
            // Both addresses fall in network "127.0.0.xx", and the sorted host keys put .1 in row
            // 0 and .254 in row 1.
            Project(
                Node("127.0.0.1", "", Item(1, 1, 1, 0x12), Item(2, 1, 2, 0x3456), Item(0x10, 1, 2, 0x0102), Item(0x1E, 1, 4, 0x789ABCDE)),
                Node("127.0.0.254", "", Item(3, 1, 4, 0x11223344), Item(0x13, 1, 1, 0x55), Item(0x1E, 2, 2, 0x6677)));

            string[][] rows = Auto_Download();

            Assert.Equal(new[] { "127.0.0.1", "Completed.", "NA." }, rows[0]);
            Assert.Equal(new[] { "127.0.0.254", "NA", "Completed." }, rows[1]);
            // .1 gets .254 as its lower neighbour (blocks 3, 4, 8) ...
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44 }, Stub("127.0.0.1").Block(3));
            Assert.Equal(new byte[] { 0x66, 0x77 }, Stub("127.0.0.1").Block(4));
            Assert.Equal(new byte[] { 0x55 }, Stub("127.0.0.1").Block(8));
            // ... and .254 gets .1 as its upper neighbour (blocks 5, 6, 9).
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56 }, Stub("127.0.0.254").Block(5));
            Assert.Equal(new byte[] { 0x78, 0x9A, 0xBC, 0xDE }, Stub("127.0.0.254").Block(6));
            // OD 0x10's two-byte 0x0102 arrives as 01 02.
            Assert.Equal(new byte[] { 0x01, 0x02 }, Stub("127.0.0.254").Block(9));
        }
    }
}
