/*
 * Reconciles settlement records between the HIS and the central service for the summary row
 * selected on the Clearing form. Local settlement records are queried into a grid, written as
 * tab-separated text into a timestamped folder under Download, zipped, and sent to the 9101
 * service as a JSON array of signed byte values. The menu handlers share form fields: export sets
 * txtName and txtPath, compress sets finalAchPath, and download sets jo9102Rtn, so they must run
 * in that order. Import loads a tab-separated file named in tbTmp into the center grid, and the
 * last two methods bundle export, compression and upload with 0/-1 results.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// 查询HIS结算信息（查询失败不弹窗）
        /// </summary>
        private int queryHisSettlementInfo(out string error)
        {
            // The HIS grid headers are set before the try block, so they are applied even when the
            // query fails.
            GridViewSetter gvs = new GridViewSetter();
            gvs.SetHeaderTextOfHisSettlRec(dgvHisSettlRec);
            error = "";
            try
            {
                string sql;
                string strGroup = " ";
                DataTable dt1 = (DataTable)dgvSettlSummary.DataSource;
                // The grid's current row is mapped back through its DataRowView to its index in
                // the bound DataTable, so a sorted grid still reads the right row; with no current
                // row this throws and the method returns -1.
                int idx = dt1.Rows.IndexOf(((DataRowView)dgvSettlSummary.CurrentRow.DataBoundItem).Row);
                // Checked items 0 to 4 each add an equality filter taken from the selected summary
                // row, with quotes doubled. For example, items 0 and 2 give " and Interface_Dr
                // ='x' and ClearingType ='y'". The leading space in strGroup lets it be appended
                // even when nothing is checked.
                if (cbgGroupSet.GetItemCheckState(0))
                {
                    strGroup = strGroup + " and Interface_Dr ='" + dt1.Rows[idx]["Interface_dr"].ToString().Replace("'", "''") + "'";
                }
                if (cbgGroupSet.GetItemCheckState(1))
                {
                    strGroup = strGroup + " and InsuranceType ='" + dt1.Rows[idx]["insutype"].ToString().Replace("'", "''") + "'";
                }
                if (cbgGroupSet.GetItemCheckState(2))
                {
                    strGroup = strGroup + " and ClearingType ='" + dt1.Rows[idx]["clr_type"].ToString().Replace("'", "''") + "'";
                }
                if (cbgGroupSet.GetItemCheckState(3))
                {
                    strGroup = strGroup + " and ClearingOrgan ='" + dt1.Rows[idx]["setl_optins"].ToString().Replace("'", "''") + "'";
                }
                if (cbgGroupSet.GetItemCheckState(4))
                {
                    strGroup = strGroup + " and BillType ='" + dt1.Rows[idx]["BillType"].ToString().Replace("'", "''") + "'";
                }

                sql = "select *  FROM  BS_MedInsuSettlement WHERE Hospital_Dr=" + Global.inf.hospitalDr;
                // Both time bounds are exclusive and are compared against the date pickers'
                // displayed text, not their Value.
                sql = sql + " and OccurTime>'" + dpST.Text.Replace("'", "''") + "'";
                sql = sql + " and OccurTime<'" + dpED.Text.Replace("'", "''") + "'";
                // Index 0 adds no validity filter, index 1 keeps ValidFlag 1 with BillType 1, and
                // any other index keeps ValidFlag 0 with BillType -1.
                if (cbxValid.SelectedIndex != 0)
                {
                    if (cbxValid.SelectedIndex == 1)
                        sql += " and ValidFlag =1 and BillType=1";
                    else
                        sql += " and ValidFlag =0 and BillType=-1";
                }
                // When interfaceDr is 1, only records from these two area codes are returned.
                if (Global.inf.interfaceDr==1)
                {
                    sql += " and (InsuranceAreaCode='539900' or InsuranceAreaCode='530100')";
                }
                sql += strGroup;

                // The request body takes the shape {"params":[{"sqlStr":sql}],"code":"09010059"}.
                JObject sqlObj = new JObject();
                sqlObj.Add("sqlStr", sql);
                JArray paramsArr = new JArray();
                paramsArr.Add(sqlObj);
                JObject inPar = new JObject();
                inPar.Add("params", paramsArr);
                inPar.Add("code", "09010059");

                InvokeHelper invd = new InvokeHelper();
                JObject JLRtn = invd.invokeInsuService(inPar.ToString(), "查询结算信息");

                JArray dataJArr = JArray.Parse(JsonHelper.getDestValue(JLRtn, "result.data"));
                // result.data is deserialized into a DataTable whose columns come from the JSON
                // keys. A parse failure here lands in the catch.
                DataTable det = (DataTable)JsonConvert.DeserializeObject(JsonHelper.getDestValue(JLRtn, "result.data"), typeof(DataTable));
                dgvHisSettlRec.DataSource = det;

                return 0;
            }
            catch (Exception ex)
            {
                // The error is prefixed with the method name and nothing is shown, so each caller
                // decides whether to display it.
                error = "queryHisSettlementInfo:" + ex.Message;
                return -1;
            }
        }

        private void tsmCheckDetail_Single_Click(object sender, EventArgs e)
        {
            // A failed query is reported but does not stop CheckDetail_Single, which reuses the
            // same error variable.
            if (queryHisSettlementInfo(out string error) != 0)
            {
                MessageBox.Show(error);
            }
            if (CheckDetail_Single(out error) != 0)
            {
                MessageBox.Show(error);
            }
        }
        private void tsmHisRecord_Click(object sender, EventArgs e)
        {
            if (queryHisSettlementInfo(out string error) != 0)
            {
                MessageBox.Show(error);
            }
        }

        /// <summary>
        /// The content is appended as one line to filePath\fileName\fileName.txt, after creating
        /// the folder if needed. For fileName "X" under "C:\app\Download", it writes
        /// C:\app\Download\X\X.txt. The per-file folder is what the compress step zips, and
        /// repeated calls with the same name accumulate lines.
        /// </summary>
        public static void writeToTxt(string content,string filePath,string fileName)
        {
            string directoryPath = filePath + "\\" + fileName;
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            string filePathStr = directoryPath+"\\"+fileName+".txt";
            if (!File.Exists(filePathStr))
            {
                File.Create(filePathStr).Close();
            }

            FileStream fs = new FileStream(filePathStr, FileMode.Append, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            //开始写入
            sw.WriteLine(content);
            //清空缓冲区
            sw.Close();
            //关闭文件
            fs.Close();

        }

        /// <summary>
        /// 读取文件为字节数组
        /// </summary>
        public static byte[] ReadFileToByte(string fileName)
        {
            // Returns the whole file, or an empty array on any failure such as a missing path, so
            // callers cannot tell an empty file from an error.
            FileStream pFileStream = null;
            byte[] pReadByte = new byte[0];
            try
            {
                pFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader r = new BinaryReader(pFileStream);
                r.BaseStream.Seek(0, SeekOrigin.Begin);    //将文件指针设置到文件开
                pReadByte = r.ReadBytes((int)r.BaseStream.Length);
                return pReadByte;
            }
            catch
            {
                return pReadByte;
            }
            finally
            {
                if (pFileStream != null)
                    pFileStream.Close();
            }
        }

        /// <summary>
        /// Each byte is reinterpreted as signed, so 80 stays 80 and 200 becomes -56. Every value is
        /// followed by a comma, so {80,200} yields "80,-56," and Trim does not remove that final
        /// comma.
        /// </summary>
        public string byteArrayToDecString(byte[] data)
        {
            StringBuilder str = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                str.Append(((sbyte)data[i]).ToString() + ",");
            }
            return str.ToString().Trim();
        }

        private int HISDetailDataExport(string filePath, string fileName)
        {

            try
            {
                // Throws if the grid has no DataTable bound, which is reported through the catch
                // below.
                DataTable dt = (DataTable)dgvHisSettlRec.DataSource;

                string records = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string ValidFlag = "";
                    // The export inverts the flag: "0" is written as "1", and any other value is
                    // written as "0".
                    if (dt.Rows[i]["ValidFlag"].ToString()=="0")
                    {
                        ValidFlag = "1";
                    }
                    else
                    {
                        ValidFlag = "0";
                    }
                    // Each record is seven tab-separated fields prefixed by CRLF.
                    records += "\r\n" + dt.Rows[i]["SettlementID"].ToString() + "\t"
                           + dt.Rows[i]["MdtrtID"].ToString() + "\t"
                           + dt.Rows[i]["PersonnelNO"].ToString() + "\t"
                           + dt.Rows[i]["Sumamt"].ToString() + "\t"
                           + dt.Rows[i]["FundPaySumamt"].ToString() + "\t"
                           + dt.Rows[i]["AccountPaySumamt"].ToString() + "\t"
                           + ValidFlag;
                }
                // Remove(0, 2) strips the first CRLF so the file does not start with a blank line.
                // With zero rows the string is empty, Remove throws, and the method shows the
                // message and returns -1.
                writeToTxt(records.Remove(0, 2), filePath, fileName);
                return 0;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                return -1;
            }
        }

        private void tsmExport_Click(object sender, EventArgs e)
        {
            // The timestamp runs down to ten-thousandths of a second and names both the folder and
            // the txt file. It is kept in txtName and txtPath so the compress and upload handlers
            // can find it.
            txtName = System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
            txtPath = Global.currentDirectory+ "\\Download";
            if (HISDetailDataExport(txtPath,txtName) != 0)
            {
                MessageBox.Show("导出TXT失败！");
            }
            else
            {
                MessageBox.Show("导出TXT成功！");
            }
        }


        private void tsmCompress_Click(object sender, EventArgs e)
        {
            // Zips the folder written by the last export into a sibling .zip of the same name.
            // finalAchPath is remembered for the convert and upload handlers.
            string sourcePath = txtPath + "\\" + txtName;
            finalAchPath = sourcePath + ".zip";
            ZipFile.CreateFromDirectory(sourcePath, finalAchPath);
            MessageBox.Show("将TXT压缩为ZIP成功！");
        }

        private void tsmZIPToSDec_Click(object sender, EventArgs e)
        {
            //第一步
            byte[] pReadByte = ReadFileToByte(finalAchPath);
            //第二步
            Global.writeLog(byteArrayToDecString(pReadByte));
            MessageBox.Show("ZIP转为有符号整数成功！");
        }

        private void tsmUploadZIP_Click(object sender, EventArgs e)
        {
            string error = "";
            //第一步
            byte[] pReadByte = ReadFileToByte(finalAchPath);


            // Brackets turn the comma-separated values into JSON array text, which becomes the
            // "in" field.
            string decArray = "["+byteArrayToDecString(pReadByte)+"]";
            
            JObject JO9101 = new JObject();
            JO9101.Add("in", JArray.Parse(decArray));
            
            JO9101.Add("filename", txtName + ".zip");
            // The uploaded file name is also recorded globally.
            Global.inf.fileName= txtName + ".zip";
            JO9101.Add("fixmedins_code", Global.inf.hospitalNO);

            JObject inpar = new JObject();
            inpar.Add("fsUploadIn", JO9101);
            InvokeHelper invd = new InvokeHelper();
            JObject JORtn = invd.invokeCenterService("9101", 
                JsonHelper.setCenterInpar("9101", inpar.ToString()));
            if (JsonHelper.parseCenterRtnValue(JORtn, out error) != 0)
            {
                error = JsonHelper.setExceptionJson(-1, "【9101】文件上传失败", error).ToString();
                MessageBox.Show(error);
            }
            else
            {
                MessageBox.Show("【9101】文件上传成功");
            }

        }

        private void tsm3202_Click(object sender, EventArgs e)
        {
            string error = "";
            DataTable dtTmp = (DataTable)dgvSettlSummary.DataSource;
            // The row index is resolved the same way as in the query, so this needs a current
            // summary row.
            int i = dtTmp.Rows.IndexOf(((DataRowView)dgvSettlSummary.CurrentRow.DataBoundItem).Row);

            MessageBox.Show(dtTmp.Rows[i]["clr_type"].ToString());
            dynamic jo = new JObject();
            // tbTmp must hold JSON object text, because file_qury_no is sent as a parsed object
            // rather than a string.
            jo.file_qury_no = JObject.Parse(tbTmp.Text);
            jo.clr_type = dtTmp.Rows[i]["clr_type"].ToString();
            jo.setl_optins = dtTmp.Rows[i]["setl_optins"].ToString();
            // These dates come from the pickers' Value, whereas the query above uses their display
            // text.
            jo.stmt_begndate = dpST.Value.ToString("yyyy-MM-dd HH:mm:ss");
            jo.stmt_enddate = dpED.Value.ToString("yyyy-MM-dd HH:mm:ss");
            jo.medfee_sumamt = dtTmp.Rows[i]["medfee_sumamt"].ToString();
            jo.fund_pay_sumamt = dtTmp.Rows[i]["fund_pay_sumamt"].ToString();
            jo.cash_payamt = dtTmp.Rows[i]["cash_payamt"].ToString();
            jo.fixmedins_setl_cnt = dtTmp.Rows[i]["fixmedins_setl_cnt"].ToString();

            JObject JO3202 = new JObject();
            JO3202.Add("data", jo);
            InvokeHelper invd = new InvokeHelper();
            JObject JORtn = invd.invokeCenterService("3202",
                JsonHelper.setCenterInpar("3202", JO3202.ToString()));
            if (JsonHelper.parseCenterRtnValue(JORtn, out error) != 0)
            {
                error = JsonHelper.setExceptionJson(-1, "【3202】医保明细对账失败", error).ToString();
                MessageBox.Show(error);
            }
            else
            {

                MessageBox.Show("【3202】医保明细对账成功");
            }

        }

        private void tsmDownload_Click(object sender, EventArgs e)
        {
            string error = "";
            JObject jo = new JObject();
            // Doubled backslashes in tbTmp are collapsed before parsing. Here setCenterInpar
            // receives the JObject itself, and its result is turned into a string.
            jo.Add("file_qury_no", JObject.Parse(tbTmp.Text.Replace("\\\\","\\")));
            jo.Add("filename", txtName + ".zip");
            jo.Add("fixmedins_code", Global.inf.hospitalNO);

            JObject inpar = new JObject();
            inpar.Add("fsDownloadIn", jo);
            InvokeHelper invd = new InvokeHelper();
            // The return is kept in jo9102Rtn because the uncompress handler reads filePath from
            // it.
            jo9102Rtn = invd.invokeCenterService("9102",
                JsonHelper.setCenterInpar("9102", inpar).ToString());
            if (JsonHelper.parseCenterRtnValue(jo9102Rtn, out error) != 0)
            {
                error = JsonHelper.setExceptionJson(-1, "【9102】文件下载失败", error).ToString();
                MessageBox.Show(error);
            }
            else
            {
                MessageBox.Show("【9102】文件下载成功");
            }
        }

        /// <summary>
        /// 解压
        /// </summary>
        private void tsmUnCompress_Click(object sender, EventArgs e)
        {
            // Requires a completed download. This target is under the process's current directory,
            // not Global.currentDirectory.
            string srcPath = jo9102Rtn["filePath"].ToString();
            string unCompPath = System.Environment.CurrentDirectory + @"\Download";
            // Only a plain file named Download is removed; an existing directory is left as it is.
            if (File.Exists(unCompPath))
            {
                File.Delete(unCompPath);
            }
            ZipFile.ExtractToDirectory(srcPath, unCompPath);
        }

        private void tsmImport_Click(object sender, EventArgs e)
        {
            GridViewSetter gvs = new GridViewSetter();
            gvs.SetHeaderTextOfDgvCenterSetlRec(dgvCenterSettlRec);
            //这里的文本或其他文件格式，文件内容是分行格式的，可以用离散数据作为中转（导入到DataTable）
            string[] strArr = File.ReadAllLines(tbTmp.Text);
            Global.writeLog(strArr.ToString());
            DataTable dt = new DataTable();
            dt.Columns.Add("sn", typeof(int));
            dt.Columns.Add("psn_no",typeof(string));
            dt.Columns.Add("mdtrt_id", typeof(string));
            dt.Columns.Add("setl_id", typeof(string));
            dt.Columns.Add("msgid", typeof(string));
            dt.Columns.Add("stmt_rslt", typeof(string));
            dt.Columns.Add("refd_setl_flag", typeof(string));
            dt.Columns.Add("memo", typeof(string));
            dt.Columns.Add("medfee_sumamt", typeof(string));
            dt.Columns.Add("fund_pay_sumamt", typeof(string));
            dt.Columns.Add("acct_pay", typeof(string));
            for (int i = 0; i < strArr.Length; i++)
            {
                // The appended tab adds one empty trailing field. Indexes 0 to 9 still require at
                // least nine tabs in the line, and shorter lines throw.
                string[] myStr = (strArr[i]+"\t").Split('\t');
                DataRow dr = dt.NewRow();
                // sn is the zero-based line index.
                dr["sn"]=i;
                dr["psn_no"] = myStr[0];
                dr["mdtrt_id"] = myStr[1];
                dr["setl_id"] = myStr[2];
                dr["msgid"] = myStr[3];
                dr["stmt_rslt"] = myStr[4];
                dr["refd_setl_flag"] = myStr[5];
                dr["memo"] = myStr[6];
                dr["medfee_sumamt"] = myStr[7];
                dr["fund_pay_sumamt"] = myStr[8];
                dr["acct_pay"] = myStr[9];
                dt.Rows.Add(dr);
            }
            dgvCenterSettlRec.DataSource = dt;
        }
        
        #region 信息中心文件匹配核对
        /// <summary>
        /// 数据导出和压缩
        /// </summary>
        /// <param name="zipPath"></param>
        /// <returns></returns>
        private int exportAndCompress(out string zipPath)
        {
            // On failure zipPath carries the error message instead of a path.
            zipPath = "";
            try
            {
                txtName = System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // This local txtPath is separate from the form field, so only txtName is updated
                // for later steps.
                string txtPath = Global.currentDirectory + "\\Download";
                // Export problems are shown by HISDetailDataExport itself; zipping still runs, and
                // any exception it throws returns -1.
                HISDetailDataExport(txtPath, txtName);

                string sourcePath = txtPath + "\\" + txtName;
                zipPath = sourcePath + ".zip";
                ZipFile.CreateFromDirectory(sourcePath, zipPath);
                return 0;
            }
            catch (Exception ex)
            {
                zipPath = "exportAndCompress:" + ex.Message;
                return -1;
            }

        }

        /// <summary>
        /// 核对信息上传
        /// </summary>
        /// <param name="zipPath"></param>
        /// <param name="file_qury_no"></param>
        /// <returns></returns>
        private int uploadFileToCenter(string zipPath, out String file_qury_no)
        {
            // Builds the same 9101 request as the upload menu handler, but checks it with
            // parseCenterReturnJson and does not set Global.inf.fileName.
            string error = "";
            try
            {
                //第一步
                byte[] pReadByte = ReadFileToByte(zipPath);
                string decArray = "[" + byteArrayToDecString(pReadByte) + "]";
                JObject JO9101 = new JObject();
                JO9101.Add("in", JArray.Parse(decArray));
                JO9101.Add("filename", txtName + ".zip");
                JO9101.Add("fixmedins_code", Global.inf.hospitalNO);

                JObject inpar = new JObject();
                inpar.Add("fsUploadIn", JO9101);
                InvokeHelper invd = new InvokeHelper();
                JObject JORtn = invd.invokeCenterService("9101",
                    JsonHelper.setCenterInpar("9101", inpar.ToString()));
                if (JsonHelper.parseCenterReturnJson(JORtn, out error) != 0)
                {
                    // On failure, file_qury_no carries the error text.
                    file_qury_no = error;
                    return -1;
                }
                
                // On success, output.file_qury_no from the reply is returned for later requests.
                file_qury_no = JsonHelper.getDestValue(JORtn, "output.file_qury_no");
                return 0;
            }
            catch (Exception ex)
            {
                file_qury_no = "uploadFileToCenter:" + ex.Message;
                return -1;
            }
        }

        #endregion

    }
}
