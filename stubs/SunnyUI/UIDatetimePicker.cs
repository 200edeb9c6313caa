// Stand-in for the Sunny.UI control library: UIDatetimePicker, a WinForms DateTimePicker whose
// DateFormat is its custom format. FillColor, MaxLength, the symbols and TextAlignment are kept only.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIDatetimePicker : DateTimePicker
    {
        public UIDatetimePicker()
        {
            Format = DateTimePickerFormat.Custom;
            DateFormat = "yyyy-MM-dd";
        }

        /// <summary>显示格式，Text 按此格式取值</summary>
        public string DateFormat { get => CustomFormat; set => CustomFormat = value; }

        public Color FillColor { get; set; }
        public int MaxLength { get; set; }
        public int SymbolDropDown { get; set; }
        public int SymbolNormal { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }
}
