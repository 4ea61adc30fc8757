/*
 * Shows one parameter as a row whose value is chosen from a drop-down list, where an item's
 * position is the value. Read_value takes a bit field out of a packed number to select an item.
 * Set_value puts the chosen position back into the dictionary entry whose key matches the
 * control's Name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LDProgrammer
{
    public partial class UCtrGridRowcombo : UserControl, IAccessParameter
    {
        public readonly int Index;
        public readonly int SubIndex;
        /// <summary>
        /// LSB is the field's lowest bit and Length its width in bits; at a Length of 8 or more,
        /// the whole value is the index.
        /// </summary>
        public readonly int LSB;
        public readonly int Length;
        public readonly clsItemList.Type type;


        public UCtrGridRowcombo()
        {
            InitializeComponent();
        }

        public UCtrGridRowcombo(int _Index, int _SubIndex, int _LSB, int _Length, string Name, ulong _value, List<string> items)
        {
            InitializeComponent();
            this.Name = _Index.ToString("00") + "-" + _SubIndex.ToString("00");
            Index = _Index; SubIndex = _SubIndex; LSB = _LSB; Length = _Length;
            textBox_Index.Text = Index.ToString();
            textBox_SubIndex.Text = SubIndex.ToString();
            textBox_Name.Text = Name;
            comboBox_Value.Items.AddRange(items.ToArray());
            Read_value(_value);
        }

        //======================================
        //
        // 外部アクセス
        //
        //======================================
        /// <summary>
        /// 読込値
        /// </summary>
        /// <param name="_value"></param>

        public void Read_value(ulong _value)
        {
            // For LSB 2 and Length 3, 108 (1101100 in binary) shifts to 27 and is masked with 111
            // to give index 3.
            int value = (int)_value;
            if (Length < 8)
            {
                value >>= LSB;
                //bit幅
                int bit = 0;
                for (int i = 0; i < Length; i++)
                {
                    bit <<= 1;
                    bit |= 1;
                }
                value &= bit;
            }
            // ComboBox throws unless this is -1 or a valid item position.
            comboBox_Value.SelectedIndex = value;
        }

        public void Set_value(SortedDictionary<string, clsItem> param)
        {
            int value = comboBox_Value.SelectedIndex;

            string index = Index.ToString("00") + "-" + SubIndex.ToString("00");
            // A field under 8 bits wide goes back into its own bits and keeps the others, as
            // Read_value cut it out; a wider one is the whole number.
            ulong mask = Length < 8 ? ((1UL << Length) - 1) << LSB : ulong.MaxValue;
            // For LSB 2 and Length 3, the mask is 28; an entry of 108 with chosen index 5 gives 96
            // | 20 = 116.
            try { param[index].value = (param[index].value & ~mask) | (((ulong)value << LSB) & mask); } catch { }
        }
        /// <summary>
        /// The boxes hold numbers only after the parameterized constructor has filled them.
        /// </summary>
        public void Get_Index(out int Index, out int Sub, out string Value)
        {
            Index = Convert.ToInt32(textBox_Index.Text);
            Sub = Convert.ToInt32(textBox_SubIndex.Text);
            Value = comboBox_Value.Text;
        }
    }
}
