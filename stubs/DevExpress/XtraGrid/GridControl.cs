// Stand-in for DevExpress XtraGrid GridControl: a System.Windows.Forms DataGridView in virtual
// mode that shows the rows of its main view (the data source's items) with the view's visible
// columns, paints the cells through the view's appearances and CustomDrawCell, edits cells with
// the columns' editors and reports clicks, focus and selection to the view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// In this stub GridControl derives from the WinForms DataGridView and so carries all of its
    /// members and events. In DevExpress, GridControl is not a DataGridView.
    /// </summary>
    public class GridControl : DataGridView, ISupportInitialize, IToolTipControlClient
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        private BaseView mainView;
        private object dataSource;
        private IList dataList;
        private object resolvedSource;
        private bool initializing;
        private bool mouseDownHandled;
        private bool syncing;
        private int lastFocusedRowHandle = InvalidRowHandle;
        private BaseEdit activeEditor;
        private int editorRowHandle;
        private GridColumn editorColumn;

        public GridControl()
        {
            VirtualMode = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AllowUserToOrderColumns = false;
            AutoGenerateColumns = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            RowHeadersVisible = false;
            EnableHeadersVisualStyles = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;
            StandardTab = true;
            ViewCollection = new ViewCollectionList(this);
            ShowCellToolTips = false;
            ToolTipController.DefaultController.SetAllowHtmlText(this, DefaultBoolean.Default);
        }

        bool IToolTipControlClient.ShowToolTips => true;

        /// <summary>The hint at a point: a column header's tooltip, or the text of a cell too narrow to show it.</summary>
        ToolTipControlInfo IToolTipControlClient.GetObjectInfo(Point point)
        {
            var view = View;
            if (view == null) return null;
            var hit = CalcHitInfo(view, point);
            if (hit.InColumn && hit.Column != null && !string.IsNullOrEmpty(hit.Column.ToolTip))
                return new ToolTipControlInfo(hit.Column, hit.Column.ToolTip);
            if (!hit.InRowCell || !view.IsDataRow(hit.RowHandle) || hit.Column == null) return null;
            object value = view.GetRowCellValue(hit.RowHandle, hit.Column);
            string text = value is string || value is IFormattable ? view.GetRowCellDisplayText(hit.RowHandle, hit.Column) : Convert.ToString(value);
            int columnIndex = IndexOfColumn(hit.Column);
            if (string.IsNullOrEmpty(text) || columnIndex < 0 || TextRenderer.MeasureText(text, Font).Width <= Columns[columnIndex].Width - 6) return null;
            return new ToolTipControlInfo(new GridToolTipInfo(new CellToolTipInfo(hit.RowHandle, hit.Column, value)), text);
        }

        public event KeyPressEventHandler EditorKeyPress;

        public ViewCollectionList ViewCollection { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (mainView == null) return;
                if (!ViewCollection.Contains(mainView)) ViewCollection.Add(mainView);
                mainView.GridControl = this;
                SyncLayout();
                mainView.RefreshData();
            }
        }

        [Browsable(false)]
        public BaseView FocusedView => mainView;

        /// <summary>The rows to show: a list, a list source or any enumerable of items.</summary>
        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                RefreshDataSource();
            }
        }

        internal IList DataList => dataList;

        /// <summary>True when the data source sorts the rows itself (server mode).</summary>
        internal bool SortsOnServer => dataSource is VirtualServerModeSource;

        /// <summary>Hands the view's sort to a server mode source, which then loads the rows again.</summary>
        private void ApplyServerSort(ColumnView view)
        {
            var sort = new List<ServerModeOrderDescriptor>();
            foreach (var column in view.SortedColumns)
                sort.Add(new ServerModeOrderDescriptor(column.FieldName, column.SortOrder == ColumnSortOrder.Descending));
            ((VirtualServerModeSource)dataSource).SetSortInfo(sort.ToArray());
        }

        /// <summary>Reads the data source anew and shows its rows.</summary>
        public void RefreshDataSource()
        {
            bool reload = dataList != null && resolvedSource == dataSource;
            dataList = ResolveList(dataSource);
            resolvedSource = dataSource;
            if (dataSource is VirtualServerModeSource serverSource && mainView is ColumnView view)
            {
                if (view.SortedColumns.Count > 0) ApplyServerSort(view);
                else if (reload) serverSource.Refresh();
            }
            mainView?.RefreshData();
        }

        private static IList ResolveList(object source)
        {
            if (source is IListSource listSource) return listSource.GetList();
            if (source is IList list) return list;
            if (source is IEnumerable items)
            {
                var copy = new ArrayList();
                foreach (var item in items) copy.Add(item);
                return copy;
            }
            return null;
        }

        /// <summary>Creates the columns and loads the rows now rather than when first shown.</summary>
        public void ForceInitialize()
        {
            initializing = false;
            SyncLayout();
            mainView?.RefreshData();
        }

        void ISupportInitialize.BeginInit() => initializing = true;

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            SyncLayout();
            mainView?.RefreshData();
        }

        /// <summary>
        /// Only a main view that is a GridView or one of its subclasses gets columns and rows in
        /// this stub. Any other main view, such as a CardView or LayoutView, shows nothing here,
        /// whereas DevExpress draws those views.
        /// </summary>
        private GridView View => mainView as GridView;
        private int RowOffset => View?.OptionsView.ShowAutoFilterRow == true ? 1 : 0;

        internal bool IsShowing(BaseView view) => view == mainView;

        private int ToRowIndex(int rowHandle)
        {
            if (rowHandle == AutoFilterRowHandle) return RowOffset == 1 ? 0 : -1;
            int index = rowHandle + RowOffset;
            return rowHandle >= 0 && index < RowCount ? index : -1;
        }

        private int ToRowHandle(int rowIndex)
        {
            if (rowIndex < 0) return InvalidRowHandle;
            if (RowOffset == 1 && rowIndex == 0) return AutoFilterRowHandle;
            return rowIndex - RowOffset;
        }

        private GridColumn ColumnAt(int columnIndex) =>
            columnIndex >= 0 && columnIndex < Columns.Count ? Columns[columnIndex].Tag as GridColumn : null;

        private int IndexOfColumn(GridColumn column)
        {
            for (int i = 0; i < Columns.Count; i++) if (Columns[i].Tag == column) return i;
            return -1;
        }

        /// <summary>Applies the view's options and columns to the grid.</summary>
        internal void SyncLayout()
        {
            var view = View;
            if (view == null || initializing || view.Initializing) return;
            if (InvokeRequired)
            {
                BeginInvoke((Action)SyncLayout);
                return;
            }
            CloseEditor(false);
            syncing = true;
            try
            {
                ApplyViewLayout(view);
            }
            finally
            {
                syncing = false;
            }
            SyncRows();
        }

        private void ApplyViewLayout(GridView view)
        {
            RowHeadersVisible = view.OptionsView.ShowIndicator;
            ColumnHeadersVisible = view.OptionsView.ShowColumnHeaders;
            MultiSelect = view.OptionsSelection.MultiSelect;
            AllowUserToResizeColumns = view.OptionsCustomization.AllowColumnResizing;
            ApplyAppearance(view);
            int rowHeight = view.RowHeight > 0 ? view.RowHeight : Font.Height + 9;
            RowTemplate.Height = rowHeight;
            ColumnHeadersHeight = Math.Max(4, view.ColumnPanelRowHeight > 0 ? view.ColumnPanelRowHeight : Font.Height + 9);
            AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;

            var visible = view.VisibleColumns;
            bool same = visible.Count == Columns.Count;
            for (int i = 0; same && i < visible.Count; i++) same = Columns[i].Tag == visible[i];
            if (!same)
            {
                RowCount = 0;
                Columns.Clear();
                foreach (var column in visible)
                    Columns.Add(new DataGridViewTextBoxColumn { Tag = column, SortMode = DataGridViewColumnSortMode.Programmatic });
            }
            foreach (DataGridViewColumn gridColumn in Columns)
            {
                var column = (GridColumn)gridColumn.Tag;
                gridColumn.Name = column.Name;
                gridColumn.HeaderText = !column.OptionsColumn.ShowCaption ? string.Empty : string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption;
                gridColumn.ToolTipText = column.ToolTip;
                gridColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                bool fixedWidth = column.OptionsColumn.FixedWidth || !view.OptionsView.ColumnAutoWidth
                    || column.MaxWidth > 0 && column.MaxWidth <= Math.Max(column.Width, column.MinWidth);
                gridColumn.AutoSizeMode = fixedWidth ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill;
                if (fixedWidth) gridColumn.Width = Math.Max(gridColumn.MinimumWidth, column.MaxWidth > 0 ? Math.Min(column.Width, column.MaxWidth) : column.Width);
                else gridColumn.FillWeight = Math.Max(1, column.Width);
                gridColumn.HeaderCell.SortGlyphDirection = column.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                    : column.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }

        /// <summary>Applies the view's empty-area, row and header appearances and repaints.</summary>
        internal void ApplyAppearance(GridView view)
        {
            if (view != mainView) return;
            var appearance = view.Appearance;
            // The grid's background can't be transparent.
            if (!appearance.Empty.BackColor.IsEmpty) BackgroundColor = Color.FromArgb(255, appearance.Empty.BackColor);
            ApplyStyle(ColumnHeadersDefaultCellStyle, appearance.HeaderPanel);
            Invalidate();
        }

        private static void ApplyStyle(DataGridViewCellStyle style, AppearanceObject appearance)
        {
            if (!appearance.BackColor.IsEmpty) style.BackColor = appearance.BackColor;
            if (!appearance.ForeColor.IsEmpty) style.ForeColor = appearance.ForeColor;
            if (appearance.Options.UseFont) style.Font = appearance.Font;
        }

        /// <summary>Makes the grid's row count match the view's rows and repaints.</summary>
        internal void SyncRows()
        {
            var view = View;
            if (view == null || initializing) return;
            if (InvokeRequired)
            {
                BeginInvoke((Action)SyncRows);
                return;
            }
            CloseEditor(false);
            int count = Columns.Count == 0 ? 0 : RowOffset + view.RowCount;
            syncing = true;
            try
            {
                if (RowCount != count)
                {
                    // Keeps the scroll position when rows come or go (a paging source adds rows at the end).
                    int first = FirstDisplayedScrollingRowIndex;
                    RowCount = count;
                    if (first > 0 && first < count) FirstDisplayedScrollingRowIndex = first;
                }
            }
            finally
            {
                syncing = false;
            }
            if (RowOffset == 1 && count > 0) Rows[0].Frozen = true;
            int height = RowTemplate.Height;
            foreach (DataGridViewRow row in Rows) if (row.Index >= 0 && row.Height != height) row.Height = height;
            CheckFocusedRowChanged();
            Invalidate();
        }

        internal void OnSortChanged(ColumnView view)
        {
            SyncLayout();
            if (SortsOnServer) ApplyServerSort(view);
            else view.RefreshData();
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            var view = View;
            var column = ColumnAt(e.ColumnIndex);
            if (view == null || column == null || e.Button != MouseButtons.Left || !view.OptionsCustomization.AllowSort
                || column.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            var order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            view.Initializing = true;
            if ((ModifierKeys & Keys.Shift) == 0)
                foreach (var other in view.Columns) if (other != column) other.SortOrder = ColumnSortOrder.None;
            column.SortOrder = (ModifierKeys & Keys.Control) != 0 ? ColumnSortOrder.None : order;
            view.Initializing = false;
            OnSortChanged(view);
        }

        /// <summary>The shown width goes back to the column, so its Width tells the width the user sees.</summary>
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (!syncing && e.Column.Tag is GridColumn column) column.SetWidth(e.Column.Width);
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            var view = View;
            var column = ColumnAt(e.ColumnIndex);
            if (view == null || column == null) return;
            int handle = ToRowHandle(e.RowIndex);
            e.Value = handle == AutoFilterRowHandle ? AutoFilterText(column) : view.GetRowCellValue(handle, column);
        }

        private string AutoFilterText(GridColumn column)
        {
            string text;
            return View != null && View.AutoFilterTexts.TryGetValue(column, out text) ? text : string.Empty;
        }

        /// <summary>The appearance of a cell: row, even/odd, column, selection, then RowStyle and RowCellStyle.</summary>
        private AppearanceObject GetCellAppearance(GridView view, int rowHandle, GridColumn column, bool selected, bool focused)
        {
            var appearances = view.Appearance;
            var result = new AppearanceObject();
            if (rowHandle >= 0 && rowHandle % 2 == 0 && view.OptionsView.EnableAppearanceEvenRow) Merge(result, appearances.EvenRow);
            if (rowHandle >= 0 && rowHandle % 2 == 1 && view.OptionsView.EnableAppearanceOddRow) Merge(result, appearances.OddRow);
            Merge(result, column.AppearanceCell);
            if (selected && rowHandle != AutoFilterRowHandle)
            {
                // Selection colors replace the row colors; without a grid focus the selection
                // shows in HideSelectionRow.
                var selection = !ContainsFocus ? appearances.HideSelectionRow
                    : focused && view.OptionsSelection.EnableAppearanceFocusedRow ? appearances.FocusedRow : appearances.SelectedRow;
                result.BackColor = !selection.BackColor.IsEmpty ? selection.BackColor : ContainsFocus ? SystemColors.Highlight : SystemColors.ControlDark;
                result.ForeColor = !selection.ForeColor.IsEmpty ? selection.ForeColor : SystemColors.HighlightText;
                if (selection.Options.UseFont) result.Font = selection.Font;
            }
            if (result.BackColor.IsEmpty) result.BackColor = DefaultCellStyle.BackColor.IsEmpty ? SystemColors.Window : DefaultCellStyle.BackColor;
            if (result.ForeColor.IsEmpty) result.ForeColor = DefaultCellStyle.ForeColor.IsEmpty ? SystemColors.WindowText : DefaultCellStyle.ForeColor;
            if (!result.Options.UseFont) result.Font = Font;
            view.RaiseRowStyle(new RowStyleEventArgs(rowHandle, result));
            view.RaiseRowCellStyle(new RowCellStyleEventArgs(rowHandle, column, result));
            return result;
        }

        private static void Merge(AppearanceObject target, AppearanceObject source)
        {
            if (!source.BackColor.IsEmpty) target.BackColor = source.BackColor;
            if (!source.ForeColor.IsEmpty) target.ForeColor = source.ForeColor;
            if (source.Options.UseFont) target.Font = source.Font;
            if (source.Options.UseTextOptions)
            {
                target.TextOptions.Assign(source.TextOptions);
                target.Options.UseTextOptions = true;
            }
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            var view = View;
            var column = ColumnAt(e.ColumnIndex);
            if (view == null || column == null || e.RowIndex < 0 || e.Handled) return;
            int handle = ToRowHandle(e.RowIndex);
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            var appearance = GetCellAppearance(view, handle, column, selected, e.RowIndex == CurrentCellAddress.Y);
            object value = handle == AutoFilterRowHandle ? AutoFilterText(column) : view.GetRowCellValue(handle, column);
            if (handle == view.RowCount - 1 && dataList != null)
            {
                // Reading the last row through the list lets a paging source fetch its next page.
                int index = view.GetDataSourceRowIndex(handle);
                if (index >= 0 && index < dataList.Count) { var unused = dataList[index]; }
            }
            var editor = handle == AutoFilterRowHandle ? null : view.GetCellEditor(handle, column, false);
            string text = handle == AutoFilterRowHandle ? (string)value
                : editor != null && !(editor is RepositoryItemCheckEdit) ? editor.GetDisplayText(value) : column.DisplayFormat.GetDisplayText(value);
            using (var back = new SolidBrush(appearance.BackColor)) e.Graphics.FillRectangle(back, e.CellBounds);
            var args = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, handle, column, value, text, appearance,
                a => DrawCell(a, editor));
            view.RaiseCustomDrawCell(args);
            if (!args.Handled) DrawCell(args, editor);
            e.Handled = true;
        }

        /// <summary>The standard painting of a cell: background, then a check box, an image or the text.</summary>
        private static void DrawCell(RowCellCustomDrawEventArgs e, RepositoryItem editor)
        {
            var g = e.Graphics;
            var bounds = e.Bounds;
            using (var back = new SolidBrush(e.Appearance.BackColor)) g.FillRectangle(back, bounds);
            if (editor is RepositoryItemCheckEdit checkEdit)
            {
                bool isChecked = Equals(e.CellValue, checkEdit.ValueChecked) || e.CellValue is bool b && b;
                var box = new Rectangle(bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(g, box, (isChecked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
                return;
            }
            bool textShown = true;
            if (editor is RepositoryItemButtonEdit buttonEdit && !(editor is RepositoryItemComboBox) && e.Column.ShowButtonMode == ShowButtonModeEnum.ShowAlways)
            {
                foreach (var button in CellButtons(bounds, buttonEdit))
                {
                    ControlPaint.DrawButton(g, button.Value, button.Key.Enabled ? ButtonState.Normal : ButtonState.Inactive);
                    if (button.Key.Image != null)
                        g.DrawImage(button.Key.Image, button.Value.X + (button.Value.Width - button.Key.Image.Width) / 2, button.Value.Y + (button.Value.Height - button.Key.Image.Height) / 2, button.Key.Image.Width, button.Key.Image.Height);
                    else
                        TextRenderer.DrawText(g, button.Key.Caption, e.Appearance.GetFont(), button.Value, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    bounds.Width -= button.Value.Width;
                }
                textShown = buttonEdit.TextEditStyle != TextEditStyles.HideTextEditor;
            }
            if (!textShown) return;
            if (e.CellValue is Image image)
            {
                g.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                return;
            }
            var defaults = new TextOptions(e.CellValue is DateTime || e.CellValue is TimeSpan || IsNumber(e.CellValue) ? HorzAlignment.Far : HorzAlignment.Near,
                VertAlignment.Center, WordWrap.NoWrap, Trimming.EllipsisCharacter);
            using (var format = e.Appearance.GetStringFormat(defaults))
            using (var fore = new SolidBrush(e.Appearance.ForeColor))
            {
                var textBounds = Rectangle.Inflate(bounds, -3, 0);
                g.DrawString(e.DisplayText ?? string.Empty, e.Appearance.GetFont(), fore, textBounds, format);
            }
        }

        /// <summary>The visible buttons of a button editor drawn in a cell, right-aligned, with their bounds.</summary>
        private static List<KeyValuePair<EditorButton, Rectangle>> CellButtons(Rectangle bounds, RepositoryItemButtonEdit edit)
        {
            var result = new List<KeyValuePair<EditorButton, Rectangle>>();
            int right = bounds.Right - 1;
            for (int i = edit.Buttons.Count - 1; i >= 0; i--)
            {
                var button = edit.Buttons[i];
                if (!button.Visible) continue;
                int width = button.Width > 0 ? button.Width : Math.Max(16, bounds.Height - 2);
                if (edit.TextEditStyle == TextEditStyles.HideTextEditor && edit.Buttons.Count == 1) width = bounds.Width - 2;
                right -= width;
                result.Add(new KeyValuePair<EditorButton, Rectangle>(button, new Rectangle(right, bounds.Y + 1, width, bounds.Height - 2)));
            }
            return result;
        }

        private static bool IsNumber(object value) => value is int || value is long || value is double || value is decimal || value is float || value is short;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click gives the grid the keyboard focus, also when another window (a floating panel) held it.
            if (!ContainsFocus) Focus();
            var args = new DXMouseEventArgs(e);
            mainView?.RaiseMouseDown(args);
            mouseDownHandled = args.Handled;
            if (args.Handled) return;
            CloseEditor(true);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mainView?.RaiseMouseUp(e);
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            mainView?.RaiseMouseMove(e);
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mainView?.RaiseMouseLeave(e);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mainView?.RaiseMouseEnter(e);
            base.OnMouseEnter(e);
        }

        protected override void OnClick(EventArgs e)
        {
            mainView?.RaiseClick(e);
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            mainView?.RaiseDoubleClick(e);
            base.OnDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            mainView?.RaiseKeyDown(e);
            if (!e.Handled) base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            mainView?.RaiseKeyUp(e);
            base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            mainView?.RaiseKeyPress(e);
            base.OnKeyPress(e);
        }

        /// <summary>A click on a cell: RowClick and RowCellClick, then a check cell toggles or an editor opens.</summary>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            var view = View;
            var column = ColumnAt(e.ColumnIndex);
            if (view == null || column == null || e.RowIndex < 0) return;
            int handle = ToRowHandle(e.RowIndex);
            var cell = GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var mouse = new MouseEventArgs(e.Button, e.Clicks, cell.X + e.X, cell.Y + e.Y, e.Delta);
            if (handle != AutoFilterRowHandle)
            {
                view.RaiseRowClick(new RowClickEventArgs(mouse, handle));
                view.RaiseRowCellClick(new RowCellClickEventArgs(mouse, handle, column, view.GetRowCellValue(handle, column)));
            }
            if (e.Button != MouseButtons.Left || mouseDownHandled || !CanEdit(view, handle, column)) return;
            var editor = handle == AutoFilterRowHandle ? null : view.GetCellEditor(handle, column, true);
            if (editor is RepositoryItemCheckEdit checkEdit)
            {
                if (!view.RaiseShowingEditor()) return;
                object value = view.GetRowCellValue(handle, column);
                bool isChecked = Equals(value, checkEdit.ValueChecked) || value is bool b && b;
                object newValue = isChecked ? checkEdit.ValueUnchecked : checkEdit.ValueChecked;
                if (view.RaiseValidatingEditor(newValue).Valid) view.SetRowCellValue(handle, column, newValue);
                return;
            }
            ShowEditor(view, handle, column, editor);
            if (activeEditor is ButtonEdit openEditor && editor is RepositoryItemButtonEdit buttons && column.ShowButtonMode == ShowButtonModeEnum.ShowAlways)
            {
                // A click on a button drawn in the cell presses that button of the opened editor.
                foreach (var button in CellButtons(cell, buttons))
                    if (button.Value.Contains(mouse.Location)) { openEditor.PerformClick(button.Key); break; }
            }
        }

        private static bool CanEdit(GridView view, int rowHandle, GridColumn column)
        {
            if (rowHandle == AutoFilterRowHandle) return true;
            return view.OptionsBehavior.Editable && !view.OptionsBehavior.ReadOnly && column.OptionsColumn.AllowEdit
                && !column.OptionsColumn.ReadOnly && view.IsDataRow(rowHandle);
        }

        [Browsable(false)]
        public new Control EditingControl => activeEditor;

        /// <summary>Opens the column's editor (a text editor when it has none) over the cell.</summary>
        private void ShowEditor(GridView view, int rowHandle, GridColumn column, RepositoryItem editorSettings)
        {
            CloseEditor(true);
            if (rowHandle != AutoFilterRowHandle && !view.RaiseShowingEditor()) return;
            int rowIndex = ToRowIndex(rowHandle), columnIndex = IndexOfColumn(column);
            if (rowIndex < 0 || columnIndex < 0) return;
            var editor = (editorSettings ?? new RepositoryItemTextEdit()).CreateEditor();
            editor.EditValue = rowHandle == AutoFilterRowHandle ? AutoFilterText(column) : view.GetRowCellValue(rowHandle, column);
            editor.Bounds = GetCellDisplayRectangle(columnIndex, rowIndex, false);
            editor.KeyPress += (sender, e) => EditorKeyPress?.Invoke(this, e);
            editor.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter) { CloseEditor(true); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { CloseEditor(false); e.Handled = true; }
            };
            editor.Leave += (sender, e) => BeginInvoke((Action)(() => { if (activeEditor == sender) CloseEditor(true); }));
            activeEditor = editor;
            editorRowHandle = rowHandle;
            editorColumn = column;
            Controls.Add(editor);
            editor.Focus();
        }

        /// <summary>Enter and Escape in the open editor close it (Enter posting its value), before the grid would move on.</summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (activeEditor == null || keyData != Keys.Enter && keyData != Keys.Escape) return base.ProcessDialogKey(keyData);
            CloseEditor(keyData == Keys.Enter);
            return true;
        }

        /// <summary>Closes the open editor; with post, a valid value is written to the cell first.</summary>
        public void CloseEditor(bool post)
        {
            var editor = activeEditor;
            var view = View;
            if (editor == null) return;
            if (post && view != null)
            {
                object value = editor.EditValue;
                if (editorRowHandle == AutoFilterRowHandle)
                    view.SetAutoFilterText(editorColumn, Convert.ToString(value));
                else
                {
                    var validation = view.RaiseValidatingEditor(value);
                    if (!validation.Valid)
                    {
                        int rowIndex = ToRowIndex(editorRowHandle), columnIndex = IndexOfColumn(editorColumn);
                        if (rowIndex >= 0 && columnIndex >= 0) this[columnIndex, rowIndex].ErrorText = validation.ErrorText;
                        return;
                    }
                    if (!Equals(value, view.GetRowCellValue(editorRowHandle, editorColumn)))
                        view.SetRowCellValue(editorRowHandle, editorColumn, validation.Value);
                }
            }
            activeEditor = null;
            Controls.Remove(editor);
            editor.Dispose();
            if (!IsDisposed) Focus();
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            CheckFocusedRowChanged();
        }

        private void CheckFocusedRowChanged()
        {
            if (syncing) return;
            int handle = FocusedRowHandleOnGrid;
            if (handle == lastFocusedRowHandle) return;
            int previous = lastFocusedRowHandle;
            lastFocusedRowHandle = handle;
            (mainView as ColumnView)?.RaiseFocusedRowChanged(previous, handle);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            (mainView as ColumnView)?.RaiseSelectionChanged();
        }

        internal int FocusedRowHandleOnGrid => ToRowHandle(CurrentCellAddress.Y);

        internal GridColumn FocusedGridColumn => ColumnAt(CurrentCellAddress.X);

        internal void FocusRow(int rowHandle)
        {
            int rowIndex = ToRowIndex(rowHandle);
            if (rowIndex < 0 || Columns.Count == 0) return;
            int columnIndex = CurrentCellAddress.X >= 0 ? CurrentCellAddress.X : 0;
            CurrentCell = this[columnIndex, rowIndex];
        }

        internal void FocusColumn(GridColumn column)
        {
            int columnIndex = IndexOfColumn(column);
            if (columnIndex >= 0 && CurrentCellAddress.Y >= 0) CurrentCell = this[columnIndex, CurrentCellAddress.Y];
        }

        internal int[] GetSelectedRowHandles()
        {
            var rows = new SortedSet<int>();
            foreach (DataGridViewRow row in SelectedRows) rows.Add(row.Index);
            foreach (DataGridViewCell cell in SelectedCells) rows.Add(cell.RowIndex);
            var handles = new List<int>();
            foreach (int index in rows)
            {
                int handle = ToRowHandle(index);
                if (handle >= 0) handles.Add(handle);
            }
            return handles.ToArray();
        }

        internal void SelectRowHandle(int rowHandle, bool select)
        {
            int rowIndex = ToRowIndex(rowHandle);
            if (rowIndex >= 0) Rows[rowIndex].Selected = select;
        }

        internal void ShowColumnErrors(Dictionary<GridColumn, string> errors)
        {
            int rowIndex = CurrentCellAddress.Y;
            if (rowIndex < 0) return;
            ShowCellErrors = true;
            for (int i = 0; i < Columns.Count; i++)
            {
                string text;
                this[i, rowIndex].ErrorText = errors.TryGetValue((GridColumn)Columns[i].Tag, out text) ? text : string.Empty;
            }
        }

        internal void InvalidateRowHandle(int rowHandle)
        {
            int rowIndex = ToRowIndex(rowHandle);
            if (rowIndex >= 0) InvalidateRow(rowIndex);
        }

        internal void InvalidateRowCell(int rowHandle, GridColumn column)
        {
            int rowIndex = ToRowIndex(rowHandle), columnIndex = IndexOfColumn(column);
            if (rowIndex >= 0 && columnIndex >= 0) InvalidateCell(columnIndex, rowIndex);
        }

        internal GridHitInfo CalcHitInfo(GridView view, Point pt)
        {
            var info = new GridHitInfo(pt);
            if (!ClientRectangle.Contains(pt)) { info.HitTest = GridHitTest.None; return info; }
            var hit = HitTest(pt.X, pt.Y);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    info.HitTest = GridHitTest.RowCell;
                    info.RowHandle = ToRowHandle(hit.RowIndex);
                    info.Column = ColumnAt(hit.ColumnIndex);
                    break;
                case DataGridViewHitTestType.RowHeader:
                    info.HitTest = GridHitTest.RowIndicator;
                    info.RowHandle = ToRowHandle(hit.RowIndex);
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    info.HitTest = GridHitTest.Column;
                    info.Column = ColumnAt(hit.ColumnIndex);
                    break;
                case DataGridViewHitTestType.VerticalScrollBar: info.HitTest = GridHitTest.VScrollBar; break;
                case DataGridViewHitTestType.HorizontalScrollBar: info.HitTest = GridHitTest.HScrollBar; break;
                default: info.HitTest = GridHitTest.EmptyRow; break;
            }
            return info;
        }

        internal RowVisibleState IsRowVisible(int rowHandle)
        {
            int rowIndex = ToRowIndex(rowHandle);
            if (rowIndex < 0) return RowVisibleState.Hidden;
            if (Rows[rowIndex].Frozen) return RowVisibleState.Visible;
            int first = FirstDisplayedScrollingRowIndex;
            if (first < 0 || rowIndex < first) return RowVisibleState.Hidden;
            if (rowIndex < first + DisplayedRowCount(false)) return RowVisibleState.Visible;
            return rowIndex < first + DisplayedRowCount(true) ? RowVisibleState.Partially : RowVisibleState.Hidden;
        }

        internal void MakeRowVisible(int rowHandle)
        {
            int rowIndex = ToRowIndex(rowHandle);
            if (rowIndex < 0 || Rows[rowIndex].Frozen) return;
            if (rowIndex == CurrentCellAddress.Y)
            {
                // Setting the current cell scrolls it into view on every runtime; the focus stays.
                var cell = CurrentCell;
                syncing = true;
                try
                {
                    CurrentCell = null;
                    CurrentCell = cell;
                }
                finally
                {
                    syncing = false;
                }
                return;
            }
            int first = FirstDisplayedScrollingRowIndex, shown = Math.Max(1, DisplayedRowCount(false));
            if (first < 0 || rowIndex < first) FirstDisplayedScrollingRowIndex = rowIndex;
            else if (rowIndex >= first + shown) FirstDisplayedScrollingRowIndex = Math.Max(0, rowIndex - shown + 1);
        }

        internal int ColumnHeaderHeight => ColumnHeadersVisible ? ColumnHeadersHeight : RowTemplate.Height;

        internal int RowsHeight => Rows.GetRowsHeight(DataGridViewElementStates.Visible);

        protected override void OnHandleCreated(EventArgs e)
        {
            syncing = true;
            try
            {
                base.OnHandleCreated(e);
            }
            finally
            {
                syncing = false;
            }
            SyncLayout();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // The grid rebinds here, moving its current cell away and back; only the result counts.
            syncing = true;
            try
            {
                base.OnBindingContextChanged(e);
            }
            finally
            {
                syncing = false;
            }
            CheckFocusedRowChanged();
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseEditor(false);
                foreach (var view in ViewCollection) view.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class ViewCollectionList : List<BaseView>
    {
        private readonly GridControl owner;

        internal ViewCollectionList(GridControl owner)
        {
            this.owner = owner;
        }

        public new void Add(BaseView view)
        {
            if (Contains(view)) return;
            base.Add(view);
            view.GridControl = owner;
        }

        public new void AddRange(IEnumerable<BaseView> views)
        {
            foreach (var view in views) Add(view);
        }
    }
}
