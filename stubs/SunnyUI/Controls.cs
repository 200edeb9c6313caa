// Stand-in for the Sunny.UI control library: the plain controls, each a WinForms control with the
// designer properties the forms set. ZoomScaleRect, TipsFont, ShowText, TitleTop and most
// TextAlignment values have no visible effect here and are kept only.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIButton : Button { public Font TipsFont { get; set; } public Rectangle ZoomScaleRect { get; set; } }

    public class UILabel : Label { public Rectangle ZoomScaleRect { get; set; } }

    public class UIPanel : Panel { public ContentAlignment TextAlignment { get; set; } public Rectangle ZoomScaleRect { get; set; } }

    public class UIGroupBox : GroupBox
    {
        public ContentAlignment TextAlignment { get; set; }
        public int TitleTop { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UITextBox : TextBox
    {
        public bool ShowText { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        /// <summary>文本对齐：左、中、右三种取水平方向</summary>
        public ContentAlignment TextAlignment
        {
            get => TextAlign == HorizontalAlignment.Center ? ContentAlignment.MiddleCenter : TextAlign == HorizontalAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            set => TextAlign = (value & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0 ? HorizontalAlignment.Center
                : (value & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }
    }

    public class UICheckBox : CheckBox { }

    public class UIComboBox : ComboBox { }

    public class UIRichTextBox : RichTextBox { }

    public class UITabControl : TabControl { }

    public class UISplitContainer : SplitContainer { }

    public class UIContextMenuStrip : ContextMenuStrip { }
}
