/*
 * Lists the warnings found at output.result of an analysis reply in a read-only grid and, on
 * continue, builds one acknowledgement per warning into jaWarns for the caller to send back.
 * Cancel leaves jaWarns as it was, because only btnOK_Click fills it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Forms
{
    /// <summary>
    /// 事前事中分析预警：列出中心 3101/3102 返回的违规提示（output.result），确定即继续执行并回执
    /// </summary>
    public partial class PreAndInProcessAnalysisForm : Form
    {
        /// <summary>
        /// 回执的预警处理信息：每条 warn_rslt_id（违规标识 jr_id）、dspo_way（处理方式 1-继续执行）、dspo_way_rea（处理原因）
        /// </summary>
        public JArray jaWarns = new JArray();

        /// <summary>
        /// Kept from the constructor so OK can answer every warning, not only the selected row.
        /// </summary>
        private JArray jaResult;

        private static readonly Dictionary<string, string> headers = new Dictionary<string, string>
        {
            { "jr_id", "违规标识" }, { "rule_id", "规则ID" }, { "rule_name", "规则名称" }, { "vola_cont", "违规内容" },
            { "patn_id", "患者ID" }, { "mdtrt_id", "就诊ID" }, { "vola_amt", "违规金额" }, { "vola_amt_stas", "违规金额计算状态" },
            { "sev_deg", "严重程度" }, { "vola_evid", "违规依据" }, { "vola_bhvr_type", "违规行为分类" }, { "task_id", "任务ID" }
        };

        /// <param name="joPrompts">中心事前事中分析返回，预警在 output.result</param>
        public PreAndInProcessAnalysisForm(JObject joPrompts)
        {
            InitializeComponent();
            // JArray.Parse throws when the text is not a JSON array, so construction fails instead
            // of showing an empty list.
            jaResult = JArray.Parse(JsonHelper.getDestValue(joPrompts, "output.result"));
            JsonTable.Show(dgvWarns, JsonTable.FromArray(jaResult), headers);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Rebuilt on each click so a second press does not duplicate entries.
            jaWarns = new JArray();
            foreach (JToken warn in jaResult)
            {
                JObject joWarn = new JObject();
                // A warning without jr_id still gets an entry, with an empty id.
                joWarn.Add("warn_rslt_id", warn["jr_id"] == null ? "" : warn["jr_id"].ToString());
                joWarn.Add("dspo_way", "1");
                // Every warning gets the same trimmed reason; for two warnings and a reason of "
                // ok ", both entries carry "ok".
                joWarn.Add("dspo_way_rea", txtReason.Text.Trim());
                jaWarns.Add(joWarn);
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
