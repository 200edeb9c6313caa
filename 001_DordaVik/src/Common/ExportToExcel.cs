/*
 * Writes a DataTable into a new single-sheet Excel workbook through COM automation and saves it to
 * the given path, returning that path on success, or an empty string after the error is logged.
 */
using System;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;

namespace DordaVik.Common
{
    public static class ExportToExcel
    {
        /// <summary>
        /// DataTable导出到Excel文件
        /// </summary>
        /// <param name="dt">数据</param>
        /// <param name="fileName">文件名（含路径）</param>
        /// <returns>保存的文件路径，失败返回空串</returns>
        public static string DataTabletoExcel(DataTable dt, string fileName)
        {
            Excel.Application xlApp = new Excel.Application();
            try
            {
                Excel.Workbook workbook = xlApp.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    // Excel cells are 1-based, so table column c goes to sheet column c+1, with
                    // headers on row 1.
                    worksheet.Cells[1, c + 1] = dt.Columns[c].ColumnName;
                }
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        // Data starts on row 2: table row 0, column 0 lands in cell (2,1), and
                        // each value is written as its ToString text.
                        worksheet.Cells[r + 2, c + 1] = dt.Rows[r][c].ToString();
                    }
                }
                worksheet.Columns.EntireColumn.AutoFit();
                // Marking the workbook saved lets Quit close Excel without a save prompt.
                workbook.Saved = true;
                workbook.SaveCopyAs(fileName);
                return fileName;
            }
            catch (Exception ex)
            {
                Variables.Global.writeLog("DataTabletoExcel", fileName, ex.Message);
                return "";
            }
            finally
            {
                xlApp.Quit();
            }
        }
    }
}
