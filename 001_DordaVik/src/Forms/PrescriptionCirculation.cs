/*
 * Runs electronic-prescription circulation from one form. The user picks an HIS registration,
 * which loads its prescription into joPresInfo. The upload button then gets an insurance visit ID,
 * taken from the newest stored registration record or made by a card read plus center calls 2201
 * and 2203, and runs 7101 pre-check, 7102 signing and 7103 upload, in that order. It saves the
 * result as an upload record through service 09010098. The other tabs read those records back
 * through 09010099 and query prescription detail (7105) and audit results (7106). State passes
 * between calls through the form fields and Global.pat, mainly mdtrtID, adm_Dr and psn_no.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class PrescriptionCirculation : Form
    {
        /// <summary>
        /// HIS-side client. Shown uses it for the doctor list, and the registration grid handlers
        /// use it for registration and prescription queries.
        /// </summary>
        HisIrisServices hIS = new HisIrisServices();

        /// <summary>
        /// One invoker is shared by every center call (2201, 2203, 2202, 7105) and
        /// prescription-circulation call (7101 to 7106) made from this form, and by the
        /// insurance-platform calls in the record methods.
        /// </summary>
        InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// HIS处方号
        /// </summary>
        string presNo;

        /// <summary>
        /// 医保处方编号（处方上传返回）
        /// </summary>
        string hiRxno;

        /// <summary>
        /// 所选挂号的HIS处方信息（上传预核验【7101】入参，除医保就诊ID外）
        /// </summary>
        JObject joPresInfo;

        /// <param name="PresNo">HIS处方号</param>
        public PrescriptionCirculation(string PresNo)
        {
            InitializeComponent();
            // The constructor value only holds until btn_PresUpload_Click overwrites presNo with
            // the selected row's prescNo. insertPresCirUploadRecord then stores presNo as
            // HospRxno.
            presNo = PresNo;
        }

        /// <summary>
        /// 下拉框绑定数据源（Code为值，Name为显示）
        /// </summary>
        private void SetDBLKCombox(ref ComboBox cbx, DataTable dt)
        {
            // The table needs Name and Code columns. SelectedValue then yields the chosen row's
            // Code, which btn_HISRegQuery_Click sends as the doctor filter.
            cbx.DataSource = dt;
            cbx.DisplayMember = "Name";
            cbx.ValueMember = "Code";
        }

        /// <summary>
        /// 读卡：读卡、选择参保信息、设置患者全局信息并核对HIS姓名
        /// </summary>
        /// <param name="OutParam">成功时为选中参保信息后的读卡信息，失败时为错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int GetPersonInfo(ref string OutParam)
        {
            // The four steps run in a fixed order, and each one works on what the previous one
            // produced. The first failure stops the chain with -1.
            HisMainBusiness hBus = new HisMainBusiness();
            string cardInfo;
            string errMsg;
            // The first two steps report failure through cardInfo itself, and the last two through
            // errMsg. Either way the text ends up in OutParam.
            if (hBus.readCard(out cardInfo) != 0)
            {
                OutParam = cardInfo;
                return -1;
            }
            // cardInfo is both input and output here. The raw card data goes in and the insured
            // record the user chose comes out, and that replaced value is what the caller finally
            // receives.
            if (hBus.showPatInfo(cardInfo, out cardInfo) != 0)
            {
                OutParam = cardInfo;
                return -1;
            }
            // This fills Global.pat. It must run before checkName, which reads Global.pat.name.
            if (hBus.setGlobalPatAfaterShowPatInfo(cardInfo, out errMsg) != 0)
            {
                OutParam = errMsg;
                return -1;
            }
            if (hBus.checkName(Global.pat.name, out errMsg) != 0)
            {
                OutParam = errMsg;
                return -1;
            }
            OutParam = cardInfo;
            return 0;
        }

        /// <summary>
        /// 医保挂号【2201】并上传门诊就诊信息【2203】
        /// </summary>
        /// <param name="PatInfo">读卡信息（GetPersonInfo 的返回）</param>
        /// <param name="mdtrtId">医保就诊ID</param>
        /// <param name="msg">错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int MedInsuRegisterAndVisitUpload(string PatInfo, out string mdtrtId, out string msg)
        {
            // mdtrtId is cleared first so that any early failure returns an empty visit ID.
            mdtrtId = "";
            HisMainBusiness hBus = new HisMainBusiness();
            MIIrisServices mIS = new MIIrisServices();
            string regInfo;
            if (hBus.showOutPatRegisterForm(out regInfo) != 0)
            {
                msg = "显示登记面板：" + regInfo;
                return -1;
            }
            JObject joRegisterForm = JObject.Parse(regInfo);
            // The form's data part is turned into two 2201 inputs. The wrapped one is sent to the
            // center, and the plain one is what saveOutpatRegisterInfo stores.
            JObject joRegisterData = JObject.Parse(JsonHelper.setCenterInpar("2201", JObject.Parse(JsonHelper.getDestProperty(joRegisterForm, "data"))));
            JObject joRegisterData_Plain = JObject.Parse(JsonHelper.setCenterInpar_plain("2201", JObject.Parse(JsonHelper.getDestProperty(joRegisterForm, "data"))));
            // rgData gathers mdtrtinfo and diseinfo for 2203 now, but mdtrt_id can only be filled
            // in after 2201 answers.
            JObject rgData = new JObject();
            rgData.Add("mdtrtinfo", JObject.Parse(JsonHelper.getDestValue(joRegisterForm, "mdtrtinfo")));
            rgData.Add("diseinfo", JArray.Parse(JsonHelper.getDestValue(joRegisterForm, "diseinfo")));

            JObject joOutPar = invoker.invokeCenterService("2201", joRegisterData);
            if (JsonHelper.parseCenterRtnValue(joOutPar, out msg) != 0)
            {
                msg = "【2201】医保挂号：" + msg;
                return -1;
            }
            // The new visit ID is written to Global.pat and to the out parameter at the same
            // point. A later failure in this method still leaves both set.
            Global.pat.mdtrtID = JsonHelper.getDestValue(joOutPar, "output.data.mdtrt_id");
            mdtrtId = Global.pat.mdtrtID;

            // A failure here asks the user whether to go on. Choosing No returns -1 even though
            // the center registration from 2201 already exists.
            if (hBus.insertPatCurInsuInfo(PatInfo, out msg) != 0)
            {
                if (DialogResult.Yes != MessageBox.Show(msg, " 是否继续？ ", MessageBoxButtons.YesNo))
                {
                    msg = "插入患者本次就诊用的参保信息：" + msg;
                    return -1;
                }
            }

            // The plain 2203 detail is built before rgData is replaced by its wrapped form. The
            // saved detail and the sent request therefore hold the same visit data.
            rgData["mdtrtinfo"]["mdtrt_id"] = Global.pat.mdtrtID;
            JObject rgDetail = JObject.Parse(JsonHelper.setCenterInpar_plain("2203", rgData));
            rgData = JObject.Parse(JsonHelper.setCenterInpar("2203", rgData));
            // GetInsuRegIDFromHIS only matches rows with Type=3 and RegState=1, the same values
            // attached to the 2201 response here before it is saved.
            joOutPar.Add("validflag", 1);
            joOutPar.Add("regstate", 1);
            joOutPar.Add("type", 3);//1登记、2预结算、3结算、4挂号、5费用上传、6审核
            // Saving comes before 2203. If saving fails, 2203 is never sent, even though the
            // center registration exists.
            if (mIS.saveOutpatRegisterInfo(joRegisterData_Plain, joOutPar, rgDetail, out msg) != 0)
            {
                msg = "中心挂号成功但医保平台保存失败：" + msg;
                return -1;
            }

            // If 2203 fails, the method returns -1, but the visit ID from 2201 has already been
            // saved and returned.
            JObject joVisitRtn = invoker.invokeCenterService("2203", rgData);
            if (JsonHelper.parseCenterRtnValue(joVisitRtn, out msg) != 0)
            {
                msg = "【2203】门诊就诊信息上传：" + msg;
                return -1;
            }
            msg = "";
            return 0;
        }

        /// <summary>
        /// 电子处方信息查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_InsuQuery_Click(object sender, EventArgs e)
        {
            // All four result grids are cleared first. A failed or aborted query then leaves them
            // empty instead of showing the previous prescription.
            dgv_Main_tb.DataSource = null; 
            dgv_DetlList_tb.DataSource = null;
            dgv_Otpinfo_tb.DataSource = null;
            dgv_DiseList_tb.DataSource = null;
            // The 7105 query reads its keys (HiRxno, MdtrtId, PatnName, Certno) from the selected
            // pre-check row, taken through the grid (which the user may have sorted). Without that
            // grid bound, or with no row in it, there is nothing to query.
            if (dgv_PresPreChekInfo.DataSource == null || dgv_PresPreChekInfo.CurrentRow == null) {

                MessageBox.Show("请先查询电子处方预核验信息！");
                return;

            }
            DataTable dt = (DataTable)dgv_PresPreChekInfo.DataSource;
            // CurrentRow.DataBoundItem is a DataRowView. IndexOf on its Row gives the position in
            // dt.Rows, so the reads below use the record the user highlighted.
            int selectIndex =dt.Rows.IndexOf(((DataRowView)dgv_PresPreChekInfo.CurrentRow.DataBoundItem).Row);
            string errMsg;
            JObject jo2 = new JObject();

            // Only the hospital code comes from configuration. ecToken is sent empty and
            // psnCertType is fixed to "01", and the rest comes from the selected record before it
            // is wrapped under "data".
            jo2.Add("fixmedinsCode", Global.inf.hospitalNO); //定点医药机构编码
            jo2.Add("hiRxno", dt.Rows[selectIndex]["HiRxno"].ToString());
            jo2.Add("mdtrtId", dt.Rows[selectIndex]["MdtrtId"].ToString());
            jo2.Add("ecToken", "");
            jo2.Add("psnName", dt.Rows[selectIndex]["PatnName"].ToString());
            jo2.Add("psnCertType", "01");
            jo2.Add("certno", dt.Rows[selectIndex]["Certno"].ToString());
            JObject joInpar = new JObject();
            joInpar.Add("data", jo2);
            JObject outParams = invoker.invokeCenterService("7105", JsonHelper.setCenterInpar("7105", (joInpar)));
            int ret = JsonHelper.parseCenterRtnValue(outParams, out errMsg);
            if (ret != 0)
            {
                MessageBox.Show("【7105】电子处方信息查询失败" + errMsg);
                return;
            }

            /********新增医生信息区***********/
            JArray jsonDataList = new JArray();
            // rxOtpinfo comes back as a single object. It is put into a one-element array so it
            // converts to a one-row DataTable like the list parts.
            jsonDataList.Add(JObject.Parse(JsonHelper.getDestValue(outParams, "output.rxOtpinfo")));
            JObject joInfo = new JObject();
            joInfo.Add("rxOtpinfoList", jsonDataList);
            /******************************/
            JObject jo_dataInfo = new JObject();
            // The header fields of output are copied one by one into jo_dataInfo, which becomes
            // the single row of the main grid.
            jo_dataInfo.Add("fixmedinsCode", JsonHelper.getDestValue(outParams, "output.fixmedinsCode"));
            jo_dataInfo.Add("fixmedinsName", JsonHelper.getDestValue(outParams, "output.fixmedinsName"));
            jo_dataInfo.Add("hiRxno", JsonHelper.getDestValue(outParams, "output.hiRxno"));
            jo_dataInfo.Add("longRxFlag", JsonHelper.getDestValue(outParams, "output.longRxFlag"));
            jo_dataInfo.Add("prscTime", JsonHelper.getDestValue(outParams, "output.prscTime"));
            jo_dataInfo.Add("rxStasCodg", JsonHelper.getDestValue(outParams, "output.rxStasCodg"));
            jo_dataInfo.Add("rxStasName", JsonHelper.getDestValue(outParams, "output.rxStasName"));
            jo_dataInfo.Add("rxTypeCode", JsonHelper.getDestValue(outParams, "output.rxTypeCode"));
            jo_dataInfo.Add("rxTypeName", JsonHelper.getDestValue(outParams, "output.rxTypeName"));
            jo_dataInfo.Add("rxUsedStasCodg", JsonHelper.getDestValue(outParams, "output.rxUsedStasCodg"));
            jo_dataInfo.Add("rxUsedStasName", JsonHelper.getDestValue(outParams, "output.rxUsedStasName"));
            jo_dataInfo.Add("valiDays", JsonHelper.getDestValue(outParams, "output.valiDays"));
            jo_dataInfo.Add("valiEndTime", JsonHelper.getDestValue(outParams, "output.valiEndTime"));
            JArray jsonDataList_Info = new JArray();
            jsonDataList_Info.Add(jo_dataInfo);
            // rxDataList is added at the root of the response, beside output, and is only used to
            // build the main grid's table.
            outParams.Add("rxDataList", jsonDataList_Info);
            // Converting a JArray of objects to a DataTable gives one row per element and one
            // column per property. dt1 and dt3 therefore have one row each, and dt2 and dt4 have
            // as many rows as the response lists.
            DataTable dt1 = (DataTable)outParams["rxDataList"].ToObject(typeof(DataTable));
            DataTable dt2 = (DataTable)outParams["output"]["rxDetlList"].ToObject(typeof(DataTable));
            DataTable dt3 = (DataTable)joInfo["rxOtpinfoList"].ToObject(typeof(DataTable));
            DataTable dt4 = (DataTable)outParams["output"]["rxDiseList"].ToObject(typeof(DataTable));
            dgv_Main_tb.DataSource = dt1;
            dgv_DetlList_tb.DataSource = dt2;
            dgv_Otpinfo_tb.DataSource = dt3;
            dgv_DiseList_tb.DataSource = dt4;
        }
        /// <summary>
        ///  插入电子处方流转信息
        /// </summary>
        /// <param name="JoInput"></param>
        /// <param name="JoRtn"></param>
        /// <param name="OutMsg"></param>
        /// <returns></returns>
        public int insertPresCirUploadRecord(JObject JoInput, JObject JoRtn, out string OutMsg)
        {

            // Builds one upload record from three sources. JoRtn (the 7103 response) gives the
            // number and status, JoInput (the 7103 request) gives the patient, doctor, pharmacist,
            // file and signature fields, and Global gives the hospital, visit and user.
            string _rtnstr = "";
            try
            {
                JObject jo1 = new JObject();
                jo1.Add("Hospital_Dr", Global.inf.hospitalDr);
                jo1.Add("Interface_Dr", Global.inf.interfaceDr);
                jo1.Add("MdtrtID", Global.pat.mdtrtID);
                jo1.Add("Adm_Dr", Global.pat.adm_Dr);
                jo1.Add("HiRxno", JsonHelper.getDestValue(JoRtn, "output.hiRxno"));
                // The hiRxno field is set here as a side effect, before the save call.
                // btn_PresUpload_Click shows it once this method returns 0.
                hiRxno = JsonHelper.getDestValue(JoRtn, "output.hiRxno");
                
                jo1.Add("PatnName", JsonHelper.getDestValue(JoInput, "patnName"));
                jo1.Add("RxTraceCode", JsonHelper.getDestValue(JoInput, "rxTraceCode"));

                jo1.Add("PsnCertType", JsonHelper.getDestValue(JoInput, "psnCertType"));
                jo1.Add("Certno", JsonHelper.getDestValue(JoInput, "certno"));
                jo1.Add("FixmedinsName", JsonHelper.getDestValue(JoInput, "fixmedinsName"));
                jo1.Add("FixmedinsCode", JsonHelper.getDestValue(JoInput, "fixmedinsCode"));
                jo1.Add("DrCode", JsonHelper.getDestValue(JoInput, "drCode"));
                jo1.Add("PrscDrName", JsonHelper.getDestValue(JoInput, "prscDrName"));
                jo1.Add("PharDeptName", JsonHelper.getDestValue(JoInput, "pharDeptName"));
                jo1.Add("PharDeptCode", JsonHelper.getDestValue(JoInput, "pharDeptCode"));
                jo1.Add("PharCode", JsonHelper.getDestValue(JoInput, "pharCode"));
                jo1.Add("PharName", JsonHelper.getDestValue(JoInput, "pharName"));
                jo1.Add("PharChkTime", JsonHelper.getDestValue(JoInput, "pharChkTime"));
                jo1.Add("RxFile", JsonHelper.getDestValue(JoInput, "rxFile"));
                jo1.Add("SignDigest", JsonHelper.getDestValue(JoInput, "signDigest"));
                jo1.Add("Extras", JsonHelper.getDestValue(JoInput, "extras"));
                jo1.Add("RxStasCodg", JsonHelper.getDestValue(JoRtn, "output.rxStasCodg"));
                jo1.Add("RxStasName", JsonHelper.getDestValue(JoRtn, "output.rxStasName"));
                // Records written here are always marked uploaded. OccurTime uses local time in
                // the same text format the queries compare against.
                jo1.Add("Upload", "Y");
                jo1.Add("OccurTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                jo1.Add("UpdateUserID", Global.user.ID);
                jo1.Add("HospRxno", presNo); //HIS处方号
                // Service code 09010098 writes the record. On success OutMsg carries the whole
                // response text rather than a message.
                JObject joInput = JsonHelper.setIrisInpar("09010098", jo1);
                JObject joRtn = invoker.invokeInsuService(joInput.ToString(), "插入电子处方上传信息");
                int ret = JsonHelper.parseIrisRtnValue(joRtn, out _rtnstr);
                if (ret != 0)
                {
                    OutMsg = _rtnstr;
                    return -1;
                }
                OutMsg = joRtn.ToString();
                return 0;

            }
            catch (Exception ex)
            {
                // Any exception while building or sending the record, such as a response without
                // the expected shape, ends up here as -1 with a prefixed message.
                OutMsg = "插入电子处方上传信息：" + ex.Message;
                return -1;
            }

        }
        private void PrescriptionCirculation_Shown(object sender, EventArgs e)
        {
            // Headers and column widths are set once, before any grid has data.
            GridViewSetter gridViewSetter = new GridViewSetter();
            gridViewSetter.SetHeaderTextOfHISRegister(dgv_HISRegInfo);
            gridViewSetter.SetHeaderTextOfHISPrescFee(dgv_PrescriptionInfo);
            gridViewSetter.SetHeaderTextOfPresUploadInfo(dgv_Master);
            gridViewSetter.SetHeaderTextOfPresUploadProcessInfo(dgv_PresUploadInfo);
            gridViewSetter.SetHeaderTextOfPresPresAuditResults(dgv_PresAuditResults);
            gridViewSetter.SetHeaderTextOfPresPresCheckInfo(dgv_PresPreChekInfo);
            gridViewSetter.SetHeaderTextOfPresDataInfo(dgv_Main_tb);
            gridViewSetter.SetHeaderTextOfPresDetlListInfo(dgv_DetlList_tb);
            gridViewSetter.SetHeaderTextOfPresOtpinfoInfo(dgv_Otpinfo_tb);
            gridViewSetter.SetHeaderTextOfPresDiseListInfo(dgv_DiseList_tb);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_HISRegInfo);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_PrescriptionInfo);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_Master);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_PresUploadInfo);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_PresAuditResults);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_PresPreChekInfo);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_Main_tb);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_DetlList_tb);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_Otpinfo_tb);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgv_DiseList_tb);
            // The registration query defaults to today, from 00:00:00 to 23:59:59.
            // GetInsuRegIDFromHIS also uses these two fields as its time window.
            dtST.Text = System.DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            dtED.Text = System.DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            // In a date format, "01" and "00:00:00" are copied literally. On the 15th of a month,
            // for example, the start becomes the 1st of that month at 00:00:00, so the three
            // record tabs default to month to date.
            dt_St.Text = System.DateTime.Now.ToString("yyyy-MM-01 00:00:00");
            dt_Et.Text = System.DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            dt_ST_Process.Text = System.DateTime.Now.ToString("yyyy-MM-01 00:00:00");
            dt_ET_Process.Text = System.DateTime.Now.ToString("yyyy-MM-dd 23:59:59");


            dt_ST_PPC.Text = System.DateTime.Now.ToString("yyyy-MM-01 00:00:00");
            dt_ET_PPC.Text = System.DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            // btn_PreCheckQuery_Click treats this exact default text as "no certificate filter"
            // and sends an empty string instead.
            tb_CertNo.Text = "000000000000000000";
            rg_type.SelectedIndex = 0;
            // The doctor list comes from GetHosUserInfo with an empty argument. Its rows supply
            // the Code/Name pairs bound by SetDBLKCombox.
            JObject joData = hIS.GetHosUserInfo("");
            DataTable dt = (DataTable)joData["result"]["rows"].ToObject(typeof(DataTable));
            SetDBLKCombox(ref cbx_DocInfo, dt);

        }

        /// <summary>
        /// 查询HIS挂号信息（时间范围、接诊医生）
        /// </summary>
        private void btn_HISRegQuery_Click(object sender, EventArgs e)
        {
            string outParam;
            // Convert.ToString returns an empty string when no doctor is selected, so a null
            // SelectedValue still makes a valid call.
            if (hIS.GetHISRegInfo(dtST.Text, dtED.Text, Convert.ToString(cbx_DocInfo.SelectedValue), out outParam) != 0)
            {
                MessageBox.Show("查询HIS挂号信息失败：" + outParam);
                return;
            }
            // Each returned row must carry admID, doc, loc and prescNo, which the selection,
            // upload and cancel handlers read.
            dgv_HISRegInfo.DataSource = JObject.Parse(outParam)["result"]["rows"].ToObject(typeof(DataTable));
        }

        /// <summary>
        /// 选择挂号记录：查询其处方药品
        /// </summary>
        private void dgv_HISRegInfo_SelectionChanged(object sender, EventArgs e)
        {
            // The grid and joPresInfo are cleared before the lookup. If the lookup fails or no row
            // is current, the upload button refuses instead of using the previous registration's
            // prescription.
            dgv_PrescriptionInfo.DataSource = null;
            joPresInfo = null;
            if (dgv_HISRegInfo.CurrentRow == null)
            {
                return;
            }
            string outParam;
            if (hIS.GetHISPrescInfo(((DataRowView)dgv_HISRegInfo.CurrentRow.DataBoundItem)["prescNo"].ToString(), out outParam) != 0)
            {
                MessageBox.Show("查询HIS处方信息失败：" + outParam);
                return;
            }
            // The whole result object is kept because it becomes the 7101 input. Only its
            // rxdrugdetail array is shown in the grid.
            joPresInfo = (JObject)JObject.Parse(outParam)["result"];
            dgv_PrescriptionInfo.DataSource = joPresInfo["rxdrugdetail"].ToObject(typeof(DataTable));
        }

        /// <summary>
        /// 电子处方上传：取医保就诊ID，上传预核验【7101】、医疗机构电子签名【7102】、处方上传【7103】，保存上传记录
        /// </summary>
        private void btn_PresUpload_Click(object sender, EventArgs e)
        {
            // A non-null joPresInfo means a registration row is selected and its prescription has
            // loaded.
            if (joPresInfo == null)
            {
                MessageBox.Show("请先查询并选择HIS挂号及处方！");
                return;
            }
            DataRowView reg = (DataRowView)dgv_HISRegInfo.CurrentRow.DataBoundItem;
            string mdtrtId, msg;
            // adm_Dr is set before either visit-ID path runs, because both paths run under the
            // selected registration's admID.
            Global.pat.adm_Dr = int.Parse(reg["admID"].ToString());
            // The && short-circuits. A stored registration found by GetInsuRegIDFromHIS is used
            // first, and a card read with a new registration runs only when that lookup fails. If
            // both fail, msg holds the second path's error.
            if (GetInsuRegIDFromHIS(reg["admID"].ToString(), reg["doc"].ToString(), reg["loc"].ToString(), out mdtrtId, out msg) != 0
                && GetPresCirInsuRegID(out mdtrtId, out msg) != 0)
            {
                MessageBox.Show(msg);
                return;
            }
            Global.pat.mdtrtID = mdtrtId;
            presNo = reg["prescNo"].ToString();

            // DeepClone keeps joPresInfo unchanged, so a repeated upload of the same selection
            // starts from the HIS data again.
            JObject joChk = (JObject)joPresInfo.DeepClone();
            joChk["mdtrtinfo"]["mdtrtId"] = mdtrtId;
            joChk["mdtrtinfo"]["fixmedinsCode"] = Global.inf.hospitalNO;
            joChk["mdtrtinfo"]["fixmedinsName"] = Global.inf.hospitalName;
            // 7101 gets the HIS prescription plus the visit ID and hospital, and its response
            // supplies rxTraceCode and hiRxno for 7103.
            JObject joChkRtn = invoker.invokeCenterServicePresCir("7101", JsonHelper.setCenterInparPresCirNew(joChk));
            if (JsonHelper.parseCenterRtnValuePresCir(joChkRtn, out msg) != 0)
            {
                MessageBox.Show("【7101】电子处方上传预核验失败：" + msg);
                return;
            }

            JObject joSign = new JObject();
            joSign.Add("fixmedinsCode", Global.inf.hospitalNO);
            // The value signed is the compressed JSON of exactly the joChk sent to 7101, UTF-8
            // encoded and then Base64 encoded by Base64Encrypt.
            joSign.Add("originalValue", Base64Encrypt(JsonHelper.Compress(joChk)));
            JObject joSignRtn = invoker.invokeCenterServicePresCir("7102", JsonHelper.setCenterInparPresCirNew(joSign));
            if (JsonHelper.parseCenterRtnValuePresCir(joSignRtn, out msg) != 0)
            {
                MessageBox.Show("【7102】电子处方医疗机构电子签名失败：" + msg);
                return;
            }

            JObject joUpld = new JObject();
            // The 7103 request joins four sources: the 7101 output, patient and doctor fields from
            // joChk, rxFile and signDigest from the 7102 output, and the current user as reviewing
            // pharmacist.
            joUpld.Add("rxTraceCode", JsonHelper.getDestValue(joChkRtn, "output.rxTraceCode"));
            joUpld.Add("hiRxno", JsonHelper.getDestValue(joChkRtn, "output.hiRxno"));
            joUpld.Add("mdtrtId", mdtrtId);
            joUpld.Add("patnName", JsonHelper.getDestValue(joChk, "mdtrtinfo.patnName"));
            joUpld.Add("psnCertType", JsonHelper.getDestValue(joChk, "mdtrtinfo.psnCertType"));
            joUpld.Add("certno", JsonHelper.getDestValue(joChk, "mdtrtinfo.certno"));
            joUpld.Add("fixmedinsName", Global.inf.hospitalName);
            joUpld.Add("fixmedinsCode", Global.inf.hospitalNO);
            joUpld.Add("drCode", JsonHelper.getDestValue(joChk, "mdtrtinfo.drCode"));
            joUpld.Add("prscDrName", JsonHelper.getDestValue(joChk, "mdtrtinfo.prscDrName"));
            joUpld.Add("pharDeptName", Global.user.officeName); //审方药师：当前操作员
            joUpld.Add("pharDeptCode", Global.user.officeID);
            joUpld.Add("pharCode", Global.user.ID);
            joUpld.Add("pharName", Global.user.name);
            joUpld.Add("pharChkTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            joUpld.Add("rxFile", JsonHelper.getDestValue(joSignRtn, "output.rxFile"));
            joUpld.Add("signDigest", JsonHelper.getDestValue(joSignRtn, "output.signDigest"));
            joUpld.Add("extras", "");
            JObject joUpldRtn = invoker.invokeCenterServicePresCir("7103", JsonHelper.setCenterInparPresCirNew(joUpld));
            if (JsonHelper.parseCenterRtnValuePresCir(joUpldRtn, out msg) != 0)
            {
                MessageBox.Show("【7103】电子处方上传失败：" + msg);
                return;
            }
            // The record gets both the request and the response of 7103. hiRxno is set inside this
            // call, so the final message shows the platform's prescription number.
            if (insertPresCirUploadRecord(joUpld, joUpldRtn, out msg) != 0)
            {
                MessageBox.Show("电子处方上传成功但保存上传记录失败：" + msg);
                return;
            }
            MessageBox.Show("电子处方上传成功，医保处方编号：" + hiRxno);
        }

        /// <summary>
        /// 撤销所选挂号的医保挂号【2202】及医保平台登记
        /// </summary>
        private void btn_CancelInsuReg_Click(object sender, EventArgs e)
        {
            if (dgv_HISRegInfo.CurrentRow == null)
            {
                MessageBox.Show("请先查询并选择HIS挂号信息！");
                return;
            }
            DataRowView reg = (DataRowView)dgv_HISRegInfo.CurrentRow.DataBoundItem;
            string mdtrtId, msg;
            // Both steps must succeed. A failed lookup skips the center cancel, and msg then shows
            // the lookup error. CancelInsuReg uses Global.pat.psn_no, which an earlier card read
            // must have set.
            if (GetInsuRegIDFromHIS(reg["admID"].ToString(), reg["doc"].ToString(), reg["loc"].ToString(), out mdtrtId, out msg) == 0
                && CancelInsuReg(Global.pat.psn_no, mdtrtId, reg["admID"].ToString(), out msg) == 0)
            {
                string outParam;
                // cancleRegister takes no registration IDs as arguments. Global.pat.adm_Dr and
                // mdtrtID are set just before it, and only after the center cancel has succeeded.
                Global.pat.adm_Dr = int.Parse(reg["admID"].ToString());
                Global.pat.mdtrtID = mdtrtId;
                if (new MIIrisServices().cancleRegister(3, out outParam) != 0)
                {
                    msg = "中心取消挂号成功但医保平台撤销登记失败：" + outParam;
                }
            }
            // One message covers every outcome: the success text from CancelInsuReg, the first
            // error, or the platform-cancel error that replaces the success text.
            MessageBox.Show(msg);
        }

        /// <summary>
        /// 查询电子处方上传记录
        /// </summary>
        /// <param name="StartTime">开始时间</param>
        /// <param name="EndTime">结束时间</param>
        /// <param name="CertNo">证件号码，空为全部</param>
        /// <param name="dt">上传记录</param>
        /// <param name="OutMsg">错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        private int queryPresCirUploadRecord(string StartTime, string EndTime, string CertNo, out DataTable dt, out string OutMsg)
        {
            // dt stays null on failure. Callers check the return value before binding.
            dt = null;
            JObject jo = new JObject();
            jo.Add("HospitalDr", Global.inf.hospitalDr);
            jo.Add("StartTime", StartTime);
            jo.Add("EndTime", EndTime);
            jo.Add("Certno", CertNo);
            // Service 09010099 backs all three record tabs, and only the time range and
            // certificate filter differ. The result.data array becomes one table row per record.
            JObject joRtn = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010099", jo).ToString(), "查询电子处方上传记录");
            if (JsonHelper.parseIrisRtnValue(joRtn, out OutMsg) != 0)
            {
                return -1;
            }
            dt = (DataTable)joRtn["result"]["data"].ToObject(typeof(DataTable));
            return 0;
        }

        /// <summary>
        /// 处方上传记录查询
        /// </summary>
        private void btn_UploadQuery_Click(object sender, EventArgs e)
        {
            DataTable dt;
            string msg;
            // An empty certificate number returns the records of every patient in the range.
            if (queryPresCirUploadRecord(dt_St.Text, dt_Et.Text, "", out dt, out msg) != 0)
            {
                MessageBox.Show("查询电子处方上传记录失败：" + msg);
                return;
            }
            dgv_Master.DataSource = dt;
        }

        /// <summary>
        /// 处方流转记录查询
        /// </summary>
        private void btn_ProcessQuery_Click(object sender, EventArgs e)
        {
            DataTable dt;
            string msg;
            // The audit grid is cleared because its content belongs to whichever record was
            // selected before the list is reloaded.
            dgv_PresAuditResults.DataSource = null;
            if (queryPresCirUploadRecord(dt_ST_Process.Text, dt_ET_Process.Text, "", out dt, out msg) != 0)
            {
                MessageBox.Show("查询电子处方上传记录失败：" + msg);
                return;
            }
            dgv_PresUploadInfo.DataSource = dt;
        }

        /// <summary>
        /// 电子处方预核验信息查询（证件号码为占位号时不按证件号码查询）
        /// </summary>
        private void btn_PreCheckQuery_Click(object sender, EventArgs e)
        {
            DataTable dt;
            string msg;
            // The rows bound here are the upload records, and btn_InsuQuery_Click later reads
            // HiRxno, MdtrtId, PatnName and Certno from them.
            if (queryPresCirUploadRecord(dt_ST_PPC.Text, dt_ET_PPC.Text, tb_CertNo.Text == "000000000000000000" ? "" : tb_CertNo.Text, out dt, out msg) != 0)
            {
                MessageBox.Show("查询电子处方预核验信息失败：" + msg);
                return;
            }
            dgv_PresPreChekInfo.DataSource = dt;
        }

        /// <summary>
        /// 电子处方审核结果查询【7106】
        /// </summary>
        private void btn_PresAuditQuery_Click(object sender, EventArgs e)
        {
            dgv_PresAuditResults.DataSource = null;
            if (dgv_PresUploadInfo.CurrentRow == null)
            {
                MessageBox.Show("请先查询并选择电子处方上传记录！");
                return;
            }
            // The query keys come straight from the saved record's columns, including the
            // PsnCertType that was stored at upload.
            DataRowView rec = (DataRowView)dgv_PresUploadInfo.CurrentRow.DataBoundItem;
            JObject jo = new JObject();
            jo.Add("hiRxno", rec["HiRxno"].ToString());
            jo.Add("mdtrtId", rec["MdtrtID"].ToString());
            jo.Add("psnName", rec["PatnName"].ToString());
            jo.Add("psnCertType", rec["PsnCertType"].ToString());
            jo.Add("certno", rec["Certno"].ToString());
            JObject joRtn = invoker.invokeCenterServicePresCir("7106", JsonHelper.setCenterInparPresCirNew(jo));
            string msg;
            if (JsonHelper.parseCenterRtnValuePresCir(joRtn, out msg) != 0)
            {
                MessageBox.Show("【7106】电子处方审核结果查询失败：" + msg);
                return;
            }
            JArray ja = new JArray();
            // output is one object, so it is wrapped in an array to form a one-row table.
            ja.Add(joRtn["output"]);
            dgv_PresAuditResults.DataSource = ja.ToObject(typeof(DataTable));
        }

        private void dgv_PrescriptionInfo_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// 处方流转医保挂号医保就诊接口组合并返回实际的医保挂号号  读卡  就诊信息上传  医保挂号   门诊就诊信息上传
        /// </summary>
        /// <param name="MdtrtIDNew">医保挂号号</param>
        /// <param name="OutMsg"></param>
        /// <returns></returns>
        public int GetPresCirInsuRegID(out string MdtrtIDNew, out string OutMsg)
        {
            MdtrtIDNew = "";
            string _rtnValue = "";
            // bPresCirul is set before the card read and is left true on both success and failure.
            Global.pat.bPresCirul = true;
            if (GetPersonInfo(ref _rtnValue) != 0)
            {
                OutMsg = "读卡失败：" + _rtnValue;
                return -1;
            }
            // After GetPersonInfo succeeds, _rtnValue holds the chosen insured record, which
            // becomes PatInfo for the insured-info insert.
            if (MedInsuRegisterAndVisitUpload(_rtnValue,out MdtrtIDNew, out OutMsg) != 0)
            {
                OutMsg = "医保挂号和医保就诊信息上传失败：" + OutMsg;
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// 撤销医保挂号
        /// </summary>
        /// <param name="PsnNo"></param>
        /// <param name="MdtrtID"></param>
        /// <param name="IptotpNo"></param>
        /// <param name="OutMsg"></param>
        /// <returns></returns>
        public int CancelInsuReg(string PsnNo,string MdtrtID,string IptotpNo, out string OutMsg)
        {
            // All three values must be non-empty. The cancel handler passes the HIS admID as
            // IptotpNo.
            if (PsnNo == ""|| MdtrtID==""|| IptotpNo=="")
            {
                OutMsg = "撤销医保挂号PsnNo或MdtrtID或IptotpNo入参不能为空";
                return -1;
            }
            JObject jo = new JObject();
            jo.Add("psn_no", PsnNo);
            jo.Add("mdtrt_id", MdtrtID); 
            jo.Add("ipt_otp_no", IptotpNo);
            JObject joInpar = new JObject();
            joInpar.Add("data", jo);
            // Here the wrapped input is built from the JSON text of joInpar, while the other
            // center calls in this form pass JObjects.
            JObject joCancelRtn = invoker.invokeCenterService("2202", JsonHelper.setCenterInpar("2202", joInpar.ToString()));
            int ret = JsonHelper.parseCenterRtnValue(joCancelRtn, out OutMsg);
            if (ret != 0)
            {
                OutMsg = "取消医保挂号失败：" + OutMsg;
                return -1;
            }
            OutMsg = "取消挂号成功";
            return 0;

        }

        /// <summary>
        /// 根据HIS系统AdmID和挂号科室和部门查询医保挂号信息获取最新的MdtrtID
        /// </summary>
        public int GetInsuRegIDFromHIS(string AdmID, string AdmDoc, string AdmLoc, out string MdtrtID, out string OutMsg)
        {
            MdtrtID = "";
            OutMsg = "";
            // The check runs before anything is queried, so blank registration fields fail fast
            // with their own message.
            if (AdmID == "" || AdmDoc == "" || AdmLoc == "")
            {
                OutMsg = "获取HIS历史医保挂号信息AdmID或AdmDoc或AdmLoc入参不能为空";
                return -1;
            }
            // The query returns the newest matching registration. The window is the registration
            // tab's dtST/dtED range with both ends exclusive, matched on the current patient,
            // hospital, admission, department and doctor names, with certificate type '01', Type=3
            // and RegState=1. Every value goes through SqlQuote.
            string sql = " SELECT Top 1 * FROM  BS_MedInsuRegisterInfo " +
                       " WHERE Type=3 And RegState=1 and  OccurTime> '" + SqlQuote(dtST.Text) + "'" +
                       " And OccurTime<'" + SqlQuote(dtED.Text) + "'" +
                       " AND CertificateType='01' " +
                       " and PersonalNO='" + SqlQuote(Global.pat.psn_no) + "'" +
                       " and Hospital_Dr='" + SqlQuote(Global.inf.hospitalDr.ToString()) + "'" +
                       " and Adm_Dr='" + SqlQuote(AdmID) + "'" +
                       " And AdmInDepName='" + SqlQuote(AdmLoc) + "'" +
                       " And ChiefPhyDocName='" + SqlQuote(AdmDoc) + "'" +
                       " Order By OccurTime DESC ";
            JObject joData = new JObject();
            joData.Add("sqlStr", sql);
            JArray jaPar = new JArray();
            jaPar.Add(joData);
            JObject joInpar = new JObject();
            joInpar.Add("params", jaPar);
            joInpar.Add("code", "09010062");
            DordaVik.Helper.InvokeHelper invokeHelper = new DordaVik.Helper.InvokeHelper();
            JObject joResult = invokeHelper.invokeInsuService(joInpar.ToString(), "查询门诊挂号");
            try
            {
                // An empty result array counts as "not found" and returns -1, which lets
                // btn_PresUpload_Click fall back to a new registration.
                if (joResult["result"]["data"].ToString() == "[]"){

                    OutMsg = "查询结果为空";
                    return -1;
                }
                DataTable dt = (DataTable)joResult["result"]["data"].ToObject(typeof(DataTable));
                // The stored InsuRegID column holds the visit ID. Because of Top 1 with DESC
                // ordering, only the newest row is read.
                MdtrtID = dt.Rows[0]["InsuRegID"].ToString();

                return 0;
            }
            catch (Exception ex)
            {
                // A missing result or data node, or a conversion error, lands here, and MdtrtID is
                // cleared again.
                MdtrtID = "";
                OutMsg = "查询获取HIS历史医保挂号信息异常：" + ex.Message;
                return -1;

            }



        }

        private static string SqlQuote(string value)
        {
            // Each single quote is doubled so the value stays inside its quoted literal. For
            // example, a'b becomes a''b, and null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        #region Base64
        /// <summary>
        /// Base64加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Base64Encrypt(string str)
        {
            // The text is UTF-8 encoded and then Base64 encoded, so "ab" becomes the bytes 61 62
            // and then "YWI=".
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            return Convert.ToBase64String(bytes);
        }
        
        /// <summary>
        /// Base64解密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Base64Decrypt(string str)
        {
            // This reverses Base64Encrypt. Text that is not valid Base64 throws FormatException.
            byte[] bytes = Convert.FromBase64String(str);
            return Encoding.UTF8.GetString(bytes);
        }

        
        /// <summary>
        /// 文档转换成Base64字符串
        /// </summary>
        /// <param name="fileName">文件全名</param>
        public string DocumentToBase64Str(string fileName)
        {
            // FileMode.Open throws if the file does not exist. The stream is closed by the using,
            // also when reading throws.
            using (FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open))
            {
                // The buffer is sized to the whole file, so the entire file is held in memory
                // before it is encoded.
                byte[] btFile = new byte[fs.Length];
                fs.Read(btFile, 0, btFile.Length);
            
                string strBase64 = Convert.ToBase64String(btFile);
           
                fs.Close();
                return strBase64;
            }
        }

        
        /// <summary>
        /// 将Base64转换成文件并保存
        /// </summary>
        /// <param name="base64String">文件二进制字符串</param>
        /// <param name="fileFullPath">待保存文件的文件夹路径</param>
        /// <param name="fileName">待保存文件的文件名</param>
        /// <returns>操作状态， true, false</returns>
        public bool Base64StringToFile(string base64String, string fileFullPath, string fileName)
        {
            // Any failure, such as bad Base64 text or an unwritable path, shows a message box and
            // returns false, and success returns true.
            bool result = false;
            try
            {
                //判断文件夹是否存在，不存在则新建
                if (!System.IO.Directory.Exists(fileFullPath))
                {
                    // CreateDirectory also creates any missing parent folders.
                    System.IO.Directory.CreateDirectory(fileFullPath);
                }

                byte[] btFile = Convert.FromBase64String(base64String);
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(btFile);

                //以流的形式写入文件
                System.IO.FileStream stream = new System.IO.FileStream(fileFullPath + @"\" + fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);

                byte[] data = memoryStream.ToArray();
                stream.Write(data, 0, data.Length);
                stream.Close();

                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Base64字符串转文件并保存异常" + ex.Message);
            }
            return result;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here, and the base class then
            // releases the form and its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
