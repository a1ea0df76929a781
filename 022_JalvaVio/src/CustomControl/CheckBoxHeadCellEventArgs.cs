/*
 * Signature for a handler called when a header checkbox cell in a grid is clicked.
 */
using System.Windows.Forms;

namespace JalvaVio.CustomControl
{
    public delegate void CheckBoxClickedHandler(DataGridView gridView, CheckBoxHeaderCellEventArgs e);
}
