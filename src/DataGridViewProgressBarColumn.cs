/*
 * Gives DataGridView a column whose cells draw an int value as a green bar with a percentage, on
 * top of the plain text-box cell. The column's Maximum and Mimimum read and write the cell
 * template. Clone copies both fields, so each cell made from the template keeps the range that
 * Paint uses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LDProgrammer
{
    /// <summary>
    /// 進捗バーの列 (frmMechanicalTest の Status)。Maximum and Mimimum are kept on the cell
    /// template, so every new cell and a cloned column get them.
    /// </summary>
    public class DataGridViewProgressBarColumn : DataGridViewColumn
    {
        public DataGridViewProgressBarColumn() : base(new DataGridViewProgressBarCell())
        {
        }

        public int Maximum
        {
            get { return ((DataGridViewProgressBarCell)this.CellTemplate).Maximum; }
            // Only the template changes; cells already in rows keep the range they were cloned
            // with.
            set { ((DataGridViewProgressBarCell)this.CellTemplate).Maximum = value; }
        }

        public int Mimimum
        {
            get { return ((DataGridViewProgressBarCell)this.CellTemplate).Mimimum; }
            set { ((DataGridViewProgressBarCell)this.CellTemplate).Mimimum = value; }
        }
    }

    /// <summary>
    /// 進捗バーのセル。An int value is drawn as a bar with its percentage; any other value (the
    /// rows start with "-") is drawn as text.
    /// </summary>
    public class DataGridViewProgressBarCell : DataGridViewTextBoxCell
    {
        public int Maximum = 100;
        public int Mimimum = 0;

        public override object Clone()
        {
            // base.Clone makes a new cell of this type but does not copy these fields, so they are
            // copied by hand.
            DataGridViewProgressBarCell cell = (DataGridViewProgressBarCell)base.Clone();
            cell.Maximum = this.Maximum;
            cell.Mimimum = this.Mimimum;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // When Maximum <= Mimimum the cell falls back to text painting, which also keeps the
            // division below from dividing by zero.
            if (!(value is int) || this.Maximum <= this.Mimimum)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            // Background, border and selection are drawn as usual; only the text is left out,
            // because the percentage is drawn in its place.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            int v = Math.Min(Math.Max((int)value, this.Mimimum), this.Maximum);
            // Example: range 0..100 and value 150 clamps to 100, so rate is 1.0. Value 37 gives
            // 0.37, so a 105-pixel cell gets a 37-pixel bar (inset 2 px, 5 px narrower) and the
            // text 37%.
            double rate = (double)(v - this.Mimimum) / (this.Maximum - this.Mimimum);
            Rectangle bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, (int)((cellBounds.Width - 5) * rate), cellBounds.Height - 5);
            graphics.FillRectangle(Brushes.LimeGreen, bar);
            TextRenderer.DrawText(graphics, ((int)(rate * 100)).ToString() + "%", cellStyle.Font, cellBounds, cellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
