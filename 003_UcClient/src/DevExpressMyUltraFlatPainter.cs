/*
 * Supplies custom button painters for the DTMF keypad in the Flat and UltraFlat look-and-feel
 * styles. Each painter-set class overrides CreateButtonPainter to hand out its own button painter.
 * Each button painter reads the CallManager/DtmfWidget skin format once, in its constructor, to
 * get its background and border colors. The flat painter draws a one-pixel border, fills the
 * inside with the widget background for both normal and pressed states, and draws no selection
 * frame. The ultra-flat painter returns the same brush and border color whether the button is
 * normal or hot.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using UccAPI;

namespace UcClient
{
    class MyDtmfPadUltraFlatLookAndFeelPainters : UltraFlatLookAndFeelPainters
    {
        public MyDtmfPadUltraFlatLookAndFeelPainters(UserLookAndFeel owner) : base(owner)
        {
        }
        protected override ObjectPainter CreateButtonPainter()
        {
            return new MyDtmfUltraFlatButtonObjectPainter();
        }
    }

    class MyDtmfPadFlatLookAndFeelPainters : FlatLookAndFeelPainters
    {
        public MyDtmfPadFlatLookAndFeelPainters(UserLookAndFeel owner) : base(owner)
        {
        }
        /// <summary>
        /// Called by the base set to build its button painter; it returns the flat DTMF painter
        /// instead of the default one.
        /// </summary>
        protected override ObjectPainter CreateButtonPainter()
        {
            return new MyDtmfFlatButtonObjectPainter();
        }
    }

    /// <summary>
    /// Flatbutton painter is used if LookAndFeel-style 'Flat' is selected.
    /// Not sure when the button has 'squared corners'.
    /// The standard painter behaves too flat, get an own implementation.
    /// (Also inspired by the CallManager's CallButton delete 'focus' style)
    /// </summary>
    class MyDtmfFlatButtonObjectPainter : FlatButtonObjectPainter
    {
        private Color m_borderColor = Color.Transparent;
        /// <summary>
        /// Both black brushes are only initial values; the constructor replaces them with brushes
        /// for the skin's colors.
        /// </summary>
        private Brush m_backgroundBrush = UccSkinManager.GetSolidColorBrush(Color.Black);
        private Brush m_borderBrush = UccSkinManager.GetSolidColorBrush(Color.Black);

        public MyDtmfFlatButtonObjectPainter()
        {
            UccSkinFormat format = UccSkinManager.GetFormat("CallManager", "DtmfWidget");
            this.m_borderColor = format.BorderColor;
            this.m_backgroundBrush = UccSkinManager.GetSolidColorBrush(format.BackColor);
            this.m_borderBrush = UccSkinManager.GetSolidColorBrush(format.BorderColor);
        }

        # region Needed to hide those ugly focus rectangle

        protected override void DrawPressed(ObjectInfoArgs e, AppearanceObject style)
        {
            this.DrawPressed(e, e.Bounds, style);
        }

        protected override void DrawNormal(ObjectInfoArgs e, AppearanceObject style)
        {
            this.DrawNormal(e, e.Bounds, style);
        }

        /// <summary>
        /// Paints the frame, passing the one border brush for both brush arguments of the base
        /// helper. It then shrinks the rectangle by one pixel per side and fills it, so for bounds
        /// (0,0,10,5) the fill covers (1,1,8,3), exactly inside the frame. Exceptions while
        /// painting are caught and dropped.
        /// </summary>
        protected override void DrawNormal(ObjectInfoArgs e, Rectangle r, AppearanceObject style)
        {
            try
            {
                FlatButtonObjectPainter.DrawFlatBounds(e, r, m_borderBrush, m_borderBrush);
                r.Inflate(-1, -1);
                // Fills the whole interior inside the border.
                e.Cache.Paint.FillRectangle(e.Graphics, m_backgroundBrush, r);
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Produces the same look as the normal state, so a pressed button looks unchanged. It
        /// draws the frame with the single-brush helper below.
        /// </summary>
        protected override void DrawPressed(ObjectInfoArgs e, Rectangle r, AppearanceObject style)
        {
            try
            {
                DrawFlatBounds(e, r, m_borderBrush);
                r.Inflate(-1, -1);
                e.Cache.Paint.FillRectangle(e.Graphics, m_backgroundBrush, r);
            }
            catch (Exception)
            { }
        }

        protected override bool AllowShiftDisabledCaption
        {
            get
            {
                return true;
            }
        }

        public override void DrawCaption(ObjectInfoArgs e, string caption, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            base.DrawCaption(e, caption, font, brush, bounds, format);
        }

        /// <summary>
        /// Hides the base helper of the same name and draws the frame as four one-pixel strips. For
        /// r = (0,0,10,5): the left strip is x 0, rows 0–3; the top is row 0, x 1–9; the right
        /// strip is x 9, rows 0–4; the bottom is row 4, x 0–8. Together they outline the whole
        /// rectangle.
        /// </summary>
        public static new void DrawFlatBounds(ObjectInfoArgs e, Rectangle r, Brush borderBrush)
        {
            try
            {
                e.Cache.Paint.FillRectangle(e.Graphics, borderBrush, new Rectangle(r.X, r.Y, 1, r.Height - 1));
                e.Cache.Paint.FillRectangle(e.Graphics, borderBrush, new Rectangle(r.X + 1, r.Y, r.Width - 1, 1));
                e.Cache.Paint.FillRectangle(e.Graphics, borderBrush, new Rectangle(r.Right - 1, r.Y, 1, r.Height));
                e.Cache.Paint.FillRectangle(e.Graphics, borderBrush, new Rectangle(r.X, r.Bottom - 1, r.Width - 1, 1)); 
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Left empty so that no selection or focus frame is drawn over the button.
        /// </summary>
        protected override void DrawSelectedFrame(ObjectInfoArgs e)
        {
        }

        # endregion
    }

    /// <summary>
    /// This is probable not to be used in Call Manager
    /// because UltraFlat-Mode is not supported there since it 
    /// hasn't a native transparency
    /// This implementation handles the flat button controls
    /// Not sure when this mode is in effect
    /// </summary>
    class MyDtmfUltraFlatButtonObjectPainter : UltraFlatButtonObjectPainter
    {
        private Color m_borderColor = Color.Transparent;
        private Brush m_backgroundBrush = UccSkinManager.GetSolidColorBrush(Color.Black);

        public MyDtmfUltraFlatButtonObjectPainter()
        {
            UccSkinFormat format = UccSkinManager.GetFormat("CallManager", "DtmfWidget");
            this.m_borderColor = format.BorderColor;
            this.m_backgroundBrush = UccSkinManager.GetSolidColorBrush(format.BackColor);
        }

        /// <summary>
        /// The normal and hot back brushes are the same, so hovering or pressing does not change
        /// the background.
        /// </summary>
        protected override Brush GetNormalBackBrush(ObjectInfoArgs e)
        {
            return m_backgroundBrush;
        }

        protected override Brush GetHotBackBrush(ObjectInfoArgs e, bool pressed)
        {
            return m_backgroundBrush;
        }

        /// <summary>
        /// Returns the same color as GetBorderColor, which keeps the border steady on hover and
        /// press.
        /// </summary>
        protected override Color GetHotBorderColor(ObjectInfoArgs e, bool pressed)
        {
            return m_borderColor;
        }

        public override Color GetBorderColor(ObjectInfoArgs e)
        {
            return m_borderColor;
        }
    }
}
