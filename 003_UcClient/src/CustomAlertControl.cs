/*
 * Shows alert pop-ups whose body is filled with a color chosen by the caller. Show wraps the color
 * in a MyAlertInfo, and CreateAlertForm makes each alert a MyAlertForm. That form supplies a
 * MyAlertPainter, which reads the color back from the form's info while drawing. If the info is
 * not a MyAlertInfo, the painter's cast throws after the base content is drawn, and the catch
 * leaves the alert with that default look.
 */
using DevExpress.XtraBars.Alerter;
using NLog;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using UccAPI;
using UccSettingsUtils;

namespace UcClient
{
    public class CustomAlertControl : AlertControl
    {
        public CustomAlertControl()
        {
        }

        public CustomAlertControl(System.ComponentModel.IContainer container)
            : base(container)
        {
        }

        protected override AlertForm CreateAlertForm(Point location, AlertControl control, AlertInfo info)
        {
            // The base control calls this hook for every alert it shows, and returning the
            // subclass here is what routes drawing through MyAlertPainter.
            return new MyAlertForm(location, control, info);
        }

        public void Show(Form owner, string caption, string text, string hotTrackedText, Image image, object tag, Color color)
        {
            // Only the six-argument MyAlertInfo constructor sets BackColor, so this overload is
            // the path by which a chosen color reaches the painter.
            base.Show(owner, new MyAlertInfo(caption, text, hotTrackedText, image, tag, color));
        }
    }

    public class MyAlertForm : AlertForm
    {
        public MyAlertForm(
            Point location, 
            DevExpress.XtraBars.Alerter.IAlertControl control, 
            AlertInfo info)
            : base(location, control, info)
        {
        }

        /// <summary>
        /// The base form calls this to get its painter, and it is the only place where
        /// MyAlertPainter is attached.
        /// </summary>
        protected override AlertPainter CreatePainter()
        {
            return new MyAlertPainter(this);
        }
    }

    public class MyAlertPainter : AlertPainter 
    {
        public MyAlertPainter(DevExpress.XtraBars.Alerter.AlertFormCore form)
            : base(form)
        { 
        }

        /// <summary>
        /// Draws the skin's normal content, then paints a solid rectangle in the info's color over
        /// the client area shrunk by 2 pixels on each side. For a 300x100 client area at (0,0), the
        /// fill starts at (2,2) and is 296x96, so a 2-pixel rim of the base drawing stays visible.
        /// </summary>
        protected override void DrawContent(DevExpress.Utils.Drawing.GraphicsCache graphicsCache, DevExpress.Skins.Skin skin)
        {
            try
            {
                base.DrawContent(graphicsCache, skin);

                // A failed cast here, or any drawing error, ends up in the empty catch, and the
                // alert keeps whatever base drawing had completed.
                Color c = ((MyAlertInfo)this.Owner.Info).BackColor;

                Rectangle rect = new Rectangle(this.Owner.ClientRectangle.Location, this.Owner.ClientRectangle.Size);
                rect.Inflate(-2, -2);

                Brush brush = UccSkinManager.GetSolidColorBrush(c);
                graphicsCache.Graphics.FillRectangle(brush, rect);

            }
            catch (Exception)
            {
            }
        }
    }

    public class MyAlertInfo : AlertInfo
    {
        public MyAlertInfo(string caption, string text) : base(caption, text)
        {
        }

        public MyAlertInfo(string caption, string text, string hotTrackedText) : base(caption, text, hotTrackedText)
        {
        }

        public MyAlertInfo(string caption, string text, System.Drawing.Image image) : base(caption, text, image)
        {
        }

        public MyAlertInfo(string caption, string text, string hotTrackedText, Image image) : base(caption, text, hotTrackedText, image)
        {
        }

        public MyAlertInfo(string caption, string text, string hotTrackedText, Image image, object tag)
            : base(caption, text, hotTrackedText, image, tag)
        {
        }
        public MyAlertInfo(string caption, string text, string hotTrackedText, Image image, object tag, Color color)
    : base(caption, text, hotTrackedText, image, tag)
        {
            // This is the only overload that sets BackColor; with the others it stays
            // default(Color), which is Color.Empty.
            BackColor = color;
        }

        public Color BackColor { get; set; }
    }
}
