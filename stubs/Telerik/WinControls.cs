// Stand-in for Telerik UI for WinForms (Telerik.WinControls), which no package registry serves.
// Only the types and members that SolveBex calls; each does the work of its Windows Forms twin.
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum RadMessageIcon
    {
        Info,
        Error
    }

    public enum DisplayStyle
    {
        Image
    }

    public enum RadDropDownStyle
    {
        DropDown,
        DropDownList
    }

    public static class RadMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            return Show(null, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            MessageBoxIcon ikona = icon == RadMessageIcon.Error ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            return MessageBox.Show(parent, text, caption, buttons, ikona);
        }
    }
}
