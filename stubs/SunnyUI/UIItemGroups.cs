// Stand-in for the Sunny.UI control library: UIRadioButtonGroup and UICheckBoxGroup, group boxes
// that show one RadioButton / CheckBox per entry of Items.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Sunny.UI
{
    public delegate void RadioButtonGroupValueChangedEventHandler(object sender, int index, string text);

    public delegate void CheckBoxGroupValueChangedEventHandler(object sender, int index, string text, bool isChecked);

    /// <summary>选项列表，每次增删后重建组内按钮</summary>
    public sealed class UIItemCollection : Collection<object>
    {
        private readonly UIItemGroup owner;
        internal UIItemCollection(UIItemGroup owner) { this.owner = owner; }
        public void AddRange(params object[] items) { foreach (object item in items) Add(item); }
        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); owner.Rebuild(); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); owner.Rebuild(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Rebuild(); }
        protected override void ClearItems() { base.ClearItems(); owner.Rebuild(); }
    }

    /// <summary>按 Items 逐项生成按钮、自左向右排列的分组框</summary>
    public abstract class UIItemGroup : GroupBox
    {
        /// <summary>
        /// All buttons flow left to right in one panel. Sunny.UI lays them out in a grid governed
        /// by properties such as ColumnCount and ItemSize, which this stub lacks.
        /// </summary>
        protected readonly FlowLayoutPanel Panel = new FlowLayoutPanel { Dock = DockStyle.Fill };

        protected UIItemGroup()
        {
            Items = new UIItemCollection(this);
            Controls.Add(Panel);
        }

        public UIItemCollection Items { get; }

        internal void Rebuild()
        {
            Panel.Controls.Clear();
            for (int i = 0; i < Items.Count; i++)
            {
                ButtonBase button = CreateButton(i);
                button.Text = Items[i]?.ToString();
                button.AutoSize = true;
                Panel.Controls.Add(button);
            }
        }

        protected abstract ButtonBase CreateButton(int index);
    }

    public class UIRadioButtonGroup : UIItemGroup
    {
        public event RadioButtonGroupValueChangedEventHandler ValueChanged;

        /// <summary>选中项序号，无选中时为 -1；设为 -1 取消选中</summary>
        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < Panel.Controls.Count; i++)
                    if (((RadioButton)Panel.Controls[i]).Checked) return i;
                return -1;
            }
            set
            {
                for (int i = 0; i < Panel.Controls.Count; i++)
                    ((RadioButton)Panel.Controls[i]).Checked = i == value;
            }
        }

        protected override ButtonBase CreateButton(int index)
        {
            RadioButton rb = new RadioButton();
            rb.CheckedChanged += (s, e) => { if (rb.Checked) ValueChanged?.Invoke(this, index, rb.Text); };
            return rb;
        }
    }

    public class UICheckBoxGroup : UIItemGroup
    {
        public event CheckBoxGroupValueChangedEventHandler ValueChanged;

        /// <summary>第 index 项是否勾选</summary>
        public bool GetItemCheckState(int index) => ((CheckBox)Panel.Controls[index]).Checked;

        protected override ButtonBase CreateButton(int index)
        {
            CheckBox cb = new CheckBox();
            cb.CheckedChanged += (s, e) => ValueChanged?.Invoke(this, index, cb.Text, cb.Checked);
            return cb;
        }
    }
}
