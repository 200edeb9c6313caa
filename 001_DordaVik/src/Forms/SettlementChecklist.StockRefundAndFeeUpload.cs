/*
 * Two menu handlers on the settlement checklist form read the selected settlement row, load the
 * stored insurance response for its message id, and send a report to the insurance center through
 * invoker.invokeCenterServiceJXC. The first builds a 992002 request from the logged settlement
 * info, then looks up the original positive settlement with the same mdtrt_id to fill init_setl_id
 * and psn_no, and checks the center's reply. The second pulls the patient's HIS fees, maps them to
 * insurance codes, keeps items whose code starts with X or Z, and sends them with setl_id and
 * setl_time as a 992004 request. Both write the row's admission, bill and record ids into the
 * shared Global.pat first, and any thrown exception ends in a message box.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using Sunny.UI;
using System;
using System.Data;
using System.Windows.Forms;
using DordaVik.Business;
namespace DordaVik.Forms
{
    public partial class SettlementChecklist : Form
    {
        /// <summary>
        /// Reports the selected refund record under service 992002. It needs a queried grid, a
        /// negative record and a stored positive settlement with the same mdtrt_id.
        /// </summary>
        private void SYBJXCTFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no rows nothing has been queried, so there is no current row to read below.
            if (!(dgvSettlRecord.RowCount > 0))
            {
                MessageBox.Show("请先查询结算数据!");
                return;
            }
            try
            {

                DataTable dataTable = (DataTable)dgvSettlRecord.DataSource;
                // CurrentRow.DataBoundItem is cast to DataRowView, so the grid must be bound to a
                // DataTable. IndexOf then gives that row's position in the table itself.
                int row = dataTable.Rows.IndexOf(((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row);
                string msgid = dataTable.Rows[row]["msgid"].ToString();
                string settlementID = dataTable.Rows[row]["SettlementID"].ToString();
                string validFlag = dataTable.Rows[row]["ValidFlag"].ToString();
                string mdtrtID = dataTable.Rows[row]["MdtrtID"].ToString();
                string billType = dataTable.Rows[row]["BillType"].ToString();
                string AdmID = dataTable.Rows[row]["AdmID"].ToString();
                string billID = dataTable.Rows[row]["billID"].ToString();
                string recordID = dataTable.Rows[row]["recordID"].ToString();
                // int.Parse throws on an empty or non-numeric AdmID, and the catch turns that into
                // a message. These three values go into the shared Global.pat before the upload.
                Global.pat.adm_Dr = int.Parse(AdmID);
                Global.pat.billID =  billID;
                Global.pat.recordID =  recordID;
                // Only a refund's negative record is reported; a positive record is refused.
                if (billType == "1")
                {
                    MessageBox.Show("请选择退费负记录！该记录为正交易记录");
                    return;
                }
                // Single quotes in msgid are doubled so the id stays one SQL string literal, e.g.
                // ab'c becomes 'ab''c'.
                string sql = $"SELECT * FROM  BS_MedInsuTransactionLog WHERE MSGID='{msgid.Replace("'", "''")}'";
                JObject logQuery = new JObject
                {
                    {"sqlStr",sql }
                };
                JObject logRtn = mIS.QueryTransactionLog(logQuery);
                // An empty result array serializes as [], so this test catches a msgid with no
                // logged transaction before data[0] is read.
                if (logRtn["result"]["data"].ToString()=="[]")
                {
                    MessageBox.Show("查询结果为空！");
                    return;
                }
                // OutparamPlain holds the logged response as JSON text, and its output.setlinfo
                // object supplies the fields below. init_setl_id and psn_no are replaced after the
                // next query.
                JObject plainOutput = JObject.Parse(logRtn["result"]["data"][0]["OutparamPlain"].ToString());
                dynamic OUTPUT_DATA = new JObject();
                OUTPUT_DATA.setl_id = plainOutput["output"]["setlinfo"]["setl_id"];
                OUTPUT_DATA.init_setl_id = "";
                OUTPUT_DATA.setl_time = plainOutput["output"]["setlinfo"]["setl_time"];
                OUTPUT_DATA.mdtrt_id = plainOutput["output"]["setlinfo"]["mdtrt_id"];
                OUTPUT_DATA.psn_no = plainOutput["output"]["setlinfo"]["psn_no"];
                OUTPUT_DATA.exp_content = "";
                // The refund's mdtrt_id is the key for finding the original settlement.
                string init_mdtrt_id = plainOutput["output"]["setlinfo"]["mdtrt_id"].ToString();

              //查询有没有原交易记录
                sql = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1 ";
                // Limits the match to positive records (billType 1) of the current hospital and
                // interface taken from Global.inf.
                sql = sql + " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                sql = sql+ " AND MdtrtID ='" + init_mdtrt_id.Replace("'", "''") + "'";
                JObject settlementQuery = new JObject
                {
                    {"sqlStr",sql }
                };
                JObject settlementRtn = mIS.QuerySettlementInfo(settlementQuery);
                // Only the first matching row is used. If none comes back, indexing [0] throws and
                // the catch shows the exception message.
                var data = JObject.Parse(settlementRtn["result"]["data"][0].ToString());
                OUTPUT_DATA.init_setl_id = data["SettlementID"];//原结算ID
                OUTPUT_DATA.psn_no = data["PersonnelNO"];//人员编号
                JObject inpar = new JObject();
                // The fields go under a data key. setCenterInpar builds the request text for
                // service 992002, and that text is parsed back into a JObject for the call.
                inpar.Add("data", OUTPUT_DATA);
                JObject output = invoker.invokeCenterServiceJXC("992002", JObject.Parse(JsonHelper.setCenterInpar("992002", inpar)));
                // A nonzero result from parseCenterRtnValue counts as failure. In that case errMsg
                // and the full reply are shown and the handler stops.
                if (JsonHelper.parseCenterRtnValue(output, out string errMsg) != 0)
                {
                    MessageBox.Show("上传失败：" + errMsg + "，上传返回：" + output.ToString());
                    return;
                }
                MessageBox.Show("上传成功+" + output.ToString());

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Uploads drug fee details for the selected settlement under service 992004. setl_id and
        /// setl_time come from the logged response and the fee lines come from HIS. Unlike the
        /// 992002 handler, it accepts any bill type.
        /// </summary>
        private void FYMXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(dgvSettlRecord.RowCount > 0))
            {
                MessageBox.Show("请先查询结算数据!");
                return;
            }
            try
            {
                // The table row bound to the current grid row, so a sorted grid still takes the
                // chosen settlement.
                DataTable dataTable = (DataTable)dgvSettlRecord.DataSource;
                int row = dataTable.Rows.IndexOf(((DataRowView)dgvSettlRecord.CurrentRow.DataBoundItem).Row);
                string msgid = dataTable.Rows[row]["msgid"].ToString();
                string settlementID = dataTable.Rows[row]["SettlementID"].ToString();
                string validFlag = dataTable.Rows[row]["ValidFlag"].ToString();
                string mdtrtID = dataTable.Rows[row]["MdtrtID"].ToString();
                string billType = dataTable.Rows[row]["BillType"].ToString();
                string AdmID = dataTable.Rows[row]["AdmID"].ToString();
                string billID = dataTable.Rows[row]["billID"].ToString();
                string recordID = dataTable.Rows[row]["recordID"].ToString();
                // Global.pat must hold the row's admission, bill and record ids before
                // hIS.getHisFee reads it below.
                Global.pat.adm_Dr = int.Parse(AdmID);
                Global.pat.billID =  billID;
                Global.pat.recordID =  recordID;
                //原结算信息
                string sql = $"SELECT * FROM  BS_MedInsuTransactionLog WHERE MSGID='{msgid.Replace("'", "''")}'";
                JObject logQuery = new JObject
                {
                    {"sqlStr",sql }
                };
                JObject logRtn = mIS.QueryTransactionLog(logQuery);
                if (logRtn["result"]["data"].ToString()=="[]")
                {
                    MessageBox.Show("查询结果为空！");
                    return;
                }
                JObject plainOutput = JObject.Parse(logRtn["result"]["data"][0]["OutparamPlain"].ToString());
                // Only setl_id and setl_time are copied here. This object becomes the setlinfo
                // part of the request.
                dynamic OUTPUT_DATA = new JObject();
                OUTPUT_DATA.setl_id = plainOutput["output"]["setlinfo"]["setl_id"];
                OUTPUT_DATA.setl_time = plainOutput["output"]["setlinfo"]["setl_time"];
                string feedetl_str = "";

                //冲销费用明细
                if (hIS.getHisFee(Global.pat, out feedetl_str) != 0) { MessageBox.Show("获取HIS费用失败"); return; }

                // feedetl_str is reused: first it carries the HIS fee JSON, then, after
                // conversion, the insurance-coded fee JSON.
                JObject hisFee = JObject.Parse(feedetl_str);
                //转取成医保费用
                if (mIS.convertHisFeeWithInsuCode(hisFee, out feedetl_str) !=0) { MessageBox.Show("获取HIS费用医保对照关系失败"); return; }
                // The converted fee lines sit under data. getDestValue returns them as text, which
                // is parsed into an array.
                JArray jArray = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(feedetl_str), "data"));

                JArray drugDetail = new JArray();
                // jObject4 is replaced with a new object after each Add to drugDetail, so each
                // kept line gets its own entry instead of sharing one.
                JObject jObject4 = new JObject();
                for (int i = 0; i < jArray.Count; i++)
                {
                    // Only lines whose insurance code starts with X or Z are sent. Substring(0,1)
                    // throws on an empty code, which ends the upload in the catch.
                    string s = jArray[i]["med_list_codg"].ToString().Substring(0, 1);
                    if (s == "X" || s == "Z")
                    {
                        jObject4.Add("feedetl_sn", jArray[i]["feedetl_sn"]);
                        jObject4.Add("rxno", "");
                        // Empty optional text fields are sent as empty strings, and an empty
                        // rx_circ_flag is sent as 0.
                        if (string.IsNullOrEmpty(jArray[i]["rx_circ_flag"].ToString()))
                        {
                            jObject4.Add("rx_circ_flag", "0");
                        }
                        else
                        {
                            jObject4.Add("rx_circ_flag", jArray[i]["rx_circ_flag"].ToString());
                        }

                        // For a refund record (billType -1), every line is dated with the
                        // settlement time from the log. Otherwise each line keeps its own
                        // fee_ocur_time.
                        if (billType == "-1")
                        {
                            jObject4.Add("fee_ocur_time", OUTPUT_DATA.setl_time);
                        }
                        else
                        {
                            jObject4.Add("fee_ocur_time", jArray[i]["fee_ocur_time"]);
                        }
                        jObject4.Add("med_list_codg", jArray[i]["med_list_codg"]);
                        jObject4.Add("medins_list_codg", jArray[i]["medins_list_codg"]);
                        jObject4.Add("medins_list_name", jArray[i]["medins_list_desc"]);
                        jObject4.Add("prodname", jArray[i]["medins_list_desc"]);
                        if (string.IsNullOrEmpty(jArray[i]["spec"].ToString()))
                        {
                            jObject4.Add("spec", "");
                        }
                        else
                        {
                            jObject4.Add("spec", jArray[i]["spec"]);
                        }
                        if (string.IsNullOrEmpty(jArray[i]["doseForm"].ToString()))
                        {
                            jObject4.Add("dosform_name", "");
                        }
                        else
                        {
                            jObject4.Add("dosform_name", jArray[i]["doseForm"]);
                        }
                        // Amount, count and price are parsed as decimals so they are sent as
                        // numbers. A blank or non-numeric value throws.
                        jObject4.Add("det_item_fee_sumamt", decimal.Parse(jArray[i]["det_item_fee_sumamt"].ToString()));
                        jObject4.Add("cnt", decimal.Parse(jArray[i]["cnt"].ToString()));
                        jObject4.Add("pric", decimal.Parse(jArray[i]["pric"].ToString()));
                        if (string.IsNullOrEmpty(jArray[i]["sin_dos_dscr"].ToString()))
                        {
                            jObject4.Add("sin_dos_dscr", "");
                        }
                        else
                        {
                            jObject4.Add("sin_dos_dscr", jArray[i]["sin_dos_dscr"]);
                        }
                        if (string.IsNullOrEmpty(jArray[i]["used_frqu_dscr"].ToString()))
                        {
                            jObject4.Add("used_frqu_dscr", "");
                        }
                        else
                        {
                            jObject4.Add("used_frqu_dscr", jArray[i]["used_frqu_dscr"]);
                        }
                        if (string.IsNullOrEmpty(jArray[i]["prd_days"].ToString()))
                        {
                            // An empty prd_days defaults to 1 day.
                            jObject4.Add("prd_days", 1);
                        }
                        else
                        {
                            jObject4.Add("prd_days", decimal.Parse(jArray[i]["prd_days"].ToString()));
                        }
                        if (string.IsNullOrEmpty(jArray[i]["medc_way_dscr"].ToString()))
                        {
                            jObject4.Add("medc_way_dscr", "");
                        }
                        else
                        {
                            jObject4.Add("medc_way_dscr", jArray[i]["medc_way_dscr"]);
                        }
                        if (string.IsNullOrEmpty(jArray[i]["bilg_dr_codg"].ToString()))
                        {
                            jObject4.Add("bilg_dr_codg", "");
                        }
                        else
                        {
                            jObject4.Add("bilg_dr_codg", jArray[i]["bilg_dr_codg"]);
                        }
                        if (string.IsNullOrEmpty(jArray[i]["bilg_dr_name"].ToString()))
                        {
                            jObject4.Add("bilg_dr_name", "");
                        }
                        else
                        {
                            jObject4.Add("bilg_dr_name", jArray[i]["bilg_dr_name"]);
                        }
                        // The pharmacist fields are always empty, and tcmdrug_used_way is fixed at
                        // 1.
                        jObject4.Add("phar_name", "");
                        jObject4.Add("phar_prac_cert_no", "");
                        jObject4.Add("tcmdrug_used_way", "1");
                        // trdn_flag reads hisFee.result at the same index i as the converted
                        // array. This relies on the converted lines keeping the order and count of
                        // the HIS lines.
                        jObject4.Add("trdn_flag", hisFee["result"][i]["outApartFlag"].ToString());
                        drugDetail.Add(jObject4);
                        jObject4 = new JObject();
                    }
                }
                JObject uploadInput = new JObject();
                uploadInput.Add("setlinfo", OUTPUT_DATA);
                uploadInput.Add("drugdetail", drugDetail);
                // The full request is shown before sending and the reply after. Unlike the 992002
                // handler, this one shows the reply without parsing its return code.
                MessageBox.Show("上传开始："+uploadInput.ToString());
                JObject output = invoker.invokeCenterServiceJXC("992004", JObject.Parse(JsonHelper.setCenterInpar("992004", uploadInput)));
                MessageBox.Show("上传返回：" + output.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
