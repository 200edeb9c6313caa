/*
 * Shows a settlement result as a modal dialog. The constructor flattens the setlinfo object into a
 * two-column label/value table and binds the setldetail array to the fund grid. The buttons only
 * set DialogResult, so the caller decides whether to go on. Both sections are found by a recursive
 * JSONPath search, so they may sit at any depth of the object passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Forms;

// 与 DordaVik.Entity.SettlementInfo 重名：放在调用方（HisMainBusiness、STA）所在的 DordaVik.Business 命名空间，
// 调用处不加限定即解析到本窗体。
namespace DordaVik.Business
{
    /// <summary>
    /// 结算信息展示：显示（预）结算返回的结算信息 setlinfo 和基金分项 setldetail，确定后继续结算
    /// </summary>
    public partial class SettlementInfo : Form
    {
        /// <summary>
        /// Maps setlinfo keys to row labels. A key missing from this map is not shown at all, and
        /// rows follow the order of the JSON properties, not the order of this map.
        /// </summary>
        private static readonly Dictionary<string, string> setlHeaders = new Dictionary<string, string>
        {
            { "psn_name", "人员姓名" }, { "certno", "证件号码" }, { "insutype", "险种类型" }, { "psn_type", "人员类别" },
            { "med_type", "医疗类别" }, { "setl_time", "结算时间" }, { "medfee_sumamt", "医疗费总额" },
            { "fulamt_ownpay_amt", "全自费金额" }, { "overlmt_selfpay", "超限价自费费用" }, { "preselfpay_amt", "先行自付金额" },
            { "inscp_scp_amt", "符合政策范围金额" }, { "act_pay_dedc", "实际支付起付线" }, { "hifp_pay", "基本医疗保险统筹基金支出" },
            { "pool_prop_selfpay", "统筹基金支付比例" }, { "cvlserv_pay", "公务员医疗补助资金支出" }, { "hifmi_pay", "居民大病保险资金支出" },
            { "hifob_pay", "职工大额医疗费用补助基金支出" }, { "maf_pay", "医疗救助基金支出" }, { "oth_pay", "其他支出" },
            { "fund_pay_sumamt", "基金支付总额" }, { "psn_part_amt", "个人负担总金额" }, { "acct_pay", "个人账户支出" },
            { "psn_cash_pay", "个人现金支出" }, { "hosp_part_amt", "医院负担金额" }, { "balc", "余额" },
            { "acct_mulaid_pay", "个人账户共济支付金额" }
        };

        /// <summary>
        /// Column labels for the fund grid, handed to JsonTable.Show together with the rows.
        /// </summary>
        private static readonly Dictionary<string, string> fundHeaders = new Dictionary<string, string>
        {
            { "fund_pay_type", "基金支付类型" }, { "fund_pay_type_name", "基金支付类型名称" }, { "inscp_scp_amt", "符合政策范围金额" },
            { "crt_payb_lmt_amt", "本次可支付限额金额" }, { "fund_payamt", "基金支付金额" }, { "setl_proc_info", "结算过程信息" }
        };

        /// <param name="joSettlement">结算信息（经平台编码转换），其中含 setlinfo 和 setldetail</param>
        public SettlementInfo(JObject joSettlement)
        {
            InitializeComponent();
            DataTable dtSetl = new DataTable();
            dtSetl.Columns.Add("项目");
            dtSetl.Columns.Add("内容");
            // $..setlinfo matches at any depth and only the first match is used. If there is none,
            // or it is not an object, the grid keeps its two columns with no rows.
            JObject joSetlinfo = joSettlement.SelectTokens("$..setlinfo").FirstOrDefault() as JObject;
            if (joSetlinfo != null)
            {
                foreach (JProperty p in joSetlinfo.Properties())
                {
                    string header;
                    // Example: {"psn_name":"A","xyz":1} yields one row labelled 人员姓名 with value A,
                    // and xyz is dropped.
                    if (setlHeaders.TryGetValue(p.Name, out header))
                        dtSetl.Rows.Add(header, p.Value.ToString());
                }
            }
            dgvSetlInfo.DataSource = dtSetl;
            // If setldetail is absent or not an array, the as cast gives null and FromArray
            // receives null.
            JsonTable.Show(dgvFund, JsonTable.FromArray(joSettlement.SelectTokens("$..setldetail").FirstOrDefault() as JArray), fundHeaders);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes it and ShowDialog returns OK. Enter
            // does the same through AcceptButton, and Esc reaches the Cancel handler through
            // CancelButton.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
