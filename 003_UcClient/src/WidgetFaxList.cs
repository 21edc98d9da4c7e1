/*
 * Shows faxes in a tabbed grid, one tab per fax folder plus an Outbox tab that lists faxes still
 * waiting in the local fax queue. Folder tabs are filled by a background task that pages through
 * the server connection and posts the result back to the UI thread through the main form, while a
 * refresh id kept under a lock on the displayed list lets the newest load win. Server change
 * events patch the displayed list in place when they carry entries and otherwise schedule a
 * delayed full reload. Loads only start once the Load handler has run, and they are held back
 * while a context menu is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using NLog;
using UccAPI;

namespace UcClient
{
    public class WidgetFaxList : XtraUserControl, InterfaceWidget
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Rows bound to the grid on every tab except Outbox. Code that touches it locks on this
        /// list, and the same lock guards m_currentListRefreshId.
        /// </summary>
        private readonly SortableBindingList<UccFaxListEntry> m_faxes = new SortableBindingList<UccFaxListEntry>();
        /// <summary>
        /// Rows bound to the grid on the Outbox tab. It is refilled from the fax queue on each
        /// Outbox load rather than fetched from the server.
        /// </summary>
        private readonly SortableBindingList<UccFaxRetryInfo> m_faxesInOutbox = new SortableBindingList<UccFaxRetryInfo>();
        /// <summary>
        /// Ids this widget has just asked the server to delete. When the server's change event
        /// later reports one of them, RemoveFaxListEntryById consumes the id once and skips the
        /// list, since the row is already gone.
        /// </summary>
        private HashSet<string> m_deletedCdrIds = new HashSet<string>();

        private readonly UccServerConnection m_serverConnection;
        private readonly BarManager m_barManager;
        private readonly FormMain m_mainForm;
        private readonly UccFaxQueue m_faxQueue;
        /// <summary>
        /// Maps an index in the group combo box to the group filter string sent to the server: ""
        /// for all faxes, "NON_GROUP" for faxes that are not group faxes, otherwise a group id.
        /// UpdateGroupFilter rebuilds it together with the combo items.
        /// </summary>
        private readonly Dictionary<int, string> m_viewGroupFilter;
        /// <summary>
        /// Group filter read from settings on Load and applied by UpdateGroupFilter only once, the
        /// first time a matching combo item exists.
        /// </summary>
        private string m_groupFilterDefault = string.Empty;

        /// <summary>
        /// Status icons drawn in the result column. They are rendered once per instance at the
        /// upscaled 16x16 size and reused for every cell.
        /// </summary>
        private Bitmap m_faxReceivedIcon = UccSkinManager.RenderSvg("CallLists", "icon_fax_status_in_success.svg", UccSkinManager.UpScaleSize(16, 16, true), false);
        private Bitmap m_faxReceivedPartial = UccSkinManager.RenderSvg("CallLists", "icon_fax_status_in_failed.svg", UccSkinManager.UpScaleSize(16, 16, true), false);
        private Bitmap m_faxSentIcon = UccSkinManager.RenderSvg("CallLists", "icon_fax_status_out_success.svg", UccSkinManager.UpScaleSize(16, 16, true), false);
        private Bitmap m_faxSentPartial = UccSkinManager.RenderSvg("CallLists", "icon_fax_status_out_failed.svg", UccSkinManager.UpScaleSize(16, 16, true), false);
        private Bitmap m_faxOutQueued = UccSkinManager.RenderSvg("CallLists", "icon_fax_status_out_queued.svg", UccSkinManager.UpScaleSize(16, 16, true), false);

        /// <summary>
        /// Skin formats read again by ApplySkin, so a skin change takes effect when ApplySkin is
        /// called again.
        /// </summary>
        private UccSkinFormat m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
        private UccSkinFormat m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
        private UccSkinFormat m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
        private UccSkinFormat m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
        private UccSkinFormat m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
        private UccSkinFormat m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");

        /// <summary>
        /// Stays false until Load has restored the saved tab and timespan, so selection events
        /// raised while the controls are being filled do not overwrite the stored settings.
        /// </summary>
        private bool m_appliedLastSelection = false;
        private bool m_groupFilterDefaultApplied = false;
        /// <summary>
        /// Set at the end of Load. LoadFaxListAsync does nothing before then, which stops loads
        /// triggered while the combo boxes are filled in the constructor.
        /// </summary>
        private bool m_initialized = false;
        /// <summary>
        /// True while UpdateGroupFilter rebuilds the group combo box, so the index changes it
        /// causes do not each start a reload.
        /// </summary>
        private bool m_updatingGroupFilter = false;
        /// <summary>
        /// Absolute index of the result column, the first column added to the view.
        /// </summary>
        private const int m_columnIndexFaxResult = 0;
        /// <summary>
        /// One-shot timer that delays a full reload after an unspecific fax list change event,
        /// restarted on each new event.
        /// </summary>
        private readonly System.Threading.Timer m_delayListRefresh;
        /// <summary>
        /// While a context menu is open, loads are not run but marked in
        /// m_refreshListAfterPopUpMenuClose and run when the menu closes.
        /// </summary>
        private bool m_popUpMenuVisible = false;
        private bool m_refreshListAfterPopUpMenuClose = false;
        /// <summary>
        /// Entries the move items of the last context menu apply to.
        /// </summary>
        private List<string> m_moveMenuEntryIds = null;
        /// <summary>
        /// Row objects matching m_moveMenuEntryIds, removed from the displayed list when a move
        /// item is clicked.
        /// </summary>
        private List<UccFaxListEntry> m_moveMenuEntries = null;
        /// <summary>
        /// Id of the newest folder load. A background load compares its own id with this at each
        /// step and drops its result when they differ. An empty value, set when Outbox is shown,
        /// matches no load.
        /// </summary>
        private string m_currentListRefreshId = string.Empty;

        private IContainer components;
        private ComboBoxEdit comboBoxCalltype;
        private ComboBoxEdit comboBoxTimespan;
        private GridControl gridControlFaxList;
        private GridView gridViewFaxList;
        private GridColumn columnName;
        private GridColumn columnNumber;
        private GridColumn columnDateTime;
        private XtraTabControl xtraTabControl;
        private GridColumn columnFaxResult;
        private GridColumn columnCalledGroup;
        private DefaultToolTipController defaultToolTipController;
        private PanelControl panelControlWidgetBackground;

        /// <summary>
        /// Wires the controls, the grid columns and the event handlers. Showing data waits for the
        /// Load event.
        /// </summary>
        public WidgetFaxList(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm, UccFaxQueue faxQueue)
        {
            this.m_serverConnection = serverConnection;
            this.m_barManager = barManager;
            this.m_mainForm = mainForm;
            this.m_faxQueue = faxQueue;

            this.m_viewGroupFilter = new Dictionary<int, string>();

            // Created without a due time, so it does not fire until OnUccEvent calls Change.
            this.m_delayListRefresh = new System.Threading.Timer(OnTimerDelayLoad);

            // Must run before anything below, because the following steps use the controls it
            // creates.
            InitializeComponent();

            this.UpdateTabPages();

            // Fills the timespan combo and selects a default. The resulting index change reaches
            // LoadFaxListAsync, which returns because m_initialized is still false.
            UpdateTimespanFilter();

            // The result column is bound to Timestamp but never shows it: CustomDrawCell draws an
            // icon in its place and marks the cell handled.
            this.columnFaxResult.FieldName = "Timestamp";
            this.columnFaxResult.Caption = " ";

            this.columnName.FieldName = "Name";
            this.columnName.Caption = UccUtils.GetString("ColumnCdrName");

            this.columnNumber.FieldName = "PhoneNumber";
            this.columnNumber.Caption = UccUtils.GetString("ColumnCdrPhoneNumber");

            this.columnCalledGroup.FieldName = "GroupName";
            this.columnCalledGroup.Caption = UccUtils.GetString("ColumnCdrCalledGroup");

            this.columnDateTime.FieldName = "Timestamp";
            this.columnDateTime.Caption = UccUtils.GetString("ColumnCdrTimestamp");

            // The grid starts on the folder list. LoadFaxListAsync swaps the data source between
            // the two lists when the tab changes between a folder tab and Outbox.
            this.gridControlFaxList.DataSource = this.m_faxes;


            this.gridViewFaxList.DoubleClick += this.gridViewFaxList_DoubleClick;
            this.gridViewFaxList.KeyUp += this.gridViewFaxList_KeyUp;
            this.gridViewFaxList.CustomDrawCell += this.gridViewFaxList_CustomDrawCell;

            defaultToolTipController.DefaultController.BeforeShow += DefaultController_BeforeShow;

            this.Disposed += WidgetFaxList_Disposed;
            // Queue changes reload the list. The handler is removed in WidgetFaxList_Disposed, so
            // a disposed widget no longer receives queue events.
            this.m_faxQueue.FaxQueueChanged += OnFaxQueueChanged;
        }

        private void WidgetFaxList_Disposed(object sender, EventArgs e)
        {
            this.m_faxQueue.FaxQueueChanged -= OnFaxQueueChanged;
        }

        /// <summary>
        /// Restores the saved view and then starts the first load. The order matters: the flags are
        /// set before InitializeFaxList so that the load is not skipped and later selection changes
        /// are saved.
        /// </summary>
        private void WidgetFaxList_Load(object sender, EventArgs e)
        {
            this.m_groupFilterDefault = Properties.Settings.Default.CallListGroupFilter;
            this.m_groupFilterDefaultApplied = false;

            this.ApplySkin();

            // Stored indexes that do not fit the controls throw. The exception is swallowed, so
            // the defaults from the constructor stay in effect.
            try
            {
                this.xtraTabControl.SelectedTabPageIndex = Properties.Settings.Default.FaxListTabIndex;
                this.comboBoxTimespan.SelectedIndex = Properties.Settings.Default.FaxListTimeFilter;
            }
            catch (Exception)
            {
            }

            this.m_appliedLastSelection = true;

            // Forces the grid to create its view before the column widths and sort order are
            // applied.
            gridControlFaxList.ForceInitialize();
            SetColumnWidths();

            WidgetCallList.AdjustGridControlDistanceToCombobox(comboBoxTimespan, gridControlFaxList);

            this.columnDateTime.SortOrder = ColumnSortOrder.Descending;
            this.m_initialized = true;
            this.xtraTabControl.PaintStyleName = "MyCustomHiddenTabPages";

            InitializeFaxList();
        }

        /// <summary>
        /// Replaces the content of the result column with a status icon. Other columns fall through
        /// to the default drawing. Any exception is swallowed, so a failing cell is simply left
        /// undrawn.
        /// </summary>
        private void gridViewFaxList_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                int colIndex = e.Column.AbsoluteIndex;

                if (colIndex == m_columnIndexFaxResult)
                {
                    Bitmap icon = null;
                    // On the Outbox tab the rows are queue entries. An entry that was already
                    // retried gets the failed-outgoing icon, and one not yet retried, or a null
                    // row, gets the queued icon.
                    if (this.xtraTabControl.SelectedTabPageIndex == (int)FaxListPages.Outbox)
                    {
                        UccFaxRetryInfo entry = this.gridControlFaxList.MainView.GetRow(e.RowHandle) as UccFaxRetryInfo;
                        if (entry != null && entry.RetryCount > 0)
                        {
                            icon = this.m_faxSentPartial;
                        }
                        else
                        {
                            icon = this.m_faxOutQueued;
                        }
                    }
                    else
                    {
                        // On folder tabs the icon depends on the direction, taken from whether the
                        // fax is in the sent folder, and on whether the fax is partial, which
                        // counts as failed.
                        UccFaxListEntry entry = this.gridControlFaxList.MainView.GetRow(e.RowHandle) as UccFaxListEntry;
                        if (entry != null)
                        {
                            bool isFailed = entry.IsPartialFax;
                            if (entry.FaxFolder == UccFaxFolder.FaxSent)
                            {
                                icon = isFailed ? this.m_faxSentPartial : this.m_faxSentIcon;
                            }
                            else
                            {
                                icon = isFailed ? this.m_faxReceivedPartial : this.m_faxReceivedIcon;
                            }
                        }
                    }

                    if (icon != null)
                    {
                        // Centers the icon in the cell. For example, a 30-pixel-wide cell and a
                        // 16-pixel icon give an x offset of (30 - 16) / 2 = 7.
                        Point iconPos = new Point(e.Bounds.X + (e.Bounds.Width - icon.Width) / 2, e.Bounds.Y + (e.Bounds.Height - icon.Height) / 2);
                        e.Graphics.DrawImage(icon, iconPos);
                    }
                    // Set even when no icon was found, so the timestamp the column is bound to is
                    // never drawn as text.
                    e.Handled = true;
                }

                if (e.Handled)
                {
                    return;
                }

                e.DefaultDraw();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties the displayed folder list under its lock. Outbox rows are left untouched.
        /// </summary>
        internal void ClearDisplayedFaxes()
        {
            lock (this.m_faxes)
            {
                this.m_faxes.Clear();
            }
        }

        /// <summary>
        /// Only a plain Delete key deletes the selection. Delete with Shift, Ctrl or Alt is
        /// ignored.
        /// </summary>
        private void gridViewFaxList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
            {
                return;
            }

            if (e.Modifiers != Keys.None)
            {
                return;
            }

            DeleteSelectedRows();
        }

        /// <summary>
        /// Deletes the selected rows. On Outbox they are removed from the local fax queue. On
        /// folder tabs they are removed from the grid at once and then deleted on the server.
        /// </summary>
        private void DeleteSelectedRows()
        {
            if (this.xtraTabControl.SelectedTabPageIndex == (int)FaxListPages.Outbox)
            {
                var faxRetryEntriesToDelete = new List<UccFaxRetryInfo>();
                foreach (int rowHandle in this.gridViewFaxList.GetSelectedRows())
                {
                    UccFaxRetryInfo entry = gridControlFaxList.MainView.GetRow(rowHandle) as UccFaxRetryInfo;
                    if (entry != null)
                    {
                        faxRetryEntriesToDelete.Add(entry);
                    }
                }
                // Removing waiting faxes is expected to raise FaxQueueChanged, which reloads the
                // Outbox rows.
                m_faxQueue.RemoveWaitingFaxes(faxRetryEntriesToDelete);
            }
            else
            {
                var faxListEntryIdsToDelete = new List<string>();
                var faxListEntriesToDelete = new List<UccFaxListEntry>();
                foreach (int rowHandle in this.gridViewFaxList.GetSelectedRows())
                {
                    UccFaxListEntry entry = gridControlFaxList.MainView.GetRow(rowHandle) as UccFaxListEntry;
                    if (entry == null)
                    {
                        continue;
                    }
                    faxListEntryIdsToDelete.Add(entry.Id);
                    faxListEntriesToDelete.Add(entry);
                    // Recorded so that the server's later delete event for this id is skipped once
                    // instead of being searched for in the list.
                    this.m_deletedCdrIds.Add(entry.Id);
                }

                lock (this.m_faxes)
                {
                    foreach (var entry in faxListEntriesToDelete)
                    {
                        m_faxes.Remove(entry);
                    }
                }

                // Called after the local removal, so the rows disappear even before the server
                // answers.
                this.m_serverConnection.DeleteFaxListEntries(faxListEntryIdsToDelete);
            }
        }

        /// <summary>
        /// Opens the fax under the mouse. Non-mouse double-click events pass the button check. The
        /// position is taken from the current cursor position rather than from the event arguments.
        /// </summary>
        private void gridViewFaxList_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null && mouseEvent.Button != MouseButtons.Left)
            {
                return;
            }
            GridView view = (GridView)sender;

            Point pt = view.GridControl.PointToClient(Control.MousePosition);

            DoRowDoubleClick(view as GridView, pt);
        }
        private void DoRowDoubleClick(GridView view, Point pt)
        {
            GridHitInfo hitInfo = view.CalcHitInfo(pt);
            // Only clicks on a row open a fax, so double-clicking the header or the empty area
            // does nothing.
            if (hitInfo.InRow || hitInfo.InRowCell)
            {
                ShowFaxForRowEntry(hitInfo.RowHandle);
            }
        }

        /// <summary>
        /// Negative handles are not data rows and are ignored. Outbox rows are not fax list
        /// entries, so double-clicking them opens nothing.
        /// </summary>
        private void ShowFaxForRowEntry(int rowHandle)
        {
            if (rowHandle < 0)
            {
                return;
            }
            UccFaxListEntry entry = this.gridControlFaxList.MainView.GetRow(rowHandle) as UccFaxListEntry;
            if (entry != null)
            {
                // Opening a fax from the Inbox moves it to the old folder, the one the Old
                // tab shows. The move's change event then removes it from this tab.
                if (this.xtraTabControl.SelectedTabPageIndex == (int)FaxListPages.Inbox)
                {
                    this.m_serverConnection.MoveFaxListEntry(entry.Id, UccFaxFolder.FaxOld);
                }
                this.m_serverConnection.ShowFax(entry.Id);
                return;
            }
        }

        public WidgetTypes WidgetType
        {
            get
            {
                return WidgetTypes.WidgetFaxList;
            }
        }

        /// <summary>
        /// Required by InterfaceWidget. The layout here comes from anchoring, so nothing is
        /// computed.
        /// </summary>
        public void CalculateLayout()
        {
        }

        /// <summary>
        /// Copies the current skin's table and tooltip formats onto the grid, the combo boxes and
        /// the tooltip controller. The load path calls it before the first data arrives.
        /// </summary>
        public void ApplySkin()
        {
            // Update view style definitions from Skin object
            m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
            m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
            m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
            m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");


            comboBoxCalltype.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);
            comboBoxTimespan.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);


            // Update GridView colors
            this.gridViewFaxList.Appearance.Empty.BackColor = m_emptySpaceFormat.BackColor;
            this.gridViewFaxList.Appearance.EvenRow.BackColor = m_evenRowFormat.BackColor;
            this.gridViewFaxList.Appearance.OddRow.BackColor = m_oddRowFormat.BackColor;
            this.gridViewFaxList.Appearance.FocusedRow.BackColor = m_selectedRowFormat.BackColor;
            this.gridViewFaxList.Appearance.HideSelectionRow.BackColor = m_selectedRowFormat.BackColor;
            this.gridViewFaxList.Appearance.SelectedRow.BackColor = m_selectedRowFormat.BackColor;

            this.gridViewFaxList.Appearance.HeaderPanel.ForeColor = m_headerFormat.ForeColor;
            this.gridViewFaxList.Appearance.EvenRow.ForeColor = m_evenRowFormat.ForeColor;
            this.gridViewFaxList.Appearance.OddRow.ForeColor = m_oddRowFormat.ForeColor;
            this.gridViewFaxList.Appearance.FocusedRow.ForeColor = m_selectedRowFormat.ForeColor;
            this.gridViewFaxList.Appearance.HideSelectionRow.ForeColor = m_selectedRowFormat.ForeColor;
            this.gridViewFaxList.Appearance.SelectedRow.ForeColor = m_selectedRowFormat.ForeColor;

            // Update ToolTip style
            Font tooltipFont = new Font(m_formatTooltip.Font, m_formatTooltip.FontSize, m_formatTooltip.FontUnit);

            defaultToolTipController.DefaultController.ToolTipStyle = ToolTipStyle.Windows7;
            defaultToolTipController.DefaultController.Appearance.BackColor = m_formatTooltip.BackColor;
            defaultToolTipController.DefaultController.Appearance.ForeColor = m_formatTooltip.ForeColor;
            defaultToolTipController.DefaultController.Appearance.BorderColor = m_formatTooltip.BorderColor;
            defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            defaultToolTipController.DefaultController.Appearance.Font = tooltipFont;
            defaultToolTipController.DefaultController.AppearanceTitle.Font = tooltipFont;
            defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;
        }

        /// <summary>
        /// Supplies tooltip text for the result column only; other cells keep the default tooltip.
        /// Fax entries get one of four texts, incoming or outgoing combined with succeeded or
        /// partial. Queue entries show their GroupName, the same value the group column shows,
        /// which on Outbox is captioned as last status.
        /// </summary>
        private void DefaultController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            string text = string.Empty;
            CellToolTipInfo item = (e.SelectedObject as GridToolTipInfo)?.Object as CellToolTipInfo;
            if (item != null && item.Column == this.columnFaxResult)
            {
                UccFaxListEntry entry = this.gridControlFaxList.MainView.GetRow(item.RowHandle) as UccFaxListEntry;
                UccFaxRetryInfo resendEntry = this.gridControlFaxList.MainView.GetRow(item.RowHandle) as UccFaxRetryInfo;
                if (entry != null)
                {
                    bool isSucceeded = !entry.IsPartialFax;
                    text = entry.IsIncomingFax ? UccUtils.GetString(isSucceeded ? "TooltipFaxListIncomingFaxSucceeded" : "TooltipFaxListIncomingFaxFailed")
                        : UccUtils.GetString(isSucceeded ? "TooltipFaxListOutgoingFaxSucceeded" : "TooltipFaxListOutgoingFaxFailed");
                }
                else if (resendEntry != null)
                {
                    text = resendEntry.GroupName;
                }
                e.ToolTip = text;
            }
        }

        /// <summary>
        /// Builds the panel icon from an SVG rendered at the upscaled 44x22 size and adds upscaled
        /// padding to the canvas.
        /// </summary>
        public Image GetPanelIcon()
        {
            return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_faxlist.svg", UccSkinManager.UpScaleSize(44, 22, true), false), UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleFaxListPanel");
        }

        /// <summary>
        /// Handles fax list change events. When an event carries new, deleted or moved entries, the
        /// list is patched in place. Otherwise a full reload is scheduled for two seconds later.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            bool handled = false;
            switch (uccEvent.EventType)
            {
                case UccEventType.UccFaxListChangedEvent:
                    UccFaxListChangedEvent changedEvent = uccEvent as UccFaxListChangedEvent;
                    var newEntry = changedEvent?.NewEntry;
                    if (newEntry != null)
                    {
                        AddNewFaxListEntry(newEntry);
                        handled = true;
                    }
                    var deletedEntries = changedEvent?.DeletedEntryIds;
                    if (deletedEntries?.Count > 0)
                    {
                        RemoveFaxListEntriesById(deletedEntries);
                        handled = true;
                    }
                    var movedEntries = changedEvent?.MovedEntries;
                    if (movedEntries?.Count > 0)
                    {
                        // A moved entry is removed and then re-added. AddNewFaxListEntry keeps it
                        // only if its new folder matches the current tab, so moving from Inbox to
                        // Old takes it off the Inbox tab.
                        foreach (var entry in movedEntries)
                        {
                            RemoveFaxListEntryById(entry.Id);
                            AddNewFaxListEntry(entry);
                        }
                        handled = true;
                    }
                    if (handled)
                    {
                        return;
                    }
                    // Change restarts the one-shot timer, so a burst of events less than two
                    // seconds apart ends in a single reload two seconds after the last one.
                    this.m_delayListRefresh.Change(2000, Timeout.Infinite);
                    break;
            }
        }

        /// <summary>
        /// Adds an entry pushed by the server if it belongs to the current tab and group filter.
        /// Entries whose id is already shown are dropped, so a repeated event does not add a
        /// duplicate row.
        /// </summary>
        private void AddNewFaxListEntry(UccFaxListEntry newFaxListEntry)
        {
            if (!DoesEntryMatchSelectedViewFilters(newFaxListEntry))
            {
                return;
            }

            // An empty name or "---" means no name was given. A name is then looked up from the
            // phone number, but only when a resolver is ready, and a failed lookup leaves the name
            // as it was.
            if (string.IsNullOrEmpty(newFaxListEntry.Name) || (newFaxListEntry.Name == "---"))
            {
                // To resolve the name associated to the fax entry
                if (!string.IsNullOrEmpty(newFaxListEntry.PhoneNumber) && m_serverConnection.ContactResolver.HasReadyResolvers())
                {
                    string newName;
                    UccResolvedContact contactInfo;
                    if (m_serverConnection.ContactResolver.ResolveNumberToName(newFaxListEntry.PhoneNumber, out newName, out contactInfo))
                    {
                        newFaxListEntry.Name = newName;
                    }
                }
            }

            lock (this.m_faxes)
            {
                foreach (var listEntry in this.m_faxes)
                {
                    if (listEntry.Id == newFaxListEntry.Id)
                    {
                        return;
                    }
                }

                this.m_faxes.Add(newFaxListEntry);
            }
        }

        private void RemoveFaxListEntriesById(List<string> deletedEntryIds)
        {
            foreach (var id in deletedEntryIds)
            {
                RemoveFaxListEntryById(id);
            }
        }

        /// <summary>
        /// Removes the first displayed entry with this id. If the id was deleted from this widget,
        /// it is consumed from m_deletedCdrIds instead and the list is not searched.
        /// </summary>
        private void RemoveFaxListEntryById(string deletedFaxListEntryId)
        {
            if (this.m_deletedCdrIds.Contains(deletedFaxListEntryId))
            {
                this.m_deletedCdrIds.Remove(deletedFaxListEntryId);
                return;
            }

            lock (this.m_faxes)
            {
                foreach (var listEntry in this.m_faxes)
                {
                    if (listEntry.Id == deletedFaxListEntryId)
                    {
                        this.m_faxes.Remove(listEntry);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a pushed entry belongs to the current view. Outbox never takes fax list
        /// entries. Otherwise the entry's folder must match the tab's folder, and the group filter
        /// must allow it.
        /// </summary>
        private bool DoesEntryMatchSelectedViewFilters(UccFaxListEntry faxListEntry)
        {
            if (this.xtraTabControl.SelectedTabPageIndex == (int)FaxListPages.Outbox)
            {
                return false;
            }

            int calltypeIndex = this.comboBoxCalltype.SelectedIndex;
            this.m_viewGroupFilter.TryGetValue(calltypeIndex, out string groupFilter);

            // Same tab-to-folder mapping as in LoadFaxListAsync. Both must change together, or
            // pushed entries and loaded entries would disagree about where a fax belongs.
            UccFaxFolder tabFolder = UccFaxFolder.FaxNew;
            switch (this.xtraTabControl.SelectedTabPageIndex)
            {
                case (int)FaxListPages.Private:
                    tabFolder = UccFaxFolder.FaxPrivate;
                    break;
                case (int)FaxListPages.Old:
                    tabFolder = UccFaxFolder.FaxOld;
                    break;
                case (int)FaxListPages.Sent:
                    tabFolder = UccFaxFolder.FaxSent;
                    break;
                case (int)FaxListPages.Inbox:
                default:
                    tabFolder = UccFaxFolder.FaxNew;
                    break;
            }

            if (faxListEntry.FaxFolder != tabFolder)
            {
                return false;
            }

            // Example: with filter "" every fax in the folder passes. With "NON_GROUP" only faxes
            // that are not group faxes pass. With a group id, a fax passes only if its GroupId
            // equals that id exactly.
            if (!string.IsNullOrEmpty(groupFilter))
            {
                if (groupFilter == "NON_GROUP")
                {
                    if (faxListEntry.IsGroupFax)
                    {
                        return false;
                    }
                }
                else
                {
                    if (faxListEntry.GroupId != groupFilter)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread when the delay timer fires, so the reload is posted to the
        /// UI thread through the main form.
        /// </summary>
        private void OnTimerDelayLoad(object state)
        {
            this.m_mainForm.BeginInvoke((Action)(() =>
            {
                LoadFaxListAsync(false);
            }));
        }

        /// <summary>
        /// The fax queue may raise this from any thread, so the reload is posted to the UI thread.
        /// It reloads whichever tab is current, not only Outbox.
        /// </summary>
        private void OnFaxQueueChanged(object sender, EventArgs e)
        {
            this.m_mainForm.BeginInvoke((Action)(() =>
            {
                LoadFaxListAsync(false);
            }));
        }

        /// <summary>
        /// Applies the upscaled row height and a fixed width for the icon column. It then restores
        /// the stored widths, where 0 means none was saved and the width set in InitializeComponent
        /// stays.
        /// </summary>
        internal void SetColumnWidths()
        {
            this.gridViewFaxList.RowHeight = UccSkinManager.UpScale(23, true);

            columnFaxResult.MaxWidth = columnFaxResult.MinWidth = columnFaxResult.Width = UccSkinManager.UpScale(30, true);

            if (Properties.Settings.Default.ColumnWidthFaxListName != 0)
            {
                this.columnName.Width = Properties.Settings.Default.ColumnWidthFaxListName;
            }
            if (Properties.Settings.Default.ColumnWidthFaxListNumber != 0)
            {
                this.columnNumber.Width = Properties.Settings.Default.ColumnWidthFaxListNumber;
            }
            if (Properties.Settings.Default.ColumnWidthFaxListCalledGroup != 0)
            {
                this.columnCalledGroup.Width = Properties.Settings.Default.ColumnWidthFaxListCalledGroup;
            }
            if (Properties.Settings.Default.ColumnWidthFaxListDateTime != 0)
            {
                this.columnDateTime.Width = Properties.Settings.Default.ColumnWidthFaxListDateTime;
            }
        }

        /// <summary>
        /// Copies the current widths into the settings object. Saving the settings is left to the
        /// caller.
        /// </summary>
        internal void GetColumnWidths()
        {
            Properties.Settings.Default.ColumnWidthFaxListName = this.columnName.Width;
            Properties.Settings.Default.ColumnWidthFaxListNumber = this.columnNumber.Width;
            Properties.Settings.Default.ColumnWidthFaxListCalledGroup = this.columnCalledGroup.Width;
            Properties.Settings.Default.ColumnWidthFaxListDateTime = this.columnDateTime.Width;
        }

        /// <summary>
        /// Does nothing until the main form reports the UCI connection. The group filter is rebuilt
        /// first so that the load uses the restored group.
        /// </summary>
        public void InitializeFaxList()
        {
            if (!m_mainForm.UciConnected)
            {
                return;
            }

            UpdateGroupFilter();
            LoadFaxListAsync(false);
        }

        /// <summary>
        /// Reloads the current tab. Outbox is filled synchronously from the queue. A folder tab
        /// starts a background task that pages through the server and posts the whole result back
        /// to the UI thread. Passing true clears the displayed rows first instead of leaving them
        /// until the new rows arrive.
        /// </summary>
        private void LoadFaxListAsync(bool clearViewBeforeLoad)
        {
            if (!this.m_initialized)
            {
                return;
            }
            if (m_popUpMenuVisible)
            {
                // The load is remembered rather than dropped. PopUpMenu_CloseUp runs it with
                // clearing once the menu closes.
                m_logger.Trace("Delay load of list till pop up menu is closed");
                this.m_refreshListAfterPopUpMenuClose = true;
                return;
            }
            if (this.xtraTabControl.SelectedTabPageIndex == (int)FaxListPages.Outbox)
            {
                this.m_faxesInOutbox.Clear();
                this.m_faxesInOutbox.AddRange(this.m_faxQueue.GetWaitingFaxes());
                this.gridControlFaxList.DataSource = m_faxesInOutbox;
                // Clears the sort so that queue entries keep the queue's order.
                this.gridViewFaxList.SortInfo.Clear();
                lock (this.m_faxes)
                {
                    // Loads still in flight for a fax tab must not rebind the grid.
                    this.m_currentListRefreshId = string.Empty;
                }
                return;
            }
            try
            {
                // A fresh id per folder load. Storing it makes every older load still running
                // discard its result at its next check.
                string faxListRefreshId = Guid.NewGuid().ToString();
                lock (this.m_faxes)
                {
                    this.m_currentListRefreshId = faxListRefreshId;
                    if (clearViewBeforeLoad)
                    {
                        this.m_faxes.Clear();
                        this.m_faxesInOutbox.Clear();
                    }
                }

                // The cast relies on the timespan combo items being added in the enum's order, as
                // UpdateTimespanFilter does.
                UccCdrTimespanFilter timespan = (UccCdrTimespanFilter)this.comboBoxTimespan.SelectedIndex;
                int calltypeIndex = this.comboBoxCalltype.SelectedIndex;
                this.m_viewGroupFilter.TryGetValue(calltypeIndex, out string groupFilter);

                // Maps the timespan choice to a day count for UccUtils.GetStartAndEndDate: Today
                // gives 1, last 30 days gives 30, older entries gives 0, and last 7 days or any
                // other value gives 7.
                int days = 30;
                switch (timespan)
                {
                    case UccCdrTimespanFilter.CdrToday: days = 1; break;
                    case UccCdrTimespanFilter.CdrLast30Days: days = 30; break;
                    case UccCdrTimespanFilter.CdrOlderEntries: days = 0; break;
                    case UccCdrTimespanFilter.CdrLast7Days:
                    default: days = 7; break;
                }

                UccFaxFolder folder = UccFaxFolder.FaxNew;
                switch (this.xtraTabControl.SelectedTabPageIndex)
                {
                    case (int)FaxListPages.Private:
                        folder = UccFaxFolder.FaxPrivate;
                        break;
                    case (int)FaxListPages.Old:
                        folder = UccFaxFolder.FaxOld;
                        break;
                    case (int)FaxListPages.Sent:
                        folder = UccFaxFolder.FaxSent;
                        break;
                    case (int)FaxListPages.Inbox:
                    default:
                        folder = UccFaxFolder.FaxNew;
                        break;
                }

                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        DateTime start;
                        DateTime end;
                        UccUtils.GetStartAndEndDate(days, out start, out end);

                        // Pages can overlap when the server list changes while it is read. The set
                        // keeps the first copy of each id and drops repeats.
                        HashSet<String> newIdSet = new HashSet<string>();
                        var newFaxList = new List<UccFaxListEntry>();

                        int startIndex = 0;

                        // If list to display changed meanwhile stop loading as new task was created.
                        lock (this.m_faxes)
                        {
                            if (faxListRefreshId != this.m_currentListRefreshId)
                            {
                                return;
                            }
                        }

                        List<UccFaxListEntry> faxListPart;
                        do
                        {
                            // Pages of 30 entries, newest first. For example, 65 matching faxes
                            // take three calls, at start indexes 0, 30 and 60, returning 30, 30
                            // and 5 entries, and the loop stops after the short page.
                            faxListPart = this.m_serverConnection.GetFaxList(end, start, folder, groupFilter, UccFaxListEntryProperties.callDescription | UccFaxListEntryProperties.callerNumber, UccOrderDirection.OrderDescending, startIndex, 30);
                            startIndex += 30;

                            foreach (var faxItem in faxListPart)
                            {
                                // Same name resolution as AddNewFaxListEntry, done here on the
                                // background thread before the entries reach the grid.
                                if (string.IsNullOrEmpty(faxItem.Name) || (faxItem.Name == "---"))
                                {
                                    if (!string.IsNullOrEmpty(faxItem.PhoneNumber) && this.m_serverConnection.ContactResolver.HasReadyResolvers())
                                    {
                                        string newName;
                                        UccResolvedContact contactInfo;
                                        if (m_serverConnection.ContactResolver.ResolveNumberToName(faxItem.PhoneNumber, out newName, out contactInfo))
                                        {
                                            faxItem.Name = newName;
                                        }
                                    }
                                }
                            }

                            // If result arrived after current list to display changed meanwhile stop loading as new task was created.
                            lock (this.m_faxes)
                            {
                                if (faxListRefreshId != this.m_currentListRefreshId)
                                {
                                    return;
                                }
                            }

                            foreach (var listEntry in faxListPart)
                            {
                                if (!newIdSet.Contains(listEntry.Id))
                                {
                                    newIdSet.Add(listEntry.Id);
                                    newFaxList.Add(listEntry);
                                }
                            }
                        }
                        while (faxListPart.Count >= 30);

                        this.m_mainForm.BeginInvoke((Action)(() =>
                        {
                            // The final check runs on the UI thread under the lock, so a load
                            // started after this task cannot be overwritten by its older result.
                            lock (this.m_faxes)
                            {
                                if (faxListRefreshId != this.m_currentListRefreshId)
                                {
                                    return;
                                }
                                
                                m_faxes.Clear();
                                m_faxes.AddRange(newFaxList);

                                // Rebinding here switches the grid back from the Outbox list after
                                // a return to a folder tab.
                                gridControlFaxList.DataSource = this.m_faxes;
                            }
                        }));
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("LoadFaxListAsync", ex);
                    }
                });
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("Caught exception on updating fax list", ex);
            }
        }

        /// <summary>
        /// Saves the tab once the restore is done, hides the filters that do not apply to Outbox,
        /// and renames the group column, which shows the last status on Outbox. It then reloads
        /// with clearing.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (this.m_appliedLastSelection)
            {
                Properties.Settings.Default.FaxListTabIndex = this.xtraTabControl.SelectedTabPageIndex;
            }

            bool outboxSelected = this.xtraTabControl.SelectedTabPageIndex == (int)FaxListPages.Outbox;
            this.comboBoxTimespan.Visible = !outboxSelected;
            this.comboBoxCalltype.Visible = !outboxSelected;
            this.columnCalledGroup.Caption = UccUtils.GetString(outboxSelected ? "ColumnFaxQueueLastStatus" : "ColumnCdrCalledGroup");

            LoadFaxListAsync(true);
        }

        private void comboBoxTimespan_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Older entries" is never saved, so the next start falls back to the last saved
            // shorter timespan.
            if (this.m_appliedLastSelection && this.comboBoxTimespan.SelectedIndex != (int)UccCdrTimespanFilter.CdrOlderEntries)
            {
                Properties.Settings.Default.FaxListTimeFilter = this.comboBoxTimespan.SelectedIndex;
            }
            LoadFaxListAsync(true);
            // Gives focus back to the grid, so Delete and the arrow keys work right after a filter
            // change.
            this.gridControlFaxList.Select();
        }

        private void comboBoxCalltype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves the selected group's filter string. With "" meaning all faxes, the next start
            // selects the first combo item.
            if (this.m_appliedLastSelection)
            {
                int calltypeIndex = this.comboBoxCalltype.SelectedIndex;
                this.m_viewGroupFilter.TryGetValue(calltypeIndex, out string groupFilter);
                Properties.Settings.Default.CallListGroupFilter = groupFilter;
            }
            // The save above still happens while UpdateGroupFilter rebuilds the combo, but the
            // reload is left to its caller.
            if (m_updatingGroupFilter)
            {
                return;
            }
            LoadFaxListAsync(true);
            this.gridControlFaxList.Select();
        }

        /// <summary>
        /// A right mouse press inside the grid opens the context menu for the row under the
        /// pointer.
        /// </summary>
        private void gridControlFaxList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            DoShowMenu(this.gridViewFaxList.CalcHitInfo(e.Location));
        }

        /// <summary>
        /// Builds and shows the context menu for a clicked row. Items depend on the tab and on the
        /// row type: move items on the tabs from Inbox up to Sent, show and e-mail items for fax
        /// entries, and copy number for any row with a number. Delete and reload are always added.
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

            UccFaxListEntry entry = gridControlFaxList.MainView.GetRow(hi.RowHandle) as UccFaxListEntry;
            UccFaxRetryInfo retryEntry = gridControlFaxList.MainView.GetRow(hi.RowHandle) as UccFaxRetryInfo;

            string phoneNumber = entry?.PhoneNumber;
            string entryId = entry?.Id;
            if (retryEntry != null)
            {
                phoneNumber = retryEntry.PhoneNumber;
            }

            PopUpMenuEx popupMenu = new PopUpMenuEx(m_barManager, true);

            if (this.xtraTabControl.SelectedTabPageIndex >= (int)FaxListPages.Inbox && this.xtraTabControl.SelectedTabPageIndex < (int)FaxListPages.Sent)
            {
                var faxListEntryIdsSelected = new List<string>();
                var faxListEntriesSelected = new List<UccFaxListEntry>();
                // With several rows selected, the move items apply to the whole selection.
                // Otherwise they apply only to the clicked row, even if the selection is
                // elsewhere.
                if (this.gridViewFaxList.SelectedRowsCount > 1)
                {
                    foreach (int rowHandle in this.gridViewFaxList.GetSelectedRows())
                    {
                        UccFaxListEntry listEntry = gridControlFaxList.MainView.GetRow(rowHandle) as UccFaxListEntry;
                        if (listEntry == null)
                        {
                            continue;
                        }
                        faxListEntryIdsSelected.Add(listEntry.Id);
                        faxListEntriesSelected.Add(listEntry);
                    }
                }
                else
                {
                    faxListEntryIdsSelected.Add(entry?.Id);
                    faxListEntriesSelected.Add(entry);
                }
                // Kept in fields because the move handler runs later, when the menu item is
                // clicked, and the selection may have changed by then.
                this.m_moveMenuEntryIds = faxListEntryIdsSelected;
                this.m_moveMenuEntries = faxListEntriesSelected;

                // Each move item is left out for the folder of the current tab, so a fax cannot be
                // moved to the folder it is already in.
                if (this.xtraTabControl.SelectedTabPageIndex != (int)FaxListPages.Inbox)
                {
                    BarButtonItem menuItemInbox = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuFaxMoveToInbox")) {Tag = new FaxEntryContextMenuTag(UccFaxFolder.FaxNew)};
                    menuItemInbox.ItemClick += item_ItemClickMoveFaxes;
                    popupMenu.AddItem(menuItemInbox);
                }

                if (this.xtraTabControl.SelectedTabPageIndex != (int)FaxListPages.Private)
                {
                    BarButtonItem menuItemPrivate = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuFaxMoveToPrivate")) { Tag = new FaxEntryContextMenuTag(UccFaxFolder.FaxPrivate) };
                    menuItemPrivate.ItemClick += item_ItemClickMoveFaxes;
                    popupMenu.AddItem(menuItemPrivate);
                }

                if (this.xtraTabControl.SelectedTabPageIndex != (int)FaxListPages.Old)
                {
                    BarButtonItem menuItemOld = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuFaxMoveToOld")) { Tag = new FaxEntryContextMenuTag(UccFaxFolder.FaxOld) };
                    menuItemOld.ItemClick += item_ItemClickMoveFaxes;
                    popupMenu.AddItem(menuItemOld);
                }
            }

            if (!string.IsNullOrEmpty(entryId))
            {
                BarButtonItem item = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuFaxShowFax")) { Tag = entryId };
                item.ItemClick += showFax_ItemClick;
                popupMenu.AddItem(item);
            }

            if (!string.IsNullOrEmpty(phoneNumber))
            {
                BarButtonItem item = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuEntryCopyPhoneNumber")) { Tag = phoneNumber };
                item.ItemClick += copyNumber_ItemClick;
                popupMenu.AddItem(item);

                if (entry != null)
                {
                    // Call response links are offered only for fax entries, with the entry passed
                    // along so that the main form can fill the link from it.
                    List<UccWebLink> webLinks = this.m_mainForm.GetCallResponseUrlsForCallMenu();
                    if (webLinks != null && webLinks.Count > 0)
                    {
                        foreach (var webLink in webLinks)
                        {
                            BarButtonItem urlItem = new BarButtonItem(this.m_barManager, webLink.Name) {Tag = new CallResponseMenuItemData(webLink, entry)};
                            urlItem.ItemClick += popUpMenu_ShowCallResponseUrlClicked;
                            popupMenu.AddItem(urlItem);
                        }
                    }
                }
            }

            if (entry != null)
            {
                BarButtonItem item = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuCallForwardCallInfoAsEMail")) { Tag = entry };
                item.ItemClick += itemEMail_ItemClick;
                popupMenu.AddItem(item);
            }

            BarButtonItem itemDelete = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuCallListEntryDelete"));
            itemDelete.ItemClick += itemDelete_ItemClick;
            popupMenu.AddItem(itemDelete);

            BarButtonItem itemRefresh = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuCallListReloadListFromServer"));
            itemRefresh.ItemClick += itemRefresh_ItemClick;
            popupMenu.AddItem(itemRefresh);

            if (popupMenu.ItemLinks.Count == 0)
            {
                return;
            }

            popupMenu.CloseUp += PopUpMenu_CloseUp;
            // Until CloseUp clears this flag, loads are deferred so that the rows the menu refers
            // to stay in the grid.
            m_popUpMenuVisible = true;
            popupMenu.ShowPopup(m_barManager, this.gridControlFaxList.PointToScreen(hi.HitPoint));
        }

        /// <summary>
        /// Clears the menu flag and runs a load that was held back while the menu was open. Without
        /// a pending load the list is left as it is.
        /// </summary>
        private void PopUpMenu_CloseUp(object sender, EventArgs e)
        {
            m_popUpMenuVisible = false;
            if (!m_refreshListAfterPopUpMenuClose)
            {
                return;
            }
            m_logger.Trace("Pop up menu closed, reload list");
            m_refreshListAfterPopUpMenuClose = false;
            LoadFaxListAsync(true);
        }

        /// <summary>
        /// Copies the number stored in the item's tag. An empty tag does nothing.
        /// </summary>
        private void copyNumber_ItemClick(object sender, ItemClickEventArgs e)
        {
            string phoneNumber = ((BarButtonItem)e.Item).Tag as string;
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return;
            }

            KeyboardHelper.PutClipboardText(phoneNumber);
        }

        private void itemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Sends an e-mail with no recipient whose subject and body are the same localized text.
        /// The text is built from the entry's phone number and its reception time in the full date
        /// and time format, choosing the inbound or outbound text by direction.
        /// </summary>
        private void itemEMail_ItemClick(object sender, ItemClickEventArgs e)
        {
            UccFaxListEntry entry = ((BarButtonItem)e.Item).Tag as UccFaxListEntry;
            if (entry == null)
            {
                return;
            }

            string ownNumber = entry.PhoneNumber;
            string time = entry.ReceptionTime.ToString("f");
            string mailbody = string.Format(UccUtils.GetString(entry.IsIncomingFax ? "FaxListEmailSubjectInbound" : "FaxListEmailSubjectOutbound"), ownNumber, time);
            m_serverConnection.PhoneClient.SendEMail(string.Empty, mailbody, mailbody);
        }

        private void showFax_ItemClick(object sender, ItemClickEventArgs e)
        {
            string entryId = e.Item.Tag as string;
            if (string.IsNullOrEmpty(entryId))
            {
                return;
            }

            // Like double-click, opening from the Inbox moves the fax to the old folder.
            if (this.xtraTabControl.SelectedTabPageIndex == (int)FaxListPages.Inbox)
            {
                this.m_serverConnection.MoveFaxListEntry(entryId, UccFaxFolder.FaxOld);
            }

            this.m_serverConnection.ShowFax(entryId);
        }

        /// <summary>
        /// Moves the entries stored when the menu opened to the folder in the item's tag. They are
        /// removed from the grid first, and the server's move event re-adds them only on a tab that
        /// shows the target folder.
        /// </summary>
        private void item_ItemClickMoveFaxes(object sender, ItemClickEventArgs e)
        {
            FaxEntryContextMenuTag tag = e.Item.Tag as FaxEntryContextMenuTag;
            if (tag == null)
            {
                return;
            }

            var faxListEntryIdsSelected = this.m_moveMenuEntryIds;
            var faxListEntriesSelected = this.m_moveMenuEntries;
            lock (this.m_faxes)
            {
                foreach (var entry in faxListEntriesSelected)
                {
                    m_faxes.Remove(entry);
                }
            }

            this.m_serverConnection.MoveFaxListEntries(faxListEntryIdsSelected, tag.FaxFolder);
        }

        /// <summary>
        /// Passes the fax entry and link stored in the item's tag to the main form, which carries
        /// out the link action.
        /// </summary>
        private void popUpMenu_ShowCallResponseUrlClicked(object sender, ItemClickEventArgs e)
        {
            CallResponseMenuItemData menuData = (e.Item as BarButtonItem)?.Tag as CallResponseMenuItemData;
            if (menuData == null)
            {
                return;
            }

            m_mainForm.TriggerCallUrlAction(menuData.FaxListEntry, menuData.WebLink);
        }

        /// <summary>
        /// The order in which tabs are added sets their indexes, which the code compares against
        /// FaxListPages values throughout.
        /// </summary>
        private void UpdateTabPages()
        {
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("FaxListInbox"));
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("FaxListPrivate"));
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("FaxListOld"));
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("FaxListSent"));
            this.xtraTabControl.TabPages.Add(UccUtils.GetString("FaxListOutbox"));
        }

        /// <summary>
        /// Rebuilds the group combo and m_viewGroupFilter from two fixed items and the cached group
        /// settings. The saved default is applied the first time it matches an item. After that,
        /// the item whose text equals the previous selection is chosen, and if none does, index 0.
        /// </summary>
        private void UpdateGroupFilter()
        {
            ComboBoxItemCollection items = this.comboBoxCalltype.Properties.Items;
            if (items == null)
            {
                return;
            }
            // Save old selection before updating entries
            string oldSelection = this.comboBoxCalltype.Text;
            int newSelectionIndex = 0;

            int defaultItem = -1;

            // Update group selection content, restore last selection or set to index 0 (all calls)
            this.m_updatingGroupFilter = true;

            // Combo items and filter map are cleared together, so combo indexes keep matching keys
            // in the map.
            this.m_viewGroupFilter.Clear();
            items.Clear();
            items.BeginUpdate();
            try
            {
                string item = UccUtils.GetString("ComboBoxCdrOwnAndGroupCalls");
                int index = items.Add(item);
                this.m_viewGroupFilter[index] = "";
                // Example: a saved default of "NON_GROUP" marks index 1. A saved group id marks
                // the index of that group's item, and a default that no longer matches anything
                // leaves defaultItem at -1.
                if (this.m_groupFilterDefault == "")
                {
                    defaultItem = index;
                }
                if (item == oldSelection)
                {
                    newSelectionIndex = index;
                }

                item = UccUtils.GetString("ComboBoxCdrOwnCalls");
                index = items.Add(item);
                this.m_viewGroupFilter[index] = "NON_GROUP";
                if (this.m_groupFilterDefault == "NON_GROUP")
                {
                    defaultItem = index;
                }
                if (item == oldSelection)
                {
                    newSelectionIndex = index;
                }

                List<UccGroupSetting> groupSettings = this.m_serverConnection.GetCachedGroupSettings();
                if (groupSettings != null)
                {
                    foreach (UccGroupSetting groupItem in groupSettings)
                    {
                        item = groupItem.Name;
                        index = items.Add(item);
                        this.m_viewGroupFilter[index] = groupItem.GroupId;
                        if (this.m_groupFilterDefault == groupItem.GroupId)
                        {
                            defaultItem = index;
                        }
                        if (item == oldSelection)
                        {
                            newSelectionIndex = index;
                        }
                    }
                }
            }
            finally
            {
                items.EndUpdate();
            }

            // The default is used only once per Load. Later rebuilds, such as after group settings
            // change, keep the user's current choice instead.
            if (!this.m_groupFilterDefaultApplied && defaultItem != -1)
            {
                this.m_groupFilterDefaultApplied = true;
                this.comboBoxCalltype.SelectedIndex = defaultItem;
            }
            else
            {
                this.comboBoxCalltype.SelectedIndex = newSelectionIndex;
            }
            this.m_updatingGroupFilter = false;
        }

        /// <summary>
        /// Fills the timespan combo in the order that LoadFaxListAsync casts to
        /// UccCdrTimespanFilter, then selects last 7 days as the default until Load restores the
        /// saved choice.
        /// </summary>
        private void UpdateTimespanFilter()
        {
            ComboBoxItemCollection items = this.comboBoxTimespan.Properties.Items;
            items.Clear();
            items.BeginUpdate();
            try
            {
                items.Add(UccUtils.GetString("ComboBoxTimeSpanToday"));
                items.Add(UccUtils.GetString("ComboBoxTimeSpanLast7Days"));
                items.Add(UccUtils.GetString("ComboBoxTimeSpanLast30Days"));
                items.Add(UccUtils.GetString("ComboBoxTimeSpanOlderEntries"));
            }
            finally
            {
                items.EndUpdate();
            }

            this.comboBoxTimespan.SelectedIndex = (int)UccCdrTimespanFilter.CdrLast7Days;
        }

        /// <summary>
        /// A right click on the widget outside the grid shows a menu with only the reload item.
        /// </summary>
        private void WidgetFaxList_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            PopupMenuBase menu = new PopUpMenuEx(m_barManager, true);
            BarButtonItem itemRefresh = new BarButtonItem(this.m_barManager, UccUtils.GetString("MenuCallListReloadListFromServer"));
            itemRefresh.ItemClick += itemRefresh_ItemClick;
            menu.AddItem(itemRefresh);
            Control c = sender as Control;
            menu.ShowPopup(this.m_barManager, c.PointToScreen(e.Location));

        }

        /// <summary>
        /// Reloads with clearing, so stale rows disappear while the server is read again.
        /// </summary>
        private void itemRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            LoadFaxListAsync(true);
        }

        /// <summary>
        /// Disposing the components container also disposes the tooltip controller created in it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls. The handlers for the combo boxes, the tab
        /// control, the grid's mouse press, Load and the widget's mouse click are attached here
        /// rather than in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.comboBoxCalltype = new ComboBoxEdit();
            this.comboBoxTimespan = new ComboBoxEdit();
            this.gridControlFaxList = new GridControl();
            this.gridViewFaxList = new GridView();
            this.columnFaxResult = new GridColumn();
            this.columnName = new GridColumn();
            this.columnNumber = new GridColumn();
            this.columnCalledGroup = new GridColumn();
            this.columnDateTime = new GridColumn();
            this.xtraTabControl = new XtraTabControl();
            this.defaultToolTipController = new DefaultToolTipController(this.components);
            this.panelControlWidgetBackground = new PanelControl();
            ((ISupportInitialize)(this.comboBoxCalltype.Properties)).BeginInit();
            ((ISupportInitialize)(this.comboBoxTimespan.Properties)).BeginInit();
            ((ISupportInitialize)(this.gridControlFaxList)).BeginInit();
            ((ISupportInitialize)(this.gridViewFaxList)).BeginInit();
            ((ISupportInitialize)(this.xtraTabControl)).BeginInit();
            ((ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
            this.panelControlWidgetBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxCalltype
            // 
            this.comboBoxCalltype.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxCalltype.Location = new Point(630, 44);
            this.comboBoxCalltype.Name = "comboBoxCalltype";
            this.comboBoxCalltype.Properties.BorderStyle = BorderStyles.Simple;
            this.comboBoxCalltype.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.comboBoxCalltype.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.comboBoxCalltype.Size = new Size(135, 20);
            this.comboBoxCalltype.TabIndex = 9;
            this.comboBoxCalltype.SelectedIndexChanged += this.comboBoxCalltype_SelectedIndexChanged;
            // 
            // comboBoxTimespan
            // 
            this.comboBoxTimespan.Location = new Point(4, 44);
            this.comboBoxTimespan.Name = "comboBoxTimespan";
            this.comboBoxTimespan.Properties.BorderStyle = BorderStyles.Simple;
            this.comboBoxTimespan.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.comboBoxTimespan.Properties.DropDownRows = 9;
            this.comboBoxTimespan.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.comboBoxTimespan.Size = new Size(150, 20);
            this.comboBoxTimespan.TabIndex = 8;
            this.comboBoxTimespan.SelectedIndexChanged += this.comboBoxTimespan_SelectedIndexChanged;
            // 
            // gridControlFaxList
            // 
            this.gridControlFaxList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridControlFaxList.Cursor = Cursors.Default;
            this.gridControlFaxList.Location = new Point(4, 71);
            this.gridControlFaxList.MainView = this.gridViewFaxList;
            this.gridControlFaxList.Name = "gridControlFaxList";
            this.gridControlFaxList.Size = new Size(761, 411);
            this.gridControlFaxList.TabIndex = 7;
            this.gridControlFaxList.ViewCollection.AddRange(new BaseView[] { this.gridViewFaxList });
            this.gridControlFaxList.MouseDown += this.gridControlFaxList_MouseDown;
            // 
            // gridViewFaxList
            // 
            this.gridViewFaxList.ActiveFilterEnabled = false;
            this.gridViewFaxList.Appearance.Empty.BackColor = Color.FromArgb(64, 64, 64);
            this.gridViewFaxList.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewFaxList.Appearance.EvenRow.BackColor = Color.FromArgb(63, 63, 63);
            this.gridViewFaxList.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewFaxList.Appearance.FocusedRow.BackColor = Color.FromArgb(148, 103, 25);
            this.gridViewFaxList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewFaxList.Appearance.HideSelectionRow.BackColor = Color.FromArgb(148, 103, 25);
            this.gridViewFaxList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewFaxList.Appearance.OddRow.BackColor = Color.FromArgb(50, 50, 50);
            this.gridViewFaxList.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewFaxList.Appearance.SelectedRow.BackColor = Color.FromArgb(148, 103, 25);
            this.gridViewFaxList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewFaxList.Columns.AddRange(new GridColumn[] {
                this.columnFaxResult,
                this.columnName,
                this.columnNumber,
                this.columnCalledGroup,
                this.columnDateTime});
            this.gridViewFaxList.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            this.gridViewFaxList.GridControl = this.gridControlFaxList;
            this.gridViewFaxList.Name = "gridViewFaxList";
            this.gridViewFaxList.OptionsBehavior.Editable = false;
            this.gridViewFaxList.OptionsBehavior.ReadOnly = true;
            this.gridViewFaxList.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewFaxList.OptionsCustomization.AllowFilter = false;
            this.gridViewFaxList.OptionsCustomization.AllowGroup = false;
            this.gridViewFaxList.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewFaxList.OptionsMenu.EnableColumnMenu = false;
            this.gridViewFaxList.OptionsMenu.EnableFooterMenu = false;
            this.gridViewFaxList.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewFaxList.OptionsMenu.ShowAddNewSummaryItem = DefaultBoolean.False;
            this.gridViewFaxList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewFaxList.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewFaxList.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewFaxList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewFaxList.OptionsSelection.MultiSelect = true;
            this.gridViewFaxList.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewFaxList.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewFaxList.OptionsView.ShowGroupPanel = false;
            this.gridViewFaxList.OptionsView.ShowIndicator = false;
            this.gridViewFaxList.RowHeight = 25;
            // 
            // columnFaxResult
            // 
            this.columnFaxResult.Caption = "Result";
            this.columnFaxResult.Name = "columnFaxResult";
            this.columnFaxResult.OptionsColumn.FixedWidth = true;
            this.columnFaxResult.OptionsColumn.ShowCaption = false;
            this.columnFaxResult.Visible = true;
            this.columnFaxResult.VisibleIndex = 0;
            this.columnFaxResult.Width = 30;
            // 
            // columnName
            // 
            this.columnName.Caption = "Name";
            this.columnName.Name = "columnName";
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 1;
            this.columnName.Width = 326;
            // 
            // columnNumber
            // 
            this.columnNumber.Caption = "Number";
            this.columnNumber.Name = "columnNumber";
            this.columnNumber.Visible = true;
            this.columnNumber.VisibleIndex = 2;
            this.columnNumber.Width = 228;
            // 
            // columnCalledGroup
            // 
            this.columnCalledGroup.Caption = "Group";
            this.columnCalledGroup.Name = "columnCalledGroup";
            this.columnCalledGroup.Visible = true;
            this.columnCalledGroup.VisibleIndex = 3;
            // 
            // columnDateTime
            // 
            this.columnDateTime.Caption = "Date / Time";
            this.columnDateTime.DisplayFormat.FormatString = "g";
            this.columnDateTime.DisplayFormat.FormatType = FormatType.DateTime;
            this.columnDateTime.Name = "columnDateTime";
            this.columnDateTime.Visible = true;
            this.columnDateTime.VisibleIndex = 4;
            this.columnDateTime.Width = 175;
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabControl.Location = new Point(0, 8);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.Size = new Size(768, 32);
            this.xtraTabControl.TabIndex = 6;
            this.xtraTabControl.SelectedPageChanged += this.xtraTabControl_SelectedPageChanged;
            // 
            // panelControlWidgetBackground
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.panelControlWidgetBackground, DefaultBoolean.Default);
            this.panelControlWidgetBackground.BorderStyle = BorderStyles.NoBorder;
            this.panelControlWidgetBackground.Controls.Add(this.comboBoxCalltype);
            this.panelControlWidgetBackground.Controls.Add(this.comboBoxTimespan);
            this.panelControlWidgetBackground.Controls.Add(this.gridControlFaxList);
            this.panelControlWidgetBackground.Controls.Add(this.xtraTabControl);
            this.panelControlWidgetBackground.Dock = DockStyle.Fill;
            this.panelControlWidgetBackground.Location = new Point(0, 0);
            this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            this.panelControlWidgetBackground.Size = new Size(768, 485);
            this.panelControlWidgetBackground.TabIndex = 10;
            // 
            // WidgetFaxList
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DefaultBoolean.Default);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelControlWidgetBackground);
            this.Name = "WidgetFaxList";
            this.Size = new Size(768, 485);
            this.Load += this.WidgetFaxList_Load;
            this.MouseClick += this.WidgetFaxList_MouseClick;
            ((ISupportInitialize)(this.comboBoxCalltype.Properties)).EndInit();
            ((ISupportInitialize)(this.comboBoxTimespan.Properties)).EndInit();
            ((ISupportInitialize)(this.gridControlFaxList)).EndInit();
            ((ISupportInitialize)(this.gridViewFaxList)).EndInit();
            ((ISupportInitialize)(this.xtraTabControl)).EndInit();
            ((ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
            this.panelControlWidgetBackground.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
