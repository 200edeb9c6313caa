/*
 * A dialog with only a close button; Esc also closes it, returning Cancel.
 */
using System.Windows.Forms;

namespace QuabeVel.Forms
{
    /// <summary>
    /// 医保申诉界面
    /// </summary>
    public partial class HopitalAppeal : Form
    {
        public HopitalAppeal()
        {
            InitializeComponent();
        }
    }
}
