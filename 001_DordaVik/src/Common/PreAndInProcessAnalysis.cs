/*
 * Holds one parsed HIS JSON document and reads its result object twice: setPatientByHisBaseInfo
 * copies six patient fields into Global.pat, and Get3101Inpar writes those fields back from a
 * Patients object, adds the encounter list taken straight from the stored JSON plus the trigger
 * scene, and wraps everything under data.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Common
{
    /// <summary>
    /// 事前事中分析（3101/3102）入参组装。
    /// HIS返回（或前端传入）{"result":{patn_id, patn_name, gend, brdy, poolarea, curr_mdtrt_id, fsi_encounter_dtos:[...]}}
    /// </summary>
    class PreAndInProcessAnalysis
    {
        private readonly JObject joHisInfo;

        /// <param name="hisInfo">HIS事前事中分析数据JSON</param>
        public PreAndInProcessAnalysis(string hisInfo)
        {
            // JObject.Parse throws on text that is not a JSON object, so bad hisInfo fails here at
            // construction.
            joHisInfo = JObject.Parse(hisInfo);
        }

        /// <summary>
        /// 用HIS患者基本信息设置Global.pat（参保人标识、姓名、性别、出生日期、统筹区、就诊ID）
        /// </summary>
        public int setPatientByHisBaseInfo(out string errMsg)
        {
            errMsg = "";
            try
            {
                // If result is present but not an object, the cast throws and the catch returns
                // -1; any fields assigned before a failure stay in Global.pat.
                JObject joResult = (JObject)joHisInfo["result"];
                Global.pat.psn_no = JsonHelper.getDestValue(joResult, "patn_id");
                Global.pat.name = JsonHelper.getDestValue(joResult, "patn_name");
                Global.pat.gend = JsonHelper.getDestValue(joResult, "gend");
                Global.pat.brdy = JsonHelper.getDestValue(joResult, "brdy");
                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joResult, "poolarea");
                Global.pat.mdtrtID = JsonHelper.getDestValue(joResult, "curr_mdtrt_id");
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "事前事中分析患者信息异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 组装3101/3102入参 {"data":{...}}
        /// </summary>
        /// <param name="trig_scen">触发场景</param>
        /// <param name="pat">患者</param>
        public JObject Get3101Inpar(string trig_scen, Patients pat)
        {
            JObject joData = new JObject();
            joData.Add("patn_id", pat.psn_no);
            joData.Add("patn_name", pat.name);
            joData.Add("gend", pat.gend);
            joData.Add("brdy", pat.brdy);
            joData.Add("poolarea", pat.insuplc_admdvs);
            joData.Add("curr_mdtrt_id", pat.mdtrtID);
            // Requires a result member in the stored JSON; the encounter list comes from it, not
            // from pat.
            joData.Add("fsi_encounter_dtos", joHisInfo["result"]["fsi_encounter_dtos"]);
            joData.Add("trig_scen", trig_scen);
            JObject jo = new JObject();
            jo.Add("data", joData);
            return jo;
        }
    }
}
