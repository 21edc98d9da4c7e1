/*
 * Lists managed conferences from the server in one grid, with tabs that switch the grid between a
 * planned/active list and a terminated list. Loading happens on Load, on a successful connect
 * result and on every tab change. Each load goes through an async REST call whose callback is
 * marshalled with m_mainForm.BeginInvoke. The callback splits the entries by IsTerminated into two
 * bound lists, and the grid shows one of them at a time. The menu and delete columns are painted
 * by hand. Mouse handlers track the hovered icon cell in shared row-handle and column fields, so
 * the painter can swap in the hover bitmap. Row actions (edit, copy as template, start, e-mail,
 * delete) fetch or change data on the server. Their results return through callbacks that open
 * modal edit dialogs or close the open one via _currentEditConference. ApplySkin must run before
 * icon cells paint, because it creates the bitmaps they draw.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using IO.Swagger.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using UccAPI;
using UccSipPhone;
using DevExpress.XtraEditors.DXErrorProvider;

namespace UcClient
{
    /// <summary>
    /// represents a panel to for managing conferences
    /// </summary>
    public partial class WidgetConferences : DevExpress.XtraEditors.XtraUserControl, InterfaceWidget
    {
        #region private members

        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly UccServerConnection m_serverConnection;
        private readonly DevExpress.XtraBars.BarManager m_barManager;

        private readonly FormMain m_mainForm;
        /// <summary>
        /// Gate for ReloadConferences: no fetch is issued while this is false. It starts from the
        /// wrapper's IsLoggedIn in the constructor and follows every RestClientConnectResult
        /// afterwards.
        /// </summary>
        private bool m_restClientConnected = false;

        /// <summary>
        /// Absolute column indices must match the designer's column order (Name 0, Timestamp 1,
        /// Menu 2, Delete 3). MouseMove treats every index from this value upward as a hoverable
        /// icon column.
        /// </summary>
        private const int m_columnIndexMenu = 2;
        private const int m_columnIndexDelete = 3;

        /// <summary>
        /// The previous and current fields together describe the hovered icon cell, with -1 and
        /// null meaning none. The previous pair is kept only so the cell that lost the hover can be
        /// repainted.
        /// </summary>
        private int m_prevRowHandle = -1;
        private int m_currRowHandle = -1;

        /// <summary>
        /// Bound to the grid while tab 0 is selected. Both lists are refilled together on every
        /// reload, whichever tab is visible, so switching tabs can show cached data at once.
        /// </summary>
        private SortableBindingList<UccConferenceListEntry> m_activeManagedConferences =
            new SortableBindingList<UccConferenceListEntry>();
        private SortableBindingList<UccConferenceListEntry> m_terminatedManagedConferences =
            new SortableBindingList<UccConferenceListEntry>();

        /// <summary>
        /// Column halves of the hover pairs; they are compared by reference against the drawn
        /// cell's column in CustomDrawCell.
        /// </summary>
        private GridColumn m_prevColumn;
        private GridColumn m_currColumn;

        /// <summary>
        /// Skin formats are read once here and read again in ApplySkin, so a later ApplySkin call
        /// picks up changed skin settings.
        /// </summary>
        private UccSkinFormat m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
        private UccSkinFormat m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
        private UccSkinFormat m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
        private UccSkinFormat m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
        private UccSkinFormat m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
        private UccSkinFormat m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");

        /// <summary>
        /// Rendered only in ApplySkin, so they are null until Load has run. CustomDrawCell reads
        /// the Width and Height of the regular menu and delete bitmaps, and needs them to be set.
        /// </summary>
        private Bitmap m_bmpDeleteRegular;
        private Bitmap m_bmpDeleteMouseOver;
        private Bitmap m_bmpDeleteMenu;
        private Bitmap m_bmpMenuRegular;
        private Bitmap m_bmpMenuMouseOver;
        private Bitmap m_bmpAddRegular;
        private Bitmap m_bmpAddMouseOver;
        private Bitmap m_bmpAddMenu;
        private Bitmap m_bmpEdit;
        private Bitmap m_bmpAsTemplate;
        private Bitmap m_bmpStartConference;
        private Bitmap m_bmpSendEMail;

        /// <summary>
        /// The dialog opened most recently by edit, copy or new. HandleGenericConferencesResult
        /// closes it on success, and ShowGenericErrorMessage uses it as the owner of its message
        /// box.
        /// </summary>
        private FormEditConference _currentEditConference;

        #endregion

        #region initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public WidgetConferences(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm)
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;

            InitializeComponent();

            // Bind the designer's unbound columns to UccConferenceListEntry properties, and
            // replace the designer captions with localized text.
            this.gridColumnConferenceName.FieldName = "DisplayName";
            this.gridColumnConferenceName.Caption = UccUtils.GetString("ColumnConferenceName");

            this.gridColumnConferenceTimestamp.FieldName = "Timestamp";
            this.gridColumnConferenceTimestamp.Caption = UccUtils.GetString("ColumnConferenceTimestamp");

            // The initial binding matches tab 0, the tab that is selected first.
            gridControlConferences.DataSource = m_activeManagedConferences;

            // Grid events are wired here rather than in the designer. Hover tracking needs
            // MouseMove and MouseLeave together with CustomDrawCell, and clicks go through
            // RowCellClick, MouseDown, DoubleClick and KeyUp.
            gridViewConferences.RowCellClick += GridViewConferences_RowCellClick;
            gridViewConferences.DoubleClick += GridViewConferences_DoubleClick;
            gridViewConferences.KeyUp += GridViewConferences_KeyUp;
            gridViewConferences.CustomDrawCell += GridViewConferences_CustomDrawCell;
            gridViewConferences.MouseMove += GridViewConferences_MouseMove;
            gridViewConferences.MouseLeave += GridViewConferences_MouseLeave;
            gridViewConferences.MouseDown += GridViewConferences_MouseDown;

            // Unsubscribed again in WidgetConferences_Disposed, together with the tooltip handler.
            m_serverConnection.RestApiWrapper.RestClientConnectResult +=
                RestClientWrapperRestClientConnectResult;
            // Seeding the flag lets the reload in Load run immediately when the wrapper is already
            // logged in. Otherwise the first connect result triggers the reload.
            m_restClientConnected = m_serverConnection.RestApiWrapper.IsLoggedIn;

            defaultToolTipController.DefaultController.BeforeShow += DefaultController_BeforeShow;

            Disposed += WidgetConferences_Disposed;
        }

        /// <summary>
        /// Records which icon cell is under the mouse and invalidates both the newly hovered cell
        /// and the one that lost the hover, so CustomDrawCell repaints each with the right bitmap.
        /// For example, moving from row 3's delete cell to row 4's sets the current pair to row 4,
        /// invalidates it, invalidates row 3, then stores row 4 as previous.
        /// </summary>
        private void GridViewConferences_MouseMove(object sender, MouseEventArgs e)
        {
            if (!(sender is GridView view))
            {
                return;
            }

            GridHitInfo hi = view.CalcHitInfo(e.Location);
            // Headers, empty space and indicators count as leaving the icon cells, so the hover is
            // cleared.
            if (hi.HitTest != GridHitTest.RowCell)
            {
                ResetMouseOver(sender);
                return;
            }

            // Text columns are not hoverable. The current pair is cleared, and only the previously
            // hovered cell is repainted.
            if (hi.Column.AbsoluteIndex >= m_columnIndexMenu)
            {
                m_currColumn = hi.Column;
                m_currRowHandle = hi.RowHandle;

                view.InvalidateRowCell(hi.RowHandle, hi.Column);
            }
            else
            {
                m_currColumn = null;
                m_currRowHandle = -1;
            }

            // Also runs when the mouse stays in the same cell, so that cell is invalidated twice,
            // which only repeats the repaint.
            if (m_prevRowHandle != -1 && m_prevColumn != null)
            {
                view.InvalidateRowCell(m_prevRowHandle, m_prevColumn);
            }

            m_prevColumn = m_currColumn;
            m_prevRowHandle = m_currRowHandle;
        }

        private void GridViewConferences_MouseLeave(object sender, EventArgs e)
        {
            ResetMouseOver(sender);
        }

        /// <summary>
        /// Clears the hover state and repaints the cell that had it. When nothing is hovered it
        /// returns without invalidating anything.
        /// </summary>
        private void ResetMouseOver(object sender)
        {
            if (m_currColumn == null)
            {
                return;
            }

            if (m_currRowHandle == -1)
            {
                return;
            }

            // The current pair is copied aside and cleared before the invalidation, so the repaint
            // sees no hover and draws the regular bitmap. Afterwards the previous pair is cleared
            // as well, because no cell is left to repaint later.
            m_prevColumn = m_currColumn;
            m_prevRowHandle = m_currRowHandle;

            m_currColumn = null;
            m_currRowHandle = -1;

            (sender as GridView)?.InvalidateRowCell(m_prevRowHandle, m_prevColumn);

            m_prevColumn = null;
            m_prevRowHandle = -1;
        }

        /// <summary>
        /// Paints the menu and delete icons centered in their cells for editable rows, using the
        /// hover bitmap for the cell in the current hover pair. Every other cell is drawn by the
        /// grid's default drawing.
        /// </summary>
        private void GridViewConferences_CustomDrawCell(object sender, RowCellCustomDrawEventArgs eventArgs)
        {
            try
            {
                // GetRow yields no UccConferenceListEntry for handles that are not data rows, and
                // those cells fall through to default drawing.
                if (gridControlConferences.MainView.GetRow(eventArgs.RowHandle) is UccConferenceListEntry conferenceListEntry)
                {
                    // Read-only rows get no icons. Their icon cells fall through to DefaultDraw,
                    // and the click handlers ignore them too.
                    if (conferenceListEntry.IsReadOnly == false)
                    {
                        bool mouseover = false;
                        if (eventArgs.Column == m_currColumn && eventArgs.RowHandle == m_currRowHandle)
                        {
                            mouseover = true;
                        }

                        switch (eventArgs.Column.AbsoluteIndex)
                        {
                            case m_columnIndexMenu:
                                // Centering uses the regular bitmap's size for both variants,
                                // which fits because ApplySkin renders both at mediumImageSize.
                                // For example, bounds X 700 and width 30 with a 16-pixel bitmap
                                // give X = 700 + (30 - 16) / 2 = 707.
                                eventArgs.Graphics.DrawImage(mouseover
                                    ? m_bmpMenuMouseOver
                                    : m_bmpMenuRegular, new Point(
                                    eventArgs.Bounds.X + (eventArgs.Bounds.Width - m_bmpMenuRegular.Width) / 2,
                                    eventArgs.Bounds.Y + (eventArgs.Bounds.Height - m_bmpMenuRegular.Height) / 2));
                                eventArgs.Handled = true;
                                break;
                            case m_columnIndexDelete:
                                eventArgs.Graphics.DrawImage(mouseover
                                    ? m_bmpDeleteMouseOver
                                    : m_bmpDeleteRegular, new Point(
                                    eventArgs.Bounds.X + (eventArgs.Bounds.Width - m_bmpDeleteRegular.Width) / 2,
                                    eventArgs.Bounds.Y + (eventArgs.Bounds.Height - m_bmpDeleteRegular.Height) / 2));
                                eventArgs.Handled = true;
                                break;
                        }
                    }
                }


                // Handled is set only by the two icon cases, so every other cell, including
                // columns 0 and 1, gets default drawing.
                if (eventArgs.Handled)
                {
                    return;
                }

                // Any exception while painting is swallowed by the empty catch, so a failing cell
                // is left as far as it was drawn instead of breaking the grid's paint.
                eventArgs.DefaultDraw();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// A left click on an icon cell of an editable row either opens the row menu or deletes
        /// that single conference. The method is async void so it can await DoShowMenu.
        /// </summary>
        private async void GridViewConferences_RowCellClick(object sender, RowCellClickEventArgs eventArgs)
        {
            if (!(sender is GridView))
            {
                return;
            }

            if (eventArgs.Button != MouseButtons.Left)
            {
                return;
            }

            if (!(gridControlConferences.MainView.GetRow(eventArgs.RowHandle) is UccConferenceListEntry
                conferenceListEntry))
            {
                return;
            }

            if (conferenceListEntry.IsReadOnly)
            {
                return;
            }

            // Clicks on the Name and Timestamp columns match no case and leave only the grid's own
            // selection behaviour.
            switch (eventArgs.Column.AbsoluteIndex)
            {
                case m_columnIndexMenu:
                    // The hit info is recomputed from the click location so DoShowMenu gets a
                    // HitPoint to place the popup.
                    await DoShowMenu(gridViewConferences.CalcHitInfo(eventArgs.Location));
                    break;
                case m_columnIndexDelete:
                    DeleteExistingConference(conferenceListEntry);
                    break;
            }
        }

        /// <summary>
        /// A right click anywhere in the grid goes to DoShowMenu, which drops anything that is not
        /// a data row cell. Left clicks on the menu icon come through RowCellClick instead.
        /// </summary>
        private async void GridViewConferences_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            await DoShowMenu(gridViewConferences.CalcHitInfo(e.Location));
        }

        private void GridViewConferences_DoubleClick(object sender, EventArgs e)
        {
            // Only a mouse double click with a non-left button is rejected; when the event
            // arguments carry no button, the action goes ahead.
            if (e is MouseEventArgs mouseArgs && mouseArgs.Button != MouseButtons.Left)
            {
                return;
            }

            GridView gridView = (GridView) sender;
            // The plain EventArgs has no location, so the current screen cursor position is
            // converted to grid client coordinates for the hit test.
            Point pt = gridView.GridControl.PointToClient(Control.MousePosition);
            DoRowDoubleClick(gridView, pt);
        }

        /// <summary>
        /// Hits outside data rows, non-entry rows and read-only rows do nothing. On tab 0 the
        /// conference is opened for editing, while on the terminated tab it is opened as a copy for
        /// a new conference.
        /// </summary>
        private void DoRowDoubleClick(GridView view, Point pt)
        {
            GridHitInfo hitInfo = view.CalcHitInfo(pt);
            if (!hitInfo.InRow && !hitInfo.InRowCell)
            {
                return;
            }

            UccConferenceListEntry conferenceListEntry =
                gridControlConferences.MainView.GetRow(hitInfo.RowHandle) as UccConferenceListEntry;
            if (conferenceListEntry == null)
            {
                return;
            }

            if (conferenceListEntry.IsReadOnly)
            {
                return;
            }

            if (xtraTabControl.SelectedTabPageIndex == 0)
            {
                EditExistingConference(conferenceListEntry);
            }
            else
            {
                CopyExistingConference(conferenceListEntry);
            }
        }

        /// <summary>
        /// Builds a new popup menu on each call. With at most one selected row it offers the full
        /// set of actions for the clicked row, with the entry stored in each item's Tag. With
        /// several selected rows it offers only a delete item without a Tag, which makes
        /// itemDelete_ItemClick delete the whole selection.
        /// </summary>
        private async Task DoShowMenu(GridHitInfo hi)
        {
            if (!hi.InRowCell)
            {
                return;
            }

            // Negative row handles do not refer to data rows, so no menu is shown for them.
            if (hi.RowHandle < 0)
            {
                return;
            }

            PopUpMenuEx popUpMenu = new PopUpMenuEx(m_barManager, true);

            if (gridViewConferences.SelectedRowsCount <= 1)
            {
                if (!(gridControlConferences.MainView.GetRow(hi.RowHandle) is UccConferenceListEntry
                    conferenceListEntry))
                {
                    return;
                }

                if (conferenceListEntry.IsReadOnly)
                {
                    return;
                }

                // Start and Edit are added only on tab 0. The terminated tab offers add, e-mail,
                // as-template and delete.
                var isPlannedOrActiveList = xtraTabControl.SelectedTabPageIndex == 0;
                // This awaits a server round trip before the menu appears. It runs on either tab,
                // even though only tab 0 uses the result.
                var canOwnUserStartConference = await CanOwnUserStartConference(conferenceListEntry);

                DevExpress.XtraBars.BarButtonItem itemAddNewConference = new DevExpress.XtraBars.BarButtonItem(
                    m_barManager, UccUtils.GetString("MenuConferenceListEntryAddNew"))
                {
                    Glyph = m_bmpAddMenu
                };
                itemAddNewConference.ItemClick += itemAddNewConference_ItemClick;
                popUpMenu.AddItem(itemAddNewConference);

                if (isPlannedOrActiveList)
                {
                    DevExpress.XtraBars.BarButtonItem itemStartConference = new DevExpress.XtraBars.BarButtonItem(
                        m_barManager, UccUtils.GetString("MenuConferenceListEntryStart"))
                    {
                        Glyph = m_bmpStartConference,
                        Tag = conferenceListEntry
                    };
                    itemStartConference.ItemClick += itemStartConference_ItemClick;
                    // The start item is still shown when the user may not start the conference,
                    // but it is disabled.
                    itemStartConference.Enabled = canOwnUserStartConference;
                    popUpMenu.AddItem(itemStartConference);
                }

                DevExpress.XtraBars.BarButtonItem itemSendEMailToConferenceParticipants =
                    new DevExpress.XtraBars.BarButtonItem(
                        m_barManager, UccUtils.GetString("MenuConferenceListEntryEMail"))
                    {
                        Glyph = m_bmpSendEMail,
                        Tag = conferenceListEntry
                    };
                itemSendEMailToConferenceParticipants.ItemClick += itemSendEMailToConferenceParticipants_ItemClick;
                popUpMenu.AddItem(itemSendEMailToConferenceParticipants);

                if (isPlannedOrActiveList)
                {
                    DevExpress.XtraBars.BarButtonItem itemEditConference = new DevExpress.XtraBars.BarButtonItem(
                        m_barManager, UccUtils.GetString("MenuConferenceListEntryEdit"))
                    {
                        Glyph = m_bmpEdit,
                        Tag = conferenceListEntry
                    };
                    itemEditConference.ItemClick += itemEditConference_ItemClick;
                    popUpMenu.AddItem(itemEditConference);
                }

                DevExpress.XtraBars.BarButtonItem itemEditAsTemplateConference = new DevExpress.XtraBars.BarButtonItem(
                    m_barManager, UccUtils.GetString("MenuConferenceListEntryAsTemplate"))
                {
                    Glyph = m_bmpAsTemplate,
                    Tag = conferenceListEntry
                };
                itemEditAsTemplateConference.ItemClick += itemEditAsTemplateConference_ItemClick;
                popUpMenu.AddItem(itemEditAsTemplateConference);

                DevExpress.XtraBars.BarButtonItem itemDelete = new DevExpress.XtraBars.BarButtonItem(m_barManager,
                    UccUtils.GetString("MenuConferenceListEntryDelete"))
                {
                    Glyph = m_bmpDeleteMenu,
                    Tag = conferenceListEntry
                };
                itemDelete.ItemClick += itemDelete_ItemClick;
                popUpMenu.AddItem(itemDelete);
            }
            else
            {
                DevExpress.XtraBars.BarButtonItem itemDelete = new DevExpress.XtraBars.BarButtonItem(m_barManager,
                    UccUtils.GetString("MenuConferenceListEntryDelete"))
                {
                    Glyph = m_bmpDeleteMenu
                };
                itemDelete.ItemClick += itemDelete_ItemClick;
                popUpMenu.AddItem(itemDelete);
            }

            if (popUpMenu.ItemLinks.Count == 0)
            {
                return;
            }

            // HitPoint is in grid client coordinates, so it is converted to screen coordinates for
            // ShowPopup.
            popUpMenu.ShowPopup(m_barManager, gridControlConferences.PointToScreen(hi.HitPoint));
        }

        /// <summary>
        /// Returns true only when the current user is a moderator participant of the freshly
        /// fetched conference, the entry is not active, and its start lies in the future by at most
        /// 10 minutes. With the clock at 14:00, a start at 14:08 (8 minutes) gives true, 14:15 (15
        /// minutes) gives false, and 13:58 gives false because it is past.
        /// </summary>
        private async Task<bool> CanOwnUserStartConference(UccConferenceListEntry conferenceListEntry)
        {
            User ownUser = m_serverConnection.RestApiWrapper.GetCachedUserMe();
            try
            {
                // A missing ConferenceId becomes 0 through GetValueOrDefault. Any failure in the
                // fetch or the participant lookup is logged and yields false.
                var managedConference = await m_serverConnection.RestApiWrapper.GetManagedConferenceAsync(conferenceListEntry.Summary.ConferenceId.GetValueOrDefault());
                var ownParticipant =
                    managedConference.Participants.FirstOrDefault(conferenceParticipant => conferenceParticipant.UserId.Equals(ownUser.Id));
                if (ownParticipant == null)
                {
                    return false;
                }

                // A null IsModerator counts as not a moderator.
                if (!ownParticipant.IsModerator.GetValueOrDefault())
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
                return false;
            }

            return !conferenceListEntry.IsActive && conferenceListEntry.Timestamp > DateTime.Now &&
                   (conferenceListEntry.Timestamp - DateTime.Now).TotalMinutes <= 10;
        }

        /// <summary>
        /// Menu handlers read the entry from the item's Tag that DoShowMenu set; items whose Tag is
        /// not an entry do nothing.
        /// </summary>
        private void itemAddNewConference_ItemClick(object sender, ItemClickEventArgs e)
        {
            AddNewConference();
        }

        private void itemStartConference_ItemClick(object sender, ItemClickEventArgs eventArgs)
        {
            if (eventArgs.Item?.Tag is UccConferenceListEntry conferenceListEntry)
            {
                StartExistingConference(conferenceListEntry);
            }
        }

        private void itemSendEMailToConferenceParticipants_ItemClick(object sender, ItemClickEventArgs eventArgs)
        {
            if (eventArgs.Item?.Tag is UccConferenceListEntry conferenceListEntry)
            {
                SendEMailToConferenceParticipants(conferenceListEntry);
            }
        }

        private void itemEditConference_ItemClick(object sender, ItemClickEventArgs eventArgs)
        {
            if (eventArgs.Item?.Tag is UccConferenceListEntry conferenceListEntry)
            {
                EditExistingConference(conferenceListEntry);
            }
        }

        private void itemEditAsTemplateConference_ItemClick(object sender, ItemClickEventArgs eventArgs)
        {
            if (eventArgs.Item?.Tag is UccConferenceListEntry conferenceListEntry)
            {
                CopyExistingConference(conferenceListEntry);
            }
        }

        /// <summary>
        /// The single-row menu tags its delete item with the entry, while the multi-row menu leaves
        /// the Tag empty. An empty Tag therefore means deleting the whole selection.
        /// </summary>
        private void itemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item?.Tag is UccConferenceListEntry conferenceListEntry)
            {
                DeleteExistingConference(conferenceListEntry);
                return;
            }

            DeleteSelectedConferences();
        }

        /// <summary>
        /// Delete with no modifier keys deletes all selected editable rows, so Shift+Delete or
        /// Ctrl+Delete are ignored.
        /// </summary>
        private void GridViewConferences_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
            {
                return;
            }

            if (e.Modifiers != 0)
            {
                return;
            }

            DeleteSelectedConferences();
        }

        /// <summary>
        /// Load event handler
        /// </summary>
        private void WidgetConferences_Load(object sender, EventArgs e)
        {
            // Tab pages are created at runtime. Their order matters, because every
            // SelectedTabPageIndex check in this class treats 0 as planned/active and any other
            // index as terminated.
            xtraTabControl.TabPages.Add(UccUtils.GetString("ConferencesTabPagePlanned"));
            xtraTabControl.TabPages.Add(UccUtils.GetString("ConferencesTabPageTerminated"));
            xtraTabControl.PaintStyleName = "MyCustomHiddenTabPages";

            // The grid is initialized before ApplySkin so the appearance settings land on a fully
            // set up view.
            gridControlConferences.ForceInitialize();

            // ApplySkin must come before any icon painting, because it renders the bitmaps
            // CustomDrawCell uses.
            ApplySkin();
            // Replaces the designer's row height with the skin-scaled value.
            gridViewConferences.RowHeight = UccSkinManager.UpScale(23);
            CalculateLayout();

            // Does nothing when not yet logged in; the connect result handler reloads later.
            ReloadConferences();
        }

        /// <summary>
        /// Detaches from the REST wrapper and from the default tooltip controller, so their events
        /// no longer reach this control after disposal.
        /// </summary>
        private void WidgetConferences_Disposed(object sender, EventArgs e)
        {
            Disposed -= WidgetConferences_Disposed;

            m_serverConnection.RestApiWrapper.RestClientConnectResult -=
                RestClientWrapperRestClientConnectResult;

            defaultToolTipController.DefaultController.BeforeShow -= DefaultController_BeforeShow;
        }

        /// <summary>
        /// Sets localized tooltip text for the delete and menu columns. Tooltips for other grid
        /// cells keep their default text, and tooltips that are not grid cell tooltips are left
        /// alone.
        /// </summary>
        private void DefaultController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            if (!((e.SelectedObject as GridToolTipInfo)?.Object is CellToolTipInfo objectInfo))
            {
                return;
            }

            if (objectInfo.Column == gridColumnConferenceDelete)
            {
                e.ToolTip = UccUtils.GetString("TooltipRemoveConference");
            }
            else if (objectInfo.Column == this.gridColumnConferenceMenu)
            {
                e.ToolTip = UccUtils.GetString("TooltipConferenceMenu");
            }
        }

        #endregion


        #region InterfaceWidget Members

        public WidgetTypes WidgetType => WidgetTypes.WidgetConferences;

        /// <summary>
        /// Stores the connection state. A disconnect leaves the displayed lists unchanged, and a
        /// successful connect triggers a full reload.
        /// </summary>
        private void RestClientWrapperRestClientConnectResult(bool connected, Exception ex, int errorCode,
            string errorMessage)
        {
            m_restClientConnected = connected;

            if (!connected)
            {
                return;
            }

            ReloadConferences();
        }

        /// <summary>
        /// Starts an async fetch of all managed conferences. The lists are replaced only when the
        /// callback's result arrives.
        /// </summary>
        private void ReloadConferences()
        {
            if (!m_restClientConnected)
            {
                return;
            }

            m_serverConnection.RestApiWrapper.GetManagedConferencesAsync(OnCallbackGetManagedConferenceSumnmaries);
        }

        /// <summary>
        /// Callback function for GetManagedConferencesAsync
        /// </summary>
        private void OnCallbackGetManagedConferenceSumnmaries(RestApiResult restApiResult)
        {
            // The list changes and grid refresh are queued onto the thread of the main form,
            // because the binding lists are bound to the grid control.
            m_mainForm.BeginInvoke(new Action(() => { HandleOnCallbackGetManagedConferenceSumnmaries(restApiResult); }));
        }

        /// <summary>
        /// Rebuilds both lists from one server response. Entries flagged IsTerminated go to the
        /// terminated list, and all others go to the active list.
        /// </summary>
        private void HandleOnCallbackGetManagedConferenceSumnmaries(RestApiResult restApiResult)
        {
            List<ManagedConferenceSummary> conferenceSummaries =
                (restApiResult as RestApiResultManagedConferenceSummaries)?.ConferenceSummaries;
            // A failed call or an unexpected result type gives null here, and the lists shown so
            // far are kept.
            if (conferenceSummaries == null)
            {
                return;
            }

            List<UccConferenceListEntry> activeList = new List<UccConferenceListEntry>();
            List<UccConferenceListEntry> terminatedList = new List<UccConferenceListEntry>();

            foreach (ManagedConferenceSummary conferenceSummary in conferenceSummaries)
            {
                UccConferenceListEntry entry = new UccConferenceListEntry(conferenceSummary);
                if (entry.IsTerminated)
                {
                    terminatedList.Add(entry);
                }
                else
                {
                    activeList.Add(entry);
                }
            }

            // Entries are first collected into local lists, then each bound list is cleared and
            // refilled in one step, followed by a single RefreshDataSource.
            m_activeManagedConferences.Clear();
            m_activeManagedConferences.AddRange(activeList);

            m_terminatedManagedConferences.Clear();
            m_terminatedManagedConferences.AddRange(terminatedList);

            gridControlConferences.RefreshDataSource();
        }

        /// <summary>
        /// Empties both lists and refreshes the grid, leaving both tabs empty until the next
        /// reload.
        /// </summary>
        internal void ClearDisplayedConferences()
        {
            m_activeManagedConferences.Clear();
            m_terminatedManagedConferences.Clear();

            gridControlConferences.RefreshDataSource();
        }

        public void CalculateLayout()
        {
        }


        /// <summary>
        /// Reloads the skin formats, renders all bitmaps and applies colors to the grid, the add
        /// button and the tooltip controller. Grid icons use the upscaled 16x16 size and menu
        /// glyphs a fixed 16x16, and the grid icons and the add button each get a regular and a
        /// mouse-over color.
        /// </summary>
        public void ApplySkin()
        {
            m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
            m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
            m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
            m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");

            Size smallImageSize = new Size(16, 16);
            Size mediumImageSize = UccSkinManager.UpScaleSize(16, 16);

            m_bmpDeleteRegular = UccSkinManager.RenderSvg("Common", "icon_delete.svg", mediumImageSize, UccColors.UccTextColor);
            m_bmpDeleteMouseOver = UccSkinManager.RenderSvg("Common", "icon_delete.svg", mediumImageSize, UccColors.UccFillColorMouseOver);
            m_bmpDeleteMenu = UccSkinManager.RenderSvg("Common", "icon_delete.svg", smallImageSize, UccColors.UccTextColor);

            m_bmpMenuRegular = UccSkinManager.RenderSvg("Common", "BurgerMenu.svg", mediumImageSize, UccColors.UccTextColor);
            m_bmpMenuMouseOver = UccSkinManager.RenderSvg("Common", "BurgerMenu.svg", mediumImageSize, UccColors.UccFillColorMouseOver);

            m_bmpAddRegular = UccSkinManager.RenderSvg("ManagedConferences", "AddNewConference.svg", mediumImageSize, UccColors.UccTextColor);
            m_bmpAddMouseOver = UccSkinManager.RenderSvg("ManagedConferences", "AddNewConference.svg", mediumImageSize, UccColors.UccFillColorMouseOver);
            m_bmpAddMenu = UccSkinManager.RenderSvg("ManagedConferences", "AddNewConference.svg", smallImageSize, UccColors.UccTextColor);
            
            m_bmpEdit = UccSkinManager.RenderSvg("Common", "icon_edit.svg", smallImageSize, UccColors.UccTextColor);
            m_bmpAsTemplate = UccSkinManager.RenderSvg("ManagedConferences", "ConferenceAsTemplate.svg", smallImageSize, UccColors.UccTextColor);
            m_bmpStartConference = UccSkinManager.RenderSvg("ManagedConferences", "StartConference.svg", smallImageSize, UccColors.UccTextColor);
            m_bmpSendEMail = UccSkinManager.RenderSvg("BusyLampFields", "menu_email.svg", smallImageSize, UccColors.UccTextColor);

            simpleButtonAddNewConference.ImageLocation = ImageLocation.MiddleCenter;
            simpleButtonAddNewConference.ImageRegular = m_bmpAddRegular;
            simpleButtonAddNewConference.ImageMouseOver = m_bmpAddMouseOver;
            simpleButtonAddNewConference.ToolTip = UccUtils.GetString("MenuConferenceListEntryAddNew");

            this.gridViewConferences.Appearance.Empty.BackColor = this.m_emptySpaceFormat.BackColor;
            this.gridViewConferences.Appearance.EvenRow.BackColor = this.m_evenRowFormat.BackColor;
            this.gridViewConferences.Appearance.OddRow.BackColor = this.m_oddRowFormat.BackColor;

            this.gridViewConferences.Appearance.FocusedRow.BackColor = this.m_selectedRowFormat.BackColor;
            this.gridViewConferences.Appearance.HideSelectionRow.BackColor = this.m_selectedRowFormat.BackColor;
            this.gridViewConferences.Appearance.SelectedRow.BackColor = this.m_selectedRowFormat.BackColor;

            this.gridViewConferences.Appearance.HeaderPanel.ForeColor = this.m_headerFormat.ForeColor;
            this.gridViewConferences.Appearance.EvenRow.ForeColor = this.m_evenRowFormat.ForeColor;
            this.gridViewConferences.Appearance.OddRow.ForeColor = this.m_oddRowFormat.ForeColor;
            this.gridViewConferences.Appearance.FocusedRow.ForeColor = this.m_selectedRowFormat.ForeColor;
            this.gridViewConferences.Appearance.HideSelectionRow.ForeColor = this.m_selectedRowFormat.ForeColor;
            this.gridViewConferences.Appearance.SelectedRow.ForeColor = this.m_selectedRowFormat.ForeColor;

            // One font built from the tooltip format serves both tooltip body and title.
            Font tooltipFont = new Font(m_formatTooltip.Font, m_formatTooltip.FontSize, m_formatTooltip.FontUnit);

            defaultToolTipController.DefaultController.ToolTipStyle = ToolTipStyle.Windows7;
            defaultToolTipController.DefaultController.Appearance.BackColor = this.m_formatTooltip.BackColor;
            defaultToolTipController.DefaultController.Appearance.ForeColor = this.m_formatTooltip.ForeColor;
            defaultToolTipController.DefaultController.Appearance.BorderColor = this.m_formatTooltip.BorderColor;
            defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            defaultToolTipController.DefaultController.Appearance.Font = tooltipFont;
            defaultToolTipController.DefaultController.AppearanceTitle.Font = tooltipFont;
            defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = this.m_formatTooltip.ForeColor;
        }

        /// <summary>
        /// Renders the panel SVG at an upscaled 44x22 and enlarges its canvas by an upscaled
        /// padding.
        /// </summary>
        public System.Drawing.Image GetPanelIcon()
        {
            return ImageUtils.EnlargeCanvas(
                UccSkinManager.RenderSvg("Panels", "window_option_conferences.svg",
                    UccSkinManager.UpScaleSize(44, 22), false), UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleConferenceListPanel");
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        #endregion

        #region toolbar button handler

        private void simpleButtonAddNewConference_Click(object sender, EventArgs e)
        {
            AddNewConference();
        }

        #endregion

        #region event handler

        /// <summary>
        /// Deletes one editable conference, asking for confirmation only on tab 0. A missing id is
        /// sent as 0, the server result goes through OnReceivedGenericConferencesResult, which
        /// reloads the lists, and exceptions here are swallowed.
        /// </summary>
        private void DeleteExistingConference(UccConferenceListEntry entry)
        {
            try
            {
                if (entry.IsReadOnly)
                {
                    return;
                }

                // in terminated list, delete directly without confirmation
                if (xtraTabControl.SelectedTabPageIndex == 0 &&
                    XtraMessageBox.Show(this, UccUtils.GetString("PromptDeleteConference"),
                        UccUtils.GetString("ApplicationName"), MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                m_serverConnection.RestApiWrapper.DeleteManagedConferenceAsync(
                    entry.Summary.ConferenceId.GetValueOrDefault(0), OnReceivedGenericConferencesResult);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Deletes every selected editable row after a single confirmation on tab 0. Rows marked
        /// read-only are dropped first, and nothing happens when none remain.
        /// </summary>
        private void DeleteSelectedConferences()
        {
            var selectedRows = gridViewConferences.GetSelectedRows();
            var selectedEntries = selectedRows.Select(row => gridControlConferences.MainView.GetRow(row) as UccConferenceListEntry)
                                              .Where(entry => !entry.IsReadOnly)
                                              .ToList();

            if (selectedEntries.Count == 0)
            {
                return;
            }

            // in terminated list, delete directly without confirmation
            if (xtraTabControl.SelectedTabPageIndex == 0 &&
                XtraMessageBox.Show(this, UccUtils.GetString(@"PromptDeleteConferences"),
                                    UccUtils.GetString(@"ApplicationName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // One delete request is sent per entry, each with its own result callback. Every
            // callback reloads the lists, and every failed request shows its own error box.
            foreach (var entry in selectedEntries)
            {
                try
                {
                    m_serverConnection.RestApiWrapper.DeleteManagedConferenceAsync(entry.Summary.ConferenceId.GetValueOrDefault(0),
                                                                                   OnReceivedGenericConferencesResult);
                }
                catch (Exception)
                {
                }
            }

            // Reloads right away, without waiting for the delete results.
            ReloadConferences();
        }

        /// <summary>
        /// Fetches the full conference first; the edit dialog opens only in the callback, on the UI
        /// thread.
        /// </summary>
        private void EditExistingConference(UccConferenceListEntry entry)
        {
            try
            {
                if (entry.IsReadOnly)
                {
                    return;
                }

                m_serverConnection.RestApiWrapper.GetManagedConferenceAsync(entry.Summary.ConferenceId.GetValueOrDefault(0), OnReceivedManagedConferenceForEdit);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Fetches the full conference; the callback turns it into a new conference dialog
        /// prefilled from it.
        /// </summary>
        private void CopyExistingConference(UccConferenceListEntry entry)
        {
            try
            {
                if (entry.IsReadOnly)
                {
                    return;
                }

                m_serverConnection.RestApiWrapper.GetManagedConferenceAsync(entry.Summary.ConferenceId.GetValueOrDefault(0), OnReceivedManagedConferenceForCopy);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Asks the server to start the conference. The result goes through the shared generic
        /// handler, which reports errors and reloads.
        /// </summary>
        private void StartExistingConference(UccConferenceListEntry entry)
        {
            try
            {
                if (entry.IsReadOnly)
                {
                    return;
                }

                m_serverConnection.RestApiWrapper.StartManagedConferenceAsync(entry.Summary.ConferenceId.GetValueOrDefault(0),OnReceivedGenericConferencesResult);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Fetches the conference with its participants; the callback builds the recipient list and
        /// hands it to the phone client.
        /// </summary>
        private void SendEMailToConferenceParticipants(UccConferenceListEntry entry)
        {
            try
            {
                if (entry.IsReadOnly)
                {
                    return;
                }

                m_serverConnection.RestApiWrapper.GetManagedConferenceAsync(entry.Summary.ConferenceId.GetValueOrDefault(0), OnReceivedConferenceDetailsForSendingEMail);
            }
            catch (System.Exception)
            {
            }
        }

        private void OnReceivedManagedConferenceForEdit(RestApiResult restApiResult)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                HandleOnReceivedManagedConferenceForEdit(restApiResult);
            }));
        }

        private void OnReceivedManagedConferenceForCopy(RestApiResult restApiResult)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                HandleOnReceivedManagedConferenceForCopy(restApiResult);
            }));
        }

        /// <summary>
        /// Opens the edit dialog for the fetched conference after a successful fetch, or reports
        /// the server error. Edit passes true as the last constructor argument, while copy and new
        /// pass false.
        /// </summary>
        private void HandleOnReceivedManagedConferenceForEdit(RestApiResult restApiResult)
        {
            if (!restApiResult.Succeeded)
            {
                ShowGenericErrorMessage(restApiResult);
                return;
            }

            if (!(restApiResult is RestApiResultManagedConference apiResult))
            {
                return;
            }

            FormEditConference frmEdit = new FormEditConference(m_serverConnection,
                                                                m_mainForm, m_barManager, true)
            {
                StartPosition = FormStartPosition.CenterParent,
                m_managedConference = apiResult.Conference,
                Text = UccUtils.GetString("TitleFormEditConference"),
                ParentWidgetConferences = this
            };

            // Remembered so a later successful generic result can close this dialog and error
            // boxes can use it as owner.
            _currentEditConference = frmEdit;

            // avoid m_mainForm overlapping frmEdit
            bool restoreTopMost = false;
            // The parent form's TopMost is cleared while the modal dialog is open and restored
            // once ShowDialog returns. When there is no parent form, the dialog simply opens.
            if (ParentForm != null)
            {
                restoreTopMost = ParentForm.TopMost;
                ParentForm.TopMost = false;
            }

            frmEdit.ShowDialog();

            if (ParentForm != null)
            {
                ParentForm.TopMost = restoreTopMost;
            }
        }

        /// <summary>
        /// Turns a fetched conference into a template for a new one. It clears the conference id,
        /// resets every participant id to 0, and moves the start time forward to at least five
        /// minutes from now.
        /// </summary>
        private void HandleOnReceivedManagedConferenceForCopy(RestApiResult restApiResult)
        {
            if (!restApiResult.Succeeded)
            {
                ShowGenericErrorMessage(restApiResult);
                return;
            }

            RestApiResultManagedConference apiResult = restApiResult as RestApiResultManagedConference;
            if (apiResult?.Conference == null)
            {
                return;
            }

            apiResult.Conference.ConferenceId = null;

            DateTime minStartAllowed = DateTime.Now + new TimeSpan(0, 5, 0);
            // A missing start time is read as timestamp 0, which is earlier than the minimum and
            // so gets replaced. For example, with a start yesterday at 10:00 and now 14:00, the
            // start becomes 14:05.
            if (FormEditConference.FromJavaTimestamp(apiResult.Conference.StartTime.GetValueOrDefault(0)) < minStartAllowed)
            {
                apiResult.Conference.StartTime = FormEditConference.ToJavaTimestamp(minStartAllowed);
            }

            foreach (ManagedConferenceParticipant conferenceParticipant in apiResult.Conference.Participants)
            {
                conferenceParticipant.ParticipantId = 0;
            }

            FormEditConference frmEdit = new FormEditConference(m_serverConnection,
                                                                m_mainForm, m_barManager, false)
            {
                StartPosition = FormStartPosition.CenterParent,
                m_managedConference = apiResult.Conference,
                Text = UccUtils.GetString("TitleFormNewConference"),
                ParentWidgetConferences = this
            };

            _currentEditConference = frmEdit;

            // avoid m_mainForm overlapping frmEdit
            bool restoreTopMost = false;
            if (ParentForm != null)
            {
                restoreTopMost = ParentForm.TopMost;
                ParentForm.TopMost = false;
            }

            frmEdit.ShowDialog();

            if (ParentForm != null)
            {
                ParentForm.TopMost = restoreTopMost;
            }
        }

        /// <summary>
        /// Opens an empty new-conference dialog with no conference preset, using the same TopMost
        /// handling as edit and copy.
        /// </summary>
        private void AddNewConference()
        {
            FormEditConference frmEdit = new FormEditConference(m_serverConnection,
                                                                m_mainForm, m_barManager, false)
            {
                StartPosition = FormStartPosition.CenterParent,
                Text = UccUtils.GetString("TitleFormNewConference"),
                ParentWidgetConferences = this
            };

            _currentEditConference = frmEdit;

            // avoid m_mainForm overlapping frmEdit
            bool restoreTopMost = false;
            if (ParentForm != null)
            {
                restoreTopMost = ParentForm.TopMost;
                ParentForm.TopMost = false;
            }

            frmEdit.ShowDialog();

            if (ParentForm != null)
            {
                ParentForm.TopMost = restoreTopMost;
            }
        }

        /// <summary>
        /// Callback function for GenericConferencesResult
        /// </summary>
        internal void OnReceivedGenericConferencesResult(RestApiResult restApiResult)
        {
            // Shared callback for delete and start requests; internal, so code outside this class
            // can pass it as well. Handling is queued onto the main form's thread.
            m_mainForm.BeginInvoke(new Action(() =>
            {
                HandleGenericConferencesResult(restApiResult);
            }));
        }

        /// <summary>
        /// On failure the error box is shown. On success the remembered dialog is given
        /// DialogResult OK, which closes a modal form. The lists are reloaded in both cases.
        /// </summary>
        private void HandleGenericConferencesResult(RestApiResult restApiResult)
        {
            if (!restApiResult.Succeeded)
            {
                ShowGenericErrorMessage(restApiResult);
            }
            else if (_currentEditConference != null)
            {
                _currentEditConference.DialogResult = DialogResult.OK;
            }

            ReloadConferences();
        }

        /// <summary>
        /// Shows the server's error text, with two replacements. A message that mentions the e-mail
        /// body setting gets a localized configuration hint, and otherwise a 401 code gets a
        /// localized access-denied text. Because the text check comes first, a 401 whose message
        /// names that setting shows the configuration hint.
        /// </summary>
        private void ShowGenericErrorMessage(RestApiResult restApiResult)
        {
            string errorMessage = restApiResult.ErrorMessage;

            if (restApiResult.ErrorMessage.Contains("ManagedConference.emailBody"))
            {
                errorMessage = UccUtils.GetString("ErrorConferenceEMailBodyConfiguration");
            }
            else if (restApiResult.ErrorCode == 401)
            {
                errorMessage = UccUtils.GetString("ErrorConferenceAccessDenied");
            }

            XtraMessageBox.Show(_currentEditConference, errorMessage, UccUtils.GetString("ApplicationName"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Callback function for ReceivedConferenceDetailsForSendingEMail
        /// </summary>
        private void OnReceivedConferenceDetailsForSendingEMail(RestApiResult restApiResult)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                HandleReceivedConferenceDetailsForSendingEMail(restApiResult);
            }));
        }

        /// <summary>
        /// Builds a semicolon-separated list of participant addresses and asks the phone client to
        /// send an e-mail with the conference name as subject and an empty body. Empty addresses
        /// and the user's own address are skipped.
        /// </summary>
        private void HandleReceivedConferenceDetailsForSendingEMail(RestApiResult restApiResult)
        {
            if (!restApiResult.Succeeded)
            {
                ShowGenericErrorMessage(restApiResult);
                return;
            }

            if (!(restApiResult is RestApiResultManagedConference apiResult))
            {
                return;
            }

            // When the cached user is unknown, the own address is empty and no participant is
            // excluded on its account.
            string ownEMailAddress = m_serverConnection.RestApiWrapper.GetCachedUserMe()?.Email ?? string.Empty;

            List<string> recipients = new List<string>();
            foreach (ManagedConferenceParticipant conferenceParticipant in apiResult.Conference.Participants)
            {
                if (string.IsNullOrEmpty(conferenceParticipant.EMailAddress))
                {
                    continue;
                }

                // The own-address test is an exact, case-sensitive string comparison.
                if (ownEMailAddress.Equals(conferenceParticipant.EMailAddress))
                {
                    continue;
                }

                recipients.Add(conferenceParticipant.EMailAddress);
            }

            // For example, participants a@x, an empty address, me@x and b@x, with own address
            // me@x, give "a@x;b@x". With no recipients the list stays empty.
            string recipientList = string.Empty;
            if (recipients.Count != 0)
            {
                recipientList = recipients[0];
                for (int i = 1; i < recipients.Count; i++)
                {
                    recipientList += ';' + recipients[i];
                }
            }

            m_serverConnection.PhoneClient.SendEMail(recipientList, apiResult.Conference.Name, string.Empty);
        }

        #endregion

        /// <summary>
        /// Rebinds the grid to the list of the selected tab and shows its cached entries at once.
        /// It then requests fresh data, which refills both lists. Index 0 selects the active list,
        /// and any other index selects the terminated one.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs eventArgs)
        {
            int selectedPage = xtraTabControl.SelectedTabPageIndex;

            if (selectedPage == 0)
            {
                gridControlConferences.DataSource = m_activeManagedConferences;
            }
            else
            {
                gridControlConferences.DataSource = m_terminatedManagedConferences;
            }

            gridControlConferences.RefreshDataSource();

            ReloadConferences();
        }
    }
}
