/*
 * Sends requests to the HIS platform and reports a 0/-1 result. Most public methods fill a JObject
 * from Global.pat, Global.inf and Global.user, or from a passed Patients object. They hand it to
 * invokeHIS, which wraps it with setIrisInpar under a service code and parses the reply.
 * Settlement write-back always goes through returnSettlementInfo. That method first totals the
 * center's setlinfo with sumInsuRtnSettlInfo and stops when the parts do not add up to the total.
 * A few query methods return the raw reply, which leaves the status check to the caller.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// HIS平台服务：患者、诊断、费用、目录、用户信息获取，登记及结算信息回写HIS
    /// </summary>
    class HisIrisServices
    {
        /// <summary>
        /// Every HIS call in this class is sent through this one helper.
        /// </summary>
        private InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 获取HIS患者基本信息（当前就诊 Global.pat.adm_Dr）
        /// </summary>
        /// <param name="outParam">成功：HIS返回（result.patName 等）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int GetHisPatBaseInfo(out string outParam)
        {
            JObject joParam = new JObject();
            // Only the HIS visit ID is sent, so Global.pat.adm_Dr must already hold the current
            // visit.
            joParam.Add("admID", Global.pat.adm_Dr);
            return invokeHIS("05110042", joParam, "获取HIS患者基本信息", out outParam);
        }

        /// <summary>
        /// 获取事前事中分析入参（当前就诊）
        /// </summary>
        /// <param name="outParam">成功：HIS返回（result 为分析用的就诊数据）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int PreAnalysis(out string outParam)
        {
            JObject joParam = new JObject();
            // Besides the visit, this also sends billID, recordID and the center visit ID from
            // Global.pat, so all four must already hold the current visit's values.
            joParam.Add("admID", Global.pat.adm_Dr);
            joParam.Add("billID", Global.pat.billID);
            joParam.Add("recordID", Global.pat.recordID);
            joParam.Add("mdtrt_id", Global.pat.mdtrtID);
            return invokeHIS("05110044", joParam, "获取事前事中分析入参", out outParam);
        }

        /// <summary>
        /// 取消HIS医保登记信息（当前就诊）
        /// </summary>
        /// <param name="outParam">成功：HIS返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int cancleRegister(out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("admID", Global.pat.adm_Dr);
            // The HIS registration is identified by both the HIS admID and the center mdtrt_id,
            // together with the person number.
            joParam.Add("mdtrt_id", Global.pat.mdtrtID);
            joParam.Add("psn_no", Global.pat.psn_no);
            joParam.Add("interfaceDr", Global.inf.interfaceDr);
            joParam.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110046", joParam, "取消HIS医保登记信息", out outParam);
        }

        /// <summary>
        /// 取消HIS结算信息
        /// </summary>
        /// <param name="joParam">前端入参 params[0]（admID、billID、recordID 等）</param>
        /// <param name="outParam">成功：HIS返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int cancleSettlementInfo(JObject joParam, out string outParam)
        {
            // The clone keeps the caller's params[0] unchanged. The indexer then sets or
            // overwrites the four keys, so a setl_id already in the input is replaced by
            // Global.pat.settlID.
            JObject joIn = (JObject)joParam.DeepClone();
            joIn["setl_id"] = Global.pat.settlID;
            joIn["mdtrt_id"] = Global.pat.mdtrtID;
            joIn["interfaceDr"] = Global.inf.interfaceDr;
            joIn["updateUserID"] = Global.user.ID;
            return invokeHIS("05110048", joIn, "取消HIS结算信息", out outParam);
        }

        /// <summary>
        /// 获取HIS费用明细
        /// </summary>
        /// <param name="pat">患者（adm_Dr、billID、recordID）</param>
        /// <param name="outParam">成功：HIS返回（data 为费用明细）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int getHisFee(Patients pat, out string outParam)
        {
            JObject joParam = new JObject();
            // The visit is read from the pat argument rather than Global.pat, so fees can be
            // fetched for a visit other than the current one.
            joParam.Add("admID", pat.adm_Dr);
            joParam.Add("billID", pat.billID);
            joParam.Add("recordID", pat.recordID);
            // admType goes along with the three IDs, so pat.admType must be set as well.
            joParam.Add("admType", pat.admType);
            return invokeHIS("05110043", joParam, "获取HIS费用明细", out outParam);
        }

        /// <summary>
        /// 获取患者诊断信息
        /// </summary>
        /// <param name="pat">患者（adm_Dr、psn_no）</param>
        /// <param name="outParam">成功：HIS返回（diseinfo 诊断列表、mdtrtinfo 就诊信息）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int getPatDiagnoses(Patients pat, out string outParam)
        {
            JObject joParam = new JObject();
            // Like getHisFee, this reads from the pat argument and needs only the HIS visit ID and
            // the person number.
            joParam.Add("admID", pat.adm_Dr);
            joParam.Add("psn_no", pat.psn_no);
            return invokeHIS("05110014", joParam, "获取诊断信息", out outParam);
        }

        /// <summary>
        /// 门诊预结算信息同步HIS
        /// </summary>
        /// <param name="joSettlement">预结算入参</param>
        /// <param name="joSetlinfo">中心返回的 setlinfo</param>
        /// <param name="outParam">成功：HIS返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int preSettlement(JObject joSettlement, JObject joSetlinfo, out string outParam)
        {
            // The HIS-side IDs come from Global.pat. The whole pre-settlement request is sent
            // under "settlement", next to the center's setlinfo.
            JObject joHisInfo = new JObject();
            joHisInfo.Add("admID", Global.pat.adm_Dr);
            joHisInfo.Add("billID", Global.pat.billID);
            joHisInfo.Add("recordID", Global.pat.recordID);
            JObject joIn = new JObject();
            joIn.Add("hisInfo", joHisInfo);
            joIn.Add("settlement", joSettlement);
            joIn.Add("settleInfo", joSetlinfo);
            joIn.Add("interfaceDr", Global.inf.interfaceDr);
            joIn.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110047", joIn, "返回预结算信息给HIS", out outParam);
        }

        /// <summary>
        /// 住院预结算信息同步HIS
        /// </summary>
        /// <param name="joHisInfo">HIS就诊（admID、recordID、billID）</param>
        /// <param name="joSetlinfo">中心返回的 setlinfo</param>
        /// <param name="outParam">成功：HIS返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int preSettlementInfo(JObject joHisInfo, JObject joSetlinfo, out string outParam)
        {
            // This uses the same service code as preSettlement but sends no "settlement" part, and
            // hisInfo is taken from the caller instead of being built from Global.pat.
            JObject joIn = new JObject();
            joIn.Add("hisInfo", joHisInfo);
            joIn.Add("settleInfo", joSetlinfo);
            joIn.Add("interfaceDr", Global.inf.interfaceDr);
            joIn.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110047", joIn, "返回预结算信息给HIS", out outParam);
        }

        /// <summary>
        /// 住院结算结果返回HIS
        /// </summary>
        /// <param name="joParam">前端入参 params[0]（billID、recordID、middleSettleFlag）</param>
        /// <param name="joSetlinfo">中心返回的 setlinfo</param>
        /// <param name="outParam">成功：HIS返回（result 为HIS结算信息）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int returnInpatSettlementInfo(JObject joParam, JObject joSetlinfo, out string outParam)
        {
            JObject joRegInfo = new JObject();
            // The registration block comes from Global.pat and so describes the current visit.
            // billID and recordID come from the front-end params. mdtrtId and mdtrt_id carry the
            // same value under both spellings.
            joRegInfo.Add("insutype", Global.pat.insuType);
            joRegInfo.Add("psn_no", Global.pat.psn_no);
            joRegInfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
            joRegInfo.Add("mdtrtId", Global.pat.mdtrtID);
            joRegInfo.Add("mdtrt_id", Global.pat.mdtrtID);
            joRegInfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            joRegInfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
            joRegInfo.Add("med_type", Global.pat.medType);

            JObject joHisInfo = new JObject();
            joHisInfo.Add("admID", Global.pat.adm_Dr);
            joHisInfo.Add("billID", JsonHelper.getDestValue(joParam, "billID"));
            joHisInfo.Add("recordID", JsonHelper.getDestValue(joParam, "recordID"));
            // middleSettleFlag is passed through from the front end. The outpatient path always
            // sends an empty string in its place.
            return returnSettlementInfo(joRegInfo, joHisInfo, JsonHelper.getDestValue(joParam, "middleSettleFlag"), joSetlinfo, out outParam);
        }

        /// <summary>
        /// 门诊结算结果返回HIS
        /// </summary>
        /// <param name="joSettlement">结算入参（2207 data）</param>
        /// <param name="joSetlinfo">中心返回的 setlinfo</param>
        /// <param name="outParam">成功：HIS返回（result 为HIS结算信息）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int returnOutpatSettlementInfo(JObject joSettlement, JObject joSetlinfo, out string outParam)
        {
            JObject joRegInfo = new JObject();
            // Registration data is read from the settlement body instead of Global.pat. Only
            // insuplc_admdvs still comes from Global.pat, so it must be set for outpatients too.
            joRegInfo.Add("insutype", JsonHelper.getDestValue(joSettlement, "insutype"));
            joRegInfo.Add("psn_no", JsonHelper.getDestValue(joSettlement, "psn_no"));
            joRegInfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
            joRegInfo.Add("mdtrtId", JsonHelper.getDestValue(joSettlement, "mdtrt_id"));
            joRegInfo.Add("mdtrt_id", JsonHelper.getDestValue(joSettlement, "mdtrt_id"));
            joRegInfo.Add("mdtrt_cert_type", JsonHelper.getDestValue(joSettlement, "mdtrt_cert_type"));
            joRegInfo.Add("mdtrt_cert_no", JsonHelper.getDestValue(joSettlement, "mdtrt_cert_no"));
            joRegInfo.Add("med_type", JsonHelper.getDestValue(joSettlement, "med_type"));

            JObject joHisInfo = new JObject();
            joHisInfo.Add("admID", Global.pat.adm_Dr);
            joHisInfo.Add("billID", Global.pat.billID);
            joHisInfo.Add("recordID", Global.pat.recordID);
            // An empty middleSettleFlag marks this as the outpatient path within the shared
            // write-back.
            return returnSettlementInfo(joRegInfo, joHisInfo, "", joSetlinfo, out outParam);
        }

        /// <summary>
        /// 住院登记信息回写HIS
        /// </summary>
        /// <param name="joInPar">登记入参（2401 报文）</param>
        /// <param name="joOutPar">中心登记返回（含 validflag、regstate、type）</param>
        /// <param name="outParam">成功：HIS返回；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int returnRegisterInfo(JObject joInPar, JObject joOutPar, out string outParam)
        {
            JObject joHisInfo = new JObject();
            joHisInfo.Add("admID", Global.pat.adm_Dr);
            joHisInfo.Add("billID", Global.pat.billID);
            joHisInfo.Add("recordID", Global.pat.recordID);
            JObject joIn = new JObject();
            joIn.Add("hisInfo", joHisInfo);
            // The 2401 request and the center's reply are forwarded whole, under inParam and
            // outParam, so validflag, regstate and type reach HIS unchanged.
            joIn.Add("inParam", joInPar);
            joIn.Add("outParam", joOutPar);
            joIn.Add("interfaceDr", Global.inf.interfaceDr);
            joIn.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110045", joIn, "返回登记信息给HIS", out outParam);
        }

        /// <summary>
        /// 汇总医保结算结果数据，校验勾稽关系（总额 = 统筹 + 个账 + 现金 + 医院负担）
        /// </summary>
        /// <param name="joSetlinfo">中心返回的 setlinfo</param>
        /// <param name="joSumFee">sumamt、ybAmt、psnAcctAmt、hospAmt、psnCashAmt</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int sumInsuRtnSettlInfo(JObject joSetlinfo, out JObject joSumFee, out string errMsg)
        {
            // Both outputs are assigned first, so they are defined on every return path, including
            // the catch.
            joSumFee = new JObject();
            errMsg = "";
            try
            {
                // All five amounts are parsed before anything is added to joSumFee. A blank field
                // counts as 0, and a non-numeric one throws into the catch below.
                decimal sumamt = getDecimalFee(joSetlinfo, "medfee_sumamt");//费用总额
                decimal fundPaySumamt = getDecimalFee(joSetlinfo, "fund_pay_sumamt");//统筹基金支付
                decimal accountPaySumamt = getDecimalFee(joSetlinfo, "acct_pay");//个账支付
                decimal personCashPay = getDecimalFee(joSetlinfo, "psn_cash_pay");//现金支付
                decimal hospitalPartAmount = getDecimalFee(joSetlinfo, "hosp_part_amt");//医院负担部分

                // joSumFee is filled before the check, so it still holds the five amounts when -1
                // is returned for a mismatch.
                joSumFee.Add("sumamt", sumamt);//费用总额
                joSumFee.Add("ybAmt", fundPaySumamt);//社保支付
                joSumFee.Add("psnAcctAmt", accountPaySumamt);//个账支付
                joSumFee.Add("hospAmt", hospitalPartAmount);//记账支付
                joSumFee.Add("psnCashAmt", personCashPay);//现金支付

                // Decimal comparison is exact and ignores trailing zeros. Example: medfee_sumamt
                // is 100.00, fund 60, account 20.5, cash 14.5 and hosp_part_amt blank. Then 60 +
                // 20.5 + 14.5 + 0 = 95, which is not 100, so -1 is returned. With cash 19.5 the
                // sum is 100 and the check passes.
                if (sumamt != fundPaySumamt + accountPaySumamt + personCashPay + hospitalPartAmount)
                {
                    // Each addend is labelled with its joSumFee key, so the mismatch can be read
                    // straight from the message.
                    errMsg = "ybAmt(" + fundPaySumamt.ToString() + ")+psnAcctAmt(" + accountPaySumamt.ToString() + ")+psnCashAmt(" + personCashPay.ToString() + ")+hospAmt(" + hospitalPartAmount.ToString() + ")!=medFee(" + sumamt.ToString() + ")";
                    return -1;
                }

                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions can come only from parsing here, so joSumFee is still empty when this
                // runs.
                errMsg = "sumInsuRtnSettlInfo：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 获取医院用户（医生）信息
        /// </summary>
        /// <param name="alias">检索条件，空为全部</param>
        /// <returns>HIS返回，result.rows 为用户列表</returns>
        public JObject GetHosUserInfo(string alias)
        {
            JObject joParam = new JObject();
            // hisHospitalDr is the HIS hospital ID, not the hospitalDr used for the insurance
            // platform calls.
            joParam.Add("hospID", Global.inf.hisHospitalDr);
            joParam.Add("alias", alias);
            // The reply is returned without parseIrisRtnValue, so the caller must check its status
            // itself.
            return invoker.invokeHISService(JsonHelper.setIrisInpar("05110049", joParam).ToString(), "获取医院用户信息");
        }

        /// <summary>
        /// 获取HIS挂号信息（有处方的就诊）
        /// </summary>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="docCode">接诊医生代码，空为全部</param>
        /// <param name="outParam">成功：HIS返回，result.rows 为挂号信息（admID、loc、doc、prescNo 等）；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int GetHISRegInfo(string startTime, string endTime, string docCode, out string outParam)
        {
            JObject joParam = new JObject();
            joParam.Add("hospID", Global.inf.hisHospitalDr);
            joParam.Add("startTime", startTime);
            joParam.Add("endTime", endTime);
            joParam.Add("docCode", docCode);
            // An empty docCode is sent as is.
            return invokeHIS("05110051", joParam, "获取HIS挂号信息", out outParam);
        }

        /// <summary>
        /// 获取HIS处方信息（电子处方上传预核验【7101】入参，除医保就诊ID外）
        /// </summary>
        /// <param name="prescNo">HIS处方号</param>
        /// <param name="outParam">成功：HIS返回，result 含 rxdrugdetail、mdtrtinfo、diseinfo；失败：错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int GetHISPrescInfo(string prescNo, out string outParam)
        {
            JObject joParam = new JObject();
            // Only the HIS prescription number is sent. The center visit ID needed for 7101 is not
            // part of this request.
            joParam.Add("prescNo", prescNo);
            return invokeHIS("05110052", joParam, "获取HIS处方信息", out outParam);
        }

        /// <summary>
        /// 分页查询HIS目录
        /// </summary>
        /// <param name="jaPage">分页（pageSize、currentPage、sortColumn、sortOrder）</param>
        /// <param name="jaCondition">查询条件</param>
        /// <param name="joRtn">HIS返回，result.Data 为本页目录、result.TotalCount 为总数</param>
        /// <param name="outParam">失败时的错误信息</param>
        /// <returns>0 成功，-1 失败</returns>
        public int getHISDir(JArray jaPage, JArray jaCondition, out JObject joRtn, out string outParam)
        {
            // setIrisInpar receives the condition array here. pagination is then added at the top
            // level of the wrapped request, next to it.
            JObject joIn = JsonHelper.setIrisInpar("05110050", jaCondition);
            joIn.Add("pagination", jaPage);
            joRtn = invoker.invokeHISService(joIn.ToString(), "查询HIS目录");
            // joRtn goes back to the caller in every case. outParam holds the error on failure and
            // is cleared on success, unlike invokeHIS, which puts the reply there.
            if (JsonHelper.parseIrisRtnValue(joRtn, out outParam) != 0)
            {
                return -1;
            }

            outParam = "";
            return 0;
        }

        /// <summary>
        /// 结算结果返回HIS（与移动支付结算同一服务）
        /// </summary>
        private int returnSettlementInfo(JObject joRegInfo, JObject joHisInfo, string middleSettleFlag, JObject joSetlinfo, out string outParam)
        {
            JObject joSumFee;
            string errMsg;
            // 勾稽关系不符的结算不回写HIS
            if (sumInsuRtnSettlInfo(joSetlinfo, out joSumFee, out errMsg) != 0)
            {
                // The fixed prefix is put before the totalling error, so the caller gets one
                // message and no HIS request is made.
                outParam = "返回结算结果给HIS失败，请联系管理员！" + errMsg;
                return -1;
            }

            JObject joIn = new JObject();
            joIn.Add("settleInfo", joSetlinfo);
            // Settlement data, registration block and HIS IDs travel as separate nested objects.
            // sumFeeObj carries the totals that were just checked.
            joIn.Add("updateUserID", Global.user.ID);
            joIn.Add("regInfo", joRegInfo);
            joIn.Add("middleSettleFlag", middleSettleFlag);
            joIn.Add("interfaceDr", Global.inf.interfaceDr);
            joIn.Add("hisInfo", joHisInfo);
            joIn.Add("psn_type", Global.pat.psn_type);
            // Both callers share this body, so mobilePayFlag is always "N" here.
            joIn.Add("mobilePayFlag", "N");
            joIn.Add("sumFeeObj", joSumFee);
            joIn.Add("mdtrtinfo", Global.pat.mdtrtID);
            return invokeHIS("05110018", joIn, "返回结算结果给HIS", out outParam);
        }

        /// <summary>
        /// 调用HIS服务：成功时 outParam 为HIS返回，失败时为错误信息
        /// </summary>
        private int invokeHIS(string code, JObject joParam, string serviceDesc, out string outParam)
        {
            // setIrisInpar wraps the parameters with the service code, and the whole request is
            // sent as a string.
            JObject joRtn = invoker.invokeHISService(JsonHelper.setIrisInpar(code, joParam).ToString(), serviceDesc);
            // parseIrisRtnValue writes the error text into outParam on failure. On success
            // outParam is overwritten with the full reply, so callers treat it as JSON only when 0
            // is returned.
            if (JsonHelper.parseIrisRtnValue(joRtn, out outParam) != 0)
            {
                return -1;
            }

            outParam = joRtn.ToString();
            return 0;
        }

        /// <summary>
        /// 读取金额，空值为0
        /// </summary>
        private decimal getDecimalFee(JObject jo, string path)
        {
            string tmp = JsonHelper.getDestValue(jo, path);
            // Only the exact empty string maps to zero. decimal.Parse throws on non-numeric text,
            // and sumInsuRtnSettlInfo catches that exception.
            if (tmp == "") { return decimal.Zero; }
            return decimal.Parse(tmp);
        }
    }
}
