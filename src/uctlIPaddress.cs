using System.Drawing;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// Four-field IPv4 address box (fields 1 to 4, first octet left).
    /// </summary>
    public class uctlIPaddress : UserControl
    {
        private TextBox[] fields = new TextBox[4];

        public uctlIPaddress()
        {
            for (int i = 0; i < 4; i++)
            {
                fields[i] = new TextBox();
                fields[i].Location = new Point(i * 34, 0);
                fields[i].MaxLength = 3;
                fields[i].Size = new Size(28, 19);
                fields[i].TextAlign = HorizontalAlignment.Center;
                this.Controls.Add(fields[i]);
                if (i < 3)
                {
                    Label dot = new Label();
                    dot.Location = new Point(i * 34 + 28, 4);
                    dot.Size = new Size(6, 12);
                    dot.Text = ".";
                    this.Controls.Add(dot);
                }
            }
            this.Size = new Size(130, 20);
        }

        /// <summary>
        /// Fills the fields from "a.b.c.d"; a field need not be a number ("192.168.1.xx").
        /// </summary>
        public void Set_IP_Address(string address)
        {
            string[] parts = address.Split('.');
            for (int i = 0; i < 4; i++)
            {
                fields[i].Text = i < parts.Length ? parts[i] : "";
            }
        }

        /// <summary>
        /// The four field texts joined by dots.
        /// </summary>
        public string Get_IP_Address()
        {
            return fields[0].Text + "." + fields[1].Text + "." + fields[2].Text + "." + fields[3].Text;
        }

        /// <summary>
        /// The address as a number, first octet most significant (255.255.255.0 is 0xFFFFFF00).
        /// A field that is not a number counts as 0.
        /// </summary>
        public uint Get_IP_Value()
        {
            uint value = 0;
            foreach (TextBox field in fields)
            {
                byte octet;
                byte.TryParse(field.Text, out octet);
                value = (value << 8) | octet;
            }
            return value;
        }

        /// <summary>
        /// Makes field 1 to 4 read-only or editable.
        /// </summary>
        public void Set_Read_Only(int field, bool read_only)
        {
            fields[field - 1].ReadOnly = read_only;
        }
    }
}
