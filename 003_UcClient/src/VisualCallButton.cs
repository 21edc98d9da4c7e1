/*
 * Draws a call-bar button entirely as a generated background image: changes to the enabled,
 * pop-up, hover, caption or overlay state, and size changes, call DrawButton. DrawButton composes
 * a fresh bitmap and swaps it into BackgroundImage. ApplySkin, run on Load, must first render the
 * four state bitmaps and read the overlay colours; until then DrawButton finds no background and
 * draws nothing. A state bitmap is picked by priority, then either a centred, shrink-to-fit
 * caption or a recoloured, centred overlay icon is drawn on top.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using UccAPI;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;

namespace UcClient {
    public partial class VisualCallButton : XtraUserControl {

        bool m_buttonEnabled = false; // Button is enabled
        bool m_mouseOver = false; // Mouse over event fired

        bool m_popUpVisible = false; // pop-up visible

        Bitmap m_bmpButtonNormal = null; // image normal state
        Bitmap m_bmpButtonSelected = null; // image click state
        Bitmap m_bmpButtonInactive = null; // image inactive state
        Bitmap m_bmpButtonMouseOver = null; // image mouseover state

        Bitmap m_bmpOverlay = null; // Overlay image

        string m_caption = null; // caption string

        /// <summary>
        /// Fetched here so the font settings exist before ApplySkin reads the format again.
        /// </summary>
        UccSkinFormat m_overlayFormat = UccSkinManager.GetFormat("CallManager", "CallButtonBar");

        Color m_disabledOverlayColor; // disabled oberlay tint color
        Color m_normalOverlayColor; // normal overlay tint color
        Color m_highlightOverlayColor; // highlight overlay tint color

        Rectangle m_textRect; // caption rectangle

        //Construktor
        public VisualCallButton() {
            InitializeComponent();
            // These three colours hold only until ApplySkin overwrites them from the skin format.
            m_disabledOverlayColor = this.Appearance.ForeColor;
            m_normalOverlayColor = this.Appearance.ForeColor;
            m_highlightOverlayColor = this.Appearance.ForeColor;
            this.BackgroundImageLayout = ImageLayout.Tile;
            // The caption area starts as the control's size at construction and does not follow
            // later resizes; callers change it through CaptionRect.
            m_textRect = new Rectangle(0, 0, Width, Height);
            // Subscribed after InitializeComponent, so the designer's size assignment does not
            // trigger a redraw.
            this.SizeChanged += VisualCallButton_SizeChanged;
        }

        private void VisualCallButton_Load(object sender, EventArgs e) {
            this.ApplySkin();
        }

        public void ApplySkin() {
            // Read again so that a changed skin is picked up whenever ApplySkin is called.
            m_overlayFormat = UccSkinManager.GetFormat("CallManager", "CallButtonBar");
            // Each state image is rendered once per ApplySkin call; DrawButton samples only its
            // first pixel column.
            m_bmpButtonNormal = UccSkinManager.RenderSvg("CallManager", "callm_button_normal.svg", UccSkinManager.UpScaleSize(1, 22, true), false);
            m_bmpButtonSelected = UccSkinManager.RenderSvg("CallManager", "callm_button_selected.svg", UccSkinManager.UpScaleSize(1, 22, true), false);
            m_bmpButtonInactive = UccSkinManager.RenderSvg("CallManager", "callm_button_inactive.svg", UccSkinManager.UpScaleSize(1, 22, true), false);
            m_bmpButtonMouseOver = UccSkinManager.RenderSvg("CallManager", "callm_button_mouseover.svg", UccSkinManager.UpScaleSize(1, 22, true), false);

            m_highlightOverlayColor = m_overlayFormat.HighLightColor;
            m_normalOverlayColor = m_overlayFormat.ForeColor;
            m_disabledOverlayColor = m_overlayFormat.DisabledColor;

            DrawButton();
        }

        public bool ButtonEnabled {
            get {
                return m_buttonEnabled;
            }
            set {
                // An equal value returns early so the bitmap is not rebuilt.
                if(value == m_buttonEnabled) {
                    // no change, return
                    return;
                }
                m_buttonEnabled = value;
                DrawButton();
            }
        }

        public bool PopUpVisible {
            get {
                return m_popUpVisible;
            }
            set {
                if(value == m_popUpVisible) {
                    // no change, return
                    return;
                }
                m_popUpVisible = value;
                DrawButton();
            }
        }

        public Bitmap OverlayBitmap {
            get {
                return m_bmpOverlay;
            }
            set {
                // Unlike the other setters there is no equality check, so assigning the same
                // bitmap still redraws.
                m_bmpOverlay = value;
                DrawButton();   
            }
        }

        public string Caption {
            get {
                return m_caption;
            }
            set {
                if(value == m_caption) {
                    // unchanged return
                    return;
                }
                m_caption = value;
                DrawButton();   
            }
        }

        public Rectangle CaptionRect {
            get {
                return m_textRect;
            }
            set {
                // No redraw here; the new rectangle takes effect on the next DrawButton call.
                m_textRect = value;
            }
        }

        /// <summary>
        /// Disabled beats hover and hover beats pop-up, so an enabled, hovered button with its
        /// pop-up open shows the mouse-over image.
        /// </summary>
        private Bitmap GetBackgroundBitmapForState() {
            if(!m_buttonEnabled) {
                return m_bmpButtonInactive;
            }
            else if(m_mouseOver) {
                return m_bmpButtonMouseOver;
            }
            else if(m_popUpVisible) {
                return m_bmpButtonSelected;
            }
            else {
                return m_bmpButtonNormal;
            }
        }
     
        private void VisualCallButton_SizeChanged(object sender, EventArgs e) {
            DrawButton();
        }

        private void DrawButton() {
            try {
                // build button image
                Bitmap bmpTemp = new Bitmap(Width, Height);
                using(Graphics g = Graphics.FromImage(bmpTemp)) {
                    Color clrHighlightText = m_highlightOverlayColor;
                    Brush highlightTextBrush = UccSkinManager.GetSolidColorBrush(clrHighlightText);

                    Bitmap bmpBackground = GetBackgroundBitmapForState();
                    // This happens before ApplySkin has rendered the images; the existing
                    // background stays in place.
                    if(bmpBackground == null) {
                        return;
                    }

                    // use wrapped pixels from button image
                    ImageAttributes attr = new ImageAttributes();
                    attr.SetWrapMode(WrapMode.Tile);

                    g.SmoothingMode = SmoothingMode.None;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    // The source rectangle is only column 0 of the state image, stretched across
                    // the full width, so a button of any width shows that one column repeated;
                    // nearest-neighbour sampling and tile wrapping stop the stretched edges from
                    // being blended.
                    g.DrawImage(bmpBackground, new Rectangle(0, 0, bmpTemp.Width, bmpTemp.Height), 0, 0, 1, bmpBackground.Height, GraphicsUnit.Pixel, attr);

                    // draw caption text, if any
                    if(ButtonEnabled && !String.IsNullOrEmpty(m_caption) && (m_popUpVisible || m_mouseOver)) {
                        // more quality
                        g.SmoothingMode = SmoothingMode.HighQuality;

                        bool resizeTextSuccess = true;
                        float fFontSize = m_overlayFormat.FontSize;

                        // Shrinks the font by 0.1 per pass until the measured text fits; starting
                        // at 10, about 60 passes reach the 4.0 floor, where the loop breaks and no
                        // caption is drawn.
                        do {
                            resizeTextSuccess = true;

                            using(Font f = new Font(m_overlayFormat.Font, fFontSize, m_overlayFormat.Style, m_overlayFormat.FontUnit)) {
                                // Passing the width makes MeasureString wrap the text to
                                // m_textRect.Width, so an overflow mostly shows up as too much
                                // height.
                                SizeF szMeasured = g.MeasureString(m_caption, f, m_textRect.Width);
                                if((szMeasured.Width > m_textRect.Width) || (szMeasured.Height > m_textRect.Height)) {
                                    fFontSize = fFontSize - 0.1f;

                                    resizeTextSuccess = false; // set fail state
                                   
                                    if(fFontSize <= 4.0f) {
                                        // exit loop, give up size check
                                        break;
                                    }
                                }
                                else {
                                    // Centres the text inside m_textRect: for a 150x51 rectangle
                                    // and 100x20 text the offsets are 25 and 15.5.
                                    float yOffset = (m_textRect.Height - szMeasured.Height) / 2;
                                    float xOffset = (m_textRect.Width - szMeasured.Width) / 2;
                                    RectangleF rcText = new RectangleF(m_textRect.X + xOffset, m_textRect.Y + yOffset, szMeasured.Width, szMeasured.Height);
                                    g.DrawString(m_caption, f, highlightTextBrush, rcText);
                                }
                            }

                        } while(!resizeTextSuccess);
                    }
                    else {
                        // draw overlay
                        if(m_bmpOverlay != null) {
                            // Centred and raised by one pixel; with integer division, a 24x24 icon
                            // on a 150x51 button lands at (63, 12).
                            Point ptDrawOver = new Point((Width - m_bmpOverlay.Width) / 2, ((Height - m_bmpOverlay.Height) / 2) - 1);
                            Bitmap bmpOverlay = null;
                            // The tint follows the same priority as the background: disabled
                            // first, then highlight for hover or pop-up, otherwise normal.
                            if(!m_buttonEnabled) {
                                bmpOverlay = ImageUtils.RecolorBitmap(m_bmpOverlay, m_disabledOverlayColor);
                            }
                            else if(m_popUpVisible || m_mouseOver) {
                                bmpOverlay = ImageUtils.RecolorBitmap(m_bmpOverlay, m_highlightOverlayColor);
                            }
                            else {
                                bmpOverlay = ImageUtils.RecolorBitmap(m_bmpOverlay, m_normalOverlayColor);
                            }
                            g.DrawImage(bmpOverlay, ptDrawOver);
                        }
                    }
                }

                // The image is swapped before the old one is disposed, so the control never holds
                // a disposed image; on the first draw there is nothing to dispose.
                Image bmpOld = this.BackgroundImage;
                this.BackgroundImage = bmpTemp;
                if(bmpOld == null) {
                    return;
                }
                // clean up
                bmpOld.Dispose();
                bmpOld = null;
            }
            catch(Exception) {

            }
        }

        private void VisualCallButton_MouseEnter(object sender, EventArgs e) {
            m_mouseOver = true;        
            DrawButton();
        }

        private void VisualCallButton_MouseLeave(object sender, EventArgs e) {
            m_mouseOver = false;
            DrawButton();
        }

        private void VisualCallButton_Click(object sender, EventArgs e) {
            // A click on a disabled button changes nothing; an enabled click only redraws and sets
            // no state of its own.
            if(!m_buttonEnabled) {
                // button disabled, return
                return;
            }
            DrawButton();
        }
    }
}
