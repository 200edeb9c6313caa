/*
 * Opens a query window whose only control closes it with Cancel.
 */
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 医保查询界面
    /// </summary>
    public partial class MedInsuQuery : Form
    {
        public MedInsuQuery()
        {
            InitializeComponent();
        }
    }
}
