// Stand-in for DevExpress (DevExpress.XtraTab): a tab control drawing its own page headers (through the paint
// style registered under PaintStyleName) and showing the selected XtraTabPage.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab.Drawing;
using DevExpress.XtraTab.Registrator;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Imitates a tab control that keeps its pages in a collection whose insert, remove and clear
    /// hooks report to the control. The control adds or removes each page as a child, shows only
    /// the selected page, and picks another selection when the selected page is removed or hidden.
    /// A selection raises a cancelable changing event first and the changed event after it. Each
    /// change recalculates header and page bounds through view objects built from the registered
    /// paint style, and painting and left clicks go through the same objects.
    /// </summary>
    [Flags]
    public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }
    public enum TabButtonShowMode { Default, Always, WhenNeeded, Never }

    /// <summary>What a tab painter and view info work on.</summary>
    public interface IXtraTab
    {
        Control OwnerControl { get; }
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : CancelEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    /// <summary>Appearances of the page parts (header, active header, client area).</summary>
    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class XtraTabPage : Panel
    {
        bool pageVisible = true;
        Image image;

        public XtraTabPage()
        {
            Appearance.PageClient.Changed += (s, e) => AppearanceBinder.Apply(this, Appearance.PageClient);
            Visible = false;
        }

        public PageAppearance Appearance { get; } = new PageAppearance();
        public XtraTabControl TabControl { get { return Parent as XtraTabControl; } }

        /// <summary>Whether the page has a header (a hidden page cannot be selected).</summary>
        public bool PageVisible
        {
            get { return pageVisible; }
            set { if (pageVisible == value) return; pageVisible = value; TabControl?.OnPageVisibleChanged(this); }
        }
        public Image Image { get { return image; } set { image = value; TabControl?.LayoutChanged(); } }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); TabControl?.LayoutChanged(); }
    }

    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        readonly XtraTabControl owner;
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public void AddRange(XtraTabPage[] pages) { foreach (XtraTabPage page in pages) Add(page); }
        public XtraTabPage Add(string text) { XtraTabPage page = new XtraTabPage { Text = text }; Add(page); return page; }
        protected override void InsertItem(int index, XtraTabPage item) { base.InsertItem(index, item); owner.OnPageAdded(item); }
        protected override void RemoveItem(int index) { XtraTabPage page = this[index]; base.RemoveItem(index); owner.OnPageRemoved(page); }
        protected override void ClearItems() { XtraTabPage[] pages = new XtraTabPage[Count]; CopyTo(pages, 0); base.ClearItems(); foreach (XtraTabPage p in pages) owner.OnPageRemoved(p); }
    }

    public class XtraTabControl : Control, IXtraTab, ISupportInitialize
    {
        XtraTabPage selected;
        string paintStyleName = "Default";
        BaseTabControlViewInfo viewInfo;
        BaseTabHeaderViewInfo headerInfo;
        BaseTabPainter painter;
        bool initializing;

        public XtraTabControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            TabPages = new XtraTabPageCollection(this);
            AppearanceBinder.Bind(this, Appearance);
            AppearancePage.Header.Changed += (s, e) => LayoutChanged();
            CreatePaintStyle();
        }

        Control IXtraTab.OwnerControl { get { return this; } }

        public XtraTabPageCollection TabPages { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        /// <summary>
        /// Setting these four plain properties does not recalculate the layout or repaint in this
        /// stub, unlike DevExpress, which updates the tab control when they change.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public TabButtons HeaderButtons { get; set; } = TabButtons.Default;
        public TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public DefaultBoolean HeaderAutoFill { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set { showTabHeader = value; LayoutChanged(); }
        }
        DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;

        /// <summary>The name of a paint style in PaintStyleCollection.DefaultPaintStyles.</summary>
        public string PaintStyleName
        {
            get { return paintStyleName; }
            set { paintStyleName = value ?? "Default"; CreatePaintStyle(); }
        }

        internal BaseTabControlViewInfo ViewInfo { get { return viewInfo; } }

        void CreatePaintStyle()
        {
            BaseViewInfoRegistrator registrator = PaintStyleCollection.DefaultPaintStyles[paintStyleName] ?? new SkinViewInfoRegistrator();
            viewInfo = new BaseTabControlViewInfo(this);
            headerInfo = registrator.CreateHeaderViewInfo(viewInfo);
            viewInfo.HeaderInfo = headerInfo;
            painter = registrator.CreatePainter(this);
            LayoutChanged();
        }

        public XtraTabPage SelectedTabPage
        {
            get { return selected; }
            set
            {
                if (value == selected || (value != null && (!TabPages.Contains(value) || !value.PageVisible))) return;
                TabPageChangingEventArgs changing = new TabPageChangingEventArgs(selected, value);
                SelectedPageChanging?.Invoke(this, changing);
                if (changing.Cancel) return;
                XtraTabPage previous = selected;
                selected = value;
                foreach (XtraTabPage page in TabPages) page.Visible = page == selected;
                LayoutChanged();
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, selected));
            }
        }

        public int SelectedTabPageIndex
        {
            get { return selected == null ? -1 : TabPages.IndexOf(selected); }
            set { SelectedTabPage = value >= 0 && value < TabPages.Count ? TabPages[value] : null; }
        }

        internal void OnPageAdded(XtraTabPage page)
        {
            Controls.Add(page);
            page.Visible = false;
            if (selected == null && page.PageVisible) SelectedTabPage = page;
            LayoutChanged();
        }

        internal void OnPageRemoved(XtraTabPage page)
        {
            Controls.Remove(page);
            if (page == selected)
            {
                selected = null;
                SelectFirstVisible();
            }
            LayoutChanged();
        }

        internal void OnPageVisibleChanged(XtraTabPage page)
        {
            if (!page.PageVisible && page == selected) SelectFirstVisible(page);
            else if (selected == null && page.PageVisible) SelectedTabPage = page;
            LayoutChanged();
        }

        void SelectFirstVisible(XtraTabPage except = null)
        {
            foreach (XtraTabPage p in TabPages)
                if (p.PageVisible && p != except) { SelectedTabPage = p; return; }
            XtraTabPage previous = selected;
            selected = null;
            if (except != null) except.Visible = false;
            if (previous != null) SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, null));
        }

        internal bool HeaderShown { get { return showTabHeader != DefaultBoolean.False; } }

        /// <summary>Recalculates the header and page bounds and places the pages.</summary>
        internal void LayoutChanged()
        {
            if (viewInfo == null || initializing) return;
            viewInfo.Calc(ClientRectangle);
            Rectangle page = viewInfo.PageClientBounds;
            foreach (XtraTabPage p in TabPages) p.Bounds = page;
            // Other controls put in the tab control dock and anchor in the page area (DisplayRectangle).
            if (page != laidOutPageBounds) { laidOutPageBounds = page; PerformLayout(); }
            Invalidate();
        }
        Rectangle laidOutPageBounds;

        /// <summary>The page area: where the controls put in the tab control besides its pages are laid out.</summary>
        public override Rectangle DisplayRectangle { get { return viewInfo == null ? base.DisplayRectangle : viewInfo.PageClientBounds; } }

        protected override void OnLayout(LayoutEventArgs e) { LayoutChanged(); base.OnLayout(e); }

        /// <summary>The controls put in besides the pages lie above the pages. Mono stacks windows made anew (with
        /// their form's, e.g. a float form's when it is torn off) in the order they are made, the pages last, so
        /// once the windows are made they are stacked again (moving each to the back and to the front in turn).</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke((Action)(() =>
            {
                List<Control> others = new List<Control>();
                foreach (Control control in Controls) if (!(control is XtraTabPage)) others.Add(control);
                for (int i = others.Count - 1; i >= 0; i--) { others[i].SendToBack(); others[i].BringToFront(); }
            }));
        }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); LayoutChanged(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (DevExpress.Utils.Drawing.GraphicsCache cache = new DevExpress.Utils.Drawing.GraphicsCache(e.Graphics))
                painter.Draw(new TabDrawArgs(cache, viewInfo));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            if (headerInfo.ScrollAt(e.Location)) { LayoutChanged(); return; }
            BaseTabPageViewInfo hit = viewInfo.PageAt(e.Location);
            if (hit != null) SelectedTabPage = hit.Page;
        }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; LayoutChanged(); }
    }
}
