// Stand-in for DevExpress (DevExpress.Utils): tooltip controllers that show hints for controls through a WinForms ToolTip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>A control that supplies its own tooltip per mouse position (a grid cell, for example).</summary>
    public interface IToolTipControlClient
    {
        ToolTipControlInfo GetObjectInfo(Point point);
        bool ShowToolTips { get; }
    }

    /// <summary>The object under the mouse and the text to show for it.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public ToolTipType ToolTipType { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        {
            SelectedControl = control;
            SelectedObject = selectedObject;
            Info = info;
            ControlMousePosition = controlMousePosition;
        }
        public Control SelectedControl { get; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; }
    }

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs() { }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public Rectangle ObjectBounds { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipStyle ToolTipStyle { get; set; }
        public bool AutoHide { get; set; } = true;
        /// <summary>
        /// Rounded is never read in this stub, so hints always have square corners, while
        /// DevExpress gives the hint window rounded corners when it is true.
        /// </summary>
        public bool Rounded { get; set; }
        public bool Show { get; set; } = true;
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; set; } = new AppearanceObject();
    }

    /// <summary>
    /// Shows hints: ShowHint on request, and on hover for every control given a tooltip text or
    /// registered with SetAllowHtmlText (controls implementing IToolTipControlClient supply a text per point).
    /// </summary>
    public class ToolTipController : Component
    {
        static ToolTipController defaultController;
        public static ToolTipController DefaultController { get { return defaultController ?? (defaultController = new ToolTipController()); } }

        readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();
        readonly HashSet<Control> registered = new HashSet<Control>();
        readonly ToolTip toolTip = new ToolTip { OwnerDraw = true, ShowAlways = true };
        ToolTipControllerShowEventArgs current;
        Control hintControl;
        object lastObject;
        bool hoverHint;

        /// <summary>
        /// The hover delay is fixed at 500 ms in this stub, while DevExpress exposes it as the
        /// InitialDelay property, which defaults to 500 ms.
        /// </summary>
        readonly Timer hoverTimer = new Timer { Interval = 500 };
        ToolTipControllerShowEventArgs pending;

        public ToolTipController()
        {
            toolTip.Draw += OnDraw;
            toolTip.Popup += OnPopup;
            hoverTimer.Tick += (s, e) =>
            {
                hoverTimer.Stop();
                if (pending != null && !pending.SelectedControl.IsDisposed) ShowHint(true, pending);
                pending = null;
            };
        }
        public ToolTipController(IContainer container) : this() { container?.Add(this); }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public ToolTipStyle ToolTipStyle { get; set; }

        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public void SetToolTip(Control control, string text)
        {
            if (control == null) return;
            Register(control);
            if (string.IsNullOrEmpty(text)) texts.Remove(control);
            else texts[control] = text;
        }
        /// <summary>
        /// This stub ignores the allow argument and only registers the control, so hint text is
        /// never parsed as HTML, unlike DevExpress, which uses the argument to turn HTML formatting
        /// of that control's hints on or off.
        /// </summary>
        public void SetAllowHtmlText(Control control, DefaultBoolean allow) { Register(control); }

        void Register(Control control)
        {
            if (control == null || !registered.Add(control)) return;
            control.MouseMove += OnControlMouseMove;
            control.MouseLeave += OnControlMouseLeave;
            control.MouseDown += OnControlMouseLeave;
            control.Disposed += (s, e) => { registered.Remove(control); texts.Remove(control); if (control == hintControl) HideHint(); };
        }

        void OnControlMouseLeave(object sender, EventArgs e)
        {
            lastObject = null;
            pending = null;
            hoverTimer.Stop();
            if (hoverHint) HideHint();
        }

        void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            ToolTipControlInfo info = null;
            IToolTipControlClient client = control as IToolTipControlClient;
            if (client != null && client.ShowToolTips)
                info = client.GetObjectInfo(e.Location);
            ToolTipControllerGetActiveObjectInfoEventArgs ea = new ToolTipControllerGetActiveObjectInfoEventArgs(control, info?.Object, info, e.Location);
            GetActiveObjectInfo?.Invoke(this, ea);
            info = ea.Info;
            string text;
            if (info == null && texts.TryGetValue(control, out text))
                info = new ToolTipControlInfo(control, text);
            object key = info == null ? null : (info.Object ?? control);
            if (Equals(key, lastObject) && (hintControl == control || key == null)) return;
            lastObject = key;
            if (info == null || string.IsNullOrEmpty(info.Text)) { pending = null; hoverTimer.Stop(); if (hoverHint) HideHint(); return; }
            if (hoverHint) HideHint();
            pending = new ToolTipControllerShowEventArgs
            {
                SelectedControl = control, SelectedObject = info.Object, ToolTip = info.Text, Title = info.Title,
                ToolTipType = info.ToolTipType, ToolTipStyle = ToolTipStyle, ToolTipLocation = ToolTipLocation.Default,
                ObjectBounds = new Rectangle(e.Location, new Size(1, 16))
            };
            hoverTimer.Stop();
            hoverTimer.Start();
        }

        /// <summary>Raises BeforeShow, then shows the hint next to the selected control (or at the cursor).</summary>
        public void ShowHint(ToolTipControllerShowEventArgs args) { ShowHint(false, args); }

        void ShowHint(bool hover, ToolTipControllerShowEventArgs args)
        {
            if (args == null) return;
            args.Appearance.Assign(MergeWith(Appearance, args.Appearance));
            args.AppearanceTitle.Assign(MergeWith(AppearanceTitle, args.AppearanceTitle));
            BeforeShow?.Invoke(this, args);
            if (!args.Show || string.IsNullOrEmpty(args.ToolTip)) { HideHint(); return; }
            Control control = args.SelectedControl;
            HideHint();
            hoverHint = hover;
            current = args;
            string text = string.IsNullOrEmpty(args.Title) ? args.ToolTip : args.Title + Environment.NewLine + args.ToolTip;
            if (control == null || control.IsDisposed) return;
            hintControl = control;
            Rectangle bounds = args.ObjectBounds.IsEmpty ? new Rectangle(Point.Empty, control.Size) : args.ObjectBounds;
            Point location;
            switch (args.ToolTipLocation)
            {
                case ToolTipLocation.RightTop: location = new Point(bounds.Right, bounds.Top); break;
                case ToolTipLocation.RightBottom: case ToolTipLocation.RightCenter: location = new Point(bounds.Right, bounds.Bottom); break;
                case ToolTipLocation.TopLeft: case ToolTipLocation.TopRight: case ToolTipLocation.TopCenter: location = new Point(bounds.Left, bounds.Top - 20); break;
                default: location = new Point(bounds.Left, bounds.Bottom + 4); break;
            }
            if (args.AutoHide) toolTip.Show(text, control, location, toolTip.AutoPopDelay);
            else toolTip.Show(text, control, location);
        }

        static AppearanceObject MergeWith(AppearanceObject controllerAppearance, AppearanceObject own)
        {
            AppearanceObject merged = (AppearanceObject)controllerAppearance.Clone();
            if (own.Options.UseBackColor) merged.BackColor = own.BackColor;
            if (own.Options.UseForeColor) merged.ForeColor = own.ForeColor;
            if (own.Options.UseBorderColor) merged.BorderColor = own.BorderColor;
            if (own.Options.UseFont) merged.Font = own.Font;
            return merged;
        }

        /// <summary>Hides the hint, also when its control is disposed already.</summary>
        public void HideHint()
        {
            if (hintControl != null)
                toolTip.Hide(hintControl);
            hintControl = null;
        }

        void OnPopup(object sender, PopupEventArgs e)
        {
            if (current == null) return;
            string text = string.IsNullOrEmpty(current.Title) ? current.ToolTip : current.Title + Environment.NewLine + current.ToolTip;
            Size size = TextRenderer.MeasureText(text ?? string.Empty, current.Appearance.GetFont());
            e.ToolTipSize = new Size(size.Width + 8, size.Height + 6);
        }

        void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            ToolTipControllerShowEventArgs args = current ?? new ToolTipControllerShowEventArgs();
            Color back = args.Appearance.GetBackColor().IsEmpty ? SystemColors.Info : args.Appearance.GetBackColor();
            Color fore = args.Appearance.GetForeColor().IsEmpty ? SystemColors.InfoText : args.Appearance.GetForeColor();
            Color border = args.Appearance.GetBorderColor().IsEmpty ? SystemColors.WindowFrame : args.Appearance.GetBorderColor();
            using (Brush b = new SolidBrush(back)) e.Graphics.FillRectangle(b, e.Bounds);
            using (Pen p = new Pen(border)) e.Graphics.DrawRectangle(p, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
            Rectangle r = Rectangle.Inflate(e.Bounds, -4, -3);
            if (!string.IsNullOrEmpty(args.Title))
            {
                Color titleFore = args.AppearanceTitle.GetForeColor().IsEmpty ? fore : args.AppearanceTitle.GetForeColor();
                Font titleFont = args.AppearanceTitle.GetFont();
                TextRenderer.DrawText(e.Graphics, args.Title, titleFont, r, titleFore, TextFormatFlags.Left | TextFormatFlags.Top);
                int h = TextRenderer.MeasureText(args.Title, titleFont).Height;
                r = new Rectangle(r.X, r.Y + h, r.Width, r.Height - h);
            }
            TextRenderer.DrawText(e.Graphics, args.ToolTip ?? e.ToolTipText, args.Appearance.GetFont(), r, fore, TextFormatFlags.Left | TextFormatFlags.Top);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { toolTip.Dispose(); hoverTimer.Dispose(); }
            base.Dispose(disposing);
        }
    }

    /// <summary>Puts the shared default ToolTipController on a form.</summary>
    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController() { }
        public DefaultToolTipController(IContainer container) { container?.Add(this); }
        public ToolTipController DefaultController { get { return ToolTipController.DefaultController; } }
        public void SetAllowHtmlText(Control control, DefaultBoolean allow) { DefaultController.SetAllowHtmlText(control, allow); }
    }
}
