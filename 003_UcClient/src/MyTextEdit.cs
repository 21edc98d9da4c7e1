using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace UcClient
{
    /// <summary>
    /// A TextEdit that can take over pasting: with UseCustomPasteText set, Ctrl+V, Shift+Insert
    /// and WM_PASTE raise WmPasteText instead of inserting the clipboard text.
    /// </summary>
    public class MyTextEdit : TextEdit
    {
        private const int WM_PASTE = 0x0302;

        public bool UseCustomPasteText { get; set; }

        public event EventHandler WmPasteText;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (UseCustomPasteText && (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)))
            {
                WmPasteText?.Invoke(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE && UseCustomPasteText)
            {
                WmPasteText?.Invoke(this, EventArgs.Empty);
                return;
            }
            base.WndProc(ref m);
        }
    }

    /// <summary>The text editor of the fax destination dialog.</summary>
    public class MyCustomTextEdit : TextEdit
    {
    }
}
