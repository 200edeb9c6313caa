/*
 * Gives subclasses one helper that appends a text-box column to a DataGridView, 120 pixels wide
 * unless a width is passed.
 */
using System.Windows.Forms;

namespace DordaVik.FormSetter
{
    public class GridViewSetterBase
    {
        protected void AddDGVColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            DataGridViewColumn c_column = new DataGridViewTextBoxColumn();
            c_column.HeaderText = headerText;
            c_column.Width = width;
            c_column.DataPropertyName = dataPropertyName;
            // Name matches DataPropertyName, so the column can be found by the name of the
            // property it binds to.
            c_column.Name = dataPropertyName;
            dgv.Columns.Add(c_column);
        }
    }
}
