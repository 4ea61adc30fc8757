/*
 * A combo box that lists the names of a parameter list and maps the chosen name to its integer
 * value. The constructor fills the items from a name-to-value dictionary taken from clsItemList,
 * and Set_item and Get_Value translate between values and displayed names. Enter and LostFocus
 * remember the last selected index and restore it when focus leaves with no item selected.
 * ReadOnly greys the control, and OnKeyDown and OnKeyPress then act as a pair to block keys that
 * would change the value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LDProgrammer
{
    class excombobox : ComboBox
    {
        public readonly int Index;
        public readonly int SubIndex;
        public readonly int Length;
        private int old_index;

        private bool _ReadOnly = false;
        private bool keyPressHandled = false;
        /// <summary>
        /// Names shown in the list mapped to their values; the keys are the combo items, so
        /// Get_Value looks up the displayed text here.
        /// </summary>
        Dictionary<string, int> select_data = new Dictionary<string, int>();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public excombobox(int _index, int _sub, int _len, clsItemList.Type _type)
        {        

            this.Size = new System.Drawing.Size(136, 19);

            Index = _index;
            SubIndex = _sub;
            Length = _len;
            this.BeginUpdate();
            // The dictionary is replaced, not merged, and its keys become the items in the
            // dictionary's enumeration order.
            this.select_data = clsItemList.Get_Parameter_List(_type);
             Items.AddRange(select_data.Keys.ToArray());
            this.EndUpdate();
            // Typed text is completed from the item names, which keeps input close to valid keys.
            this.AutoCompleteMode = AutoCompleteMode.Append;
            this.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.LostFocus += new EventHandler(excombobox_LostFocus);
            this.Enter += new EventHandler(excombobox_Enter);
        }

        void excombobox_Enter(object sender, EventArgs e)
        {
            this.old_index = SelectedIndex;
        }
        void excombobox_LostFocus(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex -1 means the text matches no item, so the index saved on Enter or
                // on the last valid exit is restored.
                if (this.SelectedIndex == -1)
                {
                    SelectedIndex = old_index;
                }
                else
                {
                    this.old_index = SelectedIndex;
                }

            }
            catch
            {
            }   
        }
        public bool Set_item(int value)
        {
            try
            {
                // First throws when no name has this value, and the catch turns that into false;
                // with duplicate values the first matching name wins.
                string text = select_data.First(item => item.Value == value).Key;
                if (text != "")
                {  
                    this.Text = text;
                    // The item's index is kept, as Enter keeps it.
                    this.old_index = Items.IndexOf(text);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public ulong Get_Value()
        {
            // Text that is not a key yields 0, the same result as a name mapped to 0.
            if (select_data.ContainsKey(this.Text))
                return (ulong)select_data[this.Text];
            else
                return 0;
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                // Styles change and the handle is recreated only when the value actually changes.
                if (_ReadOnly != value)
                {
                    if (value)
                    {
                        BackColor = SystemColors.Control;
                        // An empty context menu replaces the default one, so cut and paste are
                        // unavailable from the mouse.
                        ContextMenu = new ContextMenu();
                        SetStyle(ControlStyles.Selectable, false);
                        SetStyle(ControlStyles.UserMouse, true);
                        UpdateStyles();
                        RecreateHandle();
                    }
                    else
                    {
                        BackColor = SystemColors.Window;
                        ContextMenu = null;
                        SetStyle(ControlStyles.Selectable, true);
                        SetStyle(ControlStyles.UserMouse, false);
                        UpdateStyles();
                        RecreateHandle();
                    }
                }
                _ReadOnly = value;
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!_ReadOnly)
            {
                base.OnKeyDown(e);
                return;
            }

            Keys keyCode = e.KeyCode;
            switch (keyCode)
            {
                case Keys.Prior:
                case Keys.Next:
                case Keys.Down:
                case Keys.Up:
                case Keys.F4:
                case Keys.Delete:
                    //矢印キーなどによるコンボ値変更無効化
                    e.Handled = true;
                    break;
                // V, X and Backspace are not handled here; the flag tells OnKeyPress to suppress
                // the character that follows.
                case Keys.V:
                case Keys.X:
                case Keys.Back:
                    //コピペ抑止
                    keyPressHandled = true;
                    break;

                default:
                    keyPressHandled = false;
                    break;
            }
            // A blocked key is kept from the KeyDown handlers too, since under Mono the combo box
            // itself moves the selection in one of them.
            if (!e.Handled) base.OnKeyDown(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!_ReadOnly)
            {
                keyPressHandled = false;
                base.OnKeyPress(e);
                return;
            }
            // A character flagged by OnKeyDown is dropped and the flag cleared, so only that one
            // key press is suppressed.
            if (keyPressHandled)
            {
                //Ctrl+Vが押されていた場合処理抑止
                e.Handled = true;
                keyPressHandled = false;
                return;
            }
            // Printable characters are dropped while read-only; control characters still reach the
            // base handler.
            if (!Char.IsControl(e.KeyChar))
            {
                //文字入力された場合抑止
                e.Handled = true;
            }
            keyPressHandled = false;
            if (!e.Handled) base.OnKeyPress(e);
            return;
        }
    }
}
