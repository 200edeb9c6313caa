/*
 * Drives detail reconciliation and clearing summaries for the Clearing form. CheckDetail_Single
 * runs a fixed chain: export and compress, upload, the 3202 call built from the selected
 * dgvSettlSummary row and the dpST/dpED range, download of the result zip, and unpacking of
 * result.txt into dgvCenterSettlRec. Each step returns 0 or -1 and hands its result or error to
 * the next through outParam. tsmAICheck then matches settlement IDs between the HIS and center
 * grids in both directions. btnQueryClrSum builds SQL from the _2 filters into dgvClearingSum, and
 * tmsClearing_2 runs local or other-place clearing by rg_ClearType.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using Sunny.UI;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// Returns 0 with the center's file query number in outParam and the result file name in
        /// fileName, or -1 with an error; a missing current row or column throws and lands in the
        /// catch.
        /// </summary>
        private int checkDetail(string file_qury_no, out string outParam, out string fileName)
        {
            fileName = "";
            try
            {
                DataTable dt = (DataTable)dgvSettlSummary.DataSource;
                // Maps the grid's current row back to its DataTable index through DataRowView, so
                // the right record is read even when the grid is sorted.
                int index = dt.Rows.IndexOf(((DataRowView)dgvSettlSummary.CurrentRow.DataBoundItem).Row);

                Variables.Global.inf.areaCode = "";
                dynamic fileinfo = new JObject();

                // Each literal pair of backslashes becomes one, so a\\b is sent as a\b;
                // downloadZIP does the same.
                fileinfo.file_qury_no = file_qury_no.Replace("\\\\", "\\");
                fileinfo.clr_type = dt.Rows[index]["clr_type"].ToString();
                fileinfo.setl_optins = dt.Rows[index]["setl_optins"].ToString();
                // The period comes from dpST and dpED, not from the _2 pickers used by the summary
                // query.
                fileinfo.stmt_begndate = dpST.Value.ToString("yyyy-MM-dd HH:mm:ss");
                fileinfo.stmt_enddate = dpED.Value.ToString("yyyy-MM-dd HH:mm:ss");
                fileinfo.medfee_sumamt = dt.Rows[index]["medfee_sumamt"].ToString();
                fileinfo.fund_pay_sumamt = dt.Rows[index]["fund_pay_sumamt"].ToString();
                fileinfo.cash_payamt = dt.Rows[index]["cash_payamt"].ToString();
                fileinfo.fixmedins_setl_cnt = dt.Rows[index]["fixmedins_setl_cnt"].ToString();

                JObject data = new JObject();
                data.Add("data", fileinfo);

                InvokeHelper invokeHelper = new InvokeHelper();
                // The payload is wrapped as a data object, turned into text and framed by
                // setCenterInpar for code 3202.
                JObject jo_ret = invokeHelper.invokeCenterService("3202", JsonHelper.setCenterInpar("3202", data.ToString()));
                // On failure outParam keeps the message produced by parseCenterReturnJson.
                if (JsonHelper.parseCenterReturnJson(jo_ret, out outParam) != 0)
                {
                    return -1;
                }

                // On success outParam is overwritten with the query number under output.fileinfo;
                // CheckDetail_Single passes it and fileName to downloadZIP.
                outParam = JsonHelper.getDestValue(jo_ret, "output.fileinfo.file_qury_no");
                fileName = JsonHelper.getDestValue(jo_ret, "output.fileinfo.filename");

                return 0;
            }
            catch (Exception e)
            {
                outParam = "checkDetail:" + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// Returns 0 with the local zip path taken from the reply's filePath, or -1 with the
        /// message from parseIrisRtnValue or the exception.
        /// </summary>
        private int downloadZIP(string file_qury_no, string fileName, out string outParam)
        {
            outParam = "";
            try
            {
             
                JObject fsDownloadIn = new JObject();

                fsDownloadIn.Add("file_qury_no", file_qury_no.Replace("\\\\", "\\"));
                fsDownloadIn.Add("filename", fileName);
                // The institution code comes from the global hospitalNO setting, not from the
                // grid.
                fsDownloadIn.Add("fixmedins_code", Variables.Global.inf.hospitalNO);

                JObject data = new JObject();
                data.Add("fsDownloadIn", fsDownloadIn);

                InvokeHelper invokeHelper = new InvokeHelper();
                // Unlike checkDetail, the JObject itself is framed with code 9102, and the result
                // is turned into text for DownloadCenterFile.
                JObject jo_ret = invokeHelper.DownloadCenterFile(JsonHelper.setCenterInpar("9102", data).ToString());

                string valueMsg = "";
                if (JsonHelper.parseIrisRtnValue(jo_ret, out valueMsg) != 0)
                {
                    outParam = valueMsg;
                    return -1;
                }

                outParam = JsonHelper.getDestValue(jo_ret, "filePath");

                return 0;
            }
            catch (Exception e)
            {
                outParam = "downloadZIP:" + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// Unpacks the zip into a folder under Download in the working directory, reads result.txt
        /// as tab-separated lines and binds them to dgvCenterSettlRec; returns 0, or -1 with the
        /// error text.
        /// </summary>
        private int importToDgvCenterSetlRec(string fileName, string zipFilePath, out string outParam)
        {
            outParam = "";
            try
            {
                // Drops the first character and the last three of fileName: the 7-character name
                // a12.zip gives "12.".
                string unzipDir = fileName.Substring(1, fileName.Length - 4);
                string downloadDir = Path.GetFullPath(Environment.CurrentDirectory + "\\Download\\");
                unzipDir = Path.GetFullPath(downloadDir + unzipDir);
                // After GetFullPath resolves any .. segments, a folder outside Download is
                // rejected with -1 before anything is deleted or extracted.
                if (!unzipDir.StartsWith(downloadDir, StringComparison.OrdinalIgnoreCase))
                {
                    outParam = "importToDgvCenterSetlRec:无效的文件名 " + fileName;
                    return -1;
                }
                // Cuts the last four characters, so C:\d\x.zip becomes C:\d\x, and a file already
                // at that path is removed.
                string unzipFilePath = zipFilePath.Substring(0, zipFilePath.Length - 4);

                if(File.Exists(unzipFilePath))
                {
                    File.Delete(unzipFilePath);
                }

                if(! Directory.Exists(unzipDir))
                {
                    Directory.CreateDirectory(unzipDir);
                }

                // ExtractToDirectory throws when an entry's target file already exists, so
                // importing the same name twice ends in the catch with -1.
                ZipFile.ExtractToDirectory(zipFilePath, unzipDir);  //解压文件到指定目录

                FormSetter.GridViewSetter gridSetter = new FormSetter.GridViewSetter();

                gridSetter.SetHeaderTextOfDgvCenterSetlRec(dgvCenterSettlRec);

                // Every line of result.txt, which must sit at the top of the archive, becomes one
                // row.
                string[] lines = File.ReadAllLines(unzipDir + "\\result.txt");
                DataTable dt = new DataTable();

                dt.Columns.Add("sn", typeof(int));
                dt.Columns.Add("psn_no", typeof(string));
                dt.Columns.Add("mdtrt_id", typeof(string));
                dt.Columns.Add("setl_id", typeof(string));
                dt.Columns.Add("msgid", typeof(string));
                dt.Columns.Add("stmt_rslt", typeof(string));
                dt.Columns.Add("refd_setl_flag", typeof(string));
                dt.Columns.Add("memo", typeof(string));
                dt.Columns.Add("medfee_sumamt", typeof(string));
                dt.Columns.Add("fund_pay_sumamt", typeof(string));
                dt.Columns.Add("acct_pay", typeof(string));

                for (int i = 0; i < lines.Length; i++)
                {
                    // The added tab gives each line one extra empty trailing field, so a line with
                    // nine values still has fields[9] for acct_pay; fewer than nine values throws
                    // and the whole import returns -1.
                    string[] fields = (lines[i] + "\t").Split('\t');

                    DataRow row = dt.NewRow();

                    // sn numbers rows from 1 in file order.
                    row["sn"] = i + 1;
                    row["psn_no"] = fields[0];
                    row["mdtrt_id"] = fields[1];
                    row["setl_id"] = fields[2];
                    row["msgid"] = fields[3];
                    row["stmt_rslt"] = fields[4];
                    row["refd_setl_flag"] = fields[5];
                    row["memo"] = fields[6];
                    row["medfee_sumamt"] = fields[7];
                    row["fund_pay_sumamt"] = fields[8];
                    row["acct_pay"] = fields[9];

                    dt.Rows.Add(row);

                }

                // Binding happens only after every line parsed, so a bad line leaves the grid's
                // previous contents in place.
                dgvCenterSettlRec.DataSource = dt;

                return 0;
            }
            catch (Exception e)
            {
                outParam = "importToDgvCenterSetlRec:" + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// Runs the whole reconciliation for the selected summary row after signing in; on success
        /// each step's outParam is the next step's input, and the first failure stops the chain
        /// with -1 and its message.
        /// </summary>
        private int CheckDetail_Single(out string outParam)
        {
            outParam = "";
            Business.CenterBusiness centerClient = new Business.CenterBusiness();
            JObject signInRet = new JObject();
            // signIn runs outside the try, so an exception from it propagates instead of becoming
            // -1.
            centerClient.signIn(out signInRet);

            try
            {
                if (exportAndCompress(out outParam) != 0)
                {
                    return -1;
                }

                // Values are copied out of outParam at once because the next call overwrites it.
                string zipPath = outParam;
                Variables.Global.writeLog("exportAndCompress:" + zipPath);

                if (uploadFileToCenter(zipPath, out outParam) != 0)
                {
                    return -1;
                }

                Variables.Global.writeLog("uploadFileToCenter:" + outParam);

                string file_qury_no = outParam;
                string fileName = "";

                if (checkDetail(file_qury_no, out outParam, out fileName) != 0)
                {
                    return -1;
                }

                // From here on the query number from the 3202 reply replaces the one from the
                // upload.
                file_qury_no = outParam;

                Variables.Global.writeLog("checkDetail:" + outParam + "///" + fileName);

                if (downloadZIP(file_qury_no, fileName, out outParam) != 0)
                {
                    return -1;
                }

                zipPath = outParam;

                Variables.Global.writeLog("downloadZIP:" + outParam);

                if (importToDgvCenterSetlRec(fileName, zipPath, out outParam) != 0)
                {
                    return -1;
                }

                Variables.Global.writeLog("importToDgvCenterSetlRec:" + outParam);

                return 0;
            }
            catch (Exception e)
            {
                outParam = "CheckDetail_Single:" + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// 序列号-显示调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvRowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Shared row-header handler: sets the header width to 60 pixels and writes the 1-based
            // row index.
            DataGridView dgv = (DataGridView)sender;

            dgv.RowHeadersWidth = 60;

            // A grid holding a single row gets no number.
            if (dgv.Rows.Count > 1)
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        /// <summary>
        /// Same numbering for this grid, without touching the header width.
        /// </summary>
        private void dgvSettlSummary_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (dgvSettlSummary.Rows.Count > 1)
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        private void dgvHisSettlRec_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (dgvHisSettlRec.Rows.Count > 1)
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        /// <summary>
        /// Returns 0 at the first row whose colName cell equals value as text, else -1; a null cell
        /// throws, shows a message box and also yields -1, which callers read as not found.
        /// </summary>
        private int compareDataGridView(string value,string colName,
            UIDataGridView dgv)
        {
            try
            {
                for(int i=0;i<dgv.RowCount;i++)
                {
                    if(dgv.Rows[i].Cells[colName].Value.ToString() == value)
                    {
                        return 0;
                    }
                }

                return -1;
            }
            catch(Exception e)
            {
                MessageBox.Show("compareDataGridView" + e.Message);
                return -1;
            }
        }

        private void tsmAICheck_Click(object sender, EventArgs e)
        {
            // Each HIS SettlementID must appear in the center's setl_id column; every miss is
            // painted red and logged. Each direction scans the other grid per row, so cost grows
            // with the product of the row counts.
            for(int i=0;i<dgvHisSettlRec.RowCount;i++)
            {
                string value = dgvHisSettlRec.Rows[i].Cells["SettlementID"].Value.ToString();
                string colName = "setl_id";

                if(compareDataGridView(value,colName, dgvCenterSettlRec) != 0)
                {
                    dgvHisSettlRec.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                    rtbCheckDetailLog.AppendText("HIS结算ID:" + value + "在中心明细中未找到数据！\r\n");
                }
             }

            // The reverse check: each center setl_id must appear in the HIS SettlementID column.
            for (int i = 0; i < dgvCenterSettlRec.RowCount; i++)
            {
                string value = dgvCenterSettlRec.Rows[i].Cells["setl_id"].Value.ToString();
                string colName = "SettlementID";

                if (compareDataGridView(value, colName, dgvHisSettlRec) != 0)
                {
                    dgvCenterSettlRec.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                    rtbCheckDetailLog.AppendText("中心结算ID:" + value + "在HIS明细中未找到数据！\r\n");
                }
            }
        }

        private void tsmCheckDetail_Batch_Click(object sender, EventArgs e)
        {

        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The row is read from the bound table through DataRowView, so grid sorting does not
            // change which record's AccountPaySumamt is shown.
            DataTable dt = (DataTable)dgvHisSettlRec.DataSource;
            int rowIndex = dt.Rows.IndexOf(((DataRowView)dgvHisSettlRec.CurrentRow.DataBoundItem).Row);

            MessageBox.Show(dt.Rows[rowIndex]["AccountPaySumamt"].ToString());
            
        }

        private void btnAddOneDay_Click(object sender, EventArgs e)
        {
            // Both ends move by one day, keeping the length of the period.
            this.dpST.Value = this.dpST.Value.AddDays(1);
            this.dpED.Value = this.dpED.Value.AddDays(1);


        }

        private void btnReduceOndDay_Click(object sender, EventArgs e)
        {
            // Same shift backwards by one day.
            this.dpST.Value = this.dpST.Value.AddDays(-1);
            this.dpED.Value = this.dpED.Value.AddDays(-1);


        }

        private void Clearing1()
        {
            int rowIndex = dgvSettlSummary.CurrentRow.Index;
            DataTable dt = (DataTable)dgvSettlSummary.DataSource;

            JObject data = new JObject();
            data.Add("", dgvSettlSummary.CurrentRow.Cells[""].Value.ToString());

        }

        /// <summary>
        /// Builds one SQL statement from the _2 filter controls, sends it under code 09010081
        /// through invokeInsuService and binds the rows to dgvClearingSum.
        /// </summary>
        private void btnQueryClrSum_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)cbInterface_2.DataSource;
            int index = cbInterface_2.SelectedIndex;

            FormSetter.GridViewSetter gridSetter = new FormSetter.GridViewSetter();

            string sql = "";

            // Index 0 selects the local summary by clearing organ, insurance type, medical type
            // and clearing type; index 1 one total for rows whose InsuranceAreaCode does not start
            // with 4201, with dates, operator and institution number as constant columns.
            switch (rg_ClearType.SelectedIndex)
            {
                case 0:
                    gridSetter.SetHeaderTextOfClearing(dgvClearingSum);
                    // Each amount is multiplied by Billtype before summing and BillType 9 rows are
                    // excluded; the CASE expressions turn codes into display names and pass
                    // unknown codes through unchanged.
                    sql = @" SELECT count(*) AS psntime,  SUM(Billtype*Sumamt) AS medfee_sumamt,  SUM(Billtype*(0.00+FundPaySumamt+AccountPaySumamt+PersonCashPay)) AS med_sumfee,  SUM(billtype*PersonCashPay) AS cash_payamt,  SUM(billtype*(0.00+AccountPaySumamt)) AS acct_pay, SUM(Convert(NUMERIC(16,2),billtype*(0.00+FundPaySumamt))) AS fund_pay_sumamt,  ClearingOrgan as setl_optins,Case ClearingOrgan when '420100' then '武汉市' when '420102' then '江岸区' when '420103' then '江汉区' when '420104' then '硚口区' when '420105' then '汉阳区' when '420106' then '武昌区' when '420107' then '青山区' when '420111' then '洪山区' when '420112' then '东西湖区' when '420113' then '汉南区' when '420114' then '蔡甸区' when '420115' then '江夏区' when '420116' then '黄陂区' when '420117' then '新洲区' when '420140' then '东湖高新开发区' when '420141' then '武汉经济开发区' when '420199' then  '武汉市市本级' else ClearingOrgan  end as setl_optins_name ,InsuranceType as insutype,MedicalType as med_type,Case MedicalType when '11' then '普通门诊' when '21' then '普通住院' when '110104' then '门诊统筹' else MedicalType end    as med_type_name,ClearingType as clr_type ";
                    sql += " FROM BS_MedInsuSettlement WHERE left(ClearingOrgan,4)='4201' and BillType<>9 ";
                    break;
                case 1:
                    gridSetter.SetHeaderTextOfClearingAllopatry(dgvClearingSum);
                    sql = " SELECT count(*) AS psntime,"
                        + " SUM(Billtype*(0.00+Sumamt)) AS medfee_sumamt,"
                        + " SUM(Billtype*(0.00+FundPaySumamt+AccountPaySumamt)) AS optins_pay_sumamt,"
                        + " '" + dpST_2.Text + "' as BEGNDATE, '" + dpED_2.Text + "' as ENDDATE, "
                        + " '管理员' as OPTER_NAME, '" + Variables.Global.inf.hospitalNO.ToString() + "' as FIXMEDINS_NO, '' as MON_SETL_APPY_ID ";
                    sql += "FROM BS_MedInsuSettlement WHERE left(InsuranceAreaCode,4)<>'4201' and BillType<>9 ";
                    break;
            }

            // These conditions follow either branch's WHERE, so both queries get them; the date
            // bounds are exclusive and use the pickers' display text.
            sql = sql + " And Hospital_Dr=" + Variables.Global.inf.hospitalDr;
            sql = sql + " And OccurTime>" + "'" + dpST_2.Text + "'";
            sql = sql + " And OccurTime<" + "'" + dpED_2.Text + "'";

            if (cbInterface_2.Text != "")
            {
                // Uses the ID column of the row at cbInterface_2's selected index in its bound
                // table.
                sql = sql + " And Interface_dr =" + dt.Rows[index]["ID"].ToString();
            }

            if (cbInsutype_2.Text != "")
            {
                sql = sql + " And InsuranceType =" + "'" + cbInsutype_2.SelectedValue + "'";
            }

            if (cbClrType_2.Text != "")
            {
                sql = sql + " And ClearingType =" + "'" + cbClrType_2.SelectedValue + "'";
            }

            if (tbSettlOption_2.Text != "")
            {
                sql = sql + " And ClearingOrgan =" + "'" + tbSettlOption_2.Text.Replace("'", "''") + "'";
            }

            if (cbClrWay_2.Text != "")
            {
                sql = sql + " And ClearingWay =" + "'" + cbClrWay_2.SelectedValue + "'";
            }

            // Index 0 means no validity filter, 1 keeps ValidFlag 1, and any other index keeps
            // ValidFlag -1.
            if (cbValid_2.SelectedIndex != 0)
            {
                if (cbValid_2.SelectedIndex == 1)
                {
                    sql += " and ValidFlag =1";
                }
                else
                    sql += " and ValidFlag =-1";
            }

            // Only the local query groups; without GROUP BY the other-place query collapses into
            // one row.
            if (rg_ClearType.SelectedIndex == 0)
            {

            sql += " Group By ClearingOrgan, InsuranceType, MedicalType, ClearingType ";
            }

            JObject sqlStr = new JObject();
            sqlStr.Add("sqlStr", sql);

            JArray paramsJa = new JArray();
            paramsJa.Add(sqlStr);

            JObject data = new JObject();
            data.Add("params", paramsJa);
            // The SQL sits in a one-element params array beside the code.
            data.Add("code", "09010081");

            InvokeHelper invokeHelper = new InvokeHelper();
            JObject data_ret = invokeHelper.invokeInsuService(data.ToString(), "查询汇总结算信息(清算)");
            // A failed reply shows the error and leaves dgvClearingSum unchanged.
            if (JsonHelper.parseIrisRtnValue(data_ret, out string error) != 0)
            {
                MessageBox.Show("查询汇总结算信息失败：" + error);
                return;
            }

            // 无汇总数据时不转换首行，显示空表
            if (rg_ClearType.SelectedIndex == 0 && data_ret["result"]["data"].HasValues)
            {
                // Json.NET's DataTable conversion takes each column's type from the first row, so
                // writing the first value as text makes the whole column text; a first value of 0
                // would otherwise give an integer column for later values such as 12.5.
                data_ret["result"]["data"][0]["fund_pay_sumamt"] = data_ret["result"]["data"][0]["fund_pay_sumamt"].ToString(Formatting.None);
                data_ret["result"]["data"][0]["acct_pay"] = data_ret["result"]["data"][0]["acct_pay"].ToString(Formatting.None);
            }
            else if (data_ret["result"]["data"].HasValues)
            {
                // The other-place result gets the same treatment for its two amount columns.
                data_ret["result"]["data"][0]["medfee_sumamt"] = data_ret["result"]["data"][0]["medfee_sumamt"].ToString(Formatting.None);
                data_ret["result"]["data"][0]["optins_pay_sumamt"] = data_ret["result"]["data"][0]["optins_pay_sumamt"].ToString(Formatting.None);
            }

            dgvClearingSum.DataSource = (DataTable)data_ret["result"]["data"].ToObject(typeof(DataTable));

        }

        /// <summary>
        /// Runs Clearing_Single for index 0 or OthPlcClearing_Single for index 1 and reports
        /// success or the returned message; any other index does nothing.
        /// </summary>
        private void tmsClearing_2_Click(object sender, EventArgs e)
        {

            string rtnMsg = "";

            switch (rg_ClearType.SelectedIndex)
            {
                case 0:
                    if (Clearing_Single(out rtnMsg)!=0)
                    {
                        MessageBox.Show("本地清算失败：" + rtnMsg);
                    }
                    else
                    {
                        MessageBox.Show("本地清算成功");
                    }

                    break;
                case 1:
                    if (OthPlcClearing_Single(out rtnMsg) != 0)
                    {
                        MessageBox.Show("异地清算失败：" + rtnMsg);
                    }
                    else
                    {
                        MessageBox.Show("异地清算成功");
                    }

                    break;
            }
            
        }
    }
}
