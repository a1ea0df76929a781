/*
 * Extension helpers: one switches a grid cell between editable black-on-white and read-only with
 * transparent text on the control colour, which hides its value; the other scales an int.
 */
using System.Windows.Forms;
using SeeSharpTools.JY.GUI.Properties;
using System.Drawing;
using SeeSharpTools.JY.GUI;

namespace JalvaVio.DIO
{
    public static class HelperUtils
    {
        public static void EnableDataGridViewTextCell(this DataGridViewCell cell, bool enable)
        {
            if (enable)
            {
                cell.ReadOnly = false;
                cell.Style.ForeColor = Color.Black;
                cell.Style.SelectionForeColor = Color.Black;
                cell.Style.BackColor = Color.White;
            }
            else
            {
                cell.ReadOnly = true;
                cell.Style.ForeColor = Color.Transparent;
                cell.Style.SelectionForeColor = Color.Transparent;
                cell.Style.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Multiplies, then truncates toward zero: 100.Factor(1.5) gives 150, and 10.Factor(0.75)
        /// gives 7.5, cast to 7.
        /// </summary>
        public static int Factor(this int width, double factor)
        {
            return (int)(width * factor);
        }
    }
}
