/*
 * Memo editor that ignores the first SelectAll call after it gains focus. OnGotFocus sets a flag,
 * SelectAll skips selecting while the flag is set, and every SelectAll call clears it.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace UcClient
{
    /// <summary>
    ///  http://www.devexpress.com/Support/Center/Example/Details/T177305
    /// </summary>
    public class MyMemoEdit : MemoEdit
    {
        private bool m_gotFocus;

        protected override void OnGotFocus(EventArgs e)
        {
            m_gotFocus = true;
            base.OnGotFocus(e);
        }

        public override void SelectAll()
        {
            if (!m_gotFocus)
                base.SelectAll();
            m_gotFocus = false;
        }
    }
}
