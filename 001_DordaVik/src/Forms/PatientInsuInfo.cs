/*
 * Shows a patient's base info in a label and lists the insuinfo and idetinfo arrays from a
 * converted card-read reply in two read-only grids that share one header map. The caller shows it
 * as a dialog and, after OK, uses insuInfoIndex and idInfoIndex to pick the matching array
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 患者参保信息：列出读卡返回（经平台编码转换后）的参保信息 insuinfo 和身份信息 idetinfo，选择本次使用的记录
    /// </summary>
    public partial class PatientInsuInfo : Form
    {
        /// <summary>
        /// 选中的参保信息、身份信息行号，与读卡返回的 insuinfo、idetinfo 数组下标一一对应
        /// </summary>
        public int insuInfoIndex = 0;
        public int idInfoIndex = 0;

        /// <summary>
        /// One map serves both grids, so it holds the field names of insuinfo and idetinfo
        /// together.
        /// </summary>
        private static readonly Dictionary<string, string> headers = new Dictionary<string, string>
        {
            { "insutype", "险种类型" }, { "psn_type", "人员类别" }, { "balc", "余额" }, { "cvlserv_flag", "公务员标志" },
            { "emp_name", "单位名称" }, { "insuplc_admdvs", "参保地医保区划" }, { "psn_insu_stas", "参保状态" },
            { "psn_insu_date", "个人参保日期" }, { "paus_insu_date", "暂停参保日期" },
            { "psn_idet_type", "人员身份类别" }, { "psn_type_lv", "人员类别等级" }, { "memo", "备注" },
            { "begntime", "开始时间" }, { "endtime", "结束时间" }
        };

        /// <param name="joInsuOut">09010054 患者信息编码转换的返回，其中含 baseinfo、insuinfo、idetinfo</param>
        public PatientInsuInfo(JObject joInsuOut)
        {
            InitializeComponent();
            // $..baseinfo searches at any depth and the first match wins; a match that is not an
            // object becomes null through the as cast.
            JObject joBase = joInsuOut.SelectTokens("$..baseinfo").FirstOrDefault() as JObject;
            // Without baseinfo the label shows the reply's errorMessage, or stays empty when that
            // is absent too.
            if (joBase != null)
                lblBaseInfo.Text = "姓名：" + joBase["psn_name"] + "    证件号码：" + joBase["certno"] + "    人员编号：" + joBase["psn_no"];
            else
                lblBaseInfo.Text = joInsuOut["errorMessage"] == null ? "" : joInsuOut["errorMessage"].ToString();
            // As with baseinfo, the first insuinfo found at any depth is used, and a missing or
            // non-array token reaches FromArray as null.
            JsonTable.Show(dgvInsuInfo, JsonTable.FromArray(joInsuOut.SelectTokens("$..insuinfo").FirstOrDefault() as JArray), headers);
            JsonTable.Show(dgvIdInfo, JsonTable.FromArray(joInsuOut.SelectTokens("$..idetinfo").FirstOrDefault() as JArray), headers);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no current row, as in an empty grid, index 0 is returned.
            insuInfoIndex = dgvInsuInfo.CurrentRow == null ? 0 : dgvInsuInfo.CurrentRow.Index;
            idInfoIndex = dgvIdInfo.CurrentRow == null ? 0 : dgvIdInfo.CurrentRow.Index;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
