/*
 * Shows a five-row name/value grid for one ladder logic (name, writer, creation and build dates,
 * size) and checks the edited name before closing with OK. The constructors store the values, Load
 * builds the rows, and OK copies the name and writer cells back into the public logic_name and
 * writer_name fields for the caller. Unless the form was opened read-only, OK also refuses a name
 * that is already a key in Program.App.share.ld_list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace LDProgrammer
{
    public partial class frmInformation : Form
    {
        private DateTime create_date;
        private DateTime build_date;
        private int logic_size;

        public String logic_name;
        public String writer_name;

        //変数追加
        private bool changeNameOnly;
        /// <summary>
        /// True only when the second constructor gets changeName false; the grid is then read-only
        /// and OK skips the duplicate-name lookup.
        /// </summary>
        private bool readFlag;

        public frmInformation()
        {
            this.InitializeComponent();
            // A new logic gets the current time as its creation date and a size of 0, which Load
            // shows as "-".
            create_date = System.DateTime.Now;
            logic_size = 0;
        }

        public frmInformation(String _name, DateTime _create, DateTime _build, int _size, String _writer_name ,bool changeName = false)
        {
            this.InitializeComponent();
            this.logic_name = _name;
            this.create_date = _create;
            this.build_date = _build;
            this.logic_size = _size;
            this.writer_name = _writer_name;
            // With changeName false the whole grid is read-only; with true it stays editable, but
            // Load locks the writer cell.
            changeNameOnly = changeName;
            if(!changeNameOnly)
            {
                dataGrid_Info.ReadOnly = true;
                readFlag = true;
            }
        }

        private void frmInformation_Load(object sender, EventArgs e)
        {
            //システムメニューボタンを無効に
            ControlBox = false;

            // Rows are added one at a time and filled by index. Rows 2 to 4 are always read-only,
            // and row 1 is locked only when changeNameOnly is set.
            for (int i = 0; i < 5; i++)
            {
                dataGrid_Info.Rows.Add();
                switch (i)
                {
                    case 0:
                        dataGrid_Info[0, i].Value = "Name";
                        dataGrid_Info[1, i].Value = logic_name;

                        dataGrid_Info[1, i].ReadOnly = false;
                        break;

                    case 1:
                        dataGrid_Info[0, i].Value = "Writer Name";
                        dataGrid_Info[1, i].Value = writer_name;

                        if (changeNameOnly)
                            dataGrid_Info[1, i].ReadOnly = true;
                        break;

                    case 2:
                        dataGrid_Info[0, i].Value = "Created Date";
                        dataGrid_Info[1, i].Value = create_date.ToString();

                        dataGrid_Info[1, i].ReadOnly = true;
                        break;

                    case 3:
                        dataGrid_Info[0, i].Value = "Build Date";
                        dataGrid_Info[1, i].Value = build_date.ToString();

                        dataGrid_Info[1, i].ReadOnly = true;
                        break;

                    case 4:
                        dataGrid_Info[0, i].Value = "Logic Size";
                        if (logic_size > 0)
                        {
                            // The size is shown against 12000, e.g. 12500 gives "12500/12000 byte"
                            // in red; a size of 0 or less shows "-".
                            dataGrid_Info[1, i].Value = logic_size.ToString() + "/12000 byte";
                            if (logic_size > 12000)
                            {
                                dataGrid_Info[1, i].Style.ForeColor = Color.Red;
                            }
                        }
                        else
                        {
                            dataGrid_Info[1, i].Value = "-";
                        }

                        dataGrid_Info[1, i].ReadOnly = true;
                        break;
                }
            }

            // Selects the name value cell, the one the user is most likely to edit.
            dataGrid_Info[1, 0].Selected = true;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // A null name and a blank name both lead to the same "Enter ladder name." message.
            if (dataGrid_Info[1, 0].Value != null)
            {
                if (dataGrid_Info[1, 0].Value.ToString().Trim() != "")
                {
                    // The name is upper-cased only for the pattern test and the "NA" check, so
                    // logic_name keeps the casing as typed.
                    logic_name = dataGrid_Info[1, 0].Value.ToString();
                    //ここから
                    if(!Regex.IsMatch(logic_name.ToUpper() , "^[a-zA-Z1-9%!'-_@`()~]+$"))
                    {
                        MessageBox.Show("Invalid name.", "Error");
                        return;
                    }

                    //予約語chk(NAは予約語)
                    if (logic_name.ToUpper() == "NA")
                    {
                        MessageBox.Show("Invalid name.", "Error");
                        return;
                    }

                    // The name is also refused if it holds any character that the platform
                    // disallows in file names.
                    char[] invalidFileChars = System.IO.Path.GetInvalidFileNameChars();
                    bool hasInvalidChar = false;
                    foreach (var invalidChar in invalidFileChars)
                    {
                        if (logic_name.Contains(invalidChar))
                        {
                            hasInvalidChar = true;
                            break;
                        }
                    }

                    if(hasInvalidChar)
                    {
                        MessageBox.Show("Invalid name.");
                        return;
                    }
                    //ここまで

                    if (dataGrid_Info[1, 1].Value != null)
                    {
                        writer_name = dataGrid_Info[1, 1].Value.ToString();
                    }
                    else
                    {
                        writer_name = "";
                    }

                    // In the editable form, a name already present in ld_list is refused and the
                    // form stays open; the read-only form closes with OK without that lookup.
                    if(!readFlag)
                    {
                        //本来のYESボタン
                        if (!Program.App.share.ld_list.ContainsKey(logic_name))
                        {
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("The logic already exsits.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    else
                    {
                        //表示のみの場合はそのまま終了
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    //ここまで
                }
                else
                {
                    MessageBox.Show("Enter ladder name.", "Error");
                }
            }
            else
            {
                MessageBox.Show("Enter ladder name.", "Error");
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
