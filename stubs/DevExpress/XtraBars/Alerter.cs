// Stand-in for DevExpress XtraBars Alerter: AlertControl.Show opens a small top-most window in the
// corner of the screen with the alert's caption, text and image; it closes after a delay or when
// clicked. The window is painted by an AlertPainter that subclasses can replace.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraBars.Alerter
{
    /// <summary>The owner of alert windows.</summary>
    public interface IAlertControl
    {
    }

    public class AlertInfo
    {
        public AlertInfo(string caption, string text) : this(caption, text, null, null, null) { }
        public AlertInfo(string caption, string text, string hotTrackedText) : this(caption, text, hotTrackedText, null, null) { }
        public AlertInfo(string caption, string text, Image image) : this(caption, text, null, image, null) { }
        public AlertInfo(string caption, string text, string hotTrackedText, Image image) : this(caption, text, hotTrackedText, image, null) { }

        public AlertInfo(string caption, string text, string hotTrackedText, Image image, object tag)
        {
            Caption = caption;
            Text = text;
            HotTrackedText = hotTrackedText;
            Image = image;
            Tag = tag;
        }

        public string Caption { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Stored but never painted or hot-tracked in this stub, while DevExpress shows this text
        /// in place of Text while the mouse is over the alert text.
        /// </summary>
        public string HotTrackedText { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>The alert window: borderless, top-most, not activated when shown.</summary>
    public class AlertFormCore : Form
    {
        private readonly Timer closeTimer = new Timer();

        public AlertFormCore(Point location, IAlertControl control, AlertInfo info)
        {
            Control = control;
            Info = info;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(300, 90);
            Location = location;
            DoubleBuffered = true;
            closeTimer.Tick += (sender, e) => Close();
        }

        public IAlertControl Control { get; }
        public AlertInfo Info { get; }

        protected override bool ShowWithoutActivation => true;

        internal void StartCloseTimer(int delay)
        {
            closeTimer.Interval = Math.Max(1, delay);
            closeTimer.Start();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) closeTimer.Dispose();
            base.Dispose(disposing);
        }
    }

    public class AlertForm : AlertFormCore
    {
        private AlertPainter painter;

        public AlertForm(Point location, IAlertControl control, AlertInfo info) : base(location, control, info) { }

        protected virtual AlertPainter CreatePainter() => new AlertPainter(this);

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            if (painter == null) painter = CreatePainter();
            using (var cache = new GraphicsCache(e.Graphics)) painter.Paint(cache);
        }
    }

    /// <summary>Paints an alert window: background and border, then image, caption and text.</summary>
    public class AlertPainter
    {
        public AlertPainter(AlertFormCore owner)
        {
            Owner = owner;
        }

        public AlertFormCore Owner { get; }

        internal void Paint(GraphicsCache cache) => DrawContent(cache, null);

        /// <summary>
        /// The skin argument is always null here, and the window is painted in system tooltip
        /// colors, while DevExpress paints alert windows with the current skin.
        /// </summary>
        protected virtual void DrawContent(GraphicsCache cache, Skin skin)
        {
            var g = cache.Graphics;
            var bounds = Owner.ClientRectangle;
            using (var back = new SolidBrush(SystemColors.Info)) g.FillRectangle(back, bounds);
            g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            var info = Owner.Info;
            int left = 8;
            if (info?.Image != null)
            {
                g.DrawImage(info.Image, 8, 8, info.Image.Width, info.Image.Height);
                left += info.Image.Width + 8;
            }
            using (var bold = new Font(Owner.Font, FontStyle.Bold))
            {
                var textBounds = new Rectangle(left, 8, bounds.Width - left - 8, bold.Height);
                TextRenderer.DrawText(g, info?.Caption ?? string.Empty, bold, textBounds, SystemColors.InfoText, TextFormatFlags.EndEllipsis);
                textBounds = new Rectangle(left, textBounds.Bottom + 4, textBounds.Width, bounds.Height - textBounds.Bottom - 12);
                TextRenderer.DrawText(g, info?.Text ?? string.Empty, Owner.Font, textBounds, SystemColors.InfoText, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
        }
    }

    /// <summary>Shows alert windows stacked up from the bottom right corner of the working area.</summary>
    public class AlertControl : Component, IAlertControl
    {
        private int openForms;

        public AlertControl() { }

        public AlertControl(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// The delay is a fixed 7000 ms in this stub, while DevExpress exposes it as the settable
        /// AutoFormDelay property, whose default is 7000 ms.
        /// </summary>
        private const int AutoFormDelay = 7000;

        public void Show(Form owner, AlertInfo info)
        {
            var screen = owner != null ? Screen.FromControl(owner).WorkingArea : Screen.PrimaryScreen.WorkingArea;
            var size = new Size(300, 90);
            var location = new Point(screen.Right - size.Width - 8, screen.Bottom - (size.Height + 8) * (openForms + 1));
            var form = CreateAlertForm(location, this, info);
            form.Size = size;
            openForms++;
            form.FormClosed += (sender, e) => { openForms--; form.Dispose(); };
            form.Show();
            form.StartCloseTimer(AutoFormDelay);
        }

        protected virtual AlertForm CreateAlertForm(Point location, AlertControl control, AlertInfo info) => new AlertForm(location, control, info);

    }
}
