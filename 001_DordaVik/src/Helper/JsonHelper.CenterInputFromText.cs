/*
 * Builds the JSON request envelope for one transaction, wrapping the caller's input payload with
 * header fields read from the shared Global state. It also writes back into that state: a new
 * message id goes into Global.curEvt, and default area codes go into Global.inf and Global.pat, so
 * later readers of those fields see the values used here.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DordaVik.Variables;
using System;


namespace DordaVik.Helper
{
    partial class JsonHelper
    {

        public static string setCenterInpar(string infno, string input)
        {
            dynamic selfinput = new JObject();
            selfinput.infno = infno;
            // The message id is the hospital number followed by an 18-digit timestamp in
            // yyyyMMddHHmmssffff form.
            Global.curEvt.msgid = Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");//报文id
            selfinput.msgid = Global.curEvt.msgid;
            // This default is stored in Global.inf, so it lasts beyond this call; a null value is
            // not caught by this check.
            if (Global.inf.areaCode == "")
            {
                Global.inf.areaCode = "420104";
            }

            // An empty insured area for the patient falls back to the institution's area code.
            if (Global.pat.insuplc_admdvs == "") {

                Global.pat.insuplc_admdvs = Global.inf.areaCode;
            }
            selfinput.insuplc_admdvs = Global.pat.insuplc_admdvs;
            // hospitalDr 18 and 20 get fixed treatment-area codes, and any other value uses
            // areaCode; the value is written to both the envelope and Global.pat.
            if (Global.inf.hospitalDr.ToString() == "18")
            {
                selfinput.mdtrtarea_admvs = "420104";
                Global.pat.mdtrtarea_admvs = "420104";
            }
            else if (Global.inf.hospitalDr.ToString() == "20")
            {
                selfinput.mdtrtarea_admvs = "420111";
                Global.pat.mdtrtarea_admvs = "420111";
            }
            else
            {
                selfinput.mdtrtarea_admvs = Global.inf.areaCode;
                Global.pat.mdtrtarea_admvs = Global.inf.areaCode;
            }
            selfinput.recer_sys_code = "1";//经办人所在系统节点编码
            selfinput.dev_no = Global.curEvt.mac;//设备序列号
            selfinput.dev_safe_info = Global.inf.dev_safe_info;//设备安全信息
            selfinput.cainfo = Global.inf.cainfo;//医保统一认证 CA 协议相关信息
           
            if (Global.inf.hospitalDr.ToString() == "18")
            {
                selfinput.cainfo = "<CAINFO_HOSPITAL_18>";

            }

            // hospitalDr 20 with any interfaceDr other than 43 or 14 keeps Global.inf.cainfo.
            if (Global.inf.hospitalDr.ToString() == "20")
            {
                if (Global.inf.interfaceDr == 43)
                {
                    selfinput.cainfo = "<CAINFO_HOSPITAL_20_INTERFACE_43>";

                }
                if (Global.inf.interfaceDr == 14)
                {
                    selfinput.cainfo = "<CAINFO_HOSPITAL_20_INTERFACE_14>";

                }

            }
            selfinput.signtype = "SM3"; //签名算法标志
            selfinput.infver = "V2.0"; //报文接口版本号
            selfinput.opter_type = "1"; //操作员类型
            selfinput.opter = Global.user.ID;//操作员ID
            selfinput.opter_name = Global.user.name;//操作员姓名
            selfinput.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//接口交易时间
            selfinput.fixmedins_code = Global.inf.hospitalNO;//定点医药机构编码
            selfinput.fixmedins_name = Global.inf.hospitalName;//定点医药机构名称
            selfinput.sign_no = Global.curEvt.signno; //签到流水号
            if (input != "")
            {
                // Transactions 1608 and 1618 send input as a raw string, not as a parsed object.
                if (infno == "1608" || infno == "1618")
                {
                    selfinput.input = input;
                } else {
                    // Input that is not a JSON object throws here, whether it is an array or
                    // invalid text.
                    var obj = (JObject)JsonConvert.DeserializeObject(input);
                    selfinput.Add("input", JObject.FromObject(obj));
                }
             
            }
            else
            {
                // Empty input still sends the key, with an empty string as its value.
                selfinput.Add("input", "");
            }
            return selfinput.ToString();
        }

    }
}
