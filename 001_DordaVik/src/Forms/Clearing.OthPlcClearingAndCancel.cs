/*
 * Sends out-of-region clearing, its revoke and the revoke of stored clearings to the insurance
 * centre, and keeps a local clearing record in step with the result. Each method reads the grid's
 * current row, signs in through CenterBusiness, sends one centre transaction through InvokeHelper,
 * and returns 0 on success or -1 with error set. After the centre accepts, OthPlcClearing_Single
 * inserts a record, and the two Cancle methods set an existing record's ValidFlag to -1, all
 * through code 09010067. OthPlcClearingBack_Single stops after the centre call. The methods read
 * and write shared state in Global.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Entity;
using DordaVik.Helper;
using DordaVik.Variables;
using Sunny.UI;


namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {

        #region 异地清算

        //异地清算
        private int OthPlcClearing_Single(out String error)
        {
            // A non-empty insurance place overwrites the shared Global.inf.areaCode, which later
            // calls also see; an empty box keeps whatever value was there before.
            if (tbInsuPlc.Text != "") Global.inf.areaCode = tbInsuPlc.Text;
            error = "";
            DataTable dt = (DataTable)dgvClearingSum.DataSource;
            // The grid row is mapped back through its DataRowView, so the index points into the
            // DataTable even when the grid view is sorted; with no current row, CurrentRow is null
            // and this line throws.
            int rowIdx = dt.Rows.IndexOf(((DataRowView)dgvClearingSum.CurrentRow.DataBoundItem).Row);

            // The request is built as XML text; Trim removes surrounding quote characters from the
            // amounts, so "\"1234.50\"" is sent as 1234.50. MON_SETL_APPY_ID is the end date, e.g.
            // 2024-03-31 gives 20240331.
            string insuinfo = " <DATA><INPUTS><INPUT>  <MON_SETL_APPY_ID>" + dpED_2.Value.ToString("yyyyMMdd") + "</MON_SETL_APPY_ID>  <FIXMEDINS_NO>" + dt.Rows[rowIdx]["FIXMEDINS_NO"].ToString() + "</FIXMEDINS_NO> <CLR_CNT>" + dt.Rows[rowIdx]["psntime"].ToString() + "</CLR_CNT>  <MEDFEE_SUMAMT>" + dt.Rows[rowIdx]["medfee_sumamt"].ToString().Trim('\"') + "</MEDFEE_SUMAMT> <OPTINS_PAY_SUMAMT>" + dt.Rows[rowIdx]["optins_pay_sumamt"].ToString().Trim('\"') + "</OPTINS_PAY_SUMAMT>  <BEGNDATE>" + dpST_2.Value.ToString("yyyyMMdd") + "</BEGNDATE> <ENDDATE>" + dpED_2.Value.ToString("yyyyMMdd") + "</ENDDATE> <OPTER_NAME>" + dt.Rows[rowIdx]["OPTER_NAME"].ToString() + "</OPTER_NAME>  </INPUT></INPUTS></DATA>";

            //1.登录中心服务器
            CenterBusiness business = new CenterBusiness();
            JObject rtnTemp = new JObject();
            // The sign-in result in rtnTemp is not inspected; the centre call below runs either
            // way.
            business.signIn(out rtnTemp);

            //2.生成异地清算入参
            InvokeHelper invoker = new InvokeHelper();

            JObject rtnObj = invoker.invokeCenterService("1608", JsonHelper.setCenterInpar("1608", insuinfo));
            MessageBox.Show("异地清算返参" + rtnObj.ToString());
            // A non-zero result means the centre rejected the call; error is filled and no local
            // record is written.
            if (JsonHelper.parseCenterReturnJson(rtnObj, out error) != 0)
            {
                MessageBox.Show("清算失败!医保返回：" + rtnObj.ToString());
                return -1;
            }
            //3.插入清算记录
            JObject Lvas = new JObject();
            Lvas.Add("HospitalDr", Global.inf.hospitalDr); //医院sysDr：登录返回
            Lvas.Add("InterfaceDr", Global.inf.interfaceDr); //对接类型ID
            // Read from the shared Global.curEvt at this point, after the 1608 call has been made.
            Lvas.Add("ApplyID", Global.curEvt.msgid);  //清算申请ID：交易流水号
            Lvas.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            Lvas.Add("ClrWay", "1");  //清算方式：默认异地清算
            Lvas.Add("ClrType", "111");
            // CancleOthPlcClearing_Single later sends this stored month as data_ym.
            Lvas.Add("ClearYearMonth", dpED_2.Value.ToString("yyyyMM"));
            Lvas.Add("PersonTime", dt.Rows[rowIdx]["psntime"].ToString());
            Lvas.Add("Sumamt", dt.Rows[rowIdx]["medfee_sumamt"].ToString().Trim('\"'));
            // Set to the same trimmed total as Sumamt.
            Lvas.Add("MedAcceptSumamt", dt.Rows[rowIdx]["medfee_sumamt"].ToString().Trim('\"'));  //医保接受费用
            Lvas.Add("FundPay", dt.Rows[rowIdx]["optins_pay_sumamt"].ToString().Trim('\"'));   //统筹支付
            Lvas.Add("CashPay", 0);  //现金支付
            Lvas.Add("AccountPay", 0);  //账户支付
            // Begndate and Enddate stretch over whole days. CancleOthPlcClearing_Single parses
            // Enddate "2024-03-31 23:59:59" back to 20240331, the ID sent here as
            // MON_SETL_APPY_ID.
            Lvas.Add("Begndate", dpST_2.Value.ToString("yyyy-MM-dd 00:00:00"));//开始时间
            Lvas.Add("Enddate", dpED_2.Value.ToString("yyyy-MM-dd 23:59:59"));  //结束时间
            Lvas.Add("OthPlcFlag", 1);     //异地标志  1
            // The Cancle methods change this to -1 to invalidate the record.
            Lvas.Add("ValidFlag", 1);        //有效标识
            Lvas.Add("Operator", "0"); //操作员
            Lvas.Add("InsuBusinessID", "1608");
            JArray listArr = new JArray();
            listArr.Add(Lvas);
            JObject paramObj = new JObject();
            paramObj.Add("params", listArr);
            paramObj.Add("updateUserID", "0");
            paramObj.Add("HospitalDr", Global.inf.hospitalDr);
            paramObj.Add("InterfaceDr", Global.inf.interfaceDr);
            paramObj.Add("code", "09010067");

            invoker = new InvokeHelper();
            // The record is written only after the centre accepted the clearing. If this insert
            // fails, the method returns -1 even though the centre clearing already stands.
            rtnObj = invoker.invokeInsuService(paramObj.ToString(), "插入清算记录");
            MessageBox.Show("清算成功!医保返回：" + rtnObj.ToString());
            if (JsonHelper.parseIrisRtnValue(rtnObj, out error) != 0)
            {
                return -1;
            }

            return 0;

        }

        /// <summary>
        /// Revokes an out-of-region clearing using the dates and row now on screen, as XML under
        /// transaction 1618; it leaves the local record untouched.
        /// </summary>
        private int OthPlcClearingBack_Single(out String error)
        {
            if (tbInsuPlc.Text != "") Global.inf.areaCode = tbInsuPlc.Text;
            error = "";
            DataTable dt = (DataTable)dgvClearingSum.DataSource;
            // Same row lookup as in OthPlcClearing_Single, with the same null case.
            int rowIdx = dt.Rows.IndexOf(((DataRowView)dgvClearingSum.CurrentRow.DataBoundItem).Row);

            // DATA_YM is the month of the end date, as the clearing was recorded: an end date of
            // 2024-03-31 gives "202403".
            string insuinfo = "<DATA><INPUTS><INPUT>  <MON_SETL_APPY_ID>" + dpED_2.Value.ToString("yyyyMMdd") + "</MON_SETL_APPY_ID>  <FIXMEDINS_NO>" + dt.Rows[rowIdx]["FIXMEDINS_NO"].ToString() + "</FIXMEDINS_NO> <DATA_YM>" + dpED_2.Value.ToString("yyyyMM") + "</DATA_YM>  <OPTER_NAME>" + dt.Rows[rowIdx]["OPTER_NAME"].ToString() + "</OPTER_NAME>  </INPUT></INPUTS></DATA>";
            MessageBox.Show("撤销入参：" + insuinfo);
            //1.登录中心服务器
            CenterBusiness business = new CenterBusiness();
            JObject rtnTemp = new JObject();
            business.signIn(out rtnTemp);
            //2.生成异地清算入参
            InvokeHelper invoker = new InvokeHelper();
            // setCenterInpar is called twice here, once for display and once for the request
            // below.
            MessageBox.Show("撤销入参：" + JsonHelper.setCenterInpar("1618", insuinfo).ToString());
            JObject rtnObj = invoker.invokeCenterService("1618", JsonHelper.setCenterInpar("1618", insuinfo));
            MessageBox.Show("异地清算撤销返参" + rtnObj.ToString());
            if (JsonHelper.parseCenterReturnJson(rtnObj, out error) != 0)
            {
                MessageBox.Show("异地清算撤销失败!医保返回：" + rtnObj.ToString());
                return -1;
            }
            // Unlike CancleOthPlcClearing_Single, success does not set ValidFlag to -1 on any
            // stored record.
            return 0;
        }
        #endregion


        #region 撤销清算

        /// <summary>
        /// Revokes a stored clearing chosen in dgvClearingData through transaction 3204a, then
        /// marks its local record invalid.
        /// </summary>
        private int CancleClearing_Single(out String error)
        {
            error = "";
            DataTable dt = (DataTable)dgvClearingData.DataSource;
            int rowIdx = dt.Rows.IndexOf(((DataRowView)dgvClearingData.CurrentRow.DataBoundItem).Row);

            //2.生成入参
            dynamic inDto = new JObject();
            inDto.fund_pay_sumamt = dt.Rows[rowIdx]["FundPay"].ToString();
            inDto.acct_pay = dt.Rows[rowIdx]["AccountPay"].ToString();
            inDto.setl_optins = dt.Rows[rowIdx]["setl_optins"].ToString();
            // Stored dates such as "2024-03-01 00:00:00" are parsed and reduced to 20240301; a
            // value that cannot be parsed throws.
            inDto.stmt_begndate = Convert.ToDateTime(dt.Rows[rowIdx]["Begndate"].ToString()).ToString("yyyyMMdd");
            inDto.stmt_enddate = Convert.ToDateTime(dt.Rows[rowIdx]["Enddate"].ToString()).ToString("yyyyMMdd");
            inDto.insutype = dt.Rows[rowIdx]["InsuranceType"].ToString();
            inDto.med_type = dt.Rows[rowIdx]["MedType"].ToString();
            inDto.clr_type = dt.Rows[rowIdx]["ClrType"].ToString();
            //发送医保服务器
            Global.pat.insuplc_admdvs = dt.Rows[rowIdx]["setl_optins"].ToString();
            JObject sendObj = new JObject();
            // The single input object is sent inside an array under clrdata.
            sendObj.Add("clrdata", new JArray(inDto));

            //1.登录医保服务器
            CenterBusiness business = new CenterBusiness();
            JObject loginObj = new JObject();
            // Here the sign-in comes after the input is built. As in the other methods, its result
            // is not checked.
            business.signIn(out loginObj);
            InvokeHelper invoker = new InvokeHelper();
            JObject rtnObj = invoker.invokeCenterService("3204a", JsonHelper.setCenterInpar("3204a", sendObj.ToString()));
            // On failure the local record keeps ValidFlag 1.
            if (JsonHelper.parseCenterReturnJson(rtnObj, out error) != 0)
            {
                return -1;
            }

            //3.更新清算记录
            JObject Lvas = new JObject();
            Lvas.Add("HospitalDr", Global.inf.hospitalDr); //医院sysDr：登录返回
            Lvas.Add("InterfaceDr", Global.inf.interfaceDr); //对接类型ID
            // ApplyID and ClrType from the stored row pick the record to update, and ValidFlag -1
            // marks it invalid.
            Lvas.Add("ApplyID", dt.Rows[rowIdx]["ApplyID"].ToString());  //清算申请ID：交易流水号
            Lvas.Add("ClrType", dt.Rows[rowIdx]["ClrType"].ToString());  //清算类别
            Lvas.Add("ValidFlag", -1);  //有效性标记
            Lvas.Add("updateUserID", "0");
            Lvas.Add("InsuBusinessID", "3204a");  //业务类型id
            JArray listArr = new JArray();
            listArr.Add(Lvas);
            JObject paramObj = new JObject();
            paramObj.Add("params", listArr);
            paramObj.Add("updateUserID", "0");
            paramObj.Add("HospitalDr", Global.inf.hospitalDr);
            paramObj.Add("InterfaceDr", Global.inf.interfaceDr);
            paramObj.Add("code", "09010067");

            invoker = new InvokeHelper();
            rtnObj = invoker.invokeInsuService(paramObj.ToString(), "更新清算记录");
            if (JsonHelper.parseIrisRtnValue(rtnObj, out error) != 0)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// This revokes an out-of-region clearing from the local record. Unlike the screen-based
        /// revoke, it sends the application ID (the stored end date) and ClearYearMonth as JSON.
        /// </summary>
        private int CancleOthPlcClearing_Single(out String error)
        {
            error = "";
            DataTable dt = (DataTable)dgvClearingData.DataSource;
            int rowIdx = dt.Rows.IndexOf(((DataRowView)dgvClearingData.CurrentRow.DataBoundItem).Row);

            //2.生成入参
            dynamic inDto = new JObject();
            // The application ID the centre received in 1608 (MON_SETL_APPY_ID): the end date as
            // yyyyMMdd. The stored month is sent unchanged, as OthPlcClearingBack_Single sends it.
            inDto.clr_appy_evt_id = Convert.ToDateTime(dt.Rows[rowIdx]["Enddate"].ToString()).ToString("yyyyMMdd");
            // Sent as a plain month string, e.g. 202403.
            inDto.data_ym = dt.Rows[rowIdx]["ClearYearMonth"].ToString();
            //发送医保服务器
            JObject sendObj = new JObject();
            // Unlike clrdata in CancleClearing_Single, this is a single object under data, not an
            // array.
            sendObj.Add("data", inDto);

            //1.登录医保服务器
            CenterBusiness business = new CenterBusiness();
            JObject loginObj = new JObject();
            business.signIn(out loginObj);
            InvokeHelper invoker = new InvokeHelper();
            // The transaction code is the same as in OthPlcClearingBack_Single, but the body here
            // is JSON, not XML.
            JObject rtnObj = invoker.invokeCenterService("1618", JsonHelper.setCenterInpar("1618", sendObj.ToString()));
            if (JsonHelper.parseCenterReturnJson(rtnObj, out error) != 0)
            {
                return -1;
            }

            //3.更新清算记录
            JObject Lvas = new JObject();
            Lvas.Add("HospitalDr", Global.inf.hospitalDr); //医院sysDr：登录返回
            Lvas.Add("InterfaceDr", Global.inf.interfaceDr); //对接类型ID
            Lvas.Add("ApplyID", dt.Rows[rowIdx]["ApplyID"].ToString());  //清算申请ID：交易流水号
            Lvas.Add("ClrType", dt.Rows[rowIdx]["ClrType"].ToString());  //清算类别
            Lvas.Add("ValidFlag", -1);  //有效性标记
            Lvas.Add("updateUserID", "0");
            Lvas.Add("InsuBusinessID", "1618");  //业务类型id
            JArray listArr = new JArray();
            listArr.Add(Lvas);
            JObject paramObj = new JObject();
            paramObj.Add("params", listArr);
            paramObj.Add("updateUserID", "0");
            paramObj.Add("HospitalDr", Global.inf.hospitalDr);
            paramObj.Add("InterfaceDr", Global.inf.interfaceDr);
            paramObj.Add("code", "09010067");

            invoker = new InvokeHelper();
            // Runs only after the centre accepted the revoke. If it fails, the centre revoke
            // stands while the record stays valid.
            rtnObj = invoker.invokeInsuService(paramObj.ToString(), "更新清算记录");
            if (JsonHelper.parseIrisRtnValue(rtnObj, out error) != 0)
            {
                return -1;
            }
            return 0;
        }

        #endregion

    }
}
