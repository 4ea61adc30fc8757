/*
 * Shows a borderless, alphabetically sorted list of instruction names and passes the chosen name
 * to subscribers. The constructor fills the list once from fixed names, the keys of
 * clsItemList.commandlist and the comparison entries. The Text property reads the selected entry
 * or preselects one by prefix, and listBox_Next moves the selection for arrow keys the caller
 * forwards. A double-click raises OnSendArgt with the entry's first word and hides the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LDProgrammer
{
    public partial class frmAdvanceCommand : Form
    {
        /// <summary>
        /// Raised on double-click with the selected entry's first word, e.g. "GE2" for the entry
        /// "GE2 (&gt;=)", or "=" for the bare "=" entry.
        /// </summary>
        public event Action<string> OnSendArgt;

        public override string Text
        {
            get
            {
                try
                {
                    // With nothing selected SelectedItem is null, the call throws and the catch
                    // returns "".
                    return (listBox1.SelectedItem.ToString().Split(' ').First()).Trim();
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                foreach (var item in listBox1.Items)
                {
                    // Prefix match in sorted order: the first entry starting with value wins, and
                    // with no match the selection is left as it was.
                    if (item.ToString().StartsWith(value))
                    {
                        listBox1.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        public frmAdvanceCommand()
        {
            InitializeComponent();

            listBox1.SuspendLayout();
            // Set before any item is added, so every entry, whatever group it comes from, is shown
            // in alphabetical order.
            listBox1.Sorted = true;

            string[] Com_Bit = new string[] { "LD", "LDI", "LDP", "LDF", "OUT", "INV", "LBL", "JMP", "RST", "SET", "MEP", "INC", "DEC" };
            string[] Com_Bit_AND = new string[] { "AND", "ANDI", "ANDP", "ANDF" };
            string[] Com_Bit_OR = new string[] { "OR", "ORI", "ORP", "ORF" };

            listBox1.Items.AddRange(Com_Bit);
            listBox1.Items.AddRange(Com_Bit_AND);
            listBox1.Items.AddRange(Com_Bit_OR);

            listBox1.Items.AddRange(clsItemList.commandlist.Keys.ToArray());

            listBox1.Items.AddRange(new string[] { "MOV1", "MOV2", "MOV3", "MOV4" });
            listBox1.Items.AddRange(new string[] { "MRA1", "MRA2" });
            listBox1.Items.AddRange(new string[] { "MRI1", "MRI2" });
            listBox1.Items.AddRange(new string[] { "MRIC1", "MRIC2" });
            listBox1.Items.AddRange(new string[] { "RZP1", "RZP2" });

            listBox1.Items.AddRange(new string[] {"EQ1 (=)","EQ2 (=)","EQ3 (=)","EQ4 (=)","=",
                                                  "NE1 (!=)","NE2 (!=)","NE3 (!=)","NE4 (!=)","!=",
                                                  "GT1 (>)","GT2 (>)","GT3 (>)","GT4 (>)",">",
                                                  "GE1 (>=)","GE2 (>=)","GE3 (>=)","GE4 (>=)",">=",
                                                  "LT1 (<)","LT2 (<)","LT3 (<)","LT4 (<)","<",
                                                  "LE1 (<=)","LE2 (<=)","LE3 (<=)","LE4 (<=)","<="});

            listBox1.ResumeLayout();
        }

        public bool show_flag;
        private void frmAdvanceCommand_Load(object sender, EventArgs e)
        {
            KeyPreview = true;//フォームでキー入力を受ける
            show_flag = true;
        }

        public void listBox1_DoubleClick(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex > -1)
            {
                if (OnSendArgt != null) { OnSendArgt(listBox1.SelectedItem.ToString().Trim().Split(' ').First()); }
                // Hides rather than closes, so the same instance can be shown again.
                this.Visible = false;
            }
        }

        public void listBox_Next(Keys key)
        {
            try
            {
                // Moving past the last entry, or Up with nothing selected, throws and is ignored;
                // Up from index 0 gives -1, which clears the selection.
                if (key == Keys.Up)
                {
                    listBox1.SelectedIndex--;
                }
                else if (key == Keys.Down)
                {
                    listBox1.SelectedIndex++;
                }
            }
            catch { }
        }

    }
}
