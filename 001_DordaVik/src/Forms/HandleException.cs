/*
 * Windows form for repairing failed medical-insurance transactions. Each tab queries a table
 * (settlements, transaction logs or outpatient registrations) by building a SQL string from its
 * filters, sends it to the platform service and binds the returned JSON rows to a grid. Action
 * buttons then read the selected grid row and send a reversal (2601) or cancel request to the
 * center. Some actions go on to undo the platform record, and each step runs only when the step
 * before it returned 0. Every action writes the insured area code into the shared Global.pat
 * before calling the center, overwriting whatever an earlier action left there.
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
using System.Linq;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class HandleException : Form
    {
        private UITabControl tcReverse;
        private TabPage tpLogReverse;
        private Panel panel1;
        private UIDataGridView dgvLog;
        private UIPagination pgSettlRecod;
        private UIPanel uiPanel1;
        private UIGroupBox gbInterface;
        private UIGroupBox gbDateTime;
        private UIDatetimePicker dpED_Log;
        private UIDatetimePicker dpST_Log;
        private TabPage tpHandReverse;
        private TabPage tpSettlReverse;
        private UIButton btnQueryLog;
        private UIButton btnReverseByLog;
        private Panel panel2;
        private UIDataGridView dgvSettlRecord;
        private UIPagination uiPagination1;
        private UIPanel uiPanel2;
        private UIGroupBox gbExactLocate;
        private UITextBox tbHisNO;
        private UITextBox tbPatSettlID;
        private UITextBox tbName;
        private UIButton btnQuerySettleRec;
        private UIButton btnReverseBySettl;
        private UIRadioButtonGroup rbgBillType;
        private UIRadioButtonGroup rbgAdmType;
        private UIGroupBox uiGroupBox2;
        private UIDatetimePicker dpED_Settl;
        private UIDatetimePicker dpST_Settl;
        private TabPage tpCancleOutPatReg;
        private Panel panel3;
        private UIDataGridView dgvOutPatReg;
        private UIPagination uiPagination2;
        private UIPanel uiPanel3;
        private UIGroupBox uiGroupBox3;
        private UITextBox tbOutPatPsnNO;
        private UITextBox tbOutPatRegID;
        private UITextBox tbOutPatName;
        private UIButton btnQueryOutPatReg;
        private UIButton btnCancleOutPatReg;
        private UIGroupBox uiGroupBox5;
        private UIDatetimePicker dpED_OutPatReg;
        private UIDatetimePicker dpST_OutPatReg;
        private UIPanel uiPanel4;
        private UIButton btnPatInfoShow;
        private UIButton btPatInfo_ex;
        private UIPanel uiPanel5;
        private UISplitContainer uiSplitContainer3;
        private UIGroupBox uiGroupBox6;
        private UIRichTextBox rtbInparam;
        private UIGroupBox uiGroupBox7;
        private UIRichTextBox rtbOutparam;
        private UITextBox tbPsnNO;
        private UILabel uiLabel3;
        private UITextBox tbTransNO;
        private UILabel uiLabel2;
        private UIButton btnCancleOutPatFee;
        private UIGroupBox gbOther;
        private UITextBox tbCBD_Log;
        private UILabel uiLabel5;
        private UITextBox tbCBD_Hand;
        private UILabel uiLabel4;
        private UIButton btCancleSettl;
        private TabPage tpSignQuery;
        private UIPagination uiPagination3;
        private UIPanel uiPanel6;
        private UIButton btnCancelSign;
        private UIGroupBox gbQuery;
        private UITextBox edtSignOpterNo;
        private UITextBox edtSignNo;
        private UIButton btnSignQuery;
        private UIButton btnExit;
        private UIGroupBox uiGroupBox4;
        private UIDatetimePicker dtSignEnd;
        private UIDatetimePicker dtSignBegin;
        private UIDataGridView dgvSignQuery;
        private UIButton uiButton1;
        private UITextBox edtOpterName;
        private UIButton uiButton4;
        private UIButton uiButton3;
        private UIButton uiButton2;
        private UITextBox tb_DealNo;
        private UICheckBox Chk_DealNo;
        private UICheckBox ChkFZJK;
        private UICheckBox ChkJXC;

        private IContainer components = null;

        private CenterBusiness cBus = new CenterBusiness();

        private HisMainBusiness hBus=new HisMainBusiness();

        HisIrisServices hIS = new HisIrisServices();

        MIIrisServices mIS = new MIIrisServices();

        /// <summary>
        /// Shared by the reversal and manual-call handlers; the two query handlers that call
        /// invokeInsuService and the log reversal create their own local instance instead.
        /// </summary>
        InvokeHelper invoker = new InvokeHelper();

        AutoResizeForm asc = new AutoResizeForm();//调用类，实例化一个

        public HandleException()
        {
            InitializeComponent();

            // Both sizing calls come after InitializeComponent, so the controls they measure
            // already exist.
            asc.controllInitializeSize(this);//这行代码必须加上，否则无法实现自适应

            asc.controlAutoSize(this);
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        private void HandleException_Load(object sender, EventArgs e)
        {
           
            // Each tab's range defaults to the whole of today, from 00:00:00 to 23:59:59.
            dpST_Log.Text = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            dpED_Log.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            dpST_Settl.Text = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            dpED_Settl.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            dpST_OutPatReg.Text = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            dpED_OutPatReg.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            dtSignBegin.Text = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            dtSignEnd.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            // Columns come from GridViewSetter below rather than from the returned table's column
            // names.
            dgvSettlRecord.AutoGenerateColumns = false;
            

            GridViewSetter gs = new GridViewSetter();
            gs.SetHeaderTextOfSettlList(dgvSettlRecord);
            gs.SetHeaderTextOfCenterLog(dgvLog);
            gs.SetHeaderTextOfRegister(dgvOutPatReg);
            gs.SetHeaderTextOfSign(dgvSignQuery);

            // Index 0 adds no admType filter in the settlement query; index 1 on the bill type
            // adds BillType=1.
            rbgAdmType.SelectedIndex = 0;
            rbgBillType.SelectedIndex = 1;

        }

        private void btnQuerySettleRec_Click(object sender, EventArgs e)//根据结算信息查询导致的异常
        {
            // The patient name is required here, so every settlement query is also filtered by
            // name.
            if (tbName.Text == "")
            {
                MessageBox.Show("请输入患者姓名！");

            }
            else
            {
                string sqlStr = "SELECT * FROM  BS_MedInsuSettlement WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();

                // Both time bounds are strict, so a record stamped exactly 00:00:00 under the
                // default range is not returned.
                sqlStr = sqlStr + " and OccurTime>'" + dpST_Settl.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sqlStr = sqlStr + " and OccurTime<'" + dpED_Settl.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";

                if (tbName.Text != "")
                {
                    sqlStr = sqlStr + " and PatientName='" + SqlText(tbName.Text) + "'";
                }
                if (tbPatSettlID.Text != "")
                {
                    sqlStr = sqlStr + " and SettlementID='" + SqlText(tbPatSettlID.Text) + "'";
                }
                if (tbHisNO.Text != "")
                {
                    sqlStr = sqlStr + " and Adm_Dr='" + SqlText(tbHisNO.Text) + "'";
                }
                // Index 0 of either radio group adds no condition, so it matches all types; bill
                // type index 2 maps to BillType=-1.
                if (rbgAdmType.SelectedIndex == 1) { sqlStr += " and admType=1";}
                if (rbgAdmType.SelectedIndex == 2) { sqlStr += " and admType=2"; }
                if (rbgBillType.SelectedIndex == 1) { sqlStr += " and BillType=1"; }
                if (rbgBillType.SelectedIndex == 2) { sqlStr += " and BillType=-1"; }
                //admType 1门诊2住院
                //issueBill 1收费 2退款

                JObject sqlParam = new JObject();
                // The SQL travels as the sqlStr field of the single object in the params array,
                // sent under code 09010059.
                sqlParam.Add("sqlStr", sqlStr);

                JArray array = new JArray();
                array.Add(sqlParam);

                JObject obj = new JObject();
                obj.Add("params", array);
                obj.Add("code", "09010059");
                InvokeHelper invoker = new InvokeHelper();


                JObject rtnData = invoker.invokeInsuService(obj.ToString(), "查询结算信息");

                MessageBox.Show(rtnData.ToString());

                MessageBox.Show(rtnData["result"]["data"].ToString());
                // An empty result is detected by comparing the serialized data node with the text
                // "[]"; otherwise the JSON rows are converted into a DataTable for the grid.
                if (rtnData["result"]["data"].ToString() == "[]")
                {
                    MessageBox.Show("查询结果为空！");

                }
                else
                {
                    DataTable dt = (DataTable)rtnData["result"]["data"].ToObject(typeof(DataTable));
                    dgvSettlRecord.DataSource = dt;

                }
            }
        }
        private void btnReverseBySettl_Click(object sender, EventArgs e)//凭借住院专属唯一ID自动进行冲正
        {
            // The grid's source is the DataTable bound by the settlement query, so a query must
            // have run before a row can be selected.
            DataTable dt = (DataTable)dgvSettlRecord.DataSource;

            string excStr = "";
            //获取冲正交易中入参需要的信息（经表格取行，表格排序后仍是所选行）
            if (dgvSettlRecord.CurrentRow == null)
            {
                MessageBox.Show("请先查询并选择结算记录！");
                return;
            }
            // The row index is looked up through the bound DataRow, not the grid index.
            int row = dt.Rows.IndexOf(((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row);
            // Written into shared Global.pat before the center call, replacing any earlier value.
            Global.pat.insuplc_admdvs = dt.Rows[row]["insuplc_admdvs"].ToString();
            string mdtrtId = dt.Rows[row]["MdtrtID"].ToString();
            string psn_no = dt.Rows[row]["PersonnelNO"].ToString();
            string adm_Dr = dt.Rows[row]["AdmID"].ToString();
            string setlId = dt.Rows[row]["SettlementID"].ToString();
            
            JObject jsonToCenter = new JObject();
            JObject dataObj = new JObject();
            dataObj.Add("omsgid", dt.Rows[row]["msgid"].ToString());
            dataObj.Add("psn_no", dt.Rows[row]["PersonnelNO"].ToString());
            //区分被冲正交易级别
            string oinfno = "";
            // The logged infno picks the original transaction code for the reversal; any value
            // other than 1 or 2 leaves oinfno empty.
            if (dt.Rows[row]["infno"].ToString() == "1") oinfno = "2207";
            if (dt.Rows[row]["infno"].ToString() == "2") oinfno = "2304";

            dataObj.Add("oinfno",oinfno);
            jsonToCenter.Add("data", dataObj);
            MessageBox.Show(jsonToCenter.ToString());
            // The 2601 reversal refers to the original message by its msgid and person number.
            JObject cenretRtnObj = invoker.invokeCenterService("2601", JsonHelper.setCenterInpar("2601", jsonToCenter.ToString()));

            // The platform cancel below runs only when the center reversal returned 0; a platform
            // failure is reported as a partial success.
            if (JsonHelper.parseCenterRtnValue(cenretRtnObj, out excStr) != 0)
            {
                MessageBox.Show("冲正失败:" + excStr);

            }
            else
            {

                // Carries the identifiers read from the selected row plus the hospital, and is
                // sent as input to platform code 09010052.
                dynamic cancelInput = new JObject();
                cancelInput.admID = adm_Dr;
                cancelInput.PersonalNO = psn_no;
                cancelInput.mdtrt_id = mdtrtId;
                cancelInput.setl_id = setlId;
                cancelInput.HospitalDr = Global.inf.hospitalDr;

                JObject rtnThere = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010052", (JObject)cancelInput).ToString(), "取消结算信息");
                if (JsonHelper.parseIrisRtnValue(rtnThere, out excStr) != 0)
                {
                    excStr = "中心取消结算成功但云HIS平台取消失败，请联系管理员！" + excStr;
                    MessageBox.Show(excStr);
                }
            }
        }

        private void btCancleSettl_Click(object sender, EventArgs e)
        {
            string excStr;
            DataTable dt = (DataTable)dgvSettlRecord.DataSource;
            string errMsg = "";
            //获取冲正交易中入参需要的信息（经表格取行，表格排序后仍是所选行）
            if (dgvSettlRecord.CurrentRow == null)
            {
                MessageBox.Show("请先查询并选择结算记录！");
                return;
            }
            // Requires a settlement query and a selected row, like the reversal handler above.
            int row = dt.Rows.IndexOf(((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row);
            MessageBox.Show("111");
            Global.pat.insuplc_admdvs = dt.Rows[row]["insuplc_admdvs"].ToString();
            MessageBox.Show(dt.Rows[row]["insuplc_admdvs"].ToString());
            MessageBox.Show(Global.pat.insuplc_admdvs);
            // The cancel calls below receive only a transaction code, so the selected record's
            // identifiers are placed in Global.pat beforehand.
            Global.pat.mdtrtID = dt.Rows[row]["MdtrtID"].ToString();
            Global.pat.psn_no = dt.Rows[row]["PersonnelNO"].ToString();
            Global.pat.settlID = dt.Rows[row]["SettlementID"].ToString();
            // int.Parse throws a FormatException if AdmID is empty or not an integer.
            Global.pat.adm_Dr = int.Parse(dt.Rows[row]["AdmID"].ToString());
            // Three steps run in order, each only if the previous one returned 0: center
            // settlement cancel (2305), platform settlement cancel, then center register cancel
            // (2405).
            if (cBus.cancleSettlement("2305", out excStr) != 0) //取消住院结算
            {
                MessageBox.Show("取消中心结算信息失败！" + excStr);

            }
            else
            {
                // On success excStr holds the center's JSON reply; the settlement id is read from
                // output.setlinfo.setl_id in it and passed to the platform cancel, which reuses
                // excStr for its own output.
                if (mIS.cancleSettlement(JsonHelper.getDestValue(JObject.Parse(excStr), "output.setlinfo.setl_id"), out excStr) != 0)//再取消医保平台结算
                {
                    MessageBox.Show("中心结算取消成功，医保平台结算信息取消失败！" + excStr);
                }
                else
                {
                    if (cBus.cancleRegister("2405", out excStr) != 0)//再取消离院登记
                    {
                        MessageBox.Show("中心，医保平台及HIS结算信息取消成功，取消出院登记失败！请手工取消出院登记！" + excStr);
                    }
                }
            }
        }
        /// <summary>
        /// 查询中心交易日志；医保平台交易日志；
        /// </summary>
        private int iLog = 0;
        private int iSettl = 0;
        private int iReg = 0;
        private void btnQueryLog_Click(object sender, EventArgs e)
        {
            // Unlike the settlement query, logs are filtered by date only, with inclusive bounds,
            // so both end days are included in full.
            string sqlStr = "SELECT * FROM  BS_MedInsuTransactionLog WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();

            sqlStr = sqlStr + " and InfDate>='" + dpST_Log.Value.ToString("yyyy-MM-dd") + "'";
            sqlStr = sqlStr + " and InfDate<='" + dpED_Log.Value.ToString("yyyy-MM-dd") + "'";

            if (tbPsnNO.Text != "")
            {
                sqlStr = sqlStr + " and PSNNO='" + SqlText(tbPsnNO.Text) + "'";
            }
            if (tbTransNO.Text != "")
            {
                sqlStr = sqlStr + " and Infno='" + SqlText(tbTransNO.Text) + "'";
            }

            JObject sqlParam = new JObject();            
            sqlParam.Add("sqlStr", sqlStr);
            // Here the bare sqlStr object goes through mIS.QueryTransactionLog rather than the
            // params-array request used by the other two queries.
            JObject rtnData = mIS.QueryTransactionLog(sqlParam);
            try {
                // A reply without a result or data node throws here, and the catch shows the
                // exception message.
                if (rtnData["result"]["data"].ToString() == "[]")
                {
                    MessageBox.Show("查询结果为空！");
                    return;

                }

                DataTable dt = (DataTable)rtnData["result"]["data"].ToObject(typeof(DataTable));
                dgvLog.DataSource = dt;
                return;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            

        }

        private void btnReverseByLog_Click(object sender, EventArgs e)
        {
            InvokeHelper invoker = new InvokeHelper();
            DataTable dt = (DataTable)dgvLog.DataSource;
            JObject jsonToCenter = new JObject();
            JObject dataObj = new JObject();
            //获取冲正交易中入参需要的信息（经表格取行，表格排序后仍是所选行）
            if (dgvLog.CurrentRow == null)
            {
                MessageBox.Show("请先查询并选择交易日志！");
                return;
            }
            // Same lookup through the bound DataRow as in the settlement handlers; the log columns
            // are named psn_no and infno rather than PersonnelNO.
            int row = dt.Rows.IndexOf(((DataRowView)dgvLog.CurrentRow.DataBoundItem).Row);
            // A value typed in tbCBD_Log overrides the area code stored with the log row.
            if (tbCBD_Log.Text != "")
            {
                Global.pat.insuplc_admdvs = tbCBD_Log.Text;
            }
            else
                Global.pat.insuplc_admdvs = dt.Rows[row]["insuplc_admdvs"].ToString();
            dataObj.Add("omsgid", dt.Rows[row]["msgid"].ToString());
            dataObj.Add("psn_no", dt.Rows[row]["psn_no"].ToString());
            // The logged infno is sent as-is, with no mapping as in the settlement reversal.
            dataObj.Add("oinfno", dt.Rows[row]["infno"].ToString());

            jsonToCenter.Add("data", dataObj);
            JObject rtndata = invoker.invokeCenterService("2601", JsonHelper.setCenterInpar("2601", jsonToCenter.ToString()));

            string excStr = "";
            if (JsonHelper.parseCenterRtnValue(rtndata, out excStr) != 0)
            {
                MessageBox.Show("冲正失败" + excStr);

            }
            else
            {
                MessageBox.Show("冲正成功");

            }
        }

        private void btPatInfo_ex_Click(object sender, EventArgs e)
        {
            // Fills the input box with a fixed sample request of the omsgid, psn_no and oinfno
            // shape, then reparses it so it shows indented.
            rtbInparam.Text = "{\"data\":{\"omsgid\":\"H00000000000202201010000000001\",\"psn_no\":\"1000000001\",\"oinfno\":\"2201\"}}";
            JObject para = JObject.Parse(rtbInparam.Text);
            rtbInparam.Text = para.ToString();
        }

        private void btnPatInfoShow_Click(object sender, EventArgs e)
        {
            
            string excStr = "";
            
            JObject rtnData = new JObject();
            // Always taken from the text box, even when it is empty.
            Global.pat.insuplc_admdvs = tbCBD_Hand.Text;
            // With the box checked the code typed in tb_DealNo is sent; unchecked, the input
            // always goes out as a 2601 reversal.
            if(Chk_DealNo.Checked == true)
            {
                string[] arrDealNum = {"3501","3502","3503","3504","3505","3506","3507","992002",
                        "992003","992004","991006","991007","991008","991009","991005","991010","991011","I2002"};
                // Codes in this list other than I2002 go through invokeCenterServiceJXC with the
                // input parsed into a JObject, e.g. 3501; any other code, e.g. 2201, goes through
                // invokeCenterService as a string.
                if(arrDealNum.Contains(tb_DealNo.Text))
                {
                    if(tb_DealNo.Text == "I2002")
                    {

                    }else
                        rtnData = invoker.invokeCenterServiceJXC(tb_DealNo.Text, JObject.Parse(JsonHelper.setCenterInpar(tb_DealNo.Text, rtbInparam.Text)));
                }
                else
                    rtnData = invoker.invokeCenterService(tb_DealNo.Text, JsonHelper.setCenterInpar(tb_DealNo.Text, rtbInparam.Text));
            }
            else
                rtnData = invoker.invokeCenterService("2601", JsonHelper.setCenterInpar("2601",rtbInparam.Text));

            // The full reply is shown in the output box only when parsing returned 0.
            if (JsonHelper.parseCenterRtnValue(rtnData, out excStr) != 0)
            {
                MessageBox.Show("调用失败：" + excStr);

            }
            else
            {
                rtbOutparam.Text = rtnData.ToString();

                MessageBox.Show("调用成功！：");

            }
        }

        private void btnQueryOutPatReg_Click(object sender, EventArgs e)
        {
            // Type=3 is always part of the filter; name, register id and person number are added
            // only when filled in.
            string sqlStr = "SELECT * FROM  BS_MedInsuRegisterInfo WHERE Type=3 and Hospital_Dr=" + Global.inf.hospitalDr.ToString();

            // Strict time bounds, as in the settlement query.
            sqlStr = sqlStr + " and OccurTime>'" + dpST_OutPatReg.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            sqlStr = sqlStr + " and OccurTime<'" + dpED_OutPatReg.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";

            if (tbOutPatName.Text != "")
            {
                sqlStr = sqlStr + " and Pat_Name='" + SqlText(tbOutPatName.Text) + "'";
            }
            if (tbOutPatRegID.Text != "")
            {
                sqlStr = sqlStr + " and InsuRegID='" + SqlText(tbOutPatRegID.Text) + "'";
            }
            if (tbOutPatPsnNO.Text != "")
            {
                sqlStr = sqlStr + " and PersonalNO='" + SqlText(tbOutPatPsnNO.Text) + "'";
            }


            JObject sqlParam = new JObject();
            sqlParam.Add("sqlStr", sqlStr);

            JArray array = new JArray();
            array.Add(sqlParam);

            JObject obj = new JObject();
            obj.Add("params", array);
            // Sent under platform code 09010062 with the same params-array layout as the
            // settlement query.
            obj.Add("code", "09010062");
            InvokeHelper invoker = new InvokeHelper();

            JObject rtnData = invoker.invokeInsuService(obj.ToString(), "查询门诊挂号");
            try
            {
                // A missing result or data node throws here and is shown by the catch; "[]" means
                // no rows matched.
                if (rtnData["result"]["data"].ToString() == "[]")
                {
                    MessageBox.Show("查询结果为空！");
                    return;

                }

                DataTable dt = (DataTable)rtnData["result"]["data"].ToObject(typeof(DataTable));
                dgvOutPatReg.DataSource = dt;
                return;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
    }
}
