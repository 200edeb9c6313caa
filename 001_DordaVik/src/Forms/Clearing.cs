/*
 * Reconciles settlement data with the center service from a WinForms form. The constructor fills
 * the interface, insurance type, clearing type, clearing way and medical type combo boxes.
 * Check_Single sends the summary row selected in dgvSettlSummary, together with the date pickers,
 * as a 3201 request. OthPlcCheck_Single sends the row selected in dgvOthCheck as a one-element
 * S3501 request. Each method signs in first and returns 0 on success, or -1 with a message in
 * error. Each also needs its grid to have a current row.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// 导出的明细TXT文件名（不含扩展名）
        /// </summary>
        private string txtName;

        /// <summary>
        /// 导出的明细TXT所在目录
        /// </summary>
        private string txtPath;

        /// <summary>
        /// 明细TXT压缩后的ZIP文件路径
        /// </summary>
        private string finalAchPath;

        /// <summary>
        /// 【9102】文件下载的返回
        /// </summary>
        private JObject jo9102Rtn;

        public Clearing()
        {
            InitializeComponent();
            FormSetter.ComboxSetter comboxSetter = new FormSetter.ComboxSetter();
            comboxSetter.setCbxInterfaceDataSource(cbxInterface);
            comboxSetter.setCbxInterfaceDataSource(cbInterface_2);
            comboxSetter.setCbxInterfaceDataSource(cbInterface_3);
            comboxSetter.setCbxInsutypeDataSource(cbInsutype_2, true);
            comboxSetter.setCbxClrTypeDataSource(cbClrType_2, true);
            comboxSetter.setCbxClrWayDataSource(cbClrWay_2, true);
            comboxSetter.setCbxMedTypeDataSource(cbxYllb, false);
        }

        /// <summary>
        /// Fails in two stages. The reply envelope is checked first by parseCenterReturnJson, then
        /// the business result output.stmtinfo.stmt_rslt must equal "0". Otherwise stmt_rslt_dscr
        /// becomes the error.
        /// </summary>
        private int Check_Single(out string error)
        {
            error = "";
            DataTable dataTable = (DataTable)this.dgvSettlSummary.DataSource;
            // Needs a selected row; the row is taken through the grid, so a sorted grid still gives
            // the DataTable row the user selected.
            int index = dataTable.Rows.IndexOf(((DataRowView)this.dgvSettlSummary.CurrentRow.DataBoundItem).Row);
            dynamic data = new JObject();
            data.insutype = dataTable.Rows[index]["insutype"].ToString();
            data.clr_type = dataTable.Rows[index]["clr_type"].ToString();
            // A non-empty settlement option text box takes precedence over the setl_optins value
            // stored in the selected row.
            if (this.tbSettlOption.Text != "")
            {
                data.setl_optins = this.tbSettlOption.Text;
            }
            else
            {
                data.setl_optins = dataTable.Rows[index]["setl_optins"].ToString();
            }
            data.medfee_sumamt = dataTable.Rows[index]["medfee_sumamt"].ToString();
            data.fund_pay_sumamt = dataTable.Rows[index]["fund_pay_sumamt"].ToString();
            data.acct_pay = dataTable.Rows[index]["acct_pay"].ToString();
            data.fixmedins_setl_cnt = dataTable.Rows[index]["fixmedins_setl_cnt"].ToString();
            // Both bounds keep the pickers' time part, so the range depends on the times shown as
            // well as the dates.
            data.stmt_begndate = this.dpST.Value.ToString("yyyy-MM-dd HH:mm:ss");
            data.stmt_enddate = this.dpED.Value.ToString("yyyy-MM-dd HH:mm:ss");
            JObject inpar = new JObject();
            inpar.Add("data", data);
            // The sign-in output is discarded. A failed sign-in only surfaces through the reply to
            // the call that follows.
            new CenterBusiness().signIn(out JObject _);
            InvokeHelper invokeHelper = new InvokeHelper();
            // Unlike S3501, this input is wrapped by setCenterInpar before it is sent.
            JObject center_outpar = invokeHelper.invokeCenterService("3201", JsonHelper.setCenterInpar("3201", inpar.ToString()));
            if (JsonHelper.parseCenterReturnJson(center_outpar, out error) != 0)
            {
                return -1;
            }
            if (JsonHelper.getDestValue(center_outpar, "output.stmtinfo.stmt_rslt") != "0")
            {
                error = JsonHelper.getDestValue(center_outpar, "output.stmtinfo.stmt_rslt_dscr");
                return -1;
            }
            return 0;
        }

        private int OthPlcCheck_Single(out string error)
        {
            error = "";
            DataTable dataTable = (DataTable)this.dgvOthCheck.DataSource;
            int rowIndex = dataTable.Rows.IndexOf(((DataRowView)this.dgvOthCheck.CurrentRow.DataBoundItem).Row);
            // Changes shared global state before the call. The area code stays set to this row's
            // insuplc_admdvs whatever the outcome.
            Global.inf.areaCode = dataTable.Rows[rowIndex]["insuplc_admdvs"].ToString();
            // int.Parse throws if BillType is not an integer.
            int billType = int.Parse(dataTable.Rows[rowIndex]["BillType"].ToString());
            dynamic inparob = new JObject();
            inparob.psn_no = dataTable.Rows[rowIndex]["PersonnelNO"].ToString();
            // BillType multiplies the amounts. For example, BillType -1 with Sumamt 120.50 gives
            // medfee_sumamt -120.50. With FundPaySumamt 80 and AccountPaySumamt 20 it gives
            // optins_pay_sumamt -100.
            inparob.medfee_sumamt = (decimal)billType * Convert.ToDecimal(dataTable.Rows[rowIndex]["Sumamt"].ToString());
            inparob.optins_pay_sumamt = (decimal)billType * (Convert.ToDecimal(dataTable.Rows[rowIndex]["FundPaySumamt"].ToString()) + Convert.ToDecimal(dataTable.Rows[rowIndex]["AccountPaySumamt"].ToString()));
            // The settlement time is sent in the compact yyyyMMddHHmmss form, unlike the dashed
            // dates used for 3201.
            inparob.mdtrt_setl_time = Convert.ToDateTime(dataTable.Rows[rowIndex]["SettlementTime"].ToString()).ToString("yyyyMMddHHmmss");
            inparob.trns_type = dataTable.Rows[rowIndex]["BillType"].ToString();
            inparob.mdtrt_id = dataTable.Rows[rowIndex]["MdtrtID"].ToString();
            inparob.setl_id = dataTable.Rows[rowIndex]["SettlementID"].ToString();
            JArray data = new JArray();
            data.Add(inparob);
            JObject inpar = new JObject();
            inpar.Add("data", data);
            new CenterBusiness().signIn(out JObject _);
            InvokeHelper invokeHelper = new InvokeHelper();
            // The input is sent without setCenterInpar wrapping.
            JObject center_outpar = invokeHelper.invokeCenterService("S3501", inpar.ToString());
            if (JsonHelper.parseCenterReturnJson(center_outpar, out error) != 0)
            {
                return -1;
            }
            // Only the first element of output.result is examined. Its prmmsg becomes the error
            // when succ_flag is not "0".
            if (JsonHelper.getDestValue(center_outpar, "output.result[0].succ_flag") != "0")
            {
                error = JsonHelper.getDestValue(center_outpar, "output.result[0].prmmsg");
                return -1;
            }
            return 0;
        }
    }
}
