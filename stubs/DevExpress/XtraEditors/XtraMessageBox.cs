// Stand-in for DevExpress (DevExpress.XtraEditors): the message box and the application-wide editor settings.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Every overload here opens the standard Windows Forms MessageBox with the same arguments, so
    /// the dialog is not skinned the way DevExpress's own message box is.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(IWin32Window window, string text) { return MessageBox.Show(window, text); }
        public static DialogResult Show(IWin32Window window, string text, string caption) { return MessageBox.Show(window, text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(IWin32Window window, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(window, text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window window, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(window, text, caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window window, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(window, text, caption, buttons, icon, defaultButton); }
    }

    public static class WindowsFormsSettings
    {
        public static bool FormThickBorder { get; set; }
        public static bool MdiFormThickBorder { get; set; }
        public static bool DPIAware { get; private set; }

        /// <summary>
        /// This stub only sets the DPIAware flag, while DevExpress also makes the process DPI-aware
        /// through the Windows API.
        /// </summary>
        public static void SetDPIAware() { DPIAware = true; }

        /// <summary>The right-to-left setting of the control or, when it inherits, of its parents.</summary>
        public static RightToLeft GetRightToLeft(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (c.RightToLeft != RightToLeft.Inherit) return c.RightToLeft;
            return RightToLeft.No;
        }
    }
}
