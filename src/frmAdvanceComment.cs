/*
 * Shows a borderless list of device addresses with their comments for one device type, marking
 * with a leading "*" the addresses the ladder program uses, and passes a chosen address to
 * subscribers. The constructor queues Init on the thread pool; Init scans lddata.Logic_param for
 * used addresses, builds one formatted list per device type and then sets init_complet, which the
 * Load handler waits on briefly. Setting Text either swaps one of those lists into the list box
 * through Change_ListItem or selects an address in the current list. Reading Text or
 * double-clicking yields the selected address without its marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace LDProgrammer
{
    public partial class frmAdvanceComment : Form
    {
        public event Action<string> OnSendArgt;

        public override string Text
        {
            get
            {
                try
                {
                    // Each entry is " X5 comment" or "*X5 comment", so Trim, the first word and
                    // removing "*" give "X5" either way. With nothing selected the call throws and
                    // "" is returned.
                    return listBox1.SelectedItem.ToString().Trim().Split(' ').First().Replace("*", "");
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                
                // Handled before the one-character case because "SD" would otherwise reduce to "S"
                // and load the S list.
                if (value == "SD")
                {
                    Change_ListItem("SD");
                    return;
                }
                // A one-character value picks the device type and only loads its list, with no
                // selection. An empty list also takes this path, so "PC3" on an empty list loads
                // the PC list through "P" and selects nothing.
                if (value.Length == 1 || listBox1.Items.Count == 0)
                {
                    Change_ListItem(value.Substring(0, 1));
                    return;
                }
                string moji = "";
                int No = 0;

                // Normalizes the number so that, e.g., "D007" becomes "D7" and matches the entry "
                // D7 ...". If the number does not parse, value is kept as given.
                try
                {
                    if (value.StartsWith("PC"))
                    {
                        moji = "PC";
                        No = Convert.ToInt32(value.Remove(0, 2));
                    }
                    else
                    {
                        moji = value.Substring(0, 1);
                        No = Convert.ToInt32(value.Remove(0, 1));
                    }
                    value = moji + No.ToString();
                }
                catch { }

                // Searches only the list already loaded. The trailing space in each entry is not
                // part of the prefix, so "X1" stops at X1 only because X1 comes before X10 in the
                // list.
                foreach (var item in listBox1.Items)
                {
                    if (item.ToString().StartsWith(" " + value) || item.ToString().StartsWith("*" + value))
                    {
                        listBox1.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// One list per device type, filled by Init and swapped into the list box by
        /// Change_ListItem.
        /// </summary>
        private List<string> X_List = new List<string>();
        private List<string> Y_List = new List<string>();
        private List<string> M_List = new List<string>();
        private List<string> D_List = new List<string>();
        private List<string> T_List = new List<string>();
        private List<string> C_List = new List<string>();
        private List<string> PC_List = new List<string>();
        private List<string> S_List = new List<string>();
        private List<string> SD_List = new List<string>();

        clsLDData lddata = null;
        /// <summary>
        /// Set only after every list is filled, so the Load handler sees either finished lists or
        /// false.
        /// </summary>
        bool init_complet = false;
        public bool show_flag;

        public frmAdvanceComment(clsLDData _lddata)
        {
            lddata = _lddata;
            // Queued before InitializeComponent. Init touches only lddata and the private lists,
            // not controls.
            ThreadPool.QueueUserWorkItem(new WaitCallback(Init));
            InitializeComponent();
        }

        void Init(object state)
        {
            DateTime start = DateTime.Now;

            // Each flag array matches its comment array in length, so index i marks the address
            // whose comment is at index i.
            bool[] used_x = new bool[lddata.Comment_X.Length];
            bool[] used_y = new bool[lddata.Comment_Y.Length];
            bool[] used_m = new bool[lddata.Comment_M.Length];
            bool[] used_d = new bool[lddata.Comment_D.Length];
            bool[] used_t = new bool[lddata.Comment_T.Length];
            bool[] used_c = new bool[lddata.Comment_C.Length];
            bool[] used_p = new bool[lddata.Comment_PC.Length];
            // S and SD use fixed sizes of 32 and 100 rather than the lengths of their comment
            // arrays.
            bool[] used_s = new bool[32];
            bool[] used_sd = new bool[100];

            // Only the last element of each lien_parm is examined, and only modes from LD on
            // are scanned for addresses.
            foreach (var item in lddata.Logic_param)
            {
                // Only modes from LD on are scanned, which the check below keeps.
                var parm = item.lien_parm.Last();
                if (parm.mode >= clsItemList.Func.LD)
                {
                    string[] labels = new string[] { parm.label, parm.label2, parm.label3 };

                    if (parm.mode == clsItemList.Func.FB)//ファンク命令
                    {
                        // MOV marks parm.length consecutive D words from label2, so D10 with
                        // length 3 marks D10 to D12. In MOV, FMOV and ZRST a bad label or count,
                        // or a range past the array's end, stops only that block's marks.
                        if (parm.command_No == "MOV")//ファンク命令のMOVのみ特別
                        {
                            try
                            {
                                // The D address is taken from label2, so label2 "D10" with
                                // parm.length 3 marks D10 to D12.
                                for (int i = 0; i < parm.length; i++)
                                {
                                    if (parm.label2.StartsWith("D"))
                                    {
                                        used_d[Convert.ToInt16(parm.label2.Remove(0, 1)) + i] = true;
                                    }
                                }
                            }
                            catch { }
                        }
                        else if (parm.command_No == "FMOV")//FMOV命令はdn以外不可
                        {
                            try
                            {
                                // The word count is label3 with its first character dropped:
                                // label2 "D0" with label3 "K4" marks D0 to D3.
                                for (int i = 0; i < Convert.ToInt16(parm.label3.Remove(0, 1)); i++)
                                {
                                    if (parm.label2.StartsWith("D"))
                                    {
                                        used_d[Convert.ToInt16(parm.label2.Remove(0, 1)) + i] = true;
                                    }
                                }
                            }
                            catch { }
                        }
                        else if (parm.command_No == "ZRST")
                        {
                            try
                            {
                                if (parm.label.StartsWith("M"))
                                {
                                    // ZRST takes the start address from label and the count from
                                    // label2 without its first character, so label "M10" with
                                    // label2 "K3" marks M10 to M12. Only M, D and Y starts are
                                    // marked.
                                    for (int i = 0; i < Convert.ToInt16(parm.label2.Remove(0, 1)); i++)
                                    {
                                        used_m[Convert.ToInt16(parm.label.Remove(0, 1)) + i] = true;
                                    }
                                }
                                else if (parm.label.StartsWith("D"))
                                {
                                    for (int i = 0; i < Convert.ToInt16(parm.label2.Remove(0, 1)); i++)
                                    {
                                        used_d[Convert.ToInt16(parm.label.Remove(0, 1)) + i] = true;
                                    }
                                }
                                else if (parm.label.StartsWith("Y"))
                                {
                                    for (int i = 0; i < Convert.ToInt16(parm.label2.Remove(0, 1)); i++)
                                    {
                                         used_y[Convert.ToInt16(parm.label.Remove(0, 1)) + i] = true;
                                    }
                                }
                            }
                            catch { }
                        }
                        else//それ以外のファンク命令はXYMDTTSSと通常
                        {
                            foreach (string label in labels)
                            {
                                // The try is per label, so a null or unparsable label, or an index
                                // past its array, skips that label only and the other labels of
                                // the block are still checked.
                                try
                                {
                                    if (label.StartsWith("X"))
                                    {
                                        used_x[System.Convert.ToInt16(label.Remove(0, 1))] = true;
                                    }
                                    else if (label.StartsWith("Y"))
                                    {
                                        used_y[System.Convert.ToInt16(label.Remove(0, 1))] = true;
                                    }
                                    else if (label.StartsWith("M"))
                                    {
                                        used_m[System.Convert.ToInt16(label.Remove(0, 1))] = true;
                                    }
                                    else if (label.StartsWith("D"))
                                    {
                                        used_d[System.Convert.ToInt16(label.Remove(0, 1))] = true;
                                        // A D operand also marks the parm.length - 1 words after
                                        // it, so D20 with length 2 marks D20 and D21.
                                        for (int i = 1; i < parm.length; i++)
                                        {
                                            used_d[Convert.ToInt16(label.Remove(0, 1)) + i] = true;
                                        }
                                    }
                                    else if (label.StartsWith("T"))
                                    {
                                        used_t[System.Convert.ToInt16(label.Remove(0, 1))] = true;
                                    }
                                    else if (label.StartsWith("C"))
                                    {
                                        used_c[System.Convert.ToInt16(label.Remove(0, 1))] = true;
                                    }
                                    else if (label.StartsWith("SD"))
                                    {
                                    }
                                    else if (label.StartsWith("S"))
                                    {
                                        used_s[System.Convert.ToInt16(label.Remove(0, 1))] = true;
                                    }
                                    else if (label.StartsWith("PC"))
                                    {
                                        used_p[System.Convert.ToInt16(label.Remove(0, 2))] = true;
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    else
                    {
                        // Outside function blocks only parm.label is read, as a single device with
                        // no range.
                        try
                        {
                            if (parm.label.StartsWith("X"))
                            {
                                used_x[System.Convert.ToInt16(parm.label.Remove(0, 1))] = true;
                            }
                            else if (parm.label.StartsWith("Y"))
                            {
                                used_y[System.Convert.ToInt16(parm.label.Remove(0, 1))] = true;
                            }
                            else if (parm.label.StartsWith("M"))
                            {
                                used_m[System.Convert.ToInt16(parm.label.Remove(0, 1))] = true;
                            }
                            else if (parm.label.StartsWith("D"))
                            {
                                used_d[System.Convert.ToInt16(parm.label.Remove(0, 1))] = true;
                            }
                            else if (parm.label.StartsWith("T"))
                            {
                                used_t[System.Convert.ToInt16(parm.label.Remove(0, 1))] = true;
                            }
                            else if (parm.label.StartsWith("C"))
                            {
                                used_c[System.Convert.ToInt16(parm.label.Remove(0, 1))] = true;
                            }
                            else if (parm.label.StartsWith("SD"))
                            {
                            }
                            else if (parm.label.StartsWith("S"))
                            {
                                used_s[System.Convert.ToInt16(parm.label.Remove(0, 1))] = true;
                            }
                            else if (parm.label.StartsWith("PC"))
                            {
                                used_p[System.Convert.ToInt16(parm.label.Remove(0, 2))] = true;
                            }
                        }
                        catch { }
                    }
                }
            }

            {
                // Each entry is the marker ("*" when used, a space when not), the address and the
                // comment. Init's lists rely on this fixed layout for both matching and stripping.
                int i = 0;
                foreach (var item in lddata.Comment_X)
                {
                    if (used_x[i]) { X_List.Add("*X" + i.ToString() + " " + item); }
                    else{ X_List.Add(" X" + i.ToString() + " " + item);}
                        i++;
                }

                i = 0;
                foreach (var item in lddata.Comment_Y)
                {
                    if (used_y[i]) { Y_List.Add("*Y" + i.ToString() + " " + item); }
                    else { Y_List.Add(" Y" + i.ToString() + " " + item); }
                    i++;
                }

                i = 0;
                foreach (var item in lddata.Comment_D)
                {
                    if (used_d[i]) { D_List.Add("*D" + i.ToString() + " " + item ); }
                    else{ D_List.Add(" D" + i.ToString() + " " + item ); }
                    i++;
                }

                i = 0;
                foreach (var item in lddata.Comment_M)
                {
                    if (used_m[i]) { M_List.Add("*M" + i.ToString() + " " + item); }
                    else { M_List.Add(" M" + i.ToString() + " " + item); }
                    i++;
                }

                i = 0;
                foreach (var item in lddata.Comment_T)
                {
                    if (used_t[i]) { T_List.Add("*T" + i.ToString() + " " + item); }
                    else { T_List.Add(" T" + i.ToString() + " " + item); }
                    i++;
                }

                i = 0;
                foreach (var item in lddata.Comment_C)
                {
                    if (used_c[i]) { C_List.Add("*C" + i.ToString() + " " + item); }
                    else { C_List.Add(" C" + i.ToString() + " " + item); }
                    i++;
                }

                i = 0;
                foreach (var item in lddata.Comment_PC)
                {
                    if (used_p[i]) { PC_List.Add("*PC" + i.ToString() + " " + item); }
                    else { PC_List.Add(" PC" + i.ToString() + " " + item); }
                    i++;
                }

                // Comment_S and Comment_SD may be null; their lists then stay empty and the S or
                // SD view shows nothing.
                if (lddata.Comment_S != null)
                {
                    i = 0;
                    foreach (var item in lddata.Comment_S)
                    {
                        if (used_s[i]) { S_List.Add("*S" + i.ToString() + " " + item); }
                        else { S_List.Add(" S" + i.ToString() + " " + item); }
                        i++;
                    }
                }

                if (lddata.Comment_SD != null)
                {
                    i = 0;
                    foreach (var item in lddata.Comment_SD)
                    {
                        if (used_sd[i]) { SD_List.Add("*SD" + i.ToString() + " " + item); }
                        else { SD_List.Add(" SD" + i.ToString() + " " + item); }
                        i++;
                    }
                }

                init_complet = true;
                Console.WriteLine("スレッド処理時間 : " + (DateTime.Now - start).ToString());
            }
        }

        private void frmAdvanceComment_Load(object sender, EventArgs e)
        {
            // Polls at most 1001 times with 1 ms sleeps for Init to finish, then goes on loading
            // even if init_complet is still false.
            for (int i = 0; !init_complet && i <= 1000; i++)
            {
                System.Threading.Thread.Sleep(1);
            }

            KeyPreview = true;//フォームでキー入力を受ける
            show_flag = true;
        }

        private void Change_ListItem(string Header)
        {
            // Clears first, so an unknown Header leaves the list empty. "P" maps to the PC list
            // because the Text setter passes only a one-character prefix.
            listBox1.SuspendLayout();
            listBox1.Items.Clear();

            switch (Header)
            {
                case "X":
                    listBox1.Items.AddRange(X_List.ToArray());
                    break;
                case "Y":
                    listBox1.Items.AddRange(Y_List.ToArray());
                    break;
                case "M":
                    listBox1.Items.AddRange(M_List.ToArray());
                    break;
                case "D":
                    listBox1.Items.AddRange(D_List.ToArray());
                    break;
                case "C":
                    listBox1.Items.AddRange(C_List.ToArray());
                    break;
                case "T":
                    listBox1.Items.AddRange(T_List.ToArray());
                    break;
                case "P":
                    listBox1.Items.AddRange(PC_List.ToArray());
                    break;
                case "S":
                    listBox1.Items.AddRange(S_List.ToArray());
                    break;
                case "SD":
                    listBox1.Items.AddRange(SD_List.ToArray());
                    break;
            }

            listBox1.ResumeLayout();
        }

        public void listBox1_DoubleClick(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex > -1)
            {
                // Sends the address without its marker, e.g. "D12" for "*D12 speed", then hides
                // the form so it can be shown again.
                if (OnSendArgt != null) { OnSendArgt(listBox1.SelectedItem.ToString().Trim().Split(' ').First().Replace("*", "")); }
                this.Visible = false;
            }
        }

        public void listBox_Next(Keys key)
        {
            // Moving past the last entry, or Up with nothing selected, throws and is ignored; Up
            // from index 0 gives -1, which clears the selection.
            try
            {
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
