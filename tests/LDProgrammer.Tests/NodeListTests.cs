using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LDProgrammer.Tests
{
    public class NodeListTests
    {
        /// <summary>
        /// Two nodes added in the node list with a logic, one with a number, a choice and a bit
        /// field edited; an invalid address refused; saved and reopened with the project. The other
        /// node went through its rows unedited and keeps its defaults, bit fields together.
        /// </summary>
        [Fact]
        public void Add_Edit_Save_Reopen()
        {
            // A project with a logic but no editor open: closing an editor on Mono breaks the main
            // window for the project's reopening (frmLD_FormClosed's Invoke).
            string folder = Ui.NewFolder();
            Ui.Run(() => { Ui.App.New_Project(folder); Ui.App.share.ld_list.Add("MAIN", new clsLDData("MAIN")); });
            frmNodeList f = Ui.Menu<frmNodeList>("nodeListToolStripMenuItem_Click");
            Ui.Run(() =>
            {
                Add(f, "127.0.0.2", "MAIN");
                Control[] rows = Ui.Get<Panel>(f, "panel_Param").Controls.Cast<Control>().ToArray();
                rows.First(r => r.Name == "03-01").Controls.OfType<excombobox>().Single().SelectedItem = "FS";
                rows.OfType<UCtrGridRowcombo>().Single(r => r.Name == "03-02" && r.LSB == 1).comboBox_Value.SelectedItem = "4.0sec";
                rows.OfType<UCtrGridRow>().Single(r => r.Name == "03-04").textBox_Value.Text = "7";
                Add(f, "127.0.0.3", "NA");
            });
            // The message box is closed by Ui's timer.
            Ui.Run(() => Add(f, "127.0.0.256", "MAIN"));
            Ui.Run(() => Ui.Click(f, "button_Close_Click"));
            Assert.Contains(Ui.Messages, m => m.Contains("Invalid IP address."));

            Ui.Run(() => { Ui.App.Save_Project(); Ui.App.Open_Project(folder); });
            SortedDictionary<int, clsNodeProperty> nodes = Ui.App.share.network_list.Single(n => n.Key == "127.0.0").Value;
            Assert.Equal(new[] { "127.0.0.2 MAIN", "127.0.0.3 NA" }, nodes.Values.Select(n => n.IP_Address + " " + n.LogicName));
            Assert.Equal("01-01=0,03-01=2,03-02=14,03-03=0,03-04=7,03-05=0,03-06=0,03-07=0,03-08=12,03-09=5,03-21=1,03-22=6,03-23=0,03-24=2,03-25=0,03-26=0,03-27=0,03-28=12,03-29=5,16-01=0,30-01=0,30-02=0", Values(nodes[2]));
            Assert.Equal("01-01=0,03-01=1,03-02=6,03-03=0,03-04=2,03-05=0,03-06=0,03-07=0,03-08=12,03-09=5,03-21=1,03-22=6,03-23=0,03-24=2,03-25=0,03-26=0,03-27=0,03-28=12,03-29=5,16-01=0,30-01=0,30-02=0", Values(nodes[3]));
        }

        static void Add(frmNodeList f, string ip, string logic)
        {
            Ui.Get<TextBox>(f, "textBox_IP").Text = ip;
            Ui.Get<ComboBox>(f, "comboBox_Logic").SelectedItem = logic;
            Ui.Click(f, "button_Add_Click");
        }

        static string Values(clsNodeProperty n)
        {
            return string.Join(",", n.param.Select(p => p.Key + "=" + p.Value.value));
        }
    }
}
