/*
 * Shows a caption above an endless marquee bar, and CalculateLayout stretches both to the current
 * width and sets the control's height from their stack.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// The bar a call widget shows while an automatic redial (call completion on busy) runs: a
    /// caption and a running marquee below it.
    /// </summary>
    public class VisualCcbsProgress : XtraUserControl
    {
        private readonly LabelControl m_label;
        private readonly ProgressBar m_progressBar;

        public VisualCcbsProgress()
        {
            // Auto sizing is off, so the size CalculateLayout assigns holds however long the text
            // is.
            m_label = new LabelControl { AutoSizeMode = LabelAutoSizeMode.None };
            m_progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 50 };
            Controls.Add(m_label);
            Controls.Add(m_progressBar);
            CalculateLayout();
        }

        public string LabelText
        {
            get => m_label.Text;
            set => m_label.Text = value;
        }

        public void CalculateLayout()
        {
            // Where UpScale returns its argument, margin 4 puts the label at 4 to 20 and the bar
            // at 24 to 32, so Height becomes 36; widths come from the current Width, so rerun this
            // after resizing.
            int margin = UccSkinManager.UpScale(4);
            m_label.Location = new System.Drawing.Point(margin, margin);
            m_label.Size = new System.Drawing.Size(Width - 2 * margin, UccSkinManager.UpScale(16));
            m_progressBar.Location = new System.Drawing.Point(margin, m_label.Bottom + margin);
            m_progressBar.Size = new System.Drawing.Size(Width - 2 * margin, UccSkinManager.UpScale(8));
            Height = m_progressBar.Bottom + margin;
        }
    }
}
