// Stand-in for DevExpress XtraGrid GridView: the table view of a GridControl, with its options,
// appearances, hit testing, the auto filter row and the row/cell click and styling events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Imitates the XtraGrid grid view types: option holders, event argument classes, hit info,
    /// view info and the localizer. GridView passes changes to its appearances, hit testing, cell
    /// invalidation and row visibility on to its grid control. When it has no grid control, it
    /// answers with empty defaults instead. The auto filter row keeps only rows whose cell display
    /// texts match the typed texts, ignoring case.
    /// </summary>
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum RowVisibleState { Hidden, Visible, Partially }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public delegate void FilterPopupListBoxEventHandler(object sender, FilterPopupListBoxEventArgs e);

    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column, object cellValue)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public bool Handled { get; set; }
    }

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
        public bool Handled { get; set; }
    }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public class RowCellStyleEventArgs : RowStyleEventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) : base(rowHandle, appearance)
        {
            Column = column;
        }

        public GridColumn Column { get; }
    }

    /// <summary>The entry of a column filter list.</summary>
    public class FilterItem
    {
        public FilterItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; }
        public object Value { get; }
        public override string ToString() => Text;
    }

    public class FilterPopupListBoxEventArgs : EventArgs
    {
        public FilterPopupListBoxEventArgs(GridColumn column, RepositoryItemComboBox comboBox)
        {
            Column = column;
            ComboBox = comboBox;
        }

        public GridColumn Column { get; }
        public RepositoryItemComboBox ComboBox { get; }
    }

    public class GridViewAppearances
    {
        internal GridViewAppearances()
        {
            foreach (var appearance in new[] { Empty, EvenRow, OddRow, FocusedRow, SelectedRow, HideSelectionRow, HeaderPanel })
                appearance.Changed += (sender, e) => Changed?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler Changed;

        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public DefaultBoolean ShowAddNewSummaryItem { get; set; } = DefaultBoolean.Default;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridView : ColumnView
    {
        private int rowHeight = -1;
        private int columnPanelRowHeight = -1;
        internal readonly Dictionary<GridColumn, string> AutoFilterTexts = new Dictionary<GridColumn, string>();

        public GridView()
        {
            Appearance.Changed += (sender, e) => GridControl?.ApplyAppearance(this);
        }

        public GridView(GridControl gridControl) : this()
        {
            GridControl = gridControl;
        }

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;

        /// <summary>Height of the data rows; -1 is the font's default.</summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = value; LayoutChanged(); }
        }

        /// <summary>Height of the column header row; -1 is the font's default.</summary>
        public int ColumnPanelRowHeight
        {
            get { return columnPanelRowHeight; }
            set { columnPanelRowHeight = value; LayoutChanged(); }
        }

        public event RowCellClickEventHandler RowCellClick;
        public event RowClickEventHandler RowClick;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event FilterPopupListBoxEventHandler ShowFilterPopupListBox;

        /// <summary>What lies at a point of the grid control's client area.</summary>
        public GridHitInfo CalcHitInfo(Point pt) => GridControl != null ? GridControl.CalcHitInfo(this, pt) : new GridHitInfo(pt);

        /// <summary>
        /// Builds a fresh view info on each call, which reads its sizes from the grid control
        /// whenever they are asked for. GridView instead returns the view info object it keeps for
        /// its layout.
        /// </summary>
        public GridViewInfo GetViewInfo() => new GridViewInfo(this);

        public void InvalidateRowCell(int rowHandle, GridColumn column) => GridControl?.InvalidateRowCell(rowHandle, column);

        public RowVisibleState IsRowVisible(int rowHandle) => GridControl?.IsRowVisible(rowHandle) ?? RowVisibleState.Hidden;

        public void MakeRowVisible(int rowHandle) => GridControl?.MakeRowVisible(rowHandle);

        /// <summary>Keeps the rows whose cells contain the auto filter row's texts.</summary>
        internal override List<KeyValuePair<int, object>> FilterRows(List<KeyValuePair<int, object>> items)
        {
            if (!OptionsView.ShowAutoFilterRow || AutoFilterTexts.Count == 0) return items;
            var filters = new List<KeyValuePair<GridColumn, string>>();
            foreach (var entry in AutoFilterTexts)
                if (!string.IsNullOrEmpty(entry.Value) && Columns.Contains(entry.Key)) filters.Add(entry);
            if (filters.Count == 0) return items;
            return items.FindAll(item => filters.TrueForAll(filter =>
            {
                string text = filter.Key.DisplayFormat.GetDisplayText(ReadField(item.Value, filter.Key.FieldName));
                var condition = filter.Key.OptionsFilter.AutoFilterCondition;
                var compare = CultureInfo.CurrentCulture.CompareInfo;
                switch (condition)
                {
                    case AutoFilterCondition.Equals: return string.Equals(text, filter.Value, StringComparison.CurrentCultureIgnoreCase);
                    case AutoFilterCondition.Contains: return compare.IndexOf(text, filter.Value, CompareOptions.IgnoreCase) >= 0;
                    default: return compare.IsPrefix(text, filter.Value, CompareOptions.IgnoreCase);
                }
            }));
        }

        internal void SetAutoFilterText(GridColumn column, string text)
        {
            AutoFilterTexts[column] = text ?? string.Empty;
            RefreshData();
        }

        internal void RaiseRowCellClick(RowCellClickEventArgs e) => RowCellClick?.Invoke(this, e);
        internal void RaiseRowClick(RowClickEventArgs e) => RowClick?.Invoke(this, e);
        internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e) => CustomDrawCell?.Invoke(this, e);
        internal void RaiseRowStyle(RowStyleEventArgs e) => RowStyle?.Invoke(this, e);
        internal void RaiseRowCellStyle(RowCellStyleEventArgs e) => RowCellStyle?.Invoke(this, e);
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Nowhere, Border, ColumnButton, Column, ColumnEdge, RowIndicator, RowCell, Row, EmptyRow, GroupPanel, FilterPanel, VScrollBar, HScrollBar }

    public class GridHitInfo
    {
        public GridHitInfo(Point hitPoint)
        {
            HitPoint = hitPoint;
        }

        public Point HitPoint { get; }
        public GridHitTest HitTest { get; internal set; } = GridHitTest.Nowhere;
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InRow => HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator;
        public bool InColumn => HitTest == GridHitTest.Column;
    }

    public class GridViewRects
    {
        internal GridViewRects(Rectangle client)
        {
            Client = client;
        }

        public Rectangle Client { get; }
    }

    /// <summary>Sizes of the view as laid out on the grid control.</summary>
    public class GridViewInfo : Base.ViewInfo.BaseViewInfo
    {
        private readonly GridView view;

        internal GridViewInfo(GridView view)
        {
            this.view = view;
        }

        public override Base.BaseView View => view;

        public GridViewRects ViewRects => new GridViewRects(view.GridControl?.ClientRectangle ?? Rectangle.Empty);

        public int ColumnRowHeight => view.GridControl?.ColumnHeaderHeight ?? 0;

        /// <summary>The height the view needs to show all its rows (bounded by the given bounds).</summary>
        public int CalcRealViewHeight(Rectangle viewRect, bool calcNoScroll)
        {
            var grid = view.GridControl;
            if (grid == null) return viewRect.Height;
            int height = grid.ColumnHeaderHeight + grid.RowsHeight + 2;
            return Math.Min(height, viewRect.Height);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>The layout information of a view.</summary>
    public abstract class BaseViewInfo
    {
        public abstract BaseView View { get; }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    /// <summary>
    /// Only four localizer string ids exist here, while the library's GridStringId enumeration has
    /// many more.
    /// </summary>
    public enum GridStringId { PopupFilterAll, PopupFilterCustom, PopupFilterBlanks, PopupFilterNonBlanks }

    /// <summary>The texts a grid shows by itself.</summary>
    public class GridLocalizer
    {
        public static GridLocalizer Active { get; set; } = new GridLocalizer();

        public virtual string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.PopupFilterAll: return "(All)";
                case GridStringId.PopupFilterCustom: return "(Custom)";
                case GridStringId.PopupFilterBlanks: return "(Blanks)";
                default: return "(Non blanks)";
            }
        }
    }
}
