using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LDProgrammer.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// A new project with one new logic, opened in its editor as the main window opens it.
        /// </summary>
        internal static frmLD New_Logic(string name)
        {
            string dir = Ui.NewFolder();
            Ui.Run(() => Ui.App.New_Project(dir));
            Ui.Answer<frmInformation>(f =>
            {
                DataGridView grid = Ui.Get<DataGridView>(f, "dataGrid_Info");
                grid[1, 0].Value = name;
                grid[1, 1].Value = "tester";
                Ui.Click(f, "button_ok_Click");
            });
            Ui.Run(() => Ui.Click(Ui.App, "newLogicToolStripMenuItem_Click"));
            return Ui.Run(() => Ui.App.share.ld_list[name].frmld);
        }

        /// <summary>
        /// Enter on the selected cell, then the operands typed into frmCommandInput.
        /// </summary>
        internal static void Input(frmLD f, string func, string arg1, string arg2 = "")
        {
            Ui.Answer<frmCommandInput>(c =>
            {
                if (func != null) Ui.Get<ComboBox>(c, "comboBox_Func").Text = func;
                Ui.Get<TextBox>(c, "textBox_Arg1").Text = arg1;
                Ui.Get<TextBox>(c, "textBox_Arg2").Text = arg2;
                Ui.Click(c, "button1_Click");
            });
            CBlock b = Ui.Run(() => Ui.Get<CBlock>(f, "now_select_block"));
            Ui.Key(f, Keys.Return);
            Assert.True(Ui.Wait(() => b.label == arg1), "entry of " + arg1 + " " + string.Join("|", Ui.Messages));
        }

        [Fact]
        public void Draw_Build()
        {
            frmLD f = New_Logic("MAIN");
            Ui.Key(f, Keys.F5);
            Input(f, null, "X0");
            for (int i = 1; i < 9; i++)
            {
                Ui.Key(f, Keys.F11);
                Ui.Key(f, Keys.Right);
            }
            Ui.Key(f, Keys.F9);
            Input(f, null, "Y0");
            Ui.Key(f, Keys.F4);
            string bin = Path.Combine(frmMain.FilePass, "Logic", "MAIN.bin");
            Console.WriteLine(string.Join("|", Ui.Messages));
            Assert.True(File.Exists(bin));
            Console.WriteLine(BitConverter.ToString(File.ReadAllBytes(bin)));
        }
    }
}
