/*
 * Shows one parameter as a row of read-only index, sub-index and name boxes, plus a text box
 * holding the value for editing. The control's Name and the dictionary key are both the index and
 * sub-index as two-digit numbers joined by a dash, such as "03-01".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LDProgrammer
{
    public partial class UCtrGridRow : UserControl, IAccessParameter
    {
        public enum Type
        {
            textbox,
            combobox,
            checkbox
        }

        public readonly int Index;
        public readonly int SubIndex;
        public readonly int LSB;
        public readonly int Length;
        public readonly clsItemList.Type type;


        /// <summary>
        /// InitializeComponent sets this to checkbox, so both constructors start with that value.
        /// </summary>
        public Type type_select;

        public UCtrGridRow()
        {
            InitializeComponent();
        }

        public UCtrGridRow(int _Index, int _SubIndex, int _LSB, int _Length, string _Name, ulong value)
        {
            InitializeComponent();
            Name = _Index.ToString("00") + "-" + _SubIndex.ToString("00");
            Index = _Index; SubIndex = _SubIndex; LSB = _LSB; Length = _Length;
            textBox_Index.Text = Index.ToString();
            textBox_Sub.Text = SubIndex.ToString();
            textBox_Name.Text = _Name;
            Read_value(value);
        }

        public void Set_value(SortedDictionary<string, clsItem> param)
        {
            string cs_index = Index.ToString("00") + "-" + SubIndex.ToString("00");
            // If the text is not a whole number in ulong range, or param has no such key, the
            // exception is dropped and the entry stays unchanged.
            try { param[cs_index].value = Convert.ToUInt64(textBox_Value.Text); } catch { }
        }

        public void Read_value(ulong _value)
        {
            textBox_Value.Text = _value.ToString();
        }
    }
}
