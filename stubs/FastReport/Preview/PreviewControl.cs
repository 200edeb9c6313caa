// Stand-in for the FastReport reporting library: the preview control, showing the prepared text
// pages in a read-only text box.
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Preview
{
    /// <summary>报表预览控件</summary>
    public class PreviewControl : UserControl
    {
        readonly TextBox pagesBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, BackColor = Color.White };

        public PreviewControl()
        {
            Controls.Add(pagesBox);
        }

        /// <summary>页面相对控件左上角的偏移</summary>
        public Point PageOffset
        {
            get { return new Point(Padding.Left, Padding.Top); }
            set { Padding = new Padding(value.X, value.Y, 0, 0); }
        }

        public string SaveInitialDirectory { get; set; }

        /// <summary>显示中的页文本</summary>
        public string PagesText
        {
            get { return pagesBox.Text; }
            internal set { pagesBox.Text = value; }
        }
    }
}
