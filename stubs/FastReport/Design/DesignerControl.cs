// Stand-in for the FastReport reporting library: the embeddable report designer, here a template
// text editor with the registered tables' columns beside it and a Save command.
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design.StandardDesigner
{
    /// <summary>报表设计器控件</summary>
    public class DesignerControl : UserControl, ISupportInitialize
    {
        readonly TextBox editor = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsReturn = true, AcceptsTab = true, Dock = DockStyle.Fill };
        readonly TreeView dataTree = new TreeView { Dock = DockStyle.Left, Width = 220 };
        Report report;

        public DesignerControl()
        {
            ToolStrip toolStrip = new ToolStrip { Dock = DockStyle.Top };
            toolStrip.Items.Add(new ToolStripButton("Save", null, (s, e) => SaveReport()) { Name = "btnSave" });
            Controls.Add(editor);
            Controls.Add(dataTree);
            Controls.Add(toolStrip);
        }

        /// <summary>
        /// AskSave, LayoutState, UIStyle and Zoom are only stored here, and nothing in this stub
        /// reads them. The FastReport designer applies them to its behaviour, layout and look.
        /// </summary>
        public bool AskSave { get; set; }
        public string LayoutState { get; set; } = "";
        public UIStyle UIStyle { get; set; }
        public float Zoom { get; set; } = 1F;

        /// <summary>编辑中的报表：显示模板文本与注册的表及列</summary>
        public Report Report
        {
            get { return report; }
            set
            {
                if (report != null)
                    report.Host = null;
                report = value;
                if (report != null)
                    report.Host = this;
                RefreshLayout();
            }
        }

        /// <summary>模板文本（编辑器内容）</summary>
        public string TemplateText
        {
            get { return editor.Text; }
            set { editor.Text = value; }
        }

        /// <summary>按当前报表重新显示</summary>
        public void RefreshLayout()
        {
            editor.Text = report == null ? "" : report.Template;
            dataTree.Nodes.Clear();
            if (report == null)
                return;
            foreach (DataSource source in report.Dictionary.Sources)
            {
                TreeNode node = dataTree.Nodes.Add(source.Name);
                foreach (DataColumn column in source.Table.Columns)
                    node.Nodes.Add(column.ColumnName + " : " + column.DataType.Name);
            }
            dataTree.ExpandAll();
        }

        /// <summary>保存：编辑器文本写回报表，依次触发 CustomSaveDialog、CustomSaveReport</summary>
        public void SaveReport()
        {
            if (report == null)
                return;
            report.Template = editor.Text;
            OpenSaveDialogEventArgs dialog = new OpenSaveDialogEventArgs();
            Config.DesignerSettings.OnCustomSaveDialog(this, dialog);
            Config.DesignerSettings.OnCustomSaveReport(this, new OpenSaveReportEventArgs(report, dialog.FileName));
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
