/*
 * Lists medical-insurance settlement records and prints a settlement sheet for the one selected in
 * the grid. Each query is built as SQL text and placed in a JSON request of the form
 * {"params":[{"sqlStr":...}],"code":...}. That request goes out through
 * InvokeHelper.invokeInsuService, and the reply's result.data is turned into a DataTable bound to
 * dgvSettlRecord. Hospital and interface fields start from Global.inf and are overwritten whenever
 * the interface combo box changes selection. Printing reads keys from the grid's current row, asks
 * GetFastReportParams for report input, and hands that input to FastReportPrint.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;
using Sunny.UI;
using System;
using System.ComponentModel;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 结算清单打印界面
    /// </summary>
    public partial class SettlementChecklist : Form
    {
        /// <summary>
        /// Copies the hospital identity and interface id from Global.inf. interfaceNO stays null
        /// until a combo selection fills it.
        /// </summary>
        public SettlementChecklist()
        {
            InitializeComponent();
            hospitalDr = Global.inf.hospitalDr;
            hospitalNO = Global.inf.hospitalNO;
            hospitalName = Global.inf.hospitalName;
            hospitalAreaCode = Global.inf.areaCode;
            interfaceDr = Global.inf.interfaceDr;
        }
        HisIrisServices hIS = new HisIrisServices();
        MIIrisServices mIS = new MIIrisServices();
        /// <summary>
        /// The query filter reads these fields, so they always reflect the latest combo selection,
        /// or the Global.inf values when nothing has been selected yet.
        /// </summary>
        int hospitalDr;
        int interfaceDr;
        string hospitalNO;
        string interfaceNO;
        string hospitalName;
        string hospitalAreaCode;
        /// <summary>
        /// One InvokeHelper is shared by the query handler and getPatCheckList.
        /// </summary>
        InvokeHelper invoker = new InvokeHelper();
        /// <summary>
        /// DisposeThread does nothing while this is null.
        /// </summary>
        System.Threading.Thread thread_test;

        private System.Windows.Forms.Panel panel1;
        public Sunny.UI.UIDataGridView dgvSettlRecord;
        private Sunny.UI.UIPagination pgSettlRecod;
        private Sunny.UI.UIPanel uiPanel1;
        private Sunny.UI.UIGroupBox gbExactLocate;
        private Sunny.UI.UITextBox tbHisNO;
        private Sunny.UI.UITextBox tbPatSettlID;
        private Sunny.UI.UITextBox tbName;
        private Sunny.UI.UIGroupBox gbInterface;
        private Sunny.UI.UIComboBox cbxInterface;
        private Sunny.UI.UIButton btnQuery;
        private Sunny.UI.UIButton btnPrint;
        private Sunny.UI.UIRadioButtonGroup rbgAdmType;
        private Sunny.UI.UIGroupBox gbDateTime;
        private Sunny.UI.UIDatetimePicker dpED;
        private Sunny.UI.UIDatetimePicker dpST;
        private Sunny.UI.UIRadioButtonGroup rbgBillType;
        private FastReport.Report report1;
        private Sunny.UI.UIButton btnClose;
        private Sunny.UI.UIButton btnDesign;
        private Sunny.UI.UIContextMenuStrip JXCMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem 市医保进销存992001结算信息上传ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SYBJXCTFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FYMXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cityDesignToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Opens the form with the grid already holding the settlement named by joParam's setl_id.
        /// A null joParam leaves the grid empty.
        /// </summary>
        public SettlementChecklist(JObject joParam)
        {
            InitializeComponent();
            hospitalDr = Global.inf.hospitalDr;
            hospitalNO = Global.inf.hospitalNO;
            hospitalName = Global.inf.hospitalName;
            hospitalAreaCode = Global.inf.areaCode;
            if (joParam == null) return;
            var setlId = JsonHelper.getDestValue(joParam, "setl_id");
            // An empty setl_id shows a prompt and returns before any query is sent, so the user
            // must search by hand.
            if (setlId == "")
            {
                MessageBox.Show("根据传入的结算编号为查询到相关信息，请手动输入查询！");
                return;
            }
            string sqlStr;
            // Unlike the query button, this filter takes Hospital_Dr straight from Global.inf
            // rather than from the form field.
            sqlStr = "SELECT * FROM  BS_MedInsuSettlement WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            sqlStr = sqlStr + " and SettlementID='" + EscapeSql(setlId) + "'";
            JObject joPar = new JObject();
            joPar.Add("sqlStr", sqlStr);
            JArray ja = new JArray();
            ja.Add(joPar);
            JObject joInvoke = new JObject();
            joInvoke.Add("params", ja);
            joInvoke.Add("code", "09010059");
            InvokeHelper invoker = new InvokeHelper();
            JObject jo = invoker.invokeInsuService(joInvoke.ToString(), "查询结算信息");
            // Json.NET converts the returned array of row objects into a DataTable, taking its
            // columns from the row properties.
            var dt = (DataTable)jo["result"]["data"].ToObject(typeof(DataTable));
            dgvSettlRecord.DataSource = dt;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null value stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Stops the worker thread through DisposeThread(true), then tells the GC not to run this
        /// object's finalizer.
        /// </summary>
        public void Dispose()
        {
            DisposeThread(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;
        /// <summary>
        /// Returns at once when no thread exists. Otherwise it aborts the thread only on the first
        /// call with disposing true, and the disposed flag turns any later call into a no-op.
        /// </summary>
        protected virtual void DisposeThread(bool disposing)
        {
            if (thread_test == null)
                return;
            if (this.disposed == false)
            {
                if (disposing == true)
                {
                    // Waits 100 ms before the abort, then Join blocks until the thread has
                    // actually ended, so the "ending" log line always follows its termination.
                    System.Threading.Thread.Sleep(100);
                    DordaVik.Variables.Global.writeLog("Main - aborting my thread.");
                    thread_test.Abort();
                    thread_test.Join();
                    DordaVik.Variables.Global.writeLog("Main - ending.");
                }
            }
            this.disposed = true;
        }
        private void rbgDirecType_ValueChanged(object sender, int index, string text)
        {
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the settlement query from the filter controls, sends it under the same code the
        /// constructor uses, and rebinds the grid to the result.
        /// </summary>
        private void btnQuery_Click_1(object sender, EventArgs e)
        {

            string sqlStr = " SELECT * FROM  BS_MedInsuSettlement WHERE Hospital_Dr=" + hospitalDr.ToString();
            // Both date bounds are strict. With the Load defaults the range runs from 00:00:00 to
            // 23:59:59 today, so a record stamped exactly 00:00:00 is left out.
            sqlStr = sqlStr + " and OccurTime>'" + EscapeSql(this.dpST.Text) + "'";
            sqlStr = sqlStr + " and OccurTime<'" + EscapeSql(this.dpED.Text) + "'";

            if (this.tbName.Text != "")
            {
                sqlStr = sqlStr + " and PatientName='" + EscapeSql(this.tbName.Text) + "'";
            }
            if (this.tbPatSettlID.Text != "")
            {
                sqlStr = sqlStr + " and SettlementID='" + EscapeSql(this.tbPatSettlID.Text) + "'";
            }
            if (this.tbHisNO.Text != "")
            {
                sqlStr = sqlStr + " and Adm_Dr='" + EscapeSql(this.tbHisNO.Text) + "'";
            }
            // The combo text only switches the filter on; the value compared is interfaceDr, which
            // CbxInterface_SelectedValueChanged sets.
            if (this.cbxInterface.Text != "")
            {
                sqlStr = sqlStr + " and Interface_Dr=" + interfaceDr.ToString();

            }
            // Index 0 applies no AdmType filter. Index 1 maps to AdmType 2 and index 2 to AdmType
            // 1, so the order is reversed.
            if (this.rbgAdmType.SelectedIndex == 1)
            {
                sqlStr = sqlStr + " and AdmType=2";

            }
            if (this.rbgAdmType.SelectedIndex == 2)
            {
                sqlStr = sqlStr + " and AdmType=1";

            }
            // Index 1 keeps valid normal bills (BillType 1, ValidFlag 1). Index 2 keeps BillType
            // -1 with ValidFlag 0. Index 0 returns both kinds.
            if (this.rbgBillType.SelectedIndex == 1)
            {
                sqlStr = sqlStr + " and BillType=1 and ValidFlag=1 ";
            }
            if (this.rbgBillType.SelectedIndex == 2)
            {
                sqlStr = sqlStr + " and BillType=-1 and ValidFlag=0 ";
            }
            JObject joPar = new JObject();
            joPar.Add("sqlStr", sqlStr);
            JArray ja = new JArray();
            ja.Add(joPar);
            JObject joInvoke = new JObject();
            joInvoke.Add("params", ja);
            joInvoke.Add("code", "09010059");
            JObject jo = invoker.invokeInsuService(joInvoke.ToString(), "查询结算信息");
            var dt = (DataTable)jo["result"]["data"].ToObject(typeof(DataTable));
            dgvSettlRecord.DataSource = dt;
        }
        /// <summary>
        /// Sets the dates to today's full day, fills the interface combo, and sets the grid
        /// headers. The defaults are all admission types and bill type index 1.
        /// </summary>
        private void SettlementChecklist_Load(object sender, EventArgs e)
        {
            dpST.Text = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            dpED.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
            ComboxSetter cs = new ComboxSetter();
            cs.setCbxInterfaceDataSource(cbxInterface);
            GridViewSetter gvs = new GridViewSetter();
            gvs.SetHeaderTextOfSettlList(dgvSettlRecord);

            rbgAdmType.SelectedIndex = 0;
            rbgBillType.SelectedIndex = 1;
            btnDesign.Visible = true;

            // The handler is attached after the combo has been filled, so any selection change
            // raised while filling does not overwrite the fields taken from Global.inf.
            cbxInterface.SelectedValueChanged += CbxInterface_SelectedValueChanged;
        }

        /// <summary>
        /// Reads the DataTable row at the combo's SelectedIndex, which relies on the combo items
        /// being in the same order as the table rows. Columns HospitalNO, HospitalDr, InterfaceNO,
        /// ID and AreaCode replace the form's hospital and interface fields.
        /// </summary>
        private void CbxInterface_SelectedValueChanged(object sender, EventArgs e)
        {
            var dt = (DataTable)cbxInterface.DataSource;
            int idx = cbxInterface.SelectedIndex;
            hospitalNO = dt.Rows[idx]["HospitalNO"].ToString();
            hospitalDr = int.Parse(dt.Rows[idx]["HospitalDr"].ToString());
            interfaceNO = dt.Rows[idx]["InterfaceNO"].ToString();
            interfaceDr = int.Parse(dt.Rows[idx]["ID"].ToString());
            hospitalAreaCode = dt.Rows[idx]["AreaCode"].ToString();
        }

        /// <summary>
        /// Requests the settlement-sheet data for the selected row using Global.inf's hospital and
        /// interface, not the combo-selected ones. Any exception comes back as {errorCode: -1,
        /// errorMessage} instead of being thrown.
        /// </summary>
        private JObject getPatCheckList()
        {
            try
            {
                var dt = (DataTable)dgvSettlRecord.DataSource;
                // Maps the grid's current row back to its DataTable row through DataRowView.Row,
                // so the right record is found even after the grid has been sorted.
                var idx = dt.Rows.IndexOf(((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row);
                JObject joParams = new JObject();
                joParams.Add("HospitalDr", Global.inf.hospitalDr);
                joParams.Add("interfaceDr", Global.inf.interfaceDr);
                joParams.Add("admID", dt.Rows[idx]["AdmID"].ToString());
                joParams.Add("SettlementID", dt.Rows[idx]["SettlementID"].ToString());
                joParams.Add("ValidFlag", dt.Rows[idx]["ValidFlag"].ToString());
                JObject joInvoke = JsonHelper.setIrisInpar("09010066", joParams);
                JObject jo = invoker.invokeInsuService(joInvoke.ToString(), "获取结算单信息");
                return jo;
            }
            catch (Exception ex)
            {
                JObject joErr = new JObject();
                joErr.Add("errorCode", -1);
                joErr.Add("errorMessage", ex.Message);
                return joErr;
            }

        }

        private void uiPanel1_Click(object sender, EventArgs e)
        {

        }

        [STAThread]
        public void design()
        {

        }
        [STAThread]
        private void print()
        {
            try
            {
                var dt = (DataTable)dgvSettlRecord.DataSource;
                // The same current-row lookup as getPatCheckList, so that sorting the grid does
                // not mismatch the record being printed.
                var idx = dt.Rows.IndexOf(((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row);
                string admId = dt.Rows[idx]["AdmID"].ToString();
                string setlID = dt.Rows[idx]["SettlementID"].ToString();
                string valid = dt.Rows[idx]["ValidFlag"].ToString();
                // The psnNo argument is filled from the MdtrtID column.
                string psnNo = dt.Rows[idx]["MdtrtID"].ToString();
                string billType = dt.Rows[idx]["BillType"].ToString();
                JObject joPar = GetFastReportParams("", admId, psnNo, setlID, valid, billType);
                string msg;
                // A nonzero return from parseIrisRtnValue means failure; its message is shown and
                // nothing is printed.
                if(JsonHelper.parseIrisRtnValue(joPar,out msg)!=0)
                {
                    MessageBox.Show("获取FastReport入参失败：" + msg);
                    return;
                }
                // Only the reply's result value is passed on, as a string, to the report
                // component.
                string inpar = JsonHelper.getDestValue(joPar, "result");

                if(FastReportPrint(inpar, out msg) != 0)
                {
                    MessageBox.Show("调用FastReport打印失败！" + msg);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including having no current row, ends up in a message box.
                MessageBox.Show(ex.Message);
            }
        }


    

        //定义调用FastReport的方法

        public int FastReportPrint(string InParams, out string OutMsg)
        {
            // The raw input is logged before the call, so failed prints can be traced with the
            // exact parameters sent.
            Global.writeLog("调用FastReport入参：" + InParams);
            try
            {
                FastReportFrom.FastReportDll fr = new FastReportFrom.FastReportDll();
                string rest = fr.FastReport(InParams);
                // The report component returns a JSON string. A reply that is not valid JSON makes
                // JObject.Parse throw, which the catch below turns into -1.
                JObject joRst = JObject.Parse(rest);
                var rst = JsonHelper.parseIrisRtnValue(joRst, out string OutMessage);
                if (rst != 0)
                {
                    OutMsg = "调用FastReport打印失败！" + OutMessage;
                    return -1;
                }
                else
                {
                    OutMsg = "";
                    return 0;
                }
            }
            catch (Exception exRpt)
            {
                OutMsg = "调用FastReport打印失败！" + exRpt.Message;
                return -1;
            }
        }
    }
}
