/*
 * A dialog holding just a close button, which Esc also triggers, returning Cancel.
 */
using System.Windows.Forms;

namespace QuabeVel.Forms
{
    /// <summary>
    /// 就医特殊属性上传界面
    /// </summary>
    public partial class SpecialPsn : Form
    {
        public SpecialPsn()
        {
            InitializeComponent();
        }
    }
}
