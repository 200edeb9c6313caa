/*
 * Embeds the upload form as a child control inside pnlMain, passes this form to its constructor,
 * and waits for this form's Load event before showing the child.
 */
using System.Windows.Forms;

namespace DordaVik.Forms.ElectronicSettlementCertificates
{
    /// <summary>
    /// 医保电子结算凭证主界面：内嵌电子结算凭证上传界面（EcSettlCertUpload 作为子窗体停靠在面板中，其关闭按钮关闭本窗体）
    /// </summary>
    public partial class EcSettlCertMainForm : Form
    {
        public EcSettlCertMainForm()
        {
            InitializeComponent();
            EcSettlCertUpload frmUpload = new EcSettlCertUpload(this);
            pnlMain.Controls.Add(frmUpload);
            // 子窗体在本窗体加载时显示：在模态显示之前显示的窗体会被禁用
            Load += (s, e) => frmUpload.Show();
        }
    }
}
