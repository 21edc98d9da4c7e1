/*
 * Turns a PictureBox into an image button whose picture follows its state. The mouse and enabled
 * overrides only update three flags (pointer over, left button held, Enabled) and then call
 * UpdateImage, the one place that chooses among the six images by a fixed priority. Every image
 * and toggle setter also calls it, so the picture is recomputed after each change. A click counts
 * only when a left press began on the button and is released inside it while enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace UcClient
{
    /// <summary>
    /// A picture box used as a flat image button: it shows the regular image, the mouse-over image
    /// while the pointer is over it, the clicked image while pressed and the disabled image when
    /// disabled; an active (toggled) button shows the active images. A left click raises
    /// PictBoxButtonClicked and opens ButtonContextMenu below the button when one is set.
    /// </summary>
    public class PictBoxButton : PictureBox
    {
        /// <summary>
        /// Owned by the button and disposed with it.
        /// </summary>
        private readonly ToolTip m_toolTip = new ToolTip();
        private Image m_regularImage, m_mouseOverImage, m_clickedImage, m_disabledImage, m_activeImage, m_activeMouseOverImage;
        private bool m_buttonActive;
        private bool m_mouseOver;
        /// <summary>
        /// Set only by a left press; cleared on release and when the pointer leaves.
        /// </summary>
        private bool m_pressed;
        private string m_tooltipText;

        public event EventHandler PictBoxButtonClicked;

        public PictBoxButton()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
            Cursor = Cursors.Hand;
        }

        public Image RegularImage { get => m_regularImage; set { m_regularImage = value; UpdateImage(); } }
        public Image MouseOverImage { get => m_mouseOverImage; set { m_mouseOverImage = value; UpdateImage(); } }
        public Image ClickedImage { get => m_clickedImage; set { m_clickedImage = value; UpdateImage(); } }
        public Image DisabledImage { get => m_disabledImage; set { m_disabledImage = value; UpdateImage(); } }
        public Image ActiveImage { get => m_activeImage; set { m_activeImage = value; UpdateImage(); } }
        public Image ActiveMouseOverImage { get => m_activeMouseOverImage; set { m_activeMouseOverImage = value; UpdateImage(); } }

        /// <summary>Toggle state: an active button shows ActiveImage (ActiveMouseOverImage under the pointer).</summary>
        public bool ButtonActive { get => m_buttonActive; set { m_buttonActive = value; UpdateImage(); } }

        public PopupMenu ButtonContextMenu { get; set; }

        public string TooltipText
        {
            get => m_tooltipText;
            set
            {
                m_tooltipText = value;
                m_toolTip.SetToolTip(this, value);
            }
        }

        /// <summary>
        /// Same as setting TooltipText.
        /// </summary>
        public void SetTooltipText(string text)
        {
            TooltipText = text;
        }

        /// <summary>
        /// The explicit UpdateImage also refreshes when Enabled keeps its value, because then no
        /// EnabledChanged follows.
        /// </summary>
        public void EnableButton(bool enable)
        {
            Enabled = enable;
            UpdateImage();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateImage();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            m_mouseOver = true;
            UpdateImage();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_mouseOver = false;
            // Leaving drops the press, so the clicked image is not left showing and a later
            // release does not count as a click.
            m_pressed = false;
            UpdateImage();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Right or middle presses leave the state unchanged and never arm a click.
            if (e.Button != MouseButtons.Left)
                return;
            m_pressed = true;
            UpdateImage();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The press is read before clearing it, so the image is restored before the click
            // handlers run.
            bool wasPressed = m_pressed;
            m_pressed = false;
            UpdateImage();
            // Example: a left press, then release at (-3, 10), lies outside ClientRectangle, so
            // nothing is raised.
            if (!wasPressed || !Enabled || !ClientRectangle.Contains(e.Location))
                return;
            PictBoxButtonClicked?.Invoke(this, EventArgs.Empty);
            // The popup opens at the button's bottom-left corner in screen coordinates, after
            // PictBoxButtonClicked handlers have run.
            ButtonContextMenu?.ShowPopup(PointToScreen(new Point(0, Height)));
        }

        private void UpdateImage()
        {
            Image image;
            // Priority: disabled, pressed, active, hover, regular. A missing image falls back;
            // e.g. active and hovered with no ActiveMouseOverImage shows ActiveImage, and active
            // with no ActiveImage is treated like an ordinary button.
            if (!Enabled)
                image = m_disabledImage ?? m_regularImage;
            else if (m_pressed && m_clickedImage != null)
                image = m_clickedImage;
            else if (m_buttonActive && m_activeImage != null)
                image = m_mouseOver ? m_activeMouseOverImage ?? m_activeImage : m_activeImage;
            else
                image = m_mouseOver ? m_mouseOverImage ?? m_regularImage : m_regularImage;
            // Assigning only on a changed reference avoids resetting Image on every mouse event.
            if (!ReferenceEquals(Image, image))
                Image = image;
        }

        protected override void Dispose(bool disposing)
        {
            // The tooltip is released only on explicit disposal.
            if (disposing)
                m_toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
