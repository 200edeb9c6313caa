/*
 * Both methods turn the grid row the user selected in the clearing summary into a one-item clrdata
 * array, sign in through CenterBusiness, and send it to the center service. Clearing_Single uses
 * code 3202a to clear. ClearingBack_Single uses code 3204a to undo a clearing. Only
 * Clearing_Single writes a local clearing record through invokeInsuService, and only after the
 * center reply parses as success. Each method returns 0 on success and -1 on failure, with error
 * filled by the JsonHelper parse call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using Sunny.UI;
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// 单个分类清算
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private int Clearing_Single(out string error)
        {
            error = "";
            DataTable dt = (DataTable)dgvClearingSum.DataSource;
            // Takes the DataTable row of the grid's current row, so a sorted grid still gives the
            // row the user selected; with no row selected CurrentRow is null and this throws.
            int index = dt.Rows.IndexOf(((DataRowView)dgvClearingSum.CurrentRow.DataBoundItem).Row);
            dynamic temp = new JObject();
            // Trim('\"') removes double quotes at both ends of the cell text, so a cell reading
            // "12.50" with quotes sends 12.50. Only the two amount fields are trimmed this way.
            temp.fund_pay_sumamt = dt.Rows[index]["fund_pay_sumamt"].ToString().Trim('\"');
            temp.acct_pay = dt.Rows[index]["acct_pay"].ToString().Trim('\"');
            temp.setl_optins = dt.Rows[index]["setl_optins"].ToString();
            // The statement period comes from the two date pickers, not from the row, and is
            // formatted as eight digits with no separators.
            temp.stmt_begndate = dpST_2.Value.ToString("yyyyMMdd");
            temp.stmt_enddate = dpED_2.Value.ToString("yyyyMMdd");
            temp.insutype = dt.Rows[index]["insutype"].ToString();
            temp.med_type = dt.Rows[index]["med_type"].ToString();
            temp.clr_type = dt.Rows[index]["clr_type"].ToString();
            dynamic clrdata = new JArray();
            clrdata.Add(temp);
            dynamic sheet = new JObject();
            sheet.clrdata = clrdata;

            //签到
            CenterBusiness bus = new CenterBusiness();
            JObject signInJson = new JObject();
            // Sign-in runs before every center call made by these methods.
            bus.signIn(out signInJson);

            //清算
            InvokeHelper helper = new InvokeHelper();
            // The JSON text of sheet goes to setCenterInpar with the same business code that
            // invokeCenterService receives.
            dynamic retJson = helper.invokeCenterService("3202a",
                JsonHelper.setCenterInpar("3202a", sheet.ToString()));


            // A nonzero result means the center rejected the call. The raw reply is shown and the
            // method returns before any local record is built.
            if (JsonHelper.parseCenterReturnJson(retJson, out error) != 0)
            {
                MessageBox.Show("清算失败!医保返回：" + retJson.ToString());
                return -1;
            }

            // The record repeats the selected row's values, so FundPay and AccountPay get the same
            // quote trimming as the request did.
            dynamic record = new JObject();
            record.HospitalDr = Global.inf.hospitalDr;
            record.InterfaceDr = Global.inf.interfaceDr;
            record.ApplyID = Global.curEvt.msgid;
            record.OccurTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            record.ClrWay = "";
            record.ClrType = dt.Rows[index]["clr_type"].ToString();
            // ClearYearMonth comes from the start picker alone, as year and month (yyyyMM).
            record.ClearYearMonth = dpST_2.Value.ToString("yyyyMM");
            record.PersonTime = dt.Rows[index]["psntime"].ToString();
            record.Sumamt = dt.Rows[index]["medfee_sumamt"].ToString();
            record.MedAcceptSumamt = dt.Rows[index]["med_sumfee"].ToString();
            record.FundPay = dt.Rows[index]["fund_pay_sumamt"].ToString().Trim('\"');
            record.CashPay = dt.Rows[index]["cash_payamt"].ToString();
            record.AccountPay = dt.Rows[index]["acct_pay"].ToString().Trim('\"');
            record.InsuranceType = dt.Rows[index]["insutype"].ToString();
            record.MedType = dt.Rows[index]["med_type"].ToString();
            record.setl_optins = dt.Rows[index]["setl_optins"].ToString();
            // Begndate and Enddate widen the picked days to whole days, from midnight on the start
            // date to 23:59:59 on the end date.
            record.Begndate = dpST_2.Value.ToString("yyyy-MM-dd 00:00:00");
            record.Enddate = dpED_2.Value.ToString("yyyy-MM-dd 23:59:59");
            record.OthPlcFlag = 0;
            record.ValidFlag = 1;
            record.Operator = "0";
            record.InsuBusinessID = "3202a";
            dynamic param = new JArray();
            param.Add(record);
            dynamic data = new JObject();
            // The @ prefix lets the C# keyword params be used as a member name, which produces a
            // JSON property named params.
            data.@params = param;
            data.updateUserID = "0";
            data.HospitalDr = Global.inf.hospitalDr;
            data.InterfaceDr = Global.inf.interfaceDr;
            data.code = "09010067";
            helper = new InvokeHelper();
            retJson = helper.invokeInsuService((data as JObject).ToString(), "插入清算记录");

            // This message reports the center clearing only. The insert's outcome, parsed next,
            // decides whether 0 or -1 is returned.
            MessageBox.Show("清算成功!医保返回：" + retJson.ToString());
            if (JsonHelper.parseIrisRtnValue(retJson, out error) != 0)
            {
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// 撤销分类清算
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private int ClearingBack_Single(out string error)
        {
            error = "";
            DataTable dt = (DataTable)dgvClearingSum.DataSource;
            // The row lookup works the same way as in Clearing_Single and has the same dependence
            // on a current row.
            int index = dt.Rows.IndexOf(((DataRowView)dgvClearingSum.CurrentRow.DataBoundItem).Row);
            // The request body is built field for field as in Clearing_Single. Only the business
            // code sent below differs.
            dynamic temp = new JObject();
            temp.fund_pay_sumamt = dt.Rows[index]["fund_pay_sumamt"].ToString().Trim('\"');
            temp.acct_pay = dt.Rows[index]["acct_pay"].ToString().Trim('\"');
            temp.setl_optins = dt.Rows[index]["setl_optins"].ToString();
            temp.stmt_begndate = dpST_2.Value.ToString("yyyyMMdd");
            temp.stmt_enddate = dpED_2.Value.ToString("yyyyMMdd");
            temp.insutype = dt.Rows[index]["insutype"].ToString();
            temp.med_type = dt.Rows[index]["med_type"].ToString();
            temp.clr_type = dt.Rows[index]["clr_type"].ToString();
            dynamic clrdata = new JArray();
            clrdata.Add(temp);
            dynamic sheet = new JObject();
            sheet.clrdata = clrdata;

            //签到
            CenterBusiness bus = new CenterBusiness();
            JObject signInJson = new JObject();
            bus.signIn(out signInJson);

            //清算
            InvokeHelper helper = new InvokeHelper();
            dynamic retJson = helper.invokeCenterService("3204a",
                JsonHelper.setCenterInpar("3204a", sheet.ToString()));


            // On success this method writes no local record and returns 0 straight away.
            if (JsonHelper.parseCenterReturnJson(retJson, out error) != 0)
            {
                MessageBox.Show("清算撤销失败!医保返回：" + retJson.ToString());
                return -1;
            }       
            return 0;
        }
    }
}
