/*
 * Builds the JSON request that drives the city settlement-list report, and handles the form's
 * print, design and close buttons. cityGetFastReportParams fetches one settlement through the
 * insurance service (09010066) and the medical-record number through the HIS service (05110014).
 * It rewrites a few display fields in place, derives signed amounts and Chinese uppercase amounts,
 * and wraps everything with report, connection and session settings. The result is an
 * errorCode/errorMessage/result envelope whose result is a JSON string. The button handlers read
 * the chosen row of dgvSettlRecord and set Global.pat fields before any service call, then call
 * center service YH03, print(), or FastReportPrint in design mode.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FastReport;
using DordaVik.Variables;
using DordaVik.Helper;

namespace DordaVik.Forms
{
    public partial class SettlementChecklist : Form
    {

        /// <summary>
        /// Returns errorCode 0 with result holding the serialized report request, or errorCode -1
        /// with errorMessage and an empty result when the insurance call fails or any step throws,
        /// because the whole body sits inside one try. The settlement, registration and patient
        /// arrays are read at index 0, so only their first entry feeds the derived fields.
        /// pJoInparm must carry MdtrtCertType; codes other than 01, 02 and 03 leave the certificate
        /// label empty.
        /// </summary>
        public Newtonsoft.Json.Linq.JObject cityGetFastReportParams(string designFlag, string admID, string MdtrtID, string settlementID, string validFlag, string BillType,JObject pJoInparm)
        {
            try
            {
                // An empty flag defaults to N, the same value the request's logFlag uses; a null
                // flag is not replaced by this check.
                if (designFlag == "")
                {
                    designFlag = "N";
                }
                // The settlement query is keyed by the hospital and interface from Global.inf plus
                // the caller's admission, settlement, validity, bill-type and visit identifiers.
                JObject pJINparm = new JObject();
                pJINparm.Add("HospitalDr", Global.inf.hospitalDr);
                pJINparm.Add("interfaceDr", Global.inf.interfaceDr);
                pJINparm.Add("admID", admID);
                pJINparm.Add("SettlementID", settlementID);
                pJINparm.Add("ValidFlag", validFlag);
                pJINparm.Add("BillType", BillType);
                pJINparm.Add("MdtrtID", MdtrtID);
                var pJOrtn = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010066", pJINparm).ToString(), "获取结算单信息");
                // 解析pJOrtn

                string errMsg;
                // A nonzero parse result stops here with the service's message, in the same
                // envelope shape the catch block returns, so callers only need to check errorCode.
                if (JsonHelper.parseIrisRtnValue(pJOrtn, out errMsg) != 0)
                {
                    JObject pJOOutputrn = new JObject();
                    pJOOutputrn.Add("errorCode", -1);
                    pJOOutputrn.Add("errorMessage", errMsg);
                    pJOOutputrn.Add("result", "");
                    return pJOOutputrn;
                }

                // The diagnosis lookup uses the admission and personnel numbers from the first
                // settlement record, not the admID argument.
                JObject pJOparm = new JObject();
                pJOparm.Add("admID", pJOrtn["result"]["data"]["settlement"][0]["AdmID"]);
                pJOparm.Add("psn_no", pJOrtn["result"]["data"]["settlement"][0]["PersonnelNO"]);
                JObject pJOhisRtn = invoker.invokeHISService(JsonHelper.setIrisInpar("05110014", pJOparm).ToString(), "获取诊断信息");



                string mdtrtCertType = "";
                string medrcdno = "";
                string settlementDate = "";
                // BillType becomes the sign factor for the L amounts: 1 keeps them and -1 negates
                // them, so a Sumamt of 200 on bill type -1 gives LSumamt -200. A non-integer
                // BillType throws and ends in the catch envelope.
                int isblue = int.Parse(BillType);
                DateTime stampTime;
                // A SettlementTime that cannot be parsed leaves settlementDate empty here,
                // although the cast further down reads the same field again.
                if (DateTime.TryParse(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].SettlementTime").ToString(), out stampTime))
                {
                    settlementDate = stampTime.Date.ToString("yyyy-MM-dd");
                }
                // A failed HIS lookup is not fatal; the medical-record number just stays empty on
                // the report.
                if (JsonHelper.parseIrisRtnValue(pJOhisRtn, out errMsg) == 0)
                {
                    medrcdno = pJOhisRtn["mdtrtinfo"]["medrcdno"].ToString();
                }

                // The gender code is replaced inside pJOrtn itself, before the settlement array is
                // copied out below, so the report sees the label; any code other than 1 is
                // labelled female.
                if (pJOrtn["result"]["data"]["settlement"][0]["Gender"].ToString() == "1")
                {
                    pJOrtn["result"]["data"]["settlement"][0]["Gender"] = "男";
                }
                else
                {
                    pJOrtn["result"]["data"]["settlement"][0]["Gender"] = "女";
                }

                switch (pJoInparm["MdtrtCertType"].ToString())
                {
                    case "01":
                        mdtrtCertType = "医保电子凭证";
                        break;
                    case "02":
                        mdtrtCertType = "居民身份证";
                        break;
                    case "03":
                        mdtrtCertType = "社保卡";
                        break;
                }
                //计算住院天数
                DateTime stampTimeReg = (DateTime)pJOrtn["result"]["data"]["reginfo"][0]["RegDate"];
                // Both dates are cast straight from the JSON tokens; a value that cannot convert
                // throws into the catch envelope.
                DateTime stampTimeSteltime = (DateTime)pJOrtn["result"]["data"]["settlement"][0]["SettlementTime"];
                // TotalDays is truncated toward zero: 3 days 20 hours gives 3, and anything under
                // 24 hours gives 0. The next check raises 0 to 1, so a same-day stay counts as one
                // day.
                int hospitalizationDays = (int)(stampTimeSteltime - stampTimeReg).TotalDays;
                if (hospitalizationDays == 0)
                {
                    hospitalizationDays = 1;

                }
                // The count is written back into the first settlement record, so the report's
                // SettlementInfo array carries it under HospitalizationsDays.
                pJOrtn["result"]["data"]["settlement"][0]["HospitalizationsDays"] = hospitalizationDays;
                //去掉年龄中的小数
                string age = pJOrtn["result"]["data"]["patinsuinfo"][0]["Age"].ToString();
                // Keeps only the whole years and appends the years suffix: 45.8 becomes 45岁, and
                // 45 also becomes 45岁.
                if (age.Contains("."))
                {
                    pJOrtn["result"]["data"]["patinsuinfo"][0]["Age"] = age.Split('.')[0] + "岁";
                }
                else
                {
                    pJOrtn["result"]["data"]["patinsuinfo"][0]["Age"] = age + "岁";
                }
                string iscx = "";
                // iscx carries the reversal label only for bill type -1 and is empty for every
                // other type.
                if (BillType == "-1")
                {
                    iscx = "撤销";
                }

                // These arrays are parsed from string copies taken after the in-place edits above,
                // so they include the gender label, the day count and the age text. Edits to
                // pJOrtn after this point would not reach the report.
                JArray chargeItemLvFee = JArray.Parse(JsonHelper.getDestValue(pJOrtn, "result.data.chargeItemLvFee"));
                JArray classificationArray = JArray.Parse(JsonHelper.getDestValue(pJOrtn, "result.data.classification"));
                JArray settlementInfoSrnArray = JArray.Parse(JsonHelper.getDestValue(pJOrtn, "result.data.settlement"));
                JArray regInfoArray = JArray.Parse(JsonHelper.getDestValue(pJOrtn, "result.data.reginfo"));
                JArray patinsuinfoArray = JArray.Parse(JsonHelper.getDestValue(pJOrtn, "result.data.patinsuinfo"));

                // The balance before settlement is rebuilt as Balance + AccountPaySumamt -
                // AccountMutualAidAmount: what the settlement took from the person's own account
                // is added back (the mutual-aid part came from a family member's account). For
                // example, 968.1 + 31.9 - 0 = 1000. Unlike the "L" amounts it is not multiplied by
                // isblue, so it keeps its sign on reversed bills.
                decimal BalanceBefore = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].Balance")) + Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].AccountPaySumamt")) - Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].AccountMutualAidAmount"));
                decimal LSumamt = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].Sumamt")) * isblue;
                decimal LFundPaySumamt = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].FundPaySumamt")) * isblue;
                decimal LHealthInsurancePay = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].HealthInsurancePay")) * isblue;
                decimal LLargeExpensesSupplementPay = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].LargeExpensesSupplementPay")) * isblue;
                decimal LSeriousIllnessPay = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].SeriousIllnessPay")) * isblue;
                decimal LMedicalAssistPay = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].MedicalAssistPay")) * isblue;
                decimal LEnterpriseSupplementPay = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].EnterpriseSupplementPay")) * isblue;
                decimal LOtherPay = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].OtherPay")) * isblue;
                decimal LCivilserviceAllowancePay = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].CivilserviceAllowancePay")) * isblue;
                // LDEZF is the signed sum of the large-expense supplement and serious-illness
                // payments; 300 + 120 gives 420, or -420 on a reversed bill.
                decimal LDEZF = LLargeExpensesSupplementPay + LSeriousIllnessPay;
                decimal LHospitalPartAmount = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].HospitalPartAmount")) * isblue;
                decimal LPersonPaySumamt = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].PersonPaySumamt")) * isblue;
                decimal LAccountPaySumamt = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].AccountPaySumamt")) * isblue;
                decimal LPersonCashPay = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].PersonCashPay")) * isblue;
                decimal LAccountMutualAidAmount = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].AccountMutualAidAmount")) * isblue;

                // LBlZf removes the own-pay, pre-self-pay, over-limit and actual deductible
                // amounts from PersonPaySumamt, so 800 - 100 - 50 - 0 - 300 = 350. Like
                // BalanceBefore, it is not multiplied by isblue.
                decimal LBlZf = Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].PersonPaySumamt")) - Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].OwnPayAmount")) - Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].PreSelfPayAmount")) - Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].OverLimitAmount")) - Convert.ToDecimal(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].ActualPayDeductible"));

                // Only the total is converted from its signed value. Every other uppercase amount
                // below is converted from the raw settlement field, so on a reversed bill only
                // Sumamt's text follows the sign.
                string Sumamt_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(LSumamt.ToString()).ToString();
                string HealthInsurancePay_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].HealthInsurancePay").ToString()).ToString();
                string ActualPayDeductible_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].ActualPayDeductible").ToString()).ToString();
                string PersonCashPay_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].PersonCashPay").ToString()).ToString();
                string AccountPaySumamt_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].AccountPaySumamt").ToString()).ToString();
                string FundPaySumamt_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].FundPaySumamt").ToString()).ToString();
                string LargeExpensesSupplementPay_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].LargeExpensesSupplementPay").ToString()).ToString();
                string SeriousIllnessPay_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].SeriousIllnessPay").ToString()).ToString();
                string CivilserviceAllowancePay_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].CivilserviceAllowancePay").ToString()).ToString();
                string MedicalAssistPay_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].MedicalAssistPay").ToString()).ToString();
                string OtherPay_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].OtherPay").ToString()).ToString();
                string HospitalPartAmount_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].HospitalPartAmount").ToString()).ToString();
                string AccountMutualAidAmount_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].AccountMutualAidAmount").ToString()).ToString();



                string InPolicyRangeAmount_ChineseUpperCase = FastReportFrom.FastReportFunction.moneyToChinese(JsonHelper.getDestValue(pJOrtn, "result.data.settlement[0].InPolicyRangeAmount").ToString()).ToString();
                // One summary row holds the uppercase text, the signed numbers and the header
                // values that the report prints alongside the settlement arrays.
                JObject ChinessSummatItem = new JObject();

                ChinessSummatItem.Add("Sumamt", Sumamt_ChineseUpperCase);
                ChinessSummatItem.Add("HealthInsurancePay", HealthInsurancePay_ChineseUpperCase);
                ChinessSummatItem.Add("ActualPayDeductible", ActualPayDeductible_ChineseUpperCase);
                ChinessSummatItem.Add("PersonCashPay", PersonCashPay_ChineseUpperCase);
                ChinessSummatItem.Add("AccountPaySumamt", AccountPaySumamt_ChineseUpperCase);
                ChinessSummatItem.Add("FundPaySumamt", FundPaySumamt_ChineseUpperCase);
                ChinessSummatItem.Add("LargeExpensesSupplementPay", LargeExpensesSupplementPay_ChineseUpperCase);
                ChinessSummatItem.Add("SeriousIllnessPay", SeriousIllnessPay_ChineseUpperCase);
                ChinessSummatItem.Add("CivilserviceAllowancePay", CivilserviceAllowancePay_ChineseUpperCase);
                ChinessSummatItem.Add("MedicalAssistPay", MedicalAssistPay_ChineseUpperCase);
                ChinessSummatItem.Add("OtherPay", OtherPay_ChineseUpperCase);
                ChinessSummatItem.Add("HospitalPartAmount", HospitalPartAmount_ChineseUpperCase);
                ChinessSummatItem.Add("AccountMutualAidAmount", AccountMutualAidAmount_ChineseUpperCase);
                ChinessSummatItem.Add("InPolicyRangeAmount", InPolicyRangeAmount_ChineseUpperCase);

                // SettlOpter is the name of the current logged-in user from Global.user, not a
                // value from the settlement record.
                ChinessSummatItem.Add("SettlOpter", Global.user.name);
                ChinessSummatItem.Add("medrcdno", medrcdno);

                ChinessSummatItem.Add("mdtrtCertType", mdtrtCertType);
                ChinessSummatItem.Add("hospitalNO", Global.inf.hospitalNO);
                ChinessSummatItem.Add("hospitalName", Global.inf.hospitalName);
                ChinessSummatItem.Add("BalanceBefore", BalanceBefore);
                ChinessSummatItem.Add("LSumamt", LSumamt);
                ChinessSummatItem.Add("LFundPaySumamt", LFundPaySumamt);
                ChinessSummatItem.Add("LHealthInsurancePay", LHealthInsurancePay);
                ChinessSummatItem.Add("LMedicalAssistPay", LMedicalAssistPay);
                ChinessSummatItem.Add("LCivilserviceAllowancePay", LCivilserviceAllowancePay);
                ChinessSummatItem.Add("LLargeExpensesSupplementPay", LLargeExpensesSupplementPay);
                ChinessSummatItem.Add("LSeriousIllnessPay", LSeriousIllnessPay);
                ChinessSummatItem.Add("LEnterpriseSupplementPay", LEnterpriseSupplementPay);
                ChinessSummatItem.Add("LOtherPay", LOtherPay);

                ChinessSummatItem.Add("LDEZF", LDEZF);
                ChinessSummatItem.Add("LHospitalPartAmount", LHospitalPartAmount);
                ChinessSummatItem.Add("LPersonPaySumamt", LPersonPaySumamt);
                ChinessSummatItem.Add("LAccountPaySumamt", LAccountPaySumamt);
                ChinessSummatItem.Add("LPersonCashPay", LPersonCashPay);
                ChinessSummatItem.Add("LAccountMutualAidAmount", LAccountMutualAidAmount);
                ChinessSummatItem.Add("LBlZf", LBlZf);

                // "adtime" is the registration date and "distime" the settlement date, which stays
                // empty when parsing fails.
                ChinessSummatItem.Add("adtime", stampTimeReg.ToString("yyyy-MM-dd"));
                ChinessSummatItem.Add("distime", settlementDate);
                ChinessSummatItem.Add("iscx", iscx);

                // The summary is wrapped in a one-element array so that it joins the report data
                // as a table, like the other sections.
                JArray ChinessSummatItemList = new JArray();
                ChinessSummatItemList.Add(ChinessSummatItem);



                JObject fastReportJSON = new JObject();
                //结算信息
                fastReportJSON.Add("SettlementInfo", settlementInfoSrnArray);
                //费用
                fastReportJSON.Add("ChargeItemLvFee", chargeItemLvFee);
                //病种信息
                fastReportJSON.Add("ClassificationInfo", classificationArray);
                //就诊信息
                fastReportJSON.Add("RegInfo", regInfoArray);
                //患者基本信息
                fastReportJSON.Add("Patinsuinfo", patinsuinfoArray);
                //汇总中文付款字段
                fastReportJSON.Add("ChinessSummat", ChinessSummatItemList);

                // Selects the report by code printSettlementList and print code City for the HIS
                // hospital; the template ID is left empty.
                JObject reportParams1 = new JObject();
                reportParams1.Add("fastReportCode", "printSettlementList");
                reportParams1.Add("hospID", Global.inf.hisHospitalDr.ToString());
                reportParams1.Add("printCode", "City");
                reportParams1.Add("templateID", "");
                JArray reportParams = new JArray();
                reportParams.Add(reportParams1);
                JObject reportparams = new JObject();
                reportparams.Add("params", reportParams);
                reportparams.Add("code", "01040306");

                // One row per report: designFlag picks design or print mode, and dataResult
                // carries the assembled data directly while dataParams stays empty.
                JObject jRow = new JObject();
                jRow.Add("designFlag", designFlag);
                jRow.Add("logFlag", "N");
                jRow.Add("dataParams", "");
                jRow.Add("pdfName", "");
                jRow.Add("reportparams", reportparams);
                jRow.Add("dataResult", fastReportJSON);

                // The HIS address and authorization from Global.hisConfig travel with the request
                // so the report side can reach the data service.
                JObject jURLconfig = new JObject();
                jURLconfig.Add("dataIP", Global.hisConfig.ip);
                jURLconfig.Add("urlAddress", Global.hisConfig.url);
                jURLconfig.Add("authorization", Global.hisConfig.authorization);
                jRow.Add("dataURL", jURLconfig);

                JArray ja = new JArray();
                ja.Add(jRow);

                JObject jo = new JObject();
                jo.Add("params", JArray.FromObject(ja));
                // The current session from Global.curEvt is attached alongside the report rows.
                jo.Add("session", Global.curEvt.jaSession);

                JObject jPrarmJson = new JObject();
                jPrarmJson.Add("errorCode", 0);
                jPrarmJson.Add("errorMessage", "");
                // result is a serialized string, not a nested object, so callers receive text and
                // pass it on as it is.
                jPrarmJson.Add("result", jo.ToString());
                return jPrarmJson;
            }
            catch (Exception ex)
            {
                // Any exception, including a missing JSON field or an unparsable number, returns
                // the error envelope with the exception's message.
                JObject jPrarmJson = new JObject();
                jPrarmJson.Add("errorCode", -1);
                jPrarmJson.Add("errorMessage", ex.Message);
                jPrarmJson.Add("result", "");
                return jPrarmJson;
            }
        }
                [System.STAThread]
        private void preview()
        {
        }

        /// <summary>
        /// Closes the form; the FormClosed handler then disposes it.
        /// </summary>
        private void uiButton2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void btnPrint_Click(object sender, EventArgs e)
        {
            // Before a query, or with no row chosen, there is nothing to print. Every cell read
            // below must be non-null or ToString throws, and nothing in this handler catches it.
            if (dgvSettlRecord.RowCount <= 0 || dgvSettlRecord.CurrentRow == null)
            {
                MessageBox.Show("请先查询结算数据!");
                return;
            }
            // The index is the grid's display row, and the cells below are read straight from the
            // grid rather than from the bound DataTable.
            int currentIndex = dgvSettlRecord.CurrentRow.Index;
            string type = dgvSettlRecord.Rows[currentIndex].Cells["BillType"].Value.ToString();
            // admType is stored in Global.pat before any service call, so later calls see this
            // row's admission type; a non-numeric cell throws.
            Global.pat.admType = int.Parse(dgvSettlRecord.Rows[currentIndex].Cells["admType"].Value.ToString());

            // The center request wraps the visit, settlement, personnel and medical-type
            // identifiers under a data key.
            JObject jopm = new JObject();
            jopm.Add("mdtrt_id", dgvSettlRecord.Rows[currentIndex].Cells["MdtrtID"].Value.ToString());
            jopm.Add("setl_id", dgvSettlRecord.Rows[currentIndex].Cells["SettlementID"].Value.ToString());
            jopm.Add("psn_no", dgvSettlRecord.Rows[currentIndex].Cells["PersonnelNO"].Value.ToString());
            jopm.Add("med_type", dgvSettlRecord.Rows[currentIndex].Cells["MedicalType"].Value.ToString());
            JObject jor = new JObject();
            jor.Add("data", jopm);
            // The insured area code also goes to Global.pat for every bill type, before the branch
            // below.
            Global.pat.insuplc_admdvs = dgvSettlRecord.Rows[currentIndex].Cells["insuplc_admdvs"].Value.ToString();
            // Bill type 1 sends the row to center service YH03 and shows the returned message on
            // failure; on success nothing more runs in this handler. Bill type -1 calls print(),
            // and any other value does nothing.
            if (type == "1")
            {
                
                // A new InvokeHelper is created for this call, separate from the invoker that
                // cityGetFastReportParams uses.
                InvokeHelper invoker = new InvokeHelper();
                var citySynchronize = invoker.invokeCenterService("YH03", JsonHelper.setCenterInpar("YH03", jor));

                string errMsg;
                if (JsonHelper.parseCenterRtnValue(citySynchronize, out errMsg) != 0)
                {
                    MessageBox.Show("打印失败：" + errMsg);
                    return;
                }
            }
            else if (type == "-1")
            {
                //开始打印
                try
                {
                    // Errors from print() are written to the log and shown to the user, so the
                    // form stays open.
                    print();
                }
                catch (Exception ex)
                {
                    Global.writeLog("结算单打印异常:" + ex.Message);
                    MessageBox.Show("打印异常:" + ex.Message);
                }
            }
        }




        public void btnDesign_Click(object sender, EventArgs e)
        {
            // An empty grid shows the query prompt instead. A grid with rows but no current row
            // throws inside the try, and the exception message is shown.
            if (dgvSettlRecord.RowCount > 0)
            {
                try
                {
                    // The table row is the one bound to the current grid row, so it stays the
                    // chosen settlement when the grid is sorted.
                    DataTable dt = (DataTable)dgvSettlRecord.DataSource;
                    int currentIndex = dt.Rows.IndexOf(((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row);
                    Global.pat.admType = int.Parse(dgvSettlRecord.CurrentRow.Cells["admType"].Value.ToString());
                    string admID = dt.Rows[currentIndex]["AdmID"].ToString();
                    string StlID = dt.Rows[currentIndex]["SettlementID"].ToString();
                    string validFlag = dt.Rows[currentIndex]["ValidFlag"].ToString();
                    string MdtrtID = dt.Rows[currentIndex]["MdtrtID"].ToString();
                    string billType = dt.Rows[currentIndex]["BillType"].ToString();

                    // Y requests design mode, so the report opens in its designer with this
                    // settlement's data.
                    JObject jref = GetFastReportParams("Y", admID, MdtrtID, StlID, validFlag, billType);

                    string errMsg;
                    if (JsonHelper.parseIrisRtnValue(jref, out errMsg) != 0)
                    {
                        MessageBox.Show("获取FastReport入参失败：" + errMsg);
                        return;
                    }

                    // The result field holds the serialized request string that FastReportPrint
                    // takes.
                    string fastReport = JsonHelper.getDestValue(jref, "result");
    

                    // 调用FastReport公共方法
                    if (FastReportPrint(fastReport, out errMsg) != 0)
                    {
                        MessageBox.Show("调用FastReport设计失败！" + errMsg);
                        return;
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                MessageBox.Show("请先查询结算数据!");
            }

        } 

        /// <summary>
        /// Disposes the form once it has closed, which releases the grid and its other controls.
        /// </summary>
        private void SettlementChecklist_FormClosed(object sender, FormClosedEventArgs e)
        {
            Dispose();
        }
    }

}
