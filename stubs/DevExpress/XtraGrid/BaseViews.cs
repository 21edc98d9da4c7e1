// Stand-in for DevExpress XtraGrid base views: a view turns the grid's data source into rows
// (row handle = position after filtering and sorting), reads and writes cell values through the
// columns' field names, and raises the focus, selection and cell value events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    /// <summary>Asks the handler to paint one cell; if it leaves Handled false the grid paints it.</summary>
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        private readonly Action<RowCellCustomDrawEventArgs> defaultDraw;

        internal RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, int rowHandle, GridColumn column,
            object cellValue, string displayText, Utils.AppearanceObject appearance, Action<RowCellCustomDrawEventArgs> defaultDraw)
        {
            Graphics = graphics;
            Bounds = bounds;
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
            Appearance = appearance;
            this.defaultDraw = defaultDraw;
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public Utils.AppearanceObject Appearance { get; }
        public bool Handled { get; set; }

        /// <summary>Paints the cell the standard way now (the handler can draw on top of it).</summary>
        public void DefaultDraw()
        {
            defaultDraw(this);
            Handled = true;
        }
    }

    /// <summary>The cell a grid tooltip is for.</summary>
    public class CellToolTipInfo
    {
        public CellToolTipInfo(int rowHandle, GridColumn column, object cellObject)
        {
            RowHandle = rowHandle;
            Column = column;
            Object = cellObject;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Object { get; }

        public override bool Equals(object obj) => obj is CellToolTipInfo other && other.RowHandle == RowHandle && other.Column == Column;
        public override int GetHashCode() => RowHandle ^ (Column?.GetHashCode() ?? 0);
    }

    /// <summary>What a grid hint is shown for (a CellToolTipInfo for a cell).</summary>
    public class GridToolTipInfo
    {
        public GridToolTipInfo(object obj)
        {
            Object = obj;
        }

        public object Object { get; }

        public override bool Equals(object obj) => obj is GridToolTipInfo other && Equals(other.Object, Object);
        public override int GetHashCode() => Object?.GetHashCode() ?? 0;
    }

    /// <summary>A view shown by a GridControl; it raises the control's mouse and key events as its own.</summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        internal bool Initializing;

        public string Name { get; set; } = string.Empty;

        [Browsable(false)]
        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                if (gridControl != null && gridControl.MainView == null) gridControl.MainView = this;
            }
        }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event EventHandler MouseLeave;
        public event EventHandler MouseEnter;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;

        public abstract object GetRow(int rowHandle);

        public virtual void RefreshData() { }

        /// <summary>Recomputes the layout (columns, sizes) and repaints.</summary>
        public virtual void LayoutChanged()
        {
            gridControl?.SyncLayout();
        }

        public void Invalidate() => gridControl?.Invalidate();

        void ISupportInitialize.BeginInit() => Initializing = true;

        void ISupportInitialize.EndInit()
        {
            Initializing = false;
            gridControl?.SyncLayout();
            RefreshData();
        }

        internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        internal void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        internal void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        internal void RaiseMouseLeave(EventArgs e) => MouseLeave?.Invoke(this, e);
        internal void RaiseMouseEnter(EventArgs e) => MouseEnter?.Invoke(this, e);
        internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);
        internal void RaiseKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(this, e);
    }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class ColumnViewOptionsFilter
    {
        public Utils.DefaultBoolean AllowAutoFilterConditionChange { get; set; } = Utils.DefaultBoolean.Default;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public FilterEditorViewMode DefaultFilterEditorView { get; set; }
    }

    /// <summary>A view with columns: the rows come from the grid's data source, filtered and sorted.</summary>
    public abstract class ColumnView : BaseView
    {
        private IList list;
        private IBindingList boundList;
        private readonly List<object> rowObjects = new List<object>();
        private readonly List<int> sourceIndexes = new List<int>();
        private readonly Dictionary<GridColumn, string> columnErrors = new Dictionary<GridColumn, string>();
        private readonly Dictionary<GridColumn, RepositoryItem> defaultEditors = new Dictionary<GridColumn, RepositoryItem>();
        private int sortCounter;
        private int focusedRowHandle = GridControl.InvalidRowHandle;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public bool ActiveFilterEnabled { get; set; } = true;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CancelEventHandler ShowingEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;

        internal List<GridColumn> SortedColumns
        {
            get
            {
                var sorted = Columns.FindAll(column => column.SortOrder != ColumnSortOrder.None);
                sorted.Sort((a, b) => a.SortIndex.CompareTo(b.SortIndex));
                return sorted;
            }
        }

        /// <summary>The shown columns, in VisibleIndex order.</summary>
        internal List<GridColumn> VisibleColumns
        {
            get
            {
                var visible = Columns.FindAll(column => column.Visible && column.VisibleIndex >= 0);
                visible.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : Columns.IndexOf(a).CompareTo(Columns.IndexOf(b)));
                return visible;
            }
        }

        /// <summary>
        /// With no group rows in this stub, RowCount always equals DataRowCount, while in
        /// DevExpress RowCount also counts the group rows that are shown.
        /// </summary>
        public int DataRowCount => rowObjects.Count;
        public int RowCount => rowObjects.Count;

        public override object GetRow(int rowHandle) => IsDataRow(rowHandle) ? rowObjects[rowHandle] : null;

        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < rowObjects.Count;

        /// <summary>The row handle of the item at this index of the data source.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            int handle = sourceIndexes.IndexOf(dataSourceIndex);
            return handle >= 0 ? handle : GridControl.InvalidRowHandle;
        }

        public int GetDataSourceRowIndex(int rowHandle) => IsDataRow(rowHandle) ? sourceIndexes[rowHandle] : -1;

        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);

        public object GetRowCellValue(int rowHandle, string fieldName) => ReadField(GetRow(rowHandle), fieldName);

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            return column.DisplayFormat.GetDisplayText(GetRowCellValue(rowHandle, column));
        }

        /// <summary>Writes a value into the row's field, raising CellValueChanging and CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object row = GetRow(rowHandle);
            PropertyDescriptor property = FindProperty(row, column?.FieldName);
            if (property == null || property.IsReadOnly) return;
            var args = new CellValueChangedEventArgs(rowHandle, column, value);
            CellValueChanging?.Invoke(this, args);
            property.SetValue(row, ConvertTo(value, property.PropertyType));
            CellValueChanged?.Invoke(this, args);
            GridControl?.InvalidateRowHandle(rowHandle);
        }

        public int FocusedRowHandle
        {
            get
            {
                var grid = GridControl;
                return grid != null && grid.IsShowing(this) ? grid.FocusedRowHandleOnGrid : focusedRowHandle;
            }
            set
            {
                int previous = FocusedRowHandle;
                focusedRowHandle = value;
                var grid = GridControl;
                if (grid != null && grid.IsShowing(this)) grid.FocusRow(value);
                else if (previous != value) RaiseFocusedRowChanged(previous, value);
            }
        }

        [Browsable(false)]
        public GridColumn FocusedColumn
        {
            get { return GridControl?.FocusedGridColumn ?? (VisibleColumns.Count > 0 ? VisibleColumns[0] : null); }
            set { GridControl?.FocusColumn(value); }
        }

        /// <summary>The editor open in a cell, when it is a DevExpress editor.</summary>
        [Browsable(false)]
        public BaseEdit ActiveEditor => GridControl?.EditingControl as BaseEdit;

        public int[] GetSelectedRows()
        {
            var grid = GridControl;
            if (grid != null && grid.IsShowing(this)) return grid.GetSelectedRowHandles();
            return IsDataRow(focusedRowHandle) ? new[] { focusedRowHandle } : new int[0];
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        public void SelectRow(int rowHandle) => GridControl?.SelectRowHandle(rowHandle, true);

        public void ClearSelection() => GridControl?.ClearSelection();

        /// <summary>Shows an error mark with this text on the column's cell of the focused row.</summary>
        public void SetColumnError(GridColumn column, string errorText)
        {
            if (column == null) return;
            if (string.IsNullOrEmpty(errorText)) columnErrors.Remove(column);
            else columnErrors[column] = errorText;
            GridControl?.ShowColumnErrors(columnErrors);
        }

        public void ClearColumnErrors()
        {
            columnErrors.Clear();
            GridControl?.ShowColumnErrors(columnErrors);
        }

        /// <summary>Reads the data source again (filter, sort) and shows the rows.</summary>
        public override void RefreshData()
        {
            BindList(GridControl?.DataList);
            BuildRows();
            GridControl?.SyncRows();
        }

        internal void BindList(IList newList)
        {
            if (!ReferenceEquals(newList, list))
            {
                if (boundList != null) boundList.ListChanged -= OnListChanged;
                list = newList;
                boundList = newList as IBindingList;
                if (boundList != null) boundList.ListChanged += OnListChanged;
            }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            var grid = GridControl;
            if (grid != null && grid.InvokeRequired) grid.BeginInvoke((Action)RefreshData);
            else RefreshData();
        }

        /// <summary>Takes a snapshot of the rows: the data items that pass the filter, in sort order.</summary>
        internal void BuildRows()
        {
            rowObjects.Clear();
            sourceIndexes.Clear();
            if (list == null) return;
            var items = new List<KeyValuePair<int, object>>();
            lock (list)
            {
                // Enumerated rather than indexed: a paging source loads its next page only when the
                // grid shows its last row.
                int index = 0;
                foreach (var item in list) items.Add(new KeyValuePair<int, object>(index++, item));
            }
            items = FilterRows(items);
            var sorted = SortedColumns;
            if (sorted.Count > 0 && GridControl?.SortsOnServer != true)
            {
                var keyed = new List<KeyValuePair<int, object>>(items);
                keyed.Sort((a, b) =>
                {
                    foreach (var column in sorted)
                    {
                        int result = CompareValues(ReadField(a.Value, column.FieldName), ReadField(b.Value, column.FieldName));
                        if (result != 0) return column.SortOrder == ColumnSortOrder.Descending ? -result : result;
                    }
                    return a.Key.CompareTo(b.Key);
                });
                items = keyed;
            }
            foreach (var item in items)
            {
                sourceIndexes.Add(item.Key);
                rowObjects.Add(item.Value);
            }
        }

        internal virtual List<KeyValuePair<int, object>> FilterRows(List<KeyValuePair<int, object>> items) => items;

        private static int CompareValues(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            if (a is string sa && b is string sb) return string.Compare(sa, sb, StringComparison.CurrentCultureIgnoreCase);
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCultureIgnoreCase);
        }

        internal static object ReadField(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            return FindProperty(row, fieldName)?.GetValue(row);
        }

        internal static PropertyDescriptor FindProperty(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            return TypeDescriptor.GetProperties(row).Find(fieldName, false);
        }

        internal static object ConvertTo(object value, Type type)
        {
            if (value == null || value is DBNull) return null;
            if (type.IsInstanceOfType(value)) return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value is string text)
            {
                if (text.Length == 0 && !target.IsValueType) return target == typeof(string) ? text : null;
                if (text.Length == 0) return type == target ? Activator.CreateInstance(target) : null;
                return TypeDescriptor.GetConverter(target).ConvertFromString(null, CultureInfo.CurrentCulture, text);
            }
            if (target == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }

        internal int NextSortIndex() => ++sortCounter;

        internal void OnSortChanged()
        {
            if (Initializing || GridControl == null) return;
            GridControl.OnSortChanged(this);
        }

        internal void OnColumnChanged(GridColumn column, bool structure)
        {
            if (Initializing) return;
            GridControl?.SyncLayout();
        }

        internal void RaiseFocusedRowChanged(int previous, int current) => FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, current));
        internal void RaiseSelectionChanged() => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        internal bool RaiseShowingEditor()
        {
            var args = new CancelEventArgs();
            ShowingEditor?.Invoke(this, args);
            return !args.Cancel;
        }

        internal BaseContainerValidateEditorEventArgs RaiseValidatingEditor(object value)
        {
            var args = new BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor?.Invoke(this, args);
            return args;
        }

        /// <summary>The editor for a cell: the column's, as changed by the CustomRowCellEdit handlers.</summary>
        internal RepositoryItem GetCellEditor(int rowHandle, GridColumn column, bool forEditing)
        {
            var args = new CustomRowCellEditEventArgs(rowHandle, column, column.RealColumnEdit);
            CustomRowCellEdit?.Invoke(this, args);
            if (forEditing) CustomRowCellEditForEditing?.Invoke(this, args);
            return args.RepositoryItem;
        }

        /// <summary>The editor of a column with no ColumnEdit: a check editor for a bool field, else none (a text editor).</summary>
        internal RepositoryItem DefaultColumnEdit(GridColumn column)
        {
            var property = list == null ? null : ListBindingHelper.GetListItemProperties(list).Find(column.FieldName, false);
            if (property == null || (Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType) != typeof(bool)) return null;
            RepositoryItem editor;
            if (!defaultEditors.TryGetValue(column, out editor)) defaultEditors[column] = editor = new RepositoryItemCheckEdit();
            return editor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) BindList(null);
            base.Dispose(disposing);
        }
    }
}
