/*
 * Handles two menu commands on the settlement record grid: one opens the FastReport designer for
 * the selected settlement, the other prints its settlement list, and both refuse to run on an
 * empty grid. Each reads the selected row and writes its admission type into the shared
 * Variables.Global.pat before the report call. The design path fetches report parameters, stops on
 * a nonzero parsed return code, and hands the "result" value to FastReportPrint. The print path
 * also stores the insured area code and then calls cityPrint.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class SettlementChecklist : Form
    {
        #region --设计结算清单--
        private void cityDesignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvSettlRecord.RowCount <= 0)
            {
                MessageBox.Show("请先查询结算数据!");
                return;
            }
            try
            {
                // The IDs are read from the table row bound to the current grid row, so a sorted
                // grid still gives the chosen settlement; a null CurrentRow throws here and lands
                // in the catch.
                DataTable dt = (DataTable)this.dgvSettlRecord.DataSource;
                int index = dt.Rows.IndexOf(((DataRowView)this.dgvSettlRecord.CurrentRow.DataBoundItem).Row);
                // admType comes from the grid cell rather than the table row; a null or
                // non-numeric value throws here and the catch shows its message.
                Variables.Global.pat.admType = int.Parse(dgvSettlRecord.CurrentRow.Cells["admType"].Value.ToString());
                string admID = dt.Rows[index]["AdmID"].ToString();
                string settlementId = dt.Rows[index]["SettlementID"].ToString();
                string validFlag = dt.Rows[index]["ValidFlag"].ToString();
                string medicalId = dt.Rows[index]["MdtrtID"].ToString();
                string billType = dt.Rows[index]["BillType"].ToString();
                JObject reqExpansion = new JObject();
                // MdtrtCertType travels in a separate JObject passed alongside the positional IDs
                // to cityGetFastReportParams.
                reqExpansion.Add("MdtrtCertType", dt.Rows[index]["MdtrtCertType"].ToString());
                     JObject reportParams = cityGetFastReportParams("Y", admID, medicalId, settlementId, validFlag, billType, reqExpansion);
                // Any nonzero code from parseIrisRtnValue aborts with its eMsg, and the same eMsg
                // variable is reused for the FastReportPrint error.
                if (JsonHelper.parseIrisRtnValue(reportParams, out string eMsg) != 0)
                {
                    MessageBox.Show("获取FastReport入参失败：" + eMsg);
                    return;
                }
                var jsonStr = JsonHelper.getDestValue(reportParams, "result");
                if (FastReportPrint(jsonStr, out eMsg) != 0)
                {
                    MessageBox.Show("调用FastReport设计失败！" + eMsg);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region --结算清单打印
        private void cityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A missing CurrentRow is caught here before any cell is read, unlike in the design
            // handler.
            if (dgvSettlRecord.RowCount <= 0 || dgvSettlRecord.CurrentRow == null)
            {
                MessageBox.Show("请先查询结算数据!");
                return;
            }
            // Cells are read through the grid row index directly, not through the bound DataTable.
            int index = this.dgvSettlRecord.CurrentRow.Index;
            string billType= this.dgvSettlRecord.Rows[index].Cells["BillType"].Value.ToString();

            // These reads and this int.Parse run before the try, so a null cell or non-numeric
            // admType escapes this handler instead of being logged.
            Variables.Global.pat.admType= int.Parse(dgvSettlRecord.Rows[index].Cells["admType"].Value.ToString());

            JObject requestData = new JObject();
            requestData.Add("mdtrt_id", dgvSettlRecord.Rows[index].Cells["MdtrtID"].Value.ToString());
            requestData.Add("setl_id", dgvSettlRecord.Rows[index].Cells["SettlementID"].Value.ToString());
            requestData.Add("psn_no", dgvSettlRecord.Rows[index].Cells["PersonnelNO"].Value.ToString());
            requestData.Add("med_type", dgvSettlRecord.Rows[index].Cells["MedicalType"].Value.ToString());
            JObject inParams = new JObject();
            inParams.Add("data", requestData);
            Variables.Global.pat.insuplc_admdvs = dgvSettlRecord.Rows[index].Cells["insuplc_admdvs"].Value.ToString();

            try
            {
                cityPrint();
            }
            catch (Exception ex)
            {
                // Only exceptions thrown by cityPrint reach this catch, where each is both logged
                // and shown.
                Variables.Global.writeLog("结算单打印异常:"+ex.Message);
                MessageBox.Show("打印异常:" + ex.Message);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose; on finalization
            // only the base cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
