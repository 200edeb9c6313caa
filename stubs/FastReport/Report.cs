// Stand-in for the FastReport reporting library: the report (template text + registered data),
// laid out as plain text pages, printed to a file per printer, exported to PDF.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using FastReport.Design.StandardDesigner;
using FastReport.Export.Pdf;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// 报表：模板文本 + 注册的数据；Prepare 把模板与数据排成文本页
    /// </summary>
    public class Report : IDisposable
    {
        /// <summary>空报表保存时写出的最小模板</summary>
        internal const string EmptyTemplate = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Report/>";
        /// <summary>每页行数</summary>
        const int LinesPerPage = 60;
        static readonly Regex Expr = new Regex(@"\[(?:(\w+)\(\[?([^\[\]()]*)\]?\)|([^\[\]()]+))\]");
        static int printCount;

        internal string Template = "";
        internal DesignerControl Host;
        List<string> pages;

        public ReportDictionary Dictionary { get; } = new ReportDictionary();
        public PrintSettings PrintSettings { get; } = new PrintSettings();
        public PreviewControl Preview { get; set; }

        /// <summary>读取模板（UTF-8）</summary>
        public void Load(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
                Template = reader.ReadToEnd();
            pages = null;
        }

        /// <summary>保存模板（UTF-8，无 BOM）</summary>
        public void Save(Stream stream)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(string.IsNullOrEmpty(Template) ? EmptyTemplate : Template);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>注册数据集：每张表按表名成为一个数据源（未启用）</summary>
        public void RegisterData(DataSet data)
        {
            foreach (DataTable table in data.Tables)
                Dictionary.Add(new DataSource(table));
        }

        public DataSource GetDataSource(string name) => Dictionary.Find(name);

        /// <summary>把模板与启用的数据源排成文本页</summary>
        public bool Prepare()
        {
            // Only the template's Text attributes and a row-by-row dump of each enabled source are
            // laid out. FastReport instead builds pages from the report's bands and objects and
            // repeats data bands for each row.
            List<string> lines = HeaderLines().Select(Fill).ToList();
            foreach (DataSource source in Dictionary.Sources.Where(s => s.Enabled))
            {
                lines.Add("");
                lines.Add("[" + source.Name + "]");
                foreach (DataRow row in source.Table.Rows)
                    lines.Add(string.Join("  ", source.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + ": " + Format(row[c]))));
            }
            pages = new List<string>();
            for (int i = 0; i == 0 || i < lines.Count; i += LinesPerPage)
                pages.Add(string.Join("\r\n", lines.Skip(i).Take(LinesPerPage)));
            return true;
        }

        /// <summary>打印已准备的页；尚未准备时什么也不做</summary>
        public void PrintPrepared()
        {
            if (pages != null)
                PrintPages();
        }

        /// <summary>在 Preview 中显示已准备的页</summary>
        public void ShowPrepared()
        {
            // With Preview null this throws, while FastReport's ShowPrepared opens its own preview
            // window when no Preview control is set.
            Preview.PagesText = PagesText();
        }

        /// <summary>准备（如未准备）并交给 PrintSettings.Printer 打印</summary>
        public void Print()
        {
            if (pages == null)
                Prepare();
            // No print dialog is shown, even though PrintSettings.ShowDialog defaults to true. In
            // that case FastReport first asks for a printer, but here the pages always go straight
            // to a text file.
            PrintPages();
        }

        /// <summary>把已准备的页导出为 PDF（未准备时先准备）</summary>
        public void Export(PDFExport export, string fileName)
        {
            if (pages == null)
                Prepare();
            export.Write(pages, fileName);
        }

        /// <summary>已嵌在设计器控件中时不再打开；否则以模态窗口打开设计器</summary>
        public bool Design()
        {
            if (Host != null)
                return true;
            using (Form form = new Form { Text = "Designer", Width = 1000, Height = 700 })
            {
                DesignerControl designer = new DesignerControl { Dock = DockStyle.Fill };
                form.Controls.Add(designer);
                designer.Report = this;
                form.ShowDialog();
                designer.Report = null;
            }
            return true;
        }

        public void Dispose()
        {
            pages = null;
        }

        /// <summary>页眉行：模板 XML 中各元素的 Text 属性；不是 XML 时取模板各行</summary>
        IEnumerable<string> HeaderLines()
        {
            string text;
            try
            {
                text = string.Join("\n", XDocument.Parse(string.IsNullOrEmpty(Template) ? EmptyTemplate : Template)
                    .Descendants().Select(e => (string)e.Attribute("Text")).Where(t => t != null));
            }
            catch (XmlException)
            {
                text = Template;
            }
            return text.Replace("\r\n", "\n").Split('\n').Where(l => l.Trim() != "");
        }

        /// <summary>替换 [表.列] 与 [已注册函数(参数)]，取该表第一行的值</summary>
        string Fill(string text)
        {
            // Only [Source.Column] and [Function(argument)] are understood, and they take the
            // first row. FastReport compiles bracketed expressions as script code, so any other
            // expression stays as literal text here.
            return Expr.Replace(text, m =>
            {
                if (!m.Groups[1].Success)
                    return Value(m.Groups[3].Value) is object v ? Format(v) : m.Value;
                MethodInfo function = RegisteredObjects.FindFunction(m.Groups[1].Value);
                if (function == null)
                    return m.Value;
                return Format(function.Invoke(null, new[] { Value(m.Groups[2].Value) ?? m.Groups[2].Value }));
            });
        }

        object Value(string name)
        {
            int dot = name.IndexOf('.');
            DataSource source = dot > 0 ? Dictionary.Find(name.Substring(0, dot)) : null;
            string column = dot > 0 ? name.Substring(dot + 1) : "";
            if (source == null || !source.Enabled || !source.Table.Columns.Contains(column) || source.Table.Rows.Count == 0)
                return null;
            return source.Table.Rows[0][column];
        }

        static string Format(object value)
        {
            if (value is DataTable table)
                return "(" + table.Rows.Count + " rows)";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        string PagesText()
        {
            if (pages == null)
                return "";
            return string.Join("\r\n", pages.Select((p, i) => "---- Page " + (i + 1) + "/" + pages.Count + " ----\r\n" + p));
        }

        /// <summary>
        /// 替身打印机：把页写成文本文件，目录取环境变量 FASTREPORT_PRINTER_DIR，否则临时目录；
        /// 文件名 = 打印机名_时间_序号.txt
        /// </summary>
        void PrintPages()
        {
            string folder = Environment.GetEnvironmentVariable("FASTREPORT_PRINTER_DIR");
            if (string.IsNullOrEmpty(folder))
                folder = Path.GetTempPath();
            Directory.CreateDirectory(folder);
            string printer = string.IsNullOrEmpty(PrintSettings.Printer) ? "DefaultPrinter" : PrintSettings.Printer;
            foreach (char c in Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':' }))
                printer = printer.Replace(c, '_');
            string file = Path.Combine(folder, printer + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Interlocked.Increment(ref printCount) + ".txt");
            File.WriteAllText(file, PagesText(), new UTF8Encoding(false));
        }
    }

    /// <summary>打印设置</summary>
    public class PrintSettings
    {
        public string Printer { get; set; } = "";
        public bool ShowDialog { get; set; } = true;
    }

    /// <summary>报表字典：注册的数据源</summary>
    public class ReportDictionary
    {
        internal readonly List<DataSource> Sources = new List<DataSource>();

        public void Clear() => Sources.Clear();

        internal void Add(DataSource source)
        {
            Sources.RemoveAll(s => s.Name == source.Name);
            Sources.Add(source);
        }

        internal DataSource Find(string name) => Sources.FirstOrDefault(s => s.Name == name);
    }

    /// <summary>数据源：一张注册的表，Enabled 后模板可用</summary>
    public class DataSource
    {
        internal DataSource(DataTable table) { Table = table; }
        internal DataTable Table { get; }
        public string Name => Table.TableName;
        public bool Enabled { get; set; }
    }
}
