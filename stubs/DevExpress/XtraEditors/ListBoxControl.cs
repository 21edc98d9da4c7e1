// Stand-in for DevExpress (DevExpress.XtraEditors): a ListBox whose items can be filtered by a SearchControl
// and custom-drawn through DrawItem with ListBoxDrawItemEventArgs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors
{
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds, object item, int index, DrawItemState state)
        {
            Cache = cache;
            Appearance = appearance;
            Bounds = bounds;
            Item = item;
            Index = index;
            State = state;
        }
        public GraphicsCache Cache { get; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public AppearanceObject Appearance { get; }
        public Rectangle Bounds { get; }
        public object Item { get; }
        public int Index { get; }
        public DrawItemState State { get; }
        public bool Handled { get; set; }
    }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>All items of a ListBoxControl; the list shows those matching the find filter.</summary>
    public class ListBoxItemCollection : CollectionBase
    {
        readonly ListBoxControl owner;
        internal ListBoxItemCollection(ListBoxControl owner) { this.owner = owner; }
        public object this[int index] { get { return List[index]; } set { List[index] = value; } }
        public int Add(object item) { return List.Add(item); }
        public void AddRange(object[] items) { owner.BeginUpdate(); try { foreach (object item in items) List.Add(item); } finally { owner.EndUpdate(); } }
        public void Insert(int index, object item) { List.Insert(index, item); }
        public bool Remove(object value) { if (!List.Contains(value)) return false; List.Remove(value); return true; }
        public bool Contains(object item) { return List.Contains(item); }
        public int IndexOf(object item) { return List.IndexOf(item); }
        protected override void OnInsertComplete(int index, object value) { owner.OnItemsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { owner.OnItemsChanged(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { owner.OnItemsChanged(); }
        protected override void OnClearComplete() { owner.OnItemsChanged(); }
    }

    /// <summary>
    /// Built here on the WinForms ListBox, so base.Items holds only the filtered and sorted rows
    /// while the new Items keeps all of them. DevExpress's ListBoxControl is not a WinForms
    /// ListBox.
    /// </summary>
    public class ListBoxControl : ListBox, ISupportInitialize, ISearchControlClient
    {
        string findText = string.Empty;
        SortOrder sortOrder = SortOrder.None;
        ListBoxDrawItemEventHandler drawItem;

        public ListBoxControl()
        {
            Items = new ListBoxItemCollection(this);
            IntegralHeight = false;
            AppearanceBinder.Bind(this, Appearance);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new ListBoxItemCollection Items { get; }

        public SortOrder SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; ShowItems(); }
        }

        /// <summary>Custom drawing of an item; handlers set Handled when they drew it.</summary>
        public new event ListBoxDrawItemEventHandler DrawItem
        {
            // Attaching a handler turns on WinForms owner drawing, so with no handler the ListBox
            // paints its items itself and DrawItem is never raised. DevExpress paints every item
            // through its own painter and raises DrawItem for each one.
            add { drawItem += value; DrawMode = DrawMode.OwnerDrawFixed; }
            remove { drawItem -= value; }
        }

        /// <summary>Shows only the items whose text contains the find text (case-insensitive).</summary>
        public void ApplyFindFilter(string text)
        {
            findText = text ?? string.Empty;
            ShowItems();
        }

        internal void OnItemsChanged() { ShowItems(); }

        void ShowItems()
        {
            object selected = SelectedItem;
            List<object> visible = new List<object>();
            foreach (object item in Items)
                if (findText.Length == 0 || GetItemText(item).IndexOf(findText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    visible.Add(item);
            if (sortOrder != SortOrder.None)
            {
                visible.Sort((a, b) => string.Compare(GetItemText(a), GetItemText(b), StringComparison.CurrentCulture));
                if (sortOrder == SortOrder.Descending) visible.Reverse();
            }
            BeginUpdate();
            try
            {
                base.Items.Clear();
                base.Items.AddRange(visible.ToArray());
                if (selected != null && base.Items.Contains(selected)) SelectedItem = selected;
            }
            finally { EndUpdate(); }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= base.Items.Count) { base.OnDrawItem(e); return; }
            object item = base.Items[e.Index];
            using (GraphicsCache cache = new GraphicsCache(e.Graphics))
            {
                AppearanceObject appearance = new AppearanceObject(Appearance) { };
                appearance.Font = e.Font ?? Font;
                ListBoxDrawItemEventArgs args = new ListBoxDrawItemEventArgs(cache, appearance, e.Bounds, item, e.Index, e.State);
                drawItem?.Invoke(this, args);
                if (args.Handled) return;
            }
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, e.Bounds, (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
