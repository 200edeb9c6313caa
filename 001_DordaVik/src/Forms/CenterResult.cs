/*
 * A debug dialog for typing a center reply by hand: setTradeNo shows the trade number, and OK
 * copies the text box into returnData and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 调试：手工录入中心返回结果
    /// </summary>
    public partial class CenterResult : Form
    {
        /// <summary>
        /// 录入的中心返回JSON
        /// </summary>
        public string returnData;

        public CenterResult()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示交易编号
        /// </summary>
        public void setTradeNo(string tradeNo)
        {
            lblTradeNo.Text = "交易编号：" + tradeNo;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Cancel closes without this step, so returnData stays null.
            returnData = tbReturnData.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
