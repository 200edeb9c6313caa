/*
 * Builds the JSON request text for one interface call. It fills header fields from shared
 * hospital, patient, user and event state, then nests the caller's payload under "input". It also
 * writes back to that shared state: a new message id on the current event, a defaulted insured
 * area, and the treatment area on the patient record. Those globals must be set before calling.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Variables;
using System;


namespace DordaVik.Helper
{
    partial class JsonHelper
    {
        public static string setCenterInpar(string infno, JObject joInput)
        {
            #region 加载基础数据

            dynamic joCenterInput = new JObject();
            joCenterInput.infno = infno;
            // The id is the hospital number followed by an 18-digit timestamp down to
            // ten-thousandths of a second, so two calls within the same tick produce the same id.
            Global.curEvt.msgid = Global.inf.hospitalNO+DateTime.Now.ToString("yyyyMMddHHmmssffff");
            joCenterInput.msgid = Global.curEvt.msgid;
            // Only an empty string falls back to the configured area code; the fallback is saved
            // on the patient, so later calls reuse it.
            if (Global.pat.insuplc_admdvs == "")
            {
                Global.pat.insuplc_admdvs = Global.inf.areaCode;
            }
            joCenterInput.insuplc_admdvs = Global.pat.insuplc_admdvs;
            joCenterInput.mdtrtarea_admvs = Global.inf.areaCode;  //就诊地医保区划
            // These branches always replace the value set just above, and copy the chosen area
            // onto the patient record as well.
            if (Global.inf.hospitalDr.ToString() == "18")
            {
                joCenterInput.mdtrtarea_admvs = "420104";
                Global.pat.mdtrtarea_admvs = "420104";
            }
            else if (Global.inf.hospitalDr.ToString() == "20")
            {
                joCenterInput.mdtrtarea_admvs = "420111";
                Global.pat.mdtrtarea_admvs = "420111";
            }
            else
            {
                joCenterInput.mdtrtarea_admvs = Global.inf.areaCode;
                Global.pat.mdtrtarea_admvs = Global.inf.areaCode;
            }
            joCenterInput.recer_sys_code = "1";
            joCenterInput.dev_no = Global.curEvt.mac;
            joCenterInput.dev_safe_info = Global.inf.dev_safe_info;
            joCenterInput.cainfo = Global.inf.cainfo;
            // For hospital 20, an interface other than 43 or 14 keeps the configured cainfo.
            if (Global.inf.hospitalDr.ToString() == "18")
            {
                joCenterInput.cainfo = "YOUR_CAINFO_HOSPITAL_18";
            }
            if (Global.inf.hospitalDr.ToString() == "20")
            {
                if (Global.inf.interfaceDr == 43)
                {
                    joCenterInput.cainfo = "YOUR_CAINFO_HOSPITAL_20_INTERFACE_43";
                }
                if (Global.inf.interfaceDr == 14)
                {
                    joCenterInput.cainfo = "YOUR_CAINFO_HOSPITAL_20_INTERFACE_14";
                }
            }
            joCenterInput.signtype = "SM3";
            joCenterInput.infver = "V2.0";
            joCenterInput.opter_type = "1";
            joCenterInput.opter = Global.user.ID;
            joCenterInput.opter_name = Global.user.name;
            joCenterInput.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            joCenterInput.fixmedins_code = Global.inf.hospitalNO;
            joCenterInput.fixmedins_name = Global.inf.hospitalName;
            joCenterInput.sign_no = Global.curEvt.signno;
            #endregion
            #region 报文组装
            // The payload is added after all header fields.
            joCenterInput.Add("input", JObject.FromObject(joInput));
            #endregion
            return joCenterInput.ToString();
        }
    }
}
