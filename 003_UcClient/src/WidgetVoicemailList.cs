/*
 * Shows voicemails and call recordings from the server in one sortable grid and lets the user
 * play, call back, move, delete, copy or mail entries. Tab indices 0 to 2 select a voicemail
 * folder and 3 the recordings. The tabs and the time-span and mailbox combos all lead to
 * UpdateMonitoringsOrVoicemails, which starts a paged background load and swaps its result into
 * one of two bound lists on the UI thread. A refresh id lets a newer load void older ones. Server
 * events patch the shown list or schedule a delayed reload, and nothing loads before Load sets
 * m_initialized.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using UccAPI;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.ButtonPanel;

namespace UcClient
{
    /// <summary>
    /// Implements InterfaceWidget so the main form can query its type, icon and title, reskin it
    /// and forward server events to OnUccEvent.
    /// </summary>
    public class WidgetVoicemailList : DevExpress.XtraEditors.XtraUserControl, InterfaceWidget
    {
        #region Members & Const

        private readonly UccServerConnection m_serverConnection;

        private readonly DevExpress.XtraBars.BarManager m_barManager;
        private readonly FormMain m_mainForm;

        /// <summary>
        /// The grid's DataSource points at one of these two lists. DeleteSelectedRows,
        /// PlaceCallToRowEntry and DoRowDoubleClick branch on which list is bound rather than on
        /// the selected tab, so while a load after a tab switch is still pending they act on the
        /// list that is still shown.
        /// </summary>
        private SortableBindingList<UccVoicemailListEntry> m_voicemails;
        private SortableBindingList<UccMonitorListEntry> m_monitorings;

        /// <summary>
        /// Maps a mailbox combo index to a mailbox id, with index 0 mapped to an empty string
        /// meaning all mailboxes. UpdateMailboxFilter rebuilds it, and both the loader and the
        /// live-event filter read it.
        /// </summary>
        private readonly Dictionary<int, string> m_viewMailboxFilter;

        private readonly Bitmap m_placeCallIcon;
        private readonly Bitmap m_placeCallIconMouseOver;

        /// <summary>
        /// Absolute column indices follow the order in which InitializeComponent adds the columns:
        /// Name 0, Number 1, Group 2, Date/Time 3, Duration 4, call button 5. Hover highlighting
        /// applies only to columns after index 4, which is only the call button.
        /// </summary>
        const int m_columnIndexDuration = 4;
        const int m_columnIndexMakeCall = 5;
        /// <summary>
        /// Hover tracking. The current pair is the call-button cell under the mouse, and the
        /// previous pair is the cell drawn highlighted before, kept so it can be invalidated and
        /// repainted plain. A row handle of -1 with a null column means no cell.
        /// </summary>
        GridColumn m_prevColumn = null;
        GridColumn m_currColumn = null;
        int m_prevRowHandle = -1;
        int m_currRowHandle = -1;
        /// <summary>
        /// Stays false while Load restores the saved tab and time span, so the change handlers
        /// fired by that restore do not write the same values back into the settings.
        /// </summary>
        private bool m_appliedLastSelection = false;
        /// <summary>
        /// Mailbox id read from settings in Load. UpdateMailboxFilter selects it once, guarded by
        /// m_mailboxFilterDefaultApplied; later rebuilds restore the user's current pick instead.
        /// </summary>
        private string m_mailboxFilterDefault = string.Empty;
        private bool m_mailboxFilterDefaultApplied = false;
        private bool m_initialized = false;
        /// <summary>
        /// True while UpdateMailboxFilter rebuilds the combo, so the SelectedIndexChanged events
        /// caused by clearing and reselecting items do not start reloads.
        /// </summary>
        private bool m_updatingMailboxFilter = false;

        /// <summary>
        /// These formats are read at construction and read again by ApplySkin, which copies their
        /// colors into the grid appearance.
        /// </summary>
        private UccSkinFormat m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
        private UccSkinFormat m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
        private UccSkinFormat m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
        private UccSkinFormat m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
        private UccSkinFormat m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");

        /// <summary>
        /// Starts at construction time, so a place-call request within the first second after the
        /// widget is created is also dropped by the one-second throttle.
        /// </summary>
        private DateTime m_lastTimestampPlaceCallToRowEntry = DateTime.Now;

        /// <summary>
        /// Holds the id of the newest load. Background loads compare their own id with it before
        /// fetching, after each page and before publishing. The same field serves as the lock
        /// object around the shared lists.
        /// </summary>
        private string m_currentListRefreshId = string.Empty;
        /// <summary>
        /// One-shot timer that merges list-changed events carrying no usable entry into a single
        /// reload, two seconds after the last such event.
        /// </summary>
        private readonly System.Threading.Timer m_delayListRefresh;

        /// <summary>
        /// True while the row context menu is open. A voicemail reload requested during that time
        /// does not run; it is flagged in m_refreshListAfterPopUpMenuClose and runs with a cleared
        /// view when the menu closes.
        /// </summary>
        private bool m_popUpMenuVisible = false;

        private bool m_refreshListAfterPopUpMenuClose = false;

        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the controls, binds the grid columns to entry properties, renders the call icon
        /// in a normal and a hover color, and hooks the grid events. No data is loaded here.
        /// </summary>
        public WidgetVoicemailList(UccServerConnection serverConnection, DevExpress.XtraBars.BarManager barManager, FormMain mainForm)
        {
            m_serverConnection = serverConnection;

            m_barManager = barManager;
            m_mainForm = mainForm;

            m_monitorings = new SortableBindingList<UccMonitorListEntry>();
            m_voicemails = new SortableBindingList<UccVoicemailListEntry>();
            m_viewMailboxFilter = new Dictionary<int, string>();

            // Created without a due time, so the timer does not fire until OnUccEvent calls Change
            // on it.
            m_delayListRefresh = new System.Threading.Timer(OnTimerDelayLoad);

            InitializeComponent();

            visualWavePlayer1.ServerConnection = m_serverConnection;

            // The order of these pages defines the tab indices used throughout: 0 inbox, 1
            // private, 2 old, 3 recordings.
            UpdateTabPages();
            // Setting the time span here raises SelectedIndexChanged, but the load it requests
            // returns at once because m_initialized is still false.
            UpdateTimespanFilter();

            columnName.FieldName = "Name";
            columnName.Caption = UccUtils.GetString("ColumnCdrName");

            columnNumber.FieldName = "PhoneNumber";
            columnNumber.Caption = UccUtils.GetString("ColumnCdrPhoneNumber");

            columnCalledGroup.FieldName = "GroupName";
            columnCalledGroup.Caption = UccUtils.GetString("ColumnCdrCalledGroup");

            columnDateTime.FieldName = "Timestamp";
            columnDateTime.Caption = UccUtils.GetString("ColumnCdrTimestamp");

            columnDuration.FieldName = "FormattedDuration";
            columnDuration.Caption = UccUtils.GetString("ColumnCdrDuration");

            // The call column is bound to PhoneNumber only so CustomDrawCell can tell from the
            // cell value whether to draw the icon. Its text is never drawn, and a click calls the
            // entry's number, which is CallbackNumber for recordings.
            columnPlaceCall.FieldName = "PhoneNumber";
            columnPlaceCall.Caption = " ";

            // Two renderings of the same icon, one in the text color and one in the selected fill
            // color; CustomDrawCell picks the second for the hovered cell.
            m_placeCallIcon = UccSkinManager.RenderSvg("Common", "icon_call.svg", UccSkinManager.UpScaleSize(16, 16), UccColors.UccTextColor);
            m_placeCallIconMouseOver = UccSkinManager.RenderSvg("Common", "icon_call.svg", UccSkinManager.UpScaleSize(16, 16), UccColors.UccFillColorSelected);

            // Voicemails are bound first. Each completed load rebinds the grid to whichever list
            // it filled.
            gridControlVoicemailList.DataSource = m_voicemails;

            gridViewVoicemailList.RowCellClick += new RowCellClickEventHandler(gridViewVoicemailList_RowCellClick);
            gridViewVoicemailList.DoubleClick += new EventHandler(gridViewVoicemailList_DoubleClick);
            gridViewVoicemailList.KeyUp += new KeyEventHandler(gridViewVoicemailList_KeyUp);

            gridViewVoicemailList.CustomDrawCell += new RowCellCustomDrawEventHandler(gridViewVoicemailList_CustomDrawCell);
            gridViewVoicemailList.MouseMove += new MouseEventHandler(gridViewVoicemailList_MouseMove);
            gridViewVoicemailList.MouseLeave += new EventHandler(gridViewVoicemailList_MouseLeave);
            gridViewVoicemailList.FocusedRowChanged += gridViewVoicemailList_FocusedRowChanged;
            gridViewVoicemailList.SelectionChanged += GridViewVoicemailList_SelectionChanged;
        }

        #endregion

        #region WidgetVoicemailList

        /// <summary>
        /// Restores the saved tab, time span and mailbox choice, fixes column widths and sort
        /// order, then marks the widget initialized and runs the first load. The order matters:
        /// m_appliedLastSelection is raised only after the restore, and m_initialized only after
        /// the layout, so the change events fired by the restore neither persist values nor load.
        /// </summary>
        private void WidgetVoicemailList_Load(object sender, EventArgs e)
        {
            m_mailboxFilterDefault = Properties.Settings.Default.VoicemailListMailboxFilter;
            m_mailboxFilterDefaultApplied = false;

            ApplySkin();

            // A saved index outside the current item range throws. The exception is swallowed and
            // the default selections stay.
            try
            {
                xtraTabControl.SelectedTabPageIndex = Properties.Settings.Default.VoicemailListTabIndex;
                comboBoxTimespan.SelectedIndex = Properties.Settings.Default.VoicemailListTimeFilter;                
            }
            catch (Exception) { }

            m_appliedLastSelection = true;

            // Makes the grid create its view now, before widths and sort order are applied to its
            // columns.
            gridControlVoicemailList.ForceInitialize();

            SetColumnWidths();

            WidgetCallList.AdjustGridControlDistanceToCombobox(comboBoxTimespan, gridControlVoicemailList);

            // Newest first. The server is also asked for descending order, so the grid keeps this
            // order after each rebind.
            columnDateTime.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;

            m_initialized = true;

            xtraTabControl.PaintStyleName = "MyCustomHiddenTabPages";

            // Does nothing while the main form reports no server connection; the list then loads
            // only on a later call to InitializeVoicemailList.
            InitializeVoicemailList();
        }

        /// <summary>
        /// Empties both lists at once without changing the refresh id, so a load that is still
        /// running can refill them.
        /// </summary>
        internal void ClearDisplayedVoicemailsAndRecordings()
        {
            m_voicemails.Clear();
            m_monitorings.Clear();
        }

        /// <summary>
        /// Ends a hover. The highlighted cell moves into the previous pair so it can be invalidated
        /// and redrawn plain, then both pairs are cleared. Returns early when nothing is
        /// highlighted.
        /// </summary>
        void ResetMouseOver(object sender)
        {
            if (null == m_currColumn)
                return;

            if (-1 == m_currRowHandle)
                return;

            m_prevColumn = m_currColumn;
            m_prevRowHandle = m_currRowHandle;

            m_currColumn = null;
            m_currRowHandle = -1;

            (sender as GridView)?.InvalidateRowCell(m_prevRowHandle, m_prevColumn);

            m_prevColumn = null;
            m_prevRowHandle = -1;
        }

        void gridViewVoicemailList_MouseLeave(object sender, EventArgs e)
        {
            ResetMouseOver(sender);
        }

        /// <summary>
        /// Highlights the call-button cell under the mouse. For a cell hit, the cell becomes
        /// current when its column index exceeds 4; otherwise the current pair is cleared. Then the
        /// previous cell is invalidated and the current one becomes the previous. Moving outside
        /// any row cell ends the hover through ResetMouseOver.
        /// </summary>
        void gridViewVoicemailList_MouseMove(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null)
                return;

            GridHitInfo hInfo = view.CalcHitInfo(e.Location);
            if (hInfo.HitTest == GridHitTest.RowCell)
            {
                if (hInfo.Column.AbsoluteIndex > m_columnIndexDuration)
                {
                    m_currColumn = hInfo.Column;
                    m_currRowHandle = hInfo.RowHandle;
                    view.InvalidateRowCell(hInfo.RowHandle, hInfo.Column);
                }
                else
                {
                    m_currColumn = null;
                    m_currRowHandle = -1;
                }

                // Repaints the cell that was highlighted on the previous move, so moving from the
                // call button onto another cell drops its highlight.
                if (-1 != m_prevRowHandle)
                {
                    if (null != m_prevColumn)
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
        /// Draws the call icon centered in the call column, or nothing when the cell value is null
        /// or empty, and lets every other cell draw normally. Example: for a 30 by 23 cell and a 16
        /// by 16 icon, the offsets are (30-16)/2 = 7 and (23-16)/2 = 3 with integer division. The
        /// hovered cell gets the selected-color icon.
        /// </summary>
        private void gridViewVoicemailList_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                bool highLight = false;
                // Marks the hovered cell handled. Only call-button cells can become the hovered
                // cell, and the branch below draws those in either case.
                if (e.Column == m_currColumn && e.RowHandle == m_currRowHandle)
                {
                    highLight = true;
                    e.Handled = true;
                }

                int columnIndex = e.Column.AbsoluteIndex;

                if (columnIndex == m_columnIndexMakeCall)
                {
                    if (!string.IsNullOrEmpty(e.CellValue as string))
                    {
                        Point position = new Point(
                            e.Bounds.X + (e.Bounds.Width - m_placeCallIcon.Width) / 2,
                            e.Bounds.Y + (e.Bounds.Height - m_placeCallIcon.Height) / 2
                            );

                        e.Graphics.DrawImage(highLight ? m_placeCallIconMouseOver : m_placeCallIcon, position);
                    }
                    // Marked handled even when no icon is drawn, so the phone number bound to this
                    // column never shows as text.
                    e.Handled = true;
                }

                if (e.Handled)
                    return;

                // Any drawing exception is swallowed, so one cell cannot break the grid paint.
                e.DefaultDraw();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only the plain Delete key deletes; with Shift, Ctrl or Alt held the key is ignored.
        /// </summary>
        void gridViewVoicemailList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;

            if (e.Modifiers != 0)
                return;

            DeleteSelectedRows();
        }

        /// <summary>
        /// Deletes every selected row of the bound list. It collects ids and entries, removes the
        /// entries from the local list first, then sends one delete request with all collected ids.
        /// Rows that are not of the bound list's entry type are skipped. With nothing selected, an
        /// empty id list is still sent.
        /// </summary>
        void DeleteSelectedRows()
        {
            if (gridControlVoicemailList.DataSource == m_voicemails)
            {
                List<string> voicemailIds = new List<string>();
                List<UccVoicemailListEntry> deletedVoicemailEntries = new List<UccVoicemailListEntry>();

                foreach (int rowHandle in gridViewVoicemailList.GetSelectedRows())
                {
                    if (!(gridControlVoicemailList.MainView.GetRow(rowHandle) is UccVoicemailListEntry row))
                        continue;

                    voicemailIds.Add(row.Id);
                    deletedVoicemailEntries.Add(row);
                }

                // remove voice recordings which are deleted from view so also after refresh they are not coming back
                foreach (UccVoicemailListEntry entry in deletedVoicemailEntries)
                {
                    m_voicemails.Remove(entry);
                }

                // delete voice recording from server
                m_serverConnection.DeleteVoicemailListEntries(voicemailIds);
            }
            else if (gridControlVoicemailList.DataSource == m_monitorings)
            {
                List<string> recordingIds = new List<string>();
                List<UccMonitorListEntry> deletedRecordingEntries = new List<UccMonitorListEntry>();

                foreach (int rowHandle in gridViewVoicemailList.GetSelectedRows())
                {
                    if (!(gridControlVoicemailList.MainView.GetRow(rowHandle) is UccMonitorListEntry row))
                        continue;

                    recordingIds.Add(row.Id);
                    deletedRecordingEntries.Add(row);
                }

                // remove voice recordings which are deleted from view so also after refresh they are not coming back
                foreach (UccMonitorListEntry entry in deletedRecordingEntries)
                {
                    m_monitorings.Remove(entry);
                }

                // delete voice recording from server
                m_serverConnection.DeleteMonitorListEntries(recordingIds);
            }

            // Repaints the grid after the local removals.
            gridViewVoicemailList.RefreshData();
        }

        /// <summary>
        /// A double-click that carries mouse data is accepted only for the left button; other event
        /// args go on. The hit point comes from the current cursor position because plain EventArgs
        /// has no location.
        /// </summary>
        void gridViewVoicemailList_DoubleClick(object sender, EventArgs e)
        {
            if (e is MouseEventArgs eMouseEventArgs)
            {
                if (eMouseEventArgs.Button != MouseButtons.Left)
                    return;
            }

            GridView view = (GridView)sender;
            Point pt = view.GridControl.PointToClient(Control.MousePosition);

            DoRowDoubleClick(view, pt);
        }

        /// <summary>
        /// Plays the row under the point. Clicks outside any row, such as on the header or on empty
        /// space, are ignored. The bound list decides which player call runs.
        /// </summary>
        void DoRowDoubleClick(GridView view, Point pt)
        {
            GridHitInfo info = view.CalcHitInfo(pt);

            if (!info.InRow && !info.InRowCell)
            {
                return;
            }

            if (gridControlVoicemailList.DataSource == m_voicemails)
            {
                PlayVoicemailForRowEntry(info.RowHandle);
            }
            else if (gridControlVoicemailList.DataSource == m_monitorings)
            {
                PlayMonitoringForRowEntry(info.RowHandle);
            }
        }

        /// <summary>
        /// Places a call to the entry's number from the given phone; the grid button and the
        /// single-phone menu item pass an empty phone id. Requests within one second of the last
        /// accepted one are dropped. For example, a click at 10.4 s after one at 9.8 s is ignored,
        /// and the timestamp stays at 9.8 s because it changes only when a request passes.
        /// </summary>
        private void PlaceCallToRowEntry(int rowHandle, string phoneId)
        {
            if (rowHandle < 0)
                return;

            // prevent flooding server with call requests
            if ((DateTime.Now - m_lastTimestampPlaceCallToRowEntry).TotalSeconds <= 1)
                return;

            m_lastTimestampPlaceCallToRowEntry = DateTime.Now;

            // Voicemail rows call their PhoneNumber; recording rows call their CallbackNumber.
            if (gridControlVoicemailList.DataSource == m_voicemails)
            {
                if (!(gridControlVoicemailList.MainView.GetRow(rowHandle) is UccVoicemailListEntry row))
                    return;

                m_logger.Info("Place call to: {0}", row.PhoneNumber);
                m_serverConnection.PlaceCallWithPhoneEx(row.PhoneNumber, phoneId, UccPhoneNumberSource.IsUciCallList, true);
            }
            else if (gridControlVoicemailList.DataSource == m_monitorings)
            {
                if (!(gridControlVoicemailList.MainView.GetRow(rowHandle) is UccMonitorListEntry row))
                    return;

                m_logger.Info("Place call to: {0}", row.CallbackNumber);
                m_serverConnection.PlaceCallWithPhoneEx(row.CallbackNumber, phoneId, UccPhoneNumberSource.IsUciCallList, true);
            }
        }

        /// <summary>
        /// Plays a voicemail by its id through the phone client. Negative row handles and rows
        /// without an id are ignored.
        /// </summary>
        private void PlayVoicemailForRowEntry(int rowHandle)
        {
            if (rowHandle < 0)
                return;

            string id = (gridControlVoicemailList.MainView.GetRow(rowHandle) as UccVoicemailListEntry)?.Id;
            if (string.IsNullOrEmpty(id))
                return;

            m_serverConnection.PhoneClient.PlayRecording(id, UccRecordingFileType.VoicemailFile);

            // On the inbox tab, playback also asks the server to move the entry to the Old folder.
            // This method does not change the shown list.
            if (xtraTabControl.SelectedTabPageIndex == 0)
            {
                // also move to archive after playback
                m_serverConnection.MoveVoicemailListEntry(id, UccVoicemailFolder.VoicemailOld);
            }
        }

        private void PlayMonitoringForRowEntry(int rowHandle)
        {
            if (rowHandle < 0)
                return;

            string id = (gridControlVoicemailList.MainView.GetRow(rowHandle) as UccMonitorListEntry)?.Id;
            if (string.IsNullOrEmpty(id))
                return;

            m_serverConnection.PhoneClient.PlayRecording(id, UccRecordingFileType.MonitoringFile);
        }

        /// <summary>
        /// A left click on the call column places a call with the default phone; other columns do
        /// nothing here.
        /// </summary>
        private void gridViewVoicemailList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            int columnIndex = e.Column.AbsoluteIndex;

            if (columnIndex == m_columnIndexMakeCall)
            {
                PlaceCallToRowEntry(e.RowHandle, string.Empty);
            }
        }

        private void gridViewVoicemailList_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            UpdateWavePlayerButtons();
        }

        private void GridViewVoicemailList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateWavePlayerButtons();
        }

        /// <summary>
        /// Gives the wave player the focused entry and its file type when exactly one row is
        /// selected; with none or several selected it gets an empty id and type None. The
        /// recordings tab reads the focused row as a monitoring entry and every other tab as a
        /// voicemail entry. A row of the other type, or an entry with an empty Id, yields an empty
        /// id and None.
        /// </summary>
        private void UpdateWavePlayerButtons()
        {
            // we can load one recording - so activate player buttons, for multiple ones disable player buttons
            UccRecordingFileType fileType = UccRecordingFileType.None;
            string entryIdOfFocusedRow = string.Empty;
            if (gridViewVoicemailList.SelectedRowsCount == 1)
            {
                int tabPageIndex = xtraTabControl.SelectedTabPageIndex;
                if (tabPageIndex == 3)
                {
                    UccMonitorListEntry entryOfFocusedRow = gridControlVoicemailList.MainView.GetRow(gridViewVoicemailList.FocusedRowHandle) as UccMonitorListEntry;
                    if (entryOfFocusedRow != null)
                    {
                        entryIdOfFocusedRow = entryOfFocusedRow.Id;
                        if (!string.IsNullOrEmpty(entryIdOfFocusedRow))
                        {
                            fileType = UccRecordingFileType.MonitoringFile;
                        }
                    }
                }
                else
                {
                    UccVoicemailListEntry entryOfFocusedRow = gridControlVoicemailList.MainView.GetRow(gridViewVoicemailList.FocusedRowHandle) as UccVoicemailListEntry;
                    if (entryOfFocusedRow != null)
                    {
                        entryIdOfFocusedRow = entryOfFocusedRow.Id;
                        if (!string.IsNullOrEmpty(entryIdOfFocusedRow))
                        {
                            fileType = UccRecordingFileType.VoicemailFile;
                        }
                    }
                }
            }
            visualWavePlayer1.CurrentEntryId = entryIdOfFocusedRow;
            visualWavePlayer1.CurrentFileType = fileType;

            // The player is told to archive after playback only on the inbox tab.
            if (xtraTabControl.SelectedTabPageIndex != 0)
                return;

            visualWavePlayer1.ArchiveAfterPlayback = true;
        }

        #region Voicemail list view setup

        /// <summary>
        /// Fills the time span combo. Its item index is later cast directly to
        /// UccCdrTimespanFilter, so the item order here has to line up with that enum's member
        /// values. Index 1 is the initial choice.
        /// </summary>
        private void UpdateTimespanFilter()
        {
            var items = comboBoxTimespan.Properties.Items;
            items.Clear();
            items.BeginUpdate();
            try
            {
                items.Add(UccUtils.GetString("ComboBoxTimeSpanToday"));
                items.Add(UccUtils.GetString("ComboBoxTimeSpanLast7Days"));
                items.Add(UccUtils.GetString("ComboBoxTimeSpanLast30Days"));
                items.Add(UccUtils.GetString("ComboBoxTimeSpanOlderEntries"));
            }
            finally { items.EndUpdate(); }

            comboBoxTimespan.SelectedIndex = 1;
        }

        private void UpdateTabPages()
        {
            xtraTabControl.TabPages.Add(UccUtils.GetString("VoicemailListInbox"));
            xtraTabControl.TabPages.Add(UccUtils.GetString("VoicemailListPrivate"));
            xtraTabControl.TabPages.Add(UccUtils.GetString("VoicemailListOld"));
            xtraTabControl.TabPages.Add(UccUtils.GetString("VoicemailListRecordings"));
        }

        #endregion

        #endregion

        #region InterfaceWidget

        public WidgetTypes WidgetType => WidgetTypes.WidgetVoicemailList;

        public void CalculateLayout()
        {
        }

        /// <summary>
        /// Reads the table formats again and copies their back and fore colors to each row state of
        /// the grid, so focused, selected and selection-hidden rows share the selected-row colors.
        /// The two combos and the wave player are reskinned too.
        /// </summary>
        public void ApplySkin()
        {
            m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
            m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
            m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");

            comboBoxCalltype.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorSelected);
            comboBoxTimespan.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorSelected);

            gridViewVoicemailList.Appearance.Empty.BackColor = m_emptySpaceFormat.BackColor;
            gridViewVoicemailList.Appearance.EvenRow.BackColor = m_evenRowFormat.BackColor;
            gridViewVoicemailList.Appearance.OddRow.BackColor = m_oddRowFormat.BackColor;
            gridViewVoicemailList.Appearance.FocusedRow.BackColor = m_selectedRowFormat.BackColor;
            gridViewVoicemailList.Appearance.HideSelectionRow.BackColor = m_selectedRowFormat.BackColor;
            gridViewVoicemailList.Appearance.SelectedRow.BackColor = m_selectedRowFormat.BackColor;

            gridViewVoicemailList.Appearance.HeaderPanel.ForeColor = m_headerFormat.ForeColor;
            gridViewVoicemailList.Appearance.EvenRow.ForeColor = m_evenRowFormat.ForeColor;
            gridViewVoicemailList.Appearance.OddRow.ForeColor = m_oddRowFormat.ForeColor;
            gridViewVoicemailList.Appearance.FocusedRow.ForeColor = m_selectedRowFormat.ForeColor;
            gridViewVoicemailList.Appearance.HideSelectionRow.ForeColor = m_selectedRowFormat.ForeColor;
            gridViewVoicemailList.Appearance.SelectedRow.ForeColor = m_selectedRowFormat.ForeColor;

            visualWavePlayer1.ApplySkin();

        }

        public Image GetPanelIcon()
        {
            Image panelIcon = UccSkinManager.RenderSvg("Panels", "window_option_voicemail.svg", UccSkinManager.UpScaleSize(44, 22));

            return ImageUtils.EnlargeCanvas(panelIcon, UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleVoicemailListPanel");
        }

        /// <summary>
        /// Routes server events. Voicemail list changes are ignored on the recordings tab, and
        /// recording list changes are ignored on every other tab. A voicemail event may carry a new
        /// entry, deleted ids and moved entries, and every part present is applied. A recording
        /// event applies only the first one present, either the new entry or the deleted ids. An
        /// event with none of these restarts the two-second reload timer.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            bool handled = false;

            switch (uccEvent.EventType)
            {
                case UccEventType.UccVoicemailListChangedEvent:
                    {
                        if (xtraTabControl.SelectedTabPageIndex == 3)
                            break;

                        var eventVoicemailListChanged = uccEvent as UccVoicemailListChangedEvent;

                        var newEntry = eventVoicemailListChanged?.NewEntry;
                        if (newEntry != null)
                        {
                            AddVoicemailListEntry(newEntry);
                            handled = true;
                        }

                        var deletedEntryIds = eventVoicemailListChanged?.DeletedEntryIds;
                        if (deletedEntryIds != null && deletedEntryIds.Count > 0)
                        {
                            RemoveVoicemailListEntriesById(deletedEntryIds);
                            handled = true;
                        }

                        // Each moved entry goes through AddVoicemailListEntry, which shows it only
                        // if its new folder is the shown tab and its id is not listed yet.
                        var movedEntries = eventVoicemailListChanged?.MovedEntries;
                        if (movedEntries != null && movedEntries.Count != 0)
                        {
                            // set new folder of this entry
                            foreach (UccVoicemailListEntry movedEntry in movedEntries)
                            {
                                AddVoicemailListEntry(movedEntry);
                            }
                            handled = true;
                        }

                        if (handled)
                            break;

                        // Change restarts the countdown each time, so five such events 500 ms
                        // apart lead to one reload two seconds after the last.
                        m_delayListRefresh.Change(2000, Timeout.Infinite);
                    }
                    break;

                case UccEventType.UccMonitorListChangedEvent:
                    {
                        if (xtraTabControl.SelectedTabPageIndex != 3)
                            break;

                        var eventMonitorListChanged = uccEvent as UccMonitorListChangedEvent;

                        var newEntry = eventMonitorListChanged?.NewEntry;
                        if (newEntry != null)
                        {
                            AddMonitorListEntry(newEntry);
                            break;
                        }

                        var deletedEntryIds = eventMonitorListChanged?.DeletedEntryIds;
                        if (deletedEntryIds != null && deletedEntryIds.Count > 0)
                        {
                            RemoveMonitorListEntriesById(deletedEntryIds);
                            break;
                        }

                        m_delayListRefresh.Change(2000, Timeout.Infinite);
                    }
                    break;

                // Playback state goes to the wave player whichever tab is shown.
                case UccEventType.UccWavePlaybackStateEvent:
                    visualWavePlayer1.OnUccEvent(uccEvent);
                    break;
            }
        }

        /// <summary>
        /// Adds a live voicemail entry if it fits the shown folder and mailbox and is not listed
        /// yet. When a resolver is ready, an empty name or "---" is replaced by a name resolved
        /// from the number; the entry object itself is changed.
        /// </summary>
        private void AddVoicemailListEntry(UccVoicemailListEntry newVoicemailListEntry)
        {
            if (!DoesEntryMatchSelectedViewFilters(newVoicemailListEntry))
                return;

            if (string.IsNullOrEmpty(newVoicemailListEntry.Name) || newVoicemailListEntry.Name == "---")
            {
                if (!string.IsNullOrEmpty(newVoicemailListEntry.PhoneNumber))
                {
                    if (m_serverConnection.ContactResolver.HasReadyResolvers())
                    {
                        if (m_serverConnection.ContactResolver.ResolveNumberToName(newVoicemailListEntry.PhoneNumber, out string resolvedName, out UccResolvedContact contact))
                        {
                            newVoicemailListEntry.Name = resolvedName;
                        }
                    }
                }
            }

            // The duplicate check and the add run under the same lock the loaders hold when they
            // swap the list contents.
            lock (m_currentListRefreshId)
            {
                // check entry already exists (e.g. mail box item)
                foreach (UccVoicemailListEntry vme in m_voicemails)
                {
                    if (vme.Id == newVoicemailListEntry.Id)
                        return;
                }

                m_voicemails.Add(newVoicemailListEntry);
            }
        }

        private void RemoveVoicemailListEntriesById(List<string> deletedEntryIds)
        {
            foreach (string deletedEntryId in deletedEntryIds)
            {
                RemoveVoicemailListEntryById(deletedEntryId);
            }
        }

        /// <summary>
        /// Removes the first entry with the given id, and unknown ids are ignored. The break right
        /// after Remove is needed because continuing a foreach over a list that has just changed
        /// throws.
        /// </summary>
        private void RemoveVoicemailListEntryById(string deletedVoicemailId)
        {
            lock (m_currentListRefreshId)
            {
                foreach (UccVoicemailListEntry vme in m_voicemails)
                {
                    if (vme.Id != deletedVoicemailId)
                        continue;

                    m_voicemails.Remove(vme);
                    break;
                }
            }
        }

        /// <summary>
        /// Same duplicate check and add as for voicemails, without name resolution.
        /// </summary>
        private void AddMonitorListEntry(UccMonitorListEntry newMonitorListEntry)
        {
            if (!DoesEntryMatchSelectedViewFilters(newMonitorListEntry))
                return;

            lock (m_currentListRefreshId)
            {
                // check entry already exists (e.g. mail box item)
                foreach (UccMonitorListEntry vme in m_monitorings)
                {
                    if (vme.Id == newMonitorListEntry.Id)
                        return;
                }

                m_monitorings.Add(newMonitorListEntry);
            }
        }

        private void RemoveMonitorListEntriesById(List<string> deletedEntryIds)
        {
            foreach (string deletedEntryId in deletedEntryIds)
            {
                RemoveMonitorListEntryById(deletedEntryId);
            }
        }

        private void RemoveMonitorListEntryById(string deletetedMonitoringId)
        {
            lock (m_currentListRefreshId)
            {
                foreach (UccMonitorListEntry me in m_monitorings)
                {
                    if (me.Id != deletetedMonitoringId)
                        continue;

                    m_monitorings.Remove(me);
                    break;
                }
            }
        }

        /// <summary>
        /// Decides whether a live voicemail entry belongs in the current view. It never does on the
        /// recordings tab. Otherwise its folder must match the tab (1 private, 2 old, anything else
        /// inbox), and when a mailbox is chosen its MailboxId must equal that mailbox's id. With
        /// all mailboxes chosen (empty filter), any mailbox matches. The time span is not checked.
        /// </summary>
        private bool DoesEntryMatchSelectedViewFilters(UccVoicemailListEntry voicemailListEntry)
        {
            if (xtraTabControl.SelectedTabPageIndex == 3)
                return false;

            int selectedMailFilterId = comboBoxCalltype.SelectedIndex;
            m_viewMailboxFilter.TryGetValue(selectedMailFilterId, out string mailFilter);

            UccVoicemailFolder selectedFolder = UccVoicemailFolder.VoicemailInbox;
            switch (xtraTabControl.SelectedTabPageIndex)
            {
                case 1:
                    selectedFolder = UccVoicemailFolder.VoicemailPrivate;
                    break;
                case 2:
                    selectedFolder = UccVoicemailFolder.VoicemailOld;
                    break;
                case 0:
                default:
                    selectedFolder = UccVoicemailFolder.VoicemailInbox;
                    break;
            }
            if (voicemailListEntry.VoicemailFolder != selectedFolder)
                return false;

            if (string.IsNullOrEmpty(mailFilter))
                return true;

            if (voicemailListEntry.MailboxId != mailFilter)
                return false;

            return true;
        }

        /// <summary>
        /// Recording entries fit only on the recordings tab; no other filter applies.
        /// </summary>
        private bool DoesEntryMatchSelectedViewFilters(UccMonitorListEntry monitorListEntry)
        {
            if (xtraTabControl.SelectedTabPageIndex != 3)
                return false;

            return true;
        }

        // delay loading callback
        private void OnTimerDelayLoad(object state)
        {
            // The timer callback runs on a thread-pool thread, so the reload is marshalled onto
            // the UI thread through the main form. The view is not cleared first, so the old list
            // stays visible until the new one replaces it.
            m_mainForm.BeginInvoke(new Action(() =>
            {
                // invalidate vm list and reload entries in GUI thread
                UpdateMonitoringsOrVoicemails(false);
            }));
        }

        #endregion

        #region utilities

        /// <summary>
        /// Scales the row height and fixes the call column at a width of 30, scaled, by setting
        /// width, minimum and maximum to the same value so it cannot be resized. A saved width of 0
        /// means none is stored and leaves the designer width.
        /// </summary>
        internal void SetColumnWidths()
        {
            gridViewVoicemailList.RowHeight = UccSkinManager.UpScale(23);

            columnPlaceCall.Width = columnPlaceCall.MaxWidth = columnPlaceCall.MinWidth = UccSkinManager.UpScale(30);
            if (Properties.Settings.Default.ColumnWidthVoicemailListName != 0) columnName.Width = Properties.Settings.Default.ColumnWidthVoicemailListName;
            if (Properties.Settings.Default.ColumnWidthVoicemailListNumber != 0) columnNumber.Width = Properties.Settings.Default.ColumnWidthVoicemailListNumber;
            if (Properties.Settings.Default.ColumnWidthVoicemailListCalledGroup != 0) columnCalledGroup.Width = Properties.Settings.Default.ColumnWidthVoicemailListCalledGroup;
            if (Properties.Settings.Default.ColumnWidthVoicemailListDateTime != 0) columnDateTime.Width = Properties.Settings.Default.ColumnWidthVoicemailListDateTime;
            if (Properties.Settings.Default.ColumnWidthVoicemailListDuration != 0) columnDuration.Width = Properties.Settings.Default.ColumnWidthVoicemailListDuration;
        }

        /// <summary>
        /// Copies the current widths of the five resizable columns into the settings. The call
        /// column is left out because its width is fixed.
        /// </summary>
        internal void GetColumnWidths()
        {
            Properties.Settings.Default.ColumnWidthVoicemailListName = columnName.Width;
            Properties.Settings.Default.ColumnWidthVoicemailListNumber = columnNumber.Width;
            Properties.Settings.Default.ColumnWidthVoicemailListCalledGroup = columnCalledGroup.Width;
            Properties.Settings.Default.ColumnWidthVoicemailListDateTime = columnDateTime.Width;
            Properties.Settings.Default.ColumnWidthVoicemailListDuration = columnDuration.Width;
        }

        /// <summary>
        /// Rebuilds the mailbox combo from the server before loading, because the load reads its
        /// mailbox filter from that combo.
        /// </summary>
        internal void InitializeVoicemailList()
        {
            if (!m_mainForm.UciConnected)
                return;

            UpdateMailboxFilter();
            UpdateMonitoringsOrVoicemails(false);
        }

        /// <summary>
        /// Loads the shown voicemail folder page by page on a background task and swaps the result
        /// into m_voicemails on the UI thread. The filters are read from the controls here, on the
        /// UI thread, and captured for the task. While the context menu is open, the load is
        /// postponed until it closes.
        /// </summary>
        private void LoadVoicemailListAsync(bool clearViewBeforeLoad)
        {
            if (!m_initialized)
                return;

            if (m_popUpMenuVisible)
            {
                m_logger.Trace("Delay load of list till pop up menu is closed");
                m_refreshListAfterPopUpMenuClose = true;
                return;
            }

            // A fresh GUID marks this load as the newest. Any load started earlier sees the
            // mismatch at its next check and stops without publishing.
            string listRefreshId = Guid.NewGuid().ToString();
            lock (m_currentListRefreshId)
            {
                m_currentListRefreshId = listRefreshId;
                // Clearing empties both lists, so a view switch shows nothing from the previous
                // view while the new data loads.
                if (clearViewBeforeLoad)
                {
                    m_voicemails.Clear();
                    m_monitorings.Clear();
                }
            }

            try
            {
                UccCdrTimespanFilter timespan = (UccCdrTimespanFilter)comboBoxTimespan.SelectedIndex;

                // Number of days back for GetStartAndEndDate: today 1, last 30 days 30, all 0.
                // Last 7 days and any value not named here fall back to 7.
                int days = 30;

                int selectedMailFilterId = comboBoxCalltype.SelectedIndex;
                m_viewMailboxFilter.TryGetValue(selectedMailFilterId, out string mailFilter);

                switch (timespan)
                {
                    case UccCdrTimespanFilter.CdrToday:
                        days = 1;
                        break;
                    case UccCdrTimespanFilter.CdrLast30Days:
                        days = 30;
                        break;
                    case UccCdrTimespanFilter.All:
                        days = 0;
                        break;
                    case UccCdrTimespanFilter.CdrLast7Days:
                    default:
                        days = 7;
                        break;
                }

                UccVoicemailFolder folder = UccVoicemailFolder.VoicemailInbox;
                switch (xtraTabControl.SelectedTabPageIndex)
                {
                    case 1:
                        folder = UccVoicemailFolder.VoicemailPrivate;
                        break;
                    case 2:
                        folder = UccVoicemailFolder.VoicemailOld;
                        break;
                    case 0:
                    default:
                        folder = UccVoicemailFolder.VoicemailInbox;
                        break;
                }

                // Everything inside this task runs off the UI thread, including the server calls
                // and the name lookups; only the final swap is posted back.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        UccUtils.GetStartAndEndDate(days, out DateTime endDate, out DateTime startDate);

                        HashSet<string> alreadyAddedEntries = new HashSet<string>();
                        List<UccVoicemailListEntry> newVoicemailList = new List<UccVoicemailListEntry>();

                        int lastPosition = 0;
                        // Pages of 30 are requested at offsets 0, 30, 60 and so on, until a page
                        // comes back with fewer than 30 entries. Example: 65 matching entries take
                        // three requests returning 30, 30 and 5. Exactly 60 also take three, the
                        // last returning 0.
                        int pageSize = 30;

                        lock (m_currentListRefreshId)
                        {
                            if (listRefreshId != m_currentListRefreshId)
                                return;
                        }

                        List<UccVoicemailListEntry> page;
                        do
                        {
                            page = m_serverConnection.GetVoicemailList(
                                startDate,
                                endDate,
                                mailFilter,
                                folder,
                                UccVoicemailListEntryProperties.BaseData | UccVoicemailListEntryProperties.ContactData,
                                UccOrderDirection.OrderDescending,
                                lastPosition,
                                pageSize);

                            lastPosition += pageSize;

                            // resolve numbers
                            foreach (UccVoicemailListEntry entry in page)
                            {
                                string resolvedName = string.Empty;
                                UccResolvedContact contact = null;
                                // Names are resolved here, off the UI thread, before the entries
                                // are shown. A number that does not resolve leaves the name as
                                // received.
                                if (string.IsNullOrEmpty(entry.Name) || entry.Name == "---")
                                {
                                    if (!string.IsNullOrEmpty(entry.PhoneNumber))
                                    {
                                        if (m_serverConnection.ContactResolver.HasReadyResolvers())
                                        {
                                            if (m_serverConnection.ContactResolver.ResolveNumberToName(entry.PhoneNumber, out resolvedName, out contact))
                                            {
                                                entry.Name = resolvedName;
                                            }
                                        }
                                    }
                                }
                            }

                            // Checked after each page, so a load that has been superseded stops
                            // fetching further pages.
                            lock (m_currentListRefreshId)
                            {
                                if (listRefreshId != m_currentListRefreshId)
                                    return;
                            }

                            // An id already taken from an earlier page is skipped, so an entry
                            // returned twice across pages appears only once.
                            foreach (UccVoicemailListEntry vme in page)
                            {
                                if (alreadyAddedEntries.Contains(vme.Id))
                                    continue;

                                alreadyAddedEntries.Add(vme.Id);
                                newVoicemailList.Add(vme);
                            }

                        } while (pageSize <= page.Count);

                        // Published on the UI thread only if this load is still the newest. The
                        // list is refilled and the grid bound to it, which is how the grid
                        // switches from recordings back to voicemails.
                        m_mainForm.BeginInvoke(new Action(() =>
                        {
                            lock (m_currentListRefreshId)
                            {
                                if (listRefreshId != m_currentListRefreshId)
                                    return;

                                m_voicemails.Clear();
                                m_voicemails.AddRange(newVoicemailList);
                                gridControlVoicemailList.DataSource = m_voicemails;
                                UpdateWavePlayerButtons();
                            }
                        }));
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("LoadVoicemailListAsync", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Caught exception on updating voicemails", ex);
            }

            // Runs at once, before the background load finishes, on whatever rows are shown now;
            // the publish step calls it again afterwards.
            UpdateWavePlayerButtons();
        }

        /// <summary>
        /// Same paging, name resolution, newest-load checks and publish as the voicemail loader,
        /// but for recordings. There is no mailbox or folder filter, and the load is not postponed
        /// while the context menu is open. The result goes into m_monitorings, and the grid is
        /// rebound to it.
        /// </summary>
        private void LoadMonitoringsAsync(bool clearViewBeforeLoad)
        {
            if (!m_initialized)
                return;

            string listRefreshId = Guid.NewGuid().ToString();
            lock (m_currentListRefreshId)
            {
                m_currentListRefreshId = listRefreshId;
                if (clearViewBeforeLoad)
                {
                    m_voicemails.Clear();
                    m_monitorings.Clear();
                }
            }

            try
            {
                UccCdrTimespanFilter timespan = (UccCdrTimespanFilter)comboBoxTimespan.SelectedIndex;

                int days = 30;
                switch (timespan)
                {
                    case UccCdrTimespanFilter.CdrToday:
                        days = 1;
                        break;
                    case UccCdrTimespanFilter.CdrLast30Days:
                        days = 30;
                        break;
                    case UccCdrTimespanFilter.All:
                        days = 0;
                        break;
                    case UccCdrTimespanFilter.CdrLast7Days:
                    default:
                        days = 7;
                        break;
                }

                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        UccUtils.GetStartAndEndDate(days, out DateTime endDate, out DateTime startDate);

                        var alreadyAddedBefore = new HashSet<string>();
                        var newMonitoringList = new List<UccMonitorListEntry>();

                        int lastPosition = 0;
                        int pageSize = 30;

                        lock (m_currentListRefreshId)
                        {
                            if (listRefreshId != m_currentListRefreshId)
                                return;
                        }

                        List<UccMonitorListEntry> page;
                        do
                        {
                            // Same 30-entry paging as for voicemails: the loop ends on the first
                            // page with fewer than 30 entries.
                            page = m_serverConnection.GetMonitorList(
                                startDate,
                                endDate,
                                UccMonitorListEntryProperties.BaseData | UccMonitorListEntryProperties.ContactData,
                                UccOrderDirection.OrderDescending,
                                lastPosition,
                                pageSize);

                            lastPosition += pageSize;

                            foreach (var entry in page)
                            {
                                string resolvedName = string.Empty;
                                UccResolvedContact contact = null;
                                if (string.IsNullOrEmpty(entry.Name) || entry.Name == "---")
                                {
                                    if (!string.IsNullOrEmpty(entry.PhoneNumber))
                                    {
                                        if (m_serverConnection.ContactResolver.HasReadyResolvers())
                                        {
                                            if (m_serverConnection.ContactResolver.ResolveNumberToName(entry.PhoneNumber, out resolvedName, out contact))
                                            {
                                                entry.Name = resolvedName;
                                            }
                                        }
                                    }
                                }
                            }

                            lock (m_currentListRefreshId)
                            {
                                if (listRefreshId != m_currentListRefreshId)
                                    return;
                            }

                            foreach (var recording in page)
                            {
                                if (alreadyAddedBefore.Contains(recording.Id))
                                    continue;

                                alreadyAddedBefore.Add(recording.Id);
                                newMonitoringList.Add(recording);
                            }

                        } while (page.Count >= pageSize);

                        m_mainForm.BeginInvoke(new Action(() =>
                        {
                            lock (m_currentListRefreshId)
                            {
                                if (listRefreshId != m_currentListRefreshId)
                                    return;

                                m_monitorings.Clear();
                                m_monitorings.AddRange(newMonitoringList);
                                gridControlVoicemailList.DataSource = m_monitorings;
                                UpdateWavePlayerButtons();
                            }
                        }));
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("LoadMonitoringsAsync", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Caught exception on updating monitorings", ex);
            }

            UpdateWavePlayerButtons();
        }

        /// <summary>
        /// Rebuilds the mailbox combo: first an all-mailboxes item mapped to an empty id, then one
        /// item per server mailbox, with each item's index recorded in m_viewMailboxFilter. The
        /// first rebuild that finds the mailbox id saved in settings selects it. After that, the
        /// item whose caption equals the previously shown text is reselected, with all mailboxes at
        /// index 0 as the fallback.
        /// </summary>
        private void UpdateMailboxFilter()
        {
            var items = comboBoxCalltype.Properties.Items;
            if (items == null)
                return;

            // Read before the items are cleared, so the previous choice can be found again by its
            // caption.
            string mailboxSelectedByUser = comboBoxCalltype.Text;

            int frontPosUserWishesToSelect = 0;
            int frontPosDefaultMailboxIdFromSettings = -1;

            m_updatingMailboxFilter = true;

            m_viewMailboxFilter.Clear();

            items.Clear();
            items.BeginUpdate();

            try
            {
                string mailboxName = UccUtils.GetString("ComboboxVoicemailsAllMailboxes");
                var entryPos = items.Add(mailboxName);
                // An empty id means no mailbox filter. If the saved default is also empty, this
                // item counts as the saved choice.
                m_viewMailboxFilter[entryPos] = "";
                if (m_mailboxFilterDefault == "")
                    frontPosDefaultMailboxIdFromSettings = entryPos;
                if (mailboxName == mailboxSelectedByUser)   // restore user selected mailbox filter after clearing list
                    frontPosUserWishesToSelect = entryPos;

                var mailboxes = m_serverConnection.GetMailboxes();
                if (mailboxes != null)
                {
                    foreach (var mailbox in mailboxes)
                    {
                        mailboxName = mailbox.MailboxName;
                        entryPos = items.Add(mailboxName);
                        m_viewMailboxFilter[entryPos] = mailbox.MailboxId;
                        if (m_mailboxFilterDefault == mailbox.MailboxId)
                            frontPosDefaultMailboxIdFromSettings = entryPos;
                        if (mailboxName == mailboxSelectedByUser) // restore user selected mailbox filter after clearing list
                            frontPosUserWishesToSelect = entryPos;
                    }
                }
            }
            finally
            {
                items.EndUpdate();
            }

            // Example: if the saved id is found at index 3 on the first rebuild, index 3 is
            // selected and the flag is set. A later rebuild selects the item whose caption matched
            // the old text, or 0 if none did, even while the saved id is still present.
            if (!m_mailboxFilterDefaultApplied && frontPosDefaultMailboxIdFromSettings != -1)
            {
                // load mailbox last selected from the settings the first time
                m_mailboxFilterDefaultApplied = true;
                comboBoxCalltype.SelectedIndex = frontPosDefaultMailboxIdFromSettings;
            }
            else
            {
                // restore user selected mailbox filter after clearing list
                comboBoxCalltype.SelectedIndex = frontPosUserWishesToSelect;
            }

            m_updatingMailboxFilter = false;
        }

        /// <summary>
        /// Tab 3 loads recordings; any other tab loads its voicemail folder.
        /// </summary>
        private void UpdateMonitoringsOrVoicemails(bool clearViewBeforeLoad)
        {
            //  find out which is the selected view: Monitoring or Voicemail with folder selection
            int selectedTabPage = xtraTabControl.SelectedTabPageIndex;

            if (selectedTabPage == 3)
            {
                // monitorings entry page selected
                LoadMonitoringsAsync(clearViewBeforeLoad);
            }
            else
            {
                // it must be a voicemail page
                LoadVoicemailListAsync(clearViewBeforeLoad);
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Once the restore is over, stores the tab in the settings, hides the mailbox combo on the
        /// recordings tab where it has no effect, and reloads with a cleared view.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (m_appliedLastSelection)
            {
                Properties.Settings.Default.VoicemailListTabIndex = xtraTabControl.SelectedTabPageIndex;
            }
            
            bool onewVisibility = true;
            if (xtraTabControl.SelectedTabPageIndex == 3)
                onewVisibility = false;
            comboBoxCalltype.Visible = onewVisibility;

            UpdateMonitoringsOrVoicemails(true);
        }

        /// <summary>
        /// Stores the time span in the settings unless index 3 is chosen, so that choice is not
        /// restored on the next start. Then reloads with a cleared view and gives focus back to the
        /// grid.
        /// </summary>
        private void comboBoxTimespan_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_appliedLastSelection && comboBoxTimespan.SelectedIndex != 3)
            {
                Properties.Settings.Default.VoicemailListTimeFilter = comboBoxTimespan.SelectedIndex;
            }

            UpdateMonitoringsOrVoicemails(true);

            gridControlVoicemailList.Select();
        }

        /// <summary>
        /// The chosen mailbox id is stored in the settings even while UpdateMailboxFilter is
        /// rebuilding. The reload is skipped then, because InitializeVoicemailList, which runs the
        /// rebuild, loads right after it.
        /// </summary>
        private void comboBoxCalltype_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_appliedLastSelection)
            {
                int selectedMailFilterId = comboBoxCalltype.SelectedIndex;
                m_viewMailboxFilter.TryGetValue(selectedMailFilterId, out string mailFilter);
                Properties.Settings.Default.VoicemailListMailboxFilter = mailFilter;
            }

            if (m_updatingMailboxFilter)
                return;

            UpdateMonitoringsOrVoicemails(true);

            gridControlVoicemailList.Select();
        }

        /// <summary>
        /// Only right-button presses open the row menu, and the hit is computed from the press
        /// location.
        /// </summary>
        private void gridControlVoicemailList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            GridHitInfo hi = gridViewVoicemailList.CalcHitInfo(e.Location);

            DoShowMenu(hi);
        }

        /// <summary>
        /// Builds the context menu for the data row under the click. Voicemail tabs get move items
        /// for the two folders other than the shown one. Play, call, copy number, e-mail,
        /// configured web actions, delete and reload items follow. Each item carries in its Tag
        /// what its click handler needs.
        /// </summary>
        private void DoShowMenu(GridHitInfo hi)
        {
            if (!hi.InRowCell)
            {
                return;
            }

            if (hi.RowHandle < 0)
            {
                return;
            }

            // The row is cast to both entry types. For a data row at most one cast succeeds, and
            // whether the voicemail cast did decides which play and e-mail items are added.
            // Recording rows leave the id empty and use CallbackNumber as the number.
            UccVoicemailListEntry voicemailEntry = gridControlVoicemailList.MainView.GetRow(hi.RowHandle) as UccVoicemailListEntry;
            UccMonitorListEntry monitoringEntry = gridControlVoicemailList.MainView.GetRow(hi.RowHandle) as UccMonitorListEntry;
            if (voicemailEntry == null && monitoringEntry == null)
                return;

            string phoneNumber;
            string id = string.Empty;
            bool isVoicemailListEntry = false;
            if (voicemailEntry != null)
            {
                phoneNumber = voicemailEntry.PhoneNumber;
                id = voicemailEntry.Id;
                isVoicemailListEntry = true;
            }
            else
            {
                phoneNumber = monitoringEntry.CallbackNumber;
            }

            PopUpMenuEx popupMenu = new PopUpMenuEx(m_barManager, true);

            if (xtraTabControl.SelectedTabPageIndex != 3)
            {
                // if current tab page is NOT monitoring, the page is assumed to show voicemails

                if (xtraTabControl.SelectedTabPageIndex != 0)
                {
                    // not already in inbox, show entry to move voicemail to inbox
                    var moveToInboxItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuVoicemailMoveToInbox"))
                    {
                        Tag = new VoicemailEntryContextMenuTag(UccVoicemailFolder.VoicemailInbox)
                    };
                    moveToInboxItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(item_ItemClickMoveVoicemails);
                    popupMenu.AddItem(moveToInboxItem);
                }

                if (xtraTabControl.SelectedTabPageIndex != 1)
                {
                    // not already in private voicemail, show entry to move voicemail to private voicemails
                    var moveToPrivateItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuVoicemailMoveToPrivate"))
                    {
                        Tag = new VoicemailEntryContextMenuTag(UccVoicemailFolder.VoicemailPrivate)
                    };
                    moveToPrivateItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(item_ItemClickMoveVoicemails);
                    popupMenu.AddItem(moveToPrivateItem);
                }

                if (xtraTabControl.SelectedTabPageIndex != 2)
                {
                    // not already in old voicemail, show entry to move voicemail to old voicemails
                    var moveToOldboxItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuVoicemailMoveToOld"))
                    {
                        Tag = new VoicemailEntryContextMenuTag(UccVoicemailFolder.VoicemailOld)
                    };
                    moveToOldboxItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(item_ItemClickMoveVoicemails);
                    popupMenu.AddItem(moveToOldboxItem);
                }
            }

            // add context menu for voicemail when it is a voicemail list entry
            if (isVoicemailListEntry)
            {
                // The row handle is captured when the menu opens; the click handler looks the row
                // up again at click time.
                var playItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuVoicemailPlayback"))
                {
                    Tag = hi.RowHandle
                };
                playItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(playVoicemail_ItemClick);
                popupMenu.AddItem(playItem);

                // Tagged with the entry id, which its handler passes to CallVoicemailWithPhone.
                var playWithItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuVoicemailCallWithPhone"))
                {
                    Tag = id
                };
                playWithItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(playVoicemailWithPhone_ItemClick);
                popupMenu.AddItem(playWithItem);
            }
            else
            {
                var playItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuMonitoringPlayback"))
                {
                    Tag = hi.RowHandle
                };
                playItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(playMonitoring_ItemClick);
                popupMenu.AddItem(playItem);
            }

            // Call and copy items appear only when the entry has a number.
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                List<string> phoneIdList = m_serverConnection.PhoneClient.GetPhoneIds();
                var ownDeviceName = m_serverConnection.PhoneClient.SipDeviceNameWithPrefix;
                // With more than one phone, a submenu lists each phone id, and the own soft phone
                // gets a friendly caption followed by its id. With one phone or none, a single
                // item places the call with an empty phone id.
                if (phoneIdList.Count > 1)
                {
                    var subMenuEntry = new DevExpress.XtraBars.BarSubItem(m_barManager, UccUtils.GetString("MenuCallListPlaceCall"));
                    popupMenu.AddItem(subMenuEntry);
                    foreach (string phoneId in phoneIdList)
                    {
                        string caption = phoneId;
                        if (phoneId == ownDeviceName)
                            caption = UccUtils.GetString("FriendlyNameSoftPhone") + " (" + phoneId + ")";
                        var placeCallItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, caption)
                        {
                            Tag = new PaceCallMenuItemData(hi.RowHandle, phoneId)
                        };
                        placeCallItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(placeCall_ItemClick);
                        subMenuEntry.AddItem(placeCallItem);
                    }
                }
                else
                {
                    var placeCallItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListPlaceCall"));
                    placeCallItem.Tag = new PaceCallMenuItemData(hi.RowHandle, "");
                    placeCallItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(placeCall_ItemClick);
                    popupMenu.AddItem(placeCallItem);
                }

                // show entry to copy phone number from voicemail list entry where other menu entries are/were shown
                var calleeNummerToClipboardItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuEntryCopyPhoneNumber"))
                {
                    Tag = phoneNumber
                };
                calleeNummerToClipboardItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(copyNumber_ItemClick);
                popupMenu.AddItem(calleeNummerToClipboardItem);
            }

            // The e-mail item carries the whole entry, so its handler can build the subject from
            // name, number and start time.
            if (isVoicemailListEntry)
            {
                var emailItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuCallForwardCallInfoAsEMail"))
                {
                    Tag = voicemailEntry
                };
                emailItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(itemEMail_ItemClick);
                popupMenu.AddItem(emailItem);
            }
            else
            {
                var emailItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuCallForwardCallInfoAsEMail"))
                {
                    Tag = monitoringEntry
                };
                emailItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(itemEMailMonitoring_ItemClick);
                popupMenu.AddItem(emailItem);
            }

            // show call response actions if exist (except for hidden entries which have no id/clip and no number)
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                var callResponseUrlList = m_mainForm.GetCallResponseUrlsForCallMenu();
                if (callResponseUrlList != null && callResponseUrlList.Count > 0)
                {
                    foreach (var webLink in callResponseUrlList)
                    {
                        var showCallResponseUrlItem = new DevExpress.XtraBars.BarButtonItem(m_barManager, webLink.Name)
                        {
                            Tag = isVoicemailListEntry ? new CallResponseMenuItemData(webLink, voicemailEntry as UccVoicemailListEntry) : new CallResponseMenuItemData(webLink, monitoringEntry as UccMonitorListEntry)
                        };
                        showCallResponseUrlItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(popUpMenu_ShowCallResponseUrlClicked);
                        popupMenu.AddItem(showCallResponseUrlItem);
                    }
                }
            }

            // Delete acts on all selected rows, not only the clicked one, and so do the move
            // items.
            var item = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListEntryDelete"));
            item.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(itemDelete_ItemClick);
            popupMenu.AddItem(item);

            var item2 = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListReloadListFromServer"));
            item2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(itemRefresh_ItemClick);
            popupMenu.AddItem(item2);

            if (popupMenu.ItemLinks.Count == 0)
                return;

            popupMenu.CloseUp += new EventHandler(PopUpMenu_CloseUp);
            // Set before showing the menu, so loads requested while it is open are postponed;
            // PopUpMenu_CloseUp clears it.
            m_popUpMenuVisible = true;
            popupMenu.ShowPopup(m_barManager, gridControlVoicemailList.PointToScreen(hi.HitPoint));
        }

        /// <summary>
        /// Clears the menu flag and, if a reload was postponed in the meantime, runs the voicemail
        /// loader once with a cleared view.
        /// </summary>
        private void PopUpMenu_CloseUp(object sender, EventArgs e)
        {
            m_popUpMenuVisible = false;

            if (!m_refreshListAfterPopUpMenuClose)
                return;

            m_logger.Trace("Pop up menu closed, reload list");
            m_refreshListAfterPopUpMenuClose = false;

            LoadVoicemailListAsync(true);
        }

        /// <summary>
        /// Copies the number stored in the item's Tag; an empty or missing number does nothing.
        /// </summary>
        void copyNumber_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!((e.Item as DevExpress.XtraBars.BarButtonItem).Tag is string phoneNumber))
                return;

            if (string.IsNullOrEmpty(phoneNumber))
                return;

            KeyboardHelper.PutClipboardText(phoneNumber);
        }

        /// <summary>
        /// Builds the subject from the entry. The long format with name, number and time is used
        /// when there is a name that differs from the number; otherwise the short format with
        /// number and time is used. The time uses the "f" pattern, full date with short time. The
        /// subject is sent as both subject and body, with an empty recipient.
        /// </summary>
        void itemEMail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!((e.Item as DevExpress.XtraBars.BarButtonItem).Tag is UccVoicemailListEntry voicemailEntry))
                return;

            string name = voicemailEntry.Name;
            string number = voicemailEntry.PhoneNumber;
            bool nameAvailable = (!string.IsNullOrEmpty(name) && name != number);
            string timeString = voicemailEntry.StartTime.ToString("f");

            string subjectShort = UccUtils.GetString("VoicemailListEmailSubject");
            string subjectLong = UccUtils.GetString("VoicemailListEmailSubjectLong");

            string subject = nameAvailable ? string.Format(subjectLong, name, number, timeString) : string.Format(subjectShort, number, timeString);

            m_serverConnection.PhoneClient.SendEMail(string.Empty, subject, subject);
        }

        /// <summary>
        /// Same subject rule as for voicemails, using the recording's PhoneNumber and the
        /// monitoring text resources.
        /// </summary>
        void itemEMailMonitoring_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!((e.Item as DevExpress.XtraBars.BarButtonItem).Tag is UccMonitorListEntry monitoringEntry))
                return;

            string name = monitoringEntry.Name;
            string number = monitoringEntry.PhoneNumber;
            bool nameAvailable = (!string.IsNullOrEmpty(name) && name != number);
            string timeString = monitoringEntry.StartTime.ToString("f");

            string subjectShort = UccUtils.GetString("MonitoringListEmailSubject");
            string subjectLong = UccUtils.GetString("MonitoringListEmailSubjectLong");

            string subject = nameAvailable ? string.Format(subjectLong, name, number, timeString) : string.Format(subjectShort, number, timeString);

            m_serverConnection.PhoneClient.SendEMail(string.Empty, subject, subject);
        }

        /// <summary>
        /// Places the call with the row handle and phone id stored when the menu was built; the
        /// one-second throttle applies here too.
        /// </summary>
        void placeCall_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var tag = e.Item.Tag as PaceCallMenuItemData;
            if (tag == null)
                return;

            PlaceCallToRowEntry(tag.RowHandle, tag.PhoneId);
        }

        /// <summary>
        /// The Tag is the int row handle set in DoShowMenu for both play items.
        /// </summary>
        void playVoicemail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int rowHandle = (int)e.Item.Tag;
            PlayVoicemailForRowEntry(rowHandle);
        }

        void playMonitoring_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int rowHandle = (int)e.Item.Tag;
            PlayMonitoringForRowEntry(rowHandle);
        }

        /// <summary>
        /// On the inbox tab, the voicemail is moved to Old before the play-with-phone request is
        /// sent, the same as for local playback.
        /// </summary>
        void playVoicemailWithPhone_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string voicemailEntryId = e.Item.Tag as string;
            if (string.IsNullOrEmpty(voicemailEntryId))
                return;

            // also move to archive playback 
            if (xtraTabControl.SelectedTabPageIndex == 0)
                m_serverConnection.MoveVoicemailListEntry(voicemailEntryId, UccVoicemailFolder.VoicemailOld);

            m_serverConnection.CallVoicemailWithPhone(voicemailEntryId, string.Empty);
        }

        /// <summary>
        /// Moves every selected voicemail row to the folder in the tag. The rows leave the local
        /// list first, then one move request with all ids goes to the server.
        /// </summary>
        void item_ItemClickMoveVoicemails(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!(e.Item.Tag is VoicemailEntryContextMenuTag tag))
                return;

            var selectedVoicemailListEntries = new List<UccVoicemailListEntry>();
            var selectedVoicemailIds = new List<string>();
            foreach (int rowHandle in gridViewVoicemailList.GetSelectedRows())
            {
                var row = gridControlVoicemailList.MainView.GetRow(rowHandle) as UccVoicemailListEntry;
                if (row != null)
                {
                    selectedVoicemailIds.Add(row.Id);
                    selectedVoicemailListEntries.Add(row);
                }
            }

            // remove voice recordings which are deleted from view so also after refresh they are not coming back
            foreach (UccVoicemailListEntry deletedVoicemailListEntry in selectedVoicemailListEntries)
            {
                m_voicemails.Remove(deletedVoicemailListEntry);
            }

            // move voice recordings from server
            m_serverConnection.MoveVoicemailListEntries(selectedVoicemailIds, tag.VoicemailFolder);
        }

        void itemDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Passes the chosen web link and the entry it was built for to the main form, checking the
        /// voicemail entry first.
        /// </summary>
        void popUpMenu_ShowCallResponseUrlClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var tag = (e.Item as DevExpress.XtraBars.BarButtonItem)?.Tag as CallResponseMenuItemData;
            if (tag == null)
                return;

            if (tag.VoicemailListEntry != null)
            {
                m_mainForm.TriggerCallUrlAction(tag.VoicemailListEntry, tag.WebLink);
            }
            else if (tag.MonitorListEntry != null)
            {
                m_mainForm.TriggerCallUrlAction(tag.MonitorListEntry, tag.WebLink);
            }
        }

        #endregion

        #region Context menu

        /// <summary>
        /// A right-click on the widget outside the grid shows a menu with only the reload item.
        /// </summary>
        private void WidgetVoicemailList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            PopUpMenuEx popupMenu = new PopUpMenuEx(m_barManager, true);

            var item2 = new DevExpress.XtraBars.BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListReloadListFromServer"));
            item2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(itemRefresh_ItemClick);
            popupMenu.AddItem(item2);

            Control control = sender as Control;
            if (control == null)
                return;

            popupMenu.ShowPopup(m_barManager, control.PointToScreen(e.Location));
        }

        /// <summary>
        /// Reloads the current view from the server with a cleared list.
        /// </summary>
        private void itemRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UpdateMonitoringsOrVoicemails(true);
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The column order here fixes the absolute indices the constants rely on,
        /// MultiSelect enables multi-row delete and move, and ApplySkin overwrites the designer
        /// colors in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxTimespan = new DevExpress.XtraEditors.ComboBoxEdit();
            this.gridControlVoicemailList = new DevExpress.XtraGrid.GridControl();
            this.gridViewVoicemailList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnCalledGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnPlaceCall = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.comboBoxCalltype = new DevExpress.XtraEditors.ComboBoxEdit();
            this.visualWavePlayer1 = new UcClient.VisualWavePlayer();
            this.panelControlWidgetBackground = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTimespan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVoicemailList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVoicemailList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCalltype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
            this.panelControlWidgetBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxTimespan
            // 
            this.comboBoxTimespan.Location = new System.Drawing.Point(4, 44);
            this.comboBoxTimespan.Name = "comboBoxTimespan";
            this.comboBoxTimespan.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.comboBoxTimespan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxTimespan.Properties.DropDownRows = 9;
            this.comboBoxTimespan.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxTimespan.Size = new System.Drawing.Size(150, 20);
            this.comboBoxTimespan.TabIndex = 8;
            this.comboBoxTimespan.SelectedIndexChanged += new System.EventHandler(this.comboBoxTimespan_SelectedIndexChanged);
            // 
            // gridControlVoicemailList
            // 
            this.gridControlVoicemailList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlVoicemailList.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControlVoicemailList.Location = new System.Drawing.Point(4, 71);
            this.gridControlVoicemailList.MainView = this.gridViewVoicemailList;
            this.gridControlVoicemailList.Name = "gridControlVoicemailList";
            this.gridControlVoicemailList.Size = new System.Drawing.Size(761, 387);
            this.gridControlVoicemailList.TabIndex = 7;
            this.gridControlVoicemailList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewVoicemailList});
            this.gridControlVoicemailList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControlVoicemailList_MouseDown);
            // 
            // gridViewVoicemailList
            // 
            this.gridViewVoicemailList.ActiveFilterEnabled = false;
            this.gridViewVoicemailList.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gridViewVoicemailList.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewVoicemailList.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.gridViewVoicemailList.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewVoicemailList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(103)))), ((int)(((byte)(25)))));
            this.gridViewVoicemailList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewVoicemailList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(103)))), ((int)(((byte)(25)))));
            this.gridViewVoicemailList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewVoicemailList.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.gridViewVoicemailList.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewVoicemailList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(103)))), ((int)(((byte)(25)))));
            this.gridViewVoicemailList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewVoicemailList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnName,
            this.columnNumber,
            this.columnCalledGroup,
            this.columnDateTime,
            this.columnDuration,
            this.columnPlaceCall});
            this.gridViewVoicemailList.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridViewVoicemailList.GridControl = this.gridControlVoicemailList;
            this.gridViewVoicemailList.Name = "gridViewVoicemailList";
            this.gridViewVoicemailList.OptionsBehavior.Editable = false;
            this.gridViewVoicemailList.OptionsBehavior.ReadOnly = true;
            this.gridViewVoicemailList.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewVoicemailList.OptionsCustomization.AllowFilter = false;
            this.gridViewVoicemailList.OptionsCustomization.AllowGroup = false;
            this.gridViewVoicemailList.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewVoicemailList.OptionsMenu.EnableColumnMenu = false;
            this.gridViewVoicemailList.OptionsMenu.EnableFooterMenu = false;
            this.gridViewVoicemailList.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewVoicemailList.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewVoicemailList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewVoicemailList.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewVoicemailList.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewVoicemailList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewVoicemailList.OptionsSelection.MultiSelect = true;
            this.gridViewVoicemailList.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewVoicemailList.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewVoicemailList.OptionsView.ShowGroupPanel = false;
            this.gridViewVoicemailList.OptionsView.ShowIndicator = false;
            this.gridViewVoicemailList.RowHeight = 25;
            // 
            // columnName
            // 
            this.columnName.Caption = "Name";
            this.columnName.Name = "columnName";
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 0;
            this.columnName.Width = 248;
            // 
            // columnNumber
            // 
            this.columnNumber.Caption = "Number";
            this.columnNumber.Name = "columnNumber";
            this.columnNumber.Visible = true;
            this.columnNumber.VisibleIndex = 1;
            this.columnNumber.Width = 174;
            // 
            // columnCalledGroup
            // 
            this.columnCalledGroup.Caption = "Group";
            this.columnCalledGroup.Name = "columnCalledGroup";
            this.columnCalledGroup.Visible = true;
            this.columnCalledGroup.VisibleIndex = 2;
            // 
            // columnDateTime
            // 
            this.columnDateTime.AppearanceCell.Options.UseTextOptions = true;
            this.columnDateTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.columnDateTime.Caption = "Date / Time";
            this.columnDateTime.DisplayFormat.FormatString = "g";
            this.columnDateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.columnDateTime.Name = "columnDateTime";
            this.columnDateTime.Visible = true;
            this.columnDateTime.VisibleIndex = 3;
            this.columnDateTime.Width = 129;
            // 
            // columnDuration
            // 
            this.columnDuration.AppearanceCell.Options.UseTextOptions = true;
            this.columnDuration.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.columnDuration.Caption = "Duration";
            this.columnDuration.Name = "columnDuration";
            this.columnDuration.Visible = true;
            this.columnDuration.VisibleIndex = 4;
            this.columnDuration.Width = 87;
            // 
            // columnPlaceCall
            // 
            this.columnPlaceCall.Name = "columnPlaceCall";
            this.columnPlaceCall.OptionsColumn.ShowCaption = false;
            this.columnPlaceCall.Visible = true;
            this.columnPlaceCall.VisibleIndex = 5;
            this.columnPlaceCall.Width = 30;
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl.Location = new System.Drawing.Point(0, 8);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.Size = new System.Drawing.Size(768, 32);
            this.xtraTabControl.TabIndex = 6;
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // comboBoxCalltype
            // 
            this.comboBoxCalltype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCalltype.Location = new System.Drawing.Point(630, 44);
            this.comboBoxCalltype.Name = "comboBoxCalltype";
            this.comboBoxCalltype.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.comboBoxCalltype.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxCalltype.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxCalltype.Size = new System.Drawing.Size(135, 20);
            this.comboBoxCalltype.TabIndex = 9;
            this.comboBoxCalltype.SelectedIndexChanged += new System.EventHandler(this.comboBoxCalltype_SelectedIndexChanged);
            // 
            // visualWavePlayer1
            // 
            this.visualWavePlayer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.visualWavePlayer1.Location = new System.Drawing.Point(4, 464);
            this.visualWavePlayer1.Name = "visualWavePlayer1";
            this.visualWavePlayer1.Size = new System.Drawing.Size(757, 18);
            this.visualWavePlayer1.TabIndex = 10;
            // 
            // panelControlWidgetBackground
            // 
            this.panelControlWidgetBackground.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlWidgetBackground.Controls.Add(this.visualWavePlayer1);
            this.panelControlWidgetBackground.Controls.Add(this.comboBoxTimespan);
            this.panelControlWidgetBackground.Controls.Add(this.gridControlVoicemailList);
            this.panelControlWidgetBackground.Controls.Add(this.xtraTabControl);
            this.panelControlWidgetBackground.Controls.Add(this.comboBoxCalltype);
            this.panelControlWidgetBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlWidgetBackground.Location = new System.Drawing.Point(0, 0);
            this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            this.panelControlWidgetBackground.Size = new System.Drawing.Size(768, 485);
            this.panelControlWidgetBackground.TabIndex = 11;
            // 
            // WidgetVoicemailList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControlWidgetBackground);
            this.Name = "WidgetVoicemailList";
            this.Size = new System.Drawing.Size(768, 485);
            this.Load += new System.EventHandler(this.WidgetVoicemailList_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.WidgetVoicemailList_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTimespan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVoicemailList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVoicemailList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCalltype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
            this.panelControlWidgetBackground.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.ComboBoxEdit comboBoxTimespan;
        private DevExpress.XtraGrid.GridControl gridControlVoicemailList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewVoicemailList;
        private DevExpress.XtraGrid.Columns.GridColumn columnName;
        private DevExpress.XtraGrid.Columns.GridColumn columnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn columnDateTime;
        private DevExpress.XtraGrid.Columns.GridColumn columnDuration;
        private DevExpress.XtraGrid.Columns.GridColumn columnPlaceCall;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxCalltype;
        private VisualWavePlayer visualWavePlayer1;
        private DevExpress.XtraGrid.Columns.GridColumn columnCalledGroup;
        private DevExpress.XtraEditors.PanelControl panelControlWidgetBackground;

        #endregion
    }
}
