/*
 * Sends HIS-to-insurance catalogue mappings to the insurance centre and withdraws them, for one
 * grid row or for the whole grid. It also exports the HIS catalogue to an Excel file and lists
 * mapped entries for the directory-edit tab. Upload and withdrawal read rows from the DataTable
 * bound to dgvHISDirectory and turn the directory-type selector index into a list_type code. Each
 * request object is wrapped under a "data" key and sent through JsonHelper.setCenterInpar and
 * InvokeHelper.invokeCenterService with service code 3301 or 3302, and the reply is checked with
 * JsonHelper.parseCenterRtnValue. Calls to the local service go through mIS and are checked with
 * parseIrisRtnValue instead.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using Newtonsoft.Json;
using DordaVik.Variables;

namespace DordaVik.Forms

{
    public partial class BasicData : Form
    {
        private void chek_UporCancel_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void uiButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The toolbar buttons act on every row of the HIS grid; the two context-menu items further
        /// down act only on the current row.
        /// </summary>
        private void btnUpShip_Click(object sender, EventArgs e)
        {
            AllUpLoad();
        }

        private void btnCancelUpShip_Click(object sender, EventArgs e)
        {
            AllCancelUpload();
        }


        /// <summary>
        /// Uploads the mapping in the grid's current row as a single 3301 request and reports the
        /// outcome in a message box.
        /// </summary>
        private void SingleUpload()
        {
            // A null CurrentRow means the grid has no rows, and the mapped filter must be
            // selected. Otherwise the user is prompted to query the mapped relations first and
            // nothing is sent.
            if (dgvHISDirectory.CurrentRow == null|| !rbMaped.Checked)
            {
                MessageBox.Show("请查询HIS目录对照关系");
                return;
            }

            string errMsg = "";
            string list_type = "";
            // The table row bound to the current grid row, so a sorted grid still uploads the
            // chosen mapping.
            DataTable dtShip = (DataTable)dgvHISDirectory.DataSource;
            int indexRow = dtShip.Rows.IndexOf(((DataRowView)dgvHISDirectory.CurrentRow.DataBoundItem).Row);
            // The selector index is shifted by one before mapping. Selected index 0 gives 1 and
            // list_type "101". With nothing selected, SelectedIndex -1 gives 0, so list_type stays
            // an empty string and is sent as such.
            int list_type_index = rbgDirecType_C.SelectedIndex + 1;

            if (list_type_index == 1)
            {
                list_type = "101";
            }
            else if (list_type_index == 2)
            {
                list_type = "201";
            }
            else if (list_type_index == 3)
            {
                list_type = "301";
            }
            ///获取上传数据
            string med_list_codg = dtShip.Rows[indexRow]["InsuCode"].ToString();
            string fixmedins_hilist_name = dtShip.Rows[indexRow]["InsuName"].ToString();
            string fixmedins_hilist_id = dtShip.Rows[indexRow]["itemCode"].ToString();
            string itemDesc = dtShip.Rows[indexRow]["itemDesc"].ToString();
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            
            JObject data = new JObject();
            data.Add("fixmedins_hilist_id", fixmedins_hilist_id);
            // The name sent to the centre is the HIS itemDesc column, not InsuName.
            data.Add("fixmedins_hilist_name", itemDesc);
            data.Add("list_type", list_type);
            data.Add("med_list_codg", med_list_codg);
            data.Add("begndate", "2022-10-01");
            // The end date is today's date in yyyy-MM-dd form, taken when the upload runs.
            data.Add("enddate", date);
            // The remaining fields are present in the request but always empty.
            data.Add("aprvno", "");
            data.Add("dosform", "");
            data.Add("exct_cont", "");
            data.Add("item_cont", "");
            data.Add("prcunt", "");
            data.Add("spec", "");
            data.Add("pacspec", "");
            data.Add("memo", "");

            // The centre request expects the item object nested under a "data" key before
            // setCenterInpar adds the service envelope.
            JObject Data = new JObject();
            Data.Add("data", data);
            InvokeHelper invoker = new InvokeHelper();
            JObject result = invoker.invokeCenterService("3301", JsonHelper.setCenterInpar("3301", Data));

            
            // A non-zero result is failure: errMsg from the reply is shown and the method returns.
            // Zero shows the success message.
            if (JsonHelper.parseCenterRtnValue(result, out errMsg) != 0)
            {
                MessageBox.Show("目录对照关系上传失败：" + errMsg);
                return;
            }
            else
            {
                MessageBox.Show("目录对照关系上传成功！");
            }
        }

        /// <summary>
        /// Withdraws the mapping in the current row with a 3302 request. The same guards and
        /// list_type mapping as the single upload apply, but the request carries only four fields.
        /// </summary>
        private void SingleCancelUpload()
        {
            if (dgvHISDirectory.CurrentRow == null|| !rbMaped.Checked)
            {
                MessageBox.Show("请查询HIS目录对照关系");
                return;
            }
            string errMsg = "";
            string list_type = "";
            DataTable dtShip = (DataTable)dgvHISDirectory.DataSource;
            int indexRow = dtShip.Rows.IndexOf(((DataRowView)dgvHISDirectory.CurrentRow.DataBoundItem).Row);
            string med_list_codg = dtShip.Rows[indexRow]["InsuCode"].ToString();
            // The withdrawal identifies the HIS item by the HisCode column, where the upload uses
            // itemCode.
            string fixmedins_hilist_id = dtShip.Rows[indexRow]["HisCode"].ToString();
            int list_type_index = rbgDirecType_C.SelectedIndex + 1;
            if (list_type_index == 1)
            {
                list_type = "101";
            }
            else if (list_type_index == 2)
            {
                list_type = "201";
            }
            else if (list_type_index == 3)
            {
                list_type = "301";
            }
            JObject data = new JObject();
            // The hospital code comes from the shared Global.inf settings, not from the grid row.
            data.Add("fixmedins_code", Global.inf.hospitalNO);
            data.Add("fixmedins_hilist_id", fixmedins_hilist_id);
            data.Add("list_type", list_type);
            data.Add("med_list_codg", med_list_codg);
            JObject Data = new JObject();
            Data.Add("data", data);
            InvokeHelper invoker = new InvokeHelper();
            JObject result = invoker.invokeCenterService("3302", JsonHelper.setCenterInpar("3302", Data));
            if (JsonHelper.parseCenterRtnValue(result, out errMsg) != 0)
            {
                MessageBox.Show("目录对照撤销失败：" + errMsg);
                return;
            }
            else
            {
                MessageBox.Show("目录对照撤销成功！");
            }
        }

        /// <summary>
        /// Uploads every row of the bound table, one 3301 request per row. It keeps going after a
        /// failed row and reports all failures together at the end.
        /// </summary>
        private void AllUpLoad()
        {
            if (dgvHISDirectory.CurrentRow == null || !rbMaped.Checked)
            {
                MessageBox.Show("请查询HIS目录对照关系");
                return;
            }
            string errMsg = "";
            string list_type = "";
            string response = "";
            bool Success = true;
            JObject data = new JObject();            
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            // list_type is computed once before the loop, so every row is sent with the type
            // selected when the button was pressed.
            int list_type_index = rbgDirecType_C.SelectedIndex + 1;
            if (list_type_index == 1)
            {
                list_type = "101";
            }
            else if (list_type_index == 2)
            {
                list_type = "201";
            }
            else if (list_type_index == 3)
            {
                list_type = "301";
            }
            // This loop walks DataTable.Rows in table order, so it includes rows that a grid sort
            // or view filter hides or reorders.
            DataTable dtShip = (DataTable)dgvHISDirectory.DataSource;
            for (int i = 0; i < dtShip.Rows.Count; i++)
            {
                ///获取上传数据
                string med_list_codg = dtShip.Rows[i]["InsuCode"].ToString();
                string fixmedins_hilist_name = dtShip.Rows[i]["InsuName"].ToString();
                string fixmedins_hilist_id = dtShip.Rows[i]["itemCode"].ToString();
                string itemDesc = dtShip.Rows[i]["itemDesc"].ToString();

                JObject data1 = new JObject();
                data1.Add("fixmedins_hilist_id", fixmedins_hilist_id);
                data1.Add("fixmedins_hilist_name", itemDesc);
                data1.Add("list_type", list_type);
                data1.Add("med_list_codg", med_list_codg);
                data1.Add("begndate", "2022-10-01");
                data1.Add("enddate", date);
                data1.Add("aprvno", "");
                data1.Add("dosform", "");
                data1.Add("exct_cont", "");
                data1.Add("item_cont", "");
                data1.Add("prcunt", "");
                data1.Add("spec", "");
                data1.Add("pacspec", "");
                data1.Add("memo", "");


                JObject Data = new JObject();
                Data.Add("data", data1);
                // A new InvokeHelper is created for each row, so there is one service call per
                // mapping.
                InvokeHelper invoker = new InvokeHelper();
                JObject result = invoker.invokeCenterService("3301", JsonHelper.setCenterInpar("3301", Data));


                // Each failed row appends its full request JSON and the centre's message inside
                // angle brackets. For example, two failures give "<{…}：msg1><{…}：msg2>", and the
                // accumulated string can grow large on big tables.
                if (JsonHelper.parseCenterRtnValue(result, out errMsg) != 0)
                {
                    Success = false;
                    response = response + "<" + Data.ToString() + "：" + errMsg + ">";                    
                }
            }
            // Success is true only when every row's call returned zero. One failure anywhere
            // switches to the message that lists the collected failures.
            if (!Success)
            {
                MessageBox.Show("全部目录对照关系上传成功，部分上传异常："+response);
                return;
            }
            else
            {
                MessageBox.Show("全部目录对照关系上传成功！");
            }
        }

        /// <summary>
        /// Withdraws every row's mapping with one 3302 request per row. Failures are collected and
        /// reported the same way as in the bulk upload.
        /// </summary>
        private void AllCancelUpload()
        {
            if (dgvHISDirectory.CurrentRow == null || !rbMaped.Checked)
            {
                MessageBox.Show("请查询HIS目录对照关系");
                return;
            }
            string errMsg = "";
            string list_type = "";
            string response = "";
            bool Success = true;
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            int list_type_index = rbgDirecType_C.SelectedIndex + 1;
            if (list_type_index == 1)
            {
                list_type = "101";
            }
            else if (list_type_index == 2)
            {
                list_type = "201";
            }
            else if (list_type_index == 3)
            {
                list_type = "301";
            }
            DataTable dtShip = (DataTable)dgvHISDirectory.DataSource;
            // The loop covers all table rows regardless of grid sort or filter, and each row uses
            // HisCode and InsuCode as its keys.
            for (int i = 0; i < dtShip.Rows.Count; i++)
            {
                ///获取上传数据
                string med_list_codg = dtShip.Rows[i]["InsuCode"].ToString();
                string fixmedins_hilist_id = dtShip.Rows[i]["HisCode"].ToString();

                JObject data1 = new JObject();
                data1.Add("fixmedins_code", Global.inf.hospitalNO);
                data1.Add("fixmedins_hilist_id", fixmedins_hilist_id);
                data1.Add("list_type", list_type);
                data1.Add("med_list_codg", med_list_codg);
                JObject Data = new JObject();
                Data.Add("data", data1);
                InvokeHelper invoker = new InvokeHelper();
                JObject result = invoker.invokeCenterService("3302", JsonHelper.setCenterInpar("3302", Data));


                // A failed row records its request JSON and error text, and the loop continues
                // with the next row.
                if (JsonHelper.parseCenterRtnValue(result, out errMsg) != 0)
                {
                    Success = false;
                    response = response + "<" + Data.ToString() + "：" + errMsg + ">";
                }
            }
            if (!Success)
            {
                MessageBox.Show("全部撤销目录对照关系上传成功，部分撤销异常：" + response);
                return;
            }
            else
            {
                MessageBox.Show("全部撤销目录对照关系上传成功！");
            }
        }

        /// <summary>
        /// The context-menu upload acts only on the row under the grid's current-row marker.
        /// </summary>
        private void ToolStripMenuItem_Upload_Click(object sender, EventArgs e)
        {
            SingleUpload();
        }

        private void ToolStripMenuItem_CancelUpload_Click(object sender, EventArgs e)
        {
            SingleCancelUpload();
        }

        /// <summary>
        /// Changing the directory type resets every filter: text boxes are cleared, the
        /// mapped-state radios go back to "all" and the centre grid is unbound. The HIS grid is
        /// then re-queried for the new type.
        /// </summary>
        private void rbgDirecType_C_ValueChanged(object sender, int index, string text)
        {
            tbHISDirectoryFilter.Text = "";
            uiTextBox1.Text = "";
            rbAll.Checked = true;
            rbMaped.Checked = false;
            rbNoMaped.Checked = false;
            tbCenterDirectoryFilter.Text = "";
            tbInsuCode.Text = "";
            tbApprovalNO.Text = "";
            dgvCenterDirectory.DataSource = null;
            // The query handler is invoked directly with a null sender, so it must not depend on
            // who raised it.
            btnQueryHISDirectory_Click(null, new EventArgs());
        }

        /// <summary>
        /// Re-runs the HIS directory query, then writes dtExport to a timestamped .xls file and
        /// opens it.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            string errMsg;
            // A non-zero return shows errMsg and stops. Otherwise dtExport is read next, and an
            // empty table ends without any message.
            if ((queryHISDirectory(1,5000, out errMsg)) != 0)
            {
                MessageBox.Show(errMsg);
                return;
            }
            if (dtExport.Rows.Count <= 0) return;
            string direcMstatus = "";
            // Exactly one of the three radios is normally checked. If none is, the status part of
            // the file name is empty.
            if (rbAll.Checked) direcMstatus = "全部";
            if (rbMaped.Checked) direcMstatus = "已对照";
            if (rbNoMaped.Checked) direcMstatus = "未对照";
            string direcType = string.Empty;
            // The selector index maps to a Chinese type label used only in the file name. An index
            // outside 0–2 leaves the label empty.
            switch (this.rbgDirecType_C.SelectedIndex)
            {
                case 0:
                    direcType = "药品";
                    break;
                case 1:
                    direcType = "诊疗";
                    break;
                case 2:
                    direcType = "材料";
                    break;
            }
            // The yyyyMMddHHmmss stamp is 14 digits to the second, so two exports within the same
            // second get the same name.
            string time = DateTime.Now.ToString("yyyyMMddHHmmss");
            string FileName = "D:\\" + time + "【" + direcType + "】医保目录【" + direcMstatus + "】信息.xls";

            // The export helper returns the saved path, or an empty string on failure. A returned
            // path is opened through the shell's default program for .xls files.
            string url = ExportToExcel.DataTabletoExcel(dtExport, FileName);
            if (url != "")
            {
                MessageBox.Show("导出成功,文件保存路径：【" + url + "】");
                System.Diagnostics.Process.Start(url);
            }
            else
            {
                MessageBox.Show("导出失败!");
            }
        }

        #region 行号
        /// <summary>
        /// 行号(按照显示数量排序)
        /// </summary>
        /// <param name="sender">DataGridView</param>
        /// <param name="e"></param>
        private void dgvCenterDirectory_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws a 1-based row number in the row header: RowIndex 0 is drawn as "1". The text
            // is right-aligned in a box 4 pixels narrower than the header, so it keeps clear of
            // the header edge.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgvCenterDirectory.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgvCenterDirectory.RowHeadersDefaultCellStyle.Font, rectangle, dgvCenterDirectory.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
        #endregion

        #region
        /// <summary>
        /// 未对照 显示导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbNoMaped_CheckedChanged(object sender, EventArgs e)
        {
            // This handler only shows the export button. Unchecking the radio does not hide it
            // here.
            if (rbNoMaped.Checked)
                btnExport.Visible = true;
        }
        #endregion
        #region 目录修改
        /// <summary>
        /// 切换到目录修改页时列出已对照目录（与对照页的已对照查询同一服务，第二列为医保编码）
        /// </summary>
        private void tcBasicData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only when the directory-edit tab becomes selected, and reloads the list every
            // time that tab is entered.
            if (tcBasicData.SelectedTab != tpDirectory) return;
            // Properties are set on JObjects through dynamic, which creates each key on
            // assignment.
            dynamic condition = new JObject();
            condition.alias = "";
            condition.HospitalDr = Global.inf.hospitalDr;
            condition.InterfaceDr = Global.inf.interfaceDr;
            condition.hisType = "";
            dynamic pageObj = new JObject();
            pageObj.pageSize = 5000;
            pageObj.currentPage = 1;
            pageObj.sortColumn = "HisCode";
            pageObj.sortOrder = "asc";
            // The paging and filter objects are each wrapped in a one-element JArray. The query
            // asks for the first 5000 entries sorted by HisCode ascending.
            JObject joRet = mIS.GetMappedHISDir(new JArray(pageObj), new JArray(condition));
            string errMsg;
            if (JsonHelper.parseIrisRtnValue(joRet, out errMsg) != 0)
            {
                MessageBox.Show(errMsg);
                return;
            }
            // The "result.Data" array of the reply is converted straight into a DataTable, so its
            // entries must be flat objects with consistent fields.
            dgvDirectoy.DataSource = joRet["result"]["Data"].ToObject<DataTable>();
        }

        /// <summary>
        /// Looks up the selected mapped entry at the insurance centre with a 1312 query, then
        /// writes the first returned record's code, name and charge level back through the local
        /// service.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DataTable tabChanged = (DataTable)dgvDirectoy.DataSource;
            // With no bound table, or a table with no rows, only a warning is shown and nothing is
            // queried.
            if (tabChanged == null||tabChanged.Rows.Count<1)
            {
                MessageBox.Show("表中无数据，请检查！");
            }
            else
            {
                // The selected row's second column is taken as the insurance catalogue code to
                // look up; the row is the one bound to the grid's current row, also when sorted.
                DataRow dr = ((DataRowView)dgvDirectoy.CurrentRow.DataBoundItem).Row;
                JObject columnValue = new JObject();
                columnValue.Add("query_date", "");
                columnValue.Add("hilist_code", dr[1].ToString());
                columnValue.Add("insu_admdvs", "");
                columnValue.Add("begndate", "");
                columnValue.Add("hilist_name", "");
                columnValue.Add("wubi", "");
                columnValue.Add("pinyin", "");
                columnValue.Add("med_chrgitm_type", "");
                columnValue.Add("chrgitm_lv", "");
                columnValue.Add("lmt_used_flag", "");
                columnValue.Add("list_type", "");
                columnValue.Add("med_use_flag","" );
                columnValue.Add("matn_used_flag", "");
                columnValue.Add("hilist_use_type", "");
                columnValue.Add("lmt_cpnd_type", "");
                columnValue.Add("vali_flag", "");
                // The only other filter besides the code is the update time, taken as raw text
                // from TexDate. The query asks for page 1 with up to 50 records.
                columnValue.Add("updt_time", this.TexDate.Text);
                columnValue.Add("page_num", 1);
                columnValue.Add("page_size", 50);
                JObject data = new JObject();
                data.Add("data", columnValue);

                // Here the envelope is built from the JSON text and re-parsed, and the call uses
                // the form's invoker field rather than a new InvokeHelper.
                JObject _input = JObject.Parse(JsonHelper.setCenterInpar("1312", data.ToString()));
                JObject response = invoker.invokeCenterService("1312", _input);
                string errMsg = "";
                if (JsonHelper.parseCenterRtnValue(response, out errMsg) != 0)
                {
                    MessageBox.Show("查询医保目录失败：" + errMsg);
                    return;
                }

                ///返回数据集获取
                DataTable dtbResult = (DataTable)response["output"]["data"].ToObject(typeof(DataTable));
                // The reply's output.data array becomes a DataTable. An empty result names the
                // looked-up code and stops before anything is written.
                if (dtbResult.Rows.Count < 1)
                {
                    MessageBox.Show("医保中心未查询到该目录：" + dr[1].ToString());
                    return;
                }
                // Fields are read from the first row by column position (0, 1, 3, 8 and 6), so
                // this depends on the order of the centre's returned fields. Any further rows are
                // ignored.
                MessageBox.Show("首条医保编码：" + dtbResult.Rows[0][0].ToString());
                MessageBox.Show("首条医保名称：" + dtbResult.Rows[0][1].ToString());
                MessageBox.Show("首条开始时间：" + dtbResult.Rows[0][3].ToString());
                MessageBox.Show("首条收费项目等级：" + dtbResult.Rows[0][8].ToString());
                if (string.IsNullOrEmpty(Convert.ToString(dtbResult.Rows[0][6])))
                {
                    MessageBox.Show("结束时间为空1");
                }
                if (string.IsNullOrEmpty(dtbResult.Rows[0][6].ToString()))
                {
                    MessageBox.Show("结束时间为空2");
                }



                // The update request carries the centre's code, name and charge level, with
                // HisType fixed at 1 for every update.
                JObject RequestValue = new JObject();
                RequestValue.Add("Code", dtbResult.Rows[0][0].ToString());
                RequestValue.Add("Name", dtbResult.Rows[0][1].ToString());
                RequestValue.Add("HisType", 1);
                RequestValue.Add("ChargeItemLevel", dtbResult.Rows[0][8].ToString());

                JObject _outPut = mIS.UpdateDirectoryBySelf(RequestValue);
                errMsg = "";
                // The local service reply is checked with the IRIS-style parser, and its error
                // text is shown on failure.
                if (JsonHelper.parseIrisRtnValue(_outPut, out errMsg) != 0)
                {
                    MessageBox.Show("修改失败："+errMsg);
                }
                else
                {
                    MessageBox.Show("修改成功") ;
                }
                
            }
        }
        #endregion
    }
}
