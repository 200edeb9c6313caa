/*
 * Compares local settlement records with the center's query results, and handles sign-in, clearing
 * reversal and Excel export. uiButton8_Click loads local records into dgv_Query_Page with a SQL
 * query sent through invokeInsuService. Bdhisyb_Click then matches settlement IDs between that
 * grid and dgv_Query, the grid filled by the center query in uiButton6_Click, and marks rows that
 * have no counterpart. DataToExcel runs on its own STA thread, writes dgv_Query into a new
 * workbook through Excel interop, and saves a copy to the chosen path.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;
using Sunny.UI;
using System;
using System.Data;
using System.Drawing;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using static DordaVik.Helper.JsonHelper;
using Newtonsoft.Json;

using Excel = Microsoft.Office.Interop.Excel;
namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        private void uiButton8_Click(object sender, EventArgs e)
        {
            GridViewSetter gridSetter = new GridViewSetter();
            gridSetter.SetHeaderTextOfSetlSelectPageRec(dgv_Query_Page);
            string To_Record_Type = "";
            string Iptotpflag = "1";
            // As in the center query, the second checked item overrides the first; with none
            // checked the method stops before any request.
            if (chbg_BusinessType.GetItemCheckState(0))
            {
                To_Record_Type = "5262";//住院
            }
            if (chbg_BusinessType.GetItemCheckState(1))
            {
                To_Record_Type = "5267";//门慢特
            }
            if (To_Record_Type == "")
            {
                MessageBox.Show("请选择业务类型！");
                return;
            }
            MessageBox.Show("选择交易号" + To_Record_Type);
            if (Chk_RefdSetlFlag.Checked)
            {
                Iptotpflag = "0";
            }
            else
            {
                Iptotpflag = "1";
            }
            // The date pickers are checked only through their Text being non-empty.
            if (dt_ST.Text == "" || dt_ET.Text == "")
            {
                MessageBox.Show("开始结束时间必填项不能为空！");
                return;
            }
            else
            {
                string strSql = "";
                // "5262" keeps records whose area code starts with 4201 and "5267" keeps all
                // others. Both skip ValidFlag -1 and bound SettlementDateTime inclusively using
                // the pickers' full timestamps.
                if (To_Record_Type == "5262")
                {
                    strSql = "SELECT *  FROM BS_MedInsuSettlement WHERE  Hospital_Dr='"+ Global.inf.hospitalDr + "' AND LEFT(InsuranceAreaCode,4)='4201'  AND ValidFlag<>'-1' AND MedicalType='"+cbxYllb.SelectedValue+ "' AND SettlementDateTime>='" + dt_ST.Value.ToString("yyyy-MM-dd HH:mm:ss") + "' AND SettlementDateTime<='" + dt_ET.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                }
                else if(To_Record_Type == "5267")
                {
                    strSql = "SELECT *  FROM BS_MedInsuSettlement WHERE  Hospital_Dr='" + Global.inf.hospitalDr + "'AND LEFT(InsuranceAreaCode,4)<>'4201'  AND ValidFlag<>'-1' AND MedicalType='" + cbxYllb.SelectedValue + "'AND SettlementDateTime>='" + dt_ST.Value.ToString("yyyy-MM-dd HH:mm:ss") + "' AND SettlementDateTime<='" + dt_ET.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                }
                JObject sqlPar = new JObject();
                sqlPar.Add("sqlStr", strSql);
                JArray sqlParray = new JArray();//查询参数存成数组传递
                sqlParray.Add(sqlPar);
                JObject sqlParm = new JObject();
                        sqlParm.Add("params", sqlParray);
                        sqlParm.Add("code", "09010059");
                        

                InvokeHelper invokeHelper = new InvokeHelper();
                JObject result = invokeHelper.invokeInsuService(sqlParm.ToString(), "查询结算信息");

                JArray setlInfoList = JArray.Parse(JsonHelper.getDestValue(result, "result.data"));
                //2-3. 将返回值显示到申报表
                DataTable settlementTable=(DataTable)JsonConvert.DeserializeObject(JsonHelper.getDestValue(result, "result.data"), (typeof(DataTable)));
                // The table deserialized from result.data replaces the grid's previous contents.
                dgv_Query_Page.DataSource = settlementTable;
                // The handler is removed before it is added, so repeated loads keep one
                // row-numbering subscription.
                dgv_Query_Page.RowStateChanged -= Dgv_Query_Page_RowStateChanged2;
                dgv_Query_Page.RowStateChanged +=
                                new DataGridViewRowStateChangedEventHandler(Dgv_Query_Page_RowStateChanged2);
            }
            
        }
        private void Dgv_Query_Page_RowStateChanged2(object sender,
            DataGridViewRowStateChangedEventArgs e)
        {
            // Row headers show 1-based positions.
            e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }
        private void Bdhisyb_Click(object sender, EventArgs e)
        {

            // In the first pass each local settlement ID is looked up in dgv_Query's setl_id
            // column; a result of 0 from compareDataGridView counts as found.
            for (int i = 0; i < dgv_Query_Page.RowCount; i++)
            {

                string foundingValue = dgv_Query_Page.Rows[i].Cells["SettlementID"].Value.ToString();//将要比较的值  
                string foundingKeyName = "setl_id";//将要比较的列名 

                if (compareDataGridView(foundingValue, foundingKeyName, dgv_Query) == 0)
                {

                }
                else
                {
                    dgv_Query_Page.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                    rtbCheckDetailLog.AppendText("HIS结算ID:" + foundingValue + "在中心明细中未找到数据！\r\n");
                }


            }
            // The second pass checks the other direction, so records missing on either side are
            // marked. Red backgrounds are never reset here, so rows marked in an earlier run stay
            // red.
            for (int j = 0; j < dgv_Query.RowCount; j++)
            {

                string foundingValue = dgv_Query.Rows[j].Cells["setl_id"].Value.ToString();//将要比较的值  
                string foundingKeyName = "SettlementID";//将要比较的列名 

                if (compareDataGridView(foundingValue, foundingKeyName, dgv_Query_Page) == 0)
                {

                }
                else
                {
                    dgv_Query.Rows[j].DefaultCellStyle.BackColor = Color.Red;
                    rtbCheckDetailLog.AppendText("中心结算ID:" + foundingValue + "在HIS明细中未找到数据！\r\n");
                }
            }

            }

        private void uiButton5_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 签到
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uiButton9_Click(object sender, EventArgs e)
        {
            CenterBusiness business = new CenterBusiness();
            JObject sysInf;
            // Sign-in is done before the "3205a" call, which is sent with an empty input.
            business.signIn(out sysInf);
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject result= invokeHelper.invokeCenterService("3205a", setCenterInpar("3205a", ""));
        }

        //清算状态撤销 
        private void tmsClearingBack2_Click(object sender, EventArgs e)
        {
            string errMsg = "";
            // Index 0 runs ClearingBack_Single and index 1 runs OthPlcClearingBack_Single; any
            // other index does nothing.
            switch (rg_ClearType.SelectedIndex)
            {
                case 0:
                    if (ClearingBack_Single(out errMsg) != 0)
                    {
                        MessageBox.Show("本地清算撤销失败：" + errMsg);
                    }
                    else
                    {
                        MessageBox.Show("本地清算撤销成功");
                    }
                    break;

                case 1:
                    if (OthPlcClearingBack_Single(out errMsg) != 0)
                    {
                        MessageBox.Show("异地清算撤销失败：" + errMsg);
                    }
                    else
                    {
                        MessageBox.Show("异地清算撤销成功");
                    }
                    break;

            }
        }

        private void uiButton10_Click(object sender, EventArgs e)
        {
            Thread exportThread;
            // SaveFileDialog and the Excel COM objects need a single-threaded apartment, so the
            // thread is set to STA before Start. IsBackground lets the process exit even if the
            // export is still running.
            exportThread = new Thread(new ThreadStart(DataToExcel));
            exportThread.IsBackground = true;
            exportThread.SetApartmentState(ApartmentState.STA);
            exportThread.Start();
        }
        private void DataToExcel()
        {
            string File_Name = "";

            string m_fileName;

            var saveFileDialog = new SaveFileDialog
            {
                DefaultExt = "xlsx",
                Filter = "Excel文件|*.xlsx",
                FileName = File_Name,
            };

            saveFileDialog.ShowDialog(); //设置文件保存路径

            m_fileName = saveFileDialog.FileName;

            // An empty FileName after the dialog means the user cancelled, and nothing is created.
            if (m_fileName == "") return; //被点了取消

            Excel.Application xlApp = new Excel.Application();
            if (xlApp == null)
            {
                MessageBox.Show("无法创建Excel对象，您的电脑可能未安装Excel");
            }
            else
            {
                Excel.Workbooks workbooks = xlApp.Workbooks;
                Excel.Workbook workbook = workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];//取得sheet1

                //写入标题
                for (int i = 0; i < dgv_Query.ColumnCount; i++)
                {
                    // Excel cell indexes are 1-based: row 1 holds the column headers and data
                    // starts at row 2.
                    worksheet.Cells[1, i + 1] = dgv_Query.Columns[i].HeaderText;
                }
                //写入数值
                for (int r = 0; r < dgv_Query.Rows.Count; r++)
                {
                    for (int i = 0; i < dgv_Query.ColumnCount; i++)
                    {
                        // The leading apostrophe makes Excel store each value as text, so long
                        // numeric IDs keep every digit and any leading zeros; a null cell becomes
                        // empty text.
                        worksheet.Cells[r + 2, i + 1] = "'" + dgv_Query.Rows[r].Cells[i].Value?.ToString();
                    }
                    // DoEvents runs once per written row.
                    System.Windows.Forms.Application.DoEvents();
                }
                worksheet.Columns.EntireColumn.AutoFit();//列宽自适应

                MessageBox.Show(File_Name + "资料保存成功", "提示", MessageBoxButtons.OK); //提示保存结果
                if (m_fileName != "")//执行文件保存动作
                {
                    try
                    {
                        // Setting Saved to true marks the workbook as unchanged so Quit does not
                        // prompt. SaveCopyAs writes the file to the chosen path.
                        workbook.Saved = true;
                        workbook.SaveCopyAs(m_fileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("导出文件时出错,文件可能正被打开！\n" + ex.Message);
                    }
                }
                xlApp.Quit();
                // Quit closes the Excel instance, and the forced collection releases the runtime's
                // references to its COM objects.
                GC.Collect();//强行销毁
            }
        }


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }


            base.Dispose(disposing);
        }
    }
}
