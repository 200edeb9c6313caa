/*
 * Lists electronic settlement certificates for a date range, patient name and certificate number,
 * then uploads, re-uploads or queries the center about the record that is current in the grid.
 * btnQuery_Click fills dtEcSettlCertList and binds it to the grid. Each row action maps the grid's
 * current row back to that table, builds JSON, calls the shared ecSettlCert object and returns 0
 * or -1 with a message that its click handler shows. Upload and re-upload share one chain: fetch
 * the 4901 input from the backend, stamp the hospital code and name, convert it, send it to the
 * center, then record the exchange through Update. Batch upload runs SingleUpload once per grid
 * row through DataLoader, moving the current cell to pick each row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Entity.BaseLine;
using Sunny.UI;
using DordaVik.Common;
using DordaVik.Forms.ElectronicSettlementCertificates;

namespace DordaVik.Forms.ElectronicSettlementCertificates
{
    public partial class EcSettlCertUpload : Form
    {
        /// <summary>
        /// One business object serves every action. SingleUpload and ReUpload set its SavePath
        /// before converting, and read ecSettlCertNo and upldBchno from it after the center call to
        /// fill the backend record.
        /// </summary>
        private Business.ElectronicSettlementCertificate ecSettlCert = new Business.ElectronicSettlementCertificate();
        /// <summary>
        /// Stays null until the first successful query. AllowUserToAddRows is off in the designer,
        /// so an unbound or empty grid has no current row, and the CurrentRow checks run before
        /// this table is read.
        /// </summary>
        private DataTable dtEcSettlCertList = null;
        /// <summary>
        /// Shared message holder. Click handlers pass it as the out argument and show it,
        /// SingleUpload writes intermediate backend errors into it, and BachUpload reuses it for
        /// every row.
        /// </summary>
        string err = "";
        /// <summary>
        /// Set only by the Form constructor and used by btnClose_3_Click, so it stays null when the
        /// form is built with the parameterless constructor.
        /// </summary>
        private EcSettlCertMainForm mainForm;

        public EcSettlCertUpload()
        {
            InitializeComponent();
        }

        /// <summary>
        /// frm must be an EcSettlCertMainForm, because the cast in InitForm throws
        /// InvalidCastException for any other form.
        /// </summary>
        public EcSettlCertUpload(Form frm)
        {
            InitializeComponent();
            this.InitForm(frm);
        }


        /// <summary>
        /// TopLevel false with no border or control box makes this Form usable as a child control
        /// docked to fill a container. A Form must have TopLevel off before it can be added to
        /// another control's Controls collection.
        /// </summary>
        private void InitForm(Form frm)
        {

            this.mainForm = (EcSettlCertMainForm)frm;
            // This static setting turns off WinForms cross-thread access checks for every control
            // in the process, not just this form.
            CheckForIllegalCrossThreadCalls = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ControlBox = false;
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;

            this.SetHeaderOfDgv();


            // Both pickers start at the current moment and replace the designer dates.
            // btnQuery_Click formats them with hours, minutes and seconds, so whatever time of day
            // a picker holds is sent to the backend.
            this.dpST.Value = System.DateTime.Now;
            this.dpED.Value = System.DateTime.Now;
        }

        //设置DataGridView表头
        private void SetHeaderOfDgv()
        {
            Forms.Setters.ElectronicSettlementCertificates.GridViewSetter gridViewSetter = new Forms.Setters.ElectronicSettlementCertificates.GridViewSetter();
            // Only the grid's look and columns are set here. The row actions read fields such as
            // InvNo and UpldBchno from the DataTable, not from grid columns.
            gridViewSetter.setDgvEcSettlCertList(dgvEcSettlCertList);
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void freshForm()
        {
        }

        /// <summary>
        /// Stops at the first failing step and returns -1 with errMsg describing it. A failed
        /// backend update after a successful center upload also returns -1, even though the
        /// certificate was already sent.
        /// </summary>
        private int SingleUpload(out string errMsg)
        {
            // The row is taken through the grid, so a sorted grid still gives the record shown as
            // current. Without a current row (no list queried, or none listed) nothing is uploaded.
            if (dgvEcSettlCertList.CurrentRow == null)
            {
                errMsg = "请先查询并选择电子结算凭证！";
                return -1;
            }
            // DataBoundItem leads back to the DataRow, and IndexOf gives its position in the
            // table, which differs from the grid index once the grid is sorted. The cast requires
            // the grid to be bound to a DataTable view, as btnQuery_Click does.
            int selectRowIndex=dtEcSettlCertList.Rows.IndexOf(((DataRowView)dgvEcSettlCertList.CurrentRow.DataBoundItem).Row);
            //1、获取4901入参
            Entity.BaseLine.ElectronicSettlementCertificate.UploadEcSettlCertIn upIn = new Entity.BaseLine.ElectronicSettlementCertificate.UploadEcSettlCertIn();
            JObject jsonIn = new JObject();
            // These three fields identify the record for the backend call. A DBNull field becomes
            // an empty string through ToString.
            jsonIn.Add("InvNo", dtEcSettlCertList.Rows[selectRowIndex]["InvNo"].ToString());
            jsonIn.Add("PrintPaymentInvDr", dtEcSettlCertList.Rows[selectRowIndex]["PrintPaymentInvDr"].ToString());
            jsonIn.Add("HospDr", dtEcSettlCertList.Rows[selectRowIndex]["HospDr"].ToString());
            JObject jsonOut4901 = ecSettlCert.Get4901Input(jsonIn);
            // parseIrisRtnValue reads the backend's reply format, and a nonzero result marks a
            // failure whose text lands in err.
            if (Helper.JsonHelper.parseIrisRtnValue(jsonOut4901, out err) != 0)
            {
                errMsg = "获取4901入参失败：" + err;
                return -1;
            }
            //2、拼装出外部入参
            ecSettlCert.SavePath = Variables.Global.curEvt.path;
            // The backend returns data as JSON text, so it is parsed into a fresh object here.
            JObject jsonOut4901Data = JObject.Parse(Helper.JsonHelper.getDestValue(jsonOut4901, "data"));

            // The hospital code and name from the global interface settings overwrite the values
            // the backend returned. The same is done inside each xml item below.
            jsonOut4901Data["fixmedinsCode"] = Variables.Global.inf.hospitalNO;
            jsonOut4901Data["fixmedinsName"] = Variables.Global.inf.hospitalName;
            jsonOut4901Data["filename"] = "";

            JArray xmlArray = JArray.Parse(Helper.JsonHelper.getDestValue(jsonOut4901Data, "xml"));
            // Each xml item must contain tktextinfo.mdtrtInfo. If either level is missing, the
            // indexer yields null and the next index throws NullReferenceException.
            foreach (JObject xmlItem in xmlArray)
            {
                xmlItem["tktextinfo"]["mdtrtInfo"]["fixmedinsCode"] = Variables.Global.inf.hospitalNO;
                xmlItem["tktextinfo"]["mdtrtInfo"]["fixmedinsName"] = Variables.Global.inf.hospitalName;
            }
            // xmlArray was parsed from a text copy, so edits to it reach jsonOut4901Data only
            // through this write-back.
            jsonOut4901Data["xml"] = xmlArray;
            JObject jsonUploadIn = ecSettlCert.Convert4901Input(jsonOut4901Data);
            // Convert4901Input reports failure by adding an errorCode key rather than through a
            // return code. Any errorCode key, whatever its value, is treated as failure.
            if (jsonUploadIn.ContainsKey("errorCode"))
            {
                errMsg = "转换4901入参失败：" + jsonUploadIn["errorMessage"];
                return -1;
            }
            //3、上传
            JObject jsonUploadOut = ecSettlCert.Upload(jsonUploadIn);

            // The center's reply uses a different format from the backend's, hence
            // parseCenterRtnValue here instead of parseIrisRtnValue.
            if (Helper.JsonHelper.parseCenterRtnValue(jsonUploadOut, out err) != 0)
            {
                errMsg = "上传失败：" + err;
                return -1;
            }
            //4、更新后台
            JObject jsonUpdateIn = new JObject();
            // The backend record holds the business code, the certificate number and batch number
            // left on ecSettlCert by the upload, plus the exact input sent and the center's
            // output.
            jsonUpdateIn.Add("businessCode", "EcSettlCertUpload");
            jsonUpdateIn.Add("businessID", ecSettlCert.ecSettlCertNo);
            jsonUpdateIn.Add("memo", ecSettlCert.upldBchno);
            jsonUpdateIn.Add("input", jsonUploadIn);
            // The stored output ends with errorCode set to the number 0, so the backend records
            // this call as successful.
            jsonUploadOut["errorCode"] = new JObject();
            jsonUploadOut["errorCode"] = 0;
            jsonUpdateIn.Add("output", jsonUploadOut);
            JObject jsonUpdate = ecSettlCert.Update(jsonUpdateIn);
            // A failure here means the center already holds the upload but the backend has no
            // record of it.
            if (Helper.JsonHelper.parseIrisRtnValue(jsonUpdate, out err) != 0)
            {
                errMsg = "上传成功但更新后台失败：" + err;
                return -1;
            }
            else
            {
                errMsg = "上传成功！";
                freshForm();
                return 0;
            }
        }

        /// <summary>
        /// Asks the center for the status of the current row's certificate, using InvNo as the
        /// number, type 3 and empty code and check code. Only a success or failure message reaches
        /// the user; the response body is not read.
        /// </summary>
        private int QueryStatus(out string errMsg)
        {
            if (dgvEcSettlCertList.CurrentRow == null)
            {
                errMsg = "请先查询并选择电子结算凭证！";
                return -1;
            }
            int selectRowIndex = dtEcSettlCertList.Rows.IndexOf(((DataRowView)dgvEcSettlCertList.CurrentRow.DataBoundItem).Row);
            JObject jsonQuery = new JObject();
            jsonQuery.Add("fixmedinsCode", Variables.Global.inf.hospitalNO);
            jsonQuery.Add("fixmedinsName", Variables.Global.inf.hospitalName);
            jsonQuery.Add("elecSetlCertCode", "");
            jsonQuery.Add("elecSetlCertNo", dtEcSettlCertList.Rows[selectRowIndex]["InvNo"].ToString());
            jsonQuery.Add("elecSetlCertChkcode", "");
            jsonQuery.Add("elecSetlCertType", 3);//3结算单据

            JObject jsonOut = ecSettlCert.QueryUploadStatus(jsonQuery);
            string errInfo;
            if (Helper.JsonHelper.parseCenterRtnValue(jsonOut, out errInfo) != 0)
            {
                errMsg = "查询状态失败：" + errInfo;
                return -1;
            }
            else
            {
                errMsg = "查询状态成功！";
                freshForm();
                return 0;
            }
        }

        private int QueryUploadResult(out string errMsg)
        {
            if (dgvEcSettlCertList.CurrentRow == null)
            {
                errMsg = "请先查询并选择电子结算凭证！";
                return -1;
            }
            int selectRowIndex = dtEcSettlCertList.Rows.IndexOf(((DataRowView)dgvEcSettlCertList.CurrentRow.DataBoundItem).Row);
            string upldBchno = dtEcSettlCertList.Rows[selectRowIndex]["UpldBchno"].ToString();
            // With no batch number there is nothing to look up, so the method returns -1 without
            // calling the center.
            if (string.IsNullOrEmpty(upldBchno))
            {
                errMsg = "该记录未上传或上传成功！";
                return -1;
            }

            string PrintDate = dtEcSettlCertList.Rows[selectRowIndex]["PrintDate"].ToString();              
            JObject jsonQuery = new JObject();
            jsonQuery.Add("fixmedinsCode", Variables.Global.inf.hospitalNO);
            jsonQuery.Add("fixmedinsName",Variables.Global.inf.hospitalName);
            // PrintDate text in YYYY-MM-DD form becomes YYYYMMDD-YYYYMMDD, a one-day range
            // covering the print date.
            jsonQuery.Add("bizStsb", PrintDate.Replace("-", "") + "-" + PrintDate.Replace("-", ""));
            jsonQuery.Add("upldBchno", dtEcSettlCertList.Rows[selectRowIndex]["UpldBchno"].ToString());
            JObject jsonOut = ecSettlCert.QueryUploadResult(jsonQuery);
            string errInfo;
            if (Helper.JsonHelper.parseCenterRtnValue(jsonOut, out errInfo) != 0)
            {
                errMsg = "查询上传结果失败：" + errInfo;
                return -1;
            }
            else
            {
                errMsg = "查询上传成功！";
                freshForm();
                return 0;
            }
        }

        /// <summary>
        /// Builds the body exactly as SingleUpload does up to the conversion, adds a new batch
        /// number, then reshapes the detail list into the re-upload format before sending and
        /// recording it.
        /// </summary>
        private int ReUpload(out string errMsg)
        {
            if (dgvEcSettlCertList.CurrentRow == null)
            {
                errMsg = "请先查询并选择电子结算凭证！";
                return -1;
            }
            int selectRowIndex = dtEcSettlCertList.Rows.IndexOf(((DataRowView)dgvEcSettlCertList.CurrentRow.DataBoundItem).Row);
            //1、获取4901入参
            Entity.BaseLine.ElectronicSettlementCertificate.UploadEcSettlCertIn upIn = new Entity.BaseLine.ElectronicSettlementCertificate.UploadEcSettlCertIn();
            JObject jsonIn = new JObject();
            jsonIn.Add("InvNo", dtEcSettlCertList.Rows[selectRowIndex]["InvNo"].ToString());
            jsonIn.Add("PrintPaymentInvDr", dtEcSettlCertList.Rows[selectRowIndex]["PrintPaymentInvDr"].ToString());
            jsonIn.Add("HospDr", dtEcSettlCertList.Rows[selectRowIndex]["HospDr"].ToString());
            JObject jsonOut4901 = ecSettlCert.Get4901Input(jsonIn);
            string errInfo;
            if (Helper.JsonHelper.parseIrisRtnValue(jsonOut4901, out errInfo) != 0)
            {
                errMsg = "获取4901入参失败：" + errInfo;
                return -1;
            }
            
            //2、拼装出外部入参
            ecSettlCert.SavePath = Variables.Global.curEvt.path;
            JObject jsonOut4901Data = JObject.Parse(Helper.JsonHelper.getDestValue(jsonOut4901, "data"));
           
            jsonOut4901Data["fixmedinsCode"] = Variables.Global.inf.hospitalNO;
            jsonOut4901Data["fixmedinsName"] = Variables.Global.inf.hospitalName;
            // In a DateTime custom format, 0 and 1 are not specifiers and are copied literally, so
            // the batch number is today's yyyyMMdd followed by 00001. It is the same for every
            // re-upload on one day.
            jsonOut4901Data["upldBchno"] = DateTime.Now.ToString("yyyyMMdd00001");
            jsonOut4901Data["filename"] = "";

            JArray xmlArray = JArray.Parse(Helper.JsonHelper.getDestValue(jsonOut4901Data,"xml"));
            foreach (JObject xmlItem in xmlArray)
            {
                xmlItem["tktextinfo"]["mdtrtInfo"]["fixmedinsCode"] = Variables.Global.inf.hospitalNO;
                xmlItem["tktextinfo"]["mdtrtInfo"]["fixmedinsName"] = Variables.Global.inf.hospitalName;
            }
            jsonOut4901Data["xml"] = xmlArray;
             
            JObject jsonReUploadIn = ecSettlCert.Convert4901Input(jsonOut4901Data);
            if (jsonReUploadIn.ContainsKey("errorCode"))
            {
                errMsg = "转换4905入参失败：" + jsonReUploadIn["errorMessage"];
                return -1;
            }
            // The detail list is parsed from text into a new array, so it is edited here, the old
            // key is removed and the array is added back under reUploadDetlDTOList. Each entry
            // must contain elecSetlCertNo.
            JArray upldDetlArray= JArray.Parse(Helper.JsonHelper.getDestValue(jsonReUploadIn,"upldDetlList"));
            foreach (JObject upldDetl in upldDetlArray)
            {
             
                upldDetl.Add("initElecSetlCertCode","");
                // The initial certificate number is copied from the entry's own number, so the
                // re-upload points at the same certificate.
                upldDetl.Add("initElecSetlCertNo", (upldDetl["elecSetlCertNo"]).ToString());
                upldDetl.Add("initUpldWay","1");
                upldDetl.Add("certCodeNoErrFlag","0");
                upldDetl.Add("rea","测试");

            }
            

            jsonReUploadIn.Remove("upldDetlList");
            jsonReUploadIn.Add("reUploadDetlDTOList", upldDetlArray);

            //3、上传
            JObject jsonReUploadOut = ecSettlCert.ReUpload(jsonReUploadIn);

            if (Helper.JsonHelper.parseCenterRtnValue(jsonReUploadOut, out errInfo) != 0)
            {
                errMsg = "重传失败：" + errInfo;
                return -1;
            }
            //4、更新后台
            JObject jsonUpdateIn = new JObject();
            jsonUpdateIn.Add("businessCode", "EcSettlCertUpload");
            jsonUpdateIn.Add("businessID", ecSettlCert.ecSettlCertNo);
            jsonUpdateIn.Add("memo", ecSettlCert.upldBchno);
            jsonUpdateIn.Add("input", jsonReUploadIn);
            jsonReUploadOut["errorCode"] = new JObject();
            jsonReUploadOut["errorCode"] = 0;
            jsonUpdateIn.Add("output", jsonReUploadOut);
            JObject jsonUpdate = ecSettlCert.Update(jsonUpdateIn);
            if (Helper.JsonHelper.parseIrisRtnValue(jsonUpdate, out errInfo) != 0)
            {
                errMsg = "重成功但更新后台失败：" + errInfo;
                return -1;
            }
            else
            {
                errMsg = "重传成功！";
                freshForm();
                return 0;
            }

        }

        #region 代码执行
        /// <summary>
        /// Empty text boxes are sent as empty strings. On failure the error is shown and the
        /// previous table and grid binding stay as they were.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            JObject jsonIn=new JObject();
            jsonIn.Add("BeginDate", this.dpST.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            jsonIn.Add("EndDate", this.dpED.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            jsonIn.Add("HospDr", Variables.Global.inf.hospitalDr);
            jsonIn.Add("PatName", this.tbName.Text);
            jsonIn.Add("InvNo", this.tbInvNO.Text);
            jsonIn.Add("InterfaceID", Variables.Global.inf.interfaceDr);
            JObject jsonOut = ecSettlCert.QueryEcSettlCertList(jsonIn);
            if (Helper.JsonHelper.parseIrisRtnValue(jsonOut, out err) != 0)
            {
                MessageBox.Show(err);
                return;
            }
            else
            {
                // This replaces the previous list. All row actions read its rows through the grid.
                dtEcSettlCertList = (DataTable)jsonOut["data"].ToObject(typeof(DataTable));
                dgvEcSettlCertList.DataSource = dtEcSettlCertList;

            }
        }

        /// <summary>
        /// Both outcomes set err, so the message is shown whatever the return code.
        /// </summary>
        private void tsmUploadSingle_Click(object sender, EventArgs e)
        {
            SingleUpload(out err);
            MessageBox.Show(err);
        }

        private void tsmQueryStatus_Click(object sender, EventArgs e)
        {
            QueryStatus(out err);
            MessageBox.Show(err);
        }

        private void tsReUpload_Click(object sender, EventArgs e)
        {
            ReUpload(out err);
            MessageBox.Show(err);
        }

        private void btnClose_3_Click(object sender, EventArgs e)
        {
            // Closes the host main form rather than only this embedded one.
            this.mainForm.Close();
        }

        private void tsmQueryUploadResult_Click(object sender, EventArgs e)
        {
            QueryUploadResult(out err);
            MessageBox.Show(err);
        }

        private void btnBatchUpload_Click(object sender, EventArgs e)
        {
            // 使用lambda表达式将函数对象赋值给变量BachUpload_F
            DataLoader.MyFunc<string> BachUpload_F = (out string errMsg, DataLoader.ProgressCallback callback) => this.BachUpload(out errMsg, callback);

            // 使用 dataloader 类
            DataLoader dataLoader = new DataLoader(BachUpload_F, this);
            // The grid's row count is passed as the progress total, matching the i + 1 values
            // BachUpload reports. Both result branches show the same message.
            dataLoader.StartQueryExportData(dgvEcSettlCertList.Rows.Count, (result, errMsg) =>
            {
                if (result == 0)
                {
                    MessageBox.Show(errMsg);
                }
                else
                {
                    MessageBox.Show(errMsg);
                }
            });
        }

        /// <summary>
        /// Keeps going after a failed row, counting failures and collecting their messages. It
        /// returns 0 when every row succeeded and the negated failure count otherwise.
        /// </summary>
        private int BachUpload(out string errMsg, DataLoader.ProgressCallback callback)
        {
            int errCount = 0;
            List<String> errList = new List<String>();
            for (int i = 0; i < dgvEcSettlCertList.Rows.Count; i++)
            {
                // SingleUpload takes no row argument, so the row is chosen by making its first
                // cell current. This also moves the user's selection, leaving the last row current
                // when the loop ends.
                this.dgvEcSettlCertList.CurrentCell = this.dgvEcSettlCertList.Rows[i].Cells[0];
                if (this.SingleUpload(out err) != 0)
                {
                    errCount++;
                    errList.Add(err);
                }

                if (callback != null)
                {
                    // The callback receives the number of rows processed so far, from 1 up to the
                    // row count.
                    callback(i + 1);
                }
            }

            if (errCount != 0)
            {
                errMsg = string.Format("批量上传有错误！上传总条数为:{0};错误条数为:{1}", dgvEcSettlCertList.Rows.Count, errCount);
            }
            else
            {
                errMsg = string.Format("批量上传成功！上传总条数为:{0}", dgvEcSettlCertList.Rows.Count);
            }

            // For example, with 10 rows and 2 failures, errMsg reports a total of 10 and 2 errors,
            // and the method returns -2.
            return -errCount;
        }
        #endregion

    }
}
