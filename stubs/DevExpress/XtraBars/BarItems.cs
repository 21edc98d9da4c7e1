// Stand-in for DevExpress XtraBars (bar items and their links): each BarItem is shown through
// System.Windows.Forms ToolStrip items, and a click on one raises ItemPress and ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    /// <summary>A command of a BarManager; every link to it shows as a ToolStrip item.</summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class BarItem : Component
    {
        private string caption = string.Empty;
        private Image glyph;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private BarManager manager;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();
        internal bool IsDisposedItem;

        public BarItem() { }

        public BarItem(BarManager manager, string caption)
        {
            this.caption = caption ?? string.Empty;
            Manager = manager;
        }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;

        [Browsable(false)]
        public BarManager Manager
        {
            get { return manager; }
            set
            {
                if (manager == value) return;
                manager?.Items.Remove(this);
                manager = value;
                if (manager != null && !manager.Items.Contains(this)) manager.Items.Add(this);
            }
        }

        [Localizable(true)]
        public virtual string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; UpdateViews(); }
        }

        public virtual Image Glyph
        {
            get { return glyph; }
            set { glyph = value; UpdateViews(); }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateViews(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; UpdateViews(); }
        }

        public int Id { get; set; } = -1;
        public string Name { get; set; } = string.Empty;
        public object Tag { get; set; }

        /// <summary>Runs the item as a click on the given link does.</summary>
        public virtual void PerformClick(BarItemLink link = null)
        {
            if (!Enabled) return;
            OnClick(link);
        }

        protected virtual void OnClick(BarItemLink link)
        {
            var args = new ItemClickEventArgs(this, link);
            // In this stub both events are raised together on one click, while in DevExpress
            // ItemPress occurs when the link is pressed and ItemClick only after the click
            // completes.
            ItemPress?.Invoke(this, args);
            ItemClick?.Invoke(this, args);
        }

        internal void UpdateViews()
        {
            foreach (var view in Views.ToArray()) UpdateView(view);
        }

        internal virtual void UpdateView(ToolStripItem view)
        {
            view.Text = Caption;
            view.Image = Glyph;
            view.Enabled = Enabled;
            view.Available = Visibility != BarItemVisibility.Never && Visibility != BarItemVisibility.OnlyInCustomizing;
        }

        /// <summary>Creates the ToolStrip item that shows this item; menu items in menus and drop-downs.</summary>
        internal virtual ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Tag = link;
            view.Click += (sender, e) => PerformClick(link);
            Views.Add(view);
            UpdateView(view);
            return view;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                IsDisposedItem = true;
                Views.Clear();
                manager?.Items.Remove(this);
                manager = null;
            }
            base.Dispose(disposing);
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
    }

    public class BarCheckItem : BarButtonItem
    {
        private bool isChecked;

        public BarCheckItem() { }

        public BarCheckItem(BarManager manager, bool check) : base(manager, string.Empty)
        {
            isChecked = check;
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (isChecked && GroupIndex != 0 && Manager != null)
                {
                    foreach (BarItem other in Manager.Items)
                        if (other != this && other is BarCheckItem check && check.GroupIndex == GroupIndex) check.Checked = false;
                }
                UpdateViews();
            }
        }

        /// <summary>Check items sharing a non-zero GroupIndex act as radio items.</summary>
        public int GroupIndex { get; set; }

        protected override void OnClick(BarItemLink link)
        {
            Checked = GroupIndex != 0 || !Checked;
            base.OnClick(link);
        }

        internal override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            if (view is ToolStripMenuItem menuItem) menuItem.Checked = Checked;
            else if (view is ToolStripButton button) button.Checked = Checked;
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItem() { }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var view = new ToolStripLabel { Tag = link };
            Views.Add(view);
            UpdateView(view);
            return view;
        }
    }

    /// <summary>An item that holds links to other items (sub menus and popup menus).</summary>
    public class BarLinksHolder : BarItem
    {
        private BarItemLinkCollection itemLinks;
        private LinksInfo linksPersistInfo;

        public BarLinksHolder() { }
        public BarLinksHolder(BarManager manager, string caption) : base(manager, caption) { }

        [Browsable(false)]
        public BarItemLinkCollection ItemLinks => itemLinks ?? (itemLinks = new BarItemLinkCollection(OnLinksChanged));

        [Browsable(false)]
        public LinksInfo LinksPersistInfo => linksPersistInfo ?? (linksPersistInfo = new LinksInfo(ItemLinks));

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);

        public void AddItems(BarItem[] items)
        {
            foreach (var item in items) ItemLinks.Add(item);
        }

        public void ClearLinks() => ItemLinks.Clear();

        protected virtual void OnLinksChanged()
        {
            foreach (var view in Views.ToArray())
                if (view is ToolStripMenuItem menuItem) BarItemLinkCollection.Fill(menuItem.DropDownItems, ItemLinks);
        }
    }

    public class BarSubItem : BarLinksHolder
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption) : base(manager, caption) { }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var view = new ToolStripMenuItem { Tag = link };
            Views.Add(view);
            UpdateView(view);
            BarItemLinkCollection.Fill(view.DropDownItems, ItemLinks);
            return view;
        }
    }

    /// <summary>One appearance of an item in a bar or a menu.</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : IEnumerable
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();
        private readonly Action changed;

        internal BarItemLinkCollection(Action changed)
        {
            this.changed = changed;
        }

        public int Count => links.Count;
        public BarItemLink this[int index] => links[index];

        public BarItemLink Add(BarItem item) => Add(item, false);

        internal BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = new BarItemLink(item, beginGroup);
            links.Add(link);
            changed?.Invoke();
            return link;
        }

        public void Clear()
        {
            links.Clear();
            changed?.Invoke();
        }

        public IEnumerator GetEnumerator() => links.GetEnumerator();

        /// <summary>Replaces the strip items with one view per link, releasing the old views.</summary>
        internal static void Fill(ToolStripItemCollection target, BarItemLinkCollection source, bool inMenu = true)
        {
            Release(target);
            foreach (BarItemLink link in source)
            {
                if (link.Item == null || link.Item.IsDisposedItem) continue;
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(link.Item.CreateView(link, inMenu));
            }
        }

        internal static void Release(ToolStripItemCollection items)
        {
            foreach (ToolStripItem view in items.Snapshot())
            {
                if (view.Tag is BarItemLink link) link.Item?.Views.Remove(view);
                if (view is ToolStripDropDownItem dropDown && dropDown.HasDropDownItems) Release(dropDown.DropDownItems);
            }
            items.Clear();
        }
    }

    internal static class ToolStripItemCollectionExtensions
    {
        internal static List<ToolStripItem> Snapshot(this ToolStripItemCollection items)
        {
            var list = new List<ToolStripItem>();
            foreach (ToolStripItem item in items) list.Add(item);
            return list;
        }
    }

    /// <summary>Designer-time description of a link: the item and whether a group starts before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    /// <summary>The LinksPersistInfo list; adding entries adds the links they describe.</summary>
    public class LinksInfo : List<LinkPersistInfo>
    {
        private readonly BarItemLinkCollection links;

        internal LinksInfo(BarItemLinkCollection links)
        {
            this.links = links;
        }

        public new void Add(LinkPersistInfo info)
        {
            base.Add(info);
            links.Add(info.Item, info.BeginGroup);
        }

        public new void AddRange(IEnumerable<LinkPersistInfo> infos)
        {
            foreach (var info in infos) Add(info);
        }
    }
}
