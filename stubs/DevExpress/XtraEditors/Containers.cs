// Stand-in for DevExpress (DevExpress.XtraEditors): forms, user controls, panels and the split container,
// each the WinForms class of the same role plus an Appearance applied to it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        readonly Form owner;
        Image image;
        internal FormIconOptions(Form owner) { this.owner = owner; }
        public Icon Icon { get { return owner.Icon; } set { owner.Icon = value; } }
        public Image Image
        {
            get { return image; }
            set { image = value; if (value is Bitmap b) owner.Icon = Icon.FromHandle(b.GetHicon()); }
        }
        public bool ShowIcon { get { return owner.ShowIcon; } set { owner.ShowIcon = value; } }
    }

    /// <summary>
    /// A plain WinForms Form with the native window frame in this stub, unlike DevExpress's
    /// XtraForm, which can paint its own skinned title bar and border.
    /// </summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
            if (AppearanceObject.HasDefaultFont) Font = AppearanceObject.DefaultFont;
            AppearanceBinder.Bind(this, Appearance);
        }

        /// <summary>The form's dots per inch (the display's, read from the form's graphics; Mono's Control has no DeviceDpi).</summary>
        public new int DeviceDpi { get { using (Graphics graphics = CreateGraphics()) return (int)graphics.DpiX; } }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FormIconOptions IconOptions { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        /// <summary>The effect drawn around the window (left to the window manager here).</summary>
        public FormBorderEffect FormBorderEffect { get; set; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            AppearanceBinder.Bind(this, Appearance);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
    }

    /// <summary>Scroll bar state of an XtraScrollableControl.</summary>
    public class XtraScrollProperties
    {
        readonly ScrollProperties inner;
        internal XtraScrollProperties(ScrollProperties inner) { this.inner = inner; }
        public int Value { get { return inner.Value; } set { inner.Value = Math.Max(inner.Minimum, Math.Min(inner.Maximum, value)); } }
        public int Minimum { get { return inner.Minimum; } set { inner.Minimum = value; } }
        public int Maximum { get { return inner.Maximum; } set { inner.Maximum = value; } }
        public int LargeChange { get { return inner.LargeChange; } set { inner.LargeChange = value; } }
        public int SmallChange { get { return inner.SmallChange; } set { inner.SmallChange = value; } }
        public bool Visible { get { return inner.Visible; } set { inner.Visible = value; } }
        public bool Enabled { get { return inner.Enabled; } set { inner.Enabled = value; } }
    }

    public class XtraScrollEventArgs : ScrollEventArgs
    {
        public XtraScrollEventArgs(ScrollEventType type, int oldValue, int newValue, ScrollOrientation orientation) : base(type, oldValue, newValue, orientation) { }
    }
    public delegate void XtraScrollEventHandler(object sender, XtraScrollEventArgs e);

    /// <summary>
    /// Scrolling uses the native scroll bars of the WinForms ScrollableControl in this stub,
    /// whereas DevExpress's XtraScrollableControl shows its own scroll bars.
    /// </summary>
    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
            VerticalScroll = new XtraScrollProperties(base.VerticalScroll);
            HorizontalScroll = new XtraScrollProperties(base.HorizontalScroll);
            AppearanceBinder.Bind(this, Appearance);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public new XtraScrollProperties VerticalScroll { get; }
        public new XtraScrollProperties HorizontalScroll { get; }
        /// <summary>Whether the control scrolls a child into view when it gets focus.</summary>
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
        public bool FireScrollEventOnMouseWheel { get; set; }

        /// <summary>Raised when the user scrolls with a scroll bar (or, when FireScrollEventOnMouseWheel is set, the wheel).</summary>
        public new event XtraScrollEventHandler Scroll;

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Scroll?.Invoke(this, new XtraScrollEventArgs(se.Type, se.OldValue, se.NewValue, se.ScrollOrientation));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int old = VerticalScroll.Value;
            base.OnMouseWheel(e);
            if (FireScrollEventOnMouseWheel && old != VerticalScroll.Value)
                Scroll?.Invoke(this, new XtraScrollEventArgs(ScrollEventType.ThumbPosition, old, VerticalScroll.Value, ScrollOrientation.VerticalScroll));
        }

        protected override Point ScrollToControl(Control activeControl)
        {
            return AlwaysScrollActiveControlIntoView ? base.ScrollToControl(activeControl) : DisplayRectangle.Location;
        }
    }

    /// <summary>A panel with a border of BorderStyles and an Appearance.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            AppearanceBinder.Bind(this, Appearance);
            Appearance.Changed += (s, e) => Invalidate();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; PerformLayout(); Invalidate(); }
        }

        bool HasBorder { get { return borderStyle != BorderStyles.NoBorder; } }

        /// <summary>Children are laid out inside the border.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                if (HasBorder) r.Inflate(-1, -1);
                return r;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!HasBorder) return;
            // Every style other than NoBorder gives the same one-pixel line in this stub. In
            // DevExpress each BorderStyles value draws a different border, and Default draws the
            // skin's border.
            Color color = Appearance.Options.UseBorderColor && !Appearance.BorderColor.IsEmpty ? Appearance.BorderColor : SystemColors.ControlDark;
            using (Pen pen = new Pen(color))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        /// <summary>
        /// Empty in this stub, so properties set between BeginInit and EndInit take effect at once.
        /// DevExpress instead defers the resulting updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraPanel : Panel
    {
        public XtraPanel()
        {
            AppearanceBinder.Bind(this, Appearance);
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>One side of a SplitContainerControl.</summary>
    public class SplitGroupPanel : Panel
    {
        readonly SplitContainerControl owner;
        internal SplitGroupPanel(SplitContainerControl owner) { this.owner = owner; Dock = DockStyle.Fill; }
        /// <summary>The smallest size of this side.</summary>
        public int MinSize
        {
            get { return owner.GetMinSize(this); }
            set { owner.SetMinSize(this, value); }
        }
    }

    /// <summary>Two panels with a movable splitter (a hosted SplitContainer).</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Vertical };

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel(this);
            Panel2 = new SplitGroupPanel(this);
            // Each side is nested inside the hosted SplitContainer's own panel. Its Parent is
            // therefore a WinForms SplitterPanel rather than this control, unlike in DevExpress.
            split.Panel1.Controls.Add(Panel1);
            split.Panel2.Controls.Add(Panel2);
            Controls.Add(split);
        }

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }

        /// <summary>True: the panels stand side by side; false: one above the other.</summary>
        public bool Horizontal
        {
            get { return split.Orientation == Orientation.Vertical; }
            set { split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        int wantedPosition = -1;
        readonly int[] wantedMinSize = { -1, -1 };

        /// <summary>The splitter's distance from the left (top), or with Panel2 fixed from the right (bottom); kept until the panels are big enough to apply it.</summary>
        public int SplitterPosition
        {
            get { return wantedPosition >= 0 ? wantedPosition : FromFixedSide(split.SplitterDistance); }
            set { wantedPosition = value; ApplySizes(); }
        }

        /// <summary>Applies the wanted splitter position and minimum sizes as far as the current size allows.</summary>
        void ApplySizes()
        {
            int length = split.Orientation == Orientation.Vertical ? split.Width : split.Height;
            for (int i = 0; i < 2; i++)
            {
                int min = wantedMinSize[i];
                if (min < 0) continue;
                int other = i == 0 ? split.Panel2MinSize : split.Panel1MinSize;
                if (min + other + split.SplitterWidth > length) continue;
                if (i == 0) split.Panel1MinSize = min; else split.Panel2MinSize = min;
                wantedMinSize[i] = -1;
            }
            int distance = FromFixedSide(wantedPosition);
            if (wantedPosition > 0 && distance >= split.Panel1MinSize && distance <= length - split.Panel2MinSize - split.SplitterWidth)
            {
                split.SplitterDistance = distance;
                wantedPosition = -1;
            }
        }

        int FromFixedSide(int position) => split.FixedPanel != System.Windows.Forms.FixedPanel.Panel2 ? position
            : (split.Orientation == Orientation.Vertical ? split.Width : split.Height) - position - split.SplitterWidth;

        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); ApplySizes(); }

        // The panels take their sizes along with the control's own, also while the client's layout is suspended
        // (the designer sizes the control there): docked contents otherwise start at an empty panel's size.
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); split.Size = ClientSize; ApplySizes(); }

        public SplitFixedPanel FixedPanel
        {
            get { return split.FixedPanel == System.Windows.Forms.FixedPanel.Panel1 ? SplitFixedPanel.Panel1 : split.FixedPanel == System.Windows.Forms.FixedPanel.Panel2 ? SplitFixedPanel.Panel2 : SplitFixedPanel.None; }
            set { split.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; }
        }

        internal int GetMinSize(SplitGroupPanel panel)
        {
            int i = panel == Panel1 ? 0 : 1;
            return wantedMinSize[i] >= 0 ? wantedMinSize[i] : i == 0 ? split.Panel1MinSize : split.Panel2MinSize;
        }
        internal void SetMinSize(SplitGroupPanel panel, int value)
        {
            wantedMinSize[panel == Panel1 ? 0 : 1] = value;
            ApplySizes();
        }

        /// <summary>
        /// Empty in this stub, as in PanelControl: nothing is deferred until EndInit, though
        /// DevExpress defers such updates.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
