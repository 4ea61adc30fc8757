using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace LDProgrammer.Tests
{
    /// <summary>
    /// The offline jobs: project, logic, drawing, comments, editing, build, search and save, each
    /// through the main window and the editor as the program joins them.
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// A new project with one new logic, opened in its editor by File > New Logic.
        /// </summary>
        internal static frmLD New_Logic(string name)
        {
            string dir = Ui.NewFolder();
            Ui.Run(() => Ui.App.New_Project(dir));
            Ui.Answer<frmInformation>(f => Information_OK(f, name));
            Ui.Run(() => Ui.Click(Ui.App, "newLogicToolStripMenuItem_Click"));
            return Ui.Run(() => Ui.App.share.ld_list[name].frmld);
        }

        static void Information_OK(frmInformation f, string name)
        {
            Type(f, 1, "tester");
            Rename(f, name);
        }

        /// <summary>
        /// The name alone typed, then OK, as when an import or a load renames a logic.
        /// </summary>
        internal static void Rename(frmInformation f, string name)
        {
            Type(f, 0, name);
            Ui.Click(f, "button_ok_Click");
        }

        /// <summary>
        /// Text typed into a value cell of frmInformation's grid through its editing control.
        /// </summary>
        static void Type(frmInformation f, int row, string text)
        {
            DataGridView grid = Ui.Get<DataGridView>(f, "dataGrid_Info");
            grid.CurrentCell = grid[1, row];
            if (!grid.BeginEdit(true))
            {
                // The cell takes no typing: the dialog is cancelled, and the test fails on its
                // result instead of waiting for it.
                Ui.Click(f, "button_cancel_Click");
                return;
            }
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        /// <summary>
        /// A key pressed through the X server as a user presses it on the focused editor, the
        /// modifier (xdotool's "ctrl", "shift") held first, then the wait until the editor moved
        /// its selection.
        /// </summary>
        internal static void Press(frmLD f, string key, string modifier = null)
        {
            Func<string> where = () => string.Join("/", new[] { "now_select_block", "shift_select_block" }.Select(n => Ui.Get<CBlock>(f, n)).Select(b => b == null ? "" : b.Row + "," + b.Colum));
            string before = Ui.Run(where);
            Ui.X(modifier == null ? "key " + key : "keydown " + modifier + " sleep 0.1 key " + key + " keyup " + modifier);
            Assert.True(Ui.Wait(() => where() != before), key + " from " + before);
            // The editor drops keys that come within 20 ms of the previous one.
            System.Threading.Thread.Sleep(40);
        }

        /// <summary>
        /// Down through the X server once the menu is open; the item lit, the selected cell kept,
        /// then Escape until the menu is gone.
        /// </summary>
        static void Menu_Down(frmLD f, Func<bool> open, Func<bool> lit)
        {
            Assert.True(Ui.Wait(open), "menu open");
            CBlock before = Selected(f);
            Ui.X("key Down");
            Assert.True(Ui.Wait(lit), "item lit");
            Assert.Same(before, Selected(f));
            Ui.X("key Escape sleep 0.2 key Escape");
            Assert.True(Ui.Wait(() => !open()));
        }

        /// <summary>
        /// Enter on the selected cell, then the operands typed into frmCommandInput.
        /// </summary>
        internal static void Input(frmLD f, string func, string arg1, string arg2 = "", string comment = null)
        {
            Ui.Answer<frmCommandInput>(c =>
            {
                if (func != null) Ui.Get<ComboBox>(c, "comboBox_Func").Text = func;
                Ui.Get<TextBox>(c, "textBox_Arg1").Text = arg1;
                Ui.Get<TextBox>(c, "textBox_Arg2").Text = arg2;
                if (comment != null)
                {
                    DataGridView grid = Ui.Get<DataGridView>(c, "dataGridView1");
                    Ui.Get<ComboBox>(c, "comboBox_Format").Text = arg1.Substring(0, 1);
                    int address = Convert.ToInt32(arg1.Substring(1));
                    grid[2, address].Value = comment;
                    Ui.Call(c, "dataGridView1_CellEndEdit", grid, new DataGridViewCellEventArgs(2, address));
                }
                Ui.Click(c, "button1_Click");
            });
            CBlock b = Selected(f);
            Ui.Key(f, Keys.Return);
            Assert.True(Ui.Wait(() => b.label == arg1), "entry of " + arg1 + ": " + string.Join("|", Ui.Messages));
        }

        /// <summary>
        /// The same through advanced mode: one mnemonic line in frmAdvanceMode.
        /// </summary>
        static void Advanced(frmLD f, string line)
        {
            Ui.Answer<frmAdvanceMode>(a =>
            {
                Ui.Get<TextBox>(a, "textBox1").Text = line;
                Ui.Call(a, "frmAdvanceMode_KeyDown", a, new KeyEventArgs(Keys.Return));
            });
            CBlock b = Selected(f);
            Ui.Key(f, Keys.Return);
            Assert.True(Ui.Wait(() => b.label == line.Split(' ')[1]), "entry of " + line + ": " + string.Join("|", Ui.Messages));
        }

        static CBlock Selected(frmLD f)
        {
            return Ui.Run(() => Ui.Get<CBlock>(f, "now_select_block"));
        }

        static CBlock Cell(frmLD f, int row, int col)
        {
            return Ui.Run(() => f.project[row].block_list[col]);
        }

        internal static void Line_To_Out(frmLD f)
        {
            while (Selected(f).Colum < 9)
            {
                Ui.Key(f, Keys.F11);
            }
        }

        /// <summary>
        /// A click on a cell that is not selected, through the X server, as a user picks the cell
        /// to work on; it also gives the ladder the keyboard focus, which Mono leaves nowhere after
        /// a dialog.
        /// </summary>
        internal static void Click_Cell(frmLD f, int row, int col)
        {
            CBlock b = Cell(f, row, col);
            // scrolled to, as the user would with the scroll bars
            Ui.Run(() => f.panel.ScrollControlIntoView(b));
            // apart from the last click by more than the double-click time, which opens the cell
            System.Threading.Thread.Sleep(600);
            Ui.Click_Middle(b);
            Assert.True(Ui.Wait(() => Ui.Get<CBlock>(f, "now_select_block") == b && f.ContainsFocus), "click on " + row + "," + col);
        }

        /// <summary>
        /// LD X0 -> OUT Y0 on the first row.
        /// </summary>
        internal static void Simple_Rung(frmLD f)
        {
            Ui.Key(f, Keys.F5);
            Input(f, null, "X0");
            Line_To_Out(f);
            Ui.Key(f, Keys.F9);
            Input(f, null, "Y0");
        }

        static string Logic_Dir()
        {
            return Path.Combine(frmMain.FilePass, "Logic");
        }

        [Fact]
        public void Start_New_Logic_Properties()
        {
            Assert.True(Ui.Run(() => Ui.App.Visible && Ui.App.IsMdiContainer));
            frmLD f = New_Logic("MAIN");
            Assert.True(Directory.Exists(Logic_Dir()));
            Assert.Equal("MAIN", Ui.Run(() => f.Text));

            // A duplicate and then an invalid name are refused by frmInformation.
            Ui.Messages.Clear();
            Ui.Answer<frmInformation>(i =>
            {
                Information_OK(i, "MAIN");
                Information_OK(i, "BAD NAME");
                Ui.Click(i, "button_cancel_Click");
            });
            Ui.Run(() => Ui.Click(Ui.App, "newLogicToolStripMenuItem_Click"));
            Assert.Contains(Ui.Messages, m => m.Contains("already exsits"));
            Assert.Contains(Ui.Messages, m => m.Contains("Invalid name."));
            Assert.Equal(new[] { "MAIN" }, Ui.Run(() => Ui.App.share.ld_list.Keys.ToArray()));

            string shown = null;
            Ui.Answer<frmInformation>(i =>
            {
                DataGridView grid = Ui.Get<DataGridView>(i, "dataGrid_Info");
                shown = grid[1, 0].Value + "/" + grid[1, 1].Value + "/" + grid[1, 4].Value;
                grid.CurrentCell = grid[1, 0];
                Assert.False(grid.BeginEdit(true));
                Ui.Click(i, "button_cancel_Click");
            });
            Ui.Run(() => Ui.Click(Ui.App, "propertiesToolStripMenuItem_Click"));
            Assert.Equal("MAIN/tester/-", shown);
        }

        [Fact]
        public void Draw_And_Build()
        {
            frmLD f = New_Logic("MAIN");
            // An arrow moves the selected cell; the logic tree, once clicked, takes the arrows.
            Press(f, "Right");
            TreeView tree = Ui.Get<TreeView>(Ui.App, "treeView1");
            System.Drawing.Point p = Ui.Run(() => tree.PointToScreen(tree.Nodes[0].Bounds.Location + new System.Drawing.Size(5, 5)));
            Ui.X("mousemove " + p.X + " " + p.Y + " click 1");
            Assert.True(Ui.Wait(() => tree.Focused));
            Ui.X("key Down");
            Assert.True(Ui.Wait(() => tree.SelectedNode.Text == "MAIN"));
            Assert.Same(Cell(f, 0, 1), Selected(f));
            Click_Cell(f, 0, 0);
            // An open menu, the main menu opened by Alt+F or a cell's by a right click, takes
            // the arrows: Down lights its next item, and the selected cell stays.
            ToolStripMenuItem file = Ui.Get<ToolStripMenuItem>(Ui.App, "fileToolStripMenuItem");
            Ui.X("key alt+f");
            Menu_Down(f, () => file.DropDown.Visible, () => file.DropDownItems[1].Selected);
            CBlock cell = Cell(f, 0, 2);
            Ui.Click_Middle(cell, "click 3");
            Menu_Down(f, () => cell.ContextMenuStrip.Visible, () => cell.ContextMenuStrip.Items[0].Selected);
            // So do the row-number menu, and File opened by a click with the pointer then on the editor.
            Label row = Ui.Run(() => f.project[1].textbox_line);
            Ui.Click_Middle(row, "click 3");
            Menu_Down(f, () => row.ContextMenuStrip.Visible, () => row.ContextMenuStrip.Items[0].Selected);
            System.Drawing.Point h = Ui.Run(() => file.Owner.PointToScreen(file.Bounds.Location + new System.Drawing.Size(5, 5)));
            Ui.X("mousemove " + h.X + " " + h.Y + " click 1");
            Ui.Click_Middle(cell, "");
            Menu_Down(f, () => file.DropDown.Visible, () => file.DropDownItems[0].Selected);
            // A header left lit by Alt+F, Right and Escape keeps no arrows.
            Ui.X("key alt+f sleep 0.3 key Right sleep 0.3 key Escape");
            Click_Cell(f, 0, 0);
            Press(f, "Right");
            Click_Cell(f, 0, 0);

            // Row 0: LD X0, LDI X1, LDP X2, LDF X3 and a line drawn with Ctrl+Right -> OUT Y0;
            // row 1: an OR branch M0 under X0. Arrows and clicks go through the X server.
            Ui.Key(f, Keys.F5); Input(f, null, "X0");
            Ui.Key(f, Keys.F6); Input(f, null, "X1");
            Ui.Key(f, Keys.F7); Input(f, null, "X2");
            Ui.Key(f, Keys.F8); Input(f, null, "X3");
            Click_Cell(f, 0, 3);
            Press(f, "Right");
            while (Selected(f).Colum < 9)
            {
                Press(f, "Right", "ctrl");
            }
            Ui.Key(f, Keys.F9); Input(f, null, "Y0");
            Click_Cell(f, 1, 0);
            Ui.Key(f, Keys.F5 | Keys.Shift); Input(f, null, "M0");
            // Row 2: an FB compare and an FB action.
            Click_Cell(f, 2, 0);
            Ui.Key(f, Keys.F10); Input(f, "GT (>)", "D10", "K5");
            Line_To_Out(f);
            Ui.Key(f, Keys.F10); Input(f, "MOV", "K1", "D20");
            // Row 3 through advanced mode (F12).
            Ui.Key(f, Keys.F12);
            Click_Cell(f, 3, 0);
            Advanced(f, "LD X4");
            Line_To_Out(f);
            Advanced(f, "OUT Y1");
            Ui.Key(f, Keys.F12);
            // Row 4: X5 linked under X4 by Ctrl+Down from the cell right of X4.
            Click_Cell(f, 4, 0);
            Ui.Key(f, Keys.F5); Input(f, null, "X5");
            Click_Cell(f, 3, 1);
            Press(f, "Down", "ctrl");
            // Row 5: a line drawn and erased again.
            Press(f, "Down");
            Press(f, "Left");
            Press(f, "Right", "ctrl");
            Press(f, "Left", "ctrl");
            Assert.Equal(clsItemList.Func.Non, Cell(f, 5, 0).mode);

            Ui.Key(f, Keys.F4);
            Assert.Equal(new[] { "LD X0", "OR M0", "ANDI X1", "ANDP X2", "ANDF X3", "OUT Y0", "END_LINE", "GT (>) D10 K5", "MOV K1 D20", "END_LINE", "LD X4", "OR X5", "OUT Y1", "END_LINE", "END" },
                File.ReadAllLines(Path.Combine(Logic_Dir(), "temp")).Select(l => l.Trim()).ToArray());

            byte[] bin = File.ReadAllBytes(Path.Combine(Logic_Dir(), "MAIN.bin"));
            Assert.Equal(32 + 15 * 6, bin.Length);
            Assert.Equal(50, bin[4]);
            Assert.Equal((byte)bin.Skip(32).Sum(b => b), bin[5]);
            Assert.Equal(15, (bin[6] << 8) + bin[7]);
            Assert.Equal("MAIN", System.Text.Encoding.ASCII.GetString(bin, 8, 24).Trim());
            Assert.Equal(new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00, 0x00 }, bin.Skip(32).Take(6).ToArray());
            Assert.Equal(32 + 15 * 6, Ui.Run(() => Ui.App.share.ld_list["MAIN"].logic_size));
            // View Binary lists it three words a line, the last word too.
            frmDebugbinary view = Ui.Menu<frmDebugbinary>("binaryToolStripMenuItem_Click");
            string[] lines = Ui.Run(() => Ui.Get<RichTextBox>(view, "richTextBox1").Lines.Where(l => l != "").ToArray());
            Ui.Run(() => view.Close());
            Assert.Equal(21, lines.Length);
            Assert.Equal("    LD_main( 0x" + bin[120].ToString("X2") + bin[121].ToString("X2") + " );", lines.Last());

            // The backup zip holds the serialized logic.
            string zip = Path.Combine(Logic_Dir(), "backup", "MAIN");
            string tmp = Path.GetTempFileName();
            Assert.True(clsZip.Decompression(zip, tmp, ""));
            using (FileStream fs = File.OpenRead(tmp))
            {
                clsLDData ld = (clsLDData)new BinaryFormatter().Deserialize(fs);
                Assert.Equal("X0", ld.Logic_param[0].lien_parm[0].label);
            }
        }

        [Fact]
        public void Build_Error_Is_Listed_And_Selected()
        {
            frmLD f = New_Logic("MAIN");
            Simple_Rung(f);
            // A contact with no device on row 1.
            Click_Cell(f, 1, 0);
            Ui.Key(f, Keys.F5);
            Press(f, "Up");
            Ui.Key(f, Keys.F4);
            Assert.False(File.Exists(Path.Combine(Logic_Dir(), "MAIN.bin")));
            Assert.Equal(0, Ui.Run(() => Ui.App.share.ld_list["MAIN"].logic_size));
            frmBuildResult result = Ui.Run(() => Ui.Get<frmBuildResult>(f, "frmbuild"));
            ListView list = Ui.Get<ListView>(result, "listView1");
            // The contact's cell and the rest of its unfinished rung are listed.
            CBlock error = Cell(f, 1, 0);
            ListViewItem item = Ui.Run(() => list.Items.Cast<ListViewItem>().Single(i => i.Tag == error));
            Assert.Equal("LD", Ui.Run(() => item.SubItems[2].Text));
            Assert.True(Ui.Run(() => error.error_flag && !error.click_flag));
            Assert.False(Ui.Run(() => list.Items.Cast<ListViewItem>().Any(i => ((CBlock)i.Tag).Row == 0)));
            Ui.Run(() =>
            {
                item.Selected = true;
                Ui.Call(result, "listView1_Click", list, EventArgs.Empty);
            });
            Assert.True(Ui.Run(() => error.click_flag && !Cell(f, 0, 0).click_flag));
        }

        [Fact]
        public void Device_And_Rung_Comments()
        {
            frmLD f = New_Logic("MAIN");
            Ui.Key(f, Keys.F5);
            Input(f, null, "X0", comment: "start switch");
            Assert.Equal("start switch", Ui.Run(() => Ui.App.share.ld_list["MAIN"].Comment_X[0]));

            // View > Device Comment makes room for the comments in every cell.
            int height = Ui.Run(() => Cell(f, 0, 0).Height);
            Ui.Run(() => Ui.Click(Ui.App, "commentToolStripMenuItem_Click"));
            Assert.Equal(30, frmMain.comment_Hight);
            Assert.Equal(height + 30, Ui.Run(() => Cell(f, 0, 0).Height));
            Ui.Run(() => Ui.Click(Ui.App, "commentToolStripMenuItem_Click"));
            Assert.Equal(0, frmMain.comment_Hight);

            Label label = Ui.Run(() => f.project[0].lbl_Line_Comment);
            Ui.Answer<frmInputComment>(c =>
            {
                Ui.Get<TextBox>(c, "textBox_Comment").Text = "motor start";
                Ui.Click(c, "button_OK_Click");
            });
            Ui.Run(() => Ui.Call(f, "lbl_Line_Comment_DoubleClick", label, EventArgs.Empty));
            Assert.Equal("motor start", Ui.Run(() => label.Text));
        }

        [Fact]
        public void Rows_Cells_And_Undo()
        {
            frmLD f = New_Logic("MAIN");
            // X0 and X1 selected with Shift+Right, copied and pasted on row 1.
            Ui.Key(f, Keys.F5); Input(f, null, "X0");
            Ui.Key(f, Keys.F5); Input(f, null, "X1");
            Click_Cell(f, 0, 0);
            Press(f, "Right", "shift");
            // Ctrl's own key press, as the X server gives it, keeps the marks. Waited for, as Press
            // waits, since the editor drops a key that comes within 20 ms of the previous one.
            var copied = frmLD.copy_block;
            Ui.X("keydown Control_L sleep 0.1 key c keyup Control_L");
            Assert.True(Ui.Wait(() => frmLD.copy_block != copied), "Ctrl+C");
            System.Threading.Thread.Sleep(40);
            Press(f, "Down");
            Press(f, "Left");
            Ui.Key(f, Keys.V | Keys.Control);
            Assert.Equal("X0", Cell(f, 1, 0).label);
            Assert.Equal("X1", Cell(f, 1, 1).label);
            Ui.Key(f, Keys.Delete);
            Assert.Equal(clsItemList.Func.Non, Cell(f, 1, 0).mode);
            Ui.Run(() => Ui.Click(Ui.App, "UndotoolStripButton_Click"));
            Assert.Equal("X0", Cell(f, 1, 0).label);
            Ui.Key(f, Keys.X | Keys.Control);
            Assert.Equal(clsItemList.Func.Non, Cell(f, 1, 0).mode);
            Ui.Key(f, Keys.Z | Keys.Control);
            Assert.Equal("X0", Cell(f, 1, 0).label);

            // A row inserted above row 0 moves it down; deleting the new row moves it back.
            int rows = Ui.Run(() => f.project.Count);
            Press(f, "Up");
            Ui.Key(f, Keys.Insert | Keys.Shift);
            Assert.Equal(rows + 1, Ui.Run(() => f.project.Count));
            Assert.Equal("X0", Cell(f, 1, 0).label);
            Press(f, "Up");
            Ui.Key(f, Keys.Delete | Keys.Shift);
            Assert.Equal(rows, Ui.Run(() => f.project.Count));
            Assert.Equal("X0", Cell(f, 0, 0).label);

            // A build removes the empty rows; Ctrl+Z puts them back and keeps the entry before.
            Click_Cell(f, 0, 2);
            CBlock cell = Selected(f);
            Ui.Key(f, Keys.F5); Input(f, null, "X2");
            Ui.Key(f, Keys.F4);
            Assert.True(Ui.Run(() => f.project.Count) < rows);
            Ui.Key(f, Keys.Z | Keys.Control);
            Assert.Equal(rows, Ui.Run(() => f.project.Count));
            Assert.Equal("X2", cell.label);
        }

        [Fact]
        public void Search_Zoom_Hex_Preview()
        {
            frmLD f = New_Logic("MAIN");
            Simple_Rung(f);
            Click_Cell(f, 0, 8);
            Ui.Key(f, Keys.F | Keys.Control);
            frmsearch s = Ui.Run(() => Ui.App.frm_serach);
            Assert.True(frmsearch.show_flag);
            Assert.True(Ui.Run(() => s.Find("y0")));
            Assert.True(Ui.Run(() => Cell(f, 0, 9).click_flag && !Cell(f, 0, 8).click_flag));
            Ui.Run(() => s.Close());
            Assert.False(frmsearch.show_flag);

            // Ctrl+wheel over the editor, as the X server delivers it, zooms out and back in.
            int width = Cell(f, 0, 0).Width;
            System.Drawing.Point p = Ui.Run(() => f.panel.PointToScreen(new System.Drawing.Point(100, 100)));
            Ui.X("mousemove " + p.X + " " + p.Y);
            Ui.X("keydown Control_L click 5 keyup Control_L");
            Assert.True(Ui.Wait(() => frmMain.倍率 == 0.75 && Cell(f, 0, 0).Width == width * 3 / 4));
            Ui.X("keydown Control_L click 4 keyup Control_L");
            Assert.True(Ui.Wait(() => frmMain.倍率 == 1.0 && Cell(f, 0, 0).Width == width));

            Ui.Run(() => Ui.Call(Ui.App, "hexToolStripMenuItem_Click", Ui.Get(Ui.App, "hexToolStripMenuItem"), EventArgs.Empty));
            Assert.True(frmMain.hex_flag);
            Ui.Run(() => Ui.Call(Ui.App, "hexToolStripMenuItem_Click", Ui.Get(Ui.App, "decToolStripMenuItem"), EventArgs.Empty));
            Assert.False(frmMain.hex_flag);

            int pages = 0;
            Ui.Run(() => Ui.Get<System.Drawing.Printing.PrintDocument>(f, "printDocument1").PrintPage += (o, ev) => pages++);
            Ui.Messages.Clear();
            PrintPreviewDialog preview = Ui.Menu<PrintPreviewDialog>("printPreviewToolStripMenuItem_Click");
            Ui.Wait(() => pages > 0, 3000);
            Ui.Run(() => preview.Close());
            Assert.Equal(1, pages);
        }

        [Fact]
        public void Save_Reopen_Import()
        {
            frmLD f = New_Logic("MAIN");
            Simple_Rung(f);
            // Row 1: X1 -> ZRST M10 K5, row 2: X2 -> Y2.
            Click_Cell(f, 1, 0);
            Ui.Key(f, Keys.F5); Input(f, null, "X1");
            Line_To_Out(f);
            Ui.Key(f, Keys.F10); Input(f, "ZRST", "M10", "K5");
            Click_Cell(f, 2, 0);
            Ui.Key(f, Keys.F5); Input(f, null, "X2");
            Line_To_Out(f);
            Ui.Key(f, Keys.F9); Input(f, null, "Y2");
            Ui.Run(() => Ui.App.share.ld_list["MAIN"].Comment_Y[0] = "lamp");
            Ui.Run(() => f.project[0].lbl_Line_Comment.Text = "first rung");
            Ui.Key(f, Keys.F4);
            string folder = frmMain.FilePass;
            Ui.Run(() => Ui.Click(Ui.App, "saveToolStripMenuItem_Click"));
            Ui.Run(() => f.Close());

            Ui.Run(() => Ui.App.Open_Project(folder));
            frmLD g = Ui.Run(() => Ui.App.Open_Logic("MAIN"));
            Assert.NotSame(f, g);
            Assert.Equal("X0", Cell(g, 0, 0).label);
            Assert.Equal(clsItemList.Func.OUT, Cell(g, 0, 9).mode);
            Assert.Equal("Y0", Cell(g, 0, 9).label);
            Assert.Equal("first rung", Ui.Run(() => g.project[0].lbl_Line_Comment.Text));
            Assert.Equal("lamp", Ui.Run(() => Ui.App.share.ld_list["MAIN"].Comment_Y[0]));

            // Import of the built binary: the name is taken, so it is renamed.
            Ui.Answer<frmInformation>(i => Rename(i, "IMPORTED"));
            Ui.Run(() => Ui.App.Import_Binary(Path.Combine(folder, "Logic", "MAIN.bin")));
            block_parm[] row = Ui.Run(() => Ui.App.share.ld_list["IMPORTED"].Logic_param[0].lien_parm);
            Assert.Equal("X0", row[0].label);
            Assert.Equal(clsItemList.Func.LD, row[0].mode);
            Assert.Equal("Y0", row[9].label);
            Assert.Equal(clsItemList.Func.OUT, row[9].mode);

            // The imported ZRST comes back without its count. The instruction dialog's and the
            // advanced mode list's scans of the used devices go past it: Y2 below is marked.
            frmLD h = Ui.Run(() => Ui.App.Open_Logic("IMPORTED"));
            Click_Cell(h, 2, 9);
            frmCommandInput input = null;
            Ui.Answer<frmCommandInput>(c => input = c);
            Ui.Key(h, Keys.Return);
            Assert.True(Ui.Wait(() => input != null));
            ComboBox format = Ui.Get<ComboBox>(input, "comboBox_Format");
            DataGridView grid = Ui.Get<DataGridView>(input, "dataGridView1");
            Assert.True(Ui.Wait(() => { format.Text = "X"; format.Text = "Y"; return "*".Equals(grid[0, 2].Value); }), "Y2 marked in the dialog");
            Ui.Run(() => Ui.Click(input, "button2_Click"));
            Ui.Key(h, Keys.F12);
            Click_Cell(h, 1, 9);
            Press(h, "Down");
            frmAdvanceMode advanced = null;
            Ui.Answer<frmAdvanceMode>(a => advanced = a);
            Ui.Key(h, Keys.Return);
            Assert.True(Ui.Wait(() => advanced != null && advanced.ContainsFocus));
            // "OUT Y2" shown; Y2 erased and typed again lists the Y devices and selects Y2.
            Ui.X("key BackSpace sleep 0.1 key BackSpace sleep 0.1 type Y2");
            ListBox list = Ui.Get<ListBox>(Ui.Get(advanced, "frmcomment"), "listBox1");
            Assert.True(Ui.Wait(() => list.SelectedItem != null && list.SelectedItem.ToString().StartsWith("*Y2")), "Y2 marked in the list");
            Ui.X("key Escape");
            Assert.True(Ui.Wait(() => !Application.OpenForms.OfType<frmAdvanceMode>().Any()));
            Ui.Key(h, Keys.F12);
            // The device list's scan goes past it too: Y2 is listed as written.
            frmIOMonitor io = Ui.Menu<frmIOMonitor>("deviceListToolStripMenuItem_Click");
            Ui.Run(() => Ui.Get<ToolStripComboBox>(io, "toolStripComboBox1").Text = "Y");
            Assert.Equal("*", Ui.Run(() => Ui.Get<DataGridView>(io, "dataGridView1")[4, 2].Value));
            Ui.Run(() => io.Close());
        }

        /// <summary>
        /// Operands that clsCommandCheck refuses: frmCommandInput says which argument and the cell
        /// is left as it was.
        /// </summary>
        [Fact]
        public void Wrong_Arguments_Are_Refused()
        {
            frmLD f = New_Logic("MAIN");
            string[][] cases =
            {
                new[] { "LD", "Z9", "", "Argument1" },
                new[] { "GT (>)", "D10", "K300", "Argument2" },
            };
            foreach (string[] c in cases)
            {
                Ui.Messages.Clear();
                Ui.Answer<frmCommandInput>(i =>
                {
                    if (c[0].StartsWith("GT")) Ui.Get<RadioButton>(i, "radioButton_Compare").Checked = true;
                    Ui.Get<ComboBox>(i, "comboBox_Func").Text = c[0];
                    Ui.Get<TextBox>(i, "textBox_Arg1").Text = c[1];
                    Ui.Get<TextBox>(i, "textBox_Arg2").Text = c[2];
                    Ui.Click(i, "button1_Click");
                    Ui.Click(i, "button2_Click");
                });
                Ui.Key(f, Keys.Return);
                Assert.True(Ui.Wait(() => Ui.Messages.Any(m => m.Contains(c[3]))), c[1] + ": " + string.Join("|", Ui.Messages));
                Assert.True(Ui.Wait(() => !Ui.Run(() => Application.OpenForms.OfType<frmCommandInput>().Any())));
                Assert.Equal(clsItemList.Func.Non, Cell(f, 0, 0).mode);
            }
        }

        /// <summary>
        /// A logic of 12000 bytes or more is not written.
        /// </summary>
        [Fact]
        public void Build_Refuses_12000_Bytes()
        {
            string dir = Ui.NewFolder();
            Ui.Run(() => Ui.App.New_Project(dir));
            // 182 rows of LD X0, 8 x AND X1..X8, OUT Yn and END_LINE, then END: 2003 steps.
            clsLDData ld = new clsLDData("BIG");
            for (int r = 0; r <= 182; r++)
            {
                lien_parmeter row = new lien_parmeter();
                for (int c = 0; c < 10; c++)
                {
                    block_parm b = row.lien_parm[c];
                    b.mode = r == 182 ? (c == 9 ? clsItemList.Func.END : clsItemList.Func.ST) : (c == 9 ? clsItemList.Func.OUT : clsItemList.Func.LD);
                    b.command_No = r == 182 ? "" : (c == 9 ? "OUT" : "LD");
                    b.label = r == 182 ? "" : (c == 9 ? "Y" + r : "X" + c);
                }
                ld.Logic_param.Add(row);
            }
            Ui.Run(() => Ui.App.share.ld_list.Add("BIG", ld));
            frmLD f = Ui.Run(() => Ui.App.Open_Logic("BIG"));
            Ui.Messages.Clear();
            Ui.Key(f, Keys.F4);
            Assert.Equal(2003 * 6 + 32, Ui.Run(() => ld.logic_size));
            Assert.Contains(Ui.Messages, m => m.Contains("Created logic size exceeds 12000byte."));
            Assert.False(File.Exists(Path.Combine(Logic_Dir(), "BIG.bin")));
        }
    }
}
