/*
 * Drives the network dialogs (discovery, lifetime list, firmware update) through the main window
 * against the in-process NodeStubHost, which answers for three nodes in the 127.0.0 segment. xUnit
 * builds a new instance for each test, so the constructor starts the stub and Dispose closes any
 * dialog still open and stops it. The helpers run every control access through Ui on the UI
 * thread. They open forms from the menu, wait for a search to list a segment, pick nodes by their
 * grid labels, type into address boxes and answer the modal open-file dialog from a second thread.
 * Assertions check label colours, message texts, the images the stub recorded and the stub's log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NodeStub;
using Xunit;

namespace LDProgrammer.Tests
{
    /// <summary>
    /// The network tools (frmDiscovery, frmLifeTimeLite, frmFirmwareUpdate) against the node
    /// stand-in in this process. The search goes to App.config's BroadcastAddress, where the
    /// stand-in passes it to every node; the PC is 127.0.0.1.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// Node numbers 3, 4 and 5 are the last octets here; they are also the label texts that
        /// Node looks up, and the count of 3 that each search waits for.
        /// </summary>
        static readonly string[] nodes = { "127.0.0.3", "127.0.0.4", "127.0.0.5" };
        /// <summary>
        /// A separate writer for each test; the firmware test reads it under lock (log) to pick out
        /// the block lines for one node.
        /// </summary>
        readonly StringWriter log = new StringWriter();
        /// <summary>
        /// Static, so it is shared by every test instance: Open adds to it, Close removes from it,
        /// and Dispose closes whatever is left.
        /// </summary>
        static readonly List<Form> opened = new List<Form>();

        public NetworkTests()
        {
            // Runs before every test, so a test that re-addresses nodes does not change what the
            // next test finds.
            NodeStubHost.Start(nodes, "127.0.0.1");
            // Set after Start; the cancel test swaps in a Gate in its place.
            NodeStubHost.Log = log;
        }

        public void Dispose()
        {
            // a failed test leaves its dialog open: close it so its UDP port is free again
            foreach (Form f in opened.ToList())
            {
                // Loops over a ToList copy because Close removes each form from opened while the
                // loop runs.
                Close(f);
            }
            opened.Clear();
            NodeStubHost.Log = null;
            NodeStubHost.Stop();
        }

        /// <summary>
        /// Opens the form from its main window menu.
        /// </summary>
        static T Open<T>(string handler) where T : Form
        {
            // Ui.Menu invokes the named main-window menu handler; the form is recorded before any
            // assertion can fail, so Dispose can still close it.
            T form = Ui.Menu<T>(handler);
            opened.Add(form);
            return form;
        }

        static void Close(Form f)
        {
            // Forms belong to the UI thread, so Close is marshalled there through Ui.Run.
            Ui.Run(() => f.Close());
            opened.Remove(f);
        }

        /// <summary>
        /// Clicks the form's search button and, once all of the segment's nodes answered, selects it.
        /// </summary>
        static void Search(Form f, string combo, string segment, int nodes)
        {
            // The combo box is looked up once on the UI thread, then polled inside the wait
            // condition below.
            ComboBox box = Ui.Run(() => Ui.Get<ComboBox>(f, combo));
            Ui.Run(() => Ui.Click(f, "btn_Discovery_Click"));
            // Waiting for the exact node count as well as the combo entry keeps later replies from
            // arriving after the selection. On failure the message lists each segment with its
            // node numbers, for example "127.0.0.xx:3/4/5".
            Assert.True(Ui.Wait(() => box.Items.Contains(segment) && CNetworkState.node_list[segment].Count == nodes), segment + " not found; " + string.Join(",", CNetworkState.node_list.Select(k => k.Key + ":" + string.Join("/", k.Value))));
            // Selects by index only after the wait, once the entry is known to be present.
            Ui.Run(() => box.SelectedIndex = box.Items.IndexOf(segment));
        }

        /// <summary>
        /// The label of node n in the form's node grid.
        /// </summary>
        static Label Node(Form f, int n)
        {
            // Finds the label whose text is the node number, for example "5" for node 5, inside
            // groupBox2; First throws if no such label exists.
            return Ui.Run(() => Ui.Get<GroupBox>(f, "groupBox2").Controls.OfType<Label>().First(l => l.Text == n.ToString()));
        }

        static Color Colour(Form f, int n)
        {
            Label l = Node(f, n);
            // The colour is read on the UI thread; the tests expect CornflowerBlue for found
            // nodes, LimeGreen or Lime for written ones and Red for nodes that were not updated.
            return Ui.Run(() => l.BackColor);
        }

        static uctlIPaddress Ip(Form f, string name)
        {
            // Not wrapped in Ui.Run, so callers have to call it from inside Ui.Run.
            return Ui.Get<uctlIPaddress>(f, name);
        }

        /// <summary>
        /// The address typed into the fields of the box that a user can type into ("-" stands
        /// for a fixed field); the fixed fields keep what the form shows.
        /// </summary>
        static void Type(Form f, string name, string address)
        {
            // Takes the TextBoxes in Controls order as the four octets; the address must have four
            // parts, or parts[i] throws.
            TextBox[] fields = Ip(f, name).Controls.OfType<TextBox>().ToArray();
            string[] parts = address.Split('.');
            for (int i = 0; i < 4; i++)
            {
                // A "-" is skipped only because its field is read-only, so the "-" positions must
                // match the box's fixed fields. For example, "-.255.0.0" in a mask box whose first
                // field shows 255 gives 255.255.0.0.
                if (!fields[i].ReadOnly) fields[i].Text = parts[i];
            }
        }

        /// <summary>
        /// Clicks a file button and answers its open-file dialog with the path.
        /// </summary>
        static void Choose_File(Form f, string handler, string path)
        {
            // The open-file dialog is modal and holds the UI thread inside Ui.Click, so a second
            // thread polls through Ui.Wait until a visible DialogForm appears, fills its name box
            // and clicks Open.
            Thread answer = new Thread(() => Ui.Wait(() =>
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "DialogForm" && x.Visible);
                if (d == null) return false;
                // The exact type test leaves out derived combo boxes, and ordering by Top takes
                // the highest one, which this helper treats as the file name box.
                d.Controls.Cast<Control>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = path;
                d.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                return true;
            }));
            // Started before the click so that it is already polling when the dialog blocks; Join
            // returns once the dialog has been answered.
            answer.Start();
            Ui.Run(() => Ui.Click(f, handler));
            answer.Join();
        }

        static string Image(byte[] data)
        {
            // A new folder for each image keeps several images in one test from overwriting each
            // other.
            string path = Path.Combine(Ui.NewFolder(), "fw.bin");
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// size bytes of a counting pattern with the text at offset 100.
        /// </summary>
        static byte[] Image_With(byte[] signature, int size)
        {
            // Each byte is i*7 truncated to 8 bits, for example i=40 gives 280, which wraps to 24.
            // Size must be at least 100 plus the signature length, or Array.Copy throws.
            byte[] data = Enumerable.Range(0, size).Select(i => (byte)(i * 7)).ToArray();
            Array.Copy(signature, 0, data, 100, signature.Length);
            return data;
        }

        static bool Said(int from, string text)
        {
            // Skip(from) looks only at messages shown after the count the caller took, so an
            // earlier identical message cannot satisfy the wait.
            return Ui.Run(() => Ui.Messages.Skip(from).Any(m => m.Contains(text)));
        }

        [Fact]
        public void Discovery_Shows_Mask_And_Gateway_Writes_Two_Nodes_And_Finds_Them_After_The_Reset()
        {
            frmDiscovery f = Open<frmDiscovery>("discoveryToolStripMenuItem_Click");
            Search(f, "comboBox_Network", "127.0.0.xx", 3);
            Assert.Equal("255.255.255.0", Ui.Run(() => Ip(f, "uctr_submask").Get_IP_Address()));
            Assert.Equal("127.0.0.1", Ui.Run(() => Ip(f, "uctlr_gateway").Get_IP_Address()));
            // CornflowerBlue marks a node that the search found.
            Assert.Equal(Color.CornflowerBlue, Colour(f, 3));

            // node 5 is taken out of the selection
            Label five = Node(f, 5);
            // The click handler is invoked directly, with node 5's label as the sender.
            Ui.Run(() => Ui.Call(f, "label225_Click", five, EventArgs.Empty));
            Ui.Run(() =>
            {
                // The fourth IP field is fixed, so nodes 3 and 4 keep their numbers in the new
                // segment 127.0.1.
                Type(f, "uctIP_After", "127.0.1.-");
                Type(f, "uctMask_After", "-.255.0.0");
                Type(f, "uctGateway_After", "127.0.1.1");
            });
            int said = Ui.Messages.Count;
            // Queues Yes as the answer to the write confirmation prompt.
            Ui.Reply(DialogResult.Yes);
            Ui.Run(() => Ui.Click(f, "button_Write_Click"));
            Assert.True(Ui.Wait(() => Said(said, "Write Completed")), string.Join("|", Ui.Messages));
            Assert.Equal(Color.LimeGreen, Colour(f, 3));
            Assert.Equal(Color.LimeGreen, Colour(f, 4));

            // the reset applies the new address, mask and gateway; node 5 stays
            Assert.True(Ui.Wait(() => NodeStubHost.Node("127.0.1.4") != null && NodeStubHost.Node("127.0.1.3") != null));
            Assert.Equal("255.255.0.0", NodeStubHost.Node("127.0.1.3").Mask.ToString());
            Assert.Equal("127.0.1.1", NodeStubHost.Node("127.0.1.3").Gateway.ToString());
            Assert.NotNull(NodeStubHost.Node("127.0.0.5"));

            // Only two nodes answer in the new segment, because node 5 was left out of the write.
            Search(f, "comboBox_Network", "127.0.1.xx", 2);
            Assert.Equal("255.255.0.0", Ui.Run(() => Ip(f, "uctr_submask").Get_IP_Address()));
            Assert.Equal("127.0.1.1", Ui.Run(() => Ip(f, "uctlr_gateway").Get_IP_Address()));
            // node_list maps each segment label to node numbers; node 5 stays under the old
            // segment.
            Assert.Equal(new[] { 3, 4 }, CNetworkState.node_list["127.0.1.xx"].OrderBy(n => n));
            Assert.Equal(new[] { 5 }, CNetworkState.node_list["127.0.0.xx"]);
            Close(f);
        }

        [Fact]
        public void Discovery_Refuses_A_Mask_With_A_Gap()
        {
            frmDiscovery f = Open<frmDiscovery>("discoveryToolStripMenuItem_Click");
            Search(f, "comboBox_Network", "127.0.0.xx", 3);
            Ui.Run(() =>
            {
                Type(f, "uctIP_After", "127.0.1.-");
                Type(f, "uctMask_After", "-.0.255.0");
                Type(f, "uctGateway_After", "127.0.1.1");
            });
            int said = Ui.Messages.Count;
            Ui.Run(() => Ui.Click(f, "button_Write_Click"));
            Assert.True(Ui.Wait(() => Said(said, "You entered an invalid subnet mask")));
            // No confirmation prompt appears, so no Ui.Reply is queued for it.
            Assert.False(Said(said, "Do you really want"));
            // Nodes keep their found colour because nothing was written.
            Assert.Equal(Color.CornflowerBlue, Colour(f, 3));
            Close(f);
        }

        [Fact]
        public void Discovery_Information_Lists_The_Found_Nodes()
        {
            frmDiscovery f = Open<frmDiscovery>("discoveryToolStripMenuItem_Click");
            Search(f, "comboBox_Network", "127.0.0.xx", 3);
            frmLifeTimeLite lite = null;
            // Registers a callback that captures the lifetime form when it opens.
            Ui.Answer<frmLifeTimeLite>(x => lite = x);
            // Posted with BeginInvoke so the test thread does not wait for the click handler to
            // return.
            Ui.App.BeginInvoke(new Action(() => Ui.Click(f, "button1_Click")));
            Assert.True(Ui.Wait(() => lite != null));
            ListView list = Ui.Run(() => Ui.Get<ListView>(lite, "listView1"));
            // Waits until all three rows are listed and each shows Connected.
            Assert.True(Ui.Wait(() => list.Items.Count == 3 && list.Items.Cast<ListViewItem>().All(i => i.SubItems[0].Text == "Connected")));
            // Node 4's row is found by the address column, and all its sub-item texts are
            // collected.
            string[] row = Ui.Run(() => list.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "127.0.0.4").SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
            // no logic; lifetime 1500/150 and 3000/150 %; serial, versions and MAC of node 4
            Assert.Equal(new[] { "Connected", "127.0.0.4", "-", "-", "010%", "020%", "10000004", "0102", "0201", "0105", "02-00-7F-00-00-04" }, row);
            Close(lite);
            Close(f);
        }

        [Fact]
        public void Firmware_Update_Sends_The_Image_In_Numbered_Blocks_To_Two_Nodes()
        {
            frmFirmwareUpdate f = Open<frmFirmwareUpdate>("firmwareUpdateToolStripMenuItem_Click");
            Search(f, "comboBox_iplist", "127.0.0.xx", 3);
            Label five = Node(f, 5);
            // Leaves node 5 out, so only nodes 3 and 4 receive the image.
            Ui.Run(() => Ui.Call(f, "label254_Click", five, EventArgs.Empty));
            // 1300 bytes: blocks 1 and 2 of 512, block 3 of 276
            byte[] image = Image_With(Encoding.ASCII.GetBytes("IB-E01"), 1300);
            string path = Image(image);
            Choose_File(f, "button_nxp_file_Click", path);
            Assert.Equal(path, Ui.Run(() => Ui.Get<TextBox>(f, "textBox_nxp").Text));
            // the bar after each report of the worker
            List<int> bar = new List<int>();
            Ui.Run(() =>
            {
                ProgressBar p = Ui.Get<ProgressBar>(f, "progressBar1");
                // Subscribed after the form's own handler, so it runs second and records the value
                // that handler just set.
                Ui.Get<BackgroundWorker>(f, "backgroundWorker1").ProgressChanged += (s, e) => bar.Add(p.Value);
            });

            int said = Ui.Messages.Count;
            Ui.Reply(DialogResult.OK);
            Ui.Run(() => Ui.Click(f, "button_nxp_uppdate_Click"));
            // Allows 20 s for both transfers; on failure all messages are shown.
            Assert.True(Ui.Wait(() => Said(said, "Firmware Update Completed."), 20000), string.Join("|", Ui.Messages));
            Assert.Equal(Color.Lime, Colour(f, 3));
            Assert.Equal(Color.Lime, Colour(f, 4));
            // Firmware(1) holds the image the stub received through the main update; the R8C test
            // reads Firmware(2).
            Assert.Equal(image, NodeStubHost.Node("127.0.0.3").Firmware(1));
            Assert.Equal(image, NodeStubHost.Node("127.0.0.4").Firmware(1));
            Assert.Null(NodeStubHost.Node("127.0.0.5").Firmware(1));
            string text;
            lock (log) text = log.ToString();
            // Keeps only the log lines for node 3's 0x53 command, one for each block.
            string[] blocks = text.Split('\n').Where(l => l.Contains("[127.0.0.3] tcp 0x53")).ToArray();
            // the stand-in takes only the next block number; 2 bytes of number + data
            Assert.Equal(new[] { "len 514 -> status 0", "len 514 -> status 0", "len 278 -> status 0" }, blocks.Select(l => l.Substring(l.IndexOf("len "), 19)));
            // blocks 1 to 3, then full, for each node
            Assert.Equal(new[] { 100, 200, 300, 300, 100, 200, 300, 300 }, bar);
            // Once the update is done, the button text is back to Update.
            Assert.Equal("Update", Ui.Run(() => Ui.Get<Button>(f, "button_nxp_uppdate").Text));

            // a new search lists only the segment that answers now
            NodeStubHost.Start(new[] { "127.0.1.3" }, "127.0.0.1");
            Search(f, "comboBox_iplist", "127.0.1.xx", 1);
            // The old segment is no longer listed after this search.
            Assert.Equal(new object[] { "127.0.1.xx" }, Ui.Run(() => Ui.Get<ComboBox>(f, "comboBox_iplist").Items.Cast<object>().ToArray()));
            Close(f);
        }

        [Fact]
        public void Firmware_Update_R8C_Updates_The_Nodes_After_The_Transfer()
        {
            frmFirmwareUpdate f = Open<frmFirmwareUpdate>("firmwareUpdateToolStripMenuItem_Click");
            Search(f, "comboBox_iplist", "127.0.0.xx", 3);
            Ui.Run(() => Ui.Call(f, "label254_Click", Node(f, 5), EventArgs.Empty));
            // R8C signature bytes, which the R8C file button accepts.
            byte[] image = Image_With(new byte[] { 0x52, 0xFF, 0xC6, 0x38, 0xFF, 0xC6, 0x43 }, 700);
            Choose_File(f, "button_r8_file_Click", Image(image));
            int said = Ui.Messages.Count;
            Ui.Reply(DialogResult.OK);
            Ui.Run(() => Ui.Click(f, "button_r8_update_Click"));
            // every node gets its image first, then the update, then the code's own 90 s wait
            Assert.True(Ui.Wait(() => Said(said, "Do not turn off"), 20000), string.Join("|", Ui.Messages));
            Assert.Equal(Color.Lime, Colour(f, 3));
            Assert.Equal(Color.Lime, Colour(f, 4));
            // Waits for node 4's image to be recorded before comparing images.
            Assert.True(Ui.Wait(() => NodeStubHost.Node("127.0.0.4").Firmware(2) != null));
            Assert.Equal(image, NodeStubHost.Node("127.0.0.3").Firmware(2));
            Assert.Equal(image, NodeStubHost.Node("127.0.0.4").Firmware(2));
            Assert.Null(NodeStubHost.Node("127.0.0.5").Firmware(2));
            // A 120 s limit covers the 90 s wait that comes after the transfer.
            Assert.True(Ui.Wait(() => Said(said, "Firmware Update Completed."), 120000), string.Join("|", Ui.Messages));
            Close(f);
        }

        /// <summary>
        /// The stand-in's log, which holds the first reply that names the text until Open is set.
        /// </summary>
        class Gate : StringWriter
        {
            /// <summary>
            /// Text that marks the log line to hold.
            /// </summary>
            readonly string text;
            public readonly ManualResetEvent Reached = new ManualResetEvent(false);
            public readonly ManualResetEvent Open = new ManualResetEvent(false);

            public Gate(string text)
            {
                this.text = text;
            }

            /// <summary>
            /// Every line is still written; only the first match sets Reached and blocks the
            /// writing thread, for up to 2 s, until Open is set. WaitOne(0) checks Reached without
            /// blocking, so later matches pass straight through.
            /// </summary>
            public override void WriteLine(string line)
            {
                base.WriteLine(line);
                if (line.Contains(text) && !Reached.WaitOne(0))
                {
                    Reached.Set();
                    Open.WaitOne(2000);
                }
            }
        }

        [Fact]
        public void Firmware_Update_Cancel_Stops_Before_The_Next_Node()
        {
            frmFirmwareUpdate f = Open<frmFirmwareUpdate>("firmwareUpdateToolStripMenuItem_Click");
            Search(f, "comboBox_iplist", "127.0.0.xx", 3);
            byte[] image = Image_With(Encoding.ASCII.GetBytes("IB-E01"), 1300);
            Choose_File(f, "button_nxp_file_Click", Image(image));
            // node 3's reply to its first block waits until the cancel was answered
            Gate gate = new Gate("[127.0.0.3] tcp 0x53");
            NodeStubHost.Log = gate;
            int said = Ui.Messages.Count;
            Ui.Reply(DialogResult.OK);
            Ui.Run(() => Ui.Click(f, "button_nxp_uppdate_Click"));
            // Fails if node 3's first block reply is not reached within 5 s.
            Assert.True(gate.Reached.WaitOne(5000));
            // While the transfer runs, the same button reads Cancel.
            Assert.Equal("Cancel", Ui.Run(() => Ui.Get<Button>(f, "button_nxp_uppdate").Text));
            // Queues Yes for the cancel confirmation, and the second click below sends the cancel.
            Ui.Reply(DialogResult.Yes);
            Ui.Run(() => Ui.Click(f, "button_nxp_uppdate_Click"));
            // Releases node 3's held reply so its transfer can finish.
            gate.Open.Set();
            Assert.True(Ui.Wait(() => Said(said, "Firmware Update Completed.")), string.Join("|", Ui.Messages));
            // the node being written finishes; the others are not contacted
            Assert.Equal(Color.Lime, Colour(f, 3));
            Assert.Equal(image, NodeStubHost.Node("127.0.0.3").Firmware(1));
            // Red marks nodes that were never updated.
            Assert.Equal(Color.Red, Colour(f, 4));
            Assert.Equal(Color.Red, Colour(f, 5));
            Assert.Null(NodeStubHost.Node("127.0.0.4").Firmware(1));
            Assert.Null(NodeStubHost.Node("127.0.0.5").Firmware(1));
            Close(f);
        }

        [Fact]
        public void Firmware_Files_Without_Their_Signature_Are_Refused()
        {
            frmFirmwareUpdate f = Open<frmFirmwareUpdate>("firmwareUpdateToolStripMenuItem_Click");
            byte[] r8c = { 0x52, 0xFF, 0xC6, 0x38, 0xFF, 0xC6, 0x43 };
            // the main image text in an R8C file, and the R8C bytes in a main image, do not count
            int said = Ui.Messages.Count;
            // The R8C bytes inside a main image file get it refused, so the text box stays empty.
            Choose_File(f, "button_nxp_file_Click", Image(Image_With(r8c, 600)));
            Assert.True(Ui.Wait(() => Said(said, "The selected file is not supported.")));
            Assert.Equal("", Ui.Run(() => Ui.Get<TextBox>(f, "textBox_nxp").Text));

            said = Ui.Messages.Count;
            Choose_File(f, "button_r8_file_Click", Image(Image_With(Encoding.ASCII.GetBytes("IB-E01"), 600)));
            Assert.True(Ui.Wait(() => Said(said, "The selected file is not supported.")));
            Assert.Equal("", Ui.Run(() => Ui.Get<TextBox>(f, "textBox_r8").Text));

            // the R8C bytes after a partial match (52 FF) are found
            byte[] data = Image_With(r8c, 600);
            // 52 FF at offsets 90 and 91 is followed by the counting byte at 92, which is 92*7 mod
            // 256 = 132, so the match breaks there and the search has to go on to offset 100.
            data[90] = 0x52;
            data[91] = 0xFF;
            string path = Image(data);
            Choose_File(f, "button_r8_file_Click", path);
            Assert.Equal(path, Ui.Run(() => Ui.Get<TextBox>(f, "textBox_r8").Text));

            // a first byte (52) too near the end for the rest is not a match
            data = Image_With(new byte[0], 600);
            // Offset 597 leaves only two bytes after it, too few for the remaining six signature
            // bytes.
            data[597] = 0x52;
            said = Ui.Messages.Count;
            Choose_File(f, "button_r8_file_Click", Image(data));
            Assert.True(Ui.Wait(() => Said(said, "The selected file is not supported.")));
            // A refused file leaves the previously chosen path in the text box.
            Assert.Equal(path, Ui.Run(() => Ui.Get<TextBox>(f, "textBox_r8").Text));
            Close(f);
        }
    }
}
