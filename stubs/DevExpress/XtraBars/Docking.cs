// Stand-in for DevExpress XtraBars Docking: a DockManager keeps DockPanels that host controls,
// either docked to a side of the manager's form (System.Windows.Forms docking, with a splitter)
// or floating in their own FloatForm, and saves/restores that layout as XML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars.Docking2010.Customization;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
    public delegate void DockingEventHandler(object sender, DockingEventArgs e);
    public delegate void EndDockingEventHandler(object sender, EndDockingEventArgs e);
    public delegate void EndSizingEventHandler(object sender, EndSizingEventArgs e);
    public delegate void ShowingDockGuidesEventHandler(object sender, ShowingDockGuidesEventArgs e);

    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel)
        {
            Panel = panel;
        }

        public DockPanel Panel { get; }
    }

    public class DockingEventArgs : DockPanelEventArgs
    {
        public DockingEventArgs(DockPanel panel, DockPanel targetPanel, DockingStyle dock) : base(panel)
        {
            TargetPanel = targetPanel;
            Dock = dock;
        }

        public DockPanel TargetPanel { get; }
        public DockingStyle Dock { get; }
        public bool Cancel { get; set; }
    }

    public class EndDockingEventArgs : DockPanelEventArgs
    {
        public EndDockingEventArgs(DockPanel panel) : base(panel) { }
    }

    public class EndSizingEventArgs : DockPanelEventArgs
    {
        public EndSizingEventArgs(DockPanel panel) : base(panel) { }
    }

    /// <summary>Which docking guides are offered while a panel is docked.</summary>
    public class DockGuidesConfiguration
    {
        public bool SideGuidesEnabled { get; private set; } = true;
        public bool SideHintsEnabled { get; private set; } = true;
        public void DisableSideGuides() => SideGuidesEnabled = false;
        public void DisableSideHints() => SideHintsEnabled = false;
    }

    public class ShowingDockGuidesEventArgs : DockPanelEventArgs
    {
        public ShowingDockGuidesEventArgs(DockPanel panel) : base(panel) { }
        public DockGuidesConfiguration Configuration { get; } = new DockGuidesConfiguration();
    }

    public class DockingOptions
    {
        public bool FloatOnDblClick { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowCaptionImage { get; set; }
        public bool ShowMaximizeButton { get; set; } = true;
    }

    public class DockPanelOptions
    {
        /// <summary>
        /// AllowDockAsTabbedDocument and AllowDockFill are not read here. There are no tabbed
        /// documents, and Fill stays reachable through Dock. DevExpress uses these options to limit
        /// where users may dock the panel.
        /// </summary>
        public bool AllowDockAsTabbedDocument { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
    }

    /// <summary>The client area of a dock panel; the hosted controls go into its Controls.</summary>
    [ToolboxItem(false)]
    public class ControlContainer : Panel
    {
        internal ControlContainer(DockPanel panel)
        {
            Panel = panel;
            Dock = System.Windows.Forms.DockStyle.Fill;
        }

        public DockPanel Panel { get; }
    }

    /// <summary>The window of a floating dock panel.</summary>
    public class FloatForm : Form
    {
        public FloatForm()
        {
            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.Sizable;
            ShowInTaskbar = false;
        }

        [Browsable(false)]
        public DockPanel Panel { get; internal set; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The user's close hides the panel (it can be restored); the form goes with its panel.
            if (!e.Cancel && e.CloseReason == CloseReason.UserClosing && Panel != null)
            {
                e.Cancel = true;
                Panel.Close();
            }
        }

        /// <summary>Releases what the form holds; called once when it is disposed.</summary>
        protected virtual void OnDispose() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) OnDispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A panel with a caption bar whose ControlContainer hosts controls; docked or floating.</summary>
    [ToolboxItem(false)]
    public class DockPanel : Panel
    {
        private readonly Panel caption;
        private readonly Label captionLabel;
        private DockingStyle dock = DockingStyle.Float;
        private DockVisibility visibility = DockVisibility.Visible;
        private Image image;
        private Splitter splitter;
        internal Point SavedFloatLocation = new Point(100, 100);
        internal Size SavedFloatSize = new Size(250, 300);

        public DockPanel() : this(null) { }

        internal DockPanel(DockManager manager)
        {
            DockManager = manager;
            ControlContainer = new ControlContainer(this);
            captionLabel = new Label { Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
            // The caption holds only a close button, and DockingOptions.ShowAutoHideButton and
            // ShowMaximizeButton are not read here. DevExpress shows pin and maximize buttons
            // according to these options.
            var closeButton = new Label { Dock = System.Windows.Forms.DockStyle.Right, Width = 18, Text = "\u00d7", TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
            closeButton.Click += (sender, e) => Close();
            caption = new Panel { Dock = System.Windows.Forms.DockStyle.Top, Height = 20 };
            caption.Controls.Add(captionLabel);
            caption.Controls.Add(closeButton);
            captionLabel.MouseUp += OnCaptionMouseUp;
            // Double-clicking the caption and choosing from the caption menu are the only ways a
            // user changes a panel's docking here. DevExpress panels can also be dragged by their
            // caption onto dock guides.
            captionLabel.DoubleClick += (sender, e) =>
            {
                if (DockManager?.DockingOptions.FloatOnDblClick == true && Options.FloatOnDblClick && Options.AllowFloating)
                    DockManager.DockPanelTo(this, dock == DockingStyle.Float ? DockingStyle.Top : DockingStyle.Float, true);
            };
            Controls.Add(ControlContainer);
            Controls.Add(caption);
        }

        [Browsable(false)]
        public DockManager DockManager { get; }

        [XtraSerializableProperty]
        public Guid ID { get; set; } = Guid.NewGuid();

        [XtraSerializableProperty, Localizable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                captionLabel.Text = value;
                var floatForm = FloatForm;
                if (floatForm != null) floatForm.Text = value;
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                captionLabel.Image = DockManager?.DockingOptions.ShowCaptionImage != false ? value : null;
                captionLabel.Padding = new Padding(value != null ? value.Width + 2 : 0, 0, 0, 0);
            }
        }

        public ControlContainer ControlContainer { get; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();

        /// <summary>The form the panel floats in; null while docked, hidden or not yet shown.</summary>
        [Browsable(false)]
        public FloatForm FloatForm => Parent as FloatForm;

        /// <summary>The container panel holding this one; panels here are all root panels.</summary>
        [Browsable(false)]
        public DockPanel ParentPanel => null;

        /// <summary>
        /// Count is always zero and the indexer below throws for every index, because panels here
        /// never contain others. In DevExpress these give a container panel's child panels.
        /// </summary>
        [Browsable(false)]
        public int Count => 0;

        [Browsable(false)]
        public DockPanel this[int index] => throw new ArgumentOutOfRangeException(nameof(index));

        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                if (DockManager == null || DockManager.IsRestoring) dock = value;
                else DockManager.DockPanelTo(this, value, false);
            }
        }

        /// <summary>How the panel was docked, as saved in a layout.</summary>
        [XtraSerializableProperty]
        public DockingStyle DockStyle
        {
            get { return dock; }
            set { Dock = value; }
        }

        [XtraSerializableProperty]
        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility == value) return;
                visibility = value;
                if (DockManager != null && !DockManager.IsRestoring) ApplyVisibility();
            }
        }

        [XtraSerializableProperty]
        public Point FloatLocation
        {
            get { return FloatForm?.Location ?? SavedFloatLocation; }
            set { SavedFloatLocation = value; if (FloatForm != null) FloatForm.Location = value; }
        }

        [XtraSerializableProperty]
        public Size FloatSize
        {
            get { return FloatForm?.Size ?? SavedFloatSize; }
            set { SavedFloatSize = value; if (FloatForm != null) FloatForm.Size = value; }
        }

        /// <summary>Width and height of the panel while docked.</summary>
        [XtraSerializableProperty]
        public Size DockedSize
        {
            get { return Size; }
            set { Size = value; }
        }

        public new void Show() => Visibility = DockVisibility.Visible;

        public void Restore() => Visibility = DockVisibility.Visible;

        /// <summary>Hides the panel (it stays in the manager) and raises ClosedPanel.</summary>
        public void Close()
        {
            Visibility = DockVisibility.Hidden;
            DockManager?.RaiseClosedPanel(this);
        }

        internal void ApplyVisibility()
        {
            // AutoHide counts as shown here, and the panel stays fully docked. DevExpress
            // collapses an auto-hidden panel to a tab on the form's edge.
            bool show = visibility != DockVisibility.Hidden;
            var floatForm = FloatForm;
            if (floatForm != null)
            {
                if (show && !floatForm.Visible) floatForm.Show();
                else if (!show && floatForm.Visible) floatForm.Hide();
            }
            base.Visible = show;
            if (splitter != null) splitter.Visible = show;
        }

        internal void SetDock(DockingStyle style) => dock = style;

        internal Splitter Splitter
        {
            get { return splitter; }
            set
            {
                if (splitter != null && splitter != value)
                {
                    splitter.Parent?.Controls.Remove(splitter);
                    splitter.Dispose();
                }
                splitter = value;
            }
        }

        private void OnCaptionMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) DockManager?.ShowPanelMenu(this, captionLabel, e.Location);
        }
    }

    public class DockPanelCollection : List<DockPanel>
    {
        public DockPanel this[Guid id] => Find(panel => panel.ID == id);
    }

    public class TopZIndexControlCollection : List<string>
    {
        public void AddRange(string[] names) => base.AddRange(names);
    }

    /// <summary>Keeps the dock panels of a form, places them and saves/restores their layout.</summary>
    public class DockManager : Component, ISupportInitialize, IXtraSupportDeserializeCollectionItem
    {
        private ContainerControl form;
        private DockPanel activePanel;
        internal bool IsRestoring;

        public DockManager() { }

        public DockManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public DockManager(ContainerControl form) : this()
        {
            Form = form;
        }

        public event DockPanelEventHandler ClosedPanel;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event DockingEventHandler Docking;
        public event EndDockingEventHandler EndDocking;
        public event EndSizingEventHandler EndSizing;
        public event ShowingDockGuidesEventHandler ShowingDockGuides;

        public ContainerControl Form
        {
            get { return form; }
            set { form = value; }
        }

        public DockingOptions DockingOptions { get; } = new DockingOptions();
        /// <summary>
        /// TopZIndexControls is only stored. Side panels are always sent to the back of the
        /// z-order, and the controls named here are not kept above them as DevExpress does.
        /// </summary>
        public TopZIndexControlCollection TopZIndexControls { get; } = new TopZIndexControlCollection();
        public IDXMenuManager MenuManager { get; set; }

        /// <summary>All panels, shown or hidden.</summary>
        [XtraSerializableProperty(XtraSerializationVisibility.Collection)]
        public DockPanelCollection Panels { get; } = new DockPanelCollection();

        /// <summary>The panels that are not inside another panel.</summary>
        [Browsable(false)]
        public DockPanelCollection RootPanels
        {
            get
            {
                var roots = new DockPanelCollection();
                roots.AddRange(Panels.FindAll(panel => panel.ParentPanel == null));
                return roots;
            }
        }

        [Browsable(false)]
        public int Count => Panels.Count;

        [Browsable(false)]
        public DockPanel ActivePanel
        {
            get { return activePanel; }
            set
            {
                activePanel = value;
                if (value == null) return;
                if (value.FloatForm != null) value.FloatForm.Activate();
                value.ControlContainer.Focus();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = CreatePanel();
            DockPanelTo(panel, dock, false);
            return panel;
        }

        /// <summary>Adds a floating panel whose window opens at this screen point.</summary>
        public DockPanel AddPanel(Point floatLocation)
        {
            var panel = CreatePanel();
            panel.SavedFloatLocation = floatLocation;
            DockPanelTo(panel, DockingStyle.Float, false);
            return panel;
        }

        private DockPanel CreatePanel()
        {
            var panel = new DockPanel(this) { Text = "dockPanel" + (Panels.Count + 1) };
            Panels.Add(panel);
            return panel;
        }

        public void RemovePanel(DockPanel panel)
        {
            if (panel == null || !Panels.Remove(panel)) return;
            var floatForm = panel.FloatForm;
            panel.Splitter = null;
            panel.Parent?.Controls.Remove(panel);
            floatForm?.Dispose();
            if (activePanel == panel) activePanel = null;
            panel.Dispose();
        }

        /// <summary>Removes every panel.</summary>
        public void Clear()
        {
            foreach (var panel in Panels.ToArray()) RemovePanel(panel);
        }

        protected virtual FloatForm CreateFloatForm() => new FloatForm();

        /// <summary>Docks the panel to a side of the form, or puts it in a float form.</summary>
        internal void DockPanelTo(DockPanel panel, DockingStyle style, bool byUser)
        {
            if (byUser)
            {
                // Handlers can change the guide configuration, but it is never read, because this
                // stub shows no dock guides. DevExpress raises ShowingDockGuides while a panel is
                // dragged and honours the configuration.
                var guides = new ShowingDockGuidesEventArgs(panel);
                ShowingDockGuides?.Invoke(this, guides);
                // TargetPanel is always null here, since panels only dock to a side of the form or
                // float. They never dock into another panel as they can in DevExpress.
                var docking = new DockingEventArgs(panel, null, style);
                Docking?.Invoke(this, docking);
                if (docking.Cancel) return;
            }
            var oldFloatForm = panel.FloatForm;
            panel.SetDock(style);
            panel.Splitter = null;
            if (style == DockingStyle.Float)
            {
                if (oldFloatForm == null)
                {
                    var floatForm = CreateFloatForm();
                    floatForm.Panel = panel;
                    floatForm.Text = panel.Text;
                    floatForm.Location = panel.SavedFloatLocation;
                    floatForm.Size = panel.SavedFloatSize;
                    panel.Parent?.Controls.Remove(panel);
                    ((Control)panel).Dock = DockStyle.Fill;
                    floatForm.Controls.Add(panel);
                    // Not owned by the manager's form: the client tears every float form off (clears
                    // its Owner), and under Mono clearing the Owner of a shown form hides its window.
                    if (panel.Visibility != DockVisibility.Hidden) floatForm.Show();
                }
            }
            else if (form != null)
            {
                if (oldFloatForm != null)
                {
                    panel.SavedFloatLocation = oldFloatForm.Location;
                    panel.SavedFloatSize = oldFloatForm.Size;
                    oldFloatForm.Controls.Remove(panel);
                    oldFloatForm.Panel = null;
                    oldFloatForm.Dispose();
                }
                var dockStyle = ToDockStyle(style);
                if (panel.Parent != form) form.Controls.Add(panel);
                ((Control)panel).Dock = dockStyle;
                if (dockStyle == DockStyle.Fill) panel.BringToFront();
                else
                {
                    // Side panels dock before the form's other controls (last in z-order docks
                    // first), each followed by its splitter.
                    var splitter = new Splitter { Dock = dockStyle };
                    splitter.SplitterMoved += (sender, e) => EndSizing?.Invoke(this, new EndSizingEventArgs(panel));
                    form.Controls.Add(splitter);
                    splitter.SendToBack();
                    panel.SendToBack();
                    panel.Splitter = splitter;
                }
            }
            panel.ApplyVisibility();
            if (byUser) EndDocking?.Invoke(this, new EndDockingEventArgs(panel));
        }

        private static DockStyle ToDockStyle(DockingStyle style)
        {
            switch (style)
            {
                case DockingStyle.Top: return DockStyle.Top;
                case DockingStyle.Bottom: return DockStyle.Bottom;
                case DockingStyle.Left: return DockStyle.Left;
                case DockingStyle.Right: return DockStyle.Right;
                default: return DockStyle.Fill;
            }
        }

        internal void RaiseClosedPanel(DockPanel panel) => ClosedPanel?.Invoke(this, new DockPanelEventArgs(panel));

        /// <summary>The caption menu: its commands, as changed by the PopupMenuShowing handlers.</summary>
        internal void ShowPanelMenu(DockPanel panel, Control control, Point position)
        {
            var menu = new DXPopupMenu();
            if (panel.Options.AllowFloating)
            {
                bool floating = panel.Dock == DockingStyle.Float;
                menu.Items.Add(new CommandMenuItem(floating ? "Dock" : "Float",
                    (sender, e) => DockPanelTo(panel, floating ? DockingStyle.Top : DockingStyle.Float, true)));
            }
            menu.Items.Add(new CommandMenuItem("Close", (sender, e) => panel.Close()));
            var args = new PopupMenuShowingEventArgs(menu, panel);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Cancel) return;
            menu.Show(control, position);
        }

        public void SaveLayoutToXml(string xmlFile) => SaveLayoutCore(new XmlXtraSerializer(), xmlFile);

        public void RestoreLayoutFromXml(string xmlFile) => RestoreLayout(xmlFile);

        /// <summary>Recreates the saved panels (with their saved IDs), then docks and shows them as saved.</summary>
        private void RestoreLayout(object path)
        {
            Clear();
            IsRestoring = true;
            try
            {
                RestoreLayoutCore(new XmlXtraSerializer(), path);
            }
            catch
            {
                IsRestoring = false;
                Clear();
                throw;
            }
            IsRestoring = false;
            foreach (var panel in Panels.ToArray())
            {
                var size = panel.Size;
                DockPanelTo(panel, panel.Dock, false);
                if (panel.Dock != DockingStyle.Float) panel.Size = size;
            }
        }

        protected virtual bool SaveLayoutCore(XtraSerializer serializer, object path)
        {
            var stream = path as Stream;
            return stream != null ? serializer.SerializeObject(this, stream, "DockManager") : serializer.SerializeObject(this, path.ToString(), "DockManager");
        }

        protected virtual void RestoreLayoutCore(XtraSerializer serializer, object path)
        {
            var stream = path as Stream;
            if (stream != null) serializer.DeserializeObject(this, stream, "DockManager");
            else serializer.DeserializeObject(this, path.ToString(), "DockManager");
        }

        object IXtraSupportDeserializeCollectionItem.CreateCollectionItem(string propertyName, int index, XElement itemValues)
        {
            if (propertyName != nameof(Panels)) return null;
            var panel = new DockPanel(this);
            Guid id;
            if (Guid.TryParse(XmlXtraSerializer.GetSavedValue(itemValues, nameof(DockPanel.ID)), out id)) panel.ID = id;
            Panels.Add(panel);
            return panel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Clear();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Customization
{
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>A dock panel's caption menu about to open; handlers may change its items or cancel it.</summary>
    public class PopupMenuShowingEventArgs : CancelEventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, Control control)
        {
            Menu = menu;
            Control = control;
        }

        public DXPopupMenu Menu { get; }
        public Control Control { get; }
    }
}
