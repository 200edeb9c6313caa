/*
 * Builds the JSON request text for a center interface call from shared Global state, nesting the
 * caller's JSON under "input". It also writes a new message id into Global.curEvt and the chosen
 * area code into Global.pat.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;

namespace DordaVik.Helper
{
    partial class JsonHelper
    {

        public static string setCenterInpar_plain(string infno,string input)
        {
            dynamic dycinput = new JObject();
            dycinput.infno = infno;
            // The message id is the hospital number followed by an 18-digit timestamp down to
            // ten-thousandths of a second. The same value goes into both Global.curEvt and the
            // request.
            Global.curEvt.msgid = Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            dycinput.msgid = Global.curEvt.msgid;

            //判断是指定机构，则使用‘420104’
            if (Global.inf.hospitalDr.ToString() == "18")
            {
                dycinput.mdtrtarea_admvs = "420104";
                Global.pat.mdtrtarea_admvs = "420104";
            }
            else if(Global.inf.hospitalDr.ToString() == "")
            {
                dycinput.mdtrtarea_admvs = "420104";
                Global.pat.mdtrtarea_admvs = "420104";
            }
            else
            {
                dycinput.mdtrtarea_admvs = "420100";
                Global.pat.mdtrtarea_admvs = "420100";
            }
           
            dycinput.insuplc_admdvs = Global.pat.insuplc_admdvs;
            dycinput.recer_sys_code = Global.inf.recivedSystem;
            dycinput.dev_safe_info = Global.inf.dev_safe_info;
            dycinput.cainfo = Global.inf.cainfo;

            // The configured cainfo is replaced for hospitalDr "18", and for "20" only when
            // interfaceDr is 43 or 14.
            if (Global.inf.hospitalDr.ToString() == "18")
            {
                dycinput.cainfo = "CAINFO_PLACEHOLDER_A";
            }

            if (Global.inf.hospitalDr.ToString() == "20")
            {
                
                if (Global.inf.interfaceDr == 43)
                {
                    dycinput.cainfo = "CAINFO_PLACEHOLDER_B";
                }
                if (Global.inf.interfaceDr == 14)
                {
                    dycinput.cainfo = "CAINFO_PLACEHOLDER_C";
                }
            }
            dycinput.signtype = Global.inf.signatureType;
            
            dycinput.infver = Global.inf.version;
            dycinput.opter_type = Global.user.type;
            dycinput.opter = Global.user.ID;
            dycinput.opter_name = Global.user.name;
            dycinput.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            dycinput.fixmedins_code = Global.inf.hospitalNO;
            dycinput.fixmedins_name = Global.inf.hospitalName;
            dycinput.sign_no = Global.curEvt.signno;
            
            // The input text must parse to a JSON object, because the cast throws for an array or
            // scalar.
            JObject joInput = (JObject)JsonConvert.DeserializeObject(input);
            dycinput.Add("input", JObject.FromObject(joInput));

            return dycinput.ToString();
        }
    }
}
