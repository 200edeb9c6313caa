/*
 * Loads the current patient's HIS fee details, converts them to insurance catalogue codes, and
 * shows them in a grid with a leading upload checkbox column. dtFee is built from jaFeeDetail in
 * the same order, so row n of the table describes element n of the array. OK writes each checkbox
 * state back into that array as validFlag, stamps it with mdtrt_id and hands the whole array to
 * the batch upload. On success the uploaded array becomes outParam and the dialog closes with OK.
 * A load failure disables upload, and an upload failure leaves the dialog open for another try.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    /// <summary>
    /// 门诊费用明细上传：取 HIS 费用明细并转换为医保目录后显示，确定后按 50 条一批上传中心（2204）
    /// </summary>
    public partial class FeeUpload : Form
    {
        /// <summary>
        /// 上传成功后的费用明细（JSON 数组）
        /// </summary>
        public string outParam = "";

        private string mdtrt_id;
        private int check_flag;
        private JArray jaFeeDetail = new JArray();
        private DataTable dtFee = new DataTable();
        private HisIrisServices hIS = new HisIrisServices();
        private MIIrisServices mIS = new MIIrisServices();
        private HisMainBusiness hBus = new HisMainBusiness();

        private static readonly Dictionary<string, string> headers = new Dictionary<string, string>
        {
            { "upload", "上传" }, { "feedetl_sn", "费用明细流水号" }, { "fee_ocur_time", "费用发生时间" },
            { "med_list_codg", "医疗目录编码" }, { "medins_list_codg", "医药机构目录编码" }, { "medins_list_name", "医药机构目录名称" },
            { "cnt", "数量" }, { "pric", "单价" }, { "det_item_fee_sumamt", "明细项目费用总额" },
            { "bilg_dept_name", "开单科室" }, { "bilg_dr_name", "开单医生" }, { "validFlag", "有效标志" }
        };

        /// <param name="mdtrt_id">就诊ID</param>
        /// <param name="check_flag">1-收款员可勾选要上传的明细，其他-按平台有效标志上传</param>
        public FeeUpload(string mdtrt_id, int check_flag)
        {
            InitializeComponent();
            this.mdtrt_id = mdtrt_id;
            this.check_flag = check_flag;
        }

        private void FeeUpload_Load(object sender, EventArgs e)
        {
            string msg;
            // The conversion runs only if the HIS call returns 0. It parses the HIS result held in
            // msg, and its own result then overwrites msg.
            if (hIS.getHisFee(Global.pat, out msg) != 0 || mIS.convertHisFeeWithInsuCode(JObject.Parse(msg), out msg) != 0)
            {
                lblMsg.Text = "获取费用明细失败：" + msg;
                btnOK.Enabled = false;
                return;
            }
            jaFeeDetail = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(msg), "data"));
            dtFee = JsonTable.FromArray(jaFeeDetail);
            dtFee.Columns.Add("upload", typeof(bool)).SetOrdinal(0);
            // Rows start ticked unless validFlag is exactly N, so Y or any other value ticks the
            // box.
            for (int n = 0; n < jaFeeDetail.Count; n++)
                dtFee.Rows[n]["upload"] = JsonHelper.getDestValue((JObject)jaFeeDetail[n], "validFlag") != "N";
            JsonTable.Show(dgvFee, dtFee, headers);
            // Only the upload column can be edited, and only when check_flag is 1. Otherwise the
            // whole grid is read-only and the loaded flags decide what is uploaded.
            foreach (DataGridViewColumn col in dgvFee.Columns)
                col.ReadOnly = col.DataPropertyName != "upload" || check_flag != 1;
            lblMsg.Text = "就诊ID：" + mdtrt_id + "    费用明细 " + jaFeeDetail.Count + " 条";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a checkbox that is still being edited, so its value reaches dtFee before the
            // loop reads it.
            dgvFee.EndEdit();
            // 未勾选的明细标为无效（validFlag=N），上传时跳过
            for (int n = 0; n < jaFeeDetail.Count; n++)
            {
                jaFeeDetail[n]["mdtrt_id"] = mdtrt_id;
                jaFeeDetail[n]["validFlag"] = (bool)dtFee.Rows[n]["upload"] ? "Y" : "N";
            }
            string msg;
            if (hBus.uploadFeeToCenter("2204", 50, jaFeeDetail, out msg) != 0)
            {
                MessageBox.Show("费用明细上传失败：" + msg);
                return;
            }
            outParam = jaFeeDetail.ToString();
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
