/*
 * Shows an empty 医保备案 dialog whose only control, a close button, returns Cancel.
 */
using System.Windows.Forms;

namespace DordaVik.Forms.ToPutOnRecord
{
    /// <summary>
    /// 医保备案界面
    /// </summary>
    public partial class ToPutOnRecord : Form
    {
        public ToPutOnRecord()
        {
            InitializeComponent();
        }
    }
}
