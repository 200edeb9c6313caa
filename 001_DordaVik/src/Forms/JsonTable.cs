/*
 * Turns a JSON array into a table of text columns and binds that table to a grid under readable
 * headers. FromArray scans every object for column names before it builds any row. A field missing
 * from some objects therefore still gets a column and shows as an empty string there. Show then
 * builds the grid columns by hand and binds the table.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 把平台/中心返回的 JSON 数组转成表格数据，并按中文列名显示
    /// </summary>
    internal static class JsonTable
    {
        /// <summary>
        /// 每个对象一行，列为各对象中出现过的简单值字段（嵌套的对象/数组不成列），值按文本保存
        /// </summary>
        public static DataTable FromArray(JArray ja)
        {
            DataTable dt = new DataTable();
            if (ja == null)
                return dt;
            // Columns come from all objects first, so a field seen only in the last object still
            // gets a column; items that are not objects are skipped.
            foreach (JProperty p in ja.OfType<JObject>().SelectMany(o => o.Properties()))
            {
                if (!(p.Value is JContainer) && !dt.Columns.Contains(p.Name))
                    dt.Columns.Add(p.Name);
            }
            foreach (JObject jo in ja.OfType<JObject>())
            {
                DataRow dr = dt.NewRow();
                foreach (DataColumn dc in dt.Columns)
                    dr[dc] = jo[dc.ColumnName] == null ? "" : jo[dc.ColumnName].ToString();
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 按表的列建表格列（有中文名的用中文表头，bool 列为勾选框）后绑定
        /// </summary>
        public static void Show(DataGridView dgv, DataTable dt, IDictionary<string, string> headers)
        {
            // Only the columns built below appear, and clearing first keeps a second call from
            // duplicating them.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            foreach (DataColumn dc in dt.Columns)
            {
                // FromArray makes only string columns, so check boxes appear only for tables built
                // elsewhere.
                DataGridViewColumn col = dc.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                string header;
                col.Name = dc.ColumnName;
                col.DataPropertyName = dc.ColumnName;
                // A column with no entry in headers shows its raw field name.
                col.HeaderText = headers.TryGetValue(dc.ColumnName, out header) ? header : dc.ColumnName;
                dgv.Columns.Add(col);
            }
            dgv.DataSource = dt;
        }
    }
}
