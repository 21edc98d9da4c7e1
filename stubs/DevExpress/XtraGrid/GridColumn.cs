// Stand-in for DevExpress XtraGrid columns: a GridColumn names the field of the data rows it
// shows, its caption, width, order, sort order, display format, editor and appearances.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public AutoFilterCondition AutoFilterCondition { get; set; } = AutoFilterCondition.Default;
        public bool AllowFilter { get; set; } = true;
    }

    [DesignTimeVisible(false), ToolboxItem(false)]
    public class GridColumn : Component
    {
        private string fieldName = string.Empty;
        private string caption = string.Empty;
        private bool visible;
        private int visibleIndex = -1;
        private int width = 75;
        private ColumnSortOrder sortOrder = ColumnSortOrder.None;
        private RepositoryItem columnEdit;

        public GridColumn() { }

        [Browsable(false)]
        public ColumnView View { get; internal set; }

        public string Name { get; set; } = string.Empty;

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; Changed(true); }
        }

        [Localizable(true)]
        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; Changed(false); }
        }

        [Localizable(true)]
        public string ToolTip { get; set; } = string.Empty;

        public object Tag { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (visible && visibleIndex < 0) visibleIndex = View?.Columns.NextVisibleIndex() ?? 0;
                if (!visible) visibleIndex = -1;
                Changed(false);
            }
        }

        /// <summary>Position among the shown columns; a negative value hides the column.</summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                visibleIndex = value;
                visible = value >= 0;
                Changed(false);
            }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Changed(false); }
        }

        internal void SetWidth(int shownWidth) => width = shownWidth;

        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }

        /// <summary>Index of the column in the view's Columns collection.</summary>
        [Browsable(false)]
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;

        /// <summary>
        /// Each new sort order takes its SortIndex from a counter that only grows: the first sort
        /// gives 1, later ones 2, 3 and so on. So SortIndex orders columns by when they were
        /// sorted, but it is not the 0-based position among sorted columns that DevExpress reports,
        /// and it has no public setter as DevExpress's has.
        /// </summary>
        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                if (sortOrder == value) return;
                sortOrder = value;
                SortIndex = value == ColumnSortOrder.None ? -1 : (View?.NextSortIndex() ?? 0);
                View?.OnSortChanged();
            }
        }

        [Browsable(false)]
        public int SortIndex { get; internal set; } = -1;

        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set { columnEdit = value; Changed(false); }
        }

        /// <summary>The editor the column's cells use (ColumnEdit, else a check editor for a bool field; null means a text editor).</summary>
        [Browsable(false)]
        public RepositoryItem RealColumnEdit => columnEdit ?? View?.DefaultColumnEdit(this);

        public ShowButtonModeEnum ShowButtonMode { get; set; } = ShowButtonModeEnum.Default;

        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        private void Changed(bool fieldChanged) => View?.OnColumnChanged(this, fieldChanged);

        public override string ToString() => string.IsNullOrEmpty(caption) ? fieldName : caption;
    }

    /// <summary>
    /// Only Add, AddRange, Insert and RemoveAt set the column's View and notify the view. Remove,
    /// Clear, the other inherited List methods and calls through a List&lt;GridColumn&gt; reference
    /// change the list alone, unlike DevExpress's collection, which updates its view on every
    /// change.
    /// </summary>
    public class GridColumnCollection : List<GridColumn>
    {
        private readonly ColumnView view;

        internal GridColumnCollection(ColumnView view)
        {
            this.view = view;
        }

        public GridColumn this[string fieldName] => Find(column => column.FieldName == fieldName) ?? Find(column => column.Name == fieldName);

        public new void Add(GridColumn column) => Insert(Count, column);

        public new void AddRange(IEnumerable<GridColumn> columns)
        {
            foreach (var column in columns) Add(column);
        }

        public new void Insert(int index, GridColumn column)
        {
            base.Insert(index, column);
            column.View = view;
            view.OnColumnChanged(column, true);
        }

        public new void RemoveAt(int index)
        {
            var column = this[index];
            base.RemoveAt(index);
            column.View = null;
            view.OnColumnChanged(column, true);
        }

        internal int NextVisibleIndex()
        {
            int next = 0;
            foreach (var column in this) if (column.VisibleIndex >= next) next = column.VisibleIndex + 1;
            return next;
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    /// <summary>The sorted columns of a view, in sort priority.</summary>
    public class GridColumnSortInfoCollection
    {
        private readonly ColumnView view;

        internal GridColumnSortInfoCollection(ColumnView view)
        {
            this.view = view;
        }

        public void AddRange(GridColumnSortInfo[] infos)
        {
            foreach (var info in infos) info.Column.SortOrder = info.SortOrder;
        }

        public void Add(GridColumnSortInfo info) => info.Column.SortOrder = info.SortOrder;

        public void Clear()
        {
            foreach (var column in view.Columns) column.SortOrder = ColumnSortOrder.None;
        }

        public int Count => view.SortedColumns.Count;
    }
}
