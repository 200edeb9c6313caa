/*
 * Talks to the cloud insurance platform, which keeps a local copy of insurance data: sign-in
 * records, registrations, per-visit insured info, uploaded fee lines, settlements and directory
 * mappings. Nearly every request is filled from Global.inf (hospital and interface IDs),
 * Global.pat (current visit) and Global.user. It is wrapped by setIrisInpar under a service code
 * and sent through invokeInsu, which returns 0/-1 and puts either the reply or the error text in
 * outParam. Fee lines go through invokeInsuFee, which sends the array itself as params. Directory
 * pages go through invokeInsuDir. Methods that return a JObject hand back the raw reply unchecked.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 云医保平台服务：签到记录、登记、费用、结算、日志、目录对照
    /// </summary>
    class MIIrisServices
    {
        /// <summary>
        /// Every platform call in this class is sent through this one helper.
        /// </summary>
        private InvokeHelper invoker = new InvokeHelper();

        #region 签到、接口
        /// <summary>
        /// 查询当天是否已签到（按医院、接口、操作员）
        /// </summary>
        /// <param name="signno">已签到时为签到编号</param>
        /// <returns>true 已签到，false 未签到</returns>
        public bool isSigned(ref string signno)
        {
            string errMsg;
            JObject joParam = new JObject();
            // The lookup is per hospital, interface and operator for today's local date, so a
            // record saved on an earlier day is not found.
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            joParam.Add("UserID", Global.user.ID);
            joParam.Add("SignDate", DateTime.Now.ToString("yyyy-MM-dd"));
            JObject joRtn = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010129", joParam).ToString(), "查询签到记录");
            // A failed query and a missing record both return false, so the caller cannot tell
            // them apart. signno is then left as it was passed in.
            if (JsonHelper.parseIrisRtnValue(joRtn, out errMsg) != 0)
            {
                return false;
            }

            string signNO = JsonHelper.getDestValue(joRtn, "result.SignNO");
            // An empty result.SignNO counts as not signed.
            if (signNO == "")
            {
                return false;
            }

            // signno is written only on this path, which is why it is passed by ref rather than
            // out.
            signno = signNO;
            return true;
        }

        /// <summary>
        /// 保存签到记录
        /// </summary>
        /// <param name="signno">签到编号</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int saveSignRecord(string signno, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            joParam.Add("UserID", Global.user.ID);
            joParam.Add("SignNO", signno);
            // SignTime is the local time when the record is saved. MAC and IP come from
            // Global.curEvt, just as in the center sign-in request.
            joParam.Add("SignTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            joParam.Add("MAC", Global.curEvt.mac);
            joParam.Add("IP", Global.curEvt.ip);
            joParam.Add("updateUserID", Global.user.ID);
            return invokeInsu("09010130", joParam, "保存签到记录", out outParam);
        }

        /// <summary>
        /// 获取接口对应的通用接口ID
        /// </summary>
        /// <param name="interfaceDr">接口ID</param>
        /// <param name="hospitalDr">医院ID（可空）</param>
        /// <returns>通用接口ID；没有或失败时为空</returns>
        public string GetCommonInterface_Dr(string interfaceDr, string hospitalDr)
        {
            string errMsg;
            JObject joParam = new JObject();
            joParam.Add("InterfaceDr", interfaceDr);
            joParam.Add("HospitalDr", hospitalDr);
            // Any failure yields an empty string, the same value a hospital without a common
            // interface gets, so callers must read empty as "none".
            JObject joRtn = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010131", joParam).ToString(), "获取通用接口ID");
            if (JsonHelper.parseIrisRtnValue(joRtn, out errMsg) != 0)
            {
                return "";
            }

            return JsonHelper.getDestValue(joRtn, "result.InterfaceDr_TY");
        }
        #endregion

        #region 登记
        /// <summary>
        /// 保存住院登记信息
        /// </summary>
        /// <param name="joInPar">2401 入参报文</param>
        /// <param name="joOutPar">2401 中心返回（含 validflag、regstate、type）</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int saveInpatRegisterInfo(JObject joInPar, JObject joOutPar, out string outParam)
        {
            JObject joParam = new JObject();
            // Nearly every field is read from the mdtrtinfo block of the 2401 request. The
            // exceptions are InsuRegID, taken from the center reply at output.result.mdtrt_id, and
            // CertificateType, taken from Global.pat.
            joParam.Add("PersonalNO", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.psn_no"));
            joParam.Add("InsuRegID", JsonHelper.getDestValue(joOutPar, "output.result.mdtrt_id"));
            joParam.Add("RegDate", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.begntime"));
            joParam.Add("InsuType", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.insutype"));
            joParam.Add("CertificateType", Global.pat.certType);
            joParam.Add("CertificateNO", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.mdtrt_cert_no"));
            joParam.Add("MedicalType", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.med_type"));
            joParam.Add("AttendDoctorNO", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.atddr_no"));
            joParam.Add("ChiefPhyDocName", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.chfpdr_name"));
            joParam.Add("AdmInDiagDesc", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.adm_diag_dscr"));
            joParam.Add("AdmInDepCode", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.adm_dept_codg"));
            joParam.Add("AdmInDepName", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.adm_dept_name"));
            joParam.Add("AdmBed", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.adm_bed"));
            joParam.Add("MainDiagCode", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.dscg_maindiag_code"));
            joParam.Add("MainDiagName", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.dscg_maindiag_name"));
            joParam.Add("MainConditionDesc", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.main_cond_dscr"));
            joParam.Add("DiseasecCode", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.dise_codg"));
            joParam.Add("DiseasecName", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.dise_name"));
            joParam.Add("OperationCode", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.oprn_oprt_code"));
            joParam.Add("OperationName", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.oprn_oprt_name"));
            joParam.Add("DiseasecTypeCode", JsonHelper.getDestValue(joInPar, "input.mdtrtinfo.dise_type_code"));
            // saveRegisterInfo adds the shared keys with Add, so none of them may already be
            // present in joParam.
            return saveRegisterInfo(joParam, joInPar, joOutPar, out outParam);
        }

        /// <summary>
        /// 保存门诊挂号信息
        /// </summary>
        /// <param name="joInPar">2201 入参报文</param>
        /// <param name="joOutPar">2201 中心返回（含 validflag、regstate、type）</param>
        /// <param name="joMdtrtInPar">2203 入参报文（就诊信息、诊断）</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int saveOutpatRegisterInfo(JObject joInPar, JObject joOutPar, JObject joMdtrtInPar, out string outParam)
        {
            JObject joParam = new JObject();
            // The 2201 layout differs from 2401: request fields sit under input.data, and the
            // visit ID is under output.data.mdtrt_id.
            joParam.Add("PersonalNO", JsonHelper.getDestValue(joInPar, "input.data.psn_no"));
            joParam.Add("InsuRegID", JsonHelper.getDestValue(joOutPar, "output.data.mdtrt_id"));
            joParam.Add("RegDate", JsonHelper.getDestValue(joInPar, "input.data.begntime"));
            joParam.Add("InsuType", JsonHelper.getDestValue(joInPar, "input.data.insutype"));
            joParam.Add("CertificateType", Global.pat.certType);
            joParam.Add("CertificateNO", JsonHelper.getDestValue(joInPar, "input.data.mdtrt_cert_no"));
            // Medical type, condition and disease are read from the 2203 request rather than from
            // the 2201 one.
            joParam.Add("MedicalType", JsonHelper.getDestValue(joMdtrtInPar, "input.mdtrtinfo.med_type"));
            joParam.Add("AttendDoctorNO", JsonHelper.getDestValue(joInPar, "input.data.atddr_no"));
            joParam.Add("ChiefPhyDocName", JsonHelper.getDestValue(joInPar, "input.data.dr_name"));
            // Fields that only the inpatient path fills are sent empty, so both callers produce
            // the same set of keys.
            joParam.Add("AdmInDiagDesc", "");
            joParam.Add("AdmInDepCode", JsonHelper.getDestValue(joInPar, "input.data.dept_code"));
            joParam.Add("AdmInDepName", JsonHelper.getDestValue(joInPar, "input.data.dept_name"));
            joParam.Add("AdmBed", "");
            // The first diseinfo entry is stored as the main diagnosis, so the order of the 2203
            // diagnoses decides which one is saved.
            joParam.Add("MainDiagCode", JsonHelper.getDestValue(joMdtrtInPar, "input.diseinfo[0].diag_code"));
            joParam.Add("MainDiagName", JsonHelper.getDestValue(joMdtrtInPar, "input.diseinfo[0].diag_name"));
            joParam.Add("MainConditionDesc", JsonHelper.getDestValue(joMdtrtInPar, "input.mdtrtinfo.main_cond_dscr"));
            joParam.Add("DiseasecCode", JsonHelper.getDestValue(joMdtrtInPar, "input.mdtrtinfo.dise_codg"));
            joParam.Add("DiseasecName", JsonHelper.getDestValue(joMdtrtInPar, "input.mdtrtinfo.dise_name"));
            joParam.Add("OperationCode", "");
            joParam.Add("OperationName", "");
            joParam.Add("DiseasecTypeCode", "");
            return saveRegisterInfo(joParam, joInPar, joOutPar, out outParam);
        }

        /// <summary>
        /// 取消登记信息（当前就诊）
        /// </summary>
        /// <param name="type">登记类型：1登记、3结算（门诊挂号）、4移动支付挂号</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int cancleRegister(int type, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            // The registration is identified by HIS visit, center visit ID and person number. Type
            // selects which kind of record is cancelled.
            joParam.Add("AdmDr", Global.pat.adm_Dr);
            joParam.Add("InsuRegID", Global.pat.mdtrtID);
            joParam.Add("PersonalNO", Global.pat.psn_no);
            joParam.Add("Type", type);
            joParam.Add("updateUserID", Global.user.ID);
            // msgid comes from Global.curEvt and OccurTime from the local clock at the moment of
            // cancelling.
            joParam.Add("msgid", Global.curEvt.msgid);
            joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return invokeInsu("09010132", joParam, "取消登记信息", out outParam);
        }

        /// <summary>
        /// 查询当前就诊的有效登记信息
        /// </summary>
        /// <param name="type">登记类型：1登记、3结算（门诊挂号）、4移动支付挂号</param>
        /// <param name="outParam">成功：平台返回（data 为登记信息）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int queryRegisterInfo(int type, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            // Unlike cancleRegister, no person number or user is sent, only the keys needed to
            // find the record.
            joParam.Add("AdmDr", Global.pat.adm_Dr);
            joParam.Add("InsuRegID", Global.pat.mdtrtID);
            joParam.Add("Type", type);
            return invokeInsu("09010133", joParam, "查询登记信息", out outParam);
        }

        /// <summary>
        /// 插入患者该次就诊参保信息
        /// </summary>
        /// <param name="joBaseInfo">人员基本信息（1101 baseinfo）</param>
        /// <param name="joInsuInfo">选中的参保信息（insuinfo）</param>
        /// <param name="joIdInfo">选中的身份信息（idetinfo）</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int insertPatCurInsuInfo(JObject joBaseInfo, JObject joInsuInfo, JObject joIdInfo, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            // Builds one flat record from three sources: personal fields from baseinfo, coverage
            // fields from the chosen insuinfo and identity fields from idetinfo. The visit IDs
            // come from Global.pat. Which insuinfo and idetinfo entries the caller passes decides
            // what is stored.
            joParam.Add("AdmID", Global.pat.adm_Dr);
            joParam.Add("PatientName", JsonHelper.getDestValue(joBaseInfo, "psn_name"));
            joParam.Add("PersonalNO", JsonHelper.getDestValue(joBaseInfo, "psn_no"));
            joParam.Add("MdtrtID", Global.pat.mdtrtID);
            joParam.Add("PsnCertType", JsonHelper.getDestValue(joBaseInfo, "psn_cert_type"));
            joParam.Add("PsnCertNO", JsonHelper.getDestValue(joBaseInfo, "certno"));
            joParam.Add("Gend", JsonHelper.getDestValue(joBaseInfo, "gend"));
            joParam.Add("Naty", JsonHelper.getDestValue(joBaseInfo, "naty"));
            joParam.Add("Brdy", JsonHelper.getDestValue(joBaseInfo, "brdy"));
            joParam.Add("Age", JsonHelper.getDestValue(joBaseInfo, "age"));
            joParam.Add("Balc", JsonHelper.getDestValue(joInsuInfo, "balc"));
            joParam.Add("Insutype", JsonHelper.getDestValue(joInsuInfo, "insutype"));
            joParam.Add("PsnType", JsonHelper.getDestValue(joInsuInfo, "psn_type"));
            joParam.Add("PsnInsuStas", JsonHelper.getDestValue(joInsuInfo, "psn_insu_stas"));
            joParam.Add("PsnInsuDate", JsonHelper.getDestValue(joInsuInfo, "psn_insu_date"));
            joParam.Add("PausInsuDate", JsonHelper.getDestValue(joInsuInfo, "paus_insu_date"));
            joParam.Add("Cvlservflag", JsonHelper.getDestValue(joInsuInfo, "cvlserv_flag"));
            joParam.Add("insuplcAdmdvs", JsonHelper.getDestValue(joInsuInfo, "insuplc_admdvs"));
            joParam.Add("EmpName", JsonHelper.getDestValue(joInsuInfo, "emp_name"));
            joParam.Add("PsnIdettype", JsonHelper.getDestValue(joIdInfo, "psn_idet_type"));
            joParam.Add("PsnTypeLv", JsonHelper.getDestValue(joIdInfo, "psn_type_lv"));
            // begntime and endtime here belong to the identity record, not to the visit.
            joParam.Add("IdetBegntime", JsonHelper.getDestValue(joIdInfo, "begntime"));
            joParam.Add("IdetEndtime", JsonHelper.getDestValue(joIdInfo, "endtime"));
            joParam.Add("updateUserID", Global.user.ID);
            return invokeInsu("09010070", joParam, "插入患者该次就诊参保信息", out outParam);
        }
        #endregion

        #region 费用
        /// <summary>
        /// 删除当前就诊的费用明细
        /// </summary>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int deleteFee(out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            // The stored lines are found by HIS visit and center visit ID, and the deletion is
            // attributed to the current user.
            joParam.Add("admID", Global.pat.adm_Dr);
            joParam.Add("mdtrt_id", Global.pat.mdtrtID);
            joParam.Add("updateUserID", Global.user.ID);
            return invokeInsu("09010134", joParam, "删除费用明细", out outParam);
        }

        /// <summary>
        /// 插入上传中心的费用明细
        /// </summary>
        /// <param name="jaFee">费用明细</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int insertFee(JArray jaFee, out string outParam)
        {
            // The fee array goes through invokeInsuFee, which sends it as params without the
            // setIrisInpar wrapper.
            return invokeInsuFee("09010046", jaFee, "插入费用明细", out outParam);
        }

        /// <summary>
        /// 按中心上传返回（output.result）更新费用明细
        /// </summary>
        /// <param name="jaFee">中心返回的明细结果</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int updateFee(JArray jaFee, out string outParam)
        {
            // This takes the center's per-line upload result, not the original lines, through the
            // same fee path under a different code.
            return invokeInsuFee("09010135", jaFee, "更新费用明细", out outParam);
        }

        /// <summary>
        /// 获取当前就诊已上传费用的各项汇总金额
        /// </summary>
        /// <param name="outParam">成功：平台返回（data.Sumamt、FullOwnPayAmount、OverLimitAmount、PreSelfPayAmount）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int getSumFee(out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            // Uses the same visit keys as deleteFee but sends no user ID.
            joParam.Add("admID", Global.pat.adm_Dr);
            joParam.Add("mdtrt_id", Global.pat.mdtrtID);
            return invokeInsu("09010136", joParam, "获取费用汇总金额", out outParam);
        }

        /// <summary>
        /// HIS费用明细转换为医保目录（当前就诊）
        /// </summary>
        /// <param name="joHisFee">HIS费用返回（data 为明细）</param>
        /// <param name="outParam">成功：平台返回（data 为转换后的明细）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int convertHisFeeWithInsuCode(JObject joHisFee, out string outParam)
        {
            // Calls the mobile-pay variant with Global.pat, so both paths share one conversion
            // service.
            return convertHisFeeWithInsuCodeOfMobilePay(Global.pat, joHisFee, out outParam);
        }

        /// <summary>
        /// HIS费用明细转换为医保目录
        /// </summary>
        /// <param name="pat">患者（adm_Dr、mdtrtID、psn_no、medType、insuType）</param>
        /// <param name="joHisFee">HIS费用返回（data 为明细）</param>
        /// <param name="outParam">成功：平台返回（data 为转换后的明细）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int convertHisFeeWithInsuCodeOfMobilePay(Patients pat, JObject joHisFee, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            joParam.Add("admID", pat.adm_Dr);
            joParam.Add("mdtrt_id", pat.mdtrtID);
            joParam.Add("psn_no", pat.psn_no);
            // Medical type and insurance type come from pat along with the IDs, so pat must carry
            // them, not just the visit numbers.
            joParam.Add("med_type", pat.medType);
            joParam.Add("insutype", pat.insuType);
            // Only the data array of the HIS fee reply is forwarded. Other keys in joHisFee are
            // not sent.
            joParam.Add("data", joHisFee["data"]);
            return invokeInsu("09010137", joParam, "HIS费用转换医保目录", out outParam);
        }
        #endregion

        #region 结算
        /// <summary>
        /// 结算信息编码转换（供结算信息界面展示）
        /// </summary>
        /// <param name="joCenterRtn">中心预结算/结算返回</param>
        /// <param name="outParam">成功：平台返回（result.setlinfo、result.setldetail）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int convertSettlementWithInsuCode(JObject joCenterRtn, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("hospitalDr", Global.inf.hospitalDr);
            joParam.Add("interfaceDr", Global.inf.interfaceDr);
            // Only the output part of the center reply is passed to the platform.
            joParam.Add("output", joCenterRtn["output"]);
            return invokeInsu("09010138", joParam, "结算信息编码转换", out outParam);
        }

        /// <summary>
        /// 保存结算信息
        /// </summary>
        /// <param name="joCenterRtn">中心结算返回（output.setlinfo）</param>
        /// <param name="outParam">成功：保存的结算信息；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int saveSettlement(JObject joCenterRtn, out string outParam)
        {
            try
            {
                string errMsg;
                // DeepClone copies the center's setlinfo, so the added keys do not change
                // joCenterRtn. A reply without output or output.setlinfo throws here, and the
                // catch turns that into -1.
                JObject joParam = (JObject)joCenterRtn["output"]["setlinfo"].DeepClone();
                // Indexer assignments add or overwrite keys, so a center field with one of these
                // names is replaced by the local value.
                joParam["HospitalDr"] = Global.inf.hospitalDr;
                joParam["admID"] = Global.pat.adm_Dr;
                // pay_ord_id and the hospitalization fields are sent empty. ValidFlag, BillType
                // and ConfirmFlag are fixed at 1.
                joParam["pay_ord_id"] = "";
                joParam["ValidFlag"] = 1;
                joParam["BillType"] = 1;
                joParam["msgid"] = Global.curEvt.msgid;
                // admType is converted to a string, while the flags stay numeric.
                joParam["admType"] = Global.pat.admType.ToString();
                joParam["billID"] = Global.pat.billID;
                joParam["recordID"] = Global.pat.recordID;
                joParam["interfaceDr"] = Global.inf.interfaceDr;
                joParam["insuplc_admdvs"] = Global.pat.insuplc_admdvs;
                joParam["OccurTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                joParam["HospitalizationsDays"] = "";
                joParam["HospitalizationsTimes"] = "";
                joParam["HISAdmTime"] = "";
                joParam["HISDischargeTime"] = Global.pat.hisDischargeTime;
                joParam["updateUserID"] = Global.user.ID;
                joParam["ConfirmFlag"] = 1;
                // The error goes to a separate variable, so outParam can carry the sent record on
                // success.
                if (invokeInsu("09010051", joParam, "插入结算信息", out errMsg) != 0)
                {
                    outParam = errMsg;
                    return -1;
                }

                // On success the caller gets the record as sent, not the platform reply that
                // invokeInsu would give.
                outParam = joParam.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "插入结算信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 保存结算基金分项明细
        /// </summary>
        /// <param name="joCenterRtn">中心结算返回（output.setlinfo、output.setldetail）</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int saveSettlementDetail(JObject joCenterRtn, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            joParam.Add("admID", Global.pat.adm_Dr);
            // Visit, settlement and person IDs come from the center reply itself rather than
            // Global.pat, so the detail matches the settlement just returned.
            joParam.Add("mdtrt_id", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.mdtrt_id"));
            joParam.Add("setl_id", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.setl_id"));
            joParam.Add("psn_no", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.psn_no"));
            joParam.Add("msgid", Global.curEvt.msgid);
            joParam.Add("updateUserID", Global.user.ID);
            // SelectToken gives null when output.setldetail is absent. Otherwise the array is
            // forwarded unchanged.
            joParam.Add("setldetail", joCenterRtn.SelectToken("output.setldetail"));
            return invokeInsu("09010139", joParam, "插入结算明细", out outParam);
        }

        /// <summary>
        /// 取消结算信息（当前结算 Global.pat.settlID）
        /// </summary>
        /// <param name="newSettlID">中心撤销后的结算ID</param>
        /// <param name="outParam">成功：平台返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int cancleSettlement(string newSettlID, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            joParam.Add("admID", Global.pat.adm_Dr);
            joParam.Add("mdtrt_id", Global.pat.mdtrtID);
            // Both the reversed settlement ID and the new one from the center reversal are sent,
            // so Global.pat.settlID must still hold the old ID when this runs.
            joParam.Add("setl_id", Global.pat.settlID);
            joParam.Add("new_setl_id", newSettlID);
            joParam.Add("updateUserID", Global.user.ID);
            joParam.Add("msgid", Global.curEvt.msgid);
            joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return invokeInsu("09010052", joParam, "取消结算信息", out outParam);
        }

        /// <summary>
        /// 按SQL查询结算信息
        /// </summary>
        /// <param name="joSql">sqlStr</param>
        /// <returns>平台返回，result.data 为结算记录</returns>
        public JObject QuerySettlementInfo(JObject joSql)
        {
            // The query text travels inside joSql as given, and the reply is returned without a
            // status check.
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010059", joSql).ToString(), "查询结算信息");
        }

        /// <summary>
        /// 按SQL查询结算信息（移动支付）
        /// </summary>
        /// <param name="joSql">sqlStr</param>
        /// <returns>平台返回，result.data 为结算记录</returns>
        public JObject DynamicQuerySettlInfo(JObject joSql)
        {
            // Uses the same service and code as QuerySettlementInfo.
            return QuerySettlementInfo(joSql);
        }

        /// <summary>
        /// 按SQL查询交易日志
        /// </summary>
        /// <param name="joSql">sqlStr</param>
        /// <returns>平台返回，result.data 为日志记录</returns>
        public JObject QueryTransactionLog(JObject joSql)
        {
            // Like QuerySettlementInfo, the reply is returned unchecked, so the caller must
            // inspect it.
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010140", joSql).ToString(), "查询交易日志");
        }

        /// <summary>
        /// 电子结算凭证上传入参编码转换
        /// </summary>
        /// <param name="joSource">HIS提供的凭证上传入参</param>
        /// <returns>平台返回，data 为转换后的入参</returns>
        public JObject convertEcSettlUploadInpar(JObject joSource)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            // The HIS input is nested under data next to the hospital and interface IDs. The reply
            // is not parsed here.
            joParam.Add("data", joSource);
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010141", joParam).ToString(), "电子结算凭证入参转换");
        }
        #endregion

        #region 目录对照
        /// <summary>
        /// 按中心目录更新本院对照目录
        /// </summary>
        /// <param name="joDir">Code、Name、HisType、ChargeItemLevel（ChargeItemLevelName）</param>
        /// <returns>平台返回</returns>
        public JObject UpdateDirectoryBySelf(JObject joDir)
        {
            // The clone keeps joDir as passed. The three keys below are overwritten if joDir
            // already has them.
            JObject joParam = (JObject)joDir.DeepClone();
            joParam["HospitalDr"] = Global.inf.hospitalDr;
            joParam["InterfaceDr"] = Global.inf.interfaceDr;
            joParam["updateUserID"] = Global.user.ID;
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010142", joParam).ToString(), "更新对照目录");
        }

        /// <summary>
        /// HIS目录标注对照信息
        /// </summary>
        /// <param name="joHisDir">HIS目录返回（result.Data、result.TotalCount）</param>
        /// <returns>平台返回，result.Data、result.TotalCount</returns>
        public JObject ConvertHISDir(JObject joHisDir)
        {
            // Takes a page as returned by HisIrisServices.getHISDir and forwards its result.Data
            // and result.TotalCount.
            return invokeInsuDir("09010143", joHisDir, "HIS目录对照信息");
        }

        /// <summary>
        /// 分页查询已对照的HIS目录
        /// </summary>
        /// <param name="jaPage">分页（pageSize、currentPage、sortColumn、sortOrder）</param>
        /// <param name="jaCondition">查询条件</param>
        /// <returns>平台返回，result.Data、result.TotalCount</returns>
        public JObject GetMappedHISDir(JArray jaPage, JArray jaCondition)
        {
            // Built like HisIrisServices.getHISDir: the conditions go through setIrisInpar and
            // pagination sits at the top level beside them.
            JObject joIn = JsonHelper.setIrisInpar("09010144", jaCondition);
            joIn.Add("pagination", jaPage);
            return invoker.invokeInsuService(joIn.ToString(), "查询已对照目录");
        }

        /// <summary>
        /// 筛选HIS目录中未对照的项目
        /// </summary>
        /// <param name="joHisDir">HIS目录返回（result.Data、result.TotalCount）</param>
        /// <returns>平台返回，result.Data、result.TotalCount</returns>
        public JObject GetNoMappHISDir(JObject joHisDir)
        {
            // Uses the same page format as ConvertHISDir under a different code.
            return invokeInsuDir("09010145", joHisDir, "HIS未对照目录");
        }
        #endregion

        /// <summary>
        /// 保存登记信息（与移动支付挂号同一服务）
        /// </summary>
        private int saveRegisterInfo(JObject joParam, JObject joInPar, JObject joOutPar, out string outParam)
        {
            // Add throws on a key that is already present, so the two callers must not set any of
            // these keys themselves.
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            joParam.Add("AdmDr", Global.pat.adm_Dr);
            joParam.Add("PatientName", Global.pat.name);
            joParam.Add("InsuranceAreaCode", Global.pat.insuplc_admdvs);
            joParam.Add("TreatmentAreaCode", Global.inf.areaCode);
            // payOrdId and payToken are empty on this path.
            joParam.Add("payOrdId", "");
            joParam.Add("payToken", "");
            // RegState, ValidFlag and Type are read from the top level of joOutPar, not from its
            // output block, so they must be placed there before this call.
            joParam.Add("RegState", JsonHelper.getDestValue(joOutPar, "regstate"));
            joParam.Add("ValidFlag", JsonHelper.getDestValue(joOutPar, "validflag"));
            joParam.Add("Type", JsonHelper.getDestValue(joOutPar, "type"));
            joParam.Add("updateUserID", Global.user.ID);
            // msgid comes from the top level of the center request envelope.
            joParam.Add("msgid", JsonHelper.getDestValue(joInPar, "msgid"));
            joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return invokeInsu("09010044", joParam, "新增登记信息", out outParam);
        }

        /// <summary>
        /// 费用明细随 params 整体发送
        /// </summary>
        private int invokeInsuFee(string code, JArray jaFee, string serviceDesc, out string outParam)
        {
            // With dynamic, each property assignment creates a top-level key on the JObject,
            // including code, so the request is not passed through setIrisInpar.
            dynamic joFee = new JObject();
            joFee.code = code;
            joFee.HospitalDr = Global.inf.hospitalDr;
            joFee.admID = Global.pat.adm_Dr;
            joFee.mdtrt_id = Global.pat.mdtrtID;
            joFee.updateUserID = Global.user.ID;
            // The fee array sits under params directly. The other keys identify the hospital,
            // visit and user.
            joFee.Add("params", jaFee);
            JObject joRtn = invoker.invokeInsuService(joFee.ToString(), serviceDesc);
            // As in invokeInsu, outParam holds the error text on failure and the full reply on
            // success.
            if (JsonHelper.parseIrisRtnValue(joRtn, out outParam) != 0)
            {
                return -1;
            }

            outParam = joRtn.ToString();
            return 0;
        }

        /// <summary>
        /// HIS目录本页（result.Data、result.TotalCount）交平台处理
        /// </summary>
        private JObject invokeInsuDir(string code, JObject joHisDir, string serviceDesc)
        {
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            // SelectToken returns null for a missing path. Otherwise the page and total go to the
            // platform exactly as HIS returned them.
            joParam.Add("Data", joHisDir.SelectToken("result.Data"));
            joParam.Add("TotalCount", joHisDir.SelectToken("result.TotalCount"));
            return invoker.invokeInsuService(JsonHelper.setIrisInpar(code, joParam).ToString(), serviceDesc);
        }

        /// <summary>
        /// 调用云医保平台服务：成功时 outParam 为平台返回，失败时为错误信息
        /// </summary>
        private int invokeInsu(string code, JObject joParam, string serviceDesc, out string outParam)
        {
            // setIrisInpar wraps the parameters with the service code, and the request is sent as
            // a string.
            JObject joRtn = invoker.invokeInsuService(JsonHelper.setIrisInpar(code, joParam).ToString(), serviceDesc);
            // parseIrisRtnValue puts the error text into outParam on failure. On success it is
            // overwritten with the full reply, so callers parse outParam only when 0 is returned.
            if (JsonHelper.parseIrisRtnValue(joRtn, out outParam) != 0)
            {
                return -1;
            }

            outParam = joRtn.ToString();
            return 0;
        }
    }
}
