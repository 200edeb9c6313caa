/*
 * Fills combo boxes from in-memory DataTables: the interface box gets a single row built from the
 * current Global.inf session values, while the code boxes share one helper that turns a fixed
 * code/name table into rows, optionally headed by an empty entry. Each box shows the name column
 * and yields the code or ID column as its selected value.
 */
using System.Data;
using DordaVik.Variables;

namespace DordaVik.FormSetter
{
    /// <summary>
    /// 下拉框数据源设置
    /// </summary>
    class ComboxSetter
    {
        /// <summary>
        /// 医保接口下拉框：当前会话的医保接口（ID、HospitalDr、HospitalNO、InterfaceNO、AreaCode，取自Global.inf），显示接口编号
        /// </summary>
        public void setCbxInterfaceDataSource(Sunny.UI.UIComboBox cbx)
        {
            DataTable dt = new DataTable();
            // ID and HospitalDr are typed int, so the Global.inf values are converted when the row
            // is added; the box holds exactly one interface.
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("HospitalDr", typeof(int));
            dt.Columns.Add("HospitalNO");
            dt.Columns.Add("InterfaceNO");
            dt.Columns.Add("AreaCode");
            dt.Rows.Add(Global.inf.interfaceDr, Global.inf.hospitalDr, Global.inf.hospitalNO, Global.inf.interfaceID, Global.inf.areaCode);
            // Display and value members are set before DataSource so the first binding already
            // uses them.
            cbx.DisplayMember = "InterfaceNO";
            cbx.ValueMember = "ID";
            cbx.DataSource = dt;
        }

        /// <summary>
        /// 险种类型下拉框（国家编码）；addEmpty 时首项为空（不按险种过滤）
        /// </summary>
        public void setCbxInsutypeDataSource(System.Windows.Forms.ComboBox cbx, bool addEmpty)
        {
            // Each pair is code then name; the code becomes the value and the name the visible
            // text.
            setCbxCodeDataSource(cbx, addEmpty, new string[,] {
                { "310", "职工基本医疗保险" }, { "320", "公务员医疗补助" }, { "330", "大额医疗费用补助" },
                { "340", "离休人员医疗保障" }, { "390", "城乡居民基本医疗保险" }, { "392", "城乡居民大病医疗保险" },
                { "410", "长期照护保险" }, { "510", "生育保险" } });
        }

        /// <summary>
        /// 清算类别下拉框（国家编码）；addEmpty 时首项为空（不按清算类别过滤）
        /// </summary>
        public void setCbxClrTypeDataSource(System.Windows.Forms.ComboBox cbx, bool addEmpty)
        {
            setCbxCodeDataSource(cbx, addEmpty, new string[,] { { "11", "门诊" }, { "21", "住院" }, { "41", "药店购药" } });
        }

        /// <summary>
        /// 清算方式下拉框（国家编码）；addEmpty 时首项为空（不按清算方式过滤）
        /// </summary>
        public void setCbxClrWayDataSource(System.Windows.Forms.ComboBox cbx, bool addEmpty)
        {
            setCbxCodeDataSource(cbx, addEmpty, new string[,] {
                { "1", "按项目" }, { "2", "按单病种" }, { "3", "按病种分值" }, { "4", "按疾病诊断相关分组" },
                { "5", "按床日" }, { "6", "按人头" } });
        }

        /// <summary>
        /// 医疗类别下拉框（国家编码，及本地的门诊统筹）；addEmpty 时首项为空
        /// </summary>
        public void setCbxMedTypeDataSource(System.Windows.Forms.ComboBox cbx, bool addEmpty)
        {
            setCbxCodeDataSource(cbx, addEmpty, new string[,] {
                { "11", "普通门诊" }, { "12", "门诊挂号" }, { "13", "急诊" }, { "14", "门诊慢特病" },
                { "110104", "门诊统筹" }, { "21", "普通住院" }, { "22", "外伤住院" }, { "23", "转外诊治住院" },
                { "24", "急诊转住院" }, { "41", "定点药店购药" }, { "51", "生育门诊" }, { "52", "生育住院" } });
        }

        /// <summary>
        /// 编码/名称下拉框：编码为值，显示名称；addEmpty 时首项为空
        /// </summary>
        private void setCbxCodeDataSource(System.Windows.Forms.ComboBox cbx, bool addEmpty, string[,] items)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Code");
            dt.Columns.Add("Name");
            // The empty row has Code "", so SelectedValue is an empty string for that entry.
            if (addEmpty) dt.Rows.Add("", "");
            // GetLength(0) counts code/name pairs: setCbxClrTypeDataSource with addEmpty true
            // yields four rows, the empty one and then 11, 21 and 41, in array order.
            for (int n = 0; n < items.GetLength(0); n++)
                dt.Rows.Add(items[n, 0], items[n, 1]);
            cbx.DisplayMember = "Name";
            cbx.ValueMember = "Code";
            cbx.DataSource = dt;
        }
    }
}
