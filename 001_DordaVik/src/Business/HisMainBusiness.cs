/*
 * Drives an insurance workflow that sits between the services behind hIS, which supply patient,
 * diagnosis and fee data, and the central service called through invoker and cBus, with mIS doing
 * local code conversion and storage. initEnvironment has to run first. It loads the INI settings
 * and fills Global.inf and Global.user, which later calls read. The card, patient-selection,
 * registration, fee-upload and settlement methods then pass JSON between these services and
 * WinForms dialogs, and keep the current patient in Global.pat, which several methods both read
 * and overwrite. Most public methods return 0 on success and a negative number on failure, with
 * the message or result text in an out string.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Common;
using DordaVik.Forms;
using DordaVik.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static DordaVik.Variables.Global;
using DordaVik.Variables;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Management;
using System.Data;
namespace DordaVik.Business
{
    /// <summary>
    /// Holds one instance of each helper service below and no other fields; every piece of shared
    /// state the methods touch lives in Global (curEvt, inf, user, pat, Set, hisConfig,
    /// insuConfig).
    /// </summary>
    class HisMainBusiness
    {
        /// <summary>
        /// Shared invoker for the central-service calls in uploadFeeToCenter, downDictionary,
        /// preSettlement_OutPat, preSettlement and PreAnalysis; readCard and showPatInfo create
        /// their own InvokeHelper instead.
        /// </summary>
        DordaVik.Helper.InvokeHelper invoker = new DordaVik.Helper.InvokeHelper();
        HisIrisServices hIS = new HisIrisServices();
        MIIrisServices mIS = new MIIrisServices();
        CenterBusiness cBus = new CenterBusiness();
        /// <summary>
        /// 获取HIS接口配置
        /// </summary>
        public void getHisConfingue(out DordaVik.Variables.IrisConfigue con)
        {
            // Reads the HIS section of INSUConfigure.ini from the folder in curEvt.path.
            // initEnvironment passes Global.hisConfig as con, so the three values are written
            // straight into that global.
            string strIniFilePath = DordaVik.Variables.Global.curEvt.path + "\\INSUConfigure.ini";
            Ini.IniFile iniFile = new Ini.IniFile(strIniFilePath);
            con.ip = iniFile.IniReadValue("HIS", "ip");
            con.url = iniFile.IniReadValue("HIS", "url");
            con.authorization = iniFile.IniReadValue("HIS", "authorization");
        }
        /// <summary>
        /// Same as getHisConfingue but reads the INSU section; initEnvironment stores the result as
        /// Global.insuConfig. Both methods open the INI file again on each call.
        /// </summary>
        public void getInsuConfingue(out DordaVik.Variables.IrisConfigue con)
        {
            string strIniFilePath = DordaVik.Variables.Global.curEvt.path + "\\INSUConfigure.ini";
            Ini.IniFile iniFile = new Ini.IniFile(strIniFilePath);
            con.ip = iniFile.IniReadValue("INSU", "ip");
            con.url = iniFile.IniReadValue("INSU", "url");
            con.authorization = iniFile.IniReadValue("INSU", "authorization");
        }
        /// <summary>
        /// 获取Session信息
        /// </summary>
        /// <param name="joSession"></param>

        public void getSessionInfo(JObject joSession)
        {
            // Copies the operator's code, name, department id and department name from the session
            // object into Global.user. Each value is looked up by key, so the keys must match the
            // session element that initEnvironment takes from session[0].
            DordaVik.Variables.Global.user.ID = JsonHelper.getDestValue(joSession, "userCode");
            DordaVik.Variables.Global.user.name = JsonHelper.getDestValue(joSession, "userName");
            // The user type is fixed at "3", whatever the session holds.
            DordaVik.Variables.Global.user.type = "3";

            DordaVik.Variables.Global.user.officeID = JsonHelper.getDestValue(joSession, "locID");
            DordaVik.Variables.Global.user.officeName = JsonHelper.getDestValue(joSession, "locDesc");
          
        }

        /// <summary>
        /// 初始化全局变量，配置文件、session、地址等信息
        /// </summary>
        /// <param name="joInpar"></param>
        public void setGlobalInterface(JObject joInpar, out DordaVik.Variables.InterfaceInfo inf)
        {
            // Fills a fresh InterfaceInfo from the interface object of a non-P1 request, whose
            // keys are capitalised (HospitalDr, ID, CenterURL and so on). HospitalDr,
            // hisHospitalDr and ID go through int.Parse, so a missing or non-numeric value throws;
            // initEnvironment catches that and reports an initialization failure. hisHospitalDr is
            // not part of the front-end interface object: initEnvironment copies it in from the
            // session's hospID before calling here.
            inf = new DordaVik.Variables.InterfaceInfo();
            inf.hospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "HospitalDr"));
            inf.hisHospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hisHospitalDr"));
            inf.hospitalName = JsonHelper.getDestValue(joInpar, "HospitalName");
            inf.interfaceDr = int.Parse(JsonHelper.getDestValue(joInpar, "ID"));
            inf.interfaceID = JsonHelper.getDestValue(joInpar, "InterfaceID");
            inf.centerURL = JsonHelper.getDestValue(joInpar, "CenterURL");
            inf.ecURL = JsonHelper.getDestValue(joInpar, "CenterURL2");
            inf.areaCode = JsonHelper.getDestValue(joInpar, "AreaCode");
            inf.dllName = JsonHelper.getDestValue(joInpar, "DLLName");
            inf.hospitalNO = JsonHelper.getDestValue(joInpar, "HospitalNO");

            // These fields are not read from the request. Version, signature type and receiving
            // system are constants; AK, SK, dev_safe_info and cainfo stay empty; dev_no takes the
            // machine value in curEvt.mac; and cardURL reuses centerURL.
            inf.version = "v1.0";
            inf.signatureType = "SM3";
            inf.recivedSystem = "YBXT";
            inf.AK = "";
            inf.SK = "";
            inf.dev_safe_info = "";
            inf.dev_no = DordaVik.Variables.Global.curEvt.mac;
            inf.cardURL = inf.centerURL;
            // When initEnvironment calls this with out Global.inf, the names inf and Global.inf
            // refer to the same storage, so Global.inf.interfaceDr here is the ID just parsed. A
            // non-empty lookup result becomes interfaceDr_TY, so "15" gives 15. An empty answer
            // makes interfaceDr_TY equal interfaceDr, and a non-numeric answer makes int.Parse
            // throw.
            string InterfaceDr_TY = mIS.GetCommonInterface_Dr(DordaVik.Variables.Global.inf.interfaceDr.ToString(), "");
            if (InterfaceDr_TY == "")
                DordaVik.Variables.Global.inf.interfaceDr_TY = DordaVik.Variables.Global.inf.interfaceDr;
            else
                DordaVik.Variables.Global.inf.interfaceDr_TY = int.Parse(InterfaceDr_TY);
            inf.cainfo = "";


        }
        /// <summary>
        /// Variant used when businessType is "P1". It sets the same fields and constants as
        /// setGlobalInterface, but its keys are lower camel case and the hospital and interface ids
        /// come from hospitalID and medInsuInterfaceID. The interfaceDr_TY lookup behaves the same,
        /// including its reliance on being called with out Global.inf.
        /// </summary>
        public void setGlobalInterface_Plat(JObject joInpar, out DordaVik.Variables.InterfaceInfo inf)
        {           
            inf = new  InterfaceInfo();
            inf.hospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hospitalID"));
            inf.hisHospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hisHospitalDr"));
            inf.hospitalName = JsonHelper.getDestValue(joInpar, "hospitalName");
            inf.interfaceDr = int.Parse(JsonHelper.getDestValue(joInpar, "medInsuInterfaceID"));
            inf.interfaceID = JsonHelper.getDestValue(joInpar, "interfaceNO");
            inf.centerURL = JsonHelper.getDestValue(joInpar, "centerURL");
            inf.ecURL = JsonHelper.getDestValue(joInpar, "centerURL2");
            inf.areaCode = JsonHelper.getDestValue(joInpar, "areaCode");
            inf.dllName = JsonHelper.getDestValue(joInpar, "dLLName");
            inf.hospitalNO = JsonHelper.getDestValue(joInpar, "hospitalNO");
            inf.version = "v1.0";
            inf.signatureType = "SM3";
            inf.recivedSystem = "YBXT";
            inf.AK = "";
            inf.SK = "";
            inf.dev_safe_info = "";
            inf.dev_no = DordaVik.Variables.Global.curEvt.mac;
            inf.cardURL = inf.centerURL;
            inf.cainfo = "";
            string InterfaceDr_TY = mIS.GetCommonInterface_Dr(DordaVik.Variables.Global.inf.interfaceDr.ToString(), "");
            if (InterfaceDr_TY == "")
                DordaVik.Variables.Global.inf.interfaceDr_TY = DordaVik.Variables.Global.inf.interfaceDr;
            else
                DordaVik.Variables.Global.inf.interfaceDr_TY = int.Parse(InterfaceDr_TY);
        }
        /// <summary>
        /// 初始化环境变量
        /// </summary>
        /// <param name="inParam">前端传入的Json字符串</param>
        /// <returns></returns>
        public int initEnvironment(string inParam, out string error)
        {
            // The INI reads run first and are not undone when a later step fails, so
            // Global.hisConfig, Global.insuConfig and curEvt.ext may already be set when this
            // returns -1. Any exception from parsing, int.Parse or the interface lookup ends in
            // the catch, which returns -1 with the message in error.
            error = string.Empty;
            try
            {
                getHisConfingue(out DordaVik.Variables.Global.hisConfig);
                getInsuConfingue(out DordaVik.Variables.Global.insuConfig);
                getLocalConfingue();

                JObject joInpar = JObject.Parse(inParam);
                // session is an array and only its first element is used. getDestValue returns
                // text, which is parsed again into a separate JObject.
                JObject joSession = JObject.Parse(JsonHelper.getDestValue(joInpar, "session[0]"));
                string hisHospitalDr = JsonHelper.getDestValue(joSession, "hospID");
                JObject joInterfaceInfo = JObject.Parse(JsonHelper.getDestValue(joInpar, "interfaceinfo"));
                // Copies the session's hospID into the interface object as hisHospitalDr, the key
                // that both setGlobalInterface variants parse as an integer. If the interface
                // object already had that key, Add would throw and the catch would report it.
                joInterfaceInfo.Add("hisHospitalDr", hisHospitalDr);
                if (joInterfaceInfo != null)
                {
                    // businessType "P1" selects the lower-camel-case key set; every other value,
                    // including an empty one, uses the capitalised set.
                    if (JsonHelper.getDestValue(joInpar, "businessType") == "P1")
                    {
                        setGlobalInterface_Plat(joInterfaceInfo, out DordaVik.Variables.Global.inf);
                    }
                    else {
                        setGlobalInterface(joInterfaceInfo, out DordaVik.Variables.Global.inf);
                    }
                        
                    // session[0] is parsed a second time for getSessionInfo, and 0 is returned
                    // only after Global.user has been filled.
                    JObject joSession2 = JObject.Parse(JsonHelper.getDestValue(joInpar, "session[0]"));
                    if (joSession2 != null)
                    {
                        getSessionInfo(joSession2);
                        return 0;
                    }
                    else
                    {
                        error = "初始化环境失败：session获取失败！";
                        return -1;
                    }
                }
                else
                {
                    error = "初始化环境失败：interfaceinfo获取失败！";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // error carries the exception text after a fixed prefix, and the method returns -1
                // as it does for the explicit failures.
                error = "初始化环境失败：" + ex.Message;
                return -1;
            }
        }


        /// <summary>
        /// 读医保卡
        /// </summary>

        public int readCard(out string outParam)
        {
            // Reads the insured person's data through central service 1101, using the identity
            // already held in Global.pat as input, and then overwrites that identity with what the
            // service returned. On success outParam holds the response text and 0 is returned. On
            // a rejected answer or an exception outParam holds a prefixed message and -1 is
            // returned.
            outParam = "";
            string msg = "";
            string result = "";
            JObject joinsu = new JObject();

            ChooseCard frmCard = new ChooseCard();
            try
            {
                JObject joins = new JObject();                
                // begntime is sent empty; the other six values come from Global.pat, so they must
                // be set before this call.
                joins.Add("mdtrt_cert_type", DordaVik.Variables.Global.pat.mdtrtcertType);
                joins.Add("mdtrt_cert_no", DordaVik.Variables.Global.pat.mdtrtcertNO);
                joins.Add("card_sn", DordaVik.Variables.Global.pat.card.SN);
                joins.Add("begntime", "");
                joins.Add("psn_cert_type", DordaVik.Variables.Global.pat.certType);
                joins.Add("certno", DordaVik.Variables.Global.pat.certNO);
                joins.Add("psn_name", DordaVik.Variables.Global.pat.name);
                JObject joIn = new JObject();
                joIn.Add("data", joins);
                DordaVik.Helper.InvokeHelper ihe = new DordaVik.Helper.InvokeHelper();
                // setCenterInpar wraps the data object for service 1101 before the call.
                // parseCenterRtnValue then reduces the response to a status and a message, and a
                // non-zero status means failure.
                JObject jo = ihe.invokeCenterService("1101", DordaVik.Helper.JsonHelper.setCenterInpar("1101", joIn));

                if (DordaVik.Helper.JsonHelper.parseCenterRtnValue(jo, out msg) != 0)
                {
                    outParam = "读卡失败：" + msg;
                    return -1;
                }

                outParam = jo.ToString();               
                // Each lookup parses outParam again, and insurance fields come only from the first
                // entry of output.insuinfo. certNO is written twice with the same value.
                DordaVik.Variables.Global.pat.insuplc_admdvs = JsonHelper.getDestValue(JObject.Parse(outParam), "output.insuinfo[0].insuplc_admdvs");
                DordaVik.Variables.Global.pat.certNO = JsonHelper.getDestValue(JObject.Parse(outParam), "output.baseinfo.certno");
                DordaVik.Variables.Global.pat.card.SN = "";
                DordaVik.Variables.Global.pat.name = JsonHelper.getDestValue(JObject.Parse(outParam), "output.baseinfo.psn_name");
                DordaVik.Variables.Global.pat.certType = JsonHelper.getDestValue(JObject.Parse(outParam), "output.baseinfo.psn_cert_type");
                // After a successful read the medical certificate is switched to type "02", with
                // the person's certificate number as its number, and the card serial is cleared.
                // Later requests that send mdtrt_cert_type and mdtrt_cert_no therefore carry this
                // certificate.
                DordaVik.Variables.Global.pat.mdtrtcertType = "02";
                DordaVik.Variables.Global.pat.mdtrtcertNO = JsonHelper.getDestValue(JObject.Parse(outParam), "output.baseinfo.certno");
                DordaVik.Variables.Global.pat.certNO = JsonHelper.getDestValue(JObject.Parse(outParam), "output.baseinfo.certno");
                DordaVik.Variables.Global.pat.psn_no = JsonHelper.getDestValue(JObject.Parse(outParam), "output.baseinfo.psn_no");
                DordaVik.Variables.Global.pat.emp_name = JsonHelper.getDestValue(JObject.Parse(outParam), "output.insuinfo[0].emp_name");
                DordaVik.Variables.Global.pat.insuType = JsonHelper.getDestValue(JObject.Parse(outParam), "output.insuinfo[0].insutype");
                DordaVik.Variables.Global.pat.ecToken = JsonHelper.getDestValue(JObject.Parse(outParam), "output.exp_content.ectoken");
                // Removes every backslash and the quotes around braces, so JSON objects held as
                // escaped strings become nested objects in the returned text. For example, "ext":
                // "{\"a\":1}" becomes "ext": {"a":1}. This runs after the globals were filled, so
                // they were read from the unaltered response.
                outParam = outParam.Replace("\\", "").Replace("\"{", "{").Replace("}\"", "}");
                return 0;
               
            }
            catch (Exception ex)
            {
                // Any exception, for example from JObject.Parse, comes back as a prefixed message
                // with -1.
                outParam = "异常：" + ex.Message;
                return -1;
            }            
        }


        /// <summary>
        /// 展示选卡界面
        /// </summary>
        public int showPatInfo(string patInfo, out string outparam)
        {
            outparam = "";
            // Lets the operator pick one insurance entry and one identity entry from a card-read
            // result. The two Parse calls and the conversion call run before the try, so malformed
            // patInfo throws to the caller instead of returning -1.
            JObject joPatInfo = JObject.Parse(patInfo);
            JObject joOutput = JObject.Parse(JsonHelper.getDestValue(joPatInfo, "output"));
            //构造参保信息
            JArray jaParams = new JArray();
            JObject joParams = new JObject();
            // The request carries the current hospital and interface ids from Global.inf and the
            // whole output object, inside a one-element params array under code 09010054. The
            // answer, joInsuOut, is used only to fill the PatientInsuInfo dialog.
            joParams.Add("hospitalDr", DordaVik.Variables.Global.inf.hospitalDr);
            joParams.Add("interfaceDr", DordaVik.Variables.Global.inf.interfaceDr);
            joParams.Add("output", joOutput);
            jaParams.Add(joParams);

            JObject joinpar = new JObject();
            joinpar.Add("code", "09010054");
            joinpar.Add("params", jaParams);
            DordaVik.Helper.InvokeHelper irisSer = new InvokeHelper();
            JObject joInsuOut = irisSer.invokeInsuService(joinpar.ToString(), "患者信息编码转换");

            PatientInsuInfo frmInsu = new PatientInsuInfo(joInsuOut);
            try
            {
                if (frmInsu.ShowDialog() == DialogResult.OK)
                {
                    // insuinfo and idetinfo are parsed again from joOutput, so the entries picked
                    // here are separate copies; adding fields to them leaves output inside
                    // joPatInfo unchanged. The dialog's insuInfoIndex and idInfoIndex select the
                    // entries, and an index outside an array throws into the catch.
                    JArray jasInsus = JArray.Parse(JsonHelper.getDestValue(joOutput, "insuinfo"));
                    JArray jasIdInfos = JArray.Parse(JsonHelper.getDestValue(joOutput, "idetinfo"));
                    JObject joSelectedInfo = (JObject)jasInsus[frmInsu.insuInfoIndex];
                    JObject joSelectedIdInfo;
                    // A person with no identity entries gets an empty selectedIdInfo object rather
                    // than none.
                    if (jasIdInfos.Count != 0)
                        joSelectedIdInfo = (JObject)jasIdInfos[frmInsu.idInfoIndex];
                    else
                        joSelectedIdInfo = new JObject();

                    // The chosen insurance entry is tagged with the certificate type and number
                    // currently in Global.pat, so the selection records which certificate the card
                    // read produced.
                    joSelectedInfo.Add("mdtrt_cert_type", DordaVik.Variables.Global.pat.mdtrtcertType);
                    joSelectedInfo.Add("mdtrt_cert_no", DordaVik.Variables.Global.pat.mdtrtcertNO);
                    (joPatInfo.Property("output")).AddBeforeSelf(new JProperty("selectedInsuInfo", joSelectedInfo));
                    (joPatInfo.Property("output")).AddBeforeSelf(new JProperty("selectedIdInfo", joSelectedIdInfo));
                    // The result is the original patInfo with selectedInsuInfo and selectedIdInfo
                    // inserted just before output. For example, {"output":{...}} becomes
                    // {"selectedInsuInfo":{...},"selectedIdInfo":{...},"output":{...}}.
                    // setGlobalPatAfaterShowPatInfo and insertPatCurInsuInfo read these two keys.
                    outparam = joPatInfo.ToString();
                    return 0;
                }
                else
                {
                    // Closing the dialog without OK is reported as exception-style JSON with code
                    // -1, not as plain text.
                    outparam = JsonHelper.setExceptionJson(-1, "门诊读卡", "收款员取消读卡").ToString();
                    return -1;
                }
            }
            catch (Exception ex)
            {
                outparam = JsonHelper.setExceptionJson(-1, "患者参保信息展示", ex.Message).ToString();
                return -1;
            }
        }
        /// <summary>
        /// 读卡后-->核对姓名
        /// </summary>
        /// <param name="insuName">当前选择进行的参保信息姓名</param>
        /// <param name="errMsg">返回信息</param>
        /// <returns></returns>
        public int checkName(string insuName, out string errMsg)
        {
            // Compares the patient name held on the HIS side with the name on the chosen insurance
            // entry. When GetHisPatBaseInfo returns non-zero, its text is passed back unchanged as
            // errMsg.
            try
            {
                errMsg = "";
                //1、获取his平台姓名信息
                string outHisBaseInfo = "";
                if (hIS.GetHisPatBaseInfo(out outHisBaseInfo) != 0)
                {
                    errMsg = outHisBaseInfo;
                    return -1;
                }
                string hisName = JsonHelper.getDestValue(JObject.Parse(outHisBaseInfo), "result.patName");
                // The comparison is exact and sensitive to case and whitespace, so "ABC" and "ABC
                // " count as different names.
                if (hisName != insuName)
                {
                    errMsg = "患者姓名(" + hisName + ")与参保人姓名(" + insuName + ")不一致，请检查！";
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "核对HIS与医保平台姓名一致性发生异常：" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 参保信息校验
        /// </summary>
        /// <returns></returns>
        public int InsuMessage(out string InMeage) {

            // Builds a one-line description of the current insurance from Global.pat. It has three
            // parts: a region label chosen by the first two or four characters of insuplc_admdvs,
            // a label for insuType "310" or "390", and one of two status suffixes depending on
            // whether paus_insu_date is empty. It always returns 0. There is no try, so an
            // insuplc_admdvs that is null or shorter than four characters throws to the caller.
            string strInsuMessage = "";
            // The four region tests together cover every value: the prefixes "4201" and "4299" are
            // checked first, then any other value starting with "42", then everything else.
            if (DordaVik.Variables.Global.pat.insuplc_admdvs.Substring(0, 4) == "4201")
            {
                strInsuMessage = "武汉市医保";
            }
            else if (DordaVik.Variables.Global.pat.insuplc_admdvs.Substring(0, 4) == "4299")
            {
                strInsuMessage = "湖北省医保";
            }
            else if (DordaVik.Variables.Global.pat.insuplc_admdvs.Substring(0, 2) == "42" && DordaVik.Variables.Global.pat.insuplc_admdvs.Substring(0, 4) != "4201" && DordaVik.Variables.Global.pat.insuplc_admdvs.Substring(0, 4) != "4299")
            {
                strInsuMessage = "省内异地";
            }
            else if (DordaVik.Variables.Global.pat.insuplc_admdvs.Substring(0, 2) != "42")
            {
                strInsuMessage = "跨省异地";
            }
            if (DordaVik.Variables.Global.pat.insuType.ToString() == "310")
            {
                strInsuMessage += "职工";
            }
            if (DordaVik.Variables.Global.pat.insuType.ToString() == "390")
            {
                strInsuMessage += "居民";
            }
            // Only an empty or null paus_insu_date selects the first status; any other text, even
            // whitespace, selects the second.
            if (string.IsNullOrEmpty(DordaVik.Variables.Global.pat.paus_insu_date))
            {
                strInsuMessage += "/正常参保";
            }
            else
            {
                strInsuMessage += "/暂停参保";
            }

            // The result is a fixed caption followed by the region label, the type label and the
            // status suffix, joined without spaces. For insuType "320" the type label is simply
            // absent.
            InMeage = "当前选择参保信息：" + strInsuMessage;
            return 0;
        }
        /// <summary>
        /// 选卡后设置患者全局信息
        /// </summary>
        public int setGlobalPatAfaterShowPatInfo(string patInfo, out string errMsg)
        {
            // Copies the person and the chosen insurance entry from the JSON built by showPatInfo
            // into Global.pat: identity fields from output.baseinfo and insurance fields from
            // selectedInsuInfo. Fields not listed here, such as mdtrtcertType, keep their previous
            // values.
            errMsg = "";
            try
            {
                JObject joPatInfo = JObject.Parse(patInfo);
                DordaVik.Variables.Global.pat.certNO = JsonHelper.getDestValue(joPatInfo, "output.baseinfo.certno");				
                DordaVik.Variables.Global.pat.psn_no = JsonHelper.getDestValue(joPatInfo, "output.baseinfo.psn_no");				
			    DordaVik.Variables.Global.pat.gend = JsonHelper.getDestValue(joPatInfo, "output.baseinfo.gend");				
			    DordaVik.Variables.Global.pat.brdy = JsonHelper.getDestValue(joPatInfo, "output.baseinfo.brdy");				
                DordaVik.Variables.Global.pat.naty = JsonHelper.getDestValue(joPatInfo, "output.baseinfo.naty");				
			    DordaVik.Variables.Global.pat.age = JsonHelper.getDestValue(joPatInfo, "output.baseinfo.age");				
			    DordaVik.Variables.Global.pat.certType = JsonHelper.getDestValue(joPatInfo, "output.baseinfo.psn_cert_type");				
			    DordaVik.Variables.Global.pat.name = JsonHelper.getDestValue(joPatInfo, "output.baseinfo.psn_name");				
			    DordaVik.Variables.Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.insuplc_admdvs");				
			    DordaVik.Variables.Global.pat.psn_insu_date = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.psn_insu_date");				
			    DordaVik.Variables.Global.pat.cvlserv_flag = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.cvlserv_flag");				
			    DordaVik.Variables.Global.pat.balc = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.balc");				
                DordaVik.Variables.Global.pat.emp_name = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.emp_name");				
                DordaVik.Variables.Global.pat.psn_type = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.psn_type");				
                DordaVik.Variables.Global.pat.psn_insu_stas = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.psn_insu_stas");				
                DordaVik.Variables.Global.pat.insuType = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.insutype");				
                DordaVik.Variables.Global.pat.paus_insu_date = JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo.paus_insu_date");
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "获取患者信息发生异常：" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 展示登记界面
        /// </summary>
        public int showInPatRegisterForm(out string regInfo)
        {
            /*---------------------------------------获取患者诊断信息---------------------------------------*/
            string outDiagnose;
            // Prepares an inpatient registration. It fetches the diagnoses through hIS for
            // Global.pat, shows the registration dialog with them and returns JSON with mdtrtinfo
            // and diseinfo. If the diagnosis call fails, regInfo is exception JSON. The parse of a
            // successful answer runs outside the try, so malformed text throws to the caller.
            if (hIS.getPatDiagnoses(DordaVik.Variables.Global.pat, out outDiagnose) != 0)
            {
                regInfo = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", outDiagnose).ToString();
                return -1;
            }

            JObject joHisRtnInfo = JObject.Parse(outDiagnose);
            JObject joParams = new JObject();
            try
            {
                //处理HIS平台传入的诊断
                JArray jaDiagnose = JArray.Parse(JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));
                // mainDiaCode and mainDiaName end up holding the last kept diagnosis whose
                // maindiag_flag is "1".
                string mainDiaCode = "";
                string mainDiaName = "";
                JArray jaFormatDiagnose = new JArray();
                JArray jaYSDiagnose = new JArray();
                JArray jaOPDDiagnose = new JArray();
                for (int n = 0; n < jaDiagnose.Count; n++)
                {
                    // diag_type values "1" to "4" get a fixed display name in diag_type_name; any
                    // other value leaves that field unset.
                    string diagType = JsonHelper.getDestValue((JObject)jaDiagnose[n], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                    // Every diagnosis must carry diaTypeCode, because indexing a missing key gives
                    // null and ToString then throws. Entries coded ADD and OPD are collected
                    // separately, and all others are dropped.
                    if (jaDiagnose[n]["diaTypeCode"].ToString() == "ADD")
                    {

                        jaYSDiagnose.Add(jaDiagnose[n]);
                    }
                    if (jaDiagnose[n]["diaTypeCode"].ToString() == "OPD")
                    {

                        jaOPDDiagnose.Add(jaDiagnose[n]);
                    }
                }
                // ADD entries take priority, and OPD entries are used only when there is no ADD
                // entry. Two ADD and three OPD entries give the two ADD entries; zero ADD and
                // three OPD give the three OPD entries.
                if (jaYSDiagnose.Count > 0)
                {
                    jaFormatDiagnose = (JArray)jaYSDiagnose.DeepClone();
                }
                else
                {
                    jaFormatDiagnose = (JArray)jaOPDDiagnose.DeepClone();
                }

                // diag_srt_no is renumbered from 1 in list order, so the first kept entry is 1
                // whatever HIS sent.
                for (int n = 0; n < jaFormatDiagnose.Count; n++)
                {
                    jaFormatDiagnose[n]["diag_srt_no"] = n + 1;
                    if (jaFormatDiagnose[n]["maindiag_flag"].ToString() == "1")
                    {
                        mainDiaCode = jaFormatDiagnose[n]["diag_code"].ToString();
                        mainDiaName = jaFormatDiagnose[n]["diag_name"].ToString();
                    }
                }


                OutpatientRegistration frm = new OutpatientRegistration();
                // The settlement-way box is locked in this dialog, so the operator cannot choose
                // one during this registration.
                frm.dblkcbxSettelmentWay.Enabled = false;
                DataTable dt = (DataTable)frm.dblkcbxInsuranceType.DataSource;
                int insurtyAryIndex = 0;
                // Selects the insurance-type row whose Code equals Global.pat.insuType. If several
                // rows match, the last one wins; if none matches, the box and frm.insuType keep
                // the dialog's own values.
                for (int n = 0; n < dt.Rows.Count; n++)
                {

                    if (dt.Rows[n]["Code"].ToString() == DordaVik.Variables.Global.pat.insuType)
                    {
                        insurtyAryIndex = n;
                        frm.dblkcbxInsuranceType.Text = dt.Rows[n]["Name"].ToString();
                        frm.insuType = dt.Rows[n]["Code"].ToString();
                    }
                }

                DataTable dtMedclType = (DataTable)frm.dblkcbxMedicalType.DataSource;
                // The medical type is preset to code "21" whenever that row exists in the list.
                for (int n = 0; n < dtMedclType.Rows.Count; n++)
                {

                    if (dtMedclType.Rows[n]["Code"].ToString() == "21")
                    {
                        frm.dblkcbxMedicalType.Text = dtMedclType.Rows[n]["Name"].ToString();
                        frm.med_type = dtMedclType.Rows[n]["Code"].ToString();
                    }
                }

                // The kept diagnoses reach the dialog as a DataTable built by Json.NET's
                // conversion; a conversion failure lands in the catch.
                frm.DtDiagnose = (DataTable)jaFormatDiagnose.ToObject(typeof(DataTable));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string inputDisCode = "";
                    string inputDisName = "";

                    // Disease code and name come only from the dialog here, with no fallback to
                    // HIS values as in the discharge and outpatient forms.
                    inputDisCode = frm.diseCodg;
                    inputDisName = frm.diseName;



                    // Person and insurance fields come from Global.pat, medical type and disease
                    // and operation from the dialog, and the rest from mdtrtinfo in the HIS
                    // answer. Both ipt_no and medrcdno take medrcdno.
                    JObject jaMdtrtinfo = new JObject();
                    jaMdtrtinfo.Add("psn_no", DordaVik.Variables.Global.pat.psn_no);
                    jaMdtrtinfo.Add("insutype", DordaVik.Variables.Global.pat.insuType);
                    jaMdtrtinfo.Add("coner_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.coner_name"));
                    jaMdtrtinfo.Add("tel", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.tel"));
                    jaMdtrtinfo.Add("begntime", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    jaMdtrtinfo.Add("mdtrt_cert_type", DordaVik.Variables.Global.pat.mdtrtcertType);
                    jaMdtrtinfo.Add("mdtrt_cert_no", DordaVik.Variables.Global.pat.mdtrtcertNO);
                    jaMdtrtinfo.Add("med_type", frm.med_type);
                    jaMdtrtinfo.Add("ipt_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.medrcdno"));
                    jaMdtrtinfo.Add("medrcdno", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.medrcdno"));
                    jaMdtrtinfo.Add("atddr_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.atddr_no"));
                    jaMdtrtinfo.Add("chfpdr_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.chfpdr_name"));
                    jaMdtrtinfo.Add("adm_diag_dscr", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_diag_dscr"));
                    jaMdtrtinfo.Add("adm_dept_codg", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    jaMdtrtinfo.Add("adm_dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    jaMdtrtinfo.Add("adm_bed", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));
                    jaMdtrtinfo.Add("dscg_maindiag_code", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code"));
                    jaMdtrtinfo.Add("dscg_maindiag_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name"));
                    jaMdtrtinfo.Add("main_cond_dscr", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.main_cond_dscr"));
                    jaMdtrtinfo.Add("dise_codg", inputDisCode);
                    jaMdtrtinfo.Add("dise_name", inputDisName);
                    jaMdtrtinfo.Add("oprn_oprt_code", frm.oprn_oprt_code);
                    jaMdtrtinfo.Add("oprn_oprt_name", frm.oprn_oprt_name);
                    jaMdtrtinfo.Add("fpsc_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fpsc_no"));
                    jaMdtrtinfo.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    jaMdtrtinfo.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    jaMdtrtinfo.Add("latechb_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));
                    jaMdtrtinfo.Add("geso_val", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.geso_val"));
                    jaMdtrtinfo.Add("fetts", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetts"));
                    jaMdtrtinfo.Add("fetus_cnt", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetus_cnt"));
                    jaMdtrtinfo.Add("pret_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));
                    jaMdtrtinfo.Add("birctrl_matn_date", "");
                    jaMdtrtinfo.Add("dise_type_code", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));
                    jaMdtrtinfo.Add("exp_content", DordaVik.Variables.Global.pat.ExpContent);
                    jaMdtrtinfo.Add("insuplc_admdvs", DordaVik.Variables.Global.pat.insuplc_admdvs);
                    // mdtrtarea_admvs takes Global.inf.areaCode, which GetRegPatInfo and
                    // GetFeeHisInfo may already have replaced.
                    jaMdtrtinfo.Add("mdtrtarea_admvs", DordaVik.Variables.Global.inf.areaCode);

                    // Stored on Global.pat so that later steps reading disCode, disName and
                    // medType see the operator's choice.
                    DordaVik.Variables.Global.pat.disCode = inputDisCode;
                    DordaVik.Variables.Global.pat.disName = inputDisName;
                    DordaVik.Variables.Global.pat.medType = frm.med_type;

                    // The returned diseinfo is the filtered and renumbered list, not the raw HIS
                    // list.
                    joParams.Add("mdtrtinfo", jaMdtrtinfo);


                    joParams.Add("diseinfo", jaFormatDiagnose);
                    regInfo = joParams.ToString();
                    return 0;
                }
                else
                {
                    // Cancel returns plain text while a failed diagnosis fetch returns exception
                    // JSON, so callers must handle both shapes.
                    regInfo = "收费员取消操作！";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                regInfo = "登记界面显示异常：" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 展示登记界面
        /// </summary>
        public int showDischargeRegisterForm(string funNO, JObject joSumFee, JObject joHisRtnInfo, out string outParam)
        {
            // Builds the discharge-registration and settlement inputs for preSettlement. It
            // presets the dialog from Global.pat and filters the diagnoses in joHisRtnInfo by
            // Global.pat.RYorCY. On OK it returns JSON with DischargeRegister (dscginfo and
            // diseinfo), Settlement and errorCode 0.
            outParam = "";
            try
            {
                JArray jaDiagnose = JArray.Parse(JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));

                OutpatientRegistration frm = new OutpatientRegistration();
                // The insurance-type box starts enabled. After all presets, every box that
                // received text is locked, so the operator cannot change a value already known.
                frm.dblkcbxInsuranceType.Enabled = true;
                DataTable dt = (DataTable)frm.dblkcbxInsuranceType.DataSource;
                int insurtyAryIndex = 0;
                for (int n = 0; n < dt.Rows.Count; n++)
                {

                    if (dt.Rows[n]["Code"].ToString() == DordaVik.Variables.Global.pat.insuType)
                    {
                        insurtyAryIndex = n;
                        frm.dblkcbxInsuranceType.Text = dt.Rows[n]["Name"].ToString();
                        frm.insuType = dt.Rows[n]["Code"].ToString();
                    }
                }

                DataTable dtMedclType = (DataTable)frm.dblkcbxMedicalType.DataSource;
                for (int n = 0; n < dtMedclType.Rows.Count; n++)
                {

                    // The medical type is preset from Global.pat.medType, which preSettlement
                    // loads from the registration record before calling here.
                    if (dtMedclType.Rows[n]["Code"].ToString() == DordaVik.Variables.Global.pat.medType)
                    {
                        frm.dblkcbxMedicalType.Text = dtMedclType.Rows[n]["Name"].ToString();
                        frm.med_type = dtMedclType.Rows[n]["Code"].ToString();
                    }
                }
                //判断如果是入院结算，则默认医疗类别为住院
                if (DordaVik.Variables.Global.pat.RYorCY == "1")
                {
                    // When RYorCY is "1", the code "21" row overrides the medical type chosen just
                    // above.
                    DataTable dtMedclTypeRY = (DataTable)frm.dblkcbxMedicalType.DataSource;
                    for (int n = 0; n < dtMedclTypeRY.Rows.Count; n++)
                    {

                        if (dtMedclTypeRY.Rows[n]["Code"].ToString() == "21")
                        {
                            frm.dblkcbxMedicalType.Text = dtMedclTypeRY.Rows[n]["Name"].ToString();
                            frm.med_type = dtMedclTypeRY.Rows[n]["Code"].ToString();
                        }
                    }
                }
                // The settlement way defaults to the row coded "01", and this box is not locked
                // afterwards.
                DataTable dtSetlway = (DataTable)frm.dblkcbxSettelmentWay.DataSource;
                for (int n = 0; n < dtSetlway.Rows.Count; n++)
                {

                    if (dtSetlway.Rows[n]["Code"].ToString() == "01")
                    {
                        frm.dblkcbxSettelmentWay.Text = dtSetlway.Rows[n]["Name"].ToString();
                        frm.psn_setlway = dtSetlway.Rows[n]["Code"].ToString();
                    }
                }
                // The disease is preset from Global.pat.DiseasecCode, which preSettlement fills
                // only when RYorCY is "2" and medType is "26".
                DataTable dtdis = (DataTable)frm.dblkcbxDisease.DataSource;
                for (int n = 0; n < dtdis.Rows.Count; n++)
                {

                    if (dtdis.Rows[n]["Code"].ToString() == DordaVik.Variables.Global.pat.DiseasecCode)
                    {
                        frm.dblkcbxDisease.Text = dtdis.Rows[n]["Name"].ToString();
                        frm.diseCodg = dtdis.Rows[n]["Code"].ToString();
                    }
                }
                // 判断如果本地获取到医疗类别为住院时，显示的时候不能修改住院类别,医保算法的时候重新做判定
                if (frm.dblkcbxInsuranceType.Text != "")
                    frm.dblkcbxInsuranceType.Enabled = false;
                // These checks run after all presets, so a box stays editable only when its preset
                // found no matching row.
                if (frm.dblkcbxMedicalType.Text != "")
                    frm.dblkcbxMedicalType.Enabled = false;
                if (frm.dblkcbxDisease.Text != "")
                    frm.dblkcbxDisease.Enabled = false;

                //出院分类诊断/门诊诊断
                JArray jaFormatDiagnose = new JArray();
                string mainDiaCode = "";
                string mainDiaName = "";
                // The diagnosis filter follows RYorCY: "1" keeps ADD entries, "2" keeps DIS
                // entries, and any other value keeps OPD entries. Unlike showInPatRegisterForm,
                // there is no fallback to another set when the chosen set is empty.
                for (int n = 0; n < jaDiagnose.Count; n++)
                {
                    string diagType = JsonHelper.getDestValue((JObject)jaDiagnose[n], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                    if (DordaVik.Variables.Global.pat.RYorCY == "1")
                    {
                        if (jaDiagnose[n]["diaTypeCode"].ToString() == "ADD")
                        {

                            jaFormatDiagnose.Add(jaDiagnose[n]);
                        }
                    }
                    else if (DordaVik.Variables.Global.pat.RYorCY == "2")
                    {
                        if (jaDiagnose[n]["diaTypeCode"].ToString() == "DIS")
                        {

                            jaFormatDiagnose.Add(jaDiagnose[n]);
                        }
                    }
                    else
                    {
                        if (jaDiagnose[n]["diaTypeCode"].ToString() == "OPD")
                        {
                            jaFormatDiagnose.Add(jaDiagnose[n]);
                        }
                    }

                }

                for (int n = 0; n < jaFormatDiagnose.Count; n++)
                {
                    jaFormatDiagnose[n]["diag_srt_no"] = n + 1;
                    if (jaFormatDiagnose[n]["maindiag_flag"].ToString() == "1")
                    {
                        mainDiaCode = jaFormatDiagnose[n]["diag_code"].ToString();
                        mainDiaName = jaFormatDiagnose[n]["diag_name"].ToString();
                    }
                    // Each kept diagnosis also gets diag_srt_no counted from 1 and mdtrt_id set
                    // from Global.pat.mdtrtID.
                    jaFormatDiagnose[n]["mdtrt_id"] = new JObject();
                    jaFormatDiagnose[n]["mdtrt_id"] = DordaVik.Variables.Global.pat.mdtrtID;
                }

                frm.DtDiagnose = (DataTable)jaFormatDiagnose.ToObject(typeof(DataTable));

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // A blank code or a blank name from the dialog falls back to the HIS discharge
                    // main diagnosis, and each is checked on its own.
                    string inputDisCode = frm.diseCodg;
                    string inputDisName = frm.diseName;
                    if (string.IsNullOrEmpty(frm.diseCodg))
                    {
                        inputDisCode = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code");
                    }
                    if (string.IsNullOrEmpty(frm.diseName))
                    {
                        inputDisName = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name");
                    }
                    //如果是门诊使用门诊慢特病特药购药-勾选医疗类别选择门诊慢
                    if (DordaVik.Variables.Global.pat.RYorCY == "2")
                    {
                        // For RYorCY "2" with medType "26", the disease saved from the
                        // registration record replaces the dialog's choice. For other medical
                        // types under "2", insutype is reset to Global.pat.insuType whatever the
                        // dialog chose.
                        if (DordaVik.Variables.Global.pat.medType == "26")
                        {
                            inputDisCode = DordaVik.Variables.Global.pat.DiseasecCode;
                            inputDisName = DordaVik.Variables.Global.pat.DiseasecName;
                        }
                        else
                        {
                            frm.insuType = DordaVik.Variables.Global.pat.insuType;
                        }
                    }

                    // Discharge data. The ids come from Global.pat, endtime from hisDischargeTime
                    // (set in the "Z6" case of GetRegPatInfo and the "Z5" case of
                    // GetSettlementHisInfo), discharge department and bed from the HIS admission
                    // fields, and dscg_way is fixed at "1".
                    JObject jaMdtrtinfo = new JObject();
                    jaMdtrtinfo.Add("mdtrt_id", DordaVik.Variables.Global.pat.mdtrtID);
                    jaMdtrtinfo.Add("psn_no", DordaVik.Variables.Global.pat.psn_no);
                    jaMdtrtinfo.Add("insutype", frm.insuType);
                    jaMdtrtinfo.Add("endtime", DordaVik.Variables.Global.pat.hisDischargeTime);
                    jaMdtrtinfo.Add("dise_codg", inputDisCode);
                    jaMdtrtinfo.Add("dise_name", inputDisName);
                    jaMdtrtinfo.Add("oprn_oprt_code", frm.oprn_oprt_code);
                    jaMdtrtinfo.Add("oprn_oprt_name", frm.oprn_oprt_name);
                    jaMdtrtinfo.Add("fpsc_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fpsc_no"));
                    jaMdtrtinfo.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    jaMdtrtinfo.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    jaMdtrtinfo.Add("latechb_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));
                    jaMdtrtinfo.Add("geso_val", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.geso_val"));
                    jaMdtrtinfo.Add("fetts", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetts"));
                    jaMdtrtinfo.Add("fetus_cnt", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetus_cnt"));
                    jaMdtrtinfo.Add("pret_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));
                    jaMdtrtinfo.Add("birctrl_matn_date", "");
                    // cop_flag is filled from dise_type_code in the HIS answer.
                    jaMdtrtinfo.Add("cop_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));
                    jaMdtrtinfo.Add("dscg_dept_codg", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    jaMdtrtinfo.Add("dscg_dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    jaMdtrtinfo.Add("dscg_bed", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));
                    jaMdtrtinfo.Add("dscg_way", "1");
                    jaMdtrtinfo.Add("die_date", "");
                    jaMdtrtinfo.Add("exp_content", DordaVik.Variables.Global.pat.ExpContent);
                    jaMdtrtinfo.Add("insuplc_admdvs", DordaVik.Variables.Global.pat.insuplc_admdvs);
                    jaMdtrtinfo.Add("mdtrtarea_admvs", DordaVik.Variables.Global.inf.areaCode);
                    JObject joDishcharge = new JObject();
                    joDishcharge.Add("dscginfo", jaMdtrtinfo);
                    joDishcharge.Add("diseinfo", jaFormatDiagnose);


                    JObject joSettlement = new JObject();
                    joSettlement.Add("psn_no", DordaVik.Variables.Global.pat.psn_no);
                    // chrg_bchno is the HIS admission id as text, the same value uploadFeeToCenter
                    // stamps on every fee row.
                    joSettlement.Add("chrg_bchno", DordaVik.Variables.Global.pat.adm_Dr.ToString());
                    joSettlement.Add("mdtrt_cert_type", DordaVik.Variables.Global.pat.mdtrtcertType);
                    joSettlement.Add("mdtrt_cert_no", DordaVik.Variables.Global.pat.mdtrtcertNO);
                    joSettlement.Add("med_type", DordaVik.Variables.Global.pat.medType);
                    // Amounts are copied as text from the mIS fee summary in joSumFee. dscgTime is
                    // the local clock at the moment the operator confirms.
                    joSettlement.Add("medfee_sumamt", JsonHelper.getDestValue(joSumFee, "data.Sumamt"));
                    joSettlement.Add("psn_setlway", frm.psn_setlway);
                    joSettlement.Add("mdtrt_id", DordaVik.Variables.Global.pat.mdtrtID);
                    joSettlement.Add("acct_used_flag", frm.personAccountUsedFlag);
                    joSettlement.Add("insutype", frm.insuType);
                    joSettlement.Add("invono", "");
                    joSettlement.Add("mid_setl_flag", "0");
                    joSettlement.Add("fulamt_ownpay_amt", JsonHelper.getDestValue(joSumFee, "data.FullOwnPayAmount"));
                    joSettlement.Add("overlmt_selfpay", JsonHelper.getDestValue(joSumFee, "data.OverLimitAmount"));
                    joSettlement.Add("preselfpay_amt", JsonHelper.getDestValue(joSumFee, "data.PreSelfPayAmount"));
                    joSettlement.Add("dscgTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    joSettlement.Add("exp_content", DordaVik.Variables.Global.pat.ExpContent);
                    joSettlement.Add("minpacunt_drug_trac_cnt", DordaVik.Variables.Global.Set.minpacunt_drug_trac_cnt);
                    joSettlement.Add("mcs_trac_cnt", DordaVik.Variables.Global.Set.mcs_trac_cnt);

                    // preSettlement reads the DischargeRegister and Settlement keys back out of
                    // this text.
                    JObject joOut = new JObject();
                    joOut.Add("DischargeRegister", joDishcharge);
                    joOut.Add("Settlement", joSettlement);
                    joOut.Add("errorCode", 0);
                    outParam = joOut.ToString();
                    return 0;
                }
                else
                {
                    // Cancel is reported as plain text with -1.
                    outParam = "收款员取消结算";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                outParam = "showDischargeRegisterForm 异常：" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 展示登记界面
        /// </summary>
        public int showOutPatRegisterForm(out string regInfo)
        {
            /*---------------------------------------获取患者诊断信息---------------------------------------*/
            string outDiagnose;
            // Prepares an outpatient registration and settlement input. Diagnoses come from hIS as
            // in showInPatRegisterForm, but all of them are shown and returned, without ADD/OPD
            // filtering or renumbering. The result has four parts: data (visit), mdtrtinfo (visit
            // diagnosis details), diseinfo and settlement.
            if (hIS.getPatDiagnoses(DordaVik.Variables.Global.pat, out outDiagnose) != 0)
            {
                regInfo = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", outDiagnose).ToString();
                return -1;
            }

            JObject joHisRtnInfo = JObject.Parse(outDiagnose);
            try
            {

                //处理HIS平台传入的诊断
                JArray jaDiagnose = JArray.Parse(JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));

                OutpatientRegistration frm = new OutpatientRegistration();
                DataTable dt = (DataTable)frm.dblkcbxInsuranceType.DataSource;

                for (int n = 0; n < dt.Rows.Count; n++)
                {

                    if (dt.Rows[n]["Code"].ToString() == DordaVik.Variables.Global.pat.insuType)
                    {
                        frm.dblkcbxInsuranceType.Text = dt.Rows[n]["Name"].ToString();
                        frm.insuType = dt.Rows[n]["Code"].ToString();
                    }
                }

                DataTable dtMedclType = (DataTable)frm.dblkcbxMedicalType.DataSource;
                for (int n = 0; n < dtMedclType.Rows.Count; n++)
                {
                    // The default medical type depends on the insurance type: "390" presets code
                    // "110104" and any other type presets "11". The insuType test gives the same
                    // branch on every row.
                    if (DordaVik.Variables.Global.pat.insuType == "390")
                    {
                        if (dtMedclType.Rows[n]["Code"].ToString() == "110104")
                        {
                            frm.dblkcbxMedicalType.Text = dtMedclType.Rows[n]["Name"].ToString();
                            frm.med_type = dtMedclType.Rows[n]["Code"].ToString();
                        }
                    }
                    else
                    {
                        if (dtMedclType.Rows[n]["Code"].ToString() == "11")
                        {
                            frm.dblkcbxMedicalType.Text = dtMedclType.Rows[n]["Name"].ToString();
                            frm.med_type = dtMedclType.Rows[n]["Code"].ToString();
                        }
                    }

                }

                // The settlement way defaults to code "01". This method locks no box, so the
                // operator can change every preset.
                DataTable dtSetlway = (DataTable)frm.dblkcbxSettelmentWay.DataSource;
                for (int n = 0; n < dtSetlway.Rows.Count; n++)
                {

                    if (dtSetlway.Rows[n]["Code"].ToString() == "01")
                    {
                        frm.dblkcbxSettelmentWay.Text = dtSetlway.Rows[n]["Name"].ToString();
                        frm.psn_setlway = dtSetlway.Rows[n]["Code"].ToString();
                    }
                }
                for (int n = 0; n < jaDiagnose.Count; n++)
                {
                    string diagType = JsonHelper.getDestValue((JObject)jaDiagnose[n], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiagnose[n]["diag_type_name"] = new JObject();
                            jaDiagnose[n]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                }
                // The dialog receives all diagnoses, with diag_type_name added for types "1" to
                // "4".
                frm.DtDiagnose = (DataTable)jaDiagnose.ToObject(typeof(DataTable));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string inputDisCode = frm.diseCodg;
                    string inputDisName = frm.diseName;
                    // As in the discharge form, a blank code or name falls back to the HIS
                    // discharge main diagnosis, each on its own.
                    if (string.IsNullOrEmpty(frm.diseCodg))
                    {
                        inputDisCode = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code");
                    }
                    if (string.IsNullOrEmpty(frm.diseName))
                    {
                        inputDisName = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name");
                    }

                    // Visit fields. ipt_otp_no is the numeric adm_Dr, doctor and department come
                    // from the HIS admission fields, and caty is fixed at "72".
                    JObject jaMdtrtinfo = new JObject();
                    string sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    jaMdtrtinfo.Add("psn_no", DordaVik.Variables.Global.pat.psn_no);
                    jaMdtrtinfo.Add("insutype", frm.insuType);
                    jaMdtrtinfo.Add("begntime", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    jaMdtrtinfo.Add("mdtrt_cert_type", DordaVik.Variables.Global.pat.mdtrtcertType);
                    jaMdtrtinfo.Add("mdtrt_cert_no", DordaVik.Variables.Global.pat.mdtrtcertNO);
                    jaMdtrtinfo.Add("ipt_otp_no", DordaVik.Variables.Global.pat.adm_Dr);
                    jaMdtrtinfo.Add("atddr_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.atddr_no"));
                    jaMdtrtinfo.Add("dr_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.chfpdr_name"));
                    jaMdtrtinfo.Add("dept_code", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    jaMdtrtinfo.Add("dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    jaMdtrtinfo.Add("exp_content", DordaVik.Variables.Global.pat.ExpContent);
                    jaMdtrtinfo.Add("caty", "72");
                    // Every diagnosis is marked vali_flag "1" after the dialog has closed, so the
                    // dialog never shows this field.
                    for (int n = 0; n < jaDiagnose.Count; n++)
                    {
                        jaDiagnose[n]["vali_flag"] = new JObject();
                        jaDiagnose[n]["vali_flag"] = "1";
                    }
                    JObject joDiseAdd = new JObject();
                    joDiseAdd.Add("mdtrt_id", DordaVik.Variables.Global.pat.mdtrtID);
                    joDiseAdd.Add("psn_no", DordaVik.Variables.Global.pat.psn_no);
                    // Global.pat.medType is updated from the dialog before the settlement object
                    // reads it, so med_type in both objects is the operator's choice.
                    DordaVik.Variables.Global.pat.medType = frm.med_type;
                    joDiseAdd.Add("med_type", frm.med_type);
                    joDiseAdd.Add("begntime", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    joDiseAdd.Add("main_cond_dscr", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.main_cond_dscr"));
                    joDiseAdd.Add("dise_codg", inputDisCode);
                    joDiseAdd.Add("dise_name", inputDisName);
                    joDiseAdd.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    joDiseAdd.Add("birctrl_matn_date", "");
                    joDiseAdd.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    joDiseAdd.Add("geso_val", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.geso_val"));
                    joDiseAdd.Add("exp_content", "");

                    JObject joSettlement = new JObject();
                    joSettlement.Add("psn_no", DordaVik.Variables.Global.pat.psn_no);
                    joSettlement.Add("mdtrt_cert_type", DordaVik.Variables.Global.pat.mdtrtcertType);
                    joSettlement.Add("mdtrt_cert_no", DordaVik.Variables.Global.pat.mdtrtcertNO);
                    joSettlement.Add("med_type", DordaVik.Variables.Global.pat.medType);
                    // medfee_sumamt stays empty here, unlike the discharge settlement, which takes
                    // it from the fee summary.
                    joSettlement.Add("medfee_sumamt", "");
                    joSettlement.Add("psn_setlway", frm.psn_setlway);
                    joSettlement.Add("mdtrt_id", DordaVik.Variables.Global.pat.mdtrtID);
                    joSettlement.Add("chrg_bchno", DordaVik.Variables.Global.pat.adm_Dr.ToString());
                    joSettlement.Add("acct_used_flag", frm.personAccountUsedFlag);
                    joSettlement.Add("insutype", frm.insuType);
                    joSettlement.Add("pub_hosp_rfom_flag", "");
                    joSettlement.Add("exp_content", DordaVik.Variables.Global.pat.ExpContent);
                    joSettlement.Add("minpacunt_drug_trac_cnt", DordaVik.Variables.Global.Set.minpacunt_drug_trac_cnt);
                    joSettlement.Add("mcs_trac_cnt", DordaVik.Variables.Global.Set.mcs_trac_cnt);

                    // The four parts go under the keys data, mdtrtinfo, diseinfo and settlement.
                    JObject joParams = new JObject();
                    joParams.Add("data", jaMdtrtinfo);
                    joParams.Add("mdtrtinfo", joDiseAdd);
                    joParams.Add("diseinfo", jaDiagnose);
                    joParams.Add("settlement", joSettlement);
                    regInfo = joParams.ToString();
                    return 0;
                }
                else
                {
                    regInfo = "收费员取消操作！";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                regInfo = "登记界面显示异常：" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 上传费用明细
        /// </summary>
        /// <param name="singleCount"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int uploadFee(string funNO, int singleCount, out string outParam)
        {
            // Three stages, each with its own return code so the caller can tell where it stopped:
            // -1 when fetching HIS fees fails, -2 when converting them to insurance codes fails,
            // -3 when uploading fails. outParam is reused across the stages and on failure holds
            // the failing stage's text. On success it is set to a fixed word.
            outParam = "";
            //1 HIS接口-获取费用明细
            if (hIS.getHisFee(DordaVik.Variables.Global.pat, out outParam) != 0)
            {
                return -1;
            }
            //2 将HIS费用明细转换为医保目录
            JObject joHisRtnInfo = JObject.Parse(outParam);
            // The HIS answer is parsed before conversion. There is no try in this method, so
            // malformed text throws to the caller.
            if (mIS.convertHisFeeWithInsuCode(joHisRtnInfo, out outParam) != 0)
            {
                return -2;
            }
            JObject joInsuFee = JObject.Parse(outParam);
            // Only the data array of the converted result is uploaded, and singleCount is passed
            // through as the batch size.
            JArray jaFeedetail = JArray.Parse(JsonHelper.getDestValue(joInsuFee, "data"));
            //3 上传明细到中心
            if (uploadFeeToCenter(funNO, singleCount, jaFeedetail, out outParam) != 0)
            {
                return -3;
            }

            outParam = "成功";
            return 0;
        }
        /// <summary>
        /// 上传费用明细到中心平台
        /// </summary>
        /// <param name="singleCount">循环上传，一次传 singleCount 条</param>
        /// <param name="jaFeeDetail"></param>
        public int uploadFeeToCenter(string funNO, int singleCount, JArray jaFeeDetail, out string outParam)
        {
            // Sends fee rows to the center in batches of at most singleCount. After each accepted
            // batch it stores the batch through mIS.insertFee and applies the center's
            // output.result through mIS.updateFee. Any failure returns -1 at once, and batches
            // already sent stay sent. An empty array sends nothing and returns 0. A singleCount of
            // 0 makes the % operator throw DivideByZeroException, which the catch reports.
            outParam = "";
            try
            {
                string msg;
                JArray jaBatch = new JArray();
                for (int n = 0; n < jaFeeDetail.Count; n++)
                {
                    // Each row is stamped with the admission id and the current medical type from
                    // Global.pat before batching, including rows flagged N. The caller's
                    // jaFeeDetail is changed in place.
                    jaFeeDetail[n]["chrg_bchno"] = DordaVik.Variables.Global.pat.adm_Dr.ToString();
                    jaFeeDetail[n]["med_type"] = DordaVik.Variables.Global.pat.medType;
                    // For example, a cnt of 2 becomes "2.0000" and 1.23456 becomes "1.2346". A row
                    // without cnt, or without validFlag, throws into the catch.
                    jaFeeDetail[n]["cnt"] = Convert.ToDouble(jaFeeDetail[n]["cnt"].ToString()).ToString("f4");//应用侧小数点无限制，上传时处理
                    // Rows flagged "N" are never added to a batch. Such a row still closes a
                    // waiting batch where a batch ends (every singleCount rows, or the last row).
                    // If nothing is waiting, nothing is sent for it.
                    if (jaFeeDetail[n]["validFlag"].ToString() == "N")
                    {
                        if ((n + 1) % singleCount != 0 && n + 1 < jaFeeDetail.Count || jaBatch.Count == 0)
                            continue;
                    }
                    else
                    {
                        jaBatch.Add(jaFeeDetail[n]);
                    }

                    /*----------------控制上传笔数-------------------*/
                    bool bBatchEnd = ((n + 1) % singleCount == 0);
                    // A batch closes at each multiple of singleCount rows or at the last row. With
                    // singleCount 3 and 7 valid rows, the batches are rows 1-3, 4-6 and 7, so the
                    // center is called three times. If row 6 is flagged N, rows 4-5 are still sent
                    // when row 6 is reached.
                    if (bBatchEnd || n + 1 == jaFeeDetail.Count)
                    {
                        JObject joFeeDetail = new JObject();
                        joFeeDetail.Add("feedetail", jaBatch);
                        // The batch goes under feedetail and is wrapped by setCenterInpar for
                        // funNO. The center's answer is checked before anything is stored locally,
                        // so a rejected batch is never inserted.
                        JObject joFeeUp = invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, joFeeDetail.ToString()));
                        if (JsonHelper.parseCenterRtnValue(joFeeUp, out msg) != 0)
                        {
                            outParam = msg;
                            return -1;
                        }
                        // insertFee runs before updateFee, so the rows exist locally when the
                        // center's per-row result is applied. Messages are appended to outParam,
                        // which starts empty.
                        if (mIS.insertFee(jaBatch, out msg) != 0)
                        {
                            outParam += msg;
                            return -1;
                        }
                        if (mIS.updateFee(JArray.Parse(JsonHelper.getDestValue(joFeeUp, "output.result")), out msg) != 0)
                        {
                            outParam += msg;
                            return -1;
                        }

                        // Starts an empty batch for the rows that follow.
                        jaBatch = new JArray();
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception, including a parse error in the center result, returns -1 with a
                // prefixed message.
                outParam = "uploadFee 异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 获取注册病人全局变量的值
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetRegPatInfo(string businessType, JObject joInparam, out DordaVik.Variables.Patients pat)
        {
            // Builds a new Patients value for registration-type business codes. "Z2" reads the
            // card-selection result under params[0].patientInfo, "Z2C" and "Z6C" read ids for the
            // registered visit, "Z6" reads only the discharge time, and the M codes, "Z0" and
            // unknown codes set nothing. Fields not read keep their Patients defaults. Exceptions
            // are logged rather than thrown, so pat may be only partly filled.
            pat = new DordaVik.Variables.Patients();
            try
            {
                switch (businessType)
                {
                    case "M2":
                        break;
                    case "M2C":
                        break;
                    case "Z0":
                        break;
                    case "Z2":
                        //个人信息
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_no");
                        pat.insuType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insutype");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insuplc_admdvs");
                        pat.mdtrtcertType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.mdtrt_cert_type");
                        pat.mdtrtcertNO = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.mdtrt_cert_no");
                        pat.name = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_name");
                        pat.psn_type = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.psn_type");
                        pat.certType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_cert_type");
                        pat.certNO = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.certno");
                        pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                        // The card serial is read from cardinfo, outside selectedInsuInfo.
                        pat.card.SN = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.cardinfo.card_sn");

                        break;
                    case "Z2C":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "params[0].psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "params[0].mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                    // Convert.ToDateTime parses with the current culture, and the value is then
                    // written in the yyyy-MM-dd HH:mm:ss form that the discharge request sends as
                    // endtime.
                    case "Z6":
                        //出院时间
                        pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case "Z6C":
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                }
                // The area check reads Global.pat rather than the local pat being built, and
                // compares its first four characters with those of Global.inf.areaCode. When they
                // differ, areaCode is replaced by a fixed value that later requests send as
                // mdtrtarea_admvs, and it stays replaced for later calls. A value shorter than
                // four characters throws and ends in the log.
                if (DordaVik.Variables.Global.pat.insuplc_admdvs != "")
                {
                    if (DordaVik.Variables.Global.pat.insuplc_admdvs.Substring(0, 4) != DordaVik.Variables.Global.inf.areaCode.Substring(0, 4))
                    {
                        //mdtrtarea_admvs
                        DordaVik.Variables.Global.inf.areaCode = "419900";
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry records the business code, the compressed input and the error. The
                // caller learns of the failure only through pat's contents.
                DordaVik.Variables.Global.writeLog("GetRegPatInfo(" + businessType + ")", JsonHelper.Compress(joInparam), "PAT结构体设置异常：" + ex.Message);
            }
        }
        /// <summary>
        /// 获取注册病人全局变量的值
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetFeeHisInfo(string businessType, JObject joInparam, out DordaVik.Variables.Patients pat)
        {
            // Same pattern as GetRegPatInfo for fee-upload business codes. "Z3" and "Z3C" read the
            // admission and visit ids and the insured area from insuAdmObj; "Z3" also reads the
            // name and bill id and clears recordID. The M3 codes set nothing.
            pat = new DordaVik.Variables.Patients();
            try
            {
                switch (businessType)
                {
                    case "M3":
                        break;
                    case "M3C":
                        break;
                    case "Z3":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                        pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                        pat.recordID = "";
                        break;
                    case "Z3C":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                }
                // Same area test as in GetRegPatInfo, with a different fixed replacement value.
                if (DordaVik.Variables.Global.pat.insuplc_admdvs != "")
                {
                    if (DordaVik.Variables.Global.pat.insuplc_admdvs.Substring(0, 4) != DordaVik.Variables.Global.inf.areaCode.Substring(0, 4))
                    {
                        //mdtrtarea_admvs
                        DordaVik.Variables.Global.inf.areaCode = "369900";
                    }
                }
            }
            catch (Exception ex)
            {
                DordaVik.Variables.Global.writeLog("GetFeeHisInfo(" + businessType + ")", JsonHelper.Compress(joInparam), "PAT结构体设置异常：" + ex.Message);
            }
        }
        /// <summary>
        /// 获取注册病人全局变量的值
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetSettlementHisInfo(string businessType, JObject joInparam, out DordaVik.Variables.Patients pat)
        {
            // Fills Patients for settlement business codes. Unlike the two methods above it has no
            // try, so int.Parse on a missing or non-numeric admID throws to the caller. It also
            // makes no area-code change.
            pat = new DordaVik.Variables.Patients();
            switch (businessType)
            {
                case "M4":
                    break;
                case "M4C":
                    break;
                case "M5":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    // For "M5" the global insured area is cleared, while the returned pat gets no
                    // area at all.
                    DordaVik.Variables.Global.pat.insuplc_admdvs = "";
                    break;
                case "M5C":
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "Z4":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "Z4C":
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                // "Z5" is the only settlement code here that also carries a discharge time.
                case "Z5":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    //出院时间
                    pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");                    
                    break;
                // For "Z5C" the settlement id is copied to SettID_HISJSB as well, so both fields
                // hold the same value.
                case "Z5C":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.SettID_HISJSB = pat.settlID;
                    break;
            }
        }
        /// <summary>
        /// 下载医保中心目录
        /// </summary>
        /// <returns></returns>
        public JObject DownloadDirectory(string funNO, string inParam)
        {

            // Downloads a catalogue through cBus, saves it locally, unzips it into a Download
            // folder under the current directory, and returns the save result with filePath
            // pointing at the extracted item. Every failure returns exception JSON with code -100.
            // The finally block logs the input and whatever joOut holds on every path.
            string msg = "";
            string filename = "";
            JObject joOut = new JObject();
            try
            {
                JObject joCenterRtn = cBus.DownDirecotry(funNO, inParam);

                if (JsonHelper.parseCenterRtnValue(joCenterRtn, out msg) != 0)
                {
                    joOut = JsonHelper.setExceptionJson(-100, "下载异常", msg);
                    return joOut;
                }
                //获取目录文件名
                string strFileName = JsonHelper.getDestValue(joCenterRtn, "output.filename");
                //把目录文件存储在本机
                JObject joOutSave = cBus.SaveFile(joCenterRtn);
                // The save result is checked with parseIrisRtnValue, while the center response
                // above is checked with parseCenterRtnValue.
                if (JsonHelper.parseIrisRtnValue(joOutSave, out msg) != 0)
                {
                    joOut = JsonHelper.setExceptionJson(-100, "保存文件异常", msg);
                    return joOut;
                }
                //把目录文件解压
                string strZipPath = joOutSave["filePath"].ToString();
                // Environment.CurrentDirectory is the process working directory, which can differ
                // from the curEvt.path used for the INI file.
                string strExtractPath = System.Environment.CurrentDirectory + "\\Download";
                // The extracted name is the archive name minus its last four characters, so
                // "catalog.zip" gives "catalog". A name shorter than four characters throws and
                // ends in the catch.
                string strXmlPath = strExtractPath + "\\" + strFileName.Substring(0, strFileName.Length - 4);
                if (tools.ExtractFile(strZipPath, strExtractPath, out msg) != 0)
                {
                    joOut = JsonHelper.setExceptionJson(-100, "提取文件", msg);
                    return joOut;
                }
                // The returned object is a copy of the save result with only filePath replaced, so
                // joOutSave keeps the zip path.
                joOut = (JObject)joOutSave.DeepClone();
                joOut["filePath"] = strXmlPath;
                return joOut;
            }
            catch (Exception)
            {
                // The exception itself is dropped; the message is whatever msg last held, which
                // may be empty.
                joOut = JsonHelper.setExceptionJson(-100, "下载中心目录", msg);
                return joOut;
            }
            finally
            {
                DordaVik.Variables.Global.writeLog("HisMainBusiness.DownloadDirectory", inParam, joOut.ToString());
            }
        }
        public string downDictionary(string funNO, string inParam)
        {
            // Passes inParam to the center unchanged, without setCenterInpar, and returns the raw
            // response as text with no status check.
            return invoker.invokeCenterService(funNO, inParam).ToString();
        }

        /// <summary>
        /// 显示结算界面
        /// </summary>
        /// <param name="joSettlement"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int showSettlementForm(JObject joSettlement, out string outParam)
        {
            outParam = "";

            try
            {
                // Shows the settlement summary. OK returns 0 with outParam left empty; any other
                // way of closing returns -1.
                SettlementInfo frm = new SettlementInfo(joSettlement);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    return 0;
                }
                else
                {
                    outParam = "收款员取消";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                outParam = "showSettlementForm 异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 出院预结算服务
        /// </summary>
        /// <returns></returns>
        public int preSettlement_OutPat(JObject joSettlement, out string outParam)
        {
            // Runs the following sequence. Center service 2206 is called with joSettlement under
            // data, HIS receives the pre-settlement with the center's setlinfo, the center answer
            // is converted to local codes, setlinfo passes a consistency check through
            // hIS.sumInsuRtnSettlInfo, and the summary dialog is shown. Each step must succeed
            // before the next, and the first failure returns -1 with its message. There is no try,
            // so a parse error throws to the caller.
            outParam = "";
            /*------------------------------发送出院预结算------------------------------------*/
            JObject joparams = new JObject();
            joparams.Add("data", joSettlement);
            JObject out2206 = invoker.invokeCenterService("2206", JsonHelper.setCenterInpar("2206", joparams));
            if (JsonHelper.parseCenterRtnValue(out2206, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return -1;
            }
            /*----------------------------基金、基金信息同步HIS--------------------------------*/
            JObject joCenterSetlinfo = JObject.Parse(JsonHelper.getDestValue(out2206, "output.setlinfo"));
            // setlinfo is parsed into its own object, so HIS receives a copy and out2206 itself is
            // passed unchanged to the conversion step.
            if (hIS.preSettlement(joSettlement, joCenterSetlinfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", outParam).ToString();
                return -1;
            }
            /*--------------------------结算信息转换HIS-------------------------------*/
            if (mIS.convertSettlementWithInsuCode(out2206, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息转换", outParam).ToString();
                return -1;
            }
            /*-------------------------勾稽关系检验和展示-----------------------------------*/
            JObject joOutShow = new JObject();
            string errMsg = "";
            // The check reparses setlinfo from out2206 and reports through joOutShow and errMsg,
            // not through outParam.
            if (hIS.sumInsuRtnSettlInfo(JObject.Parse(JsonHelper.getDestValue(out2206, "output.setlinfo")), out joOutShow, out errMsg) != 0)
            {
                outParam = "勾稽关系不符合标准，请联系管理员！" + errMsg;
                return -1;
            }

            // outParam still holds the conversion result here, because the consistency check
            // writes only to joOutShow and errMsg. Placing another call that writes outParam
            // between them would break this parse.
            JObject joSettlInfo = JObject.Parse(outParam);
            if (showSettlementForm(joSettlInfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                return -1;
            }

            // On success outParam is empty, because showSettlementForm leaves it empty on OK.
            return 0;
        }


        /// <summary>
        /// 预结算
        /// </summary>
        /// <returns></returns>
        public int preSettlement(string funNO, out JObject joSettlement, out string outParam)
        {
            // Discharge pre-settlement, in this order: fee summary from mIS, registration record,
            // HIS diagnoses, the discharge dialog, center service 2402 with the discharge
            // registration, center service funNO with the settlement part, an extra HIS update
            // when funNO is "2303", code conversion, and the summary dialog. joSettlement receives
            // the dialog's JSON only when every step succeeds. Otherwise it stays an empty object
            // and outParam holds the message, which is exception JSON in most cases.
            joSettlement = new JObject();
            outParam = "";
            //1 获取医保费用各项汇总金额
            string hisRtnInfo;
            if (mIS.getSumFee(out hisRtnInfo) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "获取医保费用各项汇总金额", hisRtnInfo).ToString();
                return -1;
            }
            JObject joSumFee = JObject.Parse(hisRtnInfo);

            // Sumamt is compared as text: only an empty value or exactly "0" stops here, with a
            // message asking the operator to upload fees first.
            if (JsonHelper.getDestValue(joSumFee, "data.Sumamt") == "" || JsonHelper.getDestValue(joSumFee, "data.Sumamt") == "0")
            {
                outParam = "请先右击选择【医保费用上传】！";
                return -1;
            }

            //2.1 获取医保登记信息
            int type;
            // The registration query type is 3 for funNO "2206" and 1 for any other service
            // number.
            if (funNO == "2206")
                type = 3;
            else
                type = 1;
            if (mIS.queryRegisterInfo(type, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "查询患者云平台登记信息", outParam).ToString();
                return -1;
            }
            JObject joRegInfo = JObject.Parse(outParam);
            // The registration record overrides medical type, insurance type and the certificate
            // fields in Global.pat. The certificate type and number also serve as the medical
            // certificate, and psn_type is set to the insurance type. The unqualified pat here is
            // Global.pat, through the static using.
            DordaVik.Variables.Global.pat.medType = JsonHelper.getDestValue(joRegInfo, "data.MedicalType");
            DordaVik.Variables.Global.pat.insuType = JsonHelper.getDestValue(joRegInfo, "data.InsuType");
            pat.mdtrtcertType = JsonHelper.getDestValue(joRegInfo, "data.CertificateType");
            pat.mdtrtcertNO = JsonHelper.getDestValue(joRegInfo, "data.CertificateNO");
            pat.certType = JsonHelper.getDestValue(joRegInfo, "data.CertificateType");
            pat.certNO = JsonHelper.getDestValue(joRegInfo, "data.CertificateNO");
            pat.insuplc_admdvs = JsonHelper.getDestValue(joRegInfo, "data.InsuranceAreaCode");
            pat.psn_type = DordaVik.Variables.Global.pat.insuType;
            // The special disease is loaded only for RYorCY "2" with medType "26";
            // showDischargeRegisterForm uses it for the disease preset and to override dise_codg.
            if (pat.RYorCY == "2" && pat.medType == "26")
            {
                pat.DiseasecCode = JsonHelper.getDestValue(joRegInfo, "data.DiseasecCode");
                pat.DiseasecName = JsonHelper.getDestValue(joRegInfo, "data.DiseasecName");
            }
            //2.2 获取患者诊断信息
            string hisDiag;
            // Diagnoses are fetched for Global.pat after the registration update above.
            if (hIS.getPatDiagnoses(DordaVik.Variables.Global.pat, out hisDiag) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", hisDiag).ToString();
                return -1;
            }
            JObject joHisRtnInfo = JObject.Parse(hisDiag);

            //3 展示出院预结算信息
            if (showDischargeRegisterForm(funNO, joSumFee, joHisRtnInfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "展示出院预结算界面", outParam).ToString();
                return -1;
            }

            // The dialog output is split into its Settlement and DischargeRegister parts, and both
            // must parse or the exception reaches the caller.
            JObject joInput = JObject.Parse(outParam);
            JObject joSettlementPre = JObject.Parse(JsonHelper.getDestValue(joInput, "Settlement"));
            JObject joDischargeRegister = JObject.Parse(JsonHelper.getDestValue(joInput, "DischargeRegister"));

            /*------------------------------------发送出院登记---------------------------------*/
            JObject out2402 = invoker.invokeCenterService("2402", JsonHelper.setCenterInpar("2402", joDischargeRegister));
            // The center must accept the discharge registration before the settlement call. If it
            // rejects it, no settlement is sent.
            if (JsonHelper.parseCenterRtnValue(out2402, out string errorMsg) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "预结算失败：出院登记失败", errorMsg).ToString();
                return -1;
            }

            //3 预结算信息发送中心
            JObject joParams = new JObject();
            joParams.Add("data", joSettlementPre);

            // funNO selects the center service and is also passed to setCenterInpar.
            JObject joPreSetlInfo = invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, joParams));
            if (JsonHelper.parseCenterRtnValue(joPreSetlInfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return -1;
            }
            
            /*------------出院结算信息同步HIS----------------------*/
            //生育需要调用两次此接口
            if (funNO == "2303")
            {
                // For funNO "2303" only, the center's setlinfo is sent back to HIS together with
                // the admission, record and bill ids from Global.pat.
                JObject joCenterSetlinfo = JObject.Parse(JsonHelper.getDestValue(joPreSetlInfo, "output.setlinfo"));
                JObject jsSetlinfo = new JObject();
                jsSetlinfo.Add("admID", DordaVik.Variables.Global.pat.adm_Dr);
                jsSetlinfo.Add("recordID", DordaVik.Variables.Global.pat.recordID);
                jsSetlinfo.Add("billID", DordaVik.Variables.Global.pat.billID);
                if (hIS.preSettlementInfo(jsSetlinfo, joCenterSetlinfo, out outParam) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                    return -1;
                }
            }

            // Conversion and display follow the same order as in preSettlement_OutPat; the
            // conversion output is parsed before the dialog is shown.
            if (mIS.convertSettlementWithInsuCode(joPreSetlInfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息转换", outParam).ToString();
                return -1;
            }
            JObject joSettlInfo = JObject.Parse(outParam);
            if (showSettlementForm(joSettlInfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                return -1;
            }

            // The caller receives a copy of the whole dialog object (DischargeRegister,
            // Settlement, errorCode), not the center's answer.
            joSettlement = (JObject)joInput.DeepClone();

            return 0;

        }

        /// <summary>
        /// 预结算信息返回前端
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int returnToFrontEndAfterSettlement(JObject joCenterRtn, JObject joHisServieRtn, out string outParam)
        {
            outParam = "";
            try
            {
                // Expects the HIS answer to hold an object under result, and adds setl_id from the
                // center's setlinfo to it. If result already has setl_id, Add throws and -1 is
                // returned.
                JObject joHisZhzfRtn = JObject.Parse(JsonHelper.getDestValue(joHisServieRtn, "result"));
                joHisZhzfRtn.Add("setl_id", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.setl_id"));

                // The center answer is cloned so the caller's joCenterRtn stays unchanged; the
                // output is that clone with a hisInsuInfo member added.
                JObject joCenterRtnClone = (JObject)joCenterRtn.DeepClone();
                joCenterRtnClone.Add("hisInsuInfo", joHisZhzfRtn);

                outParam = joCenterRtnClone.ToString();

                return 0;
            }
            catch (Exception ex)
            {
                outParam = "returnToFrontEndAfterSettlement：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 插入患者该次就诊参保信息
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int insertPatCurInsuInfo(string patInfo, out string outparam)
        {
            // The raw patInfo is logged before parsing, so even malformed input appears in the
            // log.
            DordaVik.Variables.Global.writeLog("insertPatCurInsuInfo " + patInfo);
            outparam = "";
            try
            {
                // Reads the shape produced by showPatInfo: output.baseinfo, selectedInsuInfo and
                // selectedIdInfo, each parsed into its own object. A parse failure returns -1
                // through the catch.
                JObject joPatInfo = JObject.Parse(patInfo);
                JObject joBaseInfo = JObject.Parse(JsonHelper.getDestValue(joPatInfo, "output.baseinfo"));
                JObject joSelectedInsuInfo = JObject.Parse(JsonHelper.getDestValue(joPatInfo, "selectedInsuInfo"));
                JObject joSelectedIdInfo = JObject.Parse(JsonHelper.getDestValue(joPatInfo, "selectedIdInfo"));

                // On failure, mIS writes its own message into outparam, which is passed on as it
                // is.
                if (mIS.insertPatCurInsuInfo(joBaseInfo, joSelectedInsuInfo, joSelectedIdInfo, out outparam) != 0)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "插入患者该次就诊参保信息失败：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 获取特殊接口配置
        /// </summary>
        public void getLocalConfingue()
        {
            //获取配置
            string strIniFilePath = DordaVik.Variables.Global.curEvt.path + "\\INSUConfigure.ini";
            Ini.IniFile iniFile = new Ini.IniFile(strIniFilePath);
            // The analysis switch is on only when the key's value is exactly "1"; any other value
            // turns it off.
            DordaVik.Variables.Global.curEvt.ext.isOpenAnalysis = iniFile.IniReadValue("PreAndInProcessAnalysis", "isOpenAnalysis") == "1";
        }

        /// <summary>
        /// 事前事中分析
        /// </summary>
        /// <param name="trig_scen"></param>
        /// <returns></returns>
        public int PreAnalysis(string trig_scen, string inparam, out string outparam)
        {
            // Runs the PreAndInProcessAnalysis check. It gets the patient data, builds the center
            // input, calls center service 3101 or 3102 and shows any returned warnings. If the
            // operator confirms with OK, it sends the warnings back. It returns 0 when there is
            // nothing to show or the feedback succeeds, and -1 otherwise with the reason in
            // outparam.
            outparam = "";
            try
            {
                //获取入参
                if (trig_scen == "100")
                {
                    //前端传入
                    outparam = inparam;
                }
                else
                {
                    // For trig_scen "100" the front end supplies the input; every other scene
                    // fetches it from hIS, and a failure there returns hIS's text as it is.
                    if (hIS.PreAnalysis(out outparam) != 0)
                    {
                        return -1;
                    }
                }
                // The analysis object is built from the input text. Get3101Inpar receives
                // Global.pat, which is read only after setPatientByHisBaseInfo has run.
                PreAndInProcessAnalysis preAndInProcessAnalysis = new PreAndInProcessAnalysis(outparam);
                if (preAndInProcessAnalysis.setPatientByHisBaseInfo(out outparam) != 0)
                {
                    return -1;
                }

                JObject joInputCenter = preAndInProcessAnalysis.Get3101Inpar(trig_scen, DordaVik.Variables.Global.pat);

                JObject joOutDictionaryPrompts = new JObject();

                //中心接口入参
                if (trig_scen == "1" || trig_scen == "2" || trig_scen == "3" || trig_scen == "4" || trig_scen == "5")
                {
                    // Scenes "1" to "5" use service 3101, and every other scene, including "100",
                    // uses 3102. Both services receive the same input.
                    joOutDictionaryPrompts = invoker.invokeCenterService("3101", JsonHelper.setCenterInpar("3101", joInputCenter));
                }
                else
                {
                    joOutDictionaryPrompts = invoker.invokeCenterService("3102", JsonHelper.setCenterInpar("3102", joInputCenter));
                }

                if (JsonHelper.parseCenterRtnValue(joOutDictionaryPrompts, out outparam) != 0)
                {
                    return -1;
                }
                // Besides the status check, an output.type of "error" counts as failure, and
                // output.message is returned.
                if (JsonHelper.getDestValue(joOutDictionaryPrompts, "output.type") == "error")
                {
                    outparam = JsonHelper.getDestValue(joOutDictionaryPrompts, "output.message");
                    return -1;
                }
                //如果result节点为空，则不弹出窗口
                if (JsonHelper.getDestValue(joOutDictionaryPrompts, "output.result") == "")
                {
                    return 0;
                }
                // An empty output.result text skips the dialog, and so does a parsed array with no
                // items.
                JArray jaWarns = JArray.Parse(JsonHelper.getDestValue(joOutDictionaryPrompts, "output.result"));
                if (jaWarns.HasValues)
                {
                    // After OK, frm.jaWarns holds the warnings the dialog returns, and they are
                    // sent back with warnType 1.
                    PreAndInProcessAnalysisForm frm = new PreAndInProcessAnalysisForm(joOutDictionaryPrompts);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        //准备回执预警信息
                        JObject joInputCenter2 = new JObject();
                        JObject joData = new JObject();
                        joData.Add("warnType", 1);
                        joData.Add("warns", frm.jaWarns);
                        joInputCenter2.Add("data", joData);
                        //发送回执信息
                        joOutDictionaryPrompts = invoker.invokeCenterService(TradeEnum.PreAnalysisFeedback, joInputCenter2);
                        // The feedback goes to invokeCenterService under
                        // TradeEnum.PreAnalysisFeedback with joInputCenter2 passed directly,
                        // without setCenterInpar. Its answer is checked the same two ways as the
                        // first call.
                        if (JsonHelper.parseCenterRtnValue(joOutDictionaryPrompts, out outparam) != 0)
                        {
                            return -1;
                        }
                        if (JsonHelper.getDestValue(joOutDictionaryPrompts, "output.type") == "error")
                        {
                            outparam = JsonHelper.getDestValue(joOutDictionaryPrompts, "output.message");
                            return -1;
                        }

                        return 0;
                    }
                    else
                    {
                        // Closing the warning dialog without OK stops the operation with -1.
                        outparam = "事前事中审核不通过，操作员取消!";
                        return -1;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is returned, with no prefix.
                outparam = ex.Message;
                return -1;
            }
        }
    }
}
