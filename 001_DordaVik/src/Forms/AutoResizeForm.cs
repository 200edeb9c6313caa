/*
 * Scales every control on a form in proportion to the form's client size, using bounds captured
 * once when controllInitializeSize runs and reapplied on each Resize.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 窗体控件随窗体大小按比例缩放
    /// </summary>
    class AutoResizeForm
    {
        private Size initSize;
        private readonly Dictionary<Control, Rectangle> initBounds = new Dictionary<Control, Rectangle>();

        /// <summary>
        /// 记录窗体及各控件的初始大小和位置，并在窗体改变大小时缩放
        /// </summary>
        public void controllInitializeSize(Form form)
        {
            initSize = form.ClientSize;
            record(form);
            // Controls added after this call are not recorded and will not scale; calling it again
            // adds a second Resize handler.
            form.Resize += (s, e) => controlAutoSize(form);
        }

        private void record(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                initBounds[c] = c.Bounds;
                record(c);
            }
        }

        /// <summary>
        /// 按窗体当前大小与初始大小之比缩放各控件
        /// </summary>
        public void controlAutoSize(Form form)
        {
            if (initSize.Width == 0 || initSize.Height == 0) return;
            float wx = (float)form.ClientSize.Width / initSize.Width;
            float hy = (float)form.ClientSize.Height / initSize.Height;
            foreach (KeyValuePair<Control, Rectangle> kv in initBounds)
            {
                Rectangle r = kv.Value;
                // Captured bounds are multiplied by the width and height ratios: growing from 800
                // to 1200 wide gives 1.5, so X 100 and width 200 become 150 and 300.
                kv.Key.Bounds = new Rectangle((int)(r.X * wx), (int)(r.Y * hy), (int)(r.Width * wx), (int)(r.Height * hy));
            }
        }
    }
}
