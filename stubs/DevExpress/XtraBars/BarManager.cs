// Stand-in for DevExpress XtraBars BarManager, Bar and BarDockControl: bars are shown as a
// System.Windows.Forms MenuStrip (main menu), StatusStrip (status bar) or ToolStrip (toolbars)
// inside the form's bar dock controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    [Flags]
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
        public bool AllowCollapse { get; set; }
    }

    /// <summary>A toolbar, main menu or status bar of a BarManager.</summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class Bar : Component
    {
        private bool visible = true;
        private BarItemLinkCollection itemLinks;
        private LinksInfo linksPersistInfo;
        internal ToolStrip Strip;

        public Bar() { }

        [Browsable(false)]
        public BarManager Manager { get; internal set; }

        public string BarName { get; set; } = string.Empty;

        [Localizable(true)]
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// DockRow and DockCol are only stored here, so bars on one side stack in the order of
        /// Bars. DevExpress orders docked bars by these row and column indexes.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        /// <summary>
        /// CanDockStyle and the options below, apart from DrawDragBorder, have no effect in this
        /// stub, where bars cannot be dragged or floated as DevExpress bars can.
        /// </summary>
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public BarOptions OptionsBar { get; } = new BarOptions();

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Strip != null) Strip.Visible = value;
                (Strip?.Parent as BarDockControl)?.FitToBars();
            }
        }

        [Browsable(false)]
        public BarItemLinkCollection ItemLinks => itemLinks ?? (itemLinks = new BarItemLinkCollection(FillStrip));

        [Browsable(false)]
        public LinksInfo LinksPersistInfo => linksPersistInfo ?? (linksPersistInfo = new LinksInfo(ItemLinks));

        /// <summary>The control showing the bar, or null while the bar isn't on a form.</summary>
        public Control GetBarControl() => Strip;

        internal void CreateStrip()
        {
            if (Strip != null) return;
            if (Manager?.MainMenu == this) Strip = new MenuStrip();
            else if (Manager?.StatusBar == this) Strip = new StatusStrip();
            else Strip = new ToolStrip { GripStyle = OptionsBar.DrawDragBorder ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden };
            Strip.Name = BarName;
            Strip.Tag = this;
            Strip.Text = Text;
            Strip.Visible = visible;
            Strip.Dock = System.Windows.Forms.DockStyle.Top;
            FillStrip();
        }

        private void FillStrip()
        {
            if (Strip == null) return;
            BarItemLinkCollection.Fill(Strip.Items, ItemLinks, Strip is MenuStrip);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Strip != null)
            {
                BarItemLinkCollection.Release(Strip.Items);
                Strip.Dispose();
                Strip = null;
            }
            base.Dispose(disposing);
        }
    }

    public class BarCollection : List<Bar>
    {
        private readonly BarManager manager;

        internal BarCollection(BarManager manager)
        {
            this.manager = manager;
        }

        public new void Add(Bar bar)
        {
            base.Add(bar);
            bar.Manager = manager;
            manager.LayoutBars();
        }

        public new void AddRange(IEnumerable<Bar> bars)
        {
            foreach (var bar in bars) Add(bar);
        }

    }

    public class BarItems : List<BarItem>
    {
        private readonly BarManager manager;

        internal BarItems(BarManager manager)
        {
            this.manager = manager;
        }

        public new void Add(BarItem item)
        {
            if (Contains(item)) return;
            base.Add(item);
            item.Manager = manager;
        }

        public new void AddRange(IEnumerable<BarItem> items)
        {
            foreach (var item in items) Add(item);
        }
    }

    public class BarDockControls : List<BarDockControl>
    {
        private readonly BarManager manager;

        internal BarDockControls(BarManager manager)
        {
            this.manager = manager;
        }

        /// <summary>The designer adds the dock controls in the order top, bottom, left, right.</summary>
        public new void Add(BarDockControl control)
        {
            base.Add(control);
            if (control.DockStyle == BarDockStyle.None)
                control.DockStyle = new[] { BarDockStyle.Top, BarDockStyle.Bottom, BarDockStyle.Left, BarDockStyle.Right }[Math.Min(Count - 1, 3)];
            control.Manager = manager;
        }
    }

    /// <summary>The strip along one side of the form that holds the bars docked there.</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Control
    {
        private BarDockStyle dockStyle;

        public BarDockControl()
        {
            TabStop = false;
        }

        public BarManager Manager { get; set; }

        public BarDockStyle DockStyle
        {
            get { return dockStyle; }
            set
            {
                dockStyle = value;
                switch (value)
                {
                    case BarDockStyle.Top: Dock = System.Windows.Forms.DockStyle.Top; break;
                    case BarDockStyle.Bottom: Dock = System.Windows.Forms.DockStyle.Bottom; break;
                    case BarDockStyle.Left: Dock = System.Windows.Forms.DockStyle.Left; break;
                    case BarDockStyle.Right: Dock = System.Windows.Forms.DockStyle.Right; break;
                }
                FitToBars();
            }
        }

        /// <summary>Sizes the control to the visible bars it holds (none: zero thickness).</summary>
        internal void FitToBars()
        {
            int thickness = 0;
            foreach (Control child in Controls)
                if (child.Tag is Bar bar ? bar.Visible : child.Visible)
                    thickness += dockStyle == BarDockStyle.Left || dockStyle == BarDockStyle.Right ? child.Width : child.Height;
            if (dockStyle == BarDockStyle.Left || dockStyle == BarDockStyle.Right) Width = thickness;
            else Height = thickness;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.VisibleChanged += (sender, args) => FitToBars();
            e.Control.SizeChanged += (sender, args) => FitToBars();
            FitToBars();
        }
    }

    /// <summary>Owns the bars and items of a form and places the bars on it.</summary>
    public class BarManager : Component, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        private Control form;
        private bool initializing;

        public BarManager()
        {
            Bars = new BarCollection(this);
            Items = new BarItems(this);
            DockControls = new BarDockControls(this);
        }

        public BarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public BarCollection Bars { get; }
        public BarItems Items { get; }
        public BarDockControls DockControls { get; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// These flags and ShowFullMenus are only stored. This stub has no customization form,
        /// quick customization or toolbars popup, which DevExpress offers.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public bool DockingEnabled { get; set; } = true;

        public Control Form
        {
            get { return form; }
            set
            {
                form = value;
                LayoutBars();
            }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            LayoutBars();
        }

        /// <summary>Puts every bar into the dock control of its side (or straight onto the form).</summary>
        internal void LayoutBars()
        {
            if (initializing || form == null) return;
            foreach (var bar in Bars)
            {
                bar.CreateStrip();
                var side = bar == StatusBar ? BarDockStyle.Bottom : bar.DockStyle;
                // A Standalone bar finds no dock control, so its strip goes straight onto the
                // form, docked at the top. DevExpress hosts Standalone bars in a
                // StandaloneBarDockControl.
                Control host = DockControls.Find(control => control.DockStyle == side) ?? (Control)form;
                if (bar.Strip.Parent != host)
                {
                    host.Controls.Add(bar.Strip);
                    if (host == form && side == BarDockStyle.Bottom) bar.Strip.Dock = DockStyle.Bottom;
                }
                bar.Strip.Visible = bar.Visible;
                if (bar == MainMenu && form is Form hostForm && bar.Strip is MenuStrip menuStrip) hostForm.MainMenuStrip = menuStrip;
            }
            foreach (var dockControl in DockControls) dockControl.FitToBars();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var bar in Bars.ToArray()) bar.Dispose();
                Bars.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
