// Stand-in for Microsoft.Office.Interop.Excel (the Excel host program driven through COM): a plain in-process
// workbook with exactly what DordaVik's Clearing export uses. SaveCopyAs writes a real .xlsx file through MiniExcel.
using System.Collections.Generic;
using System.Linq;
using MiniExcelLibs;
using MiniExcelLibs.OpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// Quit does nothing in this stub, unlike Excel, which closes the application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Add(XlWBATemplate Template)
        {
            return new Workbook();
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> items = new List<Worksheet> { new Worksheet() };

        public object this[int Index] => items[Index - 1];
    }

    public class Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();

        public bool Saved { get; set; }

        /// <summary>把第一张工作表写成xlsx文件</summary>
        public void SaveCopyAs(string Filename)
        {
            // Only the first sheet is written, as plain cell values, while Excel's SaveCopyAs
            // saves a copy of the whole workbook with its formatting.
            Worksheet sheet = Worksheets.items[0];
            int rows = sheet.cells.Keys.Select(k => k.Item1).DefaultIfEmpty(0).Max();
            int cols = sheet.cells.Keys.Select(k => k.Item2).DefaultIfEmpty(0).Max();
            var data = Enumerable.Range(1, rows).Select(r => Enumerable.Range(1, cols)
                .ToDictionary(c => c.ToString(), c => sheet.cells.TryGetValue(System.Tuple.Create(r, c), out object v) ? v : null));
            MiniExcel.SaveAs(Filename, data.ToList(), printHeader: false, excelType: ExcelType.XLSX,
                configuration: new OpenXmlConfiguration { FastMode = true, EnableAutoWidth = sheet.autoFit, AutoFilter = false, FreezeRowCount = 0 }, overwriteFile: true);
        }
    }

    public class Worksheet
    {
        internal readonly Dictionary<System.Tuple<int, int>, object> cells = new Dictionary<System.Tuple<int, int>, object>();
        internal bool autoFit;

        public Range Cells => new Range(this);

        public Range Columns => new Range(this);
    }

    public class Range
    {
        private readonly Worksheet sheet;

        internal Range(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>单元格赋值；以'开头的字符串按文本保存(不含')</summary>
        public object this[int RowIndex, int ColumnIndex]
        {
            set { sheet.cells[System.Tuple.Create(RowIndex, ColumnIndex)] = value is string s && s.StartsWith("'") ? s.Substring(1) : value; }
        }

        public Range EntireColumn => this;

        public void AutoFit()
        {
            sheet.autoFit = true;
        }
    }
}
