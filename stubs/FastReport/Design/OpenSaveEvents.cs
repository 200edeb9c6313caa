// Stand-in for the FastReport reporting library: the designer's custom save events.
namespace FastReport.Design
{
    /// <summary>
    /// Delegates and argument types for the designer's save events: a dialog handler sets FileName,
    /// and the report event carries a report with its file name.
    /// </summary>
    public delegate void OpenSaveDialogEventHandler(object sender, OpenSaveDialogEventArgs e);

    public delegate void OpenSaveReportEventHandler(object sender, OpenSaveReportEventArgs e);

    /// <summary>保存对话框事件参数：处理者给出文件名</summary>
    public class OpenSaveDialogEventArgs
    {
        public string FileName { get; set; } = "";
    }

    /// <summary>保存报表事件参数</summary>
    public class OpenSaveReportEventArgs
    {
        internal OpenSaveReportEventArgs(Report report, string fileName)
        {
            Report = report;
            FileName = fileName;
        }

        public Report Report { get; }
        public string FileName { get; }
    }
}
