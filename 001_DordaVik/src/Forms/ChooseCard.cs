/*
 * Asks the user for a business type before a card read, from a fixed list built in the
 * constructor, and leaves the chosen code in businessType when OK closes the modal dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 读卡前选择业务类型（医保电子凭证的业务类型编码）
    /// </summary>
    public partial class ChooseCard : Form
    {
        /// <summary>
        /// 所选业务类型编码
        /// </summary>
        public string businessType = "";

        public ChooseCard()
        {
            InitializeComponent();
            // The list is built in code and bound with Name shown and Code as value, so picking
            // the first entry yields 01101.
            DataTable dt = new DataTable();
            dt.Columns.Add("Code");
            dt.Columns.Add("Name");
            dt.Rows.Add("01101", "门诊挂号");
            dt.Rows.Add("01301", "门诊结算");
            dt.Rows.Add("01103", "住院登记");
            dt.Rows.Add("01302", "取药");
            cbxBusinessType.DisplayMember = "Name";
            cbxBusinessType.ValueMember = "Code";
            cbxBusinessType.DataSource = dt;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Binding a non-empty table to a DropDownList selects its first item, so SelectedValue
            // holds a code here; businessType stays empty if the user cancels.
            businessType = cbxBusinessType.SelectedValue.ToString();
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
