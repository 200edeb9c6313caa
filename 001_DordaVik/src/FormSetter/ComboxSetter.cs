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
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("HospitalDr", typeof(int));
            dt.Columns.Add("HospitalNO");
            dt.Columns.Add("InterfaceNO");
            dt.Columns.Add("AreaCode");
            dt.Rows.Add(Global.inf.interfaceDr, Global.inf.hospitalDr, Global.inf.hospitalNO, Global.inf.interfaceID, Global.inf.areaCode);
            cbx.DisplayMember = "InterfaceNO";
            cbx.ValueMember = "ID";
            cbx.DataSource = dt;
        }
    }
}
