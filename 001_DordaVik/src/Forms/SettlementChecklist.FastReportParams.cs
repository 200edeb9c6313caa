/*
 * Builds the JSON envelope that drives a FastReport print of a settlement list, and prints the
 * list for the row selected in the settlement grid. GetFastReportParams fetches the settlement
 * from the insurance service and the medical record number from the HIS diagnosis service. It
 * rewrites some fields for display, passes amounts through moneyToChinese and works out signed and
 * derived sums. For admType 1 it also adds HIS fee details mapped to insurance codes, then wraps
 * everything with report codes, connection settings and the session. cityPrint reads keys from the
 * selected row, gets the envelope from cityGetFastReportParams and hands its result text to
 * FastReportPrint.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    public partial class SettlementChecklist : Form
    {
        /// <summary>
        /// 获取结算清单报表参数
        /// </summary>
        /// <param name="designFlag"></param>
        /// <param name="admID"></param>
        /// <param name="MdtrtID"></param>
        /// <param name="settlementID"></param>
        /// <param name="validFlag"></param>
        /// <param name="BillType"></param>
        /// <returns></returns>
        public JObject GetFastReportParams(string designFlag, string admID, string MdtrtID, string settlementID, string validFlag, string BillType)
        {
            // Every failure, whether reported by a service or thrown, returns the same shape:
            // errorCode -1, a message and an empty result. Callers check errorCode rather than
            // catching exceptions.
            try {
                // Only an empty string is replaced with "N"; a null passes through and is later
                // written into resultItem as designFlag.
                if (designFlag == "") { designFlag = "N"; }

                JObject getDataResultInpar = new JObject();
                getDataResultInpar.Add("HospitalDr", Global.inf.hospitalDr);
                getDataResultInpar.Add("interfaceDr", Global.inf.interfaceDr);
                getDataResultInpar.Add("admID", admID);
                getDataResultInpar.Add("SettlementID", settlementID);
                getDataResultInpar.Add("ValidFlag", validFlag);
                getDataResultInpar.Add("BillType", BillType);
                getDataResultInpar.Add("MdtrtID", MdtrtID);

                // The reply must hold result.data with settlement, reginfo, patinsuinfo,
                // chargeItemLvFee and classification. The code below indexes element [0] of
                // several of these, so an empty or missing array throws and ends in the catch
                // block.
                JObject ret1 = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010066", getDataResultInpar).ToString(), "获取结算单信息");

                string errorMessage;
                // A non-zero value from parseIrisRtnValue means failure; its message is returned
                // unchanged.
                if (JsonHelper.parseIrisRtnValue(ret1, out errorMessage) != 0) {
                    JObject error = new JObject();
                    error.Add("errorCode", -1);
                    error.Add("errorMessage", errorMessage);
                    error.Add("result", "");
                    return error;
                }

                // The diagnosis query is keyed on AdmID and PersonnelNO from the first settlement
                // record, not on the admID argument.
                JObject readDiagInpar = new JObject();
                readDiagInpar.Add("admID", ret1["result"]["data"]["settlement"][0]["AdmID"]);
                readDiagInpar.Add("psn_no", ret1["result"]["data"]["settlement"][0]["PersonnelNO"]);
                JObject diagRtn = invoker.invokeHISService(JsonHelper.setIrisInpar("05110014", readDiagInpar).ToString(), "获取诊断信息");

                string medrcdno = "";
                // A failed diagnosis lookup is not fatal: medrcdno stays empty and the report is
                // still built. A successful reply without mdtrtinfo throws instead.
                if (JsonHelper.parseIrisRtnValue(diagRtn, out errorMessage) == 0) {
                    medrcdno = diagRtn["mdtrtinfo"]["medrcdno"].ToString();
                }

                // Gender is rewritten in place in ret1, so the settlement array extracted below
                // already carries the text. "1" becomes 男, and any other value, including empty,
                // becomes 女.
                if (ret1["result"]["data"]["settlement"][0]["Gender"].ToString() == "1") {
                    ret1["result"]["data"]["settlement"][0]["Gender"] = "男";
                } else {
                    ret1["result"]["data"]["settlement"][0]["Gender"] = "女";
                }

                // The explicit DateTime casts throw when RegDate or SettlementTime is not a date
                // value.
                DateTime in_date = (DateTime)ret1["result"]["data"]["reginfo"][0]["RegDate"];
                DateTime out_date = (DateTime)ret1["result"]["data"]["settlement"][0]["SettlementTime"];
                // TotalDays is truncated toward zero: 47 hours gives 1.96, which becomes 1, and 5
                // hours gives 0, which is raised to 1. Only exactly 0 is adjusted.
                int day = (int)(out_date - in_date).TotalDays;
                if (day == 0) { day = 1; }
                // Added to settlement[0] as a new HospitalizationsDays field, so the extracted
                // settlement array includes it.
                ret1["result"]["data"]["settlement"][0]["HospitalizationsDays"] = day;

                // Any fractional part is dropped and 岁 is appended: "45.5" becomes "45岁" and "45"
                // becomes "45岁".
                string age = ret1["result"]["data"]["patinsuinfo"][0]["Age"].ToString();
                if (age.Contains(".")) {
                    ret1["result"]["data"]["patinsuinfo"][0]["Age"] = age.Split('.')[0] + "岁";
                } else {
                    ret1["result"]["data"]["patinsuinfo"][0]["Age"] = age + "岁";
                }

                // The arrays are re-parsed from the text that getDestValue returns, so they are
                // separate copies taken after the Gender, day-count and Age edits above.
                JArray chargeItemLvFee = JArray.Parse(JsonHelper.getDestValue(ret1, "result.data.chargeItemLvFee"));
                JArray classification = JArray.Parse(JsonHelper.getDestValue(ret1, "result.data.classification"));
                JArray settlementInfo = JArray.Parse(JsonHelper.getDestValue(ret1, "result.data.settlement"));
                JArray regInfo = JArray.Parse(JsonHelper.getDestValue(ret1, "result.data.reginfo"));
                JArray patinsuinfo = JArray.Parse(JsonHelper.getDestValue(ret1, "result.data.patinsuinfo"));

                // Each amount is read as text from settlement[0] and converted by moneyToChinese.
                // The results go into InsuInfo under the same key names.
                string Sumamt = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].Sumamt").ToString()).ToString();
                string HealthInsurancePay = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].HealthInsurancePay").ToString()).ToString();
                string ActualPayDeductible = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].ActualPayDeductible").ToString()).ToString();
                string PersonCashPay = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].PersonCashPay").ToString()).ToString();
                string AccountPaySumamt = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].AccountPaySumamt").ToString()).ToString();
                string FundPaySumamt = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].FundPaySumamt").ToString()).ToString();
                string LargeExpensesSupplementPay = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].LargeExpensesSupplementPay").ToString()).ToString();
                string SeriousIllnessPay = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].SeriousIllnessPay").ToString()).ToString();
                string CivilserviceAllowancePay = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].CivilserviceAllowancePay").ToString()).ToString();
                string MedicalAssistPay = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].MedicalAssistPay").ToString()).ToString();
                string OtherPay = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].OtherPay").ToString()).ToString();
                string HospitalPartAmount = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].HospitalPartAmount").ToString()).ToString();
                string AccountMutualAidAmount = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].AccountMutualAidAmount").ToString()).ToString();
                string InPolicyRangeAmount = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(ret1, "result.data.settlement[0].InPolicyRangeAmount").ToString()).ToString();

                // Balance is the account balance after this settlement, so the amount before it adds
                // back what the settlement took from the person's own account: Balance +
                // AccountPaySumamt - AccountMutualAidAmount (the mutual-aid part of the account
                // payment came from a family member's account). For example, with Balance 968.1,
                // account paid 31.9 and no mutual aid, the result is 1000.
                decimal BalanceBefore = (Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].Balance"))+ Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].AccountPaySumamt")))- Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].AccountMutualAidAmount"));

                // The L-prefixed values are the same settlement amounts with the sign flipped; for
                // example, a Sumamt of 1200.50 gives -1200.50. Convert.ToDecimal throws on
                // non-numeric text.
                decimal LSumamt = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].Sumamt"))* -1;
                decimal LHealthInsurancePay = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].HealthInsurancePay"))* -1;
                decimal LAccountPaySumamt = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].AccountPaySumamt"))* -1;
                decimal LFundPaySumamt = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].FundPaySumamt"))* -1;
                decimal LCivilserviceAllowancePay = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].CivilserviceAllowancePay"))* -1;
                decimal LMedicalAssistPay = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].MedicalAssistPay"))* -1;
                decimal LPersonCashPay = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].PersonCashPay"))* -1;
                decimal LAccountMutualAidAmount = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].AccountMutualAidAmount"))* -1;
                
                // LBlZf is PersonPaySumamt minus OwnPayAmount, PreSelfPayAmount, OverLimitAmount
                // and ActualPayDeductible, and unlike the values above it is not negated. For
                // example, 500 - 100 - 50 - 20 - 300 = 30.
                decimal LBlZf = Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].PersonPaySumamt")) - Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].OwnPayAmount")) - Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].PreSelfPayAmount")) - Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].OverLimitAmount")) - Convert.ToDecimal(JsonHelper.getDestValue(ret1, "result.data.settlement[0].ActualPayDeductible"));

                // InsuInfo forms a single row holding the converted amount texts, the operator,
                // medrcdno and the numeric derived values.
                JObject InsuInfo = new JObject();
                InsuInfo.Add("Sumamt", Sumamt);
                InsuInfo.Add("HealthInsurancePay", HealthInsurancePay);
                InsuInfo.Add("ActualPayDeductible", ActualPayDeductible);
                InsuInfo.Add("PersonCashPay", PersonCashPay);
                InsuInfo.Add("AccountPaySumamt", AccountPaySumamt);
                InsuInfo.Add("FundPaySumamt", FundPaySumamt);
                InsuInfo.Add("LargeExpensesSupplementPay", LargeExpensesSupplementPay);
                InsuInfo.Add("SeriousIllnessPay", SeriousIllnessPay);
                InsuInfo.Add("CivilserviceAllowancePay", CivilserviceAllowancePay);
                InsuInfo.Add("MedicalAssistPay", MedicalAssistPay);
                InsuInfo.Add("OtherPay", OtherPay);
                InsuInfo.Add("HospitalPartAmount", HospitalPartAmount);
                InsuInfo.Add("AccountMutualAidAmount", AccountMutualAidAmount);
                InsuInfo.Add("InPolicyRangeAmount", InPolicyRangeAmount);
                // The operator comes from the current Global.user, not from the settlement record.
                InsuInfo.Add("SettlOpter", Global.user.name);

                InsuInfo.Add("medrcdno", medrcdno);
                InsuInfo.Add("BalanceBefore", BalanceBefore);
                InsuInfo.Add("LSumamt", LSumamt);
                InsuInfo.Add("LHealthInsurancePay", LHealthInsurancePay);
                InsuInfo.Add("LAccountPaySumamt", LAccountPaySumamt);
                InsuInfo.Add("LFundPaySumamt", LFundPaySumamt);
                InsuInfo.Add("LCivilserviceAllowancePay", LCivilserviceAllowancePay);
                InsuInfo.Add("LMedicalAssistPay", LMedicalAssistPay);
                InsuInfo.Add("LPersonCashPay", LPersonCashPay);
                InsuInfo.Add("LAccountMutualAidAmount", LAccountMutualAidAmount);
                InsuInfo.Add("LBlZf", LBlZf);

                // Wrapped in a one-element array so it sits beside the other arrays in dataResult,
                // under the name ChinessSummat.
                JArray summat = new JArray();
                summat.Add(InsuInfo);

                JObject dataResult = new JObject();
                dataResult.Add("SettlementInfo", settlementInfo);
                dataResult.Add("ChargeItemLvFee", chargeItemLvFee);
                dataResult.Add("ClassificationInfo", classification);
                dataResult.Add("RegInfo", regInfo);
                dataResult.Add("Patinsuinfo", patinsuinfo);
                dataResult.Add("ChinessSummat", summat);

                JObject feeInfo = new JObject();
                JObject HisFeeInfo = new JObject();

                // Fee detail is added only when Global.pat.admType is 1, and the same test picks
                // SP14 over SP11 below. The shared Global.pat gets adm_Dr, billID and recordID
                // overwritten before getHisFee reads it, and those values stay set after this
                // method returns.
                if (Global.pat.admType == 1) {
                    // int.Parse throws when AdmID is not an integer.
                    Global.pat.adm_Dr = int.Parse(ret1["result"]["data"]["settlement"][0]["AdmID"].ToString());
                    Global.pat.billID = "";
                    Global.pat.recordID = ret1["result"]["data"]["settlement"][0]["RecordID"].ToString();  
                    string retHisFeeInfo;
                    if (hIS.getHisFee(Global.pat, out retHisFeeInfo) != 0) {
                        JObject error = new JObject();
                        error.Add("errorCode", -1);
                        error.Add("errorMessage", "获取HIS费用失败");
                        error.Add("result", "");
                        return error;
                    }
                    HisFeeInfo = JObject.Parse(retHisFeeInfo);

                    // A fresh parse gives convertHisFeeWithInsuCode its own object. retHisFeeInfo
                    // is reused as the output, replacing the raw HIS text.
                    JObject JosnHisFeeInfo = JObject.Parse(retHisFeeInfo);
                    if (mIS.convertHisFeeWithInsuCode(JosnHisFeeInfo, out retHisFeeInfo) != 0) {
                        JObject error = new JObject();
                        error.Add("errorCode", -1);
                        error.Add("errorMessage", "医保平台转换费用失败");
                        error.Add("result", "");
                        return error;
                    }

                    // Feeinfo is the "data" array of the converted output, not of the raw HIS
                    // reply.
                    dataResult.Add("Feeinfo", JArray.Parse(JsonHelper.getDestValue(JObject.Parse(retHisFeeInfo), "data")));
                }

                //报表调用参数
                JObject param = new JObject();
                // The report code follows the same admType test that decided whether Feeinfo was
                // added.
                if (Global.pat.admType == 1) {
                    param.Add("fastReportCode", "SP14");
                } else {
                    param.Add("fastReportCode", "SP11");
                }
                // hospID is the HIS hospital identifier from Global.inf.hisHospitalDr, not the
                // hospitalDr sent in the settlement query.
                param.Add("hospID", Global.inf.hisHospitalDr.ToString());
                param.Add("printCode", "14");
                param.Add("templateID", "");
                JArray fastReportParams = new JArray();
                fastReportParams.Add(param);
                JObject reportparams = new JObject();
                reportparams.Add("params", fastReportParams);
                // The report lookup is a params array with one entry plus a code.
                reportparams.Add("code", "01040306");

                // resultItem bundles the design flag, logging off, empty dataParams and pdfName,
                // the report lookup, the prepared data and the HIS connection settings.
                JObject resultItem = new JObject();
                resultItem.Add("designFlag", designFlag);
                resultItem.Add("logFlag", "N");
                resultItem.Add("dataParams", "");
                resultItem.Add("pdfName", "");
                resultItem.Add("reportparams", reportparams);
                resultItem.Add("dataResult", dataResult);
                // The connection values are read from Global.hisConfig each time the method is
                // called.
                JObject dataURLItem = new JObject();
                dataURLItem.Add("dataIP", Global.hisConfig.ip);
                dataURLItem.Add("urlAddress", Global.hisConfig.url);
                dataURLItem.Add("authorization", Global.hisConfig.authorization);

                resultItem.Add("dataURL", dataURLItem);

                JArray FastData = new JArray();
                FastData.Add(resultItem);

                JObject reportData = new JObject();
                reportData.Add("params", JArray.FromObject(FastData));
                // The session is taken from Global.curEvt.jaSession.
                reportData.Add("session", Global.curEvt.jaSession);

                JObject dataJbk = new JObject();
                dataJbk.Add("errorCode", 0);
                dataJbk.Add("errorMessage", "");
                // The whole payload is stored as serialized text, not as a nested object, so
                // callers read "result" as a string and pass it on.
                dataJbk.Add("result", reportData.ToString());

                return dataJbk;
            } catch (Exception ex) {
                // Exceptions from missing paths, casts or parsing all end here, with the exception
                // message as errorMessage.
                JObject error = new JObject();
                error.Add("errorCode", -1);
                error.Add("errorMessage", ex.Message);
                error.Add("result", "");
                return error;
            }
        }

        /// <summary>
        /// 打印结算清单
        /// </summary>
        [STAThread]
        private void cityPrint()
        {
            // Failures are shown to the user in a MessageBox and nothing is returned, so the
            // caller cannot tell whether printing happened.
            try {
                //获取表格当前选中行的索引
                DataTable dt = (DataTable)dgvSettlRecord.DataSource;
                // Maps the grid's current row back through its DataRowView to the underlying
                // DataTable row, so idx points at the right row even if the grid's view order
                // differs. With no current row, CurrentRow is null and the resulting exception is
                // shown by the catch block.
                int idx = dt.Rows.IndexOf(((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row);
                string admID = dt.Rows[idx]["AdmID"].ToString();
                string settlementID = dt.Rows[idx]["SettlementID"].ToString();
                string validFlag = dt.Rows[idx]["ValidFlag"].ToString();
                string mdtrtID = dt.Rows[idx]["MdtrtID"].ToString();
                string billType = dt.Rows[idx]["BillType"].ToString();
                JObject paramData = new JObject();
                // MdtrtCertType from the same row goes in as an extra input object.
                paramData.Add("MdtrtCertType", dt.Rows[idx]["MdtrtCertType"].ToString());
                // The first argument is empty, so designFlag falls back to its default. Argument
                // order matters: admission ID, MdtrtID, SettlementID, ValidFlag
                // and BillType.
                JObject retRepPlatPass = cityGetFastReportParams("", admID, mdtrtID, settlementID, validFlag, billType, paramData);

                string retMsg;
                // A non-zero result means the parameters could not be built; the message is shown
                // and printing is skipped.
                if (JsonHelper.parseIrisRtnValue(retRepPlatPass, out retMsg) != 0) {
                    MessageBox.Show("获取FastReport入参失败：" + retMsg);
                    return;
                }
                // The result text is passed to FastReportPrint unchanged.
                string parameStr = JsonHelper.getDestValue(retRepPlatPass, "result");
                // A non-zero return from FastReportPrint is shown along with its message.
                if(FastReportPrint(parameStr, out retMsg) != 0) {
                    MessageBox.Show("调用FastReport打印失败！" + retMsg);
                    return;
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message); 
            }
        }

    }
}
