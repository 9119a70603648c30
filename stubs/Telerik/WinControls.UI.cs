// Stand-in for Telerik UI for WinForms (Telerik.WinControls.UI), which no package registry serves.
// Each control derives from its Windows Forms twin and does that control's work; each implements
// ISupportInitialize, since the designer code casts every control and the form to it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    public class RootRadElement
    {
        /// <summary>
        /// ApplyShapeToControl is only stored and changes nothing on screen in this stub, unlike
        /// Telerik, where it clips the control to its element's shape.
        /// </summary>
        public bool ApplyShapeToControl { get; set; }
        public ContentAlignment Alignment { get; set; }
    }

    public class RadForm : Form, ISupportInitialize
    {
        private readonly RootRadElement rootElement = new RootRadElement();

        public RootRadElement RootElement { get { return rootElement; } }
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        private readonly RootRadElement rootElement = new RootRadElement();

        public RootRadElement RootElement { get { return rootElement; } }

        /// <summary>Set through CheckState, so that CheckStateChanged is raised under Mono too.</summary>
        public new bool Checked
        {
            get { return base.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public string HeaderText
        {
            get { return Text; }
            set { Text = value; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The button's look, forwarded to the button itself.</summary>
    public class RadButtonElement
    {
        private readonly Button button;

        public RadButtonElement(Button button)
        {
            this.button = button;
        }

        /// <summary>
        /// DisplayStyle is only stored and never reaches the button in this stub, so its text stays
        /// visible beside the image, unlike Telerik, where DisplayStyle.Image shows the image
        /// alone.
        /// </summary>
        public DisplayStyle DisplayStyle { get; set; }
        public Font Font { get { return button.Font; } set { button.Font = value; } }
        public Image Image { get { return button.Image; } set { button.Image = value; } }
        public ContentAlignment ImageAlignment { get { return button.ImageAlign; } set { button.ImageAlign = value; } }
        public ContentAlignment TextAlignment { get { return button.TextAlign; } set { button.TextAlign = value; } }
    }

    public class RadButton : Button, ISupportInitialize
    {
        private readonly RadButtonElement buttonElement;

        public RadButton()
        {
            buttonElement = new RadButtonElement(this);
        }

        public RadButtonElement ButtonElement { get { return buttonElement; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadListDataItem
    {
        public RadListDataItem(string text)
        {
            Text = text;
            Value = text;
        }

        public RadListDataItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class RadListDataItemCollection
    {
        private readonly ComboBox.ObjectCollection items;

        public RadListDataItemCollection(ComboBox.ObjectCollection items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }
        public RadListDataItem this[int index] { get { return (RadListDataItem)items[index]; } }
        public void Add(string text) { items.Add(new RadListDataItem(text)); }
        public void Add(RadListDataItem item) { items.Add(item); }
        public void Clear() { items.Clear(); }
    }

    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        private readonly RadListDataItemCollection items;

        public RadDropDownList()
        {
            items = new RadListDataItemCollection(base.Items);
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;

        public new RadListDataItemCollection Items { get { return items; } }
        public new RadListDataItem SelectedItem { get { return base.SelectedItem as RadListDataItem; } }
        public new object SelectedValue { get { return SelectedItem == null ? null : SelectedItem.Value; } }
        /// <summary>
        /// Both autocomplete members are only stored and never used in this stub, unlike Telerik,
        /// which matches typed text by them.
        /// </summary>
        public string AutoCompleteDisplayMember { get; set; }
        public string AutoCompleteValueMember { get; set; }

        public new RadDropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
            set { base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, new PositionChangedEventArgs());
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangedEventArgs : EventArgs
    {
    }
}
