/*
 * Exposes the insurance entry points a host calls with one JSON string each: patient lookup,
 * registration, fee upload, settlement, utility dialogs, downloads and direct platform calls. Each
 * returns one JSON string built by JsonHelper. All entries except GetPatientInfo first pass the
 * input through parseInparam into shared fields. Every entry then calls init, which runs Init to
 * prepare the environment and sign in when needed, and then switches on businessType. The work is
 * split between collaborators: invoker and cBus talk to the centre, mIS stores records on the
 * insurance platform, hIS writes results back to HIS, and hBus reads cards, shows dialogs and
 * uploads fees. Request and patient state live in instance fields and in Global. Because of this,
 * the order of parse, init and branch matters, and a later call on the same instance overwrites
 * what an earlier one left.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.Forms;
using DordaVik.Forms.ElectronicSettlementCertificates;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;


namespace DordaVik
{
    /// <summary>
    /// One instance holds the parsed request in fields, so calls on it are not independent.
    /// joInsuAdmObj is only replaced when a request carries insuAdmObj, so without one it keeps the
    /// value from an earlier call on this instance.
    /// </summary>
    public class InsuBusiness : IInsuBusiness
    {
        /// <summary>
        /// The four collaborators below are created once per instance and shared by every entry
        /// point, and none of them is recreated between calls. Their results come back as an int
        /// status plus an out string, which is usually JSON on success and an error text on
        /// failure.
        /// </summary>
        Business.CenterBusiness cBus = new CenterBusiness();
        Business.HisMainBusiness hBus = new HisMainBusiness();
        Business.HisIrisServices hIS = new HisIrisServices();
        Business.MIIrisServices mIS = new MIIrisServices();

        /// <summary>
        /// invoker sends centre service requests and returns the reply as a JObject. Callers then
        /// pass that reply to JsonHelper.parseCenterRtnValue to turn it into a status and an error
        /// text.
        /// </summary>
        Helper.InvokeHelper invoker = new InvokeHelper();


        Variables.Patients patient;
        Variables.Fees fee;
        Variables.Settlements settlement;

        /// <summary>
        /// These hold the pieces of the current request. joInParam is the whole input, jaSession
        /// and jaParams are its session and params arrays, joParam is params[0], and joInterface is
        /// the interfaceinfo object. parseInparam fills them all in one pass.
        /// </summary>
        JObject joInParam;
        JArray jaSession;
        JArray jaParams;
        JObject joParam;
        JObject joInterface;

        /// <summary>
        /// insuAdmObj from the input when it is present. The M6CallBack branch instead builds one
        /// from params[0].payOrdId.
        /// </summary>
        JObject joInsuAdmObj;

        /// <summary>
        /// joParamA is the body of the companion "A" request and is rebuilt by parsejoParam for
        /// each stock code. The other three objects are filled in by parsejoParamSet.
        /// </summary>
        JObject joParamA, joParam992001, joParam992002, joParam992004;
        /// <summary>
        /// Selects the branch inside each entry point. It is the top-level businessType string of
        /// the latest input parsed by parseInparam.
        /// </summary>
        string businessType;

        /// <summary>
        /// Records machine facts in Global.curEvt once per instance: the directory of the running
        /// assembly, the MAC address and the IP address. It also blanks the insured-place division
        /// code before any request sets it.
        /// </summary>
        public InsuBusiness()
        {
            Global.curEvt.path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            ComputerInfo cInfo = new ComputerInfo();
            Global.curEvt.mac = FastReportFrom.FastReportDll.GetMacAddress();
            Global.curEvt.ip = cInfo.GetIP();
            // parseInparam later sets this from the request's insuplc_admdvs. Some settlement
            // cancels instead set it from the stored settlement row.
            Global.pat.insuplc_admdvs = "";
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// ab'c becomes ab''c. A null value becomes an empty string, so the query then matches an
        /// empty id.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses the input string into the shared request fields in a fixed order. The input is
        /// expected to look like
        /// {"session":[...],"params":[{...}],"insuAdmObj":{...},"interfaceinfo":{...},"insuplc_admdvs":"...","businessType":"..."}.
        /// Any parse error, or an empty params array, returns -1 with the exception text. Fields
        /// assigned before the failing step keep their new values.
        /// </summary>
        private int parseInparam(string inParam, out string errMsg)
        {
            errMsg = "";
            try
            {
                joInParam = JObject.Parse(inParam);
                // getDestValue yields the node as text, which is parsed again into a JArray. The
                // same array is also published on Global.curEvt so that other code, such as the
                // Print branch of AgentFun, can read the session user.
                jaSession = JArray.Parse(JsonHelper.getDestValue(joInParam, "session"));
                Global.curEvt.jaSession = jaSession;
                jaParams = JArray.Parse(JsonHelper.getDestValue(joInParam, "params"));
                // Only the first params element is used. FromObject gives a JObject that later
                // branches read and, in PlatformDirectConnect, change in place.
                joParam = JObject.FromObject(jaParams[0]);
                // An empty insuAdmObj skips the parse and leaves joInsuAdmObj as it was.
                if (JsonHelper.getDestValue(joInParam, "insuAdmObj") != "") joInsuAdmObj = JObject.Parse(JsonHelper.getDestValue(joInParam, "insuAdmObj"));
                joInterface = JObject.Parse(JsonHelper.getDestValue(joInParam, "interfaceinfo"));
                // Both values are copied as plain strings. businessType drives every switch that
                // follows, and Global.pat.insuplc_admdvs is overwritten on every parse.
                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joInParam, "insuplc_admdvs");
                businessType = JsonHelper.getDestValue(joInParam, "businessType");
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = $"parseInparam 解析入参异常：{ex.Message}";
                return -1;
            }
        }

        /// <summary>
        /// Prepares the HIS environment and makes sure a sign number exists, then returns an
        /// Iris-style JSON result. initEnvironment runs first, and a failure there returns -100.
        /// The sign-in decision reads the businessType field, so it depends on the last
        /// parseInparam call on this instance. Exceptions become -100, and the result is always
        /// logged in finally.
        /// </summary>
        public string Init(string InParam)
        {
            string errMsg;
            string ret = "";
            JObject joSignInResult = new JObject();
            try
            {
                // initEnvironment receives the raw input and must succeed before any sign-in
                // logic. Its error text is passed back unchanged inside the -100 JSON.
                if (hBus.initEnvironment(InParam, out errMsg) != 0)
                {
                    return JsonHelper.setExceptionJson(-100, $"initEnvironment 失败", errMsg).ToString();
                }

                // Only these five business types skip the sign-in path. Any other value, including
                // an empty or null businessType, goes through the isSigned check below.
                if (businessType != "BasicData" && businessType != "M6" && businessType != "M6C" && businessType != "M6Confirm" && businessType != "M6CallBack")
                {
                    // signno is passed by ref. When isSigned reports true, the value it leaves is
                    // kept and no centre sign-in is sent.
                    if (!mIS.isSigned(ref Global.curEvt.signno))
                    {
                        if (cBus.signIn(out joSignInResult) != 0)
                        {
                            ret = JsonHelper.setExceptionJson(-1, "签到异常", (string)joSignInResult["err_msg"]).ToString();
                            return ret;
                        }

                        // The sign number is read from the centre reply at
                        // output.signinoutb.sign_no, and it is stored in Global.curEvt before the
                        // record is saved.
                        Global.curEvt.signno = JsonHelper.getDestValue(joSignInResult, "output.signinoutb.sign_no");
                        // A failure to save the sign record still returns code 0. The centre
                        // sign-in has already happened, so only the message reports the save
                        // error.
                        if (mIS.saveSignRecord(Global.curEvt.signno, out errMsg) != 0)
                        {
                            ret = JsonHelper.setIrisReturnValue(0, $"中心签到成功但插入签到表失败:{errMsg}").ToString();
                        }
                        else
                        {
                            ret = JsonHelper.setIrisReturnValue(0, $"签到成功", joSignInResult).ToString();
                        }
                    }
                    else
                    {
                        ret = JsonHelper.setIrisReturnValue(0, $"初始化成功！").ToString();
                    }
                }
                else
                {
                    // These business types get a fixed sign number and never contact the centre
                    // for sign-in.
                    Global.curEvt.signno = "abc123";
                    ret = JsonHelper.setIrisReturnValue(0, $"初始化成功！").ToString();
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Any exception, including a parse error inside the helpers, is turned into a -100
                // JSON rather than being thrown to the caller.
                ret = JsonHelper.setExceptionJson(-100, "Init 异常", ex.Message).ToString();
                return ret;
            }
            finally
            {
                Global.writeLog($"初始化结果：{ret}");
            }
        }
        /// <summary>
        /// Wraps Init for the entry points. It returns 0 or -1 and fills outParam only on failure,
        /// with a JSON error the caller can return as is. Init's JSON result is parsed back and
        /// checked with parseIrisRtnValue, so both a non-zero Init code and a malformed result lead
        /// to -1.
        /// </summary>
        private int init(string inParam, out string outParam)
        {
            outParam = "";
            try
            {
                string errMsg;
                JObject joInit = JObject.Parse(Init(inParam));
                // parseIrisRtnValue gives the error text from Init's result, which is wrapped
                // again under the init label.
                if (JsonHelper.parseIrisRtnValue(joInit, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-100, "init(HIS医保环境初始化)", errMsg).ToString();
                    return -1;
                }

                return 0;
            }
            catch (Exception ex)
            {
                outParam = JsonHelper.setExceptionJson(-100, "init(HIS医保环境初始化)异常", ex.Message).ToString();
                return -1;
            }
        }


        //1.就诊信息获取
        public string GetPatientInfo(string InParam)
        {
            // Does not call parseInparam. It runs init first, so Init's sign-in check reads the
            // businessType field left by an earlier call on this instance; on a fresh instance
            // that field is null, which takes the sign-in path. Only M1 and Z1 do any work here.
            Global.writeLog($"GetPatientInfo入参:{JsonHelper.Compress(InParam)}");
            string outRes = "";
            string errMsg;
            if (init(InParam, out errMsg) != 0)
            {
                outRes = errMsg;
                return outRes;
            }
            // A local copy read straight from InParam. It shadows the field and is used only by
            // the switch below.
            string businessType = JsonHelper.getDestValue(JObject.Parse(InParam), "businessType");

            try
            {
                switch (businessType)
                {
                    // The reply chain reuses errMsg. readCard leaves the card data in it on
                    // success, and showPatInfo takes that text as input and overwrites it with the
                    // patient JSON or with an error result.
                    case "M1":
                        if (hBus.readCard(out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, $"读卡失败！", errMsg).ToString();
                            break;
                        }
                        else
                        {
                            // When showPatInfo fails, errMsg already holds a complete result
                            // string, so it is returned without being wrapped again.
                            if (hBus.showPatInfo(errMsg, out errMsg) != 0)
                            {
                                outRes = errMsg;
                            }
                            else
                            {
                                outRes = JsonHelper.setIrisReturnValue(0, "", JObject.Parse(errMsg)).ToString();
                            }
                        }
                        break;
                    // Same read-and-show flow as M1. In addition, the identity type chosen in the
                    // dialog is checked against a fixed list before the patient JSON is returned.
                    case "Z1":
                        if (hBus.readCard(out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, $"读卡失败！", errMsg).ToString();
                            break;
                        }
                        else
                        {
                            if (hBus.showPatInfo(errMsg, out errMsg) == 0)
                            {
                                // On success errMsg holds the patient JSON, whose top-level
                                // selectedIdInfo carries the identity type chosen in the dialog.
                                string sPsn_idet_type = JsonHelper.getDestValue(JObject.Parse(errMsg), "selectedIdInfo.psn_idet_type");
                                if (sPsn_idet_type != null)
                                {
                                    // A match only shows a message box with the code. The patient
                                    // JSON is returned the same way whether or not it matched.
                                    string[] specialIdetTypes = { "9937", "230705", "211112", "236022", "230508", "236018", "2304", "2303" };
                                    if (specialIdetTypes.Contains(sPsn_idet_type))
                                    {
                                        MessageBox.Show("该人员存在特殊人员身份为" + sPsn_idet_type);
                                    }
                                }
                                outRes = JsonHelper.setIrisReturnValue(0, "", JObject.Parse(errMsg)).ToString();
                            }
                            else
                            {
                                outRes = errMsg;
                            }
                        }
                        break;
                    // Any other business type returns an empty string, and only the log records
                    // the call.
                    default:
                        break;
                }
                return outRes;
            }
            catch (Exception ex)
            {
                // Exceptions here come back with code -1 through setIrisReturnValue, unlike the
                // -100 used for card-read failures above.
                outRes = JsonHelper.setIrisReturnValue(-1, $"GetPatientInfo发生异常;{ex.Message}", null).ToString();
                return outRes;
            }
            finally
            {
                Global.writeLog($"GetPatientInfo出参:{JsonHelper.Compress(outRes)}");
            }
        }

        //2.登记
        public string Register(string InParam)
        {
            // Registers or cancels a visit. The order is parse, init, load the HIS patient into
            // Global.pat, then branch. M2, M2C, Z0 and Z6 only break, so they leave the try and
            // reach the final return of an empty string, and finally logs an empty result.
            Global.writeLog($"Register 入参:{JsonHelper.Compress(InParam)}");
            string outRes = "";
            string errMsg;
            try
            {
                // A parse failure returns before init, so no sign-in is attempted for malformed
                // input.
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outRes = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outRes;
                }
                if (init(InParam, out errMsg) != 0)
                {
                    outRes = errMsg;
                    return outRes;
                }

                // The out argument replaces Global.pat entirely. Every later step reads patient
                // data such as name and insuType from this new object.
                hBus.GetRegPatInfo(businessType, joInParam, out Global.pat);

                switch (businessType)
                {
                    case "M2":
                        break;
                    case "M2C":
                        break;
                    case "Z0":
                        break;
                    // Inpatient registration. The steps run in order: check the name, show the
                    // form, register at the centre, add the HIS insurance info, save on the
                    // platform, and return the result to HIS. Steps that already succeeded are not
                    // undone when a later one fails.
                    case "Z2":
                        Global.writeLog(Global.pat.insuType);
                        string inputPage = "";
                        // The name in Global.pat, just loaded from HIS, is compared against the
                        // insurance side. A mismatch stops the flow before any dialog opens.
                        if (hBus.checkName(Global.pat.name, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "校验HIS与医保姓名是否一致", errMsg).ToString();
                            return outRes;
                        }
                        // A return of 0 means the operator confirmed the form, and inputPage then
                        // holds its JSON.
                        if (hBus.showInPatRegisterForm(out inputPage) == 0)
                        {
                            Global.writeLog(inputPage);
                            // Two forms of the same request are built. The plain one is what the
                            // platform and HIS store, and the one from setCenterInpar is what the
                            // centre receives.
                            JObject joInPar = JObject.Parse(JsonHelper.setCenterInpar_plain("2401", inputPage));
                            JObject joOutPar = invoker.invokeCenterService("2401", JObject.Parse(JsonHelper.setCenterInpar("2401", inputPage)));
                            if (JsonHelper.parseCenterRtnValue(joOutPar, out errMsg) == 0)
                            {
                                // These keys travel with the centre reply into
                                // saveInpatRegisterInfo and returnRegisterInfo. JObject.Add throws
                                // if the reply already has one of them, and the catch turns that
                                // into -1.
                                joOutPar.Add("validflag", 1);
                                joOutPar.Add("regstate", 1);
                                joOutPar.Add("type", 1);//1登记、2预结算、3结算、4挂号、5费用上传、6审核
                                // The visit id from the 2401 reply is kept on Global.pat, where
                                // later platform and HIS calls can read it.
                                Global.pat.mdtrtID = JsonHelper.getDestValue(joOutPar, "output.result.mdtrt_id");
                                // A failure here asks the operator. Yes continues to the platform
                                // save without the HIS insurance row, and No returns -1 after the
                                // centre registration has already succeeded.
                                if (hBus.insertPatCurInsuInfo(JsonHelper.getDestValue(joParam, "patientInfo"), out errMsg) != 0)
                                {
                                    if (DialogResult.Yes == MessageBox.Show(errMsg, " 是否继续？ ", MessageBoxButtons.YesNo))
                                    {

                                    }
                                    else
                                    {
                                        outRes = JsonHelper.setExceptionJson(-1, "插入患者本次就诊用的参保信息，请联系管理员！", errMsg).ToString();
                                        return outRes;
                                    }

                                }

                                // The platform save gets the plain request and the flagged centre
                                // reply. A failure returns -1, and the centre registration stays
                                // in place.
                                if (mIS.saveInpatRegisterInfo(joInPar, joOutPar, out errMsg) != 0)
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "云平台保存登记信息", errMsg).ToString();
                                    return outRes;
                                }
                                // The same two objects are passed to HIS. Only after this call
                                // succeeds is the overall result success.
                                if (hIS.returnRegisterInfo(joInPar, joOutPar, out errMsg) != 0)
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "HIS平台保存登记信息", errMsg).ToString();
                                    return outRes;
                                }
                                outRes = JsonHelper.setIrisReturnValue(0, "登记成功", null).ToString();
                                return outRes;
                            }
                            // Reached when the centre rejects 2401; errMsg holds the reason parsed
                            // from its reply.
                            outRes = JsonHelper.setExceptionJson(-1, "展示登记界面", errMsg).ToString();
                            return outRes;
                        }
                        // Reached when the form was not confirmed; inputPage carries whatever text
                        // showInPatRegisterForm returned.
                        outRes = JsonHelper.setExceptionJson(-1, "展示登记界面", inputPage).ToString();
                        return outRes;
                    case "Z2C":
                        // Cancel order for inpatient registration: centre (2404), then platform,
                        // then HIS, then the platform fee rows. If the centre fails for any reason
                        // other than having no valid registration, the operator is asked: Yes
                        // cancels on the platform and in HIS all the same, No returns -1.
                        if (cBus.cancleRegister("2404", out errMsg) != 0)
                        {
                            // This exact centre text counts as nothing left to cancel, so the flow
                            // continues without asking the operator.
                            int errMsgIndex = errMsg.IndexOf("不存在有效的就诊登记信息");
                            if (errMsgIndex == -1)
                            {
                                if (DialogResult.Yes != MessageBox.Show($"医保中心提示：{errMsg}，是否强制撤销HIS医保登记信息？", "提示", MessageBoxButtons.YesNo))
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "中心取消登记失败，", errMsg).ToString();
                                    return outRes;
                                }
                            }
                        }

                        // Runs whenever the centre cancel succeeded, reported no valid
                        // registration, or was forced by the operator.
                        if (mIS.cancleRegister(1, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "中心取消登记成功，但云医保平台取消失败，", errMsg).ToString();
                            return outRes;
                        }
                        else
                        {
                            //回写接口
                            if (hIS.cancleRegister(out errMsg) != 0)
                            {
                                outRes = JsonHelper.setExceptionJson(-1, "中心和云医保平台取消登记成功，但HIS取消失败，", errMsg).ToString();
                                return outRes;
                            }
                            // The platform fee delete result is ignored, so success is reported
                            // even if those rows remain.
                            mIS.deleteFee(out errMsg);
                            outRes = JsonHelper.setIrisReturnValue(0, "取消医保登记成功", null).ToString();
                            return outRes;
                        }
      
                    case "Z6":
                        break;
                    case "Z6C":
                        // Only the centre is contacted. The platform and HIS are not touched by
                        // this cancel.
                        if (cBus.cancleRegister("2405", out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "取消出院登记", errMsg).ToString();
                            return outRes;
                        }
                        outRes = JsonHelper.setIrisReturnValue(0, "取消出院登记成功", null).ToString();
                        return outRes;
                    // Unknown business types return -1 with a fixed message, and no centre call is
                    // made.
                    default:
                        outRes = JsonHelper.setExceptionJson(-1, "Register 交易", "传入的业务编码不对！").ToString();
                        return outRes;
                }
            }
            catch (Exception ex)
            {
                outRes = JsonHelper.setIrisReturnValue(-1, $"Register 发生异常;{ex.Message}", null).ToString();
                return outRes;
            }
            finally
            {
                Global.writeLog($"Register 出参:{JsonHelper.Compress(outRes)}");
            }
            return "";
        }

        //3.费用明细上传/取消
        public string FeeUpload(string InParam)
        {
            // Uploads or cancels inpatient fee details. The flow is parse, init, and load fee
            // context into Global.pat. M3 and M3C only break and fall through to the empty result
            // at the end of the try.
            Global.writeLog($"FeeUpload 入参:{JsonHelper.Compress(InParam)}");

            string outRes = "";
            string errMsg;


            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outRes = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outRes;
                }

                if (init(InParam, out errMsg) != 0)
                {
                    outRes = errMsg;
                    return outRes;
                }

                // Replaces Global.pat with the fee context from HIS. The Z3 branch then adds
                // medType and insuType to it from the platform registration.
                hBus.GetFeeHisInfo(businessType, joInParam, out Global.pat);

                // Only Z3 and Z3C call services. M3 and M3C reach the return after the switch with
                // an empty outRes.
                switch (businessType)
                {
                    case "M3":
                        break;
                    case "M3C":
                        break;
                    case "Z3":

                        #region 3101-医疗费用明细事前审核分析服务
                        // The pre-analysis runs only when the extension flag is on. A failure asks
                        // the operator, OK continues the upload, and Cancel returns -1.
                        if (Global.curEvt.ext.isOpenAnalysis)
                        {
                            if (hBus.PreAnalysis("4", "", out errMsg) != 0)
                            {
                                DialogResult dr = MessageBox.Show($"【3101】医保明细审核事前分析服务医保中心返回结果：{errMsg}！是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                if (dr != DialogResult.OK)
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "【3101】医保明细审核事前分析服务调用失败：", errMsg).ToString();
                                    return outRes;
                                }
                            }
                        }
                        #endregion

                        #region 01020000 - 费用发生前获取医疗费用编码
                        // On success errMsg holds the platform registration JSON. Its medical type
                        // and insurance type are copied into Global.pat before the HIS fees are
                        // fetched and converted.
                        if (mIS.queryRegisterInfo(1, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "查询患者云平台登记信息", errMsg).ToString();
                            return outRes;
                        }
                        JObject joRegInfo = JObject.Parse(errMsg);
                        Global.pat.medType = JsonHelper.getDestValue(joRegInfo, "data.MedicalType");
                        Global.pat.insuType = JsonHelper.getDestValue(joRegInfo, "data.InsuType");
                        // The existing centre fees and platform fee rows are cleared first, and
                        // both results are ignored, so a failure here never stops the new upload.
                        cBus.cancleFeeUpload("2302", out errMsg);
                        mIS.deleteFee(out errMsg);
                        // getHisFee leaves the HIS fee JSON in errMsg. convertHisFeeWithInsuCode
                        // reads it and replaces errMsg with JSON whose data array holds the rows
                        // matched to insurance codes.
                        if (hIS.getHisFee(Global.pat, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "获取HIS费用", errMsg).ToString();
                            return outRes;
                        }
                        // If conversion fails, nothing has been uploaded yet, but the cleared
                        // centre fees and platform rows stay cleared.
                        if (mIS.convertHisFeeWithInsuCode(JObject.Parse(errMsg), out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "转换HIS费用", errMsg).ToString();
                            return outRes;
                        }

                        // The converted rows are parsed from data and passed with the arguments
                        // 2301 and 10 to uploadFeeToCenter, which sends them to the centre.
                        JArray jaInsuFee = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(errMsg), "data"));
                        if (hBus.uploadFeeToCenter("2301", 10, jaInsuFee, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "上传费用", errMsg).ToString();
                            return outRes;
                        }

                        outRes = JsonHelper.setIrisReturnValue(0, "住院费用上传成功", null).ToString();
                        #endregion

                        #region 费用明细上传取消
                        return outRes;
                    // The cancel is done centre first, then the platform rows. If the platform
                    // delete fails, the centre fees are already cancelled.
                    case "Z3C":
                        if (cBus.cancleFeeUpload("2302", out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "取消中心费用", errMsg).ToString();
                            return outRes;
                        }
                        if (mIS.deleteFee(out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "删除医保平台费用", errMsg).ToString();
                            return outRes;
                        }
                        outRes = JsonHelper.setIrisReturnValue(0, "住院费用上传取消成功", null).ToString();
                        return outRes;
                    #endregion
                    default:
                        outRes = JsonHelper.setExceptionJson(-1, "FeeUpload 交易", "传入的业务编码不对！").ToString();
                        return outRes;
                }
                // Reached only by the M3 and M3C breaks, returning an empty string.
                return outRes;
            }
            catch (Exception ex)
            {
                // Exceptions return -1 under the FeeUpload label with the exception text.
                outRes = JsonHelper.setExceptionJson(-1, "FeeUpload 交易", ex.Message).ToString();
                return outRes;
            }
            finally
            {
                Global.writeLog($"FeeUpload 出参：{JsonHelper.Compress(outRes)}");
            }
        }

        //4.结算
        public string Settlement(string InParam)
        {
            // Runs settlement and its cancels for outpatient (M), mobile pay (M6) and inpatient
            // (Z) business types. The flow is parse, init, and load HIS settlement context into
            // Global.pat. Each branch runs its steps in a fixed order and returns at the first
            // failure without undoing earlier centre or platform steps. M4 and M4C fall through to
            // the return after the switch.
            Global.writeLog($"Settlement 入参：{JsonHelper.Compress(InParam)}");

            string outRes = "";
            string errMsg;

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outRes = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outRes;
                }

                if (init(InParam, out errMsg) != 0)
                {
                    outRes = errMsg;
                    return outRes;
                }

                // Global.pat is replaced here. The cancel branches rely on its settlID, mdtrtID
                // and adm_Dr values.
                hBus.GetSettlementHisInfo(businessType, joInParam, out Global.pat);


                switch (businessType)
                {
                    // Opens the outpatient registration dialog. OK returns the plain text 调用结束
                    // rather than JSON, and any other result returns an empty string.
                    case "M4":
                        OutpatientRegistration Opat_Reg = new OutpatientRegistration();
                        if (Opat_Reg.ShowDialog() == DialogResult.OK)
                        {
                            outRes = "调用结束";
                        }
                        break;
                    case "M4C":
                        break;
                    // Full outpatient flow in one call: card, identity, registration (2201), visit
                    // upload (2203), fee upload (2204), summed fees, pre-settlement and settlement
                    // (2207). It then saves on the platform, reports to HIS and builds the
                    // front-end result. admType 1 is set first so the helpers see an outpatient
                    // visit.
                    case "M5":
                        Global.pat.admType = 1;
                        // The trace counts from insuAdmObj are stored on Global.Set for later
                        // steps to read.
                        Global.Set.minpacunt_drug_trac_cnt = JsonHelper.getDestValue(joInParam, "insuAdmObj.minpacunt_drug_trac_cnt");
                        Global.Set.mcs_trac_cnt = JsonHelper.getDestValue(joInParam, "insuAdmObj.mcs_trac_cnt");

                        string sInCardJsonStr = "";

                        #region 读卡
                        if (hBus.readCard(out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, $"读卡失败！", errMsg).ToString();
                            return outRes;
                        }
                        // errMsg holds the card data here. It is copied before the next call
                        // reuses errMsg as both input and output.
                        sInCardJsonStr = errMsg;
                        #endregion

                        #region 展示身份信息
                        if (hBus.showPatInfo(sInCardJsonStr, out errMsg) != 0)
                        {
                            outRes = errMsg;
                            return outRes;
                        }
                        // From here on, sInCardJsonStr is the patient JSON chosen in the identity
                        // dialog. The same text is later passed to insertPatCurInsuInfo.
                        sInCardJsonStr = errMsg;
                        #endregion

                        #region 设置医保患者全局变量
                        // Copies the chosen patient into Global.pat, which the name check right
                        // after reads.
                        if (hBus.setGlobalPatAfaterShowPatInfo(sInCardJsonStr, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "setGlobalPatAfaterShowPatInfo", errMsg).ToString();
                            return outRes;
                        }
                        if (hBus.checkName(Global.pat.name, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "校验HIS与医保姓名是否一致", errMsg).ToString();
                            return outRes;
                        }
                        #endregion



                        #region 登记信息
                        // The message text from InsuMessage is only shown, and its result is not
                        // checked.
                        hBus.InsuMessage(out string InPatientData);
                        MessageBox.Show(InPatientData, "参保信息提示");
                        #endregion

                        #region 启动特殊业务分析服务
                        // Pre-analysis with scene 2 runs before registration. OK on the failure
                        // prompt continues.
                        if (Global.curEvt.ext.isOpenAnalysis)
                        {
                            if (hBus.PreAnalysis("2", "", out errMsg) != 0)
                            {
                                DialogResult dr = MessageBox.Show($"【3101】医保明细审核事前分析服务医保中心返回结果：{errMsg}！是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                if (dr != DialogResult.OK)
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "【3102】医保明细审核事前分析服务调用失败：", errMsg).ToString();
                                    return outRes;
                                }
                            }
                        }
                        #endregion

                        #region 展示登记界面
                        // On success errMsg is the form JSON, holding data, mdtrtinfo, diseinfo
                        // and settlement nodes that are each used further down.
                        if (hBus.showOutPatRegisterForm(out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "显示登记面板", errMsg).ToString();
                            return outRes;
                        }

                        // data is parsed twice to get two separate objects. One is wrapped for the
                        // 2201 call, and the other stays plain for the platform save.
                        JObject joRegisterForm = JObject.Parse(errMsg);
                        JObject joRegisterData = JObject.Parse(JsonHelper.getDestProperty(joRegisterForm, "data"));
                        JObject joRegisterData_Plain = JObject.Parse(JsonHelper.getDestProperty(joRegisterForm, "data"));
                        joRegisterData = JObject.Parse(JsonHelper.setCenterInpar("2201", joRegisterData));
                        joRegisterData_Plain = JObject.Parse(JsonHelper.setCenterInpar_plain("2201", joRegisterData_Plain));
                        // rgData collects the visit and diagnosis parts for 2203. Its mdtrt_id can
                        // only be filled after 2201 returns one.
                        JObject rgData = new JObject();
                        JObject rgDatail = new JObject();
                        rgData.Add("mdtrtinfo", JObject.Parse(JsonHelper.getDestValue(joRegisterForm, "mdtrtinfo")));
                        rgData.Add("diseinfo", JArray.Parse(JsonHelper.getDestValue(joRegisterForm, "diseinfo")));

                        // The centre registration is sent. Only after it succeeds does anything
                        // get written locally.
                        JObject joOutPar = invoker.invokeCenterService("2201", joRegisterData);
                        if (JsonHelper.parseCenterRtnValue(joOutPar, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "医保挂号", errMsg).ToString();
                            return outRes;
                        }
                        // The 2201 reply carries the visit id at output.data.mdtrt_id, a different
                        // path from the output.result one used after 2401.
                        Global.pat.mdtrtID = JsonHelper.getDestValue(joOutPar, "output.data.mdtrt_id");

                        // Same operator choice as in inpatient registration. Yes continues without
                        // the HIS insurance row, and No returns -1 with the centre visit already
                        // open.
                        if (hBus.insertPatCurInsuInfo(sInCardJsonStr, out errMsg) != 0)
                        {
                            if (DialogResult.Yes == MessageBox.Show(errMsg, " 是否继续？ ", MessageBoxButtons.YesNo))
                            {

                            }
                            else
                            {
                                outRes = JsonHelper.setExceptionJson(-1, "插入患者本次就诊用的参保信息，请联系管理员！是否继续？", errMsg).ToString();
                                return outRes;
                            }
                        }

                        // The visit id is written into mdtrtinfo before both 2203 forms are built,
                        // so the plain copy and the sent copy both carry it.
                        rgData["mdtrtinfo"]["mdtrt_id"] = Global.pat.mdtrtID;
                        rgDatail = JObject.Parse(JsonHelper.setCenterInpar_plain("2203", rgData));
                        rgData = JObject.Parse(JsonHelper.setCenterInpar("2203", rgData)); // 2203
                        // The registration reply is tagged with type 3 before it is stored,
                        // following the list in the comment.
                        joOutPar.Add("validflag", 1);
                        joOutPar.Add("regstate", 1);
                        joOutPar.Add("type", 3);//1登记、2预结算、3结算、4挂号、5费用上传、6审核

                        Global.writeLog(joRegisterData_Plain.ToString());
                        // The platform save happens before the 2203 upload, so a 2203 failure
                        // leaves the registration saved on the platform.
                        if (mIS.saveOutpatRegisterInfo(joRegisterData_Plain, joOutPar, rgDatail, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "中心登记成功但医保平台保存失败，请联系管理员！", errMsg).ToString();
                            return outRes;
                        }

                        // rgData is now the wrapped 2203 request built just above.
                        JObject joMdtrtOutPar = invoker.invokeCenterService("2203", rgData);
                        if (JsonHelper.parseCenterRtnValue(joMdtrtOutPar, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "门诊就诊信息上传", errMsg).ToString();
                            return outRes;
                        }
                        #endregion

                        #region 上传费用
                        // Fees are sent with the arguments 2204 and 50. This happens after the
                        // visit upload, so the centre already knows mdtrt_id.
                        if (hBus.uploadFee("2204", 50, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "费用上传", errMsg).ToString();
                            return outRes;
                        }
                        #endregion

                        #region 启动特殊业务分析服务
                        // The second pre-analysis, with scene 7, runs after fees are uploaded and
                        // before any settlement amount is computed.
                        if (Global.curEvt.ext.isOpenAnalysis)
                        {
                            if (hBus.PreAnalysis("7", "", out errMsg) != 0)
                            {
                                DialogResult dr = MessageBox.Show($"【3102】医保明细审核事前分析服务医保中心返回结果：{errMsg}！是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                if (dr != DialogResult.OK)
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "【3101】医保明细审核事前分析服务调用失败：", errMsg).ToString();
                                    return outRes;
                                }
                            }
                        }
                        #endregion

                        #region 预结算
                        // getSumFee leaves JSON in errMsg whose data.Sumamt becomes the settlement
                        // total.
                        if (mIS.getSumFee(out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "获取医保费用各项汇总金额", errMsg).ToString();
                            return outRes;
                        }

                        JObject joSumFee = JObject.Parse(errMsg);
                        // The form's settlement node is the base of the request, and mdtrt_id and
                        // medfee_sumamt are overwritten on it. For example, a data.Sumamt of
                        // 123.40 is stored as the text "123.40", because getDestValue returns a
                        // string.
                        JObject joInPar_Prejs = JObject.Parse(JsonHelper.getDestValue(joRegisterForm, "settlement"));
                        joInPar_Prejs["mdtrt_id"] = Global.pat.mdtrtID;
                        joInPar_Prejs["medfee_sumamt"] = JsonHelper.getDestValue(joSumFee, "data.Sumamt");


                        if (hBus.preSettlement_OutPat(joInPar_Prejs, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "结算信息展示", errMsg).ToString();
                            return outRes;
                        }
                        #endregion

                        #region 结算
                        // 2207 expects the settlement fields under data, so the pre-settlement
                        // object is wrapped as {"data": ...} before being passed to
                        // setCenterInpar.
                        JObject joTemp = new JObject();
                        joTemp.Add("data", joInPar_Prejs);
                        JObject joOutPar_JS = invoker.invokeCenterService("2207", JsonHelper.setCenterInpar("2207", joTemp));

                        if (JsonHelper.parseCenterRtnValue(joOutPar_JS, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "结算失败", errMsg).ToString();
                            return outRes;
                        }
                        // Both platform saves run after the centre has settled, so a failure here
                        // returns -1 with the centre settlement already made.
                        if (mIS.saveSettlement(joOutPar_JS, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "结算成功，但云医保平台保存失败", errMsg).ToString();
                            return outRes;
                        }
                        if (mIS.saveSettlementDetail(joOutPar_JS, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "云医保平台保存结算明细失败", errMsg).ToString();
                            return outRes;
                        }

                        // setlinfo from the 2207 reply is what HIS receives together with the
                        // request that produced it.
                        JObject joSettlData = JObject.Parse(JsonHelper.getDestValue(joOutPar_JS, "output.setlinfo"));

                        // On success errMsg holds HIS's reply JSON, which is passed into the
                        // front-end builder next.
                        if (hIS.returnOutpatSettlementInfo(joInPar_Prejs, joSettlData, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", errMsg).ToString();
                            return outRes;
                        }

                        // The builder's status is not checked. Its errMsg output is parsed as the
                        // data of the success result, so a non-JSON output ends in the catch.
                        hBus.returnToFrontEndAfterSettlement(joOutPar_JS, JObject.Parse(errMsg), out errMsg);
                        outRes = JsonHelper.setIrisReturnValue(0, "结算成功", JObject.Parse(errMsg)).ToString();
                        #endregion
                        return outRes;
                    case "M5C":
                        // Looks up the valid outpatient settlement row for Global.pat.settlID in
                        // this hospital and interface. Only insuplc_admdvs is taken from the first
                        // row, before the centre cancel runs.
                        string strSqlWhere3 = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1 and ValidFlag = 1 ";
                        strSqlWhere3 = strSqlWhere3 + " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                        strSqlWhere3 = strSqlWhere3 + " AND SettlementID ='" + escapeSql(Global.pat.settlID) + "'";
                        JObject joStrWhere3 = new JObject();
                        joStrWhere3.Add("sqlStr", strSqlWhere3);
                        JObject querySett = mIS.QuerySettlementInfo(joStrWhere3);
                        Global.pat.insuplc_admdvs = JsonHelper.getDestValue(querySett, "result.data[0].insuplc_admdvs");

                        string newSettlID = "";

                        #region 结算撤销
                        // There are three outcomes. Success takes the centre's new setl_id. The
                        // invalid-visit text leads to the refund check below. Any other failure
                        // asks the operator, and Yes continues with the fixed value YC.
                        if (cBus.cancleSettlement("2208", out errMsg) != 0)
                        {
                            int errMsgIndex1 = errMsg.IndexOf("获取到的就诊信息为无效状态，不能办理结算撤销业务");
                            if (errMsgIndex1 == -1)
                            {
                                if (DialogResult.Yes != MessageBox.Show($"医保中心提示：{errMsg}，是否强制撤销HIS结算信息？", "提示", MessageBoxButtons.YesNo))
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "中心取消结算失败，", errMsg).ToString();
                                    return outRes;
                                }

                                // YC is passed to mIS.cancleSettlement in place of a centre
                                // settlement id.
                                newSettlID = "YC";
                            }
                            else
                            {
                                // This result is kept unless the refund check below replaces it.
                                // It is what returns when exactly one row is found and the
                                // operator answers No.
                                outRes = JsonHelper.setExceptionJson(-1, "取消中心结算", errMsg).ToString();

                                #region 退费流程
                                // Searches for a refund row (ValidFlag 0, BillType -1) for this
                                // settlement. The result returns in every case, so the platform,
                                // fee and registration cancels below never run on this path.
                                string strSqlWhere = " SELECT * FROM  BS_MedInsuSettlement WHERE  ValidFlag = 0 AND BillType = -1 ";
                                strSqlWhere = strSqlWhere + " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                                strSqlWhere = strSqlWhere + " AND SettlementID ='" + escapeSql(Global.pat.settlID) + "'";
                                JObject joStrWhere = new JObject();
                                joStrWhere.Add("sqlStr", strSqlWhere);
                                JObject queryResult = mIS.QuerySettlementInfo(joStrWhere);
                                JArray OutData = JArray.Parse(JsonHelper.getDestValue(queryResult, "result.data"));

                                // Exactly one refund row with Yes returns code 0. Zero rows or
                                // more than one row return -1.
                                if (OutData.Count == 1)
                                {
                                    if (DialogResult.Yes == MessageBox.Show($"中心提示：{errMsg}", $" 该费用在医保中心已成功退费但在HIS未成功退费，是否强制退HIS费用？ ", MessageBoxButtons.YesNo))
                                    {
                                        outRes = JsonHelper.setExceptionJson(0, $"该费用在医保中心已成功退费但在HIS未成功退费，收款员选择强制退HIS费用！", errMsg).ToString();
                                    }
                                }
                                else
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "取消中心结算(云医保平台未退费或未查询到退费记录)", errMsg).ToString();
                                }
                                return outRes;
                                #endregion
                            }
                        }
                        else
                        {
                            // On success errMsg holds the centre reply, and its setl_id is the id
                            // the platform cancel uses.
                            newSettlID = JsonHelper.getDestValue(JObject.Parse(errMsg), "output.setlinfo.setl_id");
                        }

                        // A platform cancel failure stops the flow before the centre fees and
                        // registration are cancelled.
                        if (mIS.cancleSettlement(newSettlID, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "取消平台结算信息", errMsg).ToString();
                            return outRes;
                        }   
                        
                        // The centre fee cancel uses 2205 here, not the 2302 used by the inpatient
                        // branches. Then the platform fee rows are deleted, and a failure of
                        // either stops the flow.
                        if (cBus.cancleFeeUpload("2205", out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "取消中心费用", errMsg).ToString();
                            return outRes;
                        }                       
                        if (mIS.deleteFee(out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "删除医保平台费用", errMsg).ToString();
                            return outRes;
                        }
                        #endregion

                        #region 登记撤销
                        // Registration is cancelled at the centre with 2202 only after fees are
                        // gone. The platform register cancel then uses 3, the type tagged on the
                        // registration saved in M5.
                        if (cBus.cancleRegister("2202", out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "中心取消登记失败，", errMsg).ToString();
                            return outRes;
                        }


                        if (mIS.cancleRegister(3, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "中心取消登记成功，但云医保平台取消失败，", errMsg).ToString();
                            return outRes;
                        }
                        //回写接口
                        if (hIS.cancleSettlementInfo(joParam, out errMsg) != 0)
                        {
                            // HIS is told last, with the original params[0], so a failure here
                            // leaves the centre and the platform already cancelled.
                            outRes = JsonHelper.setExceptionJson(-1, "取消HIS结算信息", errMsg).ToString();
                            return outRes;
                        }
                        #endregion

                        outRes = JsonHelper.setIrisReturnValue(0, "取消结算成功", null).ToString();
                        return outRes;
                    // MobilePay reads the raw input itself, and its constructor reports problems
                    // through a non-empty errMsg instead of throwing.
                    case "M6":
                        MobilePay mobilePay = new MobilePay(InParam, out errMsg);
                        if (errMsg != "")
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易1", errMsg).ToString();
                            return outRes;
                        }
                        // On success the text from MobilePaySettlement is returned unchanged,
                        // without being wrapped again.
                        if (mobilePay.MobilePaySettlement(out errMsg) != 0) outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易2", errMsg).ToString(); else outRes = errMsg;
                        return outRes;
                    case "M6C":
                        // onlineYBFalg comes from joInsuAdmObj and defaults to N when empty. It is
                        // set on MSettl before the cancel is run.
                        string onlineYBFalg = JsonHelper.getDestValue(joInsuAdmObj, "onlineYBFalg");
                        mobilePay = new MobilePay(InParam, out errMsg);
                        if (errMsg != "")
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易3", errMsg).ToString();
                            return outRes;
                        }
                        // Both outcomes of the cancel are wrapped with setExceptionJson, with code
                        // 0 on success and -1 on failure.
                        if (string.IsNullOrEmpty(onlineYBFalg)) mobilePay.MSettl.onlineYBFalg = "N"; else mobilePay.MSettl.onlineYBFalg = onlineYBFalg;
                        if (mobilePay.MobilePayCancelSettlement(out errMsg) != 0) outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易4", errMsg).ToString(); else outRes = JsonHelper.setExceptionJson(0, "Settlement 交易5", errMsg).ToString();
                        return outRes;
                    // Confirms a mobile payment the same way as M6. A successful reply is returned
                    // unchanged.
                    case "M6Confirm":
                        mobilePay = new MobilePay(InParam, out errMsg);
                        if (errMsg != "")
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易6", errMsg).ToString();
                            return outRes;
                        }
                        if (mobilePay.MobilePayConfirmSettlement(out errMsg) != 0) outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易7", errMsg).ToString(); else outRes = errMsg;
                        return outRes;
                    case "M6CallBack":
                        // The callback input has no insuAdmObj, so one with params[0].payOrdId is
                        // added before MobilePay parses it. Add throws if the caller already sent one.
                        JObject joInputParam = JObject.Parse(InParam);
                        joInsuAdmObj = new JObject();
                        joInsuAdmObj.Add("payOrdId", JsonHelper.getDestValue(joParam, "payOrdId"));
                        joInputParam.Add("insuAdmObj", joInsuAdmObj);
                        mobilePay = new MobilePay(joInputParam.ToString(), out errMsg);
                        if (errMsg != "")
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易8", errMsg).ToString();
                            return outRes;
                        }
                        // Both branches return errMsg unchanged, so the callback's own output is
                        // the result whether the status is 0 or not.
                        if (mobilePay.MobilePayCallbackSettlement(out errMsg) != 0) outRes = errMsg; else outRes = errMsg;
                        return outRes;
                    // Inpatient pre-settlement only. RYorCY and admType are set before the call so
                    // the helper works on an inpatient discharge. The request it builds is
                    // discarded, and only success or failure is reported.
                    case "Z4":
                        Global.pat.RYorCY = "2";
                        Global.pat.admType = 2;
                        JObject joInPar_Pre = new JObject();
                        if (hBus.preSettlement("2303", out joInPar_Pre, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "结算信息展示", errMsg).ToString();
                            return outRes;
                        }
                        outRes = JsonHelper.setIrisReturnValue(0, "预结算成功", null).ToString();
                        return outRes;
                    // There is no pre-settlement cancel. The call always returns -100.
                    case "Z4C":
                        outRes = JsonHelper.setExceptionJson(-100, "该接口不支持预结算取消！", null).ToString();
                        return outRes;
                    // Inpatient settlement: optional pre-analysis with scene 9, pre-settlement
                    // with 2303, then settlement with 2304. After that the result is saved on the
                    // platform, returned to HIS and built for the front end.
                    case "Z5":
                        Global.Set.minpacunt_drug_trac_cnt = JsonHelper.getDestValue(joInParam, "insuAdmObj.minpacunt_drug_trac_cnt");
                        Global.Set.mcs_trac_cnt = JsonHelper.getDestValue(joInParam, "insuAdmObj.mcs_trac_cnt");


                        if (Global.curEvt.ext.isOpenAnalysis)
                        {
                            if (hBus.PreAnalysis("9", "", out errMsg) != 0)
                            {
                                DialogResult dr = MessageBox.Show($"【3101】医保明细审核事前分析服务医保中心返回结果：{errMsg}！是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                if (dr != DialogResult.OK)
                                {
                                    outRes = JsonHelper.setExceptionJson(-1, "【3101】医保明细审核事前分析服务调用失败：", errMsg).ToString();
                                    return outRes;
                                }
                            }
                        }
                        // Set again before preSettlement, so the helper sees an inpatient
                        // discharge even when the analysis step above changed Global.pat.
                        Global.pat.admType = 2;
                        Global.pat.RYorCY = "2";
                        JObject joInPar_1 = new JObject();
                        if (hBus.preSettlement("2303", out joInPar_1, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "结算信息展示", errMsg).ToString();
                            return outRes;
                        }

                        // preSettlement's out object carries the request under Settlement. It is
                        // rewrapped as {"data": ...}, the shape 2304 expects.
                        JObject joInPar_preJS = JObject.Parse(JsonHelper.getDestValue(joInPar_1, "Settlement"));
                        joInPar_preJS = new JObject { { "data", joInPar_preJS } };
                        JObject joOutPar_Z5 = invoker.invokeCenterService("2304", JsonHelper.setCenterInpar("2304", joInPar_preJS));
                        if (JsonHelper.parseCenterRtnValue(joOutPar_Z5, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "结算失败", errMsg).ToString();
                            // outRes is fixed before the discharge cancel (2405) is sent. That
                            // call's result is ignored, and its errMsg does not change the reply.
                            cBus.cancleRegister("2405", out errMsg);
                            return outRes;
                        }

                        if (mIS.saveSettlement(joOutPar_Z5, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "结算成功，但云医保平台保存失败", errMsg).ToString();
                            return outRes;
                        }
                        // A failed detail save is only logged and shown. The flow still goes on to
                        // HIS and can still end in success.
                        if (mIS.saveSettlementDetail(joOutPar_Z5, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "云医保平台保存结算明细失败", errMsg).ToString();
                            Global.writeLog(outRes);
                            MessageBox.Show(errMsg);
                        }

                        JObject joSettlData1 = JObject.Parse(JsonHelper.getDestValue(joOutPar_Z5, "output.setlinfo"));

                        // Unlike the outpatient branch, HIS receives the original params[0] rather
                        // than the settlement request.
                        if (hIS.returnInpatSettlementInfo(joParam, joSettlData1, out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", errMsg).ToString();
                            return outRes;
                        }

                        hBus.returnToFrontEndAfterSettlement(joOutPar_Z5, JObject.Parse(errMsg), out errMsg);

                        outRes = JsonHelper.setIrisReturnValue(0, "结算成功", JObject.Parse(errMsg)).ToString();
                        return outRes;
                    case "Z5C":
                        // Fetches this visit's outpatient-type settlement rows for the hospital,
                        // newest first. data[0] is therefore the latest row for this admission and
                        // mdtrt_id.
                        string strSqlWhere2 = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1 and Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " and Adm_Dr='" + Global.pat.adm_Dr.ToString() + "' and MdtrtID='" + escapeSql(Global.pat.mdtrtID) + "' Order By ID DESC ";
                        JObject joStrWhere2 = new JObject();
                        joStrWhere2.Add("sqlStr", strSqlWhere2);
                        JObject querySett2 = mIS.QuerySettlementInfo(joStrWhere2);
                        // Both values are taken from the newest row. The settlement id is then
                        // compared with the one HIS supplied.
                        Global.pat.insuplc_admdvs = JsonHelper.getDestValue(querySett2, "result.data[0].insuplc_admdvs");
                        Global.pat.SettID_YBJSB = JsonHelper.getDestValue(querySett2, "result.data[0].SettlementID");
                        // A mismatch is reported and stops the flow, so no other settlement is
                        // cancelled than the one HIS asked for.
                        if (Global.pat.settlID != Global.pat.SettID_YBJSB)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易", $"通过09010059服务获取到的SettlementID<{Global.pat.settlID}>与DLL通过SQL语句{joStrWhere2},获取到的SettlementID<{Global.pat.SettID_YBJSB}>不同,可能存在HIS单边账,请联系医保开发人员处理该笔结算记录！").ToString();
                            return outRes;
                        }
                        Global.pat.settlID = Global.pat.SettID_YBJSB;

                        // A centre cancel (2305) failure runs the same refund-row check as M5C and
                        // always returns. Yes on a single row gives code 0.
                        if (cBus.cancleSettlement("2305", out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "取消中心结算信息失败！", errMsg).ToString();

                            string strSqlWhere1 = " SELECT * FROM  BS_MedInsuSettlement WHERE  ValidFlag = 0 AND BillType = -1 ";
                            strSqlWhere1 = strSqlWhere1 + " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                            strSqlWhere1 = strSqlWhere1 + " AND SettlementID ='" + escapeSql(Global.pat.settlID) + "'";
                            JObject joStrWhere1 = new JObject();
                            joStrWhere1.Add("sqlStr", strSqlWhere1);
                            JObject queryResult1 = mIS.QuerySettlementInfo(joStrWhere1);
                            JArray OutData1 = JArray.Parse(JsonHelper.getDestValue(queryResult1, "result.data"));

                            if (OutData1.Count == 1)
                            {
                                if (DialogResult.Yes == MessageBox.Show($"中心提示：{errMsg}", $" 该费用在医保中心已成功退费但在HIS未成功退费，是否强制退HIS费用？ ", MessageBoxButtons.YesNo))
                                {
                                    outRes = JsonHelper.setExceptionJson(0, $"该费用在医保中心已成功退费但在HIS未成功退费，收款员选择强制退HIS费用！", errMsg).ToString();
                                }
                            }
                            else
                            {
                                outRes = JsonHelper.setExceptionJson(-1, "取消中心结算(云医保平台未退费或未查询到退费记录)", errMsg).ToString();
                            }
                            return outRes;
                        }

                        // The platform cancel uses the setl_id from the centre cancel reply, not
                        // the stored settlement id.
                        if (mIS.cancleSettlement(JsonHelper.getDestValue(JObject.Parse(errMsg), "output.setlinfo.setl_id"), out errMsg) != 0)
                        {
                            outRes = JsonHelper.setExceptionJson(-1, "中心结算取消成功，医保平台结算信息取消失败！", errMsg).ToString();
                            return outRes;
                        }
                        else
                        {
                            // The fee cancel and the fee delete are both run, but their results do
                            // not stop the flow.
                            if (cBus.cancleFeeUpload("2302", out errMsg) != 0)
                            {
                            }
                            if (mIS.deleteFee(out errMsg) != 0)
                            {
                            }
                            if (hIS.cancleSettlementInfo(joParam, out errMsg) != 0)
                            {
                                outRes = JsonHelper.setExceptionJson(-1, "中心跟医保平台结算取消成功， 取消HIS结算信息失败！", errMsg).ToString();
                                return outRes;
                            }

                            // A discharge cancel failure still returns code 0. Its message asks
                            // for the discharge to be cancelled by hand.
                            if (cBus.cancleRegister("2405", out errMsg) != 0)
                            {
                                outRes = JsonHelper.setExceptionJson(0, "中心，医保平台及HIS结算信息取消成功，取消出院登记失败！请手工取消出院登记！", errMsg).ToString();
                                return outRes;
                            }

                        }

                        // Reached only after every cancel step, including the discharge cancel,
                        // has succeeded.
                        outRes = JsonHelper.setIrisReturnValue(0, "取消结算成功", null).ToString();
                        return outRes;

                    default:
                        outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易", "传入的业务编码不对！").ToString();
                        return outRes;
                }
                return outRes;
            }
            catch (Exception ex)
            {
                outRes = JsonHelper.setExceptionJson(-1, "Settlement 交易", ex.Message).ToString();
                return outRes;
            }
            finally
            {
                Global.writeLog($"Settlement 出参：{JsonHelper.Compress(outRes)}");
            }
        }

        //5.各项实用
        public string AgentFun(string InParam)
        {
            // Opens utility dialogs and runs helper tasks chosen by businessType. Most dialog
            // cases return -100 when the dialog ends other than OK. On OK they break to an empty
            // result at the end of the try.
            Global.writeLog($"AgentFun 入参:{JsonHelper.Compress(InParam)}");

            string outRes = "";
            string errMsg;
            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outRes = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outRes;
                }

                if (init(InParam, out errMsg) != 0)
                {
                    outRes = errMsg;
                    return outRes;
                }

                // Every case runs after init, so the centre sign-in has been handled before any
                // dialog opens; BasicData alone skips sign-in inside Init.
                switch (businessType)
                {
                    case "BasicData":
                        BasicData basicData = new BasicData();
                        if (basicData.ShowDialog() != DialogResult.OK)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, "", "已退出基础数据维护界面").ToString();
                            return outRes;
                        }
                        break;
                    case "Exception":
                        HandleException handleException = new HandleException();
                        if (handleException.ShowDialog() != DialogResult.OK)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, "", "已退出异常处理界面").ToString();
                            return outRes;
                        }
                        break;
                    case "CheckAndClearing":
                        Clearing clearing = new Clearing();
                        if (clearing.ShowDialog() != DialogResult.OK)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, "", "已退出对账清算界面").ToString();
                            return outRes;
                        }
                        break;
                    // Without insuAdmObj the checklist dialog opens empty. With it, the checklist
                    // is loaded from that object and prints directly when its grid holds exactly
                    // one settlement row.
                    case "Print":
                        SettlementChecklist checklist;
                        string sInsuAdmObj = JsonHelper.getDestValue(joInParam, "insuAdmObj");
                        if (sInsuAdmObj == "")
                        {
                            checklist = new SettlementChecklist();
                            if (checklist.ShowDialog() != DialogResult.OK)
                            {
                                outRes = JsonHelper.setExceptionJson(-100, "", "已退出打印界面").ToString();
                                return outRes;
                            }
                        }
                        else
                        {
                            checklist = new SettlementChecklist(JObject.Parse(sInsuAdmObj));
                            string gid = JsonHelper.getDestValue((JObject)Global.curEvt.jaSession[0], "groupID");
                            string uName = JsonHelper.getDestValue((JObject)Global.curEvt.jaSession[0], "userName");

                            // The grid's DataSource is cast to DataTable, so the constructor is
                            // expected to have bound one.
                            if (((DataTable)checklist.dgvSettlRecord.DataSource).Rows.Count == 1)
                            {
                                checklist.btnPrint_Click(null,null);
                            }
                            else
                            {
                                checklist.ShowDialog();
                            }
                        }
                        outRes = JsonHelper.setIrisReturnValue(0, "", null).ToString();
                        return outRes;
                    // Log and RecordUpload only show the business type text and return an empty
                    // result.
                    case "Log":
                        MessageBox.Show(businessType);
                        break;
                    case "RecordUpload":
                        MessageBox.Show(businessType);
                        break;
                    // ToPutOnRecord runs on its own thread set to a single-threaded apartment,
                    // which Windows Forms UI code generally needs. Start without an argument
                    // passes null to it.
                    case "ToPutOnRecord":
                        STA sta = new STA();
                        Thread thread = new Thread(new ParameterizedThreadStart(sta.ToPutOnRecord))
                        {
                            IsBackground = true
                        };
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.IsBackground = true;
                        thread.Start();
                        // Join makes AgentFun wait until the thread has finished before returning
                        // an empty result.
                        thread.Join();
                        break;
                    case "MedInsuQuery":
                        MedInsuQuery MIQ = new MedInsuQuery();
                        if (MIQ.ShowDialog() != DialogResult.OK)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, "", "已退出医保查询界面").ToString();
                            return outRes;
                        }
                        break;
                    case "Appeal":
                        QuabeVel.Forms.HopitalAppeal hospitalAppeal = new QuabeVel.Forms.HopitalAppeal();
                        if (hospitalAppeal.ShowDialog() != DialogResult.OK)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, "", "已退出医保申诉界面").ToString();
                            return outRes;
                        }
                        break;
                    // Sets the admission id from params[0].admID and hands insuData to
                    // pre-analysis scene 5. int.Parse throws on a non-numeric id, and the catch
                    // turns that into -1.
                    case "PreAndInProcessAnalysis":
                        Global.pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInParam, "params[0].admID"));
                        Global.pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInParam, "params[0].admID"));
                        Global.pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInParam, "params[0].admID"));
                        JObject joResult = new JObject();
                        // insuData is parsed and wrapped as {"result": ...}. That text is the
                        // second argument PreAnalysis receives.
                        joResult.Add("result",JObject.Parse(JsonHelper.getDestValue(joParam, "insuData")));
                        if (Global.curEvt.ext.isOpenAnalysis)
                        {
                            // A failed analysis is only shown. The reply is an empty string either
                            // way.
                            if (hBus.PreAnalysis("5", joResult.ToString(), out errMsg) != 0)
                            {
                                MessageBox.Show(errMsg);
                            }
                            else
                            {

                            }
                        }
                        else
                        {

                        }
                        break;
                    case "PrescribeCirculation":
                        PrescriptionCirculation prescription = new PrescriptionCirculation("");
                        if (prescription.ShowDialog() != DialogResult.OK)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, "", "已退出医保电子处方流转界面").ToString();
                            return outRes;
                        }
                        break;
                    case "Special":
                        QuabeVel.Forms.SpecialPsn special = new QuabeVel.Forms.SpecialPsn();
                        if (special.ShowDialog() != DialogResult.OK)
                        {
                            outRes = JsonHelper.setExceptionJson(-100, "", "已退出就医特殊属性上传界面").ToString();
                            return outRes;
                        }
                        break;
                    // The dialog's result is not checked, and the call returns an empty string.
                    case "ElectronicSettlementCertificate":
                        EcSettlCertMainForm ecSettlCertMainForm = new EcSettlCertMainForm();
                        ecSettlCertMainForm.ShowDialog();
                        break;
                    // Unknown business types return -1 with the same fixed message as the other
                    // entry points.
                    default:
                        outRes = JsonHelper.setExceptionJson(-1, "AgentFun 交易", "传入的业务编码不对！").ToString();
                        return outRes;
                }

                return outRes;
            }
            catch (Exception ex)
            {
                outRes = JsonHelper.setExceptionJson(-1, "AgentFun 交易", ex.Message).ToString();
                return outRes;
            }
            finally
            {
                Global.writeLog($"AgentFun 出参：{JsonHelper.Compress(outRes)}");
            }
        }

        //6.数据下载
        public string Download(string InParam)
        {
            // Downloads directories or dictionaries from the centre. The request is built from
            // params[0]: its data node becomes the body, and funNO picks the centre function.
            // Unknown business types return an empty string.
            Global.writeLog($"Download 入参:{JsonHelper.Compress(InParam)}");

            string outRes = "";
            string errMsg;
            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outRes = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outRes;
                }

                if (init(InParam, out errMsg) != 0)
                {
                    outRes = errMsg;
                    return outRes;
                }
                // A fresh JObject gets only the data node of params[0], so any other keys in
                // params[0] are not sent.
                dynamic input = new JObject();
                input.data = joParam["data"];
                // funNO here comes from params[0], whereas PlatformDirectConnect reads it from the
                // top level of the input.
                string funNo = (string)joParam["funNO"];
                switch (businessType)
                {
                    case "DirectoryDownload":
                        // The same funNO is used both to wrap the body and to name the download,
                        // for each of the two download kinds.
                        string sInputParam_xz = JsonHelper.setCenterInpar(funNo, input.ToString());
                        outRes = hBus.DownloadDirectory(funNo, sInputParam_xz).ToString();
                        break;
                    case "DictionayDownload":
                        string sInputParam_xz_zd = JsonHelper.setCenterInpar(funNo, input.ToString());
                        outRes = hBus.downDictionary(funNo, sInputParam_xz_zd);
                        break;
                    // Any other business type leaves outRes empty.
                    default:

                        break;
                }

                return outRes;
            }
            catch (Exception ex)
            {
                outRes = JsonHelper.setExceptionJson(-100, "Download", ex.Message).ToString();
                return outRes;
            }
            finally
            {
                // The output log is written uncompressed here, unlike the other entry points.
                Global.writeLog($"Download 出参：{outRes}");
            }
        }

        //7.平台直连
        public string PlatformDirectConnect(string InParam)
        {
            // Sends an arbitrary centre function named by the top-level funNO and returns the
            // centre reply inside a success result. Stock codes 3501 to 3507 are first reshaped by
            // parsejoParam and may be followed by an "A" companion call. I2002 goes through its
            // own invoker method. The input is logged inside the try, after the variables are
            // declared.
            string outRes = "";
            string errMsg;
            try
            {
                Global.writeLog($"PlatformDirectConnect 入参:{JsonHelper.Compress(InParam)}");
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outRes = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outRes;
                }
                 // Global.businessType is set before init, so whatever the helpers read during
                 // Init already reflects this request.
                 Global.businessType = businessType;
                string funno;
                // funNO is read from the top level of the input, not from params[0].
                funno = JsonHelper.getDestValue(joInParam, "funNO");
                if (init(InParam, out errMsg) != 0)
                {
                    outRes = errMsg;
                    return outRes;
                }
                JObject joOut;
                // Only these seven codes take the reshape path. Every other code, including I2002,
                // is sent with joParam as received.
                string[] stockFunNos = { "3501", "3502", "3503", "3504", "3505", "3506","3507" };
                if (stockFunNos.Contains(funno))
                {
                    // parsejoParam edits joParam in place (for example hi_feesetl_type or invinfo)
                    // and builds joParamA. The first call below therefore sends the edited
                    // joParam.
                    if (parsejoParam(joParam, funno, out errMsg) != 0)
                    {
                        outRes = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                        return outRes;
                    }
                    // A failed first call is returned as is; the "A" companion then is not sent.
                    // On success its reply is overwritten below whenever the companion runs.
                    joOut = invoker.invokeCenterServiceJXC(funno, JObject.Parse(JsonHelper.setCenterInpar(funno, joParam)));
                    if (JsonHelper.parseCenterRtnValue(joOut, out errMsg) != 0)
                    {
                        outRes = JsonHelper.setExceptionJson(-1, "平台直连错误", errMsg).ToString();
                        return outRes;
                    }
                    // For 3505 and 3506 the companion call depends on setl_id. An empty id or one
                    // starting with 4299 or 4201 sends it, and any other id keeps the first reply.
                    // For example, an id beginning 5000 returns the invokeCenterServiceJXC reply.
                    if (funno == "3505" || funno == "3506")
                    {
                        // Substring(0, 4) needs at least four characters, and a shorter non-empty
                        // id throws into the catch, which returns -1.
                        if (!string.IsNullOrEmpty(joParam["selinfo"]["setl_id"].ToString()))
                        {
                            if (joParam["selinfo"]["setl_id"].ToString().Substring(0, 4) == "4299" || joParam["selinfo"]["setl_id"].ToString().Substring(0, 4) == "4201")
                            {
                                joParam["selinfo"]["hi_feesetl_type"] = "1";
                                joOut = invoker.invokeCenterService(funno + "A", JsonHelper.setCenterInpar(funno + "A", joParamA));
                            }
                        }
                        else
                        {
                            // With an empty setl_id the companion call is always sent.
                            joOut = invoker.invokeCenterService(funno + "A", JsonHelper.setCenterInpar(funno + "A", joParamA));
                        }
                    }
                    else
                    {
                        // Stock codes other than 3505 and 3506 always get the companion call after
                        // the first one succeeds.
                        joOut = invoker.invokeCenterService(funno + "A", JsonHelper.setCenterInpar(funno + "A", joParamA));
                    }

                }
                else
                {
                    // I2002 skips setCenterInpar and passes joParam directly to
                    // invokeCenterServiceFZJK.
                    if (funno == "I2002")
                    {
                        joOut = invoker.invokeCenterServiceFZJK("I2002", joParam);
                    }
                    else
                    {
                        joOut = invoker.invokeCenterService(funno,JsonHelper.setCenterInpar(funno,joParam));
                    }
                }

                // The check applies to whichever reply joOut holds last: the companion reply when
                // one was sent, otherwise the first reply or the direct call's reply.
                if (JsonHelper.parseCenterRtnValue(joOut, out errMsg) != 0)
                {
                    outRes = JsonHelper.setExceptionJson(-1, "平台直连错误", errMsg).ToString();
                    return outRes;
                }

                // The whole centre reply, not just its output node, becomes the data of the
                // success result.
                outRes = JsonHelper.setIrisReturnValue(0, "", joOut).ToString();

                return outRes;
            }
            catch (Exception ex)
            {
                outRes = JsonHelper.setExceptionJson(-1, "PlatformDirectConnect 交易", ex.Message).ToString();
                return outRes;
            }
            finally
            {
                Global.writeLog($"PlatformDirectConnect 出参：{JsonHelper.Compress(outRes)}");
            }
        }

        /// <summary>
        /// Reshapes joParam for a stock code and builds joParamA, a one-element detail array
        /// holding a copy of the main section. Each code has its own section and extra keys. It
        /// returns 0 on a handled code and -1 with an empty errMsg for any other code. Exceptions,
        /// such as a missing section or a duplicate key on Add, return -1 with the message.
        /// </summary>
        private int parsejoParam(JObject joParam, string funno, out string errMsg)
        {
            errMsg = "";
            try
            {
                // hi_feesetl_type is set on selinfo: "0" when setl_id is empty, "1" when it starts
                // with 4299 or 4201, and "2" otherwise. For example, an id beginning 4201 gives
                // "1".
                if (funno == "3505" || funno == "3506")
                {
                    if (!string.IsNullOrEmpty(joParam["selinfo"]["setl_id"].ToString()))
                    {
                        if (joParam["selinfo"]["setl_id"].ToString().Substring(0, 4) == "4299" || joParam["selinfo"]["setl_id"].ToString().Substring(0, 4) == "4201")
                        {
                            joParam["selinfo"]["hi_feesetl_type"] = "1";
                        }
                        else
                        {
                            joParam["selinfo"]["hi_feesetl_type"] = "2";
                        }
                    }
                    else
                    {
                        joParam["selinfo"]["hi_feesetl_type"] = "0";
                    }
                    // For 3506 the batch number gets a "-1" suffix, so B100 becomes B100-1, and
                    // rtal_docno is taken from init_rtal_docno.
                    if (funno == "3506")
                    {
                        joParam["selinfo"]["fixmedins_bchno"] = joParam["selinfo"]["fixmedins_bchno"].ToString() + "-1";
                        joParam["selinfo"]["rtal_docno"] = joParam["selinfo"]["init_rtal_docno"].ToString();
                    }
                    // The detail entry is a parsed copy of selinfo, so later edits to joParam do
                    // not reach joParamA.
                    JArray selinfoDetail = new JArray();
                    selinfoDetail.Add(JObject.Parse(joParam["selinfo"].ToString()));
                    joParamA = new JObject();
                    joParamA.Add("selinfoDetail", selinfoDetail);
                    return 0;
                }
                // trdn_flag "1" is added to a copy of invinfo, and the copy replaces invinfo in
                // joParam. Add throws if invinfo already has trdn_flag.
                if (funno == "3501")
                {
                    JObject joinvinfo = JObject.Parse(joParam["invinfo"].ToString());
                    joinvinfo.Add("trdn_flag", "1");
                    joParam["invinfo"] = joinvinfo;
                    JArray invinfoDetail = new JArray();
                    invinfoDetail.Add(JObject.Parse(joParam["invinfo"].ToString()));
                    joParamA = new JObject();
                    joParamA.Add("invinfoDetail", invinfoDetail);
                    return 0;
                }
                if (funno == "3502")
                {
                    JObject joinvinfo = JObject.Parse(joParam["invinfo"].ToString());
                    joinvinfo.Add("manu_lotnum", "");
                    joinvinfo["fixmedins_bchno"] = joinvinfo["fixmedins_bchno"].ToString();
                    joParam["invinfo"] = joinvinfo;
                    JArray invinfoDetail = new JArray();
                    invinfoDetail.Add(JObject.Parse(joParam["invinfo"].ToString()));
                    joParamA = new JObject();
                    joParamA.Add("invinfoDetail", invinfoDetail);
                    return 0;
                }
                // prdr_name is copied from purcinfo.prodentp_name before the section is duplicated
                // into purcinfoDetail.
                if (funno == "3503")
                {
                    JObject jopurcinfo = JObject.Parse(joParam["purcinfo"].ToString());
                    jopurcinfo.Add("prdr_name", joParam["purcinfo"]["prodentp_name"].ToString());
                    joParam["purcinfo"] = jopurcinfo;
                    JArray purcinfoDetail = new JArray();
                    purcinfoDetail.Add(JObject.Parse(joParam["purcinfo"].ToString()));
                    joParamA = new JObject();
                    joParamA.Add("purcinfoDetail", purcinfoDetail);
                    return 0;
                }
                // purcinfo is copied into the detail array unchanged, and joParam is not edited.
                if (funno == "3504")
                {
                    JArray purcinfoDetail = new JArray();
                    purcinfoDetail.Add(JObject.Parse(joParam["purcinfo"].ToString()));
                    joParamA = new JObject();
                    joParamA.Add("purcinfoDetail", purcinfoDetail);
                    return 0;
                }
                // The data node, not a named section, becomes the single goodDetail entry.
                if (funno == "3507")
                {
                    JArray goodDetail = new JArray();
                    goodDetail.Add(JObject.Parse(joParam["data"].ToString()));
                    joParamA = new JObject();
                    joParamA.Add("goodDetail", goodDetail);
                    return 0;
                }

                // Reached only for codes outside the seven handled above.
                return -1;
            }
            catch (Exception ex)
            {
                errMsg = $"parsejoParam 解析入参异常1：{ex.Message}";
                return -1;
            }
        }

        /// <summary>
        /// For 3505 and 3506, rebuilds settlement and drug-detail sections from stored settlement
        /// rows and HIS fees. For 3505 it finds the settlement row by setl_id, maps its columns to
        /// centre field names, and points Global.pat at that bill to fetch and convert its fees.
        /// 3506 does the same starting from the refund row and the original settlement of the same
        /// visit.
        /// </summary>
        private int parsejoParamSet(JObject joParam, string funno, out string errMsg)
        {
            errMsg = "";
            try
            {
                // The first billType 1 row for this setl_id, hospital and interface is used. An
                // empty result makes data[0] throw, and the catch then returns -1.
                if (funno == "3505")
                {
                    string setl_id = joParam["selinfo"]["setl_id"].ToString();

                    string strSqlWhere = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1  ";
                    strSqlWhere = strSqlWhere + " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                    strSqlWhere = strSqlWhere + " AND SettlementID ='" + escapeSql(setl_id) + "'";
                    JObject joStrWhere = new JObject();
                    joStrWhere.Add("sqlStr", strSqlWhere);
                    JObject querySett1 = mIS.QuerySettlementInfo(joStrWhere);
                    // The row is copied into its own JObject so its columns can be read by name
                    // below.
                    JObject querySett2 = JObject.Parse(querySett1["result"]["data"][0].ToString());
                    // Each selinfo field takes the column of the same meaning from the stored row.
                    // The database column names differ from the centre's field names, so the
                    // mapping is written out field by field.
                    dynamic selinfo = new JObject();
                    selinfo.setl_id = querySett2["SettlementID"];
                    selinfo.mdtrt_id = querySett2["MdtrtID"];
                    selinfo.psn_no = querySett2["PersonnelNO"];
                    selinfo.psn_name = querySett2["PatientName"];
                    selinfo.psn_cert_type = querySett2["MdtrtCertType"];
                    selinfo.certno = querySett2["CertificateNO"];
                    selinfo.gend = querySett2["Gender"];
                    selinfo.naty = querySett2["Nation"];
                    selinfo.brdy = querySett2["BirthDay"];
                    selinfo.age = querySett2["Age"];
                    selinfo.insutype = querySett2["InsuranceType"];
                    selinfo.psn_type = querySett2["PersonType"];


                    selinfo.cvlserv_flag = querySett2["CivilserviceFlag"];
                    selinfo.setl_time = querySett2["SettlementTime"];
                    selinfo.mdtrt_cert_type = querySett2["MdtrtCertType"];
                    selinfo.med_type = querySett2["MedicalType"];
                    selinfo.medfee_sumamt = querySett2["Sumamt"];

                    selinfo.fulamt_ownpay_amt = querySett2["OwnPayAmount"];
                    selinfo.overlmt_selfpay = querySett2["OverLimitAmount"];
                    selinfo.preselfpay_amt = querySett2["PreSelfPayAmount"];
                    selinfo.inscp_scp_amt = querySett2["InPolicyRangeAmount"];
                    selinfo.act_pay_dedc = querySett2["ActualPayDeductible"];

                    selinfo.hifp_pay = querySett2["HealthInsurancePay"];
                    selinfo.pool_prop_selfpay = querySett2["HealthInsuranceRatio"];
                    selinfo.cvlserv_pay = querySett2["CivilserviceAllowancePay"];
                    selinfo.hifes_pay = querySett2["EnterpriseSupplementPay"];
                    selinfo.hifmi_pay = querySett2["SeriousIllnessPay"];

                    selinfo.hifob_pay = querySett2["LargeExpensesSupplementPay"];
                    selinfo.maf_pay = querySett2["MedicalAssistPay"];
                    selinfo.oth_pay = querySett2["OtherPay"];
                    selinfo.fund_pay_sumamt = querySett2["FundPaySumamt"];
                    selinfo.psn_part_amt = querySett2["PersonPaySumamt"];

                    selinfo.acct_pay = querySett2["AccountPaySumamt"];
                    selinfo.psn_cash_pay = querySett2["PersonCashPay"];
                    selinfo.balc = querySett2["Balance"];
                    selinfo.acct_mulaid_pay = querySett2["AccountMutualAidAmount"];
                    selinfo.medins_setl_id = querySett2["OrganSettlementID"];

                    selinfo.clr_optins = querySett2["ClearingOrgan"];
                    selinfo.clr_way = querySett2["ClearingWay"];
                    selinfo.clr_type = querySett2["ClearingType"];
                    selinfo.exp_content = "";
                    selinfo.hosp_part_amt = querySett2["HospitalPartAmount"];
                    // Fields with no stored column get fixed values: exp_content empty and
                    // hifdm_pay zero.
                    selinfo.hifdm_pay = 0;
                    dynamic pageInfo = new JObject();

                    pageInfo.setl_id = querySett2["SettlementID"];

                    // The row's HIS admission, bill and record ids are written into Global.pat, so
                    // getHisFee returns the fees of that settled bill. A non-numeric AdmID makes
                    // int.Parse throw.
                    string his_adm_dr = querySett2["AdmID"].ToString();
                    string his_bill_dr = querySett2["BillID"].ToString();
                    string his_record_dr = querySett2["RecordID"].ToString();
                    Global.pat.adm_Dr = int.Parse(his_adm_dr);
                    Global.pat.billID = his_bill_dr;
                    Global.pat.recordID = his_record_dr;
                    string strHisFee = "";
                    // Fee fetch or conversion failures only show a message. The code then goes on
                    // to parse whatever text strHisFee holds.
                    if (hIS.getHisFee(Global.pat, out strHisFee) != 0)
                    {
                        MessageBox.Show("获取HIS费用失败");
                    }
                    if (mIS.convertHisFeeWithInsuCode(JObject.Parse(strHisFee), out strHisFee) != 0)
                    {
                        MessageBox.Show("获取HIS费用医保对照关系失败");
                    }
                    // The converted rows sit under data and are read from there.
                    JArray ja1 = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(strHisFee), "data"));
                    MessageBox.Show("11111");
                    JObject feeItems = new JObject();
                    // Each converted fee row is mapped to a centre drug-detail item. Name fields
                    // take medins_list_desc, and rxno, pharmacist and herbal-use fields are blank.
                    // trdn_flag is always "1".
                    for (int i = 0; i < ja1.Count; i++)
                    {

                        feeItems.Add("feedetl_sn", ja1[i]["feedetl_sn"]);
                        feeItems.Add("rxno", "");
                        // Optional text fields are sent as an empty string when their value is
                        // blank, otherwise they are copied as they are.
                        if (string.IsNullOrEmpty(ja1[i]["rx_circ_flag"].ToString()))
                        {
                            feeItems.Add("rx_circ_flag", "");
                        }
                        else
                        {
                            feeItems.Add("rx_circ_flag", ja1[i]["rx_circ_flag"]);
                        }
                        feeItems.Add("fee_ocur_time", ja1[i]["fee_ocur_time"]);
                        feeItems.Add("med_list_codg", ja1[i]["med_list_codg"]);
                        feeItems.Add("medins_list_codg", ja1[i]["medins_list_codg"]);
                        feeItems.Add("medins_list_name", ja1[i]["medins_list_desc"]);
                        feeItems.Add("prodname", ja1[i]["medins_list_desc"]);
                        if (string.IsNullOrEmpty(ja1[i]["spec"].ToString()))
                        {
                            feeItems.Add("spec", "");
                        }
                        else
                        {
                            feeItems.Add("spec", ja1[i]["spec"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["doseForm"].ToString()))
                        {
                            feeItems.Add("dosform_name", "");
                        }
                        else
                        {
                            feeItems.Add("dosform_name", ja1[i]["doseForm"]);
                        }


                        feeItems.Add(" det_item_fee_sumamt", ja1[i]["det_item_fee_sumamt"]);
                        feeItems.Add("cnt", ja1[i]["cnt"]);
                        feeItems.Add("pric", ja1[i]["pric"]);
                        if (string.IsNullOrEmpty(ja1[i]["sin_dos_dscr"].ToString()))
                        {
                            feeItems.Add("sin_dos_dscr", "");
                        }
                        else
                        {
                            feeItems.Add("sin_dos_dscr", ja1[i]["sin_dos_dscr"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["used_frqu_dscr"].ToString()))
                        {
                            feeItems.Add("used_frqu_dscr", "");
                        }
                        else
                        {
                            feeItems.Add("used_frqu_dscr", ja1[i]["used_frqu_dscr"]);
                        }

                        if (string.IsNullOrEmpty(ja1[i]["prd_days"].ToString()))
                        {
                            feeItems.Add("prd_days", "");
                        }
                        else
                        {
                            feeItems.Add("prd_days", ja1[i]["prd_days"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["medc_way_dscr"].ToString()))
                        {
                            feeItems.Add("medc_way_dscr", "");
                        }
                        else
                        {
                            feeItems.Add("medc_way_dscr", ja1[i]["medc_way_dscr"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["bilg_dr_codg"].ToString()))
                        {
                            feeItems.Add("bilg_dr_codg", "");
                        }
                        else
                        {
                            feeItems.Add("bilg_dr_codg", ja1[i]["bilg_dr_codg"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["bilg_dr_name"].ToString()))
                        {
                            feeItems.Add("bilg_dr_name", "");
                        }
                        else
                        {
                            feeItems.Add("bilg_dr_name", ja1[i]["bilg_dr_name"]);
                        }
                        // These fields have no source in the fee row and are always sent with
                        // fixed values.
                        feeItems.Add("phar_name", "");
                        feeItems.Add("phar_prac_cert_no", "");
                        feeItems.Add("tcmdrug_used_way", "");
                        feeItems.Add("trdn_flag", "1");
                        ja1.Add(feeItems);
                        feeItems = new JObject();
                    }
                    MessageBox.Show("22222");
                    joParam992001.Add("setlinfo", JObject.Parse(selinfo));
                    joParam992004.Add("setlinfo", JObject.Parse(pageInfo));
                    joParam992004.Add("drugdetail", ja1);
                }
                // For 3506, the refund row (billType -1) for setl_id gives the visit id, and a
                // second lookup by that visit id gives the original settlement.
                if (funno == "3506")
                {
                    string setl_id = joParam["selinfo"]["setl_id"].ToString();

                    // The first refund row found is used. An empty result throws into the catch.
                    string strSqlWhere1 = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = -1 ";
                    strSqlWhere1 = strSqlWhere1 + " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                    strSqlWhere1 = strSqlWhere1 + " AND SettlementID ='" + escapeSql(setl_id) + "'";
                    JObject joStrWhere1 = new JObject();
                    joStrWhere1.Add("sqlStr", strSqlWhere1);
                    JObject querySett11 = mIS.QuerySettlementInfo(joStrWhere1);
                    JObject querySett21 = JObject.Parse(querySett11["result"]["data"][0].ToString());
                    string MdtrtID = querySett21["MdtrtID"].ToString();


                    // This second query filters by the refund's visit id to find the original
                    // settlement (billType 1).
                    string strSqlWhere2 = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1 ";
                    strSqlWhere2 = strSqlWhere2 + " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                    strSqlWhere2 = strSqlWhere2 + " AND MdtrtID ='" + escapeSql(MdtrtID) + "'";
                    JObject joStrWhere2 = new JObject();
                    joStrWhere2.Add("sqlStr1", strSqlWhere1);
                    JObject querySett12 = mIS.QuerySettlementInfo(joStrWhere2);
                    JObject querySett22 = JObject.Parse(querySett12["result"]["data"][0].ToString());

                    // setl_id, time, visit and person come from the refund row, while init_setl_id
                    // comes from the original settlement row.
                    dynamic joOrgSetlinfo = new JObject();
                    joOrgSetlinfo.setl_id = querySett21["SettlementID"];
                    joOrgSetlinfo.init_setl_id = querySett22["SettlementID"];
                    joOrgSetlinfo.setl_time = querySett21["SettlementTime"];
                    joOrgSetlinfo.mdtrt_id = querySett21["MdtrtID"];
                    joOrgSetlinfo.psn_no = querySett21["PersonnelNO"];
                    joOrgSetlinfo.exp_content = "";

                    dynamic pageInfo = new JObject();
                    pageInfo.setl_id = querySett21["SettlementID"];

                    // The refund summary is added under data. The drug detail is then built from
                    // the refund row's HIS bill, the same way as for 3505.
                    joParam992002.Add("data", JObject.Parse(joOrgSetlinfo));


                    // The refund row's HIS ids replace those on Global.pat before the fee fetch.
                    string his_adm_dr = querySett21["AdmID"].ToString();
                    string his_bill_dr = querySett21["BillID"].ToString();
                    string his_record_dr = querySett21["RecordID"].ToString();
                    Global.pat.adm_Dr = int.Parse(his_adm_dr);
                    Global.pat.billID = his_bill_dr;
                    Global.pat.recordID = his_record_dr;
                    string strHisFee = "";
                    if (hIS.getHisFee(Global.pat, out strHisFee) != 0)
                    {
                        MessageBox.Show("获取HIS费用失败");
                    }
                    if (mIS.convertHisFeeWithInsuCode(JObject.Parse(strHisFee), out strHisFee) != 0)
                    {
                        MessageBox.Show("获取HIS费用医保对照关系失败");
                    }
                    JArray ja1 = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(strHisFee), "data"));
                    JObject feeItems = new JObject();
                    // Same per-row mapping to a centre drug-detail item as in the 3505 case.
                    for (int i = 0; i < ja1.Count; i++)
                    {

                        feeItems.Add("feedetl_sn", ja1[i]["feedetl_sn"]);
                        feeItems.Add("rxno", "");
                        if (string.IsNullOrEmpty(ja1[i]["rx_circ_flag"].ToString()))
                        {
                            feeItems.Add("rx_circ_flag", "");
                        }
                        else
                        {
                            feeItems.Add("rx_circ_flag", ja1[i]["rx_circ_flag"]);
                        }
                        feeItems.Add("fee_ocur_time", ja1[i]["fee_ocur_time"]);
                        feeItems.Add("med_list_codg", ja1[i]["med_list_codg"]);
                        feeItems.Add("medins_list_codg", ja1[i]["medins_list_codg"]);
                        feeItems.Add("medins_list_name", ja1[i]["medins_list_desc"]);
                        feeItems.Add("prodname", ja1[i]["medins_list_desc"]);
                        if (string.IsNullOrEmpty(ja1[i]["spec"].ToString()))
                        {
                            feeItems.Add("spec", "");
                        }
                        else
                        {
                            feeItems.Add("spec", ja1[i]["spec"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["doseForm"].ToString()))
                        {
                            feeItems.Add("dosform_name", "");
                        }
                        else
                        {
                            feeItems.Add("dosform_name", ja1[i]["doseForm"]);
                        }
                        feeItems.Add(" det_item_fee_sumamt", ja1[i]["det_item_fee_sumamt"]);
                        feeItems.Add("cnt", ja1[i]["cnt"]);
                        feeItems.Add("pric", ja1[i]["pric"]);
                        if (string.IsNullOrEmpty(ja1[i]["sin_dos_dscr"].ToString()))
                        {
                            feeItems.Add("sin_dos_dscr", "");
                        }
                        else
                        {
                            feeItems.Add("sin_dos_dscr", ja1[i]["sin_dos_dscr"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["used_frqu_dscr"].ToString()))
                        {
                            feeItems.Add("used_frqu_dscr", "");
                        }
                        else
                        {
                            feeItems.Add("used_frqu_dscr", ja1[i]["used_frqu_dscr"]);
                        }

                        if (string.IsNullOrEmpty(ja1[i]["prd_days"].ToString()))
                        {
                            feeItems.Add("prd_days", "");
                        }
                        else
                        {
                            feeItems.Add("prd_days", ja1[i]["prd_days"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["medc_way_dscr"].ToString()))
                        {
                            feeItems.Add("medc_way_dscr", "");
                        }
                        else
                        {
                            feeItems.Add("medc_way_dscr", ja1[i]["medc_way_dscr"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["bilg_dr_codg"].ToString()))
                        {
                            feeItems.Add("bilg_dr_codg", "");
                        }
                        else
                        {
                            feeItems.Add("bilg_dr_codg", ja1[i]["bilg_dr_codg"]);
                        }
                        if (string.IsNullOrEmpty(ja1[i]["bilg_dr_name"].ToString()))
                        {
                            feeItems.Add("bilg_dr_name", "");
                        }
                        else
                        {
                            feeItems.Add("bilg_dr_name", ja1[i]["bilg_dr_name"]);
                        }
                        feeItems.Add("phar_name", "");
                        feeItems.Add("phar_prac_cert_no", "");
                        feeItems.Add("tcmdrug_used_way", "");
                        feeItems.Add("trdn_flag", "1");
                        ja1.Add(feeItems);
                        feeItems = new JObject();
                    }
                    // Only the page info and drug detail go into this object for 3506. The 3505
                    // case also fills the settlement section.
                    joParam992004.Add("setlinfo", JObject.Parse(pageInfo));
                    joParam992004.Add("drugdetail", ja1);
                }

                // Codes other than 3505 and 3506 fall through and return 0 without building
                // anything.
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = $"parsejoParam 解析入参异常2：{errMsg}";
                return -1;
            }
        }
    }
}
