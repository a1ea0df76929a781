/*
 * A button cell with an Enabled flag. While the flag is true, drawing is left to the normal button
 * cell. While it is false, the cell draws its own background, border, and a disabled-style button
 * with grey text.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace JalvaVio.CustomControl
{
    /// <summary>
    /// 可禁用的按钮单元格，禁用时按钮画成灰色
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// base.Clone returns an instance of this runtime type, so the cast holds. Copying Enabled
        /// keeps clones made from the column's template carrying the flag.
        /// </summary>
        public override object Clone()
        {
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = this.Enabled;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Enabled cells draw exactly as a normal button cell does.
            if (this.Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            // 禁用时画背景、边框和灰色按钮
            using (SolidBrush brush = new SolidBrush(cellStyle.BackColor))
            {
                // The background fill covers the whole cell before the border and button are drawn
                // on top.
                graphics.FillRectangle(brush, cellBounds);
            }
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            // A 2-pixel inset on every side: a cell at (10,5) sized 100x24 gives a button at
            // (12,7) sized 96x20.
            Rectangle buttonArea = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, cellBounds.Width - 4, cellBounds.Height - 4);
            ButtonRenderer.DrawButton(graphics, buttonArea, PushButtonState.Disabled);
            // A formattedValue that is not a string becomes null here, so no text is drawn.
            TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, buttonArea, SystemColors.GrayText);
        }
    }
}
