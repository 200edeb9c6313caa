/*
 * Refreshes the mapped local directory entries from the medical insurance centre's catalogue, as a
 * menu handler on the BasicData form. It takes the code in column 12 of each HIS directory grid
 * row and queries the centre with service 1312. For every returned record without an end date, it
 * writes the code, name and charge-item level back through mIS.UpdateDirectoryBySelf. One query
 * object and one update object are built once and changed in place row by row, and failures from
 * both steps are gathered into one closing message.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Helper;
using DordaVik.Common;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
      
        private void SFDLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs only when rbMaped is checked; any other choice just shows the prompt in the
            // else branch.
            if (rbMaped.Checked && rbMaped.Checked)
            {
                // The direct cast throws if the grid's source is not a DataTable; a null source
                // reaches the check below.
                System.Data.DataTable dt = (System.Data.DataTable)dgvHISDirectory.DataSource;
                if (dt == null || dt.Rows.Count < 1)
                {
                    MessageBox.Show("表中无数据，请检查！");
                    return;
                }
                string directoryType = "";
                // The selected index maps to the HIS type sent with each update: 0 gives "1", 1
                // gives "2" and 2 gives "3"; with no selection (index -1) the type stays empty.
                if (rbgDirecType_C.SelectedIndex == 0)
                {
                    directoryType = "1";
                }
                else if (rbgDirecType_C.SelectedIndex == 1)
                {
                    directoryType = "2";
                }
                else if (rbgDirecType_C.SelectedIndex == 2)
                {
                    directoryType = "3";
                }
                //查询医保中心目录
                dynamic query = new JObject();
                query.query_date = "";
                query.hilist_code = "";
                query.insu_admdvs = "";
                query.begndate = "";
                query.hilist_name = "";
                query.wubi = "";
                query.pinyin = "";
                query.med_chrgitm_type = "";
                query.chrgitm_lv = "";
                query.lmt_used_flag = "";
                query.list_type = "";
                query.med_use_flag = "";
                query.matn_used_flag = "";
                query.hilist_use_type = "";
                query.lmt_cpnd_type = "";
                query.vali_flag = "";
                query.updt_time = "2021-01-01";
                // The page number stays 1, so each lookup reads only the first page of at most 50
                // records.
                query.page_num = 1;
                query.page_size = 50;
                dynamic input = new JObject();
                dynamic APPdir = new JObject();//医保中心目录
                APPdir.Code = "";
                APPdir.Name = "";
                APPdir.HisType = directoryType;
                APPdir.ChargeItemLevel = "";
                // Collects failures as "<code：message>" pieces; it stays empty only if every
                // lookup and update succeeded.
                string response = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    query.hilist_code = dt.Rows[i][12].ToString();
                    if (directoryType == "3" && dt.Rows[i][12].ToString().Length > 20)
                    {
                        // Type "3" codes are cut to their first 20 characters before the lookup; a
                        // code of 20 characters or fewer is looked up as it is.
                        query.hilist_code = dt.Rows[i][12].ToString().Substring(0,20);
                    }
                    // The same query object is reassigned on each pass, now carrying the new
                    // hilist_code.
                    input.data = query;
                    // The input text is wrapped by JsonHelper.setCenterInpar for service 1312,
                    // parsed back into a JObject and sent to the centre.
                    JObject data = invoker.invokeCenterService("1312", JObject.Parse(JsonHelper.setCenterInpar("1312", input.ToString())));
                    string msg;
                    // A nonzero result skips the row; its code and the centre's message are listed
                    // when the run ends.
                    if (JsonHelper.parseCenterReturnJson(data, out msg) != 0)
                    {
                        response = response + "<" + query.hilist_code + "：" + msg + ">";
                    }
                    else
                    {
                        // The output.data array becomes a DataTable, so each record's fields are
                        // read by column name below.
                        System.Data.DataTable dataSource = data["output"]["data"].ToObject<System.Data.DataTable>();
                        for (int j = 0; j < dataSource.Rows.Count; j++)
                        {
                            // Records with an end date are skipped; if several open records come
                            // back, each is written in turn with the same object.
                            if (string.IsNullOrEmpty(Convert.ToString(dataSource.Rows[j]["enddate"])))
                            {
                                APPdir.Code = dataSource.Rows[j]["hilist_code"].ToString();
                                APPdir.Name = dataSource.Rows[j]["hilist_name"].ToString();
                                APPdir.ChargeItemLevel = dataSource.Rows[j]["chrgitm_lv"].ToString();
                                // A level other than 01, 02 or 03 has no level name; it is cleared,
                                // since the same object is reused across rows.
                                if (APPdir.ChargeItemLevel == "01")
                                {
                                    APPdir.ChargeItemLevelName = "甲类";
                                }
                                else if (APPdir.ChargeItemLevel == "02")
                                {
                                    APPdir.ChargeItemLevelName = "乙类";
                                }
                                else if (APPdir.ChargeItemLevel == "03")
                                {
                                    APPdir.ChargeItemLevelName = "丙类";
                                }
                                else
                                {
                                    APPdir.ChargeItemLevelName = "";
                                }
                                JObject updateMsg = mIS.UpdateDirectoryBySelf(APPdir);
                                if (JsonHelper.parseIrisRtnValue(updateMsg, out msg) != 0)
                                {
                                    response = response + "<" + APPdir.Code + "：" + msg + ">";
                                }
                            }
                        }
                    }
                }
                // Any failure shows the collected list and returns before the completion message.
                if (response != "")
                {
                    MessageBox.Show("部分目录更新失败：" + response);
                    return;
                }
                MessageBox.Show("更新完成！");
            }
            else
            {
                MessageBox.Show("请选择已对照进行更新");
            }
        }
    }
}
