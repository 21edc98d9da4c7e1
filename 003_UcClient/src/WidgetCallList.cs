/*
 * Shows the user's call history in a DevExpress grid that loads rows from the server page by page
 * and keeps them current from events the server pushes. virtualServerModeSource drives loading:
 * ConfigurationChanged turns the selected tab, group combo, timespan combo and grid sort into a
 * CallListFilterOptions object, and MoreRows fetches 30 entries at a time with it on a background
 * task. The add and clear callbacks handed over in AcquireInnerList put the fetched rows into
 * m_cdrs. OnUccEvent then inserts, updates or removes single entries in m_cdrs, or triggers a full
 * reload; every edit keeps the ID set m_cdrIds in step and holds a lock on m_cdrs. Icon columns
 * are painted by hand with hover states tracked from mouse moves, and clicks and a context menu
 * place calls, play voicemail, edit comments and toggle the called-back mark. The selected tab,
 * filters and column widths are kept in the application settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Data;
using System.Threading;
using UccAPI;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Threading.Tasks;
using DevExpress.XtraGrid.Views.Base;

namespace UcClient
{
    /// <summary>
    /// The constructor builds the control, and the Load handler makes it live. Until
    /// WidgetCallList_Load sets m_initialized, LoadCallListAsync does nothing, so the filter
    /// controls can be filled and their saved values restored without any server request.
    /// </summary>
    public class WidgetCallList : DevExpress.XtraEditors.XtraUserControl, InterfaceWidget
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly UccServerConnection m_serverConnection;
        private readonly DevExpress.XtraBars.BarManager m_barManager;
        /// <summary>
        /// Rows shown by the grid. The list is handed to virtualServerModeSource as its inner list,
        /// so a change here is a change to what the grid shows. It is also the lock object for
        /// every edit of itself and of m_cdrIds.
        /// </summary>
        private SortableBindingList<UccCallListEntry> m_cdrs = new SortableBindingList<UccCallListEntry>();
        /// <summary>
        /// IDs of the entries in m_cdrs, kept in step with it. Every add and insert checks this set
        /// first, so an entry whose Id is already here is never listed a second time.
        /// </summary>
        private System.Collections.Generic.HashSet<string> m_cdrIds = new System.Collections.Generic.HashSet<string>();
        /// <summary>
        /// Hover tracking for the icon columns. The curr pair is the cell under the pointer now and
        /// the prev pair is the cell hovered last; -1 or null means none. CustomDrawCell reads the
        /// curr pair to choose a mouse-over icon, and the prev pair tells which cell to repaint
        /// once the pointer has moved on.
        /// </summary>
        private int m_prevRowHandle = -1;
        private int m_currRowHandle = -1;
        /// <summary>
        /// Sort of the loaded pages, cached by GetCallListFilterOptions. HandleNewCallListEntry
        /// puts a pushed entry at the top only when both flags are true, which means newest first
        /// by start time.
        /// </summary>
        private bool m_cdrsSortedByTimestamp;
        private bool m_cdrsSortedDescending;
        /// <summary>
        /// True once MoreRows received a page of fewer than 30 rows for the current query;
        /// ConfigurationChanged clears it. While it is false and the list isn't newest first,
        /// pushed new entries are not appended.
        /// </summary>
        private bool m_cdrsLoadedAllAvailableForCurrentFilter;

        private readonly FormMain m_mainForm;
        /// <summary>
        /// Maps each item index of comboBoxCalltype to its group filter: "" for own and group
        /// calls, "NON_GROUP" for own calls only, otherwise a group ID. UpdateGroupFilter rebuilds
        /// it, and both the server query and the local check for pushed entries read it by the
        /// combo's selected index.
        /// </summary>
        private readonly Dictionary<int, string> m_viewGroupFilter;
        /// <summary>
        /// Group filter read from settings in WidgetCallList_Load. UpdateGroupFilter selects its
        /// combo item once, if some item still carries that filter.
        /// </summary>
        private string m_groupFilterDefault = string.Empty;

        /// <summary>
        /// Absolute indexes of the icon columns. They must match the order of Columns.AddRange in
        /// InitializeComponent (direction 0, comment 7, place call 9), because drawing, clicking
        /// and hover tracking compare AbsoluteIndex against them.
        /// </summary>
        private const int m_columnIndexDirection = 0;
        private const int _columnIndexComment = 7;
        private const int m_columnIndexMakeCall = 9;

        /// <summary>
        /// Column halves of the hover pairs. A cell counts as hovered only when both the column and
        /// the row handle match.
        /// </summary>
        private GridColumn m_prevColumn;
        private GridColumn m_currColumn;

        /// <summary>
        /// Set at the end of restoring the saved tab and timespan in WidgetCallList_Load. Until
        /// then the selection-changed handlers don't write to settings, so change events raised by
        /// the restore itself store nothing.
        /// </summary>
        private bool m_appliedLastSelection=false;
        /// <summary>
        /// Time of the last call placed from the list. PlaceCallToRowEntry drops any request that
        /// comes within one second of it.
        /// </summary>
        private DateTime m_lastTimestampPlaceCallToRowEntry = DateTime.Now;
        /// <summary>
        /// Makes UpdateGroupFilter pick the saved default group only the first time it finds it
        /// after each Load. Later rebuilds keep the user's current choice, matched by caption.
        /// </summary>
        private bool m_groupFilterDefaultApplied = false;
        /// <summary>
        /// Set at the end of WidgetCallList_Load; LoadCallListAsync returns at once while it is
        /// false.
        /// </summary>
        private bool m_initialized = false;
        /// <summary>
        /// True while UpdateGroupFilter rebuilds the combo, so
        /// comboBoxCalltype_SelectedIndexChanged doesn't reload for each intermediate selection.
        /// </summary>
        private bool m_updatingGroupFilter = false;
        /// <summary>
        /// Icons are rendered once per widget at the up-scaled 16x16 size. The voicemail,
        /// place-call and comment icons each come in a normal and a mouse-over variant that differ
        /// only in fill colour.
        /// </summary>
        private readonly Bitmap m_voicemailIcon = UccSkinManager.RenderSvg("CallLists", "icon_playvm.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorMouseOver, false);
        private readonly Bitmap m_voicemailIconMouseOver = UccSkinManager.RenderSvg("CallLists", "icon_playvm.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorSelected, false);
        private readonly Bitmap m_placeCallIcon = UccSkinManager.RenderSvg("Common", "icon_call.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorMouseOver, false);
        private readonly Bitmap m_placeCallIconMouseOver = UccSkinManager.RenderSvg("Common", "icon_call.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorSelected, false);

        private readonly Bitmap _commentIcon = UccSkinManager.RenderSvg("CallLists", "icon_comment.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorMouseOver, false);
        private readonly Bitmap _commentIconMouseOver = UccSkinManager.RenderSvg("CallLists", "icon_comment.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorSelected, false);
        /// <summary>
        /// Drawn for any row that has a comment, hovered or not.
        /// </summary>
        private readonly Bitmap _commentExistIcon = UccSkinManager.RenderSvg("CallLists", "icon_comment_exist.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorSelected, false);

        /// <summary>
        /// Direction icons have no mouse-over variant. CustomDrawCell picks one from the call
        /// direction and whether the call was answered.
        /// </summary>
        private readonly Bitmap m_incomingIcon = UccSkinManager.RenderSvg("CallLists", "icon_call_incoming.svg", UccSkinManager.UpScaleSize(16, 16, true), false);
        private readonly Bitmap m_incomingMissedIcon = UccSkinManager.RenderSvg("CallLists", "icon_call_incoming_missed.svg", UccSkinManager.UpScaleSize(16, 16, true), false);
        private readonly Bitmap m_outgoingIcon = UccSkinManager.RenderSvg("CallLists", "icon_call_outgoing.svg", UccSkinManager.UpScaleSize(16, 16, true), false);
        private readonly Bitmap m_outgoingMissedIcon = UccSkinManager.RenderSvg("CallLists", "icon_call_outgoing_missed.svg", UccSkinManager.UpScaleSize(16, 16, true), false);

        /// <summary>
        /// Initial skin formats. ApplySkin reads all of them again, so these values are replaced
        /// when Load calls it.
        /// </summary>
        private UccSkinFormat m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
        private UccSkinFormat m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
        private UccSkinFormat m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
        private UccSkinFormat m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
        private UccSkinFormat m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
        private UccSkinFormat m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");

        /// <summary>
        /// Wires the control together. It creates the designer components, fills the tab pages and
        /// the timespan combo, hooks virtualServerModeSource's paging events, and binds each column
        /// to a UccCallListEntry property. No data is requested here; the first load comes from
        /// WidgetCallList_Load.
        /// </summary>
        public WidgetCallList(UccServerConnection serverConnection, DevExpress.XtraBars.BarManager barManager, FormMain mainForm)
        {
            this.m_serverConnection = serverConnection;
            this.m_barManager = barManager;
            this.m_mainForm = mainForm;
            this.m_viewGroupFilter = new Dictionary<int, string>();

            InitializeComponent();

            visualWavePlayer1.ServerConnection = m_serverConnection;

            // Tab pages and timespan items must exist before Load restores their saved indexes.
            // Their order matches the index switches in GetCallListFilterOptions and
            // DoesEntryMatchSelectedViewFilters.
            UpdateTabPages();
            UpdateTimespanFilter();

            // The row type gives the source the properties that the FieldName values below refer
            // to.
            virtualServerModeSource.RowType = typeof(UccCallListEntry);
            virtualServerModeSource.AcquireInnerList += VirtualServerModeSource_AcquireInnerList;
            virtualServerModeSource.CanPerformColumnServerAction += VirtualServerModeSource_CanPerformColumnServerAction;
            virtualServerModeSource.ConfigurationChanged += VirtualServerModeSource_ConfigurationChanged;
            virtualServerModeSource.MoreRows += VirtualServerModeSource_MoreRows;

            // Some FieldName strings (PhoneNumber, Name, GroupName, Timestamp, FormattedDuration)
            // are also the sort property names that GetCallListFilterOptions switches on. Renaming
            // one here needs the same change there.
            this.columnDirection.FieldName = "CallDirection";
            this.columnDirection.Caption = " ";
            this.columnName.FieldName = "Name";
            this.columnName.Caption = UccUtils.GetString("ColumnCdrName");
            this.columnNumber.FieldName = "PhoneNumber";
            this.columnNumber.Caption = UccUtils.GetString("ColumnCdrPhoneNumber");
            this.columnCalledGroup.FieldName = "GroupName";
            this.columnCalledGroup.Caption = UccUtils.GetString("ColumnCdrCalledGroup");
            this.columnDateTime.FieldName = "Timestamp";
            this.columnDateTime.Caption = UccUtils.GetString("ColumnCdrTimestamp");
            this.columnDuration.FieldName = "FormattedDuration";
            this.columnDuration.Caption = UccUtils.GetString("ColumnCdrDuration");
            this.columnAnsweredBy.FieldName = "AnsweredBy";
            this.columnAnsweredBy.Caption = UccUtils.GetString("ColumnCdrAnsweredBy");
            //Comment
            this.columnComment.FieldName = "Comment";
            this.columnComment.ToolTip = UccUtils.GetString("ColumnCommentTooltip");
            this.columnComment.Caption = " ";
            //CalledBack
            this.columnCalledBack.FieldName = "CalledBack";
            this.columnCalledBack.ToolTip = UccUtils.GetString("ColumnCalledBackTooltip");
            this.columnCalledBack.Caption = " ";
            //PlaceCall
            this.columnPlaceCall.FieldName = "PhoneNumber";
            this.columnPlaceCall.Caption = " ";

            // The grid reads its rows through the virtual source, not from m_cdrs directly.
            this.gridControlCallList.DataSource = virtualServerModeSource;

            this.gridViewCallList.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewCallList_RowCellClick);
            this.gridViewCallList.DoubleClick += new System.EventHandler(this.gridViewCallList_DoubleClick);
            this.gridViewCallList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridViewCallList_KeyUp);
            this.gridViewCallList.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewCallList_CustomDrawCell);
            this.gridViewCallList.MouseMove += new MouseEventHandler(this.gridViewCallList_MouseMove);
            this.gridViewCallList.MouseLeave += new EventHandler(this.gridViewCallList_MouseLeave);
            this.gridViewCallList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewCallList_FocusedRowChanged);
            this.panelControlWidgetBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControlWidgetBackground_MouseDown);
            this.xtraTabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtraTabControl_MouseDown);
            this.gridViewCallList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewCallList_MouseDown);

            // Two tooltip hooks work together. GetActiveObjectInfo creates tooltips for comment,
            // called-back and date/time cells, and BeforeShow sets the text for comment and
            // direction cells.
            this.defaultToolTipController.DefaultController.BeforeShow += DefaultController_BeforeShow;
            this.defaultToolTipController.DefaultController.GetActiveObjectInfo += defaultToolTipController_GetActiveObjectInfo;
        }

        /// <summary>
        /// Any change in the parent's visibility clears the main form's missed-calls count, as the
        /// mouse-down handlers further down also do.
        /// </summary>
        protected override void OnParentVisibleChanged(EventArgs e)
        {
            m_mainForm.ResetMissedCallsCount();

            base.OnParentVisibleChanged(e);
        }
        /// <summary>
        /// Restores the saved selections and layout, then enables loading, and the order matters.
        /// m_appliedLastSelection turns true only after the restore, so restoring writes nothing
        /// back to settings. m_initialized turns true only after the columns, widths and default
        /// sort are set, so the restore's change events don't load yet; the one real load comes
        /// from InitializeCallList at the end.
        /// </summary>
        private void WidgetCallList_Load(object sender, EventArgs e)
        {
            // The applied flag is reset on each Load, so UpdateGroupFilter applies the saved group
            // once more.
            m_groupFilterDefault = UcClient.Properties.Settings.Default.CallListGroupFilter;
            m_groupFilterDefaultApplied = false;

            ApplySkin();

            // An exception from restoring a stored index is ignored, and the selection the control
            // already has stays.
            try
            {
                this.xtraTabControl.SelectedTabPageIndex = UcClient.Properties.Settings.Default.CallListTabIndex;
                this.comboBoxTimespan.SelectedIndex = UcClient.Properties.Settings.Default.CallListTimeFilterIndex;
            }
            catch (Exception) { }
            m_appliedLastSelection = true;

            // ForceInitialize completes the grid's setup now, so the widths and row height that
            // SetColumnWidths sets next replace the designer values before the first paint.
            gridControlCallList.ForceInitialize();
            SetColumnWidths();

            //Adjust placement of comboboxes and gridview
            AdjustGridControlDistanceToCombobox(comboBoxTimespan, gridControlCallList);

            // The default sort is newest first. GetCallListFilterOptions reads it from SortInfo,
            // and that is what makes pushed new calls go to the top of the list.
            this.columnDateTime.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;

            m_initialized = true;

            this.xtraTabControl.PaintStyleName = "MyCustomHiddenTabPages";

            InitializeCallList();
        }

        /// <summary>
        /// Keeps at least 4 pixels between the bottom of the combo and the top of the grid. It
        /// moves the grid down and shrinks it by the same amount, so the grid's bottom edge stays
        /// put. In the designer layout the combo ends at 44 + 20 = 64 and the grid starts at 71, a
        /// gap of 7, so nothing changes; a grid starting at 66 would move to 68 and lose 2 pixels
        /// of height.
        /// </summary>
        internal static void AdjustGridControlDistanceToCombobox(Control comboControl, Control gridControl)
        {
            const int MinDistance = 4;

            if (gridControl.Top - comboControl.Bottom < MinDistance)
            {
                int oldTop = gridControl.Top;
                gridControl.Top = comboControl.Bottom + MinDistance;
                int diff = gridControl.Top - oldTop;
                gridControl.Height -= diff;
            }
        }

        /// <summary>
        /// Clears the hover state and repaints the cell that was hovered, so it goes back to its
        /// normal icon. Returns at once when no icon cell is hovered. The prev pair only carries
        /// the cell to InvalidateRowCell and is cleared again afterwards.
        /// </summary>
        private void ResetMouseOver(object sender)
        {
            if (m_currColumn == null) return;
            if (m_currRowHandle == -1) return;

            m_prevColumn = m_currColumn;
            m_prevRowHandle = m_currRowHandle;
            m_currColumn = null;
            m_currRowHandle = -1;

            (sender as GridView)?.InvalidateRowCell(m_prevRowHandle, m_prevColumn);

            m_prevColumn = null;
            m_prevRowHandle = -1;
        }

        private void gridViewCallList_MouseLeave(object sender, EventArgs e)
        {
            ResetMouseOver(sender);
        }

        /// <summary>
        /// Tracks which icon cell is under the pointer. Only the direction, comment and place-call
        /// columns take hover; any other cell clears the curr pair. Each move repaints the newly
        /// hovered cell and the one from the previous move, then stores the current cell as
        /// previous for the next move. Leaving the cell area falls back to ResetMouseOver.
        /// </summary>
        private void gridViewCallList_MouseMove(object sender, MouseEventArgs e)
        {
            var view = sender as GridView;

            if (view == null)
                return;

            GridHitInfo info = view.CalcHitInfo(e.Location);
            if (info.HitTest == GridHitTest.RowCell)
            {
                if (info.Column.AbsoluteIndex == m_columnIndexDirection || info.Column.AbsoluteIndex == m_columnIndexMakeCall || info.Column.AbsoluteIndex == _columnIndexComment)
                {
                    m_currColumn = info.Column;
                    m_currRowHandle = info.RowHandle;
                    view.InvalidateRowCell(info.RowHandle, info.Column);
                }
                else
                {
                    m_currColumn = null;
                    m_currRowHandle = -1;
                }

                // Repaints the cell hovered on the previous move, so a cell the pointer just left
                // loses its hover icon.
                if (m_prevRowHandle != -1 && m_prevColumn != null)
                {
                    view.InvalidateRowCell(m_prevRowHandle, m_prevColumn);
                }
                m_prevColumn = m_currColumn;
                m_prevRowHandle = m_currRowHandle;
            }
            else
            {
                ResetMouseOver(sender);
            }
        }

        /// <summary>
        /// Paints the three icon columns by hand and leaves every other cell to DefaultDraw.
        /// e.Handled is set for every cell of the icon columns, so their text is never drawn. It is
        /// also set for a hovered cell, and only icon columns can be hovered, because MouseMove
        /// stores no other column.
        /// </summary>
        private void gridViewCallList_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
                bool showMouseOver = false;
                if (e.Column == m_currColumn && e.RowHandle == m_currRowHandle)
                {
                    showMouseOver = true;
                    e.Handled = true;
                }

                switch (e.Column.AbsoluteIndex)
                {
                    case m_columnIndexDirection:
                        // The cell value is the CallDirection property, while the call result and
                        // voicemail ID come from the row object. If the row can't be read, the
                        // defaults give a missed call with no voicemail.
                        UccCdrCallDirection direction = (UccCdrCallDirection)e.CellValue;
                        UccCdrCallResult callResult = UccCdrCallResult.CdrMissed;
                        string voicemailId = string.Empty;
                        {
                            UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(e.RowHandle) as UccCallListEntry;
                            if (callListEntry != null)
                            {
                                callResult = callListEntry.CallResult;
                                voicemailId = callListEntry.VoicemailId;
                            }

                            System.Drawing.Bitmap icon = null;

                            // Voicemail wins over direction. A row with a VoicemailId shows the
                            // play icon whatever its direction, and only that icon in this column
                            // has a hover variant.
                            if (!string.IsNullOrEmpty(voicemailId))
                                icon = showMouseOver ? m_voicemailIconMouseOver : m_voicemailIcon;
                            else if (direction == UccCdrCallDirection.CdrOutbound)
                                icon = callResult == UccCdrCallResult.CdrAnswered ? m_outgoingIcon : m_outgoingMissedIcon;
                            else
                                icon = callResult == UccCdrCallResult.CdrAnswered ? m_incomingIcon : m_incomingMissedIcon;

                            // Centres the icon in the cell. For a cell at X 100 with width 30 and
                            // a 16-pixel icon, X is 100 + (30 - 16) / 2 = 107; the same sum gives
                            // Y.
                            Point origin = new Point(e.Bounds.X + (e.Bounds.Width - icon.Width) / 2,
                                                     e.Bounds.Y + (e.Bounds.Height - icon.Height) / 2);
                            e.Graphics.DrawImage(icon, origin);
                            e.Handled = true;
                        }
                        break;
                    case _columnIndexComment:
                        {
                            // A null or empty comment shows the add-comment icon, which has a
                            // hover variant. An existing comment shows the filled icon, which has
                            // none.
                            if (string.IsNullOrEmpty(e.CellValue as string))   //empty
                            {
                                Point origin = new Point(e.Bounds.X + (e.Bounds.Width - _commentIcon.Width) / 2,
                                        e.Bounds.Y + (e.Bounds.Height - _commentIcon.Height) / 2);
                                e.Graphics.DrawImage(showMouseOver ? _commentIconMouseOver : _commentIcon, origin);
                            }
                            else
                            {
                                Point origin = new Point(e.Bounds.X + (e.Bounds.Width - _commentExistIcon.Width) / 2,
                                        e.Bounds.Y + (e.Bounds.Height - _commentExistIcon.Height) / 2);
                                e.Graphics.DrawImage(_commentExistIcon, origin);
                            }
                            e.Handled = true;
                        }
                        break;
                    case m_columnIndexMakeCall:
                        {
                            // Rows without a phone number get no icon. e.Handled is still set, so
                            // the cell stays blank instead of showing the number as text.
                            if (!string.IsNullOrEmpty(e.CellValue as string))
                            {
                                Point origin = new Point(e.Bounds.X + (e.Bounds.Width - m_placeCallIcon.Width) / 2,
                                        e.Bounds.Y + (e.Bounds.Height - m_placeCallIcon.Height) / 2);
                                e.Graphics.DrawImage(showMouseOver ? m_placeCallIconMouseOver : m_placeCallIcon, origin);
                            }

                            e.Handled = true;
                        }

                        break;
                }

                // Exceptions during drawing are caught and dropped below, so painting goes on for
                // the other cells.
                if (e.Handled)
                    return;

                e.DefaultDraw();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Delete with no modifier removes all selected rows; Delete pressed together with Shift,
        /// Ctrl or Alt does nothing here.
        /// </summary>
        private void gridViewCallList_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode != System.Windows.Forms.Keys.Delete || e.Modifiers != 0)
                return;

            DeleteSelectedRows();
        }

        /// <summary>
        /// Removes the selected entries from the local list first, so they disappear without
        /// waiting for the server, then passes their IDs to
        /// m_serverConnection.DeleteCallListEntries. Handles that don't resolve to a
        /// UccCallListEntry are skipped. If a deletion event for these IDs arrives later,
        /// RemoveFromInnerList finds them gone from m_cdrIds and skips them.
        /// </summary>
        private void DeleteSelectedRows()
        {
            int[] selRows = this.gridViewCallList.GetSelectedRows();

            // Collect all entries and entry IDs of selected list entries
            List<string> callListEntryIDs = new List<string>();
            List<UccCallListEntry> callListEntries = new List<UccCallListEntry>();

            foreach (int selRowHandle in selRows)
            {
                UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(selRowHandle) as UccCallListEntry;
                if (callListEntry != null)
                {
                    callListEntryIDs.Add(callListEntry.Id);
                    callListEntries.Add(callListEntry);
                }
            }

            // Remove entries from data source
            RemoveFromInnerList(callListEntries);

            // Delete selected list entries
            m_serverConnection.DeleteCallListEntries(callListEntryIDs);
        }

        /// <summary>
        /// Handles left double clicks only. A double click on the place-call column is ignored,
        /// because its single clicks already reach PlaceCallToRowEntry through RowCellClick. The
        /// pointer position is read from Control.MousePosition, since the handler receives plain
        /// EventArgs.
        /// </summary>
        private void gridViewCallList_DoubleClick(object sender, EventArgs e)
        {
            if (e is MouseEventArgs me && me.Button != MouseButtons.Left) return;
            var view = (GridView)sender;
            if (view.FocusedColumn.AbsoluteIndex == m_columnIndexMakeCall)
                return;

            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            DoRowDoubleClick(view, pt);
        }

        /// <summary>
        /// A double click on a row plays its voicemail if it has one; otherwise it calls the row's
        /// number with an empty phone ID. Double clicks outside rows, such as on headers or empty
        /// space, are ignored.
        /// </summary>
        private void DoRowDoubleClick(GridView view, Point mousePosition)
        {
            GridHitInfo hitInfo = view.CalcHitInfo(mousePosition);
            if (!hitInfo.InRow && !hitInfo.InRowCell)
                return;

            UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(hitInfo.RowHandle) as UccCallListEntry;
            if (callListEntry == null)
                return;

            if (!string.IsNullOrEmpty(callListEntry.VoicemailId))
            {
                PlayVoicemailForRowEntry(hitInfo.RowHandle);
                return;
            }

            PlaceCallToRowEntry(hitInfo.RowHandle, "");
        }

        /// <summary>
        /// Single left clicks on icon columns act at once. The comment column opens the comment
        /// dialog, the place-call column places a call, and the direction column plays voicemail,
        /// which returns without effect for rows that have none. Clicks on other columns only
        /// select the row.
        /// </summary>
        private void gridViewCallList_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (!(sender is GridView))
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
                return;

            switch (e.Column.AbsoluteIndex)
            {
                case _columnIndexComment:
                    ShowCommentDialog(e.RowHandle);
                    break;
                case m_columnIndexMakeCall:
                    PlaceCallToRowEntry(e.RowHandle, "");
                    break;
                case m_columnIndexDirection:
                    PlayVoicemailForRowEntry(e.RowHandle);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Places a call to the row's PhoneNumber through the server connection, marked with the
        /// call-list source. Negative handles and rows that aren't entries are ignored. A request
        /// within one second of the last accepted one is dropped without moving the timestamp: a
        /// call at 0.0 s goes out, one at 0.8 s is dropped, and one at 1.2 s goes out.
        /// </summary>
        private void PlaceCallToRowEntry(int rowHandle, string phoneId)
        {
            if (rowHandle < 0)
                return;

            UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(rowHandle) as UccCallListEntry;
            if (callListEntry == null)
            {
                return;
            }

            if ((DateTime.Now - m_lastTimestampPlaceCallToRowEntry).TotalSeconds <= 1.0)
                return;
            m_lastTimestampPlaceCallToRowEntry = DateTime.Now;

            m_logger.Info("Place call to: {0}", callListEntry.PhoneNumber);
            this.m_serverConnection.PlaceCallWithPhoneEx(callListEntry.PhoneNumber, phoneId, UccPhoneNumberSource.IsUciCallList, true);
        }

        /// <summary>
        /// Plays a row's voicemail in the embedded wave player, but only when voicemail is allowed
        /// and the row has a VoicemailId. The file type and entry ID are set before Play. The entry
        /// is then moved to the voicemail inbox folder through the server connection.
        /// </summary>
        private void PlayVoicemailForRowEntry(int rowHandle)
        {
            if (!this.m_serverConnection.IsVoicemailAllowed)
                return;

            if (rowHandle < 0)
                return;

            UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(rowHandle) as UccCallListEntry;
            string voicemailId = callListEntry?.VoicemailId;

            if (string.IsNullOrEmpty(voicemailId))
            {
                return;
            }

            this.visualWavePlayer1.CurrentFileType = UccRecordingFileType.VoicemailFile;
            this.visualWavePlayer1.CurrentEntryId = voicemailId;
            this.visualWavePlayer1.Play();

            this.m_serverConnection.MoveVoicemailListEntry(voicemailId, UccVoicemailFolder.VoicemailInbox);
        }

        /// <summary>
        /// Icon columns get a fixed up-scaled width of 30, with min, max and width all equal, so
        /// users can't resize them. Text columns take the widths stored by GetColumnWidths; 0 means
        /// nothing is stored yet, and the designer width stays.
        /// </summary>
        internal void SetColumnWidths()
        {
            this.gridViewCallList.RowHeight = UccSkinManager.UpScale(23, true);
            //direction
            columnDirection.MaxWidth = columnDirection.MinWidth = columnDirection.Width = UccSkinManager.UpScale(30, true);
            //comment
            columnComment.MaxWidth = columnComment.MinWidth = columnComment.Width = UccSkinManager.UpScale(30, true);
            //calledback
            columnCalledBack.MaxWidth = columnCalledBack.MinWidth = columnCalledBack.Width = UccSkinManager.UpScale(30, true);
            //placecall
            columnPlaceCall.MaxWidth = columnPlaceCall.MinWidth = columnPlaceCall.Width = UccSkinManager.UpScale(30, true);

            if (UcClient.Properties.Settings.Default.ColumnWidthCallerListName != 0)
            {
                this.columnName.Width = UcClient.Properties.Settings.Default.ColumnWidthCallerListName;
            }
            if (UcClient.Properties.Settings.Default.ColumnWidthCallerListNumber != 0)
            {
                this.columnNumber.Width = UcClient.Properties.Settings.Default.ColumnWidthCallerListNumber;
            }
            if (UcClient.Properties.Settings.Default.ColumnWidthCallerListCalledGroup != 0)
            {
                this.columnCalledGroup.Width = UcClient.Properties.Settings.Default.ColumnWidthCallerListCalledGroup;
            }
            if (UcClient.Properties.Settings.Default.ColumnWidthCallerListDateTime != 0)
            {
                this.columnDateTime.Width = UcClient.Properties.Settings.Default.ColumnWidthCallerListDateTime;
            }
            if (UcClient.Properties.Settings.Default.ColumnWidthCallerListDuration != 0)
            {
                this.columnDuration.Width = UcClient.Properties.Settings.Default.ColumnWidthCallerListDuration;
            }
            if (UcClient.Properties.Settings.Default.ColumnWidthCallerListAnsweredBy != 0)
            {
                this.columnAnsweredBy.Width = UcClient.Properties.Settings.Default.ColumnWidthCallerListAnsweredBy;
            }
        }

        /// <summary>
        /// Counterpart of SetColumnWidths: copies the current text-column widths into the settings
        /// object. It doesn't call Save itself.
        /// </summary>
        internal void GetColumnWidths()
        {
            UcClient.Properties.Settings.Default.ColumnWidthCallerListName = this.columnName.Width;
            UcClient.Properties.Settings.Default.ColumnWidthCallerListNumber = this.columnNumber.Width;
            UcClient.Properties.Settings.Default.ColumnWidthCallerListCalledGroup = this.columnCalledGroup.Width;
            UcClient.Properties.Settings.Default.ColumnWidthCallerListDateTime = this.columnDateTime.Width;
            UcClient.Properties.Settings.Default.ColumnWidthCallerListDuration = this.columnDuration.Width;
            UcClient.Properties.Settings.Default.ColumnWidthCallerListAnsweredBy = this.columnAnsweredBy.Width;
        }

        /// <summary>
        /// Applies a call-list change sent by the server. The event's new entry, updated entry and
        /// deleted IDs are checked in that order, and only the first one present is handled. A
        /// change event carrying none of them, or one that doesn't cast to UccCdrListChangedEvent,
        /// reloads the list. Playback state events are passed on to the wave player.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            UccEventType eventType = uccEvent.EventType;

            switch (eventType)
            {
                case UccEventType.UccCdrListChangedEvent:
                    UccCdrListChangedEvent cdrListChangedEvent = uccEvent as UccCdrListChangedEvent;
                    UccCallListEntry newCallListEntry = cdrListChangedEvent?.NewEntry;
                    UccCallListEntry updatedCallListEntry = cdrListChangedEvent?.UpdatedEntry;

                    if (newCallListEntry != null)
                    {
                        HandleNewCallListEntry(newCallListEntry);
                        break;
                    }

                    if (updatedCallListEntry != null)
                    {
                        HandleUpdatedCallListEntry(updatedCallListEntry);
                        break;
                    }

                    var deletedEntryIDs = cdrListChangedEvent?.DeletedEntryIds;
                    if (deletedEntryIDs != null && deletedEntryIDs.Count > 0)
                    {
                        RemoveFromInnerList(deletedEntryIDs);
                        break;
                    }

                    // A change that can't be applied entry by entry reloads the list from the
                    // server.
                    LoadCallListAsync();

                    break;
                case UccEventType.UccWavePlaybackStateEvent:
                    this.visualWavePlayer1.OnUccEvent(uccEvent);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds a pushed entry only if it passes the current tab and group filters; the timespan
        /// isn't checked. The name is resolved before the lock is taken, and inside the lock an
        /// entry whose Id is already listed is dropped. When the list is newest first by start
        /// time, the entry goes to the top. In any other order it is appended only once every page
        /// for the query has been loaded; otherwise it is left out.
        /// </summary>
        private void HandleNewCallListEntry(UccCallListEntry newCallListEntry)
        {
            if (!DoesEntryMatchSelectedViewFilters(newCallListEntry))
                return;

            ResolveName(newCallListEntry);

            lock (m_cdrs)
            {
                foreach (var cdr in m_cdrs)
                {
                    if (cdr.Id == newCallListEntry.Id)
                    {
                        return;
                    }
                }

                if (m_cdrsSortedByTimestamp && m_cdrsSortedDescending)
                {
                    InsertIntoInnerList(0, newCallListEntry);
                }
                else
                {
                    if (m_cdrsLoadedAllAvailableForCurrentFilter)
                        AddToInnerList(newCallListEntry);
                    else
                        return;
                }

                // The entry was added outside the virtual source's fetch path, so the grid is made
                // to redraw.
                DirtyGridViewRefresh();
            }
        }

        /// <summary>
        /// Copies a pushed update into every listed entry with the same Id by calling Update.
        /// Entries that aren't listed are ignored. An update whose new state fails the view filters
        /// is ignored too, so that row keeps its old values until the next reload.
        /// </summary>
        private void HandleUpdatedCallListEntry(UccCallListEntry updatedCallListEntry)
        {
            if (!DoesEntryMatchSelectedViewFilters(updatedCallListEntry))
                return;

            this.ResolveName(updatedCallListEntry);

            lock (m_cdrs)
            {
                foreach (var cdr in m_cdrs)
                {
                    if (cdr.Id != updatedCallListEntry.Id)
                        continue;

                    cdr.Update(updatedCallListEntry);
                }
                this.DirtyGridViewRefresh();
            }
        }

        /// <summary>
        /// Fills in Name from the contact resolver when the name is empty or the placeholder "---",
        /// the number is set and a resolver is ready. If the lookup fails, the name stays as it
        /// was. MoreRows applies the same rule inline to fetched pages.
        /// </summary>
        private void ResolveName(UccCallListEntry callListEntry)
        {
            if (string.IsNullOrEmpty(callListEntry.Name) || callListEntry.Name == "---")
            {
                if (!string.IsNullOrEmpty(callListEntry.PhoneNumber) && m_serverConnection.ContactResolver.HasReadyResolvers())
                {
                    string resolvedName;
                    UccResolvedContact resolvedContact = null;
                    if (m_serverConnection.ContactResolver.ResolveNumberToName(callListEntry.PhoneNumber, out resolvedName, out resolvedContact))
                    {
                        callListEntry.Name = resolvedName;
                    }
                }
            }
        }

        /// <summary>
        /// Changing a layout value and setting it straight back makes the grid redraw. This is
        /// needed after m_cdrs has been edited directly.
        /// </summary>
        private void DirtyGridViewRefresh()
        {
            // Trick GridView to refresh the GridView
            int panelHeight = this.gridViewCallList.ColumnPanelRowHeight;
            this.gridViewCallList.ColumnPanelRowHeight = panelHeight + 1;
            this.gridViewCallList.ColumnPanelRowHeight = panelHeight;
        }

        /// <summary>
        /// Local copy of the server-side filter that GetCallListFilterOptions builds, used for
        /// entries the server pushes. Tab 0 is all calls, 1 inbound, 2 outbound, 3 inbound missed
        /// and 4 inbound answered, combined with the group filter from comboBoxCalltype. Both
        /// switches must stay in step, or pushed entries would appear in tabs whose loaded rows
        /// exclude them.
        /// </summary>
        private bool DoesEntryMatchSelectedViewFilters(UccCallListEntry callListEntry)
        {
            int groupIndex = this.comboBoxCalltype.SelectedIndex;
            string groupFilter;
            // An index with no mapping leaves groupFilter null, which matches every group.
            this.m_viewGroupFilter.TryGetValue(groupIndex, out groupFilter);

            UccCdrCallDirection callDirectionToMatch = UccCdrCallDirection.CdrDirectionBoth;
            UccCdrCallResult callResultToMatch = UccCdrCallResult.CdrResultBoth;

            switch (this.xtraTabControl.SelectedTabPageIndex)
            {
                case 0:
                default:
                    callDirectionToMatch = UccCdrCallDirection.CdrDirectionBoth;
                    callResultToMatch = UccCdrCallResult.CdrResultBoth;
                    break;
                case 1:
                    callDirectionToMatch = UccCdrCallDirection.CdrInbound;
                    callResultToMatch = UccCdrCallResult.CdrResultBoth;
                    break;
                case 2:
                    callDirectionToMatch = UccCdrCallDirection.CdrOutbound;
                    callResultToMatch = UccCdrCallResult.CdrResultBoth;
                    break;
                case 3:
                    callDirectionToMatch = UccCdrCallDirection.CdrInbound;
                    callResultToMatch = UccCdrCallResult.CdrMissed;
                    break;
                case 4:
                    callDirectionToMatch = UccCdrCallDirection.CdrInbound;
                    callResultToMatch = UccCdrCallResult.CdrAnswered;
                    break;
            }

            bool matches = true;

            // Only a concrete direction or result is compared; the Both values skip the
            // comparison.
            switch(callDirectionToMatch)
            {
                case UccCdrCallDirection.CdrInbound:
                case UccCdrCallDirection.CdrOutbound:
                    matches &= (callListEntry.CallDirection == callDirectionToMatch);
                    break;
            }
            if (!matches)
                return false;

            switch (callResultToMatch)
            {
                case UccCdrCallResult.CdrAnswered:
                case UccCdrCallResult.CdrMissed:
                    matches &= (callListEntry.CallResult == callResultToMatch);
                    break;
            }
            if (!matches)
                return false;

            // An empty group filter matches everything. "NON_GROUP" rejects group calls, and any
            // other value must equal the entry's GroupId. For example, with filter "NON_GROUP" an
            // entry with IsGroupCall true returns false.
            if (!string.IsNullOrEmpty(groupFilter))
            {
                if (groupFilter == "NON_GROUP")
                {
                    if (callListEntry.IsGroupCall)
                        return false;
                }
                else if (callListEntry.GroupId != groupFilter)
                {
                    return false;
                }
            }

            return matches;
        }

        /// <summary>
        /// Empties the local rows and IDs at once, then asks for a reload. Before Load the reload
        /// is skipped; while a pop-up menu is open it is postponed until the menu closes.
        /// </summary>
        internal void ClearDisplayedCallList()
        {
            ClearInnerList();
            LoadCallListAsync();
        }

        /// <summary>
        /// Gives the virtual source m_cdrs as its row list, plus the callbacks it uses to append a
        /// fetched page or replace all rows. Fetched rows therefore pass through the ID-tracking
        /// helpers below.
        /// </summary>
        private void VirtualServerModeSource_AcquireInnerList(object sender, DevExpress.Data.VirtualServerModeAcquireInnerListEventArgs eventArgs)
        {
            eventArgs.InnerList = this.m_cdrs;
            eventArgs.AddMoreRowsFunc = AddMoreRowsFunc;
            eventArgs.ClearAndAddRowsFunc = ClearAndAddMoreRowsFunc;
        }

        /// <summary>
        /// Clears and refills under one lock, so no other edit sees the empty list in between.
        /// ClearInnerList and AddMoreRowsFunc lock again on the same thread, which C# lock allows.
        /// </summary>
        private IList ClearAndAddMoreRowsFunc(IList list, IEnumerable newEntries)
        {
            lock (this.m_cdrs)
            {
                ClearInnerList();
                return AddMoreRowsFunc(list, newEntries);
            }
        }

        /// <summary>
        /// Appends a fetched page and skips entries whose Id is already listed, such as one pushed
        /// by the server before its page arrived. Returns m_cdrs itself as the resulting list.
        /// </summary>
        private IList AddMoreRowsFunc(IList list, IEnumerable newEntries)
        {
            lock (this.m_cdrs)
            {
                foreach (var obj in newEntries)
                {
                    var callListEntry = obj as UccCallListEntry;
                    AddToInnerList(callListEntry);
                }

                return this.m_cdrs;
            }
        }

        /// <summary>
        /// Removes the given entry objects by reference, and their IDs from the set.
        /// </summary>
        private void RemoveFromInnerList(List<UccCallListEntry> callListEntries)
        {
            lock (this.m_cdrs)
            {
                foreach (UccCallListEntry entry in callListEntries)
                {
                    this.m_cdrs.Remove(entry);
                    m_cdrIds.Remove(entry.Id);
                }
            }
        }

        /// <summary>
        /// Removes entries by ID for a server deletion event. IDs not in m_cdrIds are skipped
        /// without scanning the list. For a known ID, the first entry carrying it is removed and
        /// the scan stops at once, so the foreach doesn't go on over a changed list. When the list
        /// is empty afterwards, it is reloaded from the server.
        /// </summary>
        private void RemoveFromInnerList(List<string> deletedEntryIDs)
        {
            // Remove entries from data source
            lock (this.m_cdrs)
            {
                foreach (string deletedID in deletedEntryIDs)
                {
                    if (m_cdrIds.Contains(deletedID))
                    {
                        m_cdrIds.Remove(deletedID);

                        foreach (UccCallListEntry entry in this.m_cdrs)
                        {
                            if (entry.Id == deletedID)
                            {
                                this.m_cdrs.Remove(entry);
                                break;
                            }
                        }
                    }
                }

                if (this.m_cdrs.Count > 0)
                {
                    return;
                }
            }

            // The reload runs after the lock has been released.
            this.LoadCallListAsync();
        }

        /// <summary>
        /// Clears both collections together to keep them in step.
        /// </summary>
        private void ClearInnerList()
        {
            lock (this.m_cdrs)
            {
                this.m_cdrs.Clear();
                this.m_cdrIds.Clear();
            }
        }

        /// <summary>
        /// Appends unless the Id is already present; m_cdrs and m_cdrIds always change together
        /// here.
        /// </summary>
        private void AddToInnerList(UccCallListEntry callListEntry)
        {
            lock (this.m_cdrs)
            {
                if (this.m_cdrIds.Contains(callListEntry.Id))
                    return;

                this.m_cdrs.Add(callListEntry);
                this.m_cdrIds.Add(callListEntry.Id);
            }
        }

        /// <summary>
        /// Works like AddToInnerList but inserts at a position; HandleNewCallListEntry uses 0 for
        /// newest-first lists.
        /// </summary>
        private void InsertIntoInnerList(int pos, UccCallListEntry callListEntry)
        {
            lock (this.m_cdrs)
            {
                if (this.m_cdrIds.Contains(callListEntry.Id))
                    return;

                this.m_cdrs.Insert(pos, callListEntry);
                this.m_cdrIds.Add(callListEntry.Id);
            }
        }

        /// <summary>
        /// Lets sorting be done by the server, where GetCallListFilterOptions turns it into SortBy
        /// and OrderDirection. Every other column action is refused.
        /// </summary>
        private void VirtualServerModeSource_CanPerformColumnServerAction(object sender, DevExpress.Data.VirtualServerModeCanPerformColumnServerActionEventArgs eventArgs)
        {
            eventArgs.AllowAction = false;

            if (eventArgs.ActionType != DevExpress.Data.Helpers.ColumnServerActionType.Sort)
                return;

            eventArgs.AllowAction = true;
        }

        /// <summary>
        /// Builds fresh filter options from the current controls and sort and stores them in
        /// UserData, where the next MoreRows call finds them. The loaded-all flag is reset because
        /// the following pages belong to a new query.
        /// </summary>
        private void VirtualServerModeSource_ConfigurationChanged(object sender, DevExpress.Data.VirtualServerModeRowsEventArgs eventArgs)
        {
            eventArgs.UserData = GetCallListFilterOptions(eventArgs.ConfigurationInfo);
            m_cdrsLoadedAllAvailableForCurrentFilter = false;
        }

        /// <summary>
        /// Fetches the next page on a pool task, cancellable through the source's token. The
        /// options object carries StartOffset from page to page: it is advanced by the number of
        /// rows received and returned as the result's user data. For example, offset 0 returning 30
        /// rows gives offset 30 and more rows. A following call returning 12 rows gives offset 42,
        /// no more rows, and sets m_cdrsLoadedAllAvailableForCurrentFilter. A list whose size is a
        /// multiple of 30 needs one extra request that returns 0 rows.
        /// </summary>
        private void VirtualServerModeSource_MoreRows(object sender, DevExpress.Data.VirtualServerModeRowsEventArgs eventArgs)
        {
            eventArgs.RowsTask = Task.Factory.StartNew(() =>
            {
                CallListFilterOptions callListFilterOptions = eventArgs.UserData as CallListFilterOptions;
                // Without options there is no query to run, so the task returns an empty page and
                // no more rows.
                if (callListFilterOptions == null)
                    return new DevExpress.Data.VirtualServerModeRowsTaskResult(new List<UccCallListEntry>(), false, null);

                // Page size. A page this full is taken to mean that more rows may follow.
                int maxCallListEntries = 30;

                List<UccCallListEntry> callListEntries = this.m_serverConnection.GetCallList(
                    callListFilterOptions.Till,
                    callListFilterOptions.From,
                    callListFilterOptions.Direction,
                    callListFilterOptions.CallResult,
                    callListFilterOptions.GroupFilter,
                    callListFilterOptions.SortBy,
                    callListFilterOptions.OrderDirection,
                    callListFilterOptions.StartOffset,
                    maxCallListEntries);

                int callListEntriesCount = callListEntries.Count;

                // Names are resolved on the background task before the rows reach the grid, with
                // the same rules as ResolveName.
                foreach (UccCallListEntry callListEntry in callListEntries)
                {
                    if (string.IsNullOrEmpty(callListEntry.Name) || callListEntry.Name == "---")
                    {
                        if (!string.IsNullOrEmpty(callListEntry.PhoneNumber) && m_serverConnection.ContactResolver.HasReadyResolvers())
                        {
                            string resolvedName;
                            UccResolvedContact resolvedContact = null;
                            if (m_serverConnection.ContactResolver.ResolveNumberToName(callListEntry.PhoneNumber, out resolvedName, out resolvedContact))
                            {
                                callListEntry.Name = resolvedName;
                            }
                        }
                    }
                }

                callListFilterOptions.StartOffset += callListEntriesCount;

                bool moreRows = (callListEntriesCount >= maxCallListEntries);
                m_cdrsLoadedAllAvailableForCurrentFilter = !moreRows;

                return new DevExpress.Data.VirtualServerModeRowsTaskResult(callListEntries, moreRows, callListFilterOptions);

            }, eventArgs.CancellationToken);
        }

        /// <summary>
        /// Builds the server query for the current view: direction and result from the tab, the
        /// first sort column, the group combo and the timespan combo, starting at offset 0. It also
        /// caches whether the query is newest first by start time, which decides where
        /// HandleNewCallListEntry puts pushed entries.
        /// </summary>
        private CallListFilterOptions GetCallListFilterOptions(DevExpress.Data.VirtualServerModeConfigurationInfo configurationInfo)
        {
            CallListFilterOptions callListFilterOptions = new CallListFilterOptions();
            callListFilterOptions.SortBy = UccCallListEntryProperties.CdrStartTime;
            callListFilterOptions.OrderDirection = UccOrderDirection.OrderAscending;
            callListFilterOptions.Direction = UccCdrCallDirection.CdrDirectionBoth;
            callListFilterOptions.CallResult = UccCdrCallResult.CdrResultBoth;
            callListFilterOptions.StartOffset = 0;

            switch (this.xtraTabControl.SelectedTabPageIndex)
            {
                case 0:
                default:
                    callListFilterOptions.Direction = UccCdrCallDirection.CdrDirectionBoth;
                    callListFilterOptions.CallResult = UccCdrCallResult.CdrResultBoth;
                    break;
                case 1:
                    callListFilterOptions.Direction = UccCdrCallDirection.CdrInbound;
                    callListFilterOptions.CallResult = UccCdrCallResult.CdrResultBoth;
                    break;
                case 2:
                    callListFilterOptions.Direction = UccCdrCallDirection.CdrOutbound;
                    callListFilterOptions.CallResult = UccCdrCallResult.CdrResultBoth;
                    break;
                case 3:
                    callListFilterOptions.Direction = UccCdrCallDirection.CdrInbound;
                    callListFilterOptions.CallResult = UccCdrCallResult.CdrMissed;
                    break;
                case 4:
                    callListFilterOptions.Direction = UccCdrCallDirection.CdrInbound;
                    callListFilterOptions.CallResult = UccCdrCallResult.CdrAnswered;
                    break;
            }

            // Only the first sort column counts. Without sort info the query is by start time,
            // ascending.
            if (configurationInfo.SortInfo != null && configurationInfo.SortInfo.Length > 0)
            {
                if (configurationInfo.SortInfo[0].IsDesc)
                    callListFilterOptions.OrderDirection = UccOrderDirection.OrderDescending;

                switch (configurationInfo.SortInfo[0].SortPropertyName)
                {
                    // Sorting by phone number maps to the caller number on inbound tabs and the
                    // called number on the outbound tab. On the all-calls tab neither applies, and
                    // SortBy stays start time.
                    case "PhoneNumber":
                        switch (callListFilterOptions.Direction)
                        {
                            case UccCdrCallDirection.CdrInbound:
                                callListFilterOptions.SortBy = UccCallListEntryProperties.CdrCallerNumber;
                                break;
                            case UccCdrCallDirection.CdrOutbound:
                                callListFilterOptions.SortBy = UccCallListEntryProperties.CdrCalledNumber;
                                break;
                        }
                        break;
                    case "Name":
                        callListFilterOptions.SortBy = UccCallListEntryProperties.CdrCallDescription;
                        break;
                    case "GroupName":
                        callListFilterOptions.SortBy = UccCallListEntryProperties.CdrGroupId;
                        break;
                    case "Timestamp":
                        callListFilterOptions.SortBy = UccCallListEntryProperties.CdrStartTime;
                        break;
                    case "FormattedDuration":
                        callListFilterOptions.SortBy = UccCallListEntryProperties.CdrDuration;
                        break;
                }
            }

            // The cast relies on the combo items (Today, Last 7 days, Last 30 days, Older entries,
            // added by UpdateTimespanFilter) being in the enum's order.
            var timespanFilter = (UccCdrTimespanFilter)this.comboBoxTimespan.SelectedIndex;

            int groupIndex = this.comboBoxCalltype.SelectedIndex;
            string groupFilter;
            this.m_viewGroupFilter.TryGetValue(groupIndex, out groupFilter);

            callListFilterOptions.GroupFilter = groupFilter;


            // Day counts passed to UccUtils.GetStartAndEndDate: Today 1, Older entries 0, Last 30
            // days 30, and Last 7 days or anything else 7. The 30 set here is always replaced by
            // the switch.
            int numberOfDaysFromFilter = 30;
            switch (timespanFilter)
            {
                case UccCdrTimespanFilter.CdrToday:
                    numberOfDaysFromFilter = 1;
                    break;
                case UccCdrTimespanFilter.CdrOlderEntries:
                    numberOfDaysFromFilter = 0;
                    break;
                case UccCdrTimespanFilter.CdrLast30Days:
                    numberOfDaysFromFilter = 30;
                    break;
                case UccCdrTimespanFilter.CdrLast7Days:
                default:
                    numberOfDaysFromFilter = 7;
                    break;
            }
            UccUtils.GetStartAndEndDate(numberOfDaysFromFilter, out DateTime startDate, out DateTime endDate);
            callListFilterOptions.From = startDate;
            callListFilterOptions.Till = endDate;

            // Cache current sorting
            m_cdrsSortedByTimestamp = (callListFilterOptions.SortBy == UccCallListEntryProperties.CdrStartTime);
            m_cdrsSortedDescending = (callListFilterOptions.OrderDirection == UccOrderDirection.OrderDescending);

            return callListFilterOptions;
        }

        /// <summary>
        /// Requests a reload with RefreshDataSource, which makes the grid read
        /// virtualServerModeSource again, then updates the wave player for the focused row. Before
        /// Load finishes, nothing happens. While a context menu is open, the reload is only
        /// flagged, and PopUpMenu_CloseUp runs it when the menu closes, so the rows stay unchanged
        /// while the menu's items, which hold row handles and entries, are on screen.
        /// </summary>
        private void LoadCallListAsync()
        {
            if (!this.m_initialized)
                return;
            if (m_popUpMenuVisible)
            {
                m_logger.Trace("Delay load of list till pop up menu is closed");
                m_refreshListAfterPopUpMenuClose = true;
                return;
            }
            this.gridControlCallList.RefreshDataSource();
            UpdateWavePlayerButtons();
        }

        /// <summary>
        /// Does nothing until the main form reports a connection. The group combo is rebuilt first,
        /// because both the server query and the local filter read group filters by its index.
        /// </summary>
        internal void InitializeCallList()
        {
            if (!m_mainForm.UciConnected)
            {
                return;
            }

            UpdateGroupFilter();

            LoadCallListAsync();
        }

        /// <summary>
        /// Points the wave player at the focused row's voicemail when voicemail is allowed and
        /// exactly one row is selected. In every other case the player gets an empty entry ID and
        /// the monitoring file type.
        /// </summary>
        private void UpdateWavePlayerButtons()
        {
            UccRecordingFileType recordingType = UccRecordingFileType.MonitoringFile;
            string entryId = string.Empty;

            if (this.m_serverConnection.IsVoicemailAllowed && this.gridViewCallList.SelectedRowsCount == 1)
            {
                UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(this.gridViewCallList.FocusedRowHandle) as UccCallListEntry;
                if (callListEntry != null)
                {
                    entryId = callListEntry.VoicemailId;
                    if (!string.IsNullOrEmpty(entryId))
                        recordingType = UccRecordingFileType.VoicemailFile;
                }
            }

            this.visualWavePlayer1.CurrentEntryId = entryId;
            this.visualWavePlayer1.CurrentFileType = recordingType;
        }

        private void gridViewCallList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            UpdateWavePlayerButtons();
        }

        /// <summary>
        /// Mouse downs on the background, the tabs and the grid all clear the main form's
        /// missed-calls count.
        /// </summary>
        private void panelControlWidgetBackground_MouseDown(object sender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            m_mainForm.ResetMissedCallsCount();
        }

        private void xtraTabControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            m_mainForm.ResetMissedCallsCount();
        }

        private void gridViewCallList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            m_mainForm.ResetMissedCallsCount();
        }

        /// <summary>
        /// Rebuilds the group combo with two fixed items, own and group calls then own calls only,
        /// followed by one item per cached group setting, and records each item's filter in
        /// m_viewGroupFilter. The saved default is selected the first time it is found after Load;
        /// otherwise the item whose caption equals the previous selection is kept, or item 0. For
        /// example, a saved default of "NON_GROUP" selects index 1 once. If the saved group is no
        /// longer cached, defaultIndex stays -1 and the caption match decides.
        /// </summary>
        private void UpdateGroupFilter()
        {
            var comboxItems = this.comboBoxCalltype.Properties.Items;
            if (comboxItems == null)
                return;

            string curSelected = this.comboBoxCalltype.Text;

            int currentFilterIndex = 0;
            int defaultIndex = -1;

            // While this flag is set, the combo's SelectedIndexChanged doesn't reload;
            // InitializeCallList loads once after the rebuild.
            m_updatingGroupFilter = true;
            {
                m_viewGroupFilter.Clear();
                comboxItems.Clear();
                comboxItems.BeginUpdate();
                try
                {
                    string entryCaption = UccUtils.GetString("ComboBoxCdrOwnAndGroupCalls");
                    int entryIndex = comboxItems.Add(entryCaption);
                    m_viewGroupFilter[entryIndex] = "";
                    if (m_groupFilterDefault == "")
                        defaultIndex = entryIndex;
                    if (entryCaption == curSelected)
                        currentFilterIndex = entryIndex;

                    entryCaption = UccUtils.GetString("ComboBoxCdrOwnCalls");
                    entryIndex = comboxItems.Add(entryCaption);
                    m_viewGroupFilter[entryIndex] = "NON_GROUP";
                    if (m_groupFilterDefault == "NON_GROUP")
                        defaultIndex = entryIndex;
                    if (entryCaption == curSelected)
                        currentFilterIndex = entryIndex;

                    var cachedGroupSettings = this.m_serverConnection.GetCachedGroupSettings();
                    if (cachedGroupSettings != null)
                    {
                        foreach (var groupSetting in cachedGroupSettings)
                        {
                            entryCaption = groupSetting.Name;
                            entryIndex = comboxItems.Add(entryCaption);
                            m_viewGroupFilter[entryIndex] = groupSetting.GroupId;
                            if (m_groupFilterDefault == groupSetting.GroupId)
                                defaultIndex = entryIndex;
                            if (entryCaption == curSelected)
                                currentFilterIndex = entryIndex;
                        }
                    }
                }
                finally
                {
                    comboxItems.EndUpdate();
                }
                if (!m_groupFilterDefaultApplied && defaultIndex != -1)
                {
                    m_groupFilterDefaultApplied = true;
                    comboBoxCalltype.SelectedIndex = defaultIndex;
                }
                else
                    comboBoxCalltype.SelectedIndex = currentFilterIndex;
            }
            m_updatingGroupFilter = false;
        }

        /// <summary>
        /// Stores the chosen group filter once the Load restore is done. Then, unless the combo is
        /// being rebuilt, it reloads and moves focus to the grid. An index with no mapping stores
        /// null, because TryGetValue resets the out value.
        /// </summary>
        private void comboBoxCalltype_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_appliedLastSelection)
            {
                int index = comboBoxCalltype.SelectedIndex;
                string groupFilter = "";
                this.m_viewGroupFilter.TryGetValue(index, out groupFilter);
                UcClient.Properties.Settings.Default.CallListGroupFilter = groupFilter;
            }

            // Only load call list if we are not updating filter
            if (m_updatingGroupFilter == false)
            {
                LoadCallListAsync();
                this.gridControlCallList.Select();
            }
        }

        /// <summary>
        /// Items are added in the order that the UccCdrTimespanFilter cast in
        /// GetCallListFilterOptions expects. Last 7 days is preselected before Load may restore a
        /// saved index.
        /// </summary>
        private void UpdateTimespanFilter()
        {
            var comboxItems = this.comboBoxTimespan.Properties.Items;

            comboxItems.Clear();
            comboxItems.BeginUpdate();
            try
            {
                comboxItems.Add(UccUtils.GetString("ComboBoxTimeSpanToday"));
                comboxItems.Add(UccUtils.GetString("ComboBoxTimeSpanLast7Days"));
                comboxItems.Add(UccUtils.GetString("ComboBoxTimeSpanLast30Days"));
                comboxItems.Add(UccUtils.GetString("ComboBoxTimeSpanOlderEntries"));
            }
            finally
            {
                comboxItems.EndUpdate();
            }

            this.comboBoxTimespan.SelectedIndex = (int)UccCdrTimespanFilter.CdrLast7Days;
        }

        /// <summary>
        /// The tab order gives the indexes 0 to 4 used by the tab switches: all, inbound, outbound,
        /// missed, answered.
        /// </summary>
        private void UpdateTabPages()
        {
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("CdrDirectionAllCalls"));
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("CdrDirectionInboundCalls"));
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("CdrDirectionOutboundCalls"));
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("CdrDirectionMissedCalls"));
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("CdrDirectionAnweredCalls"));
        }

        public WidgetTypes WidgetType { get { return WidgetTypes.WidgetCallList; } }

        public void CalculateLayout()
        {
        }

        /// <summary>
        /// Reloads the table and tooltip formats and applies them to the combos, grid rows, header
        /// and tooltips. Called from Load; each call creates a new tooltip Font.
        /// </summary>
        public void ApplySkin()
        {
            this.m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            this.m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            this.m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
            this.m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
            this.m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
            this.m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");

            this.comboBoxCalltype.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);
            this.comboBoxTimespan.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);

            this.gridViewCallList.Appearance.Empty.BackColor = this.m_emptySpaceFormat.BackColor;
            this.gridViewCallList.Appearance.EvenRow.BackColor = this.m_evenRowFormat.BackColor;
            this.gridViewCallList.Appearance.OddRow.BackColor = this.m_oddRowFormat.BackColor;

            this.gridViewCallList.Appearance.FocusedRow.BackColor = this.m_selectedRowFormat.BackColor;
            this.gridViewCallList.Appearance.HideSelectionRow.BackColor = this.m_selectedRowFormat.BackColor;
            this.gridViewCallList.Appearance.SelectedRow.BackColor = this.m_selectedRowFormat.BackColor;

            this.gridViewCallList.Appearance.HeaderPanel.ForeColor = this.m_headerFormat.ForeColor;
            this.gridViewCallList.Appearance.EvenRow.ForeColor = this.m_evenRowFormat.ForeColor;
            this.gridViewCallList.Appearance.OddRow.ForeColor = this.m_oddRowFormat.ForeColor;

            this.gridViewCallList.Appearance.FocusedRow.ForeColor = this.m_selectedRowFormat.ForeColor;
            this.gridViewCallList.Appearance.HideSelectionRow.ForeColor = this.m_selectedRowFormat.ForeColor;
            this.gridViewCallList.Appearance.SelectedRow.ForeColor = this.m_selectedRowFormat.ForeColor;

            Font tooltipFont = new Font(this.m_formatTooltip.Font, this.m_formatTooltip.FontSize, this.m_formatTooltip.FontUnit);
            this.defaultToolTipController.DefaultController.ToolTipStyle = ToolTipStyle.WindowsXP;
            this.defaultToolTipController.DefaultController.Appearance.BackColor = this.m_formatTooltip.BackColor;
            this.defaultToolTipController.DefaultController.Appearance.ForeColor = this.m_formatTooltip.ForeColor;
            this.defaultToolTipController.DefaultController.Appearance.BorderColor = this.m_formatTooltip.BorderColor;
            this.defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            this.defaultToolTipController.DefaultController.Appearance.Font = tooltipFont;
            this.defaultToolTipController.DefaultController.AppearanceTitle.Font = tooltipFont;
            this.defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = this.m_formatTooltip.ForeColor;
        }

        /// <summary>
        /// Sets the tooltip text for comment and direction cells just before the tooltip shows;
        /// other cells keep the text they already have. Cells with a null value are left unchanged.
        /// </summary>
        private void DefaultController_BeforeShow(object sender, DevExpress.Utils.ToolTipControllerShowEventArgs e)
        {
            GridToolTipInfo gridInfo = e.SelectedObject as GridToolTipInfo;
            CellToolTipInfo cellInfo = gridInfo?.Object as CellToolTipInfo;
            if (cellInfo == null)
                return;

            object cellValue = this.gridViewCallList.GetRowCellValue(cellInfo.RowHandle, cellInfo.Column);
            if (cellValue == null)
                return;

            UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(cellInfo.RowHandle) as UccCallListEntry;
            if (cellInfo.Column == this.columnComment)
            {
                string toolTipText = GetCommentToolTip(cellValue, callListEntry);
                e.ToolTip = toolTipText;
            }
            else if (cellInfo.Column == this.columnDirection)
            {
                string toolTipText = GetCallDirectionToolTip(cellValue, callListEntry);
                e.ToolTip = toolTipText;
            }
        }

        /// <summary>
        /// Creates tooltips for grid cells that have none yet. Comment cells show author, time and
        /// text, called-back cells show who marked the call and when, and date/time cells show the
        /// cell's text in format "g". The object key joins the row handle and the column, so moving
        /// to another cell counts as a new tooltip object.
        /// </summary>
        private void defaultToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Another source has already filled Info, or the pointer is over another control, so
            // nothing is done.
            if (e.Info != null || e.SelectedControl != gridControlCallList) return;
            GridView view = gridControlCallList.FocusedView as GridView;
            GridHitInfo info = view?.CalcHitInfo(e.ControlMousePosition);
            if (info == null) return;
            object cellValue = this.gridViewCallList.GetRowCellValue(info.RowHandle, info.Column);
            if (cellValue == null) return;
            if (!(info.InRowCell)) return;

            string objectInfo = info.RowHandle + " - " + info.Column;

            UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(info.RowHandle) as UccCallListEntry;
            if (info.Column == this.columnComment)
            {
                string toolTipText = GetCommentToolTip(cellValue, callListEntry);
                e.Info = new ToolTipControlInfo(objectInfo, toolTipText);
            }
            else if (info.Column == this.columnCalledBack)
            {
                string toolTipText = GetCalledBackToolTip(cellValue, callListEntry);
                e.Info = new ToolTipControlInfo(objectInfo, toolTipText);
            }
            else if (info.Column == this.columnDateTime)
            {
                string toolTipText = view.GetRowCellDisplayText(info.RowHandle, info.Column);
                e.Info = new ToolTipControlInfo(objectInfo, toolTipText);
            }
        }
        /// <summary>
        /// Follows the same choice as the icon in CustomDrawCell: voicemail first, then outgoing or
        /// incoming, each answered or missed. When no row is found, the call counts as missed.
        /// </summary>
        private string GetCallDirectionToolTip(object cellValue, UccCallListEntry cdr)
        {
            UccCdrCallDirection direction = (UccCdrCallDirection)cellValue;
            UccCdrCallResult callResult = UccCdrCallResult.CdrMissed;
            string voicemailId = string.Empty;
            if (cdr != null)
            {
                callResult = cdr.CallResult;
                voicemailId = cdr.VoicemailId;
            }

            if (!string.IsNullOrEmpty(voicemailId))
                return UccUtils.GetString("TooltipCallListCallHasVoicemail");

            else if (direction == UccCdrCallDirection.CdrOutbound)
                return callResult == UccCdrCallResult.CdrAnswered ?
                    UccUtils.GetString("TooltipCallListAnsweredOutgoingCall") : UccUtils.GetString("TooltipCallListMissedOutgoingCall");
            else
                return callResult == UccCdrCallResult.CdrAnswered ?
                    UccUtils.GetString("TooltipCallListAnsweredIncomingCall") : UccUtils.GetString("TooltipCallListMissedIncomingCall");
        }

        /// <summary>
        /// An existing comment gives a formatted text with author as {0}, modification time as {1}
        /// and the comment as {2}; each literal \n in the resource string becomes a line break. No
        /// comment gives the add-comment hint. Without a row, the author is empty and the time is
        /// now.
        /// </summary>
        private string GetCommentToolTip(object cellValue, UccCallListEntry cdr)
        {
            string comment = (string)cellValue;
            string author = string.Empty;
            DateTime moditfied = DateTime.Now;

            if (cdr != null)
            {
                author = cdr.CommentAuthor;
                moditfied = cdr.CommentModified;
            }

            if (!string.IsNullOrEmpty(comment))
                return string.Format(UccUtils.GetString("TooltipCommentExist").Replace("\\n", System.Environment.NewLine), author, moditfied, comment);
            else
                return UccUtils.GetString("TooltipComment");
        }

        /// <summary>
        /// A call not yet called back gives the mark hint. A called-back call gives author and
        /// time, formatted as {0} and {1}.
        /// </summary>
        private string GetCalledBackToolTip(object cellValue, UccCallListEntry cdr)
        {
            bool calledBack = (bool)cellValue;
            string author = string.Empty;
            DateTime moditfied = DateTime.Now;

            if (cdr != null)
            {
                author = cdr.CalledBackAuthor;
                moditfied = cdr.CalledBackModified;
            }

            if (!calledBack)
                return UccUtils.GetString("TooltipMarkAsCalledBack");
            else
                return string.Format(UccUtils.GetString("TooltipCalledBackFromAt").Replace("\\n", System.Environment.NewLine), author, moditfied);
        }

        /// <summary>
        /// This function will provide an icon with width/height = 44/22
        /// </summary>
        public System.Drawing.Image GetPanelIcon()
        {
            var widgetIcon = UccSkinManager.RenderSvg("Panels", "window_option_calllist.svg", UccSkinManager.UpScaleSize(44, 22, true), false);
            // The canvas is enlarged by the up-scaled padding (0, 0, 4, 0), so the returned image
            // is bigger than the rendered 44x22 icon by that padding.
            var widgetIconEnlarged = ImageUtils.EnlargeCanvas(widgetIcon, UccSkinManager.UpScalePadding(0, 0, 4, 0));
            return widgetIconEnlarged;
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleCallListPanel");
        }

        /// <summary>
        /// Stores the tab once the Load restore is done, then reloads, since the tab decides the
        /// direction and result filters.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (m_appliedLastSelection)
            {
                UcClient.Properties.Settings.Default.CallListTabIndex = this.xtraTabControl.SelectedTabPageIndex;
            }
            LoadCallListAsync();
        }

        /// <summary>
        /// Older entries is never stored, so a restart restores the last other timespan instead.
        /// </summary>
        private void comboBoxTimespan_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_appliedLastSelection && this.comboBoxTimespan.SelectedIndex != (int) UccCdrTimespanFilter.CdrOlderEntries)
            {
                UcClient.Properties.Settings.Default.CallListTimeFilterIndex = this.comboBoxTimespan.SelectedIndex;
            }
            LoadCallListAsync();
            this.gridControlCallList.Select();
        }

        /// <summary>
        /// The right button opens the context menu for the cell under the pointer.
        /// </summary>
        private void gridControlCallList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            DoShowMenu(gridViewCallList.CalcHitInfo(e.Location));
        }

        /// <summary>
        /// Builds a new context menu for a data cell. With one or no rows selected, it offers
        /// actions for the clicked row: voicemail playback in the client or on a phone, place call
        /// (one item, or a submenu when more than one phone ID exists), copy number, e-mail, chat
        /// when a Jabber ID exists, comment, called-back toggle, new contact, call-response links
        /// and delete. With several rows selected it offers only delete. Reload is always added,
        /// and menu items carry their row handle or entry in Tag.
        /// </summary>
        private void DoShowMenu(GridHitInfo hi)
        {
            if (!hi.InRowCell)
            {
                return;
            }

            // Negative handles don't refer to data rows.
            if (hi.RowHandle < 0)
                return;

            PopUpMenuEx popUpMenu = new PopUpMenuEx(m_barManager, true);

            if (this.gridViewCallList.SelectedRowsCount <= 1)
            {
                UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(hi.RowHandle) as UccCallListEntry;
                if (callListEntry == null)
                {
                    return;
                }


                if (!string.IsNullOrEmpty(callListEntry.VoicemailId) && this.m_serverConnection.IsVoicemailAllowed)
                {
                    BarButtonItem playVoicemail = new BarButtonItem(m_barManager, UccUtils.GetString("MenuVoicemailPlayback"));
                    playVoicemail.Tag = hi.RowHandle;
                    playVoicemail.ItemClick += new ItemClickEventHandler(this.playVoicemail_ItemClick);
                    popUpMenu.AddItem(playVoicemail);

                    BarButtonItem playVoicemailWithPhone = new BarButtonItem(m_barManager, UccUtils.GetString("MenuVoicemailCallWithPhone"));
                    playVoicemailWithPhone.Tag = callListEntry.VoicemailId;
                    playVoicemailWithPhone.ItemClick += new ItemClickEventHandler(this.playVoicemailWithPhone_ItemClick);
                    popUpMenu.AddItem(playVoicemailWithPhone);
                }

                if (!string.IsNullOrEmpty(callListEntry.PhoneNumber))
                {
                    List<string> placeCallPhoneIDs = this.m_serverConnection.PhoneClient.GetPhoneIds();
                    string sfPhoneId = this.m_serverConnection.PhoneClient.SipDeviceNameWithPrefix;
                    if (placeCallPhoneIDs.Count > 1)
                    {
                        BarSubItem placeCallMenu = new BarSubItem(m_barManager, UccUtils.GetString("MenuCallListPlaceCall"));

                        popUpMenu.AddItem(placeCallMenu);

                        foreach (var phoneId in placeCallPhoneIDs)
                        {
                            string caption = phoneId;
                            // The soft phone's ID is shown with a friendly label in front; the
                            // item still passes the plain ID.
                            if (phoneId == sfPhoneId)
                            {
                                caption = UccUtils.GetString("FriendlyNameSoftPhone") + " (" + phoneId + ")";
                            }

                            BarButtonItem placeCall = new BarButtonItem(m_barManager, caption);
                            placeCall.Tag = new PaceCallMenuItemData(hi.RowHandle, phoneId);
                            placeCall.ItemClick += new ItemClickEventHandler(this.placeCall_ItemClick);
                            placeCallMenu.AddItem(placeCall);
                        }
                    }
                    else
                    {
                        BarButtonItem placeCall = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListPlaceCall"));
                        // With one phone or none, the item passes an empty phone ID, as single
                        // clicks and double clicks do.
                        placeCall.Tag = new PaceCallMenuItemData(hi.RowHandle, "");
                        placeCall.ItemClick += new ItemClickEventHandler(this.placeCall_ItemClick);
                        popUpMenu.AddItem(placeCall);
                    }

                    BarButtonItem copyNumber = new BarButtonItem(m_barManager, UccUtils.GetString("MenuEntryCopyPhoneNumber"));
                    copyNumber.Tag = callListEntry;
                    copyNumber.ItemClick += new ItemClickEventHandler(this.copyNumber_ItemClick);
                    popUpMenu.AddItem(copyNumber);
                }

                BarButtonItem forwardCallInfoAsEMail = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallForwardCallInfoAsEMail"));
                forwardCallInfoAsEMail.Tag = callListEntry;
                forwardCallInfoAsEMail.ItemClick += new ItemClickEventHandler(this.itemEMail_ItemClick);
                popUpMenu.AddItem(forwardCallInfoAsEMail);

                if (!string.IsNullOrEmpty(callListEntry.CallerJabberId))
                {
                    this.AddMenuEntryStartChat(callListEntry, ref popUpMenu);
                }

                BarButtonItem addComment = new BarButtonItem(m_barManager, string.IsNullOrEmpty(callListEntry.Comment) ?
                    UccUtils.GetString("MenuCallListAddComment") : UccUtils.GetString("MenuCallListOpenComment"));
                addComment.Tag = callListEntry;
                addComment.ItemClick += new ItemClickEventHandler(this.itemAddComment_ItemClick);
                popUpMenu.AddItem(addComment);

                // The caption follows the current state; a click toggles it through
                // SetCallListEntryCalledBack.
                BarButtonItem markCalledBack = new BarButtonItem(m_barManager, callListEntry.CalledBack ? 
                    UccUtils.GetString("MenuCallListRemoveCalledBack") : UccUtils.GetString("MenuCallListMarkCalledBack"));
                markCalledBack.Tag = callListEntry;
                markCalledBack.ItemClick += new ItemClickEventHandler(this.itemCalledBack_ItemClick);
                popUpMenu.AddItem(markCalledBack);

                if (!string.IsNullOrEmpty(callListEntry.PhoneNumber))
                {
                    BarButtonItem addAddressbookEntry = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListAddAddressbookEntry"));
                    addAddressbookEntry.Tag = callListEntry;
                    addAddressbookEntry.ItemClick += new ItemClickEventHandler(this.addAddressbookEntry_ItemClick);
                    popUpMenu.AddItem(addAddressbookEntry);

                    List<UccWebLink> callResponseUrls = m_mainForm.GetCallResponseUrlsForCallMenu();
                    if (callResponseUrls != null && callResponseUrls.Count > 0)
                    {
                        foreach (var item in callResponseUrls)
                        {
                            BarButtonItem callResponseItem = new BarButtonItem(m_barManager, item.Name);
                            callResponseItem.Tag = new CallResponseMenuItemData(item, callListEntry);
                            callResponseItem.ItemClick += new ItemClickEventHandler(this.popUpMenu_ShowCallResponseUrlClicked);
                            popUpMenu.AddItem(callResponseItem);
                        }
                    }
                }

                // Delete acts on all selected rows, not only the clicked one.
                BarButtonItem itemDelete = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListEntryDelete"));
                itemDelete.ItemClick += new ItemClickEventHandler(this.itemDelete_ItemClick);
                popUpMenu.AddItem(itemDelete);
            }
            else
            {
                BarButtonItem itemDelete = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListEntryDelete"));
                itemDelete.ItemClick += new ItemClickEventHandler(this.itemDelete_ItemClick);
                popUpMenu.AddItem(itemDelete);
            }

            BarButtonItem itemRefresh = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListReloadListFromServer"));
            itemRefresh.ItemClick += new ItemClickEventHandler(this.itemRefresh_ItemClick);
            popUpMenu.AddItem(itemRefresh);

            if (popUpMenu.ItemLinks.Count== 0)
                return;

            // The flag is set before the menu shows, so reloads requested while it is open are
            // postponed; CloseUp clears it.
            popUpMenu.CloseUp += PopUpMenu_CloseUp;
            m_popUpMenuVisible = true;
            popUpMenu.ShowPopup(m_barManager, gridControlCallList.PointToScreen(hi.HitPoint));
        }

        private void AddMenuEntryStartChat(UccCallListEntry cdr, ref PopUpMenuEx popUpMenu)
        {
            BarButtonItem startChat = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListEntryStartChat"));
            startChat.Tag = cdr;
            startChat.ItemClick += new ItemClickEventHandler(this.itemChat_ItemClick);
            popUpMenu.AddItem(startChat);
        }

        /// <summary>
        /// Set between showing a row context menu and its CloseUp; LoadCallListAsync postpones
        /// reloads while it is set.
        /// </summary>
        private bool m_popUpMenuVisible = false;
        /// <summary>
        /// Records that a reload was requested while the menu was open; PopUpMenu_CloseUp runs it
        /// once and clears the flag.
        /// </summary>
        bool m_refreshListAfterPopUpMenuClose = false;

        private void PopUpMenu_CloseUp(object sender, EventArgs e)
        {
            m_popUpMenuVisible = false;
            if (m_refreshListAfterPopUpMenuClose)
            {
                m_logger.Trace("Pop up menu closed, reload list");
                m_refreshListAfterPopUpMenuClose = false;
                LoadCallListAsync();
            }
        }

        private void copyNumber_ItemClick(object sender, ItemClickEventArgs e)
        {
            UccCallListEntry cdr = ((BarItem)e.Item).Tag as UccCallListEntry;
            if (cdr == null)
                return;
            KeyboardHelper.PutClipboardText(cdr.PhoneNumber);
        }

        private void addAddressbookEntry_ItemClick(object sender, ItemClickEventArgs e)
        {
            UccCallListEntry cdr = ((BarItem)e.Item).Tag as UccCallListEntry;
            if (cdr == null)
                return;

            this.m_mainForm.ShowCreateContactForm(this.ParentForm, string.Empty, cdr.Name, cdr.PhoneNumber, string.Empty);
        }

        /// <summary>
        /// Tag holds the row handle taken when the menu was built.
        /// </summary>
        private void playVoicemail_ItemClick(object sender, ItemClickEventArgs e)
        {
            int rowHandle = (int)e.Item.Tag;
            PlayVoicemailForRowEntry(rowHandle);
        }

        /// <summary>
        /// Tag carries the row handle and the chosen phone ID, which is "" when the menu had no
        /// phone submenu.
        /// </summary>
        private void placeCall_ItemClick(object sender, ItemClickEventArgs e)
        {
            var placeCallMenuItemData = e.Item.Tag as PaceCallMenuItemData;
            if (placeCallMenuItemData == null)
                return;

            PlaceCallToRowEntry(placeCallMenuItemData.RowHandle, placeCallMenuItemData.PhoneId);
        }


        private void itemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Builds an e-mail subject from the entry, choosing the resource by call direction. When
        /// the name is set and differs from the number, the long format gets name, number and time;
        /// otherwise the short format gets number and time. The time uses the standard "f" pattern,
        /// a full date with short time.
        /// </summary>
        private void itemEMail_ItemClick(object sender, ItemClickEventArgs e)
        {
            UccCallListEntry cdr = ((BarItem)e.Item).Tag as UccCallListEntry;
            if (cdr == null)
                return;

            string name = cdr.Name;
            string number = cdr.PhoneNumber;
            bool hasName = !string.IsNullOrEmpty(name) && name != number;
            string dateAndTime = cdr.StartTime.ToString("f");
            string emailFormatTokenString = cdr.CallDirection == UccCdrCallDirection.CdrOutbound ?
                UccUtils.GetString(hasName ? "CallListEmailSubjectLongOutbound" : "CallListEmailSubjectOutbound") :
                UccUtils.GetString(hasName ? "CallListEmailSubjectLongInbound" : "CallListEmailSubjectInbound");
            string subject = hasName ? String.Format(emailFormatTokenString, name, number, dateAndTime) : String.Format(emailFormatTokenString, number, dateAndTime);

            m_serverConnection.PhoneClient.SendEMail(string.Empty, subject, subject);
        }

        private void itemAddComment_ItemClick(object sender, ItemClickEventArgs e)
        {
            UccCallListEntry cdr = ((BarItem)e.Item).Tag as UccCallListEntry;
            if (cdr == null)
                return;
            ShowCommentDialog(cdr);
        }

        /// <summary>
        /// Passes the entry's current state, so a called-back entry is unmarked after confirmation
        /// and any other entry is marked.
        /// </summary>
        private void itemCalledBack_ItemClick(object sender, ItemClickEventArgs e)
        {
            UccCallListEntry cdr = ((BarItem)e.Item).Tag as UccCallListEntry;
            if (cdr == null)
                return;
            SetCallListEntryCalledBack(cdr, cdr.CalledBack);
        }

        private void ShowCommentDialog(int rowHandle)
        {
            if (rowHandle < 0)
                return;

            UccCallListEntry callListEntry = gridControlCallList.MainView.GetRow(rowHandle) as UccCallListEntry;
            if (callListEntry == null)
            {
                return;
            }
            ShowCommentDialog(callListEntry);
        }

        /// <summary>
        /// Opens the comment dialog modally, centred on its parent.
        /// </summary>
        private void ShowCommentDialog(UccCallListEntry cdr)
        {
            Form ccdf = new FormCallListEntryComment(m_serverConnection, cdr);
            ccdf.StartPosition = FormStartPosition.CenterParent;
            ccdf.ShowDialog();
        }

        private void itemChat_ItemClick(object sender, ItemClickEventArgs e)
        {
            UccCallListEntry cdr = ((BarItem)e.Item).Tag as UccCallListEntry;
            if (cdr == null)
                return;

            string jabberId = cdr.CallerJabberId;
            m_serverConnection.CreateChatSession(jabberId, true);
        }

        /// <summary>
        /// Moves the voicemail to the inbox, then asks the server connection to call it with a
        /// phone, passing an empty phone ID.
        /// </summary>
        private void playVoicemailWithPhone_ItemClick(object sender, ItemClickEventArgs e)
        {
            string voicemailId = e.Item.Tag as string;
            if (string.IsNullOrEmpty(voicemailId))
            {
                return;
            }

            this.m_serverConnection.MoveVoicemailListEntry(voicemailId, UccVoicemailFolder.VoicemailInbox);
            this.m_serverConnection.CallVoicemailWithPhone(voicemailId, string.Empty);
        }

        private void popUpMenu_ShowCallResponseUrlClicked(object sender, ItemClickEventArgs e)
        {
            CallResponseMenuItemData callResponseMenuItemData = (e.Item as BarButtonItem)?.Tag as CallResponseMenuItemData;
            if (callResponseMenuItemData == null)
                return;

            this.m_mainForm.TriggerCallUrlAction(callResponseMenuItemData.CallListEntry, callResponseMenuItemData.WebLink);
        }

        /// <summary>
        /// Right clicks on the widget outside its child controls get a menu with only the reload
        /// item.
        /// </summary>
        private void WidgetCallList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            PopUpMenuEx popUpMenu = new PopUpMenuEx(m_barManager, true);

            BarButtonItem itemRefresh = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListReloadListFromServer"));
            itemRefresh.ItemClick += new ItemClickEventHandler(this.itemRefresh_ItemClick);
            popUpMenu.AddItem(itemRefresh);

            Control senderControl = sender as Control;
            if (senderControl == null)
                return;

            popUpMenu.ShowPopup(m_barManager, senderControl.PointToScreen(e.Location));
        }

        private void itemRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            LoadCallListAsync();
        }

        /// <summary>
        /// Handles clicks in the called-back column. EditValueChanging cancels every edit, so the
        /// check box never flips by itself. This handler reads the row under the pointer and passes
        /// the box's current state to SetCallListEntryCalledBack, which toggles it on the server.
        /// The shown state changes only when the entry's CalledBack value changes.
        /// </summary>
        private void columnCalledBackCheckEdit_MouseDown(object sender, MouseEventArgs e)
        {
            // Null event args are let through and handled like a left click.
            if (e != null && e.Button != MouseButtons.Left)
                return;

            CheckEdit checkEdit = (CheckEdit)sender;
            Point eventPoint = gridControlCallList.PointToClient(Control.MousePosition);
            GridHitInfo info = gridViewCallList.CalcHitInfo(eventPoint);
            if (!info.InRow && !info.InRowCell)
                return;

            UccCallListEntry cdr = gridControlCallList.MainView.GetRow(info.RowHandle) as UccCallListEntry;
            if (cdr == null)
                return;

            SetCallListEntryCalledBack(cdr, checkEdit.Checked);
        }

        /// <summary>
        /// isCalledBack is the current state, and the server gets the opposite. Removing the mark
        /// asks for a yes/no confirmation first; setting it doesn't.
        /// </summary>
        private void SetCallListEntryCalledBack(UccCallListEntry cdr, bool isCalledBack)
        {
            bool doCheck = true;
            if (isCalledBack)
            {
                DialogResult result = DevExpress.XtraEditors.XtraMessageBox.Show(m_mainForm,
                    UccUtils.GetString("MessageQuestionRemoveCalledBack").Replace("\\n", System.Environment.NewLine),
                    UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                doCheck = (result == DialogResult.Yes);
            }

            if (doCheck)
            {
                m_serverConnection.SetCallListEntryCalledBack(cdr.Id, !isCalledBack);
            }
        }

        /// <summary>
        /// Cancels every in-place edit of the check box; clicks are handled by the MouseDown
        /// handler above.
        /// </summary>
        private void columnCalledBackCheckEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            e.Cancel = true;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraGrid.GridControl gridControlCallList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCallList;
        private DevExpress.XtraGrid.Columns.GridColumn columnName;
        private DevExpress.XtraGrid.Columns.GridColumn columnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn columnDateTime;
        private DevExpress.XtraGrid.Columns.GridColumn columnDuration;
        private DevExpress.XtraGrid.Columns.GridColumn columnComment;
        private DevExpress.XtraGrid.Columns.GridColumn columnAnsweredBy;
        private DevExpress.XtraGrid.Columns.GridColumn columnCalledBack;
        private DevExpress.XtraGrid.Columns.GridColumn columnPlaceCall;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxTimespan;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxCalltype;
        private VisualWavePlayer visualWavePlayer1;
        private DevExpress.XtraGrid.Columns.GridColumn columnDirection;
        private DevExpress.XtraGrid.Columns.GridColumn columnCalledGroup;
        private DevExpress.Utils.DefaultToolTipController defaultToolTipController;
        private DevExpress.XtraEditors.PanelControl panelControlWidgetBackground;
        /// <summary>
        /// Loads rows from the server page by page for the grid; its events are hooked up in the
        /// constructor.
        /// </summary>
        private DevExpress.Data.VirtualServerModeSource virtualServerModeSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit columnCalledBackCheckEdit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls. The order of gridViewCallList.Columns.AddRange fixes each
        /// column's AbsoluteIndex, which the index constants at the top of the class depend on.
        /// SetColumnWidths replaces the row height and icon column widths set here when Load runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.gridControlCallList = new DevExpress.XtraGrid.GridControl();
            this.gridViewCallList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnDirection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCalledGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnAnsweredBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCalledBack = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCalledBackCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.columnPlaceCall = new DevExpress.XtraGrid.Columns.GridColumn();
            this.comboBoxTimespan = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxCalltype = new DevExpress.XtraEditors.ComboBoxEdit();
            this.visualWavePlayer1 = new VisualWavePlayer();
            this.panelControlWidgetBackground = new DevExpress.XtraEditors.PanelControl();
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.virtualServerModeSource = new DevExpress.Data.VirtualServerModeSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCallList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCallList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnCalledBackCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTimespan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCalltype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
            this.panelControlWidgetBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.virtualServerModeSource)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl.Location = new System.Drawing.Point(0, 8);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.Size = new System.Drawing.Size(768, 32);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // gridControlCallList
            // 
            this.gridControlCallList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlCallList.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControlCallList.Location = new System.Drawing.Point(4, 71);
            this.gridControlCallList.MainView = this.gridViewCallList;
            this.gridControlCallList.Name = "gridControlCallList";
            this.gridControlCallList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.columnCalledBackCheckEdit});
            this.gridControlCallList.Size = new System.Drawing.Size(761, 387);
            this.gridControlCallList.TabIndex = 3;
            this.gridControlCallList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCallList});
            this.gridControlCallList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControlCallList_MouseDown);
            // 
            // gridViewCallList
            // 
            this.gridViewCallList.ActiveFilterEnabled = false;
            this.gridViewCallList.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gridViewCallList.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewCallList.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.gridViewCallList.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewCallList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(103)))), ((int)(((byte)(25)))));
            this.gridViewCallList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewCallList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(103)))), ((int)(((byte)(25)))));
            this.gridViewCallList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewCallList.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.gridViewCallList.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewCallList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(103)))), ((int)(((byte)(25)))));
            this.gridViewCallList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewCallList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnDirection,
            this.columnName,
            this.columnNumber,
            this.columnCalledGroup,
            this.columnDateTime,
            this.columnDuration,
            this.columnAnsweredBy,
            this.columnComment,
            this.columnCalledBack,
            this.columnPlaceCall});
            this.gridViewCallList.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridViewCallList.GridControl = this.gridControlCallList;
            this.gridViewCallList.Name = "gridViewCallList";
            this.gridViewCallList.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewCallList.OptionsCustomization.AllowFilter = false;
            this.gridViewCallList.OptionsCustomization.AllowGroup = false;
            this.gridViewCallList.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewCallList.OptionsMenu.EnableColumnMenu = false;
            this.gridViewCallList.OptionsMenu.EnableFooterMenu = false;
            this.gridViewCallList.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewCallList.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCallList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewCallList.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewCallList.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewCallList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewCallList.OptionsSelection.MultiSelect = true;
            this.gridViewCallList.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewCallList.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewCallList.OptionsView.ShowGroupPanel = false;
            this.gridViewCallList.OptionsView.ShowIndicator = false;
            this.gridViewCallList.RowHeight = 25;
            // 
            // columnDirection
            // 
            this.columnDirection.Caption = "Direction";
            this.columnDirection.Name = "columnDirection";
            this.columnDirection.OptionsColumn.AllowEdit = false;
            this.columnDirection.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnDirection.OptionsColumn.FixedWidth = true;
            this.columnDirection.OptionsColumn.ReadOnly = true;
            this.columnDirection.OptionsColumn.ShowCaption = false;
            this.columnDirection.Visible = true;
            this.columnDirection.VisibleIndex = 0;
            this.columnDirection.Width = 30;
            // 
            // columnName
            // 
            this.columnName.Caption = "Name";
            this.columnName.Name = "columnName";
            this.columnName.OptionsColumn.AllowEdit = false;
            this.columnName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnName.OptionsColumn.ReadOnly = true;
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 1;
            this.columnName.Width = 238;
            // 
            // columnNumber
            // 
            this.columnNumber.Caption = "Number";
            this.columnNumber.Name = "columnNumber";
            this.columnNumber.OptionsColumn.AllowEdit = false;
            this.columnNumber.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnNumber.OptionsColumn.ReadOnly = true;
            this.columnNumber.Visible = true;
            this.columnNumber.VisibleIndex = 2;
            this.columnNumber.Width = 167;
            // 
            // columnCalledGroup
            // 
            this.columnCalledGroup.Caption = "Group";
            this.columnCalledGroup.Name = "columnCalledGroup";
            this.columnCalledGroup.OptionsColumn.AllowEdit = false;
            this.columnCalledGroup.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnCalledGroup.OptionsColumn.ReadOnly = true;
            this.columnCalledGroup.Visible = true;
            this.columnCalledGroup.VisibleIndex = 3;
            // 
            // columnDateTime
            // 
            this.columnDateTime.AppearanceCell.Options.UseTextOptions = true;
            this.columnDateTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.columnDateTime.Caption = "Date / Time";
            this.columnDateTime.DisplayFormat.FormatString = "g";
            this.columnDateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.columnDateTime.Name = "columnDateTime";
            this.columnDateTime.OptionsColumn.AllowEdit = false;
            this.columnDateTime.OptionsColumn.ReadOnly = true;
            this.columnDateTime.Visible = true;
            this.columnDateTime.VisibleIndex = 4;
            this.columnDateTime.Width = 123;
            // 
            // columnDuration
            // 
            this.columnDuration.AppearanceCell.Options.UseTextOptions = true;
            this.columnDuration.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.columnDuration.Caption = "Duration";
            this.columnDuration.Name = "columnDuration";
            this.columnDuration.OptionsColumn.AllowEdit = false;
            this.columnDuration.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnDuration.OptionsColumn.ReadOnly = true;
            this.columnDuration.Visible = true;
            this.columnDuration.VisibleIndex = 5;
            this.columnDuration.Width = 83;
            // 
            // columnComment
            // 
            this.columnComment.Caption = "columnComment";
            this.columnComment.Name = "columnComment";
            this.columnComment.OptionsColumn.AllowEdit = false;
            this.columnComment.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnComment.OptionsColumn.ReadOnly = true;
            this.columnComment.OptionsColumn.ShowCaption = false;
            this.columnComment.Visible = true;
            this.columnComment.VisibleIndex = 7;
            // 
            // columnAnsweredBy
            // 
            this.columnAnsweredBy.Caption = "columnAnsweredBy";
            this.columnAnsweredBy.Name = "columnAnsweredBy";
            this.columnAnsweredBy.OptionsColumn.AllowEdit = false;
            this.columnAnsweredBy.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnAnsweredBy.OptionsColumn.ReadOnly = true;
            this.columnAnsweredBy.Visible = true;
            this.columnAnsweredBy.VisibleIndex = 6;
            // 
            // columnCalledBack
            // 
            this.columnCalledBack.ColumnEdit = this.columnCalledBackCheckEdit;
            this.columnCalledBack.Name = "columnCalledBack";
            this.columnCalledBack.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnCalledBack.OptionsColumn.ShowCaption = false;
            this.columnCalledBack.Visible = true;
            this.columnCalledBack.VisibleIndex = 8;
            this.columnCalledBack.Width = 30;
            // 
            // columnCalledBackCheckEdit
            // 
            this.columnCalledBackCheckEdit.AutoHeight = false;
            this.columnCalledBackCheckEdit.Name = "columnCalledBackCheckEdit";
            this.columnCalledBackCheckEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.columnCalledBackCheckEdit_EditValueChanging);
            this.columnCalledBackCheckEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.columnCalledBackCheckEdit_MouseDown);
            // 
            // columnPlaceCall
            // 
            this.columnPlaceCall.Name = "columnPlaceCall";
            this.columnPlaceCall.OptionsColumn.AllowEdit = false;
            this.columnPlaceCall.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.columnPlaceCall.OptionsColumn.ReadOnly = true;
            this.columnPlaceCall.OptionsColumn.ShowCaption = false;
            this.columnPlaceCall.Visible = true;
            this.columnPlaceCall.VisibleIndex = 9;
            this.columnPlaceCall.Width = 30;
            // 
            // comboBoxTimespan
            // 
            this.comboBoxTimespan.Location = new System.Drawing.Point(4, 44);
            this.comboBoxTimespan.Name = "comboBoxTimespan";
            this.comboBoxTimespan.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.comboBoxTimespan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxTimespan.Properties.DropDownRows = 9;
            this.comboBoxTimespan.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxTimespan.Size = new System.Drawing.Size(150, 20);
            this.comboBoxTimespan.TabIndex = 4;
            this.comboBoxTimespan.SelectedIndexChanged += new System.EventHandler(this.comboBoxTimespan_SelectedIndexChanged);
            // 
            // comboBoxCalltype
            // 
            this.comboBoxCalltype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCalltype.Location = new System.Drawing.Point(630, 44);
            this.comboBoxCalltype.Name = "comboBoxCalltype";
            this.comboBoxCalltype.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.comboBoxCalltype.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxCalltype.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxCalltype.Size = new System.Drawing.Size(135, 20);
            this.comboBoxCalltype.TabIndex = 5;
            this.comboBoxCalltype.SelectedIndexChanged += new System.EventHandler(this.comboBoxCalltype_SelectedIndexChanged);
            // 
            // visualWavePlayer1
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.visualWavePlayer1, DevExpress.Utils.DefaultBoolean.Default);
            this.visualWavePlayer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.visualWavePlayer1.Location = new System.Drawing.Point(4, 464);
            this.visualWavePlayer1.Name = "visualWavePlayer1";
            this.visualWavePlayer1.Size = new System.Drawing.Size(757, 18);
            this.visualWavePlayer1.TabIndex = 11;
            // 
            // panelControlWidgetBackground
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.panelControlWidgetBackground, DevExpress.Utils.DefaultBoolean.Default);
            this.panelControlWidgetBackground.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlWidgetBackground.Controls.Add(this.xtraTabControl);
            this.panelControlWidgetBackground.Controls.Add(this.visualWavePlayer1);
            this.panelControlWidgetBackground.Controls.Add(this.comboBoxCalltype);
            this.panelControlWidgetBackground.Controls.Add(this.comboBoxTimespan);
            this.panelControlWidgetBackground.Controls.Add(this.gridControlCallList);
            this.panelControlWidgetBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlWidgetBackground.Location = new System.Drawing.Point(0, 0);
            this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            this.panelControlWidgetBackground.Size = new System.Drawing.Size(768, 485);
            this.panelControlWidgetBackground.TabIndex = 0;
            // 
            // WidgetCallList
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControlWidgetBackground);
            this.Name = "WidgetCallList";
            this.Size = new System.Drawing.Size(768, 485);
            this.Load += new System.EventHandler(this.WidgetCallList_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.WidgetCallList_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCallList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCallList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnCalledBackCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTimespan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCalltype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.virtualServerModeSource)).EndInit();
            this.panelControlWidgetBackground.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
