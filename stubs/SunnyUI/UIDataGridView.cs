// Stand-in for the Sunny.UI control library: UIDataGridView, a WinForms DataGridView with a
// current-row index and a stripe colour for the odd rows.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIDataGridView : DataGridView
    {
        /// <summary>当前行序号，无当前行时为 -1；设为 -1 取消当前行</summary>
        public int SelectedIndex
        {
            get => CurrentRow?.Index ?? -1;
            set
            {
                if (value < 0) { CurrentCell = null; ClearSelection(); return; }
                CurrentCell = Rows[value].Cells[Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index];
            }
        }

        /// <summary>奇数行（交替行）底色</summary>
        public Color StripeOddColor
        {
            get => AlternatingRowsDefaultCellStyle.BackColor;
            set => AlternatingRowsDefaultCellStyle.BackColor = value;
        }

        public Rectangle ZoomScaleRect { get; set; }
    }
}
