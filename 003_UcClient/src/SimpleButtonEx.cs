/*
 * Gives a DevExpress SimpleButton separate foreground and background images for the regular,
 * hovered and pressed states. The mouse overrides set two flags before calling the base handler,
 * so the images are switched before the base class and event handlers see the event. UpdateImages
 * recomputes both Image and BackgroundImage through the one rule in Pick, and setting any image
 * property recomputes them too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace UcClient
{
    /// <summary>
    /// A SimpleButton with its own image and background image for the regular, mouse-over and
    /// pressed states; a state without an image of its own shows the regular one.
    /// </summary>
    public class SimpleButtonEx : SimpleButton
    {
        private Image m_imageRegular, m_imageMouseOver, m_imagePressed;
        private Image m_backgroundRegular, m_backgroundMouseOver, m_backgroundPressed;
        private bool m_mouseOver, m_pressed;

        public Image ImageRegular { get => m_imageRegular; set { m_imageRegular = value; UpdateImages(); } }
        public Image ImageMouseOver { get => m_imageMouseOver; set { m_imageMouseOver = value; UpdateImages(); } }
        public Image ImagePressed { get => m_imagePressed; set { m_imagePressed = value; UpdateImages(); } }
        public Image BackgroundRegular { get => m_backgroundRegular; set { m_backgroundRegular = value; UpdateImages(); } }
        public Image BackgroundMouseOver { get => m_backgroundMouseOver; set { m_backgroundMouseOver = value; UpdateImages(); } }
        public Image BackgroundPressed { get => m_backgroundPressed; set { m_backgroundPressed = value; UpdateImages(); } }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_mouseOver = true;
            UpdateImages();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_mouseOver = false;
            // Leaving drops the press so the pressed images do not stay after the pointer is gone.
            m_pressed = false;
            UpdateImages();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A non-left press clears the flag; e.g. a right press on a hovered button keeps
            // showing the mouse-over images.
            m_pressed = e.Button == MouseButtons.Left;
            UpdateImages();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_pressed = false;
            UpdateImages();
            base.OnMouseUp(e);
        }

        private void UpdateImages()
        {
            // Both images are chosen from the same flags, so they always change together.
            Image = Pick(m_imageRegular, m_imageMouseOver, m_imagePressed);
            BackgroundImage = Pick(m_backgroundRegular, m_backgroundMouseOver, m_backgroundPressed);
        }

        private Image Pick(Image regular, Image mouseOver, Image pressed)
        {
            // Pressed beats hover. Pressed and hovered with ImagePressed null gives
            // ImageMouseOver; with both null it gives ImageRegular, which may itself be null and
            // leave no image.
            if (m_pressed && pressed != null)
                return pressed;
            if (m_mouseOver && mouseOver != null)
                return mouseOver;
            return regular;
        }
    }
}
