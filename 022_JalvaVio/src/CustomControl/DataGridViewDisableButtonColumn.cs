/*
 * A button column whose cell template is the disableable cell, so its new cells support the
 * Enabled flag.
 */
using System.Windows.Forms;

namespace JalvaVio.CustomControl
{
    /// <summary>
    /// 按钮列，其单元格可以禁用
    /// </summary>
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
}
