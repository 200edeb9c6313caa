/*
 * Collects insurance registration choices for the caller in public string fields. The constructor
 * fills three combo boxes from fixed code and name tables and leaves the disease box empty.
 * Setting DtDiagnose shows the diagnoses in the grid and offers their distinct codes as diseases.
 * On OK, pickCode maps each shown name back to its code, the text boxes and check box are copied
 * into the fields, and the dialog closes. The fields hold results only after OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 医保登记界面：选择险种类型、医疗类别、结算方式、病种，显示诊断信息
    /// </summary>
    public partial class OutpatientRegistration : Form
    {
        /// <summary>
        /// 所选值，调用方可预先写入；确定时由下拉框的显示文本换成编码（文本不在列表中时保留原值）
        /// </summary>
        public string insuType = "";
        public string med_type = "";
        public string psn_setlway = "";
        public string diseCodg = "";
        public string diseName = "";
        public string dise_type_code = "";
        public string oprn_oprt_code = "";
        public string oprn_oprt_name = "";
        /// <summary>
        /// 个人账户使用标志 1-使用 0-不使用
        /// </summary>
        public string personAccountUsedFlag = "";

        /// <summary>
        /// Backing field for DtDiagnose; it stays null until the property is set.
        /// </summary>
        private DataTable dtDiagnose;

        /// <summary>
        /// Maps diagnosis field names to grid headers; any field not listed keeps its own name as
        /// the header.
        /// </summary>
        private static readonly Dictionary<string, string> diagnoseHeaders = new Dictionary<string, string>
        {
            { "diag_srt_no", "序号" }, { "diag_type", "诊断类别" }, { "diag_type_name", "诊断类别名称" },
            { "maindiag_flag", "主诊断标志" }, { "diag_code", "诊断代码" }, { "diag_name", "诊断名称" },
            { "diag_dept", "诊断科室" }, { "dise_dor_name", "诊断医生" }, { "diag_time", "诊断时间" }
        };

        public OutpatientRegistration()
        {
            InitializeComponent();
            // Each row is {code, name}: the box shows the name, and pickCode later returns the
            // code.
            setLookup(dblkcbxInsuranceType, new string[,] {
                { "310", "职工基本医疗保险" }, { "320", "公务员医疗补助" }, { "330", "大额医疗费用补助" },
                { "340", "离休人员医疗保障" }, { "390", "城乡居民基本医疗保险" }, { "392", "城乡居民大病医疗保险" },
                { "410", "长期照护保险" }, { "510", "生育保险" } });
            setLookup(dblkcbxMedicalType, new string[,] {
                { "11", "普通门诊" }, { "12", "门诊挂号" }, { "13", "急诊" }, { "14", "门诊慢特病" },
                { "110104", "门诊统筹" }, { "21", "普通住院" }, { "22", "外伤住院" }, { "23", "转外诊治住院" },
                { "24", "急诊转住院" }, { "41", "定点药店购药" }, { "51", "生育门诊" }, { "52", "生育住院" } });
            setLookup(dblkcbxSettelmentWay, new string[,] { { "01", "按项目结算" }, { "02", "按定额结算" } });
            // 病种从本次就诊的诊断中选择，设置 DtDiagnose 时填入
            setLookup(dblkcbxDisease, new string[0, 2]);
        }

        /// <summary>
        /// 诊断信息；其中的诊断同时作为病种下拉框的可选项
        /// </summary>
        public DataTable DtDiagnose
        {
            get { return dtDiagnose; }
            set
            {
                // value must not be null, because Show and the check below both read its columns.
                dtDiagnose = value;
                JsonTable.Show(dgvDiagnose, value, diagnoseHeaders);
                // Without both columns, the disease box keeps its earlier items, which are empty
                // after the constructor.
                if (!value.Columns.Contains("diag_code") || !value.Columns.Contains("diag_name"))
                    return;
                List<string> codes = new List<string>();
                List<string> names = new List<string>();
                foreach (DataRow dr in value.Rows)
                {
                    // Codes are deduplicated and the first name wins; rows (J00,a),(J00,b),(K29,c)
                    // give the items J00 a and K29 c.
                    if (!codes.Contains(dr["diag_code"].ToString()))
                    {
                        codes.Add(dr["diag_code"].ToString());
                        names.Add(dr["diag_name"].ToString());
                    }
                }
                // Repacks the two lists into the [n,2] shape that setLookup reads.
                string[,] items = new string[codes.Count, 2];
                for (int n = 0; n < codes.Count; n++)
                {
                    items[n, 0] = codes[n];
                    items[n, 1] = names[n];
                }
                setLookup(dblkcbxDisease, items);
            }
        }

        /// <summary>
        /// 下拉框绑定编码/名称表（Code, Name），初始不选
        /// </summary>
        private static void setLookup(ComboBox cbx, string[,] items)
        {
            // A new table on every call replaces the box's previous items entirely.
            DataTable dt = new DataTable();
            dt.Columns.Add("Code");
            dt.Columns.Add("Name");
            for (int n = 0; n < items.GetLength(0); n++)
                dt.Rows.Add(items[n, 0], items[n, 1]);
            cbx.DisplayMember = "Name";
            cbx.ValueMember = "Code";
            cbx.DataSource = dt;
            // Binding a DataSource selects the first row, so the selection and text are reset to
            // leave the box blank.
            cbx.SelectedIndex = -1;
            cbx.Text = "";
        }

        /// <summary>
        /// 按下拉框显示的名称取编码，找不到时不改
        /// </summary>
        private static bool pickCode(ComboBox cbx, ref string code)
        {
            // Matching is on exact text, so a typed name also works; if two rows share a name, the
            // first row's code is used.
            foreach (DataRow dr in ((DataTable)cbx.DataSource).Rows)
            {
                if (dr["Name"].ToString() == cbx.Text)
                {
                    code = dr["Code"].ToString();
                    return true;
                }
            }
            // On no match the ref argument is left as it was, so a value the caller preset
            // survives an empty or unknown box.
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            pickCode(dblkcbxInsuranceType, ref insuType);
            pickCode(dblkcbxMedicalType, ref med_type);
            pickCode(dblkcbxSettelmentWay, ref psn_setlway);
            // diseName changes only when a code was found, so it stays paired with diseCodg.
            if (pickCode(dblkcbxDisease, ref diseCodg))
                diseName = dblkcbxDisease.Text;
            // Unlike the combo-derived fields, these are always overwritten, even with an empty
            // string.
            dise_type_code = txtDiseTypeCode.Text.Trim();
            oprn_oprt_code = txtOprnCode.Text.Trim();
            oprn_oprt_name = txtOprnName.Text.Trim();
            // Encodes the flag as "1" when checked and "0" otherwise.
            personAccountUsedFlag = chkAcctUsed.Checked ? "1" : "0";
            // Setting DialogResult on a modal form closes it, and ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel writes no fields, so they keep whatever values they held before.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
