/*
 * Draws a skinned pop-up menu entry and uses the result as the control's background image: a
 * separator line, an optional recolored icon and a caption. The skin format, the SVG strips and
 * the colors come from LoadSkin. DrawButton rebuilds the whole picture each time something
 * changes: a property is set, the mouse enters or leaves, the control is resized, or it loads. The
 * mouse-over flag picks both the hover strips and the highlight color, so one redraw switches the
 * whole look.
 */
namespace UcClient
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using UccAPI;

    public partial class VisualPopUpItemButton : XtraUserControl
    {
        /// <summary>
        /// The field initializer fetches the format once, and LoadSkin fetches it again, so
        /// DrawButton has a font and colors even if LoadSkin has not run.
        /// </summary>
        private UccSkinFormat m_formatPopUpButton = UccSkinManager.GetFormat("CallManager", "PopUpButton");
        /// <summary>
        /// Set by MouseEnter and cleared by MouseLeave; DrawButton reads it to choose the hover
        /// strips and the highlight color.
        /// </summary>
        private bool m_mouseOver = false;
        /// <summary>
        /// Optional icon; it is recolored on every draw, so the value stored here is never changed.
        /// </summary>
        private Bitmap m_bmpOverlay = null;
        private string m_caption;
        /// <summary>
        /// These three start as Appearance.ForeColor in the constructor and are replaced with skin
        /// colors in LoadSkin.
        /// </summary>
        private Color m_normalOverlayColor;
        private Color m_highlightOverlayColor;
        private Color m_separatorColor;
        /// <summary>
        /// Rendered at UpScaleSize(1, 36), these are one-pixel-wide vertical strips: the border
        /// strip forms the left and right edge columns, and the center strip is stretched across
        /// the width.
        /// </summary>
        private Bitmap m_buttonBorder = null;
        private Bitmap m_buttonCenter = null;
        /// <summary>
        /// The hover strips are used only when both of them are non-null; otherwise the normal pair
        /// is drawn.
        /// </summary>
        private Bitmap m_buttonBorderMouseOver = null;
        private Bitmap m_buttonCenterMouseOver = null;

        public VisualPopUpItemButton()
            : base()
        {
            InitializeComponent();
            m_normalOverlayColor  = this.Appearance.ForeColor;
            m_highlightOverlayColor = this.Appearance.ForeColor;
            m_separatorColor = this.Appearance.ForeColor;
            this.BackgroundImageLayout = ImageLayout.None;
            LoadSkin();
            // The height follows the rendered strip, so the control grows when the upscaled 36
            // grows.
            if (m_buttonCenter != null)
                this.Height = m_buttonCenter.Height;
        }

        private void VisualPopUpItemButton_Load(object sender, EventArgs e)
        {
            DrawButton();
        }

        /// <summary>
        /// Replaces the format, the strips and the colors but does not redraw; the new look appears
        /// on the next DrawButton call.
        /// </summary>
        public void LoadSkin()
        {
            m_formatPopUpButton = UccSkinManager.GetFormat("CallManager", "PopUpButton");
            
            // Pop up item button svgs
            m_buttonBorder = UccSkinManager.RenderSvg("CallManager", "button_popupitem_border.svg", UccSkinManager.UpScaleSize(1, 36), false);
            m_buttonCenter = UccSkinManager.RenderSvg("CallManager", "button_popupitem_center.svg", UccSkinManager.UpScaleSize(1, 36), false);
            m_buttonBorderMouseOver = UccSkinManager.RenderSvg("CallManager", "button_popupitem_border_mouseover.svg", UccSkinManager.UpScaleSize(1, 36), false);
            m_buttonCenterMouseOver = UccSkinManager.RenderSvg("CallManager", "button_popupitem_center_mouseover.svg", UccSkinManager.UpScaleSize(1, 36), false);
            m_highlightOverlayColor = m_formatPopUpButton.HighLightColor;
            m_normalOverlayColor = m_formatPopUpButton.ForeColor;
            m_separatorColor = m_formatPopUpButton.BorderColor;
        }

        public Bitmap OverlayBitmap
        {
            get
            {
                return m_bmpOverlay;
            }
            // Unlike Caption, setting this always redraws, even when the same bitmap is assigned
            // again.
            set
            {
                m_bmpOverlay = value;
                DrawButton();
            }
        }

        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                // An unchanged caption returns early and skips a full redraw.
                if (value == m_caption)
                    return;
                m_caption = value;
                DrawButton();
            }
        }

        private void DrawButton()
        {
            try
            {
                // Without the base strips nothing is drawn and the current background stays as it
                // is.
                if (m_buttonCenter == null)
                    return;
                if (m_buttonBorder == null)
                    return;

                // A new bitmap the size of the control is built on every call and replaces the old
                // background below.
                Size sz = new Size(this.Width, this.Height);
                Bitmap bmp = new Bitmap(sz.Width, sz.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    using (Font captionFont = new Font(m_formatPopUpButton.Font, m_formatPopUpButton.FontSize, m_formatPopUpButton.Style, m_formatPopUpButton.FontUnit))
                    {
                        Pen p = UccSkinManager.GetSolidColorPen(m_separatorColor);
                        Brush textBrush = UccSkinManager.GetSolidColorBrush(m_mouseOver ? m_highlightOverlayColor : m_normalOverlayColor);

                        ImageAttributes ia = new ImageAttributes();
                        // Tile wrapping with nearest-neighbor sampling keeps the one-pixel source
                        // column from blending with transparent edges when it is stretched.
                        ia.SetWrapMode(WrapMode.Tile);
                        g.SmoothingMode = SmoothingMode.None;
                        g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    
                        Bitmap buttonCenter= null;
                        Bitmap buttonBorder = null;
                        
                        if (m_mouseOver && m_buttonBorderMouseOver != null && m_buttonCenterMouseOver != null)
                        {
                            buttonBorder = m_buttonBorderMouseOver;
                            buttonCenter = m_buttonCenterMouseOver;
                        }
                        else
                        {
                            buttonBorder = m_buttonBorder;
                            buttonCenter = m_buttonCenter;
                        }

                        // The source is column 0 of the strip. For a width of 283 the destination
                        // is (1, 0, 282, Height), and the border columns are drawn at x=0 and
                        // x=282.
                        g.DrawImage(buttonCenter,  new Rectangle(1, 0, bmp.Width - 1, bmp.Height), 0, 0, 1, m_buttonCenter.Height, GraphicsUnit.Pixel, ia);
                        g.DrawImage(buttonBorder, new Point(0, 0));
                        g.DrawImage(buttonBorder, new Point(bmp.Width - 1, 0));
                        
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        // The vertical separator sits at the scaled x=40, from the scaled y=5 down
                        // to the height minus the scaled 6, between the icon area and the caption.
                        g.DrawLine(p, UccSkinManager.UpScalePoint(40, 5), new Point(UccSkinManager.UpScale(40, true), sz.Height - UccSkinManager.UpScale(6, true)));

                        if (m_bmpOverlay != null)
                        {
                            // The icon goes at the scaled (13, 11), to the left of the separator;
                            // the caption starts at the scaled x=51, to the right of it.
                            Point imageLocation = UccSkinManager.UpScalePoint(13, 11);
                            Bitmap bmpOverlayOut = null;

                            if (m_mouseOver)
                            {
                                bmpOverlayOut = ImageUtils.RecolorBitmap(m_bmpOverlay, m_highlightOverlayColor);
                            }
                            else
                            {
                                bmpOverlayOut = ImageUtils.RecolorBitmap(m_bmpOverlay, m_normalOverlayColor);
                            }

                            g.DrawImage(bmpOverlayOut, imageLocation);
                        }

                        if (!string.IsNullOrEmpty(m_caption))
                        {
                            g.SmoothingMode = SmoothingMode.HighQuality;
                            g.DrawString(m_caption, captionFont, textBrush, UccSkinManager.UpScalePoint(51, 11));
                        }
                    }
                }

                // The new image is assigned before the old one is disposed, so the control never
                // holds a disposed background. Any exception before this point leaves the previous
                // image in place.
                Image bmpOld = this.BackgroundImage;
                this.BackgroundImage = bmp;
                if (bmpOld != null)
                {
                    bmpOld.Dispose();
                    bmpOld = null;
                }
            }
            catch (Exception)
            {
            }
        }

        private void VisualPopUpItemButton_MouseEnter(object sender, EventArgs e)
        {
            // The hover flag is set before the redraw so the highlight colors and strips are used.
            m_mouseOver = true;
            DrawButton();
        }

        private void VisualPopUpItemButton_MouseLeave(object sender, EventArgs e)
        {
            m_mouseOver = false;
            DrawButton();
        }

        /// <summary>
        /// The background is a fixed-size bitmap, so each resize must redraw it to match the new
        /// size.
        /// </summary>
        private void VisualPopUpItemButton_ClientSizeChanged(object sender, EventArgs e)
        {
            DrawButton();
        }
    }
}
