/*
 * Sets up a grid to list electronic settlement certificates in six fixed columns.
 */
using System.Windows.Forms;
using DordaVik.FormSetter;

namespace DordaVik.Forms.Setters.ElectronicSettlementCertificates
{
    /// <summary>
    /// 电子结算凭证表格列设置
    /// </summary>
    class GridViewSetter : GridViewSetterBase
    {
        /// <summary>
        /// 电子结算凭证列表
        /// </summary>
        public void setDgvEcSettlCertList(DataGridView dgv)
        {
            // Stops the grid from adding columns of its own from the data source.
            dgv.AutoGenerateColumns = false;
            // Clearing first means repeat calls on one grid don't pile up duplicate columns.
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "发票号", "InvNo", 150);
            AddDGVColumn(dgv, "患者姓名", "PatName", 100);
            AddDGVColumn(dgv, "打印日期", "PrintDate", 150);
            AddDGVColumn(dgv, "上传批次号", "UpldBchno", 200);
            AddDGVColumn(dgv, "发票记录ID", "PrintPaymentInvDr", 100);
            AddDGVColumn(dgv, "医院ID", "HospDr", 80);
        }
    }
}
