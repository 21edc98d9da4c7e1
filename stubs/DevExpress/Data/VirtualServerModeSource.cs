// Stand-in for DevExpress (DevExpress.Data): a data source that fetches its rows page by page from the caller's
// handlers (MoreRows) into the caller's list, and the data enumerations the grid uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Data.Helpers;

namespace DevExpress.Data
{
    /// <summary>
    /// Pages rows from the caller's handlers into a list the caller supplies through
    /// AcquireInnerList, or into an ArrayList if none is given, and exposes them through a
    /// read-only binding view. The first GetList call runs Refresh. Refresh cancels the previous
    /// load, raises ConfigurationChanged with the sort allowed by CanPerformColumnServerAction,
    /// then raises MoreRows. The returned task's result is applied on the captured synchronization
    /// context, or on the default scheduler if there is none, and only if that load was not
    /// cancelled since. A refresh replaces the rows, while a later page appends them, in both cases
    /// through the caller's functions when they are set, and the view then raises a Reset. Reading
    /// the view's last row while the last page reported more rows fetches the next page, and
    /// sorting the view reloads with the new sort.
    /// </summary>
    public enum ColumnSortOrder { None, Ascending, Descending }

    public class SelectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>A part of a display text to highlight (a search match).</summary>
    public struct DisplayTextHighlightRange
    {
        public DisplayTextHighlightRange(int start, int length) { Start = start; Length = length; }
        public int Start { get; }
        public int Length { get; }
    }

    public class ServerModeOrderDescriptor
    {
        public ServerModeOrderDescriptor(string sortPropertyName, bool isDesc) { SortPropertyName = sortPropertyName; IsDesc = isDesc; }
        public string SortPropertyName { get; }
        public bool IsDesc { get; }
    }

    public class VirtualServerModeConfigurationInfo
    {
        public VirtualServerModeConfigurationInfo(ServerModeOrderDescriptor[] sortInfo) { SortInfo = sortInfo ?? new ServerModeOrderDescriptor[0]; }
        public ServerModeOrderDescriptor[] SortInfo { get; }
    }

    public class VirtualServerModeRowsEventArgs : EventArgs
    {
        public VirtualServerModeRowsEventArgs(object userData, VirtualServerModeConfigurationInfo configurationInfo, CancellationToken cancellationToken)
        {
            UserData = userData;
            ConfigurationInfo = configurationInfo;
            CancellationToken = cancellationToken;
        }
        public object UserData { get; set; }
        public VirtualServerModeConfigurationInfo ConfigurationInfo { get; }
        public CancellationToken CancellationToken { get; }
        public Task<VirtualServerModeRowsTaskResult> RowsTask { get; set; }
    }
    public delegate void VirtualServerModeRowsEventHandler(object sender, VirtualServerModeRowsEventArgs e);

    public class VirtualServerModeRowsTaskResult
    {
        public VirtualServerModeRowsTaskResult(IEnumerable rows, bool moreRowsAvailable, object userData)
        {
            Rows = rows;
            MoreRowsAvailable = moreRowsAvailable;
            UserData = userData;
        }
        public IEnumerable Rows { get; }
        public bool MoreRowsAvailable { get; }
        public object UserData { get; }
    }

    public class VirtualServerModeAcquireInnerListEventArgs : EventArgs
    {
        public IList InnerList { get; set; }
        public Func<IList, IEnumerable, IList> AddMoreRowsFunc { get; set; }
        public Func<IList, IEnumerable, IList> ClearAndAddRowsFunc { get; set; }
    }
    public delegate void VirtualServerModeAcquireInnerListEventHandler(object sender, VirtualServerModeAcquireInnerListEventArgs e);

    public class VirtualServerModeCanPerformColumnServerActionEventArgs : EventArgs
    {
        public VirtualServerModeCanPerformColumnServerActionEventArgs(ColumnServerActionType actionType, string columnName) { ActionType = actionType; ColumnName = columnName; }
        public ColumnServerActionType ActionType { get; }
        public string ColumnName { get; }
        public bool AllowAction { get; set; } = true;
    }
    public delegate void VirtualServerModeCanPerformColumnServerActionEventHandler(object sender, VirtualServerModeCanPerformColumnServerActionEventArgs e);

    /// <summary>
    /// The list source: GetList returns a bindable view of the caller's inner list. Refresh (and a sort applied
    /// through the view) starts over: ConfigurationChanged, then MoreRows, whose rows replace the list. Reading
    /// the last row while the last page said there are more fetches the next page.
    /// </summary>
    public class VirtualServerModeSource : Component, IListSource, ISupportInitialize
    {
        readonly VirtualServerModeList view;
        VirtualServerModeAcquireInnerListEventArgs inner;
        ServerModeOrderDescriptor[] sortInfo = new ServerModeOrderDescriptor[0];
        CancellationTokenSource loading;
        object userData;
        bool moreRows;
        bool started;

        public VirtualServerModeSource() { view = new VirtualServerModeList(this); }
        public VirtualServerModeSource(IContainer container) : this() { container?.Add(this); }

        public Type RowType { get; set; }

        public event VirtualServerModeAcquireInnerListEventHandler AcquireInnerList;
        public event VirtualServerModeCanPerformColumnServerActionEventHandler CanPerformColumnServerAction;
        public event VirtualServerModeRowsEventHandler ConfigurationChanged;
        public event VirtualServerModeRowsEventHandler MoreRows;

        bool IListSource.ContainsListCollection { get { return false; } }
        IList IListSource.GetList()
        {
            if (!started) { started = true; Refresh(); }
            return view;
        }

        internal IList InnerList
        {
            get
            {
                if (inner == null)
                {
                    inner = new VirtualServerModeAcquireInnerListEventArgs();
                    AcquireInnerList?.Invoke(this, inner);
                    if (inner.InnerList == null) inner.InnerList = new ArrayList();
                }
                Observe(inner.InnerList);
                return inner.InnerList;
            }
        }

        internal bool MoreRowsAvailable { get { return moreRows; } }

        // Rows the caller adds to or removes from its inner list (a binding list) show at once.
        IBindingList observed;
        bool applying;
        void Observe(IList list)
        {
            if (ReferenceEquals(list, observed)) return;
            if (observed != null) observed.ListChanged -= InnerListChanged;
            observed = list as IBindingList;
            if (observed != null) observed.ListChanged += InnerListChanged;
        }
        void InnerListChanged(object sender, ListChangedEventArgs e) { if (!applying) view.RaiseReset(); }

        /// <summary>Whether the caller lets the server do the action (sorting) on the column.</summary>
        public bool CanPerform(ColumnServerActionType action, string columnName)
        {
            VirtualServerModeCanPerformColumnServerActionEventArgs e = new VirtualServerModeCanPerformColumnServerActionEventArgs(action, columnName);
            CanPerformColumnServerAction?.Invoke(this, e);
            return e.AllowAction;
        }

        /// <summary>Sets the sort the server applies and loads again.</summary>
        public void SetSortInfo(ServerModeOrderDescriptor[] sort)
        {
            List<ServerModeOrderDescriptor> allowed = new List<ServerModeOrderDescriptor>();
            foreach (ServerModeOrderDescriptor d in sort ?? new ServerModeOrderDescriptor[0])
                if (CanPerform(ColumnServerActionType.Sort, d.SortPropertyName)) allowed.Add(d);
            sortInfo = allowed.ToArray();
            Refresh();
        }

        /// <summary>Discards the rows and fetches the first page for the current configuration.</summary>
        public void Refresh()
        {
            loading?.Cancel();
            loading = new CancellationTokenSource();
            VirtualServerModeRowsEventArgs e = new VirtualServerModeRowsEventArgs(null, new VirtualServerModeConfigurationInfo(sortInfo), loading.Token);
            ConfigurationChanged?.Invoke(this, e);
            userData = e.UserData;
            moreRows = false;
            fetching = false;
            Fetch(true, loading);
        }

        /// <summary>Fetches the next page when the last one said there are more rows.</summary>
        public void LoadMoreRows()
        {
            if (!moreRows || loading == null || fetching) return;
            Fetch(false, loading);
        }

        bool fetching;

        void Fetch(bool replace, CancellationTokenSource token)
        {
            IList list = InnerList;
            VirtualServerModeRowsEventArgs e = new VirtualServerModeRowsEventArgs(userData, new VirtualServerModeConfigurationInfo(sortInfo), token.Token);
            MoreRows?.Invoke(this, e);
            if (e.RowsTask == null)
            {
                if (replace) Apply(replace, new VirtualServerModeRowsTaskResult(new object[0], false, e.UserData));
                return;
            }
            fetching = true;
            TaskScheduler scheduler = SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default;
            e.RowsTask.ContinueWith(t =>
            {
                if (token.IsCancellationRequested) return;
                fetching = false;
                if (t.Status == TaskStatus.RanToCompletion && t.Result != null) Apply(replace, t.Result);
            }, CancellationToken.None, TaskContinuationOptions.None, scheduler);
        }

        void Apply(bool replace, VirtualServerModeRowsTaskResult result)
        {
            IList list = InnerList;
            IEnumerable rows = result.Rows ?? new object[0];
            applying = true;
            try
            {
                if (replace)
                {
                    if (inner.ClearAndAddRowsFunc != null) inner.InnerList = inner.ClearAndAddRowsFunc(list, rows) ?? list;
                    else { list.Clear(); foreach (object row in rows) list.Add(row); }
                }
                else
                {
                    if (inner.AddMoreRowsFunc != null) inner.InnerList = inner.AddMoreRowsFunc(list, rows) ?? list;
                    else foreach (object row in rows) list.Add(row);
                }
            }
            finally { applying = false; }
            userData = result.UserData;
            moreRows = result.MoreRowsAvailable;
            view.RaiseReset();
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) loading?.Cancel();
            base.Dispose(disposing);
        }
    }

    /// <summary>The bindable, read-only view of a VirtualServerModeSource's rows.</summary>
    public class VirtualServerModeList : IBindingList, ITypedList
    {
        readonly VirtualServerModeSource source;
        PropertyDescriptor sortProperty;
        ListSortDirection sortDirection;

        internal VirtualServerModeList(VirtualServerModeSource source) { this.source = source; }

        public event ListChangedEventHandler ListChanged;
        internal void RaiseReset() { ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1)); }

        IList Rows { get { return source.InnerList; } }

        public object this[int index]
        {
            get
            {
                IList rows = Rows;
                object row;
                lock (rows) row = rows[index];
                if (index == rows.Count - 1 && source.MoreRowsAvailable) source.LoadMoreRows();
                return row;
            }
            set { throw new NotSupportedException(); }
        }
        public int Count { get { IList rows = Rows; lock (rows) return rows.Count; } }
        public bool IsReadOnly { get { return true; } }
        public bool IsFixedSize { get { return true; } }
        public object SyncRoot { get { return Rows; } }
        public bool IsSynchronized { get { return false; } }
        public bool Contains(object value) { IList rows = Rows; lock (rows) return rows.Contains(value); }
        public int IndexOf(object value) { IList rows = Rows; lock (rows) return rows.IndexOf(value); }
        public IEnumerator GetEnumerator() { IList rows = Rows; lock (rows) return new ArrayList(rows).GetEnumerator(); }
        public void CopyTo(Array array, int index) { IList rows = Rows; lock (rows) rows.CopyTo(array, index); }
        public int Add(object value) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public void Insert(int index, object value) { throw new NotSupportedException(); }
        public void Remove(object value) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }

        public bool AllowNew { get { return false; } }
        public bool AllowEdit { get { return true; } }
        public bool AllowRemove { get { return false; } }
        public bool SupportsChangeNotification { get { return true; } }
        public bool SupportsSearching { get { return false; } }
        public bool SupportsSorting { get { return true; } }
        public bool IsSorted { get { return sortProperty != null; } }
        public PropertyDescriptor SortProperty { get { return sortProperty; } }
        public ListSortDirection SortDirection { get { return sortDirection; } }
        public object AddNew() { throw new NotSupportedException(); }
        public void AddIndex(PropertyDescriptor property) { }
        public void RemoveIndex(PropertyDescriptor property) { }
        public int Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }

        /// <summary>Sorting is done by the server: the source loads again with this sort.</summary>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            sortProperty = property;
            sortDirection = direction;
            source.SetSortInfo(new[] { new ServerModeOrderDescriptor(property.Name, direction == ListSortDirection.Descending) });
        }
        public void RemoveSort()
        {
            sortProperty = null;
            source.SetSortInfo(null);
        }

        public string GetListName(PropertyDescriptor[] listAccessors) { return source.RowType?.Name ?? string.Empty; }
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return source.RowType != null ? TypeDescriptor.GetProperties(source.RowType) : new PropertyDescriptorCollection(new PropertyDescriptor[0]);
        }
    }
}

namespace DevExpress.Data.Helpers
{
    public enum ColumnServerActionType { Sort, Group, Filter, Summary }
}
