// Stand-in for the Sunny.UI control library: UIPagination, a pager with previous/next buttons and a
// "page x / n" label, computed from TotalCount and PageSize.
using System;
using System.Windows.Forms;

namespace Sunny.UI
{
    public delegate void PageChangedEventHandler(object sender, int pageIndex, int pageSize);

    public class UIPagination : UserControl
    {
        /// <summary>
        /// Only previous and next buttons with a text label are shown, while Sunny.UI's pager also
        /// offers numbered page buttons and a box to jump to a page.
        /// </summary>
        private readonly Button btnPrev = new Button { Text = "上一页", AutoSize = true };
        private readonly Button btnNext = new Button { Text = "下一页", AutoSize = true };
        private readonly Label lblPage = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private int totalCount, pageSize = 20, activePage = 1;

        public UIPagination()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { btnPrev, lblPage, btnNext });
            Controls.Add(panel);
            btnPrev.Click += (s, e) => ActivePage--;
            btnNext.Click += (s, e) => ActivePage++;
            ShowPage();
        }

        /// <summary>页码改变后触发，参数为新页码（从 1 起）和每页条数</summary>
        public event PageChangedEventHandler PageChanged;

        /// <summary>总条数</summary>
        public int TotalCount { get => totalCount; set { totalCount = value; ShowPage(); } }

        /// <summary>每页条数</summary>
        public int PageSize { get => pageSize; set { pageSize = value; ShowPage(); } }

        // 总页数，至少 1
        private int PageCount => Math.Max(1, (totalCount + pageSize - 1) / pageSize);

        /// <summary>当前页码（从 1 起），超出范围时取最近的有效页；改变时触发 PageChanged</summary>
        public int ActivePage
        {
            get => activePage;
            set
            {
                int page = Math.Min(Math.Max(value, 1), PageCount);
                if (page == activePage) return;
                activePage = page;
                ShowPage();
                PageChanged?.Invoke(this, activePage, pageSize);
            }
        }

        private void ShowPage()
        {
            lblPage.Text = string.Format("第 {0} / {1} 页，共 {2} 条", activePage, PageCount, totalCount);
            btnPrev.Enabled = activePage > 1;
            btnNext.Enabled = activePage < PageCount;
        }
    }
}
