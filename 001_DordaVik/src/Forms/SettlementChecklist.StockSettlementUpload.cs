/*
 * Takes the settlement record selected in the grid and rejects refund records. It then finds that
 * record's logged insurance transaction by message id and rebuilds the settlement info block from
 * the stored plain output parameters. That block is sent to the centre service under code 992001,
 * and success or failure is shown in a message box. The admission id, bill id and record id are
 * written into the shared Global.pat object before the refund check, so those values change even
 * when the upload stops early. Any exception ends in a message box showing only its message.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

using System.Management;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using DordaVik.Helper;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;
using static System.Collections.Specialized.BitVector32;

namespace DordaVik.Forms
{
    public partial class SettlementChecklist : Form
    {
        private void JXCJSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A count of zero means no query has filled the grid yet, and CurrentRow would have no
            // bound row to read below.
            if (this.dgvSettlRecord.RowCount <= 0)
            {
                MessageBox.Show("请先查询结算数据!");
            }
            else
            {
                try
                {

                    string sqlcmd;

                    // The table row bound to the current grid row, so a sorted grid still sends
                    // the chosen record.
                    DataTable dttmp = (DataTable)this.dgvSettlRecord.DataSource;
                    int row = dttmp.Rows.IndexOf(((DataRowView)this.dgvSettlRecord.CurrentRow.DataBoundItem).Row);
                    // Each column is read as text; a DBNull cell turns into an empty string
                    // through ToString.
                    string msgid = dttmp.Rows[row]["msgid"].ToString();
                    string SettlementID = dttmp.Rows[row]["SettlementID"].ToString();
                    string ValidFlag = dttmp.Rows[row]["ValidFlag"].ToString();
                    string MdtrtID = dttmp.Rows[row]["MdtrtID"].ToString();
                    string BillType = dttmp.Rows[row]["BillType"].ToString();
                    string AdmID = dttmp.Rows[row]["AdmID"].ToString();
                    string billID = dttmp.Rows[row]["billID"].ToString();
                    // An AdmID that is empty or not a whole number makes int.Parse throw, and the
                    // catch block reports it before anything is queried or uploaded.
                    string recordID = dttmp.Rows[row]["recordID"].ToString();

                    //赋值给结算
                    Global.pat.adm_Dr = int.Parse(AdmID);
                    Global.pat.billID = billID;
                    Global.pat.recordID = recordID;

                    // BillType "-1" marks a refund record, and only a positive settlement may be
                    // uploaded.
                    if (BillType == "-1")
                    {
                        MessageBox.Show("请选择结算正记录！该记录为退费记录");
                        return;
                    }
                    // Single quotes in msgid are doubled so the id stays one SQL string literal;
                    // for example a'b becomes 'a''b'.
                    sqlcmd = "SELECT * FROM  BS_MedInsuTransactionLog WHERE MSGID='" + msgid.Replace("'", "''") + "'";
                    JObject loginput = new JObject();
                    loginput.Add("sqlStr", sqlcmd);
                    JObject logRtn = mIS.QueryTransactionLog(loginput);
                    // A missing data node becomes an empty string rather than "[]", so it passes
                    // the check below; the [0] lookup then fails and the catch block shows the
                    // error.
                    string logData = logRtn["result"]["data"] == null ? "" : logRtn["result"]["data"].ToString();
                    if (logData == "[]")
                    {
                        MessageBox.Show("查询结果为空！");
                        return;
                    }

                    // Only the first matching log row is used, and its OutparamPlain field holds
                    // JSON text that is parsed here.
                    JObject theoutplaing = JObject.Parse(logRtn["result"]["data"][0]["OutparamPlain"].ToString());
                    //上传

                    dynamic myinputsj = new JObject();
                    // Every field from here on is copied unchanged as a JSON token from
                    // output.setlinfo of the stored reply, so numbers and strings keep their
                    // stored form.
                    myinputsj.setl_id = theoutplaing["output"]["setlinfo"]["setl_id"];
                    myinputsj.mdtrt_id = theoutplaing["output"]["setlinfo"]["mdtrt_id"];
                    myinputsj.psn_no = theoutplaing["output"]["setlinfo"]["psn_no"];
                    myinputsj.psn_name = theoutplaing["output"]["setlinfo"]["psn_name"];
                    myinputsj.psn_cert_type = theoutplaing["output"]["setlinfo"]["psn_cert_type"]; ;
                    myinputsj.certno = theoutplaing["output"]["setlinfo"]["certno"];
                    myinputsj.gend = theoutplaing["output"]["setlinfo"]["gend"];
                    myinputsj.naty = theoutplaing["output"]["setlinfo"]["naty"];
                    myinputsj.brdy = theoutplaing["output"]["setlinfo"]["brdy"];
                    myinputsj.age = theoutplaing["output"]["setlinfo"]["age"];
                    myinputsj.insutype = theoutplaing["output"]["setlinfo"]["insutype"];
                    myinputsj.psn_type = theoutplaing["output"]["setlinfo"]["psn_type"];
                    myinputsj.cvlserv_flag = theoutplaing["output"]["setlinfo"]["cvlserv_flag"];
                    myinputsj.setl_time = theoutplaing["output"]["setlinfo"]["setl_time"];
                    myinputsj.mdtrt_cert_type = theoutplaing["output"]["setlinfo"]["mdtrt_cert_type"];
                    myinputsj.med_type = theoutplaing["output"]["setlinfo"]["med_type"];
                    myinputsj.medfee_sumamt = theoutplaing["output"]["setlinfo"]["medfee_sumamt"];
                    myinputsj.fulamt_ownpay_amt = theoutplaing["output"]["setlinfo"]["fulamt_ownpay_amt"];
                    myinputsj.overlmt_selfpay = theoutplaing["output"]["setlinfo"]["overlmt_selfpay"]; ;
                    myinputsj.preselfpay_amt = theoutplaing["output"]["setlinfo"]["preselfpay_amt"]; ;
                    myinputsj.inscp_scp_amt = theoutplaing["output"]["setlinfo"]["inscp_scp_amt"]; ;
                    myinputsj.act_pay_dedc = theoutplaing["output"]["setlinfo"]["act_pay_dedc"];
                    myinputsj.hifp_pay = theoutplaing["output"]["setlinfo"]["hifp_pay"];
                    myinputsj.pool_prop_selfpay = theoutplaing["output"]["setlinfo"]["pool_prop_selfpay"];
                    myinputsj.cvlserv_pay = theoutplaing["output"]["setlinfo"]["cvlserv_pay"];
                    myinputsj.hifes_pay = theoutplaing["output"]["setlinfo"]["hifes_pay"]; ;
                    myinputsj.hifmi_pay = theoutplaing["output"]["setlinfo"]["hifmi_pay"];
                    myinputsj.hifob_pay = theoutplaing["output"]["setlinfo"]["hifob_pay"];
                    myinputsj.maf_pay = theoutplaing["output"]["setlinfo"]["maf_pay"];
                    myinputsj.oth_pay = theoutplaing["output"]["setlinfo"]["oth_pay"];
                    myinputsj.fund_pay_sumamt = theoutplaing["output"]["setlinfo"]["fund_pay_sumamt"];
                    myinputsj.psn_part_amt = theoutplaing["output"]["setlinfo"]["psn_part_amt"]; ;
                    myinputsj.acct_pay = theoutplaing["output"]["setlinfo"]["acct_pay"]; ;
                    myinputsj.psn_cash_pay = theoutplaing["output"]["setlinfo"]["psn_cash_pay"]; ;
                    myinputsj.balc = theoutplaing["output"]["setlinfo"]["balc"]; ;
                    myinputsj.acct_mulaid_pay = theoutplaing["output"]["setlinfo"]["acct_mulaid_pay"];
                    myinputsj.medins_setl_id = theoutplaing["output"]["setlinfo"]["medins_setl_id"]; ;
                    myinputsj.clr_optins = theoutplaing["output"]["setlinfo"]["clr_optins"]; ;
                    myinputsj.clr_way = theoutplaing["output"]["setlinfo"]["clr_way"]; ;
                    myinputsj.clr_type = theoutplaing["output"]["setlinfo"]["clr_type"];
                    // exp_content is sent as an empty string and hifdm_pay as 0 instead of being
                    // read from the stored reply.
                    myinputsj.exp_content = "";
                    myinputsj.hosp_part_amt = theoutplaing["output"]["setlinfo"]["hosp_part_amt"];
                    myinputsj.hifdm_pay = 0;

                    // The request body nests all copied fields under a single setlinfo key.
                    JObject myto = new JObject();
                    myto.Add("setlinfo", myinputsj);

                    // JsonHelper.setCenterInpar returns text that is parsed back into a JObject
                    // for the call, and the same code 992001 is passed to both methods.
                    JObject uploadRtn = invoker.invokeCenterServiceJXC("992001", JObject.Parse(JsonHelper.setCenterInpar("992001", myto)));
                    // A reply with an error code is shown as a failure; otherwise the centre's reply
                    // is displayed as-is with the success message.
                    if (JsonHelper.parseCenterRtnValue(uploadRtn, out string errMsg) != 0)
                    {
                        // The raw reply is added to the failure message so the centre's full
                        // answer can be read alongside the extracted error text.
                        MessageBox.Show("上传失败：" + errMsg + "，上传返回：" + uploadRtn.ToString());
                        return;
                    }
                    MessageBox.Show("上传成功！！！，上传返回：" + uploadRtn.ToString());


                }
                catch (Exception ex)
                {
                    // Parsing errors, missing log rows and service errors all end here, and
                    // nothing else is done beyond showing the message.
                    MessageBox.Show(ex.Message);
                }
            }

        }
    }
}
