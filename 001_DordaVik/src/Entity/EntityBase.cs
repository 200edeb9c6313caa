/*
 * Reads the runtime type's public properties by reflection to build grid columns and a JSON
 * object. SetHeaderText makes a column only for properties carrying both DisplayNameAttribute and
 * StringLengthAttribute. It sizes each column from UTF-8 byte counts and hooks a handler that
 * refits every column after a cell edit. ConvertToDBJson keys property values by their
 * ColumnAttribute names. Both width paths use 6.5 pixels per byte.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace DordaVik.Entity
{
    public class EntityBase
    {
        protected void AddDGVColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120, bool isAdapter = false)
        {
            // Name and DataPropertyName both take the property name, so binding and lookup by name
            // share one key; isAdapter switches to DisplayedCells auto-size, which overrides the
            // fixed width.
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = headerText;
            column.Width = width;
            column.DataPropertyName = dataPropertyName;
            column.Name = dataPropertyName;
            if (isAdapter)
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dgv.Columns.Add(column);
        }

        public void SetHeaderText(DataGridView dgv, Font font)
        {
            Type type = this.GetType();
            PropertyInfo[] properties = type.GetProperties();
            // Turning off auto-generation and clearing first leaves only attributed properties as
            // columns, and a repeated call does not duplicate them.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            dgv.Font = font;

            foreach (PropertyInfo property in properties)
            {
                DisplayNameAttribute displayNameAttribute = property.GetCustomAttribute<DisplayNameAttribute>();

                if (displayNameAttribute == null)
                {
                    continue;
                }

                string displayName = displayNameAttribute.DisplayName;
                int byteLength = CalculateVarCharLength(displayName);

                // 获取StringLengthAttribute特性
                StringLengthAttribute stringLengthAttribute = property.GetCustomAttribute<StringLengthAttribute>();
                // A property with a display name but no StringLength gets no column.
                if (stringLengthAttribute == null)
                {
                    continue;
                }
                int maxLength = stringLengthAttribute.MaximumLength;
                // The larger of byte count and maximum length sets the width: a 4-character
                // Chinese header is 12 bytes, so with MaximumLength 20 the width is (int)(20 *
                // 6.5) = 130; anything above 200 pixels auto-sizes instead.
                int width = maxLength > byteLength ? (int)(maxLength * 6.5f) : (int)(byteLength * 6.5f);
                bool auto = width > 200;
                AddDGVColumn(dgv, displayName, property.Name, width, auto);
            }
            // Each call adds one more subscription of this static handler to the grid.
            dgv.CellValueChanged += DataGridView_CellValueChanged;
        }

        /// <summary>
        /// 计算VarChar字符长度
        /// </summary>
        /// <returns></returns>
        public static int CalculateVarCharLength(string input)
        {
            // 使用UTF-8编码获取字符长度
            Encoding encoding = Encoding.UTF8;
            // Counts bytes, not characters: an ASCII letter is 1 byte, most CJK characters 3, and
            // an empty string gives 0.
            byte[] byteArray = encoding.GetBytes(input);

            return byteArray.Length;
        }

        public JObject ConvertToDBJson()
        {
            Type type = this.GetType();
            PropertyInfo[] properties = type.GetProperties();

            // 创建一个JsonObject实例
            JObject jsonObj = new JObject();

            // 遍历属性并将它们添加到JsonObject中
            foreach (PropertyInfo property in properties)
            {
                // 获取属性上的特性
                ColumnAttribute attribute = property.GetCustomAttribute<ColumnAttribute>();

                // 如果特性不为空，则使用特性中的名称作为Json属性的名称
                if (attribute == null) continue;

                string name = attribute.Name;
                // Properties are visited in GetProperties order, and two properties with the same
                // column name make JObject.Add throw.
                object value = property.GetValue(this);
                // 处理null值
                JToken jsonValue = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                jsonObj.Add(name, jsonValue);
            }

            return jsonObj;
        }

        /// <summary>
        /// Index -1 marks a header cell, so only edits in real cells trigger the refit of all
        /// columns.
        /// </summary>
        private static void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Columns are resized when the value of a cell changes.
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                // 调整所有列的列宽
                AdjustColumnWidths((DataGridView)sender);
            }
        }

        // 调整列宽的方法
        private static void AdjustColumnWidths(DataGridView dataGridView)
        {
            // For a widest value of 10 bytes the width is ceil(10 * 6.5) + 5 = 70 pixels; unlike
            // SetHeaderText, this ignores StringLength and the 200-pixel auto-size rule.
            for (int col = 0; col < dataGridView.Columns.Count; col++)
            {
                DataGridViewColumn column = dataGridView.Columns[col];
                // The width is measured in UTF-8 bytes, 6.5 pixels each as in SetHeaderText, with
                // the header as the minimum.
                float maxWidth = CalculateVarCharLength(column.HeaderText);
                float oldWidth = maxWidth;
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    // The new-row placeholder and null or empty values are skipped, so a column
                    // with no content falls back to its header width.
                    if (!row.IsNewRow && !string.IsNullOrEmpty(row.Cells[col].Value?.ToString()))
                    {
                        float contentWidth = CalculateVarCharLength(row.Cells[col].Value.ToString());
                        maxWidth = Math.Max(maxWidth, contentWidth);
                    }
                }

                // 设置列宽为最佳匹配
                column.Width = (int)Math.Ceiling(maxWidth * 6.5f) + 5; // 增加一些额外的空间
            }
        }
    }
}
