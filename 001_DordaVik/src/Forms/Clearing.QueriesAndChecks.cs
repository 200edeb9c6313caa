/*
 * Queries and reversal actions for the clearing form. Most handlers build a SQL string from the
 * form's filter controls and wrap it as {"params":[{"sqlStr": sql}], "code": ...}. They send it
 * through InvokeHelper.invokeInsuService and bind result.data, converted to a DataTable, to a
 * grid. Other handlers call per-record helpers such as CancleClearing_Single, OthPlcCheck_Single
 * and queryHisSettlementInfo, which return 0 on success and give an error text through their out
 * parameter. Others send a message to invokeCenterService and judge the reply with
 * JsonHelper.parseCenterReturnJson. The batch check sets the grid's current cell to each row in
 * turn before calling the single-record check, and the date buttons shift the picker pairs by a
 * month or a day.
 */
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// The interface combo box is bound to a DataTable, so the selected row supplies both the
        /// hospital and interface IDs for the filter, and the grid shows whatever rows the service
        /// returns for that SQL.
        /// </summary>
        private void btnQueryClearing_Click(object sender, System.EventArgs e)
        {
            //1、查询参数
            DataTable dt = (DataTable)cbInterface_3.DataSource;
            // SelectedIndex is used directly as a row index into the bound table, so the combo box
            // items must line up one to one with dt.Rows; with no selection the index is -1 and
            // the row lookup throws.
            int i = cbInterface_3.SelectedIndex;
            // Hosp_Dr and Interface_Dr are inserted without quotes, so they are compared as
            // numeric columns.
            string sql = "SELECT * from  BS_MedInsuClearingRecord where Hosp_Dr=" + dt.Rows[i]["HospitalDr"].ToString();
            sql += " and Interface_Dr =" + dt.Rows[i]["ID"].ToString();

            // Index 0 of the time-way group filters on OccurTime; any other index requires the
            // record's whole Begndate–Enddate span to fall inside the picked days.
            if (rbgTimeWay.SelectedIndex == 0)
            {
                // The strict comparisons leave out a record stamped exactly 00:00:00 on the start
                // day or 23:59:59 on the end day, while the inclusive Begndate/Enddate branch
                // keeps them.
                sql += " and OccurTime>'" + dpST_3.Value.ToString("yyyy-MM-dd 00:00:00") + "'";
                sql += " and OccurTime<'" + dpED_3.Value.ToString("yyyy-MM-dd 23:59:59") + "'";
            }
            else
            {
                sql += " and Begndate>='" + dpST_3.Value.ToString("yyyy-MM-dd 00:00:00") + "'";
                sql += " and Enddate<='" + dpED_3.Value.ToString("yyyy-MM-dd 23:59:59") + "'";
            }
 

            // Index 0 adds no validity filter, index 1 keeps ValidFlag 1, and every other index
            // keeps ValidFlag -1.
            if (cbValid_3.SelectedIndex != 0)
            {
                if (cbValid_3.SelectedIndex == 1) { sql += " and ValidFlag =1"; }
                else sql += " and ValidFlag =-1";
            }

            // Only indexes 0 and 1 add an InsuBusinessID condition; any other selection leaves the
            // business ID unfiltered.
            switch(rg_querType.SelectedIndex)
            {
                case 0:
                    sql += " And InsuBusinessID='3202a' ";
                    break;
                case 1:
                    sql += " And InsuBusinessID='1608' ";
                    break;
            }
            // The SQL travels as sqlStr inside the single element of the params array, next to the
            // service code.
            JObject subInput = new JObject();
            subInput.Add("sqlStr", sql);
            //2、发送请求
            JArray arr = new JArray();
            arr.Add(subInput);
            JObject postPara = new JObject();
            postPara.Add("params", arr);
            postPara.Add("code", "09010069");
            //3、解析返回报文
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject outInfo = invokeHelper.invokeInsuService(postPara.ToString(),"查询清算信息");
            // A reply without result or data gives a null token from the JObject indexer, and the
            // chained access then throws instead of clearing the grid.
            DataTable dataSource = (DataTable)outInfo["result"]["data"].ToObject(typeof(DataTable));
            //4、显示结果
            dgvClearingData.DataSource = dataSource;
        }

        /// <summary>
        /// Index 0 of rg_querType routes to CancleClearing_Single and any other index to
        /// CancleOthPlcClearing_Single; a non-zero return shows the error text the helper filled
        /// in.
        /// </summary>
        private void btnCancleClearing_Click(object sender, System.EventArgs e)
        {
            string error = "";
            if (rg_querType.SelectedIndex == 0)
            {
                //1、清算撤销Single
                if (CancleClearing_Single(out error) != 0)
                {
                    MessageBox.Show("撤销清算失败：" + error);
                }
                else
                {
                    MessageBox.Show("撤销清算成功");
                }
            }
            else
            {
                //2、清算撤销OthPlcSingle
                if (CancleOthPlcClearing_Single(out error) != 0)
                {
                    MessageBox.Show("异地撤销清算失败：" + error);
                }
                else
                {
                    MessageBox.Show("异地撤销清算成功");
                }
            }
        }

        private void btnAddMonth_Click(object sender, System.EventArgs e)
        {
            // AddMonths clamps to the target month's length, so a start on day 31 moved into a
            // 30-day month lands on day 30.
            dpST_2.Value = dpST_2.Value.AddMonths(1);
            // The end is derived from the new start: AddDays(1 - Day) goes back to day 1,
            // AddMonths(1) moves to day 1 of the next month, and AddMinutes(-1) steps back to
            // 23:59 of the last day. For example, a start of day 15 at 00:00 gives an end on the
            // last day of that month at 23:59, keeping the start's time of day minus one minute.
            dpED_2.Value = dpST_2.Value.AddDays(1 - dpST_2.Value.Day).AddMonths(1).AddMinutes(-1);
        }

        private void btnReduceMonth_Click(object sender, System.EventArgs e)
        {
            dpST_2.Value = dpST_2.Value.AddMonths(-1);
            // The end is recomputed with the same last-minute-of-month rule after the start moves
            // back.
            dpED_2.Value = dpST_2.Value.AddDays(1 - dpST_2.Value.Day).AddMonths(1).AddMinutes(-1);
        }

        private void uiButton3_Click(object sender, System.EventArgs e)
        {
            //1、查询参数
            string sql = "SELECT * ";
            // Settlement rows are filtered by the hospital in Global.inf. The time bounds use the
            // pickers' Text, so the comparison uses whatever format the pickers display, not a
            // fixed format string.
            sql += " FROM  BS_MedInsuSettlement WHERE Hospital_Dr=" + DordaVik.Variables.Global.inf.hospitalDr;
            sql += " and OccurTime>'" + dpST_O.Text + "'";
            sql += " and OccurTime<'" + dpED_O.Text + "'";
            sql += " and Interface_dr =1";
            // Interface 1 rows whose area code is one of these two values are excluded here, which
            // is the reverse of the area filter in Btn_Query_Click.
            sql += " and (InsuranceAreaCode<>'539900' and InsuranceAreaCode<>'530100')";

            // An empty combo text means no clearing-type filter; otherwise the bound
            // SelectedValue, not the shown text, goes into the SQL.
            if (cbxClrType_O.Text != "")
            {
                sql += " and ClearingType ='" + cbxClrType_O.SelectedValue + "'";
            }
            if (cbxValid_O.SelectedIndex != 0)
            {
                if (cbxValid_O.SelectedIndex == 1) { sql += " and ValidFlag =1"; }
                else sql += " and ValidFlag =-1";
            }

            JObject subInput = new JObject();
            subInput.Add("sqlStr", sql);
            //2、发送请求
            JArray arr = new JArray();
            arr.Add(subInput);
            JObject postPara = new JObject();
            postPara.Add("params", arr);
            postPara.Add("code", "09010059");
            //3、解析返回报文
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject outInfo = invokeHelper.invokeInsuService(postPara.ToString(), "查询结算信息");
            // The data token is serialized to a string and deserialized into a DataTable, giving
            // the same table shape as ToObject in the other queries.
            DataTable dataSource = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(outInfo["result"]["data"].ToString(),typeof(DataTable));

            //4、显示结果
            dgvOthCheck.DataSource = dataSource;
        }

        private void tsmOthPlcCheck_Click(object sender, System.EventArgs e)
        {
            string error = "";
            // A single check on whatever record OthPlcCheck_Single works from; 0 means success and
            // error holds the reason otherwise.
            if (OthPlcCheck_Single(out error) != 0)
            {
                MessageBox.Show("对账失败：" + error);
            }
            else
            {
                MessageBox.Show("对账成功");
            }
        }

        private void uiSymbolButton2_Click(object sender, System.EventArgs e)
        {
            // Both ends move by one day, so the width of the range is kept.
            dpST_O.Value = dpST_O.Value.AddDays(1);
            dpED_O.Value = dpED_O.Value.AddDays(1);
        }

        /// <summary>
        /// 获取findStr在inputStr中出现的的起始位置下标列表
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="findStr"></param>
        /// <returns></returns>
        private System.Collections.ArrayList getIndexArray(string inputStr, string findStr)
        {
            // Matches are found without overlap: after each hit the search resumes just past the
            // match, so searching "aa" in "aaaa" gives indexes 0 and 2. The loop ends when no
            // further match exists or the start passes the end of the text.
            System.Collections.ArrayList indexArray = new System.Collections.ArrayList();
            int startIndex = 0;
            while (startIndex < inputStr.Length)
            {
                int index = inputStr.IndexOf(findStr, startIndex);
                if (index >= 0)
                {
                    indexArray.Add(index);
                    startIndex = index + findStr.Length;
                }
                else
                {
                    break;
                }
            }
            return indexArray;
        }

        private void uiButton2_Click(object sender, System.EventArgs e)
        {
            // The grid must already be bound to a DataTable by the settlement query; the loop
            // count comes from that table.
            DataTable dgvDT = (DataTable)dgvOthCheck.DataSource;
            string error = "";
            int count = 0;
            // The table's row count indexes dgvOthCheck.Rows, which assumes the grid shows exactly
            // one row per table row in the same order.
            for (int i = 0; i < dgvDT.Rows.Count; i++)
            {
                // Each check runs with row i as the grid's current row; a failure does not stop
                // the loop, so every row is checked.
                dgvOthCheck.CurrentCell = dgvOthCheck.Rows[i].Cells[0];
                if (OthPlcCheck_Single(out error) != 0)
                {
                    string currTitle = "【当前人员】：";
                    // Because the grid is bound to a DataTable, DataBoundItem is a DataRowView,
                    // and the named columns must be present in the returned data.
                    DataRowView row = (DataRowView)dgvOthCheck.Rows[i].DataBoundItem;
                    string hoverTip = currTitle + row["PatientName"].ToString()
                                                   + "，结算编号：" + row["SettlementID"].ToString()
                                                   + "，清算类别：" + row["ClearingType"].ToString()
                                                   + "，就诊类别(1门诊2住院)：" + row["admType"].ToString();
                    // Each failure adds one line to the log, starting with the heading that is
                    // later highlighted.
                    rtbOthCheckResultRecord.AppendText(hoverTip + ";对账失败：" + error + "\r\n");
                    count++;
                }
            }
            if (count == 0)
            {
                rtbOthCheckResultRecord.AppendText("当前所有人员对账成功！\r\n");
            }
            else
            {
                //关键词标红
                string slectTitle = "【当前人员】";
                // The search covers the whole log, which is appended to and never cleared here, so
                // headings from earlier runs are coloured again too.
                System.Collections.ArrayList indexArray = getIndexArray(rtbOthCheckResultRecord.Text, slectTitle);
                for (int i = 0; i < indexArray.Count; i++)
                {
                    int index = (int)indexArray[i];
                    // Each match is selected and restyled in place; the new Font copies the
                    // selection's font and ORs Bold into its existing style, so italic or
                    // underline is kept.
                    rtbOthCheckResultRecord.Select(index, slectTitle.Length);
                    rtbOthCheckResultRecord.SelectionColor = System.Drawing.Color.Red;
                    System.Drawing.Font currentFont = rtbOthCheckResultRecord.SelectionFont;
                    System.Drawing.Font newFont = new System.Drawing.Font(currentFont, currentFont.Style | System.Drawing.FontStyle.Bold);
                    rtbOthCheckResultRecord.SelectionFont = newFont;
                }
            }
        }

        private void tsmHandCheck_Click(object sender, System.EventArgs e)
        {
            //构建3202的交易报文
            JObject settlInfo = JObject.Parse(rtbCheckDetailLog.Text);
            //发送交易报文
            InvokeHelper centerHelper = new InvokeHelper();
            // setCenterInpar wraps the parsed object with the "3202" code into the center request,
            // and the same code is passed as the transaction to invokeCenterService.
            JObject result = centerHelper.invokeCenterService("3202", Helper.JsonHelper.setCenterInpar("3202", settlInfo.ToString()));
            string error;
            // parseCenterReturnJson returns 0 on success, and on success the reply's output node
            // is shown in the message.
            if (Helper.JsonHelper.parseCenterReturnJson(result, out error) != 0)
            {
                MessageBox.Show("【3202】医保明细对账失败：" + error);
            }
            else
            {
                MessageBox.Show("【3202】医保明细对账成功：" + result["output"]);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Btn_Query_Click(object sender, System.EventArgs e)
        {
            //1、查询参数
            DataTable dt = (DataTable)cbxInterface.DataSource;
            int i = cbxInterface.SelectedIndex;
            // Every amount is multiplied by BillType so that rows with BillType -1 subtract. For
            // example, a 100 charge with BillType 1 and its reversal with BillType -1 sum to 0
            // while the count is 2.
            string sql = "SELECT SUM(BillType*Sumamt) AS medfee_sumamt,count(*) AS fixmedins_setl_cnt,SUM(BillType*PersonCashPay) AS cash_payamt,  ";
            sql += " SUM(billType*AccountPaySumamt) AS acct_pay,SUM(BillType*FundPaySumamt) AS fund_pay_sumamt ";
            // gs collects the GROUP BY columns, each followed by a comma, in the same order as the
            // grouping columns added to the SELECT list.
            string gs = " Group By";
            // Each checked item adds one column to both SELECT and GROUP BY; aliases appear only
            // in SELECT because GROUP BY must use the real column names.
            if (cbgGroupSet.GetItemCheckState(0))
            {
                sql += ",Interface_Dr";
                gs += " Interface_Dr,";
            }
            if (cbgGroupSet.GetItemCheckState(1))
            {
                sql += ",InsuranceType as insutype";
                gs += " InsuranceType,";
            }
            if (cbgGroupSet.GetItemCheckState(2))
            {
                sql += ",ClearingType as clr_type";
                gs += " ClearingType,";
            }
            if (cbgGroupSet.GetItemCheckState(3))
            {
                sql += ",ClearingOrgan as setl_optins";
                gs += " ClearingOrgan,";
            }
            if (cbgGroupSet.GetItemCheckState(4))
            {
                sql += ",BillType";
                gs += " BillType,";
            }

            sql = sql + " FROM BS_MedInsuSettlement WHERE Hospital_Dr=" + Global.inf.hospitalDr;
            sql = sql + " and OccurTime>'" + dpST.Text + "'";
            sql = sql + " and OccurTime<'" + dpED.Text + "'";
            // The interface filter uses the table row at the combo's SelectedIndex and is applied
            // only when the combo text is not empty.
            if (cbxInterface.Text != "")
            {
                sql = sql + " and Interface_Dr =" + dt.Rows[i]["ID"].ToString();
            }
            if (cbxInsuType.Text != "")
            {
                sql = sql + " and InsuranceType ='" + cbxInsuType.SelectedValue + "'";
            }
            if (cbxClrType.Text != "")
            {
                sql = sql + " and ClearingType ='" + cbxClrType.SelectedValue + "'";
            }
            if (tbSettlOption.Text != "")
            {
                // Single quotes in the typed organ name are doubled so the text stays a single SQL
                // string literal.
                sql = sql + " and ClearingOrgan ='" + tbSettlOption.Text.Replace("'", "''") + "'";
            }
            if (cbxValid.SelectedIndex != 0)
            {
                // Index 1 keeps valid normal bills (ValidFlag 1, BillType 1); any other non-zero
                // index keeps ValidFlag 0 with BillType -1.
                if (cbxValid.SelectedIndex == 1) sql += " and ValidFlag =1 and BillType=1";
                else sql += " and ValidFlag =0 and BillType=-1";
            }
            // For interface 1, only the two listed area codes are summed.
            if (Global.inf.interfaceDr == 1)
            {
                sql += " and (InsuranceAreaCode='539900' or InsuranceAreaCode='530100')";
            }
            // With any grouping checked, the trailing comma is removed. For example, items 1 and 2
            // give " Group By InsuranceType, ClearingType". With none checked the query returns a
            // single total row.
            if (gs != " Group By")
            {
                gs = gs.Remove(gs.Length - 1, 1);
                sql += gs;
            }
            JObject subInput = new JObject();
            subInput.Add("sqlStr", sql);
            //2、发送请求
            JArray arr = new JArray();
            arr.Add(subInput);
            JObject postPara = new JObject();
            postPara.Add("params", arr);
            postPara.Add("code", "09010061");
            //3、解析返回报文
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject outInfo = invokeHelper.invokeInsuService(postPara.ToString(), "查询汇总结算信息");
            DataTable dataSource = (DataTable)outInfo["result"]["data"].ToObject(typeof(DataTable));
            //4、显示结果
            this.dgvSettlSummary.DataSource = dataSource;
            // The detail grid is emptied so it does not keep rows that belong to an earlier
            // summary.
            this.dgvHisSettlRec.DataSource = null;
        }

        private void btnBatchCheck_Click(object sender, System.EventArgs e)
        {
        }

        private void btnPatchClr_Click(object sender, System.EventArgs e)
        {
        }

        private void cmsClearing_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void dgvSettlSummary_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            string ret;
            // queryHisSettlementInfo returns 0 on success; otherwise its out text is shown as is.
            if (queryHisSettlementInfo(out ret) != 0)
            {
                MessageBox.Show(ret);
            }
        }

        private void uiButton6_Click(object sender, System.EventArgs e)
        {
            FormSetter.GridViewSetter gridViewSetter = new FormSetter.GridViewSetter();
            gridViewSetter.SetHeaderTextOfSetlSelectRec(dgv_Query);


            string query_Type = "";
            string refdsetl_flag = "0";
            //初步判断交易号
            if (chbg_BusinessType.GetItemCheckState(0))
            {
                //按时间段查询
                query_Type = "5262";
            }
            if (chbg_BusinessType.GetItemCheckState(1))
            {
                //非税收优惠查询
                query_Type = "5267";
            }

            MessageBox.Show("选择交易号" + query_Type);

            //点击复选框，异地交易
            if (Chk_RefdSetlFlag.Checked)
            {
                refdsetl_flag = "1";
            }
            else
            {
                refdsetl_flag = "0";
            }

            //判空
            if (dt_ST.Text == "" || dt_ET.Text == "" || tb_PageNum.Text == "" || tb_PageSize.Text == "")
            {
                MessageBox.Show("红色必填项不能为空！");
            }
            else
            {
                //构建报文
                dynamic input = new JObject();
                // The day range is widened to whole days, from 00:00:00 on the start date to
                // 23:59:59 on the end date.
                input.q_begntime = dt_ST.Value.ToString("yyyy-MM-dd 00:00:00");
                input.q_endtime = dt_ET.Value.ToString("yyyy-MM-dd 23:59:59");
                input.med_type = cbxYllb.SelectedValue;
                input.page_num = tb_PageNum.Text;
                input.page_size = tb_PageSize.Text;
                // Person number, certificate number and is_clr_flag "0" are added only for "5262".
                if (query_Type == "5262")
                {
                    input.psn_no = tb_PsnNo.Text;
                    input.is_clr_flag = "0";
                    input.certno = tb_Certno.Text;
                }

                JObject para = new JObject();
                // The query fields are nested under "data" before setCenterInpar wraps them with
                // the chosen code.
                para.Add("data", input);
                //发送交易报文
                CenterBusiness centerBusiness = new CenterBusiness();
                JObject signInRtn;
                // A sign-in call is made before every query.
                centerBusiness.signIn(out signInRtn);
                InvokeHelper centerHelper = new InvokeHelper();
                JObject result = centerHelper.invokeCenterService(query_Type, Helper.JsonHelper.setCenterInpar(query_Type, para.ToString()));

                //解析结果
                string error;
                if (Helper.JsonHelper.parseCenterReturnJson(result, out error) != 0)
                {
                    MessageBox.Show("【" + query_Type + "】结算信息按时间段查询失败：" + error);
                }
                else
                {
                    string page_size = result["output"]["page_info"]["size"].ToString();
                    string page_record_counts = result["output"]["page_info"]["record_counts"].ToString();

                    DataTable dt = (DataTable)result["output"]["result"].ToObject(typeof(DataTable));
                    // An empty or "0" record count only shows a message, so the grid keeps
                    // whatever it showed before.
                    if (page_record_counts == "" || page_record_counts == "0")
                    {
                        MessageBox.Show("查询成功,但返回结果集为空！请检查当前时间是否存在医保结算信息或查询条件是否正确！");
                    }
                    else
                    {
                        dgv_Query.DataSource = dt;//结果集
                        // Removing the handler before adding it keeps exactly one subscription,
                        // however many times the query is run.
                        dgv_Query.RowStateChanged -= Dgv_Query_RowStateChanged;
                        dgv_Query.RowStateChanged += Dgv_Query_RowStateChanged;//显示序列号
                    }
                }
            }


        }

        private void Dgv_Query_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Row headers show 1-based positions, so the first row displays 1.
            e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        private void chbg_BusinessType_ValueChanged(object sender, int index, string text, bool isChecked)
        {
        }



        private void dgv_Query_Page_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgv_Query_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void cbxInsuType_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void gbConditionSet_Click(object sender, System.EventArgs e)
        {

        }
    }
}
